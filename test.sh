#!/usr/bin/env bash
# Builds and starts the service, asks it, stops it with Ctrl+C.
set -m
cd "$(dirname "$0")/src/Test_AS4" && dotnet build -v q || exit 1
pass=0 fail=0
check() { if [ "$1" = "$2" ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
dotnet run --no-build & pid=$!
for i in {1..30}; do curl -s localhost:3000 >/dev/null && break; sleep 1; done
check "$(curl -s -o /dev/null -w "%{http_code}" localhost:3000/x)" 404
kill -INT -$pid; wait $pid; check $? 0
echo "$pass passed, $fail failed"; [ $fail = 0 ]

#!/usr/bin/env bash
# Starts the service, asks it, stops it with Ctrl+C.
set -m
cd "$(dirname "$0")/src/ReaderService" && dotnet build -v q || exit 1
pass=0 fail=0
check() { [ "$1" = "$2" ] && pass=$((pass+1)) || { fail=$((fail+1)); echo "FAIL: $1"; }; }
dotnet run --no-build & pid=$!
for i in {1..30}; do curl -s localhost:3000 && break; sleep 1; done
check "$(curl -s localhost:3000/getresult?eancode=8594001021013)" '{"datalist":["Máslo čerstvé","49.90"]}'
check "$(curl -s localhost:3000/getresult?eancode=859)" '{"datalist":["Toto zboží není v nabídce.",""]}'
kill -INT -$pid; wait $pid; check $? 0
echo "$pass passed, $fail failed"; [ $fail = 0 ]

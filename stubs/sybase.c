/* Stand-in for Sybase and its ODBC driver: answers the query from the rows file (ean, nazev2, sce) that Database= names. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
typedef struct { char *ean; long *length; char row[3][200]; int rows; } statement;
static char database[200];
short SQLAllocHandle(short type, void *, void **output) { *output = type == 3 ? calloc(1, sizeof(statement)) : database; return 0; }
short SQLDriverConnect(void *, void *, char *in) { sscanf(strstr(in, "Database=") + 9, "%199[^;]", database); return 0; }
short SQLBindParameter(statement *s, short, short, short, short, long, short, char *ean, long, long *length) { s->ean = ean; s->length = length; return 0; }
short SQLNumResultCols(statement *, short *count) { *count = 2; return 0; }
short SQLColAttribute(statement *, short, short, void *, short, short *, long *type) { *type = 12; return 0; }
short SQLFetch(statement *s) { return s->rows-- > 0 ? 0 : 100; }
short SQLFreeStmt(statement *s, short option) { if (option == 1) free(s); return 0; }
short SQLExecDirect(statement *s)
{
    char line[600];
    FILE *f = fopen(database, "r");
    while (f && !s->rows && fgets(line, 600, f))
        s->rows = sscanf(line, "%199[^\t]\t%199[^\t]\t%199[^\n]", s->row[0], s->row[1], s->row[2]) == 3 && strlen(s->row[0]) == *s->length && !memcmp(s->row[0], s->ean, *s->length);
    if (f) fclose(f);
    return 0;
}
short SQLGetData(statement *s, short column, short, unsigned short *text, long, long *length)
{
    unsigned char *c = (unsigned char *)s->row[column];
    int n = 0;
    for (int u; (u = *c++); text[n++] = u)
        if (u > 127) u = (u & 31) << 6 | (*c++ & 63);
    *length = 2 * n;
    return 0;
}

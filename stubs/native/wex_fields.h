/* Part of the native stand-in for the instrument's libraries (not the real device code).
 * Field tables of the C# structs the program marshals (generated into wex_layout.h by
 * cslayout.py) and setters that write a value into a block by field path. A path the program's
 * struct does not have is skipped, so a changed struct loses only the values it no longer holds. */
#ifndef WEX_FIELDS_H
#define WEX_FIELDS_H

enum { WX_U8 = 1, WX_I8, WX_U16, WX_I16, WX_U32, WX_I32, WX_U64, WX_I64, WX_F32, WX_F64, WX_PTR };

typedef struct {
    const char *path;   /* e.g. "SummaryResults.ResultOverAll" or "d0.fValue" */
    int offset;         /* from the start of the root struct */
    int kind;           /* WX_* of one element */
    int size;           /* bytes of one element */
    int count;          /* elements (1 for a scalar, SizeConst for an array) */
} wx_field;

/* Set element idx of the field at path to v (converted to the field's kind). Returns 1 when set. */
int wx_set(void *base, const wx_field *table, const char *path, int idx, double v);
/* Copy a string into a byte/char array field (zero-terminated, cut to fit). */
int wx_set_str(void *base, const wx_field *table, const char *path, const char *s);
/* Read element idx of a field as a number (0 when the path is not there). */
double wx_get(const void *base, const wx_field *table, const char *path, int idx);
/* Number of elements of a field (0 when the path is not there). */
int wx_count(const wx_field *table, const char *path);

#endif

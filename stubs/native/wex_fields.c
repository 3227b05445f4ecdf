/* Part of the native stand-in for the instrument's libraries (not the real device code):
 * writes values into marshalled C# structs by field path (see wex_fields.h). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "wex_fields.h"

static const wx_field *find(const wx_field *t, const char *path)
{
    for (; t && t->path; t++)
        if (strcmp(t->path, path) == 0)
            return t;
    if (getenv("WEX_STUB_TRACE"))
        fprintf(stderr, "wex stand-in: no field %s\n", path);
    return NULL;
}

int wx_count(const wx_field *table, const char *path)
{
    const wx_field *f = find(table, path);
    return f ? f->count : 0;
}

int wx_set(void *base, const wx_field *table, const char *path, int idx, double v)
{
    const wx_field *f = find(table, path);
    if (!f || idx < 0 || idx >= f->count)
        return 0;
    char *p = (char *)base + f->offset + (size_t)idx * f->size;
    switch (f->kind) {
    case WX_U8: *(uint8_t *)p = (uint8_t)(int64_t)v; break;
    case WX_I8: *(int8_t *)p = (int8_t)v; break;
    case WX_U16: *(uint16_t *)p = (uint16_t)(int64_t)v; break;
    case WX_I16: *(int16_t *)p = (int16_t)v; break;
    case WX_U32: *(uint32_t *)p = (uint32_t)(int64_t)v; break;
    case WX_I32: *(int32_t *)p = (int32_t)v; break;
    case WX_U64: *(uint64_t *)p = (uint64_t)v; break;
    case WX_I64: *(int64_t *)p = (int64_t)v; break;
    case WX_F32: *(float *)p = (float)v; break;
    case WX_F64: *(double *)p = v; break;
    default: return 0;
    }
    return 1;
}

double wx_get(const void *base, const wx_field *table, const char *path, int idx)
{
    const wx_field *f = find(table, path);
    if (!f || idx < 0 || idx >= f->count)
        return 0;
    const char *p = (const char *)base + f->offset + (size_t)idx * f->size;
    switch (f->kind) {
    case WX_U8: return *(const uint8_t *)p;
    case WX_I8: return *(const int8_t *)p;
    case WX_U16: return *(const uint16_t *)p;
    case WX_I16: return *(const int16_t *)p;
    case WX_U32: return *(const uint32_t *)p;
    case WX_I32: return *(const int32_t *)p;
    case WX_U64: return (double)*(const uint64_t *)p;
    case WX_I64: return (double)*(const int64_t *)p;
    case WX_F32: return *(const float *)p;
    case WX_F64: return *(const double *)p;
    }
    return 0;
}

int wx_set_str(void *base, const wx_field *table, const char *path, const char *s)
{
    const wx_field *f = find(table, path);
    if (!f || f->count < 1)
        return 0;
    char *p = (char *)base + f->offset;
    int n = f->count;
    if (f->size == 1) {
        memset(p, 0, n);
        strncpy(p, s, n - 1);
    } else if (f->size == 2) {
        uint16_t *w = (uint16_t *)p;
        int i;
        memset(p, 0, (size_t)n * 2);
        for (i = 0; i < n - 1 && s[i]; i++)
            w[i] = (unsigned char)s[i];
    } else {
        return 0;
    }
    return 1;
}

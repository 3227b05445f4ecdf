/* Stand-in for MinizDll.dll (a compression library on the instrument; not its code): the two
 * calls the program makes, done by the machine's zlib (same zlib stream format). */
#include <stdint.h>
#include <zlib.h>

#define API __attribute__((visibility("default")))

/* Compresses nSrc bytes of src into dst (nDst bytes); *size gets the bytes written.
 * Returns 0 (Z_OK) or zlib's error (Z_BUF_ERROR when dst is too small, *size then 0). */
/* exported as "compress" and "uncompress", the names the program imports (zlib.h has its own) */
API int32_t miniz_compress(uint8_t *dst, uint32_t nDst, const uint8_t *src, uint32_t nSrc, uint32_t *size, int32_t level) __asm__("compress");
API int32_t miniz_uncompress(uint8_t *dst, uint32_t nDst, const uint8_t *src, uint32_t nSrc, uint32_t *size) __asm__("uncompress");

API int32_t miniz_compress(uint8_t *dst, uint32_t nDst, const uint8_t *src, uint32_t nSrc, uint32_t *size, int32_t level)
{
    uLongf n = nDst;
    int r = compress2(dst, &n, src, nSrc, level < 0 || level > 9 ? Z_DEFAULT_COMPRESSION : level);
    *size = r == Z_OK ? (uint32_t)n : 0;
    return r;
}

/* Inflates nSrc bytes of src into dst (nDst bytes); *size gets the bytes written. */
API int32_t miniz_uncompress(uint8_t *dst, uint32_t nDst, const uint8_t *src, uint32_t nSrc, uint32_t *size)
{
    z_stream s = { 0 };
    int r;
    s.next_in = (Bytef *)src;
    s.avail_in = nSrc;
    s.next_out = dst;
    s.avail_out = nDst;
    if ((r = inflateInit(&s)) != Z_OK)
        return r;
    r = inflate(&s, Z_FINISH);
    *size = (uint32_t)s.total_out;
    inflateEnd(&s);
    return r == Z_STREAM_END ? Z_OK : (r == Z_OK ? Z_BUF_ERROR : r);
}

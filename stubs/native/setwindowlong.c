/* Stand-in for SetWindowLong.dll (a helper library on the instrument that sets a window's
 * procedure; not its code). The program's windows are Mono's: no Win32 window procedure to
 * replace, so the previous value answered is 0, as for a window without one. */
#include <stdint.h>

#define API __attribute__((visibility("default")))

API intptr_t SetWindowLong(void *hwnd, int32_t index, intptr_t value)
{
    (void)hwnd;
    (void)index;
    (void)value;
    return 0;
}

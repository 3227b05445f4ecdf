/* Stand-in for Windows CE's shell library aygshell.dll (not its code): the program's windows are
 * Mono's, so there is no taskbar to hide and no tap-and-hold gesture to recognise. */
#include <stdint.h>

#define API __attribute__((visibility("default")))

/* SHFullScreen: the window already covers the screen (nothing to hide); success. */
API int32_t SHFullScreen(void *hwnd, int32_t state)
{
    (void)hwnd;
    (void)state;
    return 1;
}

/* SHRecognizeGesture: no gesture recognised. */
API int32_t SHRecognizeGesture(void *info)
{
    (void)info;
    return 0;
}

/* Stand-in for Windows' User32.dll, built as libUser32.so so that Mono finds it
 * for DllImport("User32.dll"). It holds only GetLastInputInfo, which the idle
 * checkers call: the time of the X server's last input, in the milliseconds of
 * CLOCK_MONOTONIC, the clock that Mono's Environment.TickCount reads. */
#include <pthread.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct
{
    unsigned int cbSize;
    unsigned int dwTime;
} LASTINPUTINFO;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;

int GetLastInputInfo(LASTINPUTINFO *plii)
{
    XScreenSaverInfo info;
    struct timespec now;
    int ok;

    pthread_mutex_lock(&lock);
    if (display == NULL)
        display = XOpenDisplay(NULL);
    ok = display != NULL && XScreenSaverQueryInfo(display, DefaultRootWindow(display), &info);
    pthread_mutex_unlock(&lock);
    if (!ok)
        return 0;
    clock_gettime(CLOCK_MONOTONIC, &now);
    plii->dwTime = (unsigned int) (now.tv_sec * 1000 + now.tv_nsec / 1000000 - info.idle);
    return 1;
}

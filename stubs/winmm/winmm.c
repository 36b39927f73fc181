/* Stand-in for Windows' winmm.dll under Mono: the multimedia timer calls the tile engine and the
 * screen control make (XScreenCtrl.TileCenter/XScreen, XTile.FilterMgr): timeGetTime (milliseconds
 * since the system started, wrapping at 2^32), timeBeginPeriod/timeEndPeriod (Linux sleeps are
 * already fine-grained: accepted, nothing to change; 0 is TIMERR_NOERROR). */
#include <time.h>

unsigned int timeGetTime(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (unsigned int)((unsigned long long)ts.tv_sec * 1000ULL + (unsigned long long)ts.tv_nsec / 1000000ULL);
}

unsigned int timeBeginPeriod(unsigned int uPeriod) { (void)uPeriod; return 0; }

unsigned int timeEndPeriod(unsigned int uPeriod) { (void)uPeriod; return 0; }

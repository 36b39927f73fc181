/* Stand-in for Windows' winmm.dll under Mono: the multimedia-timer calls the code makes through
 * DllImport ("Winmm.dll" in the HA client, "winmm.dll" in the tile engine and the screen control):
 * timeSetEvent/timeKillEvent (each timer is a thread that calls the callback every uDelay
 * milliseconds, once for TIME_ONESHOT, until timeKillEvent), timeGetTime (milliseconds since the
 * system started, wrapping at 2^32), timeBeginPeriod/timeEndPeriod (Linux sleeps are already
 * fine-grained: accepted, nothing to change; 0 is TIMERR_NOERROR). `make install` puts it on the
 * library path under both spellings Mono looks for (libWinmm.so, libwinmm.so). */
#include <pthread.h>
#include <stdlib.h>
#include <time.h>

typedef void (*TimeProc)(int id, int msg, int user, int p1, int p2);

#define MAX_TIMERS 64
#define TIME_PERIODIC 1

struct timer { int used, killed, delay, user, periodic; unsigned id; TimeProc proc; pthread_t thread; };
static struct timer timers[MAX_TIMERS];
static unsigned next_id = 1;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void add_ms(struct timespec *t, int ms)
{
    t->tv_sec += ms / 1000;
    t->tv_nsec += (long)(ms % 1000) * 1000000L;
    if (t->tv_nsec >= 1000000000L) { t->tv_sec++; t->tv_nsec -= 1000000000L; }
}

static void *run(void *arg)
{
    struct timer *t = arg;
    struct timespec due;
    clock_gettime(CLOCK_MONOTONIC, &due);
    for (;;) {
        add_ms(&due, t->delay);
        while (clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &due, NULL) != 0) ;
        if (t->killed) break;
        t->proc((int)t->id, 0, t->user, 0, 0);
        if (!t->periodic) break;
    }
    pthread_mutex_lock(&lock);
    t->used = 0;
    pthread_mutex_unlock(&lock);
    return NULL;
}

/* Returns the timer id, or 0 when no timer could be made. */
unsigned timeSetEvent(int uDelay, int uResolution, TimeProc lpTimeProc, int dwUser, int fuEvent)
{
    int i;
    (void)uResolution;
    if (!lpTimeProc || uDelay <= 0) return 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_TIMERS && timers[i].used; i++) ;
    if (i == MAX_TIMERS) { pthread_mutex_unlock(&lock); return 0; }
    timers[i].used = 1; timers[i].killed = 0; timers[i].delay = uDelay; timers[i].user = dwUser;
    timers[i].periodic = (fuEvent & TIME_PERIODIC) != 0; timers[i].proc = lpTimeProc;
    timers[i].id = next_id++;
    if (pthread_create(&timers[i].thread, NULL, run, &timers[i]) != 0) {
        timers[i].used = 0;
        pthread_mutex_unlock(&lock);
        return 0;
    }
    pthread_detach(timers[i].thread);
    pthread_mutex_unlock(&lock);
    return timers[i].id;
}

/* 0 (TIMERR_NOERROR) when the timer was running, 97 (MMSYSERR_INVALPARAM) otherwise. */
unsigned timeKillEvent(unsigned uTimerID)
{
    int i;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_TIMERS; i++) {
        if (timers[i].used && timers[i].id == uTimerID && !timers[i].killed) {
            timers[i].killed = 1;
            pthread_mutex_unlock(&lock);
            return 0;
        }
    }
    pthread_mutex_unlock(&lock);
    return 97;
}

unsigned int timeGetTime(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (unsigned int)((unsigned long long)ts.tv_sec * 1000ULL + (unsigned long long)ts.tv_nsec / 1000000ULL);
}

unsigned int timeBeginPeriod(unsigned int uPeriod) { (void)uPeriod; return 0; }

unsigned int timeEndPeriod(unsigned int uPeriod) { (void)uPeriod; return 0; }

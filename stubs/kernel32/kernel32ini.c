/* Stand-in for the two INI-file functions of Windows' kernel32.dll that the code calls through
 * DllImport (GetPrivateProfileString, WritePrivateProfileString), for running under Mono on Linux.
 * Mono is pointed at this library by the dllmap that `make install` writes (see the Makefile).
 * Sections and keys match without regard to case, values are trimmed, a path's backslashes are
 * read as slashes, and a write keeps the rest of the file as it was. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path ? path : ""), *c;
    for (c = p; *c; c++) if (*c == '\\') *c = '/';
    return p;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Reads the whole file into a NUL-terminated buffer; NULL when it can't be read. */
static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n;
    char *buf;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET);
    buf = malloc(n + 1);
    n = (long)fread(buf, 1, n, f);
    buf[n] = 0;
    fclose(f);
    return buf;
}

/* A line's section name when it is "[name]", else NULL (the line is changed in place). */
static char *section_of(char *line)
{
    char *s = trim(line), *e;
    if (*s != '[' || !(e = strchr(s, ']'))) return NULL;
    *e = 0;
    return trim(s + 1);
}

static int put(char *out, int size, int at, const char *text)
{
    while (*text && at < size - 1) out[at++] = *text++;
    return at;
}

long GetPrivateProfileString(const char *section, const char *key, const char *def,
                             char *ret, int size, const char *path)
{
    char *file = unix_path(path), *buf, *line, *next, *cur = NULL;
    int at = 0, found = 0, list = !section || !key;
    if (size <= 0) { free(file); return 0; }
    buf = read_all(file);
    free(file);
    for (line = buf; buf && line && !found; line = next) {
        char *eq, *name;
        next = strchr(line, '\n');
        if (next) *next++ = 0;
        if ((name = section_of(line))) {
            cur = name;
            if (!section) { at = put(ret, size - 1, at, cur); ret[at++] = 0; }
            continue;
        }
        if (!cur || !section || strcasecmp(cur, section) != 0 || !(eq = strchr(line, '='))) continue;
        *eq = 0;
        if (!key) { at = put(ret, size - 1, at, trim(line)); ret[at++] = 0; }
        else if (strcasecmp(trim(line), key) == 0) { at = put(ret, size, 0, trim(eq + 1)); found = 1; }
    }
    free(buf);
    if (list) { ret[at] = 0; return at > 0 ? at - 1 : 0; }
    if (!found) at = put(ret, size, 0, def ? def : "");
    ret[at] = 0;
    return at;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char *file = unix_path(path), *buf, *line, *next, *cur = NULL;
    FILE *out;
    int in_section = 0, written = 0;
    if (!section) { free(file); return 1; }
    buf = read_all(file);
    out = fopen(file, "wb");
    free(file);
    if (!out) { free(buf); return 0; }
    for (line = buf; buf && line; line = next) {
        char copy[4096], *eq;
        next = strchr(line, '\n');
        if (next) *next++ = 0;
        else if (!*line) break;
        snprintf(copy, sizeof copy, "%s", line);
        if ((cur = section_of(copy))) {
            if (in_section && !written && key && value) { fprintf(out, "%s=%s\r\n", key, value); written = 1; }
            in_section = strcasecmp(cur, section) == 0;
            if (in_section && !key) continue;          /* a NULL key deletes the whole section */
        } else if (in_section) {
            if (!key) continue;
            snprintf(copy, sizeof copy, "%s", line);
            if ((eq = strchr(copy, '=')) && (*eq = 0, strcasecmp(trim(copy), key) == 0)) {
                if (value && !written) fprintf(out, "%s=%s\r\n", key, value);
                written = 1;                           /* a NULL value deletes the key */
                continue;
            }
        }
        fprintf(out, "%s\n", line);
    }
    if (!written && key && value) {
        if (!in_section) fprintf(out, "[%s]\r\n", section);
        fprintf(out, "%s=%s\r\n", key, value);
    }
    fclose(out);
    free(buf);
    return 1;
}

/* GetTickCount: milliseconds since the system started, wrapping at 2^32 as on Windows
 * (CommonLib.Win32API.GetTickCount: tile video-loss timers, time synchronisation). */
#include <time.h>
unsigned int GetTickCount(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (unsigned int)((unsigned long long)ts.tv_sec * 1000ULL + (unsigned long long)ts.tv_nsec / 1000000ULL);
}

/* GetNativeSystemInfo: the SYSTEM_INFO of this machine (CommonLib.CommUtil.GetPlatform, read by
 * INI_VALUE.ReadIniConfig when SystemMan starts): processor architecture from uname with
 * Windows' PROCESSOR_ARCHITECTURE_* numbers, page size and processor count from sysconf. */
#include <stdint.h>
#include <sys/utsname.h>
#include <unistd.h>
typedef struct {
    unsigned short wProcessorArchitecture;
    unsigned short wReserved;
    unsigned int dwPageSize;
    void *lpMinimumApplicationAddress;
    void *lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    unsigned int dwNumberOfProcessors;
    unsigned int dwProcessorType;
    unsigned int dwAllocationGranularity;
    unsigned short wProcessorLevel;
    unsigned short wProcessorRevision;
} SYSTEM_INFO;

void GetNativeSystemInfo(SYSTEM_INFO *si)
{
    struct utsname u;
    long n = sysconf(_SC_NPROCESSORS_ONLN);
    memset(si, 0, sizeof(*si));
    si->wProcessorArchitecture = 0xFFFF;
    if (uname(&u) == 0) {
        if (strcmp(u.machine, "x86_64") == 0) si->wProcessorArchitecture = 9;
        else if (strcmp(u.machine, "aarch64") == 0) si->wProcessorArchitecture = 12;
        else if (u.machine[0] == 'i' && strstr(u.machine, "86")) si->wProcessorArchitecture = 0;
    }
    si->dwPageSize = (unsigned int)sysconf(_SC_PAGESIZE);
    si->dwAllocationGranularity = 65536;
    si->dwNumberOfProcessors = n > 0 ? (unsigned int)n : 1;
    si->dwActiveProcessorMask = si->dwNumberOfProcessors >= sizeof(uintptr_t) * 8 ? ~(uintptr_t)0 : (((uintptr_t)1 << si->dwNumberOfProcessors) - 1);
}

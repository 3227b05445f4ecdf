/* Stand-in for the Windows system libraries the program calls (not Windows): Windows CE's
 * coredll.dll, and the desktop user32.dll, gdi32.dll, msimg32.dll and kernel32.dll functions
 * that its desktop code paths reach. Only the functions the program calls are here.
 *  - Kernel: events (named ones shared with the device stand-ins, which set "GUI Triggered"),
 *    handles, waits, time, performance counter, virtual memory (mmap) are real.
 *  - Device files, device I/O and setting the system clock: a plain answer that does nothing
 *    (no such device here; the machine's clock is left alone).
 *  - Windows and GDI: the program's windows are Mono's, not Win32 ones, so these answer the way
 *    Win32 does when there is nothing to act on (0 / NULL), and the program takes its managed
 *    path (e.g. CreateGraphics when GetDC gives no DC). GetFocus and SendMessage are the
 *    exception: they ask Mono's window system (System.Windows.Forms.XplatUI, through the Mono
 *    runtime the program runs in) for the focused window and deliver the message to it, so the
 *    on-screen keyboard's keys reach the field that has the focus. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <time.h>
#include <unistd.h>

#define API __attribute__((visibility("default")))

typedef int32_t BOOL;
typedef uint32_t DWORD;
typedef void *HANDLE;

#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu
#define EVENT_PULSE 1
#define EVENT_RESET 2
#define EVENT_SET 3
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)

/* ---- handles and events ---------------------------------------------------------------- */

#define MAXH 256
#define HBASE 0x1000

typedef struct {
    char name[128];
    int manual;
    int signaled;
    int refs;
} event_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t changed = PTHREAD_COND_INITIALIZER;
static event_t events[MAXH];
static int handle_event[MAXH];  /* handle slot -> event index + 1, 0 when free */

/* A name as the program passes it: UTF-8 (Mono's default for string) or UTF-16 (CharSet.Unicode,
 * BStr, the W entry points). */
static void name_of(const void *p, int wide, char *out, size_t n)
{
    const unsigned char *s = p;
    size_t i = 0;
    out[0] = 0;
    if (!s)
        return;
    if (!wide && s[0] && !s[1] && s[2])
        wide = 1;
    if (wide) {
        const uint16_t *w = p;
        for (; w[i] && i + 1 < n; i++)
            out[i] = w[i] < 128 ? (char)w[i] : '?';
        out[i] = 0;
    } else {
        snprintf(out, n, "%s", (const char *)s);
    }
}

static int find_named_locked(const char *name)
{
    int i;
    if (!name[0])
        return -1;
    for (i = 0; i < MAXH; i++)
        if (events[i].refs > 0 && strcmp(events[i].name, name) == 0)
            return i;
    return -1;
}

static int new_event_locked(const char *name, int manual, int initial)
{
    int i;
    for (i = 0; i < MAXH; i++)
        if (events[i].refs == 0) {
            snprintf(events[i].name, sizeof events[i].name, "%s", name);
            events[i].manual = manual;
            events[i].signaled = initial;
            events[i].refs = 0;
            return i;
        }
    return -1;
}

static HANDLE new_handle_locked(int ev)
{
    int h;
    for (h = 0; h < MAXH; h++)
        if (!handle_event[h]) {
            handle_event[h] = ev + 1;
            events[ev].refs++;
            return (HANDLE)(intptr_t)(HBASE + h);
        }
    return NULL;
}

static event_t *event_of_locked(HANDLE h)
{
    intptr_t i = (intptr_t)h - HBASE;
    if (i < 0 || i >= MAXH || !handle_event[i])
        return NULL;
    return &events[handle_event[i] - 1];
}

static HANDLE create_event(int manual, int initial, const void *name, int wide)
{
    char n[128];
    HANDLE h;
    name_of(name, wide, n, sizeof n);
    pthread_mutex_lock(&lock);
    int ev = find_named_locked(n);
    if (ev < 0)
        ev = new_event_locked(n, manual, initial);
    else
        errno = EEXIST;
    h = ev < 0 ? NULL : new_handle_locked(ev);
    pthread_mutex_unlock(&lock);
    return h;
}

API HANDLE CreateEvent(void *attrs, BOOL manual, BOOL initial, const void *name) { (void)attrs; return create_event(manual, initial, name, 0); }
API HANDLE CreateEventW(void *attrs, BOOL manual, BOOL initial, const uint16_t *name) { (void)attrs; return create_event(manual, initial, name, 1); }

/* For the device stand-ins: set the named event, creating it (auto-reset) when the program has
 * not opened it yet, so the signal waits for it. */
API void wince_set_named_event(const char *name)
{
    pthread_mutex_lock(&lock);
    int ev = find_named_locked(name);
    if (ev < 0) {
        ev = new_event_locked(name, 0, 0);
        if (ev >= 0)
            events[ev].refs = 1; /* held by the device side */
    }
    if (ev >= 0) {
        events[ev].signaled = 1;
        pthread_cond_broadcast(&changed);
    }
    pthread_mutex_unlock(&lock);
}

static BOOL modify(HANDLE h, int func)
{
    BOOL ok = 1;
    pthread_mutex_lock(&lock);
    event_t *e = event_of_locked(h);
    if (!e)
        ok = 0;
    else if (func == EVENT_SET || func == EVENT_PULSE)
        e->signaled = 1;
    else if (func == EVENT_RESET)
        e->signaled = 0;
    else
        ok = 0;
    pthread_cond_broadcast(&changed);
    pthread_mutex_unlock(&lock);
    if (ok && func == EVENT_PULSE) {
        usleep(1000);
        modify(h, EVENT_RESET);
    }
    return ok;
}

API BOOL EventModify(HANDLE h, DWORD func) { return modify(h, (int)func); }
API BOOL SetEvent(HANDLE h) { return modify(h, EVENT_SET); }
API BOOL ResetEvent(HANDLE h) { return modify(h, EVENT_RESET); }
API BOOL PulseEvent(HANDLE h) { return modify(h, EVENT_PULSE); }

API DWORD WaitForSingleObject(HANDLE h, DWORD ms)
{
    struct timespec until;
    DWORD r = WAIT_TIMEOUT;
    clock_gettime(CLOCK_REALTIME, &until);
    if (ms != INFINITE) {
        until.tv_sec += ms / 1000;
        until.tv_nsec += (long)(ms % 1000) * 1000000L;
        if (until.tv_nsec >= 1000000000L) {
            until.tv_sec++;
            until.tv_nsec -= 1000000000L;
        }
    }
    pthread_mutex_lock(&lock);
    for (;;) {
        event_t *e = event_of_locked(h);
        if (!e) {
            r = WAIT_FAILED;
            break;
        }
        if (e->signaled) {
            if (!e->manual)
                e->signaled = 0;
            r = WAIT_OBJECT_0;
            break;
        }
        if (ms == 0)
            break;
        if (ms == INFINITE)
            pthread_cond_wait(&changed, &lock);
        else if (pthread_cond_timedwait(&changed, &lock, &until) == ETIMEDOUT)
            break;
    }
    pthread_mutex_unlock(&lock);
    return r;
}

API BOOL CloseHandle(HANDLE h)
{
    intptr_t i = (intptr_t)h - HBASE;
    BOOL ok = 0;
    pthread_mutex_lock(&lock);
    if (i >= 0 && i < MAXH && handle_event[i]) {
        event_t *e = &events[handle_event[i] - 1];
        if (--e->refs <= 0)
            e->refs = 0;
        handle_event[i] = 0;
        ok = 1;
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* ---- libraries ------------------------------------------------------------------------- */

/* A Windows CE library by name: none of them is on this machine. */
API HANDLE LoadLibrary(const void *name) { (void)name; errno = ENOENT; return NULL; }
API HANDLE LoadLibraryW(const uint16_t *name) { (void)name; errno = ENOENT; return NULL; }
API BOOL FreeLibrary(HANDLE h) { (void)h; return 1; }

/* ---- device files: no instrument driver here ------------------------------------------- */

API HANDLE CreateFile(const void *name, DWORD access, DWORD share, void *sec, DWORD disp, DWORD flags, HANDLE tmpl)
{
    (void)name; (void)access; (void)share; (void)sec; (void)disp; (void)flags; (void)tmpl;
    errno = ENOENT;
    return INVALID_HANDLE_VALUE;
}

API BOOL DeviceIoControl(int32_t dev, DWORD code, void *in, int32_t nin, void *out, int32_t nout, int32_t *ret, void *ov)
{
    (void)dev; (void)code; (void)in; (void)nin; (void)out; (void)nout; (void)ov;
    if (ret)
        *ret = 0;
    errno = EBADF;
    return 0;
}

API BOOL ReadFile(HANDLE f, void *buf, DWORD n, DWORD *done, void *ov)
{
    (void)f; (void)buf; (void)n; (void)ov;
    if (done)
        *done = 0;
    errno = EBADF;
    return 0;
}

API BOOL WriteFile(HANDLE f, const void *buf, DWORD n, DWORD *done, void *ov)
{
    (void)f; (void)buf; (void)n; (void)ov;
    if (done)
        *done = 0;
    errno = EBADF;
    return 0;
}

/* ---- time ------------------------------------------------------------------------------ */

typedef struct { uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;

API void GetSystemTime(SYSTEMTIME *st)
{
    struct timespec ts;
    struct tm tm;
    clock_gettime(CLOCK_REALTIME, &ts);
    gmtime_r(&ts.tv_sec, &tm);
    st->wYear = (uint16_t)(tm.tm_year + 1900);
    st->wMonth = (uint16_t)(tm.tm_mon + 1);
    st->wDayOfWeek = (uint16_t)tm.tm_wday;
    st->wDay = (uint16_t)tm.tm_mday;
    st->wHour = (uint16_t)tm.tm_hour;
    st->wMinute = (uint16_t)tm.tm_min;
    st->wSecond = (uint16_t)tm.tm_sec;
    st->wMilliseconds = (uint16_t)(ts.tv_nsec / 1000000);
}

/* The unit's clock is the machine's: setting it is accepted and left alone. */
API BOOL SetSystemTime(const SYSTEMTIME *st) { (void)st; return 1; }

API BOOL QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}

API BOOL QueryPerformanceFrequency(int64_t *freq) { *freq = 1000000000LL; return 1; }
API DWORD GetTickCount(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (DWORD)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

API void SystemIdleTimerReset(void) {}

/* ---- memory ---------------------------------------------------------------------------- */

typedef struct {
    uint16_t wProcessorArchitecture, wReserved;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress, *lpMaximumApplicationAddress;
    uint32_t dwActiveProcessorMask, dwNumberOfProcessors, dwProcessorType, dwAllocationGranularity;
    uint16_t wProcessorLevel, wProcessorRevision;
} SYSTEM_INFO;

API void GetSystemInfo(SYSTEM_INFO *si)
{
    long n = sysconf(_SC_NPROCESSORS_ONLN);
    memset(si, 0, sizeof *si);
    si->dwPageSize = (uint32_t)sysconf(_SC_PAGESIZE);
    si->lpMinimumApplicationAddress = (void *)0x10000;
    si->lpMaximumApplicationAddress = (void *)0x7ffffffeffffULL;
    si->dwNumberOfProcessors = (uint32_t)(n > 0 ? n : 1);
    si->dwActiveProcessorMask = si->dwNumberOfProcessors >= 32 ? 0xffffffffu : (1u << si->dwNumberOfProcessors) - 1;
    si->dwAllocationGranularity = 65536;
}

/* Memory: the machine's RAM as Windows CE reports it; the store/program division is remembered,
 * not applied (there is no object store here). */
typedef struct { DWORD dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys, dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual; } MEMORYSTATUS;
static DWORD store_pages = 0;

API void GlobalMemoryStatus(MEMORYSTATUS *ms)
{
    uint64_t page = (uint64_t)sysconf(_SC_PAGESIZE);
    uint64_t total = (uint64_t)sysconf(_SC_PHYS_PAGES) * page, avail = (uint64_t)sysconf(_SC_AVPHYS_PAGES) * page;
    if (total > 0xffffffffu) { avail = avail * 0xffffffffu / total; total = 0xffffffffu; }
    memset(ms, 0, sizeof *ms);
    ms->dwLength = sizeof *ms;
    ms->dwTotalPhys = (DWORD)total;
    ms->dwAvailPhys = (DWORD)avail;
    ms->dwMemoryLoad = total ? (DWORD)(100 - avail * 100 / total) : 0;
    ms->dwTotalVirtual = ms->dwAvailVirtual = 0x7fffffffu;
}

API BOOL GetSystemMemoryDivision(DWORD *storePages, DWORD *ramPages, DWORD *pageSize)
{
    uint64_t page = (uint64_t)sysconf(_SC_PAGESIZE), pages = (uint64_t)sysconf(_SC_PHYS_PAGES);
    if (pages > 0xffffffffu) pages = 0xffffffffu;
    *pageSize = (DWORD)page;
    *storePages = store_pages;
    *ramPages = (DWORD)pages - store_pages;
    return 1;
}

API DWORD SetSystemMemoryDivision(DWORD storePages) { store_pages = storePages; return 0; }

#define MEM_COMMIT 0x1000
#define MEM_RESERVE 0x2000
#define MEM_DECOMMIT 0x4000
#define MEM_RELEASE 0x8000
#define PAGE_NOACCESS 0x01
#define PAGE_READONLY 0x02

typedef struct { char *base; size_t size; } region_t;
static region_t regions[1024];
static pthread_mutex_t memlock = PTHREAD_MUTEX_INITIALIZER;

static int prot_of(DWORD protect)
{
    if (protect & PAGE_NOACCESS)
        return PROT_NONE;
    if (protect & PAGE_READONLY)
        return PROT_READ;
    return PROT_READ | PROT_WRITE;
}

static void *virtual_alloc(void *addr, size_t size, DWORD type, DWORD protect)
{
    size_t page = (size_t)sysconf(_SC_PAGESIZE);
    void *p = NULL;
    if (!size)
        return NULL;
    if (!addr || (type & MEM_RESERVE)) {
        size = (size + 65535) & ~(size_t)65535;
        p = mmap(NULL, size, (type & MEM_COMMIT) ? prot_of(protect) : PROT_NONE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (p == MAP_FAILED)
            return NULL;
        pthread_mutex_lock(&memlock);
        int i;
        for (i = 0; i < 1024 && regions[i].base; i++)
            ;
        if (i < 1024) {
            regions[i].base = p;
            regions[i].size = size;
        }
        pthread_mutex_unlock(&memlock);
        return p;
    }
    /* commit pages of a reserved region */
    char *b = (char *)((uintptr_t)addr & ~(uintptr_t)(page - 1));
    size_t n = (((char *)addr + size) - b + page - 1) & ~(page - 1);
    if (mprotect(b, n, prot_of(protect)) != 0)
        return NULL;
    return addr;
}

API void *VirtualAlloc(void *addr, uint32_t size, DWORD type, DWORD protect) { return virtual_alloc(addr, size, type, protect); }
/* kernel32's form, with a SIZE_T size (dllentry maps it). */
API void *VirtualAlloc_SizeT(void *addr, size_t size, DWORD type, DWORD protect) { return virtual_alloc(addr, size, type, protect); }

API BOOL VirtualFree(void *addr, uint32_t size, DWORD type)
{
    size_t page = (size_t)sysconf(_SC_PAGESIZE);
    if (type & MEM_RELEASE) {
        int i;
        pthread_mutex_lock(&memlock);
        for (i = 0; i < 1024; i++)
            if (regions[i].base == addr) {
                munmap(regions[i].base, regions[i].size);
                regions[i].base = NULL;
                pthread_mutex_unlock(&memlock);
                return 1;
            }
        pthread_mutex_unlock(&memlock);
        return 0;
    }
    if (type & MEM_DECOMMIT) {
        char *b = (char *)((uintptr_t)addr & ~(uintptr_t)(page - 1));
        size_t n = (((char *)addr + size) - b + page - 1) & ~(page - 1);
        madvise(b, n, MADV_DONTNEED);
        return mprotect(b, n, PROT_NONE) == 0;
    }
    return 0;
}

/* ---- windows: Mono's windows are not Win32 windows -------------------------------------- */

typedef struct { int32_t left, top, right, bottom; } RECT;

/* Mono's window system, reached through the embedding API of the runtime that loaded us. */
static void *xplat_method(const char *name, int nargs)
{
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *image, *cls;
    if (!image_loaded || !class_from_name || !method_from_name)
        return NULL;
    image = image_loaded("System.Windows.Forms");
    cls = image ? class_from_name(image, "System.Windows.Forms", "XplatUI") : NULL;
    return cls ? method_from_name(cls, name, nargs) : NULL;
}

/* Calls a static XplatUI method that returns an IntPtr; 0 when Mono's window system is not there. */
static intptr_t xplat_call(const char *name, int nargs, void **args)
{
    void *(*invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *(*unbox)(void *) = dlsym(RTLD_DEFAULT, "mono_object_unbox");
    void *method = xplat_method(name, nargs), *exc = NULL, *ret;
    if (!method || !invoke || !unbox)
        return 0;
    ret = invoke(method, NULL, args, &exc);
    return ret && !exc ? *(intptr_t *)unbox(ret) : 0;
}

API HANDLE GetFocus(void) { return (HANDLE)xplat_call("GetFocus", 0, NULL); }
API HANDLE SetFocus(HANDLE w) { (void)w; return NULL; }
API HANDLE GetParent(HANDLE w) { (void)w; return NULL; }
API HANDLE SetParent(HANDLE w, HANDLE p) { (void)w; (void)p; return NULL; }
API HANDLE FindWindow(const void *cls, const void *name) { (void)cls; (void)name; return NULL; }
API HANDLE FindWindowW(const uint16_t *cls, const uint16_t *name) { (void)cls; (void)name; return NULL; }
API int32_t ShowWindow(HANDLE w, int32_t cmd) { (void)w; (void)cmd; return 0; }
API BOOL MoveWindow(HANDLE w, int32_t x, int32_t y, int32_t cx, int32_t cy, BOOL repaint) { (void)w; (void)x; (void)y; (void)cx; (void)cy; (void)repaint; return 1; }
API BOOL SetWindowPos(HANDLE w, HANDLE after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags) { (void)w; (void)after; (void)x; (void)y; (void)cx; (void)cy; (void)flags; return 1; }
API BOOL GetWindowRect(HANDLE w, RECT *r) { (void)w; (void)r; return 0; }
API HANDLE CreateWindowEx(DWORD ex, const uint16_t *cls, const uint16_t *name, DWORD style, int32_t x, int32_t y, int32_t cx, int32_t cy, HANDLE parent, HANDLE menu, HANDLE inst, void *param)
{
    (void)ex; (void)cls; (void)name; (void)style; (void)x; (void)y; (void)cx; (void)cy; (void)parent; (void)menu; (void)inst; (void)param;
    return NULL;
}
API HANDLE CreateWindowExW(DWORD ex, const uint16_t *cls, const uint16_t *name, DWORD style, int32_t x, int32_t y, int32_t cx, int32_t cy, HANDLE parent, HANDLE menu, HANDLE inst, void *param)
{
    return CreateWindowEx(ex, cls, name, style, x, y, cx, cy, parent, menu, inst, param);
}
API BOOL DestroyWindow(HANDLE w) { (void)w; return 1; }

/* Window longs the program sets are kept, so it reads back what it wrote. */
static struct { HANDLE w; int32_t index; intptr_t value; } longs[256];
static pthread_mutex_t longlock = PTHREAD_MUTEX_INITIALIZER;

static intptr_t window_long(HANDLE w, int32_t index, int set, intptr_t value)
{
    int i, free_slot = -1;
    intptr_t old = 0;
    pthread_mutex_lock(&longlock);
    for (i = 0; i < 256; i++) {
        if (longs[i].w == w && longs[i].index == index && w)
            break;
        if (!longs[i].w && free_slot < 0)
            free_slot = i;
    }
    if (i < 256)
        old = longs[i].value;
    else
        i = free_slot;
    if (set && i >= 0) {
        longs[i].w = w;
        longs[i].index = index;
        longs[i].value = value;
    }
    pthread_mutex_unlock(&longlock);
    return old;
}

API int32_t GetWindowLong(HANDLE w, int32_t index) { return (int32_t)window_long(w, index, 0, 0); }
API int32_t GetWindowLongW(HANDLE w, int32_t index) { return GetWindowLong(w, index); }
API intptr_t SetWindowLong(HANDLE w, int32_t index, intptr_t value) { return window_long(w, index, 1, value); }
API intptr_t SetWindowLongW(HANDLE w, int32_t index, intptr_t value) { return SetWindowLong(w, index, value); }
API intptr_t SetWindowLongPtr(HANDLE w, int32_t index, intptr_t value) { return SetWindowLong(w, index, value); }
API intptr_t SetWindowLongPtrW(HANDLE w, int32_t index, intptr_t value) { return SetWindowLong(w, index, value); }
API intptr_t CallWindowProc(void *proc, HANDLE w, uint32_t msg, intptr_t wp, intptr_t lp) { (void)proc; (void)w; (void)msg; (void)wp; (void)lp; return 0; }
API intptr_t CallWindowProcW(void *proc, HANDLE w, uint32_t msg, intptr_t wp, intptr_t lp) { return CallWindowProc(proc, w, msg, wp, lp); }
API intptr_t SendMessage(HANDLE w, uint32_t msg, intptr_t wp, intptr_t lp)
{
    int32_t m = (int32_t)msg;
    void *args[4] = { &w, &m, &wp, &lp };
    return w ? xplat_call("SendMessage", 4, args) : 0;
}
API intptr_t SendMessageW(HANDLE w, uint32_t msg, intptr_t wp, intptr_t lp) { return SendMessage(w, msg, wp, lp); }
API BOOL PeekMessage(void *msg, HANDLE w, uint32_t min, uint32_t max, uint32_t remove) { (void)msg; (void)w; (void)min; (void)max; (void)remove; return 0; }
API BOOL PeekMessageW(void *msg, HANDLE w, uint32_t min, uint32_t max, uint32_t remove) { return PeekMessage(msg, w, min, max, remove); }
API uint16_t GetAsyncKeyState(int32_t key) { (void)key; return 0; }
API BOOL SystemParametersInfoW(uint32_t action, uint32_t param, void *pv, uint32_t ini) { (void)action; (void)param; (void)pv; (void)ini; return 0; }

/* ---- GDI: no Win32 device contexts ------------------------------------------------------ */

API HANDLE GetDC(HANDLE w) { (void)w; return NULL; }
API int32_t ReleaseDC(HANDLE w, HANDLE dc) { (void)w; (void)dc; return 1; }
API HANDLE CreateCompatibleDC(HANDLE dc) { (void)dc; return NULL; }
API BOOL DeleteDC(HANDLE dc) { (void)dc; return 1; }
API HANDLE CreateDIBSection(HANDLE dc, const void *bmi, uint32_t usage, void **bits, HANDLE section, uint32_t offset)
{
    (void)dc; (void)bmi; (void)usage; (void)section; (void)offset;
    if (bits)
        *bits = NULL;
    return NULL;
}
API HANDLE SelectObject(HANDLE dc, HANDLE obj) { (void)dc; (void)obj; return NULL; }
API BOOL DeleteObject(HANDLE obj) { (void)obj; return 1; }
API uint32_t SetDIBColorTable(HANDLE dc, uint32_t start, uint32_t n, const void *colours) { (void)dc; (void)start; (void)n; (void)colours; return 0; }
API BOOL SetViewportOrgEx(HANDLE dc, int32_t x, int32_t y, void *old) { (void)dc; (void)x; (void)y; if (old) memset(old, 0, 8); return 1; }
API int32_t RectVisible(HANDLE dc, const RECT *r) { (void)dc; (void)r; return 1; }
API BOOL ScrollDC(HANDLE dc, int32_t dx, int32_t dy, const RECT *scroll, const RECT *clip, HANDLE rgn, RECT *update)
{
    (void)dc; (void)dx; (void)dy; (void)scroll; (void)clip; (void)rgn; (void)update;
    return 0;
}
API BOOL StretchBlt(HANDLE d, int32_t x, int32_t y, int32_t w, int32_t h, HANDLE s, int32_t sx, int32_t sy, int32_t sw, int32_t sh, DWORD rop)
{
    (void)d; (void)x; (void)y; (void)w; (void)h; (void)s; (void)sx; (void)sy; (void)sw; (void)sh; (void)rop;
    return 0;
}
API BOOL TransparentBlt(HANDLE d, int32_t x, int32_t y, int32_t w, int32_t h, HANDLE s, int32_t sx, int32_t sy, int32_t sw, int32_t sh, uint32_t key)
{
    (void)d; (void)x; (void)y; (void)w; (void)h; (void)s; (void)sx; (void)sy; (void)sw; (void)sh; (void)key;
    return 0;
}
API BOOL TransparentImage(HANDLE d, int32_t x, int32_t y, int32_t w, int32_t h, HANDLE s, int32_t sx, int32_t sy, int32_t sw, int32_t sh, uint32_t key)
{
    return TransparentBlt(d, x, y, w, h, s, sx, sy, sw, sh, key);
}
API BOOL GradientFill(HANDLE dc, void *vertex, uint32_t nv, void *mesh, uint32_t nm, uint32_t mode)
{
    (void)dc; (void)vertex; (void)nv; (void)mesh; (void)nm; (void)mode;
    return 0;
}

/* Native stand-in for the instrument's libraries (not the real device code): the state and the
 * event delivery shared by the copper (MainWeXDLL) and fiber (FiberWeXDLL) stand-ins. */
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>
#include "wexcommon.h"
#include "wex_fields.h"
#include "wex_layout.h"

/* Set the named event (coredll stand-in, libcoredll.so), which the program's event thread waits
 * on; then it calls getEventID. */
extern void wince_set_named_event(const char *name);
#define GUI_EVENT_NAME "GUI Triggered"

extern const char *wex_lib_name;

void wex_trace(const char *fmt, ...)
{
    static int on = -1;
    if (on < 0)
        on = getenv("WEX_STUB_TRACE") != NULL;
    if (!on)
        return;
    va_list ap;
    va_start(ap, fmt);
    fprintf(stderr, "wex stand-in: ");
    vfprintf(stderr, fmt, ap);
    fputc('\n', stderr);
    va_end(ap);
}

long wex_now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000L + ts.tv_nsec / 1000000L;
}

int wex_unit(void)
{
    static int unit = 0;
    if (!unit) {
        const char *u = getenv("WEX_UNIT");
        unit = WEX_UNIT_COPPER;
        if (u && strcasecmp(u, "fiber") == 0)
            unit = WEX_UNIT_FIBER;
        else if (u && strcasecmp(u, "mpo") == 0)
            unit = WEX_UNIT_MPO;
        wex_trace("unit %s", unit == WEX_UNIT_COPPER ? "copper" : unit == WEX_UNIT_FIBER ? "fiber" : "mpo");
    }
    return unit;
}

int wex_probe_type(int remote)
{
    switch (wex_unit()) {
    case WEX_UNIT_FIBER: return PROBE_FIBER_MM;
    case WEX_UNIT_MPO: return remote ? PROBE_MPO_RX : PROBE_MPO_TX;
    /* WEX_COPPER_PROBE=channel: channel probes (the copper default is the permanent-link probe) */
    default: return getenv("WEX_COPPER_PROBE") && strcmp(getenv("WEX_COPPER_PROBE"), "channel") == 0 ? PROBE_CAT6A_CHANNEL : PROBE_CAT6A_LINK;
    }
}

/* ---- events ---------------------------------------------------------------------------- */

#define MAXQ 256
typedef struct { int id; long due; int period; int tag; } pending_t;

static pthread_mutex_t evlock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t evcond = PTHREAD_COND_INITIALIZER;
static pending_t pending[MAXQ];
static int npending;
static int ready[MAXQ];
static int rhead, rcount;
static int started;

static void raise_locked(int id)
{
    /* The program's event thread reads the copper library on a copper unit and the fiber library
     * otherwise, and it takes every signal as an event: the other library raises nothing. */
    if (!wex_reads_events()) {
        wex_trace("event %d of %s dropped: the program reads the other library's events", id, wex_lib_name);
        return;
    }
    if (rcount < MAXQ) {
        ready[(rhead + rcount) % MAXQ] = id;
        rcount++;
    }
    wex_trace("event %d", id);
    wince_set_named_event(GUI_EVENT_NAME);
}

/* The USB stick is the folder \Hard Disk of the device's file system (/Hard Disk here): it
 * appearing or going is the instrument's USB insert or remove event (SIG_PTOV_USB_INSERT 57,
 * SIG_PTOV_USB_REMOVED 58), looked at once a second; a stick there at start is an insert. */
static void usb_watch_locked(void)
{
    static int was;
    int is = access("/Hard Disk", F_OK) == 0;
    if (is != was)
        raise_locked(is ? 57 : 58);
    was = is;
}

static void *scheduler(void *arg)
{
    (void)arg;
    pthread_mutex_lock(&evlock);
    for (;;) {
        long now = wex_now_ms();
        long next = now + 1000;
        int i;
        usb_watch_locked();
        for (i = 0; i < npending;) {
            if (pending[i].due <= now) {
                raise_locked(pending[i].id);
                if (pending[i].period > 0) {
                    pending[i].due = now + pending[i].period;
                } else {
                    pending[i] = pending[--npending];
                    continue;
                }
            }
            if (pending[i].due < next)
                next = pending[i].due;
            i++;
        }
        struct timespec ts;
        clock_gettime(CLOCK_MONOTONIC, &ts);
        long wait = next - now;
        if (wait < 1)
            wait = 1;
        ts.tv_sec += wait / 1000;
        ts.tv_nsec += (wait % 1000) * 1000000L;
        if (ts.tv_nsec >= 1000000000L) {
            ts.tv_sec++;
            ts.tv_nsec -= 1000000000L;
        }
        pthread_cond_timedwait(&evcond, &evlock, &ts);
    }
    return NULL;
}

static void start_locked(void)
{
    if (!started) {
        pthread_condattr_t a;
        pthread_t t;
        pthread_condattr_init(&a);
        pthread_condattr_setclock(&a, CLOCK_MONOTONIC);
        pthread_cond_init(&evcond, &a);
        pthread_create(&t, NULL, scheduler, NULL);
        pthread_detach(t);
        started = 1;
    }
}

static void add_locked(int id, int delay, int period, int tag)
{
    start_locked();
    if (npending < MAXQ) {
        pending[npending].id = id;
        pending[npending].due = wex_now_ms() + delay;
        pending[npending].period = period;
        pending[npending].tag = tag;
        npending++;
    }
    pthread_cond_signal(&evcond);
}

void wex_post(int event_id, int delay_ms)
{
    pthread_mutex_lock(&evlock);
    add_locked(event_id, delay_ms, 0, 0);
    pthread_mutex_unlock(&evlock);
}

void wex_post_repeating(int event_id, int period_ms, int tag)
{
    pthread_mutex_lock(&evlock);
    int i;
    for (i = 0; i < npending; i++)
        if (pending[i].tag == tag && pending[i].period > 0)
            pending[i] = pending[--npending], i--;
    add_locked(event_id, period_ms, period_ms, tag);
    pthread_mutex_unlock(&evlock);
}

void wex_stop_repeating(int tag)
{
    pthread_mutex_lock(&evlock);
    int i;
    for (i = 0; i < npending; i++)
        if (pending[i].tag == tag && pending[i].period > 0)
            pending[i] = pending[--npending], i--;
    pthread_mutex_unlock(&evlock);
}

void wex_cancel_pending(void)
{
    pthread_mutex_lock(&evlock);
    int i;
    for (i = 0; i < npending; i++)
        if (pending[i].period == 0)
            pending[i] = pending[--npending], i--;
    pthread_mutex_unlock(&evlock);
}

BOOL32 wex_next_event(int32_t *id)
{
    BOOL32 got = 0;
    pthread_mutex_lock(&evlock);
    if (rcount > 0) {
        *id = ready[rhead];
        rhead = (rhead + 1) % MAXQ;
        rcount--;
        got = 1;
        /* The program reads one id per signal: signal again while more are waiting. */
        if (rcount > 0)
            wince_set_named_event(GUI_EVENT_NAME);
    } else {
        *id = 0;
    }
    pthread_mutex_unlock(&evlock);
    return got;
}

/* ---- memory blocks --------------------------------------------------------------------- */

typedef struct { char name[48]; void *p; size_t size; } block_t;
static block_t blocks[32];
static pthread_mutex_t blocklock = PTHREAD_MUTEX_INITIALIZER;

void *wex_block(const char *name, size_t size)
{
    int i;
    void *p = NULL;
    pthread_mutex_lock(&blocklock);
    for (i = 0; i < 32 && blocks[i].p; i++)
        if (strcmp(blocks[i].name, name) == 0) {
            p = blocks[i].p;
            break;
        }
    if (!p && i < 32) {
        /* Zeroed, and never smaller than 64 KB: a settings struct the stand-in does not know
         * still fits. */
        if (size < 65536)
            size = 65536;
        p = calloc(1, size);
        snprintf(blocks[i].name, sizeof blocks[i].name, "%s", name);
        blocks[i].p = p;
        blocks[i].size = size;
    }
    pthread_mutex_unlock(&blocklock);
    return p;
}

/* ---- power ----------------------------------------------------------------------------- */

void wex_power_status(int remote, WexPowerStatus *ps)
{
    static long t0;
    if (!t0)
        t0 = wex_now_ms();
    /* On battery; one percent less every ten minutes, down to 15 %. */
    float cap = (remote ? 78.0f : 86.0f) - (float)((wex_now_ms() - t0) / 600000L);
    if (cap < 15.0f)
        cap = 15.0f;
    ps->bIsAC_Connected = 0;
    ps->fBatteryCapacity = cap;
}

/* ---- device information ---------------------------------------------------------------- */

#define FARENDSTATE_CONNECTED 3   /* FarEndDeviceState.FAREND_CONNECTED */
#define DEVICE_LOCAL 0
#define DEVICE_REMOTE 1

static void fill_device(void *b, const char *side, int remote)
{
    char path[160];
    WexPowerStatus ps;
#define F(name) (snprintf(path, sizeof path, "%s.%s", side, name), path)
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("deviceType"), 0, remote ? DEVICE_REMOTE : DEVICE_LOCAL);
    wx_set_str(b, WX_FIELDS_DualDeviceInfo, F("chSerialNumber"), remote ? "SN00000002" : "SN00000001");
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("bCommercialUnit"), 0, 1);
    wx_set_str(b, WX_FIELDS_DualDeviceInfo, F("chHardwareRev"), "HW-1.0");
    wx_set_str(b, WX_FIELDS_DualDeviceInfo, F("chSoftwareRev"), "1.0.0");
    wx_set_str(b, WX_FIELDS_DualDeviceInfo, F("chVaakyaSoftwareRev"), "1.0.0");
    wx_set_str(b, WX_FIELDS_DualDeviceInfo, F("chBootloaderRev"), "1.0");
    /* calibration due a year ahead of the stand-in's build */
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("calDueDate.wYear"), 0, 2030);
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("calDueDate.wMonth"), 0, 1);
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("calDueDate.wDay"), 0, 1);
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("probeInfo.probeType"), 0, wex_probe_type(remote));
    wx_set_str(b, WX_FIELDS_DualDeviceInfo, F("probeInfo.chSerialNumber"), remote ? "PR0000002" : "PR0000001");
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("probeInfo.uTestCount"), 0, 120);
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("probeInfo.uiRevNo"), 0, 1);
    wex_power_status(remote, &ps);
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("powerStatus.bIsAC_Connected"), 0, ps.bIsAC_Connected);
    wx_set(b, WX_FIELDS_DualDeviceInfo, F("powerStatus.fBatteryCapacity"), 0, ps.fBatteryCapacity);
#undef F
}

void *wex_dual_device_info(void)
{
    void *b = wex_block("DualDeviceInfo", WX_SIZE_DualDeviceInfo);
    fill_device(b, "nearEndDeviceInfo", 0);
    fill_device(b, "farEndDeviceInfo", 1);
    wx_set(b, WX_FIELDS_DualDeviceInfo, "farEndDeviceState", 0, FARENDSTATE_CONNECTED);
    return b;
}

/* ---- backlight, versions --------------------------------------------------------------- */

static uint32_t brightness = 80;

uint32_t wex_get_brightness(void)
{
    return brightness;
}

void wex_set_brightness(uint32_t level)
{
    brightness = level;
}

static WCHAR16 *utf16(const char *s)
{
    size_t n = strlen(s), i;
    WCHAR16 *w = calloc(n + 1, sizeof *w);
    for (i = 0; i < n; i++)
        w[i] = (unsigned char)s[i];
    return w;
}

void wex_versions(void **dll, void **os, void **boot, const char *dll_name)
{
    static WCHAR16 *d, *o, *b;
    if (!d) {
        char buf[96];
        snprintf(buf, sizeof buf, "%s stand-in 1.0", dll_name);
        d = utf16(buf);
        o = utf16("Linux (Mono)");
        b = utf16("none");
    }
    *dll = d;
    *os = o;
    *boot = b;
}

/* ---- far-end messages ------------------------------------------------------------------ */

int32_t wex_send_comm(const uint8_t *data, uint32_t len)
{
    (void)data;
    wex_trace("comm message of %u bytes to the far end (no far-end unit answers)", len);
    return SYNELOR_NO_ERROR;
}

BOOL32 wex_get_comm(void **data, uint32_t *len)
{
    static uint8_t empty[4];
    *data = empty;
    *len = 0;
    return 0;
}

void wex_flush_comm(void)
{
}

/* ---- licence keys ---------------------------------------------------------------------- */

BOOL32 wex_read_licence_keys(const WCHAR16 *path, void **ptr, uint32_t *num)
{
    static uint8_t none[16];
    (void)path;
    /* Reading a key needs the instrument's own key check, which the stand-in does not have:
     * no key is found, so licensed features stay locked. */
    *ptr = none;
    *num = 0;
    return 1;
}

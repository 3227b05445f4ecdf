/* Native stand-in for the instrument's fiber library FiberWeXDLL.dll (not the real device code):
 * fiber loss (two fibers, two wavelengths each way), power meter and light source, MPO (12
 * channels) and the inspection probe. Test n (from 0) of an even number passes; an odd one fails
 * (fiber: fiber 1 at wavelength 1 has a dirty connector, 1.30 dB more than the link's own loss;
 * MPO: fiber 2 loses too much, fibers 3 and 4 crossed). The fiber losses are judged as the device
 * does, against the settings the program wrote (FiberTestSettings): the link validation limit
 * when it is on, else the loss budget of the standard (length x loss per km + connectors +
 * splices); and against each network limit file the program loaded (loadFiberLimit). Values are
 * in the units the program's structs hold: losses and margins in 0.01 dB, powers in 0.01 dBm,
 * the fiber length in 0.01 m. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "wexcommon.h"
#include "wex_fields.h"
#include "wex_layout.h"

const char *wex_lib_name = "FiberWeXDLL";

/* A fiber or MPO unit's event thread reads this library. */
int wex_reads_events(void) { return wex_unit() != WEX_UNIT_COPPER; }

/* Events (DalrovoEventId). */
#define EV_AUTOTEST_CANCELLED 2
#define EV_AUTOTEST_COMPLETED 22
#define EV_BIDISTEP2_DONE 79
#define EV_SET_REF_START_FIBER 83
#define EV_SET_REF_COMPLETE_FIBER 84
#define EV_POWERMETER_UPDATE 101
#define EV_POWERMETER_SETREF_DONE 102
#define EV_POWERMETER_GETABSPOW_DONE 103
#define EV_MPO_AUTOTEST_COMPLETED 112
#define EV_MPO_POWER_METER_TEST_COMPLETED 113
#define EV_MPO_TX_CH_STATE_CHANGED 114
#define EV_MPO_SET_REF_COMPLETE 116
#define EV_LENGTHTEST_COMPLETED 149
#define EV_NVPTEST_COMPLETED 150

#define R_PASS 0
#define R_FAIL 1
#define R_NONE 7
#define NETWORK_LIMIT_ONLY 1

#define TAG_POWERMETER 2
#define TAG_MPO_POWERMETER 3

#define FIBER_LENGTH_M 85.32
#define REFRACTIVE_INDEX 1.4682

static int fiber_tests, mpo_tests;
static int lambda1_on, lambda2_on, light_on;
static uint16_t mpo_tx_state; /* as the program sends it: inverted, a set bit is a dark channel */
static int polarity_check = 1;

#define FT WX_FIELDS_FiberTier1TestResult
#define FS WX_FIELDS_FiberTestSettings
#define MT WX_FIELDS_MpoTestResultUnmanaged
#define MS WX_FIELDS_MpoTestSettingsUnmanaged

/* Its network limit results end at the first negative limit index: none before a test. */
static void *fiber_results(void)
{
    static int ready;
    void *r = wex_block("FiberTier1TestResult", WX_SIZE_FiberTier1TestResult);
    if (!ready++)
        wx_set(r, FT, "Results0.limitIdx", 0, -1);
    return r;
}

/* MPO maps give, for each transmit fiber, the receive fiber (0 to 11) it reaches; the reference
 * map starts straight through. */
static void *mpo_results(void)
{
    static int ready;
    void *r = wex_block("MpoTestResultUnmanaged", WX_SIZE_MpoTestResultUnmanaged);
    int ch;
    for (ch = 0; !ready && ch < 12; ch++)
        wx_set(r, MT, "ReferenceMap", ch, ch);
    ready = 1;
    return r;
}

static void stamp(void *r, const wx_field *t)
{
    time_t now = time(NULL);
    char when[32];
    strftime(when, sizeof when, "%m/%d/%Y %H:%M:%S", localtime(&now));
    wx_set_str(r, t, "setRefTime", when);
}

/* Reference power levels, 0.01 dBm; a set reference also reports them as fiber 1's local to
 * remote and fiber 2's remote to local results. */
static void set_reference(void *r)
{
    static const char *dir[4] = { "Wavelength1_LocalToRemote", "Wavelength1_RemoteToLocal", "Wavelength2_LocalToRemote", "Wavelength2_RemoteToLocal" };
    static const int dbm[4] = { -2050, -2071, -2412, -2430 };
    char p[96];
    int i;
    for (i = 0; i < 4; i++) {
        snprintf(p, sizeof p, "caliData.dbm_%s", dir[i]);
        wx_set(r, FT, p, 0, dbm[i]);
        snprintf(p, sizeof p, "fiber%d.%s.resultData", i % 2 + 1, dir[i]);
        wx_set(r, FT, p, 0, dbm[i]);
    }
    stamp(r, FT);
}

static void *fiber_settings(void)
{
    return wex_block("FiberTestSettings", WX_SIZE_FiberTestSettings);
}

/* Network limits loaded (loadFiberLimit), kept in the settings' fibernetworklimit slots. */
#define MAX_NET_LIMITS 100
static int net_limits, net_active[MAX_NET_LIMITS];

/* One loss result (0.01 dB) against its limit (none: 0x7fff). */
static int set_loss(void *r, const char *where, int loss, int limit, int *worst)
{
    char path[128];
    int margin = limit == 0x7fff ? 0x7fff : limit - loss;
    snprintf(path, sizeof path, "%s.resultData", where);
    wx_set(r, FT, path, 0, loss);
    snprintf(path, sizeof path, "%s.margin", where);
    wx_set(r, FT, path, 0, margin);
    snprintf(path, sizeof path, "%s.resultPassFailType", where);
    wx_set(r, FT, path, 0, limit == 0x7fff ? R_NONE : margin >= 0 ? R_PASS : R_FAIL);
    if (margin < *worst)
        *worst = margin;
    return margin >= 0;
}

/* The standard's limit at one wavelength (w 1 or 2), 0.01 dB: the link validation limit, or the
 * loss budget of the link; none (0x7fff) when neither test is on. */
static int std_limit(const void *st, int w, int sm, double km)
{
    char path[96];
    if (wx_get(st, FS, "fiberLimit.linkValidationActive", 0)) {
        snprintf(path, sizeof path, "fiberLimit.linkValidationLimitLambda%d%s", w, sm ? "SM" : "MM");
        return (int)wx_get(st, FS, path, 0);
    }
    if (!wx_get(st, FS, "fiberLimit.lossLengthTestsActive", 0))
        return 0x7fff;
    snprintf(path, sizeof path, "fiberLimit.lossPerKmLimitLambda%d%s", w, sm ? "SM" : "MM");
    return (int)floor(km * wx_get(st, FS, path, 0) + 0.5)
        + (int)wx_get(st, FS, "connectorSpliceData.nConnectors", 0) * (int)wx_get(st, FS, "connectorSpliceData.lossPerConnector", 0)
        + (int)wx_get(st, FS, "connectorSpliceData.nSplices", 0) * (int)wx_get(st, FS, "connectorSpliceData.lossPerSplice", 0);
}

/* The loss of the link at wavelength w (0 or 1), 0.01 dB: it has the connectors and splices the
 * settings name (0.35 dB per mated connector pair, 0.10 dB per splice) and the fiber's
 * attenuation per km at that wavelength. */
static int link_loss(const void *st, int w, int sm)
{
    static const int atten[2][2] = { { 250, 80 }, { 35, 22 } };
    return (int)floor(FIBER_LENGTH_M / 1000.0 * atten[sm][w] + 0.5)
        + 35 * (int)wx_get(st, FS, "connectorSpliceData.nConnectors", 0) + 10 * (int)wx_get(st, FS, "connectorSpliceData.nSplices", 0);
}

static const char *LEGS[8] = {
    "fiber1.Wavelength1_LocalToRemote", "fiber1.Wavelength1_RemoteToLocal",
    "fiber1.Wavelength2_LocalToRemote", "fiber1.Wavelength2_RemoteToLocal",
    "fiber2.Wavelength1_LocalToRemote", "fiber2.Wavelength1_RemoteToLocal",
    "fiber2.Wavelength2_LocalToRemote", "fiber2.Wavelength2_RemoteToLocal",
};

static void fiber_measure(void)
{
    void *r = fiber_results(), *st = fiber_settings();
    int k = fiber_tests++;
    int bad = k % 2 == 1, sm = wex_probe_type(0) != PROBE_FIBER_MM;
    double km = FIBER_LENGTH_M / 1000.0;
    int loss[8], lim[2], worst[2] = { 9999, 9999 };
    int i, w, ok = 1, net_ok = 1, net_any = 0, length = (int)(FIBER_LENGTH_M * 100 + 0.5);
    wex_trace("fiber autotest %d: %s", k, bad ? "fiber 1 at wavelength 1: dirty connector" : "good link");
    if (wx_get(r, FT, "caliData.dbm_Wavelength1_LocalToRemote", 0) == 0)
        set_reference(r);
    for (w = 0; w < 2; w++)
        lim[w] = std_limit(st, w + 1, sm, km);
    wex_trace("limits %d %d (0.01 dB)", lim[0], lim[1]);
    for (i = 0; i < 8; i++) {
        w = (i / 2) % 2;
        loss[i] = link_loss(st, w, sm) + (i * 3 + k) % 3 + (bad && i < 2 ? 130 : 0);
        ok &= set_loss(r, LEGS[i], loss[i], lim[w], &worst[w]);
    }
    wx_set(r, FT, "wavelength1_WorstMargin", 0, worst[0]);
    wx_set(r, FT, "wavelength2_WorstMargin", 0, worst[1]);
    wx_set(r, FT, "fiberLength", 0, length);
    int len_limit = (int)wx_get(st, FS, "fiberLimit.lengthLimit", 0);
    wx_set(r, FT, "resultPassFail_fiberLength", 0, len_limit <= 0 ? R_NONE : length <= len_limit * 100 ? R_PASS : R_FAIL);
    wx_set(r, FT, "propDelay", 0, (int)(FIBER_LENGTH_M * REFRACTIVE_INDEX / 0.299792458 + 0.5));
    wx_set(r, FT, "fRefractiveIndex", 0, REFRACTIVE_INDEX);
    wx_set(r, FT, "fiberTestParameters", 0, wx_get(st, FS, "fiberTestParameters", 0));
    /* the limit the link was judged by: the settings' limit, its loss-per-km fields replaced by
     * the link's budget */
    const char *lf[] = { "linkValidationActive", "linkValidationLimitLambda1SM", "linkValidationLimitLambda2SM",
        "linkValidationLimitLambda1MM", "linkValidationLimitLambda2MM", "lossLengthTestsActive", "lengthLimit" };
    char a[96], b[96];
    for (i = 0; i < 7; i++) {
        snprintf(a, sizeof a, "updatedFiberLimit.%s", lf[i]);
        snprintf(b, sizeof b, "fiberLimit.%s", lf[i]);
        wx_set(r, FT, a, 0, wx_get(st, FS, b, 0));
    }
    for (w = 0; w < 2; w++) {
        snprintf(a, sizeof a, "updatedFiberLimit.lossPerKmLimitLambda%d%s", w + 1, sm ? "SM" : "MM");
        wx_set(r, FT, a, 0, lim[w] == 0x7fff ? 0 : lim[w]);
    }
    /* each network limit: its loss at the two wavelengths against the worst leg, its length */
    for (i = 0; i < MAX_NET_LIMITS; i++) {
        char p[64];
        snprintf(p, sizeof p, "Results%d.limitIdx", i);
        if (i >= net_limits) {
            wx_set(r, FT, p, 0, -1);
            break;
        }
        int nl[2], nok = 1;
        snprintf(a, sizeof a, "fiberLimit.fibernetworklimit%d.Limit_%snm", i, sm ? "1310" : "850");
        nl[0] = (int)wx_get(st, FS, a, 0);
        snprintf(a, sizeof a, "fiberLimit.fibernetworklimit%d.Limit_%snm", i, sm ? "1550" : "1300");
        nl[1] = (int)wx_get(st, FS, a, 0);
        wx_set(r, FT, p, 0, i);
        snprintf(p, sizeof p, "Results%d.isLimitActive", i);
        wx_set(r, FT, p, 0, net_active[i]);
        for (w = 0; w < 2; w++) {
            int l0 = loss[w * 2];
            int j;
            for (j = 0; j < 8; j++)
                if ((j / 2) % 2 == w && loss[j] > l0)
                    l0 = loss[j];
            snprintf(p, sizeof p, "Results%d.margin_lambda%d", i, w + 1);
            wx_set(r, FT, p, 0, nl[w] < 0 ? 9999 : nl[w] - l0);
            if (nl[w] >= 0 && nl[w] < l0)
                nok = 0;
        }
        snprintf(a, sizeof a, "fiberLimit.fibernetworklimit%d.LengthLimit", i);
        int nlen = (int)wx_get(st, FS, a, 0), len_ok = nlen <= 0 || length <= nlen * 100;
        snprintf(p, sizeof p, "Results%d.resultPassFail_fiberLength", i);
        wx_set(r, FT, p, 0, len_ok ? R_PASS : R_FAIL);
        snprintf(p, sizeof p, "Results%d.resultPassFailLoss", i);
        wx_set(r, FT, p, 0, nok ? R_PASS : R_FAIL);
        if (net_active[i]) {
            net_any = 1;
            net_ok &= nok && len_ok;
        }
    }
    wx_set(r, FT, "resultPassFail_networklimits", 0, !net_any ? R_NONE : net_ok ? R_PASS : R_FAIL);
    if ((int)wx_get(st, FS, "fiberTestParameters", 0) & NETWORK_LIMIT_ONLY)
        ok = net_ok;
    else
        ok &= net_ok;
    wx_set(r, FT, "overallResult", 0, ok ? R_PASS : R_FAIL);
}

/* The power meter, 0.01 dB steps of drift from reading to reading: the source straight into the
 * meter until a reference is set, then through the link under test (after an even number of
 * references the link has the dirty connector at wavelength 1). The loss is judged against the
 * settings' link validation limit, a reference set or not (the program's power meter screen says
 * the previous reference is used; before any, the meter reads loss 0). */
static int pm_refs;
static const double SOURCE_DBM[2] = { -20.43, -24.12 };

static void power_reading(void)
{
    static int tick;
    void *r = fiber_results(), *st = fiber_settings();
    int w, sm = wex_probe_type(0) != PROBE_FIBER_MM;
    char p[96], q[96];
    tick++;
    for (w = 0; w < 2; w++) {
        snprintf(q, sizeof q, "powerMeter.PowerMeterCalDatalamda%d.refPowdBm", w + 1);
        double ref = wx_get(r, FT, q, 0), drift = 0.01 * ((tick + 3 * w) % 5);
        double a = ref != 0 ? ref - (link_loss(st, w, sm) + (pm_refs % 2 == 0 && w == 0 ? 130 : 0)) / 100.0 - drift : SOURCE_DBM[w] - drift;
        int loss = ref != 0 ? (int)floor((ref - a) * 100 + 0.5) : 0;
        snprintf(p, sizeof p, "fiberLimit.linkValidationLimitLambda%d%s", w + 1, sm ? "SM" : "MM");
        int limit = (int)wx_get(st, FS, p, 0);
        snprintf(p, sizeof p, "powerMeter.PowerMeterCalDatalamda%d.AbsPowdBm", w + 1);
        wx_set(r, FT, p, 0, a);
        snprintf(p, sizeof p, "powerMeter.PowerMeterCalDatalamda%d.RelPowdB", w + 1);
        wx_set(r, FT, p, 0, ref != 0 ? a - ref : 0);
        snprintf(p, sizeof p, "powerMeter.PowerMeterResultLambda%d.resultData", w + 1);
        wx_set(r, FT, p, 0, loss);
        snprintf(p, sizeof p, "powerMeter.PowerMeterResultLambda%d.margin", w + 1);
        wx_set(r, FT, p, 0, limit - loss);
        snprintf(p, sizeof p, "powerMeter.PowerMeterResultLambda%d.resultPassFailType", w + 1);
        wx_set(r, FT, p, 0, loss <= limit ? R_PASS : R_FAIL);
    }
}

/* MPO: 12 channels, straight through (method A), judged against the settings' loss limit for the
 * channels under test (bit 0 = fiber 1; none set: all twelve). An odd test has fiber 2 too lossy
 * and fibers 3 and 4 crossed (a polarity fault when the polarity check is on). */
#define R_UNTESTED 5
static void mpo_measure(int map_only)
{
    void *r = mpo_results(), *st = wex_block("MpoTestSettings", WX_SIZE_MpoTestSettingsUnmanaged);
    int k = map_only ? mpo_tests : mpo_tests++;
    int bad = k % 2 == 1, ch, ok = 1;
    int limit = (int)wx_get(st, MS, "LossLimit", 0), under = (int)wx_get(st, MS, "ChannelsUnderTest", 0) & 0xfff;
    wex_trace("MPO %s %d: %s, limit %d, channels %03x", map_only ? "fiber map" : "autotest", k, bad ? "fiber 2 too lossy, fibers 3 and 4 crossed" : "good link", limit, under);
    if (!under)
        under = 0xfff;
    for (ch = 0; ch < 12; ch++) {
        int loss = 62 + (ch * 7) % 23 + (bad && ch == 1 ? 240 : 0);
        int margin = limit - loss;
        int on = !((mpo_tx_state >> ch) & 1), crossed = bad && (ch == 2 || ch == 3);
        wx_set(r, MT, "ConnectionMap", ch, crossed ? 5 - ch : ch);
        wx_set(r, MT, "connectMapResult", ch, crossed ? R_FAIL : R_PASS);
        if (crossed && polarity_check)
            ok = 0;
        if (map_only)
            continue;
        if (!((under >> ch) & 1)) {
            wx_set(r, MT, "power", ch, -6000);
            wx_set(r, MT, "loss", ch, 0);
            wx_set(r, MT, "margin", ch, 0);
            wx_set(r, MT, "result", ch, R_UNTESTED);
            continue;
        }
        wx_set(r, MT, "power", ch, on ? -2050 - loss : -6000);
        wx_set(r, MT, "loss", ch, loss);
        wx_set(r, MT, "margin", ch, margin);
        wx_set(r, MT, "result", ch, margin >= 0 ? R_PASS : R_FAIL);
        if (margin < 0)
            ok = 0;
    }
    wx_set(r, MT, "ConnectionMethod", 0, 'A');
    if (!map_only)
        wx_set(r, MT, "overallResult", 0, ok ? R_PASS : R_FAIL);
}

/* ---- library and test-app lifetime ----------------------------------------------------- */

extern int32_t Init(int32_t *context);

WEXAPI int32_t FiberInit(int32_t *psi) { return Init(psi); }
WEXAPI int32_t initDalrovoFiber(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t exitDalrovoFiber(void) { wex_cancel_pending(); return SYNELOR_NO_ERROR; }
WEXAPI int32_t initFiberDalrovoPts(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t initDalrovoFiberTestApp(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t exitDalrovoFiberTestApp(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t stopFiberThreads(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t resumeFiberThreads(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t initFiberTestMemory(void) { fiber_results(); return SYNELOR_NO_ERROR; }
WEXAPI int32_t freeFiberTestMemory(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t initFiberMemory(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t freeFiberMemory(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t VaakyaHousekeepingDone(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t saveFiberCalibration(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t exitFiberFactoryCalibration(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t SwitchToProperGui(void) { return 0; }
WEXAPI int32_t PerformMPOFpgaInit(void) { return 0; }
WEXAPI int32_t PerformFiberFpgaInit(void) { return 0; }
WEXAPI int32_t refreshFiberProbeDetails_Wr(void) { wex_dual_device_info(); return 0; }
WEXAPI void ReadCurrentTemp_Process(int32_t cfg) { (void)cfg; }

/* ---- fiber autotest and set reference -------------------------------------------------- */

WEXAPI int32_t performFiberAutotest(int32_t direction)
{
    (void)direction;
    fiber_measure();
    wex_post(EV_AUTOTEST_COMPLETED, 1500);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t performFiberAutotest_FarEndMode(int32_t direction) { return performFiberAutotest(direction); }
WEXAPI int32_t performRemoteFiberAutotest(void) { return performFiberAutotest(0); }
WEXAPI int32_t FiberAutotestDemo(int32_t id) { (void)id; return performFiberAutotest(0); }

WEXAPI int32_t continueRemoteFiberAutotestStep2(void)
{
    wex_post(EV_BIDISTEP2_DONE, 1000);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t stopFiberAutotest(void)
{
    wex_cancel_pending();
    wex_post(EV_AUTOTEST_CANCELLED, 100);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t resetFiberAutotest(void) { wex_cancel_pending(); return SYNELOR_NO_ERROR; }

WEXAPI int32_t PerformFiberSetReference(int32_t direction)
{
    (void)direction;
    set_reference(fiber_results());
    wex_post(EV_SET_REF_START_FIBER, 200);
    wex_post(EV_SET_REF_COMPLETE_FIBER, 1500);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t continueRemoteFiberSetReferenceStep2(void)
{
    wex_post(EV_SET_REF_COMPLETE_FIBER, 1000);
    return SYNELOR_NO_ERROR;
}

/* Set reference at the far end: nothing between the two ends yet, so length and loss are 0. */
WEXAPI int32_t BT_PerformFiberSetReference(int32_t *len, float *loss1, float *loss2)
{
    set_reference(fiber_results());
    *len = 0;
    *loss1 = 0;
    *loss2 = 0;
    return SYNELOR_NO_ERROR;
}

WEXAPI void ProcessSetReferenceData(int32_t cfg, float *measured)
{
    (void)cfg;
    *measured = -20.50f;
}

/* One measurement at once: length in 0.01 m, losses in dB. */
WEXAPI void PerformActualTest_ext(int32_t *len, float *loss1, float *loss2)
{
    fiber_measure();
    void *r = fiber_results();
    *len = (int32_t)wx_get(r, FT, "fiberLength", 0);
    *loss1 = (float)(wx_get(r, FT, "fiber1.Wavelength1_LocalToRemote.resultData", 0) / 100.0);
    *loss2 = (float)(wx_get(r, FT, "fiber1.Wavelength2_LocalToRemote.resultData", 0) / 100.0);
}

/* ---- length and NVP -------------------------------------------------------------------- */

WEXAPI int32_t Tools_Length_Delay(int32_t nvp)
{
    (void)nvp;
    wx_set(fiber_results(), FT, "fiberLength", 0, (int)(FIBER_LENGTH_M * 100 + 0.5));
    wex_post(EV_LENGTHTEST_COMPLETED, 600);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t Tools_Fiber_Length_Delay(int32_t nvp) { return Tools_Length_Delay(nvp); }

/* The refractive index, in 1/10000, at which the fiber attached measures the length given. */
WEXAPI int32_t Tools_Fiber_LearnNVP(int32_t length, int32_t *nvp)
{
    if (length > 0)
        *nvp = (int32_t)(REFRACTIVE_INDEX * 10000 * FIBER_LENGTH_M / length + 0.5);
    wex_post(EV_NVPTEST_COMPLETED, 600);
    return SYNELOR_NO_ERROR;
}

/* ---- power meter, light source --------------------------------------------------------- */

WEXAPI int32_t Tools_PowerMeter(void) { power_reading(); wex_post(EV_POWERMETER_UPDATE, 300); return SYNELOR_NO_ERROR; }
WEXAPI int32_t startPowerMeterPeriodicUpdate(void) { power_reading(); wex_post_repeating(EV_POWERMETER_UPDATE, 1000, TAG_POWERMETER); return SYNELOR_NO_ERROR; }
WEXAPI int32_t stopPowerMeterPeriodicUpdate(void) { wex_stop_repeating(TAG_POWERMETER); return SYNELOR_NO_ERROR; }

WEXAPI int32_t getAbsoluteOpticalPowerLambda1(void) { power_reading(); wex_post(EV_POWERMETER_GETABSPOW_DONE, 200); return SYNELOR_NO_ERROR; }
WEXAPI int32_t getAbsoluteOpticalPowerLambda2(void) { power_reading(); wex_post(EV_POWERMETER_GETABSPOW_DONE, 200); return SYNELOR_NO_ERROR; }
WEXAPI int32_t getRelativePowerOpticalPowerLambda1(void) { power_reading(); wex_post(EV_POWERMETER_UPDATE, 200); return SYNELOR_NO_ERROR; }
WEXAPI int32_t getRelativePowerOpticalPowerLambda2(void) { power_reading(); wex_post(EV_POWERMETER_UPDATE, 200); return SYNELOR_NO_ERROR; }

/* A reference: the source straight into the meter (its level now), after which the meter reads
 * through the link. */
static int32_t set_power_reference(int w)
{
    char p[96];
    snprintf(p, sizeof p, "powerMeter.PowerMeterCalDatalamda%d.refPowdBm", w + 1);
    wx_set(fiber_results(), FT, p, 0, SOURCE_DBM[w]);
    pm_refs++;
    power_reading();
    wex_post(EV_POWERMETER_SETREF_DONE, 200);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t setRefPowerFiberPowerMeterLamda1(void) { return set_power_reference(0); }
WEXAPI int32_t setRefPowerFiberPowerMeterLamda2(void) { return set_power_reference(1); }

WEXAPI int32_t turnOnOpticaPowerLambda1(BOOL32 on) { lambda1_on = on != 0; wex_trace("lambda 1 %d", on); return SYNELOR_NO_ERROR; }
WEXAPI int32_t turnOnOpticaPowerLambda2(BOOL32 on) { lambda2_on = on != 0; wex_trace("lambda 2 %d", on); return SYNELOR_NO_ERROR; }
WEXAPI int32_t LightSourceTurnedON(void) { light_on = 1; return SYNELOR_NO_ERROR; }
WEXAPI int32_t LightSourceTurnedOFF(void) { light_on = 0; return SYNELOR_NO_ERROR; }
WEXAPI int32_t startVFLPeriodicUpdate(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t stopVFLPeriodicUpdate(void) { return SYNELOR_NO_ERROR; }

/* A network limit file (CSV: two title lines, then name, loss at 850, 1300, 1310, 1550 nm in dB,
 * empty when not tested, the connector and splice loss and the length limit in m) goes into the
 * next fibernetworklimit slot of the settings; its id (slot) is returned, -1 when unreadable. */
WEXAPI int32_t loadFiberLimit(const uint8_t *limit, int32_t active)
{
    char path[260], line[256], *f[8], *c;
    int i, n = 0;
    for (i = 0; i < 259 && limit && limit[i] >= 0x20; i++)
        path[i] = limit[i] == '\\' ? '/' : (char)limit[i];
    path[i] = 0;
    FILE *fp = net_limits < MAX_NET_LIMITS ? fopen(path, "r") : NULL;
    if (!fp)
        return -1;
    for (i = 0; i < 3 && fgets(line, sizeof line, fp); i++)
        ;
    fclose(fp);
    if (i < 3)
        return -1;
    for (c = line; n < 8; n++) {
        f[n] = c;
        c += strcspn(c, ",\r\n");
        if (*c != ',') {
            *c = 0;
            break;
        }
        *c++ = 0;
    }
    if (n < 7)
        return -1;
    void *st = fiber_settings();
    int id = net_limits++;
    const char *names[] = { "Limit_850nm", "Limit_1300nm", "Limit_1310nm", "Limit_1550nm", "Max_connector_loss", "Max_splice_loss" };
    char p[96];
    for (i = 0; i < 6; i++) {
        snprintf(p, sizeof p, "fiberLimit.fibernetworklimit%d.%s", id, names[i]);
        wx_set(st, FS, p, 0, *f[i + 1] ? floor(atof(f[i + 1]) * 100 + 0.5) : -1);
    }
    snprintf(p, sizeof p, "fiberLimit.fibernetworklimit%d.LengthLimit", id);
    wx_set(st, FS, p, 0, atoi(f[7]));
    snprintf(p, sizeof p, "fiberLimit.fibernetworklimit%d.limit_index", id);
    wx_set(st, FS, p, 0, id);
    snprintf(p, sizeof p, "fiberLimit.fibernetworklimit%d.IsStandard", id);
    wx_set(st, FS, p, 0, strstr(path, "CustomLimits") == NULL);
    net_active[id] = active != 0;
    wex_trace("network limit %d: %s (%s)", id, f[0], active ? "active" : "not active");
    return id;
}

WEXAPI BOOL32 EraseFiberLimits(void)
{
    net_limits = 0;
    wx_set(fiber_results(), FT, "Results0.limitIdx", 0, -1);
    return 1;
}

/* ---- memory blocks --------------------------------------------------------------------- */

WEXAPI int32_t getFiberTestSettingsMem(void **p) { *p = wex_block("FiberTestSettings", WX_SIZE_FiberTestSettings); return SYNELOR_NO_ERROR; }
WEXAPI int32_t getFiberTestResultsMem(void **p) { *p = fiber_results(); return SYNELOR_NO_ERROR; }
WEXAPI int32_t getMPOTestSettingsMem(void **p) { *p = wex_block("MpoTestSettings", WX_SIZE_MpoTestSettingsUnmanaged); return SYNELOR_NO_ERROR; }
WEXAPI int32_t getMPOTestResultsMem(void **p) { *p = mpo_results(); return SYNELOR_NO_ERROR; }
WEXAPI int32_t getDolphinSettingsMem(void **p) { *p = wex_block("DolphinSettings", WX_SIZE_DolphinSettings); return SYNELOR_NO_ERROR; }

/* ---- MPO ------------------------------------------------------------------------------- */

/* The unit's role is the first line of its unit info file, which the program reads too (0 local,
 * 1 remote). A remote MPO unit is the light source: its start switches the light on, and it
 * measures and finishes nothing (the local unit's power meter does). */
static int unit_is_remote(void)
{
    FILE *f = fopen("/ResidentFlash3/DeviceInfo/DeviceConfig.dat", "r");
    int c = f ? fgetc(f) : '0';
    if (f)
        fclose(f);
    return c == '1';
}

WEXAPI int32_t StartMPOAutotest(void)
{
    if (unit_is_remote()) {
        wex_trace("MPO light source on");
        return SYNELOR_NO_ERROR;
    }
    mpo_measure(0);
    wex_post(EV_MPO_AUTOTEST_COMPLETED, 1500);
    return SYNELOR_NO_ERROR;
}
WEXAPI int32_t StopMPOAutotest(void) { wex_cancel_pending(); return 0; }

WEXAPI int32_t PerformMPOSetReference(void)
{
    void *r = mpo_results();
    int ch;
    for (ch = 0; ch < 12; ch++)
        wx_set(r, MT, "ReferenceMap", ch, ch);
    wx_set(r, MT, "ReferenceMethod", 0, 1);
    stamp(r, MT);
    wex_post(EV_MPO_SET_REF_COMPLETE, 1500);
    return 0;
}

WEXAPI int32_t StartMPOPowerMeter(void)
{
    mpo_measure(0);
    wex_post_repeating(EV_MPO_POWER_METER_TEST_COMPLETED, 1000, TAG_MPO_POWERMETER);
    return 0;
}

WEXAPI int32_t StopMPOPowerMeter(void) { wex_stop_repeating(TAG_MPO_POWERMETER); return 0; }

WEXAPI int32_t SetMPOTxChannelStatus(uint16_t state)
{
    mpo_tx_state = state;
    wex_trace("MPO channels lit %03x", ~state & 0xfff);
    wex_post(EV_MPO_TX_CH_STATE_CHANGED, 200);
    return 0;
}

WEXAPI int32_t GetMPOTxChannelStatus(uint16_t *state) { *state = mpo_tx_state; return 0; }
/* The fiber map is the reference procedure in loopback: it ends as a reference does. */
WEXAPI int32_t PerformMPOFiberMap(void) { mpo_measure(1); wex_post(EV_MPO_SET_REF_COMPLETE, 1200); return 0; }
WEXAPI void enablePolarityCheck(int32_t on) { polarity_check = on; }

/* ---- inspection probe ------------------------------------------------------------------ */
/* A plain end-face inspection probe, always attached: starting the probe library raises its
 * attach. It draws no end-face image (the real probe library draws the live view, the still
 * image and the result overlay onto the screen itself; that is not rebuilt here), so its results
 * carry no image. Live mode raises the live-view event and, once the picture has settled in
 * focus, the focus event; freeze raises the frozen-view event; a test capture raises the
 * test-view event and, after the analysis, the test-results event with the result in the
 * InspectionProbeTestResult block. Test n (from 0) of an even number passes; an odd one fails (a
 * scratch across the cladding, zone B). The zones are those of the profile chosen (IEC
 * 61300-3-35 diameters: single-mode core 25 um, multimode core 65 um, cladding 115 um, adhesive
 * 135 um, contact 250 um); the fiber is 125 um with a 9 um (SM) or 50 um (MM) core. */

#define EV_DOLPHIN_PROBE_ATTACHED 125
#define EV_LIVE_VIEW_INVOKED 127
#define EV_TEST_VIEW_INVOKED 128
#define EV_FROZEN_VIEW_INVOKED 129
#define EV_FOCUS_CHANGED 134
#define EV_TEST_RESULTS_RECEIVED 145

#define IPR_SIZE WX_SIZE_InspectionProbeTestResult
#define IP WX_FIELDS_InspectionProbeTestResult
#define ZD WX_FIELDS_ZoneDetail

static const char *IP_PROFILES[] = { "IEC 61300-3-35 SM UPC", "IEC 61300-3-35 SM APC", "IEC 61300-3-35 MM" };
static const char *IP_TIPS[] = { "Bulkhead LC/UPC", "Bulkhead SC/UPC", "Patch cord 2.5 mm", "Patch cord 1.25 mm" };
#define N_PROFILES (int)(sizeof IP_PROFILES / sizeof *IP_PROFILES)
#define N_TIPS (int)(sizeof IP_TIPS / sizeof *IP_TIPS)
static int ip_profile, ip_tip, ip_tests, ip_live;
static long ip_live_since;

WEXAPI int32_t getTipInfo(void **p)
{
    void *b = wex_block("TipNameList", WX_SIZE_TipNameList);
    int i, c;
    for (i = 0; i < N_TIPS; i++)
        for (c = 0; IP_TIPS[i][c]; c++)
            wx_set(b, WX_FIELDS_TipNameList, "_tipdata", i * 50 + c, IP_TIPS[i][c]);
    wx_set(b, WX_FIELDS_TipNameList, "totalTipData", 0, N_TIPS);
    *p = b;
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t getProfileInfo(void **p)
{
    void *b = wex_block("ProfileNameList", WX_SIZE_ProfileNameList);
    int i, c;
    for (i = 0; i < N_PROFILES; i++)
        for (c = 0; IP_PROFILES[i][c]; c++)
            wx_set(b, WX_FIELDS_ProfileNameList, "_profile", i * 100 + c, IP_PROFILES[i][c]);
    wx_set(b, WX_FIELDS_ProfileNameList, "totalProfiles", 0, N_PROFILES);
    *p = b;
    return SYNELOR_NO_ERROR;
}

/* The zones, the feature maps (the fiber and the defects found, at high and low magnification)
 * and the report of one test. */
static void ip_measure(void)
{
    static const char *zname[4] = { "Zone A (core)", "Zone B (cladding)", "Zone C (adhesive)", "Zone D (contact)" };
    static const int color[4] = { 0xff0000, 0x00ff00, 0x0000ff, 0xffff00 };
    void *r = wex_block("InspectionProbeTestResult", IPR_SIZE);
    int k = ip_tests++, bad = k % 2 == 1, sm = strstr(IP_PROFILES[ip_profile], " SM") != NULL, z;
    double outer[4] = { sm ? 25 : 65, 115, 135, 250 };
    char *zones = NULL, feat[256], report[1024];
    const wx_field *f;
    wex_trace("inspection test %d: %s", k, bad ? "scratch across the cladding" : "clean end face");
    memset(r, 0, IPR_SIZE);
    for (f = IP; f->path; f++)
        if (strcmp(f->path, "zone") == 0)
            zones = (char *)r + f->offset;
    int n = snprintf(report, sizeof report, "Profile: %s\nTip: %s\n", IP_PROFILES[ip_profile], IP_TIPS[ip_tip]);
    for (z = 0; z < 4; z++) {
        const char *res = bad && z == 1 ? "FAIL" : "PASS";
        wx_set_str(zones + z * WX_SIZE_ZoneDetail, ZD, "name", zname[z]);
        wx_set_str(zones + z * WX_SIZE_ZoneDetail, ZD, "result", res);
        wx_set(zones + z * WX_SIZE_ZoneDetail, ZD, "outerDiamteterUM", 0, outer[z]);
        wx_set(zones + z * WX_SIZE_ZoneDetail, ZD, "outerDiaColorValue", 0, color[z]);
        n += snprintf(report + n, sizeof report - n, "%s, %.0f um: %s\n", zname[z], outer[z], res);
    }
    snprintf(report + n, sizeof report - n, "Result: %s\n", bad ? "FAIL" : "PASS");
    wx_set(r, IP, "numZone", 0, 4);
    wx_set(r, IP, "claddingDiam", 0, 125.0);
    wx_set(r, IP, "coreDiam", 0, sm ? 9.0 : 50.0);
    snprintf(feat, sizeof feat, "fiber 125.0 um, core %.1f um%s\n", sm ? 9.0 : 50.0, bad ? "\nscratch, zone B, 38 um long, 3 um wide" : "");
    const char *mag[2] = { "H", "L" };
    int i;
    char path[64];
    for (i = 0; i < 2; i++) {
        /* the processing image is 800 x 600, the fiber at its centre; 0.4 um a pixel high, 0.8 low */
        snprintf(path, sizeof path, "centerX%s", mag[i]); wx_set(r, IP, path, 0, 400);
        snprintf(path, sizeof path, "centerY%s", mag[i]); wx_set(r, IP, path, 0, 300);
        snprintf(path, sizeof path, "width%s", mag[i]); wx_set(r, IP, path, 0, 800);
        snprintf(path, sizeof path, "height%s", mag[i]); wx_set(r, IP, path, 0, 600);
        snprintf(path, sizeof path, "NMPerPixel%s", mag[i]); wx_set(r, IP, path, 0, 400 * (i + 1));
        snprintf(path, sizeof path, "sizeFeature%s", mag[i]); wx_set(r, IP, path, 0, strlen(feat));
        wx_set_str(r, IP, i ? "featuremaplow.data" : "featuremaphigh.data", feat);
    }
    wx_set(r, IP, "sizeReport", 0, strlen(report));
    wx_set_str(r, IP, "report.data", report);
}

WEXAPI int32_t initDolphinApplication(void)
{
    wex_post(EV_DOLPHIN_PROBE_ATTACHED, 300);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t start_LiveMode(void)
{
    ip_live = 1;
    ip_live_since = wex_now_ms();
    wex_post(EV_LIVE_VIEW_INVOKED, 200);
    wex_post(EV_FOCUS_CHANGED, 800);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t stop_LiveMode(void) { ip_live = 0; return SYNELOR_NO_ERROR; }

WEXAPI int32_t start_FreezeMode(void)
{
    ip_live = 0;
    wex_post(EV_FROZEN_VIEW_INVOKED, 200);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t start_TestMode(void)
{
    ip_live = 0;
    ip_measure();
    wex_post(EV_TEST_VIEW_INVOKED, 200);
    wex_post(EV_TEST_RESULTS_RECEIVED, 1500);
    return SYNELOR_NO_ERROR;
}

/* The image and the result overlay are the probe library's drawing: the stand-in draws none. */
WEXAPI int32_t displayStillImage(BOOL32 magnified, BOOL32 overlayed) { (void)magnified; (void)overlayed; return SYNELOR_NO_ERROR; }
WEXAPI int32_t showResult(BOOL32 magnified, BOOL32 overlayed) { (void)magnified; (void)overlayed; return SYNELOR_NO_ERROR; }

WEXAPI int32_t getResultData(void *res)
{
    void *saved = wex_block("InspectionProbeTestResult", IPR_SIZE);
    if (res && IPR_SIZE > 0)
        memcpy(res, saved, IPR_SIZE);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t setResultData(const void *res)
{
    void *saved = wex_block("InspectionProbeTestResult", IPR_SIZE);
    if (res && IPR_SIZE > 0)
        memcpy(saved, res, IPR_SIZE);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t getProbeFirmwareVersion(const char **p) { *p = "1.0"; return SYNELOR_NO_ERROR; }
WEXAPI int32_t getProbeModelNumber(const char **p) { *p = "Inspection probe stand-in"; return SYNELOR_NO_ERROR; }

/* A tip or profile of the lists is chosen by its name (the tip comes as bytes with no end). */
WEXAPI int32_t setTip(const uint8_t *name)
{
    int i;
    for (i = 0; name && i < N_TIPS; i++)
        if (strncmp((const char *)name, IP_TIPS[i], strlen(IP_TIPS[i])) == 0)
            ip_tip = i;
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t setProfile(const char *name)
{
    int i;
    for (i = 0; name && i < N_PROFILES; i++)
        if (strcmp(name, IP_PROFILES[i]) == 0)
            ip_profile = i;
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t setMagnification(int32_t on) { wex_trace("inspection magnification %s", on ? "high" : "low"); return SYNELOR_NO_ERROR; }
WEXAPI int32_t setAutoCenter(int32_t on) { (void)on; return SYNELOR_NO_ERROR; }
WEXAPI int32_t setOverlay(int32_t on) { (void)on; return SYNELOR_NO_ERROR; }
/* The mode of the capture button on the probe itself, which nobody presses on the stand-in. */
WEXAPI int32_t setCaptureButtonMode(int32_t test) { (void)test; return SYNELOR_NO_ERROR; }

/* The focus position, and its quality (0 to 100): in focus 0.8 s after live mode starts. */
WEXAPI int32_t getFocusStatus(int32_t *hw, int32_t *quality)
{
    *hw = 512;
    *quality = !ip_live ? 0 : wex_now_ms() - ip_live_since >= 800 ? 94 : 60;
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t LoadFont(uint8_t *name) { (void)name; return 0; }

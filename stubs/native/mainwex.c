/* Native stand-in for the instrument's copper library MainWeXDLL.dll (not the real device code).
 * It answers the program's calls, keeps a little state, and "measures" a cable: test n (counted
 * from 0) of an even number is a good link (but tests 4, 10, ... fail on NEXT 1-2/3-6), an odd one
 * has pair 3-6 open at 23.4 m (tests 1, 5, 9, ...) or pairs 1-2 and 3-6 crossed (3, 7, ...; no wiremap
 * fault when the program's settings have the crossover test on with that kind). Results go
 * into the CopperTestResultFull block the program reads (field paths from wex_layout.h); the
 * program's own code then judges, stores and shows them. With WEX_FAREND_SILENT set the far end
 * never answers and the test ends in the library's timeout event. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "wexcommon.h"
#include "wex_fields.h"
#include "wex_layout.h"

const char *wex_lib_name = "MainWeXDLL";

/* A copper unit's event thread reads this library. */
int wex_reads_events(void) { return wex_unit() == WEX_UNIT_COPPER; }
extern char wex_limit_name[64];

/* Events (DalrovoEventId). */
#define EV_AUTOTEST_CANCELLED 2
#define EV_WIREMAP_COMPLETED 19
#define EV_LENGTH_COMPLETED 20
#define EV_SWEEP_COMPLETED 21
#define EV_AUTOTEST_COMPLETED 22
#define EV_AUTOTEST_TIMEOUT 28
#define EV_CAL_PLUG_COMPLETE 34
#define EV_SAVE_CAL_DATA_COMPLETE 36
#define EV_LEVEL4_VERIFY_PASS 38
#define EV_SET_REF_START 42
#define EV_SET_REF_COMPLETE 43
#define EV_LENGTHTEST_COMPLETED 149
#define EV_NVPTEST_COMPLETED 150

/* ResultType */
#define R_PASS 0
#define R_FAIL 1
#define R_NA 6
/* WiremapCode */
#define WM_OK1 0
#define WM_OPEN36_1 3
#define WM_TRANSPOSE1236 37
/* CrossOverOptions.CrossOverType1 (Sigma.Model Data/CrossOverOptions.cs): the crossover menu's 1-2/3-6 cross */
#define COW_1236_CROSS 0x02
/* CopperCalPlug.SET_REFERENCE_TEST (Sigma.Model Data/CopperCalPlug.cs) */
#define CAL_SET_REFERENCE_TEST 6
#define CAL_SET_REFERENCE_PROCESS 7

#define NPTS 250          /* sweep points, 1 .. 500 MHz */
#define BLOCK 2300        /* points per plot in the result arrays */
#define TRUE_LENGTH 42.7  /* the cable of a good test, in metres */
#define TRUE_NVP 69.0     /* its nominal velocity of propagation, % of c */

static int test_count;
static float nvp_setting = (float)TRUE_NVP;

#define T WX_FIELDS_CopperTestResultFull
#define SET(path, v) wx_set(r, T, path, 0, (v))

static void *results(void)
{
    return wex_block("CopperTestResultFull", WX_SIZE_CopperTestResultFull);
}

static double freq_mhz(int i)
{
    return 1.0 + i * (499.0 / (NPTS - 1));
}

/* Limit curves of the stand-in (a permanent-link class EA kind of shape), in dB. */
static double lim_il(double f) { return 1.05 * (1.82 * sqrt(f) + 0.0091 * f + 0.25 / sqrt(f)) * 0.9 + 0.4; }
static double lim_rl(double f) { return f < 20 ? 19.0 : 32.0 - 10 * log10(f); }
static double lim_next(double f) { return 74.3 - 15 * log10(f); }
static double lim_psnext(double f) { return 71.3 - 15 * log10(f); }
static double lim_acrf(double f) { return 64.2 - 20 * log10(f); }
static double lim_psacrf(double f) { return 61.2 - 20 * log10(f); }

static const char *pair_names[4] = { "Pair12", "Pair36", "Pair45", "Pair78" };

/* One RF test: curve per plot into "MeasData.<side>MeasData.<name>.<array>", margins into
 * "SummaryResults.<name>". higher: the value must stay above the limit (loss tests), else
 * below (insertion loss). Plot p gets margin base + 0.4 p; a failed plot gets fail_margin. */
static double rf_test(void *r, const char *name, const char *array, int nplots, int higher,
                      double (*lim)(double), double (*meas_ofs)(double), double base,
                      int fail_plot_mask, double fail_margin, int *worst_plot)
{
    char path[160];
    double worst = 1e9;
    int side, p, i, wp = 0, wfreq = 0;
    int fails = 0;
    for (side = 0; side < 2; side++) {
        const char *sname = side ? "Remote" : "Local";
        for (p = 0; p < nplots; p++) {
            double pw = 1e9;
            int pwi = 0;
            int failed = (fail_plot_mask >> p) & 1;
            for (i = 0; i < NPTS; i++) {
                double f = freq_mhz(i);
                double m = failed ? fail_margin : base + 0.4 * p + 0.3 * side + 0.6 * sin(i * 0.13 + p);
                double l = lim(f);
                double v = higher ? l + m : l - m;
                if (meas_ofs)
                    v = meas_ofs(f) + (higher ? m : -m);
                snprintf(path, sizeof path, "MeasData.%sMeasData.%s.%s", sname, name, array);
                wx_set(r, T, path, p * BLOCK + i, v);
                if (m < pw) {
                    pw = m;
                    pwi = i;
                }
            }
            snprintf(path, sizeof path, "SummaryResults.%s.%s.fWorstMarginPerPlot", name, sname);
            wx_set(r, T, path, p, pw);
            snprintf(path, sizeof path, "SummaryResults.%s.%s.nWorstMarginFreqPerPlot", name, sname);
            wx_set(r, T, path, p, pwi);
            if (pw < worst) {
                worst = pw;
                wp = p;
                wfreq = pwi;
            }
            if (pw < 0)
                fails++;
        }
    }
    snprintf(path, sizeof path, "SummaryResults.%s.testResultType", name);
    wx_set(r, T, path, 0, fails ? R_FAIL : R_PASS);
    snprintf(path, sizeof path, "SummaryResults.%s.fWorstMargin", name);
    wx_set(r, T, path, 0, worst);
    snprintf(path, sizeof path, "SummaryResults.%s.worstPlot.worstPlotDevice", name);
    wx_set(r, T, path, 0, 0);
    snprintf(path, sizeof path, "SummaryResults.%s.worstPlot.plotPairID", name);
    wx_set(r, T, path, 0, wp);
    snprintf(path, sizeof path, "SummaryResults.%s.worstPlot.fWorstMargin", name);
    wx_set(r, T, path, 0, worst);
    snprintf(path, sizeof path, "SummaryResults.%s.worstPlot.nWorstMarginFreq", name);
    wx_set(r, T, path, 0, wfreq);
    if (worst_plot)
        *worst_plot = wp;
    return worst;
}

/* The grades (Sigma.Model Data/TestLimitGrade.cs) a limit's name carries ("TIA - Cat 6A Channel",
 * "ISO - Class E Channel"); a name that carries none reports 0, LIMIT_CAT_3. */
static const struct { const char *word, *name; int grade; } limit_grades[] = {
    { "Cat 3", "LIMIT_CAT_3", 0 }, { "Cat 5", "LIMIT_CAT_5", 1 }, { "Cat 5e", "LIMIT_CAT_5E", 2 },
    { "Cat 6", "LIMIT_CAT_6", 3 }, { "Cat 6A", "LIMIT_CAT_6A", 4 }, { "Cat 7", "LIMIT_CAT_7", 5 },
    { "Cat 7A", "LIMIT_CAT_7A", 6 }, { "Class C", "LIMIT_CLASS_C", 19 }, { "Class D", "LIMIT_CLASS_D", 20 },
    { "Class E", "LIMIT_CLASS_E", 21 }, { "Class EA", "LIMIT_CLASS_EA", 22 }, { "Class F", "LIMIT_CLASS_F", 23 },
    { "Class FA", "LIMIT_CLASS_FA", 24 },
};

static void set_limits(void *r)
{
    int i, g = 0;
    for (i = 0; i < (int)(sizeof limit_grades / sizeof limit_grades[0]); i++) {
        const char *w = strstr(wex_limit_name, limit_grades[i].word);
        size_t n = strlen(limit_grades[i].word);
        if (w && (w[n] == ' ' || w[n] == 0))
            g = i;
    }
    wex_trace("copper result: limit %s, grade %s", wex_limit_name, limit_grades[g].name);
    SET("UpdatedLimits.LimitGrade", limit_grades[g].grade);
    wx_set_str(r, T, "UpdatedLimits.chLimitName", wex_limit_name[0] ? wex_limit_name : "Limit");
    wx_set_str(r, T, "UpdatedLimits.chlimitVersion", "1.0");
    wx_set_str(r, T, "UpdatedLimits.chlimitDescription", "stand-in limit curves");
    SET("UpdatedLimits.nMaxLimitFreq", 500);
    for (i = 0; i < NPTS; i++) {
        double f = freq_mhz(i);
        wx_set(r, T, "UpdatedLimits.fLimits_InsertionLoss", i, lim_il(f));
        wx_set(r, T, "UpdatedLimits.fLimits_ReturnLoss", i, lim_rl(f));
        wx_set(r, T, "UpdatedLimits.fLimits_Next", i, lim_next(f));
        wx_set(r, T, "UpdatedLimits.fLimits_PsNext", i, lim_psnext(f));
        wx_set(r, T, "UpdatedLimits.fLimits_Acrf", i, lim_acrf(f));
        wx_set(r, T, "UpdatedLimits.fLimits_PsAcrf", i, lim_psacrf(f));
        wx_set(r, T, "UpdatedLimits.fLimits_AcrN", i, lim_next(f) - lim_il(f));
        wx_set(r, T, "UpdatedLimits.fLimits_PsAcrN", i, lim_psnext(f) - lim_il(f));
    }
    SET("limitLDI.Limit_length", 90);
    SET("limitLDI.Limit_delay", 498);
    SET("limitLDI.Limit_delay_skew", 44);
    SET("limitLDI.Limit_loop_resistance", 25);
    SET("limitLDI.Limit_pair_unbalance", 0.2);
    SET("limitLDI.Limit_pair_unbalance_ratio", 3);
    SET("limitLDI.Limit_p2p_unbalance", 0.2);
    SET("limitLDI.Limit_p2p_unbalance_ratio", 3);
}

/* Wiremap: which far-end pin each near-end pin reaches, as text ("" when open). fault: 0 none,
 * 1 pair 3-6 open, 2 pairs 1-2 and 3-6 crossed (1-3, 2-6, 3-1, 6-2), which the device takes as
 * good when the settings the program pushed have the crossover test on with that kind. Returns
 * whether the wiremap fails. */
static int set_wiremap(void *r, int fault)
{
    static const char crossed[9] = "036145278";
    char path[96];
    int p;
    int open36 = fault == 1;
    void *st = wex_block("CopperTestSettings", WX_SIZE_CopperTestSettings);
    int crossover = wx_get(st, WX_FIELDS_CopperTestSettings, "testOption.bCrossOverTestEnabled", 0)
                    && ((int)wx_get(st, WX_FIELDS_CopperTestSettings, "testOption.nCrossOverType", 0) & COW_1236_CROSS);
    int failed = open36 || (fault == 2 && !crossover);
    for (p = 1; p <= 8; p++) {
        char v[4] = { 0 };
        if (!(open36 && (p == 3 || p == 6)))
            v[0] = fault == 2 ? crossed[p] : (char)('0' + p);
        snprintf(path, sizeof path, "SummaryResults.Wiremap.wmap_pin%d", p);
        wx_set_str(r, T, path, v);
        snprintf(path, sizeof path, "SummaryResults.Wiremap.wmap_pin%dR", p);
        wx_set_str(r, T, path, v);
    }
    wx_set_str(r, T, "SummaryResults.Wiremap.wmap_shield", "");
    wx_set_str(r, T, "SummaryResults.Wiremap.wmap_shieldR", "");
    SET("SummaryResults.Wiremap.wiremapCode", fault == 2 ? WM_TRANSPOSE1236 : open36 ? WM_OPEN36_1 : WM_OK1);
    SET("SummaryResults.ResultWireMap", failed ? R_FAIL : R_PASS);
    SET("SummaryResults.shieldIntegrity.ResultShieldOverall", R_NA);
    SET("SummaryResults.shieldIntegrity.ResultShieldLocal", R_NA);
    SET("SummaryResults.shieldIntegrity.ResultShieldRemote", R_NA);
    return failed;
}

/* Length (m) and delay (ns) per pair at the NVP the program set. */
static void set_length(void *r, int k, int open36, double nvp)
{
    double L = TRUE_LENGTH + (k % 5) * 3.1;
    double len[4] = { L, L + 0.6, L - 0.4, L + 0.9 };
    double delay[4], mn = 1e9, mx = 0;
    char path[96];
    int p;
    if (open36)
        len[1] = 23.4;
    for (p = 0; p < 4; p++) {
        /* the delay is what the cable gives; the length shown follows the NVP set */
        delay[p] = len[p] / (TRUE_NVP / 100.0 * 0.299792458);
        len[p] = delay[p] * (nvp / 100.0 * 0.299792458);
        if (delay[p] < mn) mn = delay[p];
        if (delay[p] > mx) mx = delay[p];
        snprintf(path, sizeof path, "SummaryResults.Length.f%s", pair_names[p]);
        wx_set(r, T, path, 0, len[p]);
        snprintf(path, sizeof path, "SummaryResults.ResultLength.%s", pair_names[p]);
        wx_set(r, T, path, 0, len[p] <= 90 ? R_PASS : R_FAIL);
        snprintf(path, sizeof path, "MeasData.misMeasData.RoundtripDelay.u%s", pair_names[p]);
        wx_set(r, T, path, 0, (unsigned)(delay[p] + 0.5));
        snprintf(path, sizeof path, "MeasData.misMeasData.ResultRoundtripDelay.%s", pair_names[p]);
        wx_set(r, T, path, 0, delay[p] <= 498 ? R_PASS : R_FAIL);
    }
    double shortest = open36 ? len[0] : len[2];
    SET("SummaryResults.Length.fOverallLength", shortest);
    SET("SummaryResults.ResultLength.OverallLength", shortest <= 90 ? R_PASS : R_FAIL);
    SET("MeasData.misMeasData.RoundtripDelay.uDelaySkew", (unsigned)(mx - mn + 0.5));
    SET("MeasData.misMeasData.ResultRoundtripDelay.DelaySkew", mx - mn <= 44 ? R_PASS : R_FAIL);
    SET("SummaryResults.LengthAndDelay_Overall", R_PASS);
}

static void set_resistance(void *r, int k, int open36)
{
    double L = TRUE_LENGTH + (k % 5) * 3.1;
    double res[4] = { L * 0.188, L * 0.1884, L * 0.1878, L * 0.1887 };
    const char *combo[6] = { "12_36", "12_45", "12_78", "36_45", "36_78", "45_78" };
    char path[96];
    int p;
    double mx = 0;
    for (p = 0; p < 4; p++) {
        int failed = open36 && p == 1;
        snprintf(path, sizeof path, "MeasData.misMeasData.DC_Resistance.f%s", pair_names[p]);
        wx_set(r, T, path, 0, failed ? 0 : res[p]);
        snprintf(path, sizeof path, "MeasData.misMeasData.ResultDC_Resistance.%s", pair_names[p]);
        wx_set(r, T, path, 0, failed ? R_FAIL : R_PASS);
        snprintf(path, sizeof path, "MeasData.misMeasData.PAIR_Unbalance.f%s", pair_names[p]);
        wx_set(r, T, path, 0, 0.02 + 0.01 * p);
        snprintf(path, sizeof path, "MeasData.misMeasData.ResultPAIR_Unbalance.%s", pair_names[p]);
        wx_set(r, T, path, 0, R_PASS);
        snprintf(path, sizeof path, "MeasData.misMeasData.PAIR_Unbalance_Ratio.f%s", pair_names[p]);
        wx_set(r, T, path, 0, 0.5 + 0.2 * p);
        snprintf(path, sizeof path, "MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.%s", pair_names[p]);
        wx_set(r, T, path, 0, R_PASS);
        if (res[p] > mx)
            mx = res[p];
    }
    SET("MeasData.misMeasData.DC_Resistance.fDelta", res[3] - res[2]);
    SET("MeasData.misMeasData.ResultDC_Resistance.Resistance_Delta", R_PASS);
    SET("MeasData.misMeasData.ResultPAIR_Unbalance.Overall", R_PASS);
    SET("MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Overall", R_PASS);
    for (p = 0; p < 6; p++) {
        snprintf(path, sizeof path, "MeasData.misMeasData.P2P_Unbalance.fPair%s", combo[p]);
        wx_set(r, T, path, 0, 0.03 + 0.01 * p);
        snprintf(path, sizeof path, "MeasData.misMeasData.ResultP2P_Unbalance.Pair%s", combo[p]);
        wx_set(r, T, path, 0, R_PASS);
        snprintf(path, sizeof path, "MeasData.misMeasData.P2P_Unbalance_Ratio.fPair%s", combo[p]);
        wx_set(r, T, path, 0, 0.4 + 0.1 * p);
        snprintf(path, sizeof path, "MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair%s", combo[p]);
        wx_set(r, T, path, 0, R_PASS);
    }
    SET("MeasData.misMeasData.ResultP2P_Unbalance.Overall", R_PASS);
    SET("MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Overall", R_PASS);
    SET("SummaryResults.Resistance_Overall", open36 ? R_FAIL : R_PASS);
    SET("SummaryResults.ResistanceValue_Overall", mx);
    SET("SummaryResults.Result_Res_Unbal_PAIR", R_PASS);
    SET("SummaryResults.Result_Res_Unbal_P2P", R_PASS);
    SET("SummaryResults.Res_Unbal_PAIR_Val_Overall", 0.05);
    SET("SummaryResults.Res_Unbal_P2P_Val_Overall", 0.08);
    SET("SummaryResults.Res_Unbal_PAIR_Per_Overall", 1.1);
    SET("SummaryResults.Res_Unbal_P2P_Per_Overall", 0.9);
}

static void set_plot_scales(void *r)
{
    SET("SummaryResults.plot_IL.Y_axis_max", 50); SET("SummaryResults.plot_IL.Y_axis_min", 0);
    SET("SummaryResults.plot_RL.Y_axis_max", 50); SET("SummaryResults.plot_RL.Y_axis_min", 0);
    SET("SummaryResults.plot_NEXT.Y_axis_max", 100); SET("SummaryResults.plot_NEXT.Y_axis_min", 0);
    SET("SummaryResults.plot_PSNEXT.Y_axis_max", 100); SET("SummaryResults.plot_PSNEXT.Y_axis_min", 0);
    SET("SummaryResults.plot_ACRF.Y_axis_max", 100); SET("SummaryResults.plot_ACRF.Y_axis_min", 0);
    SET("SummaryResults.plot_PSACRF.Y_axis_max", 100); SET("SummaryResults.plot_PSACRF.Y_axis_min", 0);
    SET("SummaryResults.plot_ACRN.Y_axis_max", 100); SET("SummaryResults.plot_ACRN.Y_axis_min", -20);
    SET("SummaryResults.plot_PSACRN.Y_axis_max", 100); SET("SummaryResults.plot_PSACRN.Y_axis_min", -20);
}

static double acrn_lim(double f) { return lim_next(f) - lim_il(f); }
static double psacrn_lim(double f) { return lim_psnext(f) - lim_il(f); }

/* The locator: crosstalk and return loss against distance, with one small peak at the far
 * end's connector. */
static void set_locator(void *r, double len)
{
    int i, p, n = 200;
    SET("CopperLocatorData.iNEXTlocator_PtNumber", n);
    SET("CopperLocatorData.iRLlocator_PtNumber", n);
    SET("CopperLocatorData.iNEXTlocator_Peak_Number", 1);
    SET("CopperLocatorData.iRLlocator_Peak_Number", 1);
    wx_set(r, T, "CopperLocatorData.iNEXTlocator_Peak", 0, n - 10);
    wx_set(r, T, "CopperLocatorData.iRLlocator_Peak", 0, n - 10);
    for (p = 0; p < 6; p++)
        for (i = 0; i < n; i++) {
            double x = len * 1.1 * i / (n - 1);
            wx_set(r, T, "CopperLocatorData.fNEXTlocatorPosition", p * BLOCK + i, x);
            wx_set(r, T, "CopperLocatorData.fNEXTlocatorData", p * BLOCK + i, 5 + 3 * exp(-fabs(i - (n - 10)) / 3.0) + 0.2 * p);
        }
    for (p = 0; p < 4; p++)
        for (i = 0; i < n; i++) {
            double x = len * 1.1 * i / (n - 1);
            wx_set(r, T, "CopperLocatorData.fRLlocatorPosition", p * BLOCK + i, x);
            wx_set(r, T, "CopperLocatorData.fRLlocatorData", p * BLOCK + i, 4 + 4 * exp(-fabs(i - (n - 10)) / 3.0) + 0.2 * p);
        }
}

/* A whole autotest: fills the result block; returns the overall result. */
static int measure(void)
{
    void *r = results();
    int k = test_count++;
    int fault = k % 2 == 0 ? 0 : k % 4 == 1 ? 1 : 2;
    int open36 = fault == 1;
    int i, fails = 0;
    double L = TRUE_LENGTH + (k % 5) * 3.1;

    wex_trace("copper autotest %d: %s", k, fault == 2 ? "pairs 1-2 and 3-6 crossed" : open36 ? "pair 3-6 open" : "good link");
    SET("MeasData.misMeasData.RFSweepFreq.nTotalFreqPts", NPTS);
    SET("MeasData.misMeasData.RFSweepFreq.nTotalFreqPtsDisplay", NPTS);
    for (i = 0; i < NPTS; i++)
        wx_set(r, T, "MeasData.misMeasData.RFSweepFreq.nSweepFreq", i, (int)(freq_mhz(i) * 1000 + 0.5));
    set_limits(r);
    int wiremap_fail = set_wiremap(r, fault);
    set_length(r, k, open36, nvp_setting);
    set_resistance(r, k, open36);
    set_plot_scales(r);

    /* pairwise plots 12 36 45 78; combinations 1236 1245 1278 3645 3678 4578; ACRF both ways */
    int p36 = 1 << 1;
    fails += rf_test(r, "IL", "nSweepFreq", 4, 0, lim_il, NULL, 6.5, open36 ? p36 : 0, -24.0, NULL) < 0;
    fails += rf_test(r, "RL", "nSweepFreq", 4, 1, lim_rl, NULL, 4.2, open36 ? p36 : 0, -6.0, NULL) < 0;
    rf_test(r, "RLphase", "nSweepFreq", 4, 1, lim_rl, NULL, 0, 0, 0, NULL);
    /* tests 4, 10, ... : a good wiremap, but crosstalk 1-2/3-6 over the limit */
    fails += rf_test(r, "NEXT", "fPairCombo", 6, 1, lim_next, NULL, 7.1, !fault && k % 6 == 4, -1.5, NULL) < 0;
    rf_test(r, "NEXTphase", "fPairCombo", 6, 1, lim_next, NULL, 0, 0, 0, NULL);
    fails += rf_test(r, "PSNEXT", "nSweepFreq", 4, 1, lim_psnext, NULL, 7.9, 0, 0, NULL) < 0;
    fails += rf_test(r, "ACRF", "fPairComboACRF", 12, 1, lim_acrf, NULL, 9.4, 0, 0, NULL) < 0;
    fails += rf_test(r, "PSACRF", "nSweepFreq", 4, 1, lim_psacrf, NULL, 10.2, 0, 0, NULL) < 0;
    fails += rf_test(r, "ACRN", "fPairCombo", 6, 1, acrn_lim, NULL, 12.3, 0, 0, NULL) < 0;
    fails += rf_test(r, "PSACRN", "nSweepFreq", 4, 1, psacrn_lim, NULL, 13.0, 0, 0, NULL) < 0;
    for (i = 0; i < 4; i++) {
        double v = L / 100.0 * lim_il(500) * 0.75;
        wx_set(r, T, "SummaryResults.WorstValue_IL.fWorstValuePerPlot", i, (open36 && i == 1) ? 60 : v);
        wx_set(r, T, "SummaryResults.WorstValue_IL.fMarginAtWorstValuePerPlot", i, (open36 && i == 1) ? -24 : lim_il(500) - v);
        wx_set(r, T, "SummaryResults.WorstValue_IL.nWorstValueFreqPerPlot", i, NPTS - 1);
    }
    set_locator(r, L);

    int overall = (wiremap_fail || fails) ? R_FAIL : R_PASS;
    SET("SummaryResults.ResultOverAll", overall);
    SET("iLearnNVP", nvp_setting);
    /* what this test measured (CopperTestResultParameter bits): dual-ended, wiremap, length,
     * delay, skew, loop resistance, IL, RL, NEXT, PSNEXT, ACRF, PSACRF, ACRN, PSACRN, NEXT and RL
     * locator, pair and pair-to-pair resistance unbalance */
    SET("SummaryResults.copperResultParameters", 0x1 | 0x2 | 0x4 | 0x8 | 0x10 | 0x20 | 0x3FC0 | 0x10000 | 0x20000 | 0x400000 | 0x800000);

    /* the device information travels with the result */
    const wx_field *f;
    for (f = T; f->path; f++)
        if (strncmp(f->path, "Dual_Device_Info.", 17) == 0) {
            memcpy((char *)r + f->offset, wex_dual_device_info(), WX_SIZE_DualDeviceInfo);
            break;
        }
    return overall;
}

static void run_autotest(void)
{
    /* WEX_FAREND_SILENT: the far end never answers, so the library gives up on the test */
    if (getenv("WEX_FAREND_SILENT")) {
        wex_trace("copper autotest: no answer from the far end");
        wex_post(EV_AUTOTEST_TIMEOUT, 3000);
        return;
    }
    /* the settings the program pushed: the length is measured at the cable's NVP */
    void *st = wex_block("CopperTestSettings", WX_SIZE_CopperTestSettings);
    double nvp = wx_get(st, WX_FIELDS_CopperTestSettings, "iNVP", 0);
    wex_trace("copper settings: limit %s, NVP %.1f, cable type %d grade %d, connector %d, crossover %d kinds %#x", wex_limit_name,
              nvp, (int)wx_get(st, WX_FIELDS_CopperTestSettings, "cableInfo.cableType", 0),
              (int)wx_get(st, WX_FIELDS_CopperTestSettings, "cableInfo.cableGrade", 0),
              (int)wx_get(st, WX_FIELDS_CopperTestSettings, "connectorInfo.connectorGrade", 0),
              (int)wx_get(st, WX_FIELDS_CopperTestSettings, "testOption.bCrossOverTestEnabled", 0),
              (int)wx_get(st, WX_FIELDS_CopperTestSettings, "testOption.nCrossOverType", 0));
    if (nvp > 1 && nvp < 100)
        nvp_setting = (float)nvp;
    measure();
    wex_post(EV_WIREMAP_COMPLETED, 400);
    wex_post(EV_LENGTH_COMPLETED, 800);
    wex_post(EV_SWEEP_COMPLETED, 1600);
    wex_post(EV_AUTOTEST_COMPLETED, 2000);
}

WEXAPI int32_t initDalrovoCopperTestApp(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t exitDalrovoCopperTestApp(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t exitDalrovoCopper(void) { wex_cancel_pending(); return SYNELOR_NO_ERROR; }

WEXAPI int32_t performCopperAutotest(void) { run_autotest(); return SYNELOR_NO_ERROR; }
WEXAPI int32_t performRemoteCopperAutotest(void) { run_autotest(); return SYNELOR_NO_ERROR; }
WEXAPI int32_t performRemoteCopperAutotest_FarEndMode(void) { run_autotest(); return SYNELOR_NO_ERROR; }

WEXAPI int32_t stopCopperAutotest(void)
{
    wex_cancel_pending();
    wex_stop_repeating(1);
    wex_post(EV_AUTOTEST_CANCELLED, 100);
    return SYNELOR_NO_ERROR;
}

/* Set reference (or, from the calibration tool, a calibration plug). */
WEXAPI int32_t performCopperCalibration(int32_t plug)
{
    if (plug == CAL_SET_REFERENCE_TEST || plug == CAL_SET_REFERENCE_PROCESS) {
        time_t now = time(NULL);
        char when[32];
        strftime(when, sizeof when, "%m/%d/%Y %H:%M:%S", localtime(&now));
        wx_set_str(results(), T, "setRefTime", when);
        wex_post(EV_SET_REF_START, 200);
        wex_post(EV_SET_REF_COMPLETE, 1500);
    } else {
        wex_post(EV_CAL_PLUG_COMPLETE, 1500);
    }
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t verifyCopperCalibration(int32_t plug, void *res)
{
    (void)plug;
    (void)res;
    wex_post(EV_LEVEL4_VERIFY_PASS, 1500);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t saveCopperCalibration(void)
{
    wex_post(EV_SAVE_CAL_DATA_COMPLETE, 500);
    return SYNELOR_NO_ERROR;
}

WEXAPI BOOL32 DCRU_ProbeCalibration(void) { return 1; }
WEXAPI BOOL32 resetCat6aLinkProbeCount(void) { return 1; }

/* Tools: a test of only some parameters (CopperTestResultParameter bits): the device measures
 * the cable as in an autotest and reports what the tool asked for, then completes the test. */
static void run_tool_test(int params, int part_event, int part_ms)
{
    void *r = results();
    measure();
    SET("SummaryResults.copperResultParameters", params);
    wex_post(part_event, part_ms);
    wex_post(EV_AUTOTEST_COMPLETED, part_ms + 300);
}

/* Tools: a wiremap, once (the program's only call: singleTest 1, startTest 0), or again and
 * again until stopped. */
WEXAPI int32_t Tools_Wiremap_New(int32_t singleTest, int32_t startTest)
{
    if (singleTest) {
        run_tool_test(0x1 | 0x2, EV_WIREMAP_COMPLETED, 500);
        return SYNELOR_NO_ERROR;
    }
    if (!startTest) {
        wex_stop_repeating(1);
        return SYNELOR_NO_ERROR;
    }
    set_wiremap(results(), test_count % 2 == 1);
    wex_post_repeating(EV_WIREMAP_COMPLETED, 1500, 1);
    return SYNELOR_NO_ERROR;
}

/* Tools: length and delay at the NVP given (in %): dual-ended, length, delay, delay skew. */
WEXAPI int32_t Tools_Length_Delay(float nvp)
{
    if (nvp > 1 && nvp < 100)
        nvp_setting = nvp;
    run_tool_test(0x1 | 0x4 | 0x8 | 0x10, EV_LENGTHTEST_COMPLETED, 600);
    return SYNELOR_NO_ERROR;
}

/* Tools: the NVP (in %) at which the cable attached measures the length given. */
WEXAPI int32_t Tools_LearnNVP(float length, float *nvp)
{
    double delay = TRUE_LENGTH / (TRUE_NVP / 100.0 * 0.299792458);
    double v = length / (delay * 0.299792458) * 100.0;
    if (v < 1 || v > 99)
        v = TRUE_NVP;
    *nvp = (float)v;
    wx_set(results(), T, "iLearnNVP", 0, v);
    wex_post(EV_NVPTEST_COMPLETED, 600);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t SlowDownUSBCom(void) { return 0; }
WEXAPI int32_t ResumeUSBCom(void) { return 0; }

/* Status_Tonegen: STATUS_TONEGEN_SUCCESS */
WEXAPI int32_t FPGAToneEnable(BOOL32 on) { wex_trace("tone generator %d", on); return 0; }

WEXAPI int32_t getTestSettingsMem(void **ptr)
{
    *ptr = wex_block("CopperTestSettings", WX_SIZE_CopperTestSettings);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t getTestResultsMem(void **ptr)
{
    *ptr = results();
    return SYNELOR_NO_ERROR;
}

/* The setting's value as text; the stand-in has none to tell. */
WEXAPI BOOL32 queryCopperTestSettingParam(int32_t param, uint8_t *str)
{
    (void)param;
    if (str)
        str[0] = 0;
    return 1;
}

/* ---- the small wiremap picture: 164 x 84, 24-bit, rows of 492 bytes ---------------------- */

#define BW 164
#define BH 84
#define STRIDE 492

static void px(uint8_t *img, int x, int y, uint32_t rgb)
{
    if (x < 0 || y < 0 || x >= BW || y >= BH)
        return;
    uint8_t *p = img + y * STRIDE + x * 3;
    p[0] = rgb & 0xff;
    p[1] = (rgb >> 8) & 0xff;
    p[2] = (rgb >> 16) & 0xff;
}

static void rect(uint8_t *img, int x0, int y0, int w, int h, uint32_t rgb)
{
    int x, y;
    for (y = y0; y < y0 + h; y++)
        for (x = x0; x < x0 + w; x++)
            px(img, x, y, rgb);
}

static void line(uint8_t *img, int x0, int y0, int x1, int y1, uint32_t rgb)
{
    int n = abs(x1 - x0) > abs(y1 - y0) ? abs(x1 - x0) : abs(y1 - y0), i;
    for (i = 0; i <= n; i++) {
        int x = x0 + (n ? (x1 - x0) * i / n : 0), y = y0 + (n ? (y1 - y0) * i / n : 0);
        px(img, x, y, rgb);
        px(img, x, y + 1, rgb);
    }
}

/* Near-end pins on the left, far-end pins on the right; each wire in its pair's colour, from
 * its pin to the far-end pin its map text names, or half way when open. */
WEXAPI BOOL32 getWireMapBmpSigma(uint8_t *img,
    const uint8_t *w1, const uint8_t *w2, const uint8_t *w3, const uint8_t *w4, const uint8_t *w5,
    const uint8_t *w6, const uint8_t *w7, const uint8_t *w8, const uint8_t *w9,
    const uint8_t *r1, const uint8_t *r2, const uint8_t *r3, const uint8_t *r4, const uint8_t *r5,
    const uint8_t *r6, const uint8_t *r7, const uint8_t *r8, const uint8_t *r9,
    int32_t shield, const uint8_t *pairing, const uint8_t *pairs, const uint8_t *probe, int32_t feet)
{
    const uint8_t *w[8] = { w1, w2, w3, w4, w5, w6, w7, w8 };
    /* T568B pairs: 1-2 orange, 3-6 green, 4-5 blue, 7-8 brown */
    static const uint32_t colour[8] = { 0xff8c00, 0xff8c00, 0x00a000, 0x0000ff, 0x0000ff, 0x00a000, 0x8b4513, 0x8b4513 };
    int p;
    (void)w9; (void)r1; (void)r2; (void)r3; (void)r4; (void)r5; (void)r6; (void)r7; (void)r8; (void)r9;
    (void)shield; (void)pairing; (void)pairs; (void)probe; (void)feet;
    if (!img)
        return 0;
    memset(img, 0xff, STRIDE * BH);
    for (p = 0; p < 8; p++) {
        int y = 6 + p * 9;
        rect(img, 4, y - 2, 8, 6, 0x404040);
        rect(img, BW - 12, y - 2, 8, 6, 0x404040);
        int far = (w[p] && w[p][0] >= '1' && w[p][0] <= '8') ? w[p][0] - '1' : -1;
        if (far >= 0)
            line(img, 12, y, BW - 13, 6 + far * 9, colour[p]);
        else {
            line(img, 12, y, BW / 2 - 10, y, colour[p]);
            line(img, BW / 2 + 10, y, BW - 13, y, colour[p]);
            rect(img, BW / 2 - 3, y - 2, 6, 6, 0xff0000);
        }
    }
    return 1;
}

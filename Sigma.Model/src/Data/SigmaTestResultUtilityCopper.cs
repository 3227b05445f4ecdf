/*
 * Converts a copper cable test result from an unmanaged structure into the managed
 * TestResultsFullManaged model, then adds copper rule settings and 3 dB and 4 dB insertion-loss
 * rule info. The main conversion copies summary fields, wiremap strings, DC and unbalance
 * measurements, locator data and LDI limits in one pass on the calling thread. When the RF sweep
 * has points, it also hands a delegate to ThreadPoolHelper.StaticStart. That delegate fills sweep
 * frequencies, limit arrays, local and remote RF results, worst values and the 3 dB rule info, and
 * it sets AlreadySaved to false before this work and to true after it. The flat unmanaged float
 * arrays hold one block per pair or pair combination, each 2300 elements apart, and the util
 * helpers cut them into per-pair arrays of the requested length. UpdateCopperRulesFromAutoTest
 * reads from the already converted cuTestResultFullManaged, so it must run after that object is
 * set on the SigmaTestResult.
 */
using System;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using Sigma.Model.Rules;
using Sigma.Model;
using System.Collections.Generic;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Has only static members and no fields, so nothing carries over between calls; each
    /// conversion works on the container it creates itself.
    /// </summary>
    public class SigmaTestResultUtilityCopper
    {
        /// <summary>
        /// Thin wrapper over ArrayHelper.ArrayResize. The sweep delegate uses it to bring the sweep
        /// frequency array and the eight limit arrays to totalRfFreqPoints entries.
        /// </summary>
        private static T[] ArrayResize<T>(T[] src, int len)
        {
            return ArrayHelper.ArrayResize<T>(src, len);
        }

        #region Properties

        #endregion

        #region Private Methods
        /// <summary>
        /// Entry point for stored data results. It runs exactly the autotest steps, so both paths
        /// leave postCopperRules set in the same way.
        /// </summary>
        static public void UpdateCopperRulesFromData(SigmaTestResult s)
        {
            // depending on the data, you can grab limits or any other info from autotest as well
            UpdateCopperRulesFromAutoTest(s);
        }

        /// <summary>
        /// s.cuTestResultFullManaged must be non-null and already converted, because its
        /// SummaryResults.copperResultParameters is read here. The rules object is reassigned on
        /// every call.
        /// </summary>
        static public void UpdateCopperRulesFromAutoTest(SigmaTestResult s)
        {
            // The rules object comes from GetInstance and only then gets this result's parameter
            // flags. The flag assignment must follow this line so it lands on the object the
            // result now holds.
            s.cuTestResultFullManaged.postCopperRules = RulesCopperShowDetailsonGuiData.GetInstance();

            s.cuTestResultFullManaged.postCopperRules.copperTestParam = s.cuTestResultFullManaged.SummaryResults.copperResultParameters;

        }

        /// <summary>
        /// Copies unmanaged structure to managed structure
        /// set copied data to testresultfullmanaged instance and send the reference object back
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        static public TestResultsFullManaged UnmanagedTestResultToManagedTestResults(CopperTestResultFull c, AutoTestInfoCommonManaged autoTestInfoCommon)
        {
            // cnter only numbers the performance log entries so that each checkpoint message is
            // distinct. idxCtr is the block index for the phase slicing, and the sweep delegate
            // later reuses it as its loop index.
            int cnter = 0;
            int idxCtr = 0;

            // Both point counts are read from the unmanaged input up front. totalRfFreqPoints
            // gates the limits copy and the background sweep work, and the delegate captures it
            // together with c and totalRfFreqPointsDisp.
            int totalRfFreqPoints = c.MeasData.misMeasData.RFSweepFreq.nTotalFreqPts;
            int totalRfFreqPointsDisp = c.MeasData.misMeasData.RFSweepFreq.nTotalFreqPtsDisplay;
            // These locator point counts decide whether the NEXT and RL locator arrays are cut
            // below. A count of zero or less skips the cutting, so only the counts and peaks are
            // copied.
            int iNextLocatorPtNumber = c.CopperLocatorData.iNEXTlocator_PtNumber;
            int iRlLocatorPtNumber = c.CopperLocatorData.iRLlocator_PtNumber;

            // Starts from an empty container. Sections that are not copied, such as the phase
            // arrays when the phase flag is off, keep whatever GetEmptyContainer gave them.
            TestResultsFullManaged testresfullmanaged = TestResultsFullManaged.GetEmptyContainer();

            testresfullmanaged.SummaryResults.ResultOverAll = c.SummaryResults.ResultOverAll;
            testresfullmanaged.SummaryResults.ResultWireMap = c.SummaryResults.ResultWireMap;

            // Checkpoint log. Because cnter++ is a post-increment, this first message ends in 0
            // and each later checkpoint adds one, in the order they run.
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            testresfullmanaged.SummaryResults.Wiremap.wiremapCode = c.SummaryResults.Wiremap.wiremapCode;

            // Each wiremap pin field arrives as a byte buffer and is turned into a string by
            // StringHelper.ConvertByteToString. The nine fields here are followed by the nine R
            // fields, which are handled the same way.
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin1 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin1);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin2 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin2);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin3 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin3);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin4 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin4);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin5 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin5);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin6 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin6);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin7 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin7);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin8 = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin8);
            testresfullmanaged.SummaryResults.Wiremap.wmap_shield = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_shield);

            testresfullmanaged.SummaryResults.Wiremap.wmap_pin1R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin1R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin2R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin2R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin3R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin3R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin4R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin4R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin5R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin5R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin6R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin6R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin7R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin7R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_pin8R = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_pin8R);
            testresfullmanaged.SummaryResults.Wiremap.wmap_shieldR = StringHelper.ConvertByteToString(c.SummaryResults.Wiremap.wmap_shieldR);

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // Two separate length groups are copied. ResultLength holds the overall and per-pair
            // results, and Length holds fOverallLength and the per-pair f values.
            testresfullmanaged.SummaryResults.ResultLength.OverallLength = c.SummaryResults.ResultLength.OverallLength;
            testresfullmanaged.SummaryResults.ResultLength.Pair12 = c.SummaryResults.ResultLength.Pair12;
            testresfullmanaged.SummaryResults.ResultLength.Pair36 = c.SummaryResults.ResultLength.Pair36;
            testresfullmanaged.SummaryResults.ResultLength.Pair45 = c.SummaryResults.ResultLength.Pair45;
            testresfullmanaged.SummaryResults.ResultLength.Pair78 = c.SummaryResults.ResultLength.Pair78;


            testresfullmanaged.SummaryResults.Length.fOverallLength = c.SummaryResults.Length.fOverallLength;
            testresfullmanaged.SummaryResults.Length.fPair12 = c.SummaryResults.Length.fPair12;
            testresfullmanaged.SummaryResults.Length.fPair36 = c.SummaryResults.Length.fPair36;
            testresfullmanaged.SummaryResults.Length.fPair45 = c.SummaryResults.Length.fPair45;
            testresfullmanaged.SummaryResults.Length.fPair78 = c.SummaryResults.Length.fPair78;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // Each worst-margin section goes through util_ConvertWorstMarginUnmanagedtoManaged,
            // which fills a fresh managed container from the unmanaged fields.
            testresfullmanaged.SummaryResults.IL = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.IL);
            testresfullmanaged.SummaryResults.RL = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.RL);
            testresfullmanaged.SummaryResults.NEXT = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.NEXT);
            testresfullmanaged.SummaryResults.PSNEXT = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.PSNEXT);
            testresfullmanaged.SummaryResults.ACRF = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.ACRF);
            testresfullmanaged.SummaryResults.PSACRF = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.PSACRF);
            testresfullmanaged.SummaryResults.ACRN = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.ACRN);
            testresfullmanaged.SummaryResults.PSACRN = util_ConvertWorstMarginUnmanagedtoManaged(ref c.SummaryResults.PSACRN);

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // util_ConvertPloyYAxisManaged carries over only the Y axis max and min of each plot
            // scale, for all eight plot types.
            testresfullmanaged.SummaryResults.plot_IL = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_IL);
            testresfullmanaged.SummaryResults.plot_RL = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_RL);
            testresfullmanaged.SummaryResults.plot_NEXT = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_NEXT);
            testresfullmanaged.SummaryResults.plot_PSNEXT = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_PSNEXT);
            testresfullmanaged.SummaryResults.plot_ACRF = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_ACRF);
            testresfullmanaged.SummaryResults.plot_PSACRF = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_PSACRF);
            testresfullmanaged.SummaryResults.plot_ACRN = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_ACRN);
            testresfullmanaged.SummaryResults.plot_PSACRN = util_ConvertPloyYAxisManaged(ref c.SummaryResults.plot_PSACRN);

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // The overall resistance, unbalance and length-and-delay results, and the four worst
            // results, are assigned as whole values without conversion.
            testresfullmanaged.SummaryResults.Resistance_Overall = c.SummaryResults.Resistance_Overall;
            testresfullmanaged.SummaryResults.FourWorstMeasResults = c.SummaryResults.FourWorstMeasResults;
            testresfullmanaged.SummaryResults.ResistanceValue_Overall = c.SummaryResults.ResistanceValue_Overall;

            testresfullmanaged.SummaryResults.Res_Unbal_PAIR_Per_Overall = c.SummaryResults.Res_Unbal_PAIR_Per_Overall;
            testresfullmanaged.SummaryResults.Res_Unbal_PAIR_Val_Overall = c.SummaryResults.Res_Unbal_PAIR_Val_Overall;
            testresfullmanaged.SummaryResults.Res_Unbal_P2P_Val_Overall = c.SummaryResults.Res_Unbal_P2P_Val_Overall;
            testresfullmanaged.SummaryResults.Res_Unbal_P2P_Per_Overall = c.SummaryResults.Res_Unbal_P2P_Per_Overall;

            testresfullmanaged.SummaryResults.Result_Res_Unbal_P2P = c.SummaryResults.Result_Res_Unbal_P2P;
            testresfullmanaged.SummaryResults.Result_Res_Unbal_PAIR = c.SummaryResults.Result_Res_Unbal_PAIR;

            testresfullmanaged.SummaryResults.LengthAndDelay_Overall = c.SummaryResults.LengthAndDelay_Overall;

            // copperResultParameters is copied here, before the phase check and before the
            // delegate runs. Both of those test bit flags on the managed copy, not on c.
            testresfullmanaged.SummaryResults.copperResultParameters = c.SummaryResults.copperResultParameters;

            testresfullmanaged.SummaryResults.copperTestResultOptions = c.SummaryResults.copperTestResultOptions;
            testresfullmanaged.SummaryResults.crossOverOptions = c.SummaryResults.crossOverOptions;

            // shield integrity
            testresfullmanaged.SummaryResults.shieldIntegrity.ResultShieldLocal = c.SummaryResults.shieldIntegrity.ResultShieldLocal;
            testresfullmanaged.SummaryResults.shieldIntegrity.ResultShieldOverall = c.SummaryResults.shieldIntegrity.ResultShieldOverall;
            testresfullmanaged.SummaryResults.shieldIntegrity.ResultShieldRemote = c.SummaryResults.shieldIntegrity.ResultShieldRemote;
            testresfullmanaged.SummaryResults.shieldIntegrity.ShieldMeasLocal = c.SummaryResults.shieldIntegrity.ShieldMeasLocal;
            testresfullmanaged.SummaryResults.shieldIntegrity.ShieldMeasRemote = c.SummaryResults.shieldIntegrity.ShieldMeasRemote;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // The point counts are stored on the managed result before the delegate starts.
            // CommonMethodAutotestAndData later reads nTotalFreqPts from this copy to bound the 3
            // dB and 4 dB searches.
            testresfullmanaged.MeasData.misMeasData.RFSweepFreq.nTotalFreqPts = c.MeasData.misMeasData.RFSweepFreq.nTotalFreqPts;
            testresfullmanaged.MeasData.misMeasData.RFSweepFreq.nTotalFreqPtsDisplay = c.MeasData.misMeasData.RFSweepFreq.nTotalFreqPtsDisplay;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // DC resistance, pair unbalance and pair-to-pair unbalance values and results are flat
            // fields, so each is assigned by name. The six pair-to-pair fields cover every choice
            // of two pairs from 12, 36, 45 and 78.
            testresfullmanaged.MeasData.misMeasData.DC_Resistance.fPair12 = c.MeasData.misMeasData.DC_Resistance.fPair12;
            testresfullmanaged.MeasData.misMeasData.DC_Resistance.fPair36 = c.MeasData.misMeasData.DC_Resistance.fPair36;
            testresfullmanaged.MeasData.misMeasData.DC_Resistance.fPair45 = c.MeasData.misMeasData.DC_Resistance.fPair45;
            testresfullmanaged.MeasData.misMeasData.DC_Resistance.fPair78 = c.MeasData.misMeasData.DC_Resistance.fPair78;
            testresfullmanaged.MeasData.misMeasData.DC_Resistance.fDelta = c.MeasData.misMeasData.DC_Resistance.fDelta;

            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance.fPair12 = c.MeasData.misMeasData.PAIR_Unbalance.fPair12;
            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance.fPair36 = c.MeasData.misMeasData.PAIR_Unbalance.fPair36;
            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance.fPair45 = c.MeasData.misMeasData.PAIR_Unbalance.fPair45;
            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance.fPair78 = c.MeasData.misMeasData.PAIR_Unbalance.fPair78;

            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance.Overall = c.MeasData.misMeasData.ResultPAIR_Unbalance.Overall;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance.Pair12 = c.MeasData.misMeasData.ResultPAIR_Unbalance.Pair12;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance.Pair36 = c.MeasData.misMeasData.ResultPAIR_Unbalance.Pair36;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance.Pair45 = c.MeasData.misMeasData.ResultPAIR_Unbalance.Pair45;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance.Pair78 = c.MeasData.misMeasData.ResultPAIR_Unbalance.Pair78;

            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair12 = c.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair12;
            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair36 = c.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair36;
            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair45 = c.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair45;
            testresfullmanaged.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair78 = c.MeasData.misMeasData.PAIR_Unbalance_Ratio.fPair78;

            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Overall = c.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Overall;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair12 = c.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair12;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair36 = c.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair36;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair45 = c.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair45;
            testresfullmanaged.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair78 = c.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio.Pair78;

            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance.fPair12_36 = c.MeasData.misMeasData.P2P_Unbalance.fPair12_36;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance.fPair12_45 = c.MeasData.misMeasData.P2P_Unbalance.fPair12_45;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance.fPair12_78 = c.MeasData.misMeasData.P2P_Unbalance.fPair12_78;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance.fPair36_45 = c.MeasData.misMeasData.P2P_Unbalance.fPair36_45;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance.fPair36_78 = c.MeasData.misMeasData.P2P_Unbalance.fPair36_78;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance.fPair45_78 = c.MeasData.misMeasData.P2P_Unbalance.fPair45_78;

            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalance.Overall = c.MeasData.misMeasData.ResultP2P_Unbalance.Overall;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalance.Pair12_36 = c.MeasData.misMeasData.ResultP2P_Unbalance.Pair12_36;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalance.Pair12_45 = c.MeasData.misMeasData.ResultP2P_Unbalance.Pair12_45;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalance.Pair12_78 = c.MeasData.misMeasData.ResultP2P_Unbalance.Pair12_78;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalance.Pair36_45 = c.MeasData.misMeasData.ResultP2P_Unbalance.Pair36_45;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalance.Pair36_78 = c.MeasData.misMeasData.ResultP2P_Unbalance.Pair36_78;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalance.Pair45_78 = c.MeasData.misMeasData.ResultP2P_Unbalance.Pair45_78;

            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair12_36 = c.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair12_36;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair12_45 = c.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair12_45;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair12_78 = c.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair12_78;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair36_45 = c.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair36_45;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair36_78 = c.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair36_78;
            testresfullmanaged.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair45_78 = c.MeasData.misMeasData.P2P_Unbalance_Ratio.fPair45_78;

            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Overall = c.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Overall;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair12_36 = c.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair12_36;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair12_45 = c.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair12_45;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair12_78 = c.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair12_78;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair36_45 = c.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair36_45;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair36_78 = c.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair36_78;
            testresfullmanaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair45_78 = c.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio.Pair45_78;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // DC resistance results are copied per pair plus the delta result. This block is
            // separate from the DC_Resistance values copied earlier.
            testresfullmanaged.MeasData.misMeasData.ResultDC_Resistance.Pair12 = c.MeasData.misMeasData.ResultDC_Resistance.Pair12;
            testresfullmanaged.MeasData.misMeasData.ResultDC_Resistance.Pair36 = c.MeasData.misMeasData.ResultDC_Resistance.Pair36;
            testresfullmanaged.MeasData.misMeasData.ResultDC_Resistance.Pair45 = c.MeasData.misMeasData.ResultDC_Resistance.Pair45;
            testresfullmanaged.MeasData.misMeasData.ResultDC_Resistance.Pair78 = c.MeasData.misMeasData.ResultDC_Resistance.Pair78;
            testresfullmanaged.MeasData.misMeasData.ResultDC_Resistance.Resistance_Delta = c.MeasData.misMeasData.ResultDC_Resistance.Resistance_Delta;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // Roundtrip delay values per pair and the skew are copied first; their results follow
            // in the next block.
            testresfullmanaged.MeasData.misMeasData.RoundtripDelay.uDelaySkew = c.MeasData.misMeasData.RoundtripDelay.uDelaySkew;
            testresfullmanaged.MeasData.misMeasData.RoundtripDelay.uPair12 = c.MeasData.misMeasData.RoundtripDelay.uPair12;
            testresfullmanaged.MeasData.misMeasData.RoundtripDelay.uPair36 = c.MeasData.misMeasData.RoundtripDelay.uPair36;
            testresfullmanaged.MeasData.misMeasData.RoundtripDelay.uPair45 = c.MeasData.misMeasData.RoundtripDelay.uPair45;
            testresfullmanaged.MeasData.misMeasData.RoundtripDelay.uPair78 = c.MeasData.misMeasData.RoundtripDelay.uPair78;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            testresfullmanaged.MeasData.misMeasData.ResultRoundtripDelay.DelaySkew = c.MeasData.misMeasData.ResultRoundtripDelay.DelaySkew;
            testresfullmanaged.MeasData.misMeasData.ResultRoundtripDelay.Pair12 = c.MeasData.misMeasData.ResultRoundtripDelay.Pair12;
            testresfullmanaged.MeasData.misMeasData.ResultRoundtripDelay.Pair36 = c.MeasData.misMeasData.ResultRoundtripDelay.Pair36;
            testresfullmanaged.MeasData.misMeasData.ResultRoundtripDelay.Pair45 = c.MeasData.misMeasData.ResultRoundtripDelay.Pair45;
            testresfullmanaged.MeasData.misMeasData.ResultRoundtripDelay.Pair78 = c.MeasData.misMeasData.ResultRoundtripDelay.Pair78;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + cnter++);
            // Phase arrays are sliced only when the bPhaseData bit is set in the managed parameter
            // flags. When totalRfFreqPoints is positive, the delegate later replaces LocalMeasData
            // with a new object whose own phase arrays are cut to totalRfFreqPoints.
            if ((testresfullmanaged.SummaryResults.copperResultParameters & CopperTestResultParameter.bPhaseData) != 0)
            {
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside testresfullmanaged.SummaryResults.copperResultParameters " + cnter++);


                // RLphase holds four pair blocks back to back. Each ArraySlicer call gets 2300 and
                // an offset of idxCtr times 2300, so fpair_12 starts at 0, fpair_36 at 2300,
                // fpair_45 at 4600 and fpair_78 at 6900.
                float[] tempLocalPhaseArray = c.MeasData.LocalMeasData.RLphase.nSweepFreq;
                idxCtr = 0;
                testresfullmanaged.MeasData.LocalMeasData.RLphase_SweepFreq.fpair_12 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.RLphase_SweepFreq.fpair_36 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.RLphase_SweepFreq.fpair_45 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.RLphase_SweepFreq.fpair_78 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside testresfullmanaged.SummaryResults.copperResultParameters " + cnter++);
                // NEXTphase uses the same stride for six pair combinations. idxCtr is reset first
                // so the offsets restart at 0; fpair_4578, the sixth block, starts at 5 times
                // 2300, which is 11500.
                tempLocalPhaseArray = c.MeasData.LocalMeasData.NEXTphase.fPairCombo;
                idxCtr = 0;
                testresfullmanaged.MeasData.LocalMeasData.NEXTphase_PairCombo.fpair_1236 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.NEXTphase_PairCombo.fpair_1245 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.NEXTphase_PairCombo.fpair_1278 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.NEXTphase_PairCombo.fpair_3645 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.NEXTphase_PairCombo.fpair_3678 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                testresfullmanaged.MeasData.LocalMeasData.NEXTphase_PairCombo.fpair_4578 = ArrayHelper.ArraySlicer(tempLocalPhaseArray, 2300, idxCtr++ * 2300);
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside testresfullmanaged.SummaryResults.copperResultParameters " + cnter++);
            }


            // Limit metadata is copied only when the sweep has points. With zero points, the
            // UpdatedLimits strings, grade and interface keep their empty-container values, and
            // the sweep delegate below is not started.
            if (totalRfFreqPoints > 0)
            {
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside totalRfFreqPoints " + cnter++);
                // Limit names, descriptions and the version arrive as byte buffers. nMaxLimitFreq
                // is copied here, before the delegate starts, because the delegate reads it from
                // the managed copy to find its cut-off index.
                testresfullmanaged.UpdatedLimits.chlimitVersion = StringHelper.ConvertByteToString(c.UpdatedLimits.chlimitVersion);
                testresfullmanaged.UpdatedLimits.chlimitDescription = StringHelper.ConvertByteToString(c.UpdatedLimits.chlimitDescription);
                testresfullmanaged.UpdatedLimits.LimitGrade = c.UpdatedLimits.LimitGrade;
                testresfullmanaged.UpdatedLimits.LimitInterface = c.UpdatedLimits.LimitInterface;
                testresfullmanaged.UpdatedLimits.chLimitName = StringHelper.ConvertByteToString(c.UpdatedLimits.chLimitName);
                testresfullmanaged.UpdatedLimits.chStandardName = StringHelper.ConvertByteToString(c.UpdatedLimits.chStandardName);
                testresfullmanaged.UpdatedLimits.nMaxLimitFreq = c.UpdatedLimits.nMaxLimitFreq;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside totalRfFreqPoints " + cnter++);
            }

            // AlreadySaved is cleared before the work is handed off and set to true only as the
            // delegate's last step. A reader can therefore tell whether the sweep arrays, limits
            // and local and remote results have been filled in.
            if (totalRfFreqPoints > 0)
            {
                testresfullmanaged.AlreadySaved = false;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside totalRfFreqPoints2 " + cnter++);
                // The anonymous delegate captures c, testresfullmanaged, the point counts and
                // idxCtr. It reads c and writes the container when it runs, not when it is built.
                DelegateVoidReturnVoidParam rfSweepWork = delegate
                {
                    System.Threading.Thread.Sleep(1500);
                    // The sweep frequency array must be resized first, because the cut-off loop
                    // below reads freqPts from the managed copy, not from c. Each limit array is
                    // brought to the same totalRfFreqPoints length.
                    testresfullmanaged.MeasData.misMeasData.RFSweepFreq.nSweepFreq = ArrayResize(c.MeasData.misMeasData.RFSweepFreq.nSweepFreq, totalRfFreqPoints);

                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("thread inside totalRfFreqPoints2 A");
                    testresfullmanaged.UpdatedLimits.fLimits_InsertionLoss = ArrayResize(c.UpdatedLimits.fLimits_InsertionLoss, totalRfFreqPoints);
                    testresfullmanaged.UpdatedLimits.fLimits_Next = ArrayResize(c.UpdatedLimits.fLimits_Next, totalRfFreqPoints);
                    testresfullmanaged.UpdatedLimits.fLimits_PsNext = ArrayResize(c.UpdatedLimits.fLimits_PsNext, totalRfFreqPoints);
                    testresfullmanaged.UpdatedLimits.fLimits_ReturnLoss = ArrayResize(c.UpdatedLimits.fLimits_ReturnLoss, totalRfFreqPoints);
                    testresfullmanaged.UpdatedLimits.fLimits_Acrf = ArrayResize(c.UpdatedLimits.fLimits_Acrf, totalRfFreqPoints);
                    testresfullmanaged.UpdatedLimits.fLimits_PsAcrf = ArrayResize(c.UpdatedLimits.fLimits_PsAcrf, totalRfFreqPoints);
                    testresfullmanaged.UpdatedLimits.fLimits_AcrN = ArrayResize(c.UpdatedLimits.fLimits_AcrN, totalRfFreqPoints);
                    testresfullmanaged.UpdatedLimits.fLimits_PsAcrN = ArrayResize(c.UpdatedLimits.fLimits_PsAcrN, totalRfFreqPoints);

                    // Local and remote RF results are each rebuilt from the flat unmanaged blocks,
                    // with every pair or combination cut to totalRfFreqPoints values.
                    RFCopperTestResultsManaged localAutoTestResult = null;
                    RFCopperTestResultsManaged remoteAutoTestResult = null;

                    localAutoTestResult = util_ConvertRfCopperTestResult(ref c.MeasData.LocalMeasData, totalRfFreqPoints);
                    remoteAutoTestResult = util_ConvertRfCopperTestResult(ref c.MeasData.RemoteMeasData, totalRfFreqPoints);
                    int idxFreqLimitMax = totalRfFreqPointsDisp;

                    // The limit frequency is multiplied by 1000 before it is compared with the
                    // sweep points; for example, nMaxLimitFreq 250 gives 250000. An int
                    // multiplication larger than int.MaxValue would wrap, since the code is not
                    // checked.
                    int freqLimitmaxHz = testresfullmanaged.UpdatedLimits.nMaxLimitFreq * 1000;
                    int[] freqPts = testresfullmanaged.MeasData.misMeasData.RFSweepFreq.nSweepFreq;
                    // Stops at the first sweep point at or above the limit. With points 100000,
                    // 200000, 250000, 300000 and a limit of 250000, idxCtr ends at 2. If no point
                    // reaches the limit, idxCtr ends at totalRfFreqPoints.
                    for (idxCtr = 0; idxCtr < totalRfFreqPoints; idxCtr++)
                    {
                        if (freqPts[idxCtr] >= freqLimitmaxHz)
                        {
                            break;
                        }
                    }
                    idxFreqLimitMax = idxCtr;
                    // Each result goes to the worst-value pass with the cut-off index, passing
                    // true for the local result and false for the remote one. This happens before
                    // the results are attached to the container below.
                    TestResultWorstValueUtility.ModifyRfCopperTestResultAndPlaceWorstValueForAllParam(localAutoTestResult, idxFreqLimitMax, true);
                    TestResultWorstValueUtility.ModifyRfCopperTestResultAndPlaceWorstValueForAllParam(remoteAutoTestResult, idxFreqLimitMax, false);


                    // Assigning the new local and remote objects replaces the LocalMeasData that
                    // held the earlier phase slices. From here on, readers see the arrays built by
                    // util_ConvertRfCopperTestResult.
                    testresfullmanaged.MeasData.LocalMeasData = localAutoTestResult;
                    testresfullmanaged.MeasData.RemoteMeasData = remoteAutoTestResult;

                    // Must run after LocalMeasData is replaced, because it reads IL_SweepFreq from
                    // the new local result to find the 3 dB and 4 dB crossing indexes.
                    CommonMethodAutotestAndData(testresfullmanaged);


                    testresfullmanaged.AlreadySaved = true;
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("thread inside totalRfFreqPoints2 B");

                };
                DelegateVoidReturnVoidParam threadRfSwpDelegate = rfSweepWork;
                // The work is passed to ThreadPoolHelper.StaticStart, and nothing later in this
                // method waits on it. The locator, LDI limit, dual-device and worst-IL fields
                // below are written to the same container.
                ThreadPoolHelper.StaticStart(threadRfSwpDelegate);
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside totalRfFreqPoints2 " + cnter++);
            }

            CopperLocatorManaged copLocData = testresfullmanaged.CopperLocatorData;

            // NEXT locator counts and peaks are copied whether or not any locator points exist.
            copLocData.iNEXTlocator_PtNumber = c.CopperLocatorData.iNEXTlocator_PtNumber;
            copLocData.iNEXTlocator_Peak_Number = c.CopperLocatorData.iNEXTlocator_Peak_Number;
            copLocData.iNEXTlocator_Peak = c.CopperLocatorData.iNEXTlocator_Peak;


            // Only a positive point count cuts the locator arrays. The data and position arrays
            // both use the six-combination layout at stride 2300, each cut to iNextLocatorPtNumber
            // values; with 500 points, fpair_3645 takes source elements 6900 through 7399.
            if (iNextLocatorPtNumber > 0)
            {
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside iNextLocatorPtNumber " + cnter++);
                int iLp = iNextLocatorPtNumber;
                TestPairComboRFManaged tempTesPwiseComboRfGetFromUnmanaged;
                tempTesPwiseComboRfGetFromUnmanaged = util_GetTesPairWiseComboRfGetFromUnmanaged(c.CopperLocatorData.fNEXTlocatorData, iLp);
                copLocData.NEXTlocatorData_pair1236 = tempTesPwiseComboRfGetFromUnmanaged.fpair_1236;
                copLocData.NEXTlocatorData_pair1245 = tempTesPwiseComboRfGetFromUnmanaged.fpair_1245;
                copLocData.NEXTlocatorData_pair1278 = tempTesPwiseComboRfGetFromUnmanaged.fpair_1278;
                copLocData.NEXTlocatorData_pair3645 = tempTesPwiseComboRfGetFromUnmanaged.fpair_3645;
                copLocData.NEXTlocatorData_pair3678 = tempTesPwiseComboRfGetFromUnmanaged.fpair_3678;
                copLocData.NEXTlocatorData_pair4578 = tempTesPwiseComboRfGetFromUnmanaged.fpair_4578;

                tempTesPwiseComboRfGetFromUnmanaged = util_GetTesPairWiseComboRfGetFromUnmanaged(c.CopperLocatorData.fNEXTlocatorPosition, iLp);
                copLocData.NEXTlocatorPosition_pair1236 = tempTesPwiseComboRfGetFromUnmanaged.fpair_1236;
                copLocData.NEXTlocatorPosition_pair1245 = tempTesPwiseComboRfGetFromUnmanaged.fpair_1245;
                copLocData.NEXTlocatorPosition_pair1278 = tempTesPwiseComboRfGetFromUnmanaged.fpair_1278;
                copLocData.NEXTlocatorPosition_pair3645 = tempTesPwiseComboRfGetFromUnmanaged.fpair_3645;
                copLocData.NEXTlocatorPosition_pair3678 = tempTesPwiseComboRfGetFromUnmanaged.fpair_3678;
                copLocData.NEXTlocatorPosition_pair4578 = tempTesPwiseComboRfGetFromUnmanaged.fpair_4578;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside iNextLocatorPtNumber " + cnter++);
            }

            // RL locator counts and peaks are copied unconditionally, like the NEXT ones above.
            copLocData.iRLlocator_PtNumber = c.CopperLocatorData.iRLlocator_PtNumber;
            copLocData.iRLlocator_Peak_Number = c.CopperLocatorData.iRLlocator_Peak_Number;
            copLocData.iRLlocator_Peak = c.CopperLocatorData.iRLlocator_Peak;
            // RL locator data uses the four-pair layout. With 500 points, fpair_78 takes elements
            // 6900 through 7399 of both the data and the position array.
            if (iRlLocatorPtNumber > 0)
            {
                int iLp = iRlLocatorPtNumber;
                TestPairwiseRFManaged tempTesPwiseComboRfGetFromUnmanaged;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside iRLLocatorPtNumber " + cnter++);
                tempTesPwiseComboRfGetFromUnmanaged = util_GetTesPairWiseRfGetFromUnmanaged(c.CopperLocatorData.fRLlocatorData, iLp);
                copLocData.RLlocatorData_pair12 = tempTesPwiseComboRfGetFromUnmanaged.fpair_12;
                copLocData.RLlocatorData_pair36 = tempTesPwiseComboRfGetFromUnmanaged.fpair_36;
                copLocData.RLlocatorData_pair45 = tempTesPwiseComboRfGetFromUnmanaged.fpair_45;
                copLocData.RLlocatorData_pair78 = tempTesPwiseComboRfGetFromUnmanaged.fpair_78;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside iRLLocatorPtNumber " + cnter++);

                tempTesPwiseComboRfGetFromUnmanaged = util_GetTesPairWiseRfGetFromUnmanaged(c.CopperLocatorData.fRLlocatorPosition, iLp);
                copLocData.RLlocatorPosition_pair12 = tempTesPwiseComboRfGetFromUnmanaged.fpair_12;
                copLocData.RLlocatorPosition_pair36 = tempTesPwiseComboRfGetFromUnmanaged.fpair_36;
                copLocData.RLlocatorPosition_pair45 = tempTesPwiseComboRfGetFromUnmanaged.fpair_45;
                copLocData.RLlocatorPosition_pair78 = tempTesPwiseComboRfGetFromUnmanaged.fpair_78;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside iRLLocatorPtNumber " + cnter++);
            }


            // iLearnNVP, the reference time string, the LDI limits and the dual-device info are
            // copied on the calling thread. They are set when this method returns, whatever the
            // state of the sweep work.
            testresfullmanaged.iLearnNVP = c.iLearnNVP;
            testresfullmanaged.setRefTime = StringHelper.ConvertByteToString(c.setRefTime);

            testresfullmanaged.limitLDI.Limit_length = c.limitLDI.Limit_length;
            testresfullmanaged.limitLDI.Limit_delay = c.limitLDI.Limit_delay;
            testresfullmanaged.limitLDI.Limit_delay_skew = c.limitLDI.Limit_delay_skew;
            testresfullmanaged.limitLDI.Limit_loop_resistance = c.limitLDI.Limit_loop_resistance;
            testresfullmanaged.limitLDI.Limit_pair_unbalance = c.limitLDI.Limit_pair_unbalance;
            testresfullmanaged.limitLDI.Limit_pair_unbalance_ratio = c.limitLDI.Limit_pair_unbalance_ratio;
            testresfullmanaged.limitLDI.Limit_p2p_unbalance = c.limitLDI.Limit_p2p_unbalance;
            testresfullmanaged.limitLDI.Limit_p2p_unbalance_ratio = c.limitLDI.Limit_p2p_unbalance_ratio;
            testresfullmanaged.Dual_Device_Info = DualDeviceInfoManaged.GetDualDeviceInfoManagedFromUnmanagedDualDeviceInfo(ref c.Dual_Device_Info);
            // The per-plot worst IL margin and value are copied before the minimum below is taken
            // from fMarginAtWorstValuePerPlot.
            testresfullmanaged.SummaryResults.WorstValue_IL.fMarginAtWorstValuePerPlot = c.SummaryResults.WorstValue_IL.fMarginAtWorstValuePerPlot;
            testresfullmanaged.SummaryResults.WorstValue_IL.fWorstValuePerPlot = c.SummaryResults.WorstValue_IL.fWorstValuePerPlot;

            // Without autotest info, fValueAtWorstMargin keeps whatever the empty container gave
            // it.
            if (autoTestInfoCommon != null)
            {
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside autoTestInfoCommon " + cnter++);

                int numPairs = autoTestInfoCommon.cableDbData.numPairs;
                // The cable's pair combinations decide which of the four per-plot margins count.
                // Index i is cast to PairwiseRF, so margin i is collected only when enum value i
                // is among the combinations; if values 0 and 2 are present, margins 0 and 2 are
                // collected in that order.
                List<PairwiseRF> pairWiseCombRF = CopperUtilities.GetPairWiseRfCombinations(autoTestInfoCommon.cableDbData.PairComb);
                List<double> worstPlotArr = new List<double>();

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside autoTestInfoCommon " + cnter++);
                for (int i = 0; i < 4; i++)
                {
                    if (pairWiseCombRF.Contains((PairwiseRF)i))
                    {
                        worstPlotArr.Add(testresfullmanaged.SummaryResults.WorstValue_IL.fMarginAtWorstValuePerPlot[i]);
                    }
                }

                // If no combination matched, the list is empty and fValueAtWorstMargin is not set.
                // Otherwise ArrayHelper.GetMin gets the collected margins with numPairs as its
                // count argument, and its result is cast to float.
                if (worstPlotArr.Count != 0)
                {
                    float minval = (float)ArrayHelper.GetMin(worstPlotArr.ToArray(), numPairs);
                    testresfullmanaged.SummaryResults.WorstValue_IL.fValueAtWorstMargin = minval;
                }

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside autoTestInfoCommon " + cnter++);
            }
            return testresfullmanaged;
        }

        /// <summary>
        /// Builds a new managed scale and copies only Y_axis_max and Y_axis_min from the unmanaged
        /// one.
        /// </summary>
        static PlotYaxisScaleManaged util_ConvertPloyYAxisManaged(ref PlotYaxisScale p)
        {
            PlotYaxisScaleManaged plotScale = new PlotYaxisScaleManaged(); ;

            plotScale.Y_axis_max = p.Y_axis_max;
            plotScale.Y_axis_min = p.Y_axis_min;

            return plotScale;
        }

        /// <summary>
        /// Copies the overall worst margin, the single worst plot's device, pair, margin and
        /// frequency, and the local and remote per-plot margins and frequencies. They go into a
        /// container from GetEmptyContainer.
        /// </summary>
        static TestResultWorstMarginManaged util_ConvertWorstMarginUnmanagedtoManaged(ref TestResultWorstMargin t)
        {
            TestResultWorstMarginManaged tResultsWorstMgn = TestResultWorstMarginManaged.GetEmptyContainer();
            tResultsWorstMgn.testResultType = t.testResultType;
            tResultsWorstMgn.fWorstMargin = t.fWorstMargin;
            tResultsWorstMgn.worstPlot.worstPlotDevice = t.worstPlot.worstPlotDevice;
            tResultsWorstMgn.worstPlot.plotPairID = t.worstPlot.plotPairID;
            tResultsWorstMgn.worstPlot.fWorstMargin = t.worstPlot.fWorstMargin;
            tResultsWorstMgn.worstPlot.nWorstMarginFreq = t.worstPlot.nWorstMarginFreq;
            tResultsWorstMgn.Local.fWorstMarginPerPlot = t.Local.fWorstMarginPerPlot;
            tResultsWorstMgn.Local.nWorstMarginFreqPerPlot = t.Local.nWorstMarginFreqPerPlot;
            tResultsWorstMgn.Remote.fWorstMarginPerPlot = t.Remote.fWorstMarginPerPlot;
            tResultsWorstMgn.Remote.nWorstMarginFreqPerPlot = t.Remote.nWorstMarginFreqPerPlot;
            return tResultsWorstMgn;
        }

        /// <summary>
        /// Cuts each RF measurement of one end into per-pair arrays of totalpts values. Four-pair
        /// measurements use the four-block helper, NEXT, ACRN and NEXT phase use the six-block
        /// helper, and ACRF uses its own twelve-block helper.
        /// </summary>
        static RFCopperTestResultsManaged util_ConvertRfCopperTestResult(ref RFCopperTestResults t, int totalpts)
        {
            RFCopperTestResultsManaged rfct = RFCopperTestResultsManaged.GetEmptyContainer();

            // Pair wise 
            rfct.IL_SweepFreq = util_GetTesPairWiseRfGetFromUnmanaged(ref t.IL, totalpts);              //[a5]
            rfct.RL_SweepFreq = util_GetTesPairWiseRfGetFromUnmanaged(ref t.RL, totalpts);              //[a1]
            rfct.PSNEXT_SweepFreq = util_GetTesPairWiseRfGetFromUnmanaged(ref t.PSNEXT, totalpts);          //[a0]            
            rfct.PSACRF_SweepFreq = util_GetTesPairWiseRfGetFromUnmanaged(ref t.PSACRF, totalpts);          //[a2]
            rfct.PSACRN_SweepFreq = util_GetTesPairWiseRfGetFromUnmanaged(ref t.PSACRN, totalpts);          //[a3]            
            rfct.RLphase_SweepFreq = util_GetTesPairWiseRfGetFromUnmanaged(ref t.RLphase, totalpts);          //[a4]

            rfct.NEXT_PairCombo = util_GetTesPairWiseComboRfGetFromUnmanaged(ref t.NEXT, totalpts);          //[b0]
            rfct.ACRN_PairCombo = util_GetTesPairWiseComboRfGetFromUnmanaged(ref t.ACRN, totalpts);          //[b0]
            rfct.NEXTphase_PairCombo = util_GetTesPairWiseComboRfGetFromUnmanaged(ref t.NEXTphase, totalpts);          //[b0]

            rfct.ACRF_PairComboAcrf = util_GetTesPairWiseComboAcRfGetFromUnmanaged(ref t.ACRF, totalpts);   //[b1]
            return rfct;
        }


        /// <summary>
        /// Multiplies each of the first arrlen floats by multiplier and casts the result to short,
        /// which drops any fraction toward zero: 1.25 with multiplier 100 gives 125, and -1.75 with
        /// multiplier 10 gives -17. i_arr must hold at least arrlen values, or indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static short[] getShortArrayForFloatArray(float[] i_arr, int arrlen, int multiplier)
        {
            short[] temp = new short[arrlen];
            for (int i_idx = 0; i_idx < arrlen; i_idx++)
            {
                temp[i_idx] = (short)(i_arr[i_idx] * multiplier);
            }
            return temp;
        }

        /// <summary>
        /// Passes the nSweepFreq array of the struct on to the flat-array overload.
        /// </summary>
        static TestPairwiseRFManaged util_GetTesPairWiseRfGetFromUnmanaged(ref TestPairwiseRF t, int totalpts)
        {
            return util_GetTesPairWiseRfGetFromUnmanaged(t.nSweepFreq, totalpts);
        }
        /// <summary>
        /// Splits four back-to-back pair blocks, each starting at a multiple of 2300, into four new
        /// arrays of totalpts values; with totalpts 800, fpair_36 gets src elements 2300 through
        /// 3099. src must hold at least 6900 plus totalpts elements, or Array.Copy throws
        /// ArgumentException. A negative totalpts already fails when the array is allocated.
        /// </summary>
        static TestPairwiseRFManaged util_GetTesPairWiseRfGetFromUnmanaged(float[] src, int totalpts)
        {
            // source is the nSweepFreq array present within TestPairwiseRF Structure
            int idx = 0;
            int srcfactor = 2300;
            TestPairwiseRFManaged pwCombo = TestPairwiseRFManaged.GetEmptyContainer();
            pwCombo.fpair_12 = new float[totalpts];
            pwCombo.fpair_36 = new float[totalpts];
            pwCombo.fpair_45 = new float[totalpts];
            pwCombo.fpair_78 = new float[totalpts];

            Array.Copy(src, (idx++) * srcfactor, pwCombo.fpair_12, 0, totalpts);
            Array.Copy(src, (idx++) * srcfactor, pwCombo.fpair_36, 0, totalpts);
            Array.Copy(src, (idx++) * srcfactor, pwCombo.fpair_45, 0, totalpts);
            Array.Copy(src, (idx++) * srcfactor, pwCombo.fpair_78, 0, totalpts);
            return pwCombo;
        }
        /// <summary>
        /// Passes the fPairCombo array of the struct on to the flat-array overload.
        /// </summary>
        static TestPairComboRFManaged util_GetTesPairWiseComboRfGetFromUnmanaged(ref TestPairComboRF t, int totalpts)
        {
            return util_GetTesPairWiseComboRfGetFromUnmanaged(t.fPairCombo, totalpts);
        }

        /// <summary>
        /// Splits six combination blocks at stride 2300 in the order 1236, 1245, 1278, 3645, 3678,
        /// 4578. The source must hold at least 11500 plus totalpts elements for the last copy to
        /// fit.
        /// </summary>
        static TestPairComboRFManaged util_GetTesPairWiseComboRfGetFromUnmanaged(float[] sourceVal, int totalpts)
        {
            int idx = 0;
            int srcfactor = 2300;
            TestPairComboRFManaged pwCombo = TestPairComboRFManaged.GetEmptyContainer();
            pwCombo.fpair_1236 = new float[totalpts];
            pwCombo.fpair_1245 = new float[totalpts];
            pwCombo.fpair_1278 = new float[totalpts];
            pwCombo.fpair_3645 = new float[totalpts];
            pwCombo.fpair_3678 = new float[totalpts];
            pwCombo.fpair_4578 = new float[totalpts];

            Array.Copy(sourceVal, (idx++) * srcfactor, pwCombo.fpair_1236, 0, totalpts);
            Array.Copy(sourceVal, (idx++) * srcfactor, pwCombo.fpair_1245, 0, totalpts);
            Array.Copy(sourceVal, (idx++) * srcfactor, pwCombo.fpair_1278, 0, totalpts);
            Array.Copy(sourceVal, (idx++) * srcfactor, pwCombo.fpair_3645, 0, totalpts);
            Array.Copy(sourceVal, (idx++) * srcfactor, pwCombo.fpair_3678, 0, totalpts);
            Array.Copy(sourceVal, (idx++) * srcfactor, pwCombo.fpair_4578, 0, totalpts);
            return pwCombo;

        }
        /// <summary>
        /// Splits twelve blocks at stride 2300. The order starts with 1278, then 3612, 4512, 4536,
        /// 7836, 7845 and 7812, and only after those comes 1236, 1245, 3645, 3678, 4578. The last
        /// block starts at 25300, so fPairComboACRF needs at least 25300 plus totalpts elements.
        /// </summary>
        static TestPairComboACRFManaged util_GetTesPairWiseComboAcRfGetFromUnmanaged(ref TestPairComboACRF t, int totalpts)
        {
            int idx = 0;
            int srcfactor = 2300;
            TestPairComboACRFManaged pwCombo = TestPairComboACRFManaged.GetContainer();
            pwCombo.fpair_1278 = new float[totalpts];
            pwCombo.fpair_3612 = new float[totalpts];
            pwCombo.fpair_4512 = new float[totalpts];
            pwCombo.fpair_4536 = new float[totalpts];
            pwCombo.fpair_7836 = new float[totalpts];
            pwCombo.fpair_7845 = new float[totalpts];
            pwCombo.fpair_7812 = new float[totalpts];

            pwCombo.fpair_1236 = new float[totalpts];
            pwCombo.fpair_1245 = new float[totalpts];
            pwCombo.fpair_3645 = new float[totalpts];
            pwCombo.fpair_3678 = new float[totalpts];
            pwCombo.fpair_4578 = new float[totalpts];

            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_1278, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_3612, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_4512, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_4536, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_7836, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_7845, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_7812, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_1236, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_1245, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_3645, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_3678, 0, totalpts);
            Array.Copy(t.fPairComboACRF, (idx++) * srcfactor, pwCombo.fpair_4578, 0, totalpts);
            return pwCombo;
        }
        #endregion

        #region Methods
        /// <summary>
        /// returns an integer describing the index location of where IL dB dB crossing happens for the given set of frequency points
        /// If there is no crossing, returns last index of the frequency array.
        /// </summary>
        /// <param name="IL_pair_12">Array of SDD12 values</param>
        /// <param name="IL_pair_36">Array of SDD36 values</param>
        /// <param name="IL_pair_45">Array of SDD45 values</param>
        /// <param name="IL_pair_78">Array of SDD78 values</param>
        /// <param name="total_freq_points">Total Frequency points measured</param>
        /// <param name="dB">dB threshold</param>
        /// <returns></returns>
        static int getILfromVarDb(float[] IL_pair_12, float[] IL_pair_36, float[] IL_pair_45, float[] IL_pair_78, int total_freq_points, float dB)
        {

            // Scans indexes in order and returns the first one where any of the four pairs is
            // strictly above dB, so a value equal to dB does not count. With dB 3, if pair 45
            // first reads 3.2 at index 7 and the others stay at or below 3 up to then, the result
            // is 7. Each array must hold total_freq_points values.
            for (int i = 0; i < total_freq_points; i++)
            {
                if (IL_pair_12[i] > dB || IL_pair_36[i] > dB || IL_pair_45[i] > dB || IL_pair_78[i] > dB)
                {
                    return i;
                }
            }

            // The no-crossing result is the same value a crossing at the last point would give.
            // With total_freq_points of 0, it is -1.
            return total_freq_points - 1;
        }

        /// <summary>
        /// returns an integer describing the index location of where IL 3dB crossing happens for the given set of frequency points
        /// If there is no crossing, returns last index of the frequency array.
        /// </summary>
        /// <param name="IL_pair_12">Array of SDD12 values</param>
        /// <param name="IL_pair_36">Array of SDD36 values</param>
        /// <param name="IL_pair_45">Array of SDD45 values</param>
        /// <param name="IL_pair_78">Array of SDD78 values</param>
        /// <param name="total_freq_points">Total Frequency points measured</param>
        /// <returns></returns>
        static int getIL3dB(float[] IL_pair_12, float[] IL_pair_36, float[] IL_pair_45, float[] IL_pair_78, int total_freq_points)
        {
            // Fixed 3 dB threshold. It is private and is called only from
            // CommonMethodAutotestAndData in this class.
            return getILfromVarDb(IL_pair_12, IL_pair_36, IL_pair_45, IL_pair_78, total_freq_points, 3);
        }




        /// <summary>
        /// returns an integer describing the index location of where IL 4dB crossing happens for the given set of frequency points
        /// If there is no crossing, returns last index of the frequency array.
        /// </summary>
        /// <param name="IL_pair_12">Array of SDD12 values</param>
        /// <param name="IL_pair_36">Array of SDD36 values</param>
        /// <param name="IL_pair_45">Array of SDD45 values</param>
        /// <param name="IL_pair_78">Array of SDD78 values</param>
        /// <param name="total_freq_points">Total Frequency points measured</param>
        /// <returns></returns>
        static int getIL4dB(float[] IL_pair_12, float[] IL_pair_36, float[] IL_pair_45, float[] IL_pair_78, int total_freq_points)
        {
            // Fixed 4 dB threshold. Any value above 4 is also above 3, and the no-crossing result
            // is the last index, so for a positive point count the 3 dB index is never greater
            // than this one.
            return getILfromVarDb(IL_pair_12, IL_pair_36, IL_pair_45, IL_pair_78, total_freq_points, 4);
        }



        #endregion

        /// <summary>
        /// Rebuilds Info_3dB_rule from a new container on every call, so a value from an earlier
        /// call never survives. Without the b3dBrule flag, the stored container keeps its defaults,
        /// including b3dB_Rule_Applied.
        /// </summary>
        public static void CommonMethodAutotestAndData(TestResultsFullManaged cuTestResultFullManaged)
        {
            Type3dBruleManaged rule3db = Type3dBruleManaged.GetContainer();
            if ((cuTestResultFullManaged.SummaryResults.copperResultParameters & CopperTestResultParameter.b3dBrule) != 0)
            {
                // The local IL sweep arrays must already be cut to nTotalFreqPts values each; the
                // sweep delegate does this before calling this method.
                TestPairwiseRFManaged testDbILCopperRule = cuTestResultFullManaged.MeasData.LocalMeasData.IL_SweepFreq;
                int numFreqPoints = cuTestResultFullManaged.MeasData.misMeasData.RFSweepFreq.nTotalFreqPts;
                rule3db.b3dB_Rule_Applied = true;
                // Both searches read the same four arrays. The 3 dB and 4 dB results are indexes
                // into the sweep points, not frequencies.
                rule3db.IL_3dB_freqPts = SigmaTestResultUtilityCopper.getIL3dB(testDbILCopperRule.fpair_12, testDbILCopperRule.fpair_36, testDbILCopperRule.fpair_45, testDbILCopperRule.fpair_78, numFreqPoints);
                rule3db.IL_4dB_freqPts = SigmaTestResultUtilityCopper.getIL4dB(testDbILCopperRule.fpair_12, testDbILCopperRule.fpair_36, testDbILCopperRule.fpair_45, testDbILCopperRule.fpair_78, numFreqPoints);
            }
            cuTestResultFullManaged.Info_3dB_rule = rule3db;
        }



    }
}

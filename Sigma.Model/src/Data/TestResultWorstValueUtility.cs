/*
 * Finds the worst value of each frequency sweep in copper RF results and stores it as an index
 * plus a value for every pair or pair combination. The arrays are gathered in a fixed order, and
 * slot i of the result belongs to the i-th array. Minimum is the default; insertion loss alone
 * looks for a maximum.
 */
namespace Sigma.Model.Data
{
    using System.Collections.Generic;
    using Sigma.Model.Utilities;

    public class TestResultWorstValueUtility
    {
        /// <summary>
        /// Uses the minimum as the worst value.
        /// </summary>
        private static TestResultWorstValueManaged commonGetTestResultWorstValueManaged(List<float[]> lstFltArr, int sz)
        {
            return commonGetTestResultWorstValueManaged(lstFltArr, sz, true);
        }

        /// <summary>
        /// For each array, GetIndexOfMin or GetIndexOfMax returns an index given the array and sz,
        /// and the value at that index is read back from the same array. For example, a minimum
        /// search over {3, 1, 2} stores index 1 and value 1.
        /// </summary>
        private static TestResultWorstValueManaged commonGetTestResultWorstValueManaged(List<float[]> lstFltArr, int sz, bool getMin)
        {


            int idx; int cnt = lstFltArr.Count;
            TestResultWorstValueManaged testResultWorstValue = TestResultWorstValueManaged.GetEmptyContainer(cnt);
            DelegateFloatArrIntSzReturnInt delegateArrSz = null;
            if (getMin) delegateArrSz = ArrayHelper.GetIndexOfMin<float>;
            else delegateArrSz = ArrayHelper.GetIndexOfMax<float>;

            for (int i = 0; i < cnt; i++)
            {
                idx = delegateArrSz(lstFltArr[i], sz);
                testResultWorstValue.arrIdx[i] = idx;
                testResultWorstValue.value[i] = lstFltArr[i][idx];
            }
            return testResultWorstValue;
        }

        private static TestResultWorstValueManaged getTestResultWorstValueManaged(TestPairwiseRFManaged rf, int sz, bool min)
        {
            // The slot order is 12, 36, 45, 78, so arrIdx[2] and value[2] describe pair 45.
            return commonGetTestResultWorstValueManaged(
                new List<float[]>() { rf.fpair_12, rf.fpair_36, rf.fpair_45, rf.fpair_78 }, sz, min);
        }

        private static TestResultWorstValueManaged getTestResultWorstValueManaged(TestPairComboRFManaged rf, int sz)
        {
            return commonGetTestResultWorstValueManaged(
                new List<float[]>() {
                    rf.fpair_1236, rf.fpair_1245, rf.fpair_1278, rf.fpair_3645, rf.fpair_3678, rf.fpair_4578
                }, sz);
        }

        private static TestResultWorstValueManaged getTestResultWorstValueManaged(TestPairComboACRFManaged rf, int sz)
        {
            return commonGetTestResultWorstValueManaged(
                new List<float[]>() {
                    rf.fpair_1278, rf.fpair_3612,rf.fpair_4512,rf.fpair_4536,rf.fpair_7836,
                    rf.fpair_7845,rf.fpair_7812,rf.fpair_1236, rf.fpair_1245, rf.fpair_3645, rf.fpair_3678, rf.fpair_4578
                }, sz);
        }

        /// <summary>
        /// WorstVal_IL is set only for a local result and then uses the maximum; for a remote
        /// result it keeps its previous value. The other seven parameters are recomputed every time
        /// using the minimum, with freqPoints passed on as sz.
        /// </summary>
        public static void ModifyRfCopperTestResultAndPlaceWorstValueForAllParam(RFCopperTestResultsManaged r, int freqPoints, bool isLocal)
        {
            if (isLocal == true)
                r.WorstVal_IL = getTestResultWorstValueManaged(r.IL_SweepFreq, freqPoints, false);
            r.WorstVal_RL = getTestResultWorstValueManaged(r.RL_SweepFreq, freqPoints, true);
            r.WorstVal_NEXT = getTestResultWorstValueManaged(r.NEXT_PairCombo, freqPoints);
            r.WorstVal_PSNEXT = getTestResultWorstValueManaged(r.PSNEXT_SweepFreq, freqPoints,true);
            r.WorstVal_ACRF = getTestResultWorstValueManaged(r.ACRF_PairComboAcrf, freqPoints);
            r.WorstVal_PSACRF = getTestResultWorstValueManaged(r.PSACRF_SweepFreq, freqPoints, true);
            r.WorstVal_ACRN = getTestResultWorstValueManaged(r.ACRN_PairCombo, freqPoints);
            r.WorstVal_PSACRN = getTestResultWorstValueManaged(r.PSACRN_SweepFreq, freqPoints, true);
        }
    }
}

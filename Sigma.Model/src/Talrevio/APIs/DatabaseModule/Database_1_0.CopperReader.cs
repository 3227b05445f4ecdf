/*
 * Turns one stored copper test result row from a SQL Server Compact reader back into a
 * SigmaTestResult, and offers two smaller entry points onto the same database.
 * getCopperSigmaTestResultsFromSqlReader reads columns through a reader helper by named column
 * constants. It decompresses a plot byte stream into a CoBinFormat and decodes the frequency
 * sweeps from it. It then derives the power-sum and ACRN curves, places worst values and fills
 * limit arrays before reading the wiremap, shield, DC, length and delay sections.
 * FetchDataViewFields loads four columns of every TestResult row on a pool thread while holding
 * the static lockobj. WriteTestResultClass keeps one updatable table-direct result set and one
 * record open on a connection.
 */
using System;
using System.Data;
using Sigma.Model.Data; 
using System.Data.SqlServerCe;
using Sigma.Model;
using Sigma.Model.Utilities;
using Talrevio.APIs.PostProcessingModule;

namespace Talrevio.APIs.DatabaseModule
{
    public partial class Database_1_0 : IDatabase
    {
        #region Methods

        /// <summary>
        /// Rebuilds one copper result from the current row of an open reader and never advances the
        /// reader. With wiremapOnly set, the RF summaries, overall resistance and unbalance values,
        /// sweeps, limits, plot stream and locator curves are skipped. The locator counts, wiremap,
        /// shield, DC, unbalance, length, delay, probe and LDI limit fields are always read.
        /// </summary>
        SigmaTestResult getCopperSigmaTestResultsFromSqlReader(SqlCeDataReader  reader, bool wiremapOnly)
        {
            // Holds the parsed plot stream. retrieveParamData runs only inside the !wiremapOnly
            // branch, and every later read of its fields (sweeps, limits, locator curves) sits
            // behind !wiremapOnly as well. Any new use outside those gates would read an object
            // that was never filled.
            CoBinFormat _cbf = new CoBinFormat();
            // Every column below is read from the reader's current row through this helper. The
            // caller must already have positioned the reader on a row, because nothing here calls
            // Read.
            SqlCeDataReaderHelper sqlhelp = new SqlCeDataReaderHelper(reader);

            // Starting from an empty copper container means any section skipped below (RF sweeps,
            // limits, locator curves) keeps the values the empty container was built with.
            SigmaTestResult sigmaContainer = SigmaTestResult.GetEmptyContainerCu();
            TestResultsFullManaged copperAllThingsContainer = sigmaContainer.cuTestResultFullManaged;

            // Must run before the RF branch, which takes the cable's pair combination from this
            // object to build the power-sum validity.
            sigmaContainer.autotestInfoCommonManaged = getAutoTestInfoCommonManaged(sqlhelp);

            AutoTestInfoCommonManaged autoTestinfo = sigmaContainer.autotestInfoCommonManaged;

            CopperTestResultsSummaryManaged cuTestResult = sigmaContainer.cuTestResultFullManaged.SummaryResults;
            // Stored as a single byte and cast straight to ResultType. The cast does not check
            // that the byte names a defined member.
            cuTestResult.ResultOverAll = (ResultType)sqlhelp.GetByte(OVERALL_RESULT_ENUM);

            if (!wiremapOnly)
            {
                //IL
                SqlMeasuredParamString measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.IL);
                // Each of the eight margin types builds its own set of column names and reads that
                // set's worst-margin values from the same row. The MarginType passed and the
                // summary field assigned must match, or the values land under the wrong parameter.
                cuTestResult.IL = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);
                //RL
                measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.RL);
                cuTestResult.RL = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);

                //NEXT
                measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.NEXT);
                cuTestResult.NEXT = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);
                //ACRF
                measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.ACRF);
                cuTestResult.ACRF = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);
                //ACRN
                measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.ACRN);
                cuTestResult.ACRN = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);
                //PSNEXT
                measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.PSNEXT);
                cuTestResult.PSNEXT = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);
                //PSACRF
                measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.PSACRF);
                cuTestResult.PSACRF = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);

                //PSACRN
                measParams = SqlMeasuredParamString.GetSqlMeasuredParamString(MarginType.PSACRN);
                cuTestResult.PSACRN = GetTestResultWorstMarginManagedFromSqlString(measParams, sqlhelp);

                // The overall resistance and unbalance values are stored as floats and read as
                // they are. The two unbalance percentages are stored as Int16 and go through
                // revertRoundedShort.
                cuTestResult.ResistanceValue_Overall = sqlhelp.GetFloat(RESISTANCE_VALUE_OVERALL);
                cuTestResult.Res_Unbal_PAIR_Val_Overall = sqlhelp.GetFloat(DCRU_INP_VALUE_OVERALL);
                cuTestResult.Res_Unbal_P2P_Val_Overall = sqlhelp.GetFloat(DCRU_P2P_VALUE_OVERALL);
                cuTestResult.Res_Unbal_PAIR_Per_Overall = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_INP_PER_OVERALL));
                cuTestResult.Res_Unbal_P2P_Per_Overall = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_P2P_PER_OVERALL));

                //Length
                cuTestResult.Length.fOverallLength = sqlhelp.GetInt32(OVERALL_LENGTH) / FLOAT_DIVIDER;
                // Both point counts and, later, nSweepFreq are written into the sweep object
                // through this local.
                SweepFreqManaged sweepFreq = copperAllThingsContainer.MeasData.misMeasData.RFSweepFreq;
                sweepFreq.nTotalFreqPtsDisplay = sqlhelp.GetInt32(TOTAL_FREQ_POINTS_DISPLAY);

                // This total point count drives every sweep and limit decode below; the display
                // count read next is used only by the worst-value pass. With a count of 0 or less,
                // the whole sweep block is skipped. Sweeps, derived curves, limit arrays, grade
                // and interface then keep their empty-container values. The limit description,
                // version and reference time are still read.
                int num_of_freq_points = sqlhelp.GetInt32(TOTAL_FREQ_POINTS);
                sweepFreq.nTotalFreqPts = num_of_freq_points;
                int num_of_freq_points_for_display = sqlhelp.GetInt32(TOTAL_FREQ_POINTS_DISPLAY);

                // These limit fields are filled whenever wiremapOnly is false, whatever the point
                // count.
                copperAllThingsContainer.UpdatedLimits.nMaxLimitFreq = sqlhelp.GetInt32(MAX_LIMIT_FREQ);
                copperAllThingsContainer.UpdatedLimits.chlimitDescription = sqlhelp.GetTrimmedString(LIMIT_DESCRIPTION);
                copperAllThingsContainer.UpdatedLimits.chlimitVersion = sqlhelp.GetTrimmedString(LIMITFILE_VERSION);
                copperAllThingsContainer.setRefTime = sqlhelp.GetTrimmedString(SET_REF_DATE);

                // The stored plot column is cast to a byte array, decompressed and parsed into
                // _cbf. All the loc_, rem_, limit_ and locator_ arrays used later come from this
                // single parse.
                _cbf.retrieveParamData(DataCompression.unCompressByteStream((byte[])sqlhelp.GetValue(PLOTS_STREAM)));

                string pairComb = autoTestinfo.cableDbData.PairComb;
                // The validity built from the cable's pair combination tells the power-sum
                // derivations which pairs take part. The same value serves both the local and the
                // remote derivations.
                PSFourPairsValidity psvalid = CopperPostProcessing.getPSValidity(pairComb);

                if (num_of_freq_points > 0)
                {
                    RFCopperTestResultsManaged localRf = copperAllThingsContainer.MeasData.LocalMeasData;
                    RFCopperTestResultsManaged remoteRf = copperAllThingsContainer.MeasData.RemoteMeasData;
                    TestLimitsManaged limits = copperAllThingsContainer.UpdatedLimits;

                    // Rebuilds the sweep frequencies from the freq_sweep bytes and the total point
                    // count.
                    sweepFreq.nSweepFreq = DataConversion.getStepSizeFromByte(_cbf.freq_sweep, num_of_freq_points); // we get frequencies from here

                    //local
                    DataConversion_ProcessTestPairwiseRfManaged(localRf.IL_SweepFreq, num_of_freq_points, _cbf.loc_IL);
                    DataConversion_ProcessTestPairwiseRfManaged(localRf.RL_SweepFreq, num_of_freq_points, _cbf.loc_RL);
                    DataConversion_ProcessTestPairComboRFManaged(localRf.NEXT_PairCombo, num_of_freq_points, _cbf.loc_NEXT);
                    DataConversion_ProcessTestPairComboACRFManaged(localRf.ACRF_PairComboAcrf, num_of_freq_points, _cbf.loc_ACRF);
                    //remote
                    DataConversion_ProcessTestPairwiseRfManaged(remoteRf.RL_SweepFreq, num_of_freq_points, _cbf.rem_RL);
                    DataConversion_ProcessTestPairComboRFManaged(remoteRf.NEXT_PairCombo, num_of_freq_points, _cbf.rem_NEXT);
                    DataConversion_ProcessTestPairComboACRFManaged(remoteRf.ACRF_PairComboAcrf, num_of_freq_points, _cbf.rem_ACRF);

                    // The power-sum and ACRN curves are not stored; they are derived here from the
                    // decoded pair-combination data. Order matters: ACRN_PairCombo is computed
                    // from NEXT and IL before PSACRN is derived from it. Moving the PSACRN line
                    // above it would derive from the empty ACRN value.
                    localRf.PSNEXT_SweepFreq = CopperPostProcessing.GetPairwiseRfFromComboRf(localRf.NEXT_PairCombo, psvalid, num_of_freq_points);
                    localRf.PSACRF_SweepFreq = CopperPostProcessing.GetPairwiseRfFromComboAcRf(localRf.ACRF_PairComboAcrf, psvalid, num_of_freq_points);
                    //no acrn as we take it from NEXT
                    localRf.ACRN_PairCombo = CopperPostProcessing.GetPairComboRfFromNextAndIL(localRf.NEXT_PairCombo, localRf.IL_SweepFreq, num_of_freq_points);
                    localRf.PSACRN_SweepFreq = CopperPostProcessing.GetPairwiseRfFromComboRf(localRf.ACRN_PairCombo, psvalid, num_of_freq_points);


                    remoteRf.PSNEXT_SweepFreq = CopperPostProcessing.GetPairwiseRfFromComboRf(remoteRf.NEXT_PairCombo, psvalid, num_of_freq_points);
                    remoteRf.PSACRF_SweepFreq = CopperPostProcessing.GetPairwiseRfFromComboAcRf(remoteRf.ACRF_PairComboAcrf, psvalid, num_of_freq_points);

                    //no acrn as we take it from NEXT
                    remoteRf.ACRN_PairCombo = CopperPostProcessing.GetPairComboRfFromNextAndIL(remoteRf.NEXT_PairCombo, localRf.IL_SweepFreq, num_of_freq_points);
                    remoteRf.PSACRN_SweepFreq = CopperPostProcessing.GetPairwiseRfFromComboRf(remoteRf.ACRN_PairCombo, psvalid, num_of_freq_points);


                    // Runs after every decoded and derived curve is in place, so the worst-value
                    // pass also sees the PS and ACRN data. It receives the display point count
                    // rather than the total. The flag is true for the local result and false for
                    // the remote one.
                    TestResultWorstValueUtility.ModifyRfCopperTestResultAndPlaceWorstValueForAllParam(localRf, num_of_freq_points_for_display, true);
                    TestResultWorstValueUtility.ModifyRfCopperTestResultAndPlaceWorstValueForAllParam(remoteRf, num_of_freq_points_for_display, false);


                    // Read from its own column after the worst-value pass over the local and
                    // remote results.
                    cuTestResult.WorstValue_IL.fValueAtWorstMargin = sqlhelp.GetFloat(IL_F_W_VALUEATWORSTMARGIN);

                    // Each limit curve is turned from its byte array into num_of_freq_points
                    // floats, the same count used for the decoded sweeps.
                    limits.fLimits_InsertionLoss = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_IL);
                    limits.fLimits_Next = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_NEXT);
                    limits.fLimits_PsNext = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_PSNEXT);
                    limits.fLimits_ReturnLoss = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_RL);
                    limits.fLimits_Acrf = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_ACRF);
                    limits.fLimits_PsAcrf = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_PSACRF);
                    limits.fLimits_AcrN = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_ACRN);
                    limits.fLimits_PsAcrN = DataConversion.getFloatArrayFromByteArray(num_of_freq_points, _cbf.limit_PSACRN);

                    // Enum.Parse with ignoreCase true accepts the trimmed name in any letter case.
                    // It throws ArgumentException for an empty string or an unknown name, which
                    // ends the whole row read.
                    limits.LimitGrade = (TestLimitGrade)Enum.Parse(typeof(TestLimitGrade), sqlhelp.GetTrimmedString(LIMIT_GRADE), true);
                    limits.LimitInterface = (TestLimitInterface)Enum.Parse(typeof(TestLimitInterface), sqlhelp.GetTrimmedString(LIMIT_INTERFACE), true);                 
                }
            }
            // The locator counts are read even when wiremapOnly is set. The stored point count
            // decides how many points each locator curve is decoded to.
            int pt = sqlhelp.GetInt32(I_NEXT_LOCATOR_PT_NUMBER);
            int peak = sqlhelp.GetInt32(I_NEXT_LOCATOR_PEAK);
            // A fresh locator container stores both counts even when no curve is decoded. It is
            // assigned to the result as a whole further down.
            CopperLocatorManaged copldr = CopperLocatorManaged.GetEmptyContainer();
            copldr.iNEXTlocator_PtNumber = pt;
            copldr.iNEXTlocator_Peak_Number = peak;
            // The NEXT locator curves are decoded only when the plot stream was parsed and the
            // stored peak number is above zero. Otherwise the six pair fields keep their
            // empty-container values.
            if (!wiremapOnly && copldr.iNEXTlocator_Peak_Number > 0)
            {
                //NEXTLocatorPosition
                TestPairComboRFManaged rfmgr = TestPairComboRFManaged.GetEmptyContainer();
                // The decoder fills a pair-combination container, so the curve is decoded into a
                // scratch container and its six pair arrays are copied over one by one. Example:
                // with peak 3 and pt 200, both curves are decoded to 200 points. With peak 0 and
                // pt 200, nothing is decoded and the fields stay empty.
                DataConversion_ProcessTestPairComboRFManaged(rfmgr, pt, _cbf.locator_NEXT_pos);
                copldr.NEXTlocatorPosition_pair1236 = rfmgr.fpair_1236;
                copldr.NEXTlocatorPosition_pair1245 = rfmgr.fpair_1245;
                copldr.NEXTlocatorPosition_pair1278 = rfmgr.fpair_1278;
                copldr.NEXTlocatorPosition_pair3645 = rfmgr.fpair_3645;
                copldr.NEXTlocatorPosition_pair3678 = rfmgr.fpair_3678;
                copldr.NEXTlocatorPosition_pair4578 = rfmgr.fpair_4578;
                //NEXTLocatorData
                rfmgr = TestPairComboRFManaged.GetEmptyContainer();
                // A new empty container is taken for the data curve instead of decoding again into
                // the one whose fields were just copied to the position curve.
                DataConversion_ProcessTestPairComboRFManaged(rfmgr, pt, _cbf.locator_NEXT_data);
                copldr.NEXTlocatorData_pair1236 = rfmgr.fpair_1236;
                copldr.NEXTlocatorData_pair1245 = rfmgr.fpair_1245;
                copldr.NEXTlocatorData_pair1278 = rfmgr.fpair_1278;
                copldr.NEXTlocatorData_pair3645 = rfmgr.fpair_3645;
                copldr.NEXTlocatorData_pair3678 = rfmgr.fpair_3678;
                copldr.NEXTlocatorData_pair4578 = rfmgr.fpair_4578;
            }
            // The RL block below is gated on rlpt, so rlpeak is stored here but never tested.
            // Example: rlpt 0 with rlpeak 4 leaves the RL curves empty. rlpt 150 with rlpeak 0
            // decodes both curves to 150 points.
            int rlpt = sqlhelp.GetInt32(I_RL_LOCATOR_PT_NUMBER);
            int rlpeak = sqlhelp.GetInt32(I_RL_LOCATOR_PEAK);
            copldr.iRLlocator_PtNumber = rlpt;
            copldr.iRLlocator_Peak_Number = rlpeak;
            // The RL locator is gated on its point count rather than its peak number, and needs
            // the parsed plot stream. When the count is zero or negative, the four pair fields
            // stay empty.
            if (!wiremapOnly && rlpt > 0)
            {
                //RLLocatorPosition
                TestPairwiseRFManaged rfmgr = TestPairwiseRFManaged.GetEmptyContainer();
                // The RL locator uses the pairwise decoder, which fills four pair arrays instead
                // of six pair combinations.
                DataConversion_ProcessTestPairwiseRfManaged(rfmgr, rlpt, _cbf.locator_RL_pos);
                copldr.RLlocatorPosition_pair12 = rfmgr.fpair_12;
                copldr.RLlocatorPosition_pair36 = rfmgr.fpair_36;
                copldr.RLlocatorPosition_pair45 = rfmgr.fpair_45;
                copldr.RLlocatorPosition_pair78 = rfmgr.fpair_78;
                //RLLocatorData
                rfmgr = TestPairwiseRFManaged.GetEmptyContainer();
                DataConversion_ProcessTestPairwiseRfManaged(rfmgr, rlpt, _cbf.locator_RL_data);
                copldr.RLlocatorData_pair12 = rfmgr.fpair_12;
                copldr.RLlocatorData_pair36 = rfmgr.fpair_36;
                copldr.RLlocatorData_pair45 = rfmgr.fpair_45;
                copldr.RLlocatorData_pair78 = rfmgr.fpair_78;
            }
            // Assigned whether or not any curve was decoded, so the locator counts always reach
            // the result.
            sigmaContainer.cuTestResultFullManaged.CopperLocatorData = copldr;

            //Wiremap
            cuTestResult.ResultWireMap = getResultTypeFromString(sqlhelp.GetTrimmedString(WMAP_RESULT));
            cuTestResult.Wiremap.wmap_pin1 = sqlhelp.GetTrimmedString(WMAP_P1);
            cuTestResult.Wiremap.wmap_pin2 = sqlhelp.GetTrimmedString(WMAP_P2);
            cuTestResult.Wiremap.wmap_pin3 = sqlhelp.GetTrimmedString(WMAP_P3);
            cuTestResult.Wiremap.wmap_pin4 = sqlhelp.GetTrimmedString(WMAP_P4);
            cuTestResult.Wiremap.wmap_pin5 = sqlhelp.GetTrimmedString(WMAP_P5);
            cuTestResult.Wiremap.wmap_pin6 = sqlhelp.GetTrimmedString(WMAP_P6);
            cuTestResult.Wiremap.wmap_pin7 = sqlhelp.GetTrimmedString(WMAP_P7);
            cuTestResult.Wiremap.wmap_pin8 = sqlhelp.GetTrimmedString(WMAP_P8);
            cuTestResult.Wiremap.wmap_shield = sqlhelp.GetTrimmedString(WMAP_SHIELD);
            // The R-suffixed fields come from a second set of columns, one per pin and one for the
            // shield, in the same order as the first set.
            cuTestResult.Wiremap.wmap_pin1R = sqlhelp.GetTrimmedString(WMAP_P1R);
            cuTestResult.Wiremap.wmap_pin2R = sqlhelp.GetTrimmedString(WMAP_P2R);
            cuTestResult.Wiremap.wmap_pin3R = sqlhelp.GetTrimmedString(WMAP_P3R);
            cuTestResult.Wiremap.wmap_pin4R = sqlhelp.GetTrimmedString(WMAP_P4R);
            cuTestResult.Wiremap.wmap_pin5R = sqlhelp.GetTrimmedString(WMAP_P5R);
            cuTestResult.Wiremap.wmap_pin6R = sqlhelp.GetTrimmedString(WMAP_P6R);
            cuTestResult.Wiremap.wmap_pin7R = sqlhelp.GetTrimmedString(WMAP_P7R);
            cuTestResult.Wiremap.wmap_pin8R = sqlhelp.GetTrimmedString(WMAP_P8R);
            cuTestResult.Wiremap.wmap_shieldR = sqlhelp.GetTrimmedString(WMAP_SHIELDR);


            //Shield Intergrity results 
            cuTestResult.shieldIntegrity.ResultShieldLocal = getResultTypeFromString(sqlhelp.GetTrimmedString(RESULT_SHIELDMEAS_LOCAL));
            // Each shield result has its own string column. The two shield measurements are floats
            // read as they are.
            cuTestResult.shieldIntegrity.ResultShieldRemote = getResultTypeFromString(sqlhelp.GetTrimmedString(RESULT_SHIELDMEAS_REMOTE));
            cuTestResult.shieldIntegrity.ResultShieldOverall = getResultTypeFromString(sqlhelp.GetTrimmedString(RESULT_SHIELDMEAS_OVERALL));
            cuTestResult.shieldIntegrity.ShieldMeasLocal = sqlhelp.GetFloat(SHIELDMEAS_LOCAL);
            cuTestResult.shieldIntegrity.ShieldMeasRemote = sqlhelp.GetFloat(SHIELDMEAS_REMOTE);            

            // All per-pair DC, unbalance and delay values below are written into the misMeasData
            // object reached through this local.
            MisCopperTestResultsManaged misAll = sigmaContainer.cuTestResultFullManaged.MeasData.misMeasData;

            //DC
            misAll.DC_Resistance.fDelta = DataConversion.revertRoundedTwoDecimal(sqlhelp.GetInt16(DC_RES_DELTA ));
            // DC resistance columns are Int16 scaled back by revertRoundedTwoDecimal. The
            // unbalance ratios below use revertRoundedShort and the unbalance values
            // revertRoundedThreeDecimal. Each column is tied to its own conversion.
            misAll.DC_Resistance.fPair12 = DataConversion.revertRoundedTwoDecimal(sqlhelp.GetInt16(DC_RES_PAIR_12));
            misAll.DC_Resistance.fPair36 = DataConversion.revertRoundedTwoDecimal(sqlhelp.GetInt16(DC_RES_PAIR_36));
            misAll.DC_Resistance.fPair45 = DataConversion.revertRoundedTwoDecimal(sqlhelp.GetInt16(DC_RES_PAIR_45));
            misAll.DC_Resistance.fPair78 = DataConversion.revertRoundedTwoDecimal(sqlhelp.GetInt16(DC_RES_PAIR_78));

            misAll.ResultDC_Resistance.Pair12 = getResultTypeFromString(sqlhelp.GetTrimmedString(DC_RES_PAIR_RESULT_12));
            misAll.ResultDC_Resistance.Pair36 = getResultTypeFromString(sqlhelp.GetTrimmedString(DC_RES_PAIR_RESULT_36));
            misAll.ResultDC_Resistance.Pair45 = getResultTypeFromString(sqlhelp.GetTrimmedString(DC_RES_PAIR_RESULT_45));
            misAll.ResultDC_Resistance.Pair78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DC_RES_PAIR_RESULT_78));
            misAll.ResultDC_Resistance.Resistance_Delta = getResultTypeFromString(sqlhelp.GetTrimmedString(DC_RES_DELTA_RESULT));

            // The overall resistance result and the two overall unbalance results are summary
            // fields, so they are set on cuTestResult rather than on misAll.
            cuTestResult.Resistance_Overall = getResultTypeFromString(sqlhelp.GetTrimmedString(OVERALL_DC_RESISTANCE_RESULT));
            
            cuTestResult.Result_Res_Unbal_PAIR = getResultTypeFromString(sqlhelp.GetTrimmedString(OVERALL_DCRU_INP_RESULT));
            cuTestResult.Result_Res_Unbal_P2P = getResultTypeFromString(sqlhelp.GetTrimmedString(OVERALL_DCRU_P2P_RESULT));

            
            
            //P2P Unbalance ratio
            misAll.P2P_Unbalance_Ratio.fPair12_36 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_P2P_PER_PAIR_1236));
            // Six pair-to-pair combinations, one for each pairing of the four pairs, each with its
            // own ratio column.
            misAll.P2P_Unbalance_Ratio.fPair12_45 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_P2P_PER_PAIR_1245));
            misAll.P2P_Unbalance_Ratio.fPair12_78 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_P2P_PER_PAIR_1278));
            misAll.P2P_Unbalance_Ratio.fPair36_45 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_P2P_PER_PAIR_3645));
            misAll.P2P_Unbalance_Ratio.fPair36_78 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_P2P_PER_PAIR_3678));
            misAll.P2P_Unbalance_Ratio.fPair45_78 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_P2P_PER_PAIR_4578));


            //P2P Unbalance
            misAll.P2P_Unbalance.fPair12_36 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_P2P_VAL_PAIR_1236));
            misAll.P2P_Unbalance.fPair12_45 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_P2P_VAL_PAIR_1245));
            misAll.P2P_Unbalance.fPair12_78 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_P2P_VAL_PAIR_1278));
            misAll.P2P_Unbalance.fPair36_45 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_P2P_VAL_PAIR_3645));
            misAll.P2P_Unbalance.fPair36_78 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_P2P_VAL_PAIR_3678));
            misAll.P2P_Unbalance.fPair45_78 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_P2P_VAL_PAIR_4578));


            // Each pair-to-pair result group carries an Overall entry in addition to the six
            // combinations.
            misAll.ResultP2P_Unbalnce_Ratio.Overall = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_PER_PAIR_RESULT_OVERALL));
            misAll.ResultP2P_Unbalnce_Ratio.Pair12_36 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_PER_PAIR_RESULT_1236));
            misAll.ResultP2P_Unbalnce_Ratio.Pair12_45 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_PER_PAIR_RESULT_1245));
            misAll.ResultP2P_Unbalnce_Ratio.Pair12_78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_PER_PAIR_RESULT_1278));
            misAll.ResultP2P_Unbalnce_Ratio.Pair36_45 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_PER_PAIR_RESULT_3645));
            misAll.ResultP2P_Unbalnce_Ratio.Pair36_78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_PER_PAIR_RESULT_3678));
            misAll.ResultP2P_Unbalnce_Ratio.Pair45_78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_PER_PAIR_RESULT_4578));

            misAll.ResultP2P_Unbalance.Overall = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_VAL_PAIR_RESULT_OVERALL));
            misAll.ResultP2P_Unbalance.Pair12_36 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_VAL_PAIR_RESULT_1236));
            misAll.ResultP2P_Unbalance.Pair12_45 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_VAL_PAIR_RESULT_1245));
            misAll.ResultP2P_Unbalance.Pair12_78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_VAL_PAIR_RESULT_1278));
            misAll.ResultP2P_Unbalance.Pair36_45 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_VAL_PAIR_RESULT_3645));
            misAll.ResultP2P_Unbalance.Pair36_78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_VAL_PAIR_RESULT_3678));
            misAll.ResultP2P_Unbalance.Pair45_78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_P2P_VAL_PAIR_RESULT_4578));

            // The in-pair values cover the four pairs, and their result groups also carry an
            // Overall entry.
            misAll.PAIR_Unbalance.fPair12 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_INP_VAL_PAIR_12));
            misAll.PAIR_Unbalance.fPair36 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_INP_VAL_PAIR_36));
            misAll.PAIR_Unbalance.fPair45 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_INP_VAL_PAIR_45));
            misAll.PAIR_Unbalance.fPair78 = DataConversion.revertRoundedThreeDecimal(sqlhelp.GetInt16(DCRU_INP_VAL_PAIR_78));

            misAll.PAIR_Unbalance_Ratio.fPair12 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_INP_PER_PAIR_12));
            misAll.PAIR_Unbalance_Ratio.fPair36 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_INP_PER_PAIR_36));
            misAll.PAIR_Unbalance_Ratio.fPair45 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_INP_PER_PAIR_45));
            misAll.PAIR_Unbalance_Ratio.fPair78 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(DCRU_INP_PER_PAIR_78));

            misAll.ResultPAIR_Unbalance.Pair12 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_VAL_PAIR_RESULT_12));
            misAll.ResultPAIR_Unbalance.Pair36 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_VAL_PAIR_RESULT_36));
            misAll.ResultPAIR_Unbalance.Pair45 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_VAL_PAIR_RESULT_45));
            misAll.ResultPAIR_Unbalance.Pair78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_VAL_PAIR_RESULT_78));
            misAll.ResultPAIR_Unbalance.Overall = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_VAL_PAIR_RESULT_OVERALL));

            misAll.ResultPAIR_Unbalance_Ratio.Pair12 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_PER_PAIR_RESULT_12));
            misAll.ResultPAIR_Unbalance_Ratio.Pair36 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_PER_PAIR_RESULT_36));
            misAll.ResultPAIR_Unbalance_Ratio.Pair45 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_PER_PAIR_RESULT_45));
            misAll.ResultPAIR_Unbalance_Ratio.Pair78 = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_PER_PAIR_RESULT_78));
            misAll.ResultPAIR_Unbalance_Ratio.Overall = getResultTypeFromString(sqlhelp.GetTrimmedString(DCRU_INP_PER_PAIR_RESULT_OVERALL));
            

            //Length
            cuTestResult.Length.fPair12 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(LENGTH_PAIR_12));
            // Per-pair lengths are Int16 columns converted through revertRoundedShort.
            cuTestResult.Length.fPair36 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(LENGTH_PAIR_36));
            cuTestResult.Length.fPair45 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(LENGTH_PAIR_45));
            cuTestResult.Length.fPair78 = DataConversion.revertRoundedShort(sqlhelp.GetInt16(LENGTH_PAIR_78));
            // Read as Int32, unlike the Int16 per-pair length columns.
            cuTestResult.Length.fOverallLength = DataConversion.revertRoundedShort(sqlhelp.GetInt32(OVERALL_LENGTH));

            cuTestResult.ResultLength.Pair12 = getResultTypeFromString(sqlhelp.GetTrimmedString(LENGTH_PAIR_RESULT_12));
            cuTestResult.ResultLength.Pair36 = getResultTypeFromString(sqlhelp.GetTrimmedString(LENGTH_PAIR_RESULT_36));
            cuTestResult.ResultLength.Pair45 = getResultTypeFromString(sqlhelp.GetTrimmedString(LENGTH_PAIR_RESULT_45));
            cuTestResult.ResultLength.Pair78 = getResultTypeFromString(sqlhelp.GetTrimmedString(LENGTH_PAIR_RESULT_78));
            cuTestResult.ResultLength.OverallLength = getResultTypeFromString(sqlhelp.GetTrimmedString(OVERALL_LENGTH_RESULT));

            //Delay
            misAll.RoundtripDelay.uPair12 = (uint)DataConversion.revertRoundedShort(sqlhelp.GetInt16(RTDELAY_PAIR_12));
            // Each delay goes through revertRoundedShort and is then cast to uint before being
            // stored.
            misAll.RoundtripDelay.uPair36 = (uint)DataConversion.revertRoundedShort(sqlhelp.GetInt16(RTDELAY_PAIR_36));
            misAll.RoundtripDelay.uPair45 = (uint)DataConversion.revertRoundedShort(sqlhelp.GetInt16(RTDELAY_PAIR_45));
            misAll.RoundtripDelay.uPair78 = (uint)DataConversion.revertRoundedShort(sqlhelp.GetInt16(RTDELAY_PAIR_78));
            misAll.RoundtripDelay.uDelaySkew = (uint)DataConversion.revertRoundedShort(sqlhelp.GetInt16(RTDELAY_SKEW));

            misAll.ResultRoundtripDelay.Pair12 = getResultTypeFromString(sqlhelp.GetTrimmedString(RTDELAY_PAIR_RESULT_12));
            misAll.ResultRoundtripDelay.Pair36 = getResultTypeFromString(sqlhelp.GetTrimmedString(RTDELAY_PAIR_RESULT_36));
            misAll.ResultRoundtripDelay.Pair45 = getResultTypeFromString(sqlhelp.GetTrimmedString(RTDELAY_PAIR_RESULT_45));
            misAll.ResultRoundtripDelay.Pair78 = getResultTypeFromString(sqlhelp.GetTrimmedString(RTDELAY_PAIR_RESULT_78));
            misAll.ResultRoundtripDelay.DelaySkew = getResultTypeFromString(sqlhelp.GetTrimmedString(RTDELAY_SKEW_RESULT));

            // Replaces the dualDeviceInfoManaged set by getAutoTestInfoCommonManaged with a new
            // empty one. Only the near device's probe type is filled in, mapped from the stored
            // local probe name.
            DualDeviceInfoManaged probeInfoContainer = DualDeviceInfoManaged.GetEmptyContainer();
            probeInfoContainer.NearDeviceInfo.probeInfo.probeType = GlobalDictionaries.GetProbetypeFromString(sqlhelp.GetTrimmedString(LOCAL_PROBE_NAME));
            sigmaContainer.autotestInfoCommonManaged.dualDeviceInfoManaged = probeInfoContainer;


            // The three option columns are Int32 values cast straight to their enum types. The
            // casts accept any stored number without checking it.
            sigmaContainer.cuTestResultFullManaged.SummaryResults.copperResultParameters = (CopperTestResultParameter)sqlhelp.GetInt32(COPPER_TEST_PARAMS);
            sigmaContainer.cuTestResultFullManaged.SummaryResults.copperTestResultOptions = (CopperTestResultOption)sqlhelp.GetInt32(COPPER_TEST_OPTIONS);
            sigmaContainer.cuTestResultFullManaged.SummaryResults.crossOverOptions = (CrossOverOptions)sqlhelp.GetInt32(CROSSOVER_OPTIONS);

            // The LDI limits are stored scaled. Loop resistance and the two ratios are divided by
            // FLOAT_DIVIDER, and the two unbalance values by DB_FLOAT_DIVIDER_ThreeDigit.
            sigmaContainer.cuTestResultFullManaged.limitLDI.Limit_loop_resistance = sqlhelp.GetFloat(LIMIT_RES_UBAL) / FLOAT_DIVIDER;
            sigmaContainer.cuTestResultFullManaged.limitLDI.Limit_pair_unbalance = sqlhelp.GetFloat(LIMIT_DCRU_INP_VAL)/DB_FLOAT_DIVIDER_ThreeDigit;
            sigmaContainer.cuTestResultFullManaged.limitLDI.Limit_p2p_unbalance = sqlhelp.GetFloat(LIMIT_DCRU_P2P_VAL) / DB_FLOAT_DIVIDER_ThreeDigit;
            sigmaContainer.cuTestResultFullManaged.limitLDI.Limit_pair_unbalance_ratio = sqlhelp.GetFloat(LIMIT_DCRU_INP_PER) / FLOAT_DIVIDER;
            sigmaContainer.cuTestResultFullManaged.limitLDI.Limit_p2p_unbalance_ratio = sqlhelp.GetFloat(LIMIT_DCRU_P2P_PER) / FLOAT_DIVIDER;

            // Runs last, once every field of the copper result is set, so this shared step works
            // on the finished data.
            SigmaTestResultUtilityCopper.CommonMethodAutotestAndData(sigmaContainer.cuTestResultFullManaged);
            return sigmaContainer; 
        }
        #endregion

        #region Functions

        /// <summary>
        /// Builds the data-view fields from the test type, overall result and length columns of
        /// every TestResult row. The query runs inside a delegate handed to
        /// ThreadPoolHelper.StaticStartJoin. The delegate assigns dvFields through the captured
        /// local, and the method returns that local.
        /// </summary>
        public DataViewDataFields FetchDataViewFields()
        {
            DataViewDataFields dvFields = null;
            DelegateVoidReturnVoidParam doDataFetch = delegate
            {
                // lockobj is static, so every Database_1_0 instance takes the same lock. Only one
                // holder at a time runs this command on the connection.
                lock (lockobj)
                {
                    using (SqlCeCommand command = mConnection.CreateCommand())
                    {
                        // There is no WHERE clause, so every row is loaded and the size of the
                        // table sets the cost of this call.
                        command.CommandText = "SELECT Test_Type_E, Overall_Result_E, Overall_Length, Fiber_Length " 
                                                + " FROM TestResult";

                        using (DataTable dt = new DataTable())
                        {
                            // DataTable.Load reads the whole reader into the table before the
                            // fetch object parses it.
                            dt.Load(command.ExecuteReader());

                            XsaveDbFetchDataViewField xdbFetchDataViewField = new XsaveDbFetchDataViewField();
                            dvFields = xdbFetchDataViewField.FetchDataViewFields(dt);                        
                        }
                    }
                }                
            };
            // dvFields stays null until the delegate assigns it. A caller gets null if the
            // delegate has not reached that assignment when this line returns.
            ThreadPoolHelper.StaticStartJoin(doDataFetch);
            return dvFields;
        }        
        #endregion

        #region Performance thing

        // To avoid having to prepare it again
        public partial class WriteTestResultClass : IWriteTestResultClass, IDisposable
        {
            /// <summary>
            /// The caller supplies the connection, and the constructor builds the command, result
            /// set and record on it once. ExecuteResultSet needs the connection to be open before
            /// construction.
            /// </summary>
            SqlCeConnection mConnection;
            SqlCeCommand command;
            SqlCeResultSet resultset;
            SqlCeUpdatableRecord updatedrec;

            public WriteTestResultClass(SqlCeConnection c)
            {
                this.mConnection = c;
                command = this.mConnection.CreateCommand();
                // With TableDirect, the command text is a table name rather than SQL, and the
                // result set opens that table directly.
                command.CommandText = TEST_RESULT_TABLE;
                command.CommandType = System.Data.CommandType.TableDirect;

                // The updatable result set and the record are created once here and held in fields
                // for the life of the object.
                resultset = command.ExecuteResultSet(ResultSetOptions.Updatable);
                updatedrec = resultset.CreateRecord();
            }
        }
        #endregion

        /// <summary>
        /// Static, so a single lock object covers all instances and every thread that goes through
        /// FetchDataViewFields.
        /// </summary>
        static readonly object lockobj = new object();
    }
}

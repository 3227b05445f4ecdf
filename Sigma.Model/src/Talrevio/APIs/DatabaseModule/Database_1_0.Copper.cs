/*
 * Stores and reads copper cable test results for the Database_1_0 partial class.
 * insertCopperResult waits until the result's saved flag is set, then takes lockobj and builds two
 * outputs from one SigmaTestResult. The first is a CoBinFormat stream of sweep, limit, locator and
 * optional phase arrays. The second is a long list of named scalar columns on an
 * IWriteTestResultClass writer. The stream is compressed and written as a single column near the
 * end, after which InsertToDb returns the writer's code and the writer is disposed.
 * getCopperResults takes the same lock and delegates to getResultsFromDb with the copper test
 * type.
 */
using System;
using Talrevio.APIs.DatabaseModule;
using Sigma.Model.Data;
using System.Data.SqlServerCe;

namespace Talrevio.APIs.DatabaseModule
{
    public partial class Database_1_0 : IDatabase
    {
        /// <summary>
        /// Writes one copper test result under the given id: scalar summary fields go through an
        /// IWriteTestResultClass, and all plot arrays are packed into one CoBinFormat stream that
        /// is compressed and stored as PLOTS_STREAM. Returns the writer's InsertToDb code, or
        /// SQL_ERROR if a SqlCeException reaches the outer handler.
        /// </summary>
        public ErrorCodeDB insertCopperResult(SigmaTestResult testrest, string id)
        {
            // Blocks until the producer marks the result as saved, checking every 50 ms before
            // lockobj is taken, so other database calls go on meanwhile.
            while (!testrest.cuTestResultFullManaged.AlreadySaved)
            {
                // The flag is read from the same cuTestResultFullManaged object that every later
                // step reads from, so the wait gates exactly the data that is written below.
                System.Threading.Thread.Sleep(50);
            }

            // All database access in this class serializes on lockobj, so one insert or read runs
            // at a time.
            lock (lockobj)
            {
              // These locals name each sub-block of the result once, so the long write sequence
              // reads from short names. After this point testrest itself is not read again; every
              // access goes through trStored or the locals derived from it.
              SigmaTestResult trStored = testrest;
              AutoTestInfoCommonManaged atCommonStored = trStored.autotestInfoCommonManaged;
              // tfmStored is the root for the summary, the measurements, the updated limits, the
              // locator data, setRefTime and limitLDI. Almost every value written below is reached
              // through it or through tmSumStored.
              TestResultsFullManaged tfmStored = trStored.cuTestResultFullManaged;
              CopperTestResultsSummaryManaged tmSumStored = tfmStored.SummaryResults;

              // tmStored supplies the DC resistance, the unbalance values and ratios, the
              // round-trip delays and the sweep point counts. rfMesures follows the same
              // LocalMeasData path that the local plot sections use directly, but it is read only
              // in the phase-data branch.
              MisCopperTestResultsManaged tmStored = tfmStored.MeasData.misMeasData;
              // TLimits is the same UpdatedLimits object that is read again further down for
              // MAX_LIMIT_FREQ, LIMIT_GRADE, LIMIT_INTERFACE, LIMITFILE_VERSION and
              // LIMIT_DESCRIPTION.
              TestLimitsManaged TLimits = tfmStored.UpdatedLimits;
              // locator may be null. Every later use of it sits behind a point count that stays
              // zero unless this reference was non-null.
              CopperLocatorManaged locator = tfmStored.CopperLocatorData;
              RFCopperTestResultsManaged rfMesures = tfmStored.MeasData.LocalMeasData;

              // resultId is passed only to getCommonCustomPairValues, so the id reaches the row
              // only through the common autotest fields.
              String resultId = id;
          

              // The sweep point count sets the length of every frequency-domain array written
              // below, including the phase arrays inside the GACK_RL branch. When it is zero, no
              // frequency or limit plot data is stored.
              int nFreqTotalCount = tmStored.RFSweepFreq.nTotalFreqPts;
              // The locator counts default to zero, so with no locator data the locator sections
              // are skipped and zeros are written to the I_*_LOCATOR_* columns.
              int nNEXTLocatorPtNr = 0, nNEXTLocatorPeakNr = 0, nIRLLocatorPtNumber = 0, nIRLLocatorPeakNumber = 0;
              // Only the point counts gate plot sections. The peak counts are written to their own
              // columns and never reach the binary stream.
              if (locator != null)
              {
                  // A count of zero or below here skips both NEXT locator sections, exactly as a
                  // null locator does.
                  nNEXTLocatorPtNr = locator.iNEXTlocator_PtNumber;
                  nNEXTLocatorPeakNr = locator.iNEXTlocator_Peak_Number;
                  nIRLLocatorPtNumber = locator.iRLlocator_PtNumber;
                  nIRLLocatorPeakNumber = locator.iRLlocator_Peak_Number;
              }

              // This handler catches only SqlCeException. Any other exception leaves the method
              // after the inner finally has disposed the writer, and the lock statement releases
              // lockobj either way.
              try
              {
                  // binGen keeps gaining sections after scalar writing starts (the phase data
                  // further down). It is only serialized at PLOTS_STREAM, so every insertParamData
                  // call must come before that line.
                  CoBinFormat binGen = new CoBinFormat();
                  /*Set all the parameters needed for test result plotting here*/
                  if (nFreqTotalCount > 0)
                  {
                    // FREQ_SWEEP is inserted first in the stream and is built by the step-size
                    // helper from nSweepFreq. The measured arrays after it go through the
                    // pair-wise, pair-combo and ACRF helpers, all with the same point count.
                    binGen.insertParamData(DataConversion.getBytesForStepSize(tmStored.RFSweepFreq.nSweepFreq, nFreqTotalCount), CoBinFormat.ParameterDataType.FREQ_SWEEP);
                    // Local data contributes IL, RL, NEXT and ACRF sections. The pair-wise helper
                    // handles the per-pair IL and RL arrays, and the combo helpers handle the
                    // pair-combination NEXT and ACRF arrays.
                    binGen.insertParamData(GetBytesPairWise(tfmStored.MeasData.LocalMeasData.IL_SweepFreq, nFreqTotalCount), CoBinFormat.ParameterDataType.LOCAL_IL);
                    binGen.insertParamData(GetBytesPairWise(tfmStored.MeasData.LocalMeasData.RL_SweepFreq, nFreqTotalCount), CoBinFormat.ParameterDataType.LOCAL_RL);
                    binGen.insertParamData(GetBytesPairCombo(tfmStored.MeasData.LocalMeasData.NEXT_PairCombo, nFreqTotalCount), CoBinFormat.ParameterDataType.LOCAL_NEXT);
                    binGen.insertParamData(GetBytesPairComboAcrf(tfmStored.MeasData.LocalMeasData.ACRF_PairComboAcrf, nFreqTotalCount), CoBinFormat.ParameterDataType.LOCAL_ACRF);
                    // Remote data adds only RL, NEXT and ACRF sections. There is no remote IL
                    // section, so a reader of the stream finds three remote types against four
                    // local ones.
                    binGen.insertParamData(GetBytesPairWise(tfmStored.MeasData.RemoteMeasData.RL_SweepFreq, nFreqTotalCount), CoBinFormat.ParameterDataType.REM_RL);
                    binGen.insertParamData(GetBytesPairCombo(tfmStored.MeasData.RemoteMeasData.NEXT_PairCombo, nFreqTotalCount), CoBinFormat.ParameterDataType.REM_NEXT);
                    binGen.insertParamData(GetBytesPairComboAcrf(tfmStored.MeasData.RemoteMeasData.ACRF_PairComboAcrf, nFreqTotalCount), CoBinFormat.ParameterDataType.REM_ACRF);
                    // The eight limit arrays are plain float arrays, one per limit type, and each
                    // is read for nFreqTotalCount points like the measured arrays. For example, a
                    // count of 200 takes the first 200 values of each array.
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_InsertionLoss, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_IL);
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_Next, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_NEXT);
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_PsNext, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_PSNEXT);
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_ReturnLoss, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_RL);
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_Acrf, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_ACRF);
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_PsAcrf, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_PSACRF);
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_AcrN, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_ACRN);
                    binGen.insertParamData(DataConversion.getBytesForFloatArray(TLimits.fLimits_PsAcrN, nFreqTotalCount), CoBinFormat.ParameterDataType.LIMIT_PSACRN);                   
                  }

                  // The NEXT position and data blocks both use nNEXTLocatorPtNr as their length,
                  // so the two arrays are expected to stay the same size. locator is only
                  // dereferenced here because a nonzero count implies it was non-null.
                  if(nNEXTLocatorPtNr > 0)
                  {
                    // Position and data for NEXT are written as two separate sections keyed
                    // LOCATOR_NEXT_POS and LOCATOR_NEXT_DATA, each built from six pair-combination
                    // arrays.
                    binGen.insertParamData(DataConversion.getBytesForPairCombo(
                                            locator.NEXTlocatorPosition_pair1236,
                                            locator.NEXTlocatorPosition_pair1245,
                                            locator.NEXTlocatorPosition_pair1278,
                                            locator.NEXTlocatorPosition_pair3645,
                                            locator.NEXTlocatorPosition_pair3678,
                                            locator.NEXTlocatorPosition_pair4578, 
                                            nNEXTLocatorPtNr),
                                            CoBinFormat.ParameterDataType.LOCATOR_NEXT_POS);

                    // This section uses the same six combinations in the same order as the
                    // position section above, so entry i of each block refers to the same
                    // combination.
                    binGen.insertParamData(DataConversion.getBytesForPairCombo(
                                            locator.NEXTlocatorData_pair1236,
                                            locator.NEXTlocatorData_pair1245,
                                            locator.NEXTlocatorData_pair1278,
                                            locator.NEXTlocatorData_pair3645,
                                            locator.NEXTlocatorData_pair3678,
                                            locator.NEXTlocatorData_pair4578,
                                            nNEXTLocatorPtNr),
                                            CoBinFormat.ParameterDataType.LOCATOR_NEXT_DATA);
                  }
                  // RL locator blocks use the per-pair layout (four pairs), whereas the NEXT
                  // blocks use six pair combinations. Both are gated the same way as the NEXT
                  // locator.
                  if (nIRLLocatorPtNumber > 0)
                  {
                    // The RL position section is built from four per-pair arrays through the
                    // pair-wise helper, in pair order 12, 36, 45, 78.
                    binGen.insertParamData(DataConversion.getBytesForPairWise(
                                            locator.RLlocatorPosition_pair12,
                                            locator.RLlocatorPosition_pair36,
                                            locator.RLlocatorPosition_pair45,
                                            locator.RLlocatorPosition_pair78,
                                            nIRLLocatorPtNumber),
                                            CoBinFormat.ParameterDataType.LOCATOR_RL_POS);

                    // The RL data section uses the same four-pair order as the RL position
                    // section, with nIRLLocatorPtNumber as the length of both.
                    binGen.insertParamData(DataConversion.getBytesForPairWise(
                                            locator.RLlocatorData_pair12,
                                            locator.RLlocatorData_pair36,
                                            locator.RLlocatorData_pair45,
                                            locator.RLlocatorData_pair78,
                                            nIRLLocatorPtNumber),
                                            CoBinFormat.ParameterDataType.LOCATOR_RL_DATA);
                  }
                  
                  SingleDeviceInfoManaged tmsDevinDataNear = atCommonStored.dualDeviceInfoManaged.NearDeviceInfo;
                  SingleDeviceInfoManaged tmsDevinDataFar = atCommonStored.dualDeviceInfoManaged.FarDeviceInfo;

                  // The writer is disposed in the finally block on every path, including when
                  // InsertToDb returns or throws.
                  IWriteTestResultClass insert_obj = getDefaultIWriteTestResultClass(mConnection);
                  // Everything from here to InsertToDb accumulates on insert_obj, so a failure
                  // anywhere in this block leaves the insert call unreached.
                  try
                  {

                    // measuredString is declared here and is reassigned once per margin type near
                    // the end of the block.
                    SqlMeasuredParamString measuredString;
                    // Result-type values are stored through their ToString text, while the
                    // individual wiremap pin values are passed to the writer as they are.
                    insert_obj.writeTestResult(WMAP_RESULT, tmSumStored.ResultWireMap.ToString());
                    insert_obj.writeTestResult(WMAP_P1, tmSumStored.Wiremap.wmap_pin1);
                    insert_obj.writeTestResult(WMAP_P2, tmSumStored.Wiremap.wmap_pin2);
                    insert_obj.writeTestResult(WMAP_P3, tmSumStored.Wiremap.wmap_pin3);
                    insert_obj.writeTestResult(WMAP_P4, tmSumStored.Wiremap.wmap_pin4);
                    insert_obj.writeTestResult(WMAP_P5, tmSumStored.Wiremap.wmap_pin5);
                    insert_obj.writeTestResult(WMAP_P6, tmSumStored.Wiremap.wmap_pin6);
                    insert_obj.writeTestResult(WMAP_P7, tmSumStored.Wiremap.wmap_pin7);
                    insert_obj.writeTestResult(WMAP_P8, tmSumStored.Wiremap.wmap_pin8);
                    insert_obj.writeTestResult(WMAP_SHIELD, tmSumStored.Wiremap.wmap_shield);

                    // A second set of nine wiremap columns mirrors the first, reading the fields
                    // with the R suffix in the same pin-then-shield order.
                    insert_obj.writeTestResult(WMAP_P1R, tmSumStored.Wiremap.wmap_pin1R);
                    insert_obj.writeTestResult(WMAP_P2R, tmSumStored.Wiremap.wmap_pin2R);
                    insert_obj.writeTestResult(WMAP_P3R, tmSumStored.Wiremap.wmap_pin3R);
                    insert_obj.writeTestResult(WMAP_P4R, tmSumStored.Wiremap.wmap_pin4R);
                    insert_obj.writeTestResult(WMAP_P5R, tmSumStored.Wiremap.wmap_pin5R);
                    insert_obj.writeTestResult(WMAP_P6R, tmSumStored.Wiremap.wmap_pin6R);
                    insert_obj.writeTestResult(WMAP_P7R, tmSumStored.Wiremap.wmap_pin7R);
                    insert_obj.writeTestResult(WMAP_P8R, tmSumStored.Wiremap.wmap_pin8R);
                    insert_obj.writeTestResult(WMAP_SHIELDR, tmSumStored.Wiremap.wmap_shieldR);
                    DateTime dt = DateTime.Now;
                    // The three shield results are stored as text. The two shield measurements
                    // that follow are passed through unconverted.
                    insert_obj.writeTestResult(RESULT_SHIELDMEAS_LOCAL, tmSumStored.shieldIntegrity.ResultShieldLocal.ToString());                 
                    insert_obj.writeTestResult(RESULT_SHIELDMEAS_REMOTE, tmSumStored.shieldIntegrity.ResultShieldRemote.ToString());
                    insert_obj.writeTestResult(RESULT_SHIELDMEAS_OVERALL, tmSumStored.shieldIntegrity.ResultShieldOverall.ToString());
                    insert_obj.writeTestResult(SHIELDMEAS_REMOTE, tmSumStored.shieldIntegrity.ShieldMeasRemote);
                    insert_obj.writeTestResult(SHIELDMEAS_LOCAL, tmSumStored.shieldIntegrity.ShieldMeasLocal);


                    // Writes the common autotest fields and overall result under resultId through
                    // the same writer, so they go into the same insert.
                    getCommonCustomPairValues(atCommonStored, resultId, tmSumStored.ResultOverAll, insert_obj);

                    // The same copperResultParameters value is tested below as a bit mask, once
                    // for phase data and once for unknown length, so the stored column carries
                    // both flags.
                    insert_obj.writeTestResult(COPPER_TEST_PARAMS, tmSumStored.copperResultParameters);
                    insert_obj.writeTestResult(CROSSOVER_OPTIONS, tmSumStored.crossOverOptions);
                    insert_obj.writeTestResult(COPPER_TEST_OPTIONS, tmSumStored.copperTestResultOptions);
                    // Phase plots are added to the binary stream only when the GACK_RL bit is set
                    // in copperResultParameters. This relies on binGen not yet having been
                    // serialized.
                    if ((((int)tmSumStored.copperResultParameters) & (int)Sigma.Model.Data.CopperTestResultParameter.bPhaseData) > 0)
                    {
                      // The phase sections use nFreqTotalCount even when it is zero, so with the
                      // flag set and no sweep points they are still inserted, with a length of
                      // zero.
                      binGen.insertParamData(DataConversion.getBytesForPairWise(
                                     rfMesures.RLphase_SweepFreq.fpair_12,
                                     rfMesures.RLphase_SweepFreq.fpair_36,
                                     rfMesures.RLphase_SweepFreq.fpair_45,
                                     rfMesures.RLphase_SweepFreq.fpair_78,
                                     nFreqTotalCount),
                                    CoBinFormat.ParameterDataType.LOCAL_RL_PHASE);

                      // NEXT phase uses the six pair-combination arrays in the same order as the
                      // NEXT locator sections above.
                      binGen.insertParamData(DataConversion.getBytesForPairCombo(
                                           rfMesures.NEXTphase_PairCombo.fpair_1236,
                                           rfMesures.NEXTphase_PairCombo.fpair_1245,
                                           rfMesures.NEXTphase_PairCombo.fpair_1278,
                                           rfMesures.NEXTphase_PairCombo.fpair_3645,
                                           rfMesures.NEXTphase_PairCombo.fpair_3678,
                                           rfMesures.NEXTphase_PairCombo.fpair_4578,                                           
                                           nFreqTotalCount),
                                          CoBinFormat.ParameterDataType.LOCAL_NEXT_PHASE);                      
                    }

                    // Each margin type writes a text result and a scaled worst margin, and the
                    // same eight types are written again at the end through
                    // GetCustomPairArrayFromMeasuredParams.
                    insert_obj.writeTestResult(IL_RESULT, tmSumStored.IL.testResultType.ToString());
                    // Margins are stored as scaled shorts through roundOneDecimalToShort with a
                    // factor of 10, so one decimal place is kept. For example, a margin of 3.46 is
                    // stored as about 35. Reading code must divide by the same factor.
                    insert_obj.writeTestResult(IL_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.IL.fWorstMargin, 10));

                    insert_obj.writeTestResult(RL_RESULT, tmSumStored.RL.testResultType.ToString());
                    insert_obj.writeTestResult(RL_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.RL.fWorstMargin, 10));

                    insert_obj.writeTestResult(NEXT_RESULT, tmSumStored.NEXT.testResultType.ToString());
                    insert_obj.writeTestResult(NEXT_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.NEXT.fWorstMargin, 10));

                    insert_obj.writeTestResult(ACRF_RESULT, tmSumStored.ACRF.testResultType.ToString());
                    insert_obj.writeTestResult(ACRF_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.ACRF.fWorstMargin, 10));

                    insert_obj.writeTestResult(ACRN_RESULT, tmSumStored.ACRN.testResultType.ToString());
                    insert_obj.writeTestResult(ACRN_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.ACRN.fWorstMargin, 10));

                    // The power-sum types follow the same result-then-margin pattern and the same
                    // factor of 10 as the types above.
                    insert_obj.writeTestResult(PSNEXT_RESULT, tmSumStored.PSNEXT.testResultType.ToString());
                    insert_obj.writeTestResult(PSNEXT_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.PSNEXT.fWorstMargin, 10));

                    insert_obj.writeTestResult(PSACRF_RESULT, tmSumStored.PSACRF.testResultType.ToString());
                    insert_obj.writeTestResult(PSACRF_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.PSACRF.fWorstMargin, 10));

                    insert_obj.writeTestResult(PSACRN_RESULT, tmSumStored.PSACRN.testResultType.ToString());
                    insert_obj.writeTestResult(PSACRN_MARGIN, DataConversion.roundOneDecimalToShort(tmSumStored.PSACRN.fWorstMargin, 10));

                    // Resistances go through the two-decimal rounding helper, and the unbalance
                    // values below go through the three-decimal helper, so each column has its own
                    // implied scale.
                    insert_obj.writeTestResult(DC_RES_PAIR_12, DataConversion.roundtwoDecimalToShort(tmStored.DC_Resistance.fPair12));
                    insert_obj.writeTestResult(DC_RES_PAIR_36, DataConversion.roundtwoDecimalToShort(tmStored.DC_Resistance.fPair36));
                    insert_obj.writeTestResult(DC_RES_PAIR_45, DataConversion.roundtwoDecimalToShort(tmStored.DC_Resistance.fPair45));
                    insert_obj.writeTestResult(DC_RES_PAIR_78, DataConversion.roundtwoDecimalToShort(tmStored.DC_Resistance.fPair78));
                    insert_obj.writeTestResult(DC_RES_DELTA, DataConversion.roundtwoDecimalToShort(tmStored.DC_Resistance.fDelta));
                    // The per-pair resistance verdicts come from tmStored.ResultDC_Resistance,
                    // whereas the overall verdict just below comes from the summary block.
                    insert_obj.writeTestResult(DC_RES_PAIR_RESULT_12, tmStored.ResultDC_Resistance.Pair12.ToString());
                    insert_obj.writeTestResult(DC_RES_PAIR_RESULT_36, tmStored.ResultDC_Resistance.Pair36.ToString());
                    insert_obj.writeTestResult(DC_RES_PAIR_RESULT_45, tmStored.ResultDC_Resistance.Pair45.ToString());
                    insert_obj.writeTestResult(DC_RES_PAIR_RESULT_78, tmStored.ResultDC_Resistance.Pair78.ToString());
                    insert_obj.writeTestResult(DC_RES_DELTA_RESULT, tmStored.ResultDC_Resistance.Resistance_Delta.ToString());
                    insert_obj.writeTestResult(OVERALL_DC_RESISTANCE_RESULT, tmSumStored.Resistance_Overall.ToString());

                    // The two overall unbalance verdicts come from the summary, while the per-pair
                    // and per-combination values below come from tmStored.
                    insert_obj.writeTestResult(OVERALL_DCRU_INP_RESULT, tmSumStored.Result_Res_Unbal_PAIR.ToString());
                    insert_obj.writeTestResult(OVERALL_DCRU_P2P_RESULT, tmSumStored.Result_Res_Unbal_P2P.ToString());

                    // Unbalance values use the three-decimal helper, and unbalance ratios use the
                    // one-decimal helper with a factor of 10, so the VAL and PER columns of one
                    // pair carry different scales.
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_12, DataConversion.roundthreedecimalToShort(tmStored.PAIR_Unbalance.fPair12));
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_36, DataConversion.roundthreedecimalToShort(tmStored.PAIR_Unbalance.fPair36));
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_45, DataConversion.roundthreedecimalToShort(tmStored.PAIR_Unbalance.fPair45));
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_78, DataConversion.roundthreedecimalToShort(tmStored.PAIR_Unbalance.fPair78));
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_12, DataConversion.roundOneDecimalToShort(tmStored.PAIR_Unbalance_Ratio.fPair12, 10));
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_36, DataConversion.roundOneDecimalToShort(tmStored.PAIR_Unbalance_Ratio.fPair36, 10));
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_45, DataConversion.roundOneDecimalToShort(tmStored.PAIR_Unbalance_Ratio.fPair45, 10));
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_78, DataConversion.roundOneDecimalToShort(tmStored.PAIR_Unbalance_Ratio.fPair78, 10));

                    // Pair-to-pair unbalance covers six pair combinations, matching the
                    // combination order used for NEXT in the plot stream.
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_1236, DataConversion.roundthreedecimalToShort(tmStored.P2P_Unbalance.fPair12_36));
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_1245, DataConversion.roundthreedecimalToShort(tmStored.P2P_Unbalance.fPair12_45));
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_1278, DataConversion.roundthreedecimalToShort(tmStored.P2P_Unbalance.fPair12_78));
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_3645, DataConversion.roundthreedecimalToShort(tmStored.P2P_Unbalance.fPair36_45));
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_3678, DataConversion.roundthreedecimalToShort(tmStored.P2P_Unbalance.fPair36_78));
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_4578, DataConversion.roundthreedecimalToShort(tmStored.P2P_Unbalance.fPair45_78));
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_1236, DataConversion.roundOneDecimalToShort(tmStored.P2P_Unbalance_Ratio.fPair12_36, 10));
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_1245, DataConversion.roundOneDecimalToShort(tmStored.P2P_Unbalance_Ratio.fPair12_45, 10));
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_1278, DataConversion.roundOneDecimalToShort(tmStored.P2P_Unbalance_Ratio.fPair12_78, 10));
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_3645, DataConversion.roundOneDecimalToShort(tmStored.P2P_Unbalance_Ratio.fPair36_45, 10));
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_3678, DataConversion.roundOneDecimalToShort(tmStored.P2P_Unbalance_Ratio.fPair36_78, 10));
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_4578, DataConversion.roundOneDecimalToShort(tmStored.P2P_Unbalance_Ratio.fPair45_78, 10));

                    // Each verdict block writes four per-pair results and then an Overall entry,
                    // all as text.
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_RESULT_12, tmStored.ResultPAIR_Unbalance_Ratio.Pair12.ToString());
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_RESULT_36, tmStored.ResultPAIR_Unbalance_Ratio.Pair36.ToString());
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_RESULT_45, tmStored.ResultPAIR_Unbalance_Ratio.Pair45.ToString());
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_RESULT_78, tmStored.ResultPAIR_Unbalance_Ratio.Pair78.ToString());
                    insert_obj.writeTestResult(DCRU_INP_PER_PAIR_RESULT_OVERALL, tmStored.ResultPAIR_Unbalance_Ratio.Overall.ToString());

                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_RESULT_12, tmStored.ResultPAIR_Unbalance.Pair12.ToString());
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_RESULT_36, tmStored.ResultPAIR_Unbalance.Pair36.ToString());
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_RESULT_45, tmStored.ResultPAIR_Unbalance.Pair45.ToString());
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_RESULT_78, tmStored.ResultPAIR_Unbalance.Pair78.ToString());
                    insert_obj.writeTestResult(DCRU_INP_VAL_PAIR_RESULT_OVERALL, tmStored.ResultPAIR_Unbalance.Overall.ToString());

                    // Pair-to-pair verdicts add an Overall entry after the six combinations, so
                    // each P2P block writes seven columns.
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_RESULT_1236, tmStored.ResultP2P_Unbalnce_Ratio.Pair12_36.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_RESULT_1245, tmStored.ResultP2P_Unbalnce_Ratio.Pair12_45.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_RESULT_1278, tmStored.ResultP2P_Unbalnce_Ratio.Pair12_78.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_RESULT_3645, tmStored.ResultP2P_Unbalnce_Ratio.Pair36_45.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_RESULT_3678, tmStored.ResultP2P_Unbalnce_Ratio.Pair36_78.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_RESULT_4578, tmStored.ResultP2P_Unbalnce_Ratio.Pair45_78.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_PER_PAIR_RESULT_OVERALL, tmStored.ResultP2P_Unbalnce_Ratio.Overall.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_RESULT_1236, tmStored.ResultP2P_Unbalance.Pair12_36.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_RESULT_1245, tmStored.ResultP2P_Unbalance.Pair12_45.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_RESULT_1278, tmStored.ResultP2P_Unbalance.Pair12_78.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_RESULT_3645, tmStored.ResultP2P_Unbalance.Pair36_45.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_RESULT_3678, tmStored.ResultP2P_Unbalance.Pair36_78.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_RESULT_4578, tmStored.ResultP2P_Unbalance.Pair45_78.ToString());
                    insert_obj.writeTestResult(DCRU_P2P_VAL_PAIR_RESULT_OVERALL, tmStored.ResultP2P_Unbalance.Overall.ToString());

                    // When the length is flagged as unknown, zeros are stored instead of the
                    // measured lengths. The per-pair results in ResultLength are still written as
                    // they are.
                    if ((((int)tmSumStored.copperResultParameters) & (int)Sigma.Model.Data.CopperTestResultParameter.COPPER_NEW_LENGTH_UNKNOWN) > 0)
                    {
                        // Zero is passed through the same helpers as in the measured branch, so
                        // both branches give each column the same value type.
                        insert_obj.writeTestResult(LENGTH_PAIR_12, DataConversion.roundOneDecimalToShort(0, 10));
                        insert_obj.writeTestResult(LENGTH_PAIR_36, DataConversion.roundOneDecimalToShort(0, 10));
                        insert_obj.writeTestResult(LENGTH_PAIR_45, DataConversion.roundOneDecimalToShort(0, 10));
                        insert_obj.writeTestResult(LENGTH_PAIR_78, DataConversion.roundOneDecimalToShort(0, 10));
                        // Overall length goes to an Int32 helper while the per-pair lengths go to
                        // shorts, so the overall value can exceed the short range after scaling.
                        insert_obj.writeTestResult(OVERALL_LENGTH, DataConversion.roundOneDecimalToInt32(0, 10));
                    }
                    else
                    {
                        // The per-pair lengths and the overall length come from the summary block,
                        // not from tmStored.
                        insert_obj.writeTestResult(LENGTH_PAIR_12, DataConversion.roundOneDecimalToShort(tmSumStored.Length.fPair12, 10));
                        insert_obj.writeTestResult(LENGTH_PAIR_36, DataConversion.roundOneDecimalToShort(tmSumStored.Length.fPair36, 10));
                        insert_obj.writeTestResult(LENGTH_PAIR_45, DataConversion.roundOneDecimalToShort(tmSumStored.Length.fPair45, 10));
                        insert_obj.writeTestResult(LENGTH_PAIR_78, DataConversion.roundOneDecimalToShort(tmSumStored.Length.fPair78, 10));
                        insert_obj.writeTestResult(OVERALL_LENGTH, DataConversion.roundOneDecimalToInt32(tmSumStored.Length.fOverallLength, 10));
                    }

                    // The length verdicts are written after the if-else, so they are stored the
                    // same way whether or not the length flag is set.
                    insert_obj.writeTestResult(LENGTH_PAIR_RESULT_12, tmSumStored.ResultLength.Pair12.ToString());
                    insert_obj.writeTestResult(LENGTH_PAIR_RESULT_36, tmSumStored.ResultLength.Pair36.ToString());
                    insert_obj.writeTestResult(LENGTH_PAIR_RESULT_45, tmSumStored.ResultLength.Pair45.ToString());
                    insert_obj.writeTestResult(LENGTH_PAIR_RESULT_78, tmSumStored.ResultLength.Pair78.ToString());
                    insert_obj.writeTestResult(OVERALL_LENGTH_RESULT, tmSumStored.ResultLength.OverallLength.ToString());

                    // Round-trip delays are cast to float first so they can use the same
                    // one-decimal short scaling as the margins.
                    insert_obj.writeTestResult(RTDELAY_PAIR_12, DataConversion.roundOneDecimalToShort((float)tmStored.RoundtripDelay.uPair12, 10));
                    insert_obj.writeTestResult(RTDELAY_PAIR_36, DataConversion.roundOneDecimalToShort((float)tmStored.RoundtripDelay.uPair36, 10));
                    insert_obj.writeTestResult(RTDELAY_PAIR_45, DataConversion.roundOneDecimalToShort((float)tmStored.RoundtripDelay.uPair45, 10));
                    insert_obj.writeTestResult(RTDELAY_PAIR_78, DataConversion.roundOneDecimalToShort((float)tmStored.RoundtripDelay.uPair78, 10));
                    insert_obj.writeTestResult(RTDELAY_SKEW, DataConversion.roundOneDecimalToShort((float)tmStored.RoundtripDelay.uDelaySkew, 10));
                    // The delay verdicts pair with the five scaled delay values above: four pairs
                    // and the skew.
                    insert_obj.writeTestResult(RTDELAY_PAIR_RESULT_12, tmStored.ResultRoundtripDelay.Pair12.ToString());
                    insert_obj.writeTestResult(RTDELAY_PAIR_RESULT_36, tmStored.ResultRoundtripDelay.Pair36.ToString());
                    insert_obj.writeTestResult(RTDELAY_PAIR_RESULT_45, tmStored.ResultRoundtripDelay.Pair45.ToString());
                    insert_obj.writeTestResult(RTDELAY_PAIR_RESULT_78, tmStored.ResultRoundtripDelay.Pair78.ToString());
                    insert_obj.writeTestResult(RTDELAY_SKEW_RESULT, tmStored.ResultRoundtripDelay.DelaySkew.ToString());

                    // This is the same count that sized every frequency-domain section and the
                    // phase sections of the plot stream, so the point count is stored next to the
                    // stream.
                    insert_obj.writeTestResult(TOTAL_FREQ_POINTS, nFreqTotalCount);
                    // The display point count is stored separately and plays no part in sizing the
                    // plot stream.
                    insert_obj.writeTestResult(TOTAL_FREQ_POINTS_DISPLAY, tmStored.RFSweepFreq.nTotalFreqPtsDisplay);
                    // The maximum limit frequency, the grade and the interface come from the same
                    // UpdatedLimits object whose arrays fill the LIMIT sections of the stream.
                    // Grade and interface are stored as text.
                    insert_obj.writeTestResult(MAX_LIMIT_FREQ, tfmStored.UpdatedLimits.nMaxLimitFreq);
                    insert_obj.writeTestResult(LIMIT_GRADE, tfmStored.UpdatedLimits.LimitGrade.ToString());
                    insert_obj.writeTestResult(LIMIT_INTERFACE, tfmStored.UpdatedLimits.LimitInterface.ToString());
                    // Most limits are multiplied by FLOAT_DIVIDER, but the two unbalance value
                    // limits use a fixed factor of 1000. Readers must undo each one with its
                    // matching factor.
                    insert_obj.writeTestResult(LIMIT_DELAY, (tfmStored.limitLDI.Limit_delay * FLOAT_DIVIDER));
                    // Delay skew, length, loop resistance and the ratio limits all use
                    // FLOAT_DIVIDER, so they share one scale.
                    insert_obj.writeTestResult(LIMIT_DELAY_SKEW, (tfmStored.limitLDI.Limit_delay_skew * FLOAT_DIVIDER));
                    insert_obj.writeTestResult(LIMIT_LENGTH, (tfmStored.limitLDI.Limit_length * FLOAT_DIVIDER));
                    insert_obj.writeTestResult(LIMIT_RES_UBAL, (tfmStored.limitLDI.Limit_loop_resistance * FLOAT_DIVIDER));
                    insert_obj.writeTestResult(LIMIT_DCRU_INP_PER, (tfmStored.limitLDI.Limit_pair_unbalance_ratio * FLOAT_DIVIDER));
                    // Only these two value limits use DB_FLOAT_MULTIPLIER_ThreeDigit, which lines
                    // up with the three-decimal helper used for the measured unbalance values.
                    insert_obj.writeTestResult(LIMIT_DCRU_INP_VAL, (tfmStored.limitLDI.Limit_pair_unbalance * DB_FLOAT_MULTIPLIER_ThreeDigit));
                    insert_obj.writeTestResult(LIMIT_DCRU_P2P_VAL, (tfmStored.limitLDI.Limit_p2p_unbalance * DB_FLOAT_MULTIPLIER_ThreeDigit));
                    insert_obj.writeTestResult(LIMIT_DCRU_P2P_PER, (tfmStored.limitLDI.Limit_p2p_unbalance_ratio * FLOAT_DIVIDER));

                    // This assumes FourWorstMeasResults has at least four entries. A shorter array
                    // throws IndexOutOfRangeException, which the SqlCeException handler does not
                    // catch.
                    insert_obj.writeTestResult(FOUR_WORST_MEAS_RESULTS_1, tmSumStored.FourWorstMeasResults[0].ToString());
                    insert_obj.writeTestResult(FOUR_WORST_MEAS_RESULTS_2, tmSumStored.FourWorstMeasResults[1].ToString());
                    insert_obj.writeTestResult(FOUR_WORST_MEAS_RESULTS_3, tmSumStored.FourWorstMeasResults[2].ToString());
                    insert_obj.writeTestResult(FOUR_WORST_MEAS_RESULTS_4, tmSumStored.FourWorstMeasResults[3].ToString());
                    // These three overall values are passed through unscaled, whereas the two
                    // overall percentages below go through the one-decimal helper with a factor of
                    // 10.
                    insert_obj.writeTestResult(RESISTANCE_VALUE_OVERALL, tmSumStored.ResistanceValue_Overall);
                    insert_obj.writeTestResult(DCRU_P2P_VALUE_OVERALL, tmSumStored.Res_Unbal_P2P_Val_Overall);
                    insert_obj.writeTestResult(DCRU_INP_VALUE_OVERALL, tmSumStored.Res_Unbal_PAIR_Val_Overall);
                    insert_obj.writeTestResult(DCRU_P2P_PER_OVERALL, DataConversion.roundOneDecimalToShort(tmSumStored.Res_Unbal_P2P_Per_Overall, 10));
                    insert_obj.writeTestResult(DCRU_INP_PER_OVERALL, DataConversion.roundOneDecimalToShort(tmSumStored.Res_Unbal_PAIR_Per_Overall, 10));

                    // The four locator counts are written even when zero. Zero marks that the
                    // matching locator sections were left out of the plot stream.
                    insert_obj.writeTestResult(I_NEXT_LOCATOR_PT_NUMBER, nNEXTLocatorPtNr);
                    insert_obj.writeTestResult(I_NEXT_LOCATOR_PEAK, nNEXTLocatorPeakNr);
                    insert_obj.writeTestResult(I_RL_LOCATOR_PT_NUMBER, nIRLLocatorPtNumber);
                    insert_obj.writeTestResult(I_RL_LOCATOR_PEAK, nIRLLocatorPeakNumber);
                    // The version and description of the limit file come from the same
                    // UpdatedLimits object as the limit arrays.
                    insert_obj.writeTestResult(LIMITFILE_VERSION, tfmStored.UpdatedLimits.chlimitVersion);
                    insert_obj.writeTestResult(LIMIT_DESCRIPTION, tfmStored.UpdatedLimits.chlimitDescription);
                    // The plot stream is serialized and compressed only here, after all
                    // insertParamData calls.
                    insert_obj.writeTestResult(PLOTS_STREAM, DataCompression.compressByteStream(binGen.getBinStream()));
                    // setRefTime and the IL value at worst margin are written after the plot
                    // stream. Only IL has a value-at-worst-margin column in this method.
                    insert_obj.writeTestResult(SET_REF_DATE, tfmStored.setRefTime);
                    insert_obj.writeTestResult(IL_F_W_VALUEATWORSTMARGIN, tmSumStored.WorstValue_IL.fValueAtWorstMargin);

                    // Writes the per-pair measured parameters for each margin type. Each summary
                    // block is paired with the SQL string for its own MarginType.
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.IL);
                    // The order of these eight calls does not affect the stream, because they
                    // write only through insert_obj.
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.IL, insert_obj);
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.RL);
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.RL, insert_obj);
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.NEXT);
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.NEXT, insert_obj);
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.PSNEXT);
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.PSNEXT, insert_obj);
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.ACRF);
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.ACRF, insert_obj);
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.PSACRF);
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.PSACRF, insert_obj);
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.ACRN);
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.ACRN, insert_obj);
                    measuredString = SqlMeasuredParamString.GetSqlMeasuredParamString(Sigma.Model.Data.MarginType.PSACRN);
                    GetCustomPairArrayFromMeasuredParams(measuredString, tmSumStored.PSACRN, insert_obj);

                    // The returned code comes from the writer, not from this method, and only
                    // SqlCeException is mapped to SQL_ERROR.
                    return insert_obj.InsertToDb();
                  }
                  finally
                  {
                      // The null check keeps the finally block from throwing a second exception
                      // when getDefaultIWriteTestResultClass returns null and the first write has
                      // already failed.
                      if (insert_obj != null)
                      {
                          // Disposal runs before control reaches the outer catch, so the writer is
                          // released before SQL_ERROR is returned.
                          insert_obj.Dispose();
                      }
                  }
              }
              catch (SqlCeException)
              {
                  // No partial result is reported: a SqlCeException thrown by any write, by
                  // InsertToDb or by Dispose becomes this single code.
                  return ErrorCodeDB.SQL_ERROR;
              }
          }
        }

        /// <summary>
        /// Reads one copper result that matches the filter, under the same lock used for inserts.
        /// </summary>
        public SigmaTestResult getCopperResults(SingleDataPreviewOnList filterMatch)
        {
            // Reads share lockobj with insertCopperResult, so a read never overlaps an insert made
            // through this class.
            lock (lockobj)
            {
                // The copper test type selects the kind of result to load, and the value comes
                // back while the lock is still held.
                return getResultsFromDb<bool>(filterMatch, Sigma.Model.Data.TestType.COPPER, false);
            }
        }
    }// end class Database_1_0
}

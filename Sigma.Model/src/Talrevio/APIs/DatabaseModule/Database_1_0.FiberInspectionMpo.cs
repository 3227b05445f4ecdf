/*
 * Stores and loads fiber loss and power meter, inspection probe and MPO test results as named
 * column values, as part of Database_1_0. Each public method takes lockobj for its whole body. The
 * insert methods get a writer from getDefaultIWriteTestResultClass, write the shared columns with
 * getCommonCustomPairValues, add their test-specific name/value pairs and finish with InsertToDb.
 * The read methods hand a TestType to getResultsFromDb. The private reader methods turn the
 * current row of a SqlCeDataReader back into a SigmaTestResult container. Network limit results
 * travel as one byte blob of 100 marshalled FiberNetworkResultsXsave records, and images, plots
 * and reports are stored compressed through DataCompression.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data.SqlServerCe;
using Talrevio.Structure;
using Talrevio.APIs.PostProcessingModule;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
namespace Talrevio.APIs.DatabaseModule
{
    public partial class Database_1_0 : IDatabase
    {
        /// <summary>
        /// Looks up the single fiber result matching the preview filter by passing
        /// TestType.FIBER_MM to the shared getResultsFromDb; the generic argument and the trailing
        /// null are passed as they stand.
        /// </summary>
        public Sigma.Model.Data.SigmaTestResult getFiberResult(SingleDataPreviewOnList filterMatch)
        {
            // Holding lockobj keeps this read from interleaving with the insert methods below,
            // which take the same lock.
            lock (lockobj)
                return getResultsFromDb<object>(filterMatch,TestType.FIBER_MM,null);
        }
        /// <summary>
        /// Builds a fiber or power meter result from the reader's current row. Column names come
        /// from constants, and each field is filled by reading its column through the helper. It
        /// starts from the empty Fx container, so any field whose column is skipped by a condition
        /// keeps the container's default.
        /// </summary>
        private Sigma.Model.Data.SigmaTestResult getFiberSigmaTestResultsFromSqlReader(SqlCeDataReader sqlreader)
        {
            string strTemp;
            // Every read below goes through this helper rather than the raw reader, so column
            // access and typing are handled in one place.
            SqlCeDataReaderHelper sqlHelper = new SqlCeDataReaderHelper(sqlreader);
            SigmaTestResult result = SigmaTestResult.GetEmptyContainerFx();
            // The common header comes first because the probe type and test type read from it
            // later decide which limit and power meter columns are loaded.
            Sigma.Model.Data.AutoTestInfoCommonManaged autoInfo = getAutoTestInfoCommonManaged(sqlHelper);
            result.autotestInfoCommonManaged = autoInfo;
            
            // Summary, detail and configuration are taken from the container once and then filled
            // field by field.
            FiberTestResultSummaryManaged fiberSummary = result.fxTestResultFullManaged.fiber_test_result_summary;
            FiberTestResultDetailManaged fiberDetail = result.fxTestResultFullManaged.fiber_test_result_Detail;
         
            // Propagation delay and fiber length are read as 32-bit integers and stored as they
            // are, with no unit conversion here.
            fiberSummary.propDelay = sqlHelper.GetInt32(PROP_DELAY);
            fiberSummary.fiberLength = sqlHelper.GetInt32(FIBER_LENGTH);
            // The test parameters are kept as a signed int column and cast to uint. A negative
            // stored value such as -1 becomes 4294967295 unless the build checks overflow.
            fiberSummary.fiberTestParameters = (uint)sqlHelper.GetInt32(FIBER_TEST_PARAMS);
            // The overall result is a single byte cast directly to ResultType, so the byte must
            // match an enum value; the per-direction results below are stored as text instead.
            fiberSummary.overallResult = (ResultType)sqlHelper.GetByte(OVERALL_RESULT_ENUM);

            // Each direction of each wavelength uses its own data, margin and result columns, and
            // getLossTestResultManaged turns each triple into one LossTestResultManaged. Fiber 1
            // takes four triples here.
            fiberDetail.fiber1.Wavelength1_LocalToRemote = getLossTestResultManaged(sqlHelper, F1_W1_L2R_DATA, F1_W1_L2R_MARGIN, F1_W1_L2R_RESULT);
            fiberDetail.fiber1.Wavelength1_RemoteToLocal = getLossTestResultManaged(sqlHelper, F1_W1_R2L_DATA, F1_W1_R2L_MARGIN, F1_W1_R2L_RESULT);
            fiberDetail.fiber1.Wavelength2_LocalToRemote = getLossTestResultManaged(sqlHelper, F1_W2_L2R_DATA, F1_W2_L2R_MARGIN, F1_W2_L2R_RESULT);
            fiberDetail.fiber1.Wavelength2_RemoteToLocal = getLossTestResultManaged(sqlHelper, F1_W2_R2L_DATA, F1_W2_R2L_MARGIN, F1_W2_R2L_RESULT);

            // Fiber 2 mirrors fiber 1 with its own F2 column triples, in the same order that
            // insertFiberResult writes them.
            fiberDetail.fiber2.Wavelength1_LocalToRemote = getLossTestResultManaged(sqlHelper, F2_W1_L2R_DATA, F2_W1_L2R_MARGIN, F2_W1_L2R_RESULT);
            fiberDetail.fiber2.Wavelength1_RemoteToLocal = getLossTestResultManaged(sqlHelper, F2_W1_R2L_DATA, F2_W1_R2L_MARGIN, F2_W1_R2L_RESULT);
            fiberDetail.fiber2.Wavelength2_LocalToRemote = getLossTestResultManaged(sqlHelper, F2_W2_L2R_DATA, F2_W2_L2R_MARGIN, F2_W2_L2R_RESULT);
            fiberDetail.fiber2.Wavelength2_RemoteToLocal = getLossTestResultManaged(sqlHelper, F2_W2_R2L_DATA, F2_W2_R2L_MARGIN, F2_W2_R2L_RESULT);

            // The plot stream is decoded only when the column is non-null. insertFiberResult
            // always writes it, so only rows stored some other way can skip it, and in that case
            // the configuration keeps its defaults for the plot data.
            FiberTestResultConfigurationManaged fiberConfig = result.fxTestResultFullManaged.fiber_test_result_configuration;
            FiberTestLimitManaged fiberUpdatedLimit = fiberConfig.updatedFiberLimit;
            
            // ONLY fill in plot info if there is - in other words we some tests have FiberXml, some do not
            if (sqlHelper.GetValue(PLOTS_STREAM)!=null)
                FiberXMLFormat.readFiberXMLReport(DataCompression.unCompressByteStream((byte[])sqlHelper.GetValue(PLOTS_STREAM)), ref fiberConfig);

            // Connector and splice counts and losses are 16-bit columns copied straight into the
            // configuration.
            fiberConfig.connectors = sqlHelper.GetInt16(CONNECTORS);
            fiberConfig.connectorLoss = sqlHelper.GetInt16(CONNECTOR_LOSS);
            fiberConfig.splice = sqlHelper.GetInt16(SPLICES);
            fiberConfig.spliceLoss = sqlHelper.GetInt16(SPLICE_LOSS);
            // The length limit lives on the updated limit object, not on the configuration itself.
            fiberUpdatedLimit.lengthLimit = sqlHelper.GetInt32(LENGTH_LIMIT);
            // Both strings are trimmed on read, so trailing padding from fixed-width columns does
            // not reach the model.
            fiberConfig.setRefDate = sqlHelper.GetTrimmedString(SET_REF_DATE);
            fiberConfig.calibMethod = sqlHelper.GetTrimmedString(CALIBRATION_METHOD);
            strTemp = sqlHelper.GetTrimmedString(TEST_METHOD);
            // Only the exact text "Single Direction" maps to SingleDirection. Any other value,
            // including an empty string, becomes BiDirection, which matches the two strings
            // insertFiberResult writes.
            fiberConfig.testMethod = (strTemp == "Single Direction") ? TestMethod.SingleDirection : TestMethod.BiDirection;
            strTemp = sqlHelper.GetTrimmedString(RX_CONFIG);
            // Only "Loopback" maps to SingleEnded and every other value to DualEnded, mirroring
            // the "Loopback"/"Dual Ended" pair written on insert.
            fiberConfig.rxConfig = (strTemp == "Loopback") ? RxMethod.SingleEnded : RxMethod.DualEnded;
            fiberConfig.wavelength1 = sqlHelper.GetInt16(WAVELENGTH_1);
            fiberConfig.wavelength2 = sqlHelper.GetInt16(WAVELENGTH_2);
            // The refractive index is the only floating-point configuration column.
            fiberConfig.fRefractiveIndex = sqlHelper.GetFloat(REFRACTIVE_INDEX);

            // set the limits based on probe type
            SYNELOR_ProbeType unitType = autoInfo.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;
            // The SM and MM checks are separate ifs, so a probe type that matches neither leaves
            // all four limit pairs at their defaults.
            if (FiberDictionary.IsSMProbe(unitType))
            {
                // The same stored column fills both the loss-per-km and the link validation field
                // for each wavelength. insertFiberResult writes only one of the two into that
                // column, chosen by linkValidationActive or the power meter flag, so after a round
                // trip both fields hold that one value.
                fiberUpdatedLimit.lossPerKmLimitLambda1SM = sqlHelper.GetInt16(LOSS_LIMIT_SM1);
                fiberUpdatedLimit.lossPerKmLimitLambda2SM = sqlHelper.GetInt16(LOSS_LIMIT_SM2);
                fiberUpdatedLimit.linkValidationLimitLambda1SM = sqlHelper.GetInt16(LOSS_LIMIT_SM1);
                fiberUpdatedLimit.linkValidationLimitLambda2SM = sqlHelper.GetInt16(LOSS_LIMIT_SM2);
            }
            // On insert, any probe that is not SM writes the MM columns. On read, the MM fields
            // are filled only when IsMMProbe agrees.
            if (FiberDictionary.IsMMProbe(unitType))
            {
                fiberUpdatedLimit.lossPerKmLimitLambda1MM = sqlHelper.GetInt16(LOSS_LIMIT_MM1);
                fiberUpdatedLimit.lossPerKmLimitLambda2MM = sqlHelper.GetInt16(LOSS_LIMIT_MM2);
                fiberUpdatedLimit.linkValidationLimitLambda1MM = sqlHelper.GetInt16(LOSS_LIMIT_MM1);
                fiberUpdatedLimit.linkValidationLimitLambda2MM = sqlHelper.GetInt16(LOSS_LIMIT_MM2);
            }

            // A worst margin is loaded only for a wavelength that is configured, meaning greater
            // than zero; an unused wavelength keeps its default margin.
            if (fiberConfig.wavelength1 > 0)
                fiberSummary.wavelength1_WorstMargin = sqlHelper.GetInt16(W1_WORST_MARGIN);
            if (fiberConfig.wavelength2 > 0)
                fiberSummary.wavelength2_WorstMargin = sqlHelper.GetInt16(W2_WORST_MARGIN);

            // The power meter case is decided from the stored test type in the common header, not
            // from any fiber column.
            bool isPowermeter = autoInfo.testType == TestType.POWER_METER;

            // extra power meter 
            PowerMeterManaged powermeter = fiberDetail.powerMeter;
            // The decision is also kept as a 1/0 short on the summary, and insertFiberResult
            // branches on this flag rather than on the test type.
            fiberSummary.IsPowerMeter=isPowermeter? (short)1:(short)0;
            if (isPowermeter)
            {
                PowerMeterCalDataManaged mCalData;
                // A power meter row holds one wavelength. A positive wavelength1 selects the
                // lambda1 slots, and anything else, including zero or negative, selects lambda2.
                if (fiberConfig.wavelength1 > 0)
                {
                    // The absolute and relative reference powers share single ABS_POWER and
                    // REL_POWER columns, so only the selected wavelength's calibration data is
                    // filled.
                    mCalData = powermeter.PowerMeterCalDatalamda1;
                    mCalData.AbsPowdBm = sqlHelper.GetFloat(ABS_POWER);
                    mCalData.RelPowdB = sqlHelper.GetFloat(REL_POWER);
                    // The power meter reading reuses the fiber 1, wavelength 1, remote-to-local
                    // columns, the same triple already loaded into
                    // fiber1.Wavelength1_RemoteToLocal above.
                    powermeter.PowerMeterResultLambda1 = getLossTestResultManaged(sqlHelper, F1_W1_R2L_DATA, F1_W1_R2L_MARGIN, F1_W1_R2L_RESULT);
                }
                else
                {
                    mCalData = powermeter.PowerMeterCalDatalamda2;
                    mCalData.AbsPowdBm = sqlHelper.GetFloat(ABS_POWER);
                    mCalData.RelPowdB = sqlHelper.GetFloat(REL_POWER);
                    // For wavelength 2 the fiber 1, wavelength 2, remote-to-local triple is
                    // reused, matching what insertFiberResult writes in its lambda2 branch.
                    powermeter.PowerMeterResultLambda2 = getLossTestResultManaged(sqlHelper, F1_W2_R2L_DATA, F1_W2_R2L_MARGIN, F1_W2_R2L_RESULT);
                }
            }
            else
            {
                //fiber test
                strTemp = sqlHelper.GetTrimmedString(FIBER_LENGTH_RESULT);
                // The length pass/fail is stored as text and parsed with the same
                // getResultTypeFromString used for the loss results.
                fiberSummary.resultPassFail_fiberLength = getResultTypeFromString(strTemp);

                // Network limit stuffs
                fiberSummary.enableNetworkActive = sqlHelper.GetInt32(NL_ACTIVE);
                // The network limit blob may be null. In that case Results stays as the container
                // created it and is not replaced.
                object netstuff = sqlHelper.GetValue(NETWORK_LIMIT_RESULTS);
                if (netstuff != null)
                {
                    byte[] netstuffAry = (byte[])netstuff;
                    // because the number of network limit is never change during the run time 
                    fiberDetail.Results = setBytesNetworkLimitsResultStr(netstuffAry, 100);
                }
                // overall result will depends on the limit index no. 1
                ResultType result_no1 = ResultType.PASS;
                // Only entries whose limitIdx is 1 decide the result. Example: entries (limitIdx
                // 2, FAIL) and (limitIdx 1, PASS) give PASS, and an empty list also gives PASS.
                for (int i = 0; i < fiberDetail.Results.Count; i++)
                {
                    // Any result other than PASS on limit 1 counts as a failure, and the loop
                    // stops at the first one.
                    if (fiberDetail.Results[i].limitIdx == 1 && fiberDetail.Results[i].resultPassFailLoss != ResultType.PASS)
                    {
                        result_no1 = ResultType.FAIL;
                        break;
                    }
                }
                // For power meter rows this network limit result is never set here.
                fiberSummary.resultPassFail_networklimits = result_no1;
            }
            // The returned container carries the header and whichever summary, detail and
            // configuration fields the conditions above filled.
            return result;
        }
  
        /// <summary>
        /// Unpacks arr_size consecutive FiberNetworkResultsXsave records from a byte array into
        /// managed entries. Record i starts at offset i times the marshalled record size, so with a
        /// record size S the third index, 2, begins at byte 2*S. The array must hold at least
        /// arr_size*S bytes, or Marshal.Copy throws.
        /// </summary>
        private List<FiberNetworkResultsManaged> setBytesNetworkLimitsResultStr(byte[] arr, int arr_size)
        {
            // create the result to return
            // Because we can indefinitely define the number of results that we want
            // so the arrary size is fixed 100 for now
            List<FiberNetworkResultsManaged> result = new List<FiberNetworkResultsManaged>(arr_size);
            // item in the byte array
            //convert byte[] to Data header
            int NetResultElementSize = Marshal.SizeOf(typeof(FiberNetworkResultsXsave));
            // Every slot is visited, including empty ones, because the blob written by
            // insertFiberResult always has exactly 100 records.
            for (int i = 0; i < arr_size; i++)
            {
                // Each record goes through a native buffer: the bytes are copied in, marshalled to
                // the struct and then released, so one temporary allocation exists per slot.
                IntPtr unmanagedPointer = Marshal.AllocHGlobal(NetResultElementSize);
                // 04 - MAR - 2015
                // Fix memory leak
                Marshal.Copy(arr, NetResultElementSize * i, unmanagedPointer, NetResultElementSize);
                // PtrToStructure applies the struct's marshalling layout to the copied bytes,
                // which is why the byte offsets must use Marshal.SizeOf rather than any managed
                // size.
                FiberNetworkResultsXsave network_results_xsave = (FiberNetworkResultsXsave)Marshal.PtrToStructure(unmanagedPointer,
                    typeof(FiberNetworkResultsXsave));
                // Free our memory
                Marshal.FreeHGlobal(unmanagedPointer);

                // A LimitActive of -1 or 0 marks a slot to skip. Every other value produces an
                // entry, so the returned list can be shorter than arr_size.
                if (network_results_xsave.LimitActive != -1 && network_results_xsave.LimitActive != 0)
                {
                    // Each kept record becomes a fresh container, so entries in the returned list
                    // do not share state.
                    FiberNetworkResultsManaged current_net_results = FiberNetworkResultsManaged.GetContainer();
                    // The fixed-size name bytes become a string through StringHelper, the
                    // counterpart of ConvertStringToUnAllocByteArray used when writing.
                    current_net_results.limit_name = StringHelper.ConvertByteToString(network_results_xsave.limit_name);
                    // The stored LimitActive value is exposed as limitIdx, which is the value
                    // getFiberSigmaTestResultsFromSqlReader checks against 1 when deciding the
                    // network limit result.
                    current_net_results.limitIdx = network_results_xsave.LimitActive;
                    current_net_results.margin_lambda1 = network_results_xsave.margin_lambda1;
                    current_net_results.margin_lambda2 = network_results_xsave.margin_lambda2;
                    current_net_results.margin_lambda1 = network_results_xsave.margin_lambda1;
                    current_net_results.resultPassFail_fiberLength = network_results_xsave.resultPassFail_fiberLength;
                    current_net_results.resultPassFailLoss = network_results_xsave.resultPassFailLoss;
                    // Entries keep their slot order, so position in the list follows position in
                    // the blob, minus the skipped slots.
                    result.Add(current_net_results);
                }
            }
            // The list can be empty when every slot has LimitActive 0 or -1.
            return result;
        }

        // build result from SQL reader
        private LossTestResultManaged getLossTestResultManaged(SqlCeDataReaderHelper sqlreadHelper,
            string sqlData, string sqlMargin, string sqlResult)
        {
            // Reads one data/margin/result column triple into a new container. The data and margin
            // columns are 16-bit and the result column is text.
            LossTestResultManaged result = LossTestResultManaged.GetContainer();
            result.resultData = sqlreadHelper.GetInt16(sqlData);
            result.margin = sqlreadHelper.GetInt16(sqlMargin);
            // For a round trip, getResultTypeFromString must accept the enum names that ToString
            // produces in getCustomPairFiberLossResult.
            result.resultPassFailType = getResultTypeFromString(sqlreadHelper.GetTrimmedString(sqlResult));
            return result;
        }

        // build result to SQL writer
        private void getCustomPairFiberLossResult(String sqldata,String sqlmargin
            ,String sqlResult, LossTestResultManaged currLossTestRes
            , IWriteTestResultClass writer)
        {
            // Writes one LossTestResultManaged as the same three columns that
            // getLossTestResultManaged reads, with the result stored as its enum name.
            writer.writeTestResult(sqldata, currLossTestRes.resultData);
            writer.writeTestResult(sqlmargin, currLossTestRes.margin);
            writer.writeTestResult(sqlResult, currLossTestRes.resultPassFailType.ToString());
        }

        /// <summary>
        /// Writes a fiber or power meter result under the given cable id. Values are added to the
        /// writer in a fixed sequence and committed once by InsertToDb, whose error code is
        /// returned. No exception is caught here, so a SqlCeException from the writer reaches the
        /// caller.
        /// </summary>
        public ErrorCodeDB insertFiberResult(Sigma.Model.Data.SigmaTestResult fiber_test_result
            , String cableid)
        {
            // The lock covers building and committing the whole row, so two inserts cannot mix
            // their column values.
            lock (lockobj)
            { 
                SigmaTestResult sigma_test_result = fiber_test_result;
                AutoTestInfoCommonManaged auto_test = sigma_test_result.autotestInfoCommonManaged;
                FiberTestResultSummaryManaged fiber_test_result_summary = sigma_test_result.fxTestResultFullManaged.fiber_test_result_summary;
                FiberTestResultDetailManaged fiber_test_result_detail = sigma_test_result.fxTestResultFullManaged.fiber_test_result_Detail;
                PowerMeterManaged powermeter = fiber_test_result_detail.powerMeter;
                    // The using block disposes the writer whether InsertToDb returns normally or
                    // throws.
                    using (IWriteTestResultClass writer = getDefaultIWriteTestResultClass(mConnection))
                    {
                        // The common columns take the overall result from the summary, which
                        // getFiberSigmaTestResultsFromSqlReader later reads back as a byte.
                        getCommonCustomPairValues(
                            auto_test,
                            cableid,
                            fiber_test_result.fxTestResultFullManaged.fiber_test_result_summary.overallResult,
                            writer);

                        // Delay, length and test parameters are written first, with the same
                        // column names the reader uses.
                        writer.writeTestResult(PROP_DELAY, fiber_test_result_summary.propDelay);
                        writer.writeTestResult(FIBER_LENGTH, fiber_test_result_summary.fiberLength);
                        // The uint parameters are handed to the writer as they are; the reader
                        // gets them back through GetInt32 and a uint cast.
                        writer.writeTestResult(FIBER_TEST_PARAMS, fiber_test_result_summary.fiberTestParameters);

                        // The eight loss results are written in the same fiber, wavelength and
                        // direction order the reader uses, one triple per result.
                        LossTestResultManaged currLossTestRes = fiber_test_result_detail.fiber1.Wavelength1_LocalToRemote;
                        getCustomPairFiberLossResult(F1_W1_L2R_DATA,F1_W1_L2R_MARGIN,     F1_W1_L2R_RESULT,    currLossTestRes,writer);
                        currLossTestRes = fiber_test_result_detail.fiber1.Wavelength1_RemoteToLocal;
                        getCustomPairFiberLossResult(F1_W1_R2L_DATA,F1_W1_R2L_MARGIN,     F1_W1_R2L_RESULT,    currLossTestRes,writer);
                        currLossTestRes = fiber_test_result_detail.fiber1.Wavelength2_LocalToRemote;
                        getCustomPairFiberLossResult(F1_W2_L2R_DATA,F1_W2_L2R_MARGIN,     F1_W2_L2R_RESULT,    currLossTestRes, writer);
                        currLossTestRes = fiber_test_result_detail.fiber1.Wavelength2_RemoteToLocal;
                        getCustomPairFiberLossResult(F1_W2_R2L_DATA, F1_W2_R2L_MARGIN, F1_W2_R2L_RESULT,    currLossTestRes, writer);

                        currLossTestRes = fiber_test_result_detail.fiber2.Wavelength1_LocalToRemote;
                        getCustomPairFiberLossResult(F2_W1_L2R_DATA, F2_W1_L2R_MARGIN, F2_W1_L2R_RESULT,    currLossTestRes, writer);
                        currLossTestRes = fiber_test_result_detail.fiber2.Wavelength1_RemoteToLocal;
                        getCustomPairFiberLossResult(F2_W1_R2L_DATA, F2_W1_R2L_MARGIN, F2_W1_R2L_RESULT,    currLossTestRes, writer);
                        currLossTestRes = fiber_test_result_detail.fiber2.Wavelength2_LocalToRemote;
                        getCustomPairFiberLossResult(F2_W2_L2R_DATA, F2_W2_L2R_MARGIN, F2_W2_L2R_RESULT,    currLossTestRes, writer);
                        currLossTestRes = fiber_test_result_detail.fiber2.Wavelength2_RemoteToLocal;
                        getCustomPairFiberLossResult(F2_W2_R2L_DATA, F2_W2_R2L_MARGIN, F2_W2_R2L_RESULT,    currLossTestRes, writer);

                        // Configuration and limit values are written after the loss results and
                        // before the probe-specific limits.
                        FiberTestResultConfigurationManaged fiberconfig = sigma_test_result.fxTestResultFullManaged.fiber_test_result_configuration;
                        FiberTestLimitManaged fiberupdatedLimit = fiberconfig.updatedFiberLimit;

                        // The plot XML is always produced and compressed here, even when the
                        // configuration holds no plot data.
                        writer.writeTestResult(PLOTS_STREAM, DataCompression.compressByteStream(FiberXMLFormat.writeFiberXMLReport(fiberconfig)));

                        // config 1 
                        writer.writeTestResult(CONNECTORS, fiberconfig.connectors);
                        writer.writeTestResult(CONNECTOR_LOSS, fiberconfig.connectorLoss);
                        writer.writeTestResult(SPLICES, fiberconfig.splice);
                        writer.writeTestResult(SPLICE_LOSS, fiberconfig.spliceLoss);
                        writer.writeTestResult(LENGTH_LIMIT, fiberupdatedLimit.lengthLimit);
                        writer.writeTestResult(SET_REF_DATE, fiberconfig.setRefDate);
                        writer.writeTestResult(CALIBRATION_METHOD, fiberconfig.calibMethod);
                        // The two test methods are written as the exact strings the reader
                        // compares against, so changing either string breaks the read mapping.
                        writer.writeTestResult(TEST_METHOD,(fiberconfig.testMethod==TestMethod.SingleDirection ? "Single Direction" : "Bi-Direction"));
                        // RxMethod is stored as "Loopback" or "Dual Ended", and the reader treats
                        // anything other than "Loopback" as dual ended.
                        writer.writeTestResult(RX_CONFIG,(fiberconfig.rxConfig==RxMethod.SingleEnded) ? "Loopback" : "Dual Ended");
                        writer.writeTestResult(WAVELENGTH_1, fiberconfig.wavelength1);
                        writer.writeTestResult(WAVELENGTH_2, fiberconfig.wavelength2);
                        writer.writeTestResult(REFRACTIVE_INDEX, fiberconfig.fRefractiveIndex);
                        
                        // config configlimit per probe type
                        SYNELOR_ProbeType currType = auto_test.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;
                        // Link validation limits are stored when link validation is active or the
                        // result is a power meter. Otherwise the loss-per-km limits go into the
                        // same columns, so only one of the two kinds survives per row.
                        if (fiberupdatedLimit.linkValidationActive>0 ||
                            fiber_test_result_summary.IsPowerMeter>0)
                        {
                            // Any probe that IsSMProbe rejects writes the MM columns, with no
                            // separate MM check.
                            if (FiberDictionary.IsSMProbe(currType))
                            {
                                writer.writeTestResult(LOSS_LIMIT_SM1, fiberupdatedLimit.linkValidationLimitLambda1SM);
                                writer.writeTestResult(LOSS_LIMIT_SM2, fiberupdatedLimit.linkValidationLimitLambda2SM);
                            }
                            else
                            {
                                writer.writeTestResult(LOSS_LIMIT_MM1, fiberupdatedLimit.linkValidationLimitLambda1MM);
                                writer.writeTestResult(LOSS_LIMIT_MM2, fiberupdatedLimit.linkValidationLimitLambda2MM);
                            }
                        }
                        else
                        {
                            // The loss-per-km branch uses the same SM-or-otherwise-MM split as the
                            // link validation branch.
                            if (FiberDictionary.IsSMProbe(currType))
                            {
                                writer.writeTestResult(LOSS_LIMIT_SM1, fiberupdatedLimit.lossPerKmLimitLambda1SM);
                                writer.writeTestResult(LOSS_LIMIT_SM2, fiberupdatedLimit.lossPerKmLimitLambda2SM);
                            }

                            else
                            {
                                writer.writeTestResult(LOSS_LIMIT_MM1, fiberupdatedLimit.lossPerKmLimitLambda1MM);
                                writer.writeTestResult(LOSS_LIMIT_MM2, fiberupdatedLimit.lossPerKmLimitLambda2MM);
                            }
                        }

                        // extra code for soft limit
                        if (fiber_test_result_summary.IsPowerMeter>0)
                        {
                            // A power meter stores the margin of its single reading as that
                            // wavelength's worst margin. A positive wavelength1 picks lambda1,
                            // otherwise lambda2, matching the reader's choice.
                            if (fiberconfig.wavelength1 > 0)
                                writer.writeTestResult(W1_WORST_MARGIN, powermeter.PowerMeterResultLambda1.margin);
                            else
                                writer.writeTestResult(W2_WORST_MARGIN, powermeter.PowerMeterResultLambda2.margin);
                        }
                        else
                        {
                            // Fiber tests store both worst margins, even for a wavelength that is
                            // zero; the reader ignores them in that case.
                            writer.writeTestResult(W1_WORST_MARGIN, fiber_test_result_summary.wavelength1_WorstMargin);
                            writer.writeTestResult(W2_WORST_MARGIN, fiber_test_result_summary.wavelength2_WorstMargin);
                            // The fiber length is written a second time under OVERALL_LENGTH for
                            // fiber tests only.
                            writer.writeTestResult(OVERALL_LENGTH, fiber_test_result_summary.fiberLength);
                            writer.writeTestResult(FIBER_LENGTH_RESULT, fiber_test_result_summary.resultPassFail_fiberLength.ToString());
                        }

                        // powermeter
                        if (fiber_test_result_summary.IsPowerMeter > 0)
                        {
                            // The calibration data and reading for the chosen wavelength are
                            // written next to the loss columns they reuse.
                            PowerMeterCalDataManaged mCalData;
                            LossTestResultManaged pmeterResult;
                            // The wavelength choice here must stay the same as the reader's, or
                            // the reader will look for the reading in the other column triple.
                            if (fiberconfig.wavelength1 > 0)
                            {
                                
                                mCalData=powermeter.PowerMeterCalDatalamda1;
                                // ref power sigle(Abs) and dual end (relative)
                                // store this guy in sql
                                pmeterResult = powermeter.PowerMeterResultLambda1;
                                writer.writeTestResult(ABS_POWER, mCalData.AbsPowdBm);
                                writer.writeTestResult(REL_POWER, mCalData.RelPowdB);
                                // These names were already written above from
                                // fiber1.Wavelength1_RemoteToLocal; what ends up stored depends on
                                // how writeTestResult treats a repeated name.
                                writer.writeTestResult(F1_W1_R2L_DATA, pmeterResult.resultData);
                                writer.writeTestResult(F1_W1_R2L_MARGIN, pmeterResult.margin);
                                writer.writeTestResult(F1_W1_R2L_RESULT, pmeterResult.resultPassFailType.ToString());
                            }
                            else
                            {
                                
                                mCalData = powermeter.PowerMeterCalDatalamda2;
                                // ref power sigle(Abs) and dual end (relative)
                                // store this guy in sql
                                pmeterResult = powermeter.PowerMeterResultLambda2;
                                writer.writeTestResult(ABS_POWER, mCalData.AbsPowdBm);
                                writer.writeTestResult(REL_POWER, mCalData.RelPowdB);
                                // The lambda2 reading goes to the fiber 1, wavelength 2,
                                // remote-to-local triple, which was also written once above.
                                writer.writeTestResult(F1_W2_R2L_DATA, pmeterResult.resultData);
                                writer.writeTestResult(F1_W2_R2L_MARGIN, pmeterResult.margin);
                                writer.writeTestResult(F1_W2_R2L_RESULT, pmeterResult.resultPassFailType.ToString());
                            }
                        }
                        //do soft limit stuff
                        int netlimitIsUsed = fiber_test_result_summary.enableNetworkActive;
                        {
                            // case for this one is used
                            // report back the response
                            netlimitIsUsed = 0;
                            // we have to mock up everything and make sure that we have default value here
                            // start writing NETWORK LIMIT stuffs
                            int arrSize = 100; // How many limits at maximum
                            // The blob is always built and written, for power meter results as
                            // well. NL_ACTIVE ends up depending on the entries actually stored,
                            // not on enableNetworkActive.
                            int NetResultElementSize = Marshal.SizeOf(typeof(FiberNetworkResultsXsave));
                            // The blob size is fixed at 100 records of the marshalled size, the
                            // same count that getFiberSigmaTestResultsFromSqlReader asks
                            // setBytesNetworkLimitsResultStr to unpack.
                            byte[] arr = new byte[NetResultElementSize * arrSize];
                            // Slots beyond the number of results are still written, as inactive
                            // defaults. Results past index 99 are not stored.
                            for (int i = 0; i < arrSize; i++)
                            {
                                // A zero-filled record is the starting point for each slot, and
                                // its limit_name array is indexed directly below.
                                FiberNetworkResultsXsave current_net_results_default = FiberNetworkResultsXsaveinitStructure();

                                // The name bytes are cleared first so that a shorter name leaves
                                // zeros after its last byte.
                                for (int j = 0; j < current_net_results_default.limit_name.Length; j++)
                                {
                                    // assign to 0
                                    current_net_results_default.limit_name[j] = 0;
                                }
                                // LimitActive 0 is one of the two values
                                // setBytesNetworkLimitsResultStr skips, so default slots do not
                                // come back on read.
                                current_net_results_default.LimitActive = 0;        // not use this limit so leave as is
                                current_net_results_default.margin_lambda1 = 0;
                                current_net_results_default.margin_lambda2 = 0;
                                // Default slots carry FAIL for both results; they are never read
                                // back because their LimitActive is 0.
                                current_net_results_default.resultPassFail_fiberLength = ResultType.FAIL;
                                current_net_results_default.resultPassFailLoss = ResultType.FAIL;

                                // Only the first Results.Count slots, up to 100, take real values,
                                // in list order.
                                if (i < fiber_test_result_detail.Results.Count)
                                {
                                    FiberNetworkResultsManaged current_net_results = fiber_test_result_detail.Results[i];
                                    // The converted name must be no longer than limit_name, or the
                                    // copy loop below indexes past its end.
                                    byte[] tmp = StringHelper.ConvertStringToUnAllocByteArray(current_net_results.limit_name);
                                    // Bytes are copied one by one into the struct's own array,
                                    // leaving any remaining positions at the zeros set above.
                                    for (int j = 0; j < tmp.Length; j++)
                                    {
                                        current_net_results_default.limit_name[j] = tmp[j];
                                    }

                                    // An entry whose limitIdx is 0 or -1 is stored but skipped on
                                    // read, so it does not survive a round trip.
                                    current_net_results_default.LimitActive = current_net_results.limitIdx;
                                    current_net_results_default.margin_lambda1 = current_net_results.margin_lambda1;
                                    current_net_results_default.margin_lambda2 = current_net_results.margin_lambda2;
                                    current_net_results_default.resultPassFail_fiberLength = current_net_results.resultPassFail_fiberLength;
                                    current_net_results_default.resultPassFailLoss = current_net_results.resultPassFailLoss;
                                    // NL_ACTIVE becomes 1 when any stored entry is limit 1.
                                    // Example: results with limitIdx 2 and 1 give 1, and results
                                    // with only limitIdx 2 give 0.
                                    if (current_net_results_default.LimitActive == 1)
                                    {
                                        netlimitIsUsed = 1;
                                    }
                                }
                                // Each slot is marshalled into a native buffer of the record size
                                // and copied to offset i times that size in the blob, the inverse
                                // of the unpacking loop.
                                IntPtr tmpPtr = IntPtr.Zero;
                                tmpPtr = Marshal.AllocHGlobal(NetResultElementSize);
                                Marshal.StructureToPtr(current_net_results_default, tmpPtr, false);
                                Marshal.Copy(tmpPtr, arr, i * NetResultElementSize, NetResultElementSize);
                                // The buffer is released once per slot, right after its bytes are
                                // copied out.
                                Marshal.FreeHGlobal(tmpPtr);
                            }
                            // The finished blob holds every slot, including inactive ones, and is
                            // written uncompressed.
                            writer.writeTestResult(NETWORK_LIMIT_RESULTS, arr);
                        }
                        // 1 is used 0 is not used
                        writer.writeTestResult(NL_ACTIVE, (short)netlimitIsUsed);
                        // InsertToDb commits everything added to the writer and supplies the
                        // returned error code.
                        return writer.InsertToDb();
                    }
            }
        }

        /// <summary>
        /// Produces a FiberNetworkResultsXsave by marshalling an all-zero native buffer back into
        /// the struct, so its fields hold whatever a zero record decodes to under the struct's
        /// layout. insertFiberResult uses it as the starting value for every slot.
        /// </summary>
        public static FiberNetworkResultsXsave FiberNetworkResultsXsaveinitStructure()
        {
            FiberNetworkResultsXsave strNet = new FiberNetworkResultsXsave();
            // The size comes from the marshalled layout, the same size used to pack and unpack the
            // blob.
            int NetResultElementSize = Marshal.SizeOf(strNet);
            IntPtr unmanagedPointer = Marshal.AllocHGlobal(NetResultElementSize);
            // A new managed byte array is all zeros, so copying it fills the native buffer with
            // zeros before it is decoded.
            Marshal.Copy(new byte[NetResultElementSize], 0, unmanagedPointer, NetResultElementSize);
            // 04 - MAR - 2015
            // Fix memory leak
            strNet = (FiberNetworkResultsXsave)Marshal.PtrToStructure(unmanagedPointer, strNet.GetType());
            // Free our memory
            Marshal.FreeHGlobal(unmanagedPointer);
            // The caller gets a fresh value each time it calls, so slots do not share one default
            // instance.
            return strNet;
        }

        /// <summary>
        /// Writes an inspection probe result under the given id. The overall result is computed
        /// from the zone bytes rather than taken from the result, and SqlCeException becomes
        /// ErrorCodeDB.SQL_ERROR while any other exception propagates.
        /// </summary>
        public ErrorCodeDB insertInspectionProbeResult(Sigma.Model.Data.SigmaTestResult sigma_test, String id)
        {
            lock (lockobj)
            { 
                InspectionProbeTestResultManaged IPResultManaged = sigma_test.ipTestResultFullManaged;
                AutoTestInfoCommonManaged Auto_Test_Result = sigma_test.autotestInfoCommonManaged;
                // The zone bytes are decoded as 10 zone records before IPPostProcessing derives
                // the pass/fail that goes into the common columns.
                ResultType overallResult = IPPostProcessing.getIPOverallPassFail(InspectionProbeTestResultUnmanaged.setBytesZoneDetailStr(IPResultManaged.zone, 10));
                String cableid = id;
                DateTime date_Testing = DateTime.Now;
               
                   // The try covers only the writer work. The overall result above is computed
                   // before it, so an error there is not turned into SQL_ERROR.
                   try
                    { 
                    using (IWriteTestResultClass writer = getDefaultIWriteTestResultClass(mConnection))
                    { 
                    getCommonCustomPairValues(
                        Auto_Test_Result,
                        cableid,
                        overallResult,
                        writer);

                    // The high and low views each store a centre, a size and a compressed image,
                    // and the reader restores them with GetInt32 and unCompressByteStream.
                    writer.writeTestResult(CENTER_XH, IPResultManaged.centerXH);
                    writer.writeTestResult(CENTER_YH, IPResultManaged.centerYH);
                    writer.writeTestResult(WIDTH_H, IPResultManaged.widthH);
                    writer.writeTestResult(HEIGHT_H, IPResultManaged.heightH);
                    writer.writeTestResult(IMAGE_HIGH, DataCompression.compressByteStream(IPResultManaged.imageH));
                    writer.writeTestResult(CENTER_XL, IPResultManaged.centerXL);
                    writer.writeTestResult(CENTER_YL, IPResultManaged.centerYL);
                    writer.writeTestResult(WIDTH_L, IPResultManaged.widthL);
                    writer.writeTestResult(HEIGHT_L, IPResultManaged.heightL);
                    writer.writeTestResult(IMAGE_LOW, DataCompression.compressByteStream(IPResultManaged.imageL));
                    // Scale and feature sizes are plain integers for both views.
                    writer.writeTestResult(NM_PER_PIXEL_H, IPResultManaged.NMPerPixelH);
                    writer.writeTestResult(NM_PER_PIXEL_L, IPResultManaged.NMPerPixelL);

                    writer.writeTestResult(SIZE_FEATURE_H, IPResultManaged.sizeFeatureH);
                    writer.writeTestResult(SIZE_FEATURE_L, IPResultManaged.sizeFeatureL);

                    // The report size is always written because the reader checks it to decide
                    // whether the three report blobs exist.
                    writer.writeTestResult(SIZE_IP_REPORT, IPResultManaged.sizeReport);
                    // Feature maps and the report are written only when sizeReport is positive;
                    // with zero or a negative value those columns are not written by this call.
                    if (IPResultManaged.sizeReport > 0)
                    {
                        writer.writeTestResult(FEATURE_L, DataCompression.compressByteStream(IPResultManaged.featuremaplow));
                        writer.writeTestResult(FEATURE_H, DataCompression.compressByteStream(IPResultManaged.featuremaphigh));
                        writer.writeTestResult(IP_REPORT, DataCompression.compressByteStream(IPResultManaged.report));
                    }
                    // Cladding and core diameters are floats, read back with GetFloat.
                    writer.writeTestResult(CLADDING_DIAM, IPResultManaged.claddingDiam);
                    writer.writeTestResult(CORE_DIAM, IPResultManaged.coreDiam);
                    writer.writeTestResult(NUM_ZONE, IPResultManaged.numZone);
                    // The raw zone bytes are stored compressed as well, so the overall result can
                    // be recomputed from them later.
                    writer.writeTestResult(ZONE_DETAIL, DataCompression.compressByteStream(IPResultManaged.zone));
                    // Returning inside the using block still disposes the writer before the value
                    // leaves the method.
                    return writer.InsertToDb();
                    }
                    }
                catch (SqlCeException sqlex)
                {
                    // Only SQL CE errors are reported this way; the exception itself is dropped.
                    return ErrorCodeDB.SQL_ERROR;
                }
            }
        }


        /// <summary>
        /// Finds the inspection probe result matching the filter through getResultsFromDb with
        /// TestType.INSPECTION_PROBE, under the same lock as the inserts.
        /// </summary>
        public SigmaTestResult getInspectionResult(SingleDataPreviewOnList filterMatch)
        {
            lock (lockobj)
            {
                return getResultsFromDb<object>(filterMatch, TestType.INSPECTION_PROBE, null);

            }
            
        }
        /// <summary>
        /// Rebuilds an inspection probe result from the reader's current row, mirroring the column
        /// list of insertInspectionProbeResult and starting from the empty IP container.
        /// </summary>
        private SigmaTestResult getInspectionSigmaTestResultsFromSqlReader(SqlCeDataReader sqlreader)
        {
            SqlCeDataReaderHelper sqlHelper = new SqlCeDataReaderHelper(sqlreader);
            // Fields that the size check below skips keep the container's defaults.
            SigmaTestResult result = SigmaTestResult.GetEmptyContainerIP();

            AutoTestInfoCommonManaged autoInfo = getAutoTestInfoCommonManaged(sqlHelper);
            result.autotestInfoCommonManaged = autoInfo;

            InspectionProbeTestResultManaged ipResult = result.ipTestResultFullManaged;

            // High
            ipResult.centerXH = sqlHelper.GetInt32(CENTER_XH);
            ipResult.centerYH = sqlHelper.GetInt32(CENTER_YH);
            ipResult.widthH = sqlHelper.GetInt32(WIDTH_H);
            ipResult.heightH = sqlHelper.GetInt32(HEIGHT_H);
            // The image columns are cast to byte[] and decompressed without a null check, unlike
            // the fiber plot stream.
            ipResult.imageH = DataCompression.unCompressByteStream((byte[])sqlHelper.GetValue(IMAGE_HIGH));
            // Low
            ipResult.centerXL = sqlHelper.GetInt32(CENTER_XL);
            ipResult.centerYL = sqlHelper.GetInt32(CENTER_YL);
            ipResult.widthL = sqlHelper.GetInt32(WIDTH_L);
            ipResult.heightL = sqlHelper.GetInt32(HEIGHT_L);
            ipResult.imageL = DataCompression.unCompressByteStream((byte[])sqlHelper.GetValue(IMAGE_LOW));
            // NM per pixel and SizeFeature
            ipResult.NMPerPixelH = sqlHelper.GetInt32(NM_PER_PIXEL_H);
            ipResult.NMPerPixelL = sqlHelper.GetInt32(NM_PER_PIXEL_L);
            ipResult.sizeFeatureH = sqlHelper.GetInt32(SIZE_FEATURE_H);
            ipResult.sizeFeatureL = sqlHelper.GetInt32(SIZE_FEATURE_L);
            
            ipResult.sizeReport = sqlHelper.GetInt32(SIZE_IP_REPORT);
            // The three report blobs are loaded only for a positive report size, matching the
            // condition used when they were written.
            if (ipResult.sizeReport > 0)
            {
                ipResult.featuremaplow = DataCompression.unCompressByteStream((byte[])sqlHelper.GetValue(FEATURE_L));
                ipResult.featuremaphigh = DataCompression.unCompressByteStream((byte[])sqlHelper.GetValue(FEATURE_H));
                ipResult.report = DataCompression.unCompressByteStream((byte[])sqlHelper.GetValue(IP_REPORT));
            }
            // zone processing
            ipResult.claddingDiam = sqlHelper.GetFloat(CLADDING_DIAM);
            ipResult.coreDiam = sqlHelper.GetFloat(CORE_DIAM);
            ipResult.numZone = sqlHelper.GetInt32(NUM_ZONE);
            // The zone bytes come back decompressed and raw; no pass/fail is recomputed on read.
            ipResult.zone = DataCompression.unCompressByteStream((byte[])sqlHelper.GetValue(ZONE_DETAIL));
            return result;
        }

       

        /// <summary>
        /// Writes an MPO result under the given id. The per-channel margin is recomputed from loss
        /// and the loss limit, arrays are flattened to byte blobs, and SqlCeException becomes
        /// ErrorCodeDB.SQL_ERROR.
        /// </summary>
        public ErrorCodeDB insertMPOResult(Sigma.Model.Data.SigmaTestResult sigma_test, String id)
        {
            lock (lockobj)
            { 
                MPOTestResultManaged mpo_test_result = sigma_test.mpoTestResultFullManaged;
                AutoTestInfoCommonManaged Auto_Test_Result = sigma_test.autotestInfoCommonManaged;
                String cableid = id;
                

              
           
                    // The try wraps getting, filling and committing the writer, so SQL CE errors
                    // at any of those steps map to SQL_ERROR.
                    try
                {
                    using (IWriteTestResultClass writer = getDefaultIWriteTestResultClass(mConnection))
                    { 
                    getCommonCustomPairValues(Auto_Test_Result,cableid,sigma_test.mpoTestResultFullManaged.overallResult,writer);

                    // The margin is computed by MPOPostProcessing from the losses and the loss
                    // limit and assigned back to the result before being written, so the stored
                    // margins always come from that calculation rather than from whatever margin
                    // the caller supplied.
                    mpo_test_result.margin = MPOPostProcessing.getMPOMargin(mpo_test_result.loss, mpo_test_result.mpo_test_settings.LossLimit);
                    writer.writeTestResult(MPO_LOSS_LIMIT, mpo_test_result.mpo_test_settings.LossLimit);
                    writer.writeTestResult(MPO_CHANNEL_SELECTOR, (short)mpo_test_result.mpo_test_settings.ChannelsUnderTest);
                    // The wavelength column always gets 850, whatever the test settings hold.
                    writer.writeTestResult(MPO_WAVELENGTH, (short)850);
                    // Short arrays such as loss, power and margin go through
                    // DataConversion.getBytesForShortArray, and enum arrays go through
                    // getBytesForEnumArray.
                    writer.writeTestResult(MPO_LOSS, DataConversion.getBytesForShortArray(mpo_test_result.loss));
                    writer.writeTestResult(MPO_POWER, DataConversion.getBytesForShortArray(mpo_test_result.power));
                    writer.writeTestResult(MPO_MARGIN, DataConversion.getBytesForShortArray(mpo_test_result.margin));
                    writer.writeTestResult(MPO_IND_RESULT, DataConversion.getBytesForEnumArray(mpo_test_result.result));
                    writer.writeTestResult(MPO_OVERALL_RESULT, mpo_test_result.overallResult.ToString());

                    writer.writeTestResult(MPO_CONNECTION_MAP, DataConversion.getBytesForShortArray(mpo_test_result.ConnectionMap));
                    writer.writeTestResult(MPO_CONNECTION_MAP_RESULT, DataConversion.getBytesForEnumArray(mpo_test_result.connectMapResult));
                    // The connection and reference methods are each stored as a one-character
                    // string made by Convert.ToChar.
                    writer.writeTestResult(MPO_CONNECTION_MAP_POLARITY, Convert.ToChar(mpo_test_result.ConnectionMethod).ToString());
                    writer.writeTestResult(MPO_REFERENCE_MAP, DataConversion.getBytesForShortArray(mpo_test_result.ReferenceMap));
                    writer.writeTestResult(MPO_REFERENCE_METHOD, Convert.ToChar(mpo_test_result.ReferenceMethod).ToString());
                    writer.writeTestResult(SET_REF_DATE, mpo_test_result.setRefTime);

                    // All MPO columns, together with the common columns written first, are
                    // committed in this single InsertToDb call.
                    return writer.InsertToDb();
                    }
                }
                catch (SqlCeException sqlex)
                {
                    // As with the inspection insert, the SQL CE exception is turned into an error
                    // code and not rethrown.
                    return ErrorCodeDB.SQL_ERROR;
                }
            }
        }

        /// <summary>
        /// Finds the MPO result matching the filter through getResultsFromDb with TestType.MPO,
        /// holding lockobj like every other public method here.
        /// </summary>
        public SigmaTestResult getMPOResult(SingleDataPreviewOnList filterMatch)
        {
            lock (lockobj)
                return getResultsFromDb<object>(filterMatch, TestType.MPO, null);
        }


    }
}

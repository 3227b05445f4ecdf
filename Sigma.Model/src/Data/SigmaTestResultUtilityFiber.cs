/*
 * Converts one native fiber tier-1 test result into its managed counterpart in a single static
 * pass. It starts from an empty managed container and copies the values field by field. These
 * include the summary values, calibration levels, per-fiber direction results, power meter data,
 * the loss/length network results and the updated limits. The reference time is turned into a
 * string and the test parameters are cast to uint. Network results are gathered only for a local
 * conversion and stop at the first unused slot.
 */
namespace Sigma.Model.Data
{
    using System.Collections.Generic;

    // Utility helper class to convert unmanaged fiber test results
    // to managed C# classes.
    public class SigmaTestResultUtilityFiber
    {
        /// <summary>
        /// c is only read. isLocal decides whether the hundred Results slots are converted; when it
        /// is false the returned Detail.Results is an empty list.
        /// </summary>
        public static FiberTestResultManaged UnmanagedTestResultToManagedTestResults(FiberTier1TestResult c, bool isLocal)
        {
            // Every assignment below writes into nested members of this container, and none of
            // them is allocated in this method. The code therefore relies on GetEmptyContainer
            // having created the summary, configuration, detail, fiber, direction and power meter
            // objects.
            FiberTestResultManaged fiberTestResult = FiberTestResultManaged.GetEmptyContainer();

            // Summary values are copied unchanged, so their units and pass/fail encodings stay
            // those of the native result.
            fiberTestResult.fiber_test_result_summary.fiberLength = c.fiberLength;
            fiberTestResult.fiber_test_result_summary.overallResult = c.overallResult;
            fiberTestResult.fiber_test_result_summary.resultPassFail_fiberLength = c.resultPassFail_fiberLength;
            fiberTestResult.fiber_test_result_summary.propDelay = c.propDelay;
            // The reference time arrives as a byte buffer and is converted to a string through
            // StringHelper. It is stored in the configuration part, as setRefDate, rather than in
            // the summary.
            fiberTestResult.fiber_test_result_configuration.setRefDate = Model.Utilities.StringHelper.ConvertByteToString(c.setRefTime);
            fiberTestResult.fiber_test_result_summary.resultPassFail_networklimits = c.resultPassFail_networklimits;
            fiberTestResult.fiber_test_result_summary.wavelength1_WorstMargin = c.wavelength1_WorstMargin;
            fiberTestResult.fiber_test_result_summary.wavelength2_WorstMargin = c.wavelength2_WorstMargin;

            // The refractive index goes into the configuration next to the calibration data, not
            // into the summary.
            fiberTestResult.fiber_test_result_configuration.fRefractiveIndex = c.fRefractiveIndex;

            // Calibration levels are copied for both wavelengths in both directions, four values
            // in all, in the same layout as the native caliData.
            fiberTestResult.fiber_test_result_configuration.caliData.dbm_Wavelength1_LocalToRemote = c.caliData.dbm_Wavelength1_LocalToRemote;
            fiberTestResult.fiber_test_result_configuration.caliData.dbm_Wavelength1_RemoteToLocal = c.caliData.dbm_Wavelength1_RemoteToLocal;
            fiberTestResult.fiber_test_result_configuration.caliData.dbm_Wavelength2_LocalToRemote = c.caliData.dbm_Wavelength2_LocalToRemote;
            fiberTestResult.fiber_test_result_configuration.caliData.dbm_Wavelength2_RemoteToLocal = c.caliData.dbm_Wavelength2_RemoteToLocal;

            // Each of the two fibers has four direction results, one per wavelength and direction,
            // each with margin, resultData and pass/fail type. That makes eight blocks of three
            // copies, so a new field in the direction result has to be added to all eight.
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength1_LocalToRemote.margin = c.fiber1.Wavelength1_LocalToRemote.margin;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength1_LocalToRemote.resultData = c.fiber1.Wavelength1_LocalToRemote.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength1_LocalToRemote.resultPassFailType = c.fiber1.Wavelength1_LocalToRemote.resultPassFailType;

            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength1_RemoteToLocal.margin = c.fiber1.Wavelength1_RemoteToLocal.margin;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength1_RemoteToLocal.resultData = c.fiber1.Wavelength1_RemoteToLocal.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength1_RemoteToLocal.resultPassFailType = c.fiber1.Wavelength1_RemoteToLocal.resultPassFailType;

            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength2_LocalToRemote.margin = c.fiber1.Wavelength2_LocalToRemote.margin;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength2_LocalToRemote.resultData = c.fiber1.Wavelength2_LocalToRemote.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength2_LocalToRemote.resultPassFailType = c.fiber1.Wavelength2_LocalToRemote.resultPassFailType;

            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength2_RemoteToLocal.margin = c.fiber1.Wavelength2_RemoteToLocal.margin;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength2_RemoteToLocal.resultData = c.fiber1.Wavelength2_RemoteToLocal.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber1.Wavelength2_RemoteToLocal.resultPassFailType = c.fiber1.Wavelength2_RemoteToLocal.resultPassFailType;

            // fiber2 mirrors fiber1 block for block. Any field left out of one group keeps
            // whatever value the empty container gave it.
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength1_LocalToRemote.margin = c.fiber2.Wavelength1_LocalToRemote.margin;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength1_LocalToRemote.resultData = c.fiber2.Wavelength1_LocalToRemote.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength1_LocalToRemote.resultPassFailType = c.fiber2.Wavelength1_LocalToRemote.resultPassFailType;

            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength1_RemoteToLocal.margin = c.fiber2.Wavelength1_RemoteToLocal.margin;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength1_RemoteToLocal.resultData = c.fiber2.Wavelength1_RemoteToLocal.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength1_RemoteToLocal.resultPassFailType = c.fiber2.Wavelength1_RemoteToLocal.resultPassFailType;

            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength2_LocalToRemote.margin = c.fiber2.Wavelength2_LocalToRemote.margin;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength2_LocalToRemote.resultData = c.fiber2.Wavelength2_LocalToRemote.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength2_LocalToRemote.resultPassFailType = c.fiber2.Wavelength2_LocalToRemote.resultPassFailType;

            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength2_RemoteToLocal.margin = c.fiber2.Wavelength2_RemoteToLocal.margin;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength2_RemoteToLocal.resultData = c.fiber2.Wavelength2_RemoteToLocal.resultData;
            fiberTestResult.fiber_test_result_Detail.fiber2.Wavelength2_RemoteToLocal.resultPassFailType = c.fiber2.Wavelength2_RemoteToLocal.resultPassFailType;

            // power meter.
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda1.AbsPowdBm = c.powerMeter.PowerMeterCalDatalamda1.AbsPowdBm;
            // Power meter calibration has five values per wavelength: absolute, reference and
            // relative power, plus m_gradient and C_constant. Lambda 1 is copied first, then
            // lambda 2.
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda1.C_constant = c.powerMeter.PowerMeterCalDatalamda1.C_constant;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda1.m_gradient = c.powerMeter.PowerMeterCalDatalamda1.m_gradient;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda1.refPowdBm = c.powerMeter.PowerMeterCalDatalamda1.refPowdBm;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda1.RelPowdB = c.powerMeter.PowerMeterCalDatalamda1.RelPowdB;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda2.AbsPowdBm = c.powerMeter.PowerMeterCalDatalamda2.AbsPowdBm;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda2.C_constant = c.powerMeter.PowerMeterCalDatalamda2.C_constant;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda2.m_gradient = c.powerMeter.PowerMeterCalDatalamda2.m_gradient;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda2.refPowdBm = c.powerMeter.PowerMeterCalDatalamda2.refPowdBm;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterCalDatalamda2.RelPowdB = c.powerMeter.PowerMeterCalDatalamda2.RelPowdB;

            // Per-wavelength power meter results carry the same three fields as the fiber
            // direction results, only listed in a different order.
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda1.resultData = c.powerMeter.PowerMeterResultLambda1.resultData;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda1.resultPassFailType = c.powerMeter.PowerMeterResultLambda1.resultPassFailType;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda1.margin = c.powerMeter.PowerMeterResultLambda1.margin;

            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda2.resultData = c.powerMeter.PowerMeterResultLambda2.resultData;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda2.resultPassFailType = c.powerMeter.PowerMeterResultLambda2.resultPassFailType;
            fiberTestResult.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda2.margin = c.powerMeter.PowerMeterResultLambda2.margin;

            // Loss length results.
            List<FiberNetworkResultsManaged> Results = new List<FiberNetworkResultsManaged>(100);

            // The list's capacity of 100 matches the hundred fixed slots, so filling every slot
            // never grows it. For a remote conversion this branch is skipped and the empty list is
            // still assigned below.
            if (isLocal == true)
            {
                // The native struct exposes the results as a hundred separate members, Results0 to
                // Results99. They are gathered into an array in slot order so they can be walked
                // by index.
                FiberNetworkResults[] arrFiberNetworkResult = new FiberNetworkResults[]
                    { c.Results0,c.Results1, c.Results2, c.Results3, c.Results4, c.Results5, c.Results6, c.Results7, c.Results8, c.Results9,
                c.Results10,c.Results11, c.Results12, c.Results13, c.Results14, c.Results15, c.Results16, c.Results17, c.Results18, c.Results19,
                c.Results20,c.Results21, c.Results22, c.Results23, c.Results24, c.Results25, c.Results26, c.Results27, c.Results28, c.Results29,
                c.Results30,c.Results31, c.Results32, c.Results33, c.Results34, c.Results35, c.Results36, c.Results37, c.Results38, c.Results39,
                c.Results40,c.Results41, c.Results42, c.Results43, c.Results44, c.Results45, c.Results46, c.Results47, c.Results48, c.Results49,
                c.Results50,c.Results51, c.Results52, c.Results53, c.Results54, c.Results55, c.Results56, c.Results57, c.Results58, c.Results59,
                c.Results60,c.Results61, c.Results62, c.Results63, c.Results64, c.Results65, c.Results66, c.Results67, c.Results68, c.Results69,
                c.Results70,c.Results71, c.Results72, c.Results73, c.Results74, c.Results75, c.Results76, c.Results77, c.Results78, c.Results79,
                c.Results80,c.Results81, c.Results82, c.Results83, c.Results84, c.Results85, c.Results86, c.Results87, c.Results88, c.Results89,
                c.Results90,c.Results91, c.Results92, c.Results93, c.Results94, c.Results95, c.Results96, c.Results97, c.Results98, c.Results99
                    };

                // Slots are treated as filled from the front: the loop stops at the first slot
                // with a negative limitIdx and reads nothing after it. For example, limitIdx
                // values 0, 3, -1, 5 in the first four slots give two managed results, for limits
                // 0 and 3.
                for (int i = 0; i < arrFiberNetworkResult.Length; i++)
                {
                    FiberNetworkResults fiberNetworkResult = arrFiberNetworkResult[i];
                    // No more results?
                    if (fiberNetworkResult.limitIdx < 0) break;
                    // Each filled slot gets its own new container with the limit index, the
                    // margins at both wavelengths and the length and loss pass/fail values.
                    FiberNetworkResultsManaged container = FiberNetworkResultsManaged.GetContainer();
                    container.limitIdx = fiberNetworkResult.limitIdx;
                    container.margin_lambda1 = fiberNetworkResult.margin_lambda1;
                    container.margin_lambda2 = fiberNetworkResult.margin_lambda2;
                    container.resultPassFail_fiberLength = fiberNetworkResult.resultPassFail_fiberLength;
                    container.resultPassFailLoss = fiberNetworkResult.resultPassFailLoss;
                    Results.Add(container);
                }
            }
            // Assigned whether or not isLocal is set, so callers always find a list here, possibly
            // an empty one.
            fiberTestResult.fiber_test_result_Detail.Results = Results;

            // The explicit uint cast is the only numeric conversion in this method; every other
            // value is assigned as it is.
            fiberTestResult.fiber_test_result_summary.fiberTestParameters = (uint)c.fiberTestParameters;

            FiberTestResultConfigurationManaged fiber_test_result_configuration = fiberTestResult.fiber_test_result_configuration;

            // The updated limits are eleven separate values: the length limit, the link validation
            // switch with its four MM/SM limits per wavelength, and the loss/length switch with
            // its four per-km loss limits.
            fiber_test_result_configuration.updatedFiberLimit.lengthLimit = c.updatedFiberLimit.lengthLimit;
            fiber_test_result_configuration.updatedFiberLimit.linkValidationActive = c.updatedFiberLimit.linkValidationActive;
            fiber_test_result_configuration.updatedFiberLimit.linkValidationLimitLambda1MM = c.updatedFiberLimit.linkValidationLimitLambda1MM;
            fiber_test_result_configuration.updatedFiberLimit.linkValidationLimitLambda1SM = c.updatedFiberLimit.linkValidationLimitLambda1SM;
            fiber_test_result_configuration.updatedFiberLimit.linkValidationLimitLambda2MM = c.updatedFiberLimit.linkValidationLimitLambda2MM;
            fiber_test_result_configuration.updatedFiberLimit.linkValidationLimitLambda2SM = c.updatedFiberLimit.linkValidationLimitLambda2SM;
            fiber_test_result_configuration.updatedFiberLimit.lossLengthTestsActive = c.updatedFiberLimit.lossLengthTestsActive;
            fiber_test_result_configuration.updatedFiberLimit.lossPerKmLimitLambda1MM = c.updatedFiberLimit.lossPerKmLimitLambda1MM;
            fiber_test_result_configuration.updatedFiberLimit.lossPerKmLimitLambda1SM = c.updatedFiberLimit.lossPerKmLimitLambda1SM;
            fiber_test_result_configuration.updatedFiberLimit.lossPerKmLimitLambda2MM = c.updatedFiberLimit.lossPerKmLimitLambda2MM;
            fiber_test_result_configuration.updatedFiberLimit.lossPerKmLimitLambda2SM = c.updatedFiberLimit.lossPerKmLimitLambda2SM;
            // The native structure c is only read here and is never changed.
            return fiberTestResult;
        }
    }
}

/*
 * Validation rules for inspection probe results. The overall result is computed rather than
 * stored: the probe's zone data is turned into an SSLInfo object and passed to the post-processing
 * module's pass/fail function. No wiremap is reported.
 */
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.Mediator
{
    public class LabelingValidationForInspection : ABaseLabelingValidation
    {
        protected override Sigma.Model.Data.ResultType protGetOverallTestResult(Sigma.Model.Data.SigmaTestResult s)
        {
            Talrevio.SslUtilities.SSLInfo sslinfo = Sigma.Model.Data.InspectionProbeTestResultUnmanaged.setBytesZoneDetailStr(s.ipTestResultFullManaged.zone, 10);

            return Talrevio.APIs.PostProcessingModule.IPPostProcessing.getIPOverallPassFail(sslinfo);
        }

        protected override bool protHasWiremap()
        {
            return false;
        }
    }
}

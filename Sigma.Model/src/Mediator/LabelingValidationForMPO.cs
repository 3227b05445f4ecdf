/*
 * Validation rules for MPO and MPO power meter results: the overall result is read straight from
 * the MPO result, and no wiremap is reported, so the base never touches copper data.
 */
using Sigma.Model.Data;
using Sigma.Model.ViewMind;
using Sigma.Model.Utilities;
namespace Sigma.Model.Mediator
{
    public class LabelingValidationForMPO : ABaseLabelingValidation
    {
        protected override ResultType protGetOverallTestResult(SigmaTestResult s)
        {
            return s.mpoTestResultFullManaged.overallResult;
        }

        protected override bool protHasWiremap()
        {
            return false;
        }
    }
}

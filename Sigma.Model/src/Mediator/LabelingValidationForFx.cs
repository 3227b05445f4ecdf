/*
 * Validation rules for results in the fiber summary: the overall result comes from
 * fiber_test_result_summary, and no wiremap is reported, so test data alone never leads to the
 * wiremap page.
 */
using Sigma.Model.Data;
using Sigma.Model.ViewMind;
namespace Sigma.Model.Mediator
{
    public class LabelingValidationForFx : ABaseLabelingValidation
    {

        protected override ResultType protGetOverallTestResult(SigmaTestResult s)
        {
            return s.fxTestResultFullManaged.fiber_test_result_summary.overallResult;
        }

        protected override bool protHasWiremap()
        {
            return false;
        }
    }
}

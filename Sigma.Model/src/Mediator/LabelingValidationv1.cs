/*
 * Validation rules for copper results: the overall result comes from the copper summary, and this
 * is the only rule set reporting a wiremap, so the base also reads ResultWireMap.
 */
using Sigma.Model.ViewMind;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.Mediator
{
    public class LabelingValidationv1 : ABaseLabelingValidation
    {
        protected override ResultType protGetOverallTestResult(SigmaTestResult s)
        {
            return s.cuTestResultFullManaged.SummaryResults.ResultOverAll;
        }

        protected override bool protHasWiremap()
        {
            return true;
        }
    }
}

/*
 * Bundles a wire-map result, a length unit and a test result as public fields.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Wiremap
{
    public class WireMapOperationInput
    {
        public WireMapResultManaged wireMapResult;
        public LengthUnit lengthUnit;
        public SigmaTestResult sigmaTestResult;
    }
}

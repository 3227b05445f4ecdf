/*
 * Fiber operation kinds numbered 0 to 4: autotest, three tools, and set reference.
 */
namespace Sigma.Model.Data
{
    public enum FiberTestType
    {
        FIBER_AUTOTEST,
        FIBER_NVP_TOOL,
        FIBER_PWRMTR_TOOL,
        FIBER_LENGTH_TOOL,
        FIBER_SET_REFERENCE
    }
}

/*
 * Autotest display mode: Undefined, or the fiber low or high wavelength.
 */
namespace Sigma.Model.ViewMind
{
    public enum AutotestDisplayType
    {
        Undefined,
        FiberWL_Lo,
        FiberWL_Hi,
    }
}

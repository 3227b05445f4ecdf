/*
 * Wavelength codes; WL_1310 is 0, so the codes don't follow numeric wavelength order.
 */
namespace Sigma.Model.Data
{
    public enum FiberWavelengthE
    {
        WL_1310 = 0,
        WL_1550,
        WL_850,
        WL_1300
    }
}

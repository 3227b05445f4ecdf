/*
 * Picks the low (0) or high (1) wavelength.
 */
namespace Sigma.Model.Data
{
    public enum WavelengthType
    {
        WvLow = + 0, 
        WvHigh = + 1, 
    }
}

/*
 * Coarser test groups whose numbering differs from TestType (COPPER is 1 here but 0 there), so a
 * cast between the two changes the meaning.
 */
namespace Sigma.Model.Data
{
    public enum TestTypeGroup
    {
        UNDEFINED = + 0, 
        COPPER = + 1, 
        FIBER = + 2, 
        MPO = + 3, 
        INSPECTION_PROBE = + 4, 
        POWER_METER = + 5, 
    }
}

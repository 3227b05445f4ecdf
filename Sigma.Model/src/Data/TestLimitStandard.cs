/*
 * Selects the ISO (0) or TIA (1) family of limit standards.
 */
namespace Sigma.Model.Data
{
    public enum TestLimitStandard
    {
        ISO = + 0, 
        TIA = + 1, 
    }
}

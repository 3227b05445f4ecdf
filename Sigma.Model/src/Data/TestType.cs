/*
 * Test kinds numbered 0 to 11, plus three alias names that reuse the values 1, 2 and 5.
 */
namespace Sigma.Model.Data
{
    public enum TestType
    {
        COPPER = + 0, 
        FIBER_SM = + 1, 
        FIBER_MM = + 2, 
        POWER_METER = + 3, 
        MPO = + 4, 
        INSPECTION_PROBE = + 5, 
        OTDR = + 6, 
        CM600 = + 7, 
        AXT = + 8, 
        OFDR = + 9, 
        MPO_POWER_METER = + 10, 
        UNDEFINED = + 11,
        /// <summary>
        /// An aliased value has two names, and Enum.ToString may return either one.
        /// </summary>
        FIBER_SMALL = FIBER_SM,
        FIBER_LARGE = FIBER_MM,
        PostInstallationInspection = INSPECTION_PROBE, 
    }
}

/*
 * Boot-up unit kind; UnitIsReady shares 0 with Undefined, so the two compare equal.
 */
namespace Sigma.Model.Data
{
    public enum UnitInfoOnBootUp
    {
        Undefined = + 0, 
        Copper = + 1, 
        Fiber = + 2, 
        MPO = + 3, 
        UnitIsReady = Undefined,
    }
}

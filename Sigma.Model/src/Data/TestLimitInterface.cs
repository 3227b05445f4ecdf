/*
 * Link kinds a limit applies to, stored in TestLimits.LimitInterface as 0 to 4.
 */
namespace Sigma.Model.Data
{
    public enum TestLimitInterface
    {
        LIMIT_CHANNEL = + 0, 
        LIMIT_LINK = + 1, 
        LIMIT_LINK_PL3 = + 2, 
        LIMIT_BASELINE = + 3, 
        LIMIT_CONNHW = + 4, 
    }
}

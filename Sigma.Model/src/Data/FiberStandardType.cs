/*
 * Fiber standard codes; Unspecified is 0, so it is the default value.
 */
namespace Sigma.Model.Data
{
    public enum FiberStandardType
    {
        Unspecified = 0,
        CH,
        T1,
        CH_LGT
    }
}

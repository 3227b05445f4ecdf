/*
 * Fiber mode: MMF is 0 and SMF is 1, so the default value is MMF.
 */
namespace Sigma.Model.Data
{
    public enum FiberCableType
    {
        MMF = 0,
        SMF
    }
}

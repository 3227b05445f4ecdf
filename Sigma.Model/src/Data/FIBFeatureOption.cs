/*
 * Fiber feature level with a single member valued 1; 0 matches no member.
 */
namespace Sigma.Model.Data
{
    public enum FIBFeatureOption
    {
        MM_MMEF_SM_MPO = 1
    }
}

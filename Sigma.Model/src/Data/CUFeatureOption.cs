/*
 * Copper feature levels numbered from 1, so 0 matches no member.
 */
namespace Sigma.Model.Data
{
    public enum CUFeatureOption
    {
        CU_350 = 1,
        CU_500 = 2,
        CU_2500 = 3,
    }
}

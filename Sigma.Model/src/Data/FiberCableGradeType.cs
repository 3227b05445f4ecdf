/*
 * Fiber grade codes 0 to 9, with Unspecified placed last at 10 rather than at 0.
 */
namespace Sigma.Model.Data
{
    public enum FiberCableGradeType
    {
        OM1_50 = 0,
        OM1_625,
        OM2_50,
        OM2_625,
        OM3,
        OM4,
        OM5,
        OS1,
        OS1a,
        OS2,
        Unspecified
    }
}

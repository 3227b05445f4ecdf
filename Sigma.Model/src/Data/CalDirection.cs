/*
 * Calibration direction; the values 0, 1 and 2 follow declaration order.
 */
namespace Sigma.Model.Data
{
    public enum CalDirection
    {
        SINGLE_DIRECTION,
        BI_DIRECTION,
        NO_DIRECTION
    }
}

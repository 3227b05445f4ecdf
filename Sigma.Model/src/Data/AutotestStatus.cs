/*
 * Two-state autotest outcome; Pass is 0 and Fail is 1 by default numbering.
 */
namespace Sigma.Model.Data
{
    public enum AutotestStatus
    {
        Pass,
        Fail
    }
}

/*
 * Calibration method by jumper count; OneJumper is 0 and ThreeJumper is 2.
 */
namespace Sigma.Model.Data
{
    public enum CalibMethod
    {
        OneJumper,
        TwoJumper,
        ThreeJumper
    }
}

/*
 * Measurement setup: single direction is 0, followed by two bidirectional steps, 1 and 2.
 */
namespace Sigma.Model.Data
{
    public enum FiberMeasConfig
    {
        SingleDirectional = 0,
        BiDirectional_Step1,
        BiDirectional_Step2
    }
}

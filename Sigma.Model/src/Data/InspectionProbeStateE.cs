/*
 * Inspection probe states, from Live at 0 through FreezeData at 4.
 */
namespace Sigma.Model.Data
{
    public enum InspectionProbeStateE
    {
        Live = 0,
        Test,
        Freeze,
        TestData,
        FreezeData
    }
}

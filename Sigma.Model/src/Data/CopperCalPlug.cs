/*
 * Six calibration plug steps (0 to 5), followed by the two reference steps (6 and 7).
 */
namespace Sigma.Model.Data
{
    public enum CopperCalPlug
    {
        CAL_PLUG1,
        CAL_PLUG2,
        CAL_PLUG3,
        CAL_PLUG4,
        CAL_PLUG5,
        CAL_PLUG6,
        SET_REFERENCE_TEST,
        SET_REFERENCE_PROCESS
    }
}

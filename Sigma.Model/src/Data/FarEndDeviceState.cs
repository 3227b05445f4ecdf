/*
 * Far-end unit states, from not present (0) to not responding (4).
 */
namespace Sigma.Model.Data
{
    public enum FarEndDeviceState
    {
        FAREND_NOT_PRESENT = 0,
        FAREND_OFF,
        FAREND_POWERING_ON,
        FAREND_CONNECTED,
        FAREND_NOT_RESPONDING
    }
}

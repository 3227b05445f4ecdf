/*
 * Byte-backed unit state; AtDataMenu is pinned to 5, which matches its position, so MPOFiberMap is
 * 6 and DEVICE_ERROR is 7.
 */
namespace Sigma.Model.Data
{
    public enum DeviceState : byte
    {
        Idle = 0,
        Autotest,
        SetRef,
        WiremapFromTools,
        ToolsLengthAndDelay,
        AtDataMenu = 5,
        MPOFiberMap,
        DEVICE_ERROR,
    };

}

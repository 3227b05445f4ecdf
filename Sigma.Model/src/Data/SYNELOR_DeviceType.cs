/*
 * Names the local (0) and remote (1) device sides; WorstPlot records one of them.
 */
namespace Sigma.Model.Data
{
    public enum SYNELOR_DeviceType
    {
        DEVICE_LOCAL = + 0, 
        DEVICE_REMOTE = + 1, 
    }
}

/*
 * Tells local from remote devices; DEVICE_LOCAL is 0, the default.
 */
namespace VELTELIX.Calibration.Model
{
    public enum SYNELOR_DeviceType
    {
        DEVICE_LOCAL,
        DEVICE_REMOTE
    }
}

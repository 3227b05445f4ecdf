/*
 * Holds a settable current DeviceState and a read-only last working DeviceState alongside it.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Unmanaged
{
    public interface IDeviceStateManager
    {
        DeviceState DeviceState
        {
            get; set;
        }
        
        DeviceState DeviceStateLastWorkingState
        {
            get;
        }
    }
}

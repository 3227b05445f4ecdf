/*
 * Near-end and far-end DeviceInfo, with the far end's presence state between them.
 */
namespace Sigma.Model.Data
{
    public struct DualDeviceInfo
    {
        public DeviceInfo nearEndDeviceInfo;

        public FarEndDeviceState farEndDeviceState;
        public DeviceInfo farEndDeviceInfo;
    }
}

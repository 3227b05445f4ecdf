/*
 * Byte values marking the near and far device.
 */
namespace Sigma.Model.Data
{
    public enum DeviceTypeNearFar : byte
    {
        Near = 0,
        Far = 1,
        /// <summary>
        /// Shares value 0 with Near.
        /// </summary>
        DEVICE_TYPE_NEAR = Near
    }
}

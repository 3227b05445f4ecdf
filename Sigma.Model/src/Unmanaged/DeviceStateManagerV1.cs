using Sigma.Model.Data;

namespace Sigma.Model.Unmanaged
{
    /// <summary>
    /// Keeps the current device state along with the most recent state that was not DEVICE_ERROR.
    /// </summary>
    public class DeviceStateManagerV1 : IDeviceStateManager
    {
        private DeviceState mdevstate;
        private DeviceState mdevstatelastworkingstate;

        /// <summary>
        /// Contains the current device state.
        /// When setting the current device state, you must also assign the last state WORKING value into mdevstatelastworkingstate
        /// </summary>
        public DeviceState DeviceState
        {
            get
            {
                return mdevstate;
            }
            set
            {
                mdevstate = value;
                // Setting DEVICE_ERROR leaves the last working state unchanged, so callers can
                // return to it after the error.
                if (value != DeviceState.DEVICE_ERROR)
                {
                    mdevstatelastworkingstate = value;
                }
            }
        }

        public DeviceState DeviceStateLastWorkingState
        {
            get { return mdevstatelastworkingstate; }
        }

    }
}

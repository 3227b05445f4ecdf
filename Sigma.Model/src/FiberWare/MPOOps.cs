/*
 * Bundles the MPO-related native calls and image drawing behind one instance API. FPGA init, light
 * source control, TX channel selection, fiber mapping, the power meter and the polarity check go
 * straight to FiberWarePinvoke. The two chart methods delegate to an MPOFiberImage built in the
 * constructor.
 */
using System.Drawing;
using Sigma.Model.Data;
using SigmaModel.Model.Imaging;
using Sigma.Model.Unmanaged;

namespace Sigma.Model.FiberWare
{
    public class MPOOps
    {
        MPOFiberImage mpo_img_processing;
        /// <summary>
        /// Static, so every MPOOps instance shares one flag. It holds the last value set through
        /// MPOLightSourcePower, not a state read back from hardware, and starts as false.
        /// </summary>
        static bool IsMPOLightsourceOn;

        public MPOOps(bool IsLocal)
        {
            mpo_img_processing = new MPOFiberImage(IsLocal);
        }

        public void initMPOFPGA()
        {
            FiberWarePinvoke.PerformMPOFpgaInit();
        }

        public void initFiberFPGA()
        {
            FiberWarePinvoke.PerformFiberFpgaInit();
        }

        public bool MPOLightSourcePower
        {
            set
            {
                // The flag is stored before the native call, so it still changes if that call
                // throws.
                IsMPOLightsourceOn = value;
                setMPOLightsourcePower(IsMPOLightsourceOn);
            }

            get
            {
                return IsMPOLightsourceOn;
            }
        }

        private void setMPOLightsourcePower(bool turnOn)
        {
            // Switching the light source on or off is done only by starting or stopping the native
            // MPO autotest.
            if (turnOn)
                FiberWarePinvoke.StartMPOAutotest();
            else
                FiberWarePinvoke.StopMPOAutotest();
        }

        public void setTXChannel(ZALRONEX.MPO.MPOChannel channel)
        {
            // Sends the bitwise complement truncated to 16 bits. For example, a channel value of
            // 0x0001 becomes int -2, then 0xFFFE once cast to ushort, so every bit is set except
            // that channel's.
            channel = (ZALRONEX.MPO.MPOChannel)~((int)channel);
            FiberWarePinvoke.SetMPOTxChannelStatus((ushort)channel);
        }

        public void performMPOFiberMap()
        {
            FiberWarePinvoke.PerformMPOFiberMap();
        }

        public System.Drawing.Image getMPOFiberMap(short[] connection_map, short[] reference_map, ZALRONEX.MPO.MPOChannel channel, Size size)
        {
            return mpo_img_processing.drawFiberMap(connection_map, reference_map, channel, size);
        }

        public System.Drawing.Image getLossChart(short[] loss, short limit, ZALRONEX.MPO.MPOChannel channel, Size size)
        {
            return mpo_img_processing.drawLossChart(loss, limit, channel, size);
        }

        public void startMPOPowerMeter()
        {
            FiberWarePinvoke.StartMPOPowerMeter();
        }

        public void stopMPOPowerMeter()
        {
            FiberWarePinvoke.StopMPOPowerMeter();
        }

        public void polarityCheck(bool IsChecked)
        {
            FiberWarePinvoke.enablePolarityCheck(IsChecked ? 1 : 0);
        }
    }
}

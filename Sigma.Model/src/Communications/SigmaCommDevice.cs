using System;
using System.Runtime.InteropServices;
using Sigma.Model.Data;
using Sigma.Model.FiberWare;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;

namespace Sigma.Model.Communications
{
    /// <summary>
    /// Message link to the far-end unit through the device library of the unit type (copper: the
    /// main library; fiber and MPO: the fiber library). A message travels as the serialized
    /// SigmaMsgData. While reception is off, received messages are left in the library.
    /// </summary>
    public class SigmaCommDevice : ISigmaComm
    {
        private readonly bool mIsCopper;
        private volatile bool mReceiveEnabled = true;

        public SigmaCommDevice(UnitInfoOnBootUp unitType)
        {
            mIsCopper = unitType == UnitInfoOnBootUp.Copper;
        }

        public void SendSigmaMessage(SigmaMsgData msg)
        {
            byte[] data = MemoryStreamHelper.GetArrayByteFromMemory<SigmaMsgData>(msg);
            if (mIsCopper)
                DalrovoWarePinvoke.sendSigmaCommMsg(data, (uint)data.Length);
            else
                FiberWareCommon.sendSigmaCommMsg(data, (uint)data.Length);
        }

        public SigmaMsgData GetSigmaMessage()
        {
            if (!mReceiveEnabled)
                return null;
            IntPtr pData;
            uint length;
            bool got = mIsCopper ? DalrovoWarePinvoke.getSigmaCommMsg(out pData, out length)
                                 : FiberWareCommon.getSigmaCommMsg(out pData, out length);
            if (!got || pData == IntPtr.Zero || length == 0)
                return null;
            byte[] data = new byte[length];
            Marshal.Copy(pData, data, 0, (int)length);
            return MemoryStreamHelper.GetObjectFromArrayByte<SigmaMsgData>(data);
        }

        public void SetReceiveStatus(bool enabled)
        {
            mReceiveEnabled = enabled;
        }

        public void FlushMessagesAndEnableNewRxReception()
        {
            if (mIsCopper)
                DalrovoWarePinvoke.flushSigmaCommMsg();
            else
                FiberWareCommon.flushSigmaCommMsg();
            mReceiveEnabled = true;
        }
    }
}

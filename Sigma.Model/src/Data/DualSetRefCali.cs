/*
 * Sequential-layout entry: a fixed 16-byte far-end serial number and a LinkProbeType.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DualSetRefCali
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chSerialNumber_DualFarEndUnit;
        public SYNELOR_ProbeType LinkProbeType;
    }
}

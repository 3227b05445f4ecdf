/*
 * Sequential-layout fixed buffer of 60000 data bytes plus a 100-byte trailing block, 60100 bytes
 * when marshalled; CharSet has no effect on byte arrays.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FeatureMapX
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60000)]
        public byte[] data;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] unusedBuffer;
    }
}

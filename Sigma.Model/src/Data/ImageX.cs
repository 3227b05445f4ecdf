using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ImageX
    {
        /// <summary>
        /// 14 bytes = identification char, major, minor, 10 data bytes; it must be read before data
        /// is parsed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] metaData;	//metadata for image parser consists identification char, major version, minor version and 10 bytes data

        /// <summary>
        /// 320 x 240 pixels x 4 bytes each = 307200 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 307200)]
        public byte[] data;		//320 * 240 * 4

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] unusedBuffer;
    }
}

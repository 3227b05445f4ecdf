/*
 * Native-layout record of one probe tip's active flag, name, scale and exposures.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct TipData
    {
        /// <summary>
        /// Reserves 50 bytes, yet only the first byte has a field; the other 49 are unnamed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 50)]
        public struct NameBuffer
        {
            public byte FixedElementField;
        }

        /// <summary>
        /// Marshalled as a four-byte Win32 BOOL, not as one byte.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool active;
        
        public NameBuffer name;
        
        public float umPerPixel;
        
        public float lowMagExpLive;
        
        public float lowMagExpStill;
        
        public float highMagExpLive;
        
        public float highMagExpStill;
    }
}

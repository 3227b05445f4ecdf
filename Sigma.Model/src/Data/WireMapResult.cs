/*
 * Native-layout wiremap result: a code, then eighteen 40-byte arrays for a shield and eight pins,
 * followed by the same nine with an R suffix. The marshalled size is 4 + 18 × 40 = 724 bytes, and
 * field order fixes each array's offset.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct WireMapResult
    {
        
        /// <summary>
        /// The enum marshals as a four-byte int at offset 0, so wmap_shield starts at 4.
        /// </summary>
        public WiremapCode wiremapCode;
        
        /// <summary>
        /// A default struct holds null arrays, so each one has to be allocated with 40 elements; a
        /// shorter embedded array makes marshalling to native memory throw.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_shield;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin1;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin2;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin3;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin4;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin5;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin6;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin7;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin8;
        
        /// <summary>
        /// The R-suffixed set starts at offset 4 + 9 × 40 = 364.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_shieldR;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin1R;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin2R;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin3R;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin4R;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin5R;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin6R;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin7R;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        public byte[] wmap_pin8R;
    }
}

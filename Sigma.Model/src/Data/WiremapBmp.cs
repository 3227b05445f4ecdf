/*
 * Bitmap header of width, height and resolution ints, followed by a fixed 41328-byte data buffer.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct WiremapBmp
    {
        
        public int bmp_width;
        
        public int bmp_height;
        
        public int bmp_resolution;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 41328)]
        public byte[] bmp_data;
    }
}

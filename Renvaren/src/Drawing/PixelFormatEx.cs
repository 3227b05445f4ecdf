namespace Renvaren.Drawing
{
    /// <summary>
    /// Enumerates pixel formats.
    /// </summary>
    public enum PixelFormatEx
    {
        /// <summary>
        /// The pixel format is 16 bits per pixel. The color information specifies 32,768
        /// shades of color, of which, 5 bits are reserved for blue, 5 bits for green, and
        /// 5 bits for red. The most significant bit is a sign bit. 
        /// </summary>
        Format16bppRgb555 = 135173,

        /// <summary>
        /// The pixel format is 16 bits per pixel. The color information specifies 65,536
        /// shades of color, of which, 5 bits are reserved for blue, 6 bits for green, and
        /// 5 bits for red. 
        /// </summary>
        Format16bppRgb565 = 135174,

        /// <summary>
        /// The pixel format is 24 bits per pixel. The color information specifies 16,777,216
        /// shades of color, of which, 8 bits are reserved for blue, 8 bits for green, and
        /// 8 bits for red. 
        /// </summary>
        Format24bppRgb = 137224,

        /// <summary>
        /// The pixel format is 32 bits per pixel. The color information specifies 16,777,216
        /// shades of color, of which, 8 bits are reserved for blue, 8 bits for green, and
        /// 8 bits for red. The remaining bits are not used. 
        /// </summary>
        Format32bppRgb = 139273,

        /// <summary>
        /// The pixel format is 32 bits per pixel. The color information specifies 16,777,216
        /// shades of color, of which, 8 bits are reserved for blue, 8 bits for green, and
        /// 8 bits for red. 
        /// </summary>
        Format32bppArgb = 2498570
    }
}

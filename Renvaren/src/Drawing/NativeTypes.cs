// Stand-in: the Win32 structures, the raster operation codes and the optional native blending
// helper that GraphicsEx, VirtualBitmap and the imaging primitives call; no file held them.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.Drawing
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public RECT(Rectangle rect)
            : this(rect.Left, rect.Top, rect.Right, rect.Bottom)
        {
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int x;
        public int y;

        public POINT(Point pt)
        {
            x = pt.X;
            y = pt.Y;
        }
    }

    /// <summary>
    /// Raster operation codes of BitBlt and StretchBlt.
    /// </summary>
    internal enum RopType : uint
    {
        SRCCOPY = 0x00CC0020,
        SRCPAINT = 0x00EE0086,
        SRCAND = 0x008800C6,
        SRCINVERT = 0x00660046,
        BLACKNESS = 0x00000042,
        WHITENESS = 0x00FF0062
    }

    /// <summary>
    /// Optional native implementation of the 16-bit blending loops. It is used only on Windows CE
    /// and only when its library is present; otherwise the callers run their managed loops.
    /// </summary>
    internal static class NativeHelper
    {
        private const string DllName = "Renvaren.Native.dll";
        private static int s_hasNative = -1;

        public static bool HasNative
        {
            get
            {
                if (s_hasNative < 0)
                {
                    s_hasNative = 0;
                    if (Renvaren.InteropServices.Helper.UnderCE)
                    {
                        try
                        {
                            Marshal.Prelink(typeof(NativeHelper).GetMethod("DrawAlphaBitmap16"));
                            Marshal.Prelink(typeof(NativeHelper).GetMethod("BlendVirtualBitmap16"));
                            s_hasNative = 1;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return s_hasNative == 1;
            }
        }

        [DllImport(DllName)]
        public static extern void DrawAlphaBitmap16(int dstStride, int srcStride, int dstHeight, IntPtr dstScan0, IntPtr srcScan0,
            ref RECT dstRect, ref RECT srcRect, bool colorKey, uint colorKeyValue);

        [DllImport(DllName)]
        public static extern void BlendVirtualBitmap16(int dstStride, int src1Stride, int src2Stride, IntPtr dstScan0, IntPtr src1Scan0, IntPtr src2Scan0,
            ref RECT dstRect, ref POINT srcPos1, ref POINT srcPos2, int opacity);
    }

    /// <summary>
    /// Color helpers.
    /// </summary>
    public static class ColorEx
    {
        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>The color with another alpha value.</summary>
        public static Color FromColor(int alpha, Color color)
        {
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }
    }
}

// Stand-in: the off-screen bitmap with directly addressable pixels that GraphicsEx,
// VirtualBackBuffer, BBCircleRegionDraw and the UIElements painting code use; no file held it.
// Written from those callers: the pixels live in memory this class allocates (from
// VirtualMemoryManager on Windows CE), a System.Drawing.Bitmap is laid over them, and the device
// context handed out by GetHdc belongs to that bitmap for the bitmap's whole life.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Renvaren.InteropServices;

namespace Renvaren.Drawing
{
    public class VirtualBitmap : IDisposable
    {
        /// <summary>
        /// How a corner template is mirrored by BlendRect: Normal as it is, Horizontal left to
        /// right, Vertical top to bottom, OppositeCorner both.
        /// </summary>
        public enum BlendMirroring
        {
            Normal,
            Horizontal,
            Vertical,
            OppositeCorner
        }

        private static readonly Dictionary<IntPtr, WeakReference> s_hdcMap = new Dictionary<IntPtr, WeakReference>();

        private int m_width;
        private int m_height;
        private int m_stride;
        private PixelFormat m_pixelFormat;
        private IntPtr m_scan0;
        private bool m_virtualMemory;
        private System.Drawing.Bitmap m_bitmap;
        private Graphics m_graphics;
        private IntPtr m_hdc;
        private bool m_disposed;

        /// <summary>
        /// A bitmap in the screen format: 16-bit RGB565 on Windows CE, 32-bit RGB elsewhere.
        /// </summary>
        public VirtualBitmap(int width, int height)
            : this(width, height, Helper.UnderCE ? PixelFormat.Format16bppRgb565 : PixelFormat.Format32bppRgb)
        {
        }

        public VirtualBitmap(int width, int height, PixelFormat pixelFormat)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("Bitmap width and height must be greater than zero.");

            // The GDI+ of Mono (libgdiplus) draws only into 32-bit bitmaps, so off Windows CE every
            // other format is kept as 32-bit RGB.
            if (!Helper.UnderCE && Image.GetPixelFormatSize(pixelFormat) != 32)
                pixelFormat = PixelFormat.Format32bppRgb;

            m_width = width;
            m_height = height;
            m_pixelFormat = pixelFormat;
            // Rows are DWORD aligned, as in a device independent bitmap.
            m_stride = ((width * Image.GetPixelFormatSize(pixelFormat) / 8) + 3) & ~3;

            uint size = (uint)(m_stride * height);
            if (Helper.UnderCE)
            {
                m_scan0 = VirtualMemoryManager.Instance.AllocMemory(size);
                m_virtualMemory = true;
            }
            else
            {
                m_scan0 = Marshal.AllocHGlobal((int)size);
                if (m_scan0 != IntPtr.Zero)
                    ZeroMemory(m_scan0, (int)size);
            }
            if (m_scan0 == IntPtr.Zero)
                throw new OutOfMemoryException("Unable to allocate bitmap memory.");

            m_bitmap = new System.Drawing.Bitmap(width, height, m_stride, pixelFormat, m_scan0);
        }

        ~VirtualBitmap()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_disposed)
                return;
            m_disposed = true;

            // The Graphics that owns the HDC was taken off the finalizer queue when the HDC was
            // handed out, so it is released here on both paths.
            if (m_graphics != null)
            {
                lock (s_hdcMap)
                    s_hdcMap.Remove(m_hdc);
                try
                {
                    m_graphics.ReleaseHdc(m_hdc);
                    m_graphics.Dispose();
                }
                catch (Exception)
                {
                }
                m_graphics = null;
                m_hdc = IntPtr.Zero;
            }
            if (disposing && m_bitmap != null)
                m_bitmap.Dispose();
            m_bitmap = null;

            if (m_scan0 != IntPtr.Zero)
            {
                if (m_virtualMemory)
                    VirtualMemoryManager.Instance.FreeMemory(m_scan0);
                else
                    Marshal.FreeHGlobal(m_scan0);
                m_scan0 = IntPtr.Zero;
            }
        }

        public int Width { get { return m_width; } }

        public int Height { get { return m_height; } }

        public Size Size { get { return new Size(m_width, m_height); } }

        /// <summary>Bytes per row.</summary>
        public int Stride { get { return m_stride; } }

        /// <summary>Address of the first pixel of the first row.</summary>
        public IntPtr Scan0 { get { return m_scan0; } }

        public PixelFormat PixelFormat { get { return m_pixelFormat; } }

        /// <summary>
        /// The device context of this bitmap. It stays valid until the bitmap is disposed and must
        /// not be released by the caller.
        /// </summary>
        public IntPtr GetHdc()
        {
            if (m_disposed)
                throw new ObjectDisposedException("VirtualBitmap");
            if (m_graphics == null)
            {
                m_graphics = Graphics.FromImage(m_bitmap);
                m_hdc = m_graphics.GetHdc();
                // A Graphics whose HDC is out may not be finalized on its own.
                GC.SuppressFinalize(m_graphics);
                lock (s_hdcMap)
                    s_hdcMap[m_hdc] = new WeakReference(this);
            }
            return m_hdc;
        }

        /// <summary>The bitmap whose HDC this is, or null.</summary>
        internal static VirtualBitmap FromHdc(IntPtr hdc)
        {
            WeakReference wr;
            lock (s_hdcMap)
            {
                if (hdc != IntPtr.Zero && s_hdcMap.TryGetValue(hdc, out wr))
                    return wr.Target as VirtualBitmap;
            }
            return null;
        }

        /// <summary>A new Graphics that draws into this bitmap; the caller disposes it.</summary>
        internal Graphics CreateGraphics()
        {
            return Graphics.FromHdc(GetHdc());
        }

        internal System.Drawing.Bitmap Bitmap { get { return m_bitmap; } }

        #region Blits
        public static bool BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int srcX, int srcY, uint rop)
        {
            if (Helper.UnderCE)
                return BitBltCE(hdcDest, x, y, width, height, hdcSrc, srcX, srcY, rop);
            return ManagedBlt(hdcDest, new Rectangle(x, y, width, height), hdcSrc, new Rectangle(srcX, srcY, width, height));
        }

        public static bool StretchBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int srcX, int srcY, int srcWidth, int srcHeight, uint rop)
        {
            if (Helper.UnderCE)
                return StretchBltCE(hdcDest, x, y, width, height, hdcSrc, srcX, srcY, srcWidth, srcHeight, rop);
            return ManagedBlt(hdcDest, new Rectangle(x, y, width, height), hdcSrc, new Rectangle(srcX, srcY, srcWidth, srcHeight));
        }

        /// <summary>
        /// Copy without a GDI: the source must be the HDC of a VirtualBitmap; the destination is
        /// drawn through a Graphics made from its HDC.
        /// </summary>
        private static bool ManagedBlt(IntPtr hdcDest, Rectangle destRect, IntPtr hdcSrc, Rectangle srcRect)
        {
            VirtualBitmap src = FromHdc(hdcSrc);
            if (src == null || hdcDest == IntPtr.Zero)
                return false;
            VirtualBitmap dst = FromHdc(hdcDest);
            if (dst != null && destRect.Size == srcRect.Size && dst.m_pixelFormat == src.m_pixelFormat && dst != src)
            {
                CopyPixels(src, srcRect, dst, destRect.Location);
                return true;
            }
            using (Graphics g = Graphics.FromHdc(hdcDest))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                if (destRect.Size == srcRect.Size)
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                if (dst == src)
                {
                    using (System.Drawing.Bitmap copy = src.m_bitmap.Clone(Rectangle.Intersect(srcRect, new Rectangle(0, 0, src.m_width, src.m_height)), src.m_pixelFormat))
                        g.DrawImage(copy, destRect, 0, 0, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel);
                }
                else
                    g.DrawImage(src.m_bitmap, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel);
            }
            return true;
        }

        /// <summary>Row by row copy between two bitmaps of one pixel format, clipped to both.</summary>
        private static unsafe void CopyPixels(VirtualBitmap src, Rectangle srcRect, VirtualBitmap dst, Point dstPos)
        {
            // Clip against the source, then against the destination, moving the other side along.
            if (srcRect.X < 0) { dstPos.X -= srcRect.X; srcRect.Width += srcRect.X; srcRect.X = 0; }
            if (srcRect.Y < 0) { dstPos.Y -= srcRect.Y; srcRect.Height += srcRect.Y; srcRect.Y = 0; }
            if (dstPos.X < 0) { srcRect.X -= dstPos.X; srcRect.Width += dstPos.X; dstPos.X = 0; }
            if (dstPos.Y < 0) { srcRect.Y -= dstPos.Y; srcRect.Height += dstPos.Y; dstPos.Y = 0; }
            int width = Math.Min(Math.Min(srcRect.Width, src.m_width - srcRect.X), dst.m_width - dstPos.X);
            int height = Math.Min(Math.Min(srcRect.Height, src.m_height - srcRect.Y), dst.m_height - dstPos.Y);
            if (width <= 0 || height <= 0)
                return;

            int bpp = Image.GetPixelFormatSize(src.m_pixelFormat) / 8;
            byte* s = (byte*)src.m_scan0 + srcRect.Y * src.m_stride + srcRect.X * bpp;
            byte* d = (byte*)dst.m_scan0 + dstPos.Y * dst.m_stride + dstPos.X * bpp;
            int bytes = width * bpp;
            for (int y = 0; y < height; y++)
            {
                for (int i = 0; i < bytes; i++)
                    d[i] = s[i];
                s += src.m_stride;
                d += dst.m_stride;
            }
        }
        #endregion

        /// <summary>
        /// Copies the area srcRect of what 'gr' shows into this bitmap at (dstX, dstY). Off Windows
        /// CE only a Graphics that draws into a VirtualBitmap (a back buffer) can be read.
        /// </summary>
        public void BlitFrom(Graphics gr, Rectangle srcRect, int dstX, int dstY)
        {
            VirtualBitmap src = gr.GetVirtualBackBufferImage();
            if (src != null && src != this)
            {
                if (src.m_pixelFormat == m_pixelFormat)
                    CopyPixels(src, srcRect, this, new Point(dstX, dstY));
                else
                    ManagedBlt(GetHdc(), new Rectangle(dstX, dstY, srcRect.Width, srcRect.Height), src.GetHdc(), srcRect);
                return;
            }
            if (Helper.UnderCE)
            {
                IntPtr hdcSrc = gr.GetHdc();
                try
                {
                    BitBltCE(GetHdc(), dstX, dstY, srcRect.Width, srcRect.Height, hdcSrc, srcRect.X, srcRect.Y, (uint)RopType.SRCCOPY);
                }
                finally
                {
                    gr.ReleaseHdc(hdcSrc);
                }
            }
        }

        #region Blending
        public void BlendRect(int x, int y, int width, int height, Color color)
        {
            BlendRect(new Rectangle(x, y, width, height), color);
        }

        /// <summary>Blends 'color' by its alpha over the rectangle.</summary>
        public unsafe void BlendRect(Rectangle rect, Color color)
        {
            rect.Intersect(new Rectangle(0, 0, m_width, m_height));
            uint alpha = color.A;
            if (rect.Width <= 0 || rect.Height <= 0 || alpha == 0)
                return;

            if (Image.GetPixelFormatSize(m_pixelFormat) == 16)
            {
                uint pixel16 = (uint)((color.R & 0xF8) << 8 | (color.G & 0xFC) << 3 | color.B >> 3);
                for (int y = rect.Top; y < rect.Bottom; y++)
                {
                    ushort* p = (ushort*)((byte*)m_scan0 + y * m_stride) + rect.X;
                    for (int i = 0; i < rect.Width; i++)
                        p[i] = DrawHelper.MakeAlpha16_16(alpha, pixel16, p[i]);
                }
            }
            else
            {
                uint argb = (uint)color.ToArgb();
                for (int y = rect.Top; y < rect.Bottom; y++)
                {
                    uint* p = (uint*)((byte*)m_scan0 + y * m_stride) + rect.X;
                    for (int i = 0; i < rect.Width; i++)
                        p[i] = Blend32(alpha, argb, p[i]);
                }
            }
        }

        /// <summary>
        /// Blends a 32-bit ARGB template over dstArea by its per pixel alpha. (srcX, srcY) is the
        /// position in the template, counted in the orientation 'mirroring' gives it, of the
        /// pixel drawn at the top left of dstArea.
        /// </summary>
        public unsafe void BlendRect(Rectangle dstArea, System.Drawing.Bitmap bmp, int srcX, int srcY, BlendMirroring mirroring)
        {
            Rectangle clipped = Rectangle.Intersect(dstArea, new Rectangle(0, 0, m_width, m_height));
            if (clipped.Width <= 0 || clipped.Height <= 0 || bmp == null)
                return;
            srcX += clipped.X - dstArea.X;
            srcY += clipped.Y - dstArea.Y;

            int bmpWidth = bmp.Width;
            int bmpHeight = bmp.Height;
            bool mirrorX = mirroring == BlendMirroring.Horizontal || mirroring == BlendMirroring.OppositeCorner;
            bool mirrorY = mirroring == BlendMirroring.Vertical || mirroring == BlendMirroring.OppositeCorner;
            bool is16 = Image.GetPixelFormatSize(m_pixelFormat) == 16;

            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmpWidth, bmpHeight), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int j = 0; j < clipped.Height; j++)
                {
                    int ty = srcY + j;
                    if (mirrorY)
                        ty = bmpHeight - 1 - ty;
                    if (ty < 0 || ty >= bmpHeight)
                        continue;
                    uint* srcRow = (uint*)((byte*)bd.Scan0 + ty * bd.Stride);
                    byte* dstRow = (byte*)m_scan0 + (clipped.Y + j) * m_stride;
                    for (int i = 0; i < clipped.Width; i++)
                    {
                        int tx = srcX + i;
                        if (mirrorX)
                            tx = bmpWidth - 1 - tx;
                        if (tx < 0 || tx >= bmpWidth)
                            continue;
                        uint pixel = srcRow[tx];
                        uint alpha = pixel >> 24;
                        if (alpha == 0)
                            continue;
                        int x = clipped.X + i;
                        if (is16)
                        {
                            ushort* p = (ushort*)dstRow + x;
                            *p = DrawHelper.MakeAlpha32_16(alpha, pixel, *p);
                        }
                        else
                        {
                            uint* p = (uint*)dstRow + x;
                            *p = Blend32(alpha, pixel, *p);
                        }
                    }
                }
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
        }

        /// <summary>Per channel: d + (s - d) * alpha / 255; the result is opaque.</summary>
        private static uint Blend32(uint alpha, uint s, uint d)
        {
            if (alpha >= 255)
                return s | 0xFF000000;
            int a = (int)alpha;
            int r = (int)((d >> 16) & 0xFF); r += ((int)((s >> 16) & 0xFF) - r) * a / 255;
            int g = (int)((d >> 8) & 0xFF); g += ((int)((s >> 8) & 0xFF) - g) * a / 255;
            int b = (int)(d & 0xFF); b += ((int)(s & 0xFF) - b) * a / 255;
            return 0xFF000000 | ((uint)r << 16) | ((uint)g << 8) | (uint)b;
        }
        #endregion

        private static unsafe void ZeroMemory(IntPtr ptr, int size)
        {
            byte* p = (byte*)ptr;
            for (int i = 0; i < size; i++)
                p[i] = 0;
        }

        [DllImport("coredll.dll", EntryPoint = "BitBlt")]
        private static extern bool BitBltCE(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int srcX, int srcY, uint rop);

        [DllImport("coredll.dll", EntryPoint = "StretchBlt")]
        private static extern bool StretchBltCE(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int srcX, int srcY, int srcWidth, int srcHeight, uint rop);
    }
}

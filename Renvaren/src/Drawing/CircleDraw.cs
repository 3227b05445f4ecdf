// Stand-in: the rounded corner helpers of the Renvaren drawing library and its screen Graphics
// holder, which the UIElements corner cache (ShapeDrawing.cs) and text measuring use; no file held
// them. Written from those callers.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Renvaren.Drawing
{
    public static class CircleDraw
    {
        /// <summary>
        /// For each RegionQuadrant (used as index), the pixels of a radius x radius square that lie
        /// outside the circle of that radius whose centre is the square's corner of that name.
        /// E.g. [BottomRight] is what a rounded top left corner cuts away.
        /// </summary>
        public static Region[] CalculateClipRegions(int radius)
        {
            Region[] regions = new Region[4];
            regions[(int)RegionQuadrant.BottomRight] = OutsideRegion(radius, true, true);
            regions[(int)RegionQuadrant.BottomLeft] = OutsideRegion(radius, false, true);
            regions[(int)RegionQuadrant.TopLeft] = OutsideRegion(radius, false, false);
            regions[(int)RegionQuadrant.TopRight] = OutsideRegion(radius, true, false);
            return regions;
        }

        private static Region OutsideRegion(int radius, bool centreRight, bool centreBottom)
        {
            Region region = new Region();
            region.MakeEmpty();
            double cx = centreRight ? radius : 0;
            double cy = centreBottom ? radius : 0;
            for (int y = 0; y < radius; y++)
            {
                double dy = Math.Abs(y + 0.5 - cy);
                double dx = (dy >= radius) ? 0 : Math.Sqrt((double)radius * radius - dy * dy);
                Rectangle row;
                if (centreRight)
                {
                    // Inside are the pixels whose centre is nearer than dx to the right edge.
                    int firstInside = (int)Math.Ceiling(radius - dx - 0.5);
                    row = new Rectangle(0, y, Math.Max(0, Math.Min(radius, firstInside)), 1);
                }
                else
                {
                    int firstOutside = (int)Math.Ceiling(dx - 0.5);
                    firstOutside = Math.Max(0, Math.Min(radius, firstOutside));
                    row = new Rectangle(firstOutside, y, radius - firstOutside, 1);
                }
                if (row.Width > 0)
                    region.Union(row);
            }
            return region;
        }

        /// <summary>
        /// A radius x radius 32-bit ARGB picture of a rounded top left corner: transparent outside
        /// the circle, a borderWidth wide ring of borderColor, backColor inside; the edges are
        /// anti-aliased. The other corners are drawn from it mirrored.
        /// </summary>
        public static unsafe Bitmap CreateCornerTemplateBmp(int radius, Color backColor, Color borderColor, int borderWidth)
        {
            if (radius <= 0)
                return null;
            Bitmap bmp = new Bitmap(radius, radius, PixelFormat.Format32bppArgb);
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, radius, radius), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                double inner = radius - Math.Max(0, borderWidth);
                for (int y = 0; y < radius; y++)
                {
                    uint* row = (uint*)((byte*)bd.Scan0 + y * bd.Stride);
                    for (int x = 0; x < radius; x++)
                    {
                        double dx = radius - (x + 0.5);
                        double dy = radius - (y + 0.5);
                        double d = Math.Sqrt(dx * dx + dy * dy);
                        double outerCover = Clamp(radius - d + 0.5);
                        double innerCover = Math.Min(outerCover, Clamp(inner - d + 0.5));
                        double ringCover = outerCover - innerCover;

                        double aBack = innerCover * backColor.A;
                        double aBorder = ringCover * borderColor.A;
                        double a = aBack + aBorder;
                        if (a <= 0)
                        {
                            row[x] = 0;
                            continue;
                        }
                        uint r = (uint)Math.Round((backColor.R * aBack + borderColor.R * aBorder) / a);
                        uint g = (uint)Math.Round((backColor.G * aBack + borderColor.G * aBorder) / a);
                        uint b = (uint)Math.Round((backColor.B * aBack + borderColor.B * aBorder) / a);
                        uint alpha = (uint)Math.Round(Math.Min(255.0, a));
                        row[x] = (alpha << 24) | (r << 16) | (g << 8) | b;
                    }
                }
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
            return bmp;
        }

        private static double Clamp(double v)
        {
            return v < 0 ? 0 : (v > 1 ? 1 : v);
        }
    }

    /// <summary>
    /// A Graphics for measuring when no control is at hand: on the screen's device context, or,
    /// where there is none to be had, on a one pixel bitmap.
    /// </summary>
    public class ScreenGraphics : IDisposable
    {
        private static bool s_noScreenDC;
        private IntPtr m_hdc;
        private Graphics m_graphics;
        private Bitmap m_bitmap;

        public ScreenGraphics()
        {
            if (!s_noScreenDC)
            {
                try
                {
                    m_hdc = DrawHelper.GetDC(IntPtr.Zero);
                    if (m_hdc != IntPtr.Zero)
                        m_graphics = Graphics.FromHdc(m_hdc);
                }
                catch (Exception)
                {
                    if (m_hdc == IntPtr.Zero)
                        s_noScreenDC = true;
                    else
                        ReleaseScreenDC();
                }
            }
            if (m_graphics == null)
            {
                m_bitmap = new Bitmap(1, 1);
                m_graphics = Graphics.FromImage(m_bitmap);
            }
        }

        public Graphics Graphics
        {
            get { return m_graphics; }
        }

        public void Dispose()
        {
            if (m_graphics != null)
                m_graphics.Dispose();
            m_graphics = null;
            ReleaseScreenDC();
            if (m_bitmap != null)
                m_bitmap.Dispose();
            m_bitmap = null;
        }

        private void ReleaseScreenDC()
        {
            if (m_hdc != IntPtr.Zero)
            {
                try
                {
                    DrawHelper.ReleaseDC(IntPtr.Zero, m_hdc);
                }
                catch (Exception)
                {
                }
                m_hdc = IntPtr.Zero;
            }
        }
    }
}

// Stand-in: the drawing helper behind GraphicsEx (image, gradient, arc and region drawing), which
// no file held; written from GraphicsEx's calls. On Windows CE, whose GDI draws no alpha channel,
// 32-bit ARGB images are blended into the back buffer's memory by the imaging primitives; elsewhere
// System.Drawing draws them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Renvaren.Drawing.Imaging;
using Renvaren.InteropServices;

namespace Renvaren.Drawing
{
    internal static class DrawHelper
    {
        /// <summary>Image -> whether it has visible alpha, filled as images are drawn.</summary>
        private static Hashtable s_alphaBitmaps = new Hashtable();
        private const int AlphaBitmapsCapacity = 256;

        [DllImport("coredll.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("coredll.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        internal static ushort MakeAlpha16_16(uint opacity, uint srcPixel, uint destPixel)
        {
            return AlphaImage32Primitives.MakeAlpha16_16(opacity, srcPixel, destPixel);
        }

        internal static ushort MakeAlpha32_16(uint opacity, uint srcPixel, uint destPixel)
        {
            return AlphaImage32Primitives.MakeAlpha32_16(opacity, srcPixel, destPixel);
        }

        /// <summary>Forgets which images were found to carry alpha.</summary>
        internal static void CollectAlphaBitmaps()
        {
            lock (s_alphaBitmaps)
                s_alphaBitmaps.Clear();
        }

        private static bool HasAlpha(Image image)
        {
            Bitmap bmp = image as Bitmap;
            if (bmp == null || (bmp.PixelFormat != PixelFormat.Format32bppArgb && bmp.PixelFormat != PixelFormat.Format32bppPArgb))
                return false;
            lock (s_alphaBitmaps)
            {
                object known = s_alphaBitmaps[bmp];
                if (known != null)
                    return (bool)known;
                if (s_alphaBitmaps.Count >= AlphaBitmapsCapacity)
                    s_alphaBitmaps.Clear();
                bool alpha = BitmapEx.HasAlphaChannel(bmp);
                s_alphaBitmaps[bmp] = alpha;
                return alpha;
            }
        }

        private static void Copy(IImagePrimitives draw, Rectangle destRect, Rectangle srcRect)
        {
            if (destRect.Size == srcRect.Size)
                draw.Copy(destRect.X, destRect.Y, srcRect);
            else
                draw.Copy(destRect, srcRect);
        }

        #region Images
        internal static void DrawImage(Graphics gr, Image image, Rectangle destRect, Rectangle srcRect, ImageAttributes imageAttr)
        {
            if (image == null || destRect.Width <= 0 || destRect.Height <= 0)
                return;
            if (Helper.UnderCE && HasAlpha(image))
            {
                VirtualBitmap vb = gr.GetVirtualBackBufferImage();
                if (vb != null && Image.GetPixelFormatSize(vb.PixelFormat) == 16)
                {
                    DrawImage(vb, image, destRect, srcRect, imageAttr);
                    return;
                }
                Bitmap bb = gr.GetBackBufferImage();
                if (bb != null && Image.GetPixelFormatSize(bb.PixelFormat) == 16)
                {
                    Bitmap src = (Bitmap)image;
                    BitmapData dstBD = bb.LockBits(new Rectangle(0, 0, bb.Width, bb.Height), ImageLockMode.ReadWrite, bb.PixelFormat);
                    BitmapData srcBD = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    try
                    {
                        Copy(AlphaImage32Primitives.GetAlphaImageDraw(dstBD, srcBD, imageAttr), destRect, srcRect);
                    }
                    finally
                    {
                        src.UnlockBits(srcBD);
                        bb.UnlockBits(dstBD);
                    }
                    return;
                }
            }
            IImagePrimitives draw = (imageAttr != null) ? (IImagePrimitives)new NormaiAttrImagePrimitives(gr, image, imageAttr) : new NormalImagePrimitives(gr, image);
            Copy(draw, destRect, srcRect);
        }

        internal static void DrawImage(VirtualBitmap dstImage, Image image, Rectangle destRect, Rectangle srcRect, ImageAttributes imageAttr)
        {
            if (image == null || destRect.Width <= 0 || destRect.Height <= 0)
                return;
            if (Image.GetPixelFormatSize(dstImage.PixelFormat) == 16 && HasAlpha(image))
            {
                Bitmap src = (Bitmap)image;
                BitmapData srcBD = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    Copy(AlphaImage32Primitives.GetAlphaImageDraw(dstImage, srcBD, imageAttr), destRect, srcRect);
                }
                finally
                {
                    src.UnlockBits(srcBD);
                }
                return;
            }
            using (Graphics gr = dstImage.CreateGraphics())
            {
                IImagePrimitives draw = (imageAttr != null) ? (IImagePrimitives)new NormaiAttrImagePrimitives(gr, image, imageAttr) : new NormalImagePrimitives(gr, image);
                Copy(draw, destRect, srcRect);
            }
        }

        /// <summary>
        /// Draws 'image' over destRect: the parts of the image before and after the repeat block
        /// (of repeatBlockSize, centred on repeatCenter; -1 means the image centre) keep their
        /// size at the edges, and the block is repeated to fill the rest. An axis with a block size
        /// of 0 is stretched. Only clipRectangle is painted.
        /// </summary>
        internal static void DrawImage(Graphics gr, Image image, Rectangle destRect, Rectangle clipRectangle, Size repeatBlockSize, Point repeatCenter, ImageAttributes imageAttr)
        {
            clipRectangle.Intersect(destRect);
            if (image == null || clipRectangle.Width <= 0 || clipRectangle.Height <= 0)
                return;

            List<Segment> xs = Segments(destRect.X, destRect.Width, image.Width, repeatBlockSize.Width, repeatCenter.X);
            List<Segment> ys = Segments(destRect.Y, destRect.Height, image.Height, repeatBlockSize.Height, repeatCenter.Y);

            IImagePrimitives draw = (imageAttr != null) ? (IImagePrimitives)new NormaiAttrImagePrimitives(gr, image, imageAttr) : new NormalImagePrimitives(gr, image);
            Region saveClip = gr.Clip;
            try
            {
                gr.SetClip(clipRectangle, CombineMode.Intersect);
                foreach (Segment y in ys)
                {
                    foreach (Segment x in xs)
                    {
                        Rectangle d = new Rectangle(x.Dst, y.Dst, x.DstLen, y.DstLen);
                        if (d.Width <= 0 || d.Height <= 0 || !d.IntersectsWith(clipRectangle))
                            continue;
                        Rectangle s = new Rectangle(x.Src, y.Src, x.SrcLen, y.SrcLen);
                        // A one pixel block repeated is a plain fill with that pixel's color.
                        if (s.Width == 1 && s.Height == 1 && d.Size != s.Size)
                            draw.Fill(Rectangle.Intersect(d, clipRectangle), s.X, s.Y);
                        else
                            Copy(draw, d, s);
                    }
                }
            }
            finally
            {
                gr.Clip = saveClip;
                saveClip.Dispose();
            }
        }

        private struct Segment
        {
            public int Dst, DstLen, Src, SrcLen;

            public Segment(int dst, int dstLen, int src, int srcLen)
            {
                Dst = dst; DstLen = dstLen; Src = src; SrcLen = srcLen;
            }
        }

        private static List<Segment> Segments(int dstPos, int dstLen, int imgLen, int block, int center)
        {
            List<Segment> segs = new List<Segment>();
            if (block <= 0 || block > imgLen || dstLen == imgLen)
            {
                segs.Add(new Segment(dstPos, dstLen, 0, imgLen));
                return segs;
            }
            if (center < 0)
                center = imgLen / 2;
            int blockStart = Math.Max(0, Math.Min(center - block / 2, imgLen - block));
            int head = blockStart;
            int tail = imgLen - blockStart - block;
            if (head + tail > dstLen)
            {
                segs.Add(new Segment(dstPos, dstLen, 0, imgLen));
                return segs;
            }
            segs.Add(new Segment(dstPos, head, 0, head));
            int mid = dstLen - head - tail;
            if (block == 1)
                segs.Add(new Segment(dstPos + head, mid, blockStart, 1));
            else
            {
                for (int p = 0; p < mid; p += block)
                {
                    int len = Math.Min(block, mid - p);
                    segs.Add(new Segment(dstPos + head + p, len, blockStart, len));
                }
            }
            segs.Add(new Segment(dstPos + dstLen - tail, tail, blockStart + block, tail));
            return segs;
        }

        /// <summary>Draws the image blended by 'opacity' (0 transparent .. 255 opaque).</summary>
        internal static void DrawImage(Graphics gr, Image image, Rectangle destRect, Rectangle srcRect, int opacity)
        {
            if (image == null || opacity <= 0)
                return;
            if (opacity >= 255)
            {
                DrawImage(gr, image, destRect, srcRect, (ImageAttributes)null);
                return;
            }
            if (Helper.UnderCE && image is Bitmap && Image.GetPixelFormatSize(image.PixelFormat) == 16)
            {
                VirtualBitmap vb = gr.GetVirtualBackBufferImage();
                if (vb != null && Image.GetPixelFormatSize(vb.PixelFormat) == 16)
                {
                    BitmapData dstBD = new BitmapData();
                    dstBD.Width = vb.Width;
                    dstBD.Height = vb.Height;
                    dstBD.Stride = vb.Stride;
                    dstBD.Scan0 = vb.Scan0;
                    dstBD.PixelFormat = vb.PixelFormat;
                    Bitmap src = (Bitmap)image;
                    BitmapData srcBD = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, src.PixelFormat);
                    try
                    {
                        Copy(new AlphaImage16Primitives(dstBD, srcBD, (uint)opacity), destRect, srcRect);
                    }
                    finally
                    {
                        src.UnlockBits(srcBD);
                    }
                    return;
                }
            }
            using (ImageAttributes attr = new ImageAttributes())
            {
                ColorMatrix cm = new ColorMatrix();
                cm.Matrix33 = opacity / 255f;
                attr.SetColorMatrix(cm);
                gr.DrawImage(image, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, attr);
            }
        }
        #endregion

        #region Gradient and blending
        /// <summary>
        /// Fills destRect with the gradient: StartColor at the start, the visible middle colors at
        /// their offsets (percent), EndColor at the end, along the fill direction.
        /// </summary>
        internal static void DrawGradient(Graphics gr, GradientColor gradientColor, Rectangle destRect)
        {
            if (gradientColor == null || destRect.Width <= 0 || destRect.Height <= 0 || !gradientColor.CanDraw)
                return;

            List<KeyValuePair<float, Color>> stops = new List<KeyValuePair<float, Color>>();
            stops.Add(new KeyValuePair<float, Color>(0f, gradientColor.StartColor));
            if (gradientColor.MiddleColor1 != Color.Transparent)
                stops.Add(new KeyValuePair<float, Color>(Clamp(gradientColor.MiddleColor1Offset), gradientColor.MiddleColor1));
            if (gradientColor.MiddleColor2 != Color.Transparent)
                stops.Add(new KeyValuePair<float, Color>(Clamp(gradientColor.MiddleColor2Offset), gradientColor.MiddleColor2));
            stops.Add(new KeyValuePair<float, Color>(1f, gradientColor.EndColor));
            // Stable sort by position, so middle colors given out of order still blend in order.
            for (int i = 1; i < stops.Count; i++)
                for (int j = i; j > 0 && stops[j - 1].Key > stops[j].Key; j--)
                {
                    KeyValuePair<float, Color> t = stops[j];
                    stops[j] = stops[j - 1];
                    stops[j - 1] = t;
                }

            bool horizontal = gradientColor.FillDirection == FillDirection.Horizontal;
            // The brush spans one pixel more at each end, so its tiling never shows at the edges.
            Rectangle brushRect = horizontal
                ? new Rectangle(destRect.X - 1, destRect.Y, destRect.Width + 2, destRect.Height)
                : new Rectangle(destRect.X, destRect.Y - 1, destRect.Width, destRect.Height + 2);
            using (LinearGradientBrush brush = new LinearGradientBrush(brushRect, gradientColor.StartColor, gradientColor.EndColor, horizontal ? 0f : 90f))
            {
                if (stops.Count > 2)
                {
                    ColorBlend blend = new ColorBlend(stops.Count);
                    for (int i = 0; i < stops.Count; i++)
                    {
                        blend.Positions[i] = stops[i].Key;
                        blend.Colors[i] = stops[i].Value;
                    }
                    blend.Positions[0] = 0f;
                    blend.Positions[stops.Count - 1] = 1f;
                    brush.InterpolationColors = blend;
                }
                gr.FillRectangle(brush, destRect);
            }
        }

        private static float Clamp(int percent)
        {
            return Math.Max(0, Math.Min(100, percent)) / 100f;
        }

        /// <summary>Blends 'c' by its alpha over the rectangle of the back buffer 'gr' draws into.</summary>
        internal static void BlendRectangle(Graphics gr, Rectangle rect, Color c)
        {
            VirtualBitmap vb = gr.GetVirtualBackBufferImage();
            if (vb != null)
            {
                vb.BlendRect(rect, c);
                return;
            }
            using (Brush b = new SolidBrush(c))
                gr.FillRectangle(b, rect);
        }
        #endregion

        #region Arcs, pies and regions
        internal static void DrawArcPie(Graphics gr, Brush brush, Pen pen, int x, int y, int width, int height, int startAngle, int sweepAngle, bool arc, bool closeOrInverted)
        {
            DrawArcPie(gr, brush, pen, (float)x, (float)y, (float)width, (float)height, (float)startAngle, (float)sweepAngle, arc, closeOrInverted);
        }

        /// <summary>
        /// arc: draws the arc with 'pen', closed by its chord when closeOrInverted is set.
        /// Otherwise fills the pie with 'brush', or, when closeOrInverted is set, the part of the
        /// pie's bounding box that lies outside the pie.
        /// </summary>
        internal static void DrawArcPie(Graphics gr, Brush brush, Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle, bool arc, bool closeOrInverted)
        {
            if (width <= 0 || height <= 0)
                return;
            using (GraphicsPath path = new GraphicsPath())
            {
                if (arc)
                {
                    path.AddArc(x, y, width, height, startAngle, sweepAngle);
                    if (closeOrInverted)
                        path.CloseFigure();
                    gr.DrawPath(pen, path);
                }
                else if (!closeOrInverted)
                {
                    path.AddPie(x, y, width, height, startAngle, sweepAngle);
                    gr.FillPath(brush, path);
                }
                else
                {
                    path.AddPie(x, y, width, height, startAngle, sweepAngle);
                    using (Region outside = new Region(path.GetBounds()))
                    {
                        outside.Exclude(path);
                        gr.FillRegion(brush, outside);
                    }
                }
            }
        }

        /// <summary>
        /// Points along the arc of the ellipse in (x, y, width, height) from startAngle over
        /// sweepAngle degrees (clockwise, 0 = 3 o'clock), about one every two pixels; with 'pie'
        /// the centre comes first.
        /// </summary>
        internal static Point[] ArcPiePoints(int x, int y, int width, int height, int startAngle, int sweepAngle, bool pie)
        {
            List<Point> pts = new List<Point>();
            double rx = width / 2.0;
            double ry = height / 2.0;
            double cx = x + rx;
            double cy = y + ry;
            if (pie)
                pts.Add(new Point((int)Math.Round(cx), (int)Math.Round(cy)));
            int steps = Math.Max(2, (int)(Math.Abs(sweepAngle) * Math.PI / 180.0 * Math.Max(rx, ry) / 2.0) + 1);
            for (int i = 0; i <= steps; i++)
            {
                double a = (startAngle + (double)sweepAngle * i / steps) * Math.PI / 180.0;
                Point p = new Point((int)Math.Round(cx + rx * Math.Cos(a)), (int)Math.Round(cy + ry * Math.Sin(a)));
                if (pts.Count == 0 || pts[pts.Count - 1] != p)
                    pts.Add(p);
            }
            return pts.ToArray();
        }

        /// <summary>
        /// Cuts from 'region' the part of the given corner of the box (x, y, width, height) that
        /// lies outside the ellipse in that box. The boxes GraphicsEx passes end one pixel before
        /// the inclusive far edge, so a box on the right or bottom is moved out by that pixel.
        /// </summary>
        internal static void RoundedRegion(Region region, int x, int y, int width, int height, RegionQuadrant quadrant)
        {
            int rw = width / 2;
            int rh = height / 2;
            if (quadrant == RegionQuadrant.TopRight || quadrant == RegionQuadrant.BottomRight)
                x++;
            if (quadrant == RegionQuadrant.BottomLeft || quadrant == RegionQuadrant.BottomRight)
                y++;
            Rectangle corner;
            switch (quadrant)
            {
                case RegionQuadrant.TopLeft: corner = new Rectangle(x, y, rw, rh); break;
                case RegionQuadrant.TopRight: corner = new Rectangle(x + width - rw, y, rw, rh); break;
                case RegionQuadrant.BottomRight: corner = new Rectangle(x + width - rw, y + height - rh, rw, rh); break;
                default: corner = new Rectangle(x, y + height - rh, rw, rh); break;
            }
            using (GraphicsPath ellipse = new GraphicsPath())
            {
                ellipse.AddEllipse(x, y, width, height);
                using (Region outside = new Region(corner))
                {
                    outside.Exclude(ellipse);
                    region.Exclude(outside);
                }
            }
        }
        #endregion
    }
}

/*
 * Extension and static helpers that draw images, two-image blends, gradients, rounded rectangles,
 * arcs, pies and aligned or measured text, mostly by normalizing arguments and forwarding to
 * DrawHelper and DrawTextHelper. VirtualBitmap images are copied with BitBlt or StretchBlt between
 * a device context taken from the Graphics and one taken from the image, while every Image
 * overload funnels into DrawHelper.DrawImage. Partial gradient draws recompute the edge colors of
 * the visible slice so that the slice matches the full gradient it was cut from. Overloads without
 * an explicit corner radius scale DefaultRoundedCornerRadius by the Graphics DPI, and CurrentDpi
 * caches the screen DPI on first read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;

using Renvaren.Drawing.Imaging;


namespace Renvaren.Drawing
{
	public static class GraphicsEx
    {
        /// <summary>
        /// Corner radius in 96-DPI units, used by every rounded-rectangle overload that takes no
        /// radius. Those overloads scale it by DpiX / 96, so 96 DPI gives 6, 192 DPI gives 12 and
        /// 120 DPI gives 7.5, truncated to 7. Because it is a mutable static field, changing it
        /// affects all later calls from any caller.
        /// </summary>
        public static int DefaultRoundedCornerRadius = 6;

        /// <summary>
        /// Cache for CurrentDpi; an empty Size means the DPI has not been read yet.
        /// </summary>
        private static Size m_currentDpi;

        /// <summary>
        /// Copies the whole image to (x, y) at its own size by delegating to the unscaled BitBlt
        /// overload with a source rectangle covering the image.
        /// </summary>
        public static void DrawImageEx(this Graphics gr, VirtualBitmap image, int x, int y)
        {
            DrawImageEx(gr, image, x, y, new Rectangle(0, 0, image.Width, image.Height));
        }

        /// <summary>
        /// Picks between an unscaled copy and a stretched copy. When the source and destination
        /// sizes are equal it uses the BitBlt overload; otherwise it stretches srcRect into
        /// destRect with StretchBlt.
        /// </summary>
        public static void DrawImageEx(this Graphics gr, VirtualBitmap image, Rectangle destRect, Rectangle srcRect)
        {
            // Only the sizes are compared; the positions of the two rectangles may differ and are
            // still honored by the BitBlt overload.
            if (srcRect.Width == destRect.Width && srcRect.Height == destRect.Height)
            {
                DrawImageEx(gr, image, destRect.Left, destRect.Top, srcRect);
                return;
            }
            // The Graphics HDC is held only for the blit. It is released in finally so the
            // Graphics becomes usable for normal drawing again even if the blit throws.
            IntPtr grHdc = gr.GetHdc();
            try
            {
                IntPtr imgHdc = image.GetHdc();
                VirtualBitmap.StretchBlt(grHdc, destRect.Left, destRect.Top, destRect.Width, destRect.Height, imgHdc, srcRect.Left, srcRect.Top, srcRect.Width, srcRect.Height, (uint)RopType.SRCCOPY);
            }
            finally
            {
                // Skips the release when GetHdc produced no handle.
                if (grHdc != IntPtr.Zero)
                    gr.ReleaseHdc(grHdc);
            }
        }

        /// <summary>
        /// Copies a srcRect-sized block of the image to (x, y) with no scaling. The width and
        /// height of srcRect give the size of both the source block and the destination area.
        /// </summary>
        public static void DrawImageEx(this Graphics gr, VirtualBitmap image, int x, int y, Rectangle srcRect)
        {
            IntPtr grHdc = gr.GetHdc();
            try
            {
                IntPtr imgHdc = image.GetHdc();
                VirtualBitmap.BitBlt(grHdc, x, y, srcRect.Width, srcRect.Height, imgHdc, srcRect.Left, srcRect.Top, (uint)RopType.SRCCOPY);
            }
            finally
            {
                if (grHdc != IntPtr.Zero)
                    gr.ReleaseHdc(grHdc);
            }
        }

		/// <summary>
		/// Blends two 16-bit RGB565 bitmaps into dstRect of a third bitmap at the given opacity.
		/// The source blocks start at srcPos1 and srcPos2 and have the size of dstRect. All
		/// arguments are validated before any pixel is touched. The native blender is used when
		/// NativeHelper reports it is available; otherwise a managed pointer loop combines each
		/// pixel pair with DrawHelper.MakeAlpha16_16.
		/// </summary>
		public static unsafe void DrawImageEx(VirtualBitmap dstImage, VirtualBitmap srcImage1, VirtualBitmap srcImage2, Rectangle dstRect, Point srcPos1, Point srcPos2, int opacity)
        {
            int dstHeight = dstRect.Height;
            int dstWidth = dstRect.Width;
            PixelFormat format = dstImage.PixelFormat;

            // The width and height of dstRect are also used as the extent of both source blocks,
            // which the next two checks test against each source's size.
            if (dstRect.Left < 0 || dstRect.Top < 0 || dstRect.Right > dstImage.Width || dstRect.Bottom > dstImage.Height)
                throw new System.ArgumentException("Destination rectangle must be within image dimensions");
            if (srcPos1.X < 0 || srcPos1.Y < 0 || srcPos1.X + dstWidth > srcImage1.Width || srcPos1.Y + dstHeight > srcImage1.Height)
                throw new System.ArgumentException("Source1 rectangle must be within image dimensions");
            if (srcPos2.X < 0 || srcPos2.Y < 0 || srcPos2.X + dstWidth > srcImage2.Width || srcPos2.Y + dstHeight > srcImage2.Height)
                throw new System.ArgumentException("Source2 rectangle must be within image dimensions");
            if (format != srcImage1.PixelFormat || format != srcImage2.PixelFormat)
                throw new System.ArgumentException("All bitmaps must have the some PixelFormat");
            // Both pointer paths assume 2-byte pixels, so any format other than RGB565 is rejected
            // even when all three formats agree.
            if (format != PixelFormat.Format16bppRgb565)
                throw new System.ArgumentException("Bitmaps must have 16 bits per pixel");

            if (NativeHelper.HasNative)
            {
                // The native call takes the rectangle and points as interop structs passed by
                // reference, together with the raw strides and scan pointers.
                RECT rc = new RECT(dstRect);
                POINT p1 = new POINT(srcPos1);
                POINT p2 = new POINT(srcPos2);

                NativeHelper.BlendVirtualBitmap16(dstImage.Stride, srcImage1.Stride, srcImage2.Stride, dstImage.Scan0, srcImage1.Scan0, srcImage2.Scan0, ref rc, ref p1, ref p2, opacity);
            }
            else
            {
                // Only the low 8 bits of opacity are used, so 300 becomes 44 and 256 becomes 0.
                uint alpha = (uint)opacity & 0xFF;
                // Stride is measured in bytes. Halving it gives the row length in ushort pixels,
                // which is the unit of the pointer arithmetic below.
                int dstInc = dstImage.Stride / 2;
                int src1Inc = srcImage1.Stride / 2;
                int src2Inc = srcImage2.Stride / 2;
                ushort* dstScan0 = (ushort*)dstImage.Scan0;
                ushort* src1Scan0 = (ushort*)srcImage1.Scan0;
                ushort* src2Scan0 = (ushort*)srcImage2.Scan0;

                // Moves each pointer to the first pixel of its block: row times row length plus
                // column. For example, a rectangle at (3, 2) with a 640-byte stride starts 2 * 320
                // + 3 = 643 pixels past Scan0.
                dstScan0 += dstRect.Y * dstInc + dstRect.X;
                src1Scan0 += srcPos1.Y * src1Inc + srcPos1.X;
                src2Scan0 += srcPos2.Y * src2Inc + srcPos2.X;

                // Within a row, x indexes pixels from the block's left edge. After each row, all
                // three pointers advance by a full row of their own bitmap, because the strides
                // can differ.
                for (int y = 0; y < dstHeight; y++)
                {
                    for (int x = 0; x < dstWidth; x++)
                    {
                        uint v1 = src1Scan0[x];
                        uint v2 = src2Scan0[x];
                        dstScan0[x] = DrawHelper.MakeAlpha16_16(alpha, v1, v2);
                    }

                    dstScan0 += dstInc;
                    src1Scan0 += src1Inc;
                    src2Scan0 += src2Inc;
                }
            }
		}

        /// <summary>
        /// Wraps the image's device context in a Graphics. Returns null when the image yields no
        /// HDC.
        /// </summary>
        public static Graphics FromVirtualImage(VirtualBitmap image)
        {
            IntPtr hdc = image.GetHdc();
            if (hdc != IntPtr.Zero)
                return Graphics.FromHdc(hdc);

            return null;
        }

        /// <summary>
        /// Scans every registered virtual back buffer and returns the first image bound to gr.
        /// Returns null when no buffer recognizes gr. The search order is whatever order the
        /// manager's dictionary enumerates its values.
        /// </summary>
        public static VirtualBitmap GetVirtualBackBufferImage(this Graphics gr)
        {
            foreach (VirtualBackBuffer backBuffer in VirtualBackBufferManager.BackBuffers.Values)
            {
                VirtualBitmap temp = backBuffer.GetImage(gr);	// This may not be in the list yet, so ignore any null values returned.
                if (temp != null)
                    return temp;
            }
            return null;
        }

        /// <summary>
        /// Read lazily from the screen device context, which GetDC returns for a null window
        /// handle, and then cached for the life of the process. It falls back to 96 x 96 when no DC
        /// is returned or when anything in the read throws.
        /// </summary>
        public static Size CurrentDpi
        {
            get
            {
                if (m_currentDpi.IsEmpty)
                {
                    // Desktop
                    try
                    {
                        IntPtr dc = DrawHelper.GetDC(IntPtr.Zero);
                        if (dc != IntPtr.Zero)
                        {
                            using (Graphics gr = Graphics.FromHdc(dc))
                            {
                                // DpiX and DpiY are floats and are truncated to whole numbers
                                // here.
                                m_currentDpi = new Size((int)gr.DpiX, (int)gr.DpiY);
                            }
                            DrawHelper.ReleaseDC(IntPtr.Zero, dc);
                        }
                        else
                        {
                            m_currentDpi = new Size(96, 96);
                        }
                    }
                    catch
                    {
                        m_currentDpi = new Size(96, 96);
                    }
                }

                return m_currentDpi;
            }
        }

        public static bool DrawFastStretchImage
        {
            get;
            set;
        }

        /// <summary>
        /// Draws the whole image unscaled at (x, y) through the five-argument overload with no
        /// ImageAttributes.
        /// </summary>
        public static void DrawImageEx(this Graphics gr, Image image, int x, int y)
        {
            DrawImageEx(gr, image, new Rectangle(x, y, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height), null);
        }

        public static void DrawImageEx(this Graphics gr, Image image, Rectangle destRect, Rectangle srcRect)
        {
            DrawImageEx(gr, image, destRect, srcRect, null);
        }

        /// <summary>
        /// The destination size is taken from srcRect, so the block is drawn at its own size with
        /// no scaling.
        /// </summary>
        public static void DrawImageEx(this Graphics gr, Image image, int x, int y, Rectangle srcRect)
        {
            DrawImageEx(gr, image, new Rectangle(x, y, srcRect.Width, srcRect.Height), srcRect, null);
        }

        public static void DrawImageEx(this Graphics gr, Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, ImageAttributes imageAttr)
        {
            DrawImageEx(gr, image, destRect, new Rectangle(srcX, srcY, srcWidth, srcHeight), imageAttr);
        }

        /// <summary>
        /// Every Graphics-based Image overload above ends here and is handed to
        /// DrawHelper.DrawImage unchanged.
        /// </summary>
        public static void DrawImageEx(this Graphics gr, Image image, Rectangle destRect, Rectangle srcRect, ImageAttributes imageAttr)
        {
            DrawHelper.DrawImage(gr, image, destRect, srcRect, imageAttr);
        }

        /// <summary>
        /// Same as the Graphics version, but draws onto a VirtualBitmap target.
        /// </summary>
        public static void DrawImageEx(VirtualBitmap dstImage, Image image, Rectangle destRect, Rectangle srcRect, ImageAttributes imageAttr)
        {
            DrawHelper.DrawImage(dstImage, image, destRect, srcRect, imageAttr);
        }

        /// <summary>
        /// Forwards a repeated-block draw of the image, limited to clipRectangle, to DrawHelper.
        /// Unlike its neighbors, it is named DrawImage rather than DrawImageEx.
        /// </summary>
        public static void DrawImage(this Graphics gr, Image image, Rectangle destRect, Rectangle clipRectangle, Size repeatBlockSize, Point repeatCenter, ImageAttributes imageAttr)
        {
            DrawHelper.DrawImage(gr, image, destRect, clipRectangle, repeatBlockSize, repeatCenter, imageAttr);
        }

        /// <summary>
        /// Draws the whole image unscaled with an opacity, using a separate DrawHelper.DrawImage
        /// overload from the ImageAttributes path.
        /// </summary>
        public static void DrawImageEx(this Graphics gr, Image image, int x, int y, int opacity)
        {
            DrawImageEx(gr, image, new Rectangle(x, y, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height), opacity);
        }

        public static void DrawImageEx(this Graphics gr, Image image, Rectangle destRect, Rectangle srcRect, int opacity)
        {
            DrawHelper.DrawImage(gr, image, destRect, srcRect, opacity);
        }


        public static void DrawGradient(this Graphics gr, GradientColor gradientColor, Rectangle destRect)
        {
            DrawHelper.DrawGradient(gr, gradientColor, destRect);
        }

        /// <summary>
        /// srcRect is the full area the gradient spans and destRect is the slice being drawn. When
        /// the slice differs along the fill axis, a new GradientColor is built whose colors equal
        /// the full gradient's colors at the slice edges. Only the axis of the fill direction is
        /// compared; a horizontal gradient ignores Y and Height.
        /// </summary>
        public static void DrawGradient(this Graphics gr, GradientColor gradientColor, Rectangle destRect, Rectangle srcRect)
        {
            if (gradientColor.FillDirection == FillDirection.Horizontal)
            {
                if (destRect.X != srcRect.X || destRect.Width != srcRect.Width)
                    gradientColor = GetGradientPortion(gradientColor, destRect.X, srcRect.X, destRect.Width, srcRect.Width);
            }
            else
            {
                if (destRect.Y != srcRect.Y || destRect.Height != srcRect.Height)
                    gradientColor = GetGradientPortion(gradientColor, destRect.Y, srcRect.Y, destRect.Height, srcRect.Height);
            }

            DrawHelper.DrawGradient(gr, gradientColor, destRect);
        }

        public static void DrawVistaGradient(this Graphics gr, Color color, Rectangle destRect)
        {
            DrawVistaGradient(gr, color, destRect, FillDirection.Vertical);
        }

        /// <summary>
        /// Builds the gradient from one color and a direction with the GradientColor constructor,
        /// then draws it over all of destRect.
        /// </summary>
        public static void DrawVistaGradient(this Graphics gr, Color color, Rectangle destRect, FillDirection fillDirection)
        {
            GradientColor grColor = new GradientColor(color, fillDirection);
            DrawGradient(gr, grColor, destRect);
        }

        /// <summary>
        /// Computes the colors of a gradient slice. Positions are along one axis and relative to
        /// srcX. Each middle color becomes a pixel position from its percent offset. A middle color
        /// that falls strictly inside the slice is kept, with its offset re-expressed as a percent
        /// of the slice width. The slice's start and end colors are interpolated within the segment
        /// of the full gradient that contains each edge.
        /// </summary>
        private static GradientColor GetGradientPortion(GradientColor gradientColor, int destX, int srcX, int destWidth, int srcWidth)
        {
            GradientColor renderColor = new GradientColor(gradientColor.FillDirection);

            Color mc1 = gradientColor.MiddleColor1;
            Color mc2 = gradientColor.MiddleColor2;
            int mco1 = gradientColor.MiddleColor1Offset;
            int mco2 = gradientColor.MiddleColor2Offset;
            // True when at least one middle color is set. A lone middle color is then copied into
            // both slots, so both positions refer to the same stop.
            bool noTransparent = (mc1 != Color.Transparent) || (mc2 != Color.Transparent);

            if (noTransparent)
            {
                //-- get first the middle color with offset lower
                if (mc1 == Color.Transparent)
                {
                    mc1 = mc2;
                    mco1 = mco2;
                }

                //-- get last the middle color with offset bigger
                if (mc2 == Color.Transparent)
                {
                    mc2 = mc1;
                    mco2 = mco1;
                }
            }

            // Percent to pixels with integer truncation: srcWidth 200 at 50% gives 100, and
            // srcWidth 199 at 50% gives 99. int.MinValue marks an absent stop, which makes every
            // "destStart < mcoPos" test false and every "mcoPos >= 0" test fail.
            int mcoPos1 = (mc1 != Color.Transparent) ? (srcWidth * mco1 / 100) : int.MinValue;
            int mcoPos2 = (mc2 != Color.Transparent) ? (srcWidth * mco2 / 100) : int.MinValue;

            // destStart and destEnd are the slice edges measured from the start of the full
            // gradient.
            int destStart = destX - srcX;
            int destEnd = destStart + destWidth;

            //-- get first the middle color with offset lower
            if (destStart < mcoPos1 && destEnd > mcoPos1)
            {
                renderColor.MiddleColor1 = mc1;
                // Example: srcWidth 200 with a stop at 100, and a slice from 50 to 150 (width
                // 100). The stop lies inside the slice, so its new offset is round(50 * 100 / 100)
                // = 50.
                renderColor.MiddleColor1Offset = (int)Math.Round((float)(mcoPos1 - destStart) * 100 / (float)destWidth);
            }

            //-- get last the middle color with offset bigger
            if (destStart < mcoPos2 && destEnd > mcoPos2)
            {
                renderColor.MiddleColor2 = mc2;
                renderColor.MiddleColor2Offset = (int)Math.Round((float)(mcoPos2 - destStart) * 100 / (float)destWidth);
            }

            // Finds the segment that contains the slice's start edge. The segment starts at the
            // start color or at the last stop at or before destStart, and start is the absolute
            // position of that segment's beginning.
            Color startColor = gradientColor.StartColor;
            int start = srcX;
            if (mcoPos2 >= 0 && destStart >= mcoPos2)
            {
                startColor = mc2;
                start += mcoPos2;
            }
            else if (mcoPos1 >= 0 && destStart >= mcoPos1)
            {
                startColor = mc1;
                start += mcoPos1;
            }
            
            Color endColor = gradientColor.EndColor;
            int offset = start - srcX;
            // Chooses the segment's ending color and its length. With no stops, the segment is the
            // whole gradient: endColor is EndColor and the length is srcWidth.
            if (destStart < mcoPos1)
            {
                endColor = mc1;
                offset = mcoPos1;
            }
            else if (destStart < mcoPos2)
            {
                endColor = mc2;
                offset = mcoPos2 - offset;
            }
            else
                offset = srcWidth - offset;
	        // Fraction of the way into the segment. Example: no middle stops, srcX 0, srcWidth 200
	        // and destX 50 give 0.25, so the slice starts a quarter of the way from StartColor to
	        // EndColor.
	        float portion = (float)(destX - start)/(float)offset;
	        renderColor.StartColor = GetGradientColor(startColor, endColor, portion);


            // Repeats the segment search for the end edge. Here the tests use > and <= instead of
            // >= and <, so an edge exactly on a stop uses the segment that ends at that stop.
            // Example: a single stop at 100 of 200 and destEnd 150 give the segment 100..200 and a
            // portion of 0.5 between the middle color and EndColor.
            startColor = gradientColor.StartColor;
            start = srcX;
            if (mcoPos2 >= 0 && destEnd > mcoPos2)
            {
                startColor = mc2;
                start += mcoPos2;
            }
            else if (mcoPos1 >= 0 && destEnd > mcoPos1)
            {
                startColor = mc1;
                start += mcoPos1;
            }
            
            endColor = gradientColor.EndColor;
            offset = start - srcX;
            if (destEnd <= mcoPos1)
            {
                endColor = mc1;
                offset = mcoPos1;
            }
            else if (destEnd <= mcoPos2)
            {
                endColor = mc2;
                offset = mcoPos2 - offset;
            }
            else
                offset = srcWidth - offset;
            portion = (float)(destX + destWidth - start) / (float)offset;
            renderColor.EndColor = GetGradientColor(startColor, endColor, portion);

            return renderColor;
        }

        /// <summary>
        /// Linear per-channel interpolation: start + (end - start) * offset, truncated to a byte.
        /// For example, R 0 to 200 at 0.25 gives 50. Alpha is not carried, so the result is always
        /// opaque.
        /// </summary>
        private static Color GetGradientColor(Color startColor, Color endColor, float offset)
        {
            int rEnd = endColor.R - startColor.R;
            int gEnd = endColor.G - startColor.G;
            int bEnd = endColor.B - startColor.B;
            
            return Color.FromArgb((byte)(startColor.R + rEnd * offset), (byte)(startColor.G + gEnd * offset), (byte)(startColor.B + bEnd * offset));
        }

        /// <summary>
        /// The overloads without a radius use DefaultRoundedCornerRadius scaled by DpiX / 96; the
        /// overloads without an inverted flag pass false.
        /// </summary>
        public static void FillRoundedRectangle(this Graphics gr, Brush brush, Rectangle rect, RoundedCornerStyles corners)
        {
            FillRoundedRectangle(gr, brush, rect.X, rect.Y, rect.Width, rect.Height, corners);
        }

        public static void FillRoundedRectangle(this Graphics gr, Brush brush, Rectangle rect, int radius, RoundedCornerStyles corners)
        {
            FillRoundedRectangle(gr, brush, rect.X, rect.Y, rect.Width, rect.Height, radius, corners);
        }

        public static void FillRoundedRectangle(this Graphics gr, Brush brush, int x, int y, int width, int height, RoundedCornerStyles corners)
        {
            FillRoundedRectangle(gr, brush, x, y, width, height, corners, false);
        }

        public static void FillRoundedRectangle(this Graphics gr, Brush brush, int x, int y, int width, int height, RoundedCornerStyles corners, bool inverted)
        {
            FillRoundedRectangle(gr, brush, x, y, width, height, (int)((gr.DpiX / 96) * DefaultRoundedCornerRadius), corners, inverted);
        }

        public static void FillRoundedRectangle(this Graphics gr, Brush brush, int x, int y, int width, int height, int radius, RoundedCornerStyles corners)
        {
            FillRoundedRectangle(gr, brush, x, y, width, height, radius, corners, false);
        }

        /// <summary>
        /// Clips to the rectangle, intersected with the existing clip, and then paints each
        /// selected corner as an ellipse or, when inverted, as a quarter pie passed to FillPie with
        /// its inverted flag. In the normal case, top, middle and bottom bands fill the rest, with
        /// each band shortened beside a rounded corner. In inverted mode the bands are skipped, so
        /// only the corner shapes are painted. The original clip is restored at the end.
        /// </summary>
        public static void FillRoundedRectangle(this Graphics gr, Brush brush, int x, int y, int width, int height, int radius, RoundedCornerStyles corners, bool inverted)
        {
            if (corners == RoundedCornerStyles.None)
            {
                // avoid the usage of raster operation as the geometrically user defined radius might not equal the image size
                gr.FillRectangle(brush, x, y, width - 1, height - 1);
                return;
            }

            // diameterSmall caps the band height at half the rectangle height. For example, radius
            // 6 and height 10 give bands 5 high, so the top and bottom bands meet without
            // overlapping.
            int diameter = radius * 2;
            int diameterHeight = height / 2;
            int diameterSmall = (radius < diameterHeight) ? radius : diameterHeight;
            
            // The Clip getter returns a new Region, so disposing it at the end of this block
            // leaves the Graphics unaffected; it is also reassigned as the clip before disposal.
            using (Region saveClip = gr.Clip)
            {
                using (Region itemClip = new Region(new Rectangle(x, y, width, height)))
                {
                    // Intersecting with the saved clip keeps any clipping the caller had already
                    // set, while stopping corner ellipses from spilling outside the rectangle.
                    itemClip.Intersect(saveClip);
                    gr.Clip = itemClip;

                    Rectangle base2 = new Rectangle(x, y, width, diameterSmall);
                    // fill top
                    if ((corners & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft)
                    {
                        // A full ellipse is filled at the corner. The clip removes what falls
                        // outside the rectangle, and the bands cover the inner three quarters, so
                        // only the rounded corner edge shows. The quarter angles used are 180 for
                        // top-left, 270 for top-right, 90 for bottom-left and 0 for bottom-right.
                        Rectangle arc = new Rectangle(x, y, diameter - 1, diameter - 1);
                        if (inverted)
                            FillPie(gr, brush, arc.X, arc.Y, arc.Width, arc.Height, 180, 90, true);
                        else
                            gr.FillEllipse(brush, arc);
                        // Shortens the top band by the radius on this side so it does not repaint
                        // the square corner outside the arc.
                        base2.X += radius;
                        base2.Width -= radius;
                    }

                    if ((corners & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight)
                    {
                        Rectangle arc = new Rectangle(x + width - diameter, y, diameter - 1, diameter - 1);
                        if (inverted)
                            FillPie(gr, brush, arc.X, arc.Y, arc.Width, arc.Height, 270, 90, true);
                        else
                            gr.FillEllipse(brush, arc);
                        base2.Width -= radius;
                    }

                    if (!inverted)
                    {
                        gr.FillRectangle(brush, base2);

                        //-- fill middle part
                        if (diameter < height)
                            gr.FillRectangle(brush, x, y + radius, width, height - diameter);
                    }

                    base2 = new Rectangle(x, y + height - diameterSmall, width, diameterSmall);

                    //-- fill bottom
                    if ((corners & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft)
                    {
                        Rectangle arc = new Rectangle(x, y + height - diameter, diameter - 1, diameter - 1);
                        if (inverted)
                            FillPie(gr, brush, arc.X, arc.Y, arc.Width, arc.Height, 90, 90, true);
                        else
                            gr.FillEllipse(brush, arc);
                        base2.X += radius;
                        base2.Width -= radius;
                    }
                    if ((corners & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight)
                    {
                        Rectangle arc = new Rectangle(x + width - diameter, y + height - diameter, diameter - 1, diameter - 1);
                        if (inverted)
                            FillPie(gr, brush, arc.X, arc.Y, arc.Width, arc.Height, 0, 90, true);
                        else
                            gr.FillEllipse(brush, arc);
                        base2.Width -= radius;
                    }
                    if (!inverted)
                        gr.FillRectangle(brush, base2);
                }
                gr.Clip = saveClip;
            }
        }

        public static void DrawRoundedRectangle(this Graphics gr, Pen pen, Rectangle rect, RoundedCornerStyles corners)
        {
            DrawRoundedRectangle(gr, pen, rect.X, rect.Y, rect.Width, rect.Height, corners);
        }

        public static void DrawRoundedRectangle(this Graphics gr, Pen pen, Rectangle rect, int radius, RoundedCornerStyles corners)
        {
            DrawRoundedRectangle(gr, pen, rect.X, rect.Y, rect.Width, rect.Height, radius, corners);
        }

        public static void DrawRoundedRectangle(this Graphics gr, Pen pen, int x, int y, int width, int height, RoundedCornerStyles corners)
        {
            DrawRoundedRectangle(gr, pen, x, y, width, height, (int)((gr.DpiX / 96) * DefaultRoundedCornerRadius), corners);
        }

        /// <summary>
        /// Shrinks width and height by one because a GDI+ outline covers one pixel more than the
        /// size it is given. Each selected corner draws a full ellipse clipped to a box around its
        /// quarter, widened by half the pen width so a thick stroke is not cut. Straight lines join
        /// the corners, with the vertical sides starting and ending one radius from any rounded
        /// corner.
        /// </summary>
        public static void DrawRoundedRectangle(this Graphics gr, Pen pen, int x, int y, int width, int height, int radius, RoundedCornerStyles corners)
        {
            width--;
            height--;

            if (corners == RoundedCornerStyles.None)
            {
                gr.DrawRectangle(pen, x, y, width, height);
                return;
            }

            bool topLeft = (corners & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft;
            bool topRight = (corners & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight;
            bool bottomLeft = (corners & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft;
            bool bottomRight = (corners & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight;

            // Pen offsets for a 1-pixel pen: penWidth2 0, topOffset 0, bottomOffset 1. For a
            // 2-pixel pen: penWidth2 1, topOffset 1, bottomOffset 0. These shift the arcs by a
            // pixel so they meet the straight lines.
            int penWidth2 = (int)pen.Width / 2;
            int topOffset = 1 - (int)pen.Width % 2;
            int bottomOffset = (pen.Width <= 1f) ? 1 : 0;
            int diameter = radius * 2;

            using (Region saveClip = gr.Clip)
            {
                Rectangle baseLine = new Rectangle(x, y, width, radius);
                if (topLeft)
                {
                    Rectangle arc = new Rectangle(x - topOffset, y - topOffset, diameter - 1, diameter - 1);
                    // The clip box covers only this corner's quarter plus pen overhang, so the
                    // other three quarters of the full ellipse are not drawn. Right- and
                    // bottom-side boxes extend 2 * penWidth2 outward, while left- and top-side
                    // boxes start penWidth2 before the edge.
                    Rectangle clipRect = new Rectangle(x - penWidth2, y - penWidth2, radius + penWidth2 + 1, radius + penWidth2 + 1);
                    using (Region arcClip = new Region(clipRect))
                    {
                        arcClip.Intersect(saveClip);
                        gr.Clip = arcClip;
                        gr.DrawEllipse(pen, arc);
                    }
                    gr.Clip = saveClip;
                    baseLine.X += radius;
                    baseLine.Width -= radius;
                }

                if (topRight)
                {
                    Rectangle arc = new Rectangle(x + width - diameter + bottomOffset, y - topOffset, diameter - 1, diameter - 1);
                    Rectangle clipRect = new Rectangle(x + width - radius, y - penWidth2, radius + 2 * penWidth2 + 1, radius + penWidth2 + 1);
                    using (Region arcClip = new Region(clipRect))
                    {
                        arcClip.Intersect(saveClip);
                        gr.Clip = arcClip;
                        gr.DrawEllipse(pen, arc);
                    }
                    gr.Clip = saveClip;
                    baseLine.Width -= radius;
                }

                // The top edge spans only the part between any rounded corners, as narrowed by the
                // baseLine adjustments above.
                gr.DrawLine(pen, baseLine.X, baseLine.Y, baseLine.Right, baseLine.Y);
                // With a rounded bottom corner the side ends at y + height + radius - diameter,
                // which is y + height - radius.
                gr.DrawLine(pen, x, y + (topLeft ? radius : 0), x, y + height + (bottomLeft ? radius - diameter : 0));
                gr.DrawLine(pen, x + width, y + (topRight ? radius : 0), x + width, y + height + (bottomRight ? radius - diameter : 0));

                baseLine = new Rectangle(x, y + height - radius, width, radius);
                if (bottomLeft)
                {
                    Rectangle arc = new Rectangle(x  - topOffset, y + height - diameter + bottomOffset, diameter - 1, diameter - 1);
                    Rectangle clipRect = new Rectangle(x - penWidth2, y + height - radius, radius + penWidth2 + 1, radius + 2 * penWidth2 + 1);
                    using (Region arcClip = new Region(clipRect))
                    {
                        arcClip.Intersect(saveClip);
                        gr.Clip = arcClip;
                        gr.DrawEllipse(pen, arc);
                    }
                    gr.Clip = saveClip;
                    baseLine.X += radius;
                    baseLine.Width -= radius;
                }

                if (bottomRight)
                {
                    Rectangle arc = new Rectangle(x + width - diameter + bottomOffset, y + height - diameter + bottomOffset, diameter - 1, diameter - 1);
                    Rectangle clipRect = new Rectangle(x + width - radius, y + height - radius, radius + 2 * penWidth2 + 1, radius + 2 * penWidth2 + 1);
                    using (Region arcClip = new Region(clipRect))
                    {
                        arcClip.Intersect(saveClip);
                        gr.Clip = arcClip;
                        gr.DrawEllipse(pen, arc);
                    }
                    gr.Clip = saveClip;
                    baseLine.Width -= radius;
                }

                // baseLine.Bottom is y + height (already reduced by one), so the bottom edge lies
                // on the last row of the outline.
                gr.DrawLine(pen, baseLine.X, baseLine.Bottom, baseLine.Right, baseLine.Bottom);
            }
        }

        /// <summary>
        /// On Windows CE the blend goes through DrawHelper.BlendRectangle. Elsewhere a SolidBrush
        /// of c is filled, and GDI+ applies the color's alpha when filling.
        /// </summary>
        public static void BlendRectangle(this Graphics gr, Rectangle rect, Color c)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                DrawHelper.BlendRectangle(gr, rect, c);
            else using (Brush b = new SolidBrush(c)) 
                    gr.FillRectangle(b, rect);
        }

        public static Size MeasureStringEx(this Graphics gr, String text, Font font)
        {
            return DrawTextHelper.MeasureString(gr, text, font);
        }

        public static void DrawStringEx(this Graphics gr, string s, Font font, Brush brush, float x, float y)
        {
            DrawTextHelper.DrawString(gr, s, font, brush, x, y);
        }

        /// <summary>
        /// Measures with wrapping at maxWidth, no right-to-left wrapping and a scale factor of 1 x
        /// 1.
        /// </summary>
        public static Size MeasureString(this Graphics gr, String text, Font font, int maxWidth)
        {
            return MeasureString(gr, text, font, maxWidth, false, new SizeF(1, 1));
        }

        /// <summary>
        /// int.MaxValue as the width removes any practical wrapping limit.
        /// </summary>
        public static Size MeasureString(this Graphics gr, String text, Font font, bool rightToLeft)
        {
            return MeasureString(gr, text, font, int.MaxValue, rightToLeft);
        }

        /// <summary>
        /// Passes null as the scale factor, unlike the maxWidth-only overload, which passes 1 x 1.
        /// Only the wrapped width and height are returned from the wrap data.
        /// </summary>
        public static Size MeasureString(this Graphics gr, String text, Font font, int maxWidth, bool rightToLeftWrap)
        {
            DrawTextHelper.WrapTextData mInfo = DrawTextHelper.WrapText(gr, text, font, maxWidth, rightToLeftWrap, null);

            return new Size(mInfo.Width, mInfo.Height);
        }

        public static Size MeasureString(this Graphics gr, String text, Font font, bool rightToLeftWrap, SizeF scaleFactor)
        {
            return MeasureString(gr, text, font, int.MaxValue, rightToLeftWrap, scaleFactor);
        }

        public static Size MeasureString(this Graphics gr, String text, Font font, int maxWidth, bool rightToLeftWrap, SizeF scaleFactor)
        {
            DrawTextHelper.WrapTextData mInfo = DrawTextHelper.WrapText(gr, text, font, maxWidth, rightToLeftWrap, scaleFactor);

            return new Size(mInfo.Width, mInfo.Height);
        }
        

        /// <summary>
        /// Draws without selection highlighting by passing the shared TextSelection.Empty by
        /// reference. The ellipsis area is discarded, and the bool result of DrawTextHelper is
        /// returned unchanged.
        /// </summary>
        public static bool DrawAlignedString(this Graphics gr, String text, Font font, Brush brush, Rectangle layoutRectangle, Alignment textAlignment, DrawStringOptions options)
        {
            Rectangle dummy;
            return DrawTextHelper.DrawAlignedString(gr, text, font, brush, null, ref TextSelection.Empty, layoutRectangle, textAlignment, options, null, out dummy, null);
        }
        
        public static bool DrawAlignedString(this Graphics gr, String text, Font font, Brush brush, Brush shadowBrush, Rectangle layoutRectangle, 
                                             Alignment textAlignment, DrawStringOptions options)
        {
            Rectangle dummy;
            return DrawTextHelper.DrawAlignedString(gr, text, font, brush, shadowBrush, ref TextSelection.Empty, layoutRectangle, textAlignment, options, null, out dummy, null);
        }

        public static bool DrawAlignedString(this Graphics gr, String text, Font font, Brush brush, Rectangle layoutRectangle, 
                                             Alignment textAlignment, DrawStringOptions options, out Rectangle ellipsisArea)
        {
            return DrawTextHelper.DrawAlignedString(gr, text, font, brush, null, ref TextSelection.Empty, layoutRectangle, textAlignment, options, null, out ellipsisArea, null);
        }

        /// <summary>
        /// Builds a TextSelection from the text, the selected substring, the comparison options and
        /// the two selection brushes. No shadow brush is passed, and the optional line-drawing
        /// callback is forwarded as given.
        /// </summary>
        public static bool DrawAlignedString(this Graphics gr, String text, String selectedText, CompareOptions compareOptions, Font font, Brush brush, Brush selectedBrush, Brush selectedBackBrush, Rectangle layoutRectangle,
            Alignment textAlignment, DrawStringOptions options, out Rectangle ellipsisArea, DrawTextLine drawTextLineDelegate)
        {
            TextSelection selInfo = new TextSelection(text, selectedText, compareOptions, selectedBrush, selectedBackBrush);

            return DrawTextHelper.DrawAlignedString(gr, text, font, brush, null, ref selInfo, layoutRectangle, textAlignment, options, null, out ellipsisArea, drawTextLineDelegate);
        }

        public static bool DrawAlignedString(this Graphics gr, String text, String selectedText, CompareOptions compareOptions, Font font, Brush brush, Brush selectedBrush, Brush selectedBackBrush, Rectangle layoutRectangle,
            Alignment textAlignment, DrawStringOptions options, SizeF scaleFactor, out Rectangle ellipsisArea, DrawTextLine drawTextLineDelegate)
        {
            TextSelection selInfo = new TextSelection(text, selectedText, compareOptions, selectedBrush, selectedBackBrush);

            return DrawTextHelper.DrawAlignedString(gr, text, font, brush, null, ref selInfo, layoutRectangle, textAlignment, options, scaleFactor, out ellipsisArea, drawTextLineDelegate);
        }

        /// <summary>
        /// The float angles make this resolve to the float overload, with the int coordinates
        /// widened.
        /// </summary>
        public static void DrawArc(this Graphics gr, Pen pen, Rectangle rect, float startAngle, float sweepAngle)
        {
            DrawArc(gr, pen, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        public static void DrawArc(this Graphics gr, Pen pen, RectangleF rect, float startAngle, float sweepAngle)
        {
            DrawArc(gr, pen, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        public static void DrawArc(this Graphics gr, Pen pen, int x, int y, int width, int height, int startAngle, int sweepAngle)
        {
            DrawArc(gr, pen, x, y, width, height, startAngle, sweepAngle, false);
        }
        
        /// <summary>
        /// Rejects a null pen before forwarding to DrawHelper.DrawArcPie with no brush. The same
        /// trailing argument slot that FillPie uses for inverted receives closeArc here.
        /// </summary>
        public static void DrawArc(this Graphics gr, Pen pen, int x, int y, int width, int height, int startAngle, int sweepAngle, bool closeArc)
        {
            if (pen == null)
            {
                throw new System.ArgumentNullException("pen");
            }
            DrawHelper.DrawArcPie(gr, null, pen, x, y, width, height, startAngle, sweepAngle, true, closeArc);
        }

        public static void DrawArc(this Graphics gr, Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            DrawArc(gr, pen, x, y, width, height, startAngle, sweepAngle, false);
        }

        public static void DrawArc(this Graphics gr, Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle, bool closeArc)
        {
            if (pen == null)
            {
                throw new System.ArgumentNullException("pen");
            }
            DrawHelper.DrawArcPie(gr, null, pen, x, y, width, height, startAngle, sweepAngle, true, closeArc);
        }

        /// <summary>
        /// The float angles make this resolve to the float FillPie overload, with the int
        /// coordinates widened.
        /// </summary>
        public static void FillPie(this Graphics gr, Brush brush, Rectangle rect, float startAngle, float sweepAngle)
        {
            FillPie(gr, brush, rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        public static void FillPie(this Graphics gr, Brush brush, int x, int y, int width, int height, int startAngle, int sweepAngle)
        {
            if (brush == null)
            {
                throw new System.ArgumentNullException("brush");
            }
            DrawHelper.DrawArcPie(gr, brush, null, x, y, width, height, startAngle, sweepAngle, false, false);
        }

        public static void FillPie(this Graphics gr, Brush brush, int x, int y, int width, int height, int startAngle, int sweepAngle, bool inverted)
        {
            if (brush == null)
            {
                throw new System.ArgumentNullException("brush");
            }
            DrawHelper.DrawArcPie(gr, brush, null, x, y, width, height, startAngle, sweepAngle, false, inverted);
        }

        public static void FillPie(this Graphics gr, Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            if (brush == null)
            {
                throw new System.ArgumentNullException("brush");
            }
            DrawHelper.DrawArcPie(gr, brush, null, x, y, width, height, startAngle, sweepAngle, false, false);
        }

        public static void FillPie(this Graphics gr, Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle, bool inverted)
        {
            if (brush == null)
            {
                throw new System.ArgumentNullException("brush");
            }
            DrawHelper.DrawArcPie(gr, brush, null, x, y, width, height, startAngle, sweepAngle, false, inverted);
        }

        /// <summary>
        /// Builds a polygon clockwise from the top-left corner: top-left, top-right, bottom-right,
        /// bottom-left. Each rounded corner contributes arc points from DrawHelper.ArcPiePoints; a
        /// square corner contributes its single point. No rounded corners gives exactly four
        /// points.
        /// </summary>
        public static Point[] RoundedRectanglePoints(int x, int y, int width, int height, int radius, RoundedCornerStyles corners)
        {
            if (corners == RoundedCornerStyles.None)
                return new Point[] { new Point(x, y), new Point(x + width, y), new Point(x + width, y + height), new Point(x, y + height) };

            List<Point> pts = new List<Point>();
            bool topLeft = (corners & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft;
            bool topRight = (corners & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight;
            bool bottomLeft = (corners & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft;
            bool bottomRight = (corners & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight;

            int diameter = radius * 2;
            if (topLeft)
                pts.AddRange(DrawHelper.ArcPiePoints(x, y, diameter - 1, diameter - 1, 180, 90, false));
            else
                pts.Add(new Point(x, y));

            if (topRight)
                pts.AddRange(DrawHelper.ArcPiePoints(x + width - diameter + 1, y, diameter - 1, diameter - 1, 270, 90, false));
            else
                pts.Add(new Point(x + width, y));

            if (bottomRight)
                pts.AddRange(DrawHelper.ArcPiePoints(x + width - diameter + 1, y + height - diameter + 1, diameter - 1, diameter - 1, 0, 90, false));
            else
                pts.Add(new Point(x + width, y + height));
            
            if (bottomLeft)
                pts.AddRange(DrawHelper.ArcPiePoints(x, y + height - diameter + 1, diameter - 1, diameter - 1, 90, 90, false));
            else
                pts.Add(new Point(x, y + height));

            return pts.ToArray();
        }
        

       	/// <summary>
       	/// Starts from a region covering the full rectangle and lets DrawHelper.RoundedRegion
       	/// adjust it for each selected corner quadrant. Returns a new Region either way, including
       	/// the plain rectangle when no corners are selected.
       	/// </summary>
       	public static Region RoundedRegion(int x, int y, int width, int height, int radius, RoundedCornerStyles corners)
       	{
       		Region r = new Region(new Rectangle(x, y, width, height));
       		
       		if (corners == RoundedCornerStyles.None)
       			return r;
       		
       		// The decrement comes after the region is created, so it affects only the corner box
       		// positions. For example, x 0, width 100 and radius 6 place the top-right box at 99 -
       		// 12 = 87, spanning 87 to 99.
       		width--;
            	height--;

            	bool topLeft = (corners & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft;
            	bool topRight = (corners & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight;
            	bool bottomLeft = (corners & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft;
            	bool bottomRight = (corners & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight;

       		int diameter = radius * 2;

            	if (topLeft)
       		{
       		    DrawHelper.RoundedRegion(r, x, y, diameter, diameter, RegionQuadrant.TopLeft);
       		}
       		if (topRight)
       		{
       		    DrawHelper.RoundedRegion(r, x + width - diameter, y, diameter, diameter, RegionQuadrant.TopRight);
       		}
       		if (bottomRight)
       		{
       		    DrawHelper.RoundedRegion(r, x + width - diameter, y + height - diameter, diameter, diameter, RegionQuadrant.BottomRight);
       		}
       		if (bottomLeft)
       		{
       		    DrawHelper.RoundedRegion(r, x, y + height - diameter, diameter, diameter, RegionQuadrant.BottomLeft);
            	}
       		
       		return r;
       	}
       	
        /// <summary>
        /// Same search as GetVirtualBackBufferImage, but over BackBufferManager and its Bitmap
        /// images. Returns null when no buffer recognizes gr.
        /// </summary>
        public static Bitmap GetBackBufferImage(this Graphics gr)
        {
            foreach (BackBuffer backBuffer in BackBufferManager.BackBuffers.Values)
            {
                Bitmap temp = backBuffer.GetImage(gr);	// This may not be in the list yet, so ignore any null values returned.
                if (temp != null)
                    return temp;
            }
            return null;
        }
        /// <summary>
        /// Callback type for custom line drawing, accepted by the selection overloads of
        /// DrawAlignedString and forwarded to DrawTextHelper. The other overloads pass null in its
        /// place.
        /// </summary>
        public delegate void DrawTextLine(Graphics gr, string line, Font font, Brush brush, int x, int y, int width, int height, int textIndex);
	}

}

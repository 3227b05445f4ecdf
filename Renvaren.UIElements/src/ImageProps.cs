/*
 * Paints an image into a destination rectangle under a clip, with optional color-key transparency
 * and repeat-block stretching. ImageBrushProperties holds the key color and the repeat-block
 * geometry. Its instance DrawImage picks a path: Stretch with a temporary clip, block-repeat
 * through GraphicsEx.DrawImage, or one of the other layouts drawn through an IImagePrimitives that
 * GetImagePrimitives chooses. The four primitive structs differ in whether they draw to the
 * event's Graphics or into its virtual bitmap, and in whether they pass ImageAttributes.
 * DrawImageAndFill paints any background before the image, so the image always lands on top.
 */
namespace Renvaren.UIElements
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;

    using Renvaren.Drawing;
    using Internals;

    /// <summary>
    /// Specifies parameters of an image brush.
    /// </summary>
    public struct ImageBrushProperties
    {
        /// <summary>
        /// When set, background brushes fill the whole area under the image, because image pixels
        /// may show it through; every constructor sets it false.
        /// </summary>
        internal bool HasAlphaChannel;
        private Color m_transparentColor;
        private Point m_repeatBlockCenter;
        private Size m_repeatBlockSize;

        public ImageBrushProperties(Color transparentColor)
        {
            // An empty color becomes Color.Transparent, whose alpha of 0 makes DrawImage skip
            // color keying; the TransparentColor setter does the same.
            m_transparentColor = transparentColor.IsEmpty ? Color.Transparent : transparentColor;
			HasAlphaChannel = false;
			// A (-1,-1) center together with Size.Empty is the combination IsEmpty treats as "no
			// repeat block".
			m_repeatBlockCenter = new Point(-1, -1);
			m_repeatBlockSize = Size.Empty;
        }

        /// <summary>
        /// A positive width or height in resize makes DrawImage take the block-repeat path for
        /// every layout except Stretch.
        /// </summary>
        public ImageBrushProperties(Size resize, Point resizeCenter)
        {
            m_transparentColor = Color.Transparent;
			HasAlphaChannel = false;
			m_repeatBlockCenter = resizeCenter;
			m_repeatBlockSize = resize;
        }

        public ImageBrushProperties(Color transparentColor, Size resize, Point resizeCenter)
        {
            m_transparentColor = transparentColor.IsEmpty ? Color.Transparent : transparentColor;
			HasAlphaChannel = false;
			m_repeatBlockCenter = resizeCenter;
			m_repeatBlockSize = resize;
        }

        public ImageBrushProperties(
            int resizeCenterX,
            int resizeCenterY,
            int resizeWidth,
            int resizeHeight)
        {
            m_transparentColor = Color.Transparent;
			HasAlphaChannel = false;
            m_repeatBlockCenter = new Point(resizeCenterX, resizeCenterY);
            m_repeatBlockSize = new Size(resizeWidth, resizeHeight);
        }

        /// <summary>
        /// Built with an alpha-0 color, Size.Empty and a (-1,-1) center, so IsEmpty returns true
        /// for it.
        /// </summary>
        public static readonly ImageBrushProperties Empty = new ImageBrushProperties(Size.Empty, new Point(-1, -1));

        public Color TransparentColor
        {
            get { return m_transparentColor; }
            set { m_transparentColor = value.IsEmpty ? Color.Transparent : value; }
        }

        public Point RepeatBlockCenter
        {
            get { return m_repeatBlockCenter; }
            set { m_repeatBlockCenter = value; }
        }

        public Size RepeatBlockSize
        {
            get { return m_repeatBlockSize; }
            set { m_repeatBlockSize = value; }
        }

        /// <summary>
        /// HasAlphaChannel is not compared, so two values that differ only there are equal.
        /// </summary>
        public bool Equals(ImageBrushProperties src)
        {
            return m_transparentColor == src.m_transparentColor &&
                m_repeatBlockCenter.Equals(src.m_repeatBlockCenter) &&
                m_repeatBlockSize.Equals(src.m_repeatBlockSize);
        }

		public bool IsEmpty
		{
			get
			{
                // Any color with alpha 0 counts here, not only Color.Transparent.
                return m_transparentColor.A == 0 && m_repeatBlockCenter.X == -1 && m_repeatBlockCenter.Y == -1 && m_repeatBlockSize == Size.Empty;
			}
		}

		public override string ToString()
		{
            // Example: Color.Red, center (4,5) and size (10,10) give
            // "#FFFF0000,Center[4,5],Size[10,10]". The hex is not zero-padded, so an alpha below
            // 0x10 yields fewer than eight digits.
            return "#" + m_transparentColor.ToArgb().ToString("X") + ",Center[" + m_repeatBlockCenter.X + "," + m_repeatBlockCenter.Y +
                "],Size[" + m_repeatBlockSize.Width + "," + m_repeatBlockSize.Height + "]";
		}

		public bool FromString(string str)
		{
			return false;
		}

        /// <summary>
        /// The virtual buffer is used only while RoundClipCounter is zero; otherwise drawing goes
        /// straight to e.Graphics. A null attr selects the variants that draw without attributes.
        /// </summary>
        internal IImagePrimitives GetImagePrimitives(UIPaintEventArgs e, ImageAttributes attr)
        {
            var vBuff = e.RoundClipCounter == 0 ? e.VirtualBuffer : null;

			if (attr == null)
			{
				if (vBuff != null)
					return new NormalImageToVirtualBuffer(vBuff, e.Graphics);
				return new NormalImageToGraphics(e.Graphics);
			}
			else
			{
				if (vBuff != null)
					return new AttrImageToVirtualBuffer(vBuff, e.Graphics, attr);
				return new AttrImageToGraphics(e.Graphics, attr);
			}
		}

		/// <summary>
		/// Draws the image at natural size, cut to the bounds of e.Clip. Example: a 100x50 image at
		/// (10,10) with clip (30,0,40,100) gives x=20, a width of 80 moved to X 30, then a width
		/// cut to 70-30=40; source (20,0,40,50) is drawn to (30,10,40,50).
		/// </summary>
		internal static void DrawImage(UIPaintEventArgs e, Image image, Point dstPos)
		{
			Size size = image.Size;
			Rectangle clip = e.Clip.Rectangle;

			int x = 0;
			int y = 0;

			if (clip.Left > dstPos.X)
			{
				x = clip.Left - dstPos.X;
				size.Width -= x;
				dstPos.X = clip.X;
			}
			if (clip.Top > dstPos.Y)
			{
				y = clip.Top - dstPos.Y;
				size.Height -= y;
				dstPos.Y = clip.Y;
			}

			// When the image lies wholly outside the clip, the width or height drops to zero or
			// below and nothing is drawn.
			if (clip.Right < dstPos.X + size.Width)
				size.Width = clip.Right - dstPos.X;
			if (clip.Bottom < dstPos.Y + size.Height)
				size.Height = clip.Bottom - dstPos.Y;

			// draw
            if (size.Width > 0 && size.Height > 0)
            {
                GraphicsEx.DrawImageEx(e.Graphics, image, new Rectangle(dstPos, size), new Rectangle(x, y, size.Width, size.Height));
            }
		}

        /// <summary>
        /// clipRectangle is first narrowed to dstRect. origin shifts the phase of layout 0 and of
        /// Tile. bkgBrush may be null.
        /// </summary>
        internal void DrawImage(UIPaintEventArgs e, Image image, ImageLayout imgLayout, Rectangle dstRect, Rectangle clipRectangle, Point origin, System.Drawing.Brush bkgBrush)
        {
			ImageAttributes attr = null;
            Size imgSize = image.Size;
            // Any positive repeat-block dimension sends every non-Stretch layout to the
            // block-repeat call.
            bool fillBkgnd = (m_repeatBlockSize.Width > 0 || m_repeatBlockSize.Height > 0);

			clipRectangle.Intersect(dstRect);

			// The key maps the single transparent color to itself; an alpha of 0 means no keying
			// and leaves attr null.
			if (this.m_transparentColor.A != 0)
			{
				attr = new ImageAttributes();
				attr.SetColorKey(m_transparentColor, m_transparentColor);
			}
			// When background can show through the image, the clipped area is filled once here and
			// the brush is nulled, so DrawImageAndFill does not fill it again.
			if (bkgBrush != null && (HasAlphaChannel || attr != null))
			{
				e.Graphics.FillRectangle(bkgBrush, clipRectangle);
				bkgBrush = null;
			}

			if (imgLayout == ImageLayout.Stretch)
			{
				UIClip oldClip = UIClip.Empty;
				UIClip clip = e.Clip;

				// A temporary clip is set only when clipRectangle lies strictly inside dstRect,
				// because the stretched draw covers all of dstRect. It is restored and its region
				// disposed once drawing is done.
				if (clipRectangle.X > dstRect.X || clipRectangle.Y > dstRect.Y || clipRectangle.Right < dstRect.Right || clipRectangle.Bottom < dstRect.Bottom)
				{
					e.SetClip(oldClip = new UIClip(clipRectangle));
				}

                GraphicsEx.DrawImageEx(e.Graphics, image, dstRect, new Rectangle(0, 0, imgSize.Width, imgSize.Height), attr);

				if (oldClip.Region != null)
				{
					e.SetClip(clip);
					oldClip.Region.Dispose();
				}
			}
            else if (fillBkgnd)
            {
                GraphicsEx.DrawImage(e.Graphics, image, dstRect, clipRectangle, m_repeatBlockSize, m_repeatBlockCenter, attr);
            }
            else
            {
                IImagePrimitives draw = GetImagePrimitives(e, attr);

                // Layout value 0 draws one copy of the image at natural size, phase-shifted by
                // origin and cut to the clip by CalculateImageArea.
                if (imgLayout == 0)
                {
                    Point imgPos;
                    Rectangle imgRect = CalculateImageArea(image, dstRect, clipRectangle, origin, out imgPos);

                    DrawImageAndFill(draw, image, dstRect, imgRect, new Rectangle(imgPos.X, imgPos.Y, imgRect.Width, imgRect.Height), bkgBrush);
                }
                else if (imgLayout == ImageLayout.Center)
                {
					// On this path no repeat-block dimension is positive, so fillSize starts as
					// the image size. Example: a 100x60 image in dstRect (0,0,80,80) gives imgPos
					// (10,-10). X is positive, so the source is cropped from x 10 at width 80. Y
					// is not, so the image moves down 10, giving imgRect (0,10,80,60) and source
					// (10,0,80,60).
					Size fillSize = new Size(m_repeatBlockSize.Width > 0 ? dstRect.Width : imgSize.Width,
						m_repeatBlockSize.Height > 0 ? dstRect.Height : imgSize.Height);
					Point fillPos = dstRect.Location;
					Point imgPos = new Point((fillSize.Width - dstRect.Width) / 2, (fillSize.Height - dstRect.Height) / 2);

					if (imgPos.X > 0)
						fillSize.Width = dstRect.Width;
					else
					{
						fillPos.X -= imgPos.X;
						imgPos.X = 0;
					}

					if (imgPos.Y > 0)
						fillSize.Height = dstRect.Height;
					else
					{
						fillPos.Y -= imgPos.Y;
						imgPos.Y = 0;
					}

					Rectangle imgRect = new Rectangle(fillPos.X, fillPos.Y, fillSize.Width, fillSize.Height);

					// recalculate imgPos
					imgPos.X += imgRect.X - fillPos.X;
					imgPos.Y += imgRect.Y - fillPos.Y;

					DrawImageAndFill(draw, image, dstRect, imgRect, new Rectangle(imgPos.X, imgPos.Y, imgRect.Width, imgRect.Height), bkgBrush);
                }
                else if (imgLayout == ImageLayout.Tile)
                {
					// Tiling starts at the clip's top-left with a source offset that keeps tiles
					// aligned to dstRect minus origin. A negative remainder is wrapped into the
					// image size. Example: width 32, clip X 10, dstRect.Left 20, origin 0 gives
					// (10-20)%32=-10, which becomes 22. The first column draws source x 22 to 31
					// at 10 to 19, and full tiles start at 20.
					Point imgLoc = clipRectangle.Location;
					Point isrc = new Point((imgLoc.X - (dstRect.Left - origin.X)) % imgSize.Width,
						(imgLoc.Y - (dstRect.Top - origin.Y)) % imgSize.Height);
					if(isrc.X<0)isrc.X=imgSize.Width-(-isrc.X)%imgSize.Width;
					if(isrc.Y<0)isrc.Y=imgSize.Height-(-isrc.Y)%imgSize.Height;
					while(imgLoc.Y < clipRectangle.Bottom)
					{
						// The first row is only the remaining source height below isrc.Y. Each row
						// is cut at the clip bottom, and later rows start at source y 0.
						int iHeigth=imgSize.Height-isrc.Y;
						int x = imgLoc.X, xsrc = isrc.X;

						if(imgLoc.Y+iHeigth > clipRectangle.Bottom)
							iHeigth = clipRectangle.Bottom-imgLoc.Y;
						while(imgLoc.X < clipRectangle.Right)
						{
							int iWidth=imgSize.Width-isrc.X;
							if(imgLoc.X+iWidth > clipRectangle.Right)
								iWidth = clipRectangle.Right-imgLoc.X;
							draw.DrawImage(image,new Rectangle(imgLoc.X,imgLoc.Y,iWidth,iHeigth),new Rectangle(isrc.X,isrc.Y,iWidth,iHeigth));
							// After the first column, the source x resets to 0. The row loop
							// restores the first column's phase from xsrc.
							isrc.X = 0;
							imgLoc.X += iWidth;
						}
						imgLoc.Y += iHeigth;
						isrc.Y = 0;
						isrc.X = xsrc;
						imgLoc.X = x;
					}
                }
                else if (imgLayout == ImageLayout.Fill)
                {
                    Rectangle imgRect;
                    // Cross-multiplying compares aspect ratios without dividing, and a centered
                    // source crop with dstRect's ratio is chosen. Example: a 200x100 image into
                    // 100x100 gives marginX=100*100/100=100, so imgRect is (50,0,100,100) and the
                    // sides are cropped.
                    if (imgSize.Width * dstRect.Height >= dstRect.Width * imgSize.Height)
                    {
                        int marginX = dstRect.Width * imgSize.Height / dstRect.Height;
                        imgRect = new Rectangle((imgSize.Width - marginX) / 2, 0, marginX, imgSize.Height);
                    }
                    else
                    {
                        int marginY = dstRect.Height * imgSize.Width / dstRect.Width;
                        imgRect = new Rectangle(0, ((imgSize.Height - marginY) / 2), imgSize.Width, marginY);
                    }

					// The image area equals dstRect, so the background is painted only when
					// transparency applies.
					DrawImageAndFill(draw, image, dstRect, dstRect, imgRect, bkgBrush);
                }
                else if (imgLayout == ImageLayout.Fit)
                {
                    // Scales the whole image into dstRect, keeping its aspect ratio, and centers
                    // it. Example: a 200x100 image into 100x100 fails the test (20000 <= 10000),
                    // so the height becomes 100*100/200=50 and Y moves down 25. The bands left
                    // over can be filled by DrawImageAndFill.
                    Rectangle fillRect = new Rectangle(0, 0, imgSize.Width, imgSize.Height);
                    Rectangle drawRect = dstRect;
                    
                    if (imgSize.Width * dstRect.Height <= dstRect.Width * imgSize.Height)
                    {
                        drawRect.Width = imgSize.Width * dstRect.Height / imgSize.Height;
                        drawRect.X += (dstRect.Width - drawRect.Width) / 2;
                    }
                    else
                    {
                        drawRect.Height = imgSize.Height * dstRect.Width / imgSize.Width;
                        drawRect.Y += (dstRect.Height - drawRect.Height) / 2;
                    }

                    DrawImageAndFill(draw, image, dstRect, drawRect, fillRect, bkgBrush);
                }
            }
            // attr is created and disposed within this call; the primitives only hold it for its
            // duration.
            if (attr != null)
                attr.Dispose();
        }

        /// <summary>
        /// Returns the destination rectangle, starting at the clip's top-left, and the source
        /// offset in imgPos. The width is the image width less that offset, cut at the clip's right
        /// edge. Example: a 50-wide image, clip X 30 width 100, dstRect.Left 10, origin 0 give
        /// imgPos.X=20 and a width of 30, so source x 20 to 49 is drawn at 30 to 59.
        /// </summary>
        private static Rectangle CalculateImageArea(Image image, Rectangle dstRect, Rectangle clipRectangle, Point origin, out Point imgPos)
        {
			Point drawnRectanglePosition = clipRectangle.Location;
            Size drawnRectangleSize = image.Size;

            imgPos = new Point(0, 0);
            imgPos.X = (drawnRectanglePosition.X - (dstRect.Left - origin.X)) % drawnRectangleSize.Width;
            if (imgPos.X < 0) imgPos.X = -imgPos.X % drawnRectangleSize.Width;
            imgPos.Y = (drawnRectanglePosition.Y - (dstRect.Top - origin.Y)) % drawnRectangleSize.Height;
            if (imgPos.Y < 0) imgPos.Y = -imgPos.Y % drawnRectangleSize.Height;
            if (clipRectangle.Left > drawnRectanglePosition.X)
            {
                imgPos.X += clipRectangle.Left - drawnRectanglePosition.X;
                drawnRectanglePosition.X = clipRectangle.Left;
            }
            if (clipRectangle.Top > drawnRectanglePosition.Y)
            {
                imgPos.Y += clipRectangle.Top - drawnRectanglePosition.Y;
                drawnRectanglePosition.Y = clipRectangle.Top;
            }
            drawnRectangleSize.Width -= imgPos.X;
            if (drawnRectanglePosition.X + drawnRectangleSize.Width > clipRectangle.Right)
                drawnRectangleSize.Width = clipRectangle.Right - drawnRectanglePosition.X;
            drawnRectangleSize.Height -= imgPos.Y;
            if (drawnRectanglePosition.Y + drawnRectangleSize.Height > clipRectangle.Bottom)
                drawnRectangleSize.Height = clipRectangle.Bottom - drawnRectanglePosition.Y;

			return new Rectangle(drawnRectanglePosition, drawnRectangleSize);
        }

		/// <summary>
		/// When the image may be transparent, the whole dstRect is filled under it; otherwise only
		/// dstRect minus the image area is filled. A null brush draws the image alone.
		/// </summary>
		private void DrawImageAndFill(IImagePrimitives draw, Image image, Rectangle dstRect, Rectangle imgArea, Rectangle imgRect, System.Drawing.Brush bkgBrush)
		{
			if (bkgBrush != null)
			{
				if (HasAlphaChannel || this.TransparentColor != Color.Transparent)
					draw.Graphics.FillRectangle(bkgBrush, dstRect);
				else if (imgArea != dstRect)
					FillRectOutdoor(draw.Graphics, dstRect, imgArea, bkgBrush);
			}
			draw.DrawImage(image, imgArea, imgRect);
		}

		/// <summary>
		/// Clamps the hole to rect and fills up to four bands: full-width top and bottom, then left
		/// and right strips between them, so no pixel is painted twice. Example: rect (0,0,100,100)
		/// with hole (0,25,100,50) fills (0,0,100,25) and (0,75,100,25).
		/// </summary>
		private void FillRectOutdoor(Graphics gr, Rectangle rect, Rectangle hole, Brush brush)
		{
            if (brush == null)
                return;

			int middleX1 = (hole.Left < rect.Left) ? rect.Left : hole.Left;
			int middleY1 = (hole.Top < rect.Top) ? rect.Top : hole.Top;
			int middleX2 = (hole.Right > rect.Right) ? rect.Right : hole.Right;
			int middleY2 = (hole.Bottom > rect.Bottom) ? rect.Bottom : hole.Bottom;

			if (middleY1 > rect.Top)
				gr.FillRectangle(brush, Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, middleY1));
			if (middleY2 < rect.Bottom)
				gr.FillRectangle(brush, Rectangle.FromLTRB(rect.Left, middleY2, rect.Right, rect.Bottom));
			if (middleX1 > rect.Left)
				gr.FillRectangle(brush, Rectangle.FromLTRB(rect.Left, middleY1, middleX1, middleY2));
			if (middleX2 < rect.Right)
				gr.FillRectangle(brush, Rectangle.FromLTRB(middleX2, middleY1, rect.Right, middleY2));
        }
    }
    // Drawing primitives

    internal struct AttrImageToGraphics : IImagePrimitives
    {
        ImageAttributes m_imageAttr;
        Graphics m_graphics;

        public AttrImageToGraphics(Graphics graphics, ImageAttributes imageAttr)
        {
            m_graphics = graphics;
            m_imageAttr = imageAttr;
        }

        public Graphics Graphics { get { return m_graphics; } }

        public void DrawImage(Image img, Rectangle destRect, Rectangle srcRect)
        {
            GraphicsEx.DrawImageEx(m_graphics, img, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, m_imageAttr);
        }
    }

    /// <summary>
    /// Images go into the virtual bitmap, while the Graphics property returns the separate
    /// Graphics, so DrawImageAndFill paints backgrounds there rather than into the bitmap.
    /// </summary>
    internal struct AttrImageToVirtualBuffer : IImagePrimitives
    {
        ImageAttributes m_imageAttr;
        VirtualBitmap m_graphics;
        Graphics m_gr;

        public AttrImageToVirtualBuffer(VirtualBitmap graphics, Graphics gr, ImageAttributes imageAttr)
        {
            m_gr = gr;
            m_graphics = graphics;
            m_imageAttr = imageAttr;
        }

        public Graphics Graphics { get { return m_gr; } }

        public void DrawImage(Image img, Rectangle destRect, Rectangle srcRect)
        {
            GraphicsEx.DrawImageEx(m_graphics, img, destRect, srcRect, m_imageAttr);
        }
    }

    internal struct NormalImageToGraphics : IImagePrimitives
    {
        Graphics m_graphics;

        public NormalImageToGraphics(Graphics graphics)
        {
            m_graphics = graphics;
        }

        public Graphics Graphics { get { return m_graphics; } }

        public void DrawImage(Image img, Rectangle destRect, Rectangle srcRect)
        {
            GraphicsEx.DrawImageEx(m_graphics, img, destRect, srcRect);
        }
    }
    internal struct NormalImageToVirtualBuffer : IImagePrimitives
    {
        VirtualBitmap m_graphics;
        Graphics m_gr;

        public NormalImageToVirtualBuffer(VirtualBitmap graphics, Graphics gr)
        {
            m_graphics = graphics;
            m_gr = gr;
        }

        public Graphics Graphics { get { return m_gr; } }

        public void DrawImage(Image img, Rectangle destRect, Rectangle srcRect)
        {
            GraphicsEx.DrawImageEx(m_graphics, img, destRect, srcRect, null);
        }
    }

}

/*
 * Draws images and check box images inside a cell rectangle at one of nine alignments, and
 * registers tooltip hot areas with the grid. DrawImage and DrawCheckBox share the same placement:
 * they compute the image's offset in the cell, clip the image to the part inside the cell and draw
 * it at natural size, while DrawImage can instead stretch the whole image and applies a color key
 * through a shared static ImageAttributes. DrawToolTip optionally paints a corner triangle, works
 * out the clickable rectangle from it or from a percentage of the cell width, and hands it to the
 * grid.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Renvaren.Controls;
using Renvaren.Controls.SmartGrid;
using Renvaren;


namespace Renvaren.Drawing
{
	/// <summary>
	/// Image and tooltip drawing helpers.
	/// </summary>
	public class Utility
	{
		public Utility()
		{
		}

        /// <summary>
        /// The color key set on this shared object persists between calls, so DrawImage sets or
        /// clears it on every call.
        /// </summary>
        internal static ImageAttributes sImageAttributes = new ImageAttributes();//not thread safe
        public static void DrawImage(Graphics gr, Image img, System.Drawing.Rectangle bounds, 
            Color transparent, Renvaren.Controls.SmartGrid.Alignment alignment, bool bResize)
        {
            // Color.Transparent means no color key; any other color is keyed out so pixels of
            // exactly that color are not drawn.
            if (transparent == Color.Transparent)
                sImageAttributes.ClearColorKey();
		    else
                sImageAttributes.SetColorKey(transparent, transparent);
			int x0 = 0;
			int y0 = 0;
			int width = bounds.Width;

			int imgWidth = img.Width;
			int height = bounds.Height;

			int imgHeight = img.Height;
			Rectangle srcRect = new Rectangle(0, 0, imgWidth, imgHeight);

			// With bResize the whole image is stretched to fill bounds; otherwise it is placed at
			// natural size according to the alignment.
			if(!bResize)
			{
				// x0 and y0 are the image's top-left offset inside the cell; TopLeft and any value
				// not listed keep 0,0, and offsets go negative when the image is larger than the
				// cell.
				switch(alignment)
				{
					case Renvaren.Controls.SmartGrid.Alignment.MiddleLeft:
						y0 = height / 2 - imgHeight / 2;
						break;
					case Renvaren.Controls.SmartGrid.Alignment.BottomLeft:
						y0 = height - imgHeight;
						break;
					case Renvaren.Controls.SmartGrid.Alignment.TopCenter:
						x0 = width / 2 - imgWidth / 2;
						break;
					case Renvaren.Controls.SmartGrid.Alignment.MiddleCenter:
						x0 = width / 2 - imgWidth / 2;
						y0 = height / 2 - imgHeight / 2;
						break;
					case Renvaren.Controls.SmartGrid.Alignment.BottomCenter:
						x0 = width / 2 - imgWidth / 2;
						y0 = height - imgHeight;
						break;
					case Renvaren.Controls.SmartGrid.Alignment.TopRight:
						x0 = width - imgWidth;
						break;
					case Renvaren.Controls.SmartGrid.Alignment.MiddleRight:
						x0 = width - imgWidth;
						y0 = height / 2 - imgHeight / 2;
						break;
					case Renvaren.Controls.SmartGrid.Alignment.BottomRight:
						x0 = width - imgWidth;
						y0 = height - imgHeight;
						break;
				}
                // The cell rectangle shifted into image coordinates; intersecting it with the
                // image rectangle gives the part of the image that is visible.
                Rectangle drawBounds = new Rectangle(0, 0, width, height);
				drawBounds.Offset(-x0, -y0);
				srcRect = Rectangle.Intersect(srcRect, drawBounds);
				// For a 20x20 cell, a 30x10 image and MiddleCenter: x0 = -5, y0 = 5, srcRect
				// becomes (5,0,20,10), the width stays 20, the height becomes 10 and bounds moves
				// down by 5.
				if(imgWidth < width)
				{
					bounds.Width = srcRect.Width;
				}

				if(imgHeight < height)
				{
					bounds.Height = srcRect.Height;
				}
				// Negative offsets are already handled by clipping the source, so only positive
				// ones move the destination.
				bounds.Offset(x0 > 0 ? x0 : 0, y0 > 0 ? y0 : 0);
            }

            // In the non-resize path the destination and source sizes match, so the image is drawn
            // without scaling.
            gr.DrawImage(img, bounds, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, sImageAttributes);
        }

        /// <summary>
        /// Uses the same alignment placement as DrawImage but never resizes and applies no color
        /// key.
        /// </summary>
        internal static void DrawCheckBox(Graphics gr, Image img, Rectangle bounds, Renvaren.Controls.SmartGrid.Alignment alignment)
        {
            int x0 = 0;
            int y0 = 0;
            int width = bounds.Width;

            int imgWidth = img.Width;
            int height = bounds.Height;

            int imgHeight = img.Height;
            Rectangle srcRect = new Rectangle(0, 0, imgWidth, imgHeight);


            switch (alignment)
            {
                case Renvaren.Controls.SmartGrid.Alignment.MiddleLeft:
                    y0 = height / 2 - imgHeight / 2;
                    break;
                case Renvaren.Controls.SmartGrid.Alignment.BottomLeft:
                    y0 = height - imgHeight;
                    break;
                case Renvaren.Controls.SmartGrid.Alignment.TopCenter:
                    x0 = width / 2 - imgWidth / 2;
                    break;
                case Renvaren.Controls.SmartGrid.Alignment.MiddleCenter:
                    x0 = width / 2 - imgWidth / 2;
                    y0 = height / 2 - imgHeight / 2;
                    break;
                case Renvaren.Controls.SmartGrid.Alignment.BottomCenter:
                    x0 = width / 2 - imgWidth / 2;
                    y0 = height - imgHeight;
                    break;
                case Renvaren.Controls.SmartGrid.Alignment.TopRight:
                    x0 = width - imgWidth;
                    break;
                case Renvaren.Controls.SmartGrid.Alignment.MiddleRight:
                    x0 = width - imgWidth;
                    y0 = height / 2 - imgHeight / 2;
                    break;
                case Renvaren.Controls.SmartGrid.Alignment.BottomRight:
                    x0 = width - imgWidth;
                    y0 = height - imgHeight;
                    break;
            }
            Rectangle drawBounds = new Rectangle(0, 0, width, height);
            drawBounds.Offset(-x0, -y0);
            srcRect = Rectangle.Intersect(srcRect, drawBounds);
            if (imgWidth < width)
            {
                bounds.Width = srcRect.Width;
            }

            if (imgHeight < height)
            {
                bounds.Height = srcRect.Height;
            }
            bounds.Offset(x0 > 0 ? x0 : 0, y0 > 0 ? y0 : 0);
            gr.DrawImage(img, bounds, srcRect, GraphicsUnit.Pixel);
        }

        internal static void DrawToolTip(SmartGrid parent, Graphics gr, Brush foreBrush, Rectangle layoutRectangle, Rectangle ellipsisArea, string text, float tooltipClickArea)
        {
            if (parent == null) return;
            bool rtl = parent != null ? parent.RightToLeft : false;
            if (parent.ToolTipType == ToolTipType.Triangle)
            {
                int triangleSize = SmartGrid.DefaultTooltipWidth;
                Point pt1 = new Point(0, 0);
                Point pt2 = new Point(0, -triangleSize);
                Point pt3 = new Point(-triangleSize, 0);
                // The triangle's right angle sits at the bottom-right corner, or with
                // right-to-left layout one pixel left of the bottom-left corner, and mirroring pt3
                // makes it point into the cell.
                if (rtl) pt3.X = pt3.X * -1;
                int xOffsetReference = rtl == false ? layoutRectangle.Right : layoutRectangle.Left - 1;
                int yOffsetReference = layoutRectangle.Bottom;
                pt1.Offset(xOffsetReference, yOffsetReference);
                pt2.Offset(xOffsetReference, yOffsetReference);
                pt3.Offset(xOffsetReference, yOffsetReference);
                Point[] points = new Point[] { 
                    pt1, pt2, pt3
                };
                gr.FillPolygon(foreBrush, points);
                // The hit area becomes the triangle's bounding square, one pixel larger than
                // triangleSize each way; ellipsisArea is a struct copy, so changes reach the grid
                // only through AddTooltipArea.
                ellipsisArea = new Rectangle(xOffsetReference - (rtl == false ? triangleSize : 0), yOffsetReference - triangleSize, triangleSize + 1, triangleSize + 1);
            }
            // A non-negative value is a percentage of the cell width: a 200-pixel cell with 25
            // gives a 50-pixel area covering the cell's full height.
            if (tooltipClickArea >= 0)
            {
                ellipsisArea.Y = layoutRectangle.Y;
                ellipsisArea.Height = layoutRectangle.Height;
                int width = (int)((layoutRectangle.Width * tooltipClickArea) / 100);
                if (rtl == false)
                {
                    // X is moved before Width is set, so Right still refers to the old right edge
                    // and that edge stays fixed; with right-to-left layout the left edge stays
                    // instead.
                    ellipsisArea.X = ellipsisArea.Right - width;
                }
                ellipsisArea.Width = width;
            }
            // The last argument is true only when no percentage click area was given.
            parent.AddTooltipArea(ellipsisArea, text, tooltipClickArea < 0);
        }
	}
}

/*
 * Draws an image onto a Graphics with the standard DrawImage and FillRectangle calls, applying the
 * ImageAttributes given at construction to each copy. Copy takes a pixel-unit source rectangle and
 * draws it either unscaled or stretched into a destination rectangle. Fill paints a solid color,
 * or a color read from one pixel of the image.
 */
using System.Drawing;

namespace Renvaren.Drawing.Imaging
{
	internal struct NormaiAttrImagePrimitives : IImagePrimitives
	{
		private System.Drawing.Graphics m_graphics;
		private System.Drawing.Image m_image;
		private System.Drawing.Imaging.ImageAttributes m_imageAttr;

		public NormaiAttrImagePrimitives(System.Drawing.Graphics graphics, System.Drawing.Image image, System.Drawing.Imaging.ImageAttributes imageAttr)
		{
			m_graphics = graphics;
			m_image = image;
			m_imageAttr = imageAttr;
		}

		public void Copy(int dstX, int dstY, Rectangle r)
		{
            m_graphics.DrawImage(m_image, new Rectangle(dstX, dstY, r.Width, r.Height), r.X, r.Y, r.Width, r.Height, System.Drawing.GraphicsUnit.Pixel, m_imageAttr);
		}
		public void Copy(Rectangle destRect, Rectangle srcRect)
		{
            m_graphics.DrawImage(m_image, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, System.Drawing.GraphicsUnit.Pixel, m_imageAttr);
		}
		/// <summary>
		/// Only a Bitmap can be sampled with GetPixel; any other image draws nothing.
		/// </summary>
		public void Fill(Rectangle r, int imgX, int imgY)
		{
			if (m_image is Bitmap)
				Fill(r, ((Bitmap)m_image).GetPixel(imgX, imgY));
		}
		/// <summary>
		/// The brush is disposed after the fill, and the image attributes are not applied to fills.
		/// </summary>
		public void Fill(Rectangle r, Color col)
		{
			using (SolidBrush brush = new SolidBrush(col))
			{
				m_graphics.FillRectangle(brush, r);
			}
		}
	}
}

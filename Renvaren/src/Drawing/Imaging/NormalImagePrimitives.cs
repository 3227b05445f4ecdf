/*
 * Offers the same Copy and Fill operations as the attribute-based variant but without
 * ImageAttributes. Copy blits a pixel-unit source rectangle, unscaled or stretched, through
 * DrawImage. Fill paints a solid or image-sampled color through a temporary SolidBrush.
 */
using System.Drawing;

namespace Renvaren.Drawing.Imaging
{
	internal struct NormalImagePrimitives : IImagePrimitives
	{
		private System.Drawing.Graphics m_graphics;
		private System.Drawing.Image m_image;

		public NormalImagePrimitives(System.Drawing.Graphics graphics, System.Drawing.Image image)
		{
			m_graphics = graphics;
			m_image = image;
		}

		public void Copy(int dstX, int dstY, Rectangle r)
		{
            // The destination keeps the source rectangle's size, so this overload never scales.
            m_graphics.DrawImage(m_image, new Rectangle(dstX, dstY, r.Width, r.Height), r, System.Drawing.GraphicsUnit.Pixel);
		}
		public void Copy(Rectangle destRect, Rectangle srcRect)
		{
            m_graphics.DrawImage(m_image, destRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
		}
		/// <summary>
		/// Only a Bitmap exposes GetPixel; other images draw nothing.
		/// </summary>
		public void Fill(Rectangle r, int imgX, int imgY)
		{
			if (m_image is Bitmap)
				Fill(r, ((Bitmap)m_image).GetPixel(imgX, imgY));
		}
		public void Fill(Rectangle r, Color col)
		{
			using (SolidBrush brush = new SolidBrush(col))
			{
				m_graphics.FillRectangle(brush, r);
			}
		}
	}
}

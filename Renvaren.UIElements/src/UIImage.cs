// Stand-in for Renvaren.UIElements.UIImage, which neither copy of the library holds: written from
// its callers in the program (Image, ImageSizeMode, ImageTransparentColor, an "Image" data
// binding; layout, border and the rest come from UIControl) and from the ImageSizeMode values.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;

using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Element that shows one image, placed and sized by its ImageSizeMode.
	/// </summary>
	public class UIImage : UIControl
	{
		private Image m_image;
		private ImageSizeMode m_sizeMode = ImageSizeMode.Normal;
		private Color m_imageTransparentColor = Color.Transparent;
		private ImageAttributes m_imageAttributes;

		public UIImage()
		{
		}

		/// <summary>
		/// Gets or sets the image shown by the element.
		/// </summary>
		[XmlIgnore]
		public Image Image
		{
			get { return m_image; }
			set
			{
				if (m_image != value)
				{
					m_image = value;
					if (m_sizeMode == ImageSizeMode.AutoSize)
						SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets how the image is placed and sized within the element.
		/// </summary>
		[DefaultValue(ImageSizeMode.Normal), XmlAttribute]
		public ImageSizeMode ImageSizeMode
		{
			get { return m_sizeMode; }
			set
			{
				if (m_sizeMode != value)
				{
					m_sizeMode = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color drawn as transparent in the image.
		/// </summary>
		[XmlIgnore]
		public Color ImageTransparentColor
		{
			get { return m_imageTransparentColor; }
			set
			{
				if (value != m_imageTransparentColor)
				{
					m_imageTransparentColor = value.IsEmpty ? Color.Transparent : value;
					if (m_imageAttributes == null)
						m_imageAttributes = new ImageAttributes();
					m_imageAttributes.SetColorKey(m_imageTransparentColor, m_imageTransparentColor);
					Invalidate();
				}
			}
		}

		protected internal override Size MeasureContentSize(Graphics gx, Size parentSize)
		{
			// The element's own size follows the image only in AutoSize mode.
			if (m_sizeMode == ImageSizeMode.AutoSize && m_image != null)
				return m_image.Size;
			return base.MeasureContentSize(gx, parentSize);
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Image image = m_image;
			if (image == null || rect.Width <= 0 || rect.Height <= 0)
				return;

			Size sz = image.Size;
			Rectangle src = new Rectangle(Point.Empty, sz);
			Rectangle dst;
			switch (m_sizeMode)
			{
				case ImageSizeMode.StretchImage:
					dst = rect;
					break;
				case ImageSizeMode.AutoSize:
				case ImageSizeMode.CenterImage:
					dst = new Rectangle(rect.X + (rect.Width - sz.Width) / 2, rect.Y + (rect.Height - sz.Height) / 2, sz.Width, sz.Height);
					break;
				case ImageSizeMode.Zoom:
				case ImageSizeMode.Fit:
					{
						// Zoom shows the whole image, Fit fills the element; both keep the aspect
						// ratio and center the image.
						float sx = (float)rect.Width / sz.Width;
						float sy = (float)rect.Height / sz.Height;
						float s = m_sizeMode == ImageSizeMode.Zoom ? Math.Min(sx, sy) : Math.Max(sx, sy);
						int w = (int)(sz.Width * s);
						int h = (int)(sz.Height * s);
						dst = new Rectangle(rect.X + (rect.Width - w) / 2, rect.Y + (rect.Height - h) / 2, w, h);
						break;
					}
				default:
					dst = new Rectangle(rect.Location, sz);
					break;
			}

			// The image never spills out of the element's content area.
			Rectangle clipped = Rectangle.Intersect(dst, rect);
			if (clipped.Width <= 0 || clipped.Height <= 0)
				return;
			if (clipped != dst)
			{
				float fx = (float)src.Width / dst.Width;
				float fy = (float)src.Height / dst.Height;
				src = new Rectangle((int)((clipped.X - dst.X) * fx), (int)((clipped.Y - dst.Y) * fy), (int)(clipped.Width * fx), (int)(clipped.Height * fy));
				dst = clipped;
			}
			if (m_imageAttributes != null)
				e.Graphics.DrawImageEx(image, dst, src, m_imageAttributes);
			else
				e.Graphics.DrawImageEx(image, dst, src);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_imageAttributes != null)
			{
				m_imageAttributes.Dispose();
				m_imageAttributes = null;
			}
			base.Dispose(disposing);
		}
	}
}

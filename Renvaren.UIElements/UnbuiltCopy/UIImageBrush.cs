/*
 * Holds the image part of a brush: an image, its layout and extra image properties. Create reads
 * it from UIReader attributes, and WriteImage emits it as an "Image" element. Reset, SetImage and
 * Copy use the BrushFlags.ImageDestructor bit to decide disposal. The image is disposed on reset
 * only while that bit is clear, and every reset or copy sets the bit.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using Renvaren.Drawing;

	internal class UIImageBrush
	{
		internal static UIImageBrush Create(UIReader reader)
		{
			// QVGA reads "Source"; otherwise "SourceVGA" is read, falling back to "Source" when it
			// is empty.
			string sAttribute = reader.GetAttribute(Constants.IsQVGA ? "Source" : "SourceVGA");
			if (string.IsNullOrEmpty(sAttribute) && !Constants.IsQVGA) sAttribute = reader.GetAttribute("Source");
			// The source value only gates creation and is not loaded here. Without ImageLayout or
			// ImageBrushProperties the result is still null.
			if (!string.IsNullOrEmpty(sAttribute))
			{
				UIImageBrush brush = null;
				if (!string.IsNullOrEmpty(sAttribute = reader.GetAttribute("ImageLayout")))
				{
					brush = new UIImageBrush();
					// Parsing is case-sensitive, and an unknown name throws.
					brush.m_imageLyout = (ImageLayout)Enum.Parse(typeof(ImageLayout), sAttribute, false);												
				}
				if (!string.IsNullOrEmpty(sAttribute = reader.GetAttribute("ImageBrushProperties")))
				{
					if (brush == null) brush = new UIImageBrush();
					brush.m_imageBrushProperties.FromString(sAttribute);												
				}
				return brush;
			}
			return null;
		}
		internal void WriteImage(UIWriter writer, bool bCreatedImage)
		{
			writer.WriteStartElement("Image");
			if (m_image != null)
				writer.Write(m_image);
			// Tile is the default layout, so it is omitted.
			if (m_imageLyout != ImageLayout.Tile)
				writer.WriteAttributeString("ImageLayout", m_imageLyout.ToString());
			if (!bCreatedImage && !m_imageBrushProperties.IsEmpty)
				writer.WriteAttributeString("ImageBrushProperties", m_imageBrushProperties.ToString());	
			writer.WriteEndElement();
		}
		public bool ResetAll(ref BrushFlags flags)
		{
			m_imageBrushProperties = ImageBrushProperties.Empty;
			m_imageLyout = ImageLayout.Tile;
			return ResetImage(ref flags);
		}
		public bool ResetImage(ref BrushFlags flags)
		{
			if (m_image != null)
			{
				// After disposal the bit is set, so a later reset will not dispose again.
				if (m_image != null && (flags & BrushFlags.ImageDestructor) == 0) m_image.Dispose();
				m_image = null;
				flags |= BrushFlags.ImageDestructor;
				m_imageBrushProperties.HasAlphaChannel = false;
				return true;
			}
			return false;
		}
		public bool SetImage(System.Drawing.Image value, ref BrushFlags flags)
		{
			if (m_image != value)
			{
				ResetImage(ref flags);
				m_image = value;
				// Only a Bitmap is checked for alpha; other image types count as opaque.
				m_imageBrushProperties.HasAlphaChannel = m_image != null && m_image is Bitmap && BitmapEx.HasAlphaChannel(m_image as Bitmap);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Solid fill means an opaque image with the default Tile layout.
		/// </summary>
		public bool HasSolidFill { get { return m_image != null && !m_imageBrushProperties.HasAlphaChannel && m_imageLyout == ImageLayout.Tile; } }
		public bool IsEmpty { get { return m_image == null && m_imageLyout == ImageLayout.Tile && m_imageBrushProperties.IsEmpty;} }
		public bool Equals(UIImageBrush src)
		{
			// A null source compares equal only to an empty brush.
			if (src == null) return IsEmpty;
			if (!m_imageBrushProperties.Equals(src.m_imageBrushProperties)) return false;
			if (m_imageLyout != src.m_imageLyout) return false;
			if (m_image != null && src.m_image != null)
			{
				if (!m_image.Equals(src.m_image)) return false;
			}
			else if (m_image != null || src.m_image != null) return false;
			return true;
		}
		public void Copy(UIImageBrush src, ref BrushFlags flags)
		{			
			m_imageBrushProperties = src.m_imageBrushProperties;
			m_imageLyout = src.m_imageLyout;
			// The image reference is shared, not cloned. Setting the bit stops this brush from
			// disposing it on reset.
			m_image = src.m_image;
			flags |= BrushFlags.ImageDestructor;
		}

		public System.Drawing.Image m_image = null;		
		public ImageBrushProperties m_imageBrushProperties = ImageBrushProperties.Empty;
		public ImageLayout m_imageLyout = ImageLayout.Tile;
	}
}

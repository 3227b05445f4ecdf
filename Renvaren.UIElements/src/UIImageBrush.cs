/*
 * Holds the image, layout and extra properties of an image background, with ownership of the image
 * tracked through a BrushFlags value that the caller passes by reference. ResetImage and SetImage
 * dispose a replaced image only while that flag lacks OwnedImage, and both ResetImage and Copy set
 * it, so a copied brush shares the image without disposing it. Create and WriteImage read and
 * write the layout and properties as XML attributes.
 */
using System;
using System.Drawing;
using Renvaren.UIElements.Themes;
using System.Drawing.Imaging;
using Renvaren.Drawing;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
	internal class UIImageBrush
	{
		public Image m_image;
		public ImageBrushProperties m_imageBrushProperties = ImageBrushProperties.Empty;
		public ImageLayout m_imageLyout = ImageLayout.Tile;

		public UIImageBrush()
		{
		}

		/// <summary>
		/// Layout goes back to Tile and the properties to empty before the image is dropped; the
		/// result is true only if an image was present.
		/// </summary>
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
				if (m_image != null && (flags & BrushFlags.OwnedImage) == 0)
					m_image.Dispose();
				m_image = null;
				flags |= BrushFlags.OwnedImage;
                m_imageBrushProperties.HasAlphaChannel = false;
				return true;
			}
			return false;
		}
        
        public bool SetImage(Image value, ref BrushFlags flags)
		{
			if (m_image != value)
			{
				ResetImage(ref flags);
                m_image = value;
				// Alpha is checked only for Bitmap instances; any other Image type counts as
				// opaque.
				m_imageBrushProperties.HasAlphaChannel = m_image != null && m_image is Bitmap && BitmapEx.HasAlphaChannel(m_image as Bitmap);
				return true;
			}
			return false;
		}
        
        public bool HasSolidFill 
		{ 
			get 
            {
                // True only for a tiled image without alpha, so the image alone covers the whole
                // area.
                return m_image != null && !m_imageBrushProperties.HasAlphaChannel && m_imageLyout == ImageLayout.Tile;
			} 
		}
        
        public bool IsEmpty 
		{ 
			get 
            {
                return m_image == null && m_imageLyout == ImageLayout.Tile && m_imageBrushProperties.IsEmpty; 
			} 
            
        }
        
        public bool Equals(UIImageBrush src)
		{
			// A missing source equals this brush only when this one is empty.
			if (src == null)
				return IsEmpty;

			if (!m_imageBrushProperties.Equals(src.m_imageBrushProperties))
				return false;
			if (m_imageLyout != src.m_imageLyout)
				return false;

			if (m_image != null && src.m_image != null)
			{
				if (!m_image.Equals(src.m_image))
					return false;
			}
			else if (m_image != null || src.m_image != null)
				return false;

			return true;
        }
        
        public void Copy(UIImageBrush src, ref BrushFlags flags)
		{
			m_imageBrushProperties = src.m_imageBrushProperties;
			m_imageLyout = src.m_imageLyout;
			// The image reference is shared, not cloned; setting OwnedImage keeps a later
			// ResetImage from disposing it.
			m_image = src.m_image;
			flags |= BrushFlags.OwnedImage;
		}
		
		internal static UIImageBrush Create(UIReader reader)
		{
			// can not localize
			string sImage = reader.GetAttribute(Constants.IsQVGA ? "Source" : "SourceVGA");
			if (string.IsNullOrEmpty(sImage) && !Constants.IsQVGA)
                sImage = reader.GetAttribute("Source");
			if (!string.IsNullOrEmpty(sImage))
			{
				string attr;
				UIImageBrush brsh = null;
				// A brush is created only when ImageLayout or ImageBrushProperties is present, so
				// a source alone yields null; Enum.Parse is case-sensitive and throws on unknown
				// names.
				if (!string.IsNullOrEmpty(attr = reader.GetAttribute("ImageLayout")))
				{
					brsh = new UIImageBrush();
					brsh.m_imageLyout = (ImageLayout)Enum.Parse(typeof(ImageLayout), attr, false);
				}            
				if (!string.IsNullOrEmpty(attr = reader.GetAttribute("ImageBrushProperties")))
				{
					if (brsh == null)
						brsh = new UIImageBrush();
					brsh.m_imageBrushProperties.FromString(attr);
				}
				return brsh;
			}
			return null;
		}
		
		internal void WriteImage(UIWriter writer, bool bCreatedImage)
		{
			writer.WriteStartElement("Image");
			if (m_image != null)
				writer.Write(m_image);

			// Tile is the default and is left out; properties are skipped for created images.
			if (m_imageLyout != ImageLayout.Tile)
				writer.WriteAttributeString("ImageLayout", m_imageLyout.ToString());
			if (!bCreatedImage && !m_imageBrushProperties.IsEmpty)
				writer.WriteAttributeString("ImageBrushProperties", m_imageBrushProperties.ToString());
			writer.WriteEndElement();
		}
	}
}

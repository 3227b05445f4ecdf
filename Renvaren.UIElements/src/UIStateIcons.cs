using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents images for particular element state.
	/// </summary>
	internal class UIStateIcons : IUISerializable, IDisposable
	{
		/// <summary>
		/// Gets or sets the image align.
		/// </summary>
		/// <value>The image align.</value>
		public Alignment ImageAlignment;
		/// <summary>
		/// Gets or sets the image list.
		/// </summary>
		/// <value>The image list.</value>
		public ImageListEx ImageList;
		/// <summary>
		/// Gets or sets the relation between image and text.
		/// </summary> 
		/// <value>The relation between image and text.</value>
		public TextImageRelation TextImageRelation = TextImageRelation.ImageBeforeText;
		/// <summary>
		/// Gets or sets the text image spacing.
		/// </summary>
		/// <value>The text image spacing.</value>
		public int TextImageSpacing;
		/// <summary>
		/// Gets or sets the image transparent color.
		/// </summary>
		/// <value>The image transparent color.</value>
		public Color ImageTransparentColor 
		{
			get
			{
				return m_imageTransparentColor;
			}
			set
			{
				if(value != m_imageTransparentColor)
				{
					// An empty color is stored as Transparent so WriteHeader's comparison treats
					// both as the default.
					value = value.IsEmpty ? Color.Transparent : value;
					m_imageTransparentColor = value;
					if(m_imageAttributes == null) m_imageAttributes = new ImageAttributes();
					// SetColorKey with the same low and high value makes exactly that color
					// transparent when DrawImage passes these attributes.
					m_imageAttributes.SetColorKey(value, value);
				}
			}
		}
		private Color m_imageTransparentColor = Color.Transparent;
		private ImageAttributes m_imageAttributes;
		private UIIcon[] m_stateImages;

		
		/// <summary>
		/// Creates a new icon.
		/// </summary>
		public UIStateIcons()
		{			
			// One slot per state, indexed by ElementState and in the same order as imageNames.
			m_stateImages = new UIIcon[4];
		}
		
		/// <summary>
		/// Creates a new icon and loads it from xml.
		/// </summary>
		/// <param name="reader"></param>		
		internal UIStateIcons(UIReader reader)
		{
			m_stateImages = new UIIcon[4];
			ReadXml(reader);
		}
		
		/// <summary>
		/// Disposes the object
		/// </summary>
		public void Dispose()
		{
			if(m_imageAttributes != null)
			{
				m_imageAttributes.Dispose();
				m_imageAttributes = null;
			}
		}
		
		/// <summary>
		/// Gets the image index for particular state
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns> 
		public int GetImageIndex(ElementState state)
		{
			// The Normal state defaults to index 0 and the other states to -1.
			if(m_stateImages[(int)state] == null)
				return state == ElementState.Normal ? 0 : -1;
			return m_stateImages[(int)state].ImageIndex;
		}

		/// <summary>
		/// Gets the state icon for particular  state.
		/// </summary>
		/// <param name="state"></param>
		/// <returns>The state icon.</returns>  
		public StateIcon GetStateIcon(ElementState state)
		{
			if(m_stateImages[(int)state] == null)
				return StateIcon.None;
			return m_stateImages[(int)state].StateIcon;
		}
		
		/// <summary>
		/// Gets the icon for particular state.
		/// </summary>
		/// <param name="state"></param>
		/// <returns>The icon.</returns>  
		public UIIcon GetIcon(ElementState state)
		{
			return m_stateImages[(int)state];
		}

		/// <summary>
		/// Gets the state image.
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public Image GetStateImage(ElementState state)
		{
			if(m_stateImages[(int)state] != null)			
				return m_stateImages[(int)state].Image;
			return null;
		}
		
		/// <summary>
		/// Gets the image to draw.
		/// </summary>
		/// <param name="state"></param>
		/// <returns>The image to draw.</returns> 
		public Image GetImageToDraw(ElementState state)
		{
			Image image = null;
			int index = -1;
			UIIcon icon = GetIcon(state);
			if(icon != null)
			{
				image = icon.Image;
				// An icon without an image index but with a StateIcon is drawn from the theme's
				// resource images, ahead of any explicit image.
				if((index = icon.ImageIndex) == -1 && icon.StateIcon != StateIcon.None)
				{
					index = (int)icon.StateIcon;
					return UIThemeManager.ResourceImages.LoadImage((ResourceImagesName)index);
				}
			}

			if(image != null)
				return image;

			if(ImageList != null)
			{
				if(index < 0)						
					index = m_stateImages[0] != null ? m_stateImages[0].ImageIndex : 0;
				if(index >= 0 && index < ImageList.Images.Count)
					image = ImageList.Images[index];

				if(image != null)
					return image;
			}
			// Any state that yields no image falls back to the Normal state; the Normal state
			// stops here to avoid endless recursion.
			return (state == ElementState.Normal) ? GetStateImage(ElementState.Normal) : GetImageToDraw(ElementState.Normal);
		}

		/// <summary>
		/// Gets the valid state icon for particular state.
		/// </summary>
		/// <param name="state"></param>
		/// <param name="propertyChangedEvent"></param>
		/// <returns>The valid state icon.</returns>
		public UIIcon GetValidStateIcon(ElementState state, EventHandler propertyChangedEvent)
		{
			if(m_stateImages[(int)state] == null)
			{
				// New icons use index 0 for Normal and -1 for the other states, the same defaults
				// GetImageIndex assumes.
				m_stateImages[(int)state] = new UIIcon(null, state == ElementState.Normal ? 0 : -1);
				m_stateImages[(int)state].PropertyChanged += propertyChangedEvent;
			}
			return m_stateImages[(int)state];
		}

		/// <summary>
		/// Determines whether should the state image be serialized.
		/// </summary>
		/// <param name="state">State.</param>
		/// <returns><c>true</c> if the state image should be serialized; otherwise, <c>false</c>.</returns>
		public bool ShouldSerializeImage(ElementState state)
		{
			return m_stateImages[(int)state] != null && m_stateImages[(int)state].Image != null;
		}

		/// <summary>
		/// Determines whether should the state icon be serialized.
		/// </summary>
		/// <param name="state">State.</param>
		/// <returns><c>true</c> if the state icon should be serialized; otherwise, <c>false</c>.</returns>
		public bool ShouldSerializeIcon(ElementState state)
		{
			return m_stateImages[(int)state] != null && !m_stateImages[(int)state].IsEmpty;
		}

		/// <summary>
		/// Resets the image to default.
		/// </summary>
		/// <param name="state">State.</param>
		public void ResetImage(ElementState state)
		{
			if(m_stateImages[(int)state] != null)
				m_stateImages[(int)state].Image = null;
		}

		/// <summary>
		/// Resets the state icon to default.
		/// </summary>
		/// <param name="state">State.</param>
		/// <param name="propertyChangedEvent">Property changed event.</param>
		public void ResetIcon(ElementState state, EventHandler propertyChangedEvent)
		{
			if(m_stateImages[(int)state] != null)
			{
				m_stateImages[(int)state].PropertyChanged -= propertyChangedEvent;
				// Handler is unhooked before the slot is cleared, so a dropped icon no longer
				// raises events on the owner.
				m_stateImages[(int)state] = null;
			}
		}

		/// <summary>
		/// Draws the image.
		/// </summary>
		/// <param name="e">Event args.</param>
		/// <param name="image">Image.</param>
		/// <param name="area">Area.</param>
		/// <param name="X">The X coordinate.</param>
		/// <param name="Y">The Y coordinate.</param>
		public void DrawImage(UIPaintEventArgs e, Image image, Rectangle area, int X, int Y)
		{
			// The image rectangle is clipped to both the area and the paint clip; X and Y are then
			// reused as the source offset into the image. Example: image at (10,10) 32x32 clipped
			// to area starting at (20,0) gives r.X=20 and a source offset of X=10.
			Rectangle r = new Rectangle(X, Y, image.Width, image.Height);
			r.Intersect(area);
			r.Intersect(e.Clip.Rectangle);
			X = r.X - X;
			Y = r.Y - Y;
			int cx = r.Width;
			int cy = r.Height;
			if(cx > 0 && cy > 0)
				e.Graphics.DrawImageEx(image, r, new Rectangle(X, Y, cx, cy), m_imageAttributes);
		}

		/// <summary>
		/// Reads the XML.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void ReadXml(UIReader reader)
		{  
			// Read before attributes are walked, since moving to attributes changes what
			// IsEmptyElement reports.
			bool bNoContent = reader.IsEmptyElement;
			// Existing state icons are discarded, so reading replaces rather than merges.
			m_stateImages = new UIIcon[4];
			while (reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
				case "ImageList":
					ImageList = reader.GetImageList(reader.Value, "ImageListEx") as ImageListEx;
					break;
				case "ImageAlignment":
                    ImageAlignment = (Alignment)reader.AttributeToEnum(typeof(Alignment), reader.Value, default(Alignment));
					break;
				case "TextImageRelation":
					TextImageRelation = (TextImageRelation)reader.AttributeToEnum(typeof(TextImageRelation), reader.Value, TextImageRelation.ImageBeforeText);
					break;
				case "ImageTransparentColor":
					ImageTransparentColor = reader.ToColor(reader.Value);
					break;
				}
			}

			if (!bNoContent)
				while (reader.Read() && reader.NodeType != XmlNodeType.EndElement)
				{
					if (reader.NodeType != XmlNodeType.Element || reader.Name != "Image")
						continue;
					string sName = reader["Name"];
					// Image elements whose Name matches no entry in imageNames are skipped.
					for (int i = 0; i < 4; i++)
						if (sName == imageNames[i])
						{
							m_stateImages[i] = new UIIcon(reader);
							break;
						}
				}
		}

		/// <summary>
		/// Writes the header.
		/// </summary>
		/// <param name="writer">Writer.</param>
		private void WriteHeader(UIWriter writer)
		{
			writer.WriteStartElement("Images");
			if(ImageAlignment != 0)
				writer.WriteAttributeString("ImageAlignment", ImageAlignment.ToString());
			if(TextImageRelation != TextImageRelation.ImageBeforeText)
				writer.WriteAttributeString("TextImageRelation", TextImageRelation.ToString());
			if(m_imageTransparentColor != Color.Transparent)
				writer.WriteAttributeObject("ImageTransparentColor", m_imageTransparentColor);
			if(ImageList != null)
				writer.Write(ImageList);
		}

		/// <summary>
		/// Writes the XML.
		/// </summary>
		/// <param name="writer">Writer.</param>
		/// <param name="name">Name.</param>
		public void WriteXml(UIWriter writer, string name)
		{
			bool bOpened = false;
			// With an image list the header is always written, even when no state icon follows, so
			// the list itself is kept.
			if(ImageList != null)
			{
				WriteHeader(writer);
				bOpened = true;
			}
			for(int i = 0; i < 4; i++)
			{
				UIIcon iconData = m_stateImages[i];
				if(iconData == null)
					continue;
				// An icon is written only if it has its own image or an index usable with the
				// image list.
				if(iconData.Image == null && (ImageList == null || iconData.ImageIndex < 0))
					continue;
				// The Images element is opened lazily so nothing is written when no icon
				// qualifies.
				if(!bOpened)
				{
					WriteHeader(writer);
					bOpened = true;
				}
				iconData.WriteXml(writer, imageNames[i]);
			}
			if(bOpened)
				writer.WriteEndElement();
		}

		/// <summary>
		/// Image names.
		/// </summary>
		internal static string[] imageNames = {"NormalImage", "DisabledImage", "PressedImage", "FocusedImage"};
	}
}

using System;
using System.Xml.Serialization;
using System.Drawing;
using Renvaren.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Represents the text styles of UIElement objects used in themes.
	/// </summary>
	public class UITextStyle : StyleValues
	{

		/// <summary>
		/// Releases all unmanaged and managed resources.
		/// </summary>
		public override void Dispose()
		{
			m_text = null;
		}

		/// <summary>
		/// Gets text rendering parameters.
		/// </summary>
		public UIText Text
		{
			get
			{
				// Values are decoded incrementally: only entries added since the last decode are
				// applied, tracked by m_lastDecodedIndex.
				if (m_lastDecodedIndex < m_styleValues.Count)
					DecodeTextStyle();
				return m_text;
			}
		}

		/// <summary>
		/// Applies each known name to m_text; a later entry with the same name overwrites an
		/// earlier one, since entries are applied in list order. Unknown names set the NotDecoded
		/// flag.
		/// </summary>
		private void DecodeTextStyle()
		{
			for (int i = m_lastDecodedIndex; i < m_styleValues.Count; i++)
			{
				StyleValue value = m_styleValues[i];
				switch (value.Name)
				{
					case "ForeColor":
						// Direct casts throw if the stored value is not a Color; Font uses "as",
						// so a wrong type yields a null font.
						m_text.ForeColor = (Color)value.Value;
						value.KnownProperty = true;
						break;
					case "ForeShadow":
						m_text.ForeShadow = (Color)value.Value;
						value.KnownProperty = true;
						break;
					case "Font":
						m_text.Font = value.Value as Font;
						value.KnownProperty = true;
						break;
				}
				if (!value.KnownProperty)
					this.m_flags |= InternalStyleFlags.NotDecoded;
			}
			// Marks all current entries as processed; e.g. with 5 entries and index 3, only
			// entries 3 and 4 were applied and the index becomes 5.
			m_lastDecodedIndex = m_styleValues.Count;
		}

		/// <summary>
		/// Saves style data as an XML representation using a specified writer.
		/// </summary>
		/// <param name="writer">Xml writer</param>
		/// <param name="name">Style name</param>
		public override void WriteXml(UIWriter writer, string name)
		{
			UIText text = this.Text;
			// An empty text style writes nothing, so absent and empty styles serialize the same
			// way.
			if (text != null && !text.IsEmpty)
				text.WriteXml(writer, name);
		}

		/// <summary>
		/// Loads style data from an XML representation using the specified reader.
		/// </summary>
		/// <param name="reader">Xml reader</param>
		public override void ReadXml(UIReader reader)
		{
			// Reading goes straight into m_text and bypasses the name-value list.
			this.m_text.ReadXml(reader);
		}

		private UIText m_text = new UIText();
	}

	/// <summary>
	/// Represents the brush styles of UIElement objects used in themes.
	/// </summary>
	public class UIBrushStyle : StyleValues
	{

		/// <summary>
		/// Releases all unmanaged and managed resources.
		/// </summary>
		public override void Dispose()
		{
			if (this.m_brush != null)
			{
				this.m_brush.Dispose();
				this.m_brush = null;
			}
		}

		/// <summary>
		/// Gets the brush rendering parameters.
		/// </summary>
		public UIBrush Brush
		{
			get
			{
				if (m_lastDecodedIndex < m_styleValues.Count)
					DecodeBrushStyle();
				return m_brush;
			}
		}

		/// <summary>
		/// Same incremental scheme as the text style: entries from m_lastDecodedIndex onward are
		/// applied to m_brush.
		/// </summary>
		private void DecodeBrushStyle()
		{
			for (int i = m_lastDecodedIndex; i < m_styleValues.Count; i++)
			{
				StyleValue value = m_styleValues[i];
				switch (value.Name)
				{
					case "BackColor":
						m_brush.BackColor = (Color)value.Value;
						value.KnownProperty = true;
						break;
					case "BorderThickness":
						m_brush.BorderThickness = (int)value.Value;
						value.KnownProperty = true;
						break;
					case "BorderColor":
						m_brush.BorderColor = (Color)value.Value;
						value.KnownProperty = true;
						break;
					case "Gradient":
						m_brush.Gradient = value.Value as GradientColor;
						value.KnownProperty = true;
						break;
					case "Image":
						// A non-Image value is still marked known but leaves the brush image
						// unchanged.
						if (value.Value is Image)
                        {
							m_brush.Image = (value.Value as Image);
							// SharedImage marks the image as coming from the style entry rather
							// than being owned by this brush.
							m_brush.SharedImage = true;
                        }
						value.KnownProperty = true;
						break;
					case "ImageProperties":
						m_brush.ImageBrushProperties = (ImageBrushProperties)value.Value;
						value.KnownProperty = true;
						break;
					case "ImageLayout":
						m_brush.ImageLayout = (ImageLayout)value.Value;
						value.KnownProperty = true;
						break;					
				}
				if (!value.KnownProperty)
					this.m_flags |= InternalStyleFlags.NotDecoded;
			}
			m_lastDecodedIndex = m_styleValues.Count;
		}

		/// <summary>
		/// Saves style data as an XML representation using a specified writer.
		/// </summary>
		/// <param name="writer">Xml writer</param>
		/// <param name="name">Style name</param>
		public override void WriteXml(UIWriter writer, string name)
		{
			UIBrush brush = this.Brush;
			// Brushes that UIBrushBase.IsNull treats as null write nothing.
			if (!UIBrushBase.IsNull(brush))
				brush.WriteXml(writer, name);
		}

		/// <summary>
		/// Loads style data from an XML representation using the specified reader.
		/// </summary>
		/// <param name="reader">Xml reader</param>
		public override void ReadXml(UIReader reader)
		{
			this.m_brush.ReadXml(reader);
		}

		private UIBrush m_brush = new UIBrush();
	}

}

using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

using Renvaren.Drawing;
using Renvaren.UIElements.Design;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Text style for the UIText class
	/// </summary>
	[FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class UIText:IThemeable,IUISerializable,ICopyable
	{
		/// <summary>
		/// Creates a new UIText instance
		/// </summary>
		public UIText()
		{
		}
		/// <summary>
		/// Creates a new UIText instance from an existing one
		/// </summary>
		/// <param name="src">The UIText source instance</param>
		public UIText(UIText src)
		{
			// The Font reference is shared rather than duplicated. The cached height is not
			// copied, so the copy measures again on first use.
			m_font = src.m_font;
			m_foreColor = src.m_foreColor;
			m_foreShadow = src.m_foreShadow;
		}
		/// <summary>
		/// Creates a new UIText instance
		/// </summary>
		/// <param name="font">Font</param>
		/// <param name="foreColor">Foreground color</param>
		/// <param name="foreShadow">Shadow color</param>
		public UIText(Font font, Color foreColor, Color foreShadow)
		{
			m_font = font;
			m_foreColor = foreColor;
			m_foreShadow = foreShadow;
		}

		/// <summary>
		/// Creates a new UIText instance
		/// </summary>
		/// <param name="foreColor">Foreground color</param>
		public UIText(Color foreColor)
		{
			m_foreColor = foreColor;
		}

		internal UIText(UIReader reader)
		{
			ReadXml(reader);
		}

		/// <summary>
		/// Font used for the rendering of the UI element
		/// </summary>
		[XmlIgnore]
		public virtual Font Font
		{
			get { return m_font; }
			set 
			{
				if(m_font != value)
				{
					m_font = value;
					// Clears the cached height so the next FontHeight call measures the new font.
					m_fontHeight = 0;
					OnPropertyChanged(TextProperty.Font);
				}
			}
		}

		/// <summary>
		/// Indicated whether the Font property should be serialized to code or not.
		/// </summary>
		/// <returns><c>true</c> if the Font property should be serialized, <c>false</c> otherwise.</returns>
		protected virtual bool ShouldSerializeFont()
		{
			return Font != null;
		}

		/// <summary>
		/// Sets Font property to null so the FontStyle property will be used. Used for design.
		/// </summary>
		public virtual void ResetFont()
		{
			Font = null;
		}

		/// <summary>
		/// Shows if the ForeColor is transparent
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool TransparentForeColor
		{
			// Only alpha is tested, so any color with zero alpha counts as transparent, whatever
			// its RGB.
			get { return m_foreColor.A == 0; }
		}
		/// <summary>
		/// Foreground color of the UI element
		/// </summary>
		[XmlIgnore]
		public Color ForeColor
		{
			get{ return m_foreColor; }
			set
			{
				// An empty color is stored as Transparent, so IsEmpty and WriteXml see it as
				// unset.
				if (value.IsEmpty) {
					value = Color.Transparent;
				}
				if(m_foreColor != value)
				{
					m_foreColor = value;
					OnPropertyChanged(TextProperty.ForeColor);
				}
			}
		}

		/// <summary>
		/// Shadow color of the UI element
		/// </summary>
		[XmlIgnore]
		public Color ForeShadow
		{
			get{ return m_foreShadow; }
			set
			{
				if (value.IsEmpty) {
					value = Color.Transparent;
				}
				if(m_foreShadow != value)
				{
					m_foreShadow = value;
					OnPropertyChanged(TextProperty.ShadowForeColor);
				}
			}
		}

		/// <summary>
		/// Font Height
		/// </summary>
		/// <param name="ctrl">Container control</param>
		public int FontHeight(System.Windows.Forms.Control ctrl)
		{	
			// The height is measured once and cached. It stays 0 while there is no font or no
			// control to measure with.
			if(m_fontHeight == 0 && m_font != null && ctrl != null)
			{
				using (Graphics g = ctrl.CreateGraphics())
				{
					m_fontHeight = GraphicsEx.MeasureString(g, "Q", m_font, false).Height;
				}
			}
			return m_fontHeight;
		}

		/// <summary>
		/// Indicates whether the object is empty
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsEmpty
		{
			// Empty means both colors have zero alpha and there is no font.
			get	{ return m_foreColor.A == 0 && m_foreShadow.A == 0 && m_font == null; }
		}
	
		/// <summary>
		/// Resets the object
		/// </summary>
		public virtual void Reset()
		{
			m_fontHeight = 0;
			m_font = null;
			m_foreColor = Color.Transparent;
			m_foreShadow = Color.Transparent;
		}
		/// <summary>
		/// Determines whether the object is the same as the other UIText
		/// </summary>
		/// <param name="obj">Object whose values should be compared with this</param>
		/// <returns>true when the objects are equal</returns>
		public override bool Equals(object obj)
		{
			
			UIText text = obj as UIText;
			// A null or non-UIText argument counts as equal only when this style is empty.
			if(text == null)
			{
				return this.IsEmpty;
			}
			if(m_foreColor != text.m_foreColor || m_foreShadow != text.m_foreShadow)
			{
				return false;
			}
			if(m_font == text.m_font)
			{
				return true;
			}
			if(m_font != null && text.m_font != null && m_font.Equals(text.m_font))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// See base.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		/// <summary>
		/// Reads the object from UI container
		/// </summary>
		/// <param name="reader">XmlReader</param>
		public void ReadXml(UIReader reader)
		{
			// Reset first, so attributes missing from the markup leave the colors transparent and
			// the font null.
			Reset();
			while (reader.MoveToNextAttribute()) 
			{
				switch (reader.Name) 
				{
					case "ForeColor":
						m_foreColor = reader.ToColor(reader.Value);
						break;
					case "ForeShadow":
						m_foreShadow = reader.ToColor(reader.Value);
						break;
					case "Font":
						m_font = TypeConverterEx.ToFont(reader.Value);
						break;
					// UseDefine copies a named object over everything read so far. Attributes
					// after it in the markup override it again.
					case "UseDefine":
						object obj = reader.GetStackObject(reader.Value);
						if(obj is UIText)
						{
							Copy((UIText)obj);
						}
						break;
				}
			}
		}
		/// <summary>
		/// Writes the object to UI container
		/// </summary>
		/// <param name="writer">XmlWriter</param>
		/// <param name="name">Object's name</param>
		public void WriteXml(UIWriter writer, string name)
		{
			PropertyCache properties = writer.GetProperties(this);
			writer.WriteStartElement("Text");
			if(name != null)
			{
				writer.WriteAttributeString("Name", name);
			}
			// Colors with zero alpha are not written. On reading, Reset turns them back into
			// Transparent.
			if(m_foreColor.A != 0)
			{
				writer.WriteAttributeString("ForeColor", TypeConverterEx.ColorToString(m_foreColor));
			}
			if(m_foreShadow.A != 0)
			{
				writer.WriteAttributeString("ForeShadow", TypeConverterEx.ColorToString(m_foreShadow));
			}
			if(m_font != null)
			{
				writer.WriteAttributeString("Font", TypeConverterEx.FontToString(m_font));
			}
			if (properties != null) 
			{
				properties.Write(writer, this, null, false);
			}
			writer.WriteEndElement();
		}


		/// <summary>
		/// Copies all style properties from existing instance
		/// </summary>
		/// <param name="themeObject">Instance to copy properties from</param>
		public void Copy(Object themeObject) 
		{
			UIText color = themeObject as UIText;
			if (color != null)
			{
				Font = color.Font;
				// On non-WinCE platforms the colors are read through the type descriptor of the
				// source's runtime type.
				if (!UIRectangle.WinCEPlatform)
				{
					ForeColor = CopyColor(color, "ForeColor", color.m_foreColor);
					ForeShadow = CopyColor(color, "ForeShadow", color.m_foreShadow);
				}
				else
				{
					ForeColor = color.ForeColor;
					ForeShadow = color.ForeShadow;
				}
				// The raw fields are copied after the setters, so this instance ends with exactly
				// the source values, including an empty color the setters would have mapped to
				// Transparent. The setters still raise PropertyChanged.
				m_foreColor = color.m_foreColor;
				m_foreShadow = color.m_foreShadow;
				m_font = color.m_font;
				m_fontHeight = 0;
			}
		}


		/// <summary>
		/// Occurs when the value of a property changes.
		/// </summary>
		public event UITextEventHandler PropertyChanged;


		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="property">Property identifier.</param>
		protected virtual void OnPropertyChanged(TextProperty property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new UITextEventArgs(property));
			}
		}

		internal UIText Clone()
		{
			return new UIText(this);
		}

		private static Color CopyColor(UIText gc, string name, Color defaultColor)
		{
			// Falls back to the field value when the type exposes no property of that name.
			PropertyDescriptor cd = TypeDescriptor.GetProperties(gc)[name];
			if (cd != null) 
				return (Color)cd.GetValue(gc); 
			else 
				return defaultColor;
		}

		internal void Move(UIText text)
		{
			Reset();
			this.m_font = text.m_font;
			this.m_fontHeight = text.m_fontHeight;
			this.m_foreColor = text.m_foreColor;
			this.m_foreShadow = text.m_foreShadow;

			// The font moves to this instance. The source keeps its colors and cached height.
			text.m_font = null;
		}

		protected Font m_font;
		internal int m_fontHeight;
		protected Color m_foreColor = Color.Transparent;
		protected Color m_foreShadow = Color.Transparent;

		internal bool HasPropertyChangedEvent
		{
			get { return PropertyChanged != null; }
		}
	}
}

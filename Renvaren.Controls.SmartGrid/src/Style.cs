/*
 * Holds the display settings for grid cells: format string, colors, font, alignments, image
 * placement and checkbox colors. Each setter except Name raises the internal Changed event, but
 * only when the value actually changes, so subscribers hear about real edits only. Clone copies
 * the settings into a new Style but gives it the default name. The ShouldSerialize methods tell
 * the designer which values to write out. At design time they first call
 * StyleDesigner.IsLocalizable through reflection, and a true result forces the alignment and
 * image-position values to be written even when they hold defaults.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace Renvaren.Controls.SmartGrid
{
	[TypeConverter(typeof(StyleConverter))]
	[DesignTimeVisible(false)]
	public class Style : Component
	{
		/// <summary>
		/// Raised through OnStyleChanged after a setter stores a new value; because the event is
		/// internal, only code in this assembly can subscribe.
		/// </summary>
		internal event EventHandler Changed;

		public const string DefaultName = "";

		public Style()
		{
			m_FormatString = null;
			m_Name = DefaultName;
			m_ImagePosition = ImagePosition.None;
			m_BackColor = Color.Transparent;
			m_ForeColor = Color.Transparent;
			m_DisabledColor = Color.Transparent;
			m_Font = SmartGrid.DefaultFont;
			m_designTimeFont = SmartGrid.DefaultFont;
			m_TextAlignment = Alignment.Default;
			m_TransparentColor = Color.Transparent;
			m_AutoTransparent = false;
			m_AutoResize = false;
			m_ImageAlignment = Alignment.Default;
			m_CheckBoxForeColor = Color.Black;
			m_CheckBoxBackColor = Color.White;
		}

		/// <summary>
		/// Copy constructor: Name is reset to DefaultName instead of copied, and m_designTimeFont
		/// is not assigned here.
		/// </summary>
		public Style(Style style)
		{
			m_FormatString = style.m_FormatString;
			m_Name = DefaultName;
			m_ImagePosition = style.m_ImagePosition;
			m_BackColor = style.m_BackColor;
			m_ForeColor = style.m_ForeColor;
			m_DisabledColor = style.m_DisabledColor;
			m_Font = style.m_Font;
			m_TextAlignment = style.m_TextAlignment;
			m_TransparentColor = style.m_TransparentColor;
			m_AutoTransparent = style.m_AutoTransparent;
			m_AutoResize = style.m_AutoResize;
			m_ImageAlignment = style.m_ImageAlignment;
			m_CheckBoxForeColor = style.m_CheckBoxForeColor;
			m_CheckBoxBackColor = style.m_CheckBoxBackColor;
		}

		public virtual Style Clone()
		{
			return new Style(this);
		}

		protected void OnStyleChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		string m_FormatString;
		string m_Name;
		ImagePosition m_ImagePosition;
		Color m_CheckBoxBackColor;
		Color m_CheckBoxForeColor;
		Color m_BackColor;
		Color m_ForeColor;
		Color m_DisabledColor;
		Font m_Font;
		Alignment m_TextAlignment;
		Color m_TransparentColor;
		bool m_AutoTransparent;
		bool m_AutoResize;
		Alignment m_ImageAlignment;

		[DefaultValue(DefaultName)]
        public string Name
		{
			get
			{
				// In design mode the site's name takes precedence over m_Name.
				if (Site != null && Site.DesignMode)
					return Site.Name;
				return m_Name;
			}
			set
			{
				// A null name becomes DefaultName, and this setter raises no Changed event.
				if (value == null)
					value = DefaultName;
				m_Name = value;
				if (Site != null && Site.DesignMode)
					Site.Name = value;
			}
		}

		[Localizable(true), DefaultValue(null)]
		public string FormatString
		{
			// A null field stands for the plain "{0}" format, so this getter never returns null.
			get { if (m_FormatString == null) return "{0}"; else return m_FormatString; }
			set
			{
				// "{0}" is stored as null, matching DefaultValue(null) and the no-format branch in
				// Format; for example, setting "{0}" after "{0:N2}" stores null and raises Changed
				// once.
				if (value == "{0}") value = null;
				if (m_FormatString != value)
				{
					m_FormatString = value;
					OnStyleChanged();
				}
			}
		}

		[Localizable(true)]
		[DefaultValue(ImagePosition.None)]
		public ImagePosition ImagePosition
		{
			get { return m_ImagePosition; }
			set
			{
				if (value != m_ImagePosition)
				{
					m_ImagePosition = value;
					OnStyleChanged();
				}
			}
		}

		protected virtual bool ShouldSerializeImagePosition()
		{
			// If the designer helper reports the site as localizable, the value is always
			// serialized. A missing type or method yields null, which fails the bool check and
			// falls through to the ordinary comparison.
			if (Site != null && Site.DesignMode)
			{
				object result = ReflectionHelper.InvokeStaticMethod("Design.StyleDesigner", "IsLocalizable", new object[] { Site });
				if (result is bool && (bool)result)
					return true;
			}
			return m_ImagePosition != ImagePosition.None;
		}

		[DefaultValue(typeof(Color), "Transparent")]
		public Color BackColor
		{
			get { return m_BackColor; }
			set
			{
				if (value != m_BackColor)
				{
					m_BackColor = value;
					OnStyleChanged();
				}
			}
		}

		[DefaultValue(typeof(Color), "Transparent")]
		public Color ForeColor
		{
			get { return m_ForeColor; }
			set
			{
				if (value != m_ForeColor)
				{
					m_ForeColor = value;
					OnStyleChanged();
				}
			}
		}

		[DefaultValue(typeof(Color), "Transparent")]
		public Color DisabledColor
		{
			get { return m_DisabledColor; }
			set
			{
				if (value != m_DisabledColor)
				{
					m_DisabledColor = value;
					OnStyleChanged();
				}
			}
		}

		[Localizable(true)]
		[NotifyParentProperty(true), DefaultValue(typeof(Font), "Tahoma, 8.25pt")]
		public Font Font
		{
			get { return m_Font; }
			set
			{
				// Null is ignored, so m_Font stays non-null for the Equals calls here and in
				// ShouldSerializeFont.
				if (value == null) return;
				if (!m_Font.Equals(value))
				{
					m_Font = value;
					OnStyleChanged();
				}
			}
		}

		private Font m_designTimeFont;

		/// <summary>
		/// The comparison is against SmartGrid.DefaultFont itself, not against the string in the
		/// DefaultValue attribute.
		/// </summary>
		protected virtual bool ShouldSerializeFont()
		{
			return !m_Font.Equals(SmartGrid.DefaultFont);
		}

		[Localizable(true)]
		[NotifyParentProperty(true)]
		[DefaultValue(Alignment.Default)]
		public Alignment TextAlignment
		{
			get { return m_TextAlignment; }
			set
			{
				if (value != m_TextAlignment)
				{
					m_TextAlignment = value;
					OnStyleChanged();
				}
			}
		}

		/// <summary>
		/// Same design-time localizable check as ShouldSerializeImagePosition; otherwise the value
		/// is written only when it differs from Alignment.Default.
		/// </summary>
		protected virtual bool ShouldSerializeTextAlignment()
		{
			if (Site != null && Site.DesignMode)
			{
				object result = ReflectionHelper.InvokeStaticMethod("Design.StyleDesigner", "IsLocalizable", new object[] { Site });
				if (result is bool && (bool)result)
					return true;
			}
			return m_TextAlignment != Alignment.Default;
		}

		[DefaultValue(typeof(Color), "Transparent")]
		public Color TransparentColor
		{
			get { return m_TransparentColor; }
			set { if (value != m_TransparentColor) { m_TransparentColor = value; OnStyleChanged(); } }
		}

		[DefaultValue(false)]
		public bool AutoTransparent
		{
			get { return m_AutoTransparent; }
			set { if (value != m_AutoTransparent) { m_AutoTransparent = value; OnStyleChanged(); } }
		}

		[DefaultValue(false)]
		public bool AutoResize
		{
			get { return m_AutoResize; }
			set { if (value != m_AutoResize) { m_AutoResize = value; OnStyleChanged(); } }
		}

		[Localizable(true)]
		[DefaultValue(Alignment.Default)]
		public Alignment ImageAlignment
		{
			get { return m_ImageAlignment; }
			set
			{
				if (value != m_ImageAlignment)
				{
					m_ImageAlignment = value;
					OnStyleChanged();
				}
			}
		}

		/// <summary>
		/// Same pattern as above: forced when localizable at design time, otherwise written only
		/// when not Alignment.Default.
		/// </summary>
		protected virtual bool ShouldSerializeImageAlignment()
		{
			if (Site != null && Site.DesignMode)
			{
				object result = ReflectionHelper.InvokeStaticMethod("Design.StyleDesigner", "IsLocalizable", new object[] { Site });
				if (result is bool && (bool)result)
					return true;
			}
			return m_ImageAlignment != Alignment.Default;
		}

		[DefaultValue(typeof(Color), "White")]
		public Color CheckBoxBackColor
		{
			get { return m_CheckBoxBackColor; }
			set
			{
				if (value != m_CheckBoxBackColor)
				{
					m_CheckBoxBackColor = value;
					OnStyleChanged();
				}
			}
		}

		[DefaultValue(typeof(Color), "Black")]
		public Color CheckBoxForeColor
		{
			get { return m_CheckBoxForeColor; }
			set
			{
				if (value != m_CheckBoxForeColor)
				{
					m_CheckBoxForeColor = value;
					OnStyleChanged();
				}
			}
		}


		/// <summary>
		/// With no custom format, Convert.ToString is used and returns an empty string for null
		/// data. Otherwise String.Format fills {0} with the data; for example, "{0} kg" and 5 give
		/// "5 kg".
		/// </summary>
		protected internal virtual string Format(object data)
		{
			if (m_FormatString == null)
				return Convert.ToString(data);
			else
				return String.Format(m_FormatString, data);
		}
	}
}

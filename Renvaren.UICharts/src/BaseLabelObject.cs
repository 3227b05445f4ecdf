/*
 * Base for chart text objects that may hold their own font and fore brush. A null value means the
 * virtual DefaultFont or DefaultForeBrush supplied by a subclass applies. Setters report through
 * the virtual OnPropertyChanged, which is empty here. ReadXml and WriteXml go through UIReader and
 * UIWriter, guided by the ShouldSerialize and Reset pairs. Copy takes a theme's values.
 */
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{

	public class BaseLabelObject : IThemeable, IUISerializable, ICopyable, IDisposable
	{
		/// <summary>
		/// m_fontHeight is a cache for subclasses; 0 means unmeasured, and it is cleared whenever
		/// the font changes.
		/// </summary>
		internal System.Drawing.Font m_font;
		/// <summary>
		/// Owned by this object and disposed on replacement, on clearing or in Dispose.
		/// </summary>
		internal System.Drawing.SolidBrush m_foreBrush;
		internal int m_fontHeight;

		public BaseLabelObject()
		{}

		internal BaseLabelObject(UIReader reader)
		{
			ReadXml(reader);
		}

		public virtual void Dispose()
		{
			if (m_foreBrush != null)
			{
				m_foreBrush.Dispose();
				m_foreBrush = null;
			}
		}

		[XmlAttribute]
		public System.Drawing.Font Font
		{
			get
			{
				if (m_font == null)
					return this.DefaultFont;
				return m_font;
			}
			set
			{
				if (m_font != value)
				{
					m_font = value;
					// Forces the next height lookup to measure the new font.
					m_fontHeight = 0;					
					OnPropertyChanged(PropertyChangedFlags.LabelsChange | PropertyChangedFlags.LayoutChange, "Font");
				}
			}
		}

		bool ShouldSerializeFont()
		{
			return m_font != null;
		}

		void ResetFont()
		{
			this.Font = null;
		}

		[XmlAttribute]
		[System.ComponentModel.DefaultValue("Empty")]
		public System.Drawing.Color ForeColor
		{
			get
			{
				if (m_foreBrush == null)
					return this.DefaultForeBrush.Color;
				else
					return m_foreBrush.Color;
			}
			set
			{
				// An empty color drops the brush so the default applies again. The notification is
				// sent even when the color did not change.
				if (value.IsEmpty)
				{
					if (m_foreBrush != null)
					{
						m_foreBrush.Dispose();
						m_foreBrush = null;
					}
				}
				else if (m_foreBrush == null)
					m_foreBrush = new System.Drawing.SolidBrush(value);
				else
					m_foreBrush.Color = value;

				this.OnPropertyChanged(PropertyChangedFlags.LabelsChange | PropertyChangedFlags.LayoutChange, "ForeColor");
			}
		}

		bool ShouldSerializeForeColor()
		{			
			return m_foreBrush != null;
		}

		void ResetForeColor()
		{
			this.ForeColor = System.Drawing.Color.Empty;
		}

		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>
		/// Each object gets its own brush, and the old one is disposed only after it has been
		/// replaced.
		/// </summary>
		public virtual void Copy(object themeObject)
		{
			BaseLabelObject src = themeObject as BaseLabelObject;
			if (src != null)
			{
				// The brush is copied; the font is shared with the source and is not disposed
				// by either object.
				System.Drawing.SolidBrush oldBrush = m_foreBrush;
				m_foreBrush = src.m_foreBrush == null ? null : new System.Drawing.SolidBrush(src.m_foreBrush.Color);
				if (oldBrush != null)
					oldBrush.Dispose();
				m_font = src.m_font;
				m_fontHeight = 0;
			}
		}

		internal virtual System.Drawing.SolidBrush DefaultForeBrush
		{
			get
			{
				return null;
			}
		}

		internal virtual System.Drawing.Font DefaultFont
		{
			get
			{
				return null;
			}
		}

		protected virtual void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
		}

		/// <summary>
		/// Shared by all instances and never disposed by them.
		/// </summary>
		internal static readonly System.Drawing.SolidBrush m_defaultForeBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
		
	}
}

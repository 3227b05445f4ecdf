/*
 * Describes one axis title: its text, alignment, orientation and spacing, and draws it beside the
 * axis. Each property setter reports a change through OnPropertyChanged, which passes it on to the
 * owning axis. The font, brush and height fall back to the axis labels, then to the chart, when
 * the title has no value of its own. FontHeight and Draw share the cached m_fontHeight, and
 * TitleOffset uses it to reserve space. On WinCE a vertical title is drawn with a RotatedFont that
 * is cached per angle.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class AxisTitle : BaseLabelObject
	{
		/// <summary>
		/// Null when built with the one-argument constructor. Brush, DefaultForeBrush and
		/// FontHeight read it without a check, so they need an owning axis.
		/// </summary>
		private UIAxis m_axis;
		/// <summary>
		/// Used only for vertical titles on WinCE. It is thrown away when Font changes or when the
		/// requested angle differs.
		/// </summary>
		private RotatedFont m_rotatedFont;
		private string m_text = "";
		private System.Drawing.StringAlignment m_alignment = StringAlignment.Center;
		private TitleOrientation m_bOrientation;
		/// <summary>
		/// Fixed at construction, so that ShouldSerializeOrientation writes the orientation only
		/// when it differs from this value.
		/// </summary>
		private TitleOrientation m_bDefaultOrientation;
		/// <summary>
		/// Writing this field directly skips the change notification that Spacing raises.
		/// </summary>
		internal int m_spacing;

		internal AxisTitle(bool bOrientation)
			: this(null, bOrientation) { }

		internal AxisTitle(UIAxis axis, bool bVerticalText)
		{
			m_axis = axis;
			m_bOrientation = m_bDefaultOrientation = bVerticalText ? TitleOrientation.Vertical : TitleOrientation.Horizontal;

			// A theme is applied only when there is an axis to report changes to.
			if (m_axis != null)
				Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.ApplyStyle(this);
		}

		public override void Dispose()
		{
			base.Dispose();
			if (m_rotatedFont != null)
			{
				m_rotatedFont.Dispose();
				m_rotatedFont = null;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute]
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				if (m_text != value)
				{
					m_text = value;
					this.OnPropertyChanged(PropertyChangedFlags.LabelsChange | PropertyChangedFlags.LayoutChange, "Title");
				}
			}
		}

		[XmlAttribute]
		[System.ComponentModel.DefaultValue(System.Drawing.StringAlignment.Center)]
		public System.Drawing.StringAlignment TextAlignment
		{
			get
			{
				return m_alignment;
			}
			set
			{
				if (m_alignment != value)
				{
					m_alignment = value;
					this.OnPropertyChanged(PropertyChangedFlags.LabelsChange | PropertyChangedFlags.LayoutChange, "Alignment");
				}
			}
		}

		/// <summary>
		/// Empty text is left out of the XML.
		/// </summary>
		private bool ShouldSerializeText()
		{
			return !string.IsNullOrEmpty(m_text);
		}

		[XmlAttribute]
		[System.ComponentModel.DefaultValue(TitleOrientation.Vertical)]
		public TitleOrientation Orientation
		{
			get
			{
				return m_bOrientation;
			}
			set
			{
				if (m_bOrientation != value)
				{
					m_bOrientation = value;
					this.OnPropertyChanged(PropertyChangedFlags.LabelsChange | PropertyChangedFlags.LayoutChange, "Orientation");
				}
			}
		}

		private bool ShouldSerializeOrientation()
		{
			return m_bDefaultOrientation != m_bOrientation;
		}

		[XmlAttribute]
		[System.ComponentModel.DefaultValue(0)]
		public int Spacing
		{
			get
			{
				return this.m_spacing;
			}
			set
			{
				if (m_spacing != value)
				{
					m_spacing = value;
					OnPropertyChanged(PropertyChangedFlags.LabelsChange | PropertyChangedFlags.LayoutChange, "Spacing");
				}
			}
		}

		/// <summary>
		/// Order of lookup: the title's own brush, but only if it is not fully transparent (a
		/// ForeColor with A = 0 falls through); then the axis labels brush at any alpha; then the
		/// chart's fore brush.
		/// </summary>
		internal System.Drawing.SolidBrush Brush
		{
			get
			{
				if (m_foreBrush != null)
					if (m_foreBrush.Color.A > 0)
						return m_foreBrush;
				AxisLabels labels = m_axis.Labels;
				if (labels.m_foreBrush != null)
					return labels.m_foreBrush;
				return m_axis.m_chart.ActualDrawObjects.ForeBrush;
			}
		}

		public void Reset()
		{
		}

		/// <summary>
		/// Uses the chart's brush when the chart ForeColor has some opacity, otherwise the shared
		/// black brush.
		/// </summary>
		internal override System.Drawing.SolidBrush DefaultForeBrush
		{
			get
			{
				if (m_axis.m_chart != null)
					if (m_axis.m_chart.ForeColor.A > 0)
						return m_axis.m_chart.ActualDrawObjects.ForeBrush;
				return m_defaultForeBrush;
			}
		}

		/// <summary>
		/// Labels font first, then the chart font if the labels have none; with no axis, the
		/// template's axis font.
		/// </summary>
		internal override System.Drawing.Font DefaultFont
		{
			get
			{
				if (m_axis != null)
				{
					System.Drawing.Font labelFont = m_axis.Labels.Font;
					if (labelFont == null && m_axis.m_chart != null)
						return m_axis.m_chart.Font;
					return labelFont;
				}
				return ChartTemplate.m_defaultAxisFont;
			}
		}

		/// <summary>
		/// Disposing the rotated font on a Font change makes the next vertical WinCE draw rebuild
		/// it from the new font. The base setter has already cleared m_fontHeight.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			if (m_rotatedFont != null && propertyName == "Font")
			{
				m_rotatedFont.Dispose();
				m_rotatedFont = null;
			}
			if (m_axis != null)
				m_axis.OnPropertyChanged(changeType, propertyName);
		}

		/// <summary>
		/// Zero means not yet measured. "Qq" covers both ascent and descent. The + 0.999 rounds up,
		/// so 13.2 becomes 14 while 13.0 stays 13.
		/// </summary>
		internal int FontHeight
		{
			get
			{
				if (m_fontHeight == 0)
				{
					if (m_font == null)
						m_fontHeight = m_axis.Labels.FontHeight;
					else
					{
						using (Renvaren.UIElements.UIGraphics ug = m_axis.m_chart.CreateGraphicsEx())
							m_fontHeight = (int)(ug.Graphics.MeasureString("Qq", m_font).Height + 0.999);
					}
				}
				return m_fontHeight;
			}
		}

		/// <summary>
		/// Pixels reserved for the title. Without text, spacing is not reserved either.
		/// </summary>
		internal int TitleOffset()
		{
			if (!string.IsNullOrEmpty(m_text))
				return this.FontHeight + m_spacing;
			return 0;
		}

		/// <summary>
		/// bNear picks the side of the axis. r is a struct copy, so moving it does not affect the
		/// caller.
		/// </summary>
		internal void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle r, bool bNear)
		{
			System.Drawing.Font usedFont = Font;
			if (m_bOrientation == TitleOrientation.Vertical)
			{
				if (System.Environment.OSVersion.Platform == System.PlatformID.WinCE)
				{
					// The angle depends on the side, and a cached font with the other angle is
					// replaced.
					int angle = bNear ? 90 : 270;
					if (m_rotatedFont != null && m_rotatedFont.Angle != angle)
					{
						m_rotatedFont.Dispose();
						m_rotatedFont = null;
					}
					if (m_rotatedFont == null)
					{
						m_rotatedFont = new RotatedFont(g, usedFont, angle);
						// The height is measured with the rotated font, so offsets match what is
						// drawn.
						m_fontHeight = (int)(g.MeasureString("Qq", m_rotatedFont.Font).Height + 0.999);
					}
					usedFont = m_rotatedFont.Font;
					m_rotatedFont.Draw(g, m_text, Brush, r, m_alignment, bNear ? StringAlignment.Near : StringAlignment.Far);
				}
				else
				{
					if (m_fontHeight == 0)
						m_fontHeight = (int)(g.MeasureString("Qq", usedFont).Height + 0.999);
					// On the far side the text is placed before r.X. For example, r.X = 100 with a
					// height of 14 draws in 86..100.
					if (!bNear)
						r.X -= m_fontHeight;
					r.Width = m_fontHeight;
					System.Drawing.StringFormatFlags format = System.Drawing.StringFormatFlags.DirectionVertical;
					// NoWrap keeps a single line, and NoClip lets text longer than the narrow
					// rectangle still show.
					using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat(format | System.Drawing.StringFormatFlags.NoWrap | System.Drawing.StringFormatFlags.NoClip))
					{
						sf.Alignment = m_alignment;
						g.DrawString(m_text, usedFont, Brush, r, sf);
					}
				}
			}
			else
			{
				if (m_fontHeight == 0)
					m_fontHeight = (int)(g.MeasureString("Qq", usedFont).Height + 0.999);
				// Same as the vertical case, but shifts upward by one line height.
				if (!bNear)
					r.Y -= m_fontHeight;
				r.Height = m_fontHeight;
				using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap | System.Drawing.StringFormatFlags.NoClip))
				{
					sf.Alignment = m_alignment;
					g.DrawString(m_text, usedFont, Brush, r, sf);
				}
			}
		}
	}
}

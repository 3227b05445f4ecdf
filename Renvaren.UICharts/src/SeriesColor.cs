using System;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Colours of one series: the normal and the selected colour, each with an optional second
	/// colour that makes the bar brushes a vertical gradient. A gradient depth (m_shift) derives
	/// the second colours by brightening the first ones.
	/// </summary>
	public class SeriesColor
	{
		/// <summary>Shade step from a colour to its selected colour.</summary>
		private const int SelectedShift = -64;

		public static readonly SeriesColor Empty = new SeriesColor();

		private Color m_color;
		private Color m_selColor;
		private Color m_color2;
		private Color m_selColor2;
		internal int m_shift;

		private SeriesColor()
		{
		}

		public SeriesColor(Color color) : this(color, 0)
		{
		}

		public SeriesColor(Color color, int gradientDepth)
		{
			m_shift = gradientDepth;
			m_color = color;
			m_selColor = Helper.GradientColor(color, SelectedShift);
			if (gradientDepth != 0)
			{
				m_color2 = Helper.GradientColor(m_color, gradientDepth);
				m_selColor2 = Helper.GradientColor(m_selColor, gradientDepth);
			}
		}

		public SeriesColor(Color color, Color selColor, Color color2, Color selColor2)
		{
			m_color = color;
			m_selColor = selColor;
			m_color2 = color2;
			m_selColor2 = selColor2;
		}

		public SeriesColor(SeriesColor src)
		{
			m_color = src.m_color;
			m_selColor = src.m_selColor;
			m_color2 = src.m_color2;
			m_selColor2 = src.m_selColor2;
			m_shift = src.m_shift;
		}

		public Color Color
		{
			get { return m_color; }
			set
			{
				m_color = value;
				if (m_shift != 0)
					m_color2 = Helper.GradientColor(value, m_shift);
			}
		}

		public Color SelectedColor
		{
			get { return m_selColor; }
			set
			{
				m_selColor = value;
				if (m_shift != 0)
					m_selColor2 = Helper.GradientColor(value, m_shift);
			}
		}

		public Color Color2
		{
			get { return m_color2; }
		}

		public bool IsEmpty
		{
			get { return m_color.IsEmpty; }
		}

		public static bool IsNullOrEmpty(SeriesColor colors)
		{
			return colors == null || colors.IsEmpty;
		}

		/// <summary>
		/// Fills the brush with the normal or the selected colour; with a second colour the brush
		/// becomes a vertical gradient from the first to the second.
		/// </summary>
		internal void SetBrush(UIBrush brush, bool selected)
		{
			Color color = selected ? m_selColor : m_color;
			Color color2 = selected ? m_selColor2 : m_color2;
			brush.BackColor = color;
			if (color2.A > 0)
				brush.Gradient = new GradientColor(color, color2, FillDirection.Vertical);
		}

		/// <summary>
		/// Fills the brush with the given colour and its gradient of this colour set's depth.
		/// </summary>
		internal void SetBrush(UIBrush brush, Color color)
		{
			brush.BackColor = color;
			if (m_shift != 0)
				brush.Gradient = new GradientColor(color, Helper.GradientColor(color, m_shift), FillDirection.Vertical);
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UICharts
{
	/// <summary>
	/// The bar between two charts of a <see cref="UIChartPanel"/>: its thickness, the band around
	/// it that reacts to the mouse for resizing, and its normal and highlighted brushes.
	/// </summary>
	public class Splitter
	{
		private UIChartPanel m_panel;
		private int m_thickness = Renvaren.UIElements.Constants.DPIScaleY(3);
		private int m_mouseReactionDelta = Renvaren.UIElements.Constants.DPIScaleY(5);
		internal SolidBrush m_brush = new SolidBrush(SystemColors.ControlDark);
		internal SolidBrush m_selectedBrush = new SolidBrush(SystemColors.Highlight);

		public Splitter(UIChartPanel panel)
		{
			m_panel = panel;
		}

		public int Thickness
		{
			get { return m_thickness; }
		}

		public int MouseReactionDelta
		{
			get { return m_mouseReactionDelta; }
		}

		internal void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			m_thickness = (int)(m_thickness * factor.Height);
			m_mouseReactionDelta = (int)(m_mouseReactionDelta * factor.Height);
		}
	}
}

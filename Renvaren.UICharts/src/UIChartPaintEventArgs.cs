/*
 * Wraps an existing paint event's graphics with a new clip and adds the chart and its axes for
 * drawing.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public class UIChartPaintEventArgs : UIPaintEventArgs
	{
		private UIChart m_chart; 
		internal UIAxis m_axisX;
		internal UIAxis m_axisY;
		/// <summary>
		/// X axis comes from the chart; the caller picks the Y axis.
		/// </summary>
		public UIChartPaintEventArgs(UIPaintEventArgs e, Rectangle clip, UIChart chart, UIAxis axisY) : 
			base(e.Graphics, e.OutGraphics, clip)
		{
			m_chart = chart;
			m_axisX = chart.AxisX;
			m_axisY = axisY;
		}

		public UIChart Chart
		{
			get { return m_chart; }
		}
		public UIAxis AxisX
		{
			get { return m_axisX; }
		}
		public UIAxis AxisY
		{
			get { return m_axisY; }
		}
	}
}

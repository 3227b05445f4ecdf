/*
 * Draws 100%-stacked bars. For each point, the series values at one data index are clamped at zero
 * and divide the full chart-area height by their share of the total. It reuses the per-series draw
 * delegates that InitBrushes prepares, along with StackedBarView's bar width and centering shift.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public class FullStackedBarView : StackedBarView
	{
		public FullStackedBarView(Series series)
			: base(series)
		{
		}

		protected internal override void OnPaint(UIChartPaintEventArgs e, List<Series> m_seriesGroup, Rectangle chartArea)
		{
			int count = m_seriesGroup.Count;
			double[] values = new double[count];
			Point[] points = Points;
			int top = chartArea.Top;
			int barBottom = chartArea.Bottom;
			int height = chartArea.Height;
			int dataIndex = YFirstSeriesIndex;
			int viewSelection = -1;
			if (points == null)
			{
				return;
			}
			int pointCount = points.Length;
			if (pointCount == 0)
			{
				return;
			}
			m_barWidth = BarWidth;
			// Shifts the bar left by about half its width so it is centered on the point; a width
			// of 10 gives -(int)5.25 = -5.
			m_xPointShift = -(int)((0.5 + (float)m_barWidth) / 2.0);
			InitBrushes(e, m_seriesGroup, m_barWidth);
			for (int i = 0; i < pointCount; i++)
			{
				double total = 0.0;
				int x = points[i].X + m_xPointShift;
				barBottom = chartArea.Bottom;
				for (int j = 0; j < count; j++)
				{
					double value = m_seriesGroup[j].ToDouble(dataIndex);
					if (value < 0.0)
					{
						value = 0.0;
					}
					values[j] = value;
					total += value;
				}
				// When every value is zero or negative, no bar is drawn for that point.
				if (total > 0.0)
				{
					bool selected = i == viewSelection;
					int k = 0;
					for (; k < count - 1; k++)
					{
						double value = values[k];
						int shareHeight = (int)(value * (double)height / total);
						if (shareHeight > 0)
						{
							m_barFunctions[k](e, x, barBottom - shareHeight, shareHeight, selected);
							barBottom -= shareHeight;
						}
					}
					// The last series takes whatever height is left up to the top, so it absorbs
					// the rounding losses: a height of 100 with values 1, 1, 1 gives 33, 33 and
					// 34.
					m_barFunctions[k](e, x, top, barBottom - top, selected);
				}
				dataIndex++;
			}
		}
	}
}

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Draws every stack at the full chart height, giving each series its share of the argument's
	/// total.
	/// </summary>
	public class FullStackedBarView : StackedBarView
	{
		public FullStackedBarView(Series series)
			: base(series)
		{
		}

		protected internal override void OnPaint(UIChartPaintEventArgs e, List<Series> m_seriesGroup, Rectangle chartArea)
		{
			int count = m_seriesGroup.Count;
			double[] array = new double[count];
			Point[] points = Points;
			int top = chartArea.Top;
			int num = chartArea.Bottom;
			int height = chartArea.Height;
			int num2 = YFirstSeriesIndex;
			// Fixed at -1, so no bar is ever drawn as selected.
			int viewSelection = -1;
			if (points == null)
			{
				return;
			}
			int num3 = points.Length;
			if (num3 == 0)
			{
				return;
			}
			m_barWidth = BarWidth;
			m_xPointShift = -(int)((0.5 + (float)m_barWidth) / 2.0);
			InitBrushes(e, m_seriesGroup, m_barWidth);
			for (int i = 0; i < num3; i++)
			{
				double num4 = 0.0;
				int x = points[i].X + m_xPointShift;
				num = chartArea.Bottom;
				for (int j = 0; j < count; j++)
				{
					double num5 = m_seriesGroup[j].ToDouble(num2);
					if (num5 < 0.0)
					{
						// Negative values count as zero, so they take no share and cannot reduce
						// the total.
						num5 = 0.0;
					}
					array[j] = num5;
					num4 += num5;
				}
				// A total of zero has no shares and leaves the slot empty.
				if (num4 > 0.0)
				{
					bool selected = i == viewSelection;
					int k = 0;
					for (; k < count - 1; k++)
					{
						double num6 = array[k];
						// Truncates each share; for example with height 200 and values 1 and 2,
						// the first gets (int)(1 * 200 / 3) = 66.
						int num7 = (int)(num6 * (double)height / num4);
						if (num7 > 0)
						{
							m_barFunctions[k](e, x, num - num7, num7, selected);
							num -= num7;
						}
					}
					// The last series fills whatever remains up to the top, so truncation never
					// leaves a gap and the stack always reaches the top.
					m_barFunctions[k](e, x, top, num - top, selected);
				}
				num2++;
			}
		}
	}
}

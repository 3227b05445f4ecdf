/*
 * Draws stacked bars. At each visible point, the absolute values of all series in the group are
 * summed in order, and each series paints the slice between the previous running total and the new
 * one. InitBrushes must run before painting: it sizes the per-series delegate array and passes the
 * shared bar width to each series' ColumnView. Bounds and HitTest reuse the bar width and shift
 * left by the most recent paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public class StackedBarView : ColumnView
	{
		internal DrawBarDelegate[] m_barFunctions;
		int m_index;

		public StackedBarView(Series series)
			: base(series)
		{
			m_bSharePointSpace = false;
		}

		/// <summary>
		/// Each series' View is cast to ColumnView, and its delegate is chosen for the current
		/// Y-axis visible range. The array is reused and is resized only when the series count
		/// changes.
		/// </summary>
		internal bool InitBrushes(UIChartPaintEventArgs e, List<Series> m_seriesGroup, int barWidth)
		{
			int count = m_seriesGroup.Count;

			if (m_barFunctions == null)
				m_barFunctions = new DrawBarDelegate[count];
			else if (m_barFunctions.Length != count)
				ArrayEx.Resize<DrawBarDelegate>(ref m_barFunctions, count);

			for (int i = 0; i < count; i++)
			{
				ColumnView columnView = m_seriesGroup[i].View as ColumnView;
				columnView.m_barWidth = barWidth;
				m_barFunctions[i] = columnView.GetDelegate(e.AxisY.VisibleRange);
			}
			return true;
		}

		public override Rectangle Bounds(UIChart chart, int idx, BoundsType type)
		{
			int y = chart.ChartArea.Top;
			int height = chart.ChartArea.Height;

			SetX(chart.AxisX);
			int x = ArgumentByIndexToPixelX(idx) + m_xPointShift;
			return new Rectangle(x, y, m_barWidth, height);
		}

		public override int HitTest(Point p)
		{
			Point[] points = Points;
			int x = p.X;
			if (points != null)
			{
				int pointCount = points.Length;
				if (pointCount != 0)
				{
					int pointIndex = 0;
					while (pointIndex < pointCount)
					{
						// Positions are relative to m_origin. Points are scanned left to right, so
						// a bar that starts past x ends the search.
						int barLeft = points[pointIndex].X + m_xPointShift - m_origin.X;
						if (barLeft > x)
						{
							return -1;
						}
						if (x >= barLeft && x <= barLeft + m_barWidth)
						{
							return YFirstSeriesIndex + pointIndex;
						}
						pointIndex++;
					}
					return -1;
				}
			}
			return -1;
		}

		protected internal virtual void OnPaint(UIChartPaintEventArgs e, List<Series> m_seriesGroup, Rectangle chartArea)
		{
			Rectangle clip = e.Clip.Rectangle;
			int count = m_seriesGroup.Count;
			int zeroY = chartArea.Bottom;
			int left = clip.Left;
			int right = clip.Right;
			int x = left;
			int viewSelection = GetViewSelection();
			zeroY = ValueToPixelY(0.0);
			if (zeroY > chartArea.Bottom)
			{
				zeroY = chartArea.Bottom;
			}
			m_barWidth = BarWidth;
			m_xPointShift = -(int)((0.5 + (float)m_barWidth) / 2.0);
			if (InitBrushes(e, m_seriesGroup, m_barWidth))
			{
				// Only points present in every series are drawn, because the count is the smallest
				// visible count.
				int pointCount = m_arguments.VisibleCount;
				m_index = m_arguments.FirstVisibleIndex;
				for (int i = 0; i < count; i++)
				{
					int visibleCount = m_seriesGroup[i].VisibleCount;
					if (pointCount > visibleCount)
					{
						pointCount = visibleCount;
					}
				}
				try
				{
					for (int j = 0; j < pointCount && x < right; j++)
					{
						double stackTotal = 0.0;
						bool selected = viewSelection == j;
						x = ArgumentByIndexToPixelX(m_index) + m_xPointShift;
						m_y0 = zeroY;
						for (int k = 0; k < count; k++)
						{
							double value = m_seriesGroup[k].ToDouble(m_index);
							// Negative values are stacked by their magnitude, so 2, -3 and 5 give
							// running totals of 2, 5 and 10.
							stackTotal += ((value < 0.0) ? (-value) : value);
							int stackTop = ValueToPixelY(stackTotal);
							// A slice is drawn only when it rises at least one pixel above the
							// previous top.
							if (stackTop < m_y0)
							{
								m_barFunctions[k](e, x, stackTop, m_y0 - stackTop, selected);
								m_y0 = stackTop;
							}
						}
						m_index++;
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}

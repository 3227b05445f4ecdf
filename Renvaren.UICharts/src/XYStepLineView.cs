/*
 * Draws a series as a step line, where each value stays level until the next point's X and then
 * changes. Points are shifted left by half the point width. Style chooses between a single
 * polyline built by StepPoints and separate horizontal segments with dashed risers or no risers.
 * HitTest walks the same shape to find the point whose level or riser lies near the mouse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public class XYStepLineView : XYLineView
	{
		StepLineStyle m_style;
		/// <summary>
		/// Dashed pen used for the risers; its color and width are copied from the series pen on
		/// each paint.
		/// </summary>
		Pen m_dotPen = new Pen(Color.DarkGray, 1) { DashStyle = DashStyle.Dash };

		public XYStepLineView(Series series)
			: base(series)
		{
		}

		protected override PointLocation DefaultPointLocation()
		{
			return PointLocation.BetweenTickmarks;
		}

		[DefaultValue(StepLineStyle.Default)]
		public StepLineStyle Style
		{
			get { return m_style; }
			set
			{
				if (m_style != value)
				{
					m_style = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "StepLineStyle");
				}
			}
		}

		public override int HitTest(Point p)
		{
			int firstIdx = Series.FirstVisibleIndex, lastIdx = Series.LastVisibleIndex;
			if (firstIdx > lastIdx)
				return -1;

			int xOrg = m_origin.X, yOrg = m_origin.Y;
			int xPos = p.X, yPos = p.Y;
			int max = m_hitDelta;

			int idx = firstIdx;
			xOrg -= m_pointShift - PointWidth / 2;

			// The near-point radius is the larger of the markers' selected radius and m_hitDelta.
			if (m_series.m_markers != null)
				max = m_series.m_markers.SelectedRadius;
			if (max < m_hitDelta)
				max = m_hitDelta;

			int x0 = ArgumentByIndexToPixelX(idx) - xOrg;
			int y0 = ValueByIndexToPixelY(idx) - yOrg;
			// The post-increment makes idx the next point inside the loop, so idx - 1 is the point
			// whose level runs from x0 to x1.
			while (xPos > x0 - m_hitDelta && idx++ < lastIdx)
			{
				int x1 = ArgumentByIndexToPixelX(idx) - xOrg;
				int y1 = ValueByIndexToPixelY(idx) - yOrg;
				if (Math.Abs(xPos - x0) < max && Math.Abs(yPos - y0) < max)
					return YFirstSeriesIndex + idx - 1;
				if (xPos <= x1 + m_hitDelta)
				{
					int yDiff = Math.Abs(yPos - y0);
					if (yDiff < m_hitDelta)
						return YFirstSeriesIndex + idx - 1;

					if (Math.Abs(xPos - x1) < m_hitDelta)
					{
						if (yDiff < m_hitDelta)
							return YFirstSeriesIndex + idx - 1;

						// On the riser at x1, this returns the end point closer in Y. With y0=100,
						// y1=40 and yPos=60 the distances are 40 and 20, so idx, the next point,
						// is chosen.
						if (y1 < y0 && yPos > y1 - m_hitDelta && yPos < y0 + m_hitDelta)
							return YFirstSeriesIndex + idx + (yDiff < Math.Abs(yPos - y1) ? -1 : 0);
						else if (y0 <= y1 && yPos > y0 - m_hitDelta && yPos < y1 + m_hitDelta)
							return YFirstSeriesIndex + idx + (yDiff < Math.Abs(yPos - y1) ? -1 : 0);

						return -1; //point on line not found
					}
				}

				x0 = x1;
				y0 = y1;
			}

			return -1;
		}

		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			int firstIdx = Series.FirstVisibleIndex, lastIdx = Series.LastVisibleIndex;
			if (firstIdx > lastIdx)
				return;

			Graphics gx = e.Graphics;
			Pen pen = m_series.IsSelected ? m_selectedPen : m_pen;

			if (m_style == StepLineStyle.Default)
			{
				Point[] p = StepPoints(firstIdx, lastIdx);
				if (p != null && p.Length > 0 && p.Length > 1)
					gx.DrawLines(pen, p);
			}
			else
			{
				int barWidth = PointWidth, xOff = barWidth / 2;
				int xFirst = ArgumentByIndexToPixelX(firstIdx) - xOff;
				int yFirst = ValueByIndexToPixelY(firstIdx);

				if (m_style == StepLineStyle.DotVerticalLines)
				{
					m_dotPen.Color = pen.Color;
					m_dotPen.Width = pen.Width;

					for (int i = firstIdx + 1; i <= lastIdx; i++)
					{
						// Points at the same level are skipped, so a flat run becomes one
						// horizontal line that ends at the next level change.
						int yNew = ValueByIndexToPixelY(i);

						// skip vertical point
						if (yNew == yFirst)
							continue;

						int xNew = ArgumentByIndexToPixelX(i) - xOff;
						gx.DrawLine(pen, xFirst, yFirst, xNew, yFirst);
						gx.DrawLine(m_dotPen, xNew, yFirst, xNew, yNew);

						xFirst = xNew;
						yFirst = yNew;
					}
				}
				else if (m_style == StepLineStyle.NoVerticalLines)
				{
					for (int i = firstIdx + 1; i <= lastIdx; i++)
					{
						int yNew = ValueByIndexToPixelY(i);

						// skip vertical point
						if (yNew == yFirst)
							continue;

						int xNew = ArgumentByIndexToPixelX(i) - xOff;
						gx.DrawLine(pen, xFirst, yFirst, xNew, yFirst);

						xFirst = xNew;
						yFirst = yNew;
					}
				}

				// finish off line
				int xLast = ArgumentByIndexToPixelX(lastIdx) + barWidth;
				// The final level runs from the last level change to the last point's X plus a
				// full bar width.
				gx.DrawLine(pen, xFirst, yFirst, xLast, yFirst);
			}
		}

		protected override Point[] OnCalculatePoints(int firstArgumentIndex, int firstValueIndex, int count)
		{
			Point[] points = new Point[count];
			int barWidth = PointWidth, xOff = barWidth / 2;

			// Adding 0.5 before the int cast rounds non-negative pixel positions to the nearest
			// value. Arguments and values each advance from their own start index.
			double dblX = m_xA + 0.5 + m_pointShift - xOff, dblY = m_yA + 0.5;

			for (int i = 0; i < count; i++)
			{
				double dblArg = m_arguments.ToDouble(firstArgumentIndex++);
				double dblValue = m_series.ToDouble(firstValueIndex++);
				points[i].X = (int)(dblX + dblArg * m_xB);
				points[i].Y = (int)(dblY + dblValue * m_yB);
			}

			return points;
		}

		private Point[] StepPoints(int firstIdx, int lastIdx)
		{
			Point pointFirst = ValueToPoint(firstIdx);
			int cnt = lastIdx - firstIdx + 1;
			int j = 0;
			int barWidth = PointWidth, xOff = barWidth / 2;

			// Upper bound: one start point, two for each later point (corner and point) and one
			// end point. The array is trimmed to the used length afterwards, so three points at
			// distinct levels use 6 of 9 slots.
			Point[] step = new Point[2 * cnt + 3];

			pointFirst.X -= xOff;
			step[j++] = pointFirst;

			for (int i = firstIdx + 1; i <= lastIdx; i++)
			{
				Point pointLast = ValueToPoint(i);

				// skip vertical point
				if (pointLast.Y == pointFirst.Y)
					continue;

				pointLast.X -= xOff;
				// The corner sits at the new X but the old level, which produces the
				// horizontal-then-vertical step.
				step[j++] = new Point(pointLast.X, pointFirst.Y);
				step[j++] = pointLast;
				pointFirst = pointLast;
			}

			// finish off last point
			step[j++] = new Point(pointFirst.X + xOff, pointFirst.Y);

			if (j < step.Length)
				ArrayEx.Resize<Point>(ref step, j);

			return step;
		}
	}
}

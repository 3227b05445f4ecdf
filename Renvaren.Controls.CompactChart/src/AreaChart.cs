/*
 * Draws each visible series as a filled area over a category axis. PrepareIndependentSeries runs
 * first; when no independent series is set, it sizes DataCount to the longest visible series and
 * falls back to Series.Default. DrawSeries then maps each cached value through that series' axis
 * and closes the shape back to the axis crossing line. It also registers a small hit rectangle per
 * point for click lookup.
 */
using System;

using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    public class AreaChart : XYChart
    {
        #region Constructor
        protected internal AreaChart(CompactChart parent) : base(parent)
        {
            CategoryAxis = true;
        }
        #endregion

        #region Chart Overrides
        protected override void PrepareIndependentSeries(SeriesCollection seriesCollection)
        {
            base.PrepareIndependentSeries(seriesCollection);
            // Only when the base leaves no independent series: DataCount becomes the largest Count
            // among visible series, e.g. visible counts 3 and 7 give 7, while hidden series are
            // ignored.
            if (IndependentSeries == null)
            {
                DataCount = 0;
                foreach (Series s in seriesCollection)
                {
                    if (s.IsVisible && s.Count > DataCount)
                        DataCount = s.Count;
                }
                IndependentSeries = Series.Default;
            }
        }

        public override void DrawSeries(Graphics graphics, Axis primary, Axis secondary)
        {
            Series s;
            Axis a;
			Color c;
			Pen pen = Utility.GetPen(Color.Black);
			Brush brush;

            // Two extra slots close the polygon: points[length] and points[length + 1] sit on the
            // crossing line under the last and first data positions.
            Point[] points = new Point[DataCount + 2];

			int primaryPos = primary.CrossingPosition;
            int secondaryPos = (secondary == null) ? primaryPos : secondary.CrossingPosition;
            
            int posCross;
			for (int i = 0; i < VisibleCount; i ++)
			{
                s = VisibleSeries[i];
                int length = System.Math.Min(s.Count, DataCount);
                if (length == 0)
                    continue;
                
                // The array is reused across series and only reallocated when a series' clipped
                // length differs from the previous one.
                if (points.Length != (length + 2))
                    points = new Point[length + 2];

                if (s.IsSecondary && secondary != null)
                {
                    a = secondary;
                    posCross = secondaryPos;
                }
                else
                {
                    a = primary;
                    posCross = primaryPos;
                }

                // In a vertical chart the categories run along Y and the values along X, so the
                // coordinate roles swap.
                if (Vertical)
                {
                    points[length].X = posCross;
                    points[length + 1].X = posCross;
                    points[length].Y = XPos [length - 1];
                    points[length + 1].Y = XPos[0];
                }
                else
                {
                    points[length].Y = posCross;
                    points[length + 1].Y = posCross;
                    points[length].X = XPos[length - 1];
                    points[length + 1].X = XPos[0];
                }
           
                c = s.Color;
                brush = Utility.GetBrush(c);

                for (int j = 0; j < length; j ++)
                {
                    int x, y;
                    if (Vertical)
                    {
                        y = XPos[j];
                        x = a.GetPosition(s.GetCachedValue(j));
                    }
                    else
                    {
                        x = XPos[j];
                        y = a.GetPosition(s.GetCachedValue(j));
                    }
                    // A 5x5 hit box centred on the point, covering x - 2 through x + 2.
                    AddRectangle(x - 2, y - 2, 5, 5, new DataPoint(s, j));
                    points[j].X = x;
                    points[j].Y = y;
                }
				// Fill first, then outline, so the black border stays on top of the fill.
				graphics.FillPolygon(brush, points);
                graphics.DrawPolygon(pen, points);
			}
		}
        #endregion
    }
}

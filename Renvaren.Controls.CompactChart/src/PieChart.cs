/*
 * Draws a pie with one value per visible series and maps screen points back to the wedge under
 * them. DrawChart has PrepareSeries cache each series' value and fills a background circle when
 * one wedge dominates. It draws the remaining wedges through DrawArc and records the centre, the
 * radius and every wedge's absolute angle in _arcs. GetDisplayText and GetClickSeries read those
 * fields, so they only give results after a DrawChart call.
 */
using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    #region PieChart
	public class PieChart : Chart
	{
        #region Constructor
        protected internal PieChart(CompactChart parent) : base(parent) {}
		#endregion
        
        #region Properties
        private bool _DrawBorders = true;
        public bool DrawBorders
        {
            get { return _DrawBorders; }
            set
            {
                if (_DrawBorders != value)
                {
                    _DrawBorders = value;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        #endregion

		#region Clicking on the Chart
        public override String GetDisplayText(int x, int y)
        {
            // Returns empty text in three cases: before any draw, outside the pie, or exactly at
            // the centre, where the angle is undefined.
            if (_arcs.Length == 0)
                return "";
            x = x - _center.X;
            y = y - _center.Y;
            double len = Math.Sqrt(x*x + y*y);
            if (len > _R || len == 0)
                return "";
            // Screen Y grows downward, so points below the centre (y > 0) get 2π minus the
            // arccosine. The result is a counter-clockwise angle in 0..2π, matching DrawArc, which
            // subtracts Y.
            double alpha = (y > 0) ? (2*Math.PI - Math.Acos(x/len)) : Math.Acos(x/len);
            double a = _Direction == PieDirection.Clockwise ? 
                (StartingRadian - alpha) : (alpha - StartingRadian); // Series angle
            // Wraps the offset from the starting angle into 0..2π. For example, StartingRadian
            // π/2, clockwise, and alpha 3π/4 give -π/4, then 7π/4.
            if (a < 0) a += 2 * Math.PI;
            double ang = 0.0;  // Arc sum
            int i;
            // Adds wedge angles until the running sum passes the point's angle, so the loop stops
            // one past the hit wedge; hence the decrement below. A point beyond every wedge lands
            // on the last one.
            for (i = 0; i < _arcs.Length; i ++)
            {
                if (ang > a) break;
                ang += _arcs[i];
            }
            i --;
            return VisibleSeries[i].GetText(0);
        }
        public override Series GetClickSeries(int x, int y)
        {
            if (_arcs.Length == 0)
                return null;
            x = x - _center.X;
            y = y - _center.Y;
            double len = Math.Sqrt(x*x + y*y);
            if (len > _R || len == 0)
                return null;
            double alpha = (y > 0) ? (2*Math.PI - Math.Acos(x/len)) : Math.Acos(x/len);
			double a = _Direction == PieDirection.Clockwise ? 
                (StartingRadian - alpha) : (alpha - StartingRadian); // Series angle
            if (a < 0) a += 2 * Math.PI;
            double ang = 0.0;  // Arc sum
            int i;
            for (i = 0; i < _arcs.Length; i ++)
            {
                if (ang > a) break;
                ang += _arcs[i];
            }
            i --;
            return VisibleSeries[i];
        }
         /// <summary>
         /// Each pie series contributes a single value, so the index within it is always 0.
         /// </summary>
         public override int GetClickIndex(int x, int y)
        {
            return 0;
        }
        #endregion

        #region Chart Prepare
        protected override void PrepareSeries(Series series)
        {
            // Caches exactly one value, taken at index -1, with negatives made positive so every
            // wedge angle has the same sign.
            series.CacheValues(-1, 1, true);
        }
        #endregion

		#region Overriden Members
        private System.Drawing.Point _center;
        private int _R; // pie radius
        private double[] _arcs = new double[0];
        
        protected double StartingRadian = 90.0 / 180.0 * Math.PI;
        private int _StartingAngle = 90;
        private PieDirection _Direction = PieDirection.Clockwise;
        
		public override void DrawChart(Graphics graphics, SeriesCollection seriesCollection, Rectangle chartArea)
		{
            if (!PrepareChart(seriesCollection, chartArea)) return;
            _center = new Point(chartArea.Width / 2, chartArea.Height / 2);
			_R = Math.Min(_center.X, _center.Y); 
            _center.Offset(chartArea.X, chartArea.Y);

            double sum = 0.0, max = 0.0; // total sum of y-values, biggest wedge (in distribution)
            int dark = 0;
            int i;
            for (i = 0; i < VisibleCount; i ++)
            {
                double val = VisibleSeries[i].GetCachedValue(0);
                sum += val;
                if (val > max) { max = val; dark = i; }
            }
            // A wedge holding over a quarter of the total is painted as the whole background
            // circle and skipped in the wedge loop. Its visible shape is whatever the other wedges
            // leave uncovered.
            bool highlight = (max > sum*0.25);
            
            // Radians per unit of value: all wedges together sweep (int)_Direction times π, and
            // the sign of the enum value sets the sweep direction. A zero total makes every wedge
            // empty.
            double decrement = sum != 0 ? (int)_Direction * Math.PI / sum : 0.0;
            double alpha = StartingRadian;
            double beta = alpha;

            bool drawBorders = DrawBorders;
            Series series;
            Brush backgroundBrush;
			Pen pen = Utility.GetPen(Color.Black);

            if (highlight)
            {
                series = VisibleSeries[dark];
                backgroundBrush = series.SelectedIndex < 0 ? Utility.GetBrush(series.Color) : Utility.GetBrush(series.SelectedColor);
                graphics.FillEllipse(backgroundBrush, _center.X - _R, _center.Y - _R, 2*_R, 2*_R);
                if (drawBorders)
                    graphics.DrawEllipse(pen, _center.X - _R, _center.Y - _R, 2*_R, 2*_R);
            }
            else
                dark = -1;
            // Wedges are drawn one pixel larger than the background circle, and the enlarged _R
            // also remains in place for hit testing.
            _R ++;

            _arcs = new double[VisibleCount];
            for (int j = 0; j < VisibleCount; j ++) 
            {
                series = VisibleSeries[j];
                double ang = series.GetCachedValue(0) * decrement;
                beta += ang;
                if (j != dark) 
                {
                    backgroundBrush = series.SelectedIndex < 0 ? Utility.GetBrush(series.Color) : Utility.GetBrush(series.SelectedColor);
                    DrawArc(graphics, backgroundBrush, pen, _center, _R, alpha, beta, drawBorders);
                }
                // Stored unsigned so the hit-test walk can add the angles whatever the direction.
                _arcs[j] = Math.Abs(ang);
                alpha = beta;
			}
		}
 
        const int Smoothness = 2;
        /// <summary>
        /// Builds the wedge as a polygon: the start point on the rim, rim points about every
        /// Smoothness pixels of arc, the end point, then the centre. For R 50 and a sweep of π/2,
        /// the arc length 78.5 truncates to 78, and 78 / 2 + 1 = 40 steps. That gives 42 points,
        /// with 39 between the ends.
        /// </summary>
        protected void DrawArc(Graphics graphics, Brush brush, Pen pen, Point center, int R, double alpha, double beta, bool bDrawLine)
        {
            int xAlpha = (int)(R * Math.Cos(alpha));
            int yAlpha = (int)(R * Math.Sin(alpha));
            int xBeta = (int)(R * Math.Cos(beta));
            int yBeta = (int)(R * Math.Sin(beta));

            int step = (int)Math.Abs(R * (beta - alpha)) / Smoothness + 1;
            Point[] pts = new Point[step + 2];

            pts[0] = new Point(center.X + xAlpha, center.Y - yAlpha);
            
            int i = 1;
            double dAngle = (beta - alpha) / step;
            while (i < step)
            {  
              alpha = alpha + dAngle;
              int x = (int)(R * Math.Cos(alpha));
              int y = (int)(R * Math.Sin(alpha));
              pts[i++] = new Point(center.X + x, center.Y - y);
            }
            pts[i++] =  new Point(center.X + xBeta, center.Y - yBeta);
            pts[i]   =  center;

            graphics.FillPolygon(brush, pts);
            if (bDrawLine)
                graphics.DrawPolygon(pen, pts);
        }

        /// <summary>
        /// The value is normalised into 0..359 before comparing, e.g. -90 becomes 270 and 450
        /// becomes 90, and StartingRadian is kept in step.
        /// </summary>
        public int StartingAngle
        {
            get { return _StartingAngle; }
            set 
            {
                value = value % 360;
                if (value  < 0) value += 360;
                if (_StartingAngle != value)
                {
                    _StartingAngle = value;
                    StartingRadian = value / 180.0 * Math.PI;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        
        public PieDirection Direction
        {
            get { return _Direction; }
            set 
            {
                if (_Direction != value)
                {
                    _Direction = value;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        private bool ShouldSerializeDirection() // Used in the designer only.
        {
            return _Direction != PieDirection.Clockwise;
        }

        /// <summary>
        /// Places the legend on the right unless an explicit alignment was set.
        /// </summary>
        protected override LegendAlignment LegendAlign
        {
            get
            {
                if (base.LegendAlign == LegendAlignment.Default)
                    return LegendAlignment.Right;
                return base.LegendAlign;
            }
        }
		#endregion
	}
    #endregion
}

namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a doughnut chart
	/// </summary>
	public class DoughnutChart : PieChart
	{
		/// <summary>
		/// Center of the rings in control coordinates; DrawChart sets it and the hit tests read it,
		/// so hit tests give nothing useful before the first draw.
		/// </summary>
		private Point _center;
		/// <summary>
		/// Outer radius, half of the shorter chart-area side, e.g. 200x120 gives 60.
		/// </summary>
		private int _R;
		/// <summary>
		/// Width of one ring, so every visible series gets an equal band between the hole and the
		/// outer edge.
		/// </summary>
		private int _deltaR;
		private int _HolePercent = 50;
		/// <summary>
		/// One row per visible series, one column per data point, holding each segment's sweep in
		/// radians; empty until the first draw, which makes the hit tests return their "nothing"
		/// value.
		/// </summary>
		private double[,] _arcs = new double[0, 0];
		/// <summary>
		/// Initializes a new instance of the <see cref="DoughnutChart"/> class.
		/// </summary>
		/// <param name="parent">The parent CompactChart.</param>
		protected internal DoughnutChart(CompactChart parent) : base(parent)
		{
		}
		/// <summary>
		/// The diameter of the doughnut chart hole as a percentage of the overall chart area.
		/// </summary>
		public int HolePercent
		{
			get
			{
				return _HolePercent;
			}

			set
			{
				// 100 would leave no room for the rings and make the ring width zero, which the
				// hit tests divide by.
				if(value < 0 || value >= 100)
				{
					throw new ArgumentOutOfRangeException("value", "Should be 0 - 99");
				}
				// Only a real change raises the event, so setting the same value does not trigger
				// a redraw.
				if(_HolePercent != value)
				{
					_HolePercent = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Returns the value at specified position
		/// </summary>
		/// <param name="x">X screen coordinate</param>
		/// <param name="y">Y screen coordinate</param>
		/// <returns>The value at specified coordinates</returns>
		public override string GetDisplayText(int x, int y)
		{
			// No arcs means nothing has been drawn yet, so there is nothing to hit.
			int count = this._arcs.GetLength(0);
			if(count == 0)
			{
				return "";
			}

			x -= this._center.X;
			y -= this._center.Y;
			double r = Math.Sqrt(x*x + y*y);
			// Points outside the outer circle or inside the hole hit no segment. The hole radius
			// uses integer math, e.g. R=60 and 50% gives 30.
			if(r > this._R || r <= this._R * this._HolePercent / 100)
			{
				return "";
			}
			// The outermost ring is series 0 and each ring inward is the next visible series, e.g.
			// R=60, ring width 15, r=40 gives index 1.
			int seriesIndex = (int)((this._R - r) / this._deltaR);
			if(seriesIndex >= count)
			{
				return "";
			}
			// Screen Y grows downward, so points below the center are mapped to angles above pi to
			// get a 0..2pi angle measured counterclockwise from the positive X axis.
			double radian =  y > 0 ? (2*Math.PI - Math.Acos(x / r)) : Math.Acos(x / r);
			// The angle is made relative to StartingRadian and measured in the draw direction, so
			// it can be compared with the accumulated sweeps in _arcs.
			double angle = this.Direction == PieDirection.Clockwise ? this.StartingRadian - radian : radian - this.StartingRadian;
			if(angle < 0)
			{
				angle += 2*Math.PI;
			}

			// Adds up sweeps until the total passes the angle; stepping back one index then gives
			// the segment that holds the angle.
			double prev = 0;
			int i;
			Series currSeries = this.VisibleSeries[seriesIndex];
			int max = currSeries.Count;
			for(i = 0; i < max; i++)
			{
				if(prev > angle)
				{
					break;
				}
				prev += this._arcs[seriesIndex, i];
			}
			i--;
			return currSeries.GetText(i);
		}

		/// <summary>
		/// Returns the Series of a segment  at specified position
		/// </summary>
		/// <param name="x">X screen coordinate</param>
		/// <param name="y">Y screen coordinate</param>
		/// <returns>The value at specified coordinates</returns>
		public override Series GetClickSeries(int x, int y)
		{
			// The same radius and angle test as GetDisplayText, but only the ring decides the
			// result.
			int count = this._arcs.GetLength(0);
			if(count == 0)
			{
				return null;
			}

			x -= this._center.X;
			y -= this._center.Y;
			double r = Math.Sqrt(x*x + y*y);
			if(r > this._R || r <= this._R * this._HolePercent / 100)
			{
				return null;
			}
			int seriesIndex = (int)((this._R - r) / this._deltaR);
			if(seriesIndex >= count)
			{
				return null;
			}
			double radian =  y > 0 ? (2*Math.PI - Math.Acos(x / r)) : Math.Acos(x / r);
			double angle = this.Direction == PieDirection.Clockwise ? this.StartingRadian - radian : radian - this.StartingRadian;
			if(angle < 0)
			{
				angle += 2*Math.PI;
			}
			return this.VisibleSeries[seriesIndex];
		}

		/// <summary>
		/// Returns the index of a segment at specified position.
		/// </summary>
		/// <param name="x">X screen coordinate</param>
		/// <param name="y">Y screen coordinate</param>
		/// <returns>The index at specified coordinates</returns>
		public override int GetClickIndex(int x, int y)
		{
			// The same lookup as GetDisplayText, returning the segment index instead of its text.
			int count = this._arcs.GetLength(0);
			if(count == 0)
			{
				return -1;
			}

			x -= this._center.X;
			y -= this._center.Y;
			double r = Math.Sqrt(x*x + y*y);
			if(r > this._R || r <= this._R * this._HolePercent / 100)
			{
				return -1;
			}
			int seriesIndex = (int)((this._R - r) / this._deltaR);
			if(seriesIndex >= count)
			{
				return -1;
			}
			double radian =  y > 0 ? (2*Math.PI - Math.Acos(x / r)) : Math.Acos(x / r);
			double angle = this.Direction == PieDirection.Clockwise ? this.StartingRadian - radian : radian - this.StartingRadian;
			if(angle < 0)
			{
				angle += 2*Math.PI;
			}

			double prev = 0;
			int i;
			Series currSeries = this.VisibleSeries[seriesIndex];
			int max = currSeries.Count;
			for(i = 0; i < max; i++)
			{
				if(prev > angle)
				{
					break;
				}
				prev += this._arcs[seriesIndex, i];
			}
			i--;
			return i;
		}

		/// <summary>
		/// Prepares the chart for drawing.
		/// </summary>
		/// <param name="series">The series.</param>
		protected override void PrepareSeries(Series series)
		{
			// DataCount grows to the longest series so that _arcs has a column for every point of
			// every series.
			int count = series.Count;
			if(DataCount < count)
			{
				DataCount = count;
			}
			// Values are cached here because DrawChart reads only the cached values.
			series.CacheValues(0, count, true);
		}


		/// <summary>
		/// Draws the chart.
		/// </summary>
		/// <param name="graphics">The graphics.</param>
		/// <param name="seriesCollection">The series to draw.</param>
		/// <param name="chartArea">The chart area.</param>
		public override void DrawChart(Graphics graphics, SeriesCollection seriesCollection, Rectangle chartArea)
		{
			if(!PrepareChart(seriesCollection, chartArea))
			{
				return;
			}
			// The center is found inside the chart area first, then shifted to control
			// coordinates.
			_center = new Point(chartArea.Width/2, chartArea.Height/2);
			_R = Math.Min(_center.X, _center.Y);
			_center.Offset(chartArea.X, chartArea.Y);
			_arcs = new double[VisibleCount, DataCount];

			int R = _R;
			// Integer ring width, e.g. R=60, 50% hole and 2 series gives 50*60/200 = 15.
			_deltaR = (100 - _HolePercent) * _R / (100 * VisibleCount);

			bool drawBorders = DrawBorders;
			Brush brush;
			Pen pen = Utility.GetPen(Color.Black);
			for(int i = 0; i < VisibleCount; i++)
			{
				Series series = VisibleSeries[i];

                // compute total value
                double total = 0;
                double max = 0;
                int oneSerie = 0;
                int maxCount = series.Count;
				for(int j = 0; j < maxCount; j++)
				{
                    double val = series.GetCachedValue(j);
                    total += val;
					if(val > max)
					{
						max = val;
						oneSerie = j;
					}
				}
                // should we use only one serie
				bool useOneSerie = max > total / 4;
                // The Direction value is plus or minus 2, so this maps the total onto 2pi with its
                // sign setting the turn direction, e.g. a total of 4 gives pi/2 per unit.
                double fraction = total != 0 ? (int)Direction * Math.PI / total : 0.0;
				double rad = StartingRadian;
				double angle = StartingRadian;
				if(useOneSerie)
				{
					if(series.SelectedIndex != oneSerie)
					{
						brush = Utility.GetBrush(Series.GetColor(oneSerie));
					}
					else
					{
						brush = Utility.GetBrush(series.SelectedColor);
					}
					graphics.FillEllipse(brush, _center.X - R, _center.Y - R, 2 * R, 2 * R);
					if(drawBorders)
					{
						graphics.DrawEllipse(pen, _center.X - R, _center.Y - R, 2 * R, 2 * R);
					}
				}
				else
				{
					// -1 matches no index, so every segment gets its own arc.
					oneSerie = -1;
				}
				for(int j = 0; j < maxCount; j++)
				{
                    double cur = series.GetCachedValue(j) * fraction;
					
					angle += cur;
                    
                    if(j != oneSerie)
					{
						if(series.SelectedIndex != j)
						{
							brush = Utility.GetBrush(Series.GetColor(j));
						}
						else
						{
							brush = Utility.GetBrush(series.SelectedColor);
						}

						// The radius is one pixel larger, apparently so adjacent arcs overlap by
						// one pixel and leave no gap.
						DrawArc(graphics, brush, pen, _center, R + 1, rad, angle, drawBorders);
					}

                    // Stored unsigned because the hit tests always measure angles as positive in
                    // the draw direction.
                    _arcs[i, j] = Math.Abs(cur);
					rad = angle;
				}
				// Each next series is drawn as a smaller disc on top, so only its outer band stays
				// visible.
				R -= _deltaR;
			}
			// After the loop R is the hole radius, and painting it in the parent's background
			// color cuts out the hole.
			brush = Utility.GetBrush(((Control)Parent).BackColor);
			graphics.FillEllipse(brush, _center.X - R, _center.Y - R, 2 * R, 2 * R);
			if(drawBorders)
			{
				graphics.DrawEllipse(pen, _center.X - R, _center.Y - R, 2 * R, 2 * R);
			}
		}

	}
}

/*
 * Draws charts that plot a pair of value axes against a main axis; the derived bar renderer fills
 * a rectangle per point of each visible series. DrawChart first fixes the main axis range from the
 * independent series or from the row count. It then finds which of the primary and secondary axes
 * the visible series use, sizes them from series extents or from the named Y1/Y2 series, and maps
 * each data index to a pixel in XPos. After that it calls DrawSeries, which subclasses override.
 * Axes and bars are registered with AddRectangle, and the hit-test methods read them back through
 * GetDataAt as an Axis or a DataPoint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.CompactChart
{
    #region XYChart class
    public class XYChart : Chart
	{
		#region Constructors
		protected internal XYChart(CompactChart parent) : base(parent)
		{
		}

		protected virtual Axis CreateAxis(AxisType axisType)
		{
			// Every axis is hooked so its edits redraw the control. Only the main axis copies the
			// CategoryAxis flag, and only at creation.
			Axis newAxis = new Axis();
			newAxis.PropertyChanged += new EventHandler(OnAxisChanged);
			if (axisType == AxisType.Main)
				newAxis.IsCategoryAxis = CategoryAxis;
			return newAxis;
		}

		private void OnAxisChanged(object sender, EventArgs e)
		{
			OnPropertyChanged(e);
		}
		#endregion

		#region Properties
		private Axis _MainAxis;
		private Axis _PrimaryAxis;
		private Axis _SecondaryAxis;
		private bool _CategoryAxis;

		public Axis MainAxis
		{
			get
			{
				// Created on first access, so the getter never returns null.
				if(_MainAxis == null)
					_MainAxis = CreateAxis(AxisType.Main);
				return _MainAxis;
			}
		}

		public Axis PrimaryAxis
		{
			get
			{
				if(_PrimaryAxis == null)
					_PrimaryAxis = CreateAxis(AxisType.Primary);
				return _PrimaryAxis;
			}
		}

		public Axis SecondaryAxis
		{
			get
			{
				if(_SecondaryAxis == null)
					_SecondaryAxis = CreateAxis(AxisType.Secondary);
				return _SecondaryAxis;
			}
		}

    
	    public virtual bool CategoryAxis
		{
			get { return _CategoryAxis; }
			set
			{
				if(_CategoryAxis != value)
				{
					_CategoryAxis = value;
					// Writes _MainAxis directly rather than through MainAxis, so setting the flag
					// does not create the axis; a later CreateAxis picks the value up.
					if(_MainAxis != null) _MainAxis.IsCategoryAxis = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		public override string GetDisplayText(int x, int y)
		{
			// An axis hit reports the axis value at the pointer coordinate along that axis's
			// orientation. On a category axis that value is truncated to an index into the
			// independent series' text. A data point reports its own series' text, and anything
			// else gives an empty string.
			object clickObject = GetDataAt(x,y);
			Axis axis = clickObject as Axis;
			if (axis != null)
			{
				double value = axis.IsVertical ? axis.GetValue(y) : axis.GetValue(x);
				if (axis.IsCategoryAxis)
					return IndependentSeries.GetText((int)value);
				return string.Format(axis.FormatString, value);
			}
			DataPoint dataPoint = clickObject as DataPoint;
			if (dataPoint != null)
				return dataPoint.Series.GetText(dataPoint.Index);
			return "";
		}

		public override Series GetClickSeries(int x, int y)
		{
			object hitObject = GetDataAt(x,y);
			DataPoint dataPoint = hitObject as DataPoint;
			if (dataPoint != null)
				return dataPoint.Series;
			return null;
		}

		public override int GetClickIndex(int x, int y)
		{
			object hitObject = GetDataAt(x,y);
			DataPoint dataPoint = hitObject as DataPoint;
			if (dataPoint != null)
				return dataPoint.Index;
			// -1 when the pointer is not over a data point.
			return -1;
		}

		/// <summary>
		/// Passed to ComputeAxis for the primary and secondary axes; BarChart returns false.
		/// </summary>
		protected virtual bool ShouldDisplayZero
		{ get { return true; } }

		private bool _isVertical;
		public bool Vertical
		{
			get { return _isVertical; }
			set
			{
				if(_isVertical != value)
				{
					_isVertical = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		#endregion

		#region DrawChart
		/// <summary>
		/// Pixel position on the main axis for each data index, filled in DrawChart and read by
		/// DrawSeries.
		/// </summary>
		protected int[] XPos;
		protected Series Y1Series;
		protected Series Y2Series;

		public override void DrawChart(Graphics graphics, SeriesCollection seriesCollection, Rectangle chartArea)
		{
			if(!PrepareChart(seriesCollection, chartArea))
				return;

			Series targetSeries;
			Axis main = MainAxis;

			double min, max;
			if(main.AxisComputation == AxisComputation.Automatic)
			{
				// A category axis uses an index range: with 5 rows it runs 0 to 4, or 0 to 5 when
				// CrossBetween is set.
				if(main.IsCategoryAxis)
				{
					min = 0;
                    max = DataCount - (main.CrossBetween ? 0 : 1);
				}
				else
				{
					min = IndependentSeries.Minimum;
					max = IndependentSeries.Maximum;
				}
				main.ComputeAxis(min, max, true);
			}
			main.SetRange(chartArea, _isVertical);

			#region Find axis linking
			Axis primary = null;
			Axis secondary = null;
			// The loop stops once both kinds are found; for example, visible series primary,
			// primary, secondary set the primary axis at the first and the secondary at the third.
			// An axis stays null when no visible series uses it.
			for(int i=0; i<VisibleCount; i++)
			{
				targetSeries = VisibleSeries[i];
				if(targetSeries.IsSecondary)
				{
					if(secondary == null) secondary = SecondaryAxis;
					if(primary != null) break;
				}
				else
				{
					if(primary == null) primary = PrimaryAxis;
					if(secondary != null) break;
				}
			}
			bool computePrimary = (primary != null && primary.AxisComputation == AxisComputation.Automatic);
			bool computeSecondary = (secondary != null && secondary.AxisComputation == AxisComputation.Automatic);
			#endregion

			if(computePrimary || computeSecondary)
			{
                //initialize 
                double min1 = 0, max1 = 1, min2 = 0, max2 = 1;
                
                // A dynamic-unit axis takes its extent from the named Y1/Y2 series and skips the
                // per-series scan below.
                if (primary != null && primary.IsDynamicUnit)
                {
                    min1 = Y1Series.Minimum;
                    max1 = Y1Series.Maximum;
                }
                if (secondary != null && secondary.IsDynamicUnit)
                {
                    min2 = Y2Series.Minimum;
                    max2 = Y2Series.Maximum;
                }


				#region Compute primary and secondary axis
				for(int i=0; i<VisibleCount; i++)
				{
					targetSeries = VisibleSeries[i];
					if(targetSeries.IsSecondary)
					{
						if(computeSecondary && !secondary.IsDynamicUnit)
						{
							if(targetSeries.Minimum < min2)
								min2 = targetSeries.Minimum;
							if(targetSeries.Maximum > max2)
								max2 = targetSeries.Maximum;
						}
					}
					else
					{
						if(computePrimary && !primary.IsDynamicUnit)
						{
							if(targetSeries.Minimum < min1)
								min1 = targetSeries.Minimum;
							if(targetSeries.Maximum > max1)
								max1 = targetSeries.Maximum;
						}
					}
				}
				#endregion

				#region Set primary and secondary axis
				if(computePrimary)
					primary.ComputeAxis(min1, max1, ShouldDisplayZero);
				if(computeSecondary)
					secondary.ComputeAxis(min2, max2, ShouldDisplayZero);
				#endregion
			}

			// When only secondary series are visible, the secondary axis takes the primary slot,
			// and those series fall back to it.
			if(primary == null)	// prepare to swap secondary and primary axis
			{
				primary = secondary;
				secondary = null;
			}
			primary.SetRange(chartArea, !_isVertical);
			if(secondary != null)
                secondary.SetRange(chartArea, !_isVertical);

			#region Compute positions
			// Reallocated only when the row count changes, so consecutive draws reuse the array.
			if(XPos == null || XPos.Length != DataCount)
				XPos = new int[DataCount];
			for(int i=0; i<DataCount; i++)
			{
                // Category positions use the index, shifted by one under CrossBetween so that
                // index 0 maps to 1. Numeric positions use the cached independent value.
                if (main.IsCategoryAxis)
                    XPos[i] = main.GetPosition(i + (main.CrossBetween ? 1 : 0));
                else
                    XPos[i] = main.GetPosition(IndependentSeries.GetCachedValue(i));
			}
			#endregion

			if(Parent != null && Parent.ChartAreaClip)
			{
				// Drawing is limited to the intersection of the chart area and the existing clip,
				// and the previous clip is put back afterwards.
				using (Region currentClip = graphics.Clip)
				{
					using(Region clipArea = new Region(chartArea))
					{
						clipArea.Intersect(currentClip);
						graphics.Clip = clipArea;
				
						DrawSeries(graphics, primary, secondary);

						// Restore graphics clipping
						graphics.Clip = currentClip;
					}
				}
			}
			else
			{
				DrawSeries(graphics, primary, secondary);
			}

			// Each axis is drawn where the other crosses it, while a secondary axis goes at the
			// main axis maximum. The returned bounds are registered so GetDataAt can report axis
			// hits.
			int mainPosition = main.CrossingPosition;
			int primaryPosition = primary.CrossingPosition;

			AddRectangle(main.Draw(graphics, chartArea, primaryPosition, IndependentSeries), main);
			AddRectangle(primary.Draw(graphics, chartArea, mainPosition, Y1Series), primary);
			if(secondary != null)
				AddRectangle(secondary.Draw(graphics, chartArea, main.MaximumPosition, Y2Series), secondary);
		}

		/// <summary>
		/// Called inside any clip; overrides draw the series using XPos and the given axes.
		/// </summary>
		public virtual void DrawSeries(Graphics graphics, Axis primary, Axis secondary)
		{
		}
		#endregion

		private string _y1seriesName = "";
		public string Y1SeriesName
		{
			get { return _y1seriesName; }
			set
			{
				// Null becomes empty, and every assignment raises PropertyChanged, even when the
				// name is unchanged.
				if(value == null) value = "";
				_y1seriesName = value;
                OnPropertyChanged(EventArgs.Empty);
			}
		}
		protected virtual bool ShouldSerializeY1SeriesName()
		{
			return (_y1seriesName.Length > 0);
		}

		private string _y2seriesName = "";
		public string Y2SeriesName
		{
			get { return _y2seriesName; }
			set
			{
				if(value == null) value = "";
				_y2seriesName = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
		protected virtual bool ShouldSerializeY2SeriesName()
		{
			return (_y2seriesName.Length > 0);
		}

		#region PrepareIndependentSeries
		protected override void PrepareIndependentSeries(SeriesCollection seriesCollection)
		{
			base.PrepareIndependentSeries(seriesCollection);

			// The Y1/Y2 series are resolved by name on every preparation, and the matching axis is
			// marked dynamic. Reading PrimaryAxis or SecondaryAxis creates the axis, so both exist
			// after this runs. The named series' values are cached across their whole length.
			if(_y1seriesName.Length > 0)
			{
				Y1Series = seriesCollection[_y1seriesName];
				if(PrimaryAxis != null)
					PrimaryAxis.IsDynamicUnit = true;
			}
			else
			{
				Y1Series = null;
				if(PrimaryAxis != null)
					PrimaryAxis.IsDynamicUnit = false;
			}
			if(Y1Series != null) Y1Series.CacheValues(0, Y1Series.Count, false);

			if(_y2seriesName.Length > 0)
			{
				Y2Series = seriesCollection[_y2seriesName];
				if(SecondaryAxis != null)
					SecondaryAxis.IsDynamicUnit = true;
			}
			else
			{
				Y2Series = null;
				if(SecondaryAxis != null)
					SecondaryAxis.IsDynamicUnit = false;
			}
			if(Y2Series != null) Y2Series.CacheValues(0, Y2Series.Count, false);
		}
		#endregion
	}
	#endregion

    #region BarChart class
    public class BarChart : XYChart
    {

        #region Constructors
        protected internal BarChart(CompactChart parent) : base(parent)
        {
            // Starting on a category axis also sets CrossBetween, through CreateAxis and the
            // CategoryAxis override.
            CategoryAxis = true;
        }
        #endregion

        #region Render
        private bool _DrawBorders = false;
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

        private int _BarSpacer;
        public int BarSpacer
        {
            get { return _BarSpacer; }
            set
            {
                if (_BarSpacer != value)
                {
                    _BarSpacer = value;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        private int _BarWidth = -1; // the value -1 means automatic (recommended)
        public int BarWidth
        {
            get { return _BarWidth; }
            set
            {
                if (_BarWidth != value)
                {
                    _BarWidth = value;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        protected override bool ShouldDisplayZero
        { get { return false; } }

        protected override Axis CreateAxis(AxisType axisType)
        {
            Axis newAxis = base.CreateAxis(axisType);
            if (axisType == AxisType.Main)
            {
                newAxis.CrossBetween = newAxis.IsCategoryAxis;
            }
            return newAxis;
        }

        protected override void PrepareIndependentSeries(SeriesCollection seriesCollection)
        {
            base.PrepareIndependentSeries(seriesCollection);
            // Without an independent series, the row count is the longest visible series and
            // Series.Default is used as the independent series.
            if (IndependentSeries == null)
            {
                DataCount = 0;
                foreach (Series series in seriesCollection)
                {
                    if (series.IsVisible && series.Count > DataCount)
                        DataCount = series.Count;
                }
                IndependentSeries = Series.Default;
            }
        }

        public override void DrawSeries(Graphics graphics, Axis primary, Axis secondary)
        {
            Series targetSeries;

            Pen blackPen = Utility.GetPen(Color.Black);
            int seriesCount = VisibleCount;
            int barWidth, barSpace, barXoffset;
            int padding;
            int barYpos, barYval, posZero;
            int targetseriesLength;
            bool drawBorders = DrawBorders;
            Color barColor;

            // Offsets start half a unit left of each category position, so the bars fill the unit
            // around it.
            barXoffset = -MainAxis.UnitWidth / 2;   // left aligned unit
            if (Vertical)
            {
                // The unit, less the spacers between bars, is split into seriesCount + 1 parts.
                // UnitWidth 60, two series and spacer 3 give (60 - 3) / 3 = 19, with half a bar
                // (9) as the first gap. In Vertical mode the spacer term is added instead, giving
                // 21 for the same numbers.
                barWidth = (MainAxis.UnitWidth - (seriesCount - 1) * -_BarSpacer) / (seriesCount + 1);
            }
            else
            {
                barWidth = (MainAxis.UnitWidth - (seriesCount - 1) * _BarSpacer) / (seriesCount + 1);
            }

            barSpace = barWidth / 2;
            // A fixed BarWidth replaces the computed width and pulls the first gap in by the
            // difference: a computed 19 with BarWidth 25 gives gap 9 - 6 = 3.
            if (_BarWidth > -1)
            {
                if (barSpace < 0)
                {
                    barSpace = barWidth / 2 - (-_BarWidth - barWidth);
                    barWidth = -_BarWidth;
                }
                else
                {
                    barSpace = barWidth / 2 - (_BarWidth - barWidth);
                    barWidth = _BarWidth;
                }
            }
            // A negative width is made positive and the gap moved back by it, so the rectangle
            // covers the same pixels: width -10 and gap -5 become width 10 and gap -15.
            if (barWidth < 0)
            {
                barSpace += barWidth;
                barWidth = -barWidth;
            }

            for (int i = 0; i < seriesCount; i++)
            {
                targetSeries = VisibleSeries[i];
                // Points beyond DataCount are ignored. An empty series is skipped without
                // advancing the gap, so it leaves no empty slot.
                targetseriesLength = Math.Min(targetSeries.Count, DataCount);
                if (targetseriesLength == 0)
                    continue;

                Axis curAxis;
                // A secondary series falls back to the primary slot when there is no secondary
                // axis; after the swap in DrawChart, that slot may hold the secondary axis itself.
                if (targetSeries.IsSecondary && secondary != null)
                    curAxis = secondary;
                else
                    curAxis = primary;
                // Bars grow from the pixel of the axis crossing value.
                posZero = curAxis.GetPosition(curAxis.CrossingValue);
                Brush brush = Utility.GetBrush(targetSeries.Color);

                for (int j = 0; j < targetseriesLength; j++)
                {
                    padding = barXoffset + barSpace;

                    double value = targetSeries.GetCachedValue(j);
                    if (targetSeries.SelectedIndex != j)
                    {
                        barColor = targetSeries.Color;
                    }
                    else
                    {
                        barColor = targetSeries.SelectedColor;
                    }
                    // CustomizeChartDraw handlers may change the color, which replaces the series
                    // or selection color for this bar.
                    CustomizeChartDrawEventArgs e = new CustomizeChartDrawEventArgs(targetSeries, j, barColor, targetSeries.SelectedIndex == j, value, null);
                    OnCustomizeChartDraw(e);
                    brush = Utility.GetBrush(e.Color);

                    barYpos = curAxis.GetPosition(value);

                    // Bar length is the distance to the baseline. For values on the other side,
                    // the start moves to the baseline so the length stays positive.
                    if (barYpos < posZero)
                    {
                        barYval = posZero - barYpos;
                    }
                    else
                    {
                        barYval = barYpos - posZero;
                        barYpos = posZero;
                    }

                    int x, y, h, w;
                    if (Vertical)
                    {
                        x = barYpos;
                        y = XPos[j] + padding;
                        w = barWidth;
                        h = barYval;
                    }
                    else
                    {
                        x = XPos[j] + padding;
                        y = barYpos;
                        h = barWidth;
                        w = barYval;
                    }
                    // FillRectangle takes width before height, so h is the on-screen width and w
                    // the height. In Vertical mode the bar runs along x with length barYval.
                    graphics.FillRectangle(brush, x, y, h, w);
                    if (drawBorders)
                        graphics.DrawRectangle(blackPen, x, y, h, w);
                    // Each bar's rectangle is recorded with its series and index for GetDataAt.
                    AddRectangle(x, y, h, w, new DataPoint(targetSeries, j));
                }
                // The next series starts one bar width plus the spacer further on. With the
                // numbers above, offsets -21 and 1 place the two bars at -21..-2 and 1..20 around
                // the category position.
                if (barSpace < 0)
                    barSpace -= barWidth + BarSpacer;
                else
                    barSpace += barWidth + BarSpacer;
            }
        }

        public override void Scale(SizeF factor, BoundsSpecified specified)
        {
            // Only the spacer is scaled here; it is truncated (3 at factor 1.5 becomes 4) and set
            // without raising PropertyChanged. A fixed BarWidth keeps its value.
            _BarSpacer = (int)(_BarSpacer * factor.Width);

            base.Scale(factor, specified);
        }

        public override bool CategoryAxis
        {
            get
            {
                return base.CategoryAxis;
            }
            set
            {
                if (base.CategoryAxis != value)
                {
                    // CrossBetween follows the category flag and is set before the base setter
                    // updates IsCategoryAxis; reading MainAxis creates the axis if needed.
                    if (MainAxis != null) MainAxis.CrossBetween = value;
                    base.CategoryAxis = value;
                }
            }
        }
        #endregion
    }
}
#endregion

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
    ///<summary>
    /// A chart view that is able to plot financial series as Candlesticks, OHLC bars or Line.
    ///</summary>
	///<remarks>
	/// Candlesticks view plot finacial series that are based on open high low close data.
	/// It visually shows the open, high, low and close prices for each point on the chart.
	/// The most common shape of candlestick chart are Candlesticks (<see cref="CandlestickType.Candlesticks"/>) or OHLC Bars (<see cref="CandlestickType.OHLC_Bars"/>).
	/// Candlestick or OHLC Bar represents three series of data values, low, open and close prices and high.
	/// Ends of the bars, candlesticks visually represent high, low and close prices.
	/// For Candlesticks colours of the top and bottom end represent open and close colours.
	/// If the close price is higher than open price, Bull colours (<see cref="BullColor"/>) are used, in opposite case Bear colours (<see cref="BearColor"/>) are used.
	/// Doji colour (<see cref="DojiColor"/>) is used if close is equal to open price.
	/// For OHLC Bars open price is represented by the left tick, close price is represented by the right tick. 
	/// If the close price is higher than open price, Bull colours are used, in opposite case Bear colours are used. 
	/// Doji colour is used if close is equal to open price.
	/// Candlesticks View can also represent data as simple Line chart, in which case the line is drawn for all points on chart.
	/// Lines are drawn between close price and are a representation close price trend for all the points on the chart.
	/// 
	/// Another two specific types of Candlestick look are HeikinAshi and StepLine. Heikin Ashi candlesticks use the average price of the previous candlestick bar to calculate the open price. 
	/// The high is calculated using the maximum of the high, open or close. The low is the minimum of the low, open or close. The close is simply the average of the low, high, open and close.
	/// Step chart is also a simples form of candlestick chart. A special step-line view is given the second priority and is drawn over the candlesticks.
	/// StepLine View plots the close prices with lines between them. The horizontal lines are given the values of all data points (bars) between them. Vertical lines have no value.
	/// Step chart has same principle as the line chart: when the close prices moves only up or only down vertical lines are not visible which gives a simple step look.
	/// When the plotted line changes direction vertical lines appear.
	/// Horizontal lines are visible when the close price is same for several points on the chart. 
	/// There are no visual selection capabilities for a fomat of lines. Line thickness is defined by the <see cref="Series.PointWidth"/> property.
	/// </remarks>
	///  <example> This example shows how to use the candlestick view:
    ///  Sample finacial data, based on which series should be constructed.
    ///  <code>
    ///      public double[] CloseValues = 
    ///          { 246.69, 248.66, 249.22, 249.04, 249.93, 248.05, 245.98, 245.78, 247.02, 247.78, 250.94, 252.32, 251.73, 249.08, 250.85, 252.96, 250.85, 246.94, 246.49, 249.18, 247.22 };
    ///      public double[] OpenValues = 
    ///          { 244.11, 247.65, 247.76, 248.12, 249.34, 246.00, 244.45, 244.11, 245.89, 247.42, 248.62, 250.36, 250.77, 249.45, 248.82, 249.90, 252.48, 251.34, 247.18, 244.30, 246.49};
    ///      public double[] HighValues = 
    ///          { 248.77, 249.19, 250.23, 250.41, 250.89, 249.93, 247.69, 246.73, 247.42, 248.10, 251.59, 252.51, 252.51, 250.49, 252.00, 253.56, 253.31, 251.85, 247.18, 249.82, 247.20 };
    ///      public double[] LowValues = 
    ///          { 243.80, 245.41, 246.86, 246.26, 248.75, 245.40, 244.45, 244.21, 245.53, 246.82, 248.01, 249.15, 250.17, 247.36, 246.75, 248.88, 250.56, 246.71, 244.32, 244.52, 243.79 };
    ///      public DateTime[] Dates = 
    ///          { Today-TimeSpan.FromDays(20), Today - TimeSpan.FromDays(19), Today - TimeSpan.FromDays(18), Today - TimeSpan.FromDays(15), Today - TimeSpan.FromDays(14), Today - TimeSpan.FromDays(13), 
    ///          Today-TimeSpan.FromDays(12), Today-TimeSpan.FromDays(11), Today-TimeSpan.FromDays(8), Today-TimeSpan.FromDays(7), Today-TimeSpan.FromDays(6), Today-TimeSpan.FromDays(5), 
    ///          Today-TimeSpan.FromDays(4), Today-TimeSpan.FromDays(1), Today, Today+TimeSpan.FromDays(1), Today+TimeSpan.FromDays(2), Today+TimeSpan.FromDays(5), Today+TimeSpan.FromDays(6), 
    ///          Today+TimeSpan.FromDays(7), Today+TimeSpan.FromDays(8)};
    ///      public void InitSeries()
    ///      {
    ///          object[] closeValues = new object[CloseValues.Length];
    ///          object[] openValues = new object[CloseValues.Length];
    ///          object[] highValues = new object[CloseValues.Length];
    ///          object[] lowValues = new object[CloseValues.Length];
    ///          object[] dates = new object[CloseValues.Length];
    ///          for (int i = 0, cnt = CloseValues.Length; i < cnt; i++)
    ///          {
    ///              closeValues[i] = CloseValues[i];
    ///              openValues[i] = OpenValues[i];
    ///              highValues[i] = HighValues[i];
    ///              lowValues[i] = LowValues[i];
    ///              dates[i] = Dates[i];
    ///          }
    ///          candleSeries = (FinancialSeries)this.chartControl.ChartModel.Series[0];
    ///          candleSeries.CloseValues = new DataProvider(closeValues);
    ///          candleSeries.OpenValues = new DataProvider(openValues);
    ///          candleSeries.HighValues = new DataProvider(highValues);
    ///          candleSeries.LowValues = new DataProvider(lowValues);
    ///          candleSeries.ArgumentScaleType = ScaleType.DateTime;
    ///          candleSeries.ActualArgumentValues = new DataProvider(dates);
    ///      }
    ///  </code>
    ///  Candlestick view can be constructed by setting its type and with it created series.
    ///  <code>
    ///      CandlesticksView view = new CandlesticksView(candleSeries, CandlestickType.Candlesticks);
    ///  </code>
    /// </example>
	public class CandlesticksView : SeriesView
	{
		private static SolidBrush m_defaultBearBrush = new SolidBrush(Color.Red);
		private static SolidBrush m_defaultBullBrush = new SolidBrush(Color.Green);
		private static Pen m_defaultBearPen = new Pen(Color.Red);
		private static Pen m_defaultBullPen = new Pen(Color.Green);
		private static Pen m_defaultDojiPen = new Pen(Color.Blue);
		private static Pen m_defaultBorderPen = new Pen(Color.Empty);

		/// <summary>
		/// These start out pointing at the shared static defaults. A colour setter clones or
		/// replaces a default before changing it, so changing one view's colour never changes the
		/// others.
		/// </summary>
		SolidBrush m_bearBrush;
		SolidBrush m_bullBrush;
		Pen m_bearPen;
		Pen m_bullPen;
		Pen m_dojiPen;
		Pen m_borderPen;
		CandlestickType m_candlestickType;
		bool m_bDrawCandleFrame = true;

		OHL[] m_OHL;

		int m_GapWidth = 10;
		int m_minGapWidth = 1;

		int m_barWidth2;

		DrawCandelstick DrawCandelstick;

		//***********************************************
		internal CandlesticksView() : this(null, CandlestickType.Candlesticks)
		{
		}

		//***********************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="CandlesticksView"/> class.
        /// </summary>
        /// <param name="series">Series to be plotted.</param>
        /// <param name="type">Candlestick view type.</param>
		public CandlesticksView(Series series, CandlestickType type) 
			: base(series)
		{
			// At construction the fields are still unset, so this test always holds here. Copy
			// repeats the same assignment from the shared defaults.
			if (m_bearBrush == null)
			{
				m_candlestickType = type;
				m_bearBrush = m_defaultBearBrush;
				m_bullBrush = m_defaultBullBrush;
				m_bearPen = m_defaultBearPen;
				m_bullPen = m_defaultBullPen;
				m_dojiPen = m_defaultDojiPen;
				m_borderPen = m_defaultBorderPen;
			}
		}

		//***********************************************
		protected override PointLocation DefaultPointLocation()
		{
			return PointLocation.BetweenTickmarks;
		}

		//***********************************************
		/// <summary>
		/// Gets or sets Doji color, a color of line where the close price equals the open price.
		/// </summary>
		/// <value>The color.</value>
		public Color DojiColor
		{
			get { return m_dojiPen.Color; }
			set
			{
				if (m_dojiPen.Color != value)
				{
					// The default pen is static and shared by every view, so it is cloned before
					// its colour is changed.
					if (m_dojiPen == m_defaultDojiPen) 
					{
						m_dojiPen = (Pen)m_defaultDojiPen.Clone();
					}
					m_dojiPen.Color = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "DojiColor");
				}
			}
		}

		//***********************************************
		/// <summary>
		/// Gets or sets bull color, a color of candlestick when close price is higher than open price.
		/// </summary>
		/// <value>The color.</value>
		public Color BullColor
		{
			get { return m_bullBrush.Color; }
			set
			{
				if (m_bullBrush.Color != value)
				{
					// Brush and pen are replaced separately. Either one may already be a private
					// copy made by an earlier setter or by Copy.
					if (m_bullBrush == m_defaultBullBrush) m_bullBrush = new SolidBrush(value);
					if (m_bullPen == m_defaultBullPen) m_bullPen = (Pen)m_defaultBullPen.Clone();
					m_bullBrush.Color = value; m_bullPen.Color = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "BullColor");
				}
			}
		}

		//***********************************************
		/// <summary>
		/// Gets or sets bear color, a color of candlestick when close price is lower than open price.
		/// </summary>
		/// <value>The color.</value>
		public Color BearColor
		{
			get { return m_bearBrush.Color; }
			set
			{
				if (m_bearBrush.Color != value)
				{
					if (m_bearBrush == m_defaultBearBrush) m_bearBrush = new SolidBrush(value);
					if (m_bearPen == m_defaultBearPen) m_bearPen = (Pen)m_defaultBearPen.Clone();
					m_bearBrush.Color = value; m_bearPen.Color = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "BearColor");
				}
			}
		}

		//***********************************************
		/// <summary>
		/// Gets or sets border color, a color of candlestick line, when candle frame is <c>true</c>.
		/// </summary>
		/// <value>The color.</value>
		public Color BorderColor
		{
			get { return m_borderPen.Color; }
			set
			{
				if (m_borderPen.Color != value)
				{
					if (m_borderPen == m_defaultBorderPen) m_borderPen = (Pen)m_defaultBorderPen.Clone();
					m_borderPen.Color = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "BorderColor");
				}
			}
		}

		//***********************************************
		/// <summary>
		/// Gets or sets values indicating whether candlestick has a visible frame.
		/// </summary>
		/// <value><c>true</c> if candlestick has frame; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		public bool DrawCandleFrame
		{
			get { return m_bDrawCandleFrame; }
			set
			{
				if (m_bDrawCandleFrame != value)
				{
					m_bDrawCandleFrame = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "DrawCandleFrame");
				}
			}
		}

		//***********************************************
		/// <summary>
		/// Gets ot sets candlestick view type, which represents parwise price data of candlesticks in different look.
		/// </summary>
		[DefaultValue(CandlestickType.Candlesticks)]
		public CandlestickType CandlestickType
		{
			get { return m_candlestickType; }
			set
			{
				if (m_candlestickType != value)
				{
					// A different type changes how points are collapsed and drawn. The cached
					// drawing delegate is dropped, and GetDrawCandelstick picks a new one on the
					// next paint.
					OnVisibleArgumentRangeChanged();
					DrawCandelstick = null;
					m_candlestickType = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "CandlestickType");
				}
			}
		}

		//***********************************************
        /// <summary>
        /// Gets or sets the width of spacing between candlesticks as a percentage of the width of an interval.
        /// </summary>
        /// <value>The width of the gap as a percentage of an interval</value>
		///<remarks>
		/// By using this property the spacing can be set in percentages of point interwal size, not only in pixels.
		/// The default is 10.
		/// </remarks>
		[DefaultValue(10)]
		public int GapWidth
		{
			get { return m_GapWidth; }
			set
			{
				// The value is clamped to the range 0..100, because it is a percentage of the
				// point interval.
				if (value < 0)
					value = 0;
				else if (value > 100)
					value = 100;
				if (m_GapWidth != value)
				{
					m_GapWidth = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "GapWidth");
				}
			}
		}

        //***********************************************
        /// <summary>
        /// Gets or sets the minimal width of spacing between candlesticks.
        /// </summary>
        /// <value>The minimal width of spacing.</value>
		/// <remarks>
		/// By setting this property the minimal spacing between the candlesticks can be arbitrary defined.
		/// The default is 1, which means that the candlesticks will almost never touch.
		/// </remarks>
		[DefaultValue(1)]
		public int MinimalGapWidth
		{
			get { return m_minGapWidth; }
			set
			{
				if (m_minGapWidth != value)
				{
					m_minGapWidth = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "MinimalGapWidth");
				}
			}
		}

		
		//***********************************************
		// Internal. Estimates width of bars, respecting GapWidth
		internal int BarWidth
		{
			get
			{
				int gap = 0;
				float pointWidth = m_pointWidth;
				if (m_GapWidth > 0)
					gap = (int)(pointWidth*m_GapWidth/100);
				if (gap < m_minGapWidth) gap = m_minGapWidth;
				float remain = pointWidth - gap;
				int width = remain < 1 ? 1 : (int)remain;
				m_barWidth2 = (width-1)/2;
				if (width > 0) width = 2*m_barWidth2+1;
				// The odd rounding can step one pixel past the interval (for example, pointWidth 2
				// gives width 1 and then 2*0+1). When that happens, the width is reduced by two.
				if (width > pointWidth)
				{
					width -= 2;
					m_barWidth2 = width / 2;
				}
				else if (width == pointWidth && m_minGapWidth > 0 && width > 3 + m_minGapWidth)
				{
					width -= m_minGapWidth;
				}
				return width >= 1 ? width : 1;
			}
		}

		#region Optimized ScalePoints

		//***********************************************
		protected override Point[] OnScalePoints(ref int[] dataRange, int firstArgumentIndex, int firstValueIndex, int count, double scale)
		{
			FinancialSeries fs = m_series as FinancialSeries;
			m_OHL = null;
			IList bars;
			if (fs == null || (bars = fs.Bars) == null)
				return base.OnScalePoints(ref dataRange, firstArgumentIndex, firstValueIndex, count, scale);

			double dx = m_xA + 0.5 + m_pointShift;
			double dy = m_yA + 0.5;
			double lo, hi, cd;

			// There is one slot for each pixel column between the first and last argument. Columns
			// that no bar reaches keep a zero range and are removed at the end.
			int firstx = (int)(dx + m_arguments.ToDouble(firstArgumentIndex) * m_xB);
			int lastx = (int)(dx + m_arguments.ToDouble(firstArgumentIndex + count - 1) * m_xB);
			int countx = lastx - firstx + 1;
			int lastx_x = firstx;
			int static_countx;
			Point[] resPts = new Point[countx];

			FinancialBarItem basic = (FinancialBarItem)bars[firstValueIndex];
			lo = basic.Low;
			hi = basic.High;
			cd = basic.CloseOpen;

			dataRange = new int[countx];

			lastx_x = firstx;
			for (int i = 0; i < count; ++i)
			{
				double ddd = m_arguments.ToDouble(firstArgumentIndex++);
				int dd = (int)(dx + ddd * m_xB);
				basic = (FinancialBarItem)bars[firstValueIndex++];
				// A new column begins here. The range collected so far is flushed into the slot
				// for the previous column before this bar starts a new range.
				if (dd != lastx_x)
				{
					static_countx = lastx_x - firstx;
					resPts[static_countx].X = lastx_x;
					if (cd > 0)
					{
						// The sign here is the same as in the final flush after the loop.
						resPts[static_countx].Y = (int)(dy + hi * m_yB);
						dataRange[static_countx] = -(int)((hi - lo) * m_yB + 0.5);
					}
					else
					{
						resPts[static_countx].Y = (int)(dy + lo * m_yB);
						dataRange[static_countx] = (int)((hi - lo) * m_yB + 0.5);
					}
					lastx_x = dd;
					lo = basic.Low;
					hi = basic.High;
					cd = basic.CloseOpen;
				}
				else
				{
					// Bars that share a column add their close-minus-open amounts together, and
					// their low and high are widened to cover every bar in the column.
					cd += basic.CloseOpen;
					if (lo > basic.Low) lo = basic.Low;
					if (hi < basic.High) hi = basic.High;
				}
			}
		
			static_countx = lastx_x - firstx;
			resPts[static_countx].X = lastx_x;
			if (cd > 0)
			{
				resPts[static_countx].Y = (int)(dy + hi * m_yB);
				dataRange[static_countx] = -(int)((hi - lo) * m_yB + 0.5);
			}
			else
			{
				resPts[static_countx].Y = (int)(dy + lo * m_yB);
				dataRange[static_countx] = (int)((hi - lo) * m_yB + 0.5);
			}

			// Slots that were never filled are compacted away, keeping their order. A real range
			// that rounds to zero pixels is removed as well.
			static_countx = 0;
			while (static_countx < countx && dataRange[static_countx] != 0) static_countx++;
			if (static_countx < countx)
			{
				int newp = static_countx;
				for (; static_countx < countx; ++static_countx)
				{
					if (dataRange[static_countx] != 0)
					{
						resPts[newp] = resPts[static_countx];
						dataRange[newp++] = dataRange[static_countx];
					}
				}
				ArrayEx.Resize<Point>(ref resPts, newp);
				ArrayEx.Resize<int>(ref dataRange, newp);
			}
			return resPts;
		}

		#endregion

		//***********************************************
		protected override Point[] OnCalculatePoints(int firstArgumentIndex, int firstValueIndex, int count)
		{
			FinancialSeries fs = m_series as FinancialSeries;
			IList bars;
			if (fs == null || (bars = fs.Bars) == null)
			{
				m_OHL = null;
				return base.OnCalculatePoints(firstArgumentIndex, firstValueIndex, count);
			}
			if (fs.Count == 0)
			{
				m_OHL = null;
				return new Point[0];
			}

			bool valuePerDate = Arguments.ActualScaleType == ScaleType.DateTime;
			// The step line starts half a point-width to the left of the first bar. It adds a
			// horizontal-then-vertical corner only when the pixel Y changes, and it ends half a
			// point-width to the right of the last bar. Each bar adds at most two points, plus the
			// start, the last X and the end cap, so 2*count+3 slots are always enough.
			if (m_candlestickType == CandlestickType.StepLine)
			{
				int i = firstArgumentIndex;
				int previousX = valuePerDate ? ArgumentToPixelX(((FinancialBarItem)bars[i]).Time) : ArgumentToPixelX(i);
				int previousY = ValueToPixelY(((FinancialBarItem)bars[i++]).Close);
				int j = 0;
				// Both take the whole PointWidth: ArgumentToPixelX adds the half point spacing of
				// BetweenTickmarks that the bars are drawn without, so each step centres on its bar.
				int shift = PointWidth;
				int pointWidthHelf = shift;

				int dx;
				int dy;

				m_OHL = null;

				Point[] pointsTemp = new Point[2 * count + 3];

				previousX -= pointWidthHelf;

				pointsTemp[j++] = new Point(previousX, previousY);

				for (int jj = 1; jj < count; ++jj)
				{
					dx = (valuePerDate ? ArgumentToPixelX(((FinancialBarItem)bars[i]).Time) : ArgumentToPixelX(i)) - pointWidthHelf;
					dy = ValueToPixelY(((FinancialBarItem)bars[i]).Close);
					if (dy != previousY)
					{
						pointsTemp[j++] = new Point(dx, previousY);
						pointsTemp[j++] = new Point(dx, dy);
					}
					previousY = dy;
					previousX = dx;
					++i;
				}

				// The last X is added only when the final bar produced no corner, so a point is
				// not repeated.
				if (pointsTemp[j - 1].X != previousX)
					pointsTemp[j++] = new Point(previousX, previousY);

				pointsTemp[j++] = new Point(previousX + shift, previousY);

				if (j < pointsTemp.Length)
					ArrayEx.Resize<Point>(ref pointsTemp, j);

				return pointsTemp;
			}

			int k = firstArgumentIndex;
			if (count <= 0) 
			{
				m_OHL = null;
				return new Point[0];
			}
			Point[] points = new Point[count];
			// Only the first bar in each pixel column is kept. The starting value of -1000 is
			// assumed to be off-screen, so the first bar is never skipped.
			if (m_candlestickType == CandlestickType.Line)
			{
				int previous = -1000;
				int j = 0;

				m_OHL = null;
				for (int i = 0; i < count; ++i)
				{
					int x = (valuePerDate ? ArgumentToPixelX(((FinancialBarItem)bars[k]).Time) : ArgumentToPixelX(k)) - m_pointShift;
					if (x != previous)
					{
						double yvalue = ((FinancialBarItem)bars[k]).Close;
						points[j++] = new Point(x, ValueToPixelY(yvalue));
						previous = x;
					}
					++k;
				}
				if (j != count)
					ArrayEx.Resize<Point>(ref points, j);
				return points;
			}

			// m_OHL is reused from the previous calculation and resized to match, then trimmed to
			// the number of points actually produced. Its entries line up one-to-one with the
			// returned points.
			int px = -100;
			int iii = 0;
			if (m_OHL == null)
				m_OHL = new OHL[count];
			else if (m_OHL.Length != count)
				ArrayEx.Resize<OHL>(ref m_OHL, count);
			// In Heikin Ashi the open is half of the previous bar's open plus close. When drawing
			// starts at the first bar, that bar's own open and close are used. Here close holds
			// Open+Close until it is averaged, for example (10+12+13+9)/4 = 11. The high and low
			// are widened to include the synthetic open and close.
			if (m_candlestickType == CandlestickType.HeikenAshi)
			{
				double lastOpen;
				if (k > 0)
					lastOpen = (((FinancialBarItem)bars[k - 1]).Open + ((FinancialBarItem)bars[k - 1]).Close) / 2;
				else
					lastOpen = (((FinancialBarItem)bars[0]).Open + ((FinancialBarItem)bars[0]).Close) / 2;
				for (int i = 0; i < count; ++i)
				{
					FinancialBarItem fbi = (FinancialBarItem)bars[k++];
					double close = fbi.Open + fbi.Close;
					int x = (valuePerDate ? ArgumentToPixelX(fbi.Time) : ArgumentToPixelX(k - 1)) - m_pointShift;
					// A bar that falls on an already drawn column is skipped. It still updates
					// lastOpen, so the next drawn candle opens from the bar just before it.
					if (x == px)
					{
						lastOpen = close / 2;
						continue;
					}
					double open = lastOpen;
					double low = fbi.Low;
					double high = fbi.High;

					lastOpen = close / 2;
					close = (close + high + low) / 4;
					// In screen pixels a smaller Y is higher on screen. The clamping here is done
					// in price units, before scaling.
					if (low > open) low = open;
					if (low > close) low = close;
					if (high < open) high = open;
					if (high < close) high = close;
					points[iii] = new Point(x, ValueToPixelY(close));
					m_OHL[iii++] = new OHL(ValueToPixelY(open), ValueToPixelY(high), ValueToPixelY(low));
					px = x;
				}
			}
			else if (PointWidth > 1)
			{
				for (int i = 0; i < count; ++i)
				{
					FinancialBarItem fbi = (FinancialBarItem)bars[k];
					int x = (valuePerDate ? ArgumentToPixelX(fbi.Time) : ArgumentToPixelX(k)) - m_pointShift;
					points[iii] = new Point(x, ValueToPixelY(fbi.Close));
					m_OHL[iii++] = new OHL(ValueToPixelY(fbi.Open), ValueToPixelY(fbi.High), ValueToPixelY(fbi.Low));
					++k;
				}
			}
			else
			{
				FinancialBarItem basic = (FinancialBarItem)bars[k];
				for (int i = 0; i < count; ++i)
				{
					int x = (valuePerDate ? ArgumentToPixelX(basic.Time) : ArgumentToPixelX(k)) - m_pointShift;
					if (x == px)
					{
						// The candidate bar is at index k, but basic.Time stays the time of the
						// first bar in the group. This means x is worked out from the group start
						// until a bar outside the group is reached.
						FinancialBarItem fii = (FinancialBarItem)bars[k];
						if (basic.High < fii.High) basic.High = fii.High;
						if (basic.Low > fii.Low) basic.Low = fii.Low;
						basic.Close = fii.Close;
						basic.Time = fii.Time;
					}
					else
					{
						points[iii] = new Point(x, ValueToPixelY(basic.Close));
						m_OHL[iii++] = new OHL(ValueToPixelY(basic.Open), ValueToPixelY(basic.High), ValueToPixelY(basic.Low));
						basic = (FinancialBarItem)bars[k];
						px = x;
					}
					++k;
				}
			}
			if (iii != count)
			{
				ArrayEx.Resize<Point>(ref points, iii);
				ArrayEx.Resize<OHL>(ref m_OHL, iii);
			}
			return points;
		}

		//***********************************************
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			Point[] points = Points;
			int numPoints;
			if (points == null || (numPoints = points.Length) == 0) 
				return;

			System.Drawing.Graphics g = e.Graphics;

			int barWidth = BarWidth;
			// m_OHL is null for the line, step-line and dense scaled paths. Scaled ranges, when
			// they are present, are drawn as one-pixel candles. A negative range runs upward from
			// Y. The constants 1 and 2 passed as open and close pick the bull or bear pen.
			if (m_OHL == null)
			{
				int[] ranges = DataRanges;
				if (ranges != null)
				{
					// draw 1px candlesticks
					SetPenWidth(1);
					for (int i = 0; i < numPoints; ++i)
					{
						int range = ranges[i];
						int y = points[i].Y;
						if (range < 0)
							DrawOnePixelCandelstickFunc(g, points[i].X, y + range, y, 1, 2, barWidth);
						else
							DrawOnePixelCandelstickFunc(g, points[i].X, y, y + range, 2, 1, barWidth);
					}
				}
				else if (numPoints > 1)
					g.DrawLines(m_dojiPen, points);
				return;
			}
			// The drawing function is chosen on every paint, because the bar width depends on the
			// current scale.
			DrawCandelstick = GetDrawCandelstick(barWidth);
			for (int i = 0; i < numPoints; ++i)
				DrawCandelstick(g, points[i].X, m_OHL[i].High, m_OHL[i].Low, m_OHL[i].Open, m_points[i].Y, barWidth);
		}

		//***********************************************
		private void SetPenWidth(int width)
		{
			// Only the bear pen's width is checked. This assumes the three pens always change
			// width together.
			if (m_bearPen.Width != width)
			{
				m_dojiPen.Width = width;
				m_bearPen.Width = width;
				m_bullPen.Width = width;
			}
		}

		//***********************************************
		private DrawCandelstick GetDrawCandelstick(int barWidth)
		{
			if (barWidth < 2)
			{
				// draw 1px candlesticks
				SetPenWidth(1);
				return DrawOnePixelCandelstickFunc;
			}
			if (barWidth < 3)
			{
				// draw 2px candlesticks
				SetPenWidth(1);
				return DrawTwoPixelCandelstickFunc;
			}
			if (m_candlestickType == CandlestickType.OHLC_Bars)
			{
				int penWidth = barWidth / 3;
				if (penWidth < 1)
					penWidth = 1;
				else if (penWidth > 4)
					penWidth = 4;
				SetPenWidth(penWidth);
				return DrawBarChart;
			}
			SetPenWidth((barWidth < 20) ? 1 : 3);
			// The border pen defaults to Color.Empty, which has alpha 0, so the bordered style is
			// used only after BorderColor has been set.
			return (barWidth < 4 || m_borderPen.Color.A == 0) ? DrawCandelstickFunc : DrawCandelstickFunc2;
		}
		
		//***********************************************
		private void DrawBarChart(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
		{
			// Y grows downward, so a close Y smaller than the open Y means the close price is
			// above the open price (bull). The open tick points left and the close tick points
			// right.
			if (yClose < yOpen)
			{
				g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_bullPen, xCenter - m_barWidth2, yOpen, xCenter, yOpen);
				g.DrawLine(m_bullPen, xCenter, yClose, xCenter + m_barWidth2, yClose);
			}
			else if (yClose > yOpen)
			{
				g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_bearPen, xCenter - m_barWidth2, yOpen, xCenter, yOpen);
				g.DrawLine(m_bearPen, xCenter, yClose, xCenter + m_barWidth2, yClose);
			}
			else
			{
				g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_dojiPen, xCenter - m_barWidth2, yOpen, xCenter + m_barWidth2, yOpen);
			}
		}

		//***********************************************
		private void DrawOnePixelCandelstickFunc(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
		{
			if (yClose < yOpen)
				g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
			else if (yClose > yOpen)
				g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
			else
				g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
		}

		//***********************************************
		private void DrawTwoPixelCandelstickFunc(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
		{
			int xCenter1 = xCenter - 1;
			if (yClose < yOpen)
			{
				g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_bullPen, xCenter1, yClose, xCenter1, yOpen);
			}
			else if (yClose > yOpen)
			{
				g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_bearPen, xCenter1, yOpen, xCenter1, yClose);
			}
			else
			{
				g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_dojiPen, xCenter1, yClose, xCenter1, yClose);
			}
		}

		//***********************************************
		private void DrawCandelstickFunc(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
		{
			int x = xCenter - m_barWidth2;
			if (yClose < yOpen)
			{
				g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
				g.FillRectangle(m_bullBrush, new Rectangle(x, yClose, barWidth, yOpen - yClose));
			}
			else if (yClose > yOpen)
			{
				g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
				g.FillRectangle(m_bearBrush, new Rectangle(x, yOpen, barWidth, yClose - yOpen));
			}
			else
			{
				g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_dojiPen, x, yClose, x + barWidth, yClose);
			}
		}

		//***********************************************
		private void DrawCandelstickFunc2(System.Drawing.Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
		{
			int x = xCenter - m_barWidth2;
			if (yClose < yOpen)
			{
				Rectangle r = new Rectangle(x, yClose, barWidth, yOpen - yClose);
				g.FillRectangle(m_bullBrush, r);
				g.DrawLine(m_borderPen, xCenter, yLow, xCenter, yOpen);
				// The wick is drawn in two pieces, one above and one below the body, so it does
				// not cross the filled rectangle.
				g.DrawLine(m_borderPen, xCenter, yClose - 1, xCenter, yHigh);
				if (m_bDrawCandleFrame)
					g.DrawRectangle(m_borderPen, r);
			}
			else if (yClose > yOpen)
			{
				Rectangle r = new Rectangle(x, yOpen, barWidth, yClose - yOpen);
				g.FillRectangle(m_bearBrush, r);
				g.DrawLine(m_borderPen, xCenter, yLow, xCenter, yClose);
				g.DrawLine(m_borderPen, xCenter, yOpen - 1, xCenter, yHigh);
				if (m_bDrawCandleFrame)
					g.DrawRectangle(m_borderPen, r);
			}
			else
			{
				g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
				g.DrawLine(m_dojiPen, x, yClose, x + barWidth, yClose);
			}
		}

        //***********************************************
		public override int HitTest(Point p)
		{
			Point[] points = Points;
			int nptX = p.X + m_origin.X;

			if (points == null || points.Length == 0) 
				return -1;

			int len = points.Length;
			int hitP, xL = 0;
			int barWidth = BarWidth;

			for (int i = 0; i < len; ++i)
			{
				xL = points[i].X - m_barWidth2;
				if (xL <= nptX && nptX <= xL + barWidth)
				{
					int yVal = p.Y + m_origin.Y;
					if (m_OHL != null)
					{
						int yl = m_OHL[i].Low, yh = m_OHL[i].High;
						return (yl < yh) ?
							((yl <= yVal && yVal <= yh) ? YFirstSeriesIndex + i : -1)
							: ((yh <= yVal && yVal <= yl) ? YFirstSeriesIndex + i : -1);
					}
					int yy = points[i].Y;
					return ((yVal - 10 > yy) || (yVal + 10 < yy)) ? -1 : YFirstSeriesIndex + i;
				}
				else if (xL + barWidth < nptX) continue;
				else break;
			}

			return -1;
		}

		//***********************************************
		public override void Copy(object themeObject)
		{
			CandlesticksView view;
			// Copying from itself or from a view of another type does nothing. A differing colour
			// gets a new brush, or a clone of the source pen, so the two views never share a
			// modified instance.
			if ((view = themeObject as CandlesticksView) == null || view == this) return;

			if (m_bearBrush == null)//theres no color change
			{
				m_bearBrush = m_defaultBearBrush;
				m_bullBrush = m_defaultBullBrush;
				m_bearPen = m_defaultBearPen;
				m_bullPen = m_defaultBullPen;
				m_dojiPen = m_defaultDojiPen;
				m_borderPen = m_defaultBorderPen;
			}

			m_candlestickType = view.m_candlestickType;
			m_bDrawCandleFrame = view.m_bDrawCandleFrame;
			if (m_bearBrush.Color != view.m_bearBrush.Color) m_bearBrush = new SolidBrush(view.m_bearBrush.Color);
			if (m_bullBrush.Color != view.m_bullBrush.Color) m_bullBrush = new SolidBrush(view.m_bullBrush.Color);
			if (m_bearPen.Color != view.m_bearPen.Color) m_bearPen = (Pen)view.m_bearPen.Clone();
			if (m_bullPen.Color != view.m_bullPen.Color) m_bullPen = (Pen)view.m_bullPen.Clone();
			if (m_dojiPen.Color != view.m_dojiPen.Color) m_dojiPen = (Pen)view.m_dojiPen.Clone();
			if (m_borderPen.Color != view.m_borderPen.Color) m_borderPen = (Pen)view.m_borderPen.Clone();
		}
		//***********************************************
		struct OHL
		{
			public int Open, High, Low;
			public OHL(int o, int h, int l)
			{
				Open = o; High = h; Low = l;
			}
		}

	}
}

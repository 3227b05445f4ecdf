/*
 * Projects a data series onto pixel coordinates and draws labels for its points. Arguments and
 * values are mapped with linear coefficients taken from the X and Y axes (pixel = A + value * B +
 * 0.5, then truncated), and the resulting points are cached until an axis, the visible window, the
 * point shift or a property changes. Initialize calls SetX and SetY, syncs the first visible
 * indices and sets the shift that every X conversion adds, so it must run before the points or
 * labels are used. When the visible arguments span fewer pixels than there are points, points are
 * merged one per pixel column, and a parallel array records each column's value span; label
 * painting uses that array to pick one index per column.
 */
namespace Renvaren.UICharts
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Windows.Forms;
	using System.Drawing;

	using Renvaren.UIElements;
	using Renvaren.Drawing;

	using Renvaren.UIElements.Design;
	using Renvaren.UIElements.Themes;
	
	
	[FilterElementAttribute("Renvaren.UIElements.Design.FilterElement")]
	public class SeriesView : IDisposable, IThemeable, IUISerializable, ICopyable
	{
		internal int m_defaultLabelAngle = 45;
		internal int m_defaultPointDistance = 5;
		internal PointLocation m_defaultPointLocation = PointLocation.OnTickmark;
		internal Point m_origin = Point.Empty;
		/// <summary>
		/// Hit tolerance of 5 pixels, scaled to the screen DPI.
		/// </summary>
		internal int m_hitDelta = Renvaren.UIElements.Constants.DPIScaleX(5);

		internal Series m_series;
		internal Series m_arguments;

		protected internal bool m_bSharePointSpace;

		internal PointLocation m_pointLocation;
		internal int m_pointWidth;
		internal int m_pointShift;
		internal double m_xA, m_xB;
		internal double m_yA, m_yB;
		private int m_firstArgumentIndex;
		private int m_firstValueIndex;
		/// <summary>
		/// Lazily built by Points and cleared by OnVisibleArgumentRangeChanged; when m_dataRange is
		/// non-null it runs parallel to this array, one entry per pixel column.
		/// </summary>
		protected Point[] m_points;
		protected int[] m_dataRange;
		/// <summary>
		/// Set by SetX when the visible arguments cover fewer pixels than they have points, which
		/// switches Points to per-column merging.
		/// </summary>
		private bool m_bXDataScaleNeeded;

		private string m_labelFormat = "0";

		private Font m_curFont;
		private SolidBrush m_curForeBrush;
		/// <summary>
		/// Label offsets computed by OnPaintPointLabels and read by LabelBounds, so LabelBounds
		/// depends on a prior paint call for their values.
		/// </summary>
		internal int x_offset, y_offset;
		internal Rectangle m_chartArea;

		public SeriesView(Series series)
		{
			m_series = series;
			if (m_series != null)
			{
				if (series.Color.A != 0)
				{
					// The color hook runs only for a series color with non-zero alpha, before the
					// theme style is applied.
					OnSeriesColorChanged(series.m_colors);
				}
				UIThemeManager.CurrentTheme.ApplyStyle(this);
			}
		}

		

		public virtual void Dispose()
		{
			
		}

		[XmlIgnore]
		protected Point ChartLocation 
		{
			get 
			{ 
				return m_origin;
			}
		}

		[XmlIgnore]
		[DefaultValue(PointLocation.Default)]
		public PointLocation PointLocation
		{
			get 
			{ 
				// Default resolves through the overridable DefaultPointLocation, so subclasses can
				// choose their own placement.
				if (m_pointLocation == PointLocation.Default)
				{
					return DefaultPointLocation();	
				}
				return m_pointLocation;		
			}
			set
			{
				// The comparison uses the resolved value, so assigning the location that Default
				// already resolves to stores nothing and raises no change.
				if (this.PointLocation != value)
				{
					m_pointLocation = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointLocation");
				
				
				}
			}
		}

		 bool ShouldSerielizePointLocation()
		{
			return m_pointLocation == PointLocation.Default;
		}

		protected virtual PointLocation DefaultPointLocation()
		{
			return m_defaultPointLocation;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointSpacingCenterOffsetX
		{
			get { return m_pointShift; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointWidth
		{
			get { return m_pointWidth; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected Series Series
		{
			get { return m_series; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected Series Arguments
		{
			get { return m_arguments; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool IsSelected
		{
			// Any selected index, including one outside the visible window, counts as selected.
			get { return m_series.m_selectedIndex >= 0; }
		}

		public virtual int HitTest(Point p)
		{
			return m_series.Markers.HitTest(this, p);
		}

		internal int GetViewSelection()
		{
			// Converts the selected series index to an offset from the first visible index, or -1
			// when nothing is selected or it is off-screen; for example selected 12 with visible
			// range 10..20 gives 2.
			int selected = m_series.m_selectedIndex;
			if (selected < 0)
				return -1;

			if (selected < m_series.FirstVisibleIndex || selected > m_series.LastVisibleIndex)
				return -1;

			selected -= m_series.FirstVisibleIndex;
			return selected;
		}	
		/// <summary>
		/// Returns a full-height column of the chart area centred on the argument's pixel X; SetX
		/// runs first so the coefficients and m_pointWidth come from the chart's X axis.
		/// </summary>
		public virtual Rectangle Bounds(UIChart chart, int idx, BoundsType type)
		{
			SetX(chart.AxisX);
			double argument = chart.Arguments.ToDouble(idx);
			int top, height, x;
			Rectangle rect = chart.ChartArea;
			top = rect.Top;
			height = chart.ChartArea.Height;
			x = ArgumentToPixelX(argument);
			return new Rectangle(x - m_pointWidth / 2, top, m_pointWidth, height);
		}

		public int ArgumentToPixelX(double x)
		{
			// Adding 0.5 before the int cast rounds non-negative results; for example A=10, B=2,
			// x=3, shift 4 gives 20.5, which becomes 20.
			return (int)(m_xA + (x * m_xB) + 0.5 + m_pointShift);
		}

		public int ArgumentByIndexToPixelX(int idx)
		{
			double x = m_arguments.ToDouble(idx);
			return (int)(m_xA + (x * m_xB) + 0.5 + m_pointShift);
		}

		public int ValueToPixelY(double x)
		{
			return (int)(m_yA + x * m_yB + 0.5);
		}

		public int ValueByIndexToPixelY(int idx)
		{
			double value = m_series.ToDouble(idx);
			return (int)(m_yA + value * m_yB + 0.5);
		}

		public Point ValueToPoint(int idx)
		{
			double x = m_arguments.ToDouble(idx);
			double y = m_series.ToDouble(idx);
			return new Point((int)(m_xA + (x * m_xB) + 0.5 + m_pointShift), (int)(m_yA + y * m_yB + 0.5));
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int XFirstSeriesIndex 
		{ 
			get { return m_firstArgumentIndex; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int YFirstSeriesIndex
		{
			get { return m_firstValueIndex; }
		}

		protected int[] DataRanges
		{
			get
			{
				return m_dataRange;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal Point[] Points
		{
			get
			{ 
				
				
				if (m_points == null)
				{
					// Only the overlap of visible arguments and visible values can be plotted, so
					// the count is the smaller of the two.
					int nCount = m_arguments.VisibleCount;
					if (nCount > m_series.VisibleCount)
					{
						nCount = m_series.VisibleCount;
					}
					m_dataRange = null;
					if (nCount <= 0)
					{
						m_points = new Point[0];
					}
					else
					{
						//skip NANs at the begining

						while (nCount > 0 && double.IsNaN(m_series.ToDouble(m_firstValueIndex)))
						{
							// Both first indices advance together so arguments and values stay
							// paired; these advanced indices persist in the fields until
							// Initialize or SetX resets them.
							m_firstArgumentIndex++;
							m_firstValueIndex++;
							nCount--;
						}

						// Trailing NaN values are dropped by shortening the count, leaving the
						// first indices unchanged.
						while (nCount > 0 && double.IsNaN(m_series.ToDouble(m_firstValueIndex + nCount - 1)))
						{
							nCount--;
						}

					
						if (m_bXDataScaleNeeded)
						{
							m_points = OnScalePoints(ref m_dataRange, m_firstArgumentIndex, m_firstValueIndex, nCount, m_xB);
						}
						else
						{
							m_points = OnCalculatePoints(m_firstArgumentIndex, m_firstValueIndex, nCount);
						}
					}
				}

				return m_points;
			}

		}

		/// <summary>
		/// Merges data points that land on the same pixel column: each column keeps the largest
		/// value as its point and records in dataRange the pixel height of its min-to-max span.
		/// </summary>
		protected virtual Point[] OnScalePoints(ref int[] dataRange, int firstArgumentIndex, int firstValueIndex, int count, double scale)
		{
			double dA = m_xA + 0.5 + m_pointShift;
			double dB = m_yA + 0.5; 

			int nX = (int)(dA + m_arguments.ToDouble(firstArgumentIndex) * m_xB);
			int nX2 = (int)(dA + m_arguments.ToDouble(firstArgumentIndex + count - 1) * m_xB);

			// Columns run from the first argument's pixel to the last one's; the result is null if
			// the last maps left of the first.
			int nPointCount = nX2 - nX + 1;
			int nValue = nX;
			int nIndex = 0;

			if (nPointCount < 0) return null;
		
		
			Point[] tmpPoints = new Point[nPointCount];
			double[] tmpYMin = new double[nPointCount];
			double[] tmpYMax = new double[nPointCount];

			for (int i = 0; i < nPointCount; i++)
			{
				// int.MaxValue and int.MinValue act as "no data yet" sentinels; columns whose max
				// is still int.MinValue afterwards received no point and are dropped.
				tmpYMin[i] = int.MaxValue;
				tmpYMax[i] = int.MinValue;
			}
	
			nValue = nX;
			if (nPointCount > 0)
			{
				tmpPoints[0].X = nX;
			}

		
		
			for (int i = 0; i < count; i++)
			{
				double X = m_arguments.ToDouble(firstArgumentIndex++);
				double Y = m_series.ToDouble(firstValueIndex++);

				int x = (int)(dA + X * m_xB);
				// A new column index is computed only when the pixel changes, so the first points,
				// which map to nX, fall into column 0.
				if (x != nValue)
				{
					nIndex = x - nX;
					nValue = x;
					tmpPoints[nIndex].X = x;
				}
				if (tmpYMin[nIndex] > Y)
				{
					tmpYMin[nIndex] = Y;
				}
				if (tmpYMax[nIndex] < Y)
				{
					tmpYMax[nIndex] = Y;
				}
			}

			nIndex = 0;

			dataRange = new int[nPointCount];
			for (int i = 0; i < nPointCount; i++)
			{
				if (tmpYMax[i] != int.MinValue)
				{
					double delta = (tmpYMax[i] - tmpYMin[i]);
					tmpPoints[nIndex].X = tmpPoints[i].X;
					// The column's point sits at its largest value and the span is the pixel
					// length of max minus min; with yB = 10 and values 2..5 the span is (int)(30 +
					// 0.5) = 30, while a single value gives 1.
					tmpPoints[nIndex].Y = (int)(dB + tmpYMax[i] * m_yB);
					dataRange[nIndex] = (delta == 0) ? 1 : (int)(delta * m_yB + 0.5);
					nIndex++;
				}
			}

			if (nIndex < nPointCount)
			{
				// Columns without data were compacted to the front, so both arrays are trimmed to
				// the number kept.
				ArrayEx.Resize(ref tmpPoints, nIndex);
				ArrayEx.Resize(ref dataRange, nIndex);
			}

			return tmpPoints;
		}
		/// <summary>
		/// Maps each argument/value pair one to one, with the same rounding as ArgumentToPixelX and
		/// ValueToPixelY.
		/// </summary>
		protected virtual Point[] OnCalculatePoints(int firstArgumentIndex, int firstValueIndex, int count)
		{
			Point[] points = new Point[count];

			double dA = m_xA + 0.5 + m_pointShift;
			double dB = m_yA + 0.5; 

			for (int i = 0; i < count; i++)
			{
				double X = m_arguments.ToDouble(firstArgumentIndex++);
				double Y = m_series.ToDouble(firstValueIndex++);

				points[i].X = (int)(dA + X * m_xB);
				points[i].Y = (int)(dB + Y * m_yB);
			}

			return points;
		}

		/// <summary>
		/// Clearing both caches makes the next Points read rebuild them from the current
		/// coefficients and indices.
		/// </summary>
		protected internal virtual void OnVisibleArgumentRangeChanged()
		{
			m_points = null;
			m_dataRange = null;
		}

		protected internal virtual void OnSeriesColorChanged(SeriesColor color)
		{
			
		}

	
		internal void SetX(UIAxis x)
		{
		
			m_arguments = x.m_series;
			m_pointWidth = x.m_pointSpacing;

			// Index resync, the scaling decision and cache clearing happen only when the axis
			// coefficients change.
			if (m_xA != x.m_A || m_xB != x.m_B)
			{
				m_xA = x.m_A;
				m_xB = x.m_B;
				m_firstArgumentIndex = m_arguments.FirstVisibleIndex;
				int nCount = m_arguments.VisibleCount;
				double dVal = m_arguments.ToDouble(m_firstArgumentIndex);
				double dLastVal = m_arguments.ToDouble(m_firstArgumentIndex + nCount - 1);
				// Pixel width of the visible argument span; for example 1000 points over 400
				// pixels gives 400 < 1000, so merging is needed.
				int dist = (int)(m_xB * (dLastVal - dVal));
				m_bXDataScaleNeeded = dist < nCount;

				OnVisibleArgumentRangeChanged();
			}
		}

		internal void SetY(UIAxis y)
		{

			if (m_yA != y.m_A || m_yB != y.m_B)
			{
				m_yA = y.m_A;
				m_yB = y.m_B;

				OnVisibleArgumentRangeChanged();
			}

			// An empty series format falls back to "0".
			m_labelFormat = m_series.ValueFormat;
			if (String.IsNullOrEmpty(m_labelFormat))
			{
				m_labelFormat = "0";
			}
		}

		
		internal int Initialize(UIChartPaintEventArgs e, int pointShift, int pointWidth)
		{
			SetX(e.m_axisX);
			SetY(e.m_axisY);
			// Overrides the width SetX took from the axis spacing with the caller's value.
			m_pointWidth = pointWidth;
			m_arguments = e.AxisX.m_series;
			
			int firstArgument = m_arguments.FirstVisibleIndex;
			int firstValue = m_series.FirstVisibleIndex;
			int nCount = m_arguments.VisibleCount;
			// A scrolled window moves the first indices, and cached points would then start at the
			// wrong data, so they are cleared.
			if (firstArgument != m_firstArgumentIndex || firstValue != m_firstValueIndex)
			{
				m_firstArgumentIndex = firstArgument;
				m_firstValueIndex = firstValue;
				OnVisibleArgumentRangeChanged();
			}

			if (nCount > m_series.VisibleCount)
			{
				nCount = m_series.VisibleCount;
			}

			// Half the point spacing is added before the cache checks, so BetweenTickmarks places
			// points midway between ticks.
			if (this.PointLocation == PointLocation.BetweenTickmarks)
			{
				pointShift += (int)(e.m_axisX.ActualPointSpacing/ 2);
			}

			if (m_points != null)
			{
				// Cached points are discarded when their count differs from the overlap count or
				// the shift has changed.
				if (m_points.Length != nCount || m_pointShift != pointShift)
				{
					OnVisibleArgumentRangeChanged();
				}
			}

			m_pointShift = pointShift;

			// Returns the total series count, not the visible count.
			return m_series.Count;
		}

		private string GetDefaultLabelText(double value, string format)
		{

			return	value.ToString();
		}


		protected internal virtual void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			
		}

		protected virtual void OnPropertyChanged(PropertyChangedFlags change, string name)
		{
			// Every property change clears the point cache before the series is notified.
			OnVisibleArgumentRangeChanged();
			if (m_series != null)
			{
				m_series.OnPropertyChanged(change, name);
			}
		}

	
		protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
		}

		protected internal virtual void OnPaintPointLabels(UIChartPaintEventArgs e, Rectangle chartArea, PointLabels label)
		{
			LabelView view = label.LabelView;
			UIChart chart = e.Chart;

			double angle = label.Angle;
			// Normalises the angle to the range -180..180 before converting to radians, so 270
			// becomes -90.
			double a = angle > 180 ? angle - 360 : angle;
			int pointDistance = label.PointDistance;
			Pen linePen = label.LinePen;
			UIBrush boxBrush = label.BoxBrush;
			// Text is inset by the padding plus any box border, on each side; tot is the total
			// added to width and height.
			int px = label.TextPadding + ((boxBrush != null && boxBrush.BorderThickness > 0) ? boxBrush.BorderThickness : 0);
			int tot = px * 2;
			m_curFont = label.Font == null ? chart.Font :  label.Font;
			m_curForeBrush = label.ForeBrush == null ? chart.ActualDrawObjects.ForeBrush :  label.ForeBrush;
			

			a = a * Math.PI / 180;

			// Offsets are truncated after adding 0.5; angle 45 and distance 5 give 3.54 + 0.5, so
			// 4 on both axes, while -90 gives x 0 and y (int)(-4.5) = -4.
			x_offset = (int)(pointDistance * Math.Cos(a) + 0.5);
			y_offset = (int)(pointDistance * Math.Sin(a) + 0.5);

		
			Graphics g = e.Graphics;
			m_chartArea = chartArea;

			// In this mode only the label of m_selectedIndex is drawn, and only when that index
			// lies in the visible window.
			if (label.DisplayType == PointDisplayType.VisibleForSelectedPoint && !m_series.IsSelected)
			{
				int index = m_series.m_selectedIndex;
				if (index >= m_series.FirstVisibleIndex && index <= m_series.LastVisibleIndex)
				{
					double y = m_series.ToDouble(index);
					double x = Arguments.ToDouble(index);
					string str = GetPointLabel(index);
					SizeF s = g.MeasureString(str, m_curFont);
					// Adding 0.999 rounds the measured size up to whole pixels.
					int w = (int)(s.Width + 0.999) + tot;
					int h = (int)(s.Height + 0.999) + tot;

					int px_x = ArgumentToPixelX(x);
					int px_y = ValueToPixelY(y);
					Rectangle box = LabelBounds(index, px_x, px_y, w, h, view);

					if (boxBrush != null)
					{
						boxBrush.Draw(e, box);
					}

					if (linePen != null)
					{
						DrawLink(g, px_x, px_y, box, linePen);
					}

					g.DrawString(str, m_curFont, m_curForeBrush, box.Left + px, box.Top + px);
				}
			}
			else
			{
				Point[] pts = Points;
				if (pts != null)
				{
					// The walk starts at the first plotted value index, which already skips
					// leading NaNs.
					int ArgumentIndex = m_firstValueIndex;
					int LastArgumentIndex = m_series.LastVisibleIndex;
					int PointsCount = pts.Length;
					int j = 0;
					// The cached points are walked alongside series indices from the first plotted
					// one; the loop stops at the last visible index even if points remain.
					for (int i = 0; i < PointsCount; i++)
						{
							if (ArgumentIndex > LastArgumentIndex)
							{
								break;
							}
							// With merged columns, ColumnLabelIndex advances the index itself and
							// picks the column's largest value; otherwise the index moves by one
							// per point below.
							int labelIndex = (m_dataRange != null) ? ColumnLabelIndex(ref ArgumentIndex, LastArgumentIndex, pts[j].X) : ArgumentIndex;
							m_series.ToDouble(labelIndex);
							string str = GetPointLabel(labelIndex);
							SizeF s = g.MeasureString(str, m_curFont);
							int w = (int)(s.Width + 0.999) + tot;
							int h = (int)(s.Height + 0.999) + tot;

							int px_x = pts[j].X;
							int px_y = pts[j].Y;
							Rectangle box = LabelBounds(labelIndex, px_x, px_y, w, h, view);

							if (boxBrush != null)
							{
								boxBrush.Draw(e, box);
							}
							
							if (linePen != null)
							{
								DrawLink(g, px_x, px_y, box, linePen);
							}

							g.DrawString(str, m_curFont, m_curForeBrush, box.Left + px, box.Top + px);
							if (m_dataRange == null)
							{
								ArgumentIndex++;
							}
							j++;
						}
				}
			}
		}

		/// <summary>
		/// Scans value indices forward while their argument pixel is at or left of columnX, mapping
		/// each to its argument through the difference between the first argument and first value
		/// indices. Among indices landing exactly on the column with a non-NaN value it keeps the
		/// largest; valueIndex is left at the first index past the column so the next call
		/// continues there. With no match it returns valueIndex capped at lastIndex.
		/// </summary>
		private int ColumnLabelIndex(ref int valueIndex, int lastIndex, int columnX)
		{
			double dA = m_xA + 0.5 + m_pointShift;
			int best = -1;
			while (valueIndex <= lastIndex)
			{
				int x = (int)(dA + m_arguments.ToDouble(m_firstArgumentIndex + valueIndex - m_firstValueIndex) * m_xB);
				if (x > columnX)
				{
					break;
				}
				double y = m_series.ToDouble(valueIndex);
				if (x == columnX && !double.IsNaN(y) && (best < 0 || y > m_series.ToDouble(best)))
				{
					best = valueIndex;
				}
				valueIndex++;
			}
			return best < 0 ? Math.Min(valueIndex, lastIndex) : best;
		}

		/// <summary>
		/// Draws a line from the point to the nearest part of the box: a corner when the box lies
		/// diagonally away, an edge midpoint when it lies straight to a side, above or below, or
		/// the box centre when they overlap.
		/// </summary>
		private void DrawLink(Graphics g, int x, int y, Rectangle box, Pen m_linkPen)
		{

			if (box.X > x)
			{
				if (box.Bottom < y)
				{
					g.DrawLine(m_linkPen, x, y, box.X, box.Bottom);
				}
				else if (box.Y > y)
				{
					g.DrawLine(m_linkPen, x, y, box.X, box.Y);
				}
				else
				{
					g.DrawLine(m_linkPen, x, y, box.X, box.Y + box.Height / 2);
				}

			}
			else if (box.Right < x)
			{
				if (box.Bottom < y)
				{
					g.DrawLine(m_linkPen, x, y, box.Right, box.Bottom);
				}
				else if (box.Y > y)
				{
					g.DrawLine(m_linkPen, x, y, box.Right, box.Y);
				}
				else
				{
					g.DrawLine(m_linkPen, x, y, box.Right, box.Y + box.Height / 2);
				}
			}
			else
			{
				if (box.Bottom < y)
				{
					g.DrawLine(m_linkPen, x, y, box.X + box.Width / 2, box.Bottom);
				}
				else if (box.Y > y)
				{
					g.DrawLine(m_linkPen, x, y, box.X + box.Width / 2, box.Top);
				}
				else
				{
					g.DrawLine(m_linkPen, x, y, box.X + box.Width / 2, box.Top + box.Height / 2);
				}
			}	
		}

		protected virtual string GetPointLabel(int idx)
		{
			return m_series.m_GetValueLabel(m_series.ToDouble(idx), m_labelFormat);
		}

		/// <summary>
		/// A positive y_offset places the box above the point, zero centres it vertically and a
		/// negative one places it below. If the box would cross the chart top, it moves to the
		/// other side of the point and the horizontal offset is mirrored. For example point
		/// (100,50), offsets 4 and 4, size 30x12 gives (104,34); with a chart top at 40 it becomes
		/// (66,54).
		/// </summary>
		protected virtual Rectangle LabelBounds(int idx, int pointX, int pointY, int w, int h, LabelView view)
		{
			int x;
			int x_offset_tmp = x_offset;
			int y;
			if (y_offset > 0)
			{
				y = pointY - y_offset - h;
				if (y < m_chartArea.Top)
				{
					x_offset_tmp = -x_offset_tmp;
					y = pointY + y_offset;
				}
			}
			else if (y_offset == 0)
			{
				y = pointY - y_offset - h / 2;
				if (y < m_chartArea.Top)
				{
					x_offset_tmp = -x_offset_tmp;
					y = pointY + y_offset + h / 2;
				}
			}
			else
			{
				y = pointY - y_offset;
				if (y < m_chartArea.Top)
				{
					x_offset_tmp = -x_offset_tmp;
					y = pointY + y_offset + h;
				}
			}
			// A positive horizontal offset starts the box right of the point, a negative one ends
			// it left of the point, and zero centres it.
			if (x_offset_tmp > 0)
			{
				return new Rectangle(pointX + x_offset_tmp, y, w, h);
			}
			else if (x_offset_tmp < 0)
			{
				return new Rectangle((pointX + x_offset_tmp - w), y, w, h);
			}
			return new Rectangle((pointX + x_offset_tmp - w / 2), y, w, h);
		}

		public void ReadXml(UIReader reader)
		{
			// Reading and writing go through the reader's and writer's property handling with this
			// view as the target.
			reader.ReadProperties(this, null, null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		public virtual void Copy(Object themeObject)
		{
			
		}
	}
}

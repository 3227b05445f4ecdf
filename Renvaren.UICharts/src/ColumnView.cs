/*
 * Draws a chart series as vertical columns and answers geometry questions about them. OnPaint
 * works out the column width from the point width and gap settings, the shift that centres each
 * column on its point, and the baseline pixel m_y0. It then picks a drawing delegate through
 * GetDelegate and calls it for each point, starting at the first column that reaches the clip's
 * left edge. Bounds, HitTest and LabelBounds reuse m_barWidth, m_xPointShift and m_y0 as stored by
 * the last paint, so their results follow the layout of that paint. The normal and selected
 * brushes follow the series colours until one of them is edited; from then on that brush is marked
 * user-defined, is no longer overwritten by colour changes, and is serialized.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>Represents a column view of the chart.</summary>
	public class ColumnView : SeriesView
	{
		/// <summary>
		/// Both brushes are subscribed in the constructor, so any edit to them raises ViewChange
		/// and sets the matching user-defined flag.
		/// </summary>
		private UIBrush m_bar = new UIBrush();
		private UIBrush m_selBar = new UIBrush();
		/// <summary>
		/// These flags are set by the brush change handlers and cleared by the Reset methods. They
		/// decide whether OnSeriesColorChanged may overwrite a brush and whether it is serialized.
		/// </summary>
		private bool m_bUserDefinedBar;
		private bool m_bUserDefinedSelBar;
		/// <summary>
		/// Percent of the point width removed as gap. ResetBarSpace sets this to -1, which turns
		/// the gap off in BarWidth.
		/// </summary>
		private int m_GapWidth=15;
		private int m_minGapWidth=1;
		private bool m_ValueLabelsOutsideBar;

		/// <summary>

		///	Represents column view derived from series view.
		/// </summary>
		public ColumnView(Series series)
			: base(series)
		{
			this.m_defaultPointDistance = 0;
			this.m_defaultLabelAngle = 90;
			this.m_bSharePointSpace = true;
			
			m_bar.PropertyChanged += new UIBrushEventHandler(this.OnBrushPropertyChanged);
			m_selBar.PropertyChanged += new UIBrushEventHandler(this.OnSelBrushPropertyChanged);
			// From here on, any change to either brush reaches OnBrushPropertyChanged or
			// OnSelBrushPropertyChanged.
			m_bUserDefinedBar = m_bUserDefinedSelBar = false;
		}

		///<inheritdoc/>
		public override void Dispose()
		{
			// m_bar is set to null at the end, so a second Dispose skips the unsubscribing and
			// disposing and only calls the base.
			if (m_bar != null)
			{
				m_bar.PropertyChanged -= new UIBrushEventHandler(this.OnBrushPropertyChanged);
				m_selBar.PropertyChanged -= new UIBrushEventHandler(this.OnSelBrushPropertyChanged);
				m_bar.Dispose();
				m_selBar.Dispose();
				m_bar = null;
			}
			base.Dispose();
		}

		///<summary>
		///Represents the normal bar brush used to draw the data points. 
		///</summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush NormalBar
		{
			get { return m_bar; }
		}
		private bool ShouldSerializeNormalBar()
		{
			return m_bUserDefinedBar;
		}
		/// <summary>Resets the <see cref="NormalBar"/> brush to its default value.</summary>
		public void ResetNormalBar()
		{
			m_bar.Reset();
			// The flag is cleared last, so a PropertyChanged raised by Reset or SetBrush, which
			// would set it through the handler, does not leave the brush marked as user-defined.
			m_series.m_colors.SetBrush(m_bar, false);
			OnPropertyChanged(PropertyChangedFlags.ViewChange, "ResetNormalBar");
			m_bUserDefinedBar = false;
		}
		///<summary>
		///Represents the selected bar brush used to draw the selected data points. 
		///<seealso cref="SelectedPoint"/>
		///</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlIgnore]
		public UIBrush SelectedBar
		{
			get { return m_selBar; }
		}
		private bool ShouldSerializeSelectedBar()
		{
			return m_bUserDefinedSelBar;
		}
		/// <summary>Resets the <see cref="SelectedBar"/> brush to its default value.</summary>
		public void ResetSelectedBar()
		{
			m_selBar.Reset();
			m_series.m_colors.SetBrush(m_selBar, true);
			OnPropertyChanged(PropertyChangedFlags.ViewChange, "ResetNormalBar");
			m_bUserDefinedSelBar = false;
		}

		///<summary>Gets or sets value indicating if the value labels should be drawn inside or outside the Column.</summary>
		[DefaultValue(false)]
		public bool ValueLabelsOutsideBar
		{
			get { return this.m_ValueLabelsOutsideBar; }
			set
			{
				if (this.m_ValueLabelsOutsideBar != value)
				{
					m_ValueLabelsOutsideBar = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ValueLabelsOutsideBar");
				}
			}
		}
		
		///<summary>
		/// Gets or sets the columns width in percent.
		/// </summary>
		///<value>value between 0 - 100</value>
		/// <remarks>
		///	This property represents the space, which will be reserved for the columns. The space is responsible for the point size and position of one column. Width factor of 100 means, that the whole space, which is reserved for the column, will be filled with it.
		///</remarks>
		///<seealso cref="SharePointSpace"/>
		///<seealso cref="MinimalGapWidth"/>
		[DefaultValue(15)]
		public int GapWidth
		{
			get { return this.m_GapWidth; }
			set
			{
				// Out-of-range values are clamped rather than rejected, for example 150 becomes
				// 100 and -5 becomes 0. A notification is raised only when the clamped value
				// differs from the stored one.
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

		private bool ShouldSerializeGapWidth()
		{
			// Neither the -1 left by ResetBarSpace nor the default 15 is written out.
			return m_GapWidth != (-1) && m_GapWidth != 15;
		}

		///<summary>
		/// Gets or sets the minimal gap of the columns.
		///</summary>
		///<value>Value in pixel</value>
		///<seealso cref="GapWidth"/>
		[DefaultValue(1)]
		public int MinimalGapWidth
		{
			get { return this.m_minGapWidth; }
			set
			{
				// There is no range check here. A negative value turns the minimum off, because
				// BarWidth applies it only when it is 0 or more.
				if (m_minGapWidth != value)
				{
					m_minGapWidth = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "MinimalGapWidth");
				}
			}
		}

		private bool ShouldSerializeMinimalGapWidth()
		{
			return m_minGapWidth != (-1) && m_minGapWidth != 1;
		}

		///<summary>Gets or sets the column width in pixels so that the column doesn't fill whole area between two points.</summary>
		///<seealso cref="GapWidth"/>
		[DefaultValue(true)]
		public bool SharePointSpace
		{
			get { return this.m_bSharePointSpace; }
			set
			{
				if (m_bSharePointSpace != value)
				{
					m_bSharePointSpace = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ShareBarArea");
				}
			}
		}

		///<inheritdoc/>	
		public override Rectangle Bounds(UIChart chart, int idx, BoundsType type)
		{
			int y0, yMax, x;
			Rectangle ca = chart.ChartArea;
			y0 = ca.Top;
			yMax = chart.ChartArea.Height;
			// The column's left edge is the argument pixel plus the same centring shift that
			// OnPaint applies.
			this.SetX(chart.AxisX);
			x = this.ArgumentByIndexToPixelX(idx) + m_xPointShift;
			if (type == BoundsType.ItemArea)
			{
				this.SetY(m_series.m_displayType == DisplayType.SecondaryData ? chart.AxisSecondaryY : chart.AxisY);
				int y1, y2;
				y1 = this.ValueToPixelY(0);
				y2 = this.ValueByIndexToPixelY(idx);
				// The zero-value pixel is clamped into the chart area. For example, with Top 50
				// and Height 200, y1 stays within 50 to 250, so a column whose zero line is
				// off-screen starts at the edge.
				if (y1 > y0 + yMax)
					y1 = y0 + yMax;
				else if (y1 < y0)
					y1 = y0;
				// Pixel y grows downward, so a positive value gives y2 < y1. The rectangle is
				// normalized to a positive height either way.
				if (y1 > y2)
					return new Rectangle(x, y2, m_barWidth, y1-y2);
				return new Rectangle(x, y1, m_barWidth, y2-y1);
			}
			// Any other bounds type gets the full-height slot of the column.
			return new Rectangle(x, y0, m_barWidth, yMax);
		}
		
		///<inheritdoc/>
		protected override Rectangle LabelBounds(int idx, int x, int y, int w, int h, LabelView view)
		{
			// y0 is the baseline pixel. y < y0 means the column rises above it.
			int y0 = this.ValueToPixelY(0);
			if (m_ValueLabelsOutsideBar)
			{
				int xo = x_offset;
				int yo;
				if (y_offset >= 0)
				{
					// With a non-negative y_offset the label sits just beyond the column's end. If
					// that would cross the chart's top edge, it moves to the other side and the x
					// offset is mirrored.
					yo = y + (y < y0 ? - y_offset - h : y_offset);
					if (yo < m_chartArea.Top)
					{
						xo = -xo;
						yo = y + (y < y0 ? y_offset : - y_offset - h);
					}
				}
				else 
				{
					// A negative y_offset reverses which side is tried first.
					yo = y + (y < y0 ? y_offset : - y_offset - h);
					if (yo < m_chartArea.Top)
					{
						xo = -xo;
						yo = y + (y < y0 ? - y_offset - h : y_offset);
					}
				}

				// The sign of xo chooses the alignment. Positive puts the label's left edge at
				// x+xo, zero centres the label on x, and negative puts its right edge at x+xo.
				if (xo > 0)
				{
					xo = x + xo;
				}
				else if (xo == 0) 
				{
					xo = x -w / 2;
				}
				else 
				{
					xo = x + xo - w;
				}
				
				return new Rectangle(xo, yo, w, h);

			}
			else
			{
				// Inside labels are centred between the baseline and the value. For example, with
				// y0=200, y=100 and h=20, the result is 100+(100-20)/2=140, so the label spans 140
				// to 160.
				if (y0 < y)
					y = y0 + (y - y0 - h) / 2;
				else
					y = y + (y0 - y - h) / 2;
				
				return new Rectangle(x-w/2, y, w, h);
			}
		}
		
		/// <summary>
		/// Editing a brush marks it user-defined, so later series colour changes leave it as it is.
		/// </summary>
		internal void OnBrushPropertyChanged(object sender, UIBrushEventArgs e)
		{
			OnPropertyChanged(PropertyChangedFlags.ViewChange, "NormalBrush");
			m_bUserDefinedBar = true;
		}
		internal void OnSelBrushPropertyChanged(object sender, UIBrushEventArgs e)
		{
			OnPropertyChanged(PropertyChangedFlags.ViewChange, "SelectedBrush");
			m_bUserDefinedSelBar = true;
		}
		
		///<inheritdoc/>
		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			// Only brushes that have not been user-defined take the new series colours.
			if (!m_bUserDefinedBar)
			{
				colors.SetBrush(m_bar, false);
				m_bUserDefinedBar = false;
			}
			if (!m_bUserDefinedSelBar)
			{
				colors.SetBrush(m_selBar, true);
				m_bUserDefinedSelBar = false;
			}
		}
		
		internal int BarWidth
		{
			get
			{
				// The gap is pointWidth*GapWidth/100 in integer arithmetic, raised to
				// MinimalGapWidth, then subtracted, and the result is never below 1. For example,
				// 40 and 15% give a gap of 6 and a width of 34, while 5 and 15% give a gap of 0,
				// which is raised to 1, giving 4.
				float gapSizeDouble = 0;
				int actPointWidth = m_pointWidth;
				if (m_GapWidth > 0)
				{
					gapSizeDouble = (actPointWidth * m_GapWidth) / 100;
				}

				// The -1 left by ResetBarSpace fails this test, so no minimum is applied.
				if (m_minGapWidth >= 0 && gapSizeDouble < (float)m_minGapWidth)
					gapSizeDouble = (float)m_minGapWidth;

				actPointWidth = actPointWidth - (int)(gapSizeDouble);

				if (actPointWidth < 1)
					return 1;
				return actPointWidth;
			}
		}

		internal void ResetBarSpace()
		{
			// With both values at -1, BarWidth uses the whole point width and neither value is
			// serialized. The setters are bypassed, so no notification is raised.
			m_GapWidth = -1;
			m_minGapWidth = -1;
		}

		///<inheritdoc/>
		public override int HitTest(Point p)
		{
			Point[] points = this.Points;
			if (points != null)
			{
				int len = points.Length;
				if (len != 0)
				{
					int x1, i;
					int x = p.X;
					int y = p.Y;
					// Point coordinates are shifted by m_origin so that they can be compared with
					// p.
					int curX = m_origin.X;
					for (i = 0; i < len; i++)
					{
						x1 = points[i].X + m_xPointShift;

						x1 = x1 - curX;

						// This early exit assumes the points are in ascending x order.
						if (x1 > x)
						{
							return -1;
						}
						if ((x >= x1) && (x <= (x1 + m_barWidth)))
						{
							int y1 = points[i].Y - m_origin.Y;
							y = p.Y;
							// The vertical test spans from the column's end to the baseline,
							// widened by m_hitDelta on both sides. The branch depends on whether
							// the column goes up or down.
							if (m_y0 > y1)
							{
								if (y > y1 - m_hitDelta && m_y0 + m_hitDelta > y)
								{
									// The array index is offset by YFirstSeriesIndex before it is
									// returned.
									return YFirstSeriesIndex + i;
								}
							}
							else 
							{
								if (y > m_y0 - m_hitDelta && y1 + m_hitDelta > y)
								{
									return YFirstSeriesIndex + i;
								}
							}
							
							// A point that matches horizontally but misses vertically ends the
							// search without checking later points.
							return -1;
						}
					}
				}
			}
			return -1;
		}
		
		///<inheritdoc/>
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			Rectangle rect = e.Clip.Rectangle;
			ValueRange visibleYRange = e.AxisY.VisibleRange;
			int[] errDataRanges = this.DataRanges;
			Graphics g = e.Graphics;

			Point[] points = this.Points;
			if (points == null)
				return;
			int len = points.Length;
			if (len == 0)
				return;

			// These values are stored for Bounds, HitTest and the draw delegates. For example,
			// with width 34 the shift is -(int)17.25 = -17, which centres the column on x.
			m_barWidth = BarWidth;
			m_xPointShift = -(int)((0.5+m_barWidth) / 2);

			// The baseline is the zero pixel when zero is visible, the top edge when all visible
			// values are negative, and otherwise the bottom edge.
			if (visibleYRange.m_min < 0 && visibleYRange.m_max > 0)
			{
				m_y0 = this.ValueToPixelY(0);
			}
			else if (visibleYRange.m_max < 0)
			{
				m_y0 = chartArea.Top;
			}
			else
			{
				m_y0 = chartArea.Bottom;
			}
				
			int clipLeft, clipRight, selectedBarIdx = this.GetViewSelection();
			int iterator = 0;
			#region Samples C#
			clipLeft = rect.Left;
			clipRight = rect.Right;

			int x;
			int curX = clipLeft;
			// GetDelegate also caches the brushes that the draw methods use, so it must run before
			// the loops below.
			DrawBarFunc = GetDelegate(e.AxisY.VisibleRange);
			// find the point corresponding to left corner of area to draw
			for (; iterator < len; iterator++)
			{
				// Skips points whose unshifted span ends left of the clip.
				if (clipLeft <= points[iterator].X + m_barWidth)
					break;
			}

			// The three loops differ only in the selected flag passed to the draw delegate. With
			// data ranges it is the series state, when the series is selected it is always true,
			// and otherwise only the array index equal to GetViewSelection is drawn as selected.
			if (errDataRanges != null)
			{
				bool isSelected = m_series.IsSelected;
				for (; iterator < len && curX < clipRight; )
				{
					int y;
					Point point = points[iterator++];
					x = point.X;
					y = point.Y;
					// h is positive for columns above the baseline and negative for columns below
					// it.
					DrawBarFunc(e, x + m_xPointShift, y, m_y0 - y, isSelected);
				}
			}
			else if (m_series.IsSelected)
			{
				for (; iterator < len && curX < clipRight; )
				{
					int y;
					Point point = points[iterator++];
					x = point.X;
					y = point.Y;
					DrawBarFunc(e, x + m_xPointShift, y, m_y0 - y, true);
				}
			}
			else
			{
				for (; iterator < len && curX < clipRight; iterator++)
				{
					Point point = points[iterator];
					int x2 = point.X;
					int y = point.Y;
					DrawBarFunc(e, x2 + m_xPointShift, y, m_y0 - y, selectedBarIdx == iterator);
				}
			}
			#endregion
		}

		internal int m_barWidth;
		internal int m_xPointShift;
		internal int m_y0;

		/// <summary>Represents a method that draws one column.</summary>
		protected internal delegate void DrawBarDelegate(UIPaintEventArgs e, int x, int y, int h, bool bSelected);

		/// <summary>Delegate used for painting the columns.</summary>
		protected DrawBarDelegate DrawBarFunc;

		Renvaren.UIElements.UIBrush m_actUIBrush, m_actSelUIBrush;
		SolidBrush m_actBrush, m_actSelBrush;
		/// <summary>Gets delegate used for painting the column.</summary>
		protected internal virtual DrawBarDelegate GetDelegate(ValueRange visibleYRange)
		{
			m_actSelUIBrush = m_selBar;
			// When the series is selected, both cached brushes are the selected brush.
			m_actUIBrush = m_series.IsSelected ? m_actSelUIBrush : m_bar;
			m_actBrush = m_actUIBrush.FillBrush;
			m_actSelBrush = m_actSelUIBrush.FillBrush;

		
			int width = m_barWidth;
			// Columns narrower than 8 pixels whose fill is not fully transparent are filled with
			// plain FillBrush rectangles; all others go through UIBrush.Draw. The variants ending
			// in 1 are chosen when the visible minimum is not negative.
			if (width < 8)
			{
				if (m_actBrush.Color.A > 0)
				{

					if (visibleYRange.Min >= 0)
						return DrawSolidBars1;
					else
						return DrawSolidBars;

				}
			}
			if (visibleYRange.Min >= 0)
				return DrawBrushBars1;
			else
				return DrawBrushBars;
		}

		private void DrawSolidBars(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
		{
			if (h > 0)
			{
				g.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, y, m_barWidth, h);
			}
			else if (h < 0)
			{
				// A column below the baseline starts at m_y0 and extends down by -h.
				g.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, m_y0, m_barWidth, -h);
			}
		}

		private void DrawSolidBars1(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
		{
			// h is not checked here; this variant is chosen only when the visible range has no
			// negative values.
			g.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, y, m_barWidth, h);
		}

		private void DrawBrushBars(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
		{
			Renvaren.UIElements.UIBrush uiBrush = bSelected ? m_actSelUIBrush : m_actUIBrush;
			if (h > 0)
			{
				uiBrush.Draw(g, new Rectangle(x, y, m_barWidth, h));
			}
			else if (h < 0)
			{
				uiBrush.Draw(g, new Rectangle(x, m_y0, m_barWidth, -h));
			}
		}

		private void DrawBrushBars1(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
		{
			// Only positive heights are drawn, so zero-height and downward columns are skipped.
			if (h > 0)
			{
				Renvaren.UIElements.UIBrush uiBrush = bSelected ? m_actSelUIBrush : m_actUIBrush;
				uiBrush.Draw(g, new Rectangle(x, y, m_barWidth, h));
			}
		}
	}
}

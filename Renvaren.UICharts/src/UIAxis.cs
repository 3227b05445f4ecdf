/*
 * Models one chart axis: it holds the total and visible value ranges, zoom, scroll position and
 * cross-line state, maps values to pixels and draws the axis line, tickmarks, labels, title and
 * scroller. OnPreparePaintY rebuilds a value axis's total range from its series through
 * ValidateTotalRange and then runs CalculateVisibleRange; both prepare passes end in
 * CalculateVisualization, which sets the pixel mapping, grid spacing and scroller, and in
 * SizeHelper.Set, which reserves the axis thickness. DrawHAxis and DrawVAxis then choose a side
 * and draw. The measurement unit, actual grid spacing and label format are cached and are cleared
 * to zero or null whenever a setting changes, to be recalculated lazily. Setters report through
 * OnPropertyChanged, which raises PropertyChanged and then asks the chart to rearrange, lay out
 * again or repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	/// <exclude/>
	[FilterElementAttribute("Renvaren.UIElements.Design.FilterElement")]
	public class UIAxis : IUISerializable, IDisposable
	{
		#region internal members ----------------

		/// <exclude/>
		internal void OnPreparePaintX(Graphics g)
		{
			// The X pass recalculates neither the total nor the visible range; it maps whatever
			// m_visibleRange holds. The scroller size must be known before SizeHelper.Set, which
			// adds it to the offsets, and the range passed there belongs to the crossing Y axis
			// because it only decides where a zero-level axis sits.
			m_sizes.ScrollerSize = CalculateVisualization(g);
			// we cannot set m_chart.AxisY.m_visibleRange from here, it is calculated automaticaly
			m_sizes.Set(this, m_chart.AxisY.m_visibleRange);
		}

		/// <exclude/>
		internal void OnPreparePaintY(Graphics g, int size)
		{
			// FixedRange axes keep their assigned total range; every other mode rebuilds it from
			// the data series on each paint.
			if (m_rangeMode != RangeMode.FixedRange)
			{
				ValueRange totalRange = ValueRange.NULL;
				// The usable length is stored as size - 1, the same convention
				// CalculateVisibleRange applies.
				m_sizes.Length = size - 1;
				// The series is bound lazily: true is passed for a primary axis and false for one
				// flagged IsSecondary.
				if (m_series == null) m_series = m_chart.m_series.GetDataSeries(0 == (m_flags & AxisInternalFlags.IsSecondary));
				if (m_series != null) totalRange = m_chart.CalculateVisibleRange(m_series);

				// Without a series totalRange stays ValueRange.NULL; only a positive span replaces
				// the stored range, so an empty data set leaves the previous scale in place.
				if (totalRange.Range > 0)
				{
					// Overhang, zero pinning and date alignment are applied before the comparison,
					// so unchanged data yields the same adjusted range and zoom state is not reset
					// on every paint.
					ValidateTotalRange(ref totalRange);
					if (m_totalRange != totalRange)
					{
						// Zeroing the unit and the grid spacing makes CalculateVisibleRange and
						// CalculateVisualization recompute both for the new range; the view jumps
						// back to the whole range.
						m_measurementUnit = 0;
						m_actualGridSpacing = 0;
						m_totalRange = m_visibleRange = totalRange;
						OnTotalRangeChanged(m_totalRange);
					}
				}
			}
			// This runs for FixedRange axes too, so zoom and scrolling still apply to a fixed
			// scale.
			CalculateVisibleRange(size);

			// Same step as in OnPreparePaintX, here after the ranges have been brought up to date.
			m_sizes.ScrollerSize = CalculateVisualization(g);
			// we cannot set m_chart.AxisX.m_visibleRange from here, it is calculated automaticaly
			m_sizes.Set(this, m_chart.AxisX.m_visibleRange);
		}

		/// <summary>
		/// Derives m_visibleRange from the zoom. In fit mode it is the whole total range; otherwise
		/// it is a window of as many units as fit into the axis length. An argument axis whose
		/// range changed then pushes the new arguments to the chart panel, or to the chart's
		/// argument list and table.
		/// </summary>
		internal void CalculateVisibleRange(int chartSize)
		{
			ValueRange oldRange = m_visibleRange;
			bool isArgument = IsArgumentAxis;

			m_sizes.Length = chartSize - 1;
			// ZoomToFit overrides any stored factor, so the fit branch below is taken.
			if (0 != (m_flags & AxisInternalFlags.ZoomToFit)) m_zoomFactor = -1;
			if (m_measurementUnit <= 0) CalculateMeasurementUnit();

			if (m_zoomFactor > 0)
			{
				double min = m_visibleRange.m_min;

				// n is the number of points that fit: a length of 599 px at 15 px per point gives
				// 39.93.
				double n = (m_sizes.Length / ActualPointSpacing);
				bool isScrollig = false;

				// A scroll drag counts either as the chart's Scrolling mouse action or as the
				// mouse being over this axis's scroller, and only when scrolling is enabled.
				if ((m_flags & AxisInternalFlags.EnableScrolling) != 0)
				{
					if (m_chart.MouseAction == MouseAction.Scrolling) isScrollig = true;
					else if (m_chart.ElementContainer.MouseTarget == m_scroller) isScrollig = true;
				}

				if (isScrollig)
				{
					// During a drag the start is kept and only the width is rounded up (39.93 +
					// 0.99 truncated to 40 units); no clamping is done, so the window follows the
					// scroller.
					m_visibleRange = new ValueRange(min, min + ((uint)(n + 0.99)) * m_measurementUnit);
				}
				else
				{
					// Outside a drag the start is first clamped to the total minimum.
					if (min < m_totalRange.m_min) min = m_totalRange.m_min;

					if (m_chart.AutoScroll && isArgument)
					{
						// AutoScroll on an argument axis pins the window's end to the total
						// maximum, with a truncated point count, so the newest data stays in view.
						m_visibleRange = new ValueRange(m_totalRange.m_max - ((uint)n) * m_measurementUnit, m_totalRange.m_max);
					}
					else
					{
						// Non-numeric scales cut the count to whole points by integer division: n
						// 39.93 with unit 60 gives 2395 / 60 = 39. Numeric scales round the count
						// up instead.
						if (this.ScaleType != ScaleType.Numeric)					
						{                                                           
							ulong nCount = (ulong)(n * m_measurementUnit);
							nCount /= (ulong)m_measurementUnit;
							n = nCount;
						}                                                           
						else
						{
							n = (uint)(n + 0.99);
						}
	
						double timeBase = n * m_measurementUnit;
						
						double max = min + timeBase;
						// A window that would run past the total maximum is slid back to end on it
						// and keeps its width.
						if (max > m_totalRange.m_max)
						{
							m_visibleRange = new ValueRange(m_totalRange.m_max - (max - min), m_totalRange.m_max);
						}
						else
						{
							m_visibleRange = new ValueRange(min, max);
						}
					}
					// ValueRange.Validate receives the total range and unit for the final
					// adjustment of the window.
					m_visibleRange.Validate(m_totalRange, m_measurementUnit);
				}
			}
			else
			{
				// In fit mode the stored zoom becomes the actual fitting factor, so later ZoomIn
				// and ZoomOut steps start from a real value.
				m_visibleRange = m_totalRange;
				m_zoomFactor = GetActualZoom(m_totalRange.Range);
			}

			// Only argument axes broadcast. Validate runs on a copy, so m_visibleRange keeps the
			// value computed above.
			if (isArgument && oldRange != m_visibleRange)
			{
				// switch visible chart panel arguments
				oldRange = m_visibleRange;
				oldRange.Validate(m_totalRange, m_measurementUnit);

				// A chart inside a panel lets the panel spread the arguments; a standalone chart
				// updates its argument list only while it is empty, then always updates its table.
				if (null != m_chart.ChartPanel)
				{
					m_chart.ChartPanel.SetVisibleArguments(oldRange);
				}
				else
				{
					if (m_chart.Arguments.IsEmpty)
					{
						m_chart.Arguments.OnVisibleArgumentRangeChanged(oldRange);
					}
					m_chart.Table.OnVisibleArgumentRangeChanged(oldRange);
				}
			}
		}

		/// <summary>
		/// Refreshes the value-to-pixel mapping for the current visible start, recomputes grid
		/// spacing when the pixel size of a point has changed, rebuilds the grid helper and sizes
		/// the scroller. Returns the pixel thickness the scroller takes, or 0 when it is hidden or
		/// not needed.
		/// </summary>
		private int CalculateVisualization(Graphics g)
		{
			Set(m_visibleRange.m_min);
			// m_gridPointSpacing records the point spacing used by the last grid calculation;
			// after a zoom it differs from ActualPointSpacing and the grid is recalculated.
			if (m_gridPointSpacing != ActualPointSpacing || m_actualGridSpacing <= 0)
			{
				m_actualGridSpacing = CalculateActualGridSpacing(m_totalRange.Range);
			}

			// The grid helper is rebuilt every pass; SizeHelper.Set reads its label size right
			// after this.
			m_axisGridHelper = new AxisGridHelper(g, this, m_sizes.Length);

			// A scroll range exists only when part of the total range is hidden.
			if (m_visibleRange.Range > 0 && m_visibleRange.Range < m_totalRange.Range)
			{
				int from = ScrollPosition;
				// The maximum scroll position in whole units, rounded up: total 100, visible 40
				// and unit 1 give (60 + 0.99) / 1 truncated to 60.
				int to = (int)((m_totalRange.Range - m_visibleRange.Range + 0.99) / m_measurementUnit);
				// Reading Scroller creates it on first use, so a scroller appears only once the
				// view is partly hidden.
				Scroller.SetScrollPos(from, 0, to);
				if (!m_scroller.Visible) return 0;
				return m_scroller.ScrollSize;
			}

			// With everything visible, an existing scroller is emptied and reset to position 0,
			// and no space is reserved.
			if (null != m_scroller)
			{
				m_scroller.m_maximum = 0;
				m_scroller.SetScrollPos(0);
			}
			return 0;
		}

		/// <summary>
		/// Copies the scale state of the primary X axis so this axis lines up with it. The series
		/// and grid helper objects are shared, not cloned, and m_sizes takes only Length from the
		/// source. Copying an axis onto itself does nothing.
		/// </summary>
		internal void Copy(UIAxis primaryAxisX)
		{
			if (this == primaryAxisX) return;

			m_tickmarks.m_minorCount = primaryAxisX.m_tickmarks.m_minorCount;
			m_series = primaryAxisX.m_series;
			m_gridSpacing = primaryAxisX.m_gridSpacing;
			m_totalRange = primaryAxisX.TotalRange;
			m_measurementUnit = primaryAxisX.MeasurementUnit;
			m_actualGridSpacing = primaryAxisX.ActualGridSpacing;
			m_zoomFactor = primaryAxisX.m_zoomFactor;
			m_visibleRange = primaryAxisX.m_visibleRange;
			m_labelFormat = primaryAxisX.LabelFormat;
			m_axisGridHelper = primaryAxisX.m_axisGridHelper;
			m_sizes = new SizeHelper(ref primaryAxisX.m_sizes);
			SetCoordinate(primaryAxisX);
		}

		/// <exclude/>
		internal SizeHelper m_sizes = SizeHelper.Empty;


		/// <exclude/>
		internal struct SizeHelper
		{
			/// <summary>
			/// Pixel layout of one axis for a paint: Length along the chart, AxisSize for line,
			/// marks, labels and title, ScrollerSize, and Offsets split between the near and
			/// farther edges. Empty is hidden with every size zero.
			/// </summary>
			public static readonly SizeHelper Empty = new SizeHelper(0);
			public AxisDisplay DisplayType;
			public Offsets Offsets;
			public int Length;
			public int AxisSize;
			public int ScrollerSize;
			public int LabelHeight;

			/// <summary>
			/// Starts hidden with only the scroller size given.
			/// </summary>
			public SizeHelper(int scrollSize)
			{
				DisplayType = AxisDisplay.Hidden;
				ScrollerSize = scrollSize;
				Offsets = Offsets.Empty;
				LabelHeight = Length = 0;
				AxisSize = 0;
			}

			/// <exclude/>
			public SizeHelper(ref SizeHelper src)
			{
				// Only Length is carried over; display type, offsets and sizes are reset so that
				// Set computes them afresh.
				DisplayType = AxisDisplay.Hidden;
				Length = src.Length;
				Offsets = Offsets.Empty;
				LabelHeight = AxisSize = ScrollerSize = 0;
			}

			/// <exclude/>
			public void Set(UIAxis axis, ValueRange visibleRange)
			{
				// Recomputes the layout from the axis settings. visibleRange belongs to the
				// crossing axis and only decides where a zero-level axis goes.
				Offsets = Offsets.Empty;
				LabelHeight = 0;
				DisplayType = axis.m_displayType;

				if (AxisDisplay.Hidden == DisplayType)
				{
					AxisSize = 0;
					return;
				}

				AxisSize = axis.m_axisSize;
				// The AxisSize property works as follows here: 0 hides the axis, a negative value
				// (the default -1) measures it, and a positive value fixes its thickness.
				if (0 == AxisSize)
				{
					DisplayType = AxisDisplay.Hidden;
					return;
				}

				AxisLabelDisplay labelType = axis.m_labels.DisplayType;
				// The label size comes from the grid helper built in CalculateVisualization, so
				// Set has to run after it.
				int nLabelSize = axis.m_axisGridHelper.m_labelSize;

				int backgroundWidth = UIBrushBase.GetBorderThickness(axis.m_chart.m_chartAreaBackground);
				int nLabelOffset = 0, nTickMarkOffset = 0;
				// A zero-level axis whose crossing range never reaches zero moves to an edge: all
				// values at or above 0 put it on the near side, all at or below 0 on the farther
				// side.
				if (visibleRange.m_min >= 0)
				{
					if (DisplayType == AxisDisplay.OnZeroLevel) DisplayType = AxisDisplay.OnNearSide;
				}
				else if (visibleRange.m_max <= 0)
				{
					if (DisplayType == AxisDisplay.OnZeroLevel) DisplayType = AxisDisplay.OnFartherSide;
				}
				// Labels placed next to an axis that sits on an edge are treated as labels on that
				// edge.
				if (labelType == AxisLabelDisplay.NextToAxis)
				{
					if (DisplayType == AxisDisplay.OnNearSide) labelType = AxisLabelDisplay.NearChartSide;
					else if (DisplayType == AxisDisplay.OnFartherSide) labelType = AxisLabelDisplay.FatherChartSide;
				}

				// Hidden labels take no space; visible ones also reserve their font height and
				// distance from the axis.
				if (labelType == AxisLabelDisplay.Invisible) nLabelSize = 0;
				else if (nLabelSize > 0)
				{
					LabelHeight = axis.m_labels.FontHeight;
					nLabelSize += axis.m_labels.m_distanceFromAxis;
					if (labelType == AxisLabelDisplay.FatherChartSide) Offsets.Farther = nLabelSize;
					else if (labelType == AxisLabelDisplay.NearChartSide) Offsets.Near = nLabelSize;
					else if (labelType == AxisLabelDisplay.NextToAxis)
					{
						// Labels next to an axis on the zero level reserve no edge offset; their
						// size goes into the axis thickness further down.
						if (DisplayType == AxisDisplay.OnFartherSide) Offsets.Farther = nLabelSize;
						else if (DisplayType == AxisDisplay.OnNearSide) Offsets.Near = nLabelSize;
						else nLabelOffset = nLabelSize;
					}
				}

				if (axis.m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					// Mark thickness is the longer of the major and, when drawn, the minor marks,
					// plus the pen width. Lengths 4 and 2 with a 1 px pen give 5: inside marks
					// reserve all 5, crossing marks 2, and any other type only the pen width.
					int nSize = axis.m_tickmarks.m_displayType == MarksDisplay.MajorAndMinors ? axis.m_tickmarks.m_minorLength : 0;
					nSize = Math.Max(axis.m_tickmarks.m_length, nSize) + (int)axis.m_linePen.Width;

					if (axis.m_tickmarks.m_type == MarksType.Inside)
					{
						nTickMarkOffset = nSize;
					}
					else if (axis.m_tickmarks.m_type == MarksType.Cross)
					{
						nTickMarkOffset = nSize / 2;
					}
					else
					{
						nTickMarkOffset = (int)axis.m_linePen.Width;
					}
				}

				// A fixed AxisSize replaces the measured total. Otherwise the title, the larger of
				// the background border and the mark offset, the padding and the scroller are
				// added to the label size already held in the offset.
				if (AxisDisplay.OnNearSide == DisplayType)
				{
					if (AxisSize > 0) Offsets.Near = AxisSize + ScrollerSize;
					else Offsets.Near += axis.m_title.TitleOffset() + Math.Max(backgroundWidth, nTickMarkOffset) + axis.m_padding + ScrollerSize;
					// AxisSize is then stored without the scroller, so Size can add it back.
					AxisSize = Offsets.Near - ScrollerSize;
				}
				else if (AxisDisplay.OnFartherSide == DisplayType)
				{
					if (AxisSize > 0) Offsets.Farther = AxisSize + ScrollerSize;
					else Offsets.Farther += axis.m_title.TitleOffset() + Math.Max(backgroundWidth, nTickMarkOffset) + axis.m_padding + ScrollerSize;
					AxisSize = Offsets.Farther - ScrollerSize;
				}
				else
				{
					// An axis on the zero level gets a thickness but reserves no edge offset.
					nLabelSize = nLabelOffset + axis.m_title.TitleOffset() + axis.m_padding + nTickMarkOffset;
					AxisSize = nLabelSize;
				}
			}

			/// <exclude/>
			public int Size
			{
				// Full thickness beside the chart area, scroller included; Invalidate and the draw
				// methods use it.
				get { return AxisSize + ScrollerSize; }
			}
		}
		#endregion

		#region fields

		/// <exclude/>
		internal int m_axisPosition;
		/// <exclude/>
		internal int m_axisPosition0;

		/// <exclude/>
		internal AxisGridHelper m_axisGridHelper;

		/// <exclude/>
		internal AxisInternalFlags m_defaultFlags = AxisInternalFlags.ShowCrossValue;
		/// <summary>
		/// Backing value of AxisSize: -1 measures, 0 hides, a positive value fixes pixels (see
		/// SizeHelper.Set).
		/// </summary>
		private int m_axisSize = -1;
		private string m_labelFormat;
		/// <summary>
		/// Upper end of the initial total range: 20 for argument axes and 100 for value axes after
		/// construction. ShouldSerializeTotalRange compares against it.
		/// </summary>
		private int DefaultRangeMax = 20;
		/// <summary>
		/// Drawing pen of the axis line; its width also feeds the tickmark offset in
		/// SizeHelper.Set.
		/// </summary>
		internal Pen m_linePen = new Pen(Color.DarkGray);
		internal AxisDisplay m_displayType = AxisDisplay.OnNearSide;
		private int m_padding;
		/// <summary>
		/// Fraction by which ZoomIn and ZoomOut change the zoom factor.
		/// </summary>
		private double m_zoomStep = 0.1;
		/// <summary>
		/// Any value at or below 0 is read as fit-to-chart by GetActualZoom and SetZoom.
		/// </summary>
		private double m_zoomFactor = -1;
		/// <summary>
		/// Overhang amount: a percentage of the range for PercentageOfRange, otherwise a count of
		/// measurement units.
		/// </summary>
		private double m_autoRangeOverhang = 5;
		private OverhangType m_overhangType = OverhangType.AlignedToGrid;
		/// <summary>
		/// Cap in pixels per point, enforced by PointSpacing and GetActualZoom.
		/// </summary>
		private int m_maxPointSpacing = 30;
		/// <exclude/>
		internal AxisInternalFlags m_flags;

		/// <exclude/>
		internal UIChart m_chart;
		/// <exclude/>
		internal StripCollection m_strips;
		/// <exclude/>
		internal LevelCollection m_levels;
		/// <exclude/>
		internal Series m_series;
		private DateTimeOptions m_dateTimeOptions;
		private NumericOptions m_numericOptions;
		private Tickmarks m_tickmarks;
		private AxisLabels m_labels;
		private AxisTitle m_title;
		private Grids m_grids;
		/// <summary>
		/// Created lazily by the Scroller property.
		/// </summary>
		private UIChartScrollBar m_scroller;
		private RangeMode m_rangeMode;
		/// <exclude/>
		protected ValueRange m_totalRange;
		/// <summary>
		/// Explicit grid spacing; 0 or less selects automatic spacing.
		/// </summary>
		private double m_gridSpacing;
		/// <summary>
		/// Pixels per point that the last grid calculation was based on.
		/// </summary>
		private double m_gridPointSpacing;
		
		/// <exclude/>
		internal int m_pointSpacing = 1;

		/// <exclude/>
		internal int m_crossMousePosition = -1;
		/// <exclude/>
		internal double m_crossValue = double.NaN;
		/// <exclude/>
		internal float m_crossLineRelativePosition = 0.5f; // 0.5 means in the middle of the chart, 1 means on right side


		#endregion	

		/// <exclude/>
		internal double m_actualGridSpacing;

		/// <summary>
		/// A single static brush shared by all axes that have no chart.
		/// </summary>
		private static SolidBrush m_defaultForeBrush = new SolidBrush(Color.Black);

		/// <exclude/>
		internal SolidBrush DefaultForeBrush()
		{
			// The chart's current fore brush is preferred; the static black brush covers an axis
			// without a chart.
			if (m_chart != null) return m_chart.ActualDrawObjects.ForeBrush;
			return m_defaultForeBrush;
		}

		#region constructors

		/// <exclude/>
		internal UIAxis(UIChart chart, UIStyle style, bool bArgumentAxis, bool bSecondaryY)
		{
			// Sets defaults that depend on the axis kind: argument axes get 15 px points,
			// scrolling, zooming, no overhang and plain auto range; value axes get 1 px points and
			// overhang aligned to the grid. Secondary value axes start hidden and without a grid.
			m_chart = chart;

			m_labels = new AxisLabels(this);
			m_title = new AxisTitle(this , !bArgumentAxis);
			m_numericOptions = new NumericOptions();
			// NumericOptions changes are forwarded through OnChartPropertyChangedEvent; Dispose
			// removes this handler.
			m_numericOptions.PropertyChanged += new ChartPropertyChangedHandler(OnChartPropertyChangedEvent);
			m_dateTimeOptions = new DateTimeOptions(this);
			m_visibleRange = m_totalRange;
			m_flags |= AxisInternalFlags.ZoomToFit;

			if(bArgumentAxis)
			{
				DefaultRangeMax = 20;
				m_pointSpacing = 15;
				// The second argument is kept by Tickmarks as its default length, which
				// ResetTickmarks reads back.
				m_tickmarks = new Tickmarks(this, 1);
				m_grids = new Grids(this, MarksDisplay.MajorOnly);

				m_overhangType = OverhangType.NoOverhang;
				m_rangeMode = RangeMode.AutoRange;

				m_defaultFlags = AxisInternalFlags.EnableScrolling | AxisInternalFlags.EnableZooming | AxisInternalFlags.IsArgumentAxis |
					AxisInternalFlags.IsHorizontal | AxisInternalFlags.ZoomToFit | AxisInternalFlags.ShowCrossValue;
			}
			else
			{
				m_tickmarks = new Tickmarks(this, 4);
				if (bSecondaryY)
				{
					m_defaultFlags = AxisInternalFlags.ZoomToFit | AxisInternalFlags.IsSecondary;
					m_displayType = AxisDisplay.Hidden;
					m_grids = new Grids(this, MarksDisplay.Hidden);
				}
				else
				{
					m_defaultFlags = AxisInternalFlags.ZoomToFit | AxisInternalFlags.ShowCrossValue;
					m_grids = new Grids(this, MarksDisplay.MajorOnly);
				}
				DefaultRangeMax = 100;
				m_pointSpacing = 1;
			    m_overhangType = OverhangType.AlignedToGrid;
				m_rangeMode = RangeMode.AutoRangeWithOverhang;
			}
			// Every default flag set above includes ZoomToFit, so fit mode survives this
			// assignment.
			m_flags = m_defaultFlags;
			
			// The initial total range runs from 0 to DefaultRangeMax.
			m_totalRange = new ValueRange(0, DefaultRangeMax);			
		}

		/// <exclude/>		
		public virtual void Dispose()
		{
			// Handlers are removed before the objects are released. Each disposal is null-checked
			// and each field is nulled, so a second call finds nothing left to release.
			if (m_numericOptions != null) m_numericOptions.PropertyChanged -= new ChartPropertyChangedHandler(OnChartPropertyChangedEvent);
			if (null != m_linePen) m_linePen.Dispose();
			m_linePen = null;

			if (null != m_tickmarks) m_tickmarks.Dispose();
			m_tickmarks = null;

			if (null != m_labels) m_labels.Dispose();
			m_labels = null;

			m_title = null;

			if (null != m_grids) m_grids.Dispose();
			m_grids = null;

			if (null != m_levels) m_levels.Dispose();
			m_levels = null;

			if (null != m_strips) m_strips.Dispose();
			m_strips = null;

			if (null != m_scroller)
			{
				m_scroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
				m_scroller.Dispose();
			}
			m_scroller = null;
		}
		#endregion

		#region properties

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisTitle Title
		{
			get { return m_title; }
		}
		/// <exclude/>
		public void ResetTitle()
		{
			m_title.Reset();
			// Repaints the whole chart after the title returns to its defaults.
			m_chart.Invalidate();
		}

		/// <exclude/>
		internal void OnFontChanged()
		{
			// Zeroed font heights force the labels and title to be measured again; SizeChange then
			// rearranges the chart.
			m_labels.m_fontHeight = m_title.m_fontHeight = 0;
			OnPropertyChanged(PropertyChangedFlags.SizeChange, "Font");
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Series Series
		{
			get { return m_series; }
		}

		/// <exclude/>
		[DefaultValueAttribute("DarkGray")]
		[XmlAttribute]
		public Color Color
		{
			get { return m_linePen.Color; }
			set 
			{
				// Only a real color change raises ViewChange.
				if (m_linePen.Color != value)
				{
					m_linePen.Color = value;
					OnPropertyChanged( PropertyChangedFlags.ViewChange, "Color");
				}
			}
		}

		/// <exclude/>
		[DefaultValueAttribute(1f)]
		[XmlAttribute]
		public float Thickness
		{
			get { return m_linePen.Width; }
			set 
			{
				if (m_linePen.Width != value)
				{
					// The pen width also sets the reserved mark offset, so LayoutChange is added
					// when the pen's width really changed after assignment.
					float size = m_linePen.Width;
					m_linePen.Width = value;  
					OnPropertyChanged(size != m_linePen.Width ? (PropertyChangedFlags.ViewChange | PropertyChangedFlags.LayoutChange) : PropertyChangedFlags.ViewChange,  "Thickness");
				}
			}
		}

		/// <exclude/>
		public DateTimeOptions DateTimeOptions
		{
			get { return m_dateTimeOptions; }
		}
		/// <exclude/>
		public NumericOptions NumericOptions
		{
			get { return m_numericOptions; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsVisible
		{
			// Hidden is the only display type that makes the axis invisible.
			get { return m_displayType != AxisDisplay.Hidden; }
		}

		/// <exclude/>
		[DefaultValueAttribute(AxisDisplay.OnNearSide)]
		[XmlAttribute]
		public AxisDisplay DisplayType
		{
			get { return m_displayType; }
			set 
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "DisplayType");
				}
			}
		}

		/// <exclude/>
		[DefaultValueAttribute(-1)]
		[XmlAttribute]
		public int AxisSize
		{
			get { return m_axisSize; }
			set 
			{
				if (m_axisSize != value)
				{
					m_axisSize = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "AxisSize");
				}
			}
		}

		/// <exclude/>
		[DefaultValueAttribute(0)]
		[XmlAttribute]
		public int Padding
		{
			get { return m_padding; }
			set 
			{
				if (m_padding != value)
				{
					m_padding = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "Padding");
				}
			}
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool IsHorizontal { get{ return 0 != (m_flags & AxisInternalFlags.IsHorizontal); } }

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsArgumentAxis { get { return AxisInternalFlags.IsArgumentAxis == (m_flags & AxisInternalFlags.IsArgumentAxis); } }

		/// <summary>
		/// Spacing between points. Equals to Measurement Unit.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MeasurementUnit
		{
			// Computed lazily; an unset unit (0 or less) triggers CalculateMeasurementUnit, which
			// may also round the total range to the new unit.
			get { if (m_measurementUnit <= 0) m_measurementUnit = CalculateMeasurementUnit(); return m_measurementUnit; }
		}

		/// <exclude/>
		[Renvaren.UIElements.Design.FilterElementAttribute("Renvaren.UIElements.Design.FilterUIChartScrollBar")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIChartScrollBar Scroller
		{
			get
			{
				// On first access the scroller is created through the virtual OnCreateScroller,
				// wired to OnScrollPositionChanged and registered with the chart.
				if (m_scroller == null)
				{
					m_scroller = OnCreateScroller();
					m_scroller.ScrollPositionChanged += new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
					m_scroller.RegisterAsTemplate(m_chart);
				}
				return m_scroller;
			}
		}
		/// <summary>
		/// The scroller is serialized only once it exists.
		/// </summary>
		private bool ShouldSerializeScroller() { return (m_scroller != null); }

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ScrollerIsVisible
		{
			// True only when the scroller exists, space was reserved for it in the last layout and
			// the scroller itself is visible.
			get { return m_scroller != null && m_sizes.ScrollerSize > 0 && m_scroller.Visible; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RangeInPixels
		{
			get
			{
				double measUnit = MeasurementUnit;
				// The total range in pixels at the current zoom, with half a point added: 100
				// units at zoom 1 and 15 px per point give (0.5 + 100) * 15 = 1507.
				return (int)((0.5 + m_totalRange.Range/measUnit) * (m_zoomFactor * m_pointSpacing));
			}
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RangeInPoints
		{
			get
			{
				double measUnit = MeasurementUnit;
				// The total range in points, rounded to the nearest whole point.
				return (int)(0.5 + m_totalRange.Range/measUnit);
			}
		}

		/// <summary>
		/// Pixel offset of the visible start from the total minimum, set by Set and by
		/// ScrollPosition.
		/// </summary>
		internal int m_scrollPos;

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollPosition
		{
			// Converts the pixel offset into points: 150 px at 15 px per point is position 10.
			get { return (int)(m_scrollPos/(m_zoomFactor * m_pointSpacing)); }
			set
			{
				// Negative positions are clamped to 0. Position 10 at zoom 1 and 15 px per point
				// stores 150 px; with unit 1 the scale is 15, so the visible start becomes total
				// minimum + 10.
				if (value < 0) value = 0;
				if (ScrollPosition != value)
				{
					double pointSpacing = ActualPointSpacing;
					double measurementUnit = m_measurementUnit ;
					double scale = pointSpacing/measurementUnit;

					m_scrollPos = (int)(value * (m_zoomFactor * m_pointSpacing));
					// Both ends are set to the new start. CalculateVisibleRange rebuilds the
					// window from m_min.
					m_visibleRange.m_min = m_visibleRange.m_max = ((double)m_scrollPos)/scale + m_totalRange.m_min;
					InvalidateChart();
				}
			}
		}


		/// <exclude/>
		[XmlAttribute]
		public bool EnableScrolling
		{
			// True only when the EnableScrolling bit is set.
			get { return (m_flags & AxisInternalFlags.EnableScrolling) == AxisInternalFlags.EnableScrolling; }
			set
			{
				if (SetFlag(AxisInternalFlags.EnableScrolling, value))
				{
					OnPropertyChanged( PropertyChangedFlags.ViewChange , "EnableScrolling");
				}
			}
		}
		/// <summary>
		/// Serialized when the NoScroll bit differs between the default and current flags.
		/// </summary>
		private bool ShouldSerializeEnableScrolling() { return ((m_defaultFlags & AxisInternalFlags.NoScroll) != (m_flags & AxisInternalFlags.NoScroll)); }

		/// <exclude/>
		[XmlAttribute]
		public bool EnableZooming
		{
			get { return (m_flags & AxisInternalFlags.EnableZooming) == AxisInternalFlags.EnableZooming; }
			set
			{
				if (SetFlag(AxisInternalFlags.EnableZooming, value))
				{
					OnPropertyChanged( PropertyChangedFlags.ViewChange , "EnableZooming");
				}
			}
		}
		/// <summary>
		/// Uses the same NoScroll comparison as EnableScrolling.
		/// </summary>
		private bool ShouldSerializeEnableZooming() { return ((m_defaultFlags & AxisInternalFlags.NoScroll) != (m_flags & AxisInternalFlags.NoScroll)); }

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double ActualZoom { get { return GetActualZoom(m_totalRange.Range); } }

		/// <summary>
		/// Scaling factor. If set to less then zero then ZoomToFit property is set to true.
		/// </summary>
		[XmlAttribute]
		public double ZoomFactor
		{
			// Returns the stored factor, which in fit mode is whatever SetZoom last calculated.
			get { return m_zoomFactor; }
			set
			{
				// Negative values switch fit mode on, unless it is already on.
				if (value < 0)
				{
					if (!ZoomToFit)
					{
						m_flags |= AxisInternalFlags.ZoomToFit;
						SetZoom(-1);
					}
				}
				else if (value != m_zoomFactor || ZoomToFit)
				{
					// An explicit value clears fit mode, so even a value equal to the stored
					// factor leaves fit mode.
					m_flags &= (~AxisInternalFlags.ZoomToFit);
					SetZoom(value);
				}
			}
		}
		private bool ShouldSerializeZoomFactor()
		{
			// Reading this has a side effect: a negative stored factor turns fit mode on. The
			// factor is written only when fit mode is off.
			if (m_zoomFactor < 0) m_flags |= AxisInternalFlags.ZoomToFit;
			return 0 == (m_flags & AxisInternalFlags.ZoomToFit);
		}

		/// <exclude/>
		[XmlAttribute]
		[DefaultValue(0.1)]
		public double ZoomStep
		{
			get { return m_zoomStep; }
			set 
			{
				// Only a real change notifies.
				if (m_zoomStep != value)
				{
					m_zoomStep = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange , "ZoomStep");
				}
			}
		}

		/// <exclude/>
		public void ZoomIn()
		{
			// Scales the factor by 1 + ZoomStep, then snaps it to whole pixels per point. Zoom 1,
			// step 0.1 and 15 px give 16.5 + 0.5, so 17 px and zoom 17/15. If snapping lands back
			// on the current zoom, one more pixel is added so the view always grows. With 1 px
			// points the rounded count is 1 and the unsnapped factor is used.
			double newZoom = m_zoomFactor * (1.0 + m_zoomStep);

			int n = (int)(newZoom * m_pointSpacing + 0.5);
			if (n > 1)
			{
				newZoom = (double)(n) / (double)(m_pointSpacing);
				if (m_zoomFactor == newZoom)
				{
					n++;
					newZoom = (double)(n) / (double)(m_pointSpacing);
				}
			}

			m_flags &= (~AxisInternalFlags.ZoomToFit);
			SetZoom(newZoom);
		}
		/// <exclude/>
		public void ZoomOut()
		{
			// Zooms out by ZoomStep but never below the fit factor except in small steps.
			double newZoom = m_zoomFactor * (1.0 - m_zoomStep);
			double zoomToFit = CalculateZoomToFit();

			// Factors are compared in thousandths. At or below fit, the zoom drops by a tenth of
			// the fit factor instead of the percentage step.
			if ((int)(m_zoomFactor * 1000) <= (int)(zoomToFit * 1000))
			{
				m_flags &= (~AxisInternalFlags.ZoomToFit);
				SetZoom(m_zoomFactor - zoomToFit / 10);
			}
			else
			{
				// A step that would pass below fit lands on fit mode, since SetZoom treats -1 as
				// fit.
				if (newZoom < zoomToFit) SetZoom(-1);
				else
				{
					// Snaps to whole pixels per point; if rounding returns the current zoom, one
					// pixel less is used so the view always shrinks.
					int n = (int)(newZoom * m_pointSpacing + 0.5);
					if (n > 1)
					{
						newZoom = (double)(n) / (double)(m_pointSpacing);
						if (m_zoomFactor == newZoom)
						{
							n--;
							newZoom = (double)(n) / (double)(m_pointSpacing);
						}
					}

					m_flags &= (~AxisInternalFlags.ZoomToFit);
					SetZoom(newZoom);
				}
			}		
		}

		/// <exclude/>
		[XmlAttribute]
		public bool ZoomToFit
		{
			get { return AxisInternalFlags.ZoomToFit == (m_flags & AxisInternalFlags.ZoomToFit); }
			set
			{
				// Only a real flag change acts; turning fit off restarts at zoom 1.
				if (SetFlag(AxisInternalFlags.ZoomToFit, value))
				{
					if (value) SetZoom(-1);
					else SetZoom(1);
				}
			}
		}
		/// <summary>
		/// Serialized only when fit mode is off.
		/// </summary>
		private bool ShouldSerializeZoomToFit() { return !ZoomToFit; }

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisLabels Labels
		{
			get { return m_labels; }
		}
		/// <exclude/>
		public void ResetLabels()
		{
			// The old labels are disposed and replaced by a default set, then the chart repaints.
			m_labels.Dispose();
			m_labels = new AxisLabels(this);
			m_chart.Invalidate();
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Tickmarks Tickmarks
		{
			get { return m_tickmarks; }
		}
		/// <exclude/>
		public void ResetTickmarks()
		{
			// The default mark length is read before disposal and reused for the new set.
			int defaultLength = m_tickmarks.m_defaultLength;
			m_tickmarks.Dispose();
			m_tickmarks = new Tickmarks(this, defaultLength);
			m_chart.Invalidate();
		}


		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Grids Grids
		{
			get { return m_grids; }
		}
		/// <exclude/>
		public void ResetGrids()
		{
			// The default grid display is kept across the rebuild.
			MarksDisplay defaultGrid = m_grids.m_defaultDisplayType;
			m_grids.Dispose();
			m_grids = new Grids(this, defaultGrid);
			m_chart.Invalidate();
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LevelCollection Levels
		{
			get
			{
				// Created on first access; ResetLevels disposes and nulls it, so it is recreated
				// empty the next time it is read.
				if (null == m_levels) m_levels = new LevelCollection(this);
				return m_levels;
			}
		}
		/// <exclude/>
		public void ResetLevels()
		{
			// Resetting only acts when levels exist, and repaints only with a chart.
			if (null != m_levels)
			{
				m_levels.Dispose();
				m_levels = null;
				if (null != m_chart) m_chart.Invalidate();
			}
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StripCollection Strips
		{
			get
			{
				// Lazily created, like Levels.
				if (null == m_strips) m_strips = new StripCollection(this);
				return m_strips;
			}
		}
		/// <exclude/>
		public void ResetStrips()
		{
			// Same pattern as ResetLevels.
			if (null != m_strips)
			{
				m_strips.Dispose();
				m_strips = null;
				if (null != m_chart) m_chart.Invalidate();
			}
		}

		/// <exclude/>
		[XmlAttribute]
		public RangeMode RangeMode
		{
			get { return m_rangeMode; }
			set 
			{ 
				// ScaleTypeChange lets OnPropertyChanged reload the total range of an argument
				// axis from its series.
				if (m_rangeMode != value)
				{
					m_rangeMode = value;
					ResetActualFormat();
					OnPropertyChanged( PropertyChangedFlags.ScaleTypeChange , "AutoRangeMode");
				}
			}
		}
		/// <summary>
		/// The default is AutoRange for argument axes and AutoRangeWithOverhang for value axes.
		/// </summary>
		private bool ShouldSerializeRangeMode() { return m_rangeMode != (IsArgumentAxis ? RangeMode.AutoRange : RangeMode.AutoRangeWithOverhang); }

		/// <exclude/>
		[XmlAttribute]
		public ValueRange TotalRange
		{
			get { return m_totalRange; }
			set
			{
				// A positive range switches to FixedRange. A reversed range is collapsed to a
				// point, which SetTotalRange ignores, so nothing changes.
				if (value.Range > 0) m_rangeMode = RangeMode.FixedRange;
				else if (value.Range < 0)
				{
					value.m_max = value.m_min;
				}
				SetTotalRange(value);
			}
		}
		/// <exclude/>
		internal void SetTotalRange(ValueRange range)
		{
			// Acts only on positive spans. The range is adjusted by ValidateTotalRange first, and
			// the format is reset only when the result differs.
			if (range.Range > 0)
			{
				ValidateTotalRange(ref range);
				if (m_totalRange != range)
				{
					ResetActualFormat();
					m_totalRange = range;
					// A visible start outside the new total range is moved to its minimum.
					if (m_visibleRange.m_min < m_totalRange.m_min || m_visibleRange.m_min > m_totalRange.m_max)
					{
						m_visibleRange.m_min = m_totalRange.m_min;
					}
					m_visibleRange.m_min = m_visibleRange.m_max;
					OnTotalRangeChanged(m_totalRange);
					InvalidateChart();
				}
			}
		}
		private bool ShouldSerializeTotalRange()
		{
			// Written only for FixedRange axes whose range differs from 0 to DefaultRangeMax.
			if (m_rangeMode != RangeMode.FixedRange) return false;
			return m_totalRange.m_min != 0 || m_totalRange.m_max != DefaultRangeMax;
		}

		/// <exclude/>
		[XmlAttribute]
		[DefaultValueAttribute(5d)]
		public double AutoRangeOverhang
		{
			get { return m_autoRangeOverhang; }
			set 
			{
				if (m_autoRangeOverhang != value)
				{
					m_autoRangeOverhang = value;
					// The >= comparison relies on the enum order also used in ValidateTotalRange:
					// only overhang modes react to the overhang amount.
					if (m_rangeMode >= RangeMode.AutoRangeWithOverhang) OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange , "AutoRangeOverhang");
				}
			}
		}

		/// <exclude/>
		[XmlAttribute]
		public OverhangType OverhangType
		{
			get { return m_overhangType; }
			set 
			{
				if (m_overhangType != value)
				{
					m_overhangType = value;
					// Same rule as AutoRangeOverhang.
					if (m_rangeMode >= RangeMode.AutoRangeWithOverhang) OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange , "OverhangType" );
				}
			}
		}
		private bool ShouldSerializeOverhangType()
		{
			// The default is NoOverhang for argument axes and AlignedToGrid for value axes.
			if (IsArgumentAxis) return m_overhangType != OverhangType.NoOverhang;
			return m_overhangType != OverhangType.AlignedToGrid;
		}

		/// <exclude/>
		[DefaultValueAttribute(0d)]
		[XmlAttribute]
		public double GridSpacing
		{
			get { return m_gridSpacing; }
			set 
			{
				if (m_gridSpacing != value)
				{
					m_gridSpacing = value;
					// Label precision follows the decimal places of the explicit spacing.
					m_numericOptions.m_gridPrecision = m_numericOptions.GetDecimalPlaces(value);
					OnPropertyChanged( PropertyChangedFlags.GridSpaceChange ,  "GridSpacing");
				}
			}
		}

		/// <exclude/>
		[XmlAttribute]
		public int PointSpacing
		{
			get { return m_pointSpacing; }
			set 
			{
				// Clamped to the range 1 to MaxPointSpacing; grid spacing is recalculated after a
				// change.
				if (value < 1) value = 1;
				if (value > m_maxPointSpacing) value = m_maxPointSpacing;

				if (m_pointSpacing != value)
				{
					m_pointSpacing = value;
					m_actualGridSpacing = 0;
					OnPropertyChanged( PropertyChangedFlags.ScaleChange ,  "PointSpacing");
				}
			}
		}
		private bool ShouldSerializePointSpacing()
		{
			int spacing = IsArgumentAxis ? 15 : 1;
			// The default is compared after DPI scaling: 15 for argument axes and 1 for value
			// axes.
			return m_pointSpacing != Constants.DPIScaleX(spacing);
		}

		/// <summary>
		/// Maximum spacing between points in pixels
		/// </summary>
		[XmlAttribute]
		[DefaultValueAttribute(30)]
		public int MaxPointSpacing
		{
			get { return m_maxPointSpacing; }
			set 
			{ 
				if (m_maxPointSpacing != value)
				{
					m_maxPointSpacing = value;
					// Lowering the cap also lowers the current point spacing.
					if (m_pointSpacing > m_maxPointSpacing) m_pointSpacing = m_maxPointSpacing;
					m_actualGridSpacing = 0;
					OnPropertyChanged( PropertyChangedFlags.ScaleChange ,  "MaxPointSpacing");
					InvalidateChart();
				}
			}
		}

		/// <exclude/>
		internal double CalculateVisiblePoints { get { return m_sizes.Length / ActualPointSpacing; } }
		/// <summary>
		/// Value as left or top side of ChartArea. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double FirstVisibleValue
		{
			get { return m_visibleRange.m_min; }
			set
			{
				// Clamps the start to the total minimum and to the last start that still fills the
				// view. Total 0 to 100 with 39.93 visible points of unit 1 truncates to 39, so the
				// latest start is 61. Values in between are passed through ValueRange.Validate.
				if (value < m_totalRange.m_min) value = m_totalRange.m_min;
				else
				{
					double margin = m_totalRange.m_max - (uint)CalculateVisiblePoints * MeasurementUnit;
					if (value > margin ) value = margin;
					else value = m_totalRange.Validate(value, m_measurementUnit);
				}

				if (m_visibleRange.m_min != value)
				{
					// The change is applied by the chart rather than by writing m_visibleRange
					// here.
					m_chart.SetVisibleArgumentRange(value);
				}
			}
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ActualRangeInPoints
		{
			get
			{
				double measUnit = MeasurementUnit;
				// Visible span in points, rounded.
				return (int)(0.5 + m_visibleRange.Range/measUnit); 
			}
		}
		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ActualGridInPoints
		{
			get
			{
				double measUnit = MeasurementUnit;
				// Grid spacing in points, rounded: a grid of 5 with unit 0.5 is 10 points.
				return (int)(0.5 + m_actualGridSpacing/measUnit); 
			}
		}

		/// <exclude/>
		internal protected double ActualGridSpacing
		{
			get { return m_actualGridSpacing; }
		}

		/// <exclude/>
		public int ValueToPoints(double value)
		{
			double measUnit = MeasurementUnit;
			// Whole units from the total minimum, rounded: minimum 0, unit 0.5 and value 3.3 give
			// 6.6 + 0.5, so 7. PointsToValue(7) returns 3.5, so the two are not exact inverses.
			return (int)(0.5 + (value - m_totalRange.m_min)/measUnit);
		}
		/// <exclude/>
		public double PointsToValue(int points)
		{
			double measUnit = MeasurementUnit;
			return m_totalRange.m_min + measUnit * points;
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double CrossLineValue
		{
			get
			{
				// Without PreferCrossVal the line sits at the relative position within the visible
				// range; with the flag but no value it sits in the middle; otherwise the stored
				// value is used. All results pass through AlignValue.
				if ((m_defaultFlags & AxisInternalFlags.PreferCrossVal) != AxisInternalFlags.PreferCrossVal)
				{
					return AlignValue(m_visibleRange.m_min + m_visibleRange.Range * m_crossLineRelativePosition); // 0.5 means the middle
				}
				else if (double.IsNaN(m_crossValue))
				{
					return AlignValue(m_visibleRange.m_min + m_visibleRange.Range/2);
				}
				return AlignValue(m_crossValue);
			}
			set
			{
				// The value is stored first. A visible value only causes a repaint; a value inside
				// the total range but outside the view moves the view so that it is centred.
				SetCrossValue(value);
				if (null != m_chart)
				{
					if (m_visibleRange.Contains(value))
					{
						UIChartPanel chartPanel = m_chart.ChartPanel;
						if (null != chartPanel) chartPanel.Invalidate();
						else Invalidate();
					}
					else
					{
						// A value outside the total range stays stored, but the view is not moved.
						if (!m_totalRange.Contains(value)) return;
						
						ValueRange range = ValueRange.NULL;
						m_crossLineRelativePosition = 0.5f; // 0.5 means the middle of the chart
						// Only the start is chosen; the end equals it.
						range.m_min = AlignValue(m_crossValue - (m_visibleRange.Range * m_crossLineRelativePosition));
						range.m_max = range.m_min;
						VisibleRange = range;
					}
				}
			}
		}

		private void SetCrossValue(double value)
		{
			// Stores the value and switches the axis to value mode, dropping any mouse position.
			// On an argument axis in a panel, every chart's X axis gets the same value and the
			// panel repaints; on a value axis, CrossLines is told whether the primary Y axis
			// drives it.
			m_crossValue = value;
			m_defaultFlags |= AxisInternalFlags.PreferCrossVal;
			m_crossMousePosition = -1;

			if (null != m_chart)
			{
				if (IsArgumentAxis)
				{
					if (null != m_chart.ChartPanel)
					{
						UIChartPanel cp = m_chart.ChartPanel;
						for (int n = 0 ; n < cp.Charts.Count; ++n)
						{
							UIAxis xa = cp.Charts[n].AxisX;
							xa.m_crossValue = value;
							xa.m_defaultFlags |= AxisInternalFlags.PreferCrossVal;
							xa.m_crossMousePosition = -1;
						}
						cp.Invalidate();
						return;
					}
				}
				else m_chart.CrossLines.bUsePrimaryYValue = (m_defaultFlags & AxisInternalFlags.IsSecondary) == 0;
			}
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal float CrossLineRelativePosition 
		{
			get 
			{
				// In value mode the fraction is derived from the value: visible 0 to 100 with
				// cross value 25 gives 0.25. A value outside the view falls back to the stored
				// fraction.
				if ((m_defaultFlags & AxisInternalFlags.PreferCrossVal) == AxisInternalFlags.PreferCrossVal)
				{
					double crossValue = CrossLineValue;
					if (m_visibleRange.Contains(crossValue))
					{
						return (float)((crossValue - m_visibleRange.m_min) / m_visibleRange.Range);
					}
				}
				return m_crossLineRelativePosition; 
			}
			set
			{
				// Values outside 0 to 1 are ignored; a valid value switches back to relative mode.
				if (value >= 0f && value <= 1.0f)
				{
					m_defaultFlags &= ~AxisInternalFlags.PreferCrossVal;
					m_crossLineRelativePosition = value;
					m_crossMousePosition = -1;
					m_chart.CrossLines.Invalidate();
				}
			}
		}


		/// <exclude/>
		[XmlAttribute]
		public bool HighlightCrossLineValue
		{
			// Stored in the ShowCrossValue flag.
			get { return 0 != (m_flags & AxisInternalFlags.ShowCrossValue); }
			set
			{
				if (SetFlag(AxisInternalFlags.ShowCrossValue, value))
				{
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ShowCrossValue");
					Invalidate();
				}
			}
		}
		/// <exclude/>
		public void MakeValueVisible(double value, float relativePositionInChart)
		{
			// A value outside the total range sets only the relative position, which accepts only
			// 0 to 1.
			if(!m_totalRange.Contains(value))
			{
				CrossLineRelativePosition = relativePositionInChart;
				return;
			}

			SetCrossValue(value);
			if (null != m_chart)
			{
				// The view moves only when zoomed in; when the whole range is visible the value is
				// already in view.
				if (m_totalRange != m_visibleRange)
				{
					ValueRange range = ValueRange.NULL;
					// An out-of-range position falls back to the middle of the chart.
					if (relativePositionInChart < 0f || relativePositionInChart > 1.0f) m_crossLineRelativePosition = 0.5f; // 0.5 means the middle of the chart
					else m_crossLineRelativePosition = relativePositionInChart;
					range.m_min = AlignValue(m_crossValue - (m_visibleRange.Range * m_crossLineRelativePosition));
					range.m_max = range.m_min;
					VisibleRange = range;
				}
				m_chart.CrossLines.Invalidate();
			}
		}

		/// <summary>
		/// Pixel position of the current cross value.
		/// </summary>
		internal int CrossPosition	{ get { return ValueToPixelPosition(CrossLineValue); } }
		internal int CrossValueHighlightPos()
		{
			// The mouse position is returned only when it is positive, the cross value is visible
			// and highlighting is on; otherwise -1.
			if (m_crossMousePosition > 0 && m_visibleRange.Contains(CrossLineValue) && HighlightCrossLineValue)
			{
				return m_crossMousePosition;
			}
			return -1;
		}

		#endregion

		#region events
		/// <summary>
		/// Backing delegate for ZoomChanged, raised by SetZoom.
		/// </summary>
		private EventHandler m_eventZoomChanged;
		/// <exclude/>
		public event EventHandler ZoomChanged
		{
			add { m_eventZoomChanged += value; }
			remove { m_eventZoomChanged -= value; }
		}

		private void OnZoomChanged()
		{
			// Raised with empty arguments.
			if (m_eventZoomChanged != null) m_eventZoomChanged(this , new EventArgs());
		}

		/// <exclude/>
		private ChartPropertyChangedHandler m_eventPropertyChanged;
		/// <exclude/>
		public event ChartPropertyChangedHandler PropertyChanged
		{
			add { m_eventPropertyChanged += value; }
			remove { m_eventPropertyChanged -= value; }
		}
		#endregion

		#region private methods

		private void OnChartPropertyChangedEvent(object sender, ChartPropertyChangedEventArgs e)
		{
			// Forwards NumericOptions changes with their flags unchanged.
			OnPropertyChanged(e.Flags, e.PropertyName);
		}

		/// <exclude/>
		protected internal virtual void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			// Raises PropertyChanged first, then invalidates caches, then asks the chart for the
			// strongest needed update.
			if (m_eventPropertyChanged != null) m_eventPropertyChanged(this, new ChartPropertyChangedEventArgs(changeType, propertyName));

			// Unit or scale changes drop the unit, grid and format caches and add ViewChange so
			// the chart repaints.
			if ((changeType & PropertyChangedFlags.MeasurementUnitChange) == PropertyChangedFlags.MeasurementUnitChange ||
				(changeType & PropertyChangedFlags.ScaleChange) == PropertyChangedFlags.ScaleChange)
			{
				ResetActualFormat();
				m_measurementUnit = m_actualGridSpacing = 0;
				changeType |= PropertyChangedFlags.ViewChange;

				// When the series fixes its own unit (no auto unit mode) and has DateTimeOptions,
				// its unit is copied into this axis's date options.
				if (m_series != null && m_series.m_options != null && !m_series.m_options.m_autoUnitMode)
				{
					DateTimeOptions dtOpt = m_series.m_options as DateTimeOptions;
					if (dtOpt != null) this.DateTimeOptions.MeasurementUnit = dtOpt.MeasurementUnit;
				}
			}
			else if ((changeType & PropertyChangedFlags.GridSpaceChange) == PropertyChangedFlags.GridSpaceChange)
			{
				// A grid spacing change drops only the grid and format caches.
				ResetActualFormat();
				m_actualGridSpacing = 0;
				changeType |= PropertyChangedFlags.ViewChange;
			}

			// Argument axes in an automatic mode reload the total range from a non-empty series
			// when the scale type changes.
			if ((changeType & PropertyChangedFlags.ScaleTypeChange) == PropertyChangedFlags.ScaleTypeChange && IsArgumentAxis && m_rangeMode != RangeMode.FixedRange && m_series != null && m_series.Count > 0)
			{
				SetTotalRange(m_series.TotalRange);
			}


			// With layout suspended nothing is refreshed. Otherwise SizeChange rearranges the
			// chart, LayoutChange updates its layout and ViewChange only repaints.
			if (m_chart != null && !m_chart.IsLayoutSuspended)
			{
				if ((changeType & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
				{
					RearrangeChart();
				}
				else if ((changeType & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
				{
					m_chart.UpdateLayout();
				}
				else if ((changeType & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
				{
					m_chart.Invalidate();
				}
			}
		}

		private void ResetActualFormat()
		{
			// A null cached format makes LabelFormat compute a new one on its next read.
			m_labelFormat = null;
		}

		private void InvalidateChart()
		{
			if (m_chart == null) return;
			// An argument axis in a panel repaints the whole panel, since its charts share the
			// arguments; otherwise only its own chart repaints.
			if (IsArgumentAxis && (m_chart.ChartPanel != null))
			{
				m_chart.ChartPanel.Invalidate();
			}
			else m_chart.Invalidate();
		}

		internal protected string LabelFormat
		{
			get
			{
				// Precedence: the labels' explicit StringFormat, then the cached format, then the
				// series' estimate, then a date format from the series' span for string scales
				// holding DateTime items, then numeric options, then a date format from the total
				// range, and finally "0".
				string sFormat = m_labels.StringFormat;
				if (null != sFormat) return sFormat;
				if (m_labelFormat != null) return m_labelFormat;
					
				// Grid spacing is made valid first, since the format calculations may depend on
				// it.
				if(m_actualGridSpacing <= 0)
				{
					m_actualGridSpacing = CalculateActualGridSpacing(m_totalRange.Range);
				}

				ScaleType scaleType = ScaleType;
				if (m_series != null)
				{
					m_labelFormat = m_series.OnEstimateAxisLabelFormat(this);
					if (null != m_labelFormat) return m_labelFormat;

					// Only the first and last items are read, so the span in seconds is taken as
					// last minus first.
					if (scaleType == ScaleType.String && m_series.Count > 0 && (m_series[0] is DateTime))
					{
						DateTime min = (DateTime)m_series[0];
						DateTime max = (DateTime)m_series[m_series.Count - 1];
						return m_labelFormat = Helper.CalculateDateTimeFormat((max - min).TotalSeconds);
					}
				}

				if (scaleType == ScaleType.Numeric)
				{
					m_labelFormat = m_numericOptions.CalculateFormat();
				}
				else if (scaleType == ScaleType.DateTime)
				{
					m_labelFormat = Helper.CalculateDateTimeFormat(TotalRange.Range);
				}
				else m_labelFormat = "0";

				return m_labelFormat;
			}
		}

		/// <summary>
		/// Works out the grid spacing in value units for the current scale type and records the
		/// pixels per point it was based on. A changed result also clears the cached label format.
		/// </summary>
		double CalculateActualGridSpacing(double tRange)
		{
			ScaleType scaleType = ScaleType;
			double actualGrid;
			double zoom = GetActualZoom(tRange);
			// zoom times point spacing gives pixels per point at this range;
			// CalculateVisualization compares against it later.
			m_gridPointSpacing = zoom * m_pointSpacing;

			if (ScaleType.Numeric == scaleType)
			{
				actualGrid = CalculateNumericGridSpacing();
			}
			else if (ScaleType.DateTime == scaleType)
			{
				actualGrid = CalculatedateDateTimeGridSpacing();
			}
			else
			{
				// for strings and others
				actualGrid = m_gridSpacing;
				// With two or more minor marks, string scales fit about 50 px per label, rounded
				// down to a multiple of the minor count. At 6 px per point and 4 minors: 50.5 / 6
				// = 8, then 8 / 4 = 2, so 8. At 20 px per point the count drops to 0 and the minor
				// count, 4, is used.
				if (m_gridSpacing <= 0)
				{
					if (m_tickmarks.m_minorCount <= 1) actualGrid = 1;
					else
					{
						// maxLabels is ~50 for the whole axis [30 for label +20 for spacing]
						int minorTickMarksCount = (int)(50.5 / m_gridPointSpacing);
						minorTickMarksCount /= m_tickmarks.m_minorCount;     

						actualGrid = minorTickMarksCount * m_tickmarks.m_minorCount;
						if (actualGrid <= 0) actualGrid = m_tickmarks.m_minorCount;
					}
				}
			}

			// Only an actual change resets the format.
			if (actualGrid != m_actualGridSpacing)
			{
				m_actualGridSpacing = actualGrid;
				ResetActualFormat();
			}
			return actualGrid;
		}

		internal void OnLayoutResumed()
		{
			// Dropping the caches forces the unit, grid and format to be recalculated after a
			// suspended layout.
			m_measurementUnit = m_actualGridSpacing = 0;
			ResetActualFormat();
		}

		internal double CalculatedateDateTimeGridSpacing()
		{
			// DateTimeOptions.GridSpacing, truncated to uint, takes precedence over the axis's own
			// GridSpacing; automatic spacing follows when both are 0 or less.
			double actualGrid = (uint)m_dateTimeOptions.GridSpacing;
			if (actualGrid <= 0) actualGrid = m_gridSpacing;

			if (actualGrid <= 0)
			{ // auto grid
				int i;
				int tickMarksCount = 0;
				uint[] units = m_dateTimeUnits;
 
				// Pixels per second, so multiplying it by a candidate unit's seconds gives that
				// unit's width in pixels.
				double labelPoints = m_gridPointSpacing / m_measurementUnit;
	
				double    maxLabelPointsSpacing = Constants.DPIScaleX(100);
				// Scans the candidate units from largest to smallest and stops at the first that
				// is narrower than the DPI-scaled 100 px, or at the first not larger than the
				// measurement unit.
				for (i = units.Length - 1; i >= 0; i--)
				{
					actualGrid = units[i];
					double n = labelPoints * actualGrid;
					// A candidate no larger than the measurement unit is too fine, so the next
					// larger unit is used when there is one.
					if (m_measurementUnit >= actualGrid)
					{
						if (i < units.Length - 1) i++;
						actualGrid = units[i];
						tickMarksCount = (int)(actualGrid/m_dateTimeMinors[i]);
						break;
					}
					else if (n < maxLabelPointsSpacing)
					{
						// A candidate narrower than 30 px is bumped one unit larger, except among
						// the two largest units.
						if (n < 30 && i < units.Length - 2)
						{
							i++;
							actualGrid = units[i];
						}

						// The minor mark count is the grid unit divided by the minor spacing at
						// the same index in m_dateTimeMinors.
						tickMarksCount = (int)(actualGrid/m_dateTimeMinors[i]);
						break;
					}
				}
				// If no candidate stops the loop, the smallest unit is used with a single mark.
				if (i < 0)
				{
					actualGrid = units[0];
					tickMarksCount = 1;
				}
				// The minor count is written into the tickmarks as a side effect.
				m_tickmarks.m_minorCount = tickMarksCount;
			}
			return actualGrid;
		}

		internal double CalculateNumericGridSpacing10(double range, double unitSize)
		{
			// Rounds range / unitSize to a 1, 2, 5 or 10 step times a power of ten. 73 gives a
			// factor of 10 and a leading digit of 7, which rounds up to 10, so 100; 23 gives 2, so
			// 20.
			double grid = range / unitSize;
			double degree = (double)Math.Floor(Math.Log10(grid));
			double factor = (double)Math.Pow(10, degree);
			double finalFactor = (int)(grid / factor + 0.5);

			if (finalFactor > 5) finalFactor = 10;
			else if (finalFactor > 2) finalFactor = 5;
			else if (finalFactor > 1) finalFactor = 2;

			return finalFactor * factor;
		}

		internal double CalculateNumericGridSpacing()
		{
			// An explicit spacing is returned as it is; otherwise the spacing grows from the
			// measurement unit by the minor count until labels have room.
			double actualGrid = m_gridSpacing;
			if (actualGrid <= 0)
			{ // auto grid
				int minorTickMarks = m_tickmarks.m_minorCount;
				// A minor count of 1 or less grows the spacing tenfold per step.
				if (minorTickMarks <= 1) minorTickMarks = 10;

				// Above 10 px per point, one grid step is simply the minor count of units, shown
				// without decimals.
				if (m_gridPointSpacing > 10)
				{
					m_numericOptions.m_gridPrecision = 0;
					actualGrid = m_measurementUnit * minorTickMarks;
				}
				else
				{
					double unitsCount = m_gridPointSpacing / m_measurementUnit;

					double unitSize = m_measurementUnit;
					float labelSize;
					float maxLabelSize = Constants.DPIScaleX(40);
					unitsCount = m_gridPointSpacing / m_measurementUnit;

					// unitSize * unitsCount is the pixel width of one step; it starts at the
					// pixels per point.
					labelSize = (float)(unitSize * unitsCount);

					// On an axis shorter than the label limit, half its length becomes the limit.
					if (m_sizes.Length > 0 && m_sizes.Length < maxLabelSize) maxLabelSize = m_sizes.Length / 2;

					m_numericOptions.m_gridPrecision = m_numericOptions.m_unitPrecision;
					// Each growth step loses one decimal place of precision. For example, with a
					// limit of 40 px, unit 0.01, 2 px per point and 10 minors, the widths go 2,
					// 20, 200 px, and the step grows to 1.
					while (labelSize < maxLabelSize)
					{
						unitSize *= minorTickMarks;
						labelSize = (float)(unitSize * unitsCount);
						m_numericOptions.m_gridPrecision--;
					}

					maxLabelSize *= 2;
					// A step wider than twice the limit is backed off by half or, failing that, by
					// five: 200 px exceeds 80, and half gives 100, still too wide, so 1 / 5 = 0.2
					// at 40 px, with one decimal regained.
					if(labelSize > maxLabelSize)
					{	// skip to previous valid unit size
						// the previous one could take 20% less pixels then current, try to use it
						if((float)((unitSize/2.0)*unitsCount) < maxLabelSize)
							unitSize /= 2;
						else unitSize /= 5;
						m_numericOptions.m_gridPrecision++;
					}

					// Steps of 1 or more, or a negative precision, are shown without decimals.
					if(unitSize >= 1 || m_numericOptions.m_gridPrecision < 0) 
						m_numericOptions.m_gridPrecision = 0;
					actualGrid = unitSize;
				}
			}
			return actualGrid;
		}

		/// <exclude/>
		public void Invalidate()
		{
			// Hidden axes and axes without a chart do nothing; a zero-level axis repaints the
			// whole chart. Otherwise only the strip of thickness Size beside the content rectangle
			// is repainted: below or above it for argument axes, left or right of it for value
			// axes.
			if(m_displayType != AxisDisplay.Hidden && null != m_chart)
			{
				if(m_displayType == AxisDisplay.OnZeroLevel) m_chart.Invalidate();
				else
				{
					Rectangle rect = m_chart.ContentRectangle;
					if (IsArgumentAxis)
					{
						rect.Height = m_sizes.Size;
						if(m_displayType == AxisDisplay.OnNearSide) rect.Y = rect.Bottom;
						else rect.Y = rect.Top - m_sizes.Size;
					}
					else
					{
						rect.Width = m_sizes.Size;
						if(m_displayType == AxisDisplay.OnNearSide) rect.X = rect.Left - m_sizes.Size;
						else rect.X = rect.Right;
					}
					m_chart.InvalidateContent(rect);
				}
			}
		}

		internal void SetSeries(Series value)
		{
			// Only a different series acts. In automatic modes a non-empty series supplies its
			// total range as it is, without ValidateTotalRange.
			if (m_series != value)
			{
				m_series = value;
				ResetActualFormat();

				if (m_rangeMode != RangeMode.FixedRange && m_series != null && m_series.Count > 0)
				{
					m_totalRange = m_series.TotalRange;
				}

				InvalidateChart();
			}
		}

		/// <summary>
		/// An axis counts as used when it has a series, was laid out visibly or shows labels.
		/// </summary>
		internal bool IsUsed { get { return m_series != null || m_sizes.DisplayType != AxisDisplay.Hidden || AxisLabelDisplay.Invisible != m_labels.DisplayType; } }

		private void DrawHAxisNear(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			// Draws a horizontal axis below the chart area: the scroller, then the line and marks,
			// then labels and title, each placed after the previous one, and updates
			// m_axisPosition to the drawn line.
			Graphics g = e.Graphics;
			float lineWidth = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int chartXEnd;
			int chartXBegin = chartArea.X;
			int axisPosition = m_axisPosition;
			int axisSize = m_sizes.Size;

			chartXEnd = chartArea.Right - 1;

			// The chart border is reduced by one before it is used to widen the scroller and
			// offset labels.
			if (chartBorder > 0)
				chartBorder--;

			// The scroller spans the chart width plus the border on both sides, in parent
			// coordinates, and pushes everything after it further out.
			if (m_sizes.ScrollerSize > 0)
			{
				int width = chartArea.Width + 2*chartBorder;
				int left = chartArea.X - parentRect.X - chartBorder;

				m_scroller.Bounds = new Rectangle(left, axisPosition - parentRect.Y, width, m_sizes.ScrollerSize);
				axisPosition += m_sizes.ScrollerSize;
				axisSize -= m_sizes.ScrollerSize;

				m_scroller.DrawElement(e, parentRect.Location, new Size(width, m_sizes.ScrollerSize));
			}

			if(AxisDisplay.Hidden != m_sizes.DisplayType)
			{
				UIClip actual_clip = UIClip.Empty;
				UIClip old_clip = e.Clip;				
				int left = chartXBegin - 1;
				int right = chartXEnd;
				int lastMarkSize = 0, labelOffsetInParent = m_sizes.DisplayType == AxisDisplay.OnZeroLevel ? 0 : m_padding;

				if(MarksDisplay.Hidden != m_tickmarks.m_displayType)
				{
					// With a scroller and marks that are not inside, the marks are drawn on the
					// chart's bottom edge with no separate line, and labels continue after the
					// scroller and padding.
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Inside)
					{
						m_axisPosition = chartArea.Bottom - 1 + (int)((lineWidth + 1) / 2);
						m_tickmarks.DrawHMarks(g, m_axisPosition, left, right, lineWidth);
						axisPosition += labelOffsetInParent;
						m_axisPosition = axisPosition;
					}
					else
					{
						int lineOffset = 0;										
						axisPosition += labelOffsetInParent;

						// The line is shifted by half the pen width so a thick pen does not
						// overlap the chart area.
						if(lineWidth > 0)
						{
							lineOffset = (int)(lineWidth/2);
							axisPosition += lineOffset;
							g.DrawLine(m_linePen, left , axisPosition , right , axisPosition);
						}
						lastMarkSize = m_tickmarks.DrawHMarks(g, m_axisPosition = axisPosition, left, right, lineWidth);
						// Labels are offset by the part of the marks that sticks out: none for
						// inside marks and half for crossing marks.
						if (m_tickmarks.m_type == MarksType.Inside) lastMarkSize = 0; // Axis title must not overlay tickmarks
						else if (m_tickmarks.m_type == MarksType.Cross) lastMarkSize /= 2; 
						axisPosition += lineOffset;
					}
				}
				else
				{
					axisPosition += labelOffsetInParent;
					m_axisPosition = axisPosition;
				}

				axisSize -= labelOffsetInParent;

				// A fixed or measured axis size (not negative) clips drawing to the axis strip so
				// oversized labels are cut.
				if (m_axisSize >= 0)
				{
					UIPaintEventArgs _e = e;
					actual_clip = new UIClip(new Rectangle(parentRect.X , m_axisPosition, parentRect.Width, axisSize));
					_e.SetClip(actual_clip);
				}
				// The grid helper returns the position after the labels; the title goes below them
				// with its spacing.
				axisPosition = m_axisGridHelper.DrawHorizontalAxisLabels(g , axisPosition, chartArea.Top, chartArea.Bottom - 1 + m_sizes.ScrollerSize , left, right, Math.Max(lastMarkSize , chartBorder));

				axisPosition += m_axisGridHelper.m_labelSize;
				if(!string.IsNullOrEmpty(m_title.Text)) m_title.Draw(g, new Rectangle(chartXBegin, axisPosition + m_title.m_spacing, chartXEnd - chartXBegin, 0), true);

				// The clip is restored and its region released only when one was created.
				if (null != actual_clip.Region)
				{
					e.SetClip(old_clip);
					actual_clip.Region.Dispose();
				}
			}
		}

		/// <summary>
		/// Mirror of DrawHAxisNear above the chart area: positions decrease, and the title goes
		/// above the labels.
		/// </summary>
		private void DrawHAxisFar(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			Graphics g = e.Graphics;
			float lineWidth = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int chartXBegin = chartArea.X;
			int chartXEnd = chartArea.Right - 1;
			int axisPosition = m_axisPosition;
			int axisSize = m_sizes.Size;

			if (chartBorder > 0) chartBorder--;

			if (m_sizes.ScrollerSize > 0)
			{
				int width = chartArea.Width + 2*chartBorder;
				int left = chartArea.X - parentRect.X - chartBorder;
				// The scroller sits directly above the chart area.
				int top = chartArea.Y - parentRect.Y - m_sizes.ScrollerSize;

				m_scroller.Bounds = new Rectangle(left, top, width, m_sizes.ScrollerSize);
				axisPosition -= m_sizes.ScrollerSize;
				axisSize -= m_sizes.ScrollerSize;

				m_scroller.DrawElement(e, parentRect.Location, new Size(width, m_sizes.ScrollerSize));
			}

			if(AxisDisplay.Hidden != m_sizes.DisplayType)
			{
				UIClip actual_clip = UIClip.Empty;
				UIClip old_clip = e.Clip;
				int left = chartXBegin - 1;
				int right = chartXEnd;
				int lastMarkSize = 0, labelOffsetInParent = m_sizes.DisplayType == AxisDisplay.OnZeroLevel ? 0 : m_padding;

				if(MarksDisplay.Hidden != m_tickmarks.m_displayType)
				{
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Inside)
					{
						// With a scroller and outside marks, the marks are drawn on the chart's
						// top edge.
						m_axisPosition = chartArea.Top - (int)(lineWidth / 2f);
						m_tickmarks.DrawHMarks(g, m_axisPosition, left, right, lineWidth);
						axisPosition -= labelOffsetInParent;
						m_axisPosition = axisPosition;
					}
					else
					{
						int lineOffset = 0;
						axisPosition -= labelOffsetInParent;

						if(lineWidth > 0)
						{
							lineOffset = (int)(lineWidth / 2f);
							axisPosition -= lineOffset;
							g.DrawLine(m_linePen, left , axisPosition , right , axisPosition);
						}
						m_axisPosition = axisPosition;
						lastMarkSize = m_tickmarks.DrawHMarks(g, m_axisPosition, left, right, lineWidth);
						if (m_tickmarks.m_type == MarksType.Inside) lastMarkSize = 0;
						else if (m_tickmarks.m_type == MarksType.Cross) lastMarkSize /= 2;
						axisPosition -= lineOffset;
					}
				}
				else
				{
					axisPosition -= labelOffsetInParent;
					m_axisPosition = axisPosition;
				}

				axisSize -= labelOffsetInParent;

				if (m_axisSize >= 0)
				{
					// The clip covers the axis strip above the current position, as wide as the
					// axis length.
					actual_clip = new UIClip(new Rectangle(chartXBegin, axisPosition - axisSize, m_sizes.Length, axisSize));
					e.SetClip(actual_clip);
				}

				axisPosition = m_axisGridHelper.DrawHorizontalAxisLabels(g , axisPosition, chartArea.Top, chartArea.Bottom - 1 + m_sizes.ScrollerSize , left, right, Math.Max(lastMarkSize , chartBorder));

				if(!string.IsNullOrEmpty(m_title.Text)) m_title.Draw(g, new Rectangle(chartXBegin, axisPosition - m_title.m_spacing, chartXEnd - chartXBegin, 0), false);

				if (null != actual_clip.Region)
				{
					e.SetClip(old_clip);
					actual_clip.Region.Dispose();
				}
			}
		}

		/// <summary>
		/// Mirror of the horizontal drawing for a value axis on the left: the scroller sits left of
		/// the chart area and positions decrease leftwards.
		/// </summary>
		private void DrawVAxisNear(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			float lineWidth = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int chartYBegin = chartArea.Y;
			int chartYEnd = chartArea.Bottom - 1;
			int axisPosition = m_axisPosition;
			int axisSize = m_sizes.Size;

			if (chartBorder > 0) chartBorder--;

			if (m_sizes.ScrollerSize > 0)
			{
				int height = chartArea.Height + 2*chartBorder;
				int top = chartYBegin - parentRect.Y - chartBorder;

				// The scroller is as high as the chart plus the border on both sides.
				m_scroller.Bounds = new Rectangle(chartArea.X - parentRect.X - m_sizes.ScrollerSize, top, m_sizes.ScrollerSize, height);
				axisPosition -= m_sizes.ScrollerSize;
				axisSize -= m_sizes.ScrollerSize;
				m_scroller.DrawElement(e, parentRect.Location, new Size(m_sizes.ScrollerSize, height));
			}

			if(AxisDisplay.Hidden != m_sizes.DisplayType)
			{
				Graphics g = e.Graphics;
				UIClip actual_clip = UIClip.Empty;
				UIClip old_clip = e.Clip;				
				
				int up = chartYBegin;
				int bottom = chartYEnd;
				int lastMarkSize = 0, labelOffsetInParent = m_sizes.DisplayType == AxisDisplay.OnZeroLevel ? 0 : m_padding;
				if(MarksDisplay.Hidden != m_tickmarks.m_displayType)
				{
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Inside)
					{
						m_axisPosition = chartArea.X - (int)(lineWidth / 2f) ;
						m_tickmarks.DrawVMarks(g, m_axisPosition, up, bottom, lineWidth);
						axisPosition -= labelOffsetInParent;
						m_axisPosition = axisPosition;
					}
					else
					{
						int lineOffset;
						axisPosition -= labelOffsetInParent;
						if(lineWidth > 0)
						{
							lineOffset = (int)((lineWidth - 1)/ 2); // Better round toward zero (old behavior)
							axisPosition -= lineOffset;
							g.DrawLine(m_linePen, axisPosition , up , axisPosition , bottom);
						}
						lastMarkSize = m_tickmarks.DrawVMarks(g, m_axisPosition = axisPosition, up, bottom, lineWidth);
						if (m_tickmarks.m_type == MarksType.Inside) lastMarkSize = 0;
						else if (m_tickmarks.m_type == MarksType.Cross) lastMarkSize /= 2; 
					}
				}
				else
				{
					axisPosition -= labelOffsetInParent;
					m_axisPosition = axisPosition;
				}

				axisSize -= labelOffsetInParent;

				if (m_axisSize >= 0)
				{
					UIPaintEventArgs _e = e;
					// The clip is the strip left of the current position, over the full parent
					// height.
					actual_clip = new UIClip(new Rectangle(axisPosition - axisSize, parentRect.Top , axisSize, parentRect.Height));
					_e.SetClip(actual_clip);
				}

				axisPosition = m_axisGridHelper.DrawVerticalAxisLabels(g , axisPosition, chartArea.Left, chartArea.Right, up, bottom, Math.Max(lastMarkSize , chartBorder) + m_sizes.ScrollerSize, StringAlignment.Far);

				// The title is drawn at the parent's left edge along the axis length.
				if(!string.IsNullOrEmpty(m_title.Text)) m_title.Draw(g, new Rectangle(parentRect.Left, chartYBegin, 0, m_sizes.Length), true);

				if (null != actual_clip.Region)
				{
					e.SetClip(old_clip);
					actual_clip.Region.Dispose();
				}
			}
		}

		/// <summary>
		/// Value axis on the right: positions increase rightwards after the chart's right edge.
		/// </summary>
		private void DrawVAxisFar(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			float lineWidth = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int chartYBegin = chartArea.Y;
			int chartYEnd = chartArea.Bottom - 1;
			int axisPosition = m_axisPosition;
			int axisSize = m_sizes.Size;

			if (chartBorder > 0) chartBorder--;

			if (m_sizes.ScrollerSize > 0)
			{
				int height = chartArea.Height + 2*chartBorder;
				int top = chartYBegin - parentRect.Y - chartBorder;

				// The scroller sits directly right of the chart area.
				m_scroller.Bounds = new Rectangle(chartArea.Right - parentRect.X, top, m_sizes.ScrollerSize, height);
				axisPosition += m_sizes.ScrollerSize;
				axisSize -= m_sizes.ScrollerSize;

				m_scroller.DrawElement(e, parentRect.Location, new Size(m_sizes.ScrollerSize, height));
			}

			if(AxisDisplay.Hidden != m_sizes.DisplayType)
			{
				Graphics g = e.Graphics;
				UIClip actual_clip = UIClip.Empty;
				UIClip old_clip = e.Clip;
				int up = chartYBegin;
				int bottom = chartYEnd;
				int lastMarkSize = 0, labelOffsetInParent = m_sizes.DisplayType == AxisDisplay.OnZeroLevel ? 0 : m_padding;

				if(MarksDisplay.Hidden != m_tickmarks.m_displayType)
				{
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Inside)
					{
						m_axisPosition = chartArea.Right - 1 + (int)(lineWidth / 2f);
						m_tickmarks.DrawVMarks(g, m_axisPosition, up, bottom, lineWidth);
						axisPosition += labelOffsetInParent;
						m_axisPosition = axisPosition;
					}
					else
					{
						int lineOffset;
						axisPosition += labelOffsetInParent;
						if(lineWidth > 0)
						{
							lineOffset = (int)(lineWidth / 2f);
							axisPosition += lineOffset;
							g.DrawLine(m_linePen, axisPosition , up , axisPosition , bottom);
						}
						lastMarkSize = m_tickmarks.DrawVMarks(g, m_axisPosition = axisPosition, up, bottom, lineWidth);
						if (m_tickmarks.m_type == MarksType.Inside) lastMarkSize = 0;
						else if (m_tickmarks.m_type == MarksType.Cross) lastMarkSize /= 2; 
					}
				}
				else
				{
					axisPosition += labelOffsetInParent;
					m_axisPosition = axisPosition;
				}

				axisSize -= labelOffsetInParent;

				if (m_axisSize >= 0)
				{
					UIPaintEventArgs _e = e;
					actual_clip = new UIClip(new Rectangle(axisPosition , parentRect.Top , axisSize, parentRect.Height));
					_e.SetClip(actual_clip);
				}

				axisPosition = m_axisGridHelper.DrawVerticalAxisLabels(g , axisPosition, chartArea.Left, chartArea.Right, up, bottom, m_sizes.ScrollerSize + Math.Max(lastMarkSize , chartBorder), StringAlignment.Near);

				// The title is placed one axis thickness right of the drawn line.
				if(!string.IsNullOrEmpty(m_title.Text)) m_title.Draw(g, new Rectangle(m_axisPosition + m_sizes.AxisSize, chartYBegin, 0, m_sizes.Length), false);

				if (null != actual_clip.Region)
				{
					e.SetClip(old_clip);
					actual_clip.Region.Dispose();
				}
			}			
		}

		internal void DrawHAxis(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			// Starts from m_axisPosition0; the near and far sides replace it with the chart edge.
			// On the zero level the stored position is shifted by half the pen.
			m_axisPosition = m_axisPosition0;

			if(m_sizes.DisplayType == AxisDisplay.OnFartherSide)
			{
				m_axisPosition = chartArea.Y;
				DrawHAxisFar(e, parentRect, chartArea);
			}
			else if(m_sizes.DisplayType == AxisDisplay.OnNearSide)
			{
				m_axisPosition = chartArea.Bottom - 1;
				DrawHAxisNear(e, parentRect, chartArea);
			}
			else
			{
				m_axisPosition -= (int)(m_linePen.Width / 2f);
				// A zero-level axis draws its labels below when there is room for its full size
				// under the line; otherwise above.
				if(chartArea.Bottom - m_axisPosition > m_sizes.Size) DrawHAxisNear(e, parentRect, chartArea);
				else DrawHAxisFar(e, parentRect, chartArea);
			}
		}

		internal void DrawVAxis(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			// Same choice for vertical axes: near side on the left edge, far side on the right
			// edge.
			m_axisPosition = m_axisPosition0;

			if(m_sizes.DisplayType == AxisDisplay.OnFartherSide)
			{
				m_axisPosition = chartArea.Right - 1;
				DrawVAxisFar(e, parentRect, chartArea);
			}
			else if(m_sizes.DisplayType == AxisDisplay.OnNearSide)
			{
				m_axisPosition = chartArea.Left;
				DrawVAxisNear(e, parentRect, chartArea);
			}
			else
			{
				m_axisPosition += (int)(m_linePen.Width / 2f);
				// A zero-level axis uses left-side labels when the space left of the line exceeds
				// its size.
				if(m_axisPosition - chartArea.Left > m_sizes.Size) DrawVAxisNear(e, parentRect, chartArea);
				else DrawVAxisFar(e, parentRect, chartArea);
			}
		}
		#endregion

		#region virtual methods
		/// <exclude/>
		protected internal virtual void OnViewTemplateChanged(ChartTemplate oldTemplate, ChartTemplate newTemplate)
		{
		}
		#endregion

		#region public methods

		/// <exclude/>
		public void WriteXml(UIWriter writer, string name)
		{
			// All serializable properties are written under the given element name.
			writer.WriteProperties(name, this, false);
		}

		/// <exclude/>
		public void ReadXml(UIReader reader)
		{
			// Reads the properties back with no custom decoder.
			reader.ReadProperties(this, (DecodeXmlPropertyDelegate)null, null);
		}
		/// <exclude/>
		protected internal virtual void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// Scales pixel sizes by the width factor and forces the grid to be recalculated;
			// nothing happens when no bounds are specified.
			if (specified != BoundsSpecified.None)
			{
				float factorW = factor.Width;

				m_actualGridSpacing = 0; // force to recalculate on next rearrange

				m_padding = (int)(m_padding * factorW);
				m_title.m_spacing = (int)(m_title.m_spacing * factorW);
				m_labels.Scale(factorW);
				m_tickmarks.Scale(factorW);
				// Only a positive axis size is scaled, so -1 (measure) and 0 (hidden) keep their
				// meaning.
				if (m_axisSize > 0)
					m_axisSize = (int)(m_axisSize * factorW);
				m_maxPointSpacing = (int)(m_maxPointSpacing * factorW);
				m_pointSpacing = (int)(m_pointSpacing * factorW);
				if (m_scroller != null)
					m_scroller.Scale(factor);
			}
		}

		internal virtual void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
		}
		#endregion

		#region postion calculations in pixels and chart values

		internal double AlignValue(double val)
		{
			// Units above 1 truncate val * unit to a whole number and divide back: unit 2 and val
			// 3.3 give 6 / 2 = 3.
			if (m_measurementUnit > 1)
			{
				long l =(long) (val * m_measurementUnit);
				return l / m_measurementUnit;
			}
			else
			{	// this include m_measurementUnit == 0 as indicator of yet not calculated value
				// Otherwise the value is truncated toward zero to whole units: unit 0.5 and val
				// 3.3 give 6 * 0.5 = 3.0.
				int l = (int)(val/m_measurementUnit);
				return l * m_measurementUnit;
			}
		}

		/// <exclude/>
		public void SetCoordinate(double a, double b, double unitSize)
		{
			// Sets the linear pixel mapping used by ValueToPixelPosition together with the
			// measurement unit.
			m_A = a;
			m_B = b;
			m_measurementUnit = unitSize;
		}
		/// <exclude/>
		public void SetCoordinate(UIAxis src)
		{
			// Takes the mapping and unit from another axis so both convert values the same way.
			m_A = src.m_A;
			m_B = src.m_B;
			m_measurementUnit = src.m_measurementUnit;
		}



		/// <exclude/>
		public int ValueToPixelPosition(double x)
		{
			// pixel = m_A + x * m_B, rounded to the nearest pixel.
			return (int)(m_A + x * m_B + 0.5);
		}

		/// <exclude/>
		public double PixelPositionToValue(int pixel)
		{
			// Inverts the mapping and truncates toward zero to whole measurement units.
			double val = (pixel - m_A - 0.5) / m_B;
			long l =(long) (val / m_measurementUnit);
			return m_measurementUnit * l;
		}

		internal double PixelRangeToValueRange(int range)
		{
			// Converts a pixel span into a value span truncated to whole units; m_B is negative on
			// value axes, so the sign follows it.
			double val = range / m_B;
			long l =(long) (val / m_measurementUnit);
			return m_measurementUnit * l;
		}

		/// <summary>
		/// Offset and factor of the pixel mapping, set by SetCoordinate.
		/// </summary>
		internal double m_A;
		internal double m_B;
		/// <summary>
		/// 0 or less means not yet calculated; MeasurementUnit and CalculateVisibleRange recompute
		/// it lazily.
		/// </summary>
		internal double m_measurementUnit;

		internal void RefreshStartPosition(int startPixel)
		{
			// Rebuilds the mapping from a given start pixel with the current scroll offset,
			// without moving the scroll position.
			double pointSpacing = ActualPointSpacing;
			double measurementUnit = m_measurementUnit ;
			double scale = pointSpacing / measurementUnit;
			
			if (IsArgumentAxis)
			{
				// Argument axes grow rightwards: start 50, minimum 0, scale 15 and offset 150 give
				// m_A = -100, so value 10 lands on pixel 50.
				SetCoordinate(startPixel - m_totalRange.m_min * scale - m_scrollPos, scale, measurementUnit);
			}
			else					
			{
				// Value axes grow upwards from one pixel above the start, using a negative factor.
				startPixel -= 1;
				SetCoordinate(startPixel + m_totalRange.m_min * scale - m_scrollPos, -scale, measurementUnit);
			}
		}

		internal void Set(double visibleMin)
		{
			// Computes the scroll offset for the given visible start, then the mapping from the
			// chart area's left edge (argument axes) or bottom pixel (value axes). For a value
			// axis with offset 0 the total minimum lands on that bottom pixel.
			double pointSpacing = ActualPointSpacing;
			double measurementUnit = MeasurementUnit;
			double scale = pointSpacing / measurementUnit;

			m_scrollPos = (int)((visibleMin - m_totalRange.m_min) * scale);

			if (IsArgumentAxis)
			{
				int start = m_chart.ChartArea.X;
				SetCoordinate(start - m_totalRange.m_min * scale - m_scrollPos, scale, measurementUnit);
			}
			else					
			{
				int start = m_chart.ChartArea.Bottom - 1;
				SetCoordinate(start + m_totalRange.m_min * scale - m_scrollPos, -scale, measurementUnit);
			}
		}

		/// <summary>
		/// Pixels per value unit.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Scale { get { return ActualPointSpacing/m_measurementUnit; } }

		/// <summary>
		/// Pixels per point at the current zoom.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double ActualPointSpacing { get { return m_zoomFactor * m_pointSpacing; } }

		/// <summary>
		/// The value range displayed actualy. It may be equal to TotalRange because of fixed range or overhangs
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueRange VisibleRange 
		{ 
			get { return m_visibleRange; } 
			set 
			{ 
				// Only a different range notifies.
				if(value != m_visibleRange)
				{
					m_visibleRange = value;
					OnVisibleRangeChanged(value); 
				}
			} 
		}
		/// <exclude/>
		protected ValueRange m_visibleRange;

		/// <exclude/>
		protected virtual void OnTotalRangeChanged(ValueRange newDataRange)
		{}

		private void RearrangeChart()
		{
			// Inside a panel all charts are rearranged together; a standalone chart only repaints.
			if (m_chart.ChartPanel != null)
			{
				m_chart.ChartPanel.RearrangeCharts();
			}
			else m_chart.Invalidate();
		}

		private void ValidateTotalRange(ref ValueRange totalRange)
		{
			// Adjusts an automatic total range in place before it is stored: zero pinning or
			// centring, a new measurement unit, overhang, and date alignment. For FixedRange it
			// only drops the caches and leaves the range untouched.
			if (m_rangeMode == RangeMode.FixedRange)
			{
				ResetActualFormat();
				m_measurementUnit = m_actualGridSpacing = 0;
				return;
			}

			bool maxOverhang = false;
			bool minOverhang = false;

			// Data entirely at or above zero has its minimum pinned to 0, and data entirely at or
			// below zero has its maximum pinned to 0; a pinned side gets no overhang.
			if (m_rangeMode == RangeMode.AutoRangeWithZeroAndOverhang)
			{
				if(totalRange.m_min >= 0)
				{
					minOverhang = true;
					totalRange.m_min = 0;
				}
				if(totalRange.m_max <= 0)
				{
					maxOverhang = true;
					totalRange.m_max = 0;
				}
			}
			else if (m_rangeMode == RangeMode.AutoRangeWithCenteredZeroAndOverhang)
			{
				// Makes the range symmetric around zero: -3 to 8 becomes -8 to 8.
				double max = Math.Abs(totalRange.m_min);
				double min = Math.Abs(totalRange.m_max);
				if (max < min) max = min;
				totalRange.m_min = -max;
				totalRange.m_max = max;
			}

			// The unit is derived from the adjusted range, since overhang sizes and grid alignment
			// use it.
			CalculateMeasurementUnit(totalRange);
			if (m_rangeMode >= RangeMode.AutoRangeWithOverhang)
			{
				if (m_overhangType == OverhangType.AlignedToGrid)
				{
					// Grid alignment widens each end outward to a grid line. With grid 2, minimum
					// 3.7 truncates to 2 and maximum 17.3 rises to 18; minimum -3.7 truncates to
					// -2, which lies above it, so it becomes -4.
					double oldGrid = m_actualGridSpacing;
					m_actualGridSpacing = CalculateActualGridSpacing(totalRange.Range);
					if(oldGrid == 0 || oldGrid != m_actualGridSpacing) ResetActualFormat();

					if (m_actualGridSpacing > 0)
					{
						long i;
						double val;
						if (!minOverhang)
						{
							i = (long)(totalRange.m_min / m_actualGridSpacing);
							if ((val = i * m_actualGridSpacing) > totalRange.m_min) totalRange.m_min = val - m_actualGridSpacing;
							else totalRange.m_min = val;
						}
						if (!maxOverhang)
						{
							i = (long)(totalRange.m_max / m_actualGridSpacing);
							if((val = i * m_actualGridSpacing) < totalRange.m_max) totalRange.m_max = val + m_actualGridSpacing;
							else totalRange.m_max = val;
						}
					}
				}
				else if (m_overhangType != OverhangType.NoOverhang && m_autoRangeOverhang > 0)
				{
					double overhangSize;
					// The overhang is a percentage of the span or a count of measurement units.
					if (m_overhangType == OverhangType.PercentageOfRange)
					{
						overhangSize = totalRange.Range * (m_autoRangeOverhang / 100);
					}
					else
					{
						overhangSize = m_autoRangeOverhang * m_measurementUnit;
					}

					if (!minOverhang)
					{
						if (totalRange.m_min < 0) totalRange.m_min = totalRange.m_min - overhangSize;
						else if (totalRange.m_min > 0)
						{
							// avoid "strange" values near zero
							totalRange.m_min = totalRange.m_min - overhangSize;
							// A positive minimum that would go negative, or fall below a tenth of
							// the widened span, is set to 0.
							if (totalRange.m_min < 0 || totalRange.m_min < totalRange.Range / 10)
							{
								totalRange.m_min = 0;
							}
						}
					}

					if (!maxOverhang)
					{
						if (totalRange.m_max > 0) totalRange.m_max = totalRange.m_max + overhangSize;
						else if (totalRange.m_max < 0)
						{
							totalRange.m_max = totalRange.m_max + overhangSize;
							// Mirror rule for negative maxima: a maximum that would pass 0, or
							// come within a tenth of the span of it, is set to 0.
							if (totalRange.m_max > 0 || Math.Abs(totalRange.m_max) < Math.Abs(totalRange.Range / 10))
							{
								totalRange.m_max = 0;
							}
						}
					}
				}
			}

			// Date ranges are snapped to whole years, months or weeks once the unit reaches that
			// size; weeks use the configured starting weekday.
			if (ScaleType == ScaleType.DateTime)
			{
				if(m_measurementUnit >= Chart.SecondsPerYear)
				{
					totalRange.m_min = Helper.AlignByYears(totalRange.m_min);
					totalRange.m_max = Helper.AlignByYears(totalRange.m_max);
				}
				else if(m_measurementUnit >= Chart.SecondsPerMonth)
				{
					totalRange.m_min = Helper.AlignByMonths(totalRange.m_min);
					totalRange.m_max = Helper.AlignByMonths(totalRange.m_max);
				}
				else if(m_measurementUnit >= Chart.SecondsPerWeek)
				{
					totalRange.m_min = Helper.AlignByWeeks(m_dateTimeOptions.StartWeekDay, totalRange.m_min);
					totalRange.m_max = Helper.AlignByWeeks(m_dateTimeOptions.StartWeekDay, totalRange.m_max);
				}
			}
		}
		#endregion

		#region protected virtual methods
		/// <exclude/>
		protected virtual UIChartScrollBar OnCreateScroller()
		{
			// Virtual so that derived axes can supply their own scroller.
			return new UIChartScrollBar(this);
		}

		#endregion

		private void OnScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
		{
			// A Start event only repaints; every other scroll type moves the view to the reported
			// position.
			if(e.ScrollType != ScrollType.Start)
				ScrollPosition = e.CurrentPosition;
			else
				InvalidateChart();
		}

		/// <exclude/>
		protected virtual void OnVisibleRangeChanged(ValueRange range)
		{
			// A range with real width ends fit mode; collapsed ranges, whose ends are equal, leave
			// it unchanged.
			if (m_visibleRange.m_min < m_visibleRange.m_max) m_flags &= (~AxisInternalFlags.ZoomToFit);
			m_chart.Invalidate();
		}

		internal bool SetFlag(AxisInternalFlags flag, bool bSet)
		{
			// Returns true only when a bit actually changed, so callers notify only on a real
			// change.
			if (bSet)
			{
				if ((m_flags & flag) == flag) return false; // no change
				m_flags |= flag;
				return true; // changed
			}

			if (0 == (m_flags & flag)) return false;
			m_flags = (AxisInternalFlags)((uint)m_flags & ~(uint)flag);
				return true;
		}

		private double CalculateZoomToFit()
		{
			// Fit factor for the current length: 600 px for 100 units of 1 at 15 px per point
			// gives 600 / 100 / 15 = 0.4. Without a length it returns 1.
			int chartSize = m_sizes.Length;
			if (chartSize <= 0) return 1;

			double measUnit = MeasurementUnit;
			double total = m_totalRange.Range;
			ulong points = (ulong)(total / measUnit);
			// A leftover of more than half a unit adds one point, as does an empty count: 100.7
			// units count as 101.
			if (((measUnit * points) + measUnit / 2 < total) || (points == 0)) points++;
			return chartSize / (double)points / m_pointSpacing;
		}

		private double GetActualZoom(double totalRange)
		{
			double currentZoom;
			int pointSpacing;

			// In fit mode (or with a factor at or below 0) the factor fills the axis length;
			// otherwise the stored factor is snapped to whole pixels per point. Either result is
			// capped at MaxPointSpacing.
			if ((m_flags & AxisInternalFlags.ZoomToFit) != 0 || m_zoomFactor <= 0)
			{
				int chartSize  = m_sizes.Length;
					
				// With a negative length the chart area's width or height is used, and 1 is
				// returned without an area.
				if (chartSize < 0) 
				{
					chartSize = IsArgumentAxis ? m_chart.ChartArea.Width : m_chart.ChartArea.Height;
					if (chartSize <= 0) return 1;
				}

				double measUnit = MeasurementUnit;
				ulong points = (ulong)(totalRange / measUnit);
				// Same point count rule as CalculateZoomToFit.
				if (((measUnit * points) + measUnit /2 < totalRange) || (points == 0)) points++;

				currentZoom = chartSize / (double)points / m_pointSpacing;
				pointSpacing = ((int)(currentZoom * m_pointSpacing));
			}
			else
			{
				currentZoom = m_zoomFactor;
				pointSpacing = ((int)(currentZoom * m_pointSpacing));
				// A factor of 1.1 at 15 px gives 16.5, truncated to 16 px, so the factor becomes
				// 16 / 15.
				if (pointSpacing > 1) 
				{
					currentZoom = (double)(pointSpacing) / (double)(m_pointSpacing);
					pointSpacing = ((int)(currentZoom * m_pointSpacing));
				}
			}

			// The cap applies in both modes: 10 units on 600 px at 15 px per point would give 60
			// px, so the factor is limited to 30 / 15 = 2.
			if (m_maxPointSpacing > 0 && pointSpacing > m_maxPointSpacing) return (double)m_maxPointSpacing / (double)m_pointSpacing;

			return currentZoom;
		}

		internal void SetZoom(double zoomFactor)
		{
			// While a mouse cross line is active in value mode, its fraction of the view is
			// recorded so the zoom can keep it in place; a cross value outside the view drops the
			// mouse position.
			if (m_crossMousePosition >= 0 && (m_defaultFlags & AxisInternalFlags.PreferCrossVal) == AxisInternalFlags.PreferCrossVal)
			{
				double crossValue = CrossLineValue;
				double rangeValue = m_visibleRange.Range;
				if (!m_visibleRange.Contains(crossValue)) m_crossMousePosition = -1;
				else m_crossLineRelativePosition = (float)((0 == rangeValue) ? 0 : (crossValue - m_visibleRange.m_min) / rangeValue);
			}

			m_zoomFactor = zoomFactor;
			// Without a layout length only the factor is stored and the event is raised.
			if(m_sizes.Length > 0)
			{
				ValueRange range;
				double min = m_visibleRange.m_min;

				// Fit mode moves the view to the start of the total range and recomputes the
				// mapping there.
				if ((m_flags & AxisInternalFlags.ZoomToFit) != 0 || m_zoomFactor <= 0)
				{
					m_zoomFactor = GetActualZoom(m_totalRange.Range);
					min = m_visibleRange.m_min = m_visibleRange.m_max = m_totalRange.m_min;
					Set(min);
					range = m_totalRange;

					m_visibleRange.m_min = m_visibleRange.m_max = range.m_min;
				}
				else
				{
					m_zoomFactor = GetActualZoom(m_totalRange.Range);
					// The new window holds the visible points rounded up, in units, starting at
					// the current visible start.
					double valuesPerScreen = ((uint)(CalculateVisiblePoints + 0.99)) * MeasurementUnit;
					range = new ValueRange(min, min + valuesPerScreen);
					double max = range.m_max;
					
					// A window that passes the total maximum is shifted back to end on it.
					if (max > m_totalRange.m_max)
					{
						max = m_totalRange.m_max;
						range.m_max = max;
						range.m_min = max - valuesPerScreen;
					}
					range.Validate(m_totalRange, m_measurementUnit);					
					Set(range.m_min);

					// With an active mouse cross line the window is placed so the cross value
					// keeps its recorded fraction.
					if (m_crossMousePosition >= 0)
					{
						range.m_min = AlignValue(CrossLineValue - (valuesPerScreen * m_crossLineRelativePosition));
						range.m_max = range.m_min + valuesPerScreen;
						range.Validate(m_totalRange, m_measurementUnit);
						Set(range.m_min);

						m_visibleRange.m_min = m_visibleRange.m_max = range.m_min;
					}
				}

				// A changed pixel size per point invalidates the grid spacing.
				if(m_gridPointSpacing != ActualPointSpacing) m_actualGridSpacing = 0;
				// When the result differs, it is collapsed to its start; value axes store it,
				// argument axes keep m_visibleRange as it is.
				if(m_visibleRange != range)
				{
					range.m_max = range.m_min;
					if(!IsArgumentAxis) m_visibleRange = range;
				}
			}
			// ZoomChanged fires even when no layout length was available.
			OnZoomChanged();
			InvalidateChart();
		}

		private bool CalculateMeasurementUnit(ValueRange range)
		{
			double oldUnit = m_measurementUnit;
			ScaleType scaleType = ScaleType;

			// Numeric fixed ranges pass the whole range to NumericOptions, automatic ones only the
			// span; dates use the span; other scales use unit 1. Returns whether the unit changed.
			if (scaleType == ScaleType.Numeric)
			{
				if (m_rangeMode == RangeMode.FixedRange)
				{
					m_measurementUnit = m_numericOptions.CalculateMeasurementUnits(range);
				}
				else
				{
					m_measurementUnit = m_numericOptions.CalculateMeasurementUnits(range.Range);
				}
			}
			else if (scaleType == ScaleType.DateTime)
			{
				m_measurementUnit = m_dateTimeOptions.CalculateMeasurementUnits(range.Range);
			}
			else m_measurementUnit = 1;

			return oldUnit != m_measurementUnit;
		}

		private double CalculateMeasurementUnit()
		{
			// When the unit changes, the total range is rebuilt with the unit and the visible
			// range is validated against it.
			if (CalculateMeasurementUnit(m_totalRange))
			{
				m_totalRange = new ValueRange(m_totalRange.m_min, m_totalRange.m_max, m_measurementUnit);
				m_visibleRange.Validate(m_totalRange, m_measurementUnit);
			}
			return m_measurementUnit;
		}

		/// <exclude/>
		internal ScaleType ScaleType
		{ 
			get
			{
				// A bound series decides the scale; otherwise value axes are numeric and argument
				// axes use string scale.
				if (m_series != null) return m_series.ActualScaleType;
				if(!IsArgumentAxis) return ScaleType.Numeric;
				return ScaleType.String;
			}
		}
		/// <summary>
		/// Date grid candidates in seconds, ascending, as scanned by
		/// CalculatedateDateTimeGridSpacing.
		/// </summary>
		private static uint[] m_dateTimeUnits = new uint[] {Chart.SecondsPer15Minutes, 
			Chart.SecondsPerHour, 
			Chart.SecondsPer4Hours, 
			Chart.SecondsPer6Hours,
			Chart.SecondsPerDay, 
			Chart.SecondsPerWeek, 
			Chart.SecondsPerMonth, 
			Chart.SecondsPer3Monthes,
			Chart.SecondsPerYear};

		/// <summary>
		/// Minor mark spacing for each entry of m_dateTimeUnits; both tables have nine entries and
		/// are read with the same index.
		/// </summary>
		private static int[] m_dateTimeMinors = new int[] {Chart.SecondsPerMinute, 
			4 * Chart.SecondsPerMinute, 
			Chart.SecondsPerHour, 
			Chart.SecondsPerHour, 
			Chart.SecondsPer6Hours, 
			Chart.SecondsPerDay, 
			Chart.SecondsPerWeek, 
			Chart.SecondsPerMonth, 
			Chart.SecondsPerMonth};
	}
}

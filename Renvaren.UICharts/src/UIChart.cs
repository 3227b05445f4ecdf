/*
 * Implements a chart element with one argument (X) axis, a primary Y axis and a secondary Y axis,
 * and can run alone or as one of several charts inside a UIChartPanel. Series added to the chart
 * are routed to an axis by their display type, and the first argument-type series becomes the data
 * source for X. When no argument series exists, a built-in "Arguments" series stands in and its
 * range is rebuilt from the other series. Painting runs in a fixed order: CalculateSizes lays out
 * the axes and the chart area, then grids, strips, levels, series, cross lines, title and legend
 * are drawn. Mouse handling hands splitter and scroller presses to the panel or scroller, and
 * otherwise turns a left-button drag into either scrolling or cross-line movement.
 */
namespace Renvaren.UICharts
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using Renvaren.Drawing;
	using Renvaren.UIElements;
	using Renvaren.UIElements.Themes;
	using System.Xml.Serialization;

	public class UIChart : UIChartBase
	{
		#region Fields

		/// <summary>
		/// Set from Parent in OnParentChanged, and null when the chart is not hosted in a
		/// UIChartPanel; many methods branch on it to choose between panel-wide and standalone
		/// layout.
		/// </summary>
		private UIChartPanel m_chartPanel;
		/// <summary>
		/// Argument series owned by this chart, used as the X data whenever no real argument series
		/// is attached.
		/// </summary>
		private Series m_defaultArguments;

		/// <summary>
		/// The X axis currently in effect: normally m_defaultAxisX, but SetChartPanelAxisX can
		/// point it at an axis supplied by the panel.
		/// </summary>
		internal UIAxis m_axisX;
		/// <summary>
		/// The X axis this chart creates and owns. It is the one exposed by AxisX and drawn by
		/// OnPaint, even while m_axisX refers to a panel axis.
		/// </summary>
		internal UIAxis m_defaultAxisX;
		internal bool m_titleLocatedInsideChartArea = true;

		private UIAxis m_axisY;
		private UIAxis m_axisSecondaryY;

		/// <summary>
		/// Drag mode chosen on the first qualifying mouse move with the left button down, and reset
		/// to None on mouse up.
		/// </summary>
		private MouseAction m_MouseAction;

		private InPanelOptions m_inPanelOptions;
		private CrossLines m_crossLines;

		private MarksDisplay m_displayGrids = MarksDisplay.MajorOnly;
		private bool m_autoScroll;

		private EventHandler m_visibleArgumentRangeChanged;
		private EventHandler m_argumentRangeChanged;

		/// <summary>
		/// Visible minimum argument captured when a scroll drag starts; OnMouseAction shifts from
		/// this value.
		/// </summary>
		private double m_mouseDownMinArgument = -1;
		/// <summary>
		/// X pixel position of the last mouse press, the reference for both the 5-pixel drag
		/// threshold and the scroll distance.
		/// </summary>
		private double m_mouseDownX;
		private bool m_bSelectionOnMouseMove;

		/// <summary>
		/// Left/right space reserved around the chart area. A panel reads this field so that all
		/// charts in it line up horizontally.
		/// </summary>
		internal Offsets m_hAxisOffset = Offsets.Empty; // horiz. offset of the chart area
		private Offsets m_vAxisOffset = Offsets.Empty; // vert. offset of the chart area

		#endregion

		#region Constructor

		/// <summary>
		/// The default arguments must exist before resetAxisX runs, because resetAxisX binds them
		/// to the new X axis when there was no earlier series.
		/// </summary>
		public UIChart()
		{
			m_defaultArguments = new Series("Arguments");

			resetAxisX();
			resetAxisY();
			resetAxisSecondaryY();
		}

		/// <summary>
		/// Axes, default arguments and cross lines are released only on an explicit dispose; the
		/// m_defaultAxisX check also skips the block when it has already been cleared by an earlier
		/// call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing && m_defaultAxisX != null)
			{
				if (m_defaultAxisX != null){ m_defaultAxisX.Dispose();		m_defaultAxisX = null; }
				if (m_axisY != null){ m_axisY.Dispose();					m_axisY = null; }
				if (m_axisSecondaryY != null){ m_axisSecondaryY.Dispose();	m_axisSecondaryY = null; }

				if (m_defaultArguments != null) { m_defaultArguments.Dispose(); m_defaultArguments = null; }
				if (m_crossLines != null){ m_crossLines.Dispose();		m_crossLines = null; }
			}
		}
		/// <summary>
		/// Goes back to the chart's own X axis and its default arguments, then passes those
		/// arguments to every series.
		/// </summary>
		internal void SetDefaultPanelAxisX()
		{
			m_axisX = m_defaultAxisX;
			m_defaultAxisX.m_chart = this;
			m_defaultAxisX.m_series = m_defaultArguments;
			m_series.SetArguments(Arguments);
		}
		/// <summary>
		/// Adopts an X axis supplied by the panel. If that axis has no series yet, it inherits the
		/// previous axis's series or, failing that, the collection's independent series. The
		/// default axis then mirrors that series, so Arguments and all series see the same X data.
		/// </summary>
		internal void SetChartPanelAxisX(UIAxis axisX, bool bPrimary)
		{
			UIAxis prevAxisX = m_axisX;
			m_axisX = axisX;
			if (axisX.m_series.IsEmpty)
			{
				if (!prevAxisX.m_series.IsEmpty)
					axisX.m_series = prevAxisX.m_series;
				else
				{
					Series series = this.Series.GetIndependentSeries;
					if (series != null)
						axisX.m_series = series;
				}
			}

			// A primary chart, or an axis that nobody owns yet, takes ownership and shows the
			// default axis in the panel axis's style; any other chart hides its own default X
			// axis.
			if (bPrimary || m_axisX.m_chart == null)
			{
				m_axisX.m_chart = this;
				m_defaultAxisX.m_displayType = m_axisX.m_displayType;
			}
			else
				m_defaultAxisX.m_displayType = AxisDisplay.Hidden;
			m_defaultAxisX.m_series = axisX.m_series;
			m_series.SetArguments(Arguments);
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return base.DefaultFlags();
		}

		#endregion

		#region Public Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIAxis AxisX { get { return m_defaultAxisX; } }

		/// <summary>
		/// Recreates the default X axis and keeps its series. m_axisX is moved to the new axis only
		/// when it referred to the old default axis, so an axis supplied by the panel is left
		/// alone.
		/// </summary>
		private void resetAxisX()
		{
			Series series = null;
			bool bResetChartPanel = m_axisX == m_defaultAxisX;
			if (m_defaultAxisX != null)
			{
				series = m_defaultAxisX.m_series;
				m_defaultAxisX.Dispose();
			}

			m_defaultAxisX = OnCreateAxis(true, false);
			if (bResetChartPanel)
				m_axisX = m_defaultAxisX;

			if (series != null)
				m_defaultAxisX.m_series = series;
			else
			{
				m_defaultAxisX.m_series = m_defaultArguments;
				// With no earlier series to carry over, the new axis falls back to the default
				// arguments, which are reset with no data source.
				m_defaultAxisX.m_series.SetDataSource(null, 10);
			}
			if (Parent != null)
				Invalidate();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIAxis AxisY { get { return m_axisY; } }

		/// <summary>
		/// Recreates the primary Y axis and carries the previous axis's series over to it.
		/// </summary>
		private void resetAxisY()
		{
			Series series = null;
			if (m_axisY != null)
			{
				series = m_axisY.m_series;
				m_axisY.Dispose();
			}

			m_axisY = OnCreateAxis(false, false);
			if (series != null)
				m_axisY.m_series = series;
			if (Parent != null)
				Invalidate();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIAxis AxisSecondaryY { get { return m_axisSecondaryY; } }

		/// <summary>
		/// Recreates the secondary Y axis. It starts hidden, with hidden grids and no cross value,
		/// so it appears only when enabled explicitly.
		/// </summary>
		private void resetAxisSecondaryY()
		{
			Series series = null;
			if (m_axisSecondaryY != null)
			{
				series = m_axisSecondaryY.m_series;
				m_axisSecondaryY.Dispose();
			}

			m_axisSecondaryY = OnCreateAxis(false, true);
			m_axisSecondaryY.DisplayType = AxisDisplay.Hidden; // hide by default
			m_axisSecondaryY.Grids.DisplayType = MarksDisplay.Hidden;
			m_axisSecondaryY.SetFlag(AxisInternalFlags.ShowCrossValue, false);
			if (series != null)
				m_axisSecondaryY.m_series = series;
			if (Parent != null)
				Invalidate();
		}

		[XmlAttribute]
		[DefaultValue(true)]
		public bool TitleLocatedInsideChartArea
		{
			get { return m_titleLocatedInsideChartArea; }
			set
			{
				if (m_titleLocatedInsideChartArea != value)
				{
					m_titleLocatedInsideChartArea = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "TitleLocatedInsideChartArea");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MouseAction MouseAction { get { return m_MouseAction; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsChartPanelObject { get { return m_chartPanel != null; } }

		/// <summary>
		/// Defines whether the chart is the first chart in the panel.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(true)]
		public bool IsPrimaryChart
		{
			// A chart outside a panel always counts as primary; inside a panel the panel's
			// PrimaryChart decides.
			get { return m_chartPanel == null || m_chartPanel.PrimaryChart == this; }
			set
			{
				// Only setting true has an effect: it makes this chart the panel's primary chart.
				// Setting false is ignored, because a panel's primary chart can only change when
				// another chart claims the role.
				if (m_chartPanel != null)
				{
					if (value && m_chartPanel.PrimaryChart != this)
						m_chartPanel.PrimaryChart = this;
				}
			}
		}
		/// <summary>
		/// The getter already returns true for a chart outside a panel, so the value is worth
		/// saving only when this chart is primary but not first in the panel's chart list.
		/// </summary>
		protected virtual bool ShouldSerializeIsPrimaryChart()
		{
			return m_chartPanel != null && m_chartPanel.PrimaryChart == this && m_chartPanel.Charts.IndexOf(this) > 0;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InPanelOptions InPanelOptions
		{
			// Created on first access and kept; later calls return the same instance.
			get
			{
				if (m_inPanelOptions == null)
					m_inPanelOptions = new InPanelOptions(this);
				return m_inPanelOptions;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrossLines CrossLines
		{
			// Created lazily. Until the first access, m_crossLines stays null, and the mouse and
			// paint code skips all cross-line work.
			get
			{
				if (m_crossLines == null)
					m_crossLines = new CrossLines(this);
				return m_crossLines;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public UIChartPanel ChartPanel { get { return m_chartPanel; } }
		/// <summary>
		/// Returns the Series instance containing arguments.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Series Arguments { get { return m_axisX.m_series; } }
		/// <summary>
		/// Returns or sets the range of available arguments for a chart
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ValueRange ArgumentRange
		{
			get { return m_axisX.TotalRange; }
			set { m_axisX.TotalRange = value; }
		}
		/// <summary>
		/// Gets or sets <code>RangeMode</code> for arguments.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public RangeMode ArgumentRangeMode
		{
			get { return m_axisX.RangeMode; }
			set
			{
				// Assigns only on a real change, so an unchanged value causes no work in the axis.
				if (ArgumentRangeMode != value)
					m_axisX.RangeMode = value;
			}
		}

		/// <summary>
		/// Sets the minimum and maximum visible values of the horizontal data points (arguments) of the chart.
		/// Expected values must be inside the range given by the <code>Chart.ArgumentRange</code> property and cannot exceed the maximum visible range.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ValueRange VisibleArguments
		{
			get { return m_axisX.VisibleRange; }
			set
			{
				// Inside a panel the whole panel is repainted, because the charts in it are drawn
				// together.
				if (VisibleArguments != value)
				{
					m_axisX.VisibleRange = value;
					if (m_chartPanel != null)
						m_chartPanel.Invalidate();
				}
			}
		}

		/// <summary>
		/// Deprecated. Use <code>VisibleArguments</code> instead.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double FirstVisibleValue
		{
			get {return VisibleArguments.m_min;	}
			// Builds a range whose minimum and maximum are both the given value and assigns it to
			// VisibleArguments, which passes it on to the axis.
			set	{VisibleArguments = new ValueRange(value, value);}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MarksDisplay DisplayGrids
		{
			get { return m_displayGrids; }
			set
			{
				if (m_displayGrids != value)
				{
					m_displayGrids = value;
					OnDisplayGrids(m_displayGrids);
					Invalidate();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		public bool AutoScroll
		{
			get { return m_autoScroll; }
			set
			{
				if (m_autoScroll != value)
				{
					m_autoScroll = value;
					if (m_chartPanel != null)
						m_chartPanel.Invalidate();
					else
						Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the pixel padding of chart.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int AxisPadding
		{
			get { return m_axisX.Padding; }
			set
			{
				// When the panel supplies the X axis it is padded too; the default X axis and both
				// Y axes are always padded.
				if (m_axisX != m_defaultAxisX)
					m_axisX.Padding = value;
				m_defaultAxisX.Padding = value;
				m_axisY.Padding = value;
				m_axisSecondaryY.Padding = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int PointsPerView { get { return m_axisX.ActualRangeInPoints; } }

		#endregion

		#region ScrollToMethods

		/// <summary>
		/// Clamps the requested start into the total argument range before applying it; for
		/// example, with a total range of 0 to 100, a request of 150 becomes 100 and a request of
		/// -5 becomes 0.
		/// </summary>
		public void ScrollToArgument(double minValue)
		{
			if (minValue < m_axisX.TotalRange.m_min)
				minValue = m_axisX.TotalRange.m_min;
			else if (minValue > m_axisX.TotalRange.m_max)
				minValue = m_axisX.TotalRange.m_max;

			VisibleArguments = new ValueRange(minValue, minValue);
		}

		#endregion

		#region Public Events

		public event EventHandler VisibleArgumentRangeChanged
		{
			// Subscribes without a lock: the combined delegate is written only if the field still
			// holds the value it was built from, and the loop retries when another thread changed
			// the field in the meantime.
			add { EventHandler eh, eh2; do { eh = m_visibleArgumentRangeChanged; eh2 = (EventHandler)System.Delegate.Combine(eh, value); } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref m_visibleArgumentRangeChanged, eh2, eh) != eh); }
			remove { EventHandler eh, eh2; do { eh = m_visibleArgumentRangeChanged; eh2 = (EventHandler)System.Delegate.Remove(eh, value); } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref m_visibleArgumentRangeChanged, eh2, eh) != eh); }
		}
		/// <summary>
		/// Raises the event and then repaints, so handlers see the new range before the redraw.
		/// </summary>
		protected internal virtual void OnVisibleArgumentRangeChanged()
		{
			if (m_visibleArgumentRangeChanged != null)
				m_visibleArgumentRangeChanged(this, EventArgs.Empty);
			Invalidate();
		}

		public event EventHandler ArgumentRangeChanged
		{
			add { EventHandler eh, eh2; do { eh = m_argumentRangeChanged; eh2 = (EventHandler)System.Delegate.Combine(eh, value); } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref m_argumentRangeChanged, eh2, eh) != eh); }
			remove { EventHandler eh, eh2; do { eh = m_argumentRangeChanged; eh2 = (EventHandler)System.Delegate.Remove(eh, value); } while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref m_argumentRangeChanged, eh2, eh) != eh); }
		}
		protected internal virtual void OnArgumentRangeChanged()
		{
			if (m_argumentRangeChanged != null)
				m_argumentRangeChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Applies the grid mode to the default X axis and the primary Y axis only; the secondary Y
		/// axis keeps its own grid setting.
		/// </summary>
		protected internal virtual void OnDisplayGrids(MarksDisplay displayGrids)
		{
			m_defaultAxisX.Grids.DisplayType = displayGrids;
			m_axisY.Grids.DisplayType = displayGrids;
		}

		#endregion

		#region Utils

		/// <summary>
		/// Asks the data table for the value range that the series' display type covers within the
		/// current visible arguments.
		/// </summary>
		internal ValueRange CalculateVisibleRange(Series series)
		{
			return m_dataTable.CalculateVisibleRange(series.DisplayType, m_axisX.VisibleRange);
		}

		/// <summary>
		/// Maps a series to its axis by display type; anything that is neither arguments nor
		/// secondary data goes to the primary Y axis.
		/// </summary>
		private UIAxis ToAxis(Series series)
		{
			if (series.m_displayType == DisplayType.Arguments)
				return m_axisX;
			else if (series.m_displayType == DisplayType.SecondaryData)
				return m_axisSecondaryY;
			else
				return m_axisY;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Takes ownership of a new series, binds it to an axis, passes the arguments to it and
		/// subscribes to its changes. An argument series replaces the X series only while the X
		/// series is empty, and a data series claims its Y axis only while that axis has no series.
		/// </summary>
		protected internal override void OnSeriesAdded(Series series)
		{
			// Chosen by IsSecondary here, whereas ToAxis, used elsewhere, goes by display type.
			UIAxis axis = series.IsSecondary ? m_axisSecondaryY : m_axisY;

			series.SetOwner(this);
			if (DisplayType.Arguments == series.DisplayType)
			{
				if (m_axisX.m_series.IsEmpty)
				{
					m_axisX.SetSeries(series);
					m_series.SetArguments(Arguments);
				}
				m_axisX.m_series.OnVisibleArgumentRangeChanged(m_axisX.VisibleRange);
			}
			else if (axis.m_series == null)
			{
				axis.SetSeries(series);
			}

			// if the argument series is registered, update the argument data list
			if (Arguments != null)
				series.SetArguments(Arguments);

			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();

			series.PropertyChanged += new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
			series.DataSourceChanged += new ChartDataChangedHandler(OnDataSourceChanged);

			RecalculateLayout();

			// An empty series does not change ranges or the legend, so the range rebuild and the
			// change notification are skipped.
			if (series.Count > 0)
			{
				if (m_axisX.m_series.IsEmpty)
					SetDefaultArgumentAutoRange();
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.LegendChange, "SeriesAdded");
			}
		}

		/// <summary>
		/// Undoes OnSeriesAdded. A removed argument series makes the chart fall back to its default
		/// axis and default arguments; a removed data series releases its axis only if it was that
		/// axis's series.
		/// </summary>
		protected internal override void OnSeriesRemoved(Series series)
		{
			series.SetOwner(null);
			series.SetArguments(null);

			if (m_axisX.m_series == series)
			{
				m_axisX = m_defaultAxisX;
				m_defaultAxisX.SetSeries(m_defaultArguments);
			}
			else if (m_defaultAxisX.m_series == series)
			{
				m_defaultAxisX.SetSeries(m_defaultArguments);
			}
			else
			{
				UIAxis axis = ToAxis(series);
				if (axis.m_series == series)
					axis.SetSeries(null);
			}

			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();

			// A fresh delegate of the same method and target compares equal to the one added in
			// OnSeriesAdded, so this removes that subscription.
			series.PropertyChanged -= new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
			series.DataSourceChanged -= new ChartDataChangedHandler(OnDataSourceChanged);

			RecalculateLayout();
			if (series.Count > 0)
			{
				if (m_axisX.m_series.IsEmpty)
					SetDefaultArgumentAutoRange();
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.LegendChange, "SeriesRemoved");
			}
		}

		/// <summary>
		/// Unless the argument range is fixed, rebuilds the default argument series from the
		/// collection's MaxDataIndex and, if that yields any points, adopts its TotalRange as the X
		/// total range.
		/// </summary>
		private void SetDefaultArgumentAutoRange()
		{
			if (m_axisX.RangeMode != RangeMode.FixedRange)
			{
				Series argument = m_axisX.m_series;
				argument.SetDataSource(null, this.Series.MaxDataIndex);
				if (argument.Count > 0)
					m_axisX.SetTotalRange(argument.TotalRange);
			}
		}

		/// <summary>
		/// The data table cache is cleared before the base class handles the change, so later
		/// redraws start from current data.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			// reset information about styled line and interlaced strips
			if (m_dataTable != null)
				m_dataTable.ResetCache();
			base.OnPropertyChanged(change, propertyName);

			if ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange)
			{
				if (m_legend != null)
					m_legend.SetAutoSizeInvalid();
			}
			// Exactly one of repaint, layout update or repaint is chosen, with SizeChange taking
			// priority over LayoutChange, and LayoutChange over ViewChange; nothing is done while
			// layout is suspended.
			if (!this.IsLayoutSuspended)
			{
				if ((change & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
					Invalidate();
				else if ((change & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
					UpdateLayout();
				else if ((change & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
					Invalidate();
			}
		}

		/// <summary>
		/// A change in the argument series rescales the X axis. A change in any other series can
		/// only alter the generated default arguments, so the range is rebuilt when the X series is
		/// empty and the chart is repainted.
		/// </summary>
		protected override void OnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
		{
			Series series = obj as Series;

			if (series == m_axisX.m_series)
				m_axisX.OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "DataSourceChanged");
			else
			{
				if (m_axisX.m_series.IsEmpty)
					SetDefaultArgumentAutoRange();
				Invalidate();
			}
		}

		/// <summary>
		/// Handles a property change from one series: first any change of its role between
		/// arguments and data, then forwarding the change to the series' axis, then legend and
		/// repaint work.
		/// </summary>
		protected override void OnSeriesPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
		{
			PropertyChangedFlags change = e.Flags;
			Series series = obj as Series;

			bool bLegendChanged = ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange);
			m_dataTable.ResetCache();

			// process role change
			if ((change & PropertyChangedFlags.SeriesRoleChange) == PropertyChangedFlags.SeriesRoleChange)
			{
				UIAxis axis = ToAxis(series);
				bool bInvalidate = false;
				bLegendChanged = true;
				if (axis == m_axisX)
				{
					if (m_axisX.m_series.IsEmpty)
					{
						bInvalidate = true;
						m_axisX.SetSeries(series);
						m_series.SetArguments(series);

						// For a financial series, automatic unit selection is switched off and the
						// unit is set to TimeFrame times 60 cast to a unit value; a TimeFrame of 5
						// gives the value 300.
						if (obj is FinancialSeries && m_axisX.DateTimeOptions.AutoUnitMode)
						{
							FinancialSeries financialSeries = obj as FinancialSeries;
							m_axisX.DateTimeOptions.AutoUnitMode = false;
							m_axisX.DateTimeOptions.MeasurementUnit = (DateTimeMeasurementUnit)((int)financialSeries.TimeFrame * 60);
						}
						if (m_axisX.RangeMode != RangeMode.FixedRange)
						{
							if (series.Count > 0)
								m_axisX.SetTotalRange(series.TotalRange);
						}
					}
					if (m_axisSecondaryY.m_series == series)
					{
						m_axisSecondaryY.m_series = null;
						bInvalidate = true;
					}
					else if (m_axisY.m_series == series)
					{
						m_axisY.m_series = null;
						bInvalidate = true;
					}
				}
				else
				{
					if (axis.m_series == null)
					{
						bInvalidate = true;
						axis.SetSeries(series);
					}
					if (m_axisX.m_series == series)
					{
						bInvalidate = true;
						m_axisX.SetSeries(m_defaultArguments);
						m_series.SetArguments(m_defaultArguments);
					}
				}
				// Layout is recalculated only when an axis binding actually changed.
				if (bInvalidate)
					RecalculateLayout();
			}

			// Clears a fixed set of flag bits from the change before it is forwarded to the axis.
			PropertyChangedFlags mask = unchecked((PropertyChangedFlags)0xDFFFFAF7);

			PropertyChangedFlags changeSeries = change & mask;
			// The axis is notified only if a role, measurement unit or scale change remains after
			// the mask.
			if ((changeSeries & (PropertyChangedFlags.SeriesRoleChange | PropertyChangedFlags.MeasurementUnitChange |
				PropertyChangedFlags.ScaleChange)) != PropertyChangedFlags.NoChange)
			{
				ToAxis(series).OnPropertyChanged(changeSeries, e.PropertyName);
			}

			// A selection change in a data series needs only the content repainted; changes in the
			// argument series are not repainted here.
			if (series != m_axisX.m_series && ((change & PropertyChangedFlags.SelectionChange) == PropertyChangedFlags.SelectionChange))
			{
				InvalidateContent();
			}
			if (bLegendChanged && m_legend != null)
				m_legend.SetAutoSizeInvalid();

			if ((change & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
				Invalidate();
			else if ((change & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
				UpdateLayout();
			else if ((change & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
				Invalidate();
		}


		/// <summary>
		/// Each axis catches up on work it deferred while layout was suspended before the base
		/// class resumes its own layout.
		/// </summary>
		protected internal override void OnLayoutResumed()
		{
			m_axisX.OnLayoutResumed();
			m_axisY.OnLayoutResumed();
			m_axisSecondaryY.OnLayoutResumed();
			base.OnLayoutResumed();
		}

		protected override void OnViewTemplateChanged(ChartTemplate oldTemplate, ChartTemplate newTemplate)
		{
			AxisX.OnViewTemplateChanged(oldTemplate, newTemplate);
			AxisY.OnViewTemplateChanged(oldTemplate, newTemplate);
			AxisSecondaryY.OnViewTemplateChanged(oldTemplate, newTemplate);
			base.OnViewTemplateChanged(oldTemplate, newTemplate);
		}

		#endregion

		#region Mouse Event Processing

		/// <summary>
		/// Sets the selected index of every series to -1, which clears their selection.
		/// </summary>
		private void ResetSeriesSelections()
		{
			foreach (Series s in Series)
			{
				s.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Hit tests each series with a point relative to the chart area's top left corner; a point
		/// outside the chart area clears all selections.
		/// </summary>
		private void ProcessSeriesSelection(UIMouseEventArgs e)
		{
			Point currPoint = e.ContentLocation;
			if (ChartArea.Contains(currPoint))
			{
				Point invPoint;
				invPoint = ChartArea.Location;
				currPoint.Offset(-invPoint.X, -invPoint.Y);
				for (int i = 0; i < Series.Count; i++)
					Series[i].Select(currPoint);
			}
			else
				ResetSeriesSelections();
		}
		
		/// <summary>
		/// A press near the chart's top or bottom edge, within the panel splitter's reaction
		/// distance, or on the visible scroller, is handed to that element, and this chart's own
		/// handling stops there.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			Point mousePos = e.MouseDownLocation;
			UIElement scrollerCapture = null;

			// handling mouse down for the panel's height changing
			UIChartPanel panel = ChartPanel;
			if (panel != null)
			{
				Rectangle rect = ContentRectangle;
				int iSplitterDelta = panel.Splitter.MouseReactionDelta;
				bool bTop = mousePos.Y <= rect.Top + iSplitterDelta;
				bool bBottom = mousePos.Y >= rect.Bottom - iSplitterDelta;
				if (bTop || bBottom)
				{
					// Only inner edges count: the bottom edge of any chart but the last one, or
					// the top edge of any chart but the first one.
					if (bBottom && this != panel.Charts[panel.Charts.Count - 1])
						scrollerCapture = panel;
					else if (bTop && this != panel.Charts[0])
						scrollerCapture = panel;
				}
			}

			// overriden for clicking on a scroller
			if (m_axisX.ScrollerIsVisible)
			{
				UIChartScrollBar scroller = m_axisX.Scroller;
				if (scroller.Bounds.Contains(mousePos) && scroller.IsHitTestVisible && scroller.DoMouseHandle(e))
					scrollerCapture = scroller;
			}

			if (scrollerCapture != null)
			{
				// Redirects the event and touch capture to the capturing element so that the moves
				// that follow go to it.
				e.Set(scrollerCapture, true);
				e.TouchCapture = true;
				scrollerCapture.ProcessMouseDown(e);
				return;
			}

			base.OnMouseDown(e);
			// initialize the scrolling parameters
			m_mouseDownX = mousePos.X;
			m_mouseDownMinArgument = -1;

			// if it is the left button of the mouse, update the cross lines
			if (System.Windows.Forms.MouseButtons.Left == e.Button && m_crossLines != null && m_crossLines.IsVisibleOnMouseEvent)
				m_crossLines.OnMouseChanged(e.Location, false);
		}

		/// <summary>
		/// Clicks select series only when selection does not follow mouse movement; otherwise
		/// OnMouseMove already handles selection.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_crossLines != null && m_crossLines.IsAlwaysVisible)
				m_crossLines.Position = e.FormLocation;
			if (!m_bSelectionOnMouseMove)
				ProcessSeriesSelection(e);
			base.OnClick(e);
		}

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			base.OnMouseMove(e);

			// left button is not pressed - process only series selection
			if (System.Windows.Forms.MouseButtons.None == e.Button)
			{
				if (m_bSelectionOnMouseMove)
					ProcessSeriesSelection(e);
			}
			// left button is pressed - scroll the chart
			else if (System.Windows.Forms.MouseButtons.Left == e.Button)
			{
				// check whether we are at its beginning and determine the type of the mouse action
				if (MouseAction.None == m_MouseAction && !e.ClickCanceled)
				{
					Point currPos = e.Location;
					if (m_crossLines != null && m_crossLines.IsVisibleOnMouseEvent)
					{
						// moving with cross lines
						e.ClickCanceled = true;
						m_MouseAction = MouseAction.CrossMoving;
					}
					else if (m_axisX.EnableScrolling && Math.Abs(m_mouseDownX - currPos.X) > Constants.DPIScaleX(5))
					{
						Point mouseDown = e.MouseDownLocation;

						e.ClickCanceled = true;
						m_MouseAction = MouseAction.Scrolling;

						m_mouseDownMinArgument = VisibleArguments.m_min;
						// The start argument is the current visible minimum, wherever the press
						// began, so scrolling runs from the current position.
						if (m_series != null && m_chartArea.Contains(mouseDown))
							m_mouseDownMinArgument = VisibleArguments.m_min;
					}
				}
				// process the mouse action if any
				if (MouseAction.None != m_MouseAction)
					OnMouseAction(e, m_MouseAction);
			}
		}

		/// <summary>
		/// The mode is saved before it is reset so the end of a scroll can still be recognised.
		/// </summary>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			MouseAction mouseAction = m_MouseAction;
			base.OnMouseUp(e);

			// reset the task
			m_MouseAction = MouseAction.None;

			if (m_crossLines != null && m_crossLines.IsVisibleOnMouseEvent && m_crossLines.IsVisible)
			{
				// force cross redraw
				if (m_chartPanel != null)
					m_chartPanel.Invalidate();
				else
					Invalidate();
				// Notifies the cross lines of their final position with the flag set to true,
				// unlike the false used while dragging.
				CrossLines.OnMouseChanged(m_crossLines.Position, true);
			}

			// if right task was performed, do final action
			if (MouseAction.Scrolling == mouseAction)
			{
				// complete the scrolling by calling the FirstVisibleValue property for the second time
				double value = FirstVisibleValue;
				// Assigns a range built from that value through VisibleArguments, so it passes
				// through the setter and the panel repaint once more.
				VisibleArguments = new ValueRange(value, value);
			}
			if (m_bSelectionOnMouseMove)
				ResetSeriesSelections();
		}

		/// <summary>
		/// This virtual mathod is called when the mouse moves accross the chart with
		/// the left button pressed.
		///
		/// The MouseAction is deffined by the <code>OnMouseMove</code> method.
		/// </summary>
		/// <seealso cref="MouseAction"/>
		/// <seealso cref="OnMouseDown"/>
		/// <seealso cref="OnMouseMove"/>
		/// <param name="e">UIMouseEventArgs</param>
		/// <param name="mouseAction">Mouse action performed.</param>
		protected virtual void OnMouseAction(UIMouseEventArgs e, MouseAction mouseAction)
		{
			// Acts on the field m_MouseAction, not on the mouseAction parameter.
			Point currPos = e.Location;

			if (m_crossLines != null && m_crossLines.IsAlwaysVisible)
				m_crossLines.Position = e.FormLocation;

			if (MouseAction.Scrolling == m_MouseAction)
			{
				double arg = m_mouseDownMinArgument;
				// Converts the drag distance in pixels to arguments: for example, a press at
				// x=200, a current x of 150, 10 pixels per point and a unit of 1 give the start
				// argument plus 5, so dragging left moves the view forward.
				arg += ((m_mouseDownX - currPos.X) / m_axisX.ActualPointSpacing) * m_axisX.MeasurementUnit;
				VisibleArguments = new ValueRange(arg, arg);
			}
			else if (MouseAction.CrossMoving == m_MouseAction)
			{
				CrossLines.OnMouseChanged(currPos, false);
				ProcessSeriesSelection(e);
			}
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Reserves room for a title placed outside the chart area: nothing for alignments before
		/// MiddleLeft, Near for the middle range and Farther from BottomLeft onward, each growing
		/// by the font height plus the vertical title padding.
		/// </summary>
		internal void AddTitleOffset(ref Offsets offsets)
		{
			if (!m_titleLocatedInsideChartArea)
			{
				string text = Text;
				if (!string.IsNullOrEmpty(text))
				{
					Alignment alignment = TextAlignment;
					if (alignment >= Alignment.MiddleLeft)
					{
						if (alignment >= Alignment.BottomLeft)
							offsets.Farther += FontHeight + m_titlePadding.Vertical;
						else
							offsets.Near += FontHeight + m_titlePadding.Vertical;
					}
				}
			}
		}

		/// <summary>
		/// Called for each chart of a panel with a shared offset that only ever grows, so the
		/// result is the largest left and right margins over all charts. As a side step it also
		/// stores this chart's vertical offsets and prepares both Y axes for the height that is
		/// left.
		/// </summary>
		internal void CalculatePanelsHOffsets(Graphics g, int height, ref Offsets hAxisOffset)
		{
			Offsets currAxisVOffset = Offsets.Empty;
			int iChartBorder = ChartBorder;

			int maxLabelHeight = Math.Max(m_axisY.m_sizes.LabelHeight, m_axisSecondaryY.m_sizes.LabelHeight);
			m_vAxisOffset = m_defaultAxisX.m_sizes.Offsets;
			AddTitleOffset(ref m_vAxisOffset);
			if (maxLabelHeight > 0)
				m_vAxisOffset.SetMinimum(maxLabelHeight * 5 / 8);
			m_vAxisOffset.SetMinimum(iChartBorder);

			int avaibleHeight = height - m_vAxisOffset.Total;
			m_axisY.OnPreparePaintY(g, avaibleHeight);
			m_axisSecondaryY.OnPreparePaintY(g, avaibleHeight);

			currAxisVOffset = m_axisY.m_sizes.Offsets;
			currAxisVOffset.Add(m_axisSecondaryY.m_sizes.Offsets);
			currAxisVOffset.SetMinimum(iChartBorder);

			// A legend outside the chart area that sits at the left or right in the middle band
			// widens that side by its width plus its horizontal margin; legends at the top or
			// bottom do not affect horizontal offsets.
			if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				switch (m_legend.VerticalAlignment)
				{
					case VAlignment.Top:
					case VAlignment.Bottom:
						break;
					default:
						switch (m_legend.HorizontalAlignment)
						{
							case HAlignment.Left: currAxisVOffset.Near += (m_legend.Width + m_legend.Margin.Horizontal); break;
							case HAlignment.Right: currAxisVOffset.Farther += (m_legend.Width + m_legend.Margin.Horizontal); break;
						}
						break;
				}
			}

			if (hAxisOffset.Near < currAxisVOffset.Near)
				hAxisOffset.Near = currAxisVOffset.Near;
			if (hAxisOffset.Farther < currAxisVOffset.Farther)
				hAxisOffset.Farther = currAxisVOffset.Farther;
		}

		/// <summary>
		/// Computes m_chartArea inside the given rectangle. A standalone chart takes its horizontal
		/// margins from its own Y axes and legend; a chart in a panel uses the panel's shared
		/// margins so the areas line up, and adds only top or bottom legend space itself.
		/// </summary>
		private void CalculateChartArea(Rectangle chart)
		{
			int iChartBorder = ChartBorder;
			Offsets vAxisOffset, hAxisOffset;

			int maxLabelHeight = Math.Max(m_axisY.m_sizes.LabelHeight, m_axisSecondaryY.m_sizes.LabelHeight);
			vAxisOffset = m_defaultAxisX.m_sizes.Offsets;
			AddTitleOffset(ref vAxisOffset);
			if (maxLabelHeight > 0)
				vAxisOffset.SetMinimum(maxLabelHeight * 5 / 8);
			vAxisOffset.SetMinimum(iChartBorder);

			if (m_chartPanel == null)
			{
				hAxisOffset = m_axisY.m_sizes.Offsets;
				hAxisOffset.Add(m_axisSecondaryY.m_sizes.Offsets);
				hAxisOffset.SetMinimum(iChartBorder);

				AddLegendOffset(ref vAxisOffset, ref hAxisOffset);

				// Farther is used as the top margin and Near as the bottom, as Total covers both.
				m_chartArea = new Rectangle(chart.X + hAxisOffset.Near, chart.Y + vAxisOffset.Farther,
					chart.Width - hAxisOffset.Total, chart.Height - vAxisOffset.Total);

				m_axisY.RefreshStartPosition(m_chartArea.Bottom);
				m_axisSecondaryY.RefreshStartPosition(m_chartArea.Bottom);
			}
			else
			{
				// Copies the panel's shared offset rather than this chart's own so that all charts
				// in the panel get the same left and right edges.
				hAxisOffset = new Offsets(m_chartPanel.m_hAxisOffset);
				hAxisOffset.SetMinimum(iChartBorder);

				if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
				{
					switch (m_legend.VerticalAlignment)
					{
						case VAlignment.Top: vAxisOffset.Farther += (m_legend.Height + m_legend.Margin.Vertical); break;
						case VAlignment.Bottom: vAxisOffset.Near += (m_legend.Height + m_legend.Margin.Vertical); break;
					}
				}
				m_chartArea = new Rectangle(chart.X + hAxisOffset.Near, chart.Y + vAxisOffset.Farther,
					chart.Width - hAxisOffset.Total, chart.Height - vAxisOffset.Total);

				m_axisX.RefreshStartPosition(m_chartArea.X);
				m_axisY.RefreshStartPosition(m_chartArea.Bottom);
				m_axisSecondaryY.RefreshStartPosition(m_chartArea.Bottom);
			}
			m_hAxisOffset = hAxisOffset;
			m_vAxisOffset = vAxisOffset;
		}

		private UIChartPaintEventArgsHandler m_preSeriesPaintEvent;
		public event UIChartPaintEventArgsHandler PreSeriesPaint { add { UIChartPaintEventArgsHandler eh, eh2; do { eh = m_preSeriesPaintEvent; eh2 = (UIChartPaintEventArgsHandler)System.Delegate.Combine(eh, value); } while (System.Threading.Interlocked.CompareExchange<UIChartPaintEventArgsHandler>(ref m_preSeriesPaintEvent, eh2, eh) != eh); } remove { UIChartPaintEventArgsHandler eh, eh2; do { eh = m_preSeriesPaintEvent; eh2 = (UIChartPaintEventArgsHandler)System.Delegate.Remove(eh, value); } while (System.Threading.Interlocked.CompareExchange<UIChartPaintEventArgsHandler>(ref m_preSeriesPaintEvent, eh2, eh) != eh); } }
		private UIChartPaintEventArgsHandler m_postSeriesPaintEvent;
		public event UIChartPaintEventArgsHandler PostSeriesPaint { add { UIChartPaintEventArgsHandler eh, eh2; do { eh = m_postSeriesPaintEvent; eh2 = (UIChartPaintEventArgsHandler)System.Delegate.Combine(eh, value); } while (System.Threading.Interlocked.CompareExchange<UIChartPaintEventArgsHandler>(ref m_postSeriesPaintEvent, eh2, eh) != eh); } remove { UIChartPaintEventArgsHandler eh, eh2; do { eh = m_postSeriesPaintEvent; eh2 = (UIChartPaintEventArgsHandler)System.Delegate.Remove(eh, value); } while (System.Threading.Interlocked.CompareExchange<UIChartPaintEventArgsHandler>(ref m_postSeriesPaintEvent, eh2, eh) != eh); } }

		/// <summary>
		/// Paints only the part of the chart area that needs redrawing, in this order: interlaced
		/// bands, strips, grid lines, levels, then series, then cross lines. Later layers draw over
		/// earlier ones.
		/// </summary>
		protected virtual void OnPaintChartArea(UIPaintEventArgs e, Rectangle chartArea, Rectangle rect)
		{
			Graphics g = e.Graphics;

			Rectangle dirtyClip = e.Clip.Rectangle;
			dirtyClip.Intersect(chartArea);
			if (dirtyClip.Width > 0 && dirtyClip.Height > 0)
			{
				UIClip prevClip = e.Clip;

				int iSeriesCount = m_series != null ? m_series.Count : 0;
				UIAxis _axisY = m_axisY;
				bool bSecondaryAxisVisible = m_axisSecondaryY.IsVisible && !(m_axisSecondaryY.Grids.DisplayType == MarksDisplay.Hidden);
				int left = dirtyClip.Left;
				int right = dirtyClip.Right;
				int top = dirtyClip.Top;
				// Bottom is made inclusive, one pixel inside the clip.
				int bottom = dirtyClip.Bottom - 1;

				// When the primary Y axis is hidden or has no grids, the secondary axis provides
				// the horizontal grids, strips and levels if it is visible with grids shown.
				if (MarksDisplay.Hidden == _axisY.Grids.DisplayType || !m_axisY.IsVisible)
				{
					if (bSecondaryAxisVisible)
						_axisY = m_axisSecondaryY;
				}
				// Paint XAxis - Horiziontal Interlaced
				Grids xgrids = m_defaultAxisX.Grids;
				Grids ygrids = _axisY.Grids;

				xgrids.DrawHInterlaced(e, left, top, right, bottom);
				ygrids.DrawVInterlaced(e, left, top, right, bottom);

				if (m_defaultAxisX.m_strips != null)
					m_defaultAxisX.m_strips.DrawHorizontal(e, m_defaultAxisX, left, top, right, bottom);
				if (_axisY.m_strips != null)
					_axisY.m_strips.DrawVertical(e, _axisY, left, top, right, bottom);

				xgrids.DrawHGrids(g, left, top, right, bottom);
				ygrids.DrawVGrids(g, left, top, right, bottom);

				if (m_defaultAxisX.m_levels != null)
					m_defaultAxisX.m_levels.DrawHorizontal(g, left, top, right, bottom);
				if (_axisY.m_levels != null)
					_axisY.m_levels.DrawVertical(g, left, top, right, bottom);
				// Paint DataTable
				using (UIChartPaintEventArgs args = new UIChartPaintEventArgs(e, dirtyClip, this, m_axisY))
				{
					if (chartArea.Width > 0)
					{
						Series argument = m_axisX.m_series;
						// Point spacing is truncated to whole pixels for the paint handlers and
						// the data table.
						int iActualPointSpacing = (int)m_axisX.ActualPointSpacing;
						if (m_preSeriesPaintEvent != null)
						{
							// A pre-paint handler that returns true takes over and suppresses the
							// data table's own series drawing; the post-paint handler still runs.
							if (m_preSeriesPaintEvent(this, args, chartArea, 0, iActualPointSpacing))
								argument = null;
						}
						if (argument != null && iSeriesCount > 0)
							m_dataTable.OnPaint(args, chartArea, 0, iActualPointSpacing);
						if (m_postSeriesPaintEvent != null)
							m_postSeriesPaintEvent(this, args, chartArea, 0, iActualPointSpacing);
					}
					if (m_crossLines != null)
						m_crossLines.Draw(g, rect, chartArea);
				}
				e.SetClip(prevClip);
			}
		}

		/// <summary>
		/// m_chartArea is stored relative to the element between paints; it is shifted into paint
		/// coordinates here and shifted back at the end of OnPaint.
		/// </summary>
		private void CalculateSizes(Graphics g, Rectangle rect)
		{
			Point location = rect.Location;
			int width = rect.Width;
			int height = rect.Height;

			m_chartArea.Offset(location.X, location.Y);
			// A standalone chart lays out in two passes, because axis label sizes depend on the
			// available space and that space depends on the label sizes. A second pass runs only
			// if the first one changed the chart area.
			if (m_chartPanel == null)
			{
				Rectangle oldRect = m_chartArea;
				int availWidth = width - m_hAxisOffset.Total;
				int availHeight = height - m_vAxisOffset.Total;

				m_axisX.CalculateVisibleRange(availWidth);
				m_axisY.OnPreparePaintY(g, availHeight);
				m_axisSecondaryY.OnPreparePaintY(g, availHeight);
				m_axisX.OnPreparePaintX(g);

				CalculateChartArea(rect);

				if (availWidth != m_chartArea.Width)
				{
					m_axisX.CalculateVisibleRange(m_chartArea.Width);
					// Moves oldRect's X far to the left so that the comparison below reports a
					// change and the second pass runs after a width change.
					oldRect.X = -1000;
				}
				if (oldRect != m_chartArea)
				{
					// refresh
					availHeight = height - m_vAxisOffset.Total;
					m_axisY.OnPreparePaintY(g, availHeight);
					m_axisSecondaryY.OnPreparePaintY(g, availHeight);
					m_axisX.OnPreparePaintX(g);

					CalculateChartArea(rect);
				}
			}
			else
			{
				CalculateChartArea(rect);
			}
			// Records where value 0 of each axis falls in pixels on the other axis, so that each
			// axis can be drawn through the other's zero point.
			m_defaultAxisX.m_axisPosition0 = m_axisY.ValueToPixelPosition(0.0);
			m_axisY.m_axisPosition0 = m_axisSecondaryY.m_axisPosition0 = m_defaultAxisX.ValueToPixelPosition(0.0);
		}

		/// <summary>
		/// Lays out the chart, then paints the background, axes, border and chart area contents
		/// when the dirty region overlaps the chart area; otherwise it paints only the axes, which
		/// lie outside the area. Title and legend are painted in either case.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics g = e.Graphics;

			Point location = rect.Location;
			int chartBorder = 0;

			Rectangle dirtyClip = e.Clip.Rectangle;

			CalculateSizes(g, rect);
			dirtyClip.Intersect(m_chartArea);
			if (dirtyClip.Width > 0 && dirtyClip.Height > 0)
			{
				// Paint the Border and the Chart Area
				Rectangle chartRectangle = m_chartArea;
				if (!UIBrushBase.IsNull(m_chartAreaBackground))
				{
					chartBorder = ChartBorder;
					// The background is grown by one pixel less than the border width on each
					// side; for example, a border of 3 grows it by 2.
					if (chartBorder > 1)
						chartRectangle.Inflate(chartBorder - 1, chartBorder - 1);

					m_chartAreaBackground.Fill(e, chartRectangle);
				}
				if (m_crossLines != null)
					m_crossLines.Calculate(rect, m_chartArea);

				if (m_chartArea.Width > 0 && m_chartArea.Height > 0)
				{
					m_defaultAxisX.DrawHAxis(e, rect, m_chartArea);
					m_axisY.DrawVAxis(e, rect, m_chartArea);
					m_axisSecondaryY.DrawVAxis(e, rect, m_chartArea);
				}

				if (chartBorder > 0)
					m_chartAreaBackground.DrawFrame(e, chartRectangle);

				OnPaintChartArea(e, m_chartArea, rect);
			}
			else
			{
				if (m_chartArea.Width > 0 && m_chartArea.Height > 0)
				{
					m_defaultAxisX.DrawHAxis(e, rect, m_chartArea);
					m_axisY.DrawVAxis(e, rect, m_chartArea);
					m_axisSecondaryY.DrawVAxis(e, rect, m_chartArea);
				}
			}

			// Paint Caption
			string text = Text;
			if (!string.IsNullOrEmpty(text))
			{
				// The title is aligned within the chart area or within the whole element,
				// depending on TitleLocatedInsideChartArea.
				Rectangle textRect = m_titlePadding.ToRectangle((m_titleLocatedInsideChartArea) ? m_chartArea : rect);
				GraphicsEx.DrawAlignedString(g, text, Font, base.ActualDrawObjects.ForeBrush, base.ActualDrawObjects.ShadowForeBrush, textRect, TextAlignment, DrawStringOptions.FontScaleY);
			}

			if (m_legend != null && m_legend.Visible)
			{
				Point position;
				if (m_legend.Align == LegendAlign.OverTheChartArea)
					position = m_legend.CalculatePosition(m_chartArea);
				else
				{
					if (!m_titleLocatedInsideChartArea && !string.IsNullOrEmpty(text))
					{
						Alignment alignment = TextAlignment;
						// With a top legend and a title aligned from BottomLeft onward outside the
						// chart area, the legend's box is shifted down by the title height.
						if (m_legend.VerticalAlignment == VAlignment.Top && alignment >= Alignment.MiddleLeft && alignment >= Alignment.BottomLeft)
						{
							int titleHeight = FontHeight + m_titlePadding.Vertical;
							rect.Y += titleHeight;
							rect.Height -= titleHeight;
						}
					}
					position = m_legend.CalculatePosition(rect);
				}

				m_legend.DrawElement(e, position);
			}

			// Restores the relative form of m_chartArea that CalculateSizes expects on the next
			// paint.
			m_chartArea.Offset(-location.X, -location.Y);
		}
		/// <summary>
		/// Scales the element, each axis and the data table, and marks the element as scaled.
		/// </summary>
		protected override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			m_axisX.ScaleElement(factor, specified);
			m_axisY.ScaleElement(factor, specified);
			m_axisSecondaryY.ScaleElement(factor, specified);
			SetFlags(ElementInternalFlags.IsScaled, true);
			m_dataTable.ScaleElement(factor, specified);
		}

		protected override void OnChartAreaBrushPropertyChanged(object obj, UIBrushEventArgs e)
		{
			if (e.Property == BrushProperty.BackColor)
				Invalidate();
			base.OnChartAreaBrushPropertyChanged(obj, e);
		}

		#endregion

		#region Chart Utils

		/// <summary>
		/// Recomputes this chart's own left and right margins from its Y axes, the border and a
		/// middle-band legend, and returns true if they changed, so the caller can tell whether the
		/// panel layout has to be redone.
		/// </summary>
		internal bool CalculateChartHPadding()
		{
			Offsets curHOffset = m_hAxisOffset;
			m_hAxisOffset = m_axisY.m_sizes.Offsets;
			m_hAxisOffset.Add(m_axisSecondaryY.m_sizes.Offsets);
			m_hAxisOffset.SetMinimum(ChartBorder);

			if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				switch (m_legend.VerticalAlignment)
				{
					case VAlignment.Top:
					case VAlignment.Bottom:
						break;

					default:
						switch (m_legend.HorizontalAlignment)
						{
							case HAlignment.Left: m_hAxisOffset.Near += m_legend.Width; break;
							case HAlignment.Right: m_hAxisOffset.Farther += m_legend.Width; break;
						}
						break;
				}
			}
			return curHOffset != m_hAxisOffset;
		}

		/// <summary>
		/// Axes measure their labels with the font, so they are told about the change before the
		/// repaint.
		/// </summary>
		protected internal override void OnFontChanged(UIElement fontOwner, System.Drawing.Font font)
		{
			base.OnFontChanged(fontOwner, font);
			m_axisX.OnFontChanged();
			m_axisY.OnFontChanged();
			m_axisSecondaryY.OnFontChanged();
			Invalidate();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Yields null when the new parent is not a UIChartPanel, which switches the chart to
			// standalone layout.
			m_chartPanel = Parent as UIChartPanel;
		}

		/// <summary>
		/// Factory for all three axes; a subclass can override it to supply its own axis type.
		/// </summary>
		protected virtual UIAxis OnCreateAxis(bool bArgumentAxis, bool bSecondary)
		{
			return new UIAxis(this, Style, bArgumentAxis, bSecondary);
		}
		/// <summary>
		/// Collects one legend item for each primary or secondary data series that shows in the
		/// legend and has legend text, and recurses into the columns of a TableSeries even when the
		/// table's own text is empty.
		/// </summary>
		private void AddLegendItems(ref List<LegendItem> items, SeriesCollection series)
		{
			int iCount = series.Count;

			for (int iIndex = 0; iIndex < iCount; iIndex++)
			{
				Series aSeries = series[iIndex];
				if (aSeries.m_displayType == DisplayType.PrimaryData || aSeries.m_displayType == DisplayType.SecondaryData)
				{
					if (aSeries.ShowInLegend)
					{
						string text = aSeries.LegendText;
						if (!string.IsNullOrEmpty(text))
							items.Add(new LegendItem(aSeries, text, aSeries.Color));

						if (aSeries is TableSeries)
							AddLegendItems(ref items, ((TableSeries)aSeries).Column);
					}
				}
			}
		}

		/// <summary>
		/// Returns null rather than an empty list when there are no series or none of them produces
		/// an item.
		/// </summary>
		public override List<LegendItem> GetLegentItems()
		{
			if (m_series != null && m_series.Count > 0)
			{
				List<LegendItem> items = new List<LegendItem>();
				AddLegendItems(ref items, Series);

				if (items.Count > 0)
					return items;
			}
			return null;
		}

		/// <summary>
		/// Sets a range with equal minimum and maximum on the current X axis directly, without the
		/// change check of VisibleArguments, and repaints the panel if there is one.
		/// </summary>
		internal void SetVisibleArgumentRange(double minVisibleValue)
		{
			m_axisX.VisibleRange = new ValueRange(minVisibleValue, minVisibleValue);
			if (m_chartPanel != null)
				m_chartPanel.Invalidate();
		}

		/// <summary>
		/// Assigns the range to the current X axis directly and repaints the panel if there is one.
		/// </summary>
		internal void SetVisibleArgumentRange(ValueRange range, bool validateMax)
		{
			m_axisX.VisibleRange = range;
			if (m_chartPanel != null)
				m_chartPanel.Invalidate();
		}
		#endregion // UIChart Utils

		#region UIElement Utils

		/// <summary>
		/// Sets 5-pixel padding and takes window background and window text colours from the style,
		/// with a transparent second colour.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			m_padding = new Thickness(5);
			style.UIBaseAppearance.Set(style.DefaultColors.Window, Color.Transparent, style.DefaultColors.WindowText, 0);
		}

		#endregion
	}
}

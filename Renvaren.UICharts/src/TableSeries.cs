/******************************************************************************

	File:       TableSeries.cs
	Comment:    Data and series visualization properties

******************************************************************************/

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Renvaren.UIElements;

namespace Renvaren.UICharts
{
    // **************************************************************************
    //
    //  class TableSeries
    //
    // **************************************************************************
    public class TableSeries : Series
    {
		/// <summary>
		/// Combines several child series, the columns, into one table series with a shared row
		/// count and argument series. An argument column supplies the x values for the other
		/// columns; without one, the Arguments of a FinancialSeries column is used instead. Data
		/// columns are split into primary and secondary groups plotted on AxisY and AxisSecondaryY.
		/// RecalculateGroups rebuilds this split lazily whenever m_recalculateGroups is set, and
		/// columns whose views share point space are drawn together by DrawGroup. ValidateRowCount
		/// keeps the row count at the shortest non-empty column and clears the per-axis
		/// visible-range caches.
		/// </summary>
		private SeriesCollection m_column;
        /// <summary>
        /// The argument series this table attached, either an argument column or one taken from a
        /// FinancialSeries column; the same series is also placed in m_arguments.
        /// </summary>
        internal Series m_ownArguments;
        /// <summary>
        /// Column count as last recorded by ValidateRowCount.
        /// </summary>
        private int m_columns;

        /// <summary>
        /// Per-axis cache. The list holds one axis's data columns, and VisibleRange is reused as
        /// long as ArgumentRange equals the argument range being requested.
        /// </summary>
        internal class DataCache : List<Series>
        {
            public ValueRange ArgumentRange;
            public ValueRange VisibleRange;

            /// <summary>
            /// Also empties the column list, unlike ResetCache, which clears only the two ranges.
            /// </summary>
            public void Reset()
            {
                VisibleRange = ValueRange.NULL;
                ArgumentRange = ValueRange.NULL;
                Clear();
            }
        }

        private DataCache m_primary = new DataCache();
        private DataCache m_secondary = new DataCache();

        /// <summary>
        /// Raised by every change that can alter column roles, views or membership;
        /// RecalculateGroups clears it.
        /// </summary>
        private bool m_recalculateGroups = true;
        /// <summary>
        /// Columns of each axis whose views share point space. After RecalculateGroups each list is
        /// either empty or holds at least two columns.
        /// </summary>
        private List<Series> m_primaryBars = new List<Series>();
        private List<Series> m_secondaryBars = new List<Series>();

        // ----------------------------------------------------------------------
        //  public TableSeries() { }
        // ----------------------------------------------------------------------
        public TableSeries()
        {
            // Each constructor clears the Dataset flag and creates the column collection owned by
            // this table.
            m_flags &= ~SeriesInternalFlags.Dataset;

            m_column = new SeriesCollection(this);
        }

        /// <summary>
        /// Sets the chart owner directly; the collection is still empty, so no column needs the
        /// owner yet.
        /// </summary>
        internal TableSeries(UIChartBase chart)
        {
            m_flags &= ~SeriesInternalFlags.Dataset;

			m_column = new SeriesCollection(this);
            m_chart = chart;
		}

		public TableSeries(Series[] columns) 
		{
            m_flags &= ~SeriesInternalFlags.Dataset;
			m_column = new SeriesCollection(this);

			// A null array leaves the table with no columns; otherwise columns are added in array
			// order.
			if (columns != null)
			{
				for (int i = 0; i < columns.Length; i++)
					m_column.Add(columns[i]);
			}
		}
        /// <summary>
        /// Columns are detached from this table's handlers before the collection is disposed, so
        /// their later events no longer reach this table.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_column != null)
                {
                    m_columns = 0;
                    m_ownArguments = m_arguments = null;

                    for (int i = 0; i < m_column.Count; i++)
                    {
                        m_column[i].PropertyChanged -= ColumnPropertyChanged;
                        m_column[i].DataSourceChanged -= ColumnDataSourceChanged;
                    }
                    m_column.Dispose(); m_column = null;
                }
            }

            base.Dispose(disposing);
        }

        // ----------------------------------------------------------------------
        //	object this[int index] { get set }
        // ----------------------------------------------------------------------
        public override object this[int index]
        {
            get
            {
                // Rows are addressed through the argument series, and the result is null when no
                // arguments are attached. The setter discards assignments.
                if (m_arguments == null)
                    return null;

                return m_arguments[index];
            }
            set
            { 
            }
        }
		// ----------------------------------------------------------------------
		//	object this[int col, int row] { get set }
        // ----------------------------------------------------------------------
        public virtual object this[int col, int row]
        {
            // The column and row are passed straight to the collection and the column, with no
            // range check here; the setter discards assignments.
            get { return m_column[col][row]; }
            set
            {
            }
        }
        // ----------------------------------------------------------------------
        //	int Rows { get }
        // ----------------------------------------------------------------------
        public int Rows { get { return m_count; } }
        // ----------------------------------------------------------------------
        //	int Columns { get }
        // ----------------------------------------------------------------------
        public int Columns { get { return m_columns; } }
        // ----------------------------------------------------------------------
        //	SeriesCollection Column { get }
        // ----------------------------------------------------------------------
		public SeriesCollection Column	{ get { return m_column; } }
        
        // ----------------------------------------------------------------------
        //	public void AddColumn(Series series)
        // ----------------------------------------------------------------------
        public void AddColumn(Series series)
        {
            // A new column can change grouping and the row count, so the flag is raised and rows
            // are recounted at once.
            m_recalculateGroups = true;
            m_column.Add(series);
            ValidateRowCount();
        }
		// **********************************************************************
		//	Overrides
		// **********************************************************************
		internal override void SetOwner(UIChartBase chart)
		{
			// Every column gets the same chart owner as the table.
			m_chart = chart;
			if (m_column != null)
			{
				for (int i = 0; i < m_column.Count; i++)
					m_column[i].SetOwner(chart);
			}
		}
        // ----------------------------------------------------------------------
        //	protected internal virtual void OnColumnAdded(Series series)
        // ----------------------------------------------------------------------
        protected internal virtual void OnColumnAdded(Series series)
        {
            // These subscriptions route each column's data and property changes back through
            // ColumnDataSourceChanged and ColumnPropertyChanged.
            m_recalculateGroups = true;
            series.PropertyChanged += ColumnPropertyChanged;
            series.DataSourceChanged += ColumnDataSourceChanged;

            // An argument column becomes this table's arguments at once; a later argument column
            // replaces an earlier one.
            if (series.m_displayType == DisplayType.Arguments)
            {
                    SetArguments(m_ownArguments = m_arguments = series);
            }
            else
            {
                // While the table has no arguments, a FinancialSeries column lends its own
                // Arguments series. That series is then subscribed and registered with the chart
                // like a column, although it is not in the collection.
                if (m_ownArguments == null)
                {
                    FinancialSeries financial = series as FinancialSeries;
                    if (financial != null && financial != m_ownArguments)
                    {
                        if ((m_ownArguments = financial.Arguments) != null)
                        {
                            m_arguments = m_ownArguments;
                            SetArguments(m_ownArguments);
                            m_ownArguments.PropertyChanged += ColumnPropertyChanged;
                            m_ownArguments.DataSourceChanged += ColumnDataSourceChanged;

                            if (m_chart != null)
                                m_chart.OnSeriesAdded(m_ownArguments);
                        }
                    }
                }

                // Data columns without arguments of their own share the table's.
                if (m_ownArguments != null && series.m_arguments == null)
                    series.SetArguments(m_ownArguments);
            }

            // The chart learns of the column only after its arguments are settled.
            if (m_chart != null)
                m_chart.OnSeriesAdded(series);

            ValidateRowCount();
        }
        // ----------------------------------------------------------------------
        //	protected internal virtual void OnColumnRemoved(Series series) { }
        // ----------------------------------------------------------------------
        protected internal virtual void OnColumnRemoved(Series series)
        {
            // The chart drops the column first, and the argument links are undone afterwards.
            m_recalculateGroups = true;
            if (m_chart != null)
                m_chart.OnSeriesRemoved(series);

            // Removing the argument column itself detaches the table's arguments.
            if (m_ownArguments == series)
            {
                m_ownArguments = null;
                SetArguments(null);
            }
            else if (m_ownArguments != null && series is FinancialSeries && m_ownArguments == ((FinancialSeries)series).Arguments)
            {
                // If the removed column had lent its Arguments, that series is unregistered from
                // the chart and unsubscribed as well, reversing what OnColumnAdded did.
                if (m_chart != null)
                    m_chart.OnSeriesRemoved(m_ownArguments);
                m_ownArguments.PropertyChanged -= ColumnPropertyChanged;
                m_ownArguments.DataSourceChanged -= ColumnDataSourceChanged;

                m_ownArguments = null;
                SetArguments(null);
            }

            // The column's own handlers go last, followed by a row recount.
            series.PropertyChanged -= ColumnPropertyChanged;
            series.DataSourceChanged -= ColumnDataSourceChanged;

            m_recalculateGroups = true;
            ValidateRowCount();
        }
        // ----------------------------------------------------------------------
        //	private void ColumnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
        // ----------------------------------------------------------------------
        private void ColumnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
        {
            // Rows are recounted before the base is told. Calling the base directly skips this
            // class's override, which would push the source back into every column. The base
            // receives the collection and the column count.
            ValidateRowCount();
            base.OnDataSourceChanged(m_column, m_columns, e.DataSourceUpdated);
        }
        // ----------------------------------------------------------------------
        //	private void ColumnPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
        // ----------------------------------------------------------------------
        private void ColumnPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
        {
            // A role or scale-type change can move a column between groups or change its length,
            // so groups and rows are refreshed. Every change is then handled as a property change
            // of the table itself.
            if ((e.Flags & PropertyChangedFlags.SeriesRoleChange) == PropertyChangedFlags.SeriesRoleChange ||
                (e.Flags & PropertyChangedFlags.ScaleTypeChange) == PropertyChangedFlags.ScaleTypeChange)
            {
                m_recalculateGroups = true;
                ValidateRowCount();
            }
            OnPropertyChanged(e.Flags, e.PropertyName);
        }

        // ----------------------------------------------------------------------
        //	protected override void OnDataSourceChanged(object value, int count)
        // ----------------------------------------------------------------------
        protected override void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
        {
            // The same source is handed to each column, last to first, and rows are counted from
            // the columns' new lengths. The base then receives that row count rather than the
            // incoming count.
            m_count = 0;
            m_recalculateGroups = true;
            for (int i = m_column.Count - 1; i >= 0; i--)
                m_column[i].SetDataSource(value, count);

            ValidateRowCount();
            base.OnDataSourceChanged(value, m_count, bSrcUpdated);
        }
        // ----------------------------------------------------------------------
        //	protected internal override void OnPropertyChanged(PropertyChangedFlags s)
        // ----------------------------------------------------------------------
		protected internal override void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
        {
            if (changeType == PropertyChangedFlags.ViewTypeChange)
            {
                m_recalculateGroups = true;
                if (ViewType == ViewType.StackedBar && ToDouble != SumOfAbsValues)
                    ToDouble = SumOfAbsValues;
                else if (ViewType == ViewType.FullStackedBar && ToDouble != SumOf100)
                    ToDouble = SumOf100;
                else if (ToDouble != SumOfValues)
                    ToDouble = SumOfValues;
            }
		    base.OnPropertyChanged(changeType, propertyName);
        }
        // ----------------------------------------------------------------------
        //	protected override ValueRange OnCalculateRange(int startIdx, int endIdx)
        // ----------------------------------------------------------------------
        protected override ValueRange OnCalculateRange(int startIdx, int endIdx)
        {
            // FullStackedBar always spans 0 to 100, matching SumOf100.
            if (m_viewType == ViewType.FullStackedBar)
                return new ValueRange(0, 100);

            if (m_viewType == ViewType.StackedBar)
            {
                // An empty table, or an end index of zero, gives no range; otherwise endIdx is
                // clamped to the last row.
                if (m_count <= 0 || endIdx <= 0)
                    return ValueRange.NULL;

                if (endIdx >= m_count)
                    endIdx = m_count - 1;

                // For a numeric scale, a CalculateNumericRange hook takes precedence over the
                // built-in calculation.
                if (m_actualScaleType == ScaleType.Numeric && m_column.Count > 0)
                {
                    if (CalculateNumericRange != null)
                        return CalculateNumericRange(startIdx, endIdx);

                    return CalculateCumulativeVisibleRange(startIdx, endIdx);
                }
            }
            else
			{
                if (m_count <= 0 || endIdx <= 0)
                    return ValueRange.NULL;

                if (endIdx >= m_count)
                    endIdx = m_count - 1;

                if (m_actualScaleType == ScaleType.Numeric && m_column.Count > 0)
                {
                    if (CalculateNumericRange != null)
                        return CalculateNumericRange(startIdx, endIdx);

                    return CalculateVisibleRange(startIdx, endIdx);
                }
            }

            // Reached for non-numeric scales: the range runs from the aggregate value of the first
            // row to that of the last.
            return new ValueRange(ToDouble(0), ToDouble(m_count - 1));
        }
        // ----------------------------------------------------------------------
        //	private ValueRange CalculateCumulativeVisibleRange(int startIdx, int endIdx)
        // ----------------------------------------------------------------------
        private ValueRange CalculateCumulativeVisibleRange(int startIdx, int endIdx)
        {
            var range = new ValueRange();
            int columns = m_column.Count;

            // Starting from the int extremes lets the first row replace both bounds.
            range.m_min = int.MaxValue;
            range.m_max = int.MinValue;

            // for each visible series 
            for (int i = startIdx; i <= endIdx; i++)
            {
                // compute minimum and maximum visible value
                double current = 0;

                for (int col = 0; col < columns; col++)
                {
                    // A row's stack height sums the absolute values of the columns long enough to
                    // have that row. Values 3 and -2 stack to 5, and the range spans the lowest
                    // and highest stacks in startIdx..endIdx.
                    if (i >= m_column[col].Count)
                        continue;

                    var value = m_column[col].ToDouble(i);
                    current += (value < 0 ? -value : value);
                }
                // ensure proper min/max calculation for stacked bars charts
                if (current > range.m_max) range.m_max = current;
                if (current < range.m_min) range.m_min = current;
            }

            return range;
        }
        // ----------------------------------------------------------------------
        //	private ValueRange CalculateVisibleRange(int startIdx, int endIdx)
        // ----------------------------------------------------------------------
        private ValueRange CalculateVisibleRange(int startIdx, int endIdx)
        {
            var range = new ValueRange();
            int columns = m_column.Count;

            // Plain minimum and maximum over every value in the rows. A column shorter than endIdx
            // is skipped entirely; if every column is skipped, min stays int.MaxValue and max
            // stays int.MinValue.
            range.m_min = int.MaxValue;
            range.m_max = int.MinValue;

            // for each visible series 
            for (int col = 0; col < columns; col++)
            {
                Series s = m_column[col];
                if(endIdx <= s.Count)
                    for (int i = startIdx; i <= endIdx; i++)
                    {
                        // compute minimum and maximum visible value
                        double val = s.ToDouble(i);
                        if (val > range.m_max) range.m_max = val;
                        if (val < range.m_min) range.m_min = val;
                    }
            }

            return range;
        }

        // ----------------------------------------------------------------------
        //	protected internal override void OnVisibleArgumentRangeChanged(ValueRange arguments)
        // ----------------------------------------------------------------------
        protected internal override void OnVisibleArgumentRangeChanged(ValueRange arguments)
        {
            // Own arguments and the base are updated first. The column loop and view notification
            // then run only when the range differs from the one recorded in the primary cache.
            if(m_ownArguments != null)
                m_ownArguments.OnVisibleArgumentRangeChanged(arguments);

            base.OnVisibleArgumentRangeChanged(arguments);

            if (m_primary.ArgumentRange != arguments)
			{
                int columns = m_column.Count;
                // After these assignments neither cache matches the new range in
                // CalculateVisibleRange. The primary cache has no visible range and the secondary
                // has no argument range, so both are recomputed on the next request.
                m_primary.ArgumentRange = m_secondary.VisibleRange = arguments;
                m_primary.VisibleRange = m_secondary.ArgumentRange = ValueRange.NULL;

                // for each visible series 
                for (int col = 0; col < columns; col++)
                {
                    Series s = m_column[col];
                    // Only columns already attached to a chart receive the new range.
                    if(s != null && s.m_chart != null)
                        s.OnVisibleArgumentRangeChanged(arguments);
                }
                if (m_view != null)
                    m_view.OnVisibleArgumentRangeChanged();
            }
        }
        // ----------------------------------------------------------------------
        //	internal ValueRange CalculateVisibleRange(DisplayType type, ValueRange arguments)
        // ----------------------------------------------------------------------
        internal ValueRange CalculateVisibleRange(DisplayType type, ValueRange arguments)
        {
            // Groups are rebuilt first, because RecalculateGroups fills the caches' column lists.
            if (m_recalculateGroups)
                RecalculateGroups();

            DataCache cache;
            if (type == DisplayType.PrimaryData)
                cache = m_primary;
            else if (type == DisplayType.SecondaryData)
                cache = m_secondary;
            else
                return ValueRange.NULL;

            // Cache hit: a range already computed for the same arguments is returned without
            // walking the columns.
            if (cache.VisibleRange.IsNULL == false && cache.ArgumentRange == arguments)
                return cache.VisibleRange;

            ValueRange range = ValueRange.NULL;
            int count = cache.Count;
            // The argument range is stored before the loop, so the result computed below is keyed
            // to it.
            cache.ArgumentRange = arguments;

            for (int i = 0; i < count; i++)
            {
                Series s = cache[i];
                // Takes the union of the visible ranges of non-empty columns that take part in
                // auto range; 0..10 and -5..4 give -5..10. If none qualify, NULL is stored and the
                // next call recomputes.
                if(s.Count > 0 && s.ApplyForAutoRangeCalculation)
                {
                    ValueRange r = s.VisibleRange;
                    if (r.IsNULL == false)
                    {
                        if (range.IsNULL)
                            range = r;
                        else
                        {
                            if (range.m_min > r.m_min) range.m_min = r.m_min;
                            if (range.m_max < r.m_max) range.m_max = r.m_max;
                        }
                    }
                }
            }

            return cache.VisibleRange = range;
        }
        // ----------------------------------------------------------------------
        //	private void ValidateRowCount()
        // ----------------------------------------------------------------------
        private void ValidateRowCount()
        {
            // The row count is the smallest count among non-empty columns, starting from column 0.
            // Counts 0, 50, 30 give 30, and 40, 0, 60 give 40; with every column empty it is 0.
            m_count = 0;
            ResetCache();
            if ((m_columns = m_column.Count) > 0)
            {
                m_count = m_column[0].Count;
                for (int i = 1; i < m_columns; i++)
                {
                    int c = m_column[i].Count;
                    if (c > 0 && (m_count == 0 || m_count > c))
                        m_count = c;
                }
            }
        }

        // ----------------------------------------------------------------------
        //	internal override bool Select(Point p)
        // ----------------------------------------------------------------------
        internal override bool Select(Point p)
        {
            int columns = m_column.Count;
            int selectedIndex = -1;

            // A hidden table ignores the point.
            if (IsVisible == false)
                return false;

            if (m_view != null)
            {
                // A stacked view hit-tests whole rows: hitting the row already selected clears the
                // selection to -1, and otherwise the hit row becomes SelectedIndex.
                if (m_view is StackedBarView)
                {
					selectedIndex = m_view.HitTest(p);
			        if (m_selectedIndex == selectedIndex)
				        selectedIndex = -1;

			        SelectedIndex = selectedIndex;
			        return selectedIndex > 0;
                }
                // Grouped bars are tested through the primary group when it has members, otherwise
                // through the secondary one.
                var bars = m_primaryBars.Count > 0 ? m_primaryBars : m_secondaryBars;
                for (int count = bars.Count, i = 0; i < count; i++)
                    bars[i].Select(p);
            }

            for (int i = 0; i < columns; i++)
            {
                Series s = m_column[i];

                // Columns flagged as grouped are skipped here; only primary and secondary data
                // columns are tested.
                if ((s.m_flags & SeriesInternalFlags.InternalGroup) != 0)
                    continue;

                if (s.m_displayType == DisplayType.PrimaryData || s.m_displayType == DisplayType.SecondaryData)
                    s.Select(p);
            }

            // This path returns false whatever the columns did with the point.
            return false;
        }

        internal bool HasSelectedSeries
        {
            get
            {
                // True when any column is selected as a whole or has a selected point.
                for (int i = m_column.Count - 1; i >= 0; i--)
                {
                    Series s = m_column[i];
                    if ((s != null && s.IsSelected) || s.SelectedIndex >= 0)
                        return true;
                }
                return false;
            }
        }

        // ----------------------------------------------------------------------
        //	internal void ResetCache()
        // ----------------------------------------------------------------------
        internal void ResetCache()
        {
            // Clears only the ranges and keeps the column lists, so the current grouping stays in
            // place.
            m_primary.VisibleRange = m_primary.ArgumentRange = ValueRange.NULL;
            m_secondary.VisibleRange = m_secondary.ArgumentRange = ValueRange.NULL;
        }

        // ----------------------------------------------------------------------
        //	private void RecalculateGroups()
        // ----------------------------------------------------------------------
        private void RecalculateGroups()
        {
            int columns = m_column.Count;
            // The flag is cleared first, and all groups and caches start empty before the columns
            // are sorted into them.
            m_recalculateGroups = false;
            m_primary.Reset();
            m_secondary.Reset();
            m_primaryBars.Clear();
            m_secondaryBars.Clear();

            for (int i = 0; i < columns; i++)
            {
                Series s = m_column[i];

                TableSeries table = s as TableSeries;
                // A nested table rebuilds its own groups first, if they are marked stale.
                if (table != null && table.m_recalculateGroups)
                    table.RecalculateGroups();

                // Every column's group flag is recomputed from scratch on each rebuild.
                s.m_flags &= ~SeriesInternalFlags.InternalGroup;

                if (s.m_displayType == DisplayType.PrimaryData)
                {
                    m_primary.Add(s);
                    // A column whose view shares point space joins its axis's bar group. It is
                    // flagged so that painting and selection skip it individually.
                    if (s.View.m_bSharePointSpace)
                    {
                        s.m_flags |= SeriesInternalFlags.InternalGroup;
                        m_primaryBars.Add(s);
                    }
                }
                else if (s.m_displayType == DisplayType.SecondaryData)
                {
                    // Secondary columns follow the same rules for the second axis.
                    m_secondary.Add(s);
                    if (s.View.m_bSharePointSpace)
                    {
                        s.m_flags |= SeriesInternalFlags.InternalGroup;
                        m_secondaryBars.Add(s);
                    }
                }
                else if (s.m_displayType == DisplayType.Arguments)
                {
                    // An argument column found here becomes the table's arguments, and is attached
                    // again only if it differs from m_arguments.
                    m_ownArguments = s;
                    if (m_arguments != s)
                        SetArguments(s);
                }
            }

            // A lone sharing column has nothing to share space with, so it is released and painted
            // as an ordinary column.
            if (m_primaryBars.Count == 1)
          {
                m_primaryBars[0].m_flags &= ~SeriesInternalFlags.InternalGroup;
                m_primaryBars.Clear();
            }
            if (m_secondaryBars.Count == 1)
            {
                m_secondaryBars[0].m_flags &= ~SeriesInternalFlags.InternalGroup;
                m_secondaryBars.Clear();
            }
        }

        // ----------------------------------------------------------------------
        //	protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea, int pointShift, int pointWidth)
        // ----------------------------------------------------------------------
        protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea, int pointShift, int pointWidth)
        {
            UIChart chart = e.Chart;
            // Painting needs the chart for its axes; without it nothing is drawn.
            if (chart == null) return;
            int count = m_column.Count;

            // Groups are rebuilt before painting so the group flags tested below are current.
            if (m_recalculateGroups)
                RecalculateGroups();
          
            // Groups are drawn first, with e.m_axisY set to the axis each group belongs to.
            if (m_primaryBars.Count > 0)
            {
                e.m_axisY = chart.AxisY;
                DrawGroup(e, chartArea, m_primaryBars, pointShift, pointWidth);
            }
            if (m_secondaryBars.Count > 0)
            {
                e.m_axisY = chart.AxisSecondaryY;
                DrawGroup(e, chartArea, m_secondaryBars, pointShift, pointWidth);
            }

            // The remaining data columns are painted one by one on their own axis; grouped and
            // argument columns are not painted here.
            for (int i = 0; i < count; i++)
            {
                Series s = m_column[i];

                if ((s.m_flags & SeriesInternalFlags.InternalGroup) != 0)
                    continue;

                if (s.m_displayType == DisplayType.PrimaryData)
                {
                    e.m_axisY = chart.AxisY;
                    s.OnPaint(e, chartArea, pointShift, pointWidth);
                }
                else if (s.m_displayType == DisplayType.SecondaryData)
                {
                    e.m_axisY = chart.AxisSecondaryY;
                    s.OnPaint(e, chartArea, pointShift, pointWidth);
                }
            }
        }
        
        private void DrawGroup(UIChartPaintEventArgs e, Rectangle chartArea, List<Series> series, int pointShift, int pointWidth)
        {
            // The layout is chosen by the table's own View, whose PointLocation is copied to each
            // column's view.
            var view = View;
			var pointLocation = view.PointLocation;
			var origin = chartArea.Location;

            int count = series.Count, width;

            if (view is ColumnView)
            {
                if (view.m_bSharePointSpace)
                {
                    var column = view as ColumnView;

                    column.m_origin = origin;
                    column.Initialize(e, pointShift, pointWidth);
                    // Side-by-side layout: the view's bar width is split evenly across the
                    // columns, with a minimum of 1 each.
                    width = column.BarWidth / count;
                    if (width <= 0) width = 1;
                    int pWidth = count * width;
                    // Shifts the start left by half the group width and right by half a bar, so
                    // the bars sit centred on the point. With BarWidth 30 and three columns, each
                    // bar is 10 wide and the start moves by -15 + 5 = -10, placing bars at -10, 0
                    // and +10.
                    pointShift -= (int)(0.5 + pWidth) / 2;
                    pointShift += width / 2;
                    for (int i = 0; i < count; i++)
                    {
                        // Each grouped column must have a ColumnView here or the casts throw; each
                        // view's bar space is reset before it paints at its own shift and the
                        // shared width.
                        var s = series[i];
						((ColumnView)series[i].View).ResetBarSpace();
                        ((ColumnView)series[i].View).m_defaultPointLocation = pointLocation;
                        s.OnPaint(e, chartArea, pointShift, width);
                        pointShift += width;
                    }
                    return;
                }
                else if (view is StackedBarView)
                {
                    // Stacked layout: each column's view is prepared with the shared location,
                    // origin and full point width. The table's stacked view then paints the whole
                    // group in one pass.
                    for (int i = 0; i < count; i++)
                    {
                        var v = series[i].View;
                        v.m_defaultPointLocation = pointLocation;
                        v.m_origin = origin;
                        v.Initialize(e, pointShift, pointWidth);
                    }
                    view.m_origin = origin;
                    view.Initialize(e, pointShift, pointWidth);
                    ((StackedBarView)view).OnPaint(e, series, chartArea);
                    return;
                }
            }

            // Any other view paints each column at the same shift across the full point width.
            for (int i = 0; i < count; i++)
            {
                series[i].View.m_defaultPointLocation = pointLocation;
                series[i].OnPaint(e, chartArea, pointShift, pointWidth);
            }
        }

        // ----------------------------------------------------------------------
        //	protected internal override void ScaleElement(SizeF factor, BoundsSpecified specified)
        // ----------------------------------------------------------------------
        protected internal override void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            // Columns are scaled before the table itself.
            for (int i = 0, cnt = m_column.Count; i < cnt; i++)
                m_column[i].ScaleElement(factor, specified);
            base.ScaleElement(factor, specified);
        }

        // * * * * * * * * * * * *  S U M   O F   V A L U E S * * * * * * * * * * *

        // ----------------------------------------------------------------------
        //	internal double SumOf100(int index)
        // ----------------------------------------------------------------------
        internal double SumOf100(int index)
        {
            // Every row of a full-stacked table totals 100, whatever the values.
            return 100;
        }

        // ----------------------------------------------------------------------
        //	internal double SumOfAbsValues(int index)
        // ----------------------------------------------------------------------
        internal double SumOfAbsValues(int index)
        {
            // Sums absolute values across the primary bar group, or the secondary group when there
            // is no primary one; values 4 and -6 give 10. With both groups empty the sum is 0.
            double sum = 0;

            int size = m_primaryBars.Count;
            if (size > 0)
            {
                for (int i = 0; i < size; i++)
                {
                    double val = m_primaryBars[i].ToDouble(index);
                    sum += (val > 0 ? val : -val);
                }
            }
            else
            {
                size = m_secondaryBars.Count;
                for (int i = 0; i < size; i++)
                {
                    double val = m_secondaryBars[i].ToDouble(index);
                    sum += (val > 0 ? val : -val);
                }
            }

            return sum;
        }

        // ----------------------------------------------------------------------
        //	internal double SumOfValues(int index)
        // ----------------------------------------------------------------------
        internal double SumOfValues(int index)
        {
            // Chooses the group the same way as SumOfAbsValues but keeps signs, so 4 and -6 give
            // -2.
            double sum = 0;

            int size = m_primaryBars.Count;
            if (size > 0)
            {
                for (int i = 0; i < size; i++)
                {
                    double val = m_primaryBars[i].ToDouble(index);
                    sum += val;
                }
            }
            else
            {
                size = m_secondaryBars.Count;
                for (int i = 0; i < size; i++)
                {
                    double val = m_secondaryBars[i].ToDouble(index);
                    sum += val;
                }
            }

            return sum;
        }
    }
}

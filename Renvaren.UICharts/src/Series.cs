using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

using Renvaren.UIElements;
using Renvaren.UIElements.Design;

using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UICharts
{
    [FilterElement("Renvaren.UIElements.Design.FilterElement")]
    [DesignTimeVisible(false)]
    public class Series : Component, IThemeable, IUISerializable, ICopyable
    {
        private string m_name;
        protected object m_dataSource;
        /// <summary>
        /// Number of points the series exposes; SetDataSource sets it, from the collection size
        /// when no count is given, and every index search and range clamp stays below it.
        /// </summary>
        internal int m_count;
        /// <summary>
        /// Series that supplies the x values; an arguments series points to itself here, and data
        /// series receive theirs through SetArguments or Copy.
        /// </summary>
        internal Series m_arguments;
        private object m_tag;
        internal SeriesView m_view;
        internal UIChartBase m_chart;
        internal PointLabels m_labels;
        internal PointMarkers m_markers;
        internal ScaleType m_scaleType;
        private string m_valueFormat;
        private SeriesTextDelegate m_GetText;
        /// <summary>
        /// Converter from a point index to the double the axes use; OnInitSeries, OnDetectAutoScale
        /// and the ScaleType setter swap it with the scale type.
        /// </summary>
        public SeriesValueDelegate ToDouble;
        /// <summary>
        /// When set, OnCalculateRange calls it with a start index and a point count instead of
        /// scanning the values itself.
        /// </summary>
        public CalculateRangeDelegate CalculateNumericRange;
        /// <summary>
        /// Cached copy of the visible values built by VisibleValues; it is cleared whenever the
        /// data or the visible argument range changes.
        /// </summary>
        private double[] m_values;
        internal OptionsBase m_options;
        /// <summary>
        /// Colors assigned by the owning chart in SetOwner; ShouldSerializeColor, ResetColor and
        /// their SelectedColor twins compare against them.
        /// </summary>
        private SeriesColor m_defaultColors = SeriesColor.Empty;
        internal SeriesColor m_colors = SeriesColor.Empty;
        /// <summary>
        /// Index of the selected point in the whole series, or -1 for none; OnPaint converts it to
        /// a position inside the visible window.
        /// </summary>
        internal int m_selectedIndex = -1;
        internal ViewType m_viewType = Renvaren.UICharts.ViewType.Column;
        /// <summary>
        /// A new series is sortable, selectable, shown in the legend and counted in axis auto
        /// ranging; IsEmpty and IsSorted start cleared.
        /// </summary>
        internal SeriesInternalFlags m_flags = SeriesInternalFlags.IsSortable | SeriesInternalFlags.IsSelectable | SeriesInternalFlags.ShowInLegend | SeriesInternalFlags.UseForAxisAutoRange;
        private string m_legendText = "";
        internal DisplayType m_displayType = Renvaren.UICharts.DisplayType.PrimaryData;
        internal ScaleType m_actualScaleType = Renvaren.UICharts.ScaleType.String;
        /// <summary>
        /// Starts as the static default so the GetText setter can tell that no custom value label
        /// was chosen and replace it.
        /// </summary>
        internal SeriesTextDelegate m_GetValueLabel = GetDefaultValueLabel;
        /// <summary>
        /// NULL means not computed yet; TotalRange and VisibleRange fill these on demand, and data,
        /// scale type and visible-range changes set them back to NULL.
        /// </summary>
        private ValueRange m_totalRange = ValueRange.NULL;
        private ValueRange m_visibleRange = ValueRange.NULL;
        /// <summary>
        /// The pair -1 and -2 marks the visible window as not computed; -2 keeps VisibleCount at 0
        /// and makes LastVisibleIndex recompute through FirstVisibleIndex.
        /// </summary>
        private int m_firstVisibleIndex = -1;
        private int m_lastVisibleIndex = -2;

        /// <summary>
        /// Creates an Auto scale data series that reads its points as numbers until SetDataSource
        /// detects the real scale from the data.
        /// </summary>
        public Series()
        {
            m_scaleType = Renvaren.UICharts.ScaleType.Auto;
            m_actualScaleType = Renvaren.UICharts.ScaleType.Numeric;
            this.GetText = NumberToStringDelegate;
            ToDouble = NumericObjectToDouble;
        }

        // Arguments Series
        internal Series(string name)
        {
            // Builds an arguments series that refers to itself, counts points by position (index 3
            // converts to 3.0) and starts flagged as empty.
            m_name = name;
            m_arguments = this;
            m_displayType = Renvaren.UICharts.DisplayType.Arguments;
            m_actualScaleType = m_scaleType = Renvaren.UICharts.ScaleType.String;
            this.GetText = IndexToStringDelegate;
            ToDouble = ObjectToIndex;
            m_flags |= SeriesInternalFlags.IsEmpty;
        }

        //serializaion
        internal Series(ScaleType scaleType, string name, ViewType type, DisplayType display, SeriesColor colors, bool bSortable)
        {
            // Restores stored settings straight into the fields; colors that are null or empty are
            // left as SeriesColor.Empty so SetOwner later assigns the chart default.
            if (!SeriesColor.IsNullOrEmpty(colors))
            {
                m_colors = colors;
            }
   
            m_name = name;
            m_viewType = type;
            m_scaleType = m_actualScaleType = scaleType;
            m_displayType = display;
            this.SetFlag(SeriesInternalFlags.IsSortable, bSortable);
        }

        /// <summary>
        /// Through InitSeries, Color.Empty keeps the colors empty and the series is marked not
        /// sortable; the scale type chooses the converters.
        /// </summary>
        public Series(string name, ScaleType type)
        {
            InitSeries(type, name, Color.Empty, false);
        }

        /// <summary>
        /// A given view makes the view type Custom, and the series is set up with the numeric
        /// converters.
        /// </summary>
        public Series(string name, SeriesView view)
        {
            m_view = view;
            m_name = name;
            m_viewType = ViewType.Custom;
            InitSeries(ScaleType.Numeric, name, Color.Empty, false);
        }

        public Series(ScaleType scaleType, string name, ViewType type)
        {
            m_viewType = type;
            InitSeries(scaleType, name, Color.Empty, false);
        }

        /// <summary>
        /// The view is stored before InitSeries, so the View getter returns it instead of building
        /// one from ViewType.
        /// </summary>
        public Series(ScaleType scaleType, string name, SeriesView view)
        {
            m_view = view;
            m_viewType = ViewType.Custom;
            InitSeries(scaleType, name, Color.Empty, false);
        }

        /// <summary>
        /// True only for arguments series built by the internal name constructor until something
        /// clears the flag.
        /// </summary>
        internal bool IsEmpty
        {
            get { return ((m_flags & SeriesInternalFlags.IsEmpty) != 0); }
        }

        /// <summary>
        /// The chart link is dropped and the markers, labels and view are disposed only when a view
        /// exists; base disposal runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_view != null)
            {
                m_chart = null;
                if (m_markers != null) 
                { 
                    m_markers.Dispose();
                }
                if (m_labels != null) 
                { 
                    m_labels.Dispose();
                }
                m_view.Dispose();
                m_view = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A color whose alpha is 0, such as Color.Empty, leaves m_colors empty so the chart
        /// default can be applied later; OnInitSeries then selects the converters for the scale
        /// type.
        /// </summary>
        private void InitSeries(ScaleType type, string name, System.Drawing.Color color, bool bSortable)
        {
            if (color.A > 0)
            {
                m_colors = new SeriesColor(color);
            }
            m_name = name;
            m_scaleType = m_actualScaleType = type;
            SetFlag(SeriesInternalFlags.IsSortable, bSortable);
            OnInitSeries();
        }

        /// <summary>
        /// Numeric and DateTime get their own converters; any other scale type, String or Auto
        /// included, falls through to index converters where point n is read as n.
        /// </summary>
        protected virtual void OnInitSeries()
        {
            if (m_scaleType == ScaleType.Numeric)
            {
                m_actualScaleType = ScaleType.Numeric;
                this.GetText = NumberToStringDelegate;
                ToDouble = NumericObjectToDouble;
                return;
            }

            if (m_scaleType == ScaleType.DateTime)
            {
                m_actualScaleType = ScaleType.DateTime;
                this.GetText = DateTimeToStringDelegate;
                ToDouble = DateTimeObjectToDouble;
                return;
            }

            m_actualScaleType = ScaleType.String;
            this.GetText = IndexToStringDelegate;
            ToDouble = ObjectToIndex;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Series Arguments
        {
            get { return m_arguments; }
        }

        [XmlAttribute()]
        public Color Color
        {
            get { return m_colors.Color; }
            set 
            {
                if (value != m_colors.Color)
                {
                    // Before the first change after the defaults were assigned, m_colors is
                    // replaced by a new SeriesColor built from it, so writing Color does not also
                    // alter m_defaultColors, which the serialization and reset checks compare
                    // against.
                    if (m_defaultColors == m_colors)
                        m_colors = new SeriesColor(m_colors);
                    m_colors.Color = value;
                    OnColorChanged();
                    OnPropertyChanged(PropertyChangedFlags.LegendChange, "Color");
                }
            }
        }

        // Designer / Serialization Persistence:
        private bool ShouldSerializeColor()
        {
            // Persist the color only when it differs from the one the chart assigned.
            return this.m_colors.Color != this.m_defaultColors.Color;
        }

        /// <summary>
        /// When the selected color already matches the default, the series simply goes back to the
        /// default colors; otherwise only Color is copied back so a custom SelectedColor survives.
        /// </summary>
        public void ResetColor()
        {
            if (m_defaultColors.Color != m_colors.Color)
            {
                if (m_defaultColors.SelectedColor == m_colors.SelectedColor)
                {
                    m_colors = m_defaultColors;
                }
                else
                {
                    m_colors.Color = m_defaultColors.Color;
                }
                OnColorChanged();
                OnPropertyChanged(PropertyChangedFlags.LegendChange, "Color");
            }
        }

        [XmlAttribute()]
        public Color SelectedColor
        {
            get { return m_colors.SelectedColor; }
            set 
            {
                if (value != m_colors.SelectedColor)
                {
                    // Same separation from m_defaultColors as in the Color setter, here for the
                    // selection color.
                    if (m_defaultColors == m_colors)
                        m_colors = new SeriesColor(m_colors);
                    m_colors.SelectedColor = value;
                    OnColorChanged();
                    OnPropertyChanged(PropertyChangedFlags.SelectionChange, "SelectedColor");
                }
            }
        }

        private bool ShouldSerializeSelectedColor()
        {
            return this.m_colors.SelectedColor != this.m_defaultColors.SelectedColor;
        }

        public void ResetSelectedColor()
        {
            if (m_defaultColors.SelectedColor != m_colors.SelectedColor)
            {
                // Mirror of ResetColor: the whole default is restored only when Color already
                // matches it.
                if (m_defaultColors.Color == m_colors.Color)
                {
                    m_colors = m_defaultColors;
                }
                else
                {
                    m_colors.SelectedColor = m_defaultColors.SelectedColor;
                }
                OnColorChanged();
                OnPropertyChanged(PropertyChangedFlags.SelectionChange, "SelectedColor");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ApplyForAutoRangeCalculation
        {
            get { return ((m_flags & SeriesInternalFlags.UseForAxisAutoRange) != 0); }
            set
            {
                // SetFlag reports whether the bit actually changed, so listeners are told only on
                // a real change.
                if (this.SetFlag(SeriesInternalFlags.UseForAxisAutoRange, value))
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "ApplyForAutoRangeCalculation");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsSelectable
        {
            // An arguments series is never selectable, whatever its flag says.
            get { return (((m_flags & SeriesInternalFlags.IsSelectable) != 0) && (m_displayType != DisplayType.Arguments)); }
            set
            {
                if (this.SetFlag(SeriesInternalFlags.IsSelectable, value))
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "IsSelectable");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsSelected
        {
            // The getter needs every bit of AllSelected, while the setter changes only IsSelected,
            // so the result also depends on the other bits in that mask; setting it drops any
            // single selected point.
            get { return ((m_flags & SeriesInternalFlags.AllSelected) == SeriesInternalFlags.AllSelected) && (m_displayType != DisplayType.Arguments); }
            set
            {
                if (SetFlag(SeriesInternalFlags.IsSelected, value))
                {
                    m_selectedIndex = -1;
                    OnPropertyChanged(PropertyChangedFlags.SelectionChange, "IsSelected");
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set 
            {
                // A series that cannot be selected always stores -1, so assigning any index to it
                // clears the selection.
                if (!IsSelectable)
                    value = -1;
                if (m_selectedIndex != value)
                {
                    m_selectedIndex = value;
                    OnPropertyChanged(PropertyChangedFlags.SelectionChange, "SelectedIndex");
                }
            }
        }

        // Tag      
        [XmlAttribute()]
        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        // Designer / Serialization Persistence:
        protected virtual bool ShouldSerializeTag()
        {
            return !(m_tag == null);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlAttribute()]
        public ViewType ViewType
        {
            get { return m_viewType; }
            set
            {
                // Dropping the view makes the View getter build a new one for the new type on its
                // next read.
                if (m_viewType != value)
                {
                    m_view = null;
                    m_viewType = value;
                    OnPropertyChanged(PropertyChangedFlags.ViewTypeChange, "ViewType");
                }
            }
        }

        protected virtual bool ShouldSerializeViewType()
        {
            // Column is the initial view type, so only other types are written.
            return !(m_viewType == ViewType.Column);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore()]
        public SeriesView View
        {
            get
            {
                // The view is created on first read from the current ViewType; OnCreateView may
                // return null for an unhandled type, and the getter then keeps trying on later
                // reads.
                if (m_view == null)
                {
                    m_view = OnCreateView(m_viewType);
                }
                return m_view;
            }
            set
            {
                // Assigning a view directly marks the type as Custom so ViewType no longer
                // rebuilds it.
                if (m_view != value)
                {
                    m_view = value;
                    m_viewType = ViewType.Custom;
                    OnPropertyChanged(PropertyChangedFlags.ViewTypeChange, "View");
                }
            }
        }

        /// <summary>
        /// Sets or clears every bit of flag and returns true only when the flags changed; setting
        /// needs all bits already present to report no change, clearing needs none of them present.
        /// </summary>
        internal bool SetFlag(SeriesInternalFlags flag, bool bSet)
        {
            if (bSet)
            {
                if ((m_flags & flag) == flag)
                {
                    return false;
                }
                m_flags |= flag;
            }
            else
            {
                if ((m_flags & flag) == 0)
                {
                    return false;
                }
                m_flags &= ~flag;
            }
            return true;
        }

        [DefaultValue("")]
        [XmlAttribute()]
        public string LegendText
        {
            // Falls back to the series name when no explicit text is set, except for TableSeries,
            // which then shows no text.
            get
            {
                if (!string.IsNullOrEmpty(m_legendText))
                    return m_legendText;

                if (this is Renvaren.UICharts.TableSeries)
                    return "";

                return this.Name;
            }
            set
            {
                // Every assignment raises LegendChange, even when the text is unchanged.
                m_legendText = value;
                OnPropertyChanged(PropertyChangedFlags.LegendChange, "LegendText");
            }
        }

        protected virtual bool ShouldSerializeLegendText()
        {
            return !string.IsNullOrEmpty(m_legendText);
        }

        [XmlAttribute()]
        public bool ShowInLegend
        {
            get { return ((this.m_flags & SeriesInternalFlags.ShowInLegend) == SeriesInternalFlags.ShowInLegend); }
            set
            {
                if (this.SetFlag(SeriesInternalFlags.ShowInLegend, value))
                {
                    OnPropertyChanged(PropertyChangedFlags.LegendChange, "ShowInLegend");
                }
            }
        }

        // Designer / Serialization Persistence:
        protected virtual bool ShouldSerializeShowInLegend()
        {
            // Written only when the series is hidden from the legend and is not an arguments
            // series.
            return !(this.ShowInLegend == true || this.m_displayType == DisplayType.Arguments);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsVisible
        {
            // Only the Hidden display type makes the series invisible; arguments, primary and
            // secondary series all count as visible.
            get { return (m_displayType != DisplayType.Hidden); }
        }

        [XmlAttribute()]
        public DisplayType DisplayType
        {
            get { return m_displayType; }
            set 
            {
                if (m_displayType != value)
                {
                    // Passing the current range through OnVisibleArgumentRangeChanged clears the
                    // cached visible indexes and values before listeners learn the role changed.
                    m_displayType = value;
                    this.OnVisibleArgumentRangeChanged(m_visibleRange);
                    OnPropertyChanged(PropertyChangedFlags.SeriesRoleChange, "DisplayType");
                }
            }
        }

        protected virtual bool ShouldSerializeRole()
        {
            // The role assumed by default depends on the scale: String and DateTime series are
            // expected as arguments, other scales as primary data, and only a different role is
            // written.
            if (this.m_scaleType == Renvaren.UICharts.ScaleType.String || this.m_scaleType == Renvaren.UICharts.ScaleType.DateTime)
                return this.m_displayType != Renvaren.UICharts.DisplayType.Arguments;
            else 
                return this.m_displayType != Renvaren.UICharts.DisplayType.PrimaryData;
        }

        [XmlAttribute]
        [DefaultValue(false)]
        public bool IsSecondary
        {
            get
            {
                return this.m_displayType == DisplayType.SecondaryData;
            }
            set
            {
                // Clearing the flag always yields PrimaryData, even if the series was an arguments
                // or hidden series.
                this.DisplayType = value ? DisplayType.SecondaryData : DisplayType.PrimaryData;
            }
        }

            // Designer / Serialization Persistence:
        protected virtual bool ShouldSerializeIsSecondary()
        {
            return (m_displayType == DisplayType.SecondaryData);
        }

        /// <summary>
        /// When the series has no colors yet, it takes the chart's next default, keeps it as the
        /// baseline for reset and serialization, pushes it to view, markers and labels, and
        /// repaints the chart.
        /// </summary>
        internal virtual void SetOwner(UIChartBase chart)
        {
            m_chart = chart;
            if (m_chart != null)
            {
                if (m_colors.IsEmpty)
                {
                    m_colors = m_chart.GetDefaultColor();
                    m_defaultColors = m_colors;
                    OnColorChanged();
                    m_chart.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PointLabels Labels
        {
            get 
            {
                // Labels are created on first read through OnCreateLabel, so reading this property
                // during painting creates them.
                if (m_labels == null)
                {
                    m_labels = OnCreateLabel();
                }
                return m_labels;
            }
        }

        /// <summary>
        /// Labels are disposed and removed, so the next read of Labels builds a new default set.
        /// </summary>
        public void ResetLabels()
        {
            if (m_labels != null)
            {
                m_labels.Dispose();
                m_labels = null;
                OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels");
            }
        }

        protected virtual PointLabels OnCreateLabel()
        {
            return new PointLabels(this); 
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PointMarkers Markers
        {
            get 
            {
                if (m_markers == null)
                {
                    m_markers = OnCreatePointMarker();
                }
                return m_markers; 
            }
        }

        /// <summary>
        /// Unlike ResetLabels, the marker object is kept and only reset in place; nothing happens
        /// if markers were never created.
        /// </summary>
        public void ResetMarkers()
        {
            if (m_markers != null)
            {
                m_markers.Reset();
                OnPropertyChanged(PropertyChangedFlags.ViewChange, "Markers");
            }
        }

        protected virtual PointMarkers OnCreatePointMarker()
        {
            return new PointMarkers(this, MarkerType.Circle);
        }

        // DataSource      
        // Events:
        public event ChartDataChangedHandler DataSourceChanged;

        // OnDataSourceChanged
        protected virtual void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
        {
            // An arguments series keeps its visible range because the axis supplies it; data
            // series drop theirs so VisibleRange recomputes from the new values. The cached
            // values, total range and visible window are cleared before the view and listeners are
            // notified.
            if (m_displayType != DisplayType.Arguments) 
                m_visibleRange = ValueRange.NULL;
            m_values = null;
            m_totalRange = ValueRange.NULL;
            m_firstVisibleIndex = -1;
            m_lastVisibleIndex = -2;
            if (m_view != null) 
                m_view.OnVisibleArgumentRangeChanged();
            if (DataSourceChanged != null) 
                DataSourceChanged(this, new ChartDataChangedEventArgs(bSrcUpdated));
       }

        // Events:
        public event ChartPropertyChangedHandler PropertyChanged;

        // OnPropertyChanged
        protected internal virtual void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
        {
            // A scale type change makes every cached range meaningless, so both ranges and the
            // visible window are cleared before listeners run.
            if ((changeType & PropertyChangedFlags.ScaleTypeChange) == PropertyChangedFlags.ScaleTypeChange)
            {
                m_visibleRange = m_totalRange = ValueRange.NULL;
                m_firstVisibleIndex = -1;
                m_lastVisibleIndex = -2;
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new ChartPropertyChangedEventArgs(changeType, propertyName));
            }
        }

        [XmlAttribute()]
        [DefaultValue(Renvaren.UICharts.ScaleType.Auto)]
        public ScaleType ScaleType
        {
            get { return m_scaleType; }
            set
            {
                if (m_scaleType != value)
                {
                    // The old actual scale and first visible index are kept so an arguments series
                    // can later keep the axis on the same point.
                    ScaleType old = m_actualScaleType;
                    int idx = m_firstVisibleIndex;

                    m_scaleType = m_actualScaleType = value;
                    // Only converters of this class are replaced; series with their own keep them.
                    if (m_scaleType != ScaleType.Auto && (ToDouble == null || ToDouble.Method.DeclaringType == typeof(Series)))
                        OnInitSeries();
                    // For Auto with data already present, the actual scale is detected from the
                    // data, which also installs the matching converters.
                    if ((m_dataSource != null) && (m_scaleType == ScaleType.Auto))
                        m_actualScaleType = OnDetectAutoScale(m_dataSource);
                    OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "ScaleType");

                    // When an arguments series ends up with a different actual scale, the axis
                    // total range is rebuilt and the visible range is collapsed onto the argument
                    // value of the previously first visible point. For example, with a DateTime
                    // scale and first visible index 4, both ends of the new visible range become
                    // the seconds value of point 4.
                    if (old != m_actualScaleType && m_displayType == DisplayType.Arguments)
                    {
                        UIChart chart = m_chart as UIChart;
                        if (idx >= 0 && chart != null)
                        {
                            ValueRange range = this.TotalRange;
                            double x = m_arguments.ToDouble(idx);
                            // The chart panel's axis is used when a panel exists; otherwise the
                            // chart's own x axis is updated directly.
                            if (chart.ChartPanel != null)
                            {
                                chart.ChartPanel.AxisX.TotalRange = range;
                                chart.ChartPanel.SetVisibleArguments(new ValueRange(x, x));
                            }
                            else
                            {
                                chart.m_axisX.TotalRange = range;
                                chart.m_axisX.VisibleRange = new ValueRange(x, x);
                            }
                        }
                    }
                }
            }
        }

        // Designer / Serialization Persistence:
        protected virtual bool ShouldSerializeScaleType()
        {
            return (m_scaleType != ScaleType.Auto);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ScaleType ActualScaleType
        {
            get { return m_actualScaleType; }
        }

        // Name      
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Name
        {
            get
            {
                // An unnamed series placed on a design surface shows its site name instead.
                if (string.IsNullOrEmpty(m_name) && Site != null)
                    return Site.Name ?? "";
                return m_name;
            }
            set
            {
                m_name = value;
                // The legend falls back to Name, so a rename is reported as a legend change only
                // when no explicit legend text hides it and the series is shown in the legend.
                if (string.IsNullOrEmpty(m_legendText) && this.ShowInLegend)
                    OnPropertyChanged(PropertyChangedFlags.LegendChange, "LegendText");
            }
        }

        [XmlAttribute()]
        public string ValueFormat
        {
            // An explicit format wins; otherwise the format is estimated from the axis that
            // matches the role: x for arguments, secondary y for secondary data, primary y for
            // everything else. Without a UIChart owner the result is "0".
            get
            {
                if (m_valueFormat != null)
                    return m_valueFormat;

                UIChart chart = m_chart as UIChart;
                if (chart != null)
                {
                    if (m_displayType == DisplayType.Arguments)
                        return OnEstimeteValueFormat(chart.AxisX);
                    if (m_displayType == DisplayType.SecondaryData)
                        return OnEstimeteValueFormat(chart.AxisSecondaryY);
                    return OnEstimeteValueFormat(chart.AxisY);
                }
                return "0";
            }
            set
            {
                // An empty string is stored as null, so assigning "" returns to the estimated
                // format.
                if (value == "")
                    value = null;
                if (m_valueFormat != value)
                {
                    m_valueFormat = value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "ValueFormat");
                }
            }
        }

        protected virtual bool ShouldSerializeValueFormat()
        {
            return !string.IsNullOrEmpty(m_valueFormat);
        }

        protected internal virtual string OnEstimeteValueFormat(UIAxis axis)
        {
            // Numeric and DateTime scales use the axis option formats; other scales go to
            // OnEstimateAxisLabelFormat.
            if (m_actualScaleType == ScaleType.Numeric)
                return axis.NumericOptions.CalculateFormat();

            if (m_actualScaleType == ScaleType.DateTime)
                return axis.DateTimeOptions.CalculateFormat(axis.MeasurementUnit);

            return OnEstimateAxisLabelFormat(axis);
        }

        protected internal virtual string OnEstimateAxisLabelFormat(UIAxis axis)
        {
            // Derived series can supply a label format for string scales; the base has none.
            return null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public SeriesTextDelegate GetText
        {
            get { return m_GetText; }
            set 
            {
                m_GetText = value;
                // While the value label is still the static default, a new text converter also
                // becomes the value label converter, so both read the data the same way.
                if (value != null && m_GetValueLabel == (SeriesTextDelegate)GetDefaultValueLabel)
                    m_GetValueLabel = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public SeriesTextDelegate GetValueLabel
        {
            get { return m_GetValueLabel; }
            set 
            { 
                m_GetValueLabel = value;
                // Assigning null falls back first to GetText and then to the default number
                // formatter, so the property is never left null.
                if (m_GetValueLabel == null)
                {
                    m_GetValueLabel = m_GetText;
                    if (m_GetValueLabel == null)
                        m_GetValueLabel = GetDefaultValueLabel;
                }
            }
        }

        static string GetDefaultValueLabel(double value, string format)
        {
            // Formats the raw double with the given format; value 2.5 with "F1" gives "2.5".
            return value.ToString(format);
        }

        public virtual string ToString(int index)
        {
            // Out-of-range indexes give an empty string; otherwise the converted value is
            // formatted with ValueFormat or "F0" when none is set, so 3.6 becomes "4".
            if (index >= 0 && index < m_count)
            {
                double value = ToDouble(index);
                return value.ToString(m_valueFormat != null ? m_valueFormat : "F0");
            }
            return "";
        }

        // GetValue
        public virtual object this[int index]
        {
            get 
            {
                // Only IList sources can be indexed; anything else yields null, and the setter
                // ignores assigned values.
                var list = m_dataSource as System.Collections.IList;
                if (list == null)
                        return null;
                return list[index];
            }
            set { }
        }

        // Count      
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Count
        {
            get { return m_count; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsSorted
        {
            get { return ((m_flags & SeriesInternalFlags.IsSorted) != 0); }
            // Both flag setters change the bits silently, without raising PropertyChanged.
            set { SetFlag(SeriesInternalFlags.IsSorted, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Boolean IsSortable
        {
            get { return ((m_flags & SeriesInternalFlags.IsSortable) != 0); }
            set { SetFlag(SeriesInternalFlags.IsSortable, value); }
        }

        // SetDataSource      
        public void SetDataSource(object value, int count)
        {
            // The same source object with points already present counts as an update of that
            // source, which the DataSourceChanged event reports.
            bool bSrcUpdated = (value == m_dataSource && m_count > 0);

            m_flags &= ~SeriesInternalFlags.IsSorted;
            // A negative count asks for the collection size, so a list of 5 with count -1 gives 5
            // points; a non-collection keeps the negative count.
            if (count < 0 && value is ICollection)
                count = ((ICollection)value).Count;
            
            // The actual scale is recomputed for every new source, detecting it from the data when
            // the scale is Auto.
            m_actualScaleType = m_scaleType;
            if (m_actualScaleType == Renvaren.UICharts.ScaleType.Auto)
                m_actualScaleType = OnDetectAutoScale(value);

            m_count = count;
            m_dataSource = value;
            OnDataSourceChanged(value, count, bSrcUpdated);
        }

        internal void SortValues()
        {
            // Sorting applies only to arguments series whose sort bits under SortFlags equal
            // IsSortable alone; after OnSortValues runs, IsSorted is set.
            if (m_displayType == DisplayType.Arguments && (m_flags & SeriesInternalFlags.SortFlags) == SeriesInternalFlags.IsSortable) 
            {
                OnSortValues();
                m_flags |= Renvaren.UICharts.SeriesInternalFlags.IsSorted;
            }
        }
        // Process data      
        private int FindIndex(double value, int startIdx, int count)
        {
            double comp;
            // Binary search for the point nearest to value among sorted points. For values 10, 20,
            // 30 and value 24 the search stops at index 2; the neighbour below differs by 4 and
            // the stop point by 6, so index 1 is returned. For value 26 the differences are 6 and
            // 4 and index 2 is returned.
            int lo = startIdx;
            int hi = count - 1;
            startIdx = hi;
            while (lo <= hi)
            {
                startIdx = lo + ((hi - lo) >> 1);
                comp = value - ToDouble(startIdx);
                if (comp < 0)
                {
                    hi = startIdx - 1;
                }
                else if (comp > 0)
                {
                    lo = startIdx + 1;
                }
                else
                {
                    return startIdx;
                }
            }
            // A value below every point returns the first index, and a stop index at or past the
            // end returns the last one.
            if (startIdx <= 0) // lower than first value
                return 0;
            if (startIdx >= m_count) // greater than last value
                return (m_count - 1);

            double diff1 = Math.Abs(value - ToDouble(startIdx - 1));
            double diff2 = Math.Abs(value - ToDouble(startIdx));
            if (diff1 < diff2)
            {
                return (startIdx - 1);
            }

            // On a tie the later neighbour wins, because its distance is checked with not less
            // than.
            if ((startIdx + 1) < m_count)
            {
                if (!(diff2 < Math.Abs((value - ToDouble(startIdx + 1)))))
                {
                    return (startIdx + 1);
                }
            }

            return startIdx;

        }

        /// <summary>
        /// Finds the index window for a value range in sorted data with two binary searches: the
        /// first locates the minimum, the second starts from there and locates the maximum. For
        /// values 10, 20, 30, 40 and range 15 to 35 the first search ends at index 0 and the second
        /// at 3, so startIdx is 0 and the count is 4, taking in the points just outside the range.
        /// </summary>
        private int FindRangeIndexes(ValueRange range, out int startIdx)
        {
            double comp;
            double value = range.m_min;
            int lo = 0;
            int hi = m_count - 1;

            startIdx = hi;
            // With no points the start stays at -1 and the count returned is -1.
            if (m_count <= 0)
                return -1;
            while (lo <= hi)
            {
                startIdx = lo + ((hi - lo) >> 1);
                comp = ToDouble(startIdx);
                if (value < comp)
                {
                    hi = startIdx - 1;
                }
                else if (value > comp)
                {
                    lo = startIdx + 1;
                }
                else
                {
                    break;
                }
            }

            value = range.m_max;
            lo = startIdx;
            int idx = hi = m_count - 1;
            while (lo <= hi)
            {
                idx = lo + ((hi - lo) >> 1);
                comp = ToDouble(idx);
                if (value < comp)
                {
                    hi = idx - 1;
                }
                else if (value > comp)
                {
                    lo = idx + 1;
                }
                else
                {
                    break;
                }
            }

            // Moves past equal values so every point matching the maximum is counted.
            while (idx < m_count - 1 && ToDouble(idx + 1) <= value)
                ++idx;

            return (idx - startIdx + (idx < m_count ? 1 : 0));
        }

        public int ToIndex(double value)
        {
            // On a string scale a value is already an index and is truncated, so 2.9 gives 2.
            if (m_actualScaleType == ScaleType.String)
                return (int)value;
            if (m_count <= 0)
                return -1;
            // When the value lies inside the current visible range, the search is narrowed to the
            // cached visible window; otherwise the whole series is searched.
            if (LastVisibleIndex > 0 && value >= m_visibleRange.m_min && value <= m_visibleRange.m_max)
                return FindIndex(value, m_firstVisibleIndex, m_lastVisibleIndex);
            return FindIndex(value, 0, m_count);
        }

        /// <summary>
        /// Converts an argument range to a first index and a point count; a range of zero or less,
        /// or an empty series, gives -1 with count 0.
        /// </summary>
        public virtual int ArgumentRangeToIndexRange(ValueRange argumentRange, out int itemCount)
        {
            if (argumentRange.Range <= 0 || m_count <= 0)
            {
                itemCount = 0;
                return -1;
            }
            int idx;
            int count;

            // For index-based arguments the range ends are positions: with 3 points and range 1.7
            // to 4.2, idx is 1, the end is clamped from 4 to 2, and the count is 2.
            if (m_arguments == null || m_arguments.ActualScaleType == Renvaren.UICharts.ScaleType.String)
            {
                idx = (int)argumentRange.m_min;
                count = (int)argumentRange.m_max;

                if (idx >= m_count) 
                { 
                    itemCount = 0; 
                    return -1; 
                }
                if (idx < 0)
                    idx = 0;
                if (count >= m_count)
                    count = m_count - 1;

                itemCount = (count - idx + 1);
                return idx;
            }

            // With one point that point is used. With more, the arguments are sorted and
            // searched by value. The clamps below keep idx + itemCount within m_count.
            idx = 0;
            // The single-point case starts from the truncated range width plus one; the clamps
            // below cut it down to the points that exist.
            itemCount = (int)argumentRange.Range + 1;
            if (m_count > 1)
            {
                this.SortValues();
                itemCount = m_arguments.FindRangeIndexes(argumentRange, out idx);
            }

            if (idx < 0) 
                idx = 0;
            if (idx + itemCount > m_count)
                itemCount = m_count - idx;
            if (itemCount < 0)
                itemCount = 0;
            return idx;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ValueRange TotalRange 
        {
            get 
            { 
                // An empty series has no range; otherwise the range is computed once and cached
                // until data, scale or role changes.
                if (m_count <= 0)
                    return ValueRange.NULL;

                if (m_totalRange.IsNULL)
                {
                    // Arguments on a string scale span positions, 0 to 4 for five points; DateTime
                    // arguments take the first and last values, as they are expected in order.
                    if (m_displayType == DisplayType.Arguments) 
                    {
                        if (m_actualScaleType == ScaleType.String)
                        {
                            return m_totalRange = new ValueRange(0, m_count - 1);
                        }
                        if (m_actualScaleType == ScaleType.DateTime)
                        {
                            return m_totalRange = new ValueRange(ToDouble(0), ToDouble(m_count - 1));
                        }
                    }
                    // Other series are sorted first when allowed, so OnCalculateRange can take the
                    // end values directly for sorted data.
                    SortValues();
                    m_totalRange = OnCalculateRange(0, m_count - 1);
                }
                return m_totalRange; 
            }
        }

        /// <summary>
        /// Both this overload and the numeric one take the range over the cached visible index
        /// window from FirstVisibleIndex to m_lastVisibleIndex; a negative first index means no
        /// point is visible and gives NULL.
        /// </summary>
        protected virtual ValueRange OnCalculateRange(DateTime timeFrom, DateTime timeTo)
        {
            int startIdx = 0;
            startIdx = FirstVisibleIndex;
            if (startIdx < 0)
                return ValueRange.NULL;
            return OnCalculateRange(startIdx, m_lastVisibleIndex);
        }

        protected virtual ValueRange OnCalculateRange(double startValue, double endValue)
        {
            int startIdx = FirstVisibleIndex;
            if (startIdx < 0)
                return ValueRange.NULL;

            return OnCalculateRange(startIdx, m_lastVisibleIndex);
        }

        /// <summary>
        /// A custom range delegate receives the start index and the point count, so indexes 2 to 5
        /// are passed as 2 and 4.
        /// </summary>
        protected virtual ValueRange OnCalculateRange(int startIdx, int endIdx)
        {
            if (CalculateNumericRange != null)
                return CalculateNumericRange(startIdx, endIdx - startIdx + 1);

            // When the sort bits show sorted data, the first and last values of the window form
            // the range without scanning.
            if ((m_flags & SeriesInternalFlags.SortFlags) == SeriesInternalFlags.SortFlags) //IsSorted
            {
                return new ValueRange(ToDouble(startIdx), ToDouble(endIdx));
            }

            if (startIdx >= m_count)
                return ValueRange.NULL;

            ValueRange ret;

            // A single point always includes zero: value 7 gives 0 to 7, value -3 gives -3 to 0,
            // and value 0 gives 0 to 0.
            if (m_count == 1)
            {
                ret.m_max = ret.m_min = ToDouble(startIdx);
                if (ret.m_max > 0) 
                    ret.m_min = 0;
                else if (ret.m_min < 0) 
                    ret.m_max = 0;
            }
            else
            {
                // The end is clamped to the last point, and then every value in the window is
                // scanned for its minimum and maximum.
                if (endIdx >= m_count)
                    endIdx = m_count - 1;

                ret.m_max = ret.m_min = ToDouble(startIdx);
                for (int idx = startIdx + 1; idx <= endIdx; ++idx)
                {
                    double value = ToDouble(idx);
                    if (value > ret.m_max)
                        ret.m_max = value;
                    if (value < ret.m_min)
                        ret.m_min = value;
                }
            }

            return ret;
        }

        // OnCreateView      
        protected virtual SeriesView OnCreateView(ViewType type)
        {
            // Maps each view type to its drawing class; stacked and full stacked bars need a
            // TableSeries and fall back to columns for plain series.
            switch (type)
            {
                case Renvaren.UICharts.ViewType.Empty:
                    return new SeriesView(this);

                case Renvaren.UICharts.ViewType.Line:
                    return new XYLineView(this);

                case Renvaren.UICharts.ViewType.StepLine:
                    return new XYStepLineView(this);

                case Renvaren.UICharts.ViewType.Column:
                    return new ColumnView(this);

                case Renvaren.UICharts.ViewType.TrendBar:
                    return new TrendBarView(this);

                case Renvaren.UICharts.ViewType.StackedBar:
                    if (this is TableSeries)
                        return new StackedBarView(this);
                    else
                        return new ColumnView(this);

                case Renvaren.UICharts.ViewType.FullStackedBar:
                    if (this is TableSeries)
                        return new FullStackedBarView(this);
                    else
                        return new ColumnView(this);

                case Renvaren.UICharts.ViewType.Candlesticks:
                    return new Renvaren.UICharts.CandlesticksView(this, CandlestickType.Candlesticks);

                case Renvaren.UICharts.ViewType.FinancialBars:
                    return new Renvaren.UICharts.CandlesticksView(this, CandlestickType.OHLC_Bars);

                case Renvaren.UICharts.ViewType.FinancialLine:
                    return new Renvaren.UICharts.CandlesticksView(this, CandlestickType.Line);

                case Renvaren.UICharts.ViewType.HeikenAshi:
                    return new Renvaren.UICharts.CandlesticksView(this, CandlestickType.HeikenAshi);

                // Custom and any other unlisted type give null, leaving the view to be assigned
                // through the View property.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Hook for derived series to order their points; SortValues calls it at most until
        /// IsSorted is set.
        /// </summary>
        protected virtual void OnSortValues()
        {

        }

        /// <summary>
        /// Decides the scale from the first element of an IList and installs the matching
        /// converters as a side effect: strings are read by position with the list text as labels,
        /// DateTime values as seconds, and anything else, including an empty list or a non-list
        /// source, as numbers.
        /// </summary>
        protected virtual ScaleType OnDetectAutoScale(object m_dataSource)
        {
            IList values = m_dataSource as IList;
            if (values != null && values.Count > 0)
            {
                Object x = values[0];
                if (x is string) 
                {
                    ToDouble = ListIndexToDouble;
                    this.GetText = ListObjectAsText;
                    return ScaleType.String;
                }
                else if (x is DateTime)
                {
                    ToDouble = ListDateTimeToDouble;
                    this.GetText = DateTimeToStringDelegate;
                    return ScaleType.DateTime;
                }
            }
            this.GetText = NumberToStringDelegate;
            ToDouble = NumericObjectToDouble;
            return ScaleType.Numeric;
        }

        /// <summary>
        /// Colors with alpha 0 are not forwarded, so an empty color never overwrites the view,
        /// markers or labels.
        /// </summary>
        protected internal virtual void OnColorChanged()
        {
            if (m_colors.Color.A != 0x0)
            {
                if (m_view != null)
                    m_view.OnSeriesColorChanged(m_colors);
                
                if (m_markers != null)
                    m_markers.OnSeriesColorChanged(m_colors);

                if (m_labels != null)
                    m_labels.OnSeriesColorChanged(m_colors);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public double[] VisibleValues 
        {
            // Built once from the visible window and kept until the data or visible range changes;
            // when nothing is visible the array stays null.
            get
            {
                if (m_values == null)
                {
                    int startIdx = this.FirstVisibleIndex;
                    int endIdx = this.LastVisibleIndex;
                    if (startIdx <= endIdx)
                    {
                        int count = endIdx - startIdx + 1;
                        int i = 0;
                        m_values = new double[count];
                        while (startIdx <= endIdx)
                        {
                            m_values[i++] = this.ToDouble(startIdx++);
                        }
                    }
                }
                return m_values;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ValueRange VisibleRange
        {
            get
            {
                // Only data series with points and a linked arguments series compute their range
                // here; an arguments series returns the range stored by
                // OnVisibleArgumentRangeChanged.
                if ((m_visibleRange.IsNULL && m_count > 0) && (m_displayType != DisplayType.Arguments) && (m_arguments != null))
                {
                    ValueRange visibleRange = m_arguments.VisibleRange;
                    if (m_arguments.ActualScaleType == Renvaren.UICharts.ScaleType.DateTime)
                    {
                        // DateTime arguments are stored as seconds from Helper.NullDateTime, so
                        // the range ends are converted back to times before the range is
                        // calculated.
                        DateTime timeFrom = Helper.NullDateTime.AddSeconds(visibleRange.m_min);
                        DateTime timeTo = Helper.NullDateTime.AddSeconds(visibleRange.m_max);
                        SortValues();
                        m_visibleRange = OnCalculateRange(timeFrom, timeTo);
                    }
                    else
                    {
                        if (m_arguments.ActualScaleType == Renvaren.UICharts.ScaleType.Numeric)
                        {
                            SortValues();
                            m_visibleRange = OnCalculateRange(visibleRange.m_min, visibleRange.m_max);
                        }
                        else
                        {
                            // For index-based arguments the visible range ends are positions,
                            // clamped to 0 and the last point.
                            int startIdx, endIdx;
                            startIdx = (int)visibleRange.m_min;
                            endIdx = (int)visibleRange.m_max;
                            if (startIdx < 0)
                                startIdx = 0;
                            if (endIdx >= m_count)
                                endIdx = m_count - 1;

                            m_visibleRange = OnCalculateRange(startIdx, endIdx);
                        }
                    }
                }
                return m_visibleRange;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int FirstVisibleIndex
        {
            get
            {
                if (m_count <= 0)
                    return -1;

                // The window is computed once from the arguments' visible range and cached until a
                // range, data or scale change resets the last index to -2. With first index 2 and
                // a count of 3, the last index becomes 4.
                if (m_lastVisibleIndex < 0 && m_arguments != null)
                {
                    int count;
                    m_firstVisibleIndex = ArgumentRangeToIndexRange(m_arguments.VisibleRange, out count);
                    if (m_firstVisibleIndex < 0)
                        m_lastVisibleIndex = -2;
                    else
                    { 
                        m_lastVisibleIndex = m_firstVisibleIndex + count - 1;
                        if (m_lastVisibleIndex >= m_count)
                        {
                            m_lastVisibleIndex = m_count;
                        }
                    }
                }
                return m_firstVisibleIndex;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int LastVisibleIndex
        {
            // A negative last index triggers FirstVisibleIndex, which fills both ends of the
            // window.
            get
            {
                if (m_count <= 0)
                    return -2;

                if (m_lastVisibleIndex < 0)
                {
                    m_firstVisibleIndex = this.FirstVisibleIndex;
                }
                return m_lastVisibleIndex;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VisibleCount
        {
            get
            {

                // Reading LastVisibleIndex first makes sure the window is computed; first 2 and
                // last 4 give 3 visible points.
                int lastIdx = this.LastVisibleIndex;
                if (lastIdx < 0)
                {
                    return 0;
                }
                return lastIdx - m_firstVisibleIndex + 1;
            }
        }

        /// <summary>
        /// An arguments series always keeps itself as its arguments. A TableSeries prefers its own
        /// arguments when it has them and passes the result on to its column.
        /// </summary>
        internal void SetArguments(Series arguments)
        {
            if (this.m_displayType == DisplayType.Arguments)
            {
                m_arguments = this;
                return;
            }

            TableSeries table = this as TableSeries;
            if (table != null)
            {
                if (table.m_ownArguments != null)
                    arguments = table.m_ownArguments;
                if (table.Column != null)
                    table.Column.SetArguments(arguments);
            }

            m_arguments = arguments;
        }

        /// <summary>
        /// An arguments series stores the new range and ignores an unchanged one; a data series
        /// drops its range so VisibleRange recomputes. In both cases the visible window and cached
        /// values are reset and the view is notified.
        /// </summary>
        protected internal virtual void OnVisibleArgumentRangeChanged(ValueRange argumentRange)
        {
            if (m_displayType == Renvaren.UICharts.DisplayType.Arguments)
            {
                if (m_visibleRange == argumentRange)
                    return;
                m_visibleRange = argumentRange;
            }
            else
            {
                m_visibleRange = ValueRange.NULL;
            }

            m_firstVisibleIndex = -1;
            m_lastVisibleIndex = -2;
            m_values = null;
            if (m_view != null)
                m_view.OnVisibleArgumentRangeChanged();
        }

        public event UIChartPaintEventArgsHandler Paint;

        /// <summary>
        /// Draws only when there are points and a view can be obtained; the view is given the chart
        /// area origin and initialized before any drawing.
        /// </summary>
        protected internal virtual void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea, int pointShift, int pointWidth)
        {
            if (m_count > 0)
            {
                SeriesView view;
                if ((view = this.View) != null)
                {
                    Point origin = chartArea.Location;
                    int redIdx = m_selectedIndex;
                    view.m_origin = origin;
                    view.Initialize(e, pointShift, pointWidth);

                    // The selected index is moved into the visible window of the arguments series:
                    // selected point 7 with visible points 5 to 9 becomes 2, and a point outside
                    // the window becomes -1.
                    if (redIdx >= 0)
                    {
                        int idx = m_arguments.FirstVisibleIndex;
                        if (idx <= redIdx && redIdx <= m_arguments.LastVisibleIndex)
                            redIdx -= idx;
                        else redIdx = -1;
                    }

                    // A Paint handler returning true replaces the view's own drawing; labels and
                    // markers are still drawn afterwards.
                    if (Paint == null || !Paint(this, e, chartArea, pointShift, pointWidth))
                        view.OnPaint(e, chartArea);

                    if (Labels.DisplayType != PointDisplayType.Hidden)
                        view.OnPaintPointLabels(e, chartArea, m_labels);

                    if (Markers.DisplayType != PointDisplayType.Hidden)
                    {
                        // Markers for every point are drawn when they are visible for all points
                        // or the whole series is selected; otherwise only the selected point gets
                        // a highlighted marker, if it lies within the view's points.
                        if (m_markers.DisplayType == PointDisplayType.VisibleForAllPoints || this.IsSelected)
                        {
                            m_markers.OnPaint(e.Graphics, view.Points, redIdx);
                        }
                        else
                        {
                            if (redIdx >= 0 && redIdx < view.Points.Length)
                                m_markers.DrawMarker(e.Graphics, view.Points[redIdx], true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clicking the point that is already selected clears the selection; the result tells
        /// whether a point is now selected. Hidden or unselectable series, or ones without a view,
        /// never react.
        /// </summary>
        internal virtual bool Select(Point p)
        {
            if (IsVisible && IsSelectable && m_view != null)
            {
                int idx = m_view.HitTest(p);

                if (m_selectedIndex == idx)
                    idx = -1;

                SelectedIndex = idx;
                return (idx >= 0);
            }
            return false;
        }

        /// <summary>
        /// Reading View here creates the view if needed; markers and labels are scaled only when
        /// they already exist.
        /// </summary>
        protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            View.ScaleElement(factor, specified);
            if (m_markers != null)
                m_markers.ScaleElement(factor, specified);
            if (m_labels != null)
                m_labels.ScaleElement(factor, specified);
        }

        // ListObjectToX
        internal double ListIndexToDouble(int index)
        {
            // String-scale converter: the list position itself is the axis value.
            return index;
        }

        /// <summary>
        /// The value is read as a list position, and the element is passed to string.Format, so
        /// format must be a composite format such as "{0}"; positions outside the list format null.
        /// </summary>
        internal string ListObjectAsText(double value, string format)
        {
            IList list = m_dataSource as IList;
            string val = (list != null && value >= 0 && value < list.Count) ? list[(int)value] as string : null;
            return string.Format(format, val);
        }

        /// <summary>
        /// Converts a DateTime element to seconds from Helper.NullDateTime; a time 90 seconds after
        /// it gives 90, and DateTimeToStringDelegate turns that back into the time.
        /// </summary>
        internal double ListDateTimeToDouble(int index)
        {
            DateTime time = (DateTime)(m_dataSource as IList)[index];
            return (time - Helper.NullDateTime).TotalSeconds;
        }

        // ObjectToX      
        internal double ObjectToIndex(int index)
        {
            // Positional converter used by arguments series and the non-numeric scales set up by
            // OnInitSeries.
            return index;
        }

        private double GetListValue(int index)
        {
            object x = (m_dataSource as IList)[index];
            return Convert.ToDouble(x);
        }

        protected string DateTimeToStringDelegate(double seconds, string format)
        {
            return Helper.NullDateTime.AddSeconds(seconds).ToString(format);
        }

        protected string IndexToStringDelegate(double value, string format)
        {
            // The value is truncated to an integer before formatting, so 4.7 prints as 4.
            return ((int)value).ToString(format);
        }

        protected string NumberToStringDelegate(double value, string format)
        {
            return value.ToString(format);
        }

        /// <summary>
        /// Returns 0 for a non-list source or a non-DateTime element instead of failing.
        /// </summary>
        private double DateTimeObjectToDouble(int index)
        {
            IList list = m_dataSource as IList;
            if (list != null)
            {
                Object obj = list[index];
                if (obj is DateTime)
                {
                    DateTime time = (DateTime)obj;
                    return (time - Helper.NullDateTime).TotalSeconds;
                }
            }
            return 0;
        }

        internal double NumericObjectToDouble(int index)
        {
            IList list = m_dataSource as IList;
            if (list != null)
            {
                Object obj = list[index];
                return Convert.ToDouble(obj);
            }
            return 0;
        }

        /// <summary>
        /// Persists the series properties through the writer under the given element name.
        /// </summary>
        public void WriteXml(UIWriter writer, string name)
        {
            writer.WriteProperties(name, this, true);
        }

        public void ReadXml(UIReader reader)
        {
            reader.ReadProperties(this, null, null);
        }

        /// <summary>
        /// Copying from itself or from a non-Series does nothing; otherwise only the actual scale
        /// type and the arguments reference are taken over.
        /// </summary>
        public virtual void Copy(object themeObject)
        {
            Series series = themeObject as Series;
            if (series != null && series != this)
            {
                this.m_actualScaleType = series.m_actualScaleType;
                this.m_arguments = series.m_arguments;
            }
        }
    }
}

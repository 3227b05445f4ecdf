using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using Renvaren.UIElements;
using Renvaren.Drawing;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Base control for UIChars.
	/// This control should be used as a parent for all UIChart controls.
	/// </summary>
	public class UIChartBase : UIControl
	{
		#region private members
		/// <summary>
		/// The table owns the series; m_series is its Column collection, so both are cleared
		/// together on dispose.
		/// </summary>
		internal TableSeries m_dataTable;
		internal SeriesCollection m_series;
		internal UILegend m_legend;

		/// <summary>
		/// Grows by one for every default colour handed out and is never reset, so each new series
		/// gets the next template colour.
		/// </summary>
		private int m_defaultColorCounter = 0; 
		internal UIBrush m_chartAreaBackground;

		internal Rectangle m_chartArea;
		internal Thickness m_titlePadding = new Thickness(3);

		private ChartPropertyChangedHandler propertyChanged;

		internal ChartTemplate m_viewTemplate = ChartTemplate.Default;
		#endregion

		/// <summary>
		/// Creates new instance of the UIChartBase class.
		/// </summary>
		public UIChartBase()
		{
			// The table is created before anything else so derived constructors can build on it,
			// as the pie chart does with its labels.
			m_dataTable = new TableSeries(this);
			m_dataTable.PropertyChanged += OnSeriesPropertyChanged;
			m_series = m_dataTable.Column;
		}

		/// <summary>
		/// Releases all resources used by the UIChartBase class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_dataTable != null)
				{
					// Unsubscribe before disposing so a late table notification cannot reach a
					// half-disposed chart.
					m_dataTable.PropertyChanged -= OnSeriesPropertyChanged;
					m_dataTable.Dispose();
					m_dataTable = null;
					m_series = null;
				}
				if(m_legend != null)
					m_legend.Dispose();
				m_legend = null;
			}
			base.Dispose(disposing);
		}

		#region override
		internal override Renvaren.UIElements.ElementInternalFlags DefaultFlags()
		{
			return Renvaren.UIElements.ElementInternalFlags.IsFocusable | Renvaren.UIElements.ElementInternalFlags.ClipRoundedBounds | Renvaren.UIElements.ElementInternalFlags.IsTabStop;
		}
		#endregion 

		#region Properties
		/// <summary>
		/// Gets default control size.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get
			{ 
				return new Size(220, 150);
			}
		}

		/// <summary>
		/// Gets a set of data series as a collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SeriesCollection Series
		{
			get
			{
				return m_series;
			}
		}

		internal TableSeries Table { get { return m_dataTable; } }

		/// <summary>
		/// Every derived classes should override this method and assign new series remove notification.
		/// </summary>
		protected internal virtual void OnSeriesAdded(Series series)
		{
			series.SetOwner(this);
		}

		/// <summary>
		/// Every derived class should override this method and remove series update notification.
		/// </summary>
		protected internal virtual void OnSeriesRemoved(Series series)
		{
			series.SetOwner(null);
			series.SetArguments(null);
		}

		/// <summary>
		/// Gets control that hold legend.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterUILegend")]
		public UILegend Legend
		{
			get
			{
				// The legend is created on first access only; code that must not force a legend
				// into existence reads m_legend directly and checks for null.
				if (m_legend == null)
				{
					m_legend = CreateLegendControl();
					if (m_legend != null)
						m_legend.RegisterAsTemplate(this);
				}
				return m_legend;
			}

		}

		/// <summary>
		/// Called when legend layout has changed.
		/// </summary>
		protected internal virtual void OnLegendLayoutChanged()
		{
			Invalidate(); 
		}

		/// <summary>
		/// Creates instance of the UILegend control.
		/// </summary>
		protected virtual UILegend CreateLegendControl()
		{
			UILegend legend = new UILegend();
			legend.HorizontalAlignment = HAlignment.Right;
			legend.Margin = new Thickness(2);
			return legend;

		}

		/// <summary>
		/// Gets or sets chart title padding.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute]
		public Thickness TitlePadding
		{
			get 
			{
				return m_titlePadding;
			}
			set
			{
				if(m_titlePadding != value)
				{
					m_titlePadding = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "TitlePadding");
				}
			}
		}

		/// <summary>
		/// Indicates whether the TitlePadding property should be persisted.
		/// </summary>
		protected virtual bool ShouldSerializeTitlePadding()
		{
			// Only a uniform padding of 3 counts as default, matching ResetTitlePadding and the
			// field initialiser.
			return m_titlePadding.All != 3;
		}

		/// <summary>
		/// Resets title padding to default value.
		/// </summary>
		public virtual void ResetTitlePadding()
		{
			TitlePadding = new Thickness(3);
		}

		internal void AddLegendOffset(ref Offsets vertical, ref Offsets horizontal)
		{
			// Only a visible legend placed outside the chart area takes space; an overlaid legend
			// reserves nothing.
			if (m_legend != null && m_legend.Visible && (m_legend.Align == LegendAlign.OutOfChartArea))
			{
				// A top or bottom legend returns here, so it never also reserves horizontal space
				// even when its horizontal alignment is Left or Right.
				switch (m_legend.VerticalAlignment)
				{
					case VAlignment.Top:
						// A top legend adds to Farther and a bottom legend to Near; callers depend
						// on this mapping of sides.
						vertical.Farther += m_legend.Height + m_legend.Margin.Vertical;
						return;
					case VAlignment.Bottom:
						vertical.Near += m_legend.Height + m_legend.Margin.Vertical;
						return;
				}
				switch(m_legend.HorizontalAlignment)
				{
					case HAlignment.Left:
						horizontal.Near += m_legend.Width + m_legend.Margin.Horizontal;
						break;
					case HAlignment.Right:
						horizontal.Farther += m_legend.Width + m_legend.Margin.Horizontal;
						break;
				}

			}
		}

		/// <summary>
		/// Gets or sets chart view template
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ChartTemplate ViewTemplate
		{
			get
			{
				return m_viewTemplate;
			}
			set
			{
				// Reference comparison, so assigning an equal but distinct template still raises
				// OnViewTemplateChanged and repaints.
				if (!object.ReferenceEquals(m_viewTemplate, value))
				{
					ChartTemplate oldTemplate = m_viewTemplate;
					m_viewTemplate = value;
					OnViewTemplateChanged(oldTemplate, m_viewTemplate);
					Invalidate();
				}
			}
		}

		internal SeriesColor GetDefaultColor()
		{
			// The counter goes past the number of template colours; the template indexer decides
			// how an index beyond its range maps to a colour.
			return m_viewTemplate[m_defaultColorCounter++];
		}

		internal int ChartBorder
		{
			get
			{
				if (m_chartAreaBackground == null)
					return 0;
				int thickness = m_chartAreaBackground.BorderThickness;
				// A negative border thickness is treated as no border.
				return thickness > 0 ? thickness : 0;
			}
		}
        /// <summary>
        /// Gets chart area background.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Renvaren.UIElements.UIBrush ChartAreaBackground
		{
			get
			{
				if (m_chartAreaBackground == null)
				{
					// The lazily created brush is transparent and is hooked for change
					// notifications so later edits repaint the chart.
					m_chartAreaBackground = new UIBrush(Color.Transparent);
					m_chartAreaBackground.PropertyChanged += OnChartAreaBrushPropertyChanged;
				}
				// Every read invalidates, because callers usually take the brush in order to
				// change it.
				Invalidate();
				return m_chartAreaBackground;
			}
		}

		/// <summary>
		/// Called when UIBrush properties chart.
		/// </summary>
		protected virtual void OnChartAreaBrushPropertyChanged(object obj, UIBrushEventArgs e)
		{
			Invalidate();
		}
		/// <summary>
		/// Indicates whether the ChartAreaBackground property should be persisted.
		/// </summary>
		protected bool ShouldSerializeChartAreaBackground()
		{
			return m_baseAppearance.ShouldSerialize(m_chartAreaBackground, "ChartAreaBackground");
		}

		/// <summary>
		/// Resets gets or sets chart area background to default.
		/// </summary>
		public virtual void ResetChartAreaBackground()
		{
			this.m_baseAppearance.Reset(this.m_chartAreaBackground, "ChartAreaBackground");
		}

        /// <summary>
        /// Gets chart area rectangle.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Rectangle ChartArea
        {
            get
            {
                return m_chartArea;
            }
        }
		#endregion

		#region Events
		/// <summary>
		/// Every derived class should override this method and reset cached values stored insider derived classes.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			base.OnResize(newCtrlSize);
			if (m_legend != null)
			{
				m_legend.SetAutoSizeInvalid();
			}
		}

		/// <summary>
		/// Called when control font has changed.
		/// </summary>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			base.OnFontChanged(fontOwner, font);
			if (m_legend != null)
			{
				m_legend.SetAutoSizeInvalid();
			}
		}

        /// <summary>
        /// Occurs when property has changed.
        /// Can be used to mark control that sets this controls as indirect chart source control.
        /// </summary>
		public event ChartPropertyChangedHandler PropertyChanged
        {
            add 
            {
                // Lock-free subscribe: rebuild the delegate and swap it in only if no other thread
                // changed it in between, otherwise retry with the newer value.
                ChartPropertyChangedHandler compareHandler;
                ChartPropertyChangedHandler handler = propertyChanged;
                do 
                {
                    compareHandler = handler;
                    ChartPropertyChangedHandler newHandler = (ChartPropertyChangedHandler)Delegate.Combine(compareHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, newHandler, compareHandler);
                }
                while(handler != compareHandler);
            }
            remove
            {
                ChartPropertyChangedHandler compareHandler;
                ChartPropertyChangedHandler handler = propertyChanged;
                do
                {
                    compareHandler = handler;
                    ChartPropertyChangedHandler newHandler = (ChartPropertyChangedHandler)Delegate.Remove(compareHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, newHandler, compareHandler);
                }
                while(handler != compareHandler);
            }
        }

        internal void SetPropertyChange(PropertyChangedFlags change, string propertyName)
        {
            OnPropertyChanged(change, propertyName);
        }

        /// <summary>
        /// Called data source has changed.
        /// </summary>
		protected virtual void OnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
		{
		}

        /// <summary>
        /// Called when property has changed.
        /// </summary>
		protected virtual void OnSeriesPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
		{
		}

        /// <summary>
        /// Called when view template property has changed.
        /// </summary>
		protected virtual void OnViewTemplateChanged(ChartTemplate oldTemplate, ChartTemplate template)
		{
		}

        /// <summary>
        /// Called when property has changed.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedFlags change, string propertyName) 
        {
            // Called on the field as read at call time, so a concurrent remove between the check
            // and the call can still raise the event once.
            if(propertyChanged != null)
                propertyChanged(this, new ChartPropertyChangedEventArgs(change, propertyName));
        }
		#endregion

		/// <summary>
		/// Layouts were changed.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
		}

		/// <summary>
		/// Scales the element and it's children by the specified factor.
		/// </summary>
        protected override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);

			if(m_legend != null)
			{
				m_legend.ScaleElement(factor, factor);
			}
		}

		#region Selection
		
		/// <summary>
		/// Gets list of legend items.
		/// </summary>
		public virtual List<LegendItem> GetLegentItems()
		{
			return null;
		}
		/// <summary>
		/// Performs hit test and return index of item under mouse pointer.
		/// </summary>
        protected virtual int HitTest(Point p, out Series selectedSeries)
		{
			selectedSeries = null;
			return -1;
		}

		/// <summary>
		/// Detects whether legend was clicked and change series selection.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			// When a legend exists and the chart is enabled, a click on the legend is consumed here
			// and never reaches base.OnClick.
			if (m_legend != null && m_legend.IsEnabledVisible && Enabled)
			{
				Rectangle lRect = m_legend.Bounds;
				Point p = e.ContentLocation;
				if (lRect.Contains(p))
				{
					// Legend hit testing works in legend-relative coordinates.
					p.Offset(-lRect.X, -lRect.Y);

					Series series = m_legend.HitTest(p);
					if (series != null)
					{
						// Each click on a legend entry toggles the selection of that series.
						series.IsSelected = !series.IsSelected;
						Invalidate();
					}
				}
				else
					base.OnClick(e);
			}
			else
				base.OnClick(e);
		}
		#endregion

		#region Appearance property

		internal override void SetDefaultAppearance(Renvaren.UIElements.UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{			
			// Default inner padding of 5 pixels around the chart content.
			m_padding = new Thickness(5);
			style.UIBaseAppearance.Set(style.DefaultColors.Window, Color.Transparent, style.DefaultColors.WindowText, 0);
		}

		#endregion
	}
}

/*
 * Hosts six chart renderers and keeps one of them active; it draws the shared series collection
 * into an off-screen bitmap, and each paint copies that bitmap to the screen. Every renderer, the
 * gradient and the control's own setters report changes by clearing Valid. Valid invalidates the
 * control only on the first change after a completed draw, so a burst of changes causes one
 * redraw. Mouse down and mouse up ask the active renderer what lies under the pointer, both to
 * show a tooltip and to raise ChartClick. Bound data comes through a CurrencyManager taken from
 * the BindingContext, and its list and current-row events also clear Valid.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.Controls.CompactChart
{
	#region CompactChart class
	public class CompactChart : UserControl
	{
		#region Constructors
		/// <summary>
		/// Pie is both the stored ChartType and the initial CurrentChart. The ChartType setter
		/// ignores assignments of the current value, so this pairing must match. PropertyChanged
		/// handlers are attached after the renderers are created.
		/// </summary>
		public CompactChart()
		{
			_Series = new SeriesCollection(this);
			_SeriesClick = null;

			_PieChart = new PieChart(this);
			_BarChart = new BarChart(this);
			_LineChart = new LineChart(this);
			_DoughnutChart = new DoughnutChart(this);
			_AreaChart = new AreaChart(this);
			_CandleStickChart = new CandleStickChart(this);

			// initialize properties
			_Margin = new MarginPadding();
			_LegendMargin = new MarginPadding(0);

			_ChartType = ChartType.Pie;
			CurrentChart = _PieChart;

			// required for Windows.Forms Class Composition Designer support
			InitializeComponent();

			_PieChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_BarChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_LineChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_DoughnutChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_AreaChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_CandleStickChart.PropertyChanged += new EventHandler(OnPropertyChange);

			_gradientBackColor = new GradientColor();
			_gradientBackColor.PropertyChanged += new EventHandler(m_gradientBackColor_PropertyChanged);
		}
		/// <summary>
		/// Shared handler for every renderer's PropertyChanged and for the control's own setters.
		/// It marks the back buffer stale rather than drawing at once.
		/// </summary>
		private void OnPropertyChange(object sender, EventArgs e)
		{
			Valid = false;
		}
		#endregion

		#region Chart Access Properties
		public DoughnutChart DoughnutChart
		{
			get { return _DoughnutChart; }
		}
		public PieChart PieChart
		{
			get { return _PieChart; }
		}

		public BarChart BarChart
		{
			get { return _BarChart; }
		}

		public LineChart LineChart
		{
			get { return _LineChart; }
		}

		public AreaChart AreaChart
		{
			get { return _AreaChart; }
		}

		public CandleStickChart CandleStickChart
		{
			get { return _CandleStickChart; }
		}
		#endregion

		#region ChartClick
		public event ChartClickEventHandler ChartClick;
		#endregion

		#region Tooltip
		ToolTip _tooltip;
		public event TooltipPopupEventHandler TooltipPopup;
		protected virtual void OnTooltipPopup(TooltipPopupEventArgs e)
		{
			if (TooltipPopup != null)
				TooltipPopup(this, e);
		}
		/// <summary>
		/// Null or empty text shows nothing and raises no event. The tooltip is created and added
		/// as a child on first use. TooltipPopup handlers may cancel, or change the text and
		/// location, before it is shown.
		/// </summary>
		private void ShowTooltip(Point position, string text)
		{
			if ((text == null) || (text.Length == 0))
				return;

			if (_tooltip == null)
			{
				_tooltip = new ToolTip();
				Controls.Add(_tooltip);
			}
			TooltipPopupEventArgs tooltipArgs = new TooltipPopupEventArgs(text, position);
			OnTooltipPopup(tooltipArgs);
			if (tooltipArgs.Cancel == true)
				return;
			_tooltip.Text = tooltipArgs.Text;
			_tooltip.Show(tooltipArgs.Location);
		}
		#endregion

		#region Mouse Down/Up Event Handling
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// The series under the pointer on press is remembered, so OnMouseUp can tell a click
			// from a press on one series and a release on another.
			_SeriesClick = CurrentChart.GetClickSeries(e.X, e.Y);

			string tooltipText= CurrentChart.GetDisplayText(e.X, e.Y);
			ShowTooltip(new Point(e.X, e.Y), tooltipText);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (_tooltip != null)
				_tooltip.Hide();
			Series seriesUp = CurrentChart.GetClickSeries(e.X, e.Y);
			// Fires only when press and release land on the same non-null series instance. The
			// reported index is the one under the release point, which may differ from the pressed
			// point within that series.
			if ((seriesUp != null) && (_SeriesClick == seriesUp))
				OnChartClick(new ChartClickEventArgs(_SeriesClick, CurrentChart.GetClickIndex(e.X, e.Y)));

			base.OnMouseUp(e);
		}
		#endregion

		#region ChartClick event
		protected virtual void OnChartClick(ChartClickEventArgs e)
		{
			if (ChartClick != null)
				ChartClick(this, e);
		}
		#endregion

		#region Paint
		/// <summary>
		/// Left empty so the base erase does not paint the area before the buffered image is copied
		/// over the whole client area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) { }
		protected override void OnPaint(PaintEventArgs e)
		{
			// The buffer is created at the control's current size when first needed; OnResize
			// discards it so it is rebuilt here.
			if(_BackBufferGraphics==null)
				CreateBackBuffer();

			if(!_BackBufferValid)
			{
				Rectangle clipArea = ClientRectangle;

				// A background image is stretched over the whole client rectangle. Without one,
				// the gradient is used when it can draw, otherwise a solid BackColor fill.
				if(BackgroundImage!=null)
				{
					_BackBufferGraphics.DrawImage(m_bmpBackground, clipArea,
												new Rectangle(0,0,m_bmpBackground.Width,m_bmpBackground.Height),
												GraphicsUnit.Pixel);

				}
				else
				{
					if (_gradientBackColor.CanDraw())
						GradientFill.Fill(_BackBufferGraphics, clipArea, _gradientBackColor);
					else
						_BackBufferGraphics.FillRectangle(Utility.GetBrush(BackColor), clipArea);
				}


				// DrawLegend returns the area left over after placing the legend, so the margins
				// apply only to that remainder.
				if(ShowLegend)
					clipArea = CurrentChart.DrawLegend(_BackBufferGraphics, _Series, clipArea, _LegendMargin);

				// Margins shrink every side. For example, a 200x100 area with Left 10, Right 5,
				// Top 4 and Bottom 6 becomes 185x90, starting 10,4 pixels in.
				clipArea.Offset(_Margin.Left, _Margin.Top);
				clipArea.Width -= _Margin.Left + _Margin.Right;
				clipArea.Height -= _Margin.Top + _Margin.Bottom;

				// If the area is too small, the buffer stays marked invalid and nothing is copied
				// to the screen on this paint, so the next paint tries again.
				if (clipArea.Width < 2 || clipArea.Height < 2)
					return;

				CurrentChart.DrawChart(_BackBufferGraphics, _Series, clipArea);
				_BackBufferValid = true;
			}
			// Reached both after a fresh draw and when the buffer was still valid; in the second
			// case no chart code runs.
			e.Graphics.DrawImage(_BackBufferImage, 0, 0);
		}

		/// <summary>
		/// Only a change from true to false invalidates. Assigning true has no effect, because only
		/// a completed OnPaint marks the buffer valid.
		/// </summary>
		protected internal bool Valid
		{
			get { return _BackBufferValid; }
			set {
				if(_BackBufferValid && !value)
				{
					_BackBufferValid = false;
					Invalidate();
				}
			}
		}

		private void CreateBackBuffer()
		{
			_BackBufferImage = new Bitmap(Width, Height);
			_BackBufferGraphics = Graphics.FromImage(_BackBufferImage);
			// A new bitmap starts blank, so it must be fully drawn before it is shown.
			_BackBufferValid = false;
		}

		private void ClearBackBuffer()
		{
			if(_BackBufferGraphics!=null)
			{
				_BackBufferGraphics.Dispose();
				_BackBufferGraphics = null;
			}

			if(_BackBufferImage!=null)
			{
				_BackBufferImage.Dispose();
				_BackBufferImage = null;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// Dropping the buffer makes OnPaint recreate it at the new size, and Invalidate
			// requests that paint.
			ClearBackBuffer();
			base.OnResize(e);
			Invalidate();
		}
		#endregion		

		#region Properties
		private ChartType _ChartType;
		public ChartType ChartType
		{
			get { return _ChartType; }
			set
			{
				if(_ChartType!=value)
				{
					_ChartType = value;

					// A value matching no case updates the stored type but leaves CurrentChart
					// unchanged.
					switch(_ChartType)
					{
						case ChartType.Pie : CurrentChart = _PieChart; break;
						case ChartType.Doughnut: CurrentChart = _DoughnutChart; break;
						case ChartType.Bar: CurrentChart = _BarChart; break;
						case ChartType.Line: CurrentChart = _LineChart; break;
						case ChartType.Area: CurrentChart = _AreaChart; break;
						case ChartType.CandleStick: CurrentChart = _CandleStickChart; break;
					}
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		private bool _ChartAreaClip;
		public bool ChartAreaClip
		{
			get { return _ChartAreaClip; }
			set
			{
				if(_ChartAreaClip != value)
				{
					_ChartAreaClip = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				if(!base.BackColor.Equals(value))
				{
					base.BackColor = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		GradientColor _gradientBackColor;

		void m_gradientBackColor_PropertyChanged(object sender, EventArgs e)
		{
			Valid = false;
		}

		
		public GradientColor GradientBackColor
		{
			get { return _gradientBackColor; }
			set
			{
				if (_gradientBackColor != value)
				{
					// The handler moves from the old gradient to the new one, so later edits to
					// the replaced object no longer redraw this control.
					_gradientBackColor.PropertyChanged -= new EventHandler(m_gradientBackColor_PropertyChanged);
					_gradientBackColor = value;
					_gradientBackColor.PropertyChanged += new EventHandler(m_gradientBackColor_PropertyChanged);
					Valid = false;
				}
			}
		}

		/// <summary>
		/// Designer serialization hook: the gradient is written only when it differs from a
		/// transparent-to-transparent vertical fill.
		/// </summary>
		protected virtual bool ShouldSerializeGradientBackColor()
		{

			return _gradientBackColor.StartColor != Color.Transparent ||
				_gradientBackColor.EndColor != Color.Transparent ||
				_gradientBackColor.FillDirection != FillDirection.Vertical;
		}

		public virtual void ResetGradientBackColor()
		{
			// Goes through the setter so the change handler moves to the fresh instance.
			GradientBackColor = new GradientColor();
		}


		private bool _showLegend;
		public bool ShowLegend
		{
			get { return _showLegend; }
			set
			{
				if(!_showLegend.Equals(value))
				{
					_showLegend = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		private LegendAlignment _legendAlign = LegendAlignment.Default;
		public LegendAlignment LegendAlign
		{
			get { return _legendAlign; }
			set {
				if(!_legendAlign.Equals(value))
				{
					_legendAlign = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}
		protected virtual bool ShouldSerializeLegendAlign()
		{
			return (_legendAlign != LegendAlignment.Default);
		}

		private int _legendColumns;
		public int LegendColumns
		{
			get { return _legendColumns; }
			set
			{
				if(!_legendColumns.Equals(value))
				{
					// The equality check uses the unclamped value, so assigning -5 when the value
					// is already 0 stores 0 and still raises a change.
					if(value<0)
						value = 0;
					_legendColumns = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Series under the pointer at the last mouse down, or null.
		/// </summary>
		private Series _SeriesClick;

		private SeriesCollection _Series;
		public SeriesCollection Series
		{
			get { return _Series; }
		}

		private MarginPadding _Margin;
		public MarginPadding Margin
		{
			get { return _Margin; }
			set {
				if(_Margin!=value)
				{
					_Margin = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		private MarginPadding _LegendMargin;
		public MarginPadding LegendMargin
		{
			get { return _LegendMargin; }
			set
			{
				if(_LegendMargin != value)
				{
					_LegendMargin = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		public bool ShouldSerializeMargin()
		{
			return _Margin != MarginPadding.Default;
		}
		public bool ShouldSerializeLegendMargin()
		{
			return _LegendMargin != MarginPadding.Empty;
		}

		/// <summary>
		/// Renderer chosen by ChartType; all painting and hit testing go through it.
		/// </summary>
		protected Chart CurrentChart;

		private PieChart _PieChart;
		private BarChart _BarChart;
		private LineChart _LineChart;
		private AreaChart _AreaChart;
		private DoughnutChart _DoughnutChart;
		private CandleStickChart _CandleStickChart;

		private Image _BackBufferImage;
		private Graphics _BackBufferGraphics;
		private bool _BackBufferValid;
		#endregion

		#region Scaling
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// Margins are multiplied through their setters, which clear Valid when the value
			// changes. Each renderer then scales its own sizes before the base class rescales the
			// bounds.
			Margin *= new SizeF(factor.Width, factor.Height);
			LegendMargin *= new SizeF(factor.Width, factor.Height);

			AreaChart.Scale(factor, specified);
			BarChart.Scale(factor, specified);
			CandleStickChart.Scale(factor, specified);
			DoughnutChart.Scale(factor, specified);
			LineChart.Scale(factor, specified);
			PieChart.Scale(factor, specified);

			base.ScaleControl(factor, specified);
		}

		#endregion

		#region Background
		private Bitmap m_bmpBackground;
		public Bitmap BackgroundImage
		{
			get { return m_bmpBackground; }
			set
			{
				// There is no equality check, so any assignment, even of the same bitmap, forces a
				// redraw.
				m_bmpBackground = value;
				OnPropertyChange(this, EventArgs.Empty);
			}
		}
		#endregion

		#region DataBinding
		#region Properties
		private object _DataSource;
		public object DataSource
		{
			get { return _DataSource; }
			// Until a BindingContext exists, BindTo only stores the source.
			// OnBindingContextChanged binds it later.
			set { BindTo(value); }
		}

		private CurrencyManager _listManager;
		private IList _list;
		private PropertyDescriptorCollection _propertyList;
		#endregion

		#region OnBindingContextChanged
		protected override void OnBindingContextChanged(EventArgs e)
		{
			// CurrencyManagers come from a specific BindingContext, so a new context needs a fresh
			// manager.
			BindTo(_DataSource);
			base.OnBindingContextChanged(e);
		}
		#endregion

		#region Binding
		private void RemoveActiveHandlers()
		{
			if(this._listManager != null)
			{
				// Unsubscribes from the list the manager currently exposes, which has to be the
				// same list that SetActiveHandlers subscribed to.
				IBindingList bindingList = this._listManager.List as IBindingList;
				if(bindingList != null)
					bindingList.ListChanged -= new ListChangedEventHandler(OnListChanged);
				this._listManager.CurrentChanged -= new EventHandler(OnCurrentChanged);
			}
		}

		private void SetActiveHandlers()
		{
			IBindingList bindingList = this._listManager.List as IBindingList;
			if(bindingList != null)
				bindingList.ListChanged += new ListChangedEventHandler(OnListChanged);
			this._listManager.CurrentChanged += new EventHandler(OnCurrentChanged);

			// The descriptors and the list are cached here and read by the data access members
			// below.
			_propertyList = this._listManager.GetItemProperties();
			_list = this._listManager.List;
		}

		private void BindTo(object dataSource)
		{
			if (BindingContext != null)
			{
				// Null unbinds: handlers are removed and the chart redraws without data.
				if (dataSource == null)
				{
					RemoveActiveHandlers();
					_listManager = null;
					_DataSource = null;
					Valid = false;
					return;
				}

				// The check comes before any state changes, so a rejected source leaves the
				// existing binding in place.
				if (!(dataSource is IList) && !(dataSource is IListSource))
					throw new ArgumentException("Not an IList or IListSource");

				RemoveActiveHandlers();
				_DataSource = dataSource;
				// The null data member selects the list itself. The manager is refreshed before
				// handlers attach, so the cached descriptors and list reflect current data.
				_listManager = (CurrencyManager)BindingContext[dataSource, null];
				_listManager.Refresh();
				SetActiveHandlers();
				Valid = false;
			}
			else
				_DataSource = dataSource;
		}

		private void OnListChanged(object sender, ListChangedEventArgs args)
		{
			switch(args.ListChangedType)
			{
				// Changes to rows redraw the chart.
				case ListChangedType.Reset:
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
				case ListChangedType.ItemChanged:
					Valid = false;
					return;

				// Schema changes only refresh the cached descriptors and request no redraw.
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorChanged:
				case ListChangedType.PropertyDescriptorDeleted:
					_propertyList = _listManager.GetItemProperties();
					return;

				default:
					return;
			}
		}

		private void OnCurrentChanged(object sender, EventArgs args)
		{
			// GetListItem with a negative index reads the current row, so moving that row redraws.
			Valid = false;
		}
		#endregion

		#region DataAccess
		internal int DataCount
		{
			// An unbound chart reports one row, not zero.
			get { return (_listManager != null) ? _listManager.Count : 1; }
		}

		internal int ColumnCount
		{
			get { return (_propertyList != null) ? _propertyList.Count : 0; }
		}

		internal object GetListItem(int index)
		{
			if(_listManager == null)
				return null;

			// A negative index returns the CurrencyManager's current item; for example,
			// GetListItem(-1) gives the selected row. An index at or past the list count returns
			// null.
			if (index < 0)
				return _listManager.Current;
			if (index < _list.Count)
				return _list[index];
			return null;
		}

		internal PropertyDescriptor GetDescriptor(string name)
		{
			// Null when unbound; the name lookup of PropertyDescriptorCollection yields null for
			// an unknown name.
			if(_propertyList==null)
				return null;
			return _propertyList[name];
		}

		internal PropertyDescriptor GetDescriptor(int index)
		{
			if(_propertyList==null)
				return null;
			return _propertyList[index];
		}

		#endregion
		#endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			// Utility.Dispose runs on both the disposing and the finalizer paths, before the base
			// class disposes.
			Utility.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion

		private System.ComponentModel.IContainer components = null;

	}
	#endregion
}

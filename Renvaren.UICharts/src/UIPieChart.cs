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
	/// Chart control that draws series as pie. 
	/// </summary>
	public class UIPieChart : UIChartBase
	{
		#region internal members
		PieChartLabels m_labels;
		/// <summary>
		/// Index of the data row whose values form the slices; changing it drops the cached slices.
		/// </summary>
		int m_seriesRow = 0;
		Pen m_border;
		float m_pieHole;
		/// <summary>
		/// Must stay in step with m_startingAngle: 90 degrees equals PI/2 radians.
		/// </summary>
		internal double StartingRadian = Math.PI / 2;
		int m_startingAngle = 90;
		PieDirection m_direction = PieDirection.Clockwise;

		NumericOptions m_numericOptions;

		/// <summary>
		/// Pixels by which a selected slice is pushed out; the radius is reduced by this amount so
		/// the pushed slice still fits.
		/// </summary>
		int m_selectionShift = 20;

		string m_legendStringFormat = "{0}: {1}";

		PieDrawLabels m_drawLabels = null;

		/// <summary>
		/// Cached slice geometry; set to null whenever data, layout, size or properties change and
		/// rebuilt lazily on paint or legend query.
		/// </summary>
		PieItems m_drawItems = null;
		Point m_center;
		/// <summary>
		/// Outer and inner radius in pixels, m_R0 being zero when there is no hole.
		/// </summary>
		int	m_R;
		int m_R0;
		#endregion

		/// <summary>
		/// Creates new instance of the UIPieChart class.
		/// </summary>
		public UIPieChart()
		{
			m_labels = new PieChartLabels(m_dataTable);
			m_border = new Pen(Color.LightGray);
			m_numericOptions = new NumericOptions();
			m_numericOptions.PropertyChanged += this.OnNumericOptionsPropertyChanged;
		}

		/// <summary>
		/// Releases all resources used by the UIPieChart class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				m_numericOptions.PropertyChanged -= this.OnNumericOptionsPropertyChanged;
				if (m_labels != null)
				{
					m_labels.Dispose();
					m_labels = null;
				}

				m_drawItems = null;
			}
			base.Dispose(disposing);
		}

		private void OnNumericOptionsPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.Flags, e.PropertyName);
		}

		#region override

		internal override Renvaren.UIElements.ElementInternalFlags DefaultFlags()
		{
			return Renvaren.UIElements.ElementInternalFlags.IsFocusable | Renvaren.UIElements.ElementInternalFlags.ClipContent;
		}
		#endregion 

		#region Properties

		#region layout
		/// <summary>
		/// Arguments series.
        /// Contains categories.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Series Arguments
		{
			get {return m_dataTable.Arguments;}
		}

		/// <summary>
		/// Gets or sets UIPiechart labels.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PieChartLabels Labels
		{
			get {return m_labels; }
		}

        /// <summary>
        /// Gets or sets index of the data series.
        /// </summary>
		public int SeriesRow
		{
			get{return m_seriesRow;}
			set
			{
				if (m_seriesRow != value)
				{
					m_seriesRow = value;
					m_drawItems = null;
                    OnDataSourceChanged(m_series, new ChartDataChangedEventArgs(false));
				}
			}
		}

		/// <summary>
		/// Gets or sets angle where the first pie sector begins.
		/// Default 90 which represent bottom of the circle.
		/// </summary>
		public int StartingAngle
		{
			get{ return m_startingAngle;}
			set
			{
				// Normalised into 0..359, e.g. -90 becomes 270 and 450 becomes 90.
				value %= 360;
				if (value < 0)
					value += 360;
				if (m_startingAngle != value)
				{
					m_startingAngle = value;
					// E.g. 270 degrees gives 1.5 * PI radians.
					this.StartingRadian = ((double)value / 180) * Math.PI;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "StartingAngle");
				}
			}
		}

        /// <summary>
        /// Gets or sets a pie drawing direction.
        /// Defaults to PieDirection.Clockwise.
        /// </summary>
		public PieDirection Direction
		{
			get { return m_direction; }
			set
			{
				if (m_direction != value)
				{
					m_direction = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "Direction");
				}
			}
		}

		private bool ShouldSerializeDirection()
		{
			return m_direction != PieDirection.Clockwise;
		}
		#endregion

		#region pie
		/// <summary>
		/// Gets or sets pie border color.
		/// </summary>
		[DefaultValue("DarkGray")]
		public Color PieBorder
		{
			get{ return m_border.Color;}
			set
			{
				if (m_border.Color != value)
				{
					m_border.Color = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "PieBorder");
				}
			}
		}

		/// <summary>
		/// Gets or sets pie border thickness.
		/// </summary>
		[DefaultValue("1")]
		public int PieBorderThickness
		{
			get{return (int)m_border.Width;}
			set
			{
				if (m_border.Width != (float)value)
				{
					m_border.Width = (float)value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "PieBorderThickness");
				}
			}
		}

		/// <summary>
		/// The cabability to create empty space inside the chart.
		/// Value greater then 0, that is between 0 and 1 specifies the relative size of the hole as a percentage of the draw area. 
		/// Value 0 disables this property, so that the complete area of the pie will be filled with graphics.
		/// </summary>
		[DefaultValue("0")]
		public float PieHole
		{
			get{return m_pieHole;}
			set
			{
				// Zero means a full pie; 1 would leave no ring, so the range is 0 inclusive to 1
				// exclusive.
				if (value < 0 || value >= 1)
					throw new System.ArgumentOutOfRangeException("PieHole",string.Format("Value of '{0}' is not valid for 'PieHole'. 'PieHole' must be higher or equal 0 and less then 1.", value));
				if (m_pieHole != value)
				{
					m_pieHole =  value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "PieHole");
				}
			}
		}

		/// <summary>
		/// Gets or sets the distance by which a selected series is moved.
		/// </summary>
		[DefaultValue("20")]
		public int SelectionShift
		{
			get{ return m_selectionShift; }
			set
			{
                if (m_selectionShift != value)
				{
					m_selectionShift = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "SelectionShift");
				}
			}
		}

        /// <summary>
        /// Gets or sets a string format for legend item title if series do not define their own.
        /// </summary>
		public string LegendStringFormat
		{
			get{ return m_legendStringFormat; }
			set
			{
				if (m_legendStringFormat != value) 
				{
					m_legendStringFormat = value;
					SetPropertyChange(PropertyChangedFlags.LegendChange, "LegendStringFormat");

				}
			}
		}
        /// <summary>
        /// Gets Data values numeric options.
        /// </summary>
		public NumericOptions NumericOptions
		{
			get {return m_numericOptions; }
		}

		#endregion
		#endregion
		#region Events

		/// <summary>
		/// Call to create instance of the UILegend control.
		/// </summary>
		protected override UILegend CreateLegendControl()
		{
			return new UILegend(LegendAlign.OverTheChartControl, 1, HorizontalAlignment = HAlignment.Right,VerticalAlignment = VAlignment.Top);
		}

		/// <summary>
		/// Called when legend layout changed. Recalculates layout for whole control.
		/// </summary>
		protected internal override void OnLegendLayoutChanged()
		{
			RecalculateLayout(); 
		}

		/// <summary>
		/// Every derived class should override this method and reset cached values stored insider derived classes.
		/// </summary>
		protected override void OnLayoutChanged(EventArgs e)
		{
			m_drawItems = null;
			base.OnLayoutChanged(e);
		}

		/// <summary>
		/// Called when data source has changed and redraw the chart.
		/// </summary>
		protected override void OnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
		{
			m_drawItems = null;
			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();
			UpdateLayout();
		}

        /// <summary>
        /// Pie series should be TableSeries where the first row is arguments and the rest of series should be numeric series.
        /// </summary>
		protected internal override void OnSeriesAdded(Series series)
		{
			// Slices come from plain series only; a nested table series is rejected before
			// ownership is taken.
			if (series is TableSeries)
				throw new ArgumentException("Invalid series type. UIPieChart can't contain TableSeries.");
			series.SetOwner(this);
			m_drawItems = null;
		}

		/// <summary>
		/// Cleares series reference and recalculate pie layout.
		/// </summary>
		protected internal override void OnSeriesRemoved(Series series)
		{
			m_drawItems = null;
			base.OnSeriesRemoved(series);
			Invalidate();
		}

		/// <summary>
		/// Called when property has changed.
		/// </summary>
		protected override void OnSeriesPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
		{
			PropertyChangedFlags flags = e.Flags;
			// A change that is only a selection change keeps the cached slices, as geometry is
			// unchanged.
			if ((flags & PropertyChangedFlags.SelectionChange) != PropertyChangedFlags.SelectionChange)
				m_drawItems = null;
			// A change of measurement unit alters the legend text, so it also counts as a legend
			// change.
			if ((flags & PropertyChangedFlags.MeasurementUnitChange) == PropertyChangedFlags.MeasurementUnitChange)
				flags |= PropertyChangedFlags.LegendChange;
			if ((flags & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange && m_legend != null)
				m_legend.SetAutoSizeInvalid();
			// A layout change wins over a view change: relayout instead of just repainting.
			if ((flags & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
			{
				UpdateLayout();
			}
			else if ((flags & PropertyChangedFlags.ViewChange) != PropertyChangedFlags.NoChange)
			{
				Invalidate();
			}
		}

		/// <summary>
		/// Called when property has changed.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			// The cache is dropped before subscribers are told, so anything they query sees fresh
			// slices.
			m_drawItems = null;
			base.OnPropertyChanged (change, propertyName);
			if ((change & PropertyChangedFlags.MeasurementUnitChange) == PropertyChangedFlags.MeasurementUnitChange)
				change |= PropertyChangedFlags.LegendChange;
			if ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange && m_legend != null)
				m_legend.SetAutoSizeInvalid();
			if ((change & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
			{
				UpdateLayout();
			}
			else if ((change & PropertyChangedFlags.ViewChange) != PropertyChangedFlags.NoChange)
			{
				Invalidate();
			}
		}

		/// <summary>
        /// Gets a legend text for given series (horizontal data series).
		/// </summary>
		/// <param name="index">Data source column or row.</param>
		public virtual string LegendText(Series series, int index)
		{
			if (series == null)
				return "";
			Series sArgs = m_dataTable.Arguments;
			// With no argument at this index, the series' own legend text is used without the
			// format.
			if (index < 0 || sArgs == null || index >= sArgs.Count)
				return series.LegendText;
			string arg = sArgs.ToString(index);
			// The format receives series text as {0} and argument as {1}, e.g. "{0}: {1}" gives
			// "Sales: North".
			return string.Format(m_legendStringFormat, series.LegendText, arg);
		}

        /// <summary>
        /// Gets list of legend items.
        /// </summary>
		public override List<LegendItem> GetLegentItems()
		{
			if (m_drawItems == null)
			{
				m_drawLabels = null;
				m_drawItems = new PieItems(this, m_dataTable, m_seriesRow);
				// Measurement units depend on the total of all values, so they are recalculated
				// with each rebuild.
				m_numericOptions.CalculateMeasurementUnits(m_drawItems.m_sum);
			}
			int cnt = m_drawItems.Count;
			if (cnt > 0)
			{
				List<LegendItem> items = new List<LegendItem>();
				for (int i = 0; i < cnt; i++)
				{
					DrawItem dItem = m_drawItems[i];
					Series ser = dItem.Series;

					LegendItem lItem = new LegendItem(ser, LegendText(ser, m_seriesRow), ser.Color);
					items.Add(lItem);
				}
				if (items.Count > 0)
					return items;
			}
			// Null rather than an empty list when there are no slices.
			return null;
		}
		#endregion 

		#region Rendering
		/// <summary>
		/// Every derived class should override this method and reset cached values stored inside derived classes.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			m_drawItems = null;
			base.OnResize(newCtrlSize);
		}

		#region Invalidate/Paint
		/// <summary>
		/// Calculates chart and legend area, without legend reserved space and with space reservation for chart title.
		/// </summary>
		private void CalculateChartArea(ref Rectangle chartArea, ref Rectangle legendArea)
		{
			// Kept so the title check can measure how much space the legend already took at top or
			// bottom.
			Rectangle oldIArea = chartArea;
			if (m_legend != null && m_legend.Visible)
			{
				legendArea = chartArea;
				if (m_legend.Align == LegendAlign.OutOfChartArea)
				{
					Size legendSize = m_legend.Size;
					if (!legendSize.IsEmpty)
					{
						Thickness lMargin = new Thickness(ChartBorder);
						VAlignment vAlign = m_legend.VerticalAlignment;
						HAlignment hAlign = m_legend.HorizontalAlignment;

						if (vAlign == VAlignment.Top)
						{
							lMargin.Top += m_legend.Height + m_legend.Margin.Vertical;
						}
						else if (vAlign == VAlignment.Bottom)
						{
							lMargin.Bottom += m_legend.Height + m_legend.Margin.Vertical;
						}
						switch (vAlign)
						{
							case VAlignment.Top:
							case VAlignment.Bottom:
								break;
							default:
								if (hAlign == HAlignment.Left)
								{
									lMargin.Left += m_legend.Width + m_legend.Margin.Horizontal;
								}
								else if (hAlign == HAlignment.Right)
								{
									lMargin.Right += m_legend.Width + m_legend.Margin.Horizontal;
								}
								break;
						}
						chartArea = lMargin.Apply(chartArea);
					}
				}
			}
			if (!String.IsNullOrEmpty(this.Text))
			{
				Renvaren.Drawing.Alignment align = TextAlignment;
				int tHeight = this.FontHeight + m_titlePadding.Vertical;
				// The comparisons assume top alignments sort after bottom ones in Alignment; the
				// title is reserved only if the legend has not already taken enough space on that
				// side.
				if (align >= Alignment.TopLeft)
				{
					if (chartArea.Top - oldIArea.Top < tHeight)
					{
						chartArea.Y = oldIArea.Y + tHeight;
						chartArea.Height -= tHeight;
					}
				}
				else if (align >= Alignment.BottomLeft)
				{
					if (oldIArea.Bottom - chartArea.Bottom < tHeight)
						chartArea.Height -= tHeight;
				}
			}
		}

		/// <summary>
		/// Called to draw element into the specified graphics.
		/// </summary>
		/// <param name="g">Graphics to draw into.</param>
		/// <param name="rect">Client rectangle.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics g = e.Graphics;
			Point location = rect.Location;
			string nText = Text;
			m_chartArea = rect;

			if (m_drawItems == null)
			{
				m_drawLabels = null;
				m_drawItems = new PieItems(this, m_dataTable, m_seriesRow);
				m_numericOptions.CalculateMeasurementUnits(m_drawItems.m_sum);
			}
			if (m_drawItems.Count > 0)
			{
				Rectangle legendArea = Rectangle.Empty;
				// With more than one ring, selected slices are not shifted out.
				int ssh = (m_drawItems.Circles > 1) ? 0 : m_selectionShift;
				CalculateChartArea(ref this.m_chartArea, ref legendArea);

				// The centre is relative to the chart area; it is offset by the area's location
				// when drawing.
				m_center = new Point(m_chartArea.Width / 2, m_chartArea.Height / 2);
				m_R = Math.Min(m_center.X, m_center.Y);
				if (Table.IsSelectable)
					m_R -= ssh;

				if (m_labels.DisplayType == PieDisplayType.Default)
				{
					m_drawLabels = null;
				}
				else
				{
					if (m_drawLabels == null)
						m_drawLabels = new PieDrawLabels(this, m_labels, m_R);
				}
				if (m_drawLabels != null)
				{
					// The labels may shrink the radius to make room for their text.
					int nR = m_drawLabels.SetLabels(g, m_chartArea, m_drawItems, m_center.X, m_center.Y, m_R + 1, ssh);
					if (m_R != nR)
					{
						m_R = nR;
					}
				}
				// The border is drawn outside the fill, so the radius shrinks by its width.
				m_R -= (int)m_border.Width;
				// E.g. R 60 with a hole of 0.4 gives an inner radius of 24.
				m_R0 = (m_pieHole > 0 && m_pieHole < 1) ? (int)(m_R * m_pieHole + 0.5) : 0;

				// Chart area background
				if (!UIBrushBase.IsNull(m_chartAreaBackground))
				{
					Rectangle bRect = m_chartArea;
					int border = ChartBorder;
					bRect.Inflate(border, border);
					m_chartAreaBackground.Draw(e, bRect);
				}

				Point pCenter = m_center;
				pCenter.Offset(m_chartArea.X, m_chartArea.Y);
				m_drawItems.Draw(e, m_dataTable, pCenter, m_border.Width > 0 ? m_border : null, m_R, m_R0, ssh, m_drawLabels, m_labels.DisplayType);

				if (legendArea.Width > 0)
				{
					Point lPos = m_legend.CalculatePosition(legendArea);
					m_legend.DrawElement(e, lPos);
					Size lSize = m_legend.Size;
					// The legend bounds are stored relative to rect so the click test can compare
					// them with content coordinates.
					m_legend.m_Bounds = new Rectangle(lPos.X - rect.X, lPos.Y - rect.Y, lSize.Width, lSize.Height);
				}
			}
			if (!String.IsNullOrEmpty(nText))
			{
				Rectangle tr = m_titlePadding.ToRectangle(rect);
				GraphicsEx.DrawAlignedString(g, nText, Font, ActualDrawObjects.ForeBrush, ActualDrawObjects.ShadowForeBrush, tr, TextAlignment);
			}
			// The chart area is kept client-relative between paints, which HitTest relies on.
			this.m_chartArea.Offset(-location.X, -location.Y);
		}

		#endregion

		/// <summary>
        /// Performs hit test and return index of category or row depending on selection.
		/// </summary>
		protected override int HitTest(Point p, out Series selectedSeries)
		{
			selectedSeries = null;
			// Before the first paint there is no geometry, so nothing can be hit.
			if (m_drawItems != null && m_drawItems.Count > 0)
			{
				Point chartCenter = this.ChartArea.Location;
				chartCenter.Offset(m_center.X, m_center.Y);
				return m_drawItems.HitTest(this, p, out selectedSeries, chartCenter);
			}
			return -1;
		}

		/// <summary>
		/// Perform hit test under coordinates and return pie text.
		/// </summary>
		public virtual string GetTextAtPos(Point p)
		{
			Series s;
			int i = HitTest(p, out s);
			if (i < 0) 
				return "";
			Series sArg = this.m_dataTable.Arguments;
			//return data
			if (sArg != null && i < sArg.Count)
				return sArg.ToString(i);
			else
				return (i + 1).ToString();
		}

		/// <summary>
		/// Detects whether slice was clicked and change series selection.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_series != null)
			{
				Series selSeries;
				int index = HitTest(e.Location, out selSeries);
				for (int r = 0; r < m_dataTable.Columns; ++r)
				{
					Series s = m_dataTable.Column[r];
					// Clicking a selected slice again deselects it; every other series loses its
					// selection.
					if (s == selSeries  && s.SelectedIndex != index) 
						s.SelectedIndex = index;
					else
						s.SelectedIndex = -1;
				}
			}
			base.OnClick(e);
		}
		#endregion
	}
}

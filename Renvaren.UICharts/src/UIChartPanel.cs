/*
 * Stacks several charts vertically inside one panel so they share a single horizontal argument
 * axis. The first chart added becomes the primary chart: its AxisX becomes the panel axis and its
 * left and right padding are copied to the other charts; when no chart is primary a default axis
 * and default arguments series are used. Adding or removing charts, resizing or rescaling sets the
 * RearrangePanel flag, and OnRearrange later turns each chart's weight into a height, a top
 * position and shared horizontal axis offsets. Painting draws each chart and a splitter strip
 * between neighbours. Mouse input goes either to the chart under the pointer or to a
 * SplitterHelper, which moves weight between two neighbouring charts while a splitter is dragged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a panel that can display <see cref="Renvaren.UICharts.UIChart"/> element.
	/// Inherits from <see cref="Renvaren.UIElements.UIControl"/> class.
	/// </summary>
	public class UIChartPanel : UIControl
	{
		/// <summary>
		/// Arguments series of the default axis; the Arguments property returns it only when
		/// m_axisX is null.
		/// </summary>
		private Series m_defaultArguments;
		private Splitter m_splitter;
		private UIAxis m_defaultAxisX;
		/// <summary>
		/// The axis in use: either m_defaultAxisX or the primary chart's AxisX, switched in
		/// OnChartAdded and OnChartRemoved.
		/// </summary>
		private UIAxis m_axisX;
		private UIChartCollection m_charts;
		/// <summary>
		/// Set to the first chart added and replaced by chart index 0 when it is removed;
		/// OnRearrange and OnCalculatePaint read it without a null check whenever the collection is
		/// not empty.
		/// </summary>
		private UIChart m_primaryChart;


		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartElement.UIChartElement"]/*'/>
		public UIChartPanel()
			: this(null)
		{ }

		/// <summary>
		/// Pushed to every chart when it changes and to each chart as it is added.
		/// </summary>
		private MarksDisplay m_displayGrids = MarksDisplay.MajorOnly;

		/// <summary>
		/// Horizontal space the charts need beside the axis, summed in OnCalculatePaint; its Total
		/// is subtracted from the content width to give the axis width.
		/// </summary>
		internal Offsets m_hAxisOffset = Offsets.Empty;

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartElement.UIChartElement3"]/*'/>
		public UIChartPanel(UIStyle style)
		{
			m_defaultArguments = new Series("Arguments");
			// The default axis is built with no chart, so the arguments series must be attached to
			// it afterwards, as the next lines do.
			m_defaultAxisX = new UIAxis(null, style, true, false);
			m_axisX = m_defaultAxisX;
			m_defaultAxisX.m_series = m_defaultArguments;
			m_defaultAxisX.m_series.SetDataSource(null, 10);
			m_defaultAxisX.Tickmarks.m_minorCount = 1;

			m_splitter = new Splitter(this);
			// The collection is created last; its add and remove callbacks cast their owner back
			// to this panel.
			m_charts = new UIChartCollection(this);
		}

		/// <summary>
		/// Releases the unmanaged resources and disposes of the managed resources used by the <see cref="UIChartPanel"/> element.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// A null collection means this work already ran, so a second Dispose call skips
			// straight to the base class.
			if (this.m_charts != null)
			{
				this.m_charts = null;
				if (m_defaultAxisX != null)
				{
					m_defaultAxisX.Dispose();
					m_defaultAxisX = null;
				}
				m_defaultArguments.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartElement.DefaultSize"]/*'/>
		protected internal override Size DefaultSize
		{
			// Width 200 and height 250 pixels.
			get { return new Size(200, 250); }
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.Splitter"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Splitter Splitter
		{
			get { return m_splitter; }
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.DisplayGrids1"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MarksDisplay DisplayGrids
		{
			get { return m_displayGrids; }
			set
			{
				if (m_displayGrids != value)
				{
					m_displayGrids = value;
					// Every chart gets the new mode before one repaint of the whole panel.
					foreach (UIChart chart in Charts)
					{
						chart.OnDisplayGrids(m_displayGrids);
					}
					this.Invalidate();
				}
			}
		}
		/// <summary>Panel axis X.</summary>
		public UIAxis AxisX
		{
			get
			{
				return m_axisX;
			}
		}
		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.Arguments"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Series Arguments
		{
			get
			{
				if (m_axisX == null) return m_defaultArguments;
				return m_axisX.Series;
			}
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.ArgumentRange"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ValueRange ArgumentRange
		{
			get { return this.AxisX.TotalRange; }
			set
			{
				// Only a changed value has an effect; the range mode is switched to FixedRange
				// before the range is assigned.
				if (this.AxisX.TotalRange != value)
				{
					this.AxisX.RangeMode = RangeMode.FixedRange;
					this.AxisX.TotalRange = value;
				}
			}
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.ArgumentRangeMode"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public RangeMode ArgumentRangeMode
		{
			get { return AxisX.RangeMode; }
			set { AxisX.RangeMode = value; }
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.VisibleArgumentRange"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ValueRange VisibleArguments
		{
			get { return this.AxisX.VisibleRange; }
			set { this.AxisX.VisibleRange = value; }
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.Charts"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIChartCollection Charts
		{
			get { return m_charts; }
		}

		/// <summary>
		/// Retrieves a reference to the child <see cref="T:Renvaren.UIElements.UIElement"/> object. 
		/// </summary>
		/// <param name="p">The position to probe in relative panel coordinates.</param>
		/// <param name="skipValue">Determinates, whether the object can be returned or must be skipped</param>
		/// <returns>A reference to the child <see cref="T:Renvaren.UIElements.UIElement"/> object.</returns>
		public override UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (Skip(p, skipValue)) return null;

			if (m_charts != null)
			{
				int chartCount;
				if ((chartCount = m_charts.Count) > 0)
				{
					Rectangle r = this.Bounds;
					Point cLoc = this.ContentLocation;

					// Moves the point into content coordinates, because chart bounds are measured
					// from the panel's content origin.
					p.Offset(-(r.X + cLoc.X), -(r.Y + cLoc.Y));

					// Walks from the last chart to the first, so a later chart wins where bounds
					// overlap.
					for (int chartIndex = chartCount - 1; chartIndex >= 0; chartIndex--)
					{
						UIElement element = m_charts[chartIndex];
						if ((element = element.GetElementAtPoint(p, skipValue)) != null)
						{
							return element;
						}
					}
				}
			}

			//not found any child element, return the current element

			UIElement e = this;
			// Climbs past parents flagged TransparentMouse; the result is null if every ancestor
			// carries that flag.
			while (e != null && ((e.m_privateFlags & ElementInternalFlags.TransparentMouse) != 0))
			{
				e = e.m_parent;
			}
			return e; //returns the control!!!
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.HasCharts"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool HasCharts
		{
			get
			{
				return m_charts != null && m_charts.Count > 0;
			}
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.PrimaryChart"]/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public UIChart PrimaryChart
		{
			get { return m_primaryChart; }
			internal set
			{
				if (m_primaryChart != value)
				{
					// A chart not in the collection is ignored without error; null clears the
					// primary chart but leaves m_axisX as it is.
					if (value == null || this.Charts.IndexOf(value) >= 0)
					{
						m_primaryChart = value;
						if (m_primaryChart != null)
						{
							m_primaryChart.SetChartPanelAxisX(this.AxisX, true);
						}
						DoLayoutUpdate();
					}
				}
			}
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnChartAdded"]/*'/>
		protected internal virtual void OnChartAdded(UIElementEventArgs e)
		{
			UIChart chart = e.Element as UIChart;
			// The cached splitter helper holds per-chart sizes, so any change to the collection
			// drops it.
			m_splitterHelper = null;
			if (chart != null)
			{
				ElementInternalFlags internalFlags = GetFlags(ElementInternalFlags.IsScaled | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.Hidden | ElementInternalFlags.Disabled);
				int count = this.m_charts.Count;

				// Only the first added chart, or the first after the primary was cleared, becomes
				// primary and supplies the panel axis.
				if (m_primaryChart == null)
				{
					m_primaryChart = chart;
					m_axisX = m_primaryChart.AxisX;
				}
				chart.SetChartPanelAxisX(this.AxisX, m_primaryChart == chart);
				chart.OnDisplayGrids(this.m_displayGrids);

				// When the panel is already scaled, a newly added unscaled chart is scaled once so
				// all charts match.
				if ((internalFlags & ElementInternalFlags.IsScaled) != 0
					&& !chart.HasFlags(ElementInternalFlags.IsScaled)) //scale if parent scalelayout set
				{
					chart.Scale(Constants.ScaleFactor);
				}
			}

			// Heights are not computed here; the flags make DrawElement or OnLayoutUpdated call
			// RearrangeCharts later.
			SetFlags(ElementInternalFlags.RecalculateBounds | ElementInternalFlags.RearrangePanel, true);
			Invalidate();
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnChartRemoved"]/*'/>
		protected internal virtual void OnChartRemoved(UIElementEventArgs e)
		{
			UIChart chart = e.Element as UIChart;
			m_splitterHelper = null;
			// A null or disposed chart resets to the default axis and no primary chart, and
			// returns without scheduling a rearrange.
			if (chart == null || chart.m_isDisposed)
			{
				m_axisX = m_defaultAxisX;
				m_primaryChart = null;
				return;
			}

			if (chart == m_primaryChart)
			{
				// If the panel axis still uses a series owned by the leaving chart, it is switched
				// to the default arguments so it points at no removed data.
				if (m_primaryChart.Series.IndexOf(m_axisX.m_series) >= 0)
					m_axisX.m_series = m_defaultArguments;

				m_primaryChart.SetDefaultPanelAxisX();
				m_primaryChart = null;
				m_axisX = m_defaultAxisX;
				// The chart now at index 0 is promoted and its axis becomes the panel axis.
				if (m_charts.Count > 0)
				{
					m_primaryChart = m_charts[0];
					m_axisX = m_primaryChart.AxisX;
					m_primaryChart.SetChartPanelAxisX(m_axisX, true);
				}
			}

			SetFlags(ElementInternalFlags.RecalculateBounds | ElementInternalFlags.RearrangePanel, true);
			Invalidate();
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// Pending rearrangement runs right before drawing, so chart bounds are current when
			// painted.
			if (this.HasFlags(ElementInternalFlags.RearrangePanel))
			{
				this.RearrangeCharts();
			}
			base.DrawElement(e, pos);
		}

		/// <summary>
		/// Computes the shared axis width and horizontal offsets, and returns true only when the
		/// offsets changed and the visible range was recomputed.
		/// </summary>
		private bool OnCalculatePaint(Graphics g, Rectangle clientArea)
		{
			Rectangle contentRect = clientArea;
			Offsets hAxisOffset = Offsets.Empty;
			Point position = clientArea.Location;
			int chartsCount = this.Charts.Count;
			if (chartsCount == 0) return false;

			// The primary chart's border and padding shrink the rectangle, so axis width follows
			// the primary chart's inner width.
			this.m_primaryChart.AddBorderAndPadding(ref contentRect);
			// Example: inner width 500 and offsets totalling 60 give an axis width of 440.
			int axisWidth = contentRect.Width - this.m_hAxisOffset.Total;
			m_axisX.CalculateVisibleRange(axisWidth);
			m_axisX.OnPreparePaintX(g);

			for (int chartIndex = 0; chartIndex < chartsCount; chartIndex++)
			{
				UIChart chart = Charts[chartIndex];
				if (chart.m_isDisposed) continue;
				if (!chart.ElementIsVisible) continue;

				Rectangle contentRect1 = chart.ContentRectangle;
				// Each chart's default axis takes a copy of the panel axis before it measures its
				// offsets.
				chart.m_defaultAxisX.Copy(m_axisX);
				// Offsets accumulate through the ref argument across all visible charts.
				chart.CalculatePanelsHOffsets(g, contentRect1.Height, ref hAxisOffset);
			}

			//recalculate it's visible range in case the horizontal offset changed due axes scaling
			if (this.m_hAxisOffset != hAxisOffset)
			{
				// A change in offsets narrows or widens the axis, so the visible range and
				// preparation run a second time with the new width.
				this.m_hAxisOffset = this.m_primaryChart.m_hAxisOffset = hAxisOffset;

				axisWidth = contentRect.Width - this.m_hAxisOffset.Total;
				this.m_axisX.CalculateVisibleRange(axisWidth);
				this.m_axisX.OnPreparePaintX(g);
				return true;
			}
			return false;
		}

		SplitterHelper m_splitterHelper;

		/// <summary>
		/// Occurs when the <see cref="UIChartPanel"/> splitter needs repainting.
		/// </summary>
		public event UIChartPanelSplitterPaintEventArgsHandler SplitterPaint;

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnDraw"]/*'/>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle clientArea)
		{
			int count = this.Charts.Count;
			int splitterThickness = this.m_splitter.Thickness;

			if (count > 0)
			{


				// Charts outside the clip rectangle are not drawn.
				var clipRect = e.Clip.Rectangle;
				Graphics g = e.Graphics;
				Point position = clientArea.Location;
				clipRect.Intersect(clientArea);

				// The returned flag is ignored; the call is made for its refreshed offsets and
				// visible range.
				OnCalculatePaint(g, clientArea);

				// The axis starts after the near offset, so every chart's plot begins at the same
				// X.
				m_axisX.RefreshStartPosition(clientArea.X + this.m_hAxisOffset.Near);

				for (int chartIndex = 0; chartIndex < count; chartIndex++)
				{
					UIChart chart = Charts[chartIndex];
					if (chart.m_isDisposed) continue;
					// Coordinates are set even on hidden charts, before the visibility check.
					chart.m_defaultAxisX.SetCoordinate(m_axisX);
					if (!chart.ElementIsVisible) continue;

					Rectangle chartRect = chart.Bounds;
					// Chart bounds are content-relative; adding the client location gives paint
					// coordinates.
					chartRect.Offset(position.X, position.Y);
					if (chartRect.IntersectsWith(clipRect))
					{
						chart.DrawElement(e, chartRect.Location);
					}
					// A splitter lies below every chart but the last, full client width, starting
					// at the chart's bottom edge.
					if (splitterThickness > 0 && chartIndex < count - 1)
					{
						Rectangle splitterRectangle = new Rectangle(clientArea.Left, chartRect.Bottom, clientArea.Width, splitterThickness);
						// Highlighted only while the splitter helper has this chart's index
						// selected.
						bool drawSplitter = m_splitterHelper != null && m_splitterHelper.HighlightedSplitter == chartIndex;
						// A SplitterPaint handler replaces both default fills.
						if (SplitterPaint != null)
						{
							SplitterPaint(this, e, splitterRectangle, drawSplitter);
						}
						else if (drawSplitter)
						{
							g.FillRectangle(m_splitter.m_selectedBrush, splitterRectangle);
						}
						else
						{
							g.FillRectangle(m_splitter.m_brush, splitterRectangle);
						}
					}
				}
			}
		}

		internal void SetVisibleArguments(ValueRange actualRange)
		{
			for (int i = 0; i < m_charts.Count; i++)
			{
				UIChart chart = m_charts[i];
				Series argumnets = chart.Arguments;
				// A chart's argument series is told about the new range only when empty; its table
				// is told every time.
				if (argumnets.IsEmpty) argumnets.OnVisibleArgumentRangeChanged(actualRange);
				chart.Table.OnVisibleArgumentRangeChanged(actualRange);
			}
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnUIScale"]/*'/>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// The splitter is scaled with the same factor as the panel.
			base.ScaleElement(factor, specified);
			// other refreshes are scheduled at OnLayoutUpdated
			m_splitter.ScaleElement(factor, specified);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnLayoutUpdated"]/*'/>
		protected internal override void OnLayoutUpdated()
		{
			if (m_charts != null && m_charts.Count > 0)
			{
				// The primary chart updates first, since the others share its axis.
				if (m_primaryChart != null)
				{
					m_primaryChart.OnLayoutUpdated();
				}
				for (int i = 0; i < m_charts.Count; i++)
				{
					UIChart chart = m_charts[i];
					if (chart != m_primaryChart)
					{
						chart.ApplyLayoutChanges();
					}
				}
			}
			// Layout updates may leave a rearrangement pending, which is done at the end.
			if (HasFlags(ElementInternalFlags.RearrangePanel))
			{
				RearrangeCharts();
			}
		}

		/// <summary>
		/// Scrolles the arguments range to the given <paramref name="minValue"/>.
		/// </summary>
		/// <param name="minValue">The minimal visible argument after scrolling is complete.</param>
		public void ScrollToArgument(double minValue)
		{
			// Example: total minimum 5 and minValue 2 give a visible range whose both ends are 5.
			if (m_axisX != null)
			{
				double minArgument = m_axisX.TotalRange.m_min;
				if (minValue < minArgument)
				{
					minValue = minArgument;
				}
				this.VisibleArguments = new ValueRange(minValue, minValue);
			}
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnResize"]/*'/>
		protected override void OnResize(Size newCtrlSize)
		{
			// Chart heights change with the panel, so the splitter helper's snapshot is stale.
			this.m_splitterHelper = null;
			this.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.LayoutUpdated, true);
			base.OnResize(newCtrlSize);
			this.ApplyLayoutChanges();
			this.Invalidate();
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.RearrangeCharts"]/*'/>
		public void RearrangeCharts()
		{
			// While layout is suspended only the flag is set, and the work runs once layout
			// resumes and the flag is seen.
			if (!this.IsLayoutSuspended)
				OnRearrange(base.ContentSize);
			else
				this.SetFlags(ElementInternalFlags.RearrangePanel, true);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnRearrange"]/*'/>
		protected virtual void OnRearrange(Size contentSize)
		{
			// The flag is cleared first so calls made during this pass do not schedule another
			// one.
			this.SetFlags(ElementInternalFlags.RearrangePanel, false);

			if (m_charts == null) return;

			int count = m_charts.Count;
			if (count == 0) return;

			// Cleared so OnCalculatePaint measures offsets from scratch and sees them as changed.
			m_hAxisOffset = Offsets.Empty;

			float[] weight = new float[count];
			int splitterThickness = m_splitter.Thickness;

			// Example: three charts with 4-pixel splitters reserve 8 pixels.
			int totalSplitterOffset = (count - 1) * splitterThickness;

			Thickness primaryPadding = m_primaryChart.Padding;

			float total = 0;
			float fixedSpace = 0;

			int available = contentSize.Height - totalSplitterOffset;

			if (count > 1)
			{
				for (int i = 0; i < count; i++)
				{
					UIChart chart = m_charts[i];

					// Other charts take the primary's left and right padding and keep their own
					// top and bottom.
					if (primaryPadding.Left != chart.Padding.Left || primaryPadding.Right != chart.Padding.Right)
					{
						chart.Padding = new Thickness(primaryPadding.Left, chart.Padding.Top, primaryPadding.Right, chart.Padding.Bottom);
					}
					// A weight of 1 or less is a share of the remaining height, summed into total;
					// a weight above 1 is a fixed height in pixels, summed into fixedSpace.
					weight[i] = chart.InPanelOptions.m_percentualSize;

					if (weight[i] <= 1f)
					{
						total += weight[i];
					}
					else
					{
						fixedSpace += weight[i];
					}
				}
			}
			else
			{
				// A single chart gets the whole available height as a fixed size.
				weight[0] = fixedSpace = available;
			}

			// Offsets are measured with a temporary graphics object before heights are assigned.
			using (UIGraphics gs = CreateGraphicsEx())
			{
				this.OnCalculatePaint(gs.Graphics, this.ContentRectangle);
			}

			Size primarySize = this.m_primaryChart.Size;

			// Height left for the proportional charts, never below zero.
			available -= (int)fixedSpace;
			if (available < 0) available = 0;

			int currPos = 0;
			for (int i = 0; i < count; i++)
			{
				UIChart chart = m_charts[i];
				float weight1 = weight[i];

				int height;
				if (weight1 > 1)
				{
					height = (int)weight1;
				}
				else
				{
					// The last proportional chart takes whatever height remains, which absorbs
					// rounding. Example: height 304, one 4-pixel splitter, weights 0.5 and 0.5:
					// available 300, first chart 150, currPos 154, last chart 304 - 154 = 150.
					if (i == count - 1) //last chart must resolve devision
					{
						height = contentSize.Height - currPos;
					}
					else
					{
						height = (int)((double)(weight1 * available) / total);
					}
				}
				chart.InPanelOptions.m_actualSize = height;


				// Top-aligned at currPos and stretched horizontally, with the computed height.
				chart.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, 0, currPos, 0, 0, 0, height);
				chart.SetFlags(ElementInternalFlags.RecalculateBounds, true);
				// The next chart starts below this one and its splitter.
				currPos += height + splitterThickness;
			}

			// The primary chart's bounds are recalculated first, then the others validate their
			// own.
			m_primaryChart.RecalculateBounds();
			for (int i = 0; i < count; i++)
			{
				UIChart chart = m_charts[i];
				if (chart != m_primaryChart)
				{
					chart.ValidateBounds();
				}
			}
			this.Invalidate();
		}

		/// <summary>
		/// Copies the cross line value and visibility from the changed axis to every other chart's
		/// axis, so all charts show the cross line at the same argument.
		/// </summary>
		internal void OnCrossLineChanged(UIChart chart, UIAxis axis)
		{
			for (int i = 0; i < m_charts.Count; i++)
			{
				UIAxis a = m_charts[i].AxisX;
				if (a != axis)
				{
					a.m_crossValue = axis.m_crossValue;
					a.m_defaultFlags |= AxisInternalFlags.PreferCrossVal;
					// Clearing the mouse position and setting PreferCrossVal makes those axes
					// place the cross line by value.
					a.m_crossMousePosition = -1;
					a.m_chart.CrossLines.m_isVisible = axis.m_chart.CrossLines.m_isVisible;
				}
			}
			this.Invalidate();
		}

		internal UIChart MouseTargetedElement
		{
			get { return this.m_activeChart; }
		}

		/// <summary>
		/// Chart that received mouse down; mouse move, click and up go to it until mouse up clears
		/// it.
		/// </summary>
		private UIChart m_activeChart;

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnMouseDown"]/*'/>
		internal override bool ProcessMouseDown(UIMouseEventArgs e)
		{
			Point p = e.ContentLocation;
			m_activeChart = null;
			// The helper is built at the press, so its snapshot holds the sizes the drag starts
			// from.
			if (this.m_splitterHelper == null)
				this.m_splitterHelper = new SplitterHelper(this);

			// A splitter hit takes precedence; the press then goes to the base class while the
			// helper keeps the selected splitter for dragging.
			if (!this.m_splitterHelper.SplitterHitTest(p))
			{
				if ((m_activeChart = m_splitterHelper.ChartHitTest(p)) != null)
				{
					e.Set(m_activeChart, true);
					if (m_activeChart != null)
					{
						return m_activeChart.ProcessMouseDown(e);
					}
				}
			}
			return base.ProcessMouseDown(e);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnMouseMove"]/*'/>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			// Only a left-button drag is redirected, first to the active chart, otherwise to a
			// selected splitter.
			if (e.Button != MouseButtons.None && e.Button == MouseButtons.Left)
			{
				if (m_activeChart != null)
				{
					m_activeChart.OnMouseMove(e);
					return;
				}
				if (m_splitterHelper != null && m_splitterHelper.HighlightedSplitter >= 0)
				{
					m_splitterHelper.OnResizeCharts(e.ContentLocation);
					return;
				}
			}
			base.OnMouseMove(e);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnClick"]/*'/>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_activeChart != null)
			{
				m_activeChart.OnClick(e);
				return;
			}
			base.OnClick(e);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartPanel.OnMouseUp"]/*'/>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_activeChart != null)
			{
				m_activeChart.OnMouseUp(e);
			}
			else if (m_splitterHelper != null && m_splitterHelper.HighlightedSplitter >= 0)
			{
				// Releasing a splitter drag clears its highlight instead of passing the event on.
				m_splitterHelper.ResetSplitterHighlite();
			}
			else
			{
				base.OnMouseUp(e);
			}

			// Both are cleared after every release, so the next press takes a fresh snapshot.
			m_activeChart = null;
			m_splitterHelper = null;
		}

		/// <summary>
		/// Holds the weights and heights at the moment of the press; drags are measured from the
		/// press position against that snapshot, so repeated moves do not compound.
		/// </summary>
		class SplitterHelper
		{
			private UIChartCollection m_charts;
			private UIChartPanel m_panel;
			private int m_delta;
			private int m_selectedSplitter = -1;
			private Rectangle m_splitterRect;

			private float[] m_initialSizes;
			private int[] m_initialHeight;

			private int m_count;
			private int m_splitterMouseY;


			public SplitterHelper(UIChartPanel panel)
			{
				m_delta = panel.Splitter.MouseReactionDelta;
				// The grab tolerance in pixels is scaled for screen DPI.
				m_delta = Renvaren.UIElements.Constants.DPIScaleY(m_delta);
				m_panel = panel;
				m_charts = panel.Charts;
				m_count = m_charts.Count;

				m_initialSizes = new float[m_count];
				m_initialHeight = new int[m_count];
				for (int i = 0; i < m_count; i++)
				{
					UIChart chart = m_charts[i];
					m_initialSizes[i] = chart.InPanelOptions.m_percentualSize;
					m_initialHeight[i] = chart.Height;
				}
			}

			/// <summary>
			/// -1 when no splitter is selected.
			/// </summary>
			public int HighlightedSplitter
			{
				get { return m_selectedSplitter; }
			}

			/// <summary>
			/// Returns the first chart whose bounds contain the content-relative point, or null.
			/// </summary>
			public UIChart ChartHitTest(Point p)
			{
				for (int i = 0; i < m_count; i++)
				{
					UIChart chart = m_charts[i];
					Rectangle r = chart.Bounds;
					if (r.Contains(p))
					{
						return chart;
					}
				}
				return null;
			}

			/// <summary>
			/// A hit needs Y strictly between the upper chart's bottom minus the tolerance and the
			/// lower chart's top plus it. Example: bottom 150, next top 154, tolerance 3 gives hits
			/// for Y 148 to 156.
			/// </summary>
			public bool SplitterHitTest(Point p)
			{
				int hitPos = p.Y;

				bool result = false;
				if (m_count > 1)
				{
					UIChart chart = m_charts[0];
					Rectangle splitterArea = chart.Bounds; // more precise than splitterRect - this one has zero thickness

					// Points above the first gap are rejected without walking the charts.
					if (hitPos >= splitterArea.Bottom - m_delta)
					{
						for (int i = 1; i < m_count; i++)
						{
							UIChart chart2 = m_charts[i];
							Rectangle splitterArea2 = chart2.Bounds; // more precise than splitterRect - this one has zero thickness

							if (hitPos > splitterArea.Bottom - m_delta && hitPos < splitterArea2.Top + m_delta)
							{
								// The splitter index is the index of the chart above it.
								i -= 1;
								// On a new selection the press Y is recorded and both the old and
								// new splitter areas are repainted.
								if (m_selectedSplitter != i)
								{
									Rectangle rect = m_panel.ContentRectangle;
									m_selectedSplitter = i;
									m_splitterMouseY = hitPos;

									if (m_splitterRect.Height > 0)
										m_panel.InvalidateContent(m_splitterRect);
									m_splitterRect = new Rectangle(rect.Left, splitterArea.Bottom, rect.Width, m_panel.Splitter.Thickness);
									if (m_splitterRect.Height > 0)
										m_panel.InvalidateContent(m_splitterRect);
								}
								return true;
							}
							chart = chart2;
							splitterArea = splitterArea2;
						}
					}
					// Any miss clears the highlight; the method then returns false.
					this.ResetSplitterHighlite();
				}
				return result;
			}

			public void ResetSplitterHighlite()
			{
				if (m_selectedSplitter >= 0)
				{
					m_splitterMouseY = -1;
					m_selectedSplitter = -1;
					if (m_splitterRect.Height > 0)
					{
						m_panel.InvalidateContent(m_splitterRect);
						m_splitterRect = Rectangle.Empty;
					}
				}
			}

			/// <summary>
			/// Resizes the pair around the selected splitter by the pointer's vertical distance
			/// from the press.
			/// </summary>
			public void OnResizeCharts(Point p)
			{
				int topChartIndex = m_selectedSplitter;
				int buttomChartIndex = topChartIndex + 1;
				int delta = p.Y - m_splitterMouseY;
				if (topChartIndex >= 0 && buttomChartIndex < m_count)
				{
					InPanelOptions top = m_charts[topChartIndex].InPanelOptions;
					InPanelOptions butt = m_charts[buttomChartIndex].InPanelOptions;

					// Charts with resizing disabled are passed over, walking up and down to the
					// nearest resizable charts; with none on either side nothing changes.
					while (!top.ResizeEnabled)
					{
						if (--topChartIndex < 0) break;
						top = m_charts[topChartIndex].InPanelOptions;
					}

					while (!butt.ResizeEnabled)
					{
						if (++buttomChartIndex >= m_count) break;
						butt = m_charts[buttomChartIndex].InPanelOptions;
					}
					if (topChartIndex < 0 || buttomChartIndex >= m_count) return;


					// Returning to the press position restores the snapshot weights.
					if (delta == 0)
					{
						top.m_percentualSize = m_initialSizes[topChartIndex];
						butt.m_percentualSize = m_initialSizes[buttomChartIndex];
					}
					else
					{
						float oldTop = m_initialSizes[topChartIndex];
						float oldButt = m_initialSizes[buttomChartIndex];
						// The pair's combined weight is split again in proportion to the pixel
						// change, and the other charts keep their weights.
						float totalWeight = oldTop + oldButt;

						int newTopSize = m_initialHeight[topChartIndex];
						int newButtSize = m_initialHeight[buttomChartIndex];
						int totalSize = newTopSize + newButtSize;

						newTopSize += delta;
						// The top chart is clamped to its minimal size first; if the bottom then
						// falls below its own minimum it wins and the top gives way.
						if (newTopSize < top.MinimalSize)
						{
							newTopSize = top.MinimalSize;
						}
						newButtSize = totalSize - newTopSize;
						if (newButtSize < butt.MinimalSize)
						{
							newButtSize = butt.MinimalSize;
							newTopSize = totalSize - newButtSize;
						}

						// A size of zero or less hands the whole combined weight to the other
						// chart.
						if (newTopSize <= 0)
						{
							oldTop = 0;
							oldButt = totalWeight;
						}
						else if (newButtSize <= 0)
						{
							oldTop = totalWeight;
							oldButt = 0;
						}
						else
						{
							// Example: heights 150 and 150, weights 0.5 and 0.5, drag 30: top 180,
							// k = 30 / 300 = 0.1, top weight 0.6, bottom 0.4.
							float k = newTopSize - m_initialHeight[topChartIndex];
							k /= totalSize;
							oldTop += k * totalWeight;
							oldButt = totalWeight - oldTop;
						}

						top.m_percentualSize = oldTop;
						butt.m_percentualSize = oldButt;
					}
					// New weights take effect at once through a full rearrangement.
					m_panel.RearrangeCharts();

					// update selected splitter rect
					Rectangle rect = m_panel.ContentRectangle;

					// The highlight follows the upper chart's new bottom edge.
					m_splitterRect = new Rectangle(rect.Left, m_charts[m_selectedSplitter].Bounds.Bottom, rect.Width, m_panel.Splitter.Thickness);

					m_panel.Invalidate();
				}
			}
		}
	}
}

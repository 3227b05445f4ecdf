// Type: Renvaren.UIElements.UIRoller
#pragma warning disable 1591

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// A single-column list that scrolls vertically inside a fixed-height band, with an optional
	/// title strip drawn above the items. Its outer height is m_rollerHeight plus the title height
	/// and borders; OnResize forces that height back onto the layout, and MeasureContentSize,
	/// EstimatedDataFitSize and SetCtrlWidth all derive sizes from the same terms. Selection and
	/// scroll position are kept in step: Select turns an index into a scroll offset, OnTouchScroll
	/// turns the final scroll position back into an index, and OnLayoutUpdated rebuilds the cell
	/// document and scrolls to the selection. When loop scrolling is on, indexes wrap modulo the
	/// item count. A UIRollerPanel parent is flagged for rearranging and receives Left, Right and
	/// Tab keys.
	/// </summary>
	public class UIRoller : UIListView
	{
		#region internal variables
		/// <summary>
		/// Body height in pixels, excluding the title and borders. It is taken from the background
		/// image height; zero means unset. Only the RollerHeight getter falls back to DefaultSize;
		/// the measuring code reads this field directly.
		/// </summary>
		private int m_rollerHeight;
		private UILabel m_rollerTitle;
		private bool m_bShowRollerTitle;
		/// <summary>
		/// Set for the whole of OnTouchScroll, so a nested call made while it runs returns at once.
		/// </summary>
		private bool bOnTouchScrollLocked;

		#endregion

		/// <summary>
		/// default height of the roller taken from the current theme
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static int DefaultRollerHeight
		{
			// Static and backed by the current theme's roller style, so a write affects every
			// roller using that theme.
			get { return Themes.UIThemeManager.CurrentTheme.m_roller.DefaultHeight; }
			set { Themes.UIThemeManager.CurrentTheme.m_roller.DefaultHeight = value; }
		}

		internal UIRoller(UIStyle style, string name)
			: base(style, name)
		{
			m_selectedIndex = 0;
			this.m_allowedScrollDirection = ScrollDirection.Vertical;

			// OnAutoSizeChanged is called after the flags are set, so that m_AutoCellSize and
			// m_layoutRules are seeded from AutoResizeCell.
			this.m_scrollViewFlags = ScrollViewFlags.FitColumnsToView | ScrollViewFlags.FitRowsToView | ScrollViewFlags.AutoResizeCell | ScrollViewFlags.EnableScroll | ScrollViewFlags.DoNotOptimizePadding;
			this.SetFlags(ScrollViewFlags.IgnoreClick, true);
			this.OnAutoSizeChanged();

			this.Orientation = Orientation.Vertical;
			this.ScrollBarsVisibility = ScrollBars.None;
		}

		public UIRoller()
			: this(null, null)
		{
		}

		internal override Renvaren.UIElements.ElementInternalFlags DefaultFlags()
		{
			// Rollers start in auto-size mode; EstimatedDataFitSize checks this flag.
			return base.DefaultFlags() | ElementInternalFlags.AutoSizeMode;
		}

		protected override bool ShouldSerializeAllowedScrollDirection()
		{
			// Vertical is the constructor default, so only other directions are written out.
			if (m_allowedScrollDirection == ScrollDirection.Vertical)
				return false;
			else
				return true;
		}

		public override void ResetAllowedScrollDirection()
		{
			AllowedScrollDirection = ScrollDirection.Vertical;
		}

		protected internal override Size DefaultSize
		{
			get { return Themes.UIThemeManager.CurrentTheme.RollerBkgnd.Size; }
		}

		/// <summary>
		/// height of backgound for Roller
		/// </summary>
		internal int RollerHeight
		{
			get
			{
				if (m_rollerHeight == 0)
					m_rollerHeight = DefaultSize.Height;
				return m_rollerHeight;
			}
			set { if (m_rollerHeight != value) m_rollerHeight = value; }
		}

		/// <summary>
		/// Select a value from data list or from grid view
		/// </summary>
		/// <param name="iIndex">index to select</param>
		/// <param name="ensureVisible">should the selection grid container scroll to make the cell visible</param>
		/// <param name="animationDelay">time to take for animation, 0 to scroll immediately</param>
		public override bool Select(int iIndex, bool ensureVisible, int animationDelay)
		{
			// The unwrapped index is kept for the scroll offset, so a looping roller can scroll
			// past its ends while the selection uses the wrapped index. For example, with 5 items,
			// 7 selects 2 but scrolls to 7 × cell height, and -2 becomes 48 % 5 = 3.
			int requestedIndex = iIndex;
			int oldIndex = SelectedIndex;
			if (CanScrollInLoop())
			{
				int count = DataObjectCount;
				if (count > 0)
				{
					if (iIndex < 0)
						iIndex += 10 * count;
					iIndex = iIndex % count;
				}
			}
			if (ChangeSelection(iIndex))
			{
				// Scrolling is skipped while a layout update is pending or layout is suspended;
				// OnLayoutUpdated scrolls to m_selectedIndex itself.
				if (!HasFlags(Renvaren.UIElements.ElementInternalFlags.LayoutUpdated) && !IsLayoutSuspended)
				{
					Point sp = ScrollPosition;

					if (Orientation == Orientation.Vertical)
					{
						Size cellSize = CellSize;
						sp.Y = cellSize.Height * requestedIndex;
					}
					else
						sp.X = CellSize.Width * requestedIndex;

					if (ScrollPosition != sp)
					{
						// A negative delay means the control's AnimationDelay is used.
						SetScrollPosition(sp, animationDelay < 0 ? AnimationDelay : animationDelay);
					}
				}
				// The event reports the wrapped index, not requestedIndex.
				OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(iIndex, oldIndex, m_selectionAction));
				return true;
			}
			return false;
		}


		public override LayoutBehaviorRules LayoutBehavior
		{
			get
			{
				// The rules are rebuilt on every read. Horizontal grow and shrink are always
				// allowed, vertical shrink only without AutoSize, and vertical grow never.
				m_layoutRules = m_layoutRules = LayoutBehaviorRules.AllowHsizeGrow | LayoutBehaviorRules.AllowHsizeShrink | LayoutBehaviorRules.AllowVsizeShrink;
				if (this.AutoSize)
					m_layoutRules &= ~LayoutBehaviorRules.AllowVsizeShrink;
				return m_layoutRules;
			}
		}

		protected override void OnAutoSizeChanged()
		{
			// With AutoResizeCell, the auto cell size is emptied so it gets recomputed; otherwise
			// the fixed m_cellSize is used.
			m_AutoCellSize = (m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0 ? Size.Empty : m_cellSize;
			m_layoutRules = this.LayoutBehavior;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UILabel TitleTemplate
		{
			get
			{
				if (m_rollerTitle == null)
				{
					// The template is created through the setter, so the new label is stretched
					// and registered like an assigned one.
					TitleTemplate = new UILabel() { WordWrap = false, TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft };
				}
				return m_rollerTitle;
			}
			set
			{
				m_rollerTitle = value;
				if (m_rollerTitle == null)
				{
					// Removing the template also hides the title, since TitleHeight would
					// otherwise recreate one.
					ShowRollerTitles = false;
				}
				else
				{
					m_rollerTitle.SetAlignment(HAlignment.Stretch, VAlignment.Stretch);
					m_rollerTitle.RegisterAsTemplate(this);
				}
			}
		}

		/// <summary>
		/// should the roller show the title
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowRollerTitles
		{
			get
			{
				return m_bShowRollerTitle;
			}
			set
			{
				if (m_bShowRollerTitle != value)
				{
					// Showing or hiding the title changes the control height. Under suspended
					// layout only the bounds are flagged; otherwise the size is recalculated and
					// redrawn at once.
					m_bShowRollerTitle = value;
					SetAutoSizeInvalid();
					if (IsLayoutSuspended)
					{
						this.SetFlags(ElementInternalFlags.RecalculateBounds, true);
						return;
					}
					RecalculateSize(true);
				}
			}
		}

		/// <summary>
		/// gets or sets title of the roller
		/// </summary>
		[XmlAttribute()]
		[DefaultValue("")]
		public string Title
		{
			get
			{
				// Returns null when no template exists yet; the setter creates one on demand.
				if (m_rollerTitle == null)
					return null;
				return m_rollerTitle.Text;
			}
			set
			{
				this.TitleTemplate.Text = value;
				if (m_bShowRollerTitle)
					Invalidate();
			}
		}


		/// <summary>
		/// gets or sets a value whether the end of the list is bound to the begining or not
		/// </summary>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool EnableLoopScroll
		{
			get { return HasFlags(ScrollViewFlags.LoopScrollEnabled); }
			set
			{ EnableScrollInLoop(value); }
		}

		/// <summary>
		/// height of the title panel (height + padding + borders)
		/// </summary>
		internal int TitleHeight
		{
			get 
			{
				UILabel t = this.TitleTemplate;
				// For example, a 16 px font with 2 px top and bottom padding and a 1 px border
				// gives 16 + 4 + 2 = 22.
				return t.FontHeight + t.Padding.Vertical + 2 * t.BorderOffset; 
			}
		}

		/// <summary>
		/// Scaling the roller
		/// </summary>
		/// <param name="factor">Scaling factor</param>
		/// <param name="specified">Defines which bounds are specified. If bounds are specified then layout affecting properties are scaled as well.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// if we use system theme, do not scale the layout only size
			if (!UIAppearance.HasBrush(m_baseAppearance))
			{
				// Without a brush (system theme), only the base scaling is applied, not the manual
				// layout scaling below.
				base.ScaleElement(factor, specified);
				return;
			}
			// The minimum cell size is saved before ScaleLayout, so it is scaled exactly once from
			// its old value. For example, 100×20 at factor 1.5 gives 150×30.
			Size oldMinSize = CellMinimumSize;

			// scale all layout affecting values manually before scaling the rest
			if (specified != BoundsSpecified.None)
				ScaleLayout(factor);

			// scale templates
			m_templates.Scale(factor);

			// restore  updated values
			if (specified != BoundsSpecified.None)
			{
				CellMinimumSize = new Size((int)(oldMinSize.Width * factor.Width), (int)(oldMinSize.Height * factor.Height));
				if ((m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0)
					m_AutoCellSize = Size.Empty;
				else
					m_cellSize = m_AutoCellSize =
						new Size((int)(m_cellSize.Width * factor.Width), (int)(m_cellSize.Height * factor.Height));
			}
			// Invalidates the auto size and marks the layout changed, so the next layout pass
			// recomputes the cells and the document.
			this.SetFlags(ElementInternalFlags.ValidAutoSize, false);
			this.SetFlags(ElementInternalFlags.LayoutChangeMask, true);
		}

		internal protected override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			Size contentSize = GetOptimalCellSize();
			int h = m_rollerHeight;
			if (this.m_bShowRollerTitle)
				h += TitleHeight;

			// Width comes from the optimal cell size; height is body plus title, minus padding and
			// borders. For example, body 40, title 22, vertical padding 6 and border 1 give 62 - 8
			// = 54.
			contentSize.Height = h - (Padding.Vertical + BorderOffset * 2);
			return contentSize;
		}

		protected override System.Drawing.Size OnCalculateDesiredContentSize() 
		{
			return MeasureContentSize(null, Size.Empty);
		}

		private int EstimatedRollerHeight
		{
			get { return m_rollerHeight + 2 * BorderOffset + (m_bShowRollerTitle ? TitleHeight : 0); }
		}

		public Size EstimatedDataFitSize()
		{
			// True only when AutoSizeMode is set and ValidAutoSize is clear: the auto size is
			// validated first and the layout size returned. Otherwise the current width is kept,
			// with the estimated height.
			if (this.GetFlags(ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize) == ElementInternalFlags.AutoSizeMode)
			{
				ValidateAutoSize();
				return Layout.Size;
			}
			else
				return new Size(this.Width, m_rollerHeight + 2 * BorderOffset + (m_bShowRollerTitle ? TitleHeight : 0));
		}

		internal void RecalculateSize(bool force)
		{
			bool requestWidth = false;

			// A suspended layout cancels the immediate update below, but the flags are still set
			// for later.
			if (IsLayoutSuspended)
				force = false;

			this.SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds, true);
			if (Parent != null)
			{
				Parent.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds, true);
				// Outside a UIRollerPanel the roller resizes itself to its estimated size; inside
				// one, the panel arranges it.
				if (!(Parent is UIRollerPanel))
					requestWidth = true;
				else
					Parent.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds, true);
			}
			else if (IsContainersPanel)
				requestWidth = true;

			if (requestWidth)
			{
				Size s = EstimatedDataFitSize();
				this.Resize(s);
			}

			// Only a forced call runs the layout and repaints now.
			if (force)
			{
				DoLayoutUpdate();
				Invalidate();
			}
		}

		/// <summary>
		/// estimated minimum size
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size EstimatedMinimumSize
		{
			get
			{
				int borders = 2 * BorderOffset;
				// The minimum width is the minimum cell width plus horizontal padding and both
				// borders.
				return new Size(CellMinimumSize.Width + Padding.Horizontal + borders,
					m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + borders);
			}
		}

		internal Size SetCtrlWidth(int width)
		{
			int borders = 2 * BorderOffset;
			int yborders = Padding.Horizontal + borders;
			Size s = new Size(0, m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + borders);

			// The outer width becomes the cell width by removing padding and borders; a result of
			// zero or less keeps the old cell size. For example, 120 with padding 10 and border 1
			// gives cell width 108, and the returned width is 120 again.
			width -= yborders;
			if (width > 0)
			{
				m_cellSize = m_AutoCellSize = new Size(width, GetOptimalCellSize().Height);
			}
			Size cellArea = FullCellArea;
			this.SetDocument(m_rows, m_columns, cellArea.Height, cellArea.Width);
			s.Width = m_cellSize.Width + yborders;
			return s;
		}

		/// <summary>
		/// Moves content rectangle by Title area
		/// </summary>
		public override Rectangle ContentRectangle 
		{
			get 
			{
				// The title strip is removed from the content area, so item hit testing and
				// drawing start below it.
				if (m_bShowRollerTitle)
				{
					Rectangle rect = base.ContentRectangle;
					int height = TitleHeight;
					rect.Y += height;
					rect.Height -= height;
					return rect;
				}
				else
					return base.ContentRectangle;
			}
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if (m_isDisposed)
				return;
			int iSelectedIndex = m_selectedIndex;

			// While scrolling, no item is drawn as selected; the index is restored after drawing.
			if (IsScrolling)
				m_selectedIndex = -1;

			if (m_bShowRollerTitle)
			{
				int titleHeight = TitleHeight;
				Size titleArea = Size;
				titleArea.Height = titleHeight;
				// The title is drawn only when the clip starts above the bottom of the title
				// strip.
				if (e.Clip.Rectangle.Y < pos.Y + titleArea.Height)
					TitleTemplate.DrawElement(e, pos, titleArea);
			}
			base.DrawElement(e, pos);
			m_selectedIndex = iSelectedIndex;
		}

		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			if (!m_actualDrawObjects.HasFill)
				return;
			// The fill skips the title strip, leaving it to the title template's own appearance.
			if (m_bShowRollerTitle)
			{
				int titleHeight = TitleHeight;
				Rectangle r = Bounds;
				r.Y += titleHeight;
				r.Height -= titleHeight;
				m_actualDrawObjects.FillRectangle(e, r, p);
			}
			else
				base.OnPaintBackground(e, p);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (Enabled && e.Button == MouseButtons.Left)
			{
				if (ContentRectangle.Contains(e.Location))
				{
					int index = PositionToIndex(e.ContentLocation, false);

					// A new index in range is accepted, or any index when looping, since Select
					// wraps it. The action is Mouse only during the Select call, so the event
					// records a mouse change.
					if (index != m_selectedIndex && (index >= 0 && index < DataObjectCount || CanScrollInLoop()))
					{
						m_selectionAction = ChangeAction.Mouse;
						this.Select(index, false, 300);
						m_selectionAction = ChangeAction.None;
					}
				}
			}

			base.OnClick(e);
		}

		protected override void OnResize(Size newCtrlSize)
		{
			int estimatedHeight = EstimatedRollerHeight;
			// Any height other than the estimated one is rejected: the layout height is forced
			// back, and a containers panel is resized again with the corrected height. The base
			// handler runs only when the heights already match.
			if (newCtrlSize.Height != estimatedHeight)
			{
				this.m_layout.Height = estimatedHeight;

				if (this.IsContainersPanel)
				{
					newCtrlSize.Height = estimatedHeight;
					this.Resize(newCtrlSize);						
				}
			}
			else
				base.OnResize(newCtrlSize);
		}

		protected internal override void OnFontChanged(UIElement fontOwner, System.Drawing.Font font)
		{
			m_templates.ResetFont();

			// With no items nothing is recalculated; otherwise the cell size is reset and the size
			// rebuilt, or flagged under suspended layout.
			if (DataObjectCount != 0)
			{
				ResetAutoCellSize(false);

				if (IsLayoutSuspended)
				{
					this.SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds, true);
					return;
				}
				RecalculateSize(false);
				// The panel is rearranged only for this roller's own font change, and only when
				// RecalculateSize flagged it.
				if (Parent != null && Parent is UIRollerPanel && fontOwner == this && this.HasFlags(ElementInternalFlags.RearrangePanel))
					(Parent as UIRollerPanel).Rearrange();
			}
		}


		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			base.OnBackgroundChanged(sender, e);
			// Only border or image changes affect the height; a new image's height becomes the
			// body height.
			if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness ||
				(e.Property & BrushProperty.Image) == BrushProperty.Image)
			{
				if (BackgroundImage != null)
					m_rollerHeight = BackgroundImage.Height;

				SetAutoSizeInvalid();
				if (IsLayoutSuspended)
				{
					this.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					return;
				}
				RecalculateSize(false);
			}
		}

		protected override void OnScrollPropertyChanged()
		{
			// The document is rebuilt and the scroll realigned to SelectedIndex × cell extent.
			Size cellArea = FullCellArea;
			SetDocument(m_rows, m_columns, cellArea.Height, cellArea.Width);
			if (SelectedIndex >= 0)
			{
				Point sp = ScrollPosition;
				if (Orientation == Orientation.Vertical)
					sp.Y = cellArea.Height * SelectedIndex;
				else
					sp.X = cellArea.Width * SelectedIndex;
				if (ScrollPosition != sp)
					ScrollPosition = sp;
			}
			base.OnScrollPropertyChanged();
		}

		internal override Point ValidateScrollPosition(Point scrollPosition)
		{
			// With loop scrolling the position passes through unchanged. Otherwise the cross axis
			// is zeroed and the main axis clamped to [0, document - grid]; when the document is
			// shorter than the grid, the lower bound wins and gives 0.
			if (!CanScrollInLoop())
			{
				int size;
				if (Orientation == Orientation.Vertical)
				{
					scrollPosition.X = 0;
					if (scrollPosition.Y > (size = DocumentSize.Height - GridSize.Height))
						scrollPosition.Y = size;
					if (scrollPosition.Y < 0)
						scrollPosition.Y = 0;
				}
				else
				{
					scrollPosition.Y = 0;
					if (scrollPosition.X > (size = DocumentSize.Width - GridSize.Width))
						scrollPosition.X = size;
					if (scrollPosition.X < 0)
						scrollPosition.X = 0;
				}
			}
			return scrollPosition;
		}

		internal override bool SupportDynamicRows()
		{
			return false;
		}

		protected internal override void OnLayoutUpdated()
		{
			// The layout is always one column of count rows, whatever the Orientation property
			// says.
			Orientation orient = Orientation.Vertical;
			Size firstChildSize = this.CellMinimumSize;
			int count = this.DataObjectCount;
			int VPadding = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.m_roller.VPadding;

			// The flag is cleared before work that may set it again, such as Resize.
			this.SetFlags(ElementInternalFlags.LayoutUpdated, false);
			Size previousSize = this.Size;
			// Only the top padding is replaced by the theme's VPadding.
			this.Padding = new Thickness(Padding.Left,
				VPadding,
				Padding.Right,
				Padding.Bottom);

			if (orient == Orientation.Horizontal)
			{
				m_columns = count;
				m_rows = 1;
			}
			else
			{
				m_rows = count;
				m_columns = 1;
			}
			m_cellSize = GetOptimalCellSize();

			if (!AutoSize)
			{
				int borders = 2 * BorderOffset;
				int resizedCtrlWidth = Size.Width - (Padding.Horizontal + borders);
				// Without AutoSize the cell fills the inner width, if that exceeds 1 px.
				if (resizedCtrlWidth > 1)
				{
					m_cellSize.Width = resizedCtrlWidth;
				}
			}
			else if (Parent != null && !Parent.HasFlags(ElementInternalFlags.IsRearranging))
			{
				if (Parent is UIRollerPanel)
				{
					Size estimatedRollerSize = EstimatedDataFitSize();
					if (previousSize != estimatedRollerSize)
						(Parent as UIRollerPanel).SetFlags(ElementInternalFlags.RearrangePanel, true);
				}
				else if (Parent is UIPanel)
				{
					Size estimatedRollerSize = EstimatedDataFitSize();
					Resize(estimatedRollerSize);
				}
			}

			// Centres the cells in the band. For example, body 60, VPadding 5 and a 1 px scaled
			// line give (60 - 10 - 1) / 2 = 24; with a 20 px cell, the document origin is at Y 24
			// - 10 = 14.
			int minPadding = (m_rollerHeight - VPadding * 2 - Constants.DPIScaleY(1)) / 2;
			Size cellArea = FullCellArea;
			SetDocument(m_rows, m_columns, cellArea.Height, cellArea.Width, new Point(0, minPadding - cellArea.Height / 2));

			if (count > 0)
			{
				// With no selection the roller scrolls to the first item.
				int index = m_selectedIndex;
				if (index < 0)
					index = 0;

				Point scrollPosition = IndexToPosition(index);
				if (ScrollPosition != scrollPosition)
				{
					SetScrollPosition(scrollPosition, 0);
				}
			}
		}

		public override void ResetScrollPosition()
		{
			if (DataObjectCount > 0)
			{
				// With items, scrolls to the top without animation and selects the first item.
				SetScrollPosition(Point.Empty, ScrollType.None);
				if (SelectedIndex != 0)
					SelectedIndex = 0;
				HideAutoScrollers();
			}
			else
				base.ResetScrollPosition();
		}

		protected internal override void OnTouchScroll(UIScrollEventArgs e)
		{
			if (bOnTouchScrollLocked)
				return;
			bOnTouchScrollLocked = true;

			int oldSelectedIndex = m_selectedIndex;
			bool refresh = false;
			// Only at scroll End or None is the index taken from the position, wrapped modulo the
			// count, or -1 when empty. refresh is true when Moved() reports false.
			if (e.Type == ScrollType.End || e.Type == ScrollType.None)
			{
				m_selectedIndex = PositionToIndex(e.NewScrollPosition, true);
				m_selectedIndex = DataObjectCount > 0 ? m_selectedIndex % DataObjectCount : -1;
				refresh = !this.Moved();
			}
			base.OnTouchScroll(e);

			if (e.Type == ScrollType.End || e.Type == ScrollType.None)
			{
				if (refresh)
					Invalidate(SelectedIndex);
				if (oldSelectedIndex != m_selectedIndex)
				{
					int newIndex = m_selectedIndex;
					// The old index is restored before Select, so ChangeSelection sees a change
					// and the event carries the correct old index.
					m_selectedIndex = oldSelectedIndex;
					this.Select(newIndex, false, 0);
				}
			}
			bOnTouchScrollLocked = false;
		}

		protected override bool ShouldSerializeScrollBarsVisibility()
		{
			// None is the constructor default, so only other values are written out.
			return ScrollBarsVisibility != ScrollBars.None;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			// Up and Down are consumed if the base did not handle them; Left, Right and Tab go to
			// a UIRollerPanel parent.
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode ==  Keys.Tab)
			{
				if (Parent is UIRollerPanel)
				{
					(Parent as UIRollerPanel).ProcessKeyDown(e);
				}
			}
		}

		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			base.OnInitializeStyle(style, styleName);
			// After the style is applied, the body height follows the background image.
			if (BackgroundImage != null)
				m_rollerHeight = BackgroundImage.Height;
		}

		protected override bool ShouldSerializePadding()
		{
			// Padding is written out when it differs from the DPI-scaled theme padding, and always
			// when there is no style.
			if (Style != null)
			{
				UIRollerStyle ts = Style.Theme.m_roller;
				int px = ts.HPadding;
				int py = ts.VPadding;
				return Padding != Constants.DPIScaleThickness(px, py, px, py);
			}
			else
				return true;
		}

		protected override bool ShouldSerializeScrollBarsMode()
		{
			ScrollBarsMode mode = ScrollBarsMode;
            // None and Autohide are not written out.
            return mode != ScrollBarsMode.None && mode != ScrollBarsMode.Autohide;
		}

		internal override void SetDefaultAppearance(Renvaren.UIElements.UIElementAppearance p, UIStyle style)
		{
			Colors colors = style.DefaultColors;
			UIRollerStyle m_theme = style.Theme.m_roller;
			Image image = null;
			UIBrush b = p.Brush;
			b.BorderThickness = 0;
			m_textAlignment = Drawing.Alignment.MiddleLeft;

			// The theme's roller background becomes the brush image, and its height becomes the
			// body height.
			if ((image = Themes.UIThemeManager.CurrentTheme.RollerBkgnd.SetBrushImage(b, true)) != null)
				m_rollerHeight = image.Height;

			Padding = new Thickness(m_theme.HPadding, m_theme.VPadding, m_theme.HPadding, m_theme.VPadding);
			UIText t = p.Text;
			t.Font = m_theme.Text;
			t.ForeColor = Color.DimGray;

			// create element styles
			if (style != null)
			{
				UIStyle ts;
				// The Title and SelectedDataTemplate element styles are configured only when
				// AddElementStyle returns a style.
				if ((ts = style.AddElementStyle("Title")) != null)
				{
					p = ts.UIBaseAppearance;
					ts.m_padding = new Thickness(0, 0, 2, 2);
					ts.m_textAlignment = Drawing.Alignment.MiddleLeft;
					p.Set(m_theme.TitleBackColor, Color.Transparent, m_theme.TitleColor, 0);
					p.Text.Font = m_theme.Title;
				}
				if ((ts = style.AddElementStyle("SelectedDataTemplate")) != null)
				{
					p = ts.UIBaseAppearance;
					ts.m_textAlignment = Drawing.Alignment.MiddleLeft;
					p.Text.ForeColor = Color.Black;
				}
			}
		}




	}
}



#pragma warning restore 1591

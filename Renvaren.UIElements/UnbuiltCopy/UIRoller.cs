using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;

using g = Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a roller list control.
	/// </summary>
	public class UIRoller : UIListView
	{
		int m_rollerHeight;
		UILabel m_rollerTitle;
		bool m_bShowRollerTitle;
		bool bOnTouchScrollLocked;

		/// <summary>
		/// Gets or sets the default roller height.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static int DefaultRollerHeight
		{
            get { return Themes.UIThemeManager.CurrentTheme.m_roller.DefaultHeight; }
            set { Themes.UIThemeManager.CurrentTheme.m_roller.DefaultHeight = value; }
		}

		/// <summary>
		/// Initializes a new instance of the UIRoller class.
		/// </summary>
		public UIRoller()
			: this(null, null)
		{
		}

		internal UIRoller(Themes.UIStyle style, string name)
			: base(style, name)
		{
			m_selectedIndex = 0;
			m_allowedScrollDirection = ScrollDirection.Vertical;
			m_scrollViewFlags = ScrollViewFlags.FitColumnsToView | ScrollViewFlags.FitRowsToView | ScrollViewFlags.AutoResizeCell | ScrollViewFlags.EnableScroll | ScrollViewFlags.DoNotOptimizePadding;
			SetFlags(ScrollViewFlags.IgnoreClick);
			OnAutoSizeChanged();
			Orientation = Orientation.Vertical;
			ScrollBarsVisibility = ScrollBars.None;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return base.DefaultFlags() | ElementInternalFlags.AutoSizeMode;
		}

		/// <summary>
		/// ShouldSerialize for AllowedScrollDirection.
		/// </summary>
		/// <returns></returns>
		protected override bool ShouldSerializeAllowedScrollDirection()
		{
			return m_allowedScrollDirection != ScrollDirection.Vertical;
		}

		/// <summary>
		/// Resets the AllowedScrollDirection to default value (Vertical).
		/// </summary>
		public override void ResetAllowedScrollDirection()
		{
			AllowedScrollDirection = ScrollDirection.Vertical;
		}

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected internal override Size DefaultSize
		{
            get { return Themes.UIThemeManager.CurrentTheme.RollerBkgnd.Size; }
		}

		internal int RollerHeight
		{
			get
			{
				// Zero marks an unset height, so the first read falls back to the default control
				// height and stores it.
				if (m_rollerHeight == 0)
				{
					m_rollerHeight = DefaultSize.Height;
				}
				return m_rollerHeight;
			}
			set
			{
				if (m_rollerHeight != value)
				{
					m_rollerHeight = value;
				}
			}
		}

		/// <summary>
		/// Selects the data object at the given index in the list.
		/// </summary>
		/// <param name="iIndex">A zero-based index of an element to activate.</param>
		/// <param name="ensureVisible">Indicates whether the new selected element should be scrolled into view.</param>
		/// <param name="animationDelay">Indicates in ms how long the scroll animation should take.</param>
		/// <returns>
		/// <c>true</c> if index could be selected, <c>false</c> otherwise
		/// </returns>
		public override bool Select(int iIndex, bool ensureVisible, int animationDelay)
		{
			int prevIndex = SelectedIndex;
			// nIndex keeps the index as the caller passed it, so a looping roller scrolls to the
			// unwrapped cell position rather than jumping back to the wrapped one.
			int nIndex = iIndex;
			if ( CanScrollInLoop() )
			{
				int count = DataObjectCount;
				if ( count > 0 )
				{
					if (iIndex < 0)
					{
						// Adding ten full cycles makes a negative index non-negative before the
						// modulo, so -1 with 5 items becomes 49 and then 4. Indexes below -10
						// times the count stay negative after the modulo.
						iIndex += 10 * count; //we need to set the index to a positive integer
					}
					iIndex %= count;
				}
			}
			if ( ChangeSelection( iIndex ) )
			{
				// The scroll position is only set when no layout update is pending and layout is
				// not suspended. OnLayoutUpdated positions the selection itself once the layout is
				// processed.
				if ( !HasFlags(ElementInternalFlags.LayoutUpdated)) 
				{
					if ( !IsLayoutSuspended )
					{
						Point pos = ScrollPosition;
						if ( Orientation == Orientation.Vertical)
						{
							Size cs = CellSize;
							pos.Y = cs.Height * nIndex;
						}
						else
						{
							pos.X = CellSize.Width * nIndex ;
						}
						if ( ScrollPosition != pos)
						{
                            // A negative animationDelay means the control's own AnimationDelay is
                            // used. Zero moves the roller without animation.
                            SetScrollPosition( pos, animationDelay < 0 ? this.AnimationDelay : animationDelay);
						}
					}
				}
				// The event reports the wrapped index, so handlers always see a value within the
				// item count when looping is enabled.
				this.OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(iIndex, prevIndex, m_selectionAction));		
				return true;
			}
			return false;

		}

		/// <summary>
		/// Gets the layout behavior of the control.
		/// </summary>
		public override LayoutBehaviorRules LayoutBehavior
		{
			get
			{
				// The rules are rebuilt on every read. When AutoSize is on, the fixed width and
				// fixed height bits are cleared so the roller can size itself from its content.
				m_layoutRules = (LayoutBehaviorRules) 13;
				if ( this.AutoSize)
				{
					m_layoutRules &= ~(LayoutBehaviorRules.FixedWidth | LayoutBehaviorRules.FixedHeight);
				}
				return m_layoutRules;
			}
		}

		/// <summary>
		/// Called on the <see cref="UIRectangle.AutoSizeChanged"/> event.
		/// </summary>
		protected override void OnAutoSizeChanged()
		{
			// With AutoResizeCell set, the auto cell size is cleared so it is measured again.
			// Otherwise the explicit cell size is kept.
			m_AutoCellSize = (m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0 ?  Size.Empty : m_cellSize;
			m_layoutRules = LayoutBehavior;
		}

		/// <summary>
		/// Gets or sets a template for the title.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UILabel TitleTemplate
		{
			get 
			{ 
				if(m_rollerTitle == null)
				{
                    // Assigning through the property, not the field, gives the new label stretch
                    // alignment and registers it as a template.
                    TitleTemplate = new UILabel { WordWrap = false, TextAlignment = g.Alignment.TopLeft };
				}
				return m_rollerTitle;
			}
			set
			{
				m_rollerTitle = value;
                if ( m_rollerTitle != null )
                    m_rollerTitle.SetAlignment(HAlignment.Stretch, VAlignment.Stretch);

                // Removing the template also hides the title, so the title area is never laid out
                // without a label to draw.
                if (m_rollerTitle == null)
                    ShowRollerTitles = false;
                else
				    m_rollerTitle.RegisterAsTemplate(this);
			}
		}

		/// <summary>
		/// Gets or sets whether the titles are shown in the control.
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
				if ( m_bShowRollerTitle != value )
				{
					m_bShowRollerTitle = value;
					// The title changes the control height, so the auto size is invalidated. The
					// size is recalculated now, or flagged for when layout resumes.
					SetAutoSizeInvalid();
					if ( IsLayoutSuspended )
					{
						SetFlags(ElementInternalFlags.RecalculateBounds);
					}
					else
					{
						this.RecalculateSize(true);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the title text of the control.
		/// </summary>
		[DefaultValue("")]
		[XmlAttribute]
		public string Title
		{
			get { return m_rollerTitle == null ? null : m_rollerTitle.Text; }
			set
			{
				// Setting the text creates the default title template on first use, even while
				// titles are hidden.
				TitleTemplate.Text = value;
				if ( m_bShowRollerTitle )
					Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether it should be allowed to scroll the roller list in a loop:
		/// the last item is followed by the first one, etc.
		/// </summary>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool EnableLoopScroll
		{
			get
			{
				return HasFlags(ScrollViewFlags.LoopScrollEnabled);
			}
			set
			{
				EnableScrollInLoop(value);
			}
		}

		internal int TitleHeight
		{
			get
			{
				UILabel title = this.TitleTemplate;
				// Example: a 14 px font, 4 px vertical padding and a border offset of 1 give a
				// title height of 20.
				return title.FontHeight + title.Padding.Vertical + 2 * title.BorderOffset;
			}
		}

		/// <summary>
		/// Scales the element to a new size.
		/// </summary>
		/// <param name="factor"></param>
		/// <param name="specified"></param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Without a background brush, the base scaling is used. With one, the minimum and
			// fixed cell sizes are scaled here and the auto size is invalidated.
			if (!UIAppearance.HasBrush(m_baseAppearance)) 
			{
				base.ScaleElement(factor, specified);
				return;
			}

			// The minimum size is read before the layout and templates are scaled, so the factor
			// is applied to the old value only once.
			Size minSize = CellMinimumSize;

			if ( specified != BoundsSpecified.None)
			{
				ScaleLayout(factor);
			}
			m_templates.Scale(factor);
			if ( specified != BoundsSpecified.None)
			{
				this.CellMinimumSize = new Size((int)(minSize.Width * factor.Width), (int)(minSize.Height * factor.Height));

				if ( (m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0 ) 
				{
					m_AutoCellSize = Size.Empty;
				}
				else
				{
					m_AutoCellSize = m_cellSize = new Size((int)(m_cellSize.Width * factor.Width), (int)(m_cellSize.Height * factor.Height));
				}
			}
			ResetFlags(ElementInternalFlags.ValidAutoSize);
			SetFlags(ElementInternalFlags.LayoutChangeMask);
		}

		/// <summary>
		/// Measures the content size of the control.
		/// </summary>
		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			Size sz = GetOptimalCellSize();
			int height = m_rollerHeight;

			if (m_bShowRollerTitle)
			{
				height += TitleHeight;
			}
			// The returned height is the content height: the roller plus its title, minus padding
			// and borders. The width comes from the optimal cell size.
			sz.Height = height - (Padding.Vertical + BorderOffset * 2);
			return sz;
		}

		/// <summary>
		/// Gets the autosize for that depends on templates and data
		/// </summary>
		/// <returns></returns>
		protected override System.Drawing.Size OnCalculateDesiredContentSize()
		{
			return MeasureContentSize(null, Size.Empty);
		}

		int EstimatedRollerHeight
		{
			get
			{
				return m_rollerHeight + 2 * this.BorderOffset +
					(m_bShowRollerTitle ? TitleHeight : 0);
			}
		}

		/// <summary>
		/// Returns estimated size that will fit current data
		/// </summary>
		/// <returns>Estimated size for the control</returns>
		public Size EstimatedDataFitSize()
		{
			// This runs only when AutoSizeMode is set and the cached auto size is invalid. In
			// every other case the width is kept and the height is rebuilt from the roller height,
			// title and borders.
			if ( GetFlags(ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize) == ElementInternalFlags.AutoSizeMode )
			{
				ValidateAutoSize();
				return Layout.Size;
			}
			return new Size(Width, m_rollerHeight + 2 * BorderOffset + (m_bShowRollerTitle ? TitleHeight : 0));
		}

		internal void RecalculateSize(bool force)
		{
			bool bCheckSize = false;

			// While layout is suspended, a forced layout pass is downgraded to just setting flags.
			if ( IsLayoutSuspended )
				force = false;

			SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds);
			if ( this.Parent != null )
			{
				this.Parent.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);
				// Inside a UIRollerPanel, the panel rearranges its rollers, so this roller does
				// not resize itself. Any other parent needs the roller to resize itself.
				if ( !( this.Parent is UIRollerPanel))
					bCheckSize = true;
				else
					this.Parent.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);

			}
			else if ( IsContainersPanel )
			{
				bCheckSize = true;
			}
			

			if ( bCheckSize )
			{
				Size sz = EstimatedDataFitSize();

				Resize(sz);
			}

			if ( force )
			{
				ProcessLayoutUpdate();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets the estimated minimal size of the column
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size EstimatedMinimumSize
		{
			get
			{
				int borders = 2 * BorderOffset;
				return new Size(this.CellMinimumSize.Width + Padding.Horizontal + borders,
					m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + borders);
			}
		}

		internal Size SetCtrlWidth(int width)
		{
			int borders = 2 * BorderOffset;
			int dInt = Padding.Horizontal + borders;
			Size newSize = new Size(0, m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + borders);

			// The requested width includes padding and borders. These are removed to get the cell
			// width, and the cell keeps its size if nothing is left over.
			width -= dInt;

			if ( width > 0 )
			{
				m_cellSize = 
					m_AutoCellSize = new Size(width, GetOptimalCellSize().Height);
			}

			Size sz = FullCellArea;

			SetDocument(m_rows, m_columns, sz.Height, sz.Width);

			newSize.Width = m_cellSize.Width + dInt;
			return newSize;
		}

		/// <summary>
		/// Returns a <see cref="Rectangle"/> that represents the ContentRectangle of the <see cref="UIRoller"/>.
		/// </summary>
		public override Rectangle ContentRectangle
		{
			get 
			{ 
				if(m_bShowRollerTitle) 
				{
					Rectangle cr = base.ContentRectangle;
					int titleHeight = TitleHeight;
					cr.Y += titleHeight;
					cr.Height -= titleHeight;
					return cr;
				} 
				else
				{
					return base.ContentRectangle;
				}
			}
		}


		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if ( m_isDisposed )
				return;

			// While scrolling, the selection is hidden so no item is drawn as selected between
			// cells. It is restored after drawing.
			int nCurProp = m_selectedIndex;

			if ( IsScrolling )
			{
				m_selectedIndex = -1;
			}

			if (m_bShowRollerTitle)
			{
				int titleHeight = this.TitleHeight;
				Size sz = this.Size;
				sz.Height = titleHeight;
				// The title is drawn only when the clip area starts above the bottom of the title.
				if (e.Clip.Rectangle.Y < pos.Y + sz.Height)
				{
					TitleTemplate.DrawElement(e, pos, sz);
				}
			}
			base.DrawElement(e, pos);
			m_selectedIndex = nCurProp;
		}

		/// <summary>
		/// Called on the <see cref="UIControl.PaintBackground"/> event.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> that contains data for painting the background.</param>
		/// <param name="p">A <see cref="Point"/>, specifying the location of the element in the client area.</param>
		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			if ( !m_actualDrawObjects.HasFill )
				return;

			// With a title, the fill starts below the title band, so the title keeps its own
			// background.
			if ( m_bShowRollerTitle )
			{
				int titleHeight = this.TitleHeight;
				Rectangle bounds = this.Bounds;
				bounds.Y += titleHeight;
				bounds.Height -= titleHeight;
				m_actualDrawObjects.FillRectangle(e, bounds, p);
			}
			else
			{
				base.OnPaintBackground (e, p);
			}
		}

		/// <summary>
		/// Called on the <see cref="UIControl.Click"/> event.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event information.</param>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if ( this.Enabled && e.Button == MouseButtons.Left)
			{
				if ( ContentRectangle.Contains(e.Location) )
				{
					int index = PositionToIndex(e.ContentLocation, false);
					if ( index != m_selectedIndex )
					{
						// An index outside the items is accepted only when looping. Select then
						// wraps it.
						if ( ( index < DataObjectCount && index >= 0 ) || CanScrollInLoop())
						{
							m_selectionAction = ChangeAction.Mouse;
							// The change is marked as a mouse action only for the duration of this
							// Select call, so the event reports the mouse as its source.
							Select(index, false, 300);
							m_selectionAction = ChangeAction.None;
						}
					}
				}
			}
			base.OnClick (e);
			
		}

		/// <summary>
		/// Called on the <see cref="UIRectangle.Resize"/> event.
		/// </summary>
		/// <param name="newCtrlSize">The new size of the control.</param>
		protected override void OnResize(System.Drawing.Size newCtrlSize)
		{
			int newHeight = this.EstimatedRollerHeight;
			// The roller height is fixed by its image, title and borders. A mismatched height is
			// corrected, and only a container panel is resized again.
			if (newHeight != newCtrlSize.Height)
			{
				m_layout.Height = newHeight;
				if ( this.IsContainersPanel )
				{
					newCtrlSize.Height = newHeight;
					this.Resize(newCtrlSize);
				}
			}
			else
				base.OnResize (newCtrlSize);
		}

		/// <summary>
		/// Called on the <see cref="UIRectangle.FontChanged"/> event.
		/// </summary>
		/// <param name="fontOwner">An <see cref="UIElement"/>, specifying the font changed element.</param>
		/// <param name="font">A <see cref="System.Drawing.Font"/>, specifying the new font.</param>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			m_templates.ResetFont();
			// Without items there are no cell sizes to recompute, so only the template fonts are
			// reset.
			if ( DataObjectCount != 0 )
			{
				ResetAutoCellSize(false);

				if ( IsLayoutSuspended )
				{
					SetFlags(ElementInternalFlags.LayoutUpdated | 
						ElementInternalFlags.RecalculateBounds);
				}
				else
				{
					RecalculateSize(false);

					if ( this.Parent != null && ( this.Parent is UIRollerPanel )) 
					{
						if ( fontOwner == this )
						{
							// Only a font change on this roller itself triggers a rearrange of the
							// panel, not a change inherited from elsewhere.
							if ( HasFlags(ElementInternalFlags.RearrangePanel))
							{
								((UIRollerPanel)this.Parent).Rearrange();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles the <see cref="Renvaren.UIElements.UIAppearance.BackgroundChanged"/> event.
		/// </summary>
		/// <param name="sender">An object that contains the event data.</param>
		/// <param name="e">A <see cref="UIBrushEventArgs"/>, specifying the changed brush property.</param>
		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			base.OnBackgroundChanged (sender, e);

			if ( (e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness ||
				(e.Property & BrushProperty.Image) == BrushProperty.Image )
			{
				// A background image sets the roller height, so changing the image or border
				// thickness resizes the control.
				if (BackgroundImage != null)
					m_rollerHeight = BackgroundImage.Height;
				SetAutoSizeInvalid();
				if ( IsLayoutSuspended )
					SetFlags(ElementInternalFlags.RecalculateBounds);
				else
					RecalculateSize(false);
			}
		}

		/// <summary>
		/// Called on the <see cref="UIScrollableControl.ScrollPropertyChanged"/> event.
		/// </summary>
		protected override void OnScrollPropertyChanged()
		{
			Size sz = FullCellArea;

			SetDocument(m_rows, m_columns, sz.Height, sz.Width);
			if ( SelectedIndex >= 0 )
			{
				Point pos = ScrollPosition;
				if ( Orientation == Orientation.Vertical )
				{
					// After the document is rebuilt, the scroll position is snapped so the
					// selected cell sits at the centre again.
					pos.Y = sz.Height * SelectedIndex;
				}
				else
				{
					pos.X = sz.Width * SelectedIndex;
				}
				if ( ScrollPosition != pos)
				{
					ScrollPosition = pos;
				}
			}

			base.OnScrollPropertyChanged();
		}

		internal override Point ValidateScrollPosition(Point scrollPosition)
		{
			// A looping roller has no edges, so positions are only clamped when looping is off.
			// Example: a document 500 high in a grid 100 high clamps Y to between 0 and 400.
			if ( !this.CanScrollInLoop() )
			{
				if ( Orientation == Orientation.Vertical )
				{
					scrollPosition.X = 0;
					int maxDy;
					if ( scrollPosition.Y > (maxDy = DocumentSize.Height - GridSize.Height))
						scrollPosition.Y = maxDy;

					if ( scrollPosition.Y < 0 )
						scrollPosition.Y = 0;
				}else
				{
					scrollPosition.Y = 0;

					int maxDx;
					if ( scrollPosition.X > (maxDx = DocumentSize.Width - GridSize.Width))
						scrollPosition.X = maxDx;

					if ( scrollPosition.X < 0 )
						scrollPosition.X = 0;
				}
			}
			return scrollPosition;
		}

		internal override bool SupportDynamicRows()
		{
			return false;
		}

		/// <summary>
		/// Called on the <see cref="UIRectangle.LayoutUpdated"/> event.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			Orientation orientation = Orientation.Vertical;
			Size dist = this.CellMinimumSize;
			int count = this.DataObjectCount;
            int VPadding = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.m_roller.VPadding;

			ResetFlags(ElementInternalFlags.LayoutUpdated);
            Size oldSize = this.Size;			
			this.Padding = new Thickness(this.Padding.Left,
                VPadding,
				this.Padding.Right,
				this.Padding.Bottom);

			// The orientation is always vertical here, so the horizontal branch never runs.
			if ( orientation == Orientation.Horizontal )
			{
				m_columns = count;
				m_rows = 1;
			}
			else
			{
				m_rows = count;
				m_columns = 1;
			}

			m_cellSize = this.GetOptimalCellSize();

			if ( !AutoSize )
			{
				int borders = 2 * BorderOffset;
                int newCellWidth = Size.Width - (Padding.Horizontal  + borders);
				if (newCellWidth > 1)
				{
					m_cellSize.Width = newCellWidth;
				}
			}
			else
			{
                if (Parent != null
                    && !Parent.HasFlags(ElementInternalFlags.IsRearranging)
                    )
                {
                    if (Parent is UIRollerPanel)
                    {
                        Size newSize = EstimatedDataFitSize();
                        if (oldSize != newSize)
                        {
                            ((UIRollerPanel)Parent).SetFlags(ElementInternalFlags.RearrangePanel);
                        }
                    }
                    else if (Parent is UIPanel)
                    {
                        Size newSize = EstimatedDataFitSize();
                        Resize(newSize);
                    }
                }
			}

			// H is half the usable roller height. The document origin is shifted by H minus half a
			// cell so that the cell at scroll position 0 is centred. Example: height 100, VPadding
			// 10 and a 1 px scale give H = 39, and a 20 px cell gives an offset of 29.
			int H = (m_rollerHeight - 2 * VPadding - Constants.DPIScaleY(1)) / 2;
			Size size = this.FullCellArea;

            SetDocument(m_rows, m_columns, size.Height, size.Width, new Point(0, H - size.Height / 2));

			if ( count > 0 )
			{
				int selIndex = m_selectedIndex;
				// With no selection, the first item is brought to the centre.
				if ( selIndex <  0 )
					selIndex = 0;

				Point pos = IndexToPosition(selIndex);
				if ( ScrollPosition != pos)
				{
					this.SetScrollPosition( pos, 0);
				}
			}
		}

		/// <summary>
		/// Resets the scroll position back to its default value. This applies to both the ScrollPosition property and  to internal scroll increment calculations.
		/// </summary>
		public override void ResetScrollPosition()
		{
            if ( this.DataObjectCount > 0 )
            {
                this.SetScrollPosition(Point.Empty, ScrollType.None);
                if (SelectedIndex != 0)
                    SelectedIndex = 0;
                HideAutoScrollers();
            }
            else
    			base.ResetScrollPosition();
		}

		/// <summary>
		/// Called on the <see cref="UIScrollableControl.TouchScroll"/> event.
		/// </summary>
		/// <param name="e">A <see cref="UIScrollEventArgs"/> that contains the event data.</param>
		protected internal override void OnTouchScroll(UIScrollEventArgs e)
		{
			// The re-entry guard stops the Select call below, which scrolls, from handling this
			// event recursively.
			if ( this.bOnTouchScrollLocked )
				return;
			
			this.bOnTouchScrollLocked = true;

			int prevIndex = this.m_selectedIndex;
			bool bCheckRedraw = false;

			if ( e.Type == ScrollType.End || e.Type == ScrollType.None )
			{
				m_selectedIndex = PositionToIndex(e.NewScrollPosition, true);
				// At the end of a drag, the position is mapped to an item and wrapped into range,
				// so a looping roller gives a valid index. An empty list gives -1.
				m_selectedIndex = DataObjectCount > 0 ? (m_selectedIndex % DataObjectCount) : -1;
				bCheckRedraw = !Moved();
			}

			base.OnTouchScroll(e);

			if ( e.Type == ScrollType.End || e.Type == ScrollType.None )
			{
				if ( bCheckRedraw)
				{
					Invalidate( SelectedIndex );
				}
				if (prevIndex != m_selectedIndex)
				{
					int selIndex = m_selectedIndex;
					// The old index is put back so that Select sees a real change, snaps the
					// position and raises SelectedIndexChanged.
					m_selectedIndex = prevIndex;
					this.Select(selIndex,false,0);
				}
			}

			this.bOnTouchScrollLocked = false;
		}

		/// <summary>
		/// ShouldSerialize for ScrollBarsVisibility.
		/// </summary>
		/// <returns>True if the scroll bars are not hidden.</returns>
		protected override bool ShouldSerializeScrollBarsVisibility()
		{
			return this.ScrollBarsVisibility != ScrollBars.None;
		}

		/// <summary>
		/// Raises the <see cref="UIControl.KeyDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
			if ( !e.Handled )
			{
				if ( e.KeyCode == Keys.Up || e.KeyCode == Keys.Down )
				{
					// Up and Down are consumed so the keys do not leave the roller. Left, Right
					// and Tab are passed to a roller panel to move the focus.
					e.Handled = true;
				}
				else if ( e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Tab )
				{
					if ( Parent is UIRollerPanel )
					{
						((UIRollerPanel)Parent).ProcessKeyDown(e);
					}
				}
			}
		}

		/// <summary>
		/// Called on the <see cref="UIRectangle.InitializeStyle"/> event.
		/// </summary>
		/// <param name="style">An <see cref="Themes.UIStyle"/>, containing the style information.</param>
		/// <param name="styleName"></param>
		protected override void OnInitializeStyle(Themes.UIStyle style, string styleName)
		{
			base.OnInitializeStyle (style, styleName);
			if (BackgroundImage != null)
				m_rollerHeight = BackgroundImage.Height;
		}

        /// <summary>
        /// ShouldSerialize for Padding.
        /// </summary>
        /// <returns></returns>
        protected override bool ShouldSerializePadding()
        {
            if (Style != null)
            {
                UIRollerStyle rStyle = Style.Theme.m_roller;
                int left = rStyle.HPadding;
                int top = rStyle.VPadding;
                // The default padding is the theme padding scaled for DPI. With no style, the
                // padding is always serialized.
                return Padding != Constants.DPIScaleThickness(left, top, left, top);
            }
            return true;
        }

        /// <summary>
        /// ShouldSerialize for ScrollBarsMode.
        /// </summary>
        /// <returns></returns>
        protected override bool ShouldSerializeScrollBarsMode()
        {
            ScrollBarsMode mode = this.ScrollBarsMode;
            return mode != ScrollBarsMode.None && mode != ScrollBarsMode.Autohide;
        }

		/// <summary>
		/// Sets the default appearence for the control.
		/// </summary>
		/// <param name="p">A <see cref="UIElementAppearance"/>, the initial appearance to set control to.</param>
		/// <param name="style">A <see cref="Themes.UIStyle"/>, the style information.</param>
		internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
		{
            Themes.UIColors colors = style.DefaultColors;
            UIRollerStyle rStyle = style.Theme.m_roller;
            
			Image src = null;
			UIBrush brush = p.Brush;
			brush.BorderThickness = 0;
			m_textAlignment = g.Alignment.TopLeft;

            if ((src = Themes.UIThemeManager.CurrentTheme.RollerBkgnd.SetBrushImage(brush, true)) != null)
                m_rollerHeight = src.Height;

			Padding = new Thickness( (int) rStyle.HPadding, (int) rStyle.VPadding, (int) rStyle.HPadding, (int) rStyle.VPadding);

			UIText txt = p.Text;
			txt.Font = rStyle.Text;
			txt.ForeColor= Color.DimGray;

            if (style != null)
            {
                Themes.UIStyle titleStyle;
                titleStyle = style.AddElementStyle("Title");
                if (titleStyle != null)
                {
                    p = titleStyle.UIBaseAppearance;
                    titleStyle.m_padding = new Thickness(0, 0, 2, 2);
                    titleStyle.m_textAlignment = g.Alignment.TopLeft;
                    p.Set(rStyle.TitleBackColor, Color.Transparent, rStyle.TitleColor, 0);
                    p.Text.Font = rStyle.Title;
                }

                titleStyle = style.AddElementStyle("SelectedDataTemplate");
                if (titleStyle != null)
                {
                    p = titleStyle.UIBaseAppearance;
                    titleStyle.m_textAlignment = g.Alignment.TopLeft;
                    p.Text.ForeColor = Color.Black;
                }
            }
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using Renvaren.UIElements.Effects;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a TabPanel with tabs and tab pages.
	/// </summary>
	public class UITabPanel : UIPanel
	{
		private UITabPanelMode m_tabPagesMode = UITabPanelMode.Bottom;
		private int m_toolbarSize = 26;
		private UIToolBar m_toolbar;
		private UITabPanel.UITabPageCollection m_tabPages;

		private int m_selectedIndex = -1;

		private UITabPagesShowMode m_tabPagesShowMode = UITabPagesShowMode.Push;
		private Effects.IEffectMath m_animationMath = new CubicFunc();
		private int m_animationDuration = 200;

		private bool m_gesturesEnabled = true;

		private GestureDirection m_currentGestureDirection = GestureDirection.None;
		private Point m_currentGestureLocation = Point.Empty;

		/// <summary>
		/// Creates a new instance of the UITabPanel class.
		/// </summary>
		public UITabPanel()
		{
			m_tabPages = new UITabPanel.UITabPageCollection(this);
			this.EnableScroll = false;
		}

		/// <summary>
		/// Releases the resources used by this UITabPanel.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_toolbar != null)
			{
				m_toolbar.SelectedIndexChanging -= new SelectedIndexChangingEventHandler(OnToolbarSelectedIndexChanging);
                m_toolbar.SelectedIndexChanged -= new EventHandler(OnToolbarSelectedIndexChanged);
			}

			base.Dispose(disposing);
			this.m_toolbar = null;
		}

		/// <summary>
		/// Scales the element and the size of the tabs.
		/// </summary>
		/// <param name="factor">New size to old size ratio.</param>
		/// <param name="specified">Defines new width and/or height.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			m_toolbarSize = (int)((float)factor.Width * m_toolbarSize);
			base.ScaleElement(factor, specified);
		}

		/// <summary>
		/// Gets the toolbar on the tabpanel.
		/// </summary>
		/// <value>An UIToolBar that specifies the toolbar on the tabpanel</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterUITabPanelToolbar")]
		public UIToolBar Toolbar
		{
			get
			{
				if (m_toolbar == null)
				{
					m_toolbar = CreateToolbar();
					m_toolbar.Layout = this.GetToolbarLayout();
					m_toolbar.SelectedIndexChanging += new SelectedIndexChangingEventHandler(OnToolbarSelectedIndexChanging);
					m_toolbar.SelectedIndexChanged += new EventHandler(OnToolbarSelectedIndexChanged);
					m_toolbar.ItemPropertyChanged += new BarItemPropertyChangedEventHandler(OnToolbarItemPropertyChanged);
					m_toolbar.Orientation = (m_tabPagesMode == UITabPanelMode.Left || m_tabPagesMode == UITabPanelMode.Right) ? Orientation.Vertical : Orientation.Horizontal;
					this.Children.Add(m_toolbar);
					m_toolbar.SendToBack();
				}
				return m_toolbar;
			}
		}

		/// <summary>
		/// Use this property to access Toolbar items collection.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBaseButtonBar.UIBarItemCollection Tabs
		{
			get
			{
				if (m_toolbar != null)
					return m_toolbar.Items;
				else
					return this.Toolbar.Items;
			}
		}

		/// <summary>
		/// Gets a UITabPageCollection that represents all TabPages of the UITabPanel.
		/// </summary>
		/// <value>A UITabPageCollection representing all TabPages of the UITabPanel.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UITabPanel.UITabPageCollection TabPages
		{
			get { return m_tabPages; }
		}
		
		/// <summary>
		///  Gets or sets where the UIToolbar will appear on the UITabPanel.
		/// </summary>
		/// <value>An UITabPanelMode enumeration value that specifies where the UIToolbar will appear on the UITabPanel.</value>
		[DefaultValue(UITabPanelMode.Bottom)]
		[XmlAttribute("TabPagesMode")]
		public UITabPanelMode TabPagesMode 
		{
			get { return m_tabPagesMode; }
			set 
			{ 
				if(m_tabPagesMode != value)
				{
					m_tabPagesMode = value;
					LayoutTabPanel();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size of the UITabPages of the UITabPanel (UITabPage height if TabPagesMode==UITabPanelMode.Bottom || TabPagesMode==UITabPanelMode.Top, UITabPage width if TabPagesMode==UITabPanelMode.Left || TabPagesMode==UITabPanelMode.Right).
		/// </summary>
		/// <value>The size of the UITabPages of the UITabPanel.</value>
		[XmlAttribute("TabPagesSize")]
		public int TabPagesSize
		{
			get { return m_toolbarSize; }
			set 
			{ 
				if(m_toolbarSize != value)				 
				{
					m_toolbarSize = value;
					LayoutTabPanel();
				}
			}
		}
		/// <exclude/>
		protected bool ShouldSerializeTabPagesSize()
		{
			return m_toolbarSize != Constants.DPIScaleX(26);
		}

		/// <summary>
		/// Gets or sets show TabPages animation mode when the user select new TabPage.
		/// </summary>
		/// <value>A TabPagesShowMode enumeration value that specifies show TabPages animation mode.</value>
		[DefaultValue(UITabPagesShowMode.Push)]
		[XmlAttribute("TabPagesShowMode")]
		public UITabPagesShowMode TabPagesShowMode
		{
			get { return m_tabPagesShowMode; }
			set	{ m_tabPagesShowMode = value; }
		}

		/// <summary>
		/// Gets or sets show TabPages animation duration.
		/// </summary>
		/// <value>An Integer value that specifies show TabPages animation duration in milliseconds.</value>
		[XmlAttribute("TabPagesAnimationDuration")]
		[DefaultValue(200)]
		public int TabPagesAnimationDuration
		{
			get { return m_animationDuration; }
			set { m_animationDuration = value; }
		}

		/// <summary>
		/// Gets or sets whether TabPages will change upon user touch gestures.
		/// </summary>
		/// <value>A Boolean value that indicates if touch gestures are enabled.</value>
		[XmlAttribute("TabPagesGesturesEnabled")]
		[DefaultValue(true)]
		public bool TabPagesGesturesEnabled
		{
			get { return m_gesturesEnabled; }
			set	{ m_gesturesEnabled = value;	}
		}

		/// <summary>
		/// Gets or sets 0-based index of selected tabpage. Retrun -1 if tab panel don't contains any tab page.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			set 
			{  
				Select(value, false, false, true);
			}
		}

		/// <summary>
		/// Gets or sets selected TabPage. Return null if tab panel don't contains any tab page.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UITabPage SelectedPage
		{
			get
			{
				if (m_selectedIndex >= 0 && m_selectedIndex < this.TabPages.Count)
					return this.TabPages[m_selectedIndex];
				return null;
			}
			set
			{
				if (value != this.SelectedPage)
				{
					int index = this.TabPages.IndexOf(value);
					if (index >= 0)
						this.Select(index, false, false, true);
				}
			}
		}

		/// <summary>
        /// Creates the UIToolBar that hosts the tabs.
		/// </summary>
        protected virtual UIToolBar CreateToolbar()
		{
            return new UIToolBar();
		}

		/// <summary>
		/// Selects tabpage at a specified index.
		/// </summary>
		/// <param name="index">0-based index of new selected tabpage. If the given index is -1, current selected index will be hided.</param>
		/// <param name="animate">True, when you want to perform animation between showing previous selected tabpage and currently selected tabpage.</param>
		public void Select(int index, bool animate)
		{
			Select(index, animate, false, true);
		}

		private void Select(int index, bool animate, bool force, bool changingEvent)
		{
			// A repeated index is ignored unless forced; removal paths force it so the page now at
			// that index is shown even though the number did not change. With no pages nothing
			// happens, so SelectedIndex stays as it was.
			if ((index == m_selectedIndex && !force) || m_tabPages.Count == 0)
				return;

			// Out-of-range indexes are clamped rather than rejected, so -1 selects the first page
			// and a gesture past the last page lands on the last one. For example, with 3 pages an
			// index of 5 becomes 2.
			if (index < 0)
				index = 0;
			else if (index >= this.m_tabPages.Count)
				index = this.m_tabPages.Count - 1;

            // A hidden tab cannot be selected; the call returns without raising any event and the
            // current page stays shown.
            if (!Toolbar.Items[index].Visible)
                return;

			// Toolbar-driven changes pass false here because the toolbar's own
			// SelectedIndexChanging was already forwarded, so listeners would otherwise see the
			// event twice.
			if (changingEvent)
			{
				SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs(index, m_selectedIndex, ChangeAction.None);
				this.OnSelectedIndexChanging(e);
				if (e.Cancel)
					return;
			}
			UITabPage newPage = index >= 0 ? m_tabPages[index] : null;
            if (newPage != null)
				newPage.Layout = GetTabPageLayout();

			// The old page is only looked up when it differs from the new one, so a forced
			// reselect of the same index never hides the page it is about to show.
			UITabPage oldPage = m_selectedIndex != index && m_selectedIndex >= 0 && m_selectedIndex < m_tabPages.Count ? m_tabPages[m_selectedIndex] : null;
			
			AnimationEffect effect = animate ? GetAnimationEffect(m_selectedIndex, index) : AnimationEffect.None;
			// Animation needs both pages; on first selection or after the old page was removed the
			// new page is simply made visible.
			if (effect != AnimationEffect.None && newPage != null && oldPage != null)
				UIAnimation.Exchange(oldPage, newPage, effect, m_animationMath, m_animationDuration);
			else
			{
                if (newPage != null) newPage.Visible = true;
                if (oldPage != null) oldPage.Visible = false;
			}
            if (newPage != null)
				newPage.BringToFront();
			
			// The field is set before the toolbar is updated, so the toolbar's
			// SelectedIndexChanged handler calls back into Select with an equal index and returns
			// at the first check.
			m_selectedIndex = index;
			Toolbar.SelectedIndex = index;
			OnSelectedIndexChanged(EventArgs.Empty);
		}
        
		/// <summary>
		/// Moving to a higher index slides or covers toward the left (or up for side tab bars),
		/// matching a swipe from right to left; a lower index moves the other way. Equal indexes
		/// count as forward.
		/// </summary>
		private AnimationEffect GetAnimationEffect(int oldIndex, int newIndex)
		{
			AnimationEffect effect = AnimationEffect.None;
			switch (TabPagesShowMode)
			{
				case UITabPagesShowMode.Show:
					return AnimationEffect.None;
				case UITabPagesShowMode.Push:
					if (this.TabPagesMode == UITabPanelMode.Top || this.TabPagesMode == UITabPanelMode.Bottom)
						return newIndex >= oldIndex ? AnimationEffect.PushLeft : AnimationEffect.PushRight;
					else
						return newIndex >= oldIndex ? AnimationEffect.PushUp : AnimationEffect.PushDown;
				case UITabPagesShowMode.Cover:
					if (this.TabPagesMode == UITabPanelMode.Top || this.TabPagesMode == UITabPanelMode.Bottom)
						return newIndex >= oldIndex ? AnimationEffect.CoverLeft : AnimationEffect.CoverRight;
					else
						return newIndex >= oldIndex ? AnimationEffect.CoverUp : AnimationEffect.CoverDown;
				default:
					return effect;
			}
		}

		#region SelectedIndexChanging, SelectedIndexChanged Event

		/// <summary>
		/// Occurs before the SelectedIndex value changes.
		/// </summary>
		public event SelectedIndexChangingEventHandler SelectedIndexChanging;
		/// <summary>
		/// Raises the 'SelectedIndexChanging' event. 
		/// </summary>
		/// <param name="e">SelectedIndexChangingEventArgs that contains the event data.</param>
		protected virtual void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
		{
			if (this.SelectedIndexChanging != null)
				this.SelectedIndexChanging(this, e);
		}
		/// <summary>
		/// Occurs when the SelectedIndex property value changes.
		/// </summary>
		public event EventHandler SelectedIndexChanged;
		/// <summary>
		/// Raises the 'SelectedIndexChanged' event. 
		/// </summary>
		/// <param name="e">EventArgs that contains the event data.</param>
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if (this.SelectedIndexChanged != null)
				this.SelectedIndexChanged(this, e);
		}

		#endregion

		#region Event Handlings
		/// <summary>
		/// Keeps the selection on a visible tab when tab visibility changes: hiding the selected
		/// tab moves to the next visible tab after it, then the nearest one before it, and if none
		/// is visible the selection becomes -1.
		/// </summary>
		private void OnToolbarItemPropertyChanged(object sender, BarItemPropertyChangedEventArgs e)
		{
			if (e.PropertyName == BarItemPropertyName.Visible)
			{
				UIBaseButtonBar.UIBarItemCollection items = Toolbar.Items;
				int index = items.IndexOf((UIBarItem)e.Item);

                if (!e.Item.Visible)
                {
                    if (index == m_selectedIndex && index >= 0)
                    {
                        int count = items.Count;
                        for (int i = index+1; i < count; i++)
                        {
                            if (items[i].Visible)
                            {
                                Select(i, false);
                                return;
                            }
                        }
                        for (int i = index-1; i >= 0; i--)
                        {
                            if (items[i].Visible)
                            {
                                Select(i, false);
                                return;
                            }
                        }
                        // Reached only when no other tab is visible; the page is hidden directly
                        // because Select would clamp -1 to 0 and refuse the hidden tab.
                        if (index == m_selectedIndex)
                        {
                            UITabPage hiddenPage = m_tabPages[m_selectedIndex];
                            m_selectedIndex = -1;
                            Toolbar.SelectedIndex = -1;
                            hiddenPage.Visible = false;
                            this.OnSelectedIndexChanged(EventArgs.Empty);
                            Invalidate();
                        }
                    }
                }
                else if (m_selectedIndex == -1)
                {
                    Select(index, false);
                }
			}
		}
		private void OnToolbarSelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
		{
				this.OnSelectedIndexChanging(e);
		}

		private void OnToolbarSelectedIndexChanged(object sender, EventArgs e)
		{
			// The toolbar has already raised the changing event, so the panel does not raise it
			// again; the switch is animated because it comes from a tap.
			Select(Toolbar.SelectedIndex, true, false, false);
		}

		private void OnTabPageLayoutChanged(object sender, EventArgs e)
		{
			UITabPage tabPage = sender as UITabPage;
			if (tabPage != null)
				tabPage.Layout = GetTabPageLayout();
		}

		/// <summary>
		/// A page disposed by its own code is taken out of the collection so the collection never
		/// holds a disposed page.
		/// </summary>
		private void OnTabPageDisposed(object sender, EventArgs e)
		{
			UITabPage tabPage = sender as UITabPage;
			if (tabPage != null && TabPages.Contains(tabPage))
				TabPages.Remove(tabPage);
		}

		#endregion

		#region UI
		/// <exclude/>
		public override bool Focused
		{
			get { return base.Focused | Toolbar.Focused; }
		}

		/// <exclude/>
		protected void OnInsertTabPage(int index, UITabPage tabPage)
		{
			SetFlags(ElementInternalFlags.RearrangePanel);
			tabPage.Layout = GetTabPageLayout();
			tabPage.Visible = false;
			tabPage.SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds);
			tabPage.LayoutChanged += new EventHandler(OnTabPageLayoutChanged);
			tabPage.Disposed += new EventHandler(OnTabPageDisposed);
            Children.Add(tabPage);
			// The first page added to an empty panel is selected automatically; later inserts
			// leave the selection unchanged even when they shift indexes.
			bool emptyBefore = Toolbar.Items.Count == 0;
			Toolbar.Items.Insert(index, tabPage.ToolbarItem);
			if (emptyBefore)
				Select(0, false, true, true);
		}

		/// <exclude/>
		protected void OnRemoveTabPage(int index, UITabPage tabPage)
		{
			if (tabPage.ToolbarItem != null)
			{
				if(Toolbar.Items.Contains(tabPage.ToolbarItem))
					Toolbar.Items.Remove(tabPage.ToolbarItem);
			}
			tabPage.LayoutChanged -= new EventHandler(OnTabPageLayoutChanged);
			tabPage.Disposed -= new EventHandler(OnTabPageDisposed);
            Children.Remove(tabPage);
            // During disposal the selection is not updated, since the remaining pages are being
            // torn down.
            if (IsDisposed) return;

			if (this.TabPages.Count == 0)
			{
				if (m_selectedIndex != -1)
				{
					m_selectedIndex = -1;
					OnSelectedIndexChanged(EventArgs.Empty);
				}
				return;
			}

			// Removing the last selected page moves the selection to the new last page; removing
			// the selected page elsewhere shows the page that slid into its index. Both are forced
			// because the index may be unchanged, and no changing event is raised because it
			// cannot be cancelled.
			if(SelectedIndex >= this.TabPages.Count)
				this.Select(this.TabPages.Count-1, false, true, false);
			else if (SelectedIndex == index)
				this.Select(index, false, true, false);
		}

		/// <exclude/>
		protected internal override Rectangle GetElementArea(UIElement ctrl)
		{
			// The toolbar and pages take their layout from the current mode each time bounds are
			// computed, so a mode or size change applies even to elements whose layout was set by
			// other code.
			if (ctrl == this.Toolbar)
			{
				Rectangle bounds = Rectangle.Empty;
				ctrl.m_layout = GetToolbarLayout();
				bounds.Size = this.ContentSize;
				return ctrl.Layout.GetBounds(bounds);
			}
			else if (ctrl is UITabPage)
			{
				Rectangle bounds = Rectangle.Empty;
                ctrl.m_layout = GetTabPageLayout();
				bounds.Size = this.ContentSize;
				return ctrl.Layout.GetBounds(bounds);
			}
			return base.GetElementArea(ctrl);
		}

		/// <summary>
		/// The page fills the panel except a strip of toolbar size on the tab bar's edge. For
		/// example, Bottom with size 26 leaves a 26 pixel margin at the bottom.
		/// </summary>
		private ElementLayout GetTabPageLayout()
		{
			switch (m_tabPagesMode)
			{
				case UITabPanelMode.Bottom: return new ElementLayout(0, 0, 0, m_toolbarSize);
				case UITabPanelMode.Top: return new ElementLayout(0, m_toolbarSize, 0, 0);
				case UITabPanelMode.Left: return new ElementLayout(m_toolbarSize, 0, 0, 0);
				case UITabPanelMode.Right: return new ElementLayout(0, 0, m_toolbarSize, 0);
			}
			return new ElementLayout(0, 0, 0, m_toolbarSize);
		}
		private ElementLayout GetToolbarLayout()
		{
			switch (m_tabPagesMode)
			{
				case UITabPanelMode.Bottom:
					return new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, Thickness.Empty,  new Size(0, m_toolbarSize));
				case UITabPanelMode.Top:
					return new ElementLayout(HAlignment.Stretch, VAlignment.Top, Thickness.Empty,  new Size(0, m_toolbarSize));
				case UITabPanelMode.Left:
					return new ElementLayout(HAlignment.Left, VAlignment.Stretch, Thickness.Empty, new Size(m_toolbarSize, 0));
				case UITabPanelMode.Right:
					return new ElementLayout(HAlignment.Right, VAlignment.Stretch, Thickness.Empty, new Size(m_toolbarSize, 0));
			}
			return new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, Thickness.Empty, new Size(0, m_toolbarSize));
		}
		private void LayoutTabPanel()
		{
			this.Toolbar.Layout = GetToolbarLayout();
			this.Toolbar.Orientation = (TabPagesMode == UITabPanelMode.Left || TabPagesMode == UITabPanelMode.Right) ? Orientation.Vertical : Orientation.Horizontal;
			foreach (UITabPage page in this.TabPages)
				page.Layout = GetTabPageLayout();
			Invalidate();
		}

		#endregion

		#region GUI
		/// <exclude/>
		public override bool IsTouchGestureEnabled(UIMouseEventArgs e, GestureDirection gesture)
		{
			// A swipe is accepted only along the tab bar's axis and only when it starts on the
			// page area, not on the tab bar.
			if (TabPagesGesturesEnabled && IsEnabledVisible && gesture == GetGestureDirection())
			{
				Rectangle contentRect = ContentRectangle;
				switch (TabPagesMode)
				{
					case UITabPanelMode.Bottom:
						contentRect.Height -= m_toolbarSize;
						break;
					case UITabPanelMode.Left:
						contentRect.X += m_toolbarSize;
						contentRect.Width -= m_toolbarSize;
						break;
					case UITabPanelMode.Right:
						contentRect.Width -= m_toolbarSize;
						break;
					case UITabPanelMode.Top:
						contentRect.Y += m_toolbarSize;
						contentRect.Height -= m_toolbarSize;
						break;
				}
				// The press point is moved into this element's coordinates so it can be compared
				// with the content rectangle.
				Point p = e.Convert(e.MouseDownLocation, CoordinateSystem.Container);
				p = ElementFromContainer(p);
				return e == null || contentRect.Contains(p);
			}
			return false;
		}

		/// <exclude/>
		public override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
            // A gesture starting outside the content area is dropped so the following mouse up
            // does not switch pages.
            if (ContentRectangle.Contains(e.MouseDownLocation))
            {
            Capture = true;

			m_currentGestureDirection = gesture;
			m_currentGestureLocation = e.MouseDownLocation;

            }
            else
            {
                m_currentGestureDirection = GestureDirection.None;
                m_currentGestureLocation = Point.Empty;
            }
		}

		/// <exclude/>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			// A page switch needs a gesture started on this panel; plain taps leave the direction
			// at None.
			if (m_currentGestureDirection != GestureDirection.None)
			{
				Rectangle contentRect = ContentRectangle;
				int delta = (m_currentGestureDirection == GestureDirection.HorizontalTouch) ?
					GetGesture(contentRect.X, contentRect.Width, m_currentGestureLocation.X, e.Location.X) :
					GetGesture(contentRect.Y, contentRect.Height, m_currentGestureLocation.Y, e.Location.Y);
				// The result is -1 or +1, so a swipe moves only one page; Select clamps moves past
				// either end.
				if (delta != 0)
                
        Select(m_selectedIndex + delta, true, false, true);
            }
			m_currentGestureDirection = GestureDirection.None;
			m_currentGestureLocation = Point.Empty;
			base.OnMouseUp(e);
		}

		private GestureDirection GetGestureDirection()
		{
			if (TabPagesMode == UITabPanelMode.Top || TabPagesMode == UITabPanelMode.Bottom)
				return GestureDirection.HorizontalTouch;
			else
				return GestureDirection.VerticalTouch;
		}

		/// <summary>
		/// A swipe counts only when it crosses the content midline and travels more than a third of
		/// the content size. For example, with width 300 at X 0 the midline is 150 and the minimum
		/// travel is 100: moving from 200 to 90 gives +1 (next page), from 40 to 180 gives -1.
		/// </summary>
		private int GetGesture(int contentPos, int contentSize, int downLoc, int currentLoc)
		{
			int minGesture = contentSize / 3;
			int av = contentPos + contentSize / 2;
			int gesture = 0;
			if (downLoc < av)
			{
				if (currentLoc > av)
				{
					if (Math.Abs(downLoc - currentLoc) > minGesture)
						gesture = -1;
				}
			}
			else
			{
				if (currentLoc < av)
				{
					if (Math.Abs(downLoc - currentLoc) > minGesture)
						gesture = 1;
				}
			}
			return gesture;
		}
		#endregion

		#region Hidden UIPanel properties
		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new bool IsFocusable
		{
			get { return base.IsFocusable; }
			set { base.IsFocusable = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new UIElement.UIElementCollection Children
		{
			get { return base.Children; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Size DocumentMinSize
		{
			get { return base.DocumentMinSize; }
			set { base.DocumentMinSize = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ScrollDirection AllowedScrollDirection
		{
			get { return base.AllowedScrollDirection; }
			set { base.AllowedScrollDirection = value; }
		}

		/// <exclude/>
		[Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AutoHideScrollers
		{
			get { return base.AutoHideScrollers; }
			set { base.AutoHideScrollers = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ScrollBarsMode ScrollBarsMode
		{
			get { return base.ScrollBarsMode; }
			set { base.ScrollBarsMode = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new BounceMode BounceMode
		{
			get { return base.BounceMode; }
			set { base.BounceMode = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new bool EnableScroll
		{
			get { return base.EnableScroll; }
			set { base.EnableScroll = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new int HorizontalScrollBarSize
		{
			get { return base.HorizontalScrollBarSize; }
			set { base.HorizontalScrollBarSize = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ScrollBars ScrollBarsVisibility
		{
			get { return base.ScrollBarsVisibility; }
			set { base.ScrollBarsVisibility = value; }
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new int TouchScrollFriction
		{
			get { return base.TouchScrollFriction; }
			set { base.TouchScrollFriction = value; }
		}
		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new int VerticalScrollBarSize
		{
			get { return base.VerticalScrollBarSize; }
			set { base.VerticalScrollBarSize = value; }
		}
		#endregion

		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			p.Set(style.DefaultColors.Window, Color.Transparent, style.DefaultColors.WindowText, 0);
		}

		/// <summary>
		/// Represents a collection of UITabPage objects.
		/// </summary>
		public class UITabPageCollection : IList, IUISerializable
		{
			private UITabPanel m_tabOwner;
			private System.Collections.ArrayList m_pages;

			/// <summary>
			/// Initializes a new instance of the UITabPageCollection class with the specified UITabPanel.
			/// </summary>
			/// <param name="owner">The UITabPanel which owns this collection.</param>
			public UITabPageCollection(UITabPanel owner)
			{
				m_tabOwner = owner;
				m_pages = new System.Collections.ArrayList();
			}
			/// <summary>
			/// Adds the specified UITabPage to the collection.
			/// </summary>
			/// <param name="tabPage">The UITabPage to add to the collection.</param>
			public void Add(UITabPage tabPage)
			{
				Insert(Count, tabPage);
			}

			/// <summary>
			/// Removes all elements from the UITabPageCollection.
			/// </summary>
			public void Clear()
			{
				while (Count > 0)
					this.RemoveAt(0);
			}

			/// <summary>
			/// Determines whether an element is in the UITabPageCollection.
			/// </summary>
			/// <param name="tabPage">The UITabPage to locate in the UITabPageCollection.</param>
			/// <returns>true if item is found in the UITabPageCollection; otherwise, false.</returns>
			public bool Contains(UITabPage tabPage)
			{
				return m_pages.Contains(tabPage);
			}
			/// <exclude/>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return m_pages.GetEnumerator();
			}

			/// <summary>
			/// Searches for the specified UITabPage and returns the zero-based index of the first occurrence within the entire UITabPageCollection.
			/// </summary>
			/// <param name="tabPage">The UITabPage to locate in the UITabPageCollection.</param>
			/// <returns>The zero-based index of the first occurrence of tabPage within the entire UITabPageCollection, if found; otherwise, -1.</returns>
			public int IndexOf(UITabPage tabPage)
			{
				return m_pages.IndexOf(tabPage);
			}

			/// <summary>
			/// Inserts an UITabPage into the UITabPageCollection at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which tabPage should be inserted.</param>
			/// <param name="tabPage">The UITabPage to insert.</param>
			public void Insert(int index, UITabPage tabPage)
			{
				// A page may appear only once, since the panel indexes tabs and pages in parallel.
				if (Contains(tabPage))
					throw new ArgumentException("UITabPageCollection contains UITabPage already.");
				m_pages.Insert(index, tabPage);
				this.m_tabOwner.OnInsertTabPage(index, tabPage);
			}

			/// <summary>
			/// Removes the first occurrence of a specific UITabPage from the UITabPageCollection.
			/// </summary>
			/// <param name="tabPage">The UITabPage to remove from the UITabPageCollection.</param>
			public void Remove(UITabPage tabPage)
			{
				// Removing a page that is not in the collection passes -1 to RemoveAt, which fails
				// in the indexer.
				RemoveAt(IndexOf(tabPage));
			}

			/// <summary>
			/// Removes the UITabPage at the specified index from the UITabPageCollection.
			/// </summary>
			/// <param name="index">The zero-based index of the UITabPageCollection to remove.</param>
			public void RemoveAt(int index)
			{
				// The page is removed from the list before the owner is told, so the owner sees
				// the new count when it fixes the selection.
				UITabPage tabPage = this[index];
				m_pages.RemoveAt(index);
				this.m_tabOwner.OnRemoveTabPage(index, tabPage);
			}
			
			/// <summary>
			/// Gets the number of UITabPages contained in the UITabPageCollection.
			/// </summary>
			/// <value>The number of UITabPages contained in the UITabPageCollection.</value>
			public int Count
			{
				get { return m_pages.Count; }
			}
			/// <summary>
			/// Gets whether the UITabPageCollection is read-only.
			/// </summary>
			/// <value>Allways false.</value>
			public bool IsReadOnly
			{
				get { return false; }
			}

			/// <summary>
			/// Gets a UITabPage through an index within the UITabPageCollection.
			/// </summary>
			/// <value>The element of the UITabPageCollection at the specified index.</value>
			public UITabPage this[int index]
			{
				get { return (UITabPage)this.m_pages[index]; }
				set
				{
					// Replacing a page runs the full remove then insert steps, so the old page's
					// tab and handlers are dropped and the new page gets its own.
					UITabPage oldPage = this[index];
					if (oldPage != value)
					{
						bool wasSelected = index == m_tabOwner.m_selectedIndex;
						if (wasSelected)
							m_tabOwner.m_selectedIndex = -1;
						m_tabOwner.OnRemoveTabPage(index, oldPage);
						m_pages[index] = value;
						m_tabOwner.OnInsertTabPage(index, value);
						if (wasSelected)
							m_tabOwner.Select(index, false, true, false);
					}
				}
			}
			#region IList Members
			/// <summary>
			/// Returns the index the page ended up at, found by search since Add always appends.
			/// </summary>
			int IList.Add(object value)
			{
				this.Add((UITabPage)value);
				return this.IndexOf((UITabPage)value);
			}

			bool IList.Contains(object value)
			{
				return Contains((UITabPage)value);
			}

			int IList.IndexOf(object value)
			{
				return this.IndexOf((UITabPage)value);
			}

			void IList.Insert(int index, object value)
			{
				this.Insert(index, (UITabPage)value);
			}

			void IList.Remove(object value)
			{
				this.Remove((UITabPage)value);
			}

			/// <exclude/>
			void ICollection.CopyTo(Array dest, int index)
			{
				this.m_pages.CopyTo(dest, index);
			}

			/// <exclude/>
			bool ICollection.IsSynchronized
			{
				get { return false; }
			}

			/// <exclude/>
			object ICollection.SyncRoot
			{
				get { return this; }
			}

			/// <exclude/>
			bool IList.IsFixedSize
			{
				get { return false; }
			}

			object IList.this[int index]
			{
				get
				{
					return this[index];
				}
				set
				{
					this[index] = (UITabPage)value;
				}
			}
			#endregion

			#region IUISerializable Members
			/// <exclude/>
			public void ReadXml(UIReader reader)
			{
				reader.ReadCollection(this, "TabPage");
			}

			/// <exclude/>
			public void WriteXml(UIWriter writer, string name)
			{
				writer.WriteCollection(this, name, "TabPage", false);
			}
			#endregion
		}
	}
}

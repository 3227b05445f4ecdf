/*
 * Hosts a set of tab pages with a toolbar strip docked on one edge whose buttons stay
 * index-aligned with the pages, and shows one page at a time. Every change of selection goes
 * through the private Select method, whether it comes from SelectedIndex or SelectedPage, a
 * toolbar click, a swipe gesture, a tab being hidden, or the page collection changing. The nested
 * collection updates its own list first and then calls OnInsertTabPage or OnRemoveTabPage, which
 * keep the child elements, the toolbar items and the selection in step. The toolbar is built
 * lazily on first access, and its size and dock side drive the layouts of both the toolbar and the
 * pages.
 */
using Renvaren.UIElements.Themes;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements.Effects;
using Renvaren.UIElements.Design;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Each inserted page's ToolbarItem goes to the same index in Toolbar.Items, and Select relies
	/// on that alignment when it checks whether a tab is visible. The panel itself never scrolls,
	/// so the inherited scrolling properties are re-declared below and hidden.
	/// </summary>
	public class UITabPanel : UIPanel
	{
		/// <summary>
		/// Thickness in pixels of the toolbar strip across its docked edge. It is also the inset
		/// applied to every page and the strip excluded from the gesture area.
		/// </summary>
		private int m_toolbarSize = 26;
		private UITabPanelMode m_tabPagesMode;
		private UIToolBar m_toolbar;
		private UITabPageCollection m_tabPages;
		/// <summary>
		/// A value of -1 means nothing is selected, which holds while the collection is empty or
		/// after the last visible tab is hidden.
		/// </summary>
		private int m_selectedIndex = -1;
		private UITabPagesShowMode m_tabPagesShowMode = UITabPagesShowMode.Push;
		private IEffectMath m_animationMath = new CubicFunc();
		private int m_animationDuration = 200;
		private bool m_gesturesEnabled = true;
		/// <summary>
		/// Gesture state is recorded by OnMouseGestureStarted and is read and reset by OnMouseUp.
		/// </summary>
		private GestureDirection m_currentGestureDirection = GestureDirection.None;
		private Point m_currentGestureLocation = Point.Empty;

		public UITabPanel()
		{
			// The collection keeps a reference to this panel so each mutation can call back into
			// OnInsertTabPage and OnRemoveTabPage.
			m_tabPages = new UITabPageCollection(this);
			this.EnableScroll = false;
		}

		protected override void Dispose(bool disposing)
		{
			// Detaches the selection handlers before the base disposal so later toolbar events no
			// longer reach this panel.
			if (disposing && m_toolbar != null)
			{
				m_toolbar.SelectedIndexChanging -= OnToolbarSelectedIndexChanging;
				m_toolbar.SelectedIndexChanged -= OnToolbarSelectedIndexChanged;
			}
			base.Dispose (disposing);
			m_toolbar = null;
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Only the width factor is used, whatever side the toolbar is docked on. For example,
			// a factor of 1.25 turns 26 into 32.5, and the int cast truncates that to 32.
			m_toolbarSize = (int)(factor.Width * m_toolbarSize);
			base.ScaleElement (factor, specified);
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Design.FilterElement("Renvaren.UIElements.Design.FilterUITabPanelToolbar")]
		public UIToolBar Toolbar
		{
			get
			{
				// The first access creates the toolbar, applies the layout and orientation for the
				// current TabPagesMode, wires its events and adds it as a child. SendToBack places
				// it beneath the pages, which Select brings to the front.
				if (this.m_toolbar == null)
				{
					m_toolbar = CreateToolbar();
					m_toolbar.Layout = GetToolbarLayout();
					m_toolbar.SelectedIndexChanging += OnToolbarSelectedIndexChanging;
					m_toolbar.SelectedIndexChanged += OnToolbarSelectedIndexChanged;
					m_toolbar.ItemPropertyChanged += OnToolbarItemPropertyChanged;
					// Docking on Left or Right stacks the buttons vertically; Top and Bottom lay
					// them out in a row.
					m_toolbar.Orientation = (m_tabPagesMode == UITabPanelMode.Left || m_tabPagesMode == UITabPanelMode.Right) ? Orientation.Vertical : Orientation.Horizontal;
					this.Children.Add(m_toolbar);
					m_toolbar.SendToBack();
				}
				return m_toolbar;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public UIBaseButtonBar.UIBarItemCollection Tabs
		{
			get
			{
				// Both branches return the same collection. The Toolbar getter creates the toolbar
				// when none exists yet.
				if(m_toolbar != null)
					return m_toolbar.Items;
				return this.Toolbar.Items;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UITabPageCollection TabPages
		{
			get {return m_tabPages;}
		}

		[DefaultValue(UITabPanelMode.Bottom)]
		[XmlAttribute()]
		public UITabPanelMode TabPagesMode
		{
			get
			{
				return m_tabPagesMode;
			}
			set
			{
				// Setting the current value does nothing. A real change relays out the toolbar and
				// every page at once.
				if (value != m_tabPagesMode)
				{
					m_tabPagesMode = value;
					LayoutTabPanel();
				}
			}
		}

		[XmlAttribute()]
		public int TabPagesSize
		{
			get
			{
				return m_toolbarSize;
			}
			set
			{
				// Same as TabPagesMode: only a different value triggers LayoutTabPanel.
				if (value != m_toolbarSize)
				{
					m_toolbarSize = value;
					LayoutTabPanel();
				}
			}
		}

        /// <summary>
        /// The size is persisted only when it differs from Constants.DPIScaleX(26).
        /// </summary>
        protected bool ShouldSerializeTabPagesSize()
        {
            return m_toolbarSize != Constants.DPIScaleX(26);
        }

		[DefaultValue(UITabPagesShowMode.Push)]
		[XmlAttribute()]
		public UITabPagesShowMode TabPagesShowMode
		{
			get {return m_tabPagesShowMode;}
			// GetAnimationEffect reads this on each animated change, so a new value applies from
			// the next change on.
			set {m_tabPagesShowMode = value;}
		}

		[DefaultValue(200)]
		[XmlAttribute()]
		public int TabPagesAnimationDuration
		{
			get {return m_animationDuration;}
			// Passed unchanged to UIAnimation.Exchange together with m_animationMath.
			set {m_animationDuration = value;}
		}

		[DefaultValue(true)]
		[XmlAttribute()]
		public bool TabPagesGesturesEnabled
		{
			get
			{
				return m_gesturesEnabled;
			}
			set
			{
				m_gesturesEnabled = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			// Out-of-range values are clamped inside Select. With three pages, setting 9 selects
			// index 2 and setting -4 selects 0. SelectedIndexChanging is raised and can cancel the
			// change, and the switch is never animated.
			set { Select(value, false, false, true); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UITabPage SelectedPage
		{
			get
			{
				return m_selectedIndex >= 0 && m_selectedIndex < TabPages.Count ?
					TabPages[m_selectedIndex] :
					null;
			}
			set
			{
				// Pages not in the collection, null included, make IndexOf return -1 and are
				// ignored.
				if (value != SelectedPage)
				{
					int index = TabPages.IndexOf(value);
					if (index >= 0)
						Select(index, false, false, true);
				}
			}
		}

		/// <summary>
		/// Override point for derived panels that need a toolbar subclass; the Toolbar getter calls
		/// it only while m_toolbar is null.
		/// </summary>
		protected virtual UIToolBar CreateToolbar()
		{
			return new UIToolBar();
		}

		/// <summary>
		/// Raises SelectedIndexChanging and animates when asked, but does not force a reselection
		/// of the current index.
		/// </summary>
		public void Select(int index, bool animate)
		{
			Select(index, animate, false, true);
		}

		/// <summary>
		/// changingEvent is false when the toolbar already raised SelectedIndexChanging through
		/// OnToolbarSelectedIndexChanging, so the event fires once per change. force reselects
		/// the index even when it matches the current selection.
		/// </summary>
		private void Select(int index, bool animate, bool force, bool changingEvent)
		{
			// The equality test runs before clamping. With index 2 selected among three pages,
			// Select(5) passes this test, is clamped to 2, and then re-shows page 2 with no old
			// page and raises the events again.
			if ((index == m_selectedIndex && !force) || m_tabPages.Count == 0)
				return;

			// Clamping into 0..Count-1: with Count 3, -2 becomes 0 and 7 becomes 2. Since Count is
			// non-zero here, index is never negative after this step.
			if (index < 0)
				index = 0;
			else if (index >= m_tabPages.Count)
				index = m_tabPages.Count - 1;

			// Hidden tabs cannot be selected. The call returns without raising any event.
			if (!Toolbar.Items[index].Visible)
				return;

			if (changingEvent)
			{
				// The args carry the new index, the old index and ChangeAction.None. A handler
				// that sets Cancel stops the call before any page changes.
				SelectedIndexChangingEventArgs changingArgs = new SelectedIndexChangingEventArgs(index, m_selectedIndex, ChangeAction.None);
				OnSelectedIndexChanging(changingArgs);
				if (changingArgs.Cancel)
					return;
			}

			// The layout is reapplied so the page matches the current dock side and toolbar size
			// even if those changed while it was hidden.
			UITabPage tabPageNew = index >= 0 ? m_tabPages[index] : null;
			if (tabPageNew != null)
				tabPageNew.Layout = GetTabPageLayout();

			// An old page exists only when a different, in-range index was selected. A forced
			// reselection of the same index gets null, so the page simply stays visible.
			UITabPage tabPageOld = m_selectedIndex != index && m_selectedIndex >= 0 && m_selectedIndex < m_tabPages.Count ?
				m_tabPages[m_selectedIndex] : null;


			// The direction comes from comparing the old and new indices; a non-animated call
			// always swaps immediately.
			AnimationEffect animType = animate ?
				GetAnimationEffect(m_selectedIndex, index) :
				AnimationEffect.None;
			// Animation needs both pages. The first selection, or reselecting the same page, falls
			// back to a plain visibility swap.
			if (animType != AnimationEffect.None && tabPageNew != null && tabPageOld != null)
			{
				UIAnimation.Exchange(tabPageOld, tabPageNew, animType, m_animationMath, m_animationDuration);
			}
			else
			{
				if (tabPageNew != null)
					tabPageNew.Visible = true;
				if (tabPageOld != null)
					tabPageOld.Visible = false;
			}

			// Brings the page above its siblings, including the toolbar that the Toolbar getter
			// sent to the back.
			if (tabPageNew != null)
				tabPageNew.BringToFront();

			m_selectedIndex = index;
			// m_selectedIndex is updated before the toolbar. If the toolbar raises
			// SelectedIndexChanged for this set, OnToolbarSelectedIndexChanged calls Select with
			// the same index, which returns at the first check.
			Toolbar.SelectedIndex = index;
			OnSelectedIndexChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Top and Bottom docks use the horizontal variants, Left and Right the vertical ones, and
		/// a higher or equal new index picks Left or Up. With Push on a Bottom dock, going from 1
		/// to 3 gives PushLeft and from 3 to 1 gives PushRight. Show, or any unlisted mode, yields
		/// None.
		/// </summary>
		private AnimationEffect GetAnimationEffect(int oldIndex, int newIndex)
		{
			AnimationEffect animType = AnimationEffect.None;
			switch (TabPagesShowMode)
			{
				case UITabPagesShowMode.Show:
					return AnimationEffect.None;
				case UITabPagesShowMode.Push:
					if (TabPagesMode == UITabPanelMode.Top || TabPagesMode == UITabPanelMode.Bottom)
					{
						if (newIndex >= oldIndex)
							return AnimationEffect.PushLeft;
						else
							return AnimationEffect.PushRight;
					}
					else
					{
						if (newIndex >= oldIndex)
							return AnimationEffect.PushUp;
						else
							return AnimationEffect.PushDown;
					}
				case UITabPagesShowMode.Cover:
					if (TabPagesMode == UITabPanelMode.Top || TabPagesMode == UITabPanelMode.Bottom)
					{
						if (newIndex >= oldIndex)
							return AnimationEffect.CoverLeft;
						else
							return AnimationEffect.CoverRight;
					}
					else
					{
						if (newIndex >= oldIndex)
							return AnimationEffect.CoverUp;
						else
							return AnimationEffect.CoverDown;
					}
			}

			return animType;
		}

		public event SelectedIndexChangingEventHandler SelectedIndexChanging;
		protected virtual void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
		{
			if (SelectedIndexChanging != null)
				SelectedIndexChanging(this, e);
		}

		public event EventHandler SelectedIndexChanged;
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, e);
		}

		/// <summary>
		/// Only Visible changes matter here. Hiding the selected tab moves the selection to the
		/// first visible tab after it, or else the nearest visible tab before it. For example, with
		/// tabs 0 to 3, tab 2 selected and tab 3 hidden, hiding tab 2 selects tab 1. Showing a tab
		/// while nothing is selected selects that tab.
		/// </summary>
		void OnToolbarItemPropertyChanged(object sender, BarItemPropertyChangedEventArgs e)
		{
			if (e.PropertyName == BarItemPropertyName.Visible)
			{
				UIBaseButtonBar.UIBarItemCollection items = Toolbar.Items;
				int index = items.IndexOf(e.Item);
				if (!e.Item.Visible)
				{
					if (index == m_selectedIndex && index >= 0)
					{
						// select next page
						int count = items.Count;
						for (int i = index + 1; i < count; ++i)
						{
							if (items[i].Visible)
							{
								Select(i, false);
								return;
							}
						}

						for (int i = index - 1; i >= 0; --i)
						{
							if (items[i].Visible)
							{
								Select(i, false);
								return;
							}
						}

						if (index == m_selectedIndex)
						{
							// no other visible tabpage found
							UITabPage tabPageOld = m_tabPages[m_selectedIndex];
							m_selectedIndex = -1;
							Toolbar.SelectedIndex = -1;
							tabPageOld.Visible = false;
							OnSelectedIndexChanged(EventArgs.Empty);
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

		/// <summary>
		/// Passes the toolbar's args object through unchanged, so panel handlers see the toolbar's
		/// indices and share its Cancel flag.
		/// </summary>
		void OnToolbarSelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
		{
			OnSelectedIndexChanging(e);
		}

		void OnToolbarSelectedIndexChanged(object sender, EventArgs e)
		{
			// changingEvent is false because the Changing event was already forwarded above;
			// animate is true, so toolbar clicks animate.
			Select(Toolbar.SelectedIndex, true, false, false);
		}

		/// <summary>
		/// Any layout change on a page is overridden with the layout computed from TabPagesMode and
		/// TabPagesSize.
		/// </summary>
		private void OnTabPageLayoutChanged(object sender, System.EventArgs e)
		{
			UITabPage tabPage = sender as UITabPage;
			if (tabPage != null)
				tabPage.Layout = GetTabPageLayout();
		}

		/// <summary>
		/// A disposed page is taken out of the collection, which detaches these handlers and
		/// removes its toolbar item.
		/// </summary>
		private void OnTabPageDisposed(object sender, EventArgs e)
		{
			UITabPage tabPage = sender as UITabPage;
			if (tabPage != null && this.TabPages.Contains(tabPage))
				this.TabPages.Remove(tabPage);
		}
	
		public override bool Focused
		{
			// The non-short-circuit | always reads Toolbar.Focused, creating the toolbar if it
			// does not exist yet.
			get {return base.Focused | Toolbar.Focused; }
		}

		/// <summary>
		/// Re-declared with new only to hide the inherited member from the designer and
		/// IntelliSense; the behavior stays that of the base.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool IsFocusable
		{
			get { return base.IsFocusable; }
			set { base.IsFocusable = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new UIElement.UIElementCollection Children
		{
			get { return base.Children; }
		}

		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Size DocumentMinSize
		{
			get { return base.DocumentMinSize; }
			set { base.DocumentMinSize = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ScrollDirection AllowedScrollDirection
		{
			get { return base.AllowedScrollDirection; }
			set { base.AllowedScrollDirection = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ", false)]
		public new bool AutoHideScrollers
		{
			get { return base.AutoHideScrollers; }
			set { base.AutoHideScrollers = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ScrollBarsMode ScrollBarsMode
		{
			get { return base.ScrollBarsMode; }
			set { base.ScrollBarsMode = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new BounceMode BounceMode
		{
			get { return base.BounceMode; }
			set { base.BounceMode = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool EnableScroll
		{
			get { return base.EnableScroll; }
			set { base.EnableScroll = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new int HorizontalScrollBarSize
		{
			get { return base.HorizontalScrollBarSize; }
			set { base.HorizontalScrollBarSize = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ScrollBars ScrollBarsVisibility
		{
			get { return base.ScrollBarsVisibility; }
			set { base.ScrollBarsVisibility = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new int TouchScrollFriction
		{
			get { return base.TouchScrollFriction; }
			set { base.TouchScrollFriction = value; }
		}
		/// <summary>
		/// Do not use this property!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new int VerticalScrollBarSize
		{
			get { return base.VerticalScrollBarSize; }
			set { base.VerticalScrollBarSize = value; }
		}


		/// <summary>
		/// Called by the collection after the page is in its list. The page starts hidden with the
		/// computed layout, is flagged for layout recalculation and added as a child, and its
		/// ToolbarItem is inserted at the same index. Only the very first page is selected
		/// automatically, forced and with the Changing event; later inserts leave the selection
		/// alone.
		/// </summary>
		protected void OnInsertTabPage(int index, UITabPage tabPage)
		{
			SetFlags(ElementInternalFlags.RearrangePanel, true);
			tabPage.Layout = GetTabPageLayout();
			tabPage.Visible = false;
			tabPage.SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds, true);
			tabPage.LayoutChanged += OnTabPageLayoutChanged;
			tabPage.Disposed += OnTabPageDisposed;
			this.Children.Add(tabPage);
			// This must be read before the toolbar item is inserted, since the insert makes the
			// count non-zero.
			bool firstInsert = Toolbar.Items.Count == 0;
			Toolbar.Items.Insert(index, tabPage.ToolbarItem);
			if (firstInsert)
				Select(0, false, true, true);
		}

		/// <summary>
		/// Called after the page has left the list. If the selection now points past the end it
		/// moves to the new last page; if the removed page was the selected one, whatever now
		/// occupies that index is force-selected. For example, with three pages and index 2
		/// selected, removing index 2 selects 1; with index 0 selected, removing 0 force-selects
		/// the former page 1, now at 0. The force is needed because the index did not change.
		/// </summary>
		protected void OnRemoveTabPage(int index, UITabPage tabPage)
		{
			if (tabPage.ToolbarItem != null && Toolbar.Items.Contains(tabPage.ToolbarItem))
				Toolbar.Items.Remove(tabPage.ToolbarItem);
			tabPage.LayoutChanged -= OnTabPageLayoutChanged;
			tabPage.Disposed -= OnTabPageDisposed;
			this.Children.Remove(tabPage);

			// Once the panel is disposed, the selection bookkeeping is skipped.
			if (IsDisposed)
				return;
			// When the last page goes, the selection is cleared and SelectedIndexChanged is
			// raised, but only if something was selected.
			if (this.TabPages.Count == 0)
			{
				if (m_selectedIndex != -1)
				{
					m_selectedIndex = -1;
					OnSelectedIndexChanged(EventArgs.Empty);
				}
				return;
			}
			// Removing the last page selects the new last one; removing the selected page selects
			// whatever now occupies its index.
			if (this.SelectedIndex >= this.TabPages.Count)
				Select(this.TabPages.Count - 1, false, true, false);
			else if (this.SelectedIndex == index)
				Select(index, false, true, false);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			p.Set(style.DefaultColors.Window, Color.Transparent, style.DefaultColors.WindowText, 0);
		}

		/// <summary>
		/// Bounds for the toolbar and the pages always come from a freshly computed layout laid
		/// against a rectangle at the origin with size ContentSize, so they follow the current mode
		/// and size. The layout is written to the m_layout field rather than the Layout property.
		/// </summary>
		protected internal override Rectangle GetElementArea(UIElement ctrl)
		{
			if (ctrl == Toolbar)
			{
				Rectangle clientRect = Rectangle.Empty;
				ctrl.m_layout = GetToolbarLayout();
				clientRect.Size = ContentSize;
				return ctrl.Layout.GetBounds(clientRect);
			}
			else if (ctrl is UITabPage)
			{
				Rectangle clientRect = Rectangle.Empty;
				ctrl.m_layout = GetTabPageLayout();
				clientRect.Size = ContentSize;
				return ctrl.Layout.GetBounds(clientRect);
			}
			else
				return base.GetElementArea(ctrl);
		}

		/// <summary>
		/// The toolbar size goes in the slot for the docked side: first for Left, second for Top,
		/// third for Right, fourth for Bottom. Any unlisted mode falls back to the Bottom layout.
		/// </summary>
		private ElementLayout GetTabPageLayout()
		{
			switch (m_tabPagesMode)
			{
				case UITabPanelMode.Bottom:
					return new ElementLayout(0, 0, 0, m_toolbarSize);
				case UITabPanelMode.Top:
					return new ElementLayout(0, m_toolbarSize, 0, 0);
				case UITabPanelMode.Left:
					return new ElementLayout(m_toolbarSize, 0, 0, 0);
				case UITabPanelMode.Right:
					return new ElementLayout(0, 0, m_toolbarSize, 0);
			}
			return new ElementLayout(0, 0, 0, m_toolbarSize);
		}

		/// <summary>
		/// The toolbar stretches along its edge with a fixed thickness; for Top, that is full width
		/// with height m_toolbarSize. Any unlisted mode falls back to Bottom.
		/// </summary>
		private ElementLayout GetToolbarLayout()
		{
			switch (m_tabPagesMode)
			{
				case UITabPanelMode.Bottom:
					return new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, Thickness.Empty, new Size(0, m_toolbarSize));
				case UITabPanelMode.Top:
					return new ElementLayout(HAlignment.Stretch, VAlignment.Top, Thickness.Empty, new Size(0, m_toolbarSize));
				case UITabPanelMode.Left:
					return new ElementLayout(HAlignment.Left, VAlignment.Stretch, Thickness.Empty, new Size(m_toolbarSize, 0));
				case UITabPanelMode.Right:
					return new ElementLayout(HAlignment.Right, VAlignment.Stretch, Thickness.Empty, new Size(m_toolbarSize, 0));
			}
			return new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, Thickness.Empty, new Size(0, m_toolbarSize));
		}

		/// <summary>
		/// Called when the dock side or the size changes; it reapplies both layouts and the
		/// orientation, then repaints.
		/// </summary>
		private void LayoutTabPanel()
		{
			Toolbar.Layout = GetToolbarLayout();
			Toolbar.Orientation = (TabPagesMode == UITabPanelMode.Left || TabPagesMode == UITabPanelMode.Right) ? Orientation.Vertical : Orientation.Horizontal;
			foreach (UITabPage tabPage in TabPages)
				tabPage.Layout = GetTabPageLayout();
			Invalidate();
		}

		/// <summary>
		/// Accepts only swipes along the toolbar's axis that start inside the page area, meaning
		/// the content rectangle minus the toolbar strip. With 240x320 content, a Bottom dock and
		/// size 26, that area is 240 wide and 294 high from the top.
		/// </summary>
		protected internal override bool GestureEnabled(UIMouseEventArgs e, GestureDirection gesture)
		{
			if (this.TabPagesGesturesEnabled && this.IsEnabledVisible && gesture == GetGestureDirection())
			{
				Rectangle r = this.ContentRectangle;
				switch (TabPagesMode)
				{
					case UITabPanelMode.Bottom:
						r.Height -= m_toolbarSize;
						break;
					case UITabPanelMode.Left:
						r.X += m_toolbarSize;
						r.Width -= m_toolbarSize;
						break;
					case UITabPanelMode.Right:
						r.Width -= m_toolbarSize;
						break;
					case UITabPanelMode.Top:
						r.Y += m_toolbarSize;
						r.Height -= m_toolbarSize;
						break;
				}
				// The mouse-down point is converted to container coordinates and then into this
				// element's coordinates before it is tested against the rectangle.
				Point location = e.Convert(e.MouseDownLocation, CoordinateSystem.Container);
				location = ElementFromContainer(location);
				return (e == null || r.Contains(location)) ;
			}
			else
				return false;
		}

		/// <summary>
		/// Capture keeps mouse-up events coming to this panel even if the finger is released
		/// outside it. A press outside the content rectangle clears the gesture state.
		/// </summary>
		protected internal override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			if (this.ContentRectangle.Contains(e.MouseDownLocation))
			{
				this.Capture = true;
				m_currentGestureDirection = gesture;
				m_currentGestureLocation = e.MouseDownLocation;
			}
			else
			{
				m_currentGestureDirection = GestureDirection.None;
				m_currentGestureLocation = Point.Empty;
			}
		}

		/// <summary>
		/// At the end of a tracked gesture, the offset along the gesture axis picks -1, 0 or +1,
		/// and the selection steps by that amount with animation and the Changing event. Select
		/// clamps a step past either end.
		/// </summary>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_currentGestureDirection != GestureDirection.None)
			{
				Rectangle rect = this.ContentRectangle;
				int change = 0;
				if(m_currentGestureDirection == GestureDirection.HorizontalTouch)
					change = GetGesture(rect.X, rect.Width, m_currentGestureLocation.X, e.Location.X);
				else
					change = GetGesture(rect.Y, rect.Height, m_currentGestureLocation.Y, e.Location.Y);
				
				if (change != 0)
					Select(m_selectedIndex + change, true, false, true);
			}

			// The state is reset in every case so a later mouse-up does not reuse an old gesture.
			m_currentGestureDirection = GestureDirection.None;
			m_currentGestureLocation = Point.Empty;

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Swipes run along the same axis as the toolbar.
		/// </summary>
		private GestureDirection GetGestureDirection()
		{
			if (TabPagesMode == UITabPanelMode.Top || TabPagesMode == UITabPanelMode.Bottom)
				return GestureDirection.HorizontalTouch;
			else
				return GestureDirection.VerticalTouch;
		}
		
		/// <summary>
		/// A change needs the press and the release on opposite sides of the center and a travel of
		/// more than a third of the size. For pos 0 and size 240, the center is 120 and the limit
		/// 80. Down at 200 and up at 60 travels 140, giving +1; down at 50 and up at 150 gives -1;
		/// down at 100 and up at 150 gives 0.
		/// </summary>
		private int GetGesture(int contentPos, int contentSize, int downLoc, int currentLoc)
		{
			int limit = contentSize / 3;
			int contentCenter = contentPos + contentSize/2;
			int change = 0;
			if (downLoc < contentCenter)
			{
				if (currentLoc > contentCenter)
				{
					if (Math.Abs(downLoc - currentLoc) > limit)
						change = -1;
				}
			}
			else
			{
				if (currentLoc < contentCenter)
				{
					if (Math.Abs(downLoc - currentLoc) > limit)
						change = 1;
				}
			}
			return change;
		}

		/// <summary>
		/// An ArrayList-backed page list. Every mutation updates the list first and then notifies
		/// the owner. Adding the same page twice throws, and the IList members cast the object to
		/// UITabPage, so any other type throws InvalidCastException.
		/// </summary>
		public class UITabPageCollection : IList, ICollection, IEnumerable, IUISerializable
		{
			private UITabPanel m_tabOwner;
			private ArrayList m_pages;

			public UITabPageCollection(UITabPanel owner)
			{
				m_tabOwner = owner;
				m_pages = new ArrayList();
			}

			public void Add(UITabPage tabPage)
			{
				// Appends through Insert so the duplicate check and owner notification apply.
				Insert(Count, tabPage); 
			}

			public void AddRange(UITabPage[] tabPages)
			{
				foreach (UITabPage tabPage in tabPages)
					Add(tabPage);
			}

			public void Clear()
			{
				// Pages are removed from the front one at a time, so each removal runs
				// OnRemoveTabPage and the selection moves until the collection is empty.
				while (Count > 0)
					RemoveAt(0);
			}

			public bool Contains(UITabPage tabPage)
			{
				return m_pages.Contains(tabPage);
			}

			public IEnumerator GetEnumerator()
			{
				return m_pages.GetEnumerator();
			}

			public int IndexOf(UITabPage tabPage)
			{
				return m_pages.IndexOf(tabPage);
			}

			public void Insert(int index, UITabPage tabPage)
			{
				if (Contains(tabPage))
					throw new ArgumentException("UITabPageCollection contains UITabPage already.");

				// The list is updated before the owner is notified, because OnInsertTabPage can
				// call Select, which reads pages from this list.
				m_pages.Insert(index, tabPage);
				m_tabOwner.OnInsertTabPage(index, tabPage);
			}

			public void Remove(UITabPage tabPage)
			{
				// For a page not in the list, IndexOf returns -1, and the ArrayList indexer then
				// throws ArgumentOutOfRangeException.
				RemoveAt(IndexOf(tabPage));
			}

			public void RemoveAt(int index)
			{
				// The page is read before it is removed so it can be passed to the owner.
				UITabPage tabPage =this[index];
				m_pages.RemoveAt(index);
				m_tabOwner.OnRemoveTabPage(index, tabPage);
			}

			public int Count
			{
				get { return m_pages.Count; }
			}

			public bool IsReadOnly
			{
				get { return false; }
			}

			public UITabPage this[int index]
			{
				get { return (UITabPage)m_pages[index]; }
				set 
				{ 
					// Assigning the page already in that slot does nothing.
					UITabPage old = this[index];
					if (old != value)
					{
						// Runs while the old page is still in the list, so Count does not yet
						// reflect the removal; the selection is made again once the new page is in.
						bool wasSelected = index == m_tabOwner.m_selectedIndex;
						// Clearing the selection first keeps OnRemoveTabPage from reselecting the
						// slot that is about to be replaced.
						if (wasSelected)
							m_tabOwner.m_selectedIndex = -1;
						m_tabOwner.OnRemoveTabPage(index, old);
						m_pages[index] = value;
						m_tabOwner.OnInsertTabPage(index, value);
						if (wasSelected)
							m_tabOwner.Select(index, false, true, false);
					}
				}
			}

			/// <summary>
			/// Returns the page's index after the append, which is Count - 1.
			/// </summary>
			int IList.Add(object value)
			{
				Add((UITabPage)value);
				return IndexOf((UITabPage)value);
			}

			bool IList.Contains(object value)
			{
				return Contains((UITabPage)value);
			}

			int IList.IndexOf(object value)
			{
				return IndexOf((UITabPage)value);
			}

			void IList.Insert(int index, object value)
			{
				Insert(index, (UITabPage)value);
			}

			void IList.Remove(object value)
			{
				Remove((UITabPage)value);
			}

			void ICollection.CopyTo(Array dest, int index)
			{
				m_pages.CopyTo(dest, index);
			}

			bool ICollection.IsSynchronized
			{
				get { return false; }
			}

			/// <summary>
			/// The collection itself serves as the lock object, and IsSynchronized reports false.
			/// </summary>
			object ICollection.SyncRoot
			{
				get { return this; }
			}

			bool IList.IsFixedSize
			{
				get { return false; }
			}

			object IList.this[int index]
			{
				get { return this[index]; }
				set { this[index] = (UITabPage)value; }
			}

			#region IUISerializable Members

			/// <summary>
			/// Pages are read and written as child elements named TabPage; the writer is given the
			/// caller-supplied collection name.
			/// </summary>
			public void ReadXml(UIReader reader)
			{
				reader.ReadCollection(this, "TabPage", null);
			}

			public void WriteXml(UIWriter writer, string name)
			{
				writer.WriteCollection(this, name, "TabPage", false);
			}

			#endregion
		}
	}
}

using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.CompilerServices;
#if IPHONE
using MonoTouch.UIKit;
#endif
#if ANDROID
using Android.OS;
using Android.Graphics;
#endif

namespace Renvaren.UIElements
{
	#region UIPagePanel

	/// <summary>
	/// Provides swipping between child items.
	/// </summary>
	/// <seealso cref="UIElement"/>   
	/// <seealso cref="UIPanel"/>   
	[ToolboxItem(false)]
	[Browsable(false)]
	[DesignerCategory("Code")]
#if DESIGN
	[EditorAppearance(EditorAppearanceFlags.GridCategorySetup)]
	[EditorAppearance(EditorAppearanceFlags.GridLayout)]
	[EditorAppearance(EditorAppearanceFlags.GridSelection)]
    [ToolboxData("<{0}:UIPagePanel runat=server></{0}:UIPagePanel>")]
    [EditorTemplate("* $NewPagePanel", Text = ResDescription.UITemplate_NewUIPagePanel)]
#endif
	public class UIPagePanel : UIPanel
	{
		#region Fields
		System.Windows.Forms.Orientation m_orientation;
		int m_selectedPageIndex;
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UIPagePanel"/> class.
		/// </summary>
		public UIPagePanel()
		{
			m_allowedScrollDirection = ScrollDirection.Horizontal;
            ScrollBarsMode = ScrollBarsMode.Default;
            SnapMode = ScrollSnapMode.SnapToPage;
            ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Horizontal;
        }

		public UIPagePanel(UIScrollView src) : base(src)
		{
            m_allowedScrollDirection = ScrollDirection.Horizontal;
            ScrollBarsMode = ScrollBarsMode.Default;
            SnapMode = ScrollSnapMode.SnapToPage;
            ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Horizontal;
        }

		protected override bool ShouldSerializeAllowedScrollDirection()
		{
			return m_allowedScrollDirection != ScrollDirection.Horizontal;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the orientation of the <see cref="UIPagePanel"/>, i.e., horizontal or vertical one.
		/// </summary>
		[DefaultValue(System.Windows.Forms.Orientation.Horizontal)]
		[Category("Behaviour")]
		[Description("Sets the orientation of the UIPagePanel, i.e., horizontal or vertical one.")]
		[NotifyParentProperty(true)]
		public System.Windows.Forms.Orientation Orientation
		{
			get { return m_orientation; }
			set
			{
				if (m_orientation != value)
				{
					SetFlags(ElementInternalFlags.RearrangePanel, true);
					m_orientation = value;
					if (m_orientation == System.Windows.Forms.Orientation.Horizontal)
					{
						Padding = new Thickness(5, 5, 5, 12);
                        m_allowedScrollDirection = ScrollDirection.Horizontal;
                        ScrollBarsVisibility = ScrollBars.Horizontal;
					}
					else
					{
						Padding = new Thickness(5, 5, 12, 5);
                        m_allowedScrollDirection = ScrollDirection.Vertical;
                        ScrollBarsVisibility = ScrollBars.Vertical;
					}

					if (Children.Count > 0)
					{
						foreach (UIElement item in Children)
						{
							SetDefaultChildBehavior(item);
						}
					}
					SilentScrollPositionChange(Point.Empty);
					Rearrange();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PageCount
		{
			get { return Children.Count + (AllowNewPage ? 1 : 0); }
		}

		/// <summary>
		/// Gets or sets the index of the currenly selected <see cref="UIElement"/>.
		/// </summary>
		/// <value>The selected index.</value>
		[XmlIgnore]
		[Browsable(false)]
		[Category("Behaviour")]
		[DefaultValue(0)]
		[Description("Sets the index of the currenly selected UIElement.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		public int SelectedPageIndex
		{
			get { return m_selectedPageIndex; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentException("SelectedPageIndex must be 0 or higher.");
				}
				if (value >= PageCount)
				{
					throw new ArgumentException("SelectedPageIndex must be less then PageCount.");
				}

				SelectPage(value, 0);
			}
		}

		/// <summary>
		/// Gets the currently selected <see cref="UIElement"/>.
		/// </summary>
		/// <value>The selected page.</value>
		[Browsable(false)]
		[XmlIgnore]
		public UIElement SelectedPage
		{
			get
			{
				if (m_selectedPageIndex >= 0 && m_selectedPageIndex < Children.Count)
				{
					return Children[m_selectedPageIndex];
				}
				else
				{
					return null;
				}
			}
		}

		int ScrollPosToIndex()
		{
			int pageSize;
			if (m_orientation == System.Windows.Forms.Orientation.Horizontal)
			{
				pageSize = ContentRectangle.Width;
				if (pageSize <= 0)
					return 0;

				return ScrollPosition.X / pageSize;
			}
			else
			{
				pageSize = ContentRectangle.Height;
				if (pageSize <= 0)
					return 0;

				return ScrollPosition.Y / pageSize;
			}
		}
		#endregion
	
		#region Show/Hide Pages
		
		bool AllowNewPage
		{
			get { return bAllowNewPage; }
			set { bAllowNewPage = value; }
		}
		
		bool bAllowNewPage; 

		/// <summary>
		/// Shows the next page.
		/// </summary>
		public bool ShowNextPage()
		{
			return AnimatePageExchange(1, 300);
		}

		/// <summary>
		/// Shows the next page.
		/// </summary>
		public bool ShowNextPage(int animationDelay)
		{
			return AnimatePageExchange(1, animationDelay);
		}

		/// <summary>
		/// Shows the previous page.
		/// </summary>
		public bool ShowPreviousPage()
		{
			return AnimatePageExchange(-1, 300);
		}

		/// <summary>
		/// Shows the previous page.
		/// </summary>
		public bool ShowPreviousPage(int animationDelay)
		{
			return AnimatePageExchange(-1, animationDelay);
		}

		/// <summary>
		/// Shows the page.
		/// </summary>
		/// <param name="pageIndex">Index of the page.</param>
		public bool ShowPage(int pageIndex)
		{
			int iMoveOffset = pageIndex - SelectedPageIndex;
			return AnimatePageExchange(iMoveOffset, 300);
		}

		/// <summary>
		/// Shows the page.
		/// </summary>
		/// <param name="pageIndex">Index of the page.</param>
		public bool ShowPage(int pageIndex, int animationDelay)
		{
			int iMoveOffset = pageIndex - SelectedPageIndex;
			return AnimatePageExchange(iMoveOffset, animationDelay);
		}

		void SelectPage(int pageIndex, int animationDelay)
		{
			Point scrollPos = ScrollPosition;
			if (m_orientation == System.Windows.Forms.Orientation.Horizontal)
			{
                int w = ContentRectangle.Width;
                scrollPos.X = pageIndex * w;
			}
			else
            {
                int h = ContentRectangle.Height;
                scrollPos.Y = pageIndex * h;
			}

			SetScrollPosition(scrollPos, animationDelay);
			int iOldPageIndex = m_selectedPageIndex;
			m_selectedPageIndex = pageIndex;
			if (iOldPageIndex != pageIndex)
			{
				OnSelectedPageIndexChanged(new SelectedIndexChangedEventArgs(pageIndex, iOldPageIndex, ChangeAction.None));
			}
		}

		/// <summary>
		/// Animates the page exchange.
		/// </summary>
		/// <param name="iMoveOffset">The move offset.</param>
		/// <param name="animationDelay">The animation delay.</param>
		bool AnimatePageExchange(int iMoveOffset, int animationDelay)
		{
			int iOldPageIndex = SelectedPageIndex;
			int iNewPageIndex = iOldPageIndex + iMoveOffset;

			if (iNewPageIndex < 0 || iNewPageIndex >= PageCount || iOldPageIndex == iNewPageIndex)
			{
				return false;
			}
			HideAutoScrollers();
			ElementContainer.Update();

			SelectPage(iNewPageIndex, animationDelay);
			return true;
		}

		internal bool EnsureVisiblePanel(UIElement children)
		{
			int idx = Children.IndexOf(children);
			if (idx >= 0 && idx != m_selectedPageIndex)
			{
				SelectPage(idx, 0);
				return true;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Is called when the control is added to the panel of the collection of child controls.
		/// </summary>
		/// <param name="e">A <see cref="UIElementIndexEventArgs"/> that contains the event data.</param>
		internal protected override void OnControlAdded(UIElementEventArgs e)
		{
			base.OnControlAdded(e);

			if (((UIElementIndexEventArgs)e).Index <= SelectedPageIndex && SelectedPageIndex < (PageCount - 1))
			{
				SelectedPageIndex += 1;
			}
		}

		/// <summary>
		/// Is called when the control is removed from the panel of the collection of child controls.
		/// </summary>
		/// <param name="e">A <see cref="UIElementIndexEventArgs"/> that contains the event data.</param>
		internal protected override void OnControlRemoved(UIElementEventArgs e)
		{
			base.OnControlRemoved(e);

			if (m_isDisposed)
			{
				m_selectedPageIndex = 0;
				return;
			}
			if (PageCount == 0)
			{
				m_selectedPageIndex = 0;
				return;
			}

			if (((UIElementIndexEventArgs)e).Index < SelectedPageIndex && SelectedPageIndex > 0)
			{
				SelectedPageIndex -= 1;
			}

			if (SelectedPageIndex >= PageCount)
			{
				if (PageCount > 0)
				{
					SelectedPageIndex = PageCount - 1;
				}
				else
				{
					SelectedPageIndex = 0;
				}
			}
		}

		/// <summary>
		/// Is called when the "new" panel of the collection of child controls is index has changed.
		/// </summary>
		/// <param name="e">A <see cref="UIElementIndexEventArgs"/> that contains the event data.</param>
		internal protected virtual void OnChildIndexChanged(UIElementIndexEventArgs e)
		{

			int iOldIndex = e.Index;
			int iNewIndex = Children.GetChildIndex(e.Element);

			if (iOldIndex < SelectedPageIndex && iNewIndex >= SelectedPageIndex)
			{
				if (SelectedPageIndex > 0)
				{
					SelectedPageIndex -= 1;
				}
			}
			else if (iOldIndex > SelectedPageIndex && iNewIndex <= SelectedPageIndex)
			{
				if (SelectedPageIndex < (PageCount - 1))
				{
					SelectedPageIndex += 1;
				}
			}
			else
			{
				if (iOldIndex == SelectedPageIndex && iNewIndex < SelectedPageIndex)
				{
					SelectedPageIndex = iNewIndex;
				}
				else if (iOldIndex == SelectedPageIndex && iNewIndex > SelectedPageIndex)
				{
					SelectedPageIndex = iNewIndex;
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="Renvaren.UIElements.UIScrollView.TouchScroll"/> event.
		/// </summary>
		/// <param name="e">A <see cref="Renvaren.UIElements.UIScrollEventArgs"/> that contains event data.</param>
		internal protected override void OnTouchScroll(UIScrollEventArgs e)
		{
			base.OnTouchScroll(e);

			if (e.Type == ScrollType.End || e.Type == ScrollType.None)
			{
				int iSelectedPageIndex = m_selectedPageIndex;
				m_selectedPageIndex = ScrollPosToIndex();

				if (iSelectedPageIndex != m_selectedPageIndex)
				{
					if (m_selectedPageIndex >= 0 && m_selectedPageIndex < Children.Count)
					{
						UIElement child =Children[m_selectedPageIndex];
						if (child is UIPanel )
						{
							child.SelectNextControl(null, true, true, true, false,false);
						}
						else
						{
							child.Focus();
						}
					}

					OnSelectedPageIndexChanged(new SelectedIndexChangedEventArgs(m_selectedPageIndex, iSelectedPageIndex, ChangeAction.None));
				}
			}
		}
		protected override void OnScrollPropertyChanged()
		{
			base.OnScrollPropertyChanged ();
			SelectPage (m_selectedPageIndex, 0);
		}
		/// <summary>
		/// Selects the next <see cref="UIElement"/> in the derived panel, e.g. <see cref="UIPagePanel"/>.
		/// </summary>
		/// <param name="ctl">The <see cref="UIElement"/> that starts the search.</param>
		/// <param name="forward">If true , selects the next <see cref="UIElement"/>; if false, selects the previous one.</param>
		/// <param name="tabStopOnly">If true, the <see cref="UIElement"/> has to have a TabStop property set to true, in order to be selected.</param>
		/// <param name="nested">If true, the search continues in nested containers.</param>
		/// <param name="wrap">If true, that the search should be continued at the beginning or the end of the panel.</param>
		/// <returns>True if the next element was successfully found, otherwise false.</returns>
		public override bool SelectNextControl(UIElement ctl, bool forward, bool tabStopOnly, bool nested, bool wrap, bool allowOutsideControls)
		{
			if (m_isDisposed) return false;

			UIElement page = SelectedPage;
			if (page != null && (ctl != page))
			{
				return page.SelectNextControl(ctl, forward, tabStopOnly, nested, wrap, allowOutsideControls);
			}

			if (m_parent != null)
			{
				return m_parent.SelectNextControl(this, forward, tabStopOnly, nested, wrap, allowOutsideControls);
			}
			if (this.m_control != null)
			{
				if (allowOutsideControls)
				{
					Control parent = m_control.Parent;
					if (parent != null && parent.SelectNextControl(m_control, forward, tabStopOnly, nested, wrap))
					{
						return true;
					}
				}
				if (wrap && m_control.m_elementCtrl is UIPanel && (m_control.m_elementCtrl as UIPanel).SelectNextControl(null, forward, tabStopOnly, nested, false,false))
				{
					return true;
				}
			}
			return false;
		}

		internal override void SetDefaultChildBehavior(UIElement element)
		{
			element.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
		}

		internal override void InitChildLayout(UIElement element)
		{
			element.m_layout = ElementLayout.Empty;
		}

		protected internal override Rectangle GetElementArea(UIElement ctrl)
		{
			if (!IsScroller(ctrl))
			{
				int idx = Children.IndexOf(ctrl);
                if (idx >= 0)
                {
                    Rectangle r = ContentRectangle;
                    if (Orientation == System.Windows.Forms.Orientation.Vertical)
                        r.Y += idx * r.Height;
                    else
                        r.X += idx * r.Width;
                    return r;
                }
				return Rectangle.Empty; // position unknown
			}
			return base.GetElementArea(ctrl);
		}

		internal override bool ChildPositionChanged(UIElement ctrl)
		{
			return false; // keep manually changed position
		}

		/// <summary>
		/// Lays out the pages one after another and returns the total content size.
		/// </summary>
		protected override Size OnRearrange(Size contentSize)
		{
			if (Children == null || Children.Count == 0)
				return Size.Empty;

			Rectangle rcEntry = Rectangle.Empty;
			contentSize = ContentRectangle.Size;
			rcEntry.Size = contentSize;

			if (Orientation == System.Windows.Forms.Orientation.Vertical)
			{
				foreach (UIElement element in Children)
				{
					element.RecalculateBounds(rcEntry, false);
					rcEntry.Y += contentSize.Height;
				}
				contentSize.Height = contentSize.Height * (Children.Count + (AllowNewPage ? 1 : 0));
			}
			else
			{
				foreach (UIElement element in Children)
				{
					element.RecalculateBounds(rcEntry, false);
					rcEntry.X += contentSize.Width;
				}
				contentSize.Width = contentSize.Width * (Children.Count + (AllowNewPage ? 1 : 0));
			}

			return contentSize;
		}

        protected override bool ShouldSerializeScrollBarsVisibility()
        {
            return ScrollBarsVisibility != System.Windows.Forms.ScrollBars.Horizontal;
        }
        protected override bool ShouldSerializeScrollBarsMode()
        {
            return this.ScrollBarsMode != ScrollBarsMode.Default;
        }
        #region Events

        /// <summary>
        /// Occurs when the <see cref="SelectedPageIndex"/> property has changed.
        /// </summary>
        [Category("Action")]
		[Description("Occurs when the SelectedPageIndex property value has changed.")]
		public event SelectedIndexChangedEventHandler SelectedPageIndexChanged;

		/// <summary>
		/// Raises the <see cref="SelectedPageIndexChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SelectedIndexChangedEventArgs"/> that contains the event data.</param>
		protected virtual void OnSelectedPageIndexChanged(SelectedIndexChangedEventArgs e)
		{
			if (SelectedPageIndexChanged != null)
				SelectedPageIndexChanged(this, e);
		}

        #endregion

        /// <summary>
        /// Sets the default appearance and padding.
        /// </summary>
        /// <param name="p">appearance definition</param>
        internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
        {
            base.SetDefaultAppearance(p, style);
            Padding = new Thickness(5, 5, 5, 12);
        }
    }
    #endregion
}

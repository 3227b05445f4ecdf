/*
 * A scrollable container element that owns a lazily created child collection, lays the children
 * out and sizes its scroll document to fit them. Changes to enablement, visibility, font, theme,
 * scaling, templates and data context are pushed down to the children. Resizes, added or removed
 * children and layout updates all lead to RearrangeElements, which measures the children through
 * OnRearrange and then sizes the document in grid cells through SetPanelSize. The RearrangePanel
 * flag marks a pending rearrangement, IsRearranging blocks reentry, and m_childrenArea caches the
 * layout area until size or layout changes. Mouse down hit-tests for an enabled child and keeps it
 * in m_activeChild, so that the following move, click and up events go to that child until mouse
 * up clears it.
 */
using System;
using System.Drawing;
using Renvaren.UIElements.Controls;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	public class UIPanel : UIScrollView
	{
		/// <summary>
		/// Created on first read of Children. Members that must not allocate it check this field
		/// for null instead.
		/// </summary>
		UIElement.UIElementCollection m_children;
		/// <summary>
		/// Child picked at mouse down to receive the following move, click and up events. It is
		/// cleared at the next mouse down, after mouse up and on dispose.
		/// </summary>
		UIElement m_activeChild;
		/// <summary>
		/// Content size last passed to OnRearrange. A parent's OnRearrange compares it with its own
		/// area to decide whether this panel's cached auto-size is stale.
		/// </summary>
		internal Size m_lastUsedContentArea = Size.Empty;
		/// <summary>
		/// Cache behind ChildrenArea. A zero width means it must be recomputed. Resize, layout
		/// change, minimum size change and each rearrange pass clear it.
		/// </summary>
		Size m_childrenArea = Size.Empty;

		public UIPanel()
		{
			m_allowedScrollDirection = ScrollDirection.BothSingle;
			// Marks the panel for rearrangement, so the first layout update or desired-size query
			// lays out the children.
			SetFlags( ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RearrangePanel);
		}

		public UIPanel(UIScrollView src)
			: base(src)
		{
			m_allowedScrollDirection = ScrollDirection.BothSingle;
			SetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RearrangePanel);
		}

		internal override ElementInternalFlags DefaultFlags()
		{
            // New panels clip their content and take part in tab navigation.
            return ElementInternalFlags.ClipContent | ElementInternalFlags.IsTabStop;
		}

		protected override void Dispose(bool disposing)
		{
			// Set before the children are cleared. Any OnControlRemoved raised during the clear
			// then sees m_isDisposed and only notifies, skipping the rearrange.
			m_isDisposed = true;
			m_activeChild = null;

			if (m_children != null)
			{
				m_children.DisposeAndClear();
				m_children = null;
			}

			base.Dispose(disposing);
		}
		#region Serialization

		protected override bool ShouldSerializeAllowedScrollDirection()
		{
			// Serialized only when the value differs from the BothSingle default that the
			// constructors and ResetAllowedScrollDirection use.
			return (m_allowedScrollDirection != ScrollDirection.BothSingle);
		}

		public override void ResetAllowedScrollDirection()
		{
			AllowedScrollDirection = ScrollDirection.BothSingle;
		}

		#endregion
		#region Scaling

		#region Setting controls container

		internal override void  SetContainer(Renvaren.UIElements.Controls.UIElementControl control, UIControl parent)
		{
			base.SetContainer(control, parent);

			if (m_children != null)
			{
				// Children get the same host control, with this panel as their parent. Nothing is
				// done when the collection was never created.
				m_children.SetContainer(control, this);
			}
		}

		#endregion
		#region Scalable symantics

		/// <summary>
		/// When a derived panel returns false, scaling resizes the panel but not its children.
		/// </summary>
		protected virtual bool ScaleChildren
		{
			get
			{
				return true;
			}
		}

		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale(includedFactor, excludedFactor);
			ScaleChildElements(includedFactor, excludedFactor);
		}

		void ScaleChildElements(SizeF includedFactor, SizeF excludedFactor)
		{
			if (m_children != null && ScaleChildren)
			{
				m_children.Scale(includedFactor, excludedFactor);
			}
			// Scaling makes the cached auto-size invalid. Rearranging happens only if one is
			// already pending.
			ResetFlags(ElementInternalFlags.ValidAutoSize);
			if (HasFlags(ElementInternalFlags.RearrangePanel))
				Rearrange(false);
		}

		#endregion

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			if (ElementContainer != null)
				ElementContainer.PaintLocked = true;
			base.OnFontChanged(fontOwner, font);

			if (m_children != null)
			{
				m_children.OnFontChanged(fontOwner, font);
			}

			if (ElementContainer != null)
			{
				ElementContainer.PaintLocked = false;
				if (!IsLayoutSuspended)
				{
					if (HasFlags(ElementInternalFlags.RearrangePanel))
						Rearrange(false);
					Invalidate();
				}
			}
		}

		#endregion

		#region Layout

		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(200, 200);
			}
		}

		/// <summary>
		/// When a rearrangement is pending, the desired size is what OnRearrange returns for the
		/// bounds the children need. This call also moves the children as a side effect. Otherwise
		/// it is the current document size.
		/// </summary>
		protected override Size OnCalculateDesiredContentSize()
		{
			if (HasFlags(ElementInternalFlags.RearrangePanel))
			{	//not optimal
				Size szChildren = CalculateChildrenBounds();
				Size result = OnRearrange(szChildren);
				m_lastUsedContentArea = szChildren;
				return result;
			}
			return DocumentSize;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIElement.UIElementCollection Children
		{
			// Reading this property creates the collection through CreateElementCollection if it
			// doesn't exist yet.
			get
			{
				if (m_children == null)
				{
					m_children = CreateElementCollection();
				}
				return m_children;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasChildren
		{
			get
			{
				// Reads the field, so it never creates the collection.
				return (m_children != null && m_children.Count > 0);
			}
		}

		/// <summary>
		/// Searches recursively. A nested panel counts only through its own descendants, never
		/// through its own IsFocusable, so a child panel with no children adds nothing.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFocusableChild
		{
			get
			{
				if (m_children != null)
				{
					foreach (UIElement child in m_children)
					{
						UIPanel panel = child as UIPanel;
						if (panel != null)
						{
							if (panel.HasFocusableChild)
								return true;
						}
						else
						{
							if (child.IsFocusable)
								return true;
						}
					}
				}
				return false;
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool HasActiveChild
		{
			get
			{
				// A non-panel descendant counts as active when none of these flags is set in its
				// raw private flags. A nested panel's own flags are not checked; only its children
				// are.
				const ElementInternalFlags disabledHidden =	ElementInternalFlags.Hidden
																| ElementInternalFlags.Disabled | ElementInternalFlags.TransparentMouse
																| ElementInternalFlags.HideInPanel
																| ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden;
				if (m_children != null)
				{
					foreach (UIElement child in m_children)
					{
						UIPanel panel = child as UIPanel;
						if (panel != null)
						{
							if (panel.HasActiveChild)
								return true;
						}
						else
						{
							ElementInternalFlags flags = child.m_privateFlags;

							if ((flags & disabledHidden) == 0)
								return true;
						}
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Each direct child's ParentDisabled flag is made to mirror this panel's Enabled, and then
		/// the child's handler runs. Nested panels pass the change further down the same way.
		/// </summary>
		protected internal override void OnEnabledChanged()
		{
			if (m_children != null)
			{
				bool enabled = Enabled;
				foreach (UIElement child in m_children)
				{
					if (enabled) 
						child.ResetFlags(ElementInternalFlags.ParentDisabled);
					else
						child.SetFlags(ElementInternalFlags.ParentDisabled);
					child.OnEnabledChanged();
				}
			}
		}

		/// <summary>
		/// Children get ParentHidden and their own notification before this panel's base handler
		/// runs.
		/// </summary>
		protected internal override void OnVisibleChanged(EventArgs e)
		{
			if (m_children != null)
			{
				bool visible = Visible;
				foreach (UIElement child in m_children)
				{
					if (visible)
						child.ResetFlags(ElementInternalFlags.ParentHidden);
					else
						child.SetFlags(ElementInternalFlags.ParentHidden);
					child.OnVisibleChanged(e);
				}
			}
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Only sets or clears ParentHidden on the direct children. No change handlers are raised.
		/// </summary>
		internal void ShowChildren(bool bShow)
		{
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					if (bShow)
						child.ResetFlags(ElementInternalFlags.ParentHidden);
					else
						child.SetFlags(ElementInternalFlags.ParentHidden);
				}
			}
		}
		/// <summary>
		/// Moves every child of src into this panel. Layout is suspended and the scroll position is
		/// reset to the origin during the move, then resumed without an immediate layout and
		/// rearranged once.
		/// </summary>
		public void MoveElements(UIPanel src)
		{
			if (src.HasChildren)
			{
                // Stack, uniform grid and grid panels place their own children. For any other
                // panel, each moved child keeps its old bounds as a fixed layout.
                bool restoreLayout = !(this is UIStackPanel) && !(this is UIUniformGrid) && !(this is UIGridPanel);
				ElementContainer.SuspendElementLayout();
				SilentScrollPositionChange(Point.Empty);
				// Always takes index 0, so the loop depends on each Add taking the element out of
				// src.
				while (src.Children.Count > 0)
				{
					UIElement el = src.Children[0];
					Rectangle originalBounds = el.Bounds;
					Children.Add(el);
					if (restoreLayout)
						el.Layout = new ElementLayout(originalBounds);
				}
				ElementContainer.ResumeElementLayout(false);
				Rearrange(false);
			}
		}
		/// <summary>
		/// Checks this panel, then all direct children, and only then searches nested panels
		/// depth-first. The first match wins; null means no match.
		/// </summary>
		public UIElement ElementByName(string name)
		{
			if (Name == name)
				return this;
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					if (child.Name == name)
						return child;
				}
				foreach (UIElement child in m_children)
				{
					if (child is UIPanel)
					{
						UIElement element = ((UIPanel)child).ElementByName(name);
						if (element != null)
							return element;
					}
				}
			}
			return null;
		}

		#region Grid size

		public void SetGridSize(Size sz)
		{
			// Each grid dimension is clamped to at least 1, because SetPanelSize divides by it.
			// The current document size is then re-applied on the new grid.
			if (sz.Width <= 0)
				sz.Width = 1;
			if (sz.Height <= 0)
				sz.Height = 1;
			m_gridSize = sz;
            SetPanelSize(DocumentSize);
		}

		internal bool SetPanelSize(Size size)
		{
			// Rounds up to whole cells. For example, width 250 on a grid width of 100 gives
			// (250+99)/100 = 3 columns. The SetDocument result tells RearrangeElements whether the
			// document changed.
			int cols = (size.Width + (m_gridSize.Width - 1)) / m_gridSize.Width;
			int rows = (size.Height + (m_gridSize.Height - 1)) / m_gridSize.Height;
			return SetDocument(rows, cols, m_gridSize.Height, m_gridSize.Width);
		}

        internal override bool OnSaveAppearanceToTheme(Themes.UIStyle style)
        {
            if (m_children != null)
            {
                // Each child saves its appearance with a null style name before this panel saves
                // its own.
                foreach (UIElement child in m_children)
                    child.SaveAppearanceToTheme((string)null);
            }

            return base.OnSaveAppearanceToTheme(style);
        }

		#endregion

		public override void StopScroll()
		{
			// Returns at once when no scroller is active anywhere. The loop over the children also
			// stops as soon as none are left.
			if (Internals.TouchScrollHelper.NoActiveScrollers)
				return;
			base.StopScroll();
			if (m_children != null)
			{
                for (int i = 0; i < m_children.Count && !Internals.TouchScrollHelper.NoActiveScrollers; i++)
                {
					UIElement child = m_children[i];
					if (child is UIRollerPanel)
					{
						((UIRollerPanel)child).StopScroll();
					}
					else if(child is UIScrollView)
					{
						((UIScrollView)child).StopScroll();
					}
				}
			}
		}

		/// <summary>
		/// Main layout routine. It does nothing during its own run (reentry through child layout
		/// notifications) or while layout is suspended. It returns true only when it ran and the
		/// panel is not auto-sized.
		/// </summary>
		internal bool RearrangeElements(bool bInvalidateParent)
		{
            bool hasScrollBar = false;
			if (!HasFlags(ElementInternalFlags.IsRearranging) && !IsLayoutSuspended)
			{
				Rectangle physicalBounds = Bounds;
				Size szSize = Size.Empty;
				// Remembers whether an outer caller already held the lock, so this call doesn't
				// release it.
				bool bWasLocked = ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0);
				bool autoSize = AutoSize;
				SetFlags(ElementInternalFlags.IsRearranging);
				try
				{
					Size oldContentSize = Size.Empty;
					// Touch scrolling is stopped before the children are moved.
					StopScroll();
					// At most two passes. Resizing the document can show or hide a scroll bar,
					// which changes ContentSize, so a second pass lays out against the new area.
					for (int i = 0; i < 2; i++)
					{
						ScrollDirection touchScrollDir = ScrollDirection.None;
						// A second pass can only happen when scroll bars appear only as content
						// overflows.
						bool bScrollable = ScrollBarsMode == Renvaren.UIElements.ScrollBarsMode.OutOfContent;
						szSize = Size.Empty;
						m_childrenArea = Size.Empty;
						if (autoSize)
						{
							Size szChildren = CalculateChildrenBounds();
							szSize = OnRearrange(szChildren);
							m_lastUsedContentArea = szChildren;

						}
						else
						{
							// A fixed-size panel lays out against ChildrenArea and keeps the
							// document at least that large.
							Size szChildren = ChildrenArea;
                            oldContentSize = ContentSize;
							szSize = OnRearrange(szChildren);
							m_lastUsedContentArea = szChildren;
							if (szSize.Width < szChildren.Width)
								szSize.Width = szChildren.Width;
							if (szSize.Height < szChildren.Height)
								szSize.Height = szChildren.Height;
							// Touch scrolling is enabled on each axis where the result exceeds the
							// old content size. For example, old 200x200 and result 300x150 gives
							// Horizontal.
							if (szSize.Width > oldContentSize.Width)
							{
								if (szSize.Height > oldContentSize.Height)
									touchScrollDir = ScrollDirection.Both;
								else
									touchScrollDir = ScrollDirection.Horizontal;
							}
							else if (szSize.Height > oldContentSize.Height)
							{
								touchScrollDir = ScrollDirection.Vertical;
							}
						}
						// Keeps ProcessLayoutUpdate from reentering while the document size
						// changes.
						m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
						TouchScrollDirection = touchScrollDir;

						// Stops when the document didn't change, the panel auto-sizes, or scroll
						// bars can't change the area.
						if (!SetPanelSize(szSize) || autoSize || !bScrollable)
							break;
                        //horizontal scrollbar shall enable vertical scrollbar and vice versa
                        // or we just modified the scrolling area size
                        Size szAfterUpdate = ContentSize;
                        // If the content size is unchanged, the second pass would give the same
                        // result.
                        if (oldContentSize == szAfterUpdate)
                            break;
						oldContentSize = szAfterUpdate;
					}
				}
				catch (Exception)
				{
				}
				if (!bWasLocked)
					m_scrollViewFlags &= ~(ScrollViewFlags.LockLayoutUpdate);
                if (autoSize)
                {
                    // An auto-sized panel grows the measured content by its padding and largest
                    // border to get its outer size.
                    m_padding.Inflate(ref szSize, m_baseAppearance.MaxAvailableBorder);
                    Resize(szSize);
                }
                else
                    hasScrollBar = true;
				// Clearing RearrangePanel marks the pending rearrangement as done.
				ResetFlags(ElementInternalFlags.IsRearranging | ElementInternalFlags.RearrangePanel);
				// If the bounds changed, the parent repaints the union of the old and new bounds.
				// Stack panels repaint the parent's whole content. Otherwise only this panel is
				// invalidated.
				if (bInvalidateParent)
				{
					if (physicalBounds != Bounds && Parent != null)
					{
						Parent.InvalidateContent(Rectangle.Union(physicalBounds, Bounds));
					}
					else if (this is UIStackPanel && Parent != null)
					{
						Parent.InvalidateContent();
					}
					else
					{
						Invalidate();
					}
				}
			}
            return hasScrollBar;

		}

		protected virtual UIElement.UIElementCollection CreateElementCollection()
		{
			return new UIElement.UIElementCollection(this);
		}

		public void Rearrange()
		{
			Rearrange(true);
		}

		internal void Rearrange(bool invalidate)
		{
			RearrangeElements(invalidate);
		}

		/// <summary>
		/// Computed on demand as the content size, widened to DocumentMinSize on each axis. For
		/// example, content 150x300 with a minimum of 200x100 gives 200x300.
		/// </summary>
		internal Size ChildrenArea
		{
			get
			{
				if (m_childrenArea.Width == 0)
				{
					Size szMin = DocumentMinSize;
					m_childrenArea = ContentSize;
					if (m_childrenArea.Width < szMin.Width)
						m_childrenArea.Width = szMin.Width;
					if (m_childrenArea.Height < szMin.Height)
						m_childrenArea.Height = szMin.Height;
				}
				return m_childrenArea;
			}
		}

		protected override void OnDocumentMinSizeChanged()
		{
			// The cached area depends on the minimum size, so it is dropped before rearranging.
			m_childrenArea = Size.Empty;
			Rearrange();
		}

		protected override void OnLayoutChanged(EventArgs e)
		{
			// Layout changes made by this panel's own rearrangement are ignored, so the cache
			// isn't cleared in the middle of a pass.
			if (!HasFlags(ElementInternalFlags.IsRearranging))
			{
				base.OnLayoutChanged(e);
				m_childrenArea = Size.Empty;
			}
		}

		public void ResizeToDesiredSize()
		{
			Resize(DesiredSize);
		}

		/// <summary>
		/// Acts on the element's own ancestors, not necessarily this panel. Each panel up the chain
		/// scrolls to show the rectangle, which is then translated into the next parent's
		/// coordinates. The walk stops before a page panel. An option view parent handles the
		/// request itself. Returns true if any panel in the chain reported that it scrolled.
		/// </summary>
		public bool EnsureVisible(UIElement children)
		{
			if (children == null)
				return false;
			UIElement parent = children.Parent;
			if (parent is UIOptionView)
				return ((UIOptionView)parent).EnsureVisible(children);

			Rectangle cell = children.Bounds;
			UIPanel panel = parent as UIPanel;
			bool bRet = false;
			while (panel != null)
			{
				if (panel is UIPagePanel)//ensure pagepanel is last part of the chain
					return bRet;
				if (panel.EnsureVisible(cell))
					bRet = true;
				panel.TransformToParent(ref cell);
				children = panel;
				panel = children.Parent as UIPanel;
			}
			return bRet;
		}

		#endregion

		#region Children Handling

		public override UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (Skip(p, skipValue))
				return null;

			// The point arrives in parent coordinates. Removing the bounds origin, border and
			// padding, then applying the scroll offset, gives document coordinates.
			Rectangle physBounds = Bounds;
			AddBorderAndPadding(ref physBounds);
			p.Offset(-physBounds.X, -physBounds.Y);
			p = ContentPointToDocumentPoint(p);

			UIElement elRet = GetChildAtPoint(p, skipValue);
			if (elRet != null)
				return elRet;

			// When no child is hit, a mouse-transparent panel lets the hit pass through.
			if ((m_privateFlags & ElementInternalFlags.TransparentMouse) != 0)
				return null;//this is not matched
			return this;
		}

		/// <summary>
		/// Expects a point in document coordinates. Points outside the document hit nothing.
		/// </summary>
		public UIElement GetChildAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (m_children != null)
			{
				int count = m_children.Count;
				if (count > 0)
				{
					UIElement ctrl;
					Size documentSize = DocumentSize;
					if (p.X >= 0 && p.Y >= 0 && p.X < documentSize.Width && p.Y < documentSize.Height)
					{
						// Children are tested from last to first, so the one added later wins
						// where children overlap.
						for (int i = (count - 1); i >= 0; i--)
						{
							ctrl = m_children[i];

							ctrl = ctrl.GetElementAtPoint(p, skipValue);
							if (ctrl != null)
								return ctrl; //we found matched element and the general condition could return at this point
						}
					}
				}
			}
			return null;
		}
		public UIElement GetChildAtPoint(Point pt)
		{
			return GetChildAtPoint(pt, GetElementAtPointSkip.Invisible);
		}

		internal bool ContainsChildren(UIElement children, bool bRecursive)
		{
			return GetChildrenParent(children, bRecursive) != null;
		}

		/// <summary>
		/// Returns the panel that directly holds the element. Direct children are checked before
		/// any recursion, and only panels are searched recursively.
		/// </summary>
		internal UIPanel GetChildrenParent(UIElement children, bool bRecursive)
		{
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					if (child == children)
						return this;
				}
				if (bRecursive)
				{
					foreach (UIElement child in m_children)
					{
						if( child is UIPanel	)
						{
							UIPanel parent = ((UIPanel)child).GetChildrenParent(children, true);
							if (parent != null)
								return parent;
						}
					}
				}
			}
			return null;
		}

		#endregion

		#region Drawing



		#region Fill background

		Color GetParentsFill( UIBrush thisBkgnd)
		{
			UIElement parent = Parent;
			while (parent != null)
			{
				UIBrush parentBkgnd = m_baseAppearance.Brush;

				if (parentBkgnd != null)
				{
					if (!parentBkgnd.BackColor.IsEmpty)
						return parentBkgnd.BackColor;
				}
				parent = parent.Parent;
			}
			// When no non-empty color is found, the color of the supplied brush is used.
			return thisBkgnd.BackColor;
		}

		#endregion

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// Only the children are drawn here, within rect.
			if (m_children != null && m_children.Count > 0)
				m_children.Draw(e, rect);
		}

		#region Template management

		internal override void OnRegisterAsTemplate(UIControl owner, bool bRegister)
		{
			base.OnRegisterAsTemplate(owner, bRegister);

			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					// Each child's AutoSizeMode flag is recorded and restored after its template
					// registration.
					bool wasAutoSize = (child.m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0;
					child.OnRegisterAsTemplate(this, bRegister);
					if (wasAutoSize)
						child.SetFlags(ElementInternalFlags.AutoSizeMode);
					else
						child.ResetFlags(ElementInternalFlags.AutoSizeMode);
				}
			}
		}

		internal virtual bool ChildPositionChanged(UIElement ctrl)
		{
			return false;
		}

		#endregion


		#region DrawObjects

		internal override void ResetChildrenDrawObject(Renvaren.UIElements.Internals.DrawObjects.Flags flags)
		{
			// Goes through Children, so this creates the collection if it was missing. The
			// children are reset before the panel itself.
			foreach (UIElement child in Children)
			{
				child.ResetActualDrawObjects(flags);
			}
            base.ResetActualDrawObjects(flags);
		}

		#endregion
		#endregion

		#region Live cycle

		protected internal override void OnLayoutResumed()
		{
			base.OnLayoutResumed();
			if (m_children != null)
			{
				for (int i = 0; i < m_children.Count; i++)
				{
					m_children[i].OnLayoutResumed();
				}
			}
		}


		#endregion

		#region Layout handling

		#region Util

		/// <summary>
		/// Scroll bars get the base class area. Every other child lays out in a rectangle at the
		/// origin with the size of ChildrenArea.
		/// </summary>
		protected internal override Rectangle GetElementArea(UIElement element)
		{
			if (IsScroller(element))
			{
				return base.GetElementArea(element);
			}
			else
			{
				Rectangle rect = Rectangle.Empty;
				rect.Size = ChildrenArea;
				return rect;
			}
		}

		/// <summary>
		/// Per axis, takes the largest non-stretched child size plus its leading margin. Left or
		/// Top adds the first margin, Right or Bottom adds the second, and Center adds none.
		/// Stretched children add nothing. For example, a left child of width 50 with margin 10 and
		/// a right child of width 80 with margin 5 give width 85. An axis left at zero takes the
		/// parent's content size or the host control's size, and finally 200.
		/// </summary>
		Size CalculateChildrenBounds()
		{
			Size size = Size.Empty;
			if (m_children != null && m_children.Count > 0)
			{

				foreach (UIElement child in m_children)
				{
					ElementLayout layout = child.Layout;
					if (layout.HorizontalAlignment != HAlignment.Stretch)
					{
						int newWidth = layout.Width;
						if (layout.HorizontalAlignment == HAlignment.Left)
							newWidth += layout.Margin.Left;
						else if (layout.HorizontalAlignment == HAlignment.Right)
							newWidth += layout.Margin.Right;
						if (size.Width < newWidth)
						{
							size.Width = newWidth;
						}
					}
					if (layout.VerticalAlignment != VAlignment.Stretch)
					{
						int newHeight = layout.Height;
						if (layout.VerticalAlignment == VAlignment.Top)
							newHeight += layout.Margin.Top;
						else if (layout.VerticalAlignment == VAlignment.Bottom)
							newHeight += layout.Margin.Bottom;
						if (size.Height < newHeight)
						{
							size.Height = newHeight;
						}
					}

				}
				if (size.Width == 0)
				{
					if (m_parent != null)
					{
						Size szParent = m_parent.ContentSize;
						size.Width = szParent.Width;
					}
					else if (m_control != null)
						size.Width = m_control.Width;
				}
				if (size.Height == 0)
				{
					if (m_parent != null)
						size.Height = m_parent.ContentSize.Height;
					else if (m_control != null)
						size.Height = m_control.Height;
				}
			}
			if (size.Width == 0)
				size.Width = 200;
			if (size.Height == 0)
				size.Height = 200;
			return size;
		}

		/// <summary>
		/// Places each child in contentSize and returns the extent used. Centered and stretched
		/// children count with their size, others with their far edge. If any child is centered or
		/// stretched, the result is at least contentSize. If it overflows, those children are
		/// placed again in the larger bounds, limited on axes that can't scroll. Only children not
		/// aligned left-top are moved again.
		/// </summary>
		protected virtual Size OnRearrange(Size contentSize)
		{
			if (m_children == null || m_children.Count == 0)
				return Size.Empty;
			Rectangle bounds = new Rectangle(0, 0, contentSize.Width, contentSize.Height);
			Size size = Size.Empty;
			int count = 0;
			foreach (UIElement child in m_children)
			{
				// A nested panel must re-measure its auto-size when the area offered to it
				// changed.
				if (child is UIPanel && ((UIPanel)child).m_lastUsedContentArea != contentSize)
					child.ResetFlags(ElementInternalFlags.ValidAutoSize);
				child.RecalculateBounds(bounds, false);
				Rectangle childBounds = child.Bounds;

                bool centerStretch = child.HorizontalAlignment == HAlignment.Center || child.HorizontalAlignment == HAlignment.Stretch;
                int width = centerStretch ? childBounds.Width : childBounds.Right;
				int height = child.VerticalAlignment == VAlignment.Center || child.VerticalAlignment == VAlignment.Stretch ? childBounds.Height : childBounds.Bottom;

				if (size.Height < height)
				{
					size.Height = height;
				}
				if (size.Width < width)
				{
					size.Width = width;
				}
				if (centerStretch)
					count++;
			}
			if (count > 0)
			{
				bool rearrange = false;
				if (size.Height > contentSize.Height)
					rearrange = true;
				else
					size.Height = contentSize.Height;
				if (size.Width > contentSize.Width)
					rearrange = true;
				else
					size.Width = contentSize.Width;
				if (rearrange)
				{
					bounds = new Rectangle(0, 0, size.Width, size.Height);
					if ((m_allowedScrollDirection & ScrollDirection.Horizontal) == 0 && bounds.Width > contentSize.Width)
						bounds.Width = contentSize.Width;
					if ((m_allowedScrollDirection & ScrollDirection.Vertical) == 0 && bounds.Height > contentSize.Height)
						bounds.Height = contentSize.Height;
					foreach (UIElement child in m_children)
					{
						if (child.HorizontalAlignment != HAlignment.Left || child.VerticalAlignment != VAlignment.Top)
							child.RecalculateBounds(bounds, false);
					}
				}
			}
			return size;
		}

		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			// A panel not stretched on either axis reports its current size. Otherwise it sums the
			// children's measurements through EstimateSize and keeps the current size on the axis
			// that is not stretched.
			if (HorizontalAlignment != HAlignment.Stretch && VerticalAlignment != VAlignment.Stretch)
			{
				return Size;
			}
			Size desiredSize = Size.Empty;
			Size hintSize;
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					hintSize = child.MeasureContentSize(gx, availableSize);
					child.Layout.EstimateSize(hintSize, ref desiredSize);
				}
			}

            if (HorizontalAlignment != HAlignment.Stretch)
            {
				Size size = Size;
                desiredSize.Width = size.Width;
            }
            else if (VerticalAlignment != VAlignment.Stretch)
            {
                desiredSize.Height = Size.Height;
            }

			return desiredSize;
		}

		internal override void ProcessLayoutUpdate()
		{
			// Does nothing while locked, for example during RearrangeElements. While layout is
			// suspended it only records that an update and a rearrangement are pending.
			if ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0)
				return;
			if (!IsLayoutSuspended)
			{
				bool wasLocked = ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0);
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
				SetFlags(ElementInternalFlags.RearrangePanel);

				SetFlags(ElementInternalFlags.IsUpdatingLayout, ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
				// OnLayoutUpdated runs with RearrangePanel set, so it always ends in a
				// rearrangement. Scroll indicators are refreshed afterwards.
				OnLayoutUpdated();
				ResetFlags(ElementInternalFlags.LayoutUpdated);
				UpdateScrollIndicators();
				if (!wasLocked)
					m_scrollViewFlags &= ~(ScrollViewFlags.LockLayoutUpdate);
				ResetFlags(ElementInternalFlags.IsUpdatingLayout);
			}
			else
				SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel);
		}

		/// <summary>
		/// Children update first, so their sizes are current when this panel rearranges.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			if (m_children != null)
			{
				m_children.OnLayoutUpdated();
			}
			if (HasFlags(ElementInternalFlags.RearrangePanel))
				Rearrange(false);

		}

		#endregion

		#region Overrideables


		protected override void OnResize(Size newCtrlSize)
		{
			// Cleared before the base handler runs, so the next ChildrenArea read sees the new
			// size. Rearranging is skipped for zero or negative sizes.
			m_childrenArea = Size.Empty;
			base.OnResize(newCtrlSize);
			if (newCtrlSize.Width > 0 && newCtrlSize.Height > 0)
				Rearrange();
		}

		#endregion

		#endregion

		#region Mouse handling

		internal UIElement MouseTargetedElement
		{
			get
			{
				return m_activeChild;
			}
		}

		internal override bool ProcessMouseDown(UIMouseEventArgs e)
		{
			// For a touch move, the gesture goes to this panel if it handles it, otherwise to the
			// touch-enabled element found for it, with the event retargeted.
			GestureDirection hasTouchMove = e.HasTouchMove;
			m_activeChild = null;
			if (hasTouchMove != GestureDirection.None)
			{
				if (IsTouchGestureEnabled(e, hasTouchMove))
					return base.ProcessMouseDown(e);

				UIElement activeel = Controls.UIElementControl.FindTouchEnabledElement(this, e, hasTouchMove);
				if (activeel == this)
					return base.ProcessMouseDown(e);

				if (activeel != null)
				{
					e.Set(activeel, true);
					return activeel.ProcessMouseDown(e);
				}
			}

			Point p = e.Location;
			Point relPos = Location;
			// e.Location is relative to this panel. Adding Location converts it to the parent
			// coordinates GetElementAtPoint expects.
			p.Offset(relPos.X, relPos.Y);
			m_activeChild = GetElementAtPoint(p, GetElementAtPointSkip.Invisible);
			if (m_activeChild != null && !IsScroller(m_activeChild))
			{
				// A disabled hit goes up to its nearest enabled ancestor. If that is this panel,
				// or the element isn't enabled and visible, the event stays here.
				while (m_activeChild != null && !m_activeChild.Enabled)
				{
					m_activeChild = m_activeChild.Parent;
				}

				if (m_activeChild != null)
				{
					if ((m_activeChild == this) || !m_activeChild.IsEnabledVisible)
						m_activeChild = null;
				}
				if (m_activeChild != null)
				{
					e.Set(m_activeChild, true);

					if (m_activeChild != null)
						return m_activeChild.ProcessMouseDown(e);
				}
			}

			return base.ProcessMouseDown(e);
		}

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
			{
				m_activeChild.OnMouseMove(e);
				return;
			}
			base.OnMouseMove(e);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
			{
				m_activeChild.OnClick(e);
				return;
			}
			base.OnClick(e);
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
			{
				m_activeChild.OnMouseUp(e);
			}
			else
				base.OnMouseUp(e);
			// The captured child is released after every mouse up.
			m_activeChild = null;
		}

		#endregion

		#region Theme managment
		internal override void OnSetTheme(Renvaren.UIElements.Themes.UITheme theme)
		{
			base.OnSetTheme(theme);
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
					child.OnSetTheme(theme);
			}
		}

		#endregion

		#region Not used/will not release (but kept for quarnin)

		/// <summary>
		/// Finds the first child whose area contains the clip. It descends into panels to prefer a
		/// nested element with a solid fill and adjusts location by the scroll position and view
		/// origin. If that first containing child has no solid fill, it returns null without trying
		/// later children.
		/// </summary>
		UIElement FullBkgndElement(ref Rectangle clip, ref Point location)
		{
			if (m_children != null)
			{
				Point rect = ScrollPosition;
				Point location2 = ContentLocation;
				rect.Offset(ViewOrigin.X, ViewOrigin.Y);
				location2.Offset(location.X - rect.X, location.Y - rect.Y);
				foreach (UIElement child in m_children)
				{
					if (child.ContainClip(ref clip, ref location2))
					{
						if (child is UIPanel)
						{
							Point panelLoc = location2;
							UIElement element = ((UIPanel)child).FullBkgndElement(ref clip, ref panelLoc);
							if (element != null && element.ActualDrawObjects.HasSolidFill)
							{
								location = panelLoc;
								return element;
							}
						}
						if (child.ActualDrawObjects.HasSolidFill)
						{
							location = location2;
							return child;
						}
						return null;
					}
				}
			}
			return null;
		}

		#endregion

		#region DataContext

		protected internal override void OnDataContextChanged(EventArgs e)
		{
			base.OnDataContextChanged(e);

			if (m_children != null)
			{
				object datacontext = DataContext;
				for (int i = 0; i < m_children.Count; i++)
				{
					UIControl child = m_children[i] as UIControl;
					// Only children whose DataContext equals this panel's are notified. Children
					// with a different value keep it and get no event.
					if (child != null && child.DataContext == datacontext)
					{
						child.OnDataContextChanged(e);
					}
				}
			}
		}

		#endregion

		#region Theme serialization

		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{

		}

		#endregion

		#region Focus management

        /// <summary>
        /// On a disposed panel it returns false. Otherwise it focuses the next child by tab index,
        /// or falls back to the base search when none is found.
        /// </summary>
        public override bool SelectNextControl(UIElement ctl, bool forward, bool tabStopOnly, bool nested, bool wrap, bool allowOutsideControls)
        {
			if (!m_isDisposed)
			{
                UIElement wc = Children.GetNextByTabIndex(ctl, forward, tabStopOnly, nested);
				if (wc != null)
				{
					wc.Focus();
					return true;
				}
            return base.SelectNextControl(ctl, forward, tabStopOnly, nested, wrap, allowOutsideControls);
        }
            return false;
        }

		#endregion

		#region Children virtuals

		internal virtual void SetDefaultChildBehavior(UIElement element)
		{
            // Auto-sized children may be moved and auto-sized. All others may be moved and
            // resized.
            element.SetLayoutBehavior(element.AutoSize ? LayoutBehaviorRules.MoveableAndAutoSizeable : LayoutBehaviorRules.MoveableAndSizeable);
		}

		internal virtual void InitChildLayout(UIElement element)
		{
		}

		#endregion

		#region Events

        #region Control collection handling events

        public event UIElementEventHandler ControlAdded;

        /// <summary>
        /// Stops scrolling and applies the default child behavior. The child inherits ParentHidden
        /// and ParentDisabled from this panel's state and is marked for rearrangement and bounds
        /// recalculation. An unscaled child of a scaled panel is scaled by the constant factor.
        /// Template children are registered. Otherwise the container is told, and the panel
        /// rearranges unless the container's layout is suspended. The event is raised last.
        /// </summary>
        protected internal virtual void OnControlAdded(UIElementIndexEventArgs e)
        {
            Controls.UIElementControl ctrl = ElementContainer;
            UIElement el = e.Element;
            ElementInternalFlags flags = GetFlags(ElementInternalFlags.Hidden | ElementInternalFlags.Disabled | ElementInternalFlags.IsScaled | ElementInternalFlags.HideInPanel | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden);

            ElementInternalFlags flagsReset = ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds;

            StopScroll();
            SetDefaultChildBehavior(el);

            if ((flags & ElementInternalFlags.HiddenMask) != 0)
                flagsReset |= ElementInternalFlags.ParentHidden;
            if ((flags & ElementInternalFlags.DisabledMask) != 0)
                flagsReset |= ElementInternalFlags.ParentDisabled;

            el.SetFlags(flagsReset, ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds | ElementInternalFlags.ValidAutoSize | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden);
            if ((flags & ElementInternalFlags.IsScaled) != 0 && !el.HasFlags(ElementInternalFlags.IsScaled))
                el.Scale(Renvaren.UIElements.Constants.ScaleFactor);

            if (el.IsTemplate || IsTemplate)
            {
                el.RegisterAsTemplate(this);
            }
            else
            {
                if (ctrl != null)
                {
                    ctrl.ElementAdded(el);
                    if (!ctrl.IsLayoutSuspended)
                        Rearrange();
                }
            }
            if (ControlAdded != null)
            {
                ControlAdded(this, e);
            }
        }

        public event UIElementEventHandler ControlRemoved;

        protected internal virtual void OnControlRemoved(UIElementIndexEventArgs e)
        {
            Controls.UIElementControl ctrl = ElementContainer;

            // A panel being disposed only notifies the container and handlers.
            if (m_isDisposed)
            {
                if (ctrl != null)
                    ctrl.ElementRemoved(this, e.Element);
                if (ControlRemoved != null)
                    ControlRemoved(this, e);
                return;
            }
            UIElement element = e.Element;
            StopScroll();
            // A child that is still alive loses its template and inherited flags and gets back the
            // plain movable and sizable behavior.
            if (element != null && !element.IsDisposed)
            {
                element.SetLayoutBehavior(LayoutBehaviorRules.MoveableAndSizeable);
                element.ResetFlags(ElementInternalFlags.Template | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden);
            }
            if (ctrl != null)
                ctrl.ElementRemoved(this, e.Element);

            SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds,
                ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);
            // Handlers run before the rearrangement the removal causes.
            if (ControlRemoved != null)
                ControlRemoved(this, e);
            if (ctrl != null && !ctrl.IsLayoutSuspended)
                Rearrange();
        }

        public event UIElementEventHandler ChildIndexChanged;

        protected internal virtual void OnChildIndexChanged(UIElementIndexEventArgs e)
        {
            // Scrolling stops, but a reorder doesn't trigger a rearrangement here.
            StopScroll();
            if (ChildIndexChanged != null)
                ChildIndexChanged(this, e);
        }
        #endregion

		#endregion
	}
}

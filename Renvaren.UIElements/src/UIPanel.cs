/*
 * Implements a scrollable container element that owns a lazily created collection of child
 * elements and lays them out inside its document area. Layout triggers such as resize, font
 * change, scaling, child add or remove and layout updates lead to Rearrange, which calls
 * RearrangeElements. RearrangeElements measures the children through OnRearrange, grows the result
 * to the client area and hands it to SetPanelSize, which turns pixels into grid rows and columns
 * for the scroll view. The RearrangePanel and IsRearranging flags mark pending work and block
 * reentry, and the cached m_clientArea is cleared whenever size or layout changes. Mouse input is
 * hit-tested down the child tree on mouse down, and the chosen child then receives move, click and
 * up events until mouse up clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;
using DrawObjects = Renvaren.UIElements.Internals.DrawObjects;

namespace Renvaren.UIElements
{
	#region class UIPanel

	/// <summary>
	/// Represents panel element.
	/// </summary>
	public class UIPanel : UIScrollView
	{
		#region Members

		/// <summary>
		/// Contains child elements.
		/// </summary>
		UIElementCollection m_children;

		/// <summary>
		/// Contains active element.
		/// </summary>
		UIElement m_activeChild = null;

		/// <summary>
		/// Contains cached area for child elements.
		/// </summary>
		Size m_clientArea = Size.Empty;

        #endregion


		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public UIPanel()
		{
			// Panels default to single-step scrolling in both directions;
			// ShouldSerializeAllowedScrollDirection and ResetAllowedScrollDirection treat this
			// same value as the default.
			m_allowedScrollDirection = ScrollDirection.BothSingle;
			// Marks a rearrange as pending and asks for one whenever a child's layout changes, so
			// the first layout pass measures the children.
			SetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RearrangePanel, true);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public UIPanel(UIScrollView src)
			: base(src)
		{
			// The same defaults are applied after the base copy, so any scroll direction copied
			// from src is replaced by BothSingle.
			m_allowedScrollDirection = ScrollDirection.BothSingle;
			SetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RearrangePanel, true);
		}
		#endregion


		#region Rendering

		internal override ElementInternalFlags DefaultFlags()
		{
			// Panels clip their children to their bounds and take part in tab navigation by
			// default.
			return ElementInternalFlags.ClipContent | ElementInternalFlags.IsTabStop;
		}
		#endregion


		#region Model

		/// <summary>
		/// Releases the resources used by the UIPanel.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The disposed flag is set before the children are cleared, so OnControlRemoved, if
			// raised while the collection empties, takes its short path: it only notifies the
			// container and ControlRemoved handlers and does not rearrange.
			m_isDisposed = true;
			m_activeChild = null;
			if (m_children != null)
			{
				m_children.DisposeAndClear();
				// Dropping the reference lets Children build a fresh empty collection on a later
				// access.
				m_children = null;
			}

			base.Dispose(disposing);
		}
		#endregion

		#region InfinityScroll
		protected override bool ShouldSerializeAllowedScrollDirection()
		{
			// Only a non-default direction is written by the designer serializer; BothSingle
			// matches what the constructors set.
			return (m_allowedScrollDirection != ScrollDirection.BothSingle);
		}

		/// <summary>
		/// Resets to default value.
		/// </summary>
		public override void ResetAllowedScrollDirection()
		{
			AllowedScrollDirection = ScrollDirection.BothSingle;
		}
		#endregion

		#region Virtualization

		internal override void SetContainer(UIElementControl control, UIControl parent)
		{
			// After the panel itself is rebound, its children are rebound to the same control with
			// this panel as their parent, so the whole subtree follows the panel.
			base.SetContainer(control, parent);

			if (m_children != null)
			{
				m_children.SetContainer(control, this);
			}
		}

		#endregion

		#region Scaling

		/// <summary>
		/// Child should scaled in panel scale.
		/// </summary>
		/// <value></value>
		protected virtual bool ScaleChildren
		{
			get
			{
				// Subclasses can return false to keep child sizes fixed when the panel itself is
				// scaled.
				return true;
			}
		}

		/// <summary>
		/// Scales the element and all child elements.
		/// </summary>
		/// <param name="includedFactor"></param>
		/// <param name="excludedFactor"></param>
		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale(includedFactor, excludedFactor);
			// scale children
			ScaleChildElements(includedFactor, excludedFactor);
		}

		void ScaleChildElements(SizeF includedFactor, SizeF excludedFactor)
		{
			// Children are scaled first, so the rearrange below measures them at their new size.
			// Clearing ValidAutoSize forces a fresh auto-size calculation.
			if (m_children != null && ScaleChildren)
				m_children.Scale(includedFactor, excludedFactor);
			//invalide pending rearrange if scaling
			SetFlags(ElementInternalFlags.ValidAutoSize, false);
			// The rearrange runs only when one was already pending.
			if (HasFlags(ElementInternalFlags.RearrangePanel))
				Rearrange(false);
		}
		#endregion

		#region Events

		/// <summary>
		/// Override. Handles OnFontChanged event and changes Font of all children controls.
		/// </summary>
		/// <param name="fontOwner"></param>
		/// <param name="font"></param>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			// Painting is locked while the font spreads through this panel and every child, so the
			// in-between states with mixed fonts are not drawn.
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
				// While layout is suspended, the rearrange and repaint are left for later.
				// Otherwise a pending rearrange runs before the invalidate, so the repaint shows
				// the new layout.
				if (!IsLayoutSuspended)
				{
					if (HasFlags(ElementInternalFlags.RearrangePanel))
						Rearrange(false);
					Invalidate();
				}
			}
		}
		#endregion

		#region AutoSize

		/// <summary>
		/// Gets default element size of element based in its behavior. ElementLayout.Size may be set to Size.Empty, what means that element will use some default size.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get
			{
				// 200 by 200 pixels, the same fallback that CalculateChildrenBounds uses for an
				// axis with no fixed-size child.
				return new Size(200, 200);
			}
		}

		/// <summary>
		/// Calculates DesiredContentSize of this element.
		/// </summary>
		/// <returns>Calculated DesiredContentSize</returns>
		protected override Size OnCalculateDesiredContentSize()
		{
			// With a rearrange pending, the desired size is measured from the children. For
			// example, a left-aligned child 120 wide with a left margin of 10 gives a width of
			// 130, and an empty panel gives 200 by 200. Otherwise the current document size is
			// returned.
			if (HasFlags(ElementInternalFlags.RearrangePanel))
			{
				Size sz = CalculateChildrenBounds();
				return OnRearrange(sz);
			}
			return DocumentSize;
		}
		#endregion

		#region AssoveButtonScrollPanel

		/// <summary>
		/// Gets collection of child elements of this panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIElementCollection Children
		{
			get
			{
				// The collection is created on first access, so reading Children on a panel with
				// no children allocates one. Internal code tests m_children for null to avoid
				// that.
				if (m_children == null)
					m_children = CreateElementCollection();
				return m_children;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the UIPanel contains any embedded elements.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasChildren
		{
			// Unlike Children, this never creates the collection.
			get { return ((m_children != null) && (m_children.Count > 0)); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasFocusableChild
		{
			// Nested panels are searched recursively and count only through their own children,
			// never through their own IsFocusable. Any other child counts if it is focusable, and
			// the search stops at the first match.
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

		protected internal override void OnEnabledChanged()
		{
			if (m_children != null)
			{
				// Each child gets ParentDisabled set when this panel is disabled and cleared when
				// it is enabled, then passes the change on to its own subtree. The base handler is
				// not called here.
				bool parentEnabled = Enabled;
				foreach (UIElement child in m_children)
				{
					child.SetFlags(ElementInternalFlags.ParentDisabled, !parentEnabled);
					child.OnEnabledChanged();
				}
			}			
		}

		protected internal override void OnVisibleChanged(EventArgs e)
		{
			if (m_children != null)
			{
				// Visibility follows the same pattern with ParentHidden, but here the base handler
				// runs after the children have been updated.
				bool isVisible = Visible;
				foreach (UIElement child in m_children)
				{
					child.SetFlags(ElementInternalFlags.ParentHidden, !isVisible);
					child.OnVisibleChanged(e);
				}
			}
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Sets or clears ParentHidden on direct children only, without raising OnVisibleChanged or
		/// recursing.
		/// </summary>
		internal void ShowChildren(bool bShow)
		{
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					child.SetFlags(ElementInternalFlags.ParentHidden, !bShow);
				}
			}
		}
		#endregion

		#region Child/Parent functions

		/// <summary>
		/// Moves elements from src panel to the this panel.
		/// </summary>
		/// <param name="src"></param>
		public void MoveElements(UIPanel src)
		{
			if (src.HasChildren)
			{
				// Stack, uniform grid and grid panels position their children themselves. For any
				// other panel, each moved child keeps the bounds it had in src as a fixed layout.
				bool bRestoreBoundaries = !(this is UIStackPanel) && !(this is UIUniformGrid) && !(this is UIGridPanel);

				// Layout is suspended and the scroll position reset to the origin, so the adds
				// below do not each trigger a rearrange.
				this.ElementContainer.SuspendElementLayout();
				this.SilentScrollPositionChange(Point.Empty);
				// The loop ends only when src has no children left, so each Add has to take the
				// item out of src. The bounds are read before the add, while they still reflect
				// src.
				while (src.Children.Count > 0)
				{
					UIElement item = src.Children[0];
					Rectangle rcBounds = item.Bounds;
					this.Children.Add(item);
					if (bRestoreBoundaries)
					{
						item.Layout = new ElementLayout(rcBounds);
					}
				}
				// Layout resumes without its own update, and a single rearrange follows without
				// invalidating the parent.
				this.ElementContainer.ResumeElementLayout(false);
				Rearrange(false);
			}
		}

		/// <summary>
		/// Gets element for name in element or children hierarchy.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public UIElement ElementByName(string name)
		{
			// This panel is checked first, then every direct child by name, and only then each
			// nested panel in order, depth-first. With duplicate names, a direct child wins over a
			// deeper element.
			if (Name == name)
				return this;

			if (m_children != null)
			{
				foreach (UIElement element in m_children)
					if (element.Name == name)
						return element;

				foreach (UIElement element in m_children)
				{
					if (element is UIPanel)
					{
						UIElement element2 = ((UIPanel)element).ElementByName(name);
						if (element2 != null)
							return element2;
					}
				}
			}
			return null;
		}
		#endregion

		#region Grid size - obsolete. You should set GridSizeInPixel for smooth scrolling

		/// <summary>
		/// Defines the scroll snap points. A panel scrolls by one column width horizontally and one row vertically
		/// </summary>
		/// <param name="sz"></param>
		public void SetGridSize(Size sz)
		{
			Size sizeOld = DocumentSizeInPixels;
			// Non-positive cell sizes are raised to 1, so the divisions here and in SetPanelSize
			// never divide by zero. The document is then rebuilt from the current pixel size with
			// the new cell size.
			if (sz.Width <= 0)
				sz.Width = 1;
			if (sz.Height <= 0)
				sz.Height = 1;
			m_gridSize = sz;

#pragma warning disable 219
			int colsOld = (sizeOld.Width + m_gridSize.Width - 1) / m_gridSize.Width;
			int rowsOld = (sizeOld.Height + m_gridSize.Height - 1) / m_gridSize.Height;
#pragma warning restore 219

			SetPanelSize(DocumentSize);
		}
		#endregion

		#region Scroll functions

		/// <summary>
		/// Returns whatever SetDocument reports for the new row and column counts.
		/// </summary>
		internal bool SetPanelSize(Size size)
		{
			// Pixel sizes are rounded up to whole cells. With a 20-pixel cell, a 130-pixel width
			// gives (130 + 19) / 20 = 7 columns, so the last partial cell is kept.
			int cols = (size.Width + m_gridSize.Width - 1) / m_gridSize.Width;
			int rows = (size.Height + m_gridSize.Height - 1) / m_gridSize.Height;

			return SetDocument(rows, cols, m_gridSize.Height, m_gridSize.Width);
		}
		#endregion

		#region Theme Support

		/// <summary>
		/// Saves the appearance to the custom theme.
		/// </summary>
		/// <param name="style"></param>
		/// <returns></returns>
		internal override bool OnSaveAppearanceToTheme(Renvaren.UIElements.Themes.UIStyle style)
		{
			// Children save their appearance with a null style, so only this panel's own save uses
			// the supplied style.
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					child.SaveAppearanceToTheme(null);
				}
			}
			return base.OnSaveAppearanceToTheme(style);
		}
		#endregion

		#region Scroll support

		/// <summary>
		/// Stops all scrolling process.
		/// </summary>
		public override void StopScroll()
		{
			// When no touch scroller is active there is nothing to stop, so the walk over the
			// children is skipped.
			if (TouchScrollHelper.NoActiveScrollers)
				return;

			base.StopScroll();
			if (m_children != null)
			{
				// Only direct children that are roller panels or scroll views are stopped. The
				// loop ends early once no scroller is active any more.
				for (int i = 0; i < m_children.Count && !TouchScrollHelper.NoActiveScrollers; ++i)
				{
					UIElement child = m_children[i];
					if (child is UIRollerPanel)
						((UIRollerPanel)child).StopScroll();
					else if (child is UIScrollView)
						((UIScrollView)child).StopScroll();
				}
			}
		}
		#endregion
		#region Layout and Size
		/// <summary>
		/// Calculates position and size of all children elements.
		/// </summary>
		/// <param name="bInvalidateParent">if set to true parent is invalidated</param>
		/// <returns></returns>
		internal bool RearrangeElements(bool bInvalidateParent)
		{
			bool ret = false;
			// IsRearranging blocks reentry. Calls made while it is set, or while layout is
			// suspended, do nothing and return false.
			if (!HasFlags(ElementInternalFlags.IsRearranging) && !IsLayoutSuspended)
			{
				Rectangle rcOld = Bounds;
				// The previous state of LockLayoutUpdate is remembered, so the lock taken below is
				// released only if this call took it, and an outer lock stays in place.
				bool bViewLocked = ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0);
				SetFlags(ElementInternalFlags.IsRearranging, true);
				try
				{
					ScrollDirection dir = ScrollDirection.None;
					Size szClient = Size.Empty;
					// Any running scroll is stopped before the document is resized.
					this.StopScroll();
					if (this.AutoSize)
					{
						// An auto-sized panel measures against its children's own extents and
						// resizes itself to its desired size further down.
						Size sz = CalculateChildrenBounds();
						szClient = OnRearrange(sz);
					}
					else
					{
						Size szClientOld = ContentSize;
						// A fixed-size panel lays out within its cached client area, and the
						// result is never smaller than that area. For example, children needing
						// 150 by 80 in a 200 by 100 area give 200 by 100.
						Size szCell = ChildrenArea;
						szClient = OnRearrange(szCell);
						if (szClient.Width < szCell.Width)
							szClient.Width = szCell.Width;
						if (szClient.Height < szCell.Height)
							szClient.Height = szCell.Height;

						// The touch scroll direction follows which axes grew beyond the previous
						// content size. If neither grew, or the panel is auto-sized, it stays
						// None.
						if (szClient.Width > szClientOld.Width && szClient.Height > szClientOld.Height)
							dir = ScrollDirection.Both;
						else if (szClient.Width > szClientOld.Width)
							dir = ScrollDirection.Horizontal;
						else if (szClient.Height > szClientOld.Height)
							dir = ScrollDirection.Vertical;
					}
					// LockLayoutUpdate makes DoLayoutUpdate ignore the layout notifications raised
					// while the document size changes.
					m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
					TouchScrollDirection = dir;
					SetPanelSize(szClient);
				}
				catch (Exception)
				{
				}

				// This runs whether or not the block above threw, because any exception there is
				// caught and discarded.
				if (!bViewLocked)
					m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;

				// Clearing RearrangePanel marks the layout as current, so OnLayoutUpdated, scaling
				// and font changes skip their rearrange until something sets the flag again.
				SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging, false);

				// Only a fixed-size panel returns true; an auto-sized one resizes itself and
				// returns false.
				if (AutoSize)
					ResizeToDesiredSize();
				else
					ret = true;

				if (bInvalidateParent)
				{
					// If the bounds changed, the union of the old and new bounds is repainted in
					// the parent so that no stale area remains. Stack panels repaint the whole
					// parent, and otherwise only this panel is invalidated.
					if (rcOld != Bounds && Parent != null)
						Parent.InvalidateContent(Rectangle.Union(rcOld, Bounds));
					else if (this is UIStackPanel && Parent != null)
						Parent.InvalidateContent();
					else
						Invalidate();
				}
			}
			return ret;
		}

		/// <summary>
		/// Creates collection of sub elements.
		/// </summary>
		/// <returns></returns>
		protected virtual UIElementCollection CreateElementCollection()
		{
			// Subclasses override this to supply a specialised collection. Children calls it once,
			// on first access.
			return new UIElementCollection(this);
		}

		/// <summary>
		/// Calculates position and size of all children elements.
		/// </summary>
		public void Rearrange()
		{
			// The public overload always invalidates after rearranging.
			Rearrange(true);
		}

		internal void Rearrange(bool invalidate)
		{
			RearrangeElements(invalidate);
		}

		/// <summary>
		/// Gets size of possition for child elements.
		/// </summary>
		internal Size ChildrenArea
		{
			get
			{
				// The cache is rebuilt when its width is zero, which OnResize, OnLayoutChanged and
				// OnDocumentMinSizeChanged force by clearing it. It holds the content size raised
				// to DocumentMinSize on each axis: content of 300 by 100 with a minimum of 200 by
				// 400 gives 300 by 400.
				if (m_clientArea.Width == 0)
				{
					Size szMin = DocumentMinSize;
					m_clientArea = ContentSize;
					if (m_clientArea.Width < szMin.Width)
						m_clientArea.Width = szMin.Width;
					if (m_clientArea.Height < szMin.Height)
						m_clientArea.Height = szMin.Height;
				}
				return m_clientArea;
			}
		}

		/// <summary>
		/// Override. Resets PanelSize when DocumentMinSize is changed.
		/// </summary>
		protected override void OnDocumentMinSizeChanged()
		{
			// The cache must be cleared before Rearrange so that ChildrenArea picks up the new
			// minimum.
			m_clientArea = Size.Empty;
			Rearrange();
		}

		/// <summary>
		/// Called when layout of this control changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLayoutChanged(System.EventArgs e)
		{
			base.OnLayoutChanged(e);
			m_clientArea = Size.Empty;
		}

		/// <summary>
		/// Resizes panel to its desired size
		/// </summary>
		public void ResizeToDesiredSize()
		{
			// RearrangeElements calls this for auto-sized panels after the document size has been
			// set.
			Resize(DesiredSize);
		}

		/// <summary>
		/// Scrolls the panel by the different within the specified rectangle and this element's size, positioning the child in view.
		/// </summary>
		/// <param name="children"></param>
		public bool EnsureVisible(UIElement children)
		{
			// A null element makes nothing scroll and returns false.
			if (children == null)
				return false;
			UIElement parent = children.Parent;
			// Option views handle their own scrolling.
			if (parent is UIOptionView)
				return ((UIOptionView)parent).EnsureVisible(children);

			Rectangle rcBounds = children.Bounds;
			UIPanel pnl = parent as UIPanel;
			bool bRet = false;
			// Walks up the chain of panels. Each panel scrolls the rectangle into view, and the
			// rectangle is then translated into the parent's coordinates, so outer panels bring
			// the same area into view. The walk stops at a page panel or at a parent that is not a
			// panel, and returns true if any panel scrolled.
			while (pnl != null)
			{
				if (pnl is UIPagePanel)
					break;

				if (pnl.EnsureVisible(rcBounds))
					bRet = true;
				pnl.TransformToParent(ref rcBounds);
				children = pnl;
				pnl = children.Parent as UIPanel;
			}
			return bRet;
		}
		#endregion

		#region Element

		/// <summary>
		/// Finds UIElement on point.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="skipValue"></param>
		/// <returns></returns>
		public override UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (Skip(p, skipValue))
				return null;

			// The point is made relative to this panel. Scrollers are tested before content, so
			// they stay reachable over children.
			Rectangle rcBounds = Bounds;
			p.Offset(-rcBounds.X, -rcBounds.Y);

			UIBaseScroller scroller = GetScrollerAtPoint(p);
			UIElement element = scroller;
			if (scroller != null)
				return element;

			if (m_children != null)
			{
				int n = m_children.Count;
				if (n > 0)
				{
					Point pt = ContentLocation;
					Size sz = DocumentSize;

					// The point is then moved into content and document coordinates; points
					// outside the document size miss every child.
					p.Offset(-pt.X, -pt.Y);
					p = ContentPointToDocumentPoint(p);

					if (p.X >= 0 && p.Y >= 0 && p.X < sz.Width && p.Y < sz.Height)
					{
						// Children are tested from last to first, so where children overlap, the
						// later one in the collection gets the hit.
						for (int i = n - 1; i >= 0; --i)
						{
							element = m_children[i];
							// Mouse-transparent children are skipped unless they are panels, so a
							// transparent panel can still pass hits to its own children.
							if ((element.m_privateFlags & ElementInternalFlags.TransparentMouse) != 0 && !(element is UIPanel))
								continue;

							element = element.GetElementAtPoint(p, skipValue);
							if (element != null)
								return element;
						}
					}
				}
			}

			// A mouse-transparent panel returns null when no scroller or child was hit, so the hit
			// falls through to whatever lies beneath.
			if ((m_privateFlags & ElementInternalFlags.TransparentMouse) != 0)
				return null;

			return this;
		}

		/// <summary>
		/// Gets child on provided point based on its coordinates in this element.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public UIElement GetChildAtPoint(Point pt)
		{
			return GetChildAtPoint(pt, GetElementAtPointSkip.Invisible);
		}

		/// <summary>
		/// Gets child on provided point based on its coordinates in this element.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="skipValue"></param>
		/// <returns></returns>
		public UIElement GetChildAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (m_children != null)
			{
				int n = m_children.Count;
				if (n > 0)
				{
					Size sz = DocumentSize;
					// Unlike GetElementAtPoint, the point is taken as already in document
					// coordinates. No scroller check or transparency filter is applied, and a miss
					// returns null rather than this panel.
					if (p.X >= 0 && p.Y >= 0 && p.X < sz.Width && p.Y < sz.Height)
					{
						for (int i = n - 1; i >= 0; --i)
						{
							UIElement element = m_children[i];
							element = element.GetElementAtPoint(p, skipValue);
							if (element != null)
								return element;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Check if element is child of this element or children in hierarchy. 
		/// </summary>
		/// <param name="children"></param>
		/// <param name="bRecursive"></param>
		/// <returns></returns>
		internal bool ContainsChildren(UIElement children, bool bRecursive)
		{
			return (GetChildrenParent(children, bRecursive) != null);
		}

		/// <summary>
		/// Gets parent of child based on its pointer and in recursive way if flag bRecursive is true.
		/// </summary>
		/// <param name="children"></param>
		/// <param name="bRecursive"></param>
		/// <returns></returns>
		internal UIPanel GetChildrenParent(UIElement children, bool bRecursive)
		{
			// Direct children are compared by reference before any nested panel is searched. The
			// first panel found holding the element is returned.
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
						if (child is UIPanel)
						{
							UIPanel dad = ((UIPanel)child).GetChildrenParent(children, true);
							if (dad != null)
								return dad;
						}
					}
				}
			}
			return null;
		}
		#endregion

		#region Rendering

		/// <summary>
		/// Gets color of first defined parent that has filled background.
		/// </summary>
		/// <param name="thisBkgnd"></param>
		/// <returns></returns>
		private Color GetParentsFill(UIBrush thisBkgnd)
		{

			for (UIElement parent = Parent; parent != null; parent = parent.Parent)
			{
				UIBrush brush = m_baseAppearance.Brush;
				if (brush != null && !brush.BackColor.IsEmpty)
					return brush.BackColor;
			}
			return thisBkgnd.BackColor;
		}

		/// <summary>
		/// Renders all children of the panel.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="rect"></param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_children != null && m_children.Count > 0)
			{
				// Drawing is delegated to the collection together with the clip rectangle.
				m_children.Draw(e, rect);
			}
		}

		/// <summary>
		/// Registers as template.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="bRegister"></param>
		internal override void OnRegisterAsTemplate(UIControl owner, bool bRegister)
		{
			base.OnRegisterAsTemplate(owner, bRegister);
			if (m_children != null)
			{
				foreach (UIElement element in m_children)
				{
					// Each child's AutoSizeMode flag is saved before template registration and
					// written back afterwards, so registering never changes whether a child
					// auto-sizes.
					bool bAutoSize = ((element.m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0);
					element.OnRegisterAsTemplate(this, bRegister);
					element.SetFlags(ElementInternalFlags.AutoSizeMode, bAutoSize);
				}
			}
		}

		/// <summary>
		/// Called when position of elements is changed.
		/// </summary>
		/// <param name="ctrl"></param>
		/// <returns></returns>
		internal virtual bool ChildPositionChanged(UIElement ctrl)
		{
			// Returns false by default; subclasses override it to react to a child moving.
			return false;
		}

		internal override void ResetChildrenDrawObject(DrawObjects.Flags flags)
		{
			// Goes through Children, so this creates the collection if none exists yet.
			foreach (UIElement child in Children)
			{
				child.ResetActualDrawObjects(flags);
			}
			base.ResetActualDrawObjects(flags);
		}

		#endregion

		#region Scroll

		/// <summary>
		/// Override. Gets scroll info for scroller with ActiveElement == scroller.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		protected internal override Rectangle GetElementArea(UIElement element)
		{
			// Scrollers keep the base area. Any other element is given the cached client area
			// placed at the origin.
			if (IsScroller(element))
				return base.GetElementArea(element);

			Rectangle rc = Rectangle.Empty;
			rc.Size = ChildrenArea;
			return rc;
		}
		#endregion

		#region Layout

		/// <summary>
		/// Gets size required for place all child elements.
		/// </summary>
		/// <returns></returns>
		Size CalculateChildrenBounds()
		{
			Size sz = Size.Empty;
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					ElementLayout layout = child.Layout;
					// Stretched axes are ignored because they follow the panel. For other
					// alignments, the extent is the child's size plus only the margin on its
					// anchored side, and centered children add no margin. For example, a
					// right-aligned child 80 wide with a right margin of 15 needs 95.
					if (layout.HorizontalAlignment != HAlignment.Stretch)
					{
						int childWidth = layout.Width;
						if (layout.HorizontalAlignment == HAlignment.Left)
							childWidth += layout.Margin.Left;
						else if (layout.HorizontalAlignment == HAlignment.Right)
							childWidth += layout.Margin.Right;
						if (sz.Width < childWidth)
							sz.Width = childWidth;
					}
					if (layout.VerticalAlignment != VAlignment.Stretch)
					{
						int childHeight = layout.Height;
						if (layout.VerticalAlignment == VAlignment.Top)
							childHeight += layout.Margin.Top;
						else if (layout.VerticalAlignment == VAlignment.Bottom)
							childHeight += layout.Margin.Bottom;
						if (sz.Height < childHeight)
							sz.Height = childHeight;
					}
				}
			}
			// An axis with no fixed-size child falls back to 200, matching DefaultSize.
			if (sz.Width == 0)
				sz.Width = 200;
			if (sz.Height == 0)
				sz.Height = 200;
			return sz;
		}

		/// <summary>
		/// Rearrange layout of panel
		/// </summary>
		/// <returns></returns>
		protected virtual Size OnRearrange(Size contentSize)
		{
			// An empty panel needs no space.
			if (m_children == null || m_children.Count == 0)
				return Size.Empty;

			Rectangle rect = new Rectangle(0, 0, contentSize.Width, contentSize.Height);
			Size size = Size.Empty; int cnt = 0;
			foreach (UIElement subElement in m_children)
			{
				// Each child is placed in the offered rectangle. Centered or stretched children
				// contribute only their size, while the others contribute their far edge: a left
				// child at x 30 with width 100 needs 130.
				subElement.RecalculateBounds(rect, false);

				Rectangle r = subElement.Bounds;
				bool isVertical = (subElement.HorizontalAlignment == HAlignment.Center || subElement.HorizontalAlignment == HAlignment.Stretch);
				int width = (isVertical) ? r.Width : r.Right;
				int height = (subElement.VerticalAlignment == VAlignment.Center || subElement.VerticalAlignment == VAlignment.Stretch) ? r.Height : r.Bottom;

				if (size.Height < height) size.Height = height;
				if (size.Width < width) size.Width = width;

				// Counts children that are centered or stretched horizontally.
				if (isVertical) ++cnt;
			}
			if (cnt > 0)
			{
				// A second pass runs only when some child is centered or stretched horizontally.
				// Each axis of the result is raised to the offered size, and if either axis
				// overflows, children not anchored top-left are placed again in the larger
				// rectangle. Offered 200 by 100 and needing 260 by 80, the result is 260 by 100.
				bool bResize = false;
				//first resize
				if (size.Height > contentSize.Height) bResize = true; else size.Height = contentSize.Height;
				if (size.Width > contentSize.Width) bResize = true; else size.Width = contentSize.Width;
				if (bResize)
				{
					rect = new Rectangle(0, 0, size.Width, size.Height);
					// An axis that cannot scroll keeps the offered size for the second pass, while
					// the returned size still holds the larger value.
					if ((m_allowedScrollDirection & ScrollDirection.Horizontal) == 0 && rect.Width > contentSize.Width)
						rect.Width = contentSize.Width;
					if ((m_allowedScrollDirection & ScrollDirection.Vertical) == 0 && rect.Height > contentSize.Height)
						rect.Height = contentSize.Height;
					foreach (UIElement subElement in m_children)
					{
						if (subElement.HorizontalAlignment != HAlignment.Left || subElement.VerticalAlignment != VAlignment.Top)
							subElement.RecalculateBounds(rect, false);
					}
				}
			}
			return size;
		}

		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			// A panel stretched on neither axis reports its current size. Otherwise each child is
			// measured and merged into the extent through EstimateSize, and the axis that is not
			// stretched is then taken from the panel's own size.
			if (HorizontalAlignment != HAlignment.Stretch && VerticalAlignment != VAlignment.Stretch)
				return Size;

			Size extent = Size.Empty;
			if (m_children != null)
			{
				foreach(UIElement element in m_children)
				{
					Size sz = element.MeasureContentSize(gx, availableSize);
					element.Layout.EstimateSize(sz, ref extent);
				}
			}
			if (HorizontalAlignment != HAlignment.Stretch)
			{
				Size sz = this.Size;
				extent.Width = sz.Width;
			}
			else if (VerticalAlignment != VAlignment.Stretch)
				extent.Height = this.Size.Height;
			return extent;
		}

		protected internal override void OnLayoutResumed()
		{
			base.OnLayoutResumed();
			if (m_children != null)
			{
				// Resuming is passed down to every child after the panel's own base handling.
				for (int i = 0; i < m_children.Count; i++)
					m_children[i].OnLayoutResumed();
			}
		}
		#endregion

		#region Events

		internal override void DoLayoutUpdate()
		{
			// Layout notifications are ignored while LockLayoutUpdate is set, which
			// RearrangeElements and this method hold while they run.
			if ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) == 0)
			{
				// While layout is suspended, the update is only recorded through LayoutUpdated and
				// RearrangePanel, to be handled later.
				if (IsLayoutSuspended)
				{
					SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel, true);
					return;
				}

				bool bViewLocked = ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0);
				// The lock stops notifications raised by the rearrange inside OnLayoutUpdated from
				// re-entering this method.
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
				SetFlags(ElementInternalFlags.RearrangePanel, true);
				// IsUpdatingLayout stays marked while OnLayoutUpdated runs and is cleared at the
				// end.
				SetFlags(ElementInternalFlags.IsUpdatingLayout, ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
				OnLayoutUpdated();
				SetFlags(ElementInternalFlags.LayoutUpdated, false);
				UpdateScrollIndicators();
				if (!bViewLocked)
					m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;
				SetFlags(ElementInternalFlags.IsUpdatingLayout, false);
			}
		}

		/// <summary>
		/// Called when layout is updated.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			// Children update first, so the rearrange that follows measures their new layouts.
			if (m_children != null)
				m_children.OnLayoutUpdated();

			if (HasFlags(ElementInternalFlags.RearrangePanel))
				Rearrange(false);
		}

		/// <summary>
		/// Override. Called when the control is resized.
		/// </summary>
		/// <param name="newCtrlSize"></param>
		protected override void OnResize(Size newCtrlSize)
		{
			// The cached client area is cleared before the base resize, so the rearrange
			// recomputes it. A zero or negative size on either axis skips the rearrange.
			m_clientArea = Size.Empty;
			base.OnResize(newCtrlSize);
			if (newCtrlSize.Width > 0 && newCtrlSize.Height > 0)
				Rearrange();
		}

		#endregion

		#region Keyboard

		internal UIElement MouseTargetedElement
		{
			// The child that received the current mouse down, or null. ProcessMouseDown sets it
			// and mouse up clears it.
			get { return m_activeChild; }
		}
		#endregion

		#region MouseScrollSupport

		internal override bool ProcessMouseDown(UIMouseEventArgs e)
		{
			// For a touch move, the gesture stays here if this panel can scroll that way.
			// Otherwise it goes to the scrollable ancestor found by GetScrollableParent, with the
			// event args retargeted to it.
			GestureDirection gesture = e.HasTouchMove;
			m_activeChild = null;
			if (gesture != GestureDirection.None)
			{
				if (GestureEnabled(e, gesture))
					return base.ProcessMouseDown(e);

				UIScrollView scroll = UIElementControl.GetScrollableParent(this, e, gesture, 0);
				if (scroll == this)
					return base.ProcessMouseDown(e);
				if (scroll != null)
				{
					e.Set(scroll, true);
					return scroll.ProcessMouseDown(e);
				}
			}

			// For a plain press, the location is shifted by the parent's container offset before
			// hit testing.
			Point pt = e.Location;
			if (m_parent != null)
			{
				Point ofs = m_parent.ElementToContainer().Location;
				pt.Offset(-ofs.X, -ofs.Y);
			}
			
			m_activeChild = GetElementAtPoint(pt, GetElementAtPointSkip.Invisible);
			// A scroller that is hit is handled by the base class rather than becoming the active
			// child.
			if (m_activeChild != null && !(IsScroller(m_activeChild)))
			{
				// A hit on a disabled element climbs to its nearest enabled ancestor. Reaching
				// this panel, or an element that is not enabled and visible, drops the target, so
				// the press falls to the base scroll handling.
				while (m_activeChild != null && !(m_activeChild.Enabled))
					m_activeChild = m_activeChild.Parent;
				if (m_activeChild != null && (m_activeChild == this || !(m_activeChild.IsEnabledVisible)))
					m_activeChild = null;
				if (m_activeChild != null)
				{
					e.Set(m_activeChild, true);
					return m_activeChild.ProcessMouseDown(e);
				}
			}
			return base.ProcessMouseDown(e);
		}
		#endregion

		#region Touch messages

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			// Moves go to the child chosen at mouse down, if any, so they reach it even outside
			// its bounds.
			if (m_activeChild != null)
			{
				m_activeChild.OnMouseMove(e);
			}
			else
				base.OnMouseMove(e);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			// Clicks are routed the same way as moves.
			if (m_activeChild != null)
			{
				m_activeChild.OnClick(e);
			}
			else
				base.OnClick(e);
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
				m_activeChild.OnMouseUp(e);
			else
				base.OnMouseUp(e);

			// The target is cleared after every mouse up, so the next press picks a new one.
			m_activeChild = null;
		}
		#endregion

		#region ThemeSupport

		internal override void OnSetTheme(Renvaren.UIElements.Themes.UITheme theme)
		{
			// The theme is applied to this panel first, then to each direct child.
			base.OnSetTheme(theme);
			if (m_children != null)
			{
				foreach (UIElement child in m_children)
				{
					child.OnSetTheme(theme);
				}
			}
		}
		#endregion

		#region Deprecated

		UIElement FullBkgndElement(ref Rectangle clip, ref Point location)
		{
			// Looks for an element covering the clip with a solid fill. The location is moved by
			// the scroll position and view origin into child coordinates. Only the first child
			// whose ContainClip succeeds is examined: a match inside it is preferred when that
			// child is a panel, then the child itself. If neither has a solid fill, the result is
			// null without trying further children.
			if (m_children != null)
			{
				Point scrollLocation = ScrollPosition;
				Point childLocation = ContentLocation;
				Point viewOrigin = ViewOrigin;
				scrollLocation.Offset(viewOrigin.X, viewOrigin.Y);
				childLocation.Offset(location.X - scrollLocation.X, location.Y - scrollLocation.Y);
				foreach (UIElement child in m_children)
				{
					if (!child.ContainClip(ref clip, ref childLocation))
						continue;

					if (child is UIPanel)
					{
						Point locationRef = childLocation;
						UIElement element = ((UIPanel)child).FullBkgndElement(ref clip, ref locationRef);
						if (element != null && element.ActualDrawObjects.HasSolidFill)
						{
							location = locationRef;
							return element;
						}
					}
					if (child.ActualDrawObjects.HasSolidFill)
					{
						location = childLocation;
						return child;
					}
					return null;
				}
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Panels apply no default appearance.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
		}

		internal virtual void SetDefaultChildBehavior(UIElement element)
		{
			// Auto-sized children may only auto-size; any other child may also be moved.
			element.SetLayoutBehavior((element.AutoSize) ? LayoutBehaviorRules.AutoSizable : LayoutBehaviorRules.Movable | LayoutBehaviorRules.AutoSizable);
		}
		/// <summary>
		/// Empty hook for subclasses.
		/// </summary>
		internal virtual void InitChildLayout(UIElement element)
		{
		}

		#region Events

		/// <summary>
		/// Raises when element was added to this panel.
		/// </summary>
		public event UIElementEventHandler ControlAdded;

		/// <summary>
		/// Called after new child was added.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnControlAdded(UIElementEventArgs e)
		{
            UIElementControl ec = this.ElementContainer;
			UIElement element = e.Element;
            // The panel's own hidden, disabled and scaled state is captured first, so the new
            // child inherits it.
            ElementInternalFlags flags = GetFlags(ElementInternalFlags.Hidden | ElementInternalFlags.Disabled | ElementInternalFlags.IsScaled | ElementInternalFlags.HideInPanel | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden);
            ElementInternalFlags f = ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds;
			this.StopScroll();
			SetDefaultChildBehavior(element);
			if ((flags & ElementInternalFlags.HiddenMask) != 0)
				f |= ElementInternalFlags.ParentHidden;
			if ((flags & ElementInternalFlags.DisabledMask) != 0)
				f |= ElementInternalFlags.ParentDisabled;
			// In one masked call, the child is marked for bounds recalculation and a rearrange,
			// loses ValidAutoSize, and has ParentHidden and ParentDisabled set from this panel's
			// state.
			element.SetFlags(f, ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds | ElementInternalFlags.ValidAutoSize | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden);
			// A child added to an already scaled panel is scaled once to match, unless it is
			// scaled already.
			if ((flags & ElementInternalFlags.IsScaled) != 0 && !(element.HasFlags(ElementInternalFlags.IsScaled)))
				element.Scale(Constants.ScaleFactor);
			// Template elements are registered with this panel instead of being announced to the
			// container. Otherwise the container is told, and if its layout is not suspended, the
			// panel rearranges.
			if(element.IsTemplate || this.IsTemplate)
				element.RegisterAsTemplate(this);
            else if (ec != null)
            {
                ec.ElementAdded(element);
                if (!ec.IsLayoutSuspended)
                    this.Rearrange();
            }

			// ControlAdded fires last, after any rearrange.
			if (this.ControlAdded != null)
				this.ControlAdded(this, e);
		}

		/// <summary>
		/// Raises when element was removed from this panel.
		/// </summary>
		public event UIElementEventHandler ControlRemoved;

		/// <summary>
		/// Called when child was removed.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnControlRemoved(UIElementEventArgs e)
		{
			UIElementControl ec = this.ElementContainer;
			// While the panel is being disposed, only the container and ControlRemoved handlers
			// are notified; the removed element is not reset and no rearrange runs.
			if (m_isDisposed)
			{
				if (ec != null)
				{
					ec.ElementRemoved(this, e.Element);
				}
				if (this.ControlRemoved != null) 
				{
					this.ControlRemoved(this, e);
				}
				return;
			}
			UIElement element = e.Element;
			this.StopScroll();
			// A removed element that is not disposed gets its moveable and sizeable layout
			// behavior back and loses its template and inherited disabled or hidden flags.
			if (element != null && !element.IsDisposed)
			{
				element.SetLayoutBehavior(LayoutBehaviorRules.MoveableAndSizeable);
				element.SetFlags(ElementInternalFlags.Template | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden, false);
			}
			if (ec != null)
			{
				ec.ElementRemoved(this, e.Element);
			}
			// A rearrange is marked pending even when the container's layout is suspended. Unlike
			// ControlAdded, ControlRemoved fires before any rearrange.
			SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds, ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);
			if (this.ControlRemoved != null)
				this.ControlRemoved(this, e);
			if (ec != null && !ec.IsLayoutSuspended)
				this.Rearrange();
		}
		#endregion
	}
	#endregion
}

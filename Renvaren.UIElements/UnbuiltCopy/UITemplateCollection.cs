/*
 * Holds a UI control's child elements in an ArrayList-backed collection and runs bulk operations
 * over them: disposal, flag setting, scaling, font and color propagation, layout updates and
 * painting. Painting first computes an offset rectangle for each child, culled against the paint
 * clip, and caches these in a reused array. It then draws only the children whose cached rectangle
 * has a positive width. The derived collection attaches each inserted element to the owner's
 * container and detaches removed ones. Reading XML disposes the existing children before the
 * reader fills the collection.
 */
using System;
using System.Collections;
using System.Drawing;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	public class UITemplateCollection : CollectionBase, IUISerializable
	{
		internal UIControl m_owner;

		/// <summary>
		/// Per-child rectangles from the last GetVisibleRects call, indexed like InnerList;
		/// Rectangle.Empty marks a hidden or clipped child. The array is resized only when the
		/// child count differs.
		/// </summary>
		private Rectangle[] m_ctrlR = new Rectangle[0];

		public UITemplateCollection(UIControl owner)
		{
			m_owner = owner;
		}


		/// <summary>
		/// Fills InnerList with count null slots directly, so no insert hooks run and no container
		/// is set on them.
		/// </summary>
		internal UITemplateCollection(UIControl owner, int count)
		{
			m_owner = owner;
			for (int i = 0; i < count; i++)
				InnerList.Add(null);
		}


		public int GetChildIndex(UIElement child)
		{
			return List.IndexOf(child);
		}


		public int IndexOf(UIElement value)
		{
			return List.IndexOf(value);
		}


		public bool Contains(UIElement value)
		{
			return List.Contains(value);
		}


		protected override void OnClear()
		{
			int count = Count;
			if (count > 0)
			{
				// Redraw is suspended while children are removed one at a time, then the previous
				// state is restored. The owner is invalidated once, only if it was not already
				// suspended and is not disposed.
				bool oldSuspend = m_owner != null && m_owner.SuspendedRedraw;
				if (m_owner != null)
					m_owner.SuspendedRedraw = true;
				// Removing from the end avoids shifting the remaining items on every RemoveAt.
				for (int i = count - 1; i >= 0; i--)
					RemoveAt(i);
				if (m_owner != null)
					m_owner.SuspendedRedraw = oldSuspend;
				if (!oldSuspend && m_owner != null && !m_owner.m_isDisposed)
					m_owner.Invalidate();
			}
		}


		/// <summary>
		/// Moves a block of items and handles overlap. When the destination lies after the source,
		/// it copies backwards; for example, shifting items 0..2 to 1..3 copies 2→3, then 1→2, then
		/// 0→1. Writing through InnerList skips the insert and remove hooks.
		/// </summary>
		internal static void Copy(UITemplateCollection sourceList, int sourceIndex, UITemplateCollection destinationList, int destinationIndex, int length)
		{
			if (sourceIndex < destinationIndex)
			{
				sourceIndex += length;
				destinationIndex += length;
				while (length > 0)
				{
					destinationList.InnerList[--destinationIndex] = sourceList.InnerList[--sourceIndex];
					length--;
				}
			}
			else
			{
				while (length > 0)
				{
					destinationList.InnerList[destinationIndex++] = sourceList.InnerList[sourceIndex++];
					length--;
				}
			}
		}


		/// <summary>
		/// Children are disposed before Clear, so Clear's removal hooks run on elements that are
		/// already disposed.
		/// </summary>
		internal virtual void DisposeAndClear()
		{
			for (int i = Count - 1; i >= 0; i--)
				((UIElement)InnerList[i]).Dispose();
			Clear();
		}


		internal void SetFlags(ElementInternalFlags flags, ElementInternalFlags mask)
		{
			for (int i = 0; i < Count; i++)
				((UIElement)InnerList[i]).SetFlags(flags, mask);
		}


		/// <summary>
		/// For a scroll view, location is moved back by the scroll position plus the view origin.
		/// With scroll (0,40), origin (0,0) and location (10,10), location becomes (10,-30), so a
		/// child at Y=50 lands at Y=20.
		/// </summary>
		internal void GetVisibleRects(UIPaintEventArgs e, Point location, int count)
		{
			if (this.m_owner is UIScrollView) 
			{
				Point scrollPos = ((UIScrollView)m_owner).ScrollPosition;
				Point viewOrig = ((UIScrollView)m_owner).ViewOrigin;
				scrollPos.Offset(viewOrig.X, viewOrig.Y);
				location.Offset(-scrollPos.X, -scrollPos.Y);
			}

			if (m_ctrlR.Length != count)
				ArrayEx.Resize<Rectangle>(ref m_ctrlR, count);


			Graphics outG = null;
			// On WinCE, each rectangle is tested with RectVisible on the output device context,
			// where 0 means no part is visible. The finally block returns the HDC even if a loop
			// step throws.
			if (UIRectangle.WinCEPlatform)
				outG = e.OutGraphics;

			if (outG != null)
			{
				IntPtr hdc = outG.GetHdc();
				try
				{
					for (int i = 0; i < count; i++)
					{
						UIElement uiElem = (UIElement)InnerList[i];

						if (!uiElem.ElementIsVisible)
							m_ctrlR[i] = Rectangle.Empty;
						else
						{
							m_ctrlR[i] = uiElem.Bounds;
							m_ctrlR[i].Offset(location.X, location.Y);

							HDCApi.RECT rc = new HDCApi.RECT(m_ctrlR[i]);
							int result = HDCApi.RectVisible(hdc, ref rc);
							if (result == 0)
								m_ctrlR[i] = Rectangle.Empty;
						}
					}
				}
				finally
				{
					outG.ReleaseHdc(hdc);
				}
			}
			else
			{
				// On other platforms, only the rectangular clip bounds are tested.
				Rectangle clipRect = e.ClipRectangle;
				for (int i = 0; i < count; i++)
				{
					UIElement uiElem = (UIElement)InnerList[i];
					Rectangle bounds = Rectangle.Empty;
					if (uiElem.ElementIsVisible)
					{
						bounds = uiElem.Bounds;
						bounds.Offset(location.X, location.Y);
						if (!clipRect.IntersectsWith(bounds))
							bounds = Rectangle.Empty;
					}
					m_ctrlR[i] = bounds;
				}
			}
		}

		internal void Draw(UIPaintEventArgs e, Rectangle clientArea)
		{
			UIClip clip = e.Clip;
			int count = Count;
			// When the clip is empty, nothing is drawn and m_ctrlR keeps its previous contents.
			if (clip.EmptyClip)
				return;

			GetVisibleRects(e, clientArea.Location, count);

			for (int i = 0; i < count; i++)
			{
				UIElement uiElem = (UIElement)InnerList[i];
				// A width of zero filters out the empty rectangles given to hidden or clipped
				// children.
				if (m_ctrlR[i].Width > 0)
					uiElem.DrawElement(e, m_ctrlR[i].Location);
			}
		}


		internal void OnLayoutUpdated()
		{
			// When the owner carries LayoutUpdated, that flag is set on each child before the
			// child's own recalculation check.
			bool update = m_owner.HasFlags(ElementInternalFlags.LayoutUpdated);
			for (int i = 0; i < Count; i++)
			{
				UIElement uiElem = (UIElement)InnerList[i];
				if (update)
					uiElem.SetFlags(ElementInternalFlags.LayoutUpdated);
				if (uiElem.LayoutRecalculationNeeded)
					uiElem.ProcessLayoutUpdate();
			}
		}


		internal void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			for (int i = 0; i < Count; i++)
			{
				UIElement uiElem = (UIElement)InnerList[i];
				uiElem.Scale(includedFactor, excludedFactor);
			}
		}


		internal void ResetForeColor()
		{
			for (int i = 0; i < Count; i++)
			{
				UIElement child = (UIElement)InnerList[i];
				// Only UIControl children are handled; their font draw objects are reset along
				// with their fore color.
				if (child is UIControl)
				{
					child.ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					((UIControl)child).ResetForeColor();
				}
			}
		}


		internal void SetContainer(UIElementControl control, UIControl parent)
		{
			for (int i = 0; i < Count; i++)
			{
				((UIElement)InnerList[i]).SetContainer(control, parent);
			}
		}


		internal void OnFontChanged(UIElement fontOwner, Font font)
		{
			for (int i = 0; i < Count; i++)
			{
				UIElement el = (UIElement)InnerList[i];
				if (el is UIControl)
				{
					el.ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					if (el.AutoSize)
						el.SetAutoSizeInvalid();
					// Children with their own font keep it. The rest are passed the inherited font
					// owner and font.
					if (!((UIControl)el).HasOwnFont)
						((UIControl)el).OnFontChanged(fontOwner, font);
				}
			}
		}

		public void ReadXml(UIReader reader)
		{
			// Existing children are disposed, not merely removed, before the reader fills the
			// collection.
			DisposeAndClear();
			reader.ReadCollection(this, "Element", null);
		}


		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "Element", false);
		}
	}


	public class UIBaseElementCollection : UITemplateCollection
	{
		public UIBaseElementCollection()
			: base(null)
		{
		}


		public UIBaseElementCollection(UIControl owner)
			: base(owner)
		{
		}


		protected override void OnInsertComplete(int index, Object value)
		{
			UIElement element = value as UIElement;
			if (element != null)
			{
				// Without an owner, elements get a null container and parent, and the added hook
				// is not called.
				element.SetContainer(m_owner != null ? m_owner.ElementContainer : null, m_owner);
				if (m_owner != null)
					OnElementAdded(index, element);
			}
			base.OnInsertComplete(index, value);
		}


		protected override void OnRemoveComplete(int index, Object value)
		{
			UIElement element = value as UIElement;
			if (element != null)
			{
				element.SetContainer(null, null);
				if (m_owner != null)
					OnElementRemoved(index, element);
			}
			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// Empty hooks for derived collections, called only when an owner is set.
		/// </summary>
		internal virtual void OnElementRemoved(int index, UIElement e)
		{
		}

		internal virtual void OnElementAdded(int index, UIElement e)
		{
		}
	}
}

/*
 * Collection of UIElement children owned by a UIControl, built on CollectionBase, that passes
 * per-child operations down: flags, scaling, font and fore color, layout and container assignment.
 * Drawing takes two passes. GetVisibleRects stores each child's offset bounds in the reused
 * m_ctrlR array, leaving Rectangle.Empty for hidden or clipped children, and Draw then paints only
 * entries with positive width. Reading XML disposes the existing children before the reader fills
 * the collection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Renvaren.UIElements;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements 
{
	public class UITemplateCollection : System.Collections.CollectionBase, IUISerializable
	{
		#region private members
		internal UIControl	m_owner;
		Rectangle[] m_ctrlR = new Rectangle[0];
		#endregion
		
		#region constructors
		public UITemplateCollection(UIControl owner)
		{
			this.m_owner = owner;
		}
		/// <summary>
		/// Pre-fills count null slots directly in InnerList, bypassing the CollectionBase insert
		/// hooks, so slots can be assigned by index later.
		/// </summary>
		internal UITemplateCollection(UIControl owner, int count)
		{
			this.m_owner = owner;
			for (int i = 0; i < count; i++)
				InnerList.Add(null);
		}
		#endregion

		#region IList members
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
		/// <summary>
		/// Removes children from the end with redraw suspended, so each removal's hooks run without
		/// repainting. The previous SuspendedRedraw state is then restored, and a single Invalidate
		/// follows only if redraw was not already suspended and the owner is not disposed.
		/// </summary>
		protected override void OnClear()
		{
			int count = this.Count;
			if (count > 0) 
			{
				bool suspendedRedraw = m_owner != null && m_owner.SuspendedRedraw;
				if (m_owner != null)
					m_owner.SuspendedRedraw = true;
				for (int i = count-1; i >=0; i--)
					RemoveAt(i);
				if (m_owner != null)
					m_owner.SuspendedRedraw = suspendedRedraw;
				if (!suspendedRedraw && m_owner != null && !m_owner.m_isDisposed)
					m_owner.Invalidate();
			}
		}

		/// <summary>
		/// Copies like a memmove. When the source starts at or after the destination it copies
		/// forward, otherwise backward from the end, so overlapping ranges are read before they are
		/// overwritten. For example, source 0, destination 2, length 3 copies 2 to 4, then 1 to 3,
		/// then 0 to 2.
		/// </summary>
		internal static void Copy(UITemplateCollection sourceList, int sourceIndex, UITemplateCollection destinationList, int destinationIndex, int length)
		{
			if (sourceIndex >= destinationIndex) 
			{
				while (length>0) 
				{
					destinationList.InnerList[destinationIndex++] = sourceList.InnerList[sourceIndex++];
					length--;
				}
			}
			else 
			{
				sourceIndex += length;
				destinationIndex += length;
				while (length>0) 
				{
					destinationList.InnerList[--destinationIndex] = sourceList.InnerList[--sourceIndex];
					length--;
				}
			}
		}
		#endregion
		#region internal methods

		/// <internalonly/>
		internal virtual void DisposeAndClear()
		{
			// Disposes children from last to first, then Clear empties the list.
			for (int i = this.Count - 1; i >= 0; i--) 
			{
				((UIElement) this.InnerList[i]).Dispose();
			}
			this.Clear();
		}
		internal void SetFlags(ElementInternalFlags flags, ElementInternalFlags mask)
		{
			for (int i = 0; i < this.Count; i++)
			{
				((UIElement) this.InnerList[i]).SetFlags(flags, mask);
			}
		}
		#region Drawing
		internal void GetVisibleRects(UIPaintEventArgs e, Point location, int count)
		{
			// Scroll views shift their content, so location moves back by scroll position plus
			// view origin. For example, scroll (0,40) with origin (0,0) turns location (10,10)
			// into (10,-30).
			if (m_owner is UIScrollView) 
			{
				Point offset = ((UIScrollView) m_owner).ScrollPosition;
				Point viewOrigin = ((UIScrollView) m_owner).ViewOrigin;
				offset.Offset(viewOrigin.X, viewOrigin.Y);
				location.Offset(-offset.X, -offset.Y);
			}
			// m_ctrlR persists across paints and is resized only when the child count changes.
			if (m_ctrlR.Length != count)
				ArrayEx.Resize(ref m_ctrlR, count);
			Graphics g = null;
			// When UIRectangle.WinCEPlatform is true, the device context's clip region decides
			// visibility; otherwise the event's ClipRectangle is used.
			if (UIRectangle.WinCEPlatform)
				g = e.OutGraphics;
			if (g != null)
			{
				IntPtr hdc = g.GetHdc();
				try 
				{
					for (int i = 0; i < count; i++) 
					{
						UIElement ctrl = (UIElement) this.InnerList[i];
						if (!ctrl.ElementIsVisible) 
						{
							m_ctrlR[i] = Rectangle.Empty;
							continue;
						}
						m_ctrlR[i] = ctrl.Bounds;
						m_ctrlR[i].Offset(location.X, location.Y);
						HDCApi.RECT rc= new HDCApi.RECT(m_ctrlR[i]); 
						int eVis = HDCApi.RectVisible(hdc, ref rc);
						// A result of 0 from RectVisible means no part lies in the clip region, so
						// the child's rectangle becomes empty.
						if (eVis == 0)
							m_ctrlR[i] = Rectangle.Empty;

					}
				}	
				finally
				{
					// Released in finally so the Graphics is usable again even if a child throws.
					g.ReleaseHdc(hdc);
				}
			}
			else
			{
				Rectangle clip = e.ClipRectangle;
				for (int i = 0; i < count; i++) 
				{
					UIElement ctrl = (UIElement) this.InnerList[i];
					Rectangle r = Rectangle.Empty;
					if (ctrl.ElementIsVisible)
					{
						r = ctrl.Bounds;
						r.Offset(location.X, location.Y);
						// This path drops elements wholly outside the clip.
						if (!clip.IntersectsWith(r))
							r = Rectangle.Empty;
					}
					m_ctrlR[i] = r;
				}
			}
		}
		internal void Draw(UIPaintEventArgs e, Rectangle clientArea)
		{
			UIClip clip = e.Clip;
			int count = this.Count;
			
			// An empty clip skips both the visibility pass and painting.
			if (clip.EmptyClip)
				return;
			GetVisibleRects(e, clientArea.Location, count);
			for (int i = 0; i < count; i++) 
			{
				UIElement ctrl = (UIElement) this.InnerList[i];
				// A width of 0, set by GetVisibleRects for hidden or clipped children, means skip.
				if (m_ctrlR[i].Width > 0)
					ctrl.DrawElement(e, m_ctrlR[i].Location);
			}
		}

		#endregion
		internal void OnLayoutUpdated()
		{
			// When the owner carries LayoutUpdated, each child gets that flag before applying its
			// own layout changes.
			bool suspendInvalidate = m_owner.HasFlags(ElementInternalFlags.LayoutUpdated);
			for (int i = 0; i < this.Count; i++)
			{
				UIElement element = (UIElement) this.InnerList[i];
				if (suspendInvalidate)
					element.SetFlags(ElementInternalFlags.LayoutUpdated, true);
				element.ApplyLayoutChanges();
			}
		}
		
		internal void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			for (int i = 0; i < this.Count; i++)
			{
				UIElement element = (UIElement) this.InnerList[i];
				element.Scale(includedFactor, excludedFactor);
			}
		}

		internal void ResetForeColor()
		{
			for (int i = 0; i < this.Count; i++)
			{
				UIElement element = (UIElement) this.InnerList[i];
				// Only UIControl children are reset; other elements are left as they are.
				if (element is UIControl) 
				{
					element.ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					((UIControl) element).ResetForeColor();
				}
			}
		}

		internal void SetContainer(UIElementControl control, UIControl parent)
		{
			for (int i = 0; i < this.Count; i++)
			{
				((UIElement) this.InnerList[i]).SetContainer(control, parent);
			}
		}
		internal void OnFontChanged(UIElement fontOwner, Font font)
		{
			for (int i = 0; i < this.Count; i++)
			{
				UIElement element = (UIElement) this.InnerList[i];
				if (element is UIControl) 
				{
					element.ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					if (element.AutoSize)
						element.SetAutoSizeInvalid();
					// Children with their own font keep it; only their draw objects and auto-size
					// state are reset.
					if (!(((UIControl)element).HasOwnFont))
						((UIControl)element).OnFontChanged(fontOwner, font);
				}
			}
		}
		#endregion
		#region IUISerializable Members 
		public void ReadXml(UIReader reader)
		{
			// Existing children are disposed first, so reading replaces the contents rather than
			// appending.
			this.DisposeAndClear();
			reader.ReadCollection(this, "Element", null);
		}
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "Element", false);
		}
		#endregion

	}
}

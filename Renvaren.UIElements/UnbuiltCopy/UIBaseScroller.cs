/*
 * Models a scrollbar-like element that keeps a Value clamped between Minimum and Maximum, plus an
 * orientation. It caches the tracker rectangle in m_trackerRect. Any change to value, range,
 * orientation, layout, size or background resets the cache to empty. DrawElement,
 * MeasureRestorArea and hit tests then remeasure it through the overridable MeasureTracker. Mouse
 * input goes to an optional m_mouseHandler that derived classes install on mouse down and that is
 * dropped on mouse up. ScrollPositionChanged is raised with Start on mouse down and End on mouse
 * up. SaveBackground and RestoreBackground copy the pixels under the restore area to a 16-bit
 * bitmap and paint them back within the clip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements.Internals;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <exclude/>
	public class UIBaseScroller : UIControl
	{
		/// <summary>
		/// Thickness across the scroll direction: height when horizontal, width when vertical. It
		/// is set from DefaultSize, AttachScroller or the layout, and scaled in ScaleElement.
		/// </summary>
		private int _Size;
		
		/// <summary>
		/// Tracker rectangle in content-area coordinates. A rectangle with an empty size means
		/// stale, and callers test Size.IsEmpty before calling MeasureTracker again.
		/// </summary>
		internal Rectangle m_trackerRect = Rectangle.Empty;
		/// <summary>
		/// Tracker length limits in pixels. Both are scaled by the width factor in ScaleElement.
		/// </summary>
		internal int m_minTrackSize;
		internal int m_maxTrackSize;

		internal int m_maximum = 100;
		
		Orientation m_bOrientation;
		int m_value;
		int m_minimum;
		
		public UIBaseScroller() : this(Orientation.Vertical)
		{
		}

		/// <exclude/>
		public UIBaseScroller(Orientation bOrientation)
		{
			// The same set serves as mask and value, so all four flags are switched on.
			ElementInternalFlags flags = ElementInternalFlags.TransparentMouse | ElementInternalFlags.SaveBackground | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.CanInvalidateTemplate;
			this._Size = this.DefaultSize.Height;
			this.m_bOrientation = bOrientation;
			this.SetFlags(flags, flags);
			ElementLayout layout = ElementLayout.Empty;
			// A horizontal scroller sits at the bottom with a fixed height. A vertical one sits at
			// the right with a fixed width.
			if (this.m_bOrientation == Orientation.Horizontal)
			{
				layout.Height = this._Size;
				layout.VerticalAlignment = VAlignment.Bottom;
			}
			else  //vertical
			{
				layout.Width = this._Size;
				layout.HorizontalAlignment = HAlignment.Right;
			}
			this.Layout = layout;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return (ElementInternalFlags)0;
		}

		/// <summary>
		/// Area captured by the last SaveBackground. RestoreBackground reuses it so both calls
		/// cover the same pixels even if the tracker moved in between.
		/// </summary>
		private Rectangle m_restoreArea = Rectangle.Empty;

		/// <exclude/>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Every length uses factor.Width, whatever the orientation. For example, 11 scaled by
			// 1.5 truncates to 16.
			this._Size = (int)(this._Size * factor.Width);
			this.m_minTrackSize = (int)(this.m_minTrackSize * factor.Width);
			this.m_maxTrackSize = (int)(this.m_maxTrackSize * factor.Width);
			base.ScaleElement (factor, specified);
		}

		internal void AttachScroller(UIScrollView view, Orientation orientation, int scrollerSize)
		{
			// A non-positive size falls back to DefaultSize.Height.
			if (scrollerSize <= 0)
				scrollerSize = this.DefaultSize.Height;
			this.Parent = null;
			this.Visible = false;
			// The scroller is detached and hidden first, then turned into a template of the view
			// with the given thickness.
			this.SetFlags(ElementInternalFlags.Template | ElementInternalFlags.SaveBackground | ElementInternalFlags.CanInvalidateTemplate);
			this._Size = scrollerSize;

			if (orientation == Orientation.Horizontal)
			{
				// Maximum comes from the view before the layout is set. The Maximum setter may
				// clamp Value and raise both change events.
				Maximum = view.CalculateHorizontalMaxScrollPos();
				Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, 0, 0, 0, 0, 0, this._Size);
			}
			else  //vertical
			{
				Maximum = view.CalculateVerticalMaxScrollPos();
				Layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, this._Size, 0);
			}
			this.Orientation = orientation;

			// The view becomes the container, the scroller is scaled once, and then the view
			// relays out to make room for it.
			this.SetContainer(null, view);
			this.ScaleIfNotScaled();
			view.UpdateLayout();
		}

		internal int ScrollSize
		{ 
			get {return _Size;}
			set 
			{
				// Only the thickness dimension of Size changes. The length along the scroll
				// direction is kept, and nothing happens when the value is unchanged.
				if ( _Size == value)
					return;
				_Size = value;
				if (m_bOrientation == Orientation.Horizontal)
					Size = new Size(Size.Width, _Size);
				else
					Size = new Size(_Size, Size.Height);
			}
		}

		/// <exclude/>
		[DefaultValue(Orientation.Horizontal)]
		[XmlAttribute()]
		public Orientation Orientation
		{
			get { return m_bOrientation; }
			set
			{
				// A real change relays out and then raises ScrollPropertyChanged, which also
				// clears the tracker cache.
				if (m_bOrientation != value)
				{
					m_bOrientation = value;
					UpdateLayout();
					OnScrollPropertyChanged(ScrollerPropery.Orientation);
				}
			}
		}

		/// <exclude/>
		[DefaultValue(0)]
		[XmlAttribute()]
		public int Value
		{
			get { return m_value; }
			set
			{
				// Out-of-range input is clamped first. For example, with a range of 0..100,
				// setting 150 stores 100. The event carries ScrollType.None and fires only if the
				// stored value actually changes.
				if (value > m_maximum)
					value = m_maximum;
				else if (value < m_minimum)
					value = m_minimum;

				if (m_value != value)
				{
					m_value = value;
					m_trackerRect = Rectangle.Empty;
					OnScrollPositionChanged(ScrollType.None, m_value);
					InvalidateContent();
				}
			}
		}

		/// <exclude/>
		[XmlAttribute(), DefaultValue(100)]
		public int Maximum
		{
			get { return m_maximum; }
			set
			{
				// A maximum below Minimum is raised to Minimum. If Value then exceeds it, the
				// Value setter pulls it down, e.g. from 80 to 50, and raises ScrollPositionChanged
				// before ScrollPropertyChanged.
				if (value < m_minimum)
					value = m_minimum;
				if (m_maximum != value)
				{
					m_maximum = value;
					if (m_value > m_maximum)
						this.Value = m_maximum;
					OnScrollPropertyChanged(ScrollerPropery.Maximal);
					InvalidateContent();
				}
			}
		}

		/// <exclude/>
		[XmlAttribute(), DefaultValue(0)]
		public int Minimum
		{
			get { return m_minimum; }
			set
			{
				// Mirrors Maximum: a minimum above Maximum is lowered to Maximum, and Value is
				// raised to the new minimum if needed.
				if (value > m_maximum)
					value = m_maximum;
				if (m_minimum != value)
				{
					m_minimum = value;
					if (m_value < m_minimum)
						this.Value = m_minimum;
					OnScrollPropertyChanged(ScrollerPropery.Minimal);
					InvalidateContent();
				}
			}
		}
		
		private ElementLayout Reverse(ElementLayout layout)
		{
			ElementLayout dest = layout;

			switch (layout.HorizontalAlignment)
			{
				case HAlignment.Left:
					dest.VerticalAlignment = VAlignment.Top;
					break;
				case HAlignment.Right:
					dest.VerticalAlignment = VAlignment.Bottom;
					break;
				case HAlignment.Center:
					dest.VerticalAlignment = VAlignment.Center;
					break;
				case HAlignment.Stretch:
					dest.VerticalAlignment = VAlignment.Stretch;
					break;
			}
			switch (layout.VerticalAlignment)
			{
				case VAlignment.Top:
					dest.HorizontalAlignment = HAlignment.Left;
					break;
				case VAlignment.Bottom:
					dest.HorizontalAlignment = HAlignment.Right;
					break;
				case VAlignment.Center:
					dest.HorizontalAlignment = HAlignment.Center;
					break;
				case VAlignment.Stretch:
					dest.HorizontalAlignment = HAlignment.Stretch;
					break;
			}
			dest.Size = new Size(layout.Height, layout.Width);
			return dest;
		}

		internal protected override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
			m_trackerRect = Rectangle.Empty;
		}
		/// <exclude/>
		protected override void OnLayoutChanged(EventArgs e)
		{
			// The thickness is re-derived from the layout's cross dimension, so ScrollSize follows
			// layout edits.
			this._Size = (m_bOrientation == Orientation.Horizontal) ? m_layout.Height : m_layout.Width;
			m_trackerRect = Rectangle.Empty;
			base.OnLayoutChanged(e);
		}

		/// <exclude/>
		protected override void OnResize(Size newCtrlSize)
		{
			m_trackerRect = Rectangle.Empty;
			base.OnResize(newCtrlSize);
		}

		/// <exclude/>
		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			m_trackerRect = Rectangle.Empty;
			base.OnBackgroundChanged(sender, e);
		}

		/// <exclude/>
		protected virtual Rectangle MeasureTracker()
		{
			// The base version only returns the cache. Derived scrollers override it to compute
			// the thumb position.
			return m_trackerRect;
		}

		/// <exclude/>
		protected virtual Rectangle MeasureRestorArea()
		{
			// With a base brush, the whole element is the restore area. Otherwise only the tracker
			// is, shifted from content coordinates to element coordinates by the content
			// rectangle's origin.
			if (UIAppearance.HasBrush(m_baseAppearance))
				return new Rectangle(0, 0, this.Width, this.Height);

			Point cp = this.ContentRectangle.Location;
			if (m_trackerRect.Size.IsEmpty)
				m_trackerRect = this.MeasureTracker();

			return new Rectangle(cp.X + this.m_trackerRect.X, cp.Y + this.m_trackerRect.Y, m_trackerRect.Width, m_trackerRect.Height);
		}

		/// <exclude/>
		internal override void SaveBackground(UIPaintEventArgs e, Point pos)
		{
			m_restoreArea = this.MeasureRestorArea();
			Size size = m_restoreArea.Size;
			// The bitmap is created lazily and only for a non-empty area. It is reallocated only
			// when it must grow, so smaller areas reuse a larger bitmap.
			if (this._SavedBackground == null)
			{ 
				if (size.Width > 0 && size.Height > 0)
					this._SavedBackground = new VirtualBitmap(size.Width, size.Height, PixelFormat.Format16bppRgb565);
			}
			else if (size.Width > this._SavedBackground.Width || size.Height > this._SavedBackground.Height)
			{ 
				this._SavedBackground.Dispose();
				this._SavedBackground = new VirtualBitmap(size.Width, size.Height, PixelFormat.Format16bppRgb565);
			}

			if (this._SavedBackground != null)
			{
				Rectangle destRect = m_restoreArea;
				destRect.Offset(pos.X, pos.Y);
				// Pixels are copied from the element's area at pos into the bitmap's origin.
				_SavedBackground.BlitFrom(e.Graphics, destRect, 0, 0);
			}
		}

		/// <exclude/>
		internal override bool RestoreBackground(UIPaintEventArgs e, Point pos)
		{
			if (this._SavedBackground != null)
			{
				Rectangle destRect = m_restoreArea;
				destRect.Offset(pos.X, pos.Y);
				// Only the part inside the clip is repainted. For example, a destination of
				// (10,10,20,40) with a clip of (0,30,100,100) draws (10,30,20,20) from source
				// (0,20,20,20). The method returns true only if something was drawn.
				Rectangle drawRect = Rectangle.Intersect(destRect, e.Clip.Rectangle);
				if (!drawRect.IsEmpty)
				{
					Rectangle sourceRectangle = new Rectangle(drawRect.X - destRect.X, drawRect.Y - destRect.Y, drawRect.Width, drawRect.Height);
					Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, this._SavedBackground, drawRect.X, drawRect.Y, sourceRectangle);
					return true;
				}
			}
			return false;
		}

		/// <exclude/>
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			TemplateList templates = this.Templates;
			// Layout is processed before the tracker is measured, so the tracker matches the
			// current content rectangle.
			if (this.LayoutRecalculationNeeded)
				this.ProcessLayoutUpdate();
			if (m_trackerRect.Size.IsEmpty)
				m_trackerRect = this.MeasureTracker();
			// While a drag is in progress, focused-state draw objects are built before the base
			// draws.
			if (m_mouseHandler != null)
			{
				CreateActualDrawObjects(ElementState.Focused);
			}
			base.DrawElement (e, pos);
		}

		/// <exclude/>
		public event UIScrollPositionChangedEventHandler ScrollPositionChanged;

		internal virtual void OnScrollPositionChanged(ScrollType type, int newPos)
		{
			if (this.ScrollPositionChanged != null)
				ScrollPositionChanged(this, new UIScrollPositionChangedEvent(type, m_bOrientation, newPos));
		}

		/// <exclude/>
		public event UIScrollPropertyChangedEventHandler ScrollPropertyChanged;
		
		/// <exclude/>
		protected virtual void OnScrollPropertyChanged(ScrollerPropery propertyName)
		{
			// The tracker cache is cleared even when nobody subscribes.
			m_trackerRect = Rectangle.Empty;
			if (this.ScrollPropertyChanged != null)
				ScrollPropertyChanged(this, new UIScrollPropertyChangedEvent(propertyName));
		}

		/// <summary>
		/// The base version hits nothing. Subclasses override it to hit-test their tracker.
		/// </summary>
		internal virtual bool DoMouseHandle(UIMouseEventArgs e)
		{
			return false;
		}

		/// <exclude/>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (!Enabled)
				return;

			// Start is raised before any handler runs, and it is raised even when no handler is
			// installed.
			OnScrollPositionChanged(ScrollType.Start, this.Value);
			if (m_mouseHandler != null)
			{
				if (!UIBrushBase.IsNull(this.FocusedBackground))
				{
					ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
					Invalidate();
				}

				// Mouse and touch capture keep moves and the release routed here when the pointer
				// leaves the element.
				Capture = true;
				e.TouchCapture = true;
				m_mouseHandler.ProcessMouseDown(e);
			}
			base.OnMouseDown(e);
		}

		/// <exclude/>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (!Enabled)
				return;

			if (m_mouseHandler != null)
			{
				m_mouseHandler.ProcessMouseMove(e);
			}

			base.OnMouseMove(e);
		}

		/// <exclude/>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (!Enabled)
				return;

			if (m_mouseHandler != null)
			{
				m_mouseHandler.ProcessMouseUp(e);
				// The handler is dropped after it processes the release, so the next press starts
				// a fresh drag.
				m_mouseHandler = null;

				if (!UIBrushBase.IsNull(this.FocusedBackground))
				{
					ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
					Invalidate();
				}

				Capture = false;
				e.TouchCapture = false;
			}
			
			base.OnMouseUp(e);
			// End is raised after base handling whether or not a handler existed. A disabled
			// scroller returns earlier and raises nothing.
			OnScrollPositionChanged(ScrollType.End, this.Value);
		}

		/// <summary>
		/// Non-null only between mouse down and mouse up.
		/// </summary>
		internal IMouseHandler m_mouseHandler = null;

		/// <exclude/>
		internal abstract class IMouseHandler
		{
			protected UIBaseScroller m_scroller;
			/// <summary>
			/// Value units per pixel of thumb travel. It stays 0 when there is no travel.
			/// </summary>
			protected double m_pointsPerPixel;

			protected int m_scrollerRange;
			protected int m_scrollerSize;

			/// <exclude/>
			public abstract void ProcessMouseDown(UIMouseEventArgs e);
			/// <exclude/>
			public abstract void ProcessMouseMove(UIMouseEventArgs e);
			/// <exclude/>
			public abstract void ProcessMouseUp(UIMouseEventArgs e);

			/// <summary>
			/// Snapshots the range and the travel when the drag starts. Travel is the content
			/// length minus the tracker length. For example, a height of 200 with a tracker of 40
			/// gives 160, and a range of 100 gives 0.625 points per pixel.
			/// </summary>
			public IMouseHandler(UIBaseScroller scroller, Size trackerSize)
			{
				this.m_scroller = scroller;
				this.m_scrollerRange = scroller.Maximum - scroller.Minimum;
				if (m_scroller.Orientation == Orientation.Vertical)
					this.m_scrollerSize = m_scroller.ContentRectangle.Height - trackerSize.Height;
				else
					this.m_scrollerSize = m_scroller.ContentRectangle.Width - trackerSize.Width;

				if (this.m_scrollerSize > 0)
					this.m_pointsPerPixel = (double)this.m_scrollerRange / (double)this.m_scrollerSize;
			}

			/// <summary>
			/// Maps a tracker offset to a value. An offset at or below 0 gives Minimum, an offset
			/// beyond the travel gives Maximum, and anything else gives Minimum plus the truncated
			/// product. For example, offset 80 × 0.625 gives 50.
			/// </summary>
			protected int CalculatePosition(int trackerPos)
			{
				if (trackerPos <= 0)
					return m_scroller.Minimum;

				if (trackerPos > m_scrollerSize)
					return m_scroller.Maximum;

				else
					return m_scroller.Minimum + (int)(this.m_pointsPerPixel * trackerPos);
			}

		
		}

		/// <summary>
		/// Sets the value with no clamping, no events and no repaint. It only clears the tracker
		/// cache.
		/// </summary>
		internal void SetScrollPos(int value)
		{
			this.m_value = value;
			this.m_trackerRect = Rectangle.Empty;
		}
		/// <summary>
		/// Replaces the range and clamps the value without raising events or invalidating the
		/// element.
		/// </summary>
		internal void SetScrollPos(int value, int min, int max)
		{
			m_minimum = min;
			m_maximum = max;
			
			if (value < m_minimum)
				value = m_minimum;
			else if (value > m_maximum)
				value = m_maximum;

			this.m_value = value;
			this.m_trackerRect = Rectangle.Empty;
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			// The scroller's own default brush is null, so no background is painted beneath the
			// tracker.
			p.m_brush.MakeNULL();
		}
	}
}

/*
 * Implements a scroll indicator drawn as a single thumb template inside the content area.
 * MeasureTracker sizes the thumb from the range and the min/max thumb sizes. ThumbMouseHandler
 * turns pointer displacement since mouse down into Value. The thumb is created on first access
 * through OnCreateButton and subscribed for invalidation. m_bLockUpdate mutes that forwarding
 * while templates scale or the element resizes. Each new press anywhere on the element installs a
 * handler seeded from the current tracker rectangle.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <exclude/>
	public class UIScrollIndicator : UIBaseScroller
	{
		/// <summary>
		/// Indexes into m_templates. Only Thumb is produced by this class's OnCreateButton, and the
		/// other types yield null.
		/// </summary>
		internal enum ButtonType
		{
			Thumb,
			UpButton,
			DownButton
		}

		internal TemplateList m_templates = new TemplateList(3);

		/// <summary>
		/// Suppresses OnTemplateInvalidated. Callers save the previous value and restore it, so
		/// nested locks unwind correctly.
		/// </summary>
		internal bool m_bLockUpdate = false;
		
		DrawObjects	m_trackerDrawObj = new DrawObjects();

		public UIScrollIndicator() : this(Orientation.Horizontal)
		{
		}

		/// <exclude/>
		public UIScrollIndicator(Orientation bOrientation) : base(bOrientation)
		{
			m_minTrackSize = 20;
			SetFlags(ElementInternalFlags.ClipRoundedBounds, ElementInternalFlags.TransparentMouse | ElementInternalFlags.ClipRoundedBounds);
		}

		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribes from every template's invalidation before disposing and empties the
			// tracker draw objects.
			if (disposing)
			{
				if (!m_templates.IsDisposed)
				{
					for (int i = 0; i < m_templates.List.Count; ++i)
					{
						if (m_templates[i] != null) 
							m_templates[i].Invalidated -= new UIInvalidateEventHandler(OnTemplateInvalidated);
					}
				}
				if (m_trackerDrawObj != null)
				{
					m_trackerDrawObj.Empty();
					m_trackerDrawObj = null;
				}
			}
			
			base.Dispose (disposing);
		}

		/// <exclude/>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			bool updateLock = m_bLockUpdate;
			m_bLockUpdate = true;
			m_templates.Scale(factor);
			m_bLockUpdate = updateLock;

			base.ScaleElement (factor, specified);
		}

		/// <exclude/>
		protected internal override Size DefaultSize
		{
			get
			{
				// The base constructor takes its thickness from the height, 11.
				return new Size(200, 11);
			}
		}

		/// <exclude/>
		internal override TemplateList Templates
		{
			get
			{
				return m_templates;
			}
		}

		/// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIScrollThumb Thumb
		{ 
			get
			{ 
				// Created on first access. The cast relies on OnCreateButton returning a
				// UIScrollThumb for Thumb.
				if (m_templates[(int)ButtonType.Thumb] == null)
					CreateButton(ButtonType.Thumb);
				return (UIScrollThumb)m_templates[(int)ButtonType.Thumb];
			}
		}
		
		internal void CreateButton(ButtonType type)
		{
			UIButton button = OnCreateButton(type);
			m_templates[(int)type] = button;
			if (button != null)
			{
				// The button is made non-focusable, registered and scaled as a template, and its
				// invalidations are forwarded. LayoutUpdated is also flagged on this element.
				button.IsFocusable = false;
				button.RegisterAsTemplate(this);
				button.ScaleIfNotScaled();
				SetFlags(ElementInternalFlags.LayoutUpdated);
				button.Invalidated +=new UIInvalidateEventHandler(OnTemplateInvalidated);
			}
		}

		/// <exclude/>
		public void OnTemplateInvalidated(object sender, UIInvalidateEventArgs e)
		{
			if (m_bLockUpdate)
				return;
			if (sender is UIButton)
			{
				// The thumb moves within the content area, so its invalidation repaints the whole
				// content. Other buttons invalidate only their bounds.
				if (sender == m_templates[(int)ButtonType.Thumb])
				{
					InvalidateContent();
					return;
				}

				Rectangle rect = ((UIButton)sender).Bounds;
				Invalidate(rect);
			}
		}

		internal virtual UIButton OnCreateButton(ButtonType type)
		{
			if (type == ButtonType.Thumb)
				return new UIScrollThumb(ScrollBarThumbGripStyle.None);

			return null;
		}

		/// <exclude/>
		[XmlAttribute()]
		public int MinimalThumbSize
		{
			get { return m_minTrackSize; }
			set
			{ 
				// Values below 1 become 1.
				if (value < 1)
					value = 1;
				if (m_minTrackSize != value)
				{
					m_minTrackSize = value;
					m_trackerRect = Rectangle.Empty;
					InvalidateContent();
				}
			}
		}

		/// <exclude/>
		protected bool ShouldSerializeMinimalThumbSize()
		{
			// Serialized only when the value differs from the DPI-scaled default of 20.
			return m_minTrackSize != Constants.DPIScaleX(20);
		}

		/// <exclude/>
		[XmlAttribute()]
		[DefaultValue(0)]
		public int MaximalThumbSize
		{
			get { return m_maxTrackSize; }
			set
			{ 
				// No clamping is applied here. MeasureTracker enforces the maximum only when it is
				// at least the minimum, so the default 0 imposes no cap.
				if (m_maxTrackSize != value)
				{
					m_maxTrackSize = value;
					m_trackerRect = Rectangle.Empty;
					InvalidateContent();
				}
			}
		}

		/// <exclude/>
		protected override void OnResize(Size newCtrlSize)
		{
			bool updateLock = m_bLockUpdate;
			m_bLockUpdate = true;
			// Layout is updated under the lock, so thumb invalidations during relayout are not
			// forwarded.
			UpdateLayout();
			m_bLockUpdate = updateLock;
			base.OnResize (newCtrlSize);
		}

		/// <exclude/>
		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated ();

			UIButton b;
			if ((b = m_templates[(int)ButtonType.Thumb] as UIButton) != null)
				b.m_layout = ElementLayout.Empty;
		}

		/// <exclude/>
		protected override Rectangle MeasureTracker()
		{
			// When the range is non-positive or the track length is at most the floor, the thumb
			// fills the content. Otherwise the thumb length is the track length minus the range,
			// clamped to the min/max sizes. For example, 200 - 100 gives 100, while 200 - 500 is
			// raised to the minimum of 20.
			Rectangle r = ContentRectangle;
			int minThumbSize = 8;
			int maxSize = Maximum - Minimum;
			int value = Value - Minimum;

			int width = r.Width, height = r.Height;
			if (maxSize <= 0)
				return new Rectangle(0, 0, width, height);

			// The floor for a shrunk thumb is 8, or 2r+2 with rounded corners; for example, a
			// radius of 2 gives 6.
			if (Thumb.RoundedCornerRadius > 0)
				minThumbSize = 2 * Thumb.RoundedCornerRadius + 2;

			int totalSize, thumbSize;
			if (this.Orientation == Orientation.Horizontal)
				totalSize = width;
			else
				totalSize = height;

			if (totalSize <= minThumbSize)
				return new Rectangle(0, 0, width, height);

			//if the range of scrollbar is 0, the thumb are max size of track
			thumbSize = totalSize - maxSize;
			//now see if thumb in bounds
			if (thumbSize < this.m_minTrackSize)
				thumbSize = this.m_minTrackSize;
			else if (thumbSize > this.m_maxTrackSize && this.m_maxTrackSize >= this.m_minTrackSize)
				thumbSize = this.m_maxTrackSize;

			int thumbPos;
			// A value outside the range, which SetScrollPos(int) allows, shrinks the thumb in
			// proportion to the overshoot. For example, value -50 on a 200 px track turns a 100 px
			// thumb into 75 at position 0.
			if (value < 0)
			{
				thumbPos = 0;
				thumbSize = thumbSize * (totalSize + value) / totalSize;
				if (thumbSize < minThumbSize)
					thumbSize = minThumbSize;
			}
			else if (value > maxSize)
			{
				thumbSize = thumbSize * (totalSize - (value - maxSize)) / totalSize;
				if (thumbSize < minThumbSize)
					thumbSize = minThumbSize;
				thumbPos = totalSize - thumbSize;
			}
			else
			{
				// The product is computed in long to avoid int overflow. For example, value 50 ×
				// (200 - 100) / 100 gives position 50.
				long pos1 = (long)value * (long)(totalSize - thumbSize);
				long pos2 = pos1 / maxSize;
				thumbPos = (int)pos2;
			}

			if (this.Orientation == Orientation.Horizontal)
				return new Rectangle(thumbPos, 0, thumbSize, height);
			return new Rectangle(0, thumbPos, width, thumbSize);
		}

		/// <exclude/>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			UIScrollThumb thumb = this.Thumb;
			UIButton btn;
			if (thumb != null)
			{
				btn = thumb;
				// The thumb shows as checked while a drag is active and is drawn only when the
				// tracker has a non-empty size.
				btn.Check = (m_mouseHandler != null);

				if (m_trackerRect.Width > 0 && m_trackerRect.Height > 0)
					this.DrawFixedTemplate(e, btn, m_trackerRect, rect.Location);
			}
		}

		internal override bool DoMouseHandle(UIMouseEventArgs e)
		{
			// Hit-tests along the scroll axis only, with both edges inclusive. The mouse point is
			// turned into content coordinates by subtracting the element location and the content
			// origin.
			Point mp = e.Location;
			Point lp = Location;
			Point cp = ContentRectangle.Location;

			if (m_trackerRect.Size.IsEmpty)
				m_trackerRect = this.MeasureTracker();

			int mousePos;
			if (this.Orientation == Orientation.Horizontal)
			{
				mousePos = mp.X - lp.X - cp.X;
				return m_trackerRect.Left <= mousePos && m_trackerRect.Right >= mousePos;
			}
			else
			{
				mousePos = mp.Y - lp.Y - cp.Y;
				return m_trackerRect.Top <= mousePos && m_trackerRect.Bottom >= mousePos;
			}
		}

		internal class ThumbMouseHandler : IMouseHandler
		{
			protected UIButton m_tracker;
			protected int downPosition;

			public ThumbMouseHandler(UIScrollIndicator ctrl, Rectangle trackerSize) : base(ctrl, trackerSize.Size)
			{
				m_tracker = (m_scroller as UIScrollIndicator).Thumb;
				// Records the tracker's starting offset along the scroll axis.
				this.downPosition = (this.m_scroller.Orientation == Orientation.Vertical) ? (trackerSize.Y) : (trackerSize.X);
			}

			public override void ProcessMouseDown(UIMouseEventArgs e)
			{
				this.m_tracker.Check = true;
				this.m_scroller.InvalidateContent();
			}

			public override void ProcessMouseUp(UIMouseEventArgs e)
			{
				this.m_tracker.Check = false;
				this.m_scroller.InvalidateContent();
			}

			public override void ProcessMouseMove(UIMouseEventArgs e)
			{
				int delta;
				if (m_scroller.Orientation == Orientation.Vertical)
				{
					Point mp = e.Location;
					// The displacement is measured from the original press point, not the previous
					// move. For example, a thumb at 40 dragged 40 px maps offset 80 through
					// CalculatePosition.
					delta = mp.Y - e.MouseDownLocation.Y;
				}
				else
				{
					Point mp = e.Location;
					delta = mp.X - e.MouseDownLocation.X;
				}

				this.m_scroller.Value = CalculatePosition(downPosition + delta);
			}
		}

		/// <exclude/>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			// A press during an active drag creates no second handler and only runs the base
			// handling.
			if (m_mouseHandler != null)
			{
				base.OnMouseDown (e);
				return;
			}

			if (!Enabled)
				return;

			if (m_trackerRect.Size.IsEmpty)
				m_trackerRect = this.MeasureTracker();

			// The handler is installed before base.OnMouseDown so the base forwards this press to
			// it and sets capture.
			m_mouseHandler = new ThumbMouseHandler(this, m_trackerRect);
			base.OnMouseDown (e);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			// Gives the element 3 px of padding. The appearance parameter is replaced by the Thumb
			// style's appearance, so only the thumb's normal and pressed looks are set, with
			// corner radius 2 and border scaling disabled.
			this.Padding = new Thickness(3);
			UIStyle elStyle = style.AddElementStyle("Thumb");

			if (elStyle != null)
			{
				p = elStyle.UIBaseAppearance;
				elStyle.m_roundedCornerRadius = 2;
				p.Set(Color.FromArgb(0x40000000), Color.FromArgb(0, 0, 0), Color.Transparent, 1);
				UIAppearance.Set(ref p.Pressed, Color.White, Color.FromArgb(0, 0, 0), Color.Transparent, 1);
				p.Brush.DisableBorderScale = true;
				p.Pressed.m_brush.DisableBorderScale = true;
			}
		}
	}
}

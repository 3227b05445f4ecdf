namespace Renvaren.UIElements
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Internals;
	using Themes;

	/// <summary>
	/// This control represents a scroll indicator.
	/// </summary>
	public class UIScrollIndicator : UIBaseScroller
	{
		/// <summary>
		/// Creates a horizontal scroll indicator
		/// </summary>
		public UIScrollIndicator()
			: this(Orientation.Horizontal)
		{
		}
		DrawObjects m_trackerDrawObj = new DrawObjects();
		internal bool m_bLockUpdate;
		internal TemplateList m_templates = new TemplateList(3);
		internal enum ButtonType { Thumb, UpButton, DownButton }

		/// <summary>
		/// Creates a scroll indicator
		/// </summary>
		/// <param name="bOrientation">The orientation of the scroll indicator</param>
		public UIScrollIndicator(Orientation bOrientation)
			: base(bOrientation)
		{
			m_minTrackSize = 20;
			SetFlags(ElementInternalFlags.ClipRoundedBounds, ElementInternalFlags.TransparentMouse | ElementInternalFlags.ClipRoundedBounds);
		}

		/// <summary>
		/// Disposes the scroll indicator object
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are detached so the templates no longer hold a reference back to this
				// control.
				if (!m_templates.IsDisposed)
					for (int i = 0; i < m_templates.List.Count; i++)
						if (m_templates[i] != null)
							m_templates[i].Invalidated -= new UIInvalidateEventHandler(OnTemplateInvalidated);

				if (this.m_trackerDrawObj != null)
				{
					this.m_trackerDrawObj.Empty();
					this.m_trackerDrawObj = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Scales the scroll indicator
		/// </summary>
		/// <param name="factor">The scaling factor</param>
		/// <param name="specified">The bounds</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Updates are locked while the templates are scaled so their invalidations do not
			// repaint the control midway; the previous lock state is restored so nested locks stay
			// in force.
			bool lockUpdate = m_bLockUpdate;
			m_bLockUpdate = true;

			m_templates.Scale(factor);

			m_bLockUpdate = lockUpdate;
			base.ScaleElement(factor, specified);
		}

		/// <summary>
		/// The default size of the scroll indicator
		/// </summary>
		protected internal override Size DefaultSize
		{
			get 
			{ 
				return new Size(200, 11); 
			}
		}

		/// <summary>
		/// Gets the template list of the scroll indicator
		/// </summary>
		internal override TemplateList Templates 
		{
			get { return m_templates; }
		}
		/// <summary>
		/// The thumb of the  scroll indicator
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIScrollThumb Thumb
		{
			get
			{
				// The thumb template is created the first time it is requested.
				if (m_templates[(int)ButtonType.Thumb] == null)
					CreateButton(ButtonType.Thumb);
				return (UIScrollThumb)m_templates[(int)ButtonType.Thumb];
			}
		}

		internal void CreateButton(ButtonType type)
		{
			UIButton btn = this.OnCreateButton(type);
			m_templates[(int)type] = btn;
			if (btn != null)
			{
				btn.IsFocusable = false;
				btn.RegisterAsTemplate(this);
				btn.ScaleIfNotScaled();
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				btn.Invalidated += new UIInvalidateEventHandler(OnTemplateInvalidated);
			}
		}

		/// <summary>
		/// This method handles the invalidations of template containers of the scroll indicator
		/// </summary>
		/// <param name="sender">The object that has called the method</param>
		/// <param name="e">Invalidation parameters</param>
		public void OnTemplateInvalidated(object sender, UIInvalidateEventArgs e)
		{
			// Invalidations raised while updates are locked are ignored, since the caller repaints
			// afterwards.
			if (m_bLockUpdate == true)
				return;

			if (sender is UIButton)
			{
				// A change to the thumb repaints the whole content because the thumb can sit
				// anywhere on the track; other buttons repaint only their own bounds.
				if (sender == m_templates[(int)ButtonType.Thumb])
				{
					InvalidateContent();
				}
				else
				{
					UIButton ctl = (UIButton)sender;
					Rectangle invalidRect = ctl.Bounds;
					Invalidate(invalidRect);
				}
			}
		}

		internal virtual UIButton OnCreateButton(ButtonType type)
		{
			switch (type)
			{
				case ButtonType.Thumb: return new UIScrollThumb(ScrollBarThumbGripStyle.None);
			}
			return null;
		}

		/// <summary>
		/// The size of the minimal thumb
		/// </summary>
		[XmlAttribute]
		public int MinimalThumbSize
		{
			get { return m_minTrackSize; }
			set
			{
				// Values below 1 are raised to 1 so the thumb always keeps some size.
				if (value < 1)
					value = 1;
				if (m_minTrackSize != value)
				{
					m_minTrackSize = value;
					// Clearing the cached tracker rectangle forces MeasureTracker to run again
					// with the new limit.
					m_trackerRect = Rectangle.Empty;
					InvalidateContent();
				}
			}
		}

		protected bool ShouldSerializeMinimalThumbSize()
		{
			// The minimum is serialized only when it differs from the default of 20 scaled to the
			// screen DPI.
			return m_minTrackSize != Constants.DPIScaleX(20);
		}

		/// <summary>
		/// The size of the maximal thumb
		/// </summary>
		[XmlAttribute, DefaultValue(0)]
		public int MaximalThumbSize
		{
			get { return m_maxTrackSize; }
			set
			{
				if (m_maxTrackSize != value)
				{
					m_maxTrackSize = value;
					m_trackerRect = Rectangle.Empty;
					InvalidateContent();
				}
			}
		}

		/// <summary>
		/// Called when the control is resized
		/// </summary>
		/// <param name="newCtrlSize">The new size of the control</param>
		protected override void OnResize(Size newCtrlSize)
		{
			// Template invalidations raised during the layout update are suppressed, and the
			// previous lock state is restored afterwards.
			bool lockUpdate = m_bLockUpdate;
			m_bLockUpdate = true;
			UpdateLayout();
			m_bLockUpdate = lockUpdate;
			base.OnResize(newCtrlSize);
		}

		/// <summary>
		/// This method is called when the scroll indicator has been changed
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
			UIButton child;
			if ((child = (UIButton)m_templates[(int)ButtonType.Thumb]) != null)
				child.m_layout = ElementLayout.Empty;
		}

		/// <summary>
		/// This method calculates the size of the tracker
		/// </summary>
		/// <returns>The rectangle of the tracker</returns>
		protected override Rectangle MeasureTracker()
		{
			Rectangle contentRect = ContentRectangle;
			int minSize = 8;
			Int64 numCtrlTotalPixels;
			Int64 numCtrlNumeratorOfRatio;
			int controlTotalPixels;
			int controlPixelsTotheLeft;
			int thumbSize;
			int thumbPosition;
			int range = Maximum - Minimum;
			int current = Value - Minimum;

			int width = contentRect.Width;
			int height = contentRect.Height;

			// With no range to scroll the thumb fills the whole content area.
			if (range <= 0)
				return new Rectangle(0, 0, width, height);

			// The thumb must be long enough to hold both rounded corners plus a pixel on each
			// side.
			if (Thumb.RoundedCornerRadius > 0)
				minSize = (2 * Thumb.RoundedCornerRadius + 2);

			if (Orientation == Orientation.Horizontal)
			{
				controlTotalPixels = width;
			}
			else
			{
				controlTotalPixels = height;
			}

			// A track too short for the smallest thumb fills the whole content area with the
			// thumb.
			if (controlTotalPixels <= minSize)
			{
				return new Rectangle(0, 0, width, height);
			}

			// The thumb shrinks by one pixel for every unit of range, so a 200-pixel track with a
			// range of 150 gives a 50-pixel thumb before the minimum and maximum limits apply.
			thumbSize = controlTotalPixels - range;
			if (thumbSize < m_minTrackSize)
				thumbSize = m_minTrackSize;
			else if (thumbSize > m_maxTrackSize && m_maxTrackSize >= m_minTrackSize)
				thumbSize = m_maxTrackSize;

			// When the value lies before Minimum the thumb stays at the start and shrinks in
			// proportion to the overshoot, but never below minSize.
			if (current < 0)
			{
				controlPixelsTotheLeft = 0;
				if ((thumbSize = (thumbSize * (controlTotalPixels + current)) / controlTotalPixels) < minSize)
					thumbSize = minSize;
			}
			else if (current > range)
			{
				if ((thumbSize = (thumbSize * (controlTotalPixels - (current - range))) / controlTotalPixels) < minSize)
					thumbSize = minSize;
				controlPixelsTotheLeft = controlTotalPixels - thumbSize;
			}
			else
			{
				// The product is computed in 64 bits because the value offset times the free track
				// length can overflow an int for large ranges; e.g. current 75 of range 150 on 150
				// free pixels gives a position of 75.
				numCtrlTotalPixels = (Int64)current * (controlTotalPixels - thumbSize);
				numCtrlNumeratorOfRatio = numCtrlTotalPixels / range;
				controlPixelsTotheLeft = (int)numCtrlNumeratorOfRatio;
			}
			thumbPosition = controlPixelsTotheLeft;

			if (Orientation != Orientation.Horizontal)
			{
				return new Rectangle(0, thumbPosition, width, thumbSize);
			}
			return new Rectangle(thumbPosition, 0, thumbSize, height);
		}

		/// <summary>
		/// Paints the scroll indicator
		/// </summary>
		/// <param name="rect">The bounds of the control</param>
		/// <param name="e">Paint parameters</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			UIButton thumb = Thumb;
			UIButton child;

			if (thumb != null)
			{
				child = thumb;
				// The thumb is drawn pressed while a drag is in progress.
				child.Check = (m_mouseHandler != null);

				if (m_trackerRect.Width > 0 && m_trackerRect.Height > 0)
					DrawFixedTemplate(e, child, m_trackerRect, rect.Location);
			}
		}

		/// <summary>
		/// Determines whether the cursor is over the tracker of the scrollbar
		/// </summary>
		/// <param name="e">The state of the mouse</param>
		/// <returns>True, if the mouse is over the tracker, false otherwise</returns>
		internal override bool DoMouseHandle(UIMouseEventArgs e)
		{
			int pt;
			Point position = e.Location;
			Point ctlLocation = Location;
			Point contentLocation = ContentRectangle.Location;
			// The tracker rectangle is measured on demand when no cached size exists.
			if (m_trackerRect.Size.IsEmpty)
				m_trackerRect = MeasureTracker();

			if (Orientation == Orientation.Horizontal)
			{
				// The pointer is converted into the content area's coordinates so it can be
				// compared with the tracker rectangle.
				pt = position.X - ctlLocation.X - contentLocation.X;
				return m_trackerRect.Left <= pt && m_trackerRect.Right >= pt;
			}
			else
			{
				pt = position.Y - ctlLocation.Y - contentLocation.Y;
				return m_trackerRect.Top <= pt && m_trackerRect.Bottom >= pt;
			}
		}

		/// <summary>
		/// This method handles the OnMouseDown event and checks whether the mouse has been clicked on the tracker
		/// </summary>
		/// <param name="e">The state of the mouse</param>		
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			// While a drag is already being handled, further presses are passed on to that
			// handler.
			if (m_mouseHandler != null)
			{
				base.OnMouseDown(e);
				return;
			}

			if (Enabled)
			{
				if (m_trackerRect.Size.IsEmpty)
					m_trackerRect = MeasureTracker();
				m_mouseHandler = new ThumbMouseHandler(this, m_trackerRect);
				base.OnMouseDown(e);
			}
		}

		/// <summary>
		/// This internal class handles the tracking of the mouse cursor over the scroll indicator tracker
		/// </summary>
		internal class ThumbMouseHandler : IMouseHandler
		{
			protected UIButton m_tracker;
			protected int downPosition;

			public ThumbMouseHandler(UIScrollIndicator ctrl, Rectangle trackerSize) : base(ctrl, trackerSize.Size)
			{
				this.m_tracker = ((UIScrollIndicator)m_scroller).Thumb;
				// The thumb's start coordinate at press time is the base that the drag offsets are
				// added to.
				this.downPosition = m_scroller.Orientation == Orientation.Vertical ? trackerSize.Y : trackerSize.X;
			}

			public override void ProcessMouseDown(UIMouseEventArgs e)
			{
				m_tracker.Check = true;
				m_scroller.InvalidateContent();
			}

			public override void ProcessMouseUp(UIMouseEventArgs e)
			{
				m_tracker.Check = false;
				m_scroller.InvalidateContent();				
			}

			public override void ProcessMouseMove(UIMouseEventArgs e)
			{
				int offset;
				if (m_scroller.Orientation == Orientation.Vertical)
				{
					Point position = e.Location;
					offset = position.Y - e.MouseDownLocation.Y;
				}
				else
				{
					Point position = e.Location;
					offset = position.X - e.MouseDownLocation.X;
				}
				// The new thumb start is the start at press time plus the distance moved since the
				// press, converted into a value.
				m_scroller.Value = CalculatePosition(downPosition + offset);
			}
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
		{
			// The padding keeps the thumb away from the control's edges.
			this.Padding = new Thickness(3);

			UIStyle thumbStyle = style.AddElementStyle("Thumb");
			if (thumbStyle != null)
			{
				p = thumbStyle.UIBaseAppearance;
				thumbStyle.m_roundedCornerRadius = 2;
				p.Set(Color.FromArgb(64, Color.Black), Color.FromArgb(0, 0, 0), Color.Transparent, 1);
				UIAppearance.Set(ref p.Pressed, Color.White, Color.FromArgb(0, 0, 0), Color.Transparent, 1);
				p.Brush.DisableBorderScale = true;
				p.Pressed.m_brush.DisableBorderScale = true;
			}
		}

	}
}

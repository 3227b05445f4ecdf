using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
    using Renvaren.Drawing;
    using Renvaren.UIElements.Internals;

	#region UIScrollThumb

	/// <summary>
	/// Represents a control that is contained within scroller control.
	/// </summary>
	public class UIScrollThumb : UIButton
	{
		internal ScrollBarThumbGripStyle DefaultGripStyle;
		private ScrollBarThumbGripStyle _gripStyle;

		private int _gripLines = 3;
		private int _gripSpacing = Constants.DPIScaleX(2);
		private int _gripLineThickness = Constants.DPIScaleX(1);
		private Color _gripColor = Color.Black;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIScrollThumb"/> class.
		/// </summary>
		public UIScrollThumb()
			: this(ScrollBarThumbGripStyle.None)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIScrollThumb"/> class.
		/// </summary>
		/// <param name="gripStyle">Grip style.</param>
		public UIScrollThumb(ScrollBarThumbGripStyle gripStyle)
		{
			DefaultGripStyle = gripStyle;
			_gripStyle = DefaultGripStyle;
		}

		/// <summary>
		/// Gets or sets the style of the grip for scroll bar's thumb.
		/// </summary>
		[XmlAttribute]
		public ScrollBarThumbGripStyle GripStyle 
		{
			get {
				return _gripStyle;
			}
			set {
				if(_gripStyle != value) {
					_gripStyle = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether the <see cref="GripStyle"/> property should be serialized.
		/// </summary>
		/// <returns>A value indicating whether the <see cref="GripStyle"/> property should be serialized.</returns>
		protected bool ShouldSerializeGripStyle()
		{
			return _gripStyle != DefaultGripStyle;
		}

		/// <summary>
		/// Gets or sets the color of the grip.
		/// </summary>
		[XmlAttribute, System.ComponentModel.DefaultValue("FF000000")]
		public Color GripColor
		{
			get {
				return _gripColor;
			}
			set {
				if(_gripColor != value) {
					_gripColor = value;
					if(_gripBrush != null) {
						_gripBrush.Dispose();
						_gripBrush = null;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of lines of the grip for scroll bar's thumb.
		/// </summary>
		[XmlAttribute, System.ComponentModel.DefaultValue(3)]
		public int GripLines 
		{
			get {
				return _gripLines;
			}
			set {
				if(value < 0) {
					value = 0;
				}
				if(_gripLines != value) {
					_gripLines = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Handles element's OnPaint operation.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> that contains the event data.</param>
		/// <param name="rect">A <see cref="Rectangle"/> that indicates the size of the visible area.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			base.OnPaint (e, rect);
			// Nothing is drawn for the None style, for zero lines, or for a fully transparent
			// color. This also means no brush or bitmap is created for these cases.
			if(_gripStyle == ScrollBarThumbGripStyle.None || _gripLines <= 0 || _gripColor.A <= 0) {
				return;
			}
			Rectangle r = rect;
			UIBaseScroller s = m_parent as UIBaseScroller;
			// The grip follows the parent scroller's orientation. A thumb without a UIBaseScroller
			// parent is drawn as horizontal.
			Orientation orientation = ( s != null ? s.Orientation : Orientation.Horizontal);
			int spacing = Constants.DPIScaleX(3);
			// Grip extent along the scroll axis: n lines of thickness t plus n-1 gaps of s. With 3
			// lines, t=1, s=2 this is 3 + 4 = 7 pixels.
			int gripSize = _gripLines * _gripLineThickness + (_gripLines-1) * _gripSpacing;

			// A 3-pixel margin is kept on every side before centring the grip inside the thumb.
			r.Inflate(-spacing,-spacing);
			if(orientation == Orientation.Vertical) {
				// Centre the grip band on the vertical axis. If the thumb is shorter than the
				// grip, the offset is negative and is clamped to the thumb's top; the full
				// remaining height is then kept.
				r.Y += (r.Height - gripSize) / 2;
				if(r.Y < rect.Y) {
					r.Y = rect.Y;
				}
				else {
					// The band is trimmed to the grip height only when it fits, so a short thumb
					// draws as many lines as will fit.
					r.Height = gripSize;
				}
			}
			else {
				// Same centring along the horizontal axis, clamped to the thumb's left edge when
				// the grip is wider than the thumb.
				r.X += (r.Width - gripSize) / 2;
				if(r.X < rect.X) {
                    r.X = rect.X;
				}
				else {
					r.Width = gripSize;
				}
			}
			// The margin can leave an empty or negative rectangle on a small thumb, and in that
			// case nothing is drawn.
			if(r.Width <= 0 || r.Height <= 0) {
				return;
			}
			if(_gripStyle == ScrollBarThumbGripStyle.Lines) {
				DrawLineGrip(e.Graphics, r, orientation);
			}
			else {
				DrawDotsGrip(e.Graphics, r, orientation);
			}
		}
		private void DrawLineGrip(Graphics gr, Rectangle rect, Orientation _orientation)
		{
			// The brush is created lazily and kept until GripColor changes, which disposes it.
			if(_gripBrush == null) {
				_gripBrush = new SolidBrush(_gripColor);
			}
			if(_orientation == Orientation.Vertical) {
				int bottom = rect.Bottom;
				rect.Height = _gripLineThickness;
				for(int i = 0 ; i < _gripLines ; i++) {
					gr.FillRectangle(_gripBrush, rect);
					rect.Y += _gripLineThickness + _gripSpacing;
					// Stop once the next line would cross the band's bottom edge, so a clipped
					// band draws fewer lines than GripLines.
					if(rect.Y + _gripLineThickness > bottom) {
						return;
					}
				}
			}
			else {
				int right = rect.Right;
				rect.Width = _gripLineThickness;
				for(int i = 0 ; i < _gripLines ; i++) {
					gr.FillRectangle(_gripBrush, rect);
					rect.X += _gripLineThickness + _gripSpacing;
					// Stop once the next line would cross the band's right edge.
					if(rect.X + _gripLineThickness > right) {
						return;
					}
				}
			}
		}
		private void DrawDotsGrip(Graphics gr, Rectangle rect, Orientation _orientation)
		{
			// Step from one dot to the next. A non-positive step would make the dot-count division
			// below fail or loop, so it returns early.
			int delta = _gripLineThickness + _gripSpacing;
			if(delta <= 0) {
				return;
			}
			// The dot bitmap is static and shared by all thumbs and by DrawPixel. It is created
			// again when it is smaller than the grip thickness, and it is recoloured only when the
			// requested color differs from the last one.
			if(_fakePixel == null || _fakePixel.Width < _gripLineThickness || _fakePixel.Height < _gripLineThickness) {
				if(_fakePixel != null) {
					_fakePixel.Dispose();
				}
				_fakePixel = new Bitmap(_gripLineThickness,_gripLineThickness);
				_fakePixelColor = Color.Transparent;
			}
			if(_fakePixelColor != _gripColor) {
				_fakePixelColor = _gripColor;
				for(int i = 0 ; i < _gripLineThickness ; i++) {
					for(int j = 0 ; j < _gripLineThickness ; j++) {
						_fakePixel.SetPixel(i,j,_fakePixelColor);
					}
				}
			}
			if(_orientation == Orientation.Vertical) {
                int bottom = rect.Bottom;
				int left = rect.X;
				// Number of dots across the band: (width + s) / (t + s). For a width of 10 with
				// t=1 and s=2, that is 12 / 3 = 4 dots, spanning 4 + 3*2 = 10 pixels.
				int gripsX = (rect.Width + _gripSpacing) / delta;
				rect.Height = _gripLineThickness;
				// Centre the row of dots across the band using the leftover width.
				left += (rect.Width - (gripsX * _gripLineThickness + (gripsX-1) * _gripSpacing)) / 2;
				for(int i = 0 ; i < _gripLines ; i++) {
					int y = rect.Y;
					for(int j = 0 ; j < gripsX ; j++) {
						gr.DrawImage(_fakePixel, left + j*delta, y);
					}
					rect.Y += delta;
					if(rect.Y + _gripLineThickness > bottom) {
						return;
					}
				}
			}
			else {
                int right = rect.Right;
				int y = rect.Y;
				// Number of dots down the band, using the same formula applied to the height.
				int gripsY = (rect.Height + _gripSpacing) / delta;
				rect.Width = _gripLineThickness;
				y += (rect.Height - (gripsY * _gripLineThickness + (gripsY-1) * _gripSpacing)) / 2;
				for(int i = 0 ; i < _gripLines ; i++) {
					int x = rect.X;
					for(int j = 0 ; j < gripsY ; j++) {
						gr.DrawImage(_fakePixel, x, y + j*delta);
					}
					rect.X += delta;
					if(rect.X + _gripLineThickness > right) {
						return;
					}
				}
			}
		}

        /// <summary>
        /// Draws one pixel through the shared bitmap. It overwrites pixel (0,0) of whatever bitmap
        /// is cached and resets _fakePixelColor so the dots are recoloured on their next paint.
        /// </summary>
        internal static void DrawPixel(Graphics gr, Color c, int x, int y)
        {
            if (_fakePixel == null)
            {
                _fakePixel = new Bitmap(1,1);
            }
            _fakePixel.SetPixel(0,0,c);
            _fakePixelColor = Color.Transparent;
            gr.DrawImage(_fakePixel, x, y, new Rectangle(0, 0, 1, 1), GraphicsUnit.Pixel);
        }

		private SolidBrush _gripBrush;
		internal static Bitmap _fakePixel = null;
        internal static Color _fakePixelColor = Color.Transparent;
	}

	#endregion UIScrollThumb

	#region UIScrollPropertyChangedEvent

	/// <summary>
	/// Provides data for the <see cref="UIBaseScroller.ScrollPropertyChanged" /> event.
	/// </summary>
	public class UIScrollPropertyChangedEvent : EventArgs
	{
		private ScrollerPropery m_type;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIScrollPropertyChangedEvent"/> class.
		/// </summary>
		/// <param name="name">An enumeration value that represents property type.</param>
		public UIScrollPropertyChangedEvent(ScrollerPropery name)
		{
			m_type = name;
		}

		/// <summary>
		/// Gets an enumeration value that represents property type.
		/// </summary>
		public ScrollerPropery ScrollerPropery
		{
			get {
				return m_type;
			}
		}
	}

	#endregion UIScrollPropertyChangedEvent

	/// <summary>
	/// Represents a control that displays a base scroller; such controls are not directly created.
	/// </summary>
	public class UIBaseScroller : UIControl
	{
		private int _Size;
		internal int m_minTrackSize;
		internal int m_maxTrackSize;
		private Orientation m_bOrientation;
		internal Rectangle m_trackerRect = Rectangle.Empty;
		private int m_value;
		private int m_minimum;
        internal int m_maximum = 100;
        private Rectangle m_restoreArea = Rectangle.Empty;
		/// <summary>
		/// Initializes a new instance of the <see cref="UIBaseScroller"/> class.
		/// </summary>
		public UIBaseScroller()
			: this(Orientation.Vertical)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIBaseScroller"/> class.
		/// </summary>
		/// <param name="bOrientation">Scroller orientation.</param>
		public UIBaseScroller(Orientation bOrientation) 
		{
			// Scrollers pass mouse input through, save the background behind themselves, and clip
			// to rounded bounds.
			ElementInternalFlags flags = ElementInternalFlags.TransparentMouse | ElementInternalFlags.SaveBackground | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.CanInvalidateTemplate;
			_Size = DefaultSize.Height;
			m_bOrientation = bOrientation;
			base.SetFlags(flags,flags);
			ElementLayout layout = ElementLayout.Empty;
			// A horizontal scroller docks to the bottom with a fixed height. A vertical scroller
			// docks to the right with a fixed width.
			if(m_bOrientation == Orientation.Horizontal) {
				layout.Height = _Size;
				layout.VerticalAlignment = VAlignment.Bottom;
			}
			else {
				layout.Width = _Size;
				layout.HorizontalAlignment = HAlignment.Right;
			}
			Layout = layout;
		}

        internal override ElementInternalFlags DefaultFlags()
        {
            return 0;
        }

		/// <summary>
		/// Scales the visual and functional scroller settings.
		/// </summary>
		/// <param name="factor">A <see cref="SizeF"/> that contains the dimensions of the factor by which the control should be resized.</param>
		/// <param name="specified">A <see cref="BoundsSpecified"/> that specifies the bounds of the control to use when defining its size and position.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Only the thickness and track sizes are scaled by the width factor, so the thickness
			// is scaled the same way for both orientations.
			this._Size = (int) (this._Size * factor.Width);
			this.m_minTrackSize = (int) (this.m_minTrackSize * factor.Width);
			this.m_maxTrackSize = (int) (this.m_maxTrackSize * factor.Width);
			base.ScaleElement (factor, specified);
		}

		/// <summary>
		/// Turns this scroller into a template-flagged, initially hidden scroller of the view. Its
		/// maximum comes from the view's scrollable extent, and it stretches along the view's edge.
		/// </summary>
		internal void AttachScroller(UIScrollView view, Orientation orientation, int scrollerSize)
		{
			// A non-positive size falls back to the default thickness.
			if(scrollerSize <= 0) {
				scrollerSize = DefaultSize.Height;
			}
			Parent = null;
			Visible = false;
			SetFlags(ElementInternalFlags.Template | ElementInternalFlags.SaveBackground | ElementInternalFlags.CanInvalidateTemplate, true);
			_Size = scrollerSize;
			if(orientation == Orientation.Horizontal) {
				Maximum = view.CalculateHorizontalMaxScrollPos();
				Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, 0, 0, 0, 0, 0, _Size);
			}
			else {
				Maximum = view.CalculateVerticalMaxScrollPos();
				Layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, _Size, 0);
			}
			// Orientation is set after Maximum and Layout, so the property-changed events see the
			// final range.
			Orientation = orientation;
			this.SetContainer(null, view);
			ScaleIfNotScaled();
			view.UpdateLayout();
		}

		/// <summary>
		/// Thickness across the scroll axis. Setting it resizes only that dimension.
		/// </summary>
		internal int ScrollSize
		{
			get {
				return _Size;
			}
			set {
				if(_Size != value) {
					_Size = value;
					if(m_bOrientation == Orientation.Horizontal) {
						Size = new Size(Size.Width, _Size);
					}
					else {
						Size = new Size(_Size, Size.Height);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating a creation of vertical or horizontal scroller.
		/// </summary>
		[XmlAttribute, System.ComponentModel.DefaultValue(typeof(Orientation), "Horizontal")]
		public Orientation Orientation 
		{
			get {
				return m_bOrientation;
			}
			set {
				if(m_bOrientation != value) {
					m_bOrientation = value;
					UpdateLayout();
					OnScrollPropertyChanged(ScrollerPropery.Orientation);
				}
			}
		}

		
		/// <summary>
		/// Gets or sets a value, representing the current position of scroller control.
		/// </summary>
		[XmlAttribute, System.ComponentModel.DefaultValue(0)]
		public int Value 
		{
			get {
				return m_value;
			}
			set 
			{
				// Value is kept within [Minimum, Maximum]. An out-of-range assignment is clamped,
				// not rejected.
				if(value > m_maximum) {
					value = m_maximum;
				}
				else if(value < m_minimum) {
					value = m_minimum;
				}
				if(m_value != value) {
					m_value =  value;
					// The cached thumb rectangle depends on Value, so it is cleared and measured
					// again on the next draw.
					m_trackerRect = Rectangle.Empty;
					this.OnScrollPositionChanged(ScrollType.None, m_value);
					InvalidateContent();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value, representing the maximal value of the scrolling range.
		/// </summary>
		[XmlAttribute, System.ComponentModel.DefaultValue(100)]
		public int Maximum
		{
			get {
				return m_maximum;
			}
			set {
				// Maximum never drops below Minimum.
				if(value < m_minimum) {
					value = m_minimum;
				}

				if(m_maximum != value) {
					m_maximum = value;
					if(m_value > m_maximum) {
						// When the position lies beyond the new maximum, it is clamped to the
						// maximum.
						Value = m_maximum;
					}
					OnScrollPropertyChanged(ScrollerPropery.Maximal);
					InvalidateContent();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value, representing the minimal value of the scrolling range.
		/// </summary>
		[XmlAttribute, System.ComponentModel.DefaultValue(0)]
		public int Minimum 
		{
			get {
				return m_minimum;
			}
			set {
				// Minimum never rises above Maximum.
				if(value > m_maximum) {
					value = m_maximum;
				}
				if(m_minimum != value ) {
					m_minimum = value;
					if(m_value < m_minimum) {
						Value = m_minimum;
					}
					OnScrollPropertyChanged(ScrollerPropery.Minimal);
					InvalidateContent();
				}
			}
		}

		/// <summary>
		/// Swaps the horizontal and vertical alignments and width with height, giving the same
		/// layout turned to the other orientation.
		/// </summary>
		private ElementLayout Reverse(ElementLayout layout)
		{
			ElementLayout result = layout;
			switch(layout.HorizontalAlignment)
			{
				case HAlignment.Left:
					result.VerticalAlignment = VAlignment.Top;
					break;
				case HAlignment.Right:
					result.VerticalAlignment = VAlignment.Bottom;
					break;
				case HAlignment.Center:
					result.VerticalAlignment = VAlignment.Center;
					break;
				case HAlignment.Stretch:
					result.VerticalAlignment = VAlignment.Stretch;
					break;
			}
			switch(layout.VerticalAlignment)
			{
				case VAlignment.Top:
					result.HorizontalAlignment = HAlignment.Left;
					break;
				case VAlignment.Bottom:
					result.HorizontalAlignment = HAlignment.Right;
					break;
				case VAlignment.Center:
					result.HorizontalAlignment = HAlignment.Center;
					break;
				case VAlignment.Stretch:
					result.HorizontalAlignment = HAlignment.Stretch;
					break;
			}
			result.Size = new Size(layout.Height, layout.Width);
			return result;
		}

		/// <summary>
		/// Occurs after scroller's layout has been changed.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated ();
			m_trackerRect = Rectangle.Empty;
		}
		/// <summary>
		/// Occurs after scroller's layout has been changed; this method is protected.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnLayoutChanged(EventArgs e)
		{
			// Thickness is taken from the layout dimension that lies across the scroll axis.
			_Size = m_bOrientation == Orientation.Horizontal ? m_layout.Height : m_layout.Width;
			m_trackerRect = Rectangle.Empty;
			base.OnLayoutChanged (e);
		}
		/// <summary>
		/// Raises the OnResize event.
		/// </summary>
		/// <param name="newCtrlSize">A <see cref="Size"/> that contains the new dimensions of the control.</param>
		protected override void OnResize(Size newCtrlSize)
		{
			m_trackerRect = Rectangle.Empty;
			base.OnResize (newCtrlSize);
		}

		/// <summary>
		/// Handles element's OnBackgroundChanged operation.
		/// </summary>
		/// <param name="sender">A <see cref="object"/> that contains the event reference.</param>
		/// <param name="e">A <see cref="UIBrushEventArgs"/> that contains the brush data.</param>
		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			m_trackerRect = Rectangle.Empty;
			base.OnBackgroundChanged (sender, e);
		}

		/// <summary>
		/// When overridden in a derived class calculates the size of tracking bounds.
		/// </summary>
		/// <returns>A <see cref="Rectangle"/> that contains the tracking bounds.</returns>
		protected virtual Rectangle MeasureTracker()
		{
			return m_trackerRect;
		}
		/// <summary>
		/// Calculates the area whose background is saved and restored.
		/// </summary>
		/// <returns>A <see cref="Rectangle"/> that contains the restoring area.</returns>
		protected virtual Rectangle MeasureRestorArea()
		{
			// With a background brush of its own, the whole scroller is saved. Otherwise only the
			// thumb rectangle, offset by the content origin, is saved.
			if(UIAppearance.HasBrush(m_baseAppearance)) {
				return new Rectangle(0, 0, Width, Height);
			}
			Point location = ContentRectangle.Location;
			if(m_trackerRect.Size.IsEmpty) {
				m_trackerRect = MeasureTracker();
			}
			return new Rectangle(location.X + m_trackerRect.X, location.Y + m_trackerRect.Y, m_trackerRect.Width, m_trackerRect.Height);
		}
		/// <summary>
		/// Copies the screen area under the restore area into a 16-bit buffer. The buffer is reused
		/// while it is large enough and only grows.
		/// </summary>
		internal override void SaveBackground(UIPaintEventArgs e, Point pos)
		{
			m_restoreArea = MeasureRestorArea();
			Size size = m_restoreArea.Size;
			if(_SavedBackground == null) {
				// A zero-sized area allocates nothing, and nothing is saved.
				if(size.Width > 0 && size.Height > 0) {
					_SavedBackground = new VirtualBitmap(size.Width,size.Height,System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
				}
			}
			else if(size.Width > _SavedBackground.Width || size.Height > _SavedBackground.Height) {
				_SavedBackground.Dispose();
				_SavedBackground = new VirtualBitmap(size.Width,size.Height,System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
			}
			if(_SavedBackground != null) {
                Rectangle rect = this.m_restoreArea;
                rect.Offset(pos.X, pos.Y);
                _SavedBackground.BlitFrom(e.Graphics, rect, 0, 0);
			}
		}

		/// <summary>
		/// Repaints only the part of the saved area that falls inside the clip. It returns false
		/// when nothing was saved or the area lies outside the clip.
		/// </summary>
		internal override bool RestoreBackground(UIPaintEventArgs e, Point pos)
		{
			if(_SavedBackground != null) {
				Rectangle rect = m_restoreArea;
                rect.Offset(pos.X, pos.Y);
				Rectangle intersect = Rectangle.Intersect(rect,e.Clip.Rectangle);
				if(!intersect.IsEmpty) {
					// Turn the clipped screen rectangle into the matching source rectangle inside
					// the saved buffer.
					rect = new Rectangle(intersect.X - rect.X, intersect.Y - rect.Y, intersect.Width, intersect.Height);
                    GraphicsEx.DrawImageEx(e.Graphics, this._SavedBackground, intersect.X, intersect.Y, rect);
					return true;
				}
			}
			return false;
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
            TemplateList _template = Templates;
			ApplyLayoutChanges();
			// The thumb rectangle is measured again only after some change has cleared it.
			if(m_trackerRect.Size.IsEmpty) {
				m_trackerRect = MeasureTracker();
			}
			// While a drag is in progress, the scroller is drawn in the focused state.
			if (m_mouseHandler != null) {
				CreateActualDrawObjects(ElementState.Focused);
			}
			base.DrawElement (e, pos);
		}

		private UIScrollPositionChangedEventHandler m_UIScrollPositionChangedHandler;
		/// <summary>
		/// Occurs when the <see cref="Value"/> property has been changed; this event is raised when the scroller's thumb is dragged to the new position.
		/// </summary>
		public event UIScrollPositionChangedEventHandler ScrollPositionChanged
		{
			add {
				m_UIScrollPositionChangedHandler = (UIScrollPositionChangedEventHandler)System.Delegate.Combine(m_UIScrollPositionChangedHandler, value);
			}
			remove {
				m_UIScrollPositionChangedHandler = (UIScrollPositionChangedEventHandler)System.Delegate.Remove(m_UIScrollPositionChangedHandler, value);
			}
		}

		internal virtual void OnScrollPositionChanged(ScrollType type, int newPos)
		{
			if(m_UIScrollPositionChangedHandler != null) {
				m_UIScrollPositionChangedHandler(this, new UIScrollPositionChangedEvent(type, m_bOrientation, newPos));
			}
		}

		private UIScrollPropertyChangedEventHandler m_UIScrollPropertyChangedHandler;
		/// <summary>
		/// Occurs when business logic properties of scroller have been changed.
		/// </summary>
		public event UIScrollPropertyChangedEventHandler ScrollPropertyChanged
		{
			add {
				m_UIScrollPropertyChangedHandler = (UIScrollPropertyChangedEventHandler)System.Delegate.Combine(m_UIScrollPropertyChangedHandler, value);
			}
			remove {
				m_UIScrollPropertyChangedHandler = (UIScrollPropertyChangedEventHandler)System.Delegate.Remove(m_UIScrollPropertyChangedHandler, value);
			}
		}

		/// <summary>
		/// Occurs when the value of one of the following properties has been changed: <see cref="Orientation" />, <see cref="Minimum" />, <see cref="Maximum" />.
		/// This method is protected.
		/// </summary>
		/// <param name="propertyName">An enumeration value that represents property type.</param>
		protected virtual void OnScrollPropertyChanged(ScrollerPropery propertyName)
		{
			m_trackerRect = Rectangle.Empty;
			if(m_UIScrollPropertyChangedHandler != null) {
				m_UIScrollPropertyChangedHandler(this, new UIScrollPropertyChangedEvent(propertyName));
			}
		}

		/// <summary>
		/// Converts a thumb offset in pixels into a scroll value. The track length is the content
		/// length minus the thumb length.
		/// </summary>
		internal abstract class IMouseHandler
		{
			protected UIBaseScroller m_scroller;
			protected double m_pointsPerPixel;
			protected int m_scrollerRange;
			protected int m_scrollerSize;

			public abstract void ProcessMouseDown(UIMouseEventArgs e);
			public abstract void ProcessMouseMove(UIMouseEventArgs e);
			public abstract void ProcessMouseUp(UIMouseEventArgs e);

			public IMouseHandler(UIBaseScroller scroller, Size trackerSize)
			{
				m_scroller = scroller;
				m_scrollerRange = scroller.Maximum - scroller.Minimum;
				if(m_scroller.Orientation == Orientation.Vertical) {
					m_scrollerSize = m_scroller.ContentRectangle.Height - trackerSize.Height;
				}
				else {
					m_scrollerSize = m_scroller.ContentRectangle.Width - trackerSize.Width;
				}
				// When the thumb fills the track, m_pointsPerPixel stays 0 and every in-track
				// position maps to Minimum.
				if(m_scrollerSize > 0) {
					// Example: a range of 100 over a 200-pixel track gives 0.5 points per pixel.
					m_pointsPerPixel = m_scrollerRange / (double)m_scrollerSize;
				}
			}

			protected int CalculatePosition(int trackerPos)
			{
				if(trackerPos <= 0) {
					return m_scroller.Minimum;
				}
				else if(trackerPos > m_scrollerSize) {
					return m_scroller.Maximum;
				}
				else {
					// Continuing the example, an offset of 50 pixels with Minimum 0 gives the
					// value 25. The fraction is truncated.
					return m_scroller.Minimum + (int)(m_pointsPerPixel * trackerPos);
				}
			}
		}

		/// <summary>
		/// Handles element's OnMouseDown operation.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown (UIMouseEventArgs e)
		{
			// Start is raised on every enabled press, even when no drag handler is present.
			if(this.Enabled) {
				OnScrollPositionChanged(ScrollType.Start, Value);
				if (m_mouseHandler != null) {
					if(!UIBrushBase.IsNull(FocusedBackground)) {
						ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
						Invalidate();
					}
					// Mouse and touch are captured so that moves outside the scroller still reach
					// the handler until release.
					Capture = true;
					e.TouchCapture = true;
					m_mouseHandler.ProcessMouseDown(e);
				}
				else {
					base.OnMouseDown (e);
				}
			}
		}

		internal virtual bool DoMouseHandle(UIMouseEventArgs e) {
			return false;
		}

		/// <summary>
		/// Handles element's OnMouseMove operation.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if(this.Enabled) {
				if (m_mouseHandler != null) {
					m_mouseHandler.ProcessMouseMove(e);
				}
				else {
					base.OnMouseMove (e);
				}
			}
		}

		/// <summary>
		/// Handles element's OnMouseUp operation.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if(this.Enabled) {
				if (m_mouseHandler != null) {
					m_mouseHandler.ProcessMouseUp(e);
					// The handler lasts for one drag only and is cleared on release.
					m_mouseHandler = null;
					if(!UIBrushBase.IsNull(FocusedBackground)) {
						ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
						Invalidate();
					}
                    Capture = false;
                    e.TouchCapture = false;
                }
				else {
					base.OnMouseUp (e);
				}
				// End is raised on every enabled release, matching the Start raised on press.
				this.OnScrollPositionChanged(ScrollType.End, Value);
			}
		}
        /// <summary>
        /// Sets the position of the scroller without sending events.
        /// </summary>
        /// <param name="value">The current position of the scroller</param>
        internal void SetScrollPos(int value)
        {
            // No clamping and no events. The caller is responsible for keeping the value in range.
            m_value = value;
            m_trackerRect = Rectangle.Empty;
        }

		/// <summary>
		/// Sets scroller settings without sending events.
		/// </summary>
        /// <param name="value">The value corresponding to the current scrolling position</param>
        /// <param name="min">The minimum value that can be returned from the scrolling control</param>
        /// <param name="max">The maximum value that can be returned from the scrolling control</param>
        internal void SetScrollPos(int value, int min, int max) {
			// The range is stored as given, without checking that min does not exceed max.
			m_minimum = min;
			m_maximum = max;
			if(value < m_minimum) {
				value = m_minimum;
			}
			else if(value > m_maximum) {
				value = m_maximum;
			}
			m_value = value;
			m_trackerRect = Rectangle.Empty;
		}

        internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
        {
            p.m_brush.MakeNULL();
        }
		internal IMouseHandler m_mouseHandler;
	}
}

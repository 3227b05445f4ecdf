using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using GradientColor = Renvaren.Drawing.GradientColor;

namespace Renvaren.Controls.CommonControls
{
	/// <summary>
	/// Represents touch control.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class TouchControl : Control, Drawing.IDrawBackground
	{
		const int SRCCOPY = 0x00CC0020;
		[DllImport("coredll.dll")]
		private static extern int StretchBlt(
			IntPtr hdcDest,      // handle to destination DC (device context)
			int nXOriginDest,    // x-coord of destination upper-left corner
			int nYOriginDest,    // y-coord of destination upper-left corner
			int nWidthDest,      // width of destination rectangle
			int nHeightDest,     // height of destination rectangle
			IntPtr hdcSrc,       // handle to source DC
			int nXOriginSrc,     // x-coord of source upper-left corner
			int nYOriginSrc,     // y-coord of source upper-left corner
			int nWidthSrc,       // width of source rectangle
			int nHeightSrc,       // height of source rectangle
			uint dwRop
		);

		/// <summary>
		/// Initializes static members.
		/// </summary>
		static TouchControl()
		{
		}

		private Image m_backgroundImage;
		private ImageLayout m_backgroundImageLyout = ImageLayout.Tile;
		private BackgroundStyle m_backgroundStyle;
		private GradientColor m_gradientBackColor;
		private bool m_scaleChildren = true;
		private Control m_focusedControl;

		/// <summary>
		/// Initializes a new instance of the <see cref="TouchControl" /> class.
		/// </summary>
		public TouchControl()
		{
			this.BackColor = SystemColors.Window;
			m_touchScrollingTimer.Enabled = false;
			m_touchScrollingTimer.Interval = 50;
			m_touchScrollingTimer.Tick += new EventHandler(TouchScrollingTimerTick);
			m_gradientBackColor = new GradientColor();
			m_gradientBackColor.PropertyChanged += new EventHandler(GradientColorPropertyChanged);
		}

		/// <summary>
		/// Releases unmanaged and managed resources.
		/// </summary>
		/// <param name="disposing">value indicating whether release resources</param>
		protected override void Dispose(bool disposing)
		{
			// Handlers are detached only when disposing. The references are cleared on both paths.
			if (disposing)
			{
				if (m_touchScrollingTimer != null)
				{
					m_touchScrollingTimer.Enabled = false;
					m_touchScrollingTimer.Tick -= new EventHandler(TouchScrollingTimerTick);
					m_touchScrollingTimer.Dispose();
				}
				if (m_gradientBackColor != null)
				{
					m_gradientBackColor.PropertyChanged -= new EventHandler(GradientColorPropertyChanged);
				}
			}
			m_touchScrollingTimer = null;
			m_gradientBackColor = null;
			m_backgroundImage = null;
			m_focusedControl = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the children controls are scaled when this control is scaled.
		/// </summary>
		public bool EnableScaleChildren
		{
			get { return m_scaleChildren; }
			set { m_scaleChildren = value; }
		}

		/// <summary>
		/// Gets a value that should always return <see cref="True"/> to ensure forms are scaled correctly.
		/// </summary>
		protected override bool ScaleChildren
		{
			get { return true; }
		}

		/// <summary>
		/// Performs the scaling.
		/// </summary>
		/// <param name="factor">Scaling factor.</param>
		/// <param name="specified">Applied.</param>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// The sensitivity is kept in pixels, so it scales with the control's horizontal scale
			// factor, for example 15 becomes 30 at a factor of 2.
			m_touchScrollSensitivity = (int)(m_touchScrollSensitivity * factor.Width);
			base.ScaleControl(factor, specified);
		}

		/// <summary>
		/// Creates a control collection.
		/// </summary>
		/// <returns>The new collection.</returns>
		protected override ControlCollection CreateControlsInstance()
		{
			return new TouchControlCollection(this);
		}

		/// <summary>
		/// Draws the background.
		/// </summary>
		/// <param name="gr">Graphics object.</param>
		/// <param name="clipRectangle">The clip rectangle.</param>
		/// <param name="drawLocation">The (possibly scrolled) draw location.</param>
		protected virtual void DrawBackground(Graphics gr, Rectangle clipRectangle, Point drawLocation)
		{
			Rectangle imageRect = Rectangle.Empty;
			Rectangle clientRect = this.ClientRectangle;
			// DisplaySize paints over the parent's DisplayRectangle instead of the client area, so
			// the background scrolls with the content.
			if (this.BackgroundStyle == BackgroundStyle.DisplaySize)
			{
				clientRect = this.DisplayRectangle;
			}
			// The display origin is negated to turn the scroll offset into a drawing offset.
			clientRect.X = -clientRect.X;
			clientRect.Y = -clientRect.Y;
			if (clipRectangle.IsEmpty)
			{
				clipRectangle = clientRect;
			}

			using (Region clipRegion = new Region(clipRectangle))
			{
				gr.Clip = clipRegion;
				if (this.BackgroundImage != null)
				{
					imageRect = GetDrawImageRectangle(this.BackgroundImageLayout, this.BackgroundImage, clientRect.Size);
					imageRect.Offset(-drawLocation.X, -drawLocation.Y);
					if (this.BackgroundStyle == BackgroundStyle.DisplaySize)
					{
						imageRect.Offset(clientRect.X, clientRect.Y);
					}
					Rectangle srcRect = new Rectangle(0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height);
					switch (this.BackgroundImageLayout)
					{
						case ImageLayout.None:
						case ImageLayout.Center:
						case ImageLayout.Stretch:
						case ImageLayout.Zoom:
							DrawImage(gr, this.BackgroundImage, imageRect, srcRect); //Draws image at given point
							break;
						case ImageLayout.Tile:
							Rectangle tileRect = srcRect;
							// Tiles start at the top-left of the client-sized area. Tiles on the
							// last row and column may run past it; the clip trims them.
							for (int i = imageRect.Top; i < imageRect.Bottom; i += tileRect.Height)
							{
								for (int j = imageRect.Left; j < imageRect.Right; j += tileRect.Width)
								{
									tileRect.X = j;
									tileRect.Y = i;
									DrawImage(gr, this.BackgroundImage, tileRect, srcRect);
								}
							}
							break;
					}
				}
				// The image area is excluded from the clip so the fill does not paint over the
				// image. With no image, imageRect stays empty and the fill covers the whole clip.
				if (imageRect != Rectangle.Empty)
				{
					clipRegion.Exclude(imageRect);
					gr.Clip = clipRegion;
				}
				if (m_gradientBackColor != null && m_gradientBackColor.CanDraw)
				{
					imageRect = clientRect;
					imageRect.Offset(-drawLocation.X, -drawLocation.Y);
					m_gradientBackColor.Draw(gr, imageRect);
				}
				else
				{
					gr.Clear(this.BackColor);
				}
			}

			gr.ResetClip();
			base.OnPaint(new PaintEventArgs(gr, clientRect));
		}

		/// <summary>
		/// Paints the background.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			DrawBackground(e.Graphics, e.ClipRectangle, Point.Empty);
		}

		/// <summary>
		/// Overrides to do nothing.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Returns where the image goes in a client area of clientSize. Tile and Stretch use the
		/// whole area, and Center never places the image at a negative offset.
		/// </summary>
		private Rectangle GetDrawImageRectangle(ImageLayout backgroundImageLayout, Image image, Size clientSize)
		{
			Rectangle rectangle;
			Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
			switch (backgroundImageLayout)
			{
				case ImageLayout.None:
					return rect;

				case ImageLayout.Tile:
				case ImageLayout.Stretch:
					return new Rectangle(0, 0, clientSize.Width, clientSize.Height);

				case ImageLayout.Center:
					{
						int x = (clientSize.Width - rect.Width) / 2;
						if (x < 0)
						{
							x = 0;
						}
						int y = (clientSize.Height - rect.Height) / 2;
						if (y < 0)
						{
							y = 0;
						}
						rectangle = rect;
						rectangle.Offset(x, y);
						return rectangle;
					}
				case ImageLayout.Zoom:
					{
						// Zoom picks the smaller ratio so the whole image fits. For example a
						// 200x100 image in a 100x100 area scales by 0.5 to 100x50, at y 25.
						float widthRatio = ((float)clientSize.Width) / ((float)rect.Width);
						float heightRatio = ((float)clientSize.Height) / ((float)rect.Height);
						float scale = (widthRatio < heightRatio) ? widthRatio : heightRatio;
						rectangle = new Rectangle(0, 0, (int)(rect.Width * scale), (int)(rect.Height * scale));
						rectangle.X += (clientSize.Width - rectangle.Width) / 2;
						rectangle.Y += (clientSize.Height - rectangle.Height) / 2;
						return rectangle;
					}
			}
			return new Rectangle(0, 0, clientSize.Width, clientSize.Height);
		}

		/// <summary>
		/// On Windows CE, StretchBlt copies the image through device contexts; elsewhere GDI+
		/// DrawImage does the work. Both handles are released in finally blocks even if the copy
		/// throws.
		/// </summary>
		private void DrawImage(Graphics dstGr, Image image, Rectangle dstRect, Rectangle srcRect)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				IntPtr dstHdc = IntPtr.Zero;
				try
				{
					dstHdc = dstGr.GetHdc();
					using (Graphics srcGr = Graphics.FromImage(image))
					{
						IntPtr srcHdc = IntPtr.Zero;
						try
						{
							srcHdc = srcGr.GetHdc();
							StretchBlt(dstHdc, dstRect.X, dstRect.Y, dstRect.Width, dstRect.Height, srcHdc, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, SRCCOPY);
						}
						finally
						{
							if (srcHdc != IntPtr.Zero)
							{
								srcGr.ReleaseHdc(srcHdc);
							}
						}
					}
				}
				finally
				{
					if (dstHdc != IntPtr.Zero)
					{
						dstGr.ReleaseHdc(dstHdc);
					}
				}
			}
			else
			{
				dstGr.DrawImage(image, dstRect, srcRect, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Called when the control needs redraw the background.
		/// </summary>
		/// <param name="invalidate">Invalidate control what draws background.</param>
		public void InvalidateBackground(bool invalidate)
		{
			OnBackgroundInvalidated(EventArgs.Empty);
			if (invalidate)
			{
				base.Invalidate();
			}
		}

		/// <summary>
		/// Called when a mouse down event occurs.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			TouchScrollDown(e);
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Called when a mouse move event occurs.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			TouchScrollMove(e);
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Called when a mouse up event occurs.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			TouchScrollUp(e);
			base.OnMouseUp(e);
			this.Capture = false;
		}

		/// <summary>
		/// Post user defined mouse down event. Do not call manually. Used by developers.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event data.</param>
		public void PostMouseDown(object sender, MouseEventArgs e)
		{
			Control senderControl = sender as Control;
			if (senderControl != null)
			{
				Point p = senderControl.PointToScreen(new Point(e.X, e.Y));
				p = this.PointToClient(p);
				OnMouseDown(new MouseEventArgs(e.Button, 1, p.X, p.Y, 0));
			}
		}

		/// <summary>
		/// Post user defined mouse move event. Do not call manually. Used by developers.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event data.</param>
		public void PostMouseMove(object sender, MouseEventArgs e)
		{
			Control senderControl = sender as Control;
			if (senderControl != null)
			{
				Point p = senderControl.PointToScreen(new Point(e.X, e.Y));
				p = this.PointToClient(p);
				OnMouseMove(new MouseEventArgs(e.Button, 1, p.X, p.Y, 0));
			}
		}

		/// <summary>
		/// Post user defined mouse up event. Do not call manually. Used by developers.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event data.</param>
		public void PostMouseUp(object sender, MouseEventArgs e)
		{
			Control senderControl = sender as Control;
			if (senderControl != null)
			{
				Point p = senderControl.PointToScreen(new Point(e.X, e.Y));
				p = this.PointToClient(p);
				OnMouseUp(new MouseEventArgs(e.Button, 1, p.X, p.Y, 0));
			}
		}

		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				if (base.BackColor != value)
				{
					base.BackColor = value;
					this.InvalidateBackground(true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the background image displayed in the control.
		/// </summary>
		[Category("Appearance")]
		[TypeConverter(typeof(ReferenceConverter))]
		[DefaultValue(null)]
		[Description("The background image displayed in the control.")]
		public Image BackgroundImage
		{
			get { return m_backgroundImage; }
			set
			{
				if (m_backgroundImage != value)
				{
					m_backgroundImage = value;
					this.InvalidateBackground(true);
				}
			}
		}

		/// <summary>
		/// Determines whether the value of the <see cref="BackgroundImage"/> property should be persisted. 
		/// </summary>
		/// <returns>True if the value should be persisted, false if not.</returns>
		protected virtual bool ShouldSerializeBackgroundImage()
		{
			return (m_backgroundImage != null);
		}

		/// <summary>
		/// Resets this property.
		/// </summary>
		protected virtual void ResetBackgroundImage()
		{
			this.BackgroundImage = null;
		}

		/// <summary>
		/// Gets or sets the layout of the background image displayed in the control.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(ImageLayout.Tile)]
		[Description("The background image layout to be used when a background image is displayed in the control.")]
		public ImageLayout BackgroundImageLayout
		{
			get { return m_backgroundImageLyout; }
			set
			{
				if (m_backgroundImageLyout != value)
				{
					m_backgroundImageLyout = value;
					this.InvalidateBackground(true);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="BackgroundImageLayout"/> property should be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted, false if not.</returns>
		protected virtual bool ShouldSerializeBackgroundImageLayout()
		{
			return (m_backgroundImageLyout != ImageLayout.Tile);
		}

		/// <summary>
		/// Gets or sets the background style which indicates how background is paint on scrolling.
		/// </summary>
		[Category("Behavoir")]
		[DefaultValue(BackgroundStyle.ContentSize)]
		[Description("The background style which indicates how background is paint on scrolling.")]
		public BackgroundStyle BackgroundStyle
		{
			get { return m_backgroundStyle; }
			set
			{
				if (m_backgroundStyle != value)
				{
					m_backgroundStyle = value;
					this.InvalidateBackground(true);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="BackgroundStyle"/> property should be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted, false if not.</returns>
		protected virtual bool ShouldSerializeBackgroundStyle()
		{
			return (m_backgroundStyle != BackgroundStyle.ContentSize);
		}

		/// <summary>
		/// Gets a <see cref="Rectangle"/> that represents the virtual display area of the control..
		/// </summary>
		[Browsable(false)]
		public virtual Rectangle DisplayRectangle
		{
			// The display area is read by reflection from the parent's DisplayRectangle property
			// when it has one, so a scrolling parent defines it. Without a parent or that
			// property, the client area is used.
			get
			{
				if (Parent != null)
				{
					// we scroll ourselves
					PropertyDescriptor pd = TypeDescriptor.GetProperties(this.Parent)["DisplayRectangle"];

					if (pd != null)
					{
						object ret = pd.GetValue(this.Parent);
						if (ret != null)
							return (Rectangle)ret;
					}
				}
				return ClientRectangle;
			}
		}

		/// <summary>
		/// Gets a <see cref="GradientColor"/> representing the gradient background color.
		/// </summary>
		[DefaultValue(typeof(GradientColor), "Transparent, Transparent, None")]
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		[Description("Colors of background ")]
		public GradientColor GradientBackColor
		{
			get { return m_gradientBackColor; }
			set
			{
				if (m_gradientBackColor != value)
				{
					if (m_gradientBackColor != null)
					{
						m_gradientBackColor.PropertyChanged -= new EventHandler(GradientColorPropertyChanged);
					}
					m_gradientBackColor = value;
					if (m_gradientBackColor != null)
					{
						m_gradientBackColor.PropertyChanged += new EventHandler(GradientColorPropertyChanged);
					}
				}
				// The background is invalidated on every set, even when the same instance is
				// assigned again.
				this.InvalidateBackground(true);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="GradientBackColor"/> property should be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted, false if not.</returns>
		protected virtual bool ShouldSerializeGradientBackColor()
		{
			if (GradientBackColor == null)
			{
				return false;
			}
			if (GradientBackColor.FillDirection == new GradientColor().FillDirection &&
				GradientBackColor.StartColor == Color.Transparent && GradientBackColor.EndColor == Color.Transparent)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Resets this property.
		/// </summary>
		protected virtual void ResetGradientBackColor()
		{
			this.GradientBackColor = new GradientColor();
		}

		/// <summary>
		/// Activates the control.
		/// </summary>
		public void Focus()
		{
			// The remembered child is cleared so OnGotFocus always moves forward into the first
			// child.
			m_focusedControl = null;
			base.Focus();
		}

		/// <summary>
		/// Adds event handler listening for the <see cref="TouchScroll"/> event.
		/// </summary>
		public event TouchScrollEventHandler TouchScroll;

		/// <summary>
		/// Raises the <see cref="TouchScroll"/> event.
		/// </summary>
		protected virtual void OnTouchScroll(TouchScrollEventArgs e)
		{
			if (TouchScroll != null) TouchScroll(this, e);
		}

		/// <summary>
		/// Adds event handler listening for the <see cref="ControlAdded"/> event.
		/// </summary>
		public new event ControlEventHandler ControlAdded;

		/// <summary>
		/// Raises the <see cref="ControlAdded"/> event.
		/// </summary>
		protected virtual void OnControlAdded(ControlEventArgs e)
		{
			if (e.Control != null)
			{
				e.Control.GotFocus += new EventHandler(ControlGotFocus);
			}
			if (ControlAdded != null) ControlAdded(this, e);
		}

		/// <summary>
		/// Adds event handler listening for the <see cref="ControlRemoved"/> event.
		/// </summary>
		public new event ControlEventHandler ControlRemoved;

		/// <summary>
		/// Raises the <see cref="ControlRemoved"/> event.
		/// </summary>
		protected virtual void OnControlRemoved(ControlEventArgs e)
		{
			if (e.Control != null)
			{
				e.Control.GotFocus -= new EventHandler(ControlGotFocus);
			}
			if (ControlRemoved != null) ControlRemoved(this, e);
		}

		/// <summary>
		/// Background invalidated event. <see cref="IDrawBackground"/> implementation.
		/// </summary>
		protected virtual void OnBackgroundInvalidated(EventArgs e)
		{
			if (m_backgroundInvalidated != null)
			{
				m_backgroundInvalidated(this, e);
			}
		}

		/// <summary>
		/// Called when the control gets input focus.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			bool move = true;
			if (m_focusedControl != null && base.Controls != null && base.Controls.Count > 0)
			{
				Control firstTabStop = null;
				// The child with the lowest TabIndex among those with TabStop set is the first tab
				// stop. On equal indexes, the earlier child in the collection is kept.
				foreach (Control child in base.Controls)
				{
					if (child.TabStop)
					{
						if (firstTabStop == null || child.TabIndex < firstTabStop.TabIndex)
						{
							firstTabStop = child;
						}
					}
				}
				if (firstTabStop == m_focusedControl)
				{
					move = false;
				}
			}
			m_focusedControl = null;
			if (move)
			{
				base.SelectNextControl(this, true, true, true, true);
			}
			else if (base.Parent != null)
			{
				base.Parent.SelectNextControl(this, false, true, true, true);
			}
			else
			{
				base.SelectNextControl(this, false, true, true, true);
			}
		}

		/// <summary>
		/// Called when the control loses input focus.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			m_focusedControl = null;
			base.OnLostFocus(e);
		}

		void ControlGotFocus(object sender, EventArgs e)
		{
			m_focusedControl = sender as Control;
		}

		void GradientColorPropertyChanged(object sender, EventArgs e)
		{
			this.InvalidateBackground(true);
		}

		private struct TimeCounter
		{
			/// <summary>
			/// Horizontal time counter.
			/// </summary>
			public uint X;

			/// <summary>
			/// Vertical time counter.
			/// </summary>
			public uint Y;

			/// <summary>
			/// Initializes a new instance of the time counter.
			/// </summary>
			/// <param name="x">Horizontal time counter.</param>
			/// <param name="y">Vertical time counter.</param>
			public TimeCounter(uint x, uint y)
			{
				X = x;
				Y = y;
			}

			/// <summary>
			/// Gets a time counter with empty values.
			/// </summary>
			public static TimeCounter Empty = new TimeCounter();
		}

		private int m_touchScrollSensitivity = 15;
		private int m_touchScrollSpeed = 150;
		private TouchScrollMode m_touchScrollMode = TouchScrollMode.Both;
		private TouchScrollMode m_touchScrollRecognizedMode = TouchScrollMode.None;
		private bool m_mousePositionDown = false;
		private TouchScrollBounceMode m_touchScrollBounceMode = TouchScrollBounceMode.Both;
		private bool m_touchScrolling = false;
		private bool m_touchScrollPostpone = false;
		private bool m_touchScrollBounceX = false;
		private bool m_touchScrollBounceY = false;
		private Point m_mousePosition = Point.Empty;
		private System.Windows.Forms.Timer m_touchScrollingTimer = new System.Windows.Forms.Timer();
		private Point m_touchScrollDirection = Point.Empty;
		private Size m_touchScrollDiff = Size.Empty;
		private SizeF m_touchAutoScrollDiff = System.Drawing.SizeF.Empty;
		private TimeCounter m_touchTime0 = TimeCounter.Empty;
		private TimeCounter m_touchTime1 = TimeCounter.Empty;

		private Point m_touchScrollPosition = Point.Empty;
		private Size m_touchScrollSize = Size.Empty;
		private uint m_touchScrollTime = 1000;
		private event EventHandler m_backgroundInvalidated;

		/// <summary>
		/// Only the left button starts tracking, and any fling already running is stopped first. A
		/// new press therefore catches moving content.
		/// </summary>
		private void TouchScrollDown(MouseEventArgs e)
		{
			m_mousePosition = this.PointToScreen(new Point(e.X, e.Y));
			if (m_touchScrollMode != TouchScrollMode.None && e.Button == MouseButtons.Left)
			{
				StopTouchAutoScrolling();
				uint time = (uint)Environment.TickCount;
				m_touchTime0.X = time;
				m_touchTime0.Y = time;
				m_touchTime1 = m_touchTime0;
				m_mousePositionDown = true;
			}
		}

		/// <summary>
		/// A drag starts only after the pointer has moved TouchScrollSensitivity pixels on an axis
		/// the mode allows. This lets taps pass through to child controls. The recognized mode then
		/// fixes which axes follow the finger until the gesture ends.
		/// </summary>
		private void TouchScrollMove(MouseEventArgs e)
		{
			if (m_touchScrollPostpone)
			{
				return;
			}
			if (m_touchScrollMode != TouchScrollMode.None && e.Button == MouseButtons.Left)
			{
				// A move with the left button down but no recorded press, for example when the
				// press was delivered to a child, starts the gesture here and captures the mouse
				// so later moves reach this control.
				if (!m_mousePositionDown)
				{
					TouchScrollDown(e);
					if (!this.Capture)
					{
						this.Capture = true;
					}
					return;
				}
				Point pos = this.PointToScreen(new Point(e.X, e.Y));
				int diffX = pos.X - m_mousePosition.X;
				int diffY = pos.Y - m_mousePosition.Y;
				m_mousePosition.X = pos.X;
				m_mousePosition.Y = pos.Y;

				m_touchScrollDiff.Width = m_touchScrollDiff.Width + diffX;
				m_touchScrollDiff.Height = m_touchScrollDiff.Height + diffY;
				m_touchAutoScrollDiff.Width = m_touchAutoScrollDiff.Width + diffX;
				m_touchAutoScrollDiff.Height = m_touchAutoScrollDiff.Height + diffY;

				if (!m_touchScrolling)
				{
					switch (m_touchScrollMode)
					{
						case TouchScrollMode.Both:
							if (Math.Abs(m_touchScrollDiff.Width) < m_touchScrollSensitivity && Math.Abs(m_touchScrollDiff.Height) < m_touchScrollSensitivity)
							{
								return;
							}
							else
							{
								m_touchScrollRecognizedMode = TouchScrollMode.Both;
							}
							break;
						case TouchScrollMode.BothSingle:
							if (Math.Abs(m_touchScrollDiff.Width) < m_touchScrollSensitivity && Math.Abs(m_touchScrollDiff.Height) < m_touchScrollSensitivity)
							{
								return;
							}
							else
							{
								// BothSingle locks onto the dominant axis. On a tie the vertical
								// axis wins.
								if (Math.Abs(m_touchScrollDiff.Width) > Math.Abs(m_touchScrollDiff.Height))
								{
									m_touchScrollRecognizedMode = TouchScrollMode.Horizontal;
								}
								else
								{
									m_touchScrollRecognizedMode = TouchScrollMode.Vertical;
								}
							}
							break;
						case TouchScrollMode.Horizontal:
							if (Math.Abs(m_touchScrollDiff.Width) < m_touchScrollSensitivity)
							{
								return;
							}
							else
							{
								m_touchScrollRecognizedMode = TouchScrollMode.Horizontal;
							}
							break;
						case TouchScrollMode.Vertical:
							if (Math.Abs(m_touchScrollDiff.Height) < m_touchScrollSensitivity)
							{
								return;
							}
							else
							{
								m_touchScrollRecognizedMode = TouchScrollMode.Vertical;
							}
							break;
						default:
							return;
					}
					this.OnTouchScroll(new TouchScrollEventArgs(TouchScrollType.Start, 0, 0));
				}
				m_touchScrolling = true;
				uint time = (uint)Environment.TickCount;
				TouchScrollCheckTimes(time, diffX, diffY, true);

				m_touchScrollDirection = new Point(diffX, diffY);
				// Content moves opposite to the finger, so the finger delta is subtracted from the
				// position.
				Point newPos = new Point(
					m_touchScrollPosition.X - ((m_touchScrollRecognizedMode & TouchScrollMode.Horizontal) == TouchScrollMode.Horizontal ? diffX : 0),
					m_touchScrollPosition.Y - ((m_touchScrollRecognizedMode & TouchScrollMode.Vertical) == TouchScrollMode.Vertical ? diffY : 0));
				this.SetTouchScrollPosition(newPos);
			}
		}

		/// <summary>
		/// On release, the last delta is added and the stroke duration is recorded. Any remaining
		/// distance becomes a fling, and none stops or bounces back.
		/// </summary>
		private void TouchScrollUp(MouseEventArgs e)
		{
			if (m_touchScrollPostpone)
			{
				return;
			}
			if (m_touchScrollMode != TouchScrollMode.None && m_touchScrolling && e.Button == MouseButtons.Left)
			{
				m_touchScrollDiff = Size.Empty;
				Point pos = this.PointToScreen(new Point(e.X, e.Y));
				int diffX = pos.X - m_mousePosition.X;
				int diffY = pos.Y - m_mousePosition.Y;
				m_mousePosition.X = pos.X;
				m_mousePosition.Y = pos.Y;

				m_touchAutoScrollDiff.Width = m_touchAutoScrollDiff.Width + diffX;
				m_touchAutoScrollDiff.Height = m_touchAutoScrollDiff.Height + diffY;

				uint time = (uint)Environment.TickCount;
				TouchScrollCheckTimes(time, diffX, diffY, false);
				m_touchScrollDirection = Point.Empty;
				// Unsigned subtraction gives the stroke duration correctly even when the tick
				// count wraps.
				m_touchTime1.X = time - m_touchTime0.X;
				m_touchTime1.Y = time - m_touchTime0.Y;
				if (m_touchAutoScrollDiff.Width == 0 && m_touchAutoScrollDiff.Height == 0)
				{
					StopTouchAutoScrolling();
				}
				else
				{
					StartTouchAutoScrolling();
				}
			}
			m_mousePositionDown = false;
		}

		/// <summary>
		/// Fires every 50 ms during a fling and also once directly from StartTouchAutoScrolling.
		/// Speed is the accumulated distance over the stroke time, and the divisor is at least 1 ms
		/// so it never divides by zero.
		/// </summary>
		private void TouchScrollingTimerTick(object sender, EventArgs e)
		{
			float speedX = (m_touchAutoScrollDiff.Width * 1000f) / (m_touchTime1.X > 0 ? m_touchTime1.X : 1);
			float speedY = (m_touchAutoScrollDiff.Height * 1000f) / (m_touchTime1.Y > 0 ? m_touchTime1.Y : 1);
			// A floor of 50 ms, matching the timer interval, keeps each fling step at least one
			// timer period long.
			if (m_touchScrollTime < 50)
			{
				m_touchScrollTime = 50;
			}
			int newX = 0, newY = 0;
			newX = this.TouchScrollPosition.X;
			if ((m_touchScrollRecognizedMode & TouchScrollMode.Horizontal) == TouchScrollMode.Horizontal)
			{
				m_touchAutoScrollDiff.Width = TouchScrollComputeValue(
					speedX, this.TouchScrollPosition.X, this.TouchScrollSize.Width, m_touchAutoScrollDiff.Width,
					(m_touchScrollBounceMode & TouchScrollBounceMode.Horizontal) == TouchScrollBounceMode.Horizontal,
					ref newX, ref m_touchScrollBounceX, ref m_touchTime1.X);
			}
			else
			{
				m_touchAutoScrollDiff.Width = 0;
			}
			newY = this.TouchScrollPosition.Y;
			if ((m_touchScrollRecognizedMode & TouchScrollMode.Vertical) == TouchScrollMode.Vertical)
			{
				m_touchAutoScrollDiff.Height = TouchScrollComputeValue(
					speedY, this.TouchScrollPosition.Y, this.TouchScrollSize.Height, m_touchAutoScrollDiff.Height,
					(m_touchScrollBounceMode & TouchScrollBounceMode.Vertical) == TouchScrollBounceMode.Vertical,
					ref newY, ref m_touchScrollBounceY, ref m_touchTime1.Y);
			}
			else
			{
				m_touchAutoScrollDiff.Height = 0;
			}
			this.SetTouchScrollPosition(new Point(newX, newY));
			// The casts to int truncate, so motion under one pixel counts as finished.
			if ((int)m_touchAutoScrollDiff.Width == 0 && (int)m_touchAutoScrollDiff.Height == 0)
			{
				StopTouchAutoScrolling();
			}
		}

		private void StartTouchAutoScrolling()
		{
			m_touchScrollBounceX = false;
			m_touchScrollBounceY = false;
			m_touchScrollingTimer.Enabled = true;
			// m_touchScrolling is cleared here, but TouchScrolling stays true while the timer is
			// enabled.
			m_touchScrolling = false;
			TouchScrollingTimerTick(this, EventArgs.Empty);
		}

		/// <summary>
		/// Ends scrolling. If the position lies outside [0, size] on either axis, the method
		/// instead starts a bounce-back: it zeroes the fling and forces both axes active so the
		/// timer pulls the content back into range. The End event is raised only when scrolling was
		/// actually in progress.
		/// </summary>
		private void StopTouchAutoScrolling()
		{
			if (this.TouchScrollPosition.X < 0 || this.TouchScrollPosition.Y < 0 ||
				this.TouchScrollPosition.X > this.TouchScrollSize.Width || TouchScrollPosition.Y > this.TouchScrollSize.Height)
			{
				if (!this.TouchScrolling)
				{
					this.OnTouchScroll(new TouchScrollEventArgs(TouchScrollType.Start, 0, 0));
				}
				// 100 ms matches the bounce divisor used in TouchScrollComputeValue.
				m_touchTime1 = new TimeCounter(100, 100);
				m_touchAutoScrollDiff = System.Drawing.SizeF.Empty;
				m_touchScrollRecognizedMode = TouchScrollMode.Both;
				StartTouchAutoScrolling();
				return;
			}
			bool sendEvent = this.TouchScrolling;
			m_touchScrollingTimer.Enabled = false;
			m_touchScrolling = false;
			m_touchScrollDiff = Size.Empty;
			m_touchAutoScrollDiff = System.Drawing.SizeF.Empty;
			m_touchScrollRecognizedMode = TouchScrollMode.None;
			if (sendEvent)
			{
				this.OnTouchScroll(new TouchScrollEventArgs(TouchScrollType.End, 0, 0));
			}
		}

		/// <summary>
		/// Drops the accumulated fling distance on an axis when the finger paused for more than
		/// twice the last step time, or when it reversed direction. Only the recent, steady motion
		/// then feeds the fling speed. bResetTime is false on release, so the release timestamp
		/// still measures the final stroke.
		/// </summary>
		private void TouchScrollCheckTimes(uint time, int diffX, int diffY, bool bResetTime)
		{
			// Unsigned subtraction keeps the elapsed time correct when the tick counter wraps.
			uint timeout = time - m_touchTime1.X;
			if (timeout > m_touchScrollTime * 2 ||
				((m_touchScrollDirection.X * diffX) < 0))
			{
				m_touchAutoScrollDiff.Width = 0;
				if (bResetTime)
				{
					m_touchTime0.X = time;
				}
			}
			if (bResetTime)
			{
				m_touchTime1.X = time;
			}
			timeout = time - m_touchTime1.Y;
			if (timeout > m_touchScrollTime * 2 ||
				((m_touchScrollDirection.Y * diffY) < 0))
			{
				m_touchAutoScrollDiff.Height = 0;
				if (bResetTime)
				{
					m_touchTime0.Y = time;
				}
			}
			if (bResetTime)
			{
				m_touchTime1.Y = time;
			}
		}

		/// <summary>
		/// Advances one axis of momentum scrolling for one tick and returns the remaining drag
		/// distance for that axis. pps is the fling speed in pixels per second and
		/// m_touchScrollTime is the measured cost of the last scroll step in milliseconds, so the
		/// step is pps * time / 1000; for example 600 px/s with a 40 ms step moves 24 pixels. When
		/// the return value is zero the caller treats the axis as finished.
		/// </summary>
		private float TouchScrollComputeValue(float pps, int touchScrollPos, int touchScrollSize, float touchAutoScrollDiff,
			bool bounceModeEnabled, ref int newValue, ref bool touchScrollBounce, ref uint time1)
		{
			float dist = (float)(pps * m_touchScrollTime) / 1000;
			newValue = (int)(touchScrollPos - dist);
			if (!bounceModeEnabled)
			{
				// Without bounce on this axis, the position is clamped to [0, size] and the fling
				// stops at once when an edge is hit.
				if (newValue < 0)
				{
					newValue = 0;
					return 0;
				}
				else
				{
					if (newValue > touchScrollSize)
					{
						newValue = touchScrollSize;
						return 0;
					}
				}
			}
			// Once the position reaches or passes an edge, or the axis is already bouncing, the
			// axis switches to bounce handling. The return value then becomes the overshoot beyond
			// the edge, so the next tick pulls the content back towards it.
			if (newValue <= 0 || newValue >= touchScrollSize || touchScrollBounce)
			{
				if (touchScrollBounce)
				{
					// This stops a bounce that is heading back inside from passing the edge. A
					// position that was below zero stops at zero, and one that was past the size
					// stops at the size.
					if (newValue > 0 && touchScrollPos < 0)
					{
						newValue = 0;
					}
					else if (touchScrollPos > touchScrollSize && newValue < touchScrollSize)
					{
						newValue = touchScrollSize;
					}
				}
				touchScrollBounce = true;
				// A fixed time of 100 ms becomes the divisor for the next tick's speed. The
				// overshoot then sets the return speed; for example an overshoot of -30 gives -300
				// px/s.
				time1 = 100;
				// Landing exactly on an edge ends the bounce, because zero remaining distance
				// stops the timer for this axis.
				if (newValue == 0 || newValue == touchScrollSize)
				{
					return 0;
				}
				return newValue < 0 ? newValue : newValue - touchScrollSize;
			}
			if (touchAutoScrollDiff != 0)
			{
				// Inside the range, momentum decays by a constant TouchScrollSpeed per second,
				// scaled by the step time. With 150 px/s and a 40 ms step, 6 pixels are taken off
				// the remaining distance. If the sign flips, the distance is clamped to zero so
				// the motion never reverses.
				dist = ((dist < 0 ? -m_touchScrollSpeed : m_touchScrollSpeed) * m_touchScrollTime) / 1000f;
				touchAutoScrollDiff = touchAutoScrollDiff - dist;
				if (dist * touchAutoScrollDiff < 0)
				{
					touchAutoScrollDiff = 0;
				}
			}
			return touchAutoScrollDiff;
		}

		/// <summary>
		/// Applies a new scroll position, clamping each axis that has no bounce, and raises a
		/// Scroll event with the delta (old minus new).
		/// </summary>
		private void SetTouchScrollPosition(Point value)
		{
			if (m_touchScrollPosition != value)
			{
				// m_touchScrollTime is reused to time the Scroll handlers. It holds a start tick
				// here and the elapsed milliseconds afterwards. That duration sizes each fling
				// step, so slower repaints take larger steps.
				m_touchScrollTime = (uint)Environment.TickCount;
				if ((m_touchScrollBounceMode & TouchScrollBounceMode.Horizontal) != TouchScrollBounceMode.Horizontal)
				{
					if (value.X < 0)
					{
						value.X = 0;
					}
					if (value.X > this.TouchScrollSize.Width)
					{
						value.X = TouchScrollSize.Width;
					}
				}
				if ((m_touchScrollBounceMode & TouchScrollBounceMode.Vertical) != TouchScrollBounceMode.Vertical)
				{
					if (value.Y < 0)
					{
						value.Y = 0;
					}
					if (value.Y > this.TouchScrollSize.Height)
					{
						value.Y = this.TouchScrollSize.Height;
					}
				}
				int diffX = m_touchScrollPosition.X - value.X;
				int diffY = m_touchScrollPosition.Y - value.Y;
				m_touchScrollPosition = value;
				this.OnTouchScroll(new TouchScrollEventArgs(TouchScrollType.Scroll, diffX, diffY));
				m_touchScrollTime = (uint)Environment.TickCount - m_touchScrollTime;
				// The lower bound of 10 ms keeps fling steps from collapsing to zero when handlers
				// return almost instantly.
				if (m_touchScrollTime < 10)
				{
					m_touchScrollTime = 10;
				}
			}
		}

		/// <summary>
		/// Gets or sets the touch scrolling mode.
		/// </summary>
		[Description("Gets or sets the touch scrolling mode.")]
		[Category("Behavior"), DefaultValue(TouchScrollMode.Both)]
		public TouchScrollMode TouchScrollMode
		{
			get { return m_touchScrollMode; }
			set { m_touchScrollMode = value; }
		}

		/// <summary>
		/// Determines whether the value of the <see cref="TouchScrollMode"/> property should be persisted.
		/// </summary>
		/// <returns>True if the value should be persisted, false if not.</returns>
		protected virtual bool ShouldSerializeTouchScrollMode()
		{
			return this.TouchScrollMode != TouchScrollMode.Both;
		}

		/// <summary>
		/// Gets or sets the touch scrolling bounce mode.
		/// </summary>
		[Description("Gets or sets the touch scrolling bounce mode.")]
		[Category("Behavior"), DefaultValue(TouchScrollBounceMode.Both)]
		public TouchScrollBounceMode TouchScrollBounceMode
		{
			get { return m_touchScrollBounceMode; }
			set { m_touchScrollBounceMode = value; }
		}

		/// <summary>
		/// Determines whether the value of the <see cref="TouchScrollBounceMode"/> property should be persisted.
		/// </summary>
		/// <returns>True if the value should be persisted, false if not.</returns>
		protected virtual bool ShouldSerializeTouchScrollBounceMode()
		{
			return this.TouchScrollBounceMode != TouchScrollBounceMode.Both;
		}

		/// <summary>
		/// Gets a value that indicate whether the control was scrolled.
		/// </summary>
		[Category("Behavior")]
		[Description("Gets a value that indicate whether the control was scrolled.")]
		public bool TouchScrolling
		{
			get { return m_touchScrolling || m_touchScrollingTimer.Enabled; }
		}

		/// <summary>
		/// Gets or sets the touch scroll position.
		/// </summary>
		[Category("Behavior")]
		[Description("Gets or sets scroll position of control.")]
		public Point TouchScrollPosition
		{
			get { return m_touchScrollPosition; }
			set
			{
				SetTouchScrollPosition(value);
				StopTouchAutoScrolling();
			}
		}

		/// <summary>
		/// Gets or sets the touch scroll size.
		/// </summary>
		[Category("Behavior")]
		[Description("Gets scroll size of control.")]
		public Size TouchScrollSize
		{
			get { return m_touchScrollSize; }
			set { m_touchScrollSize = value; }
		}

		/// <summary>
		/// Gets or sets the touch scrolling speed in pixels per second.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(150)]
		[Description("Gets or sets the touch scrolling speed in pixels per second.")]
		public int TouchScrollSpeed
		{
			get { return m_touchScrollSpeed; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentException("Value must be a positive number.");
				}
				m_touchScrollSpeed = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimum movement in pixels to enable scrolling.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(15)]
		[Description("Gets or sets the minimum movement in pixels to enable scrolling.")]
		public int TouchScrollSensitivity
		{
			get { return m_touchScrollSensitivity; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentException("Value must be a positive number.");
				}
				m_touchScrollSensitivity = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the scrolling is blocked.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether the scrolling is blocked.")]
		public bool TouchScrollPostpone
		{
			get { return m_touchScrollPostpone; }
			set { m_touchScrollPostpone = value; }
		}

		/// <summary>
		/// Draw background. <see cref="Renvaren.Drawing.IDrawBackground"/> implementation.
		/// </summary>
		/// <param name="gr">Graphics.</param>
		/// <param name="rect">Drawing rectangle.</param>
		void Renvaren.Drawing.IDrawBackground.DrawBackground(Graphics gr, Rectangle rect)
		{
			// The background is drawn at the origin of a rect-sized area, shifted by rect's
			// location. The caller gets the part of this control's background under that
			// rectangle.
			Rectangle r = new Rectangle(0, 0, rect.Width, rect.Height);
			DrawBackground(gr, r, rect.Location);
		}

		/// <summary>
		/// <see cref="Renvaren.Drawing.IDrawBackground"/> implementation.
		/// </summary>
		event EventHandler Drawing.IDrawBackground.BackgroundInvalidated
		{
			add { m_backgroundInvalidated += value; }
			remove { m_backgroundInvalidated -= value; }
		}

		#region TouchControlCollection
		/// <summary>
		/// TouchControlCollection
		/// </summary>
		internal class TouchControlCollection : Control.ControlCollection
		{
			private TouchControl m_owner;

			/// <summary>
			/// initialize a new instance of TouchControlCollection
			/// </summary>
			/// <param name="owner">The owner control.</param>
			public TouchControlCollection(TouchControl owner) : base(owner)
			{
				m_owner = owner;
			}

			/// <summary>
			/// Adds the control and notifies the owner.
			/// </summary>
			/// <param name="value">The control to add.</param>
			public override void Add(Control value)
			{
				base.Add(value);
				if (m_owner != null)
				{
					m_owner.OnControlAdded(new ControlEventArgs(value));
				}
			}

			/// <summary>
			/// Removes the control and notifies the owner.
			/// </summary>
			/// <param name="value">The control to remove.</param>
			public override void Remove(Control value)
			{
				base.Remove(value);
				if (m_owner != null)
				{
					m_owner.OnControlRemoved(new ControlEventArgs(value));
				}
			}
		}

		#endregion
	}
}

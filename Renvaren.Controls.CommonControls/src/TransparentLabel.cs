/*
 * A label that paints its own background so it can look transparent or partly opaque over its
 * parent, with optional square or rounded borders and nine-way text alignment. In OnPaint,
 * DrawBackground either asks an IDrawBackground parent to draw the area behind the label or clears
 * to a colour. It then blends the back colour at the set opacity and draws the border. Draw then
 * renders the text, and any shared back buffer is copied to the screen last. With AutoSize on,
 * UpdateAutoSize fits the client area to the measured text plus border and shifts the location for
 * right or bottom anchoring. Mouse events are forwarded to the parent, and ISupportInitialize
 * suppresses sizing and repaints until EndInit.
 */
namespace Renvaren.Controls.CommonControls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Reflection;
	using System.ComponentModel;

	using Renvaren.Drawing;

	public class TransparentLabel : Control, ISupportInitialize
	{
		/// <summary>
		/// Kept within 0..1 by the setter and turned into a 0..255 alpha when painting.
		/// </summary>
		private double m_backgroundOpacity = 1.0f;
		/// <summary>
		/// Border thickness in pixels, derived from the screen DPI in the constructor.
		/// </summary>
		private int m_border;
		private Color m_borderColor = SystemColors.WindowFrame;
		private RenvarenBorderStyle m_borderStyle;
		private int m_borderCornerSize = 10;
		/// <summary>
		/// Own copy of the back colour, so the getter reports Transparent by default.
		/// </summary>
		private Color m_backColor = Color.Transparent;
		private Alignment m_textAlign;
		private SolidBrush m_foreBrush;
		private bool m_initializing;
		/// <summary>
		/// Set by EndInit, so that the next ScaleControl or OnPaint runs the deferred
		/// UpdateAutoSize.
		/// </summary>
		private bool m_performAutoSize = false;
		private bool m_autoSize = true;
		/// <summary>
		/// Wrap width used when measuring text; 0 means no wrapping limit.
		/// </summary>
		private int m_autoWidth = 0;
		/// <summary>
		/// The previous parent, kept so OnParentChanged can unsubscribe from it once Parent already
		/// points elsewhere.
		/// </summary>
		private Control m_parent;
		private EventHandler m_parentBackgroundInvalidated;

		public TransparentLabel()
		{
			// Scale relative to 96 dpi. For example, a 192 dpi screen gives 2.0, so the border
			// becomes 2 pixels thick.
			SizeF factor = new SizeF( (float)Renvaren.Drawing.GraphicsEx.CurrentDpi.Width / 96.0f, (float)Renvaren.Drawing.GraphicsEx.CurrentDpi.Height / 96.0f ); 
			m_border = (int)factor.Width; 
			m_foreBrush =  new SolidBrush(this.ForeColor);

			m_parent = null;
			m_parentBackgroundInvalidated = null;

			this.TabStop = false;
			// Setting Size raises OnResize, which runs UpdateAutoSize. With AutoSize on by
			// default, the label can refit to its text immediately.
			this.Size = new Size(100, 20);
		}

		protected override void ScaleControl( SizeF factor, BoundsSpecified specified )
		{
			base.ScaleControl( factor, specified );
			// Only acts when EndInit has deferred a resize.
			if ( m_performAutoSize ) UpdateAutoSize();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_foreBrush != null)
					m_foreBrush.Dispose();
			}
			// The references are cleared on both the disposing and finalizing paths.
			m_foreBrush = null;
			m_parent = null;
			base.Dispose (disposing);
		}

		public double BackgroundOpacity {
			get { return m_backgroundOpacity; }
			set 
			{
				if (m_backgroundOpacity != value)
				{
					// Out-of-range input is clamped: 1.5 becomes 1 and -0.2 becomes 0. The
					// equality test runs before clamping, so such a value still reaches
					// Invalidate.
					if (value > 1)
						value = 1;
					if (value < 0)
						value = 0;

					m_backgroundOpacity = value;
					Invalidate();
				}
			}
		}

		public RenvarenBorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			set
			{
				if (m_borderStyle != value)
				{
					m_borderStyle = value;
					// The border style changes the preferred size by 2 * m_border in each
					// dimension.
					UpdateAutoSize();
					Invalidate();
				}
			}
		}
		protected virtual bool ShouldSerializeBorderStyle()
		{
			return BorderStyle != RenvarenBorderStyle.None;
		}
		public Color BorderColor {
			get { return m_borderColor; }
			set 
			{
				if (m_borderColor != value)
				{
					// An empty colour resets the border to WindowFrame.
					if (value.IsEmpty)
						value = SystemColors.WindowFrame;
					m_borderColor = value;
					Invalidate();
				}
			}
		}

		public int BorderCornerSize {
			get { return m_borderCornerSize; }
			set 
			{
				if (m_borderCornerSize != value)
				{
					if (value < 0)
						value = 0;
					m_borderCornerSize = value;
					Invalidate();
				}
			}
		}

		public override Color BackColor
		{
			get { return m_backColor; }
			set
			{
				if (m_backColor != value)
				{
					m_backColor = value;
					// Also passed to the base class so standard back colour handling sees the
					// change.
					base.BackColor = value;
					Invalidate();
				}
			}
		}

		public override Color ForeColor {
			get { return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				// The brush is updated in place, so the next Draw uses the new colour.
				if (this.m_foreBrush == null)
					m_foreBrush = new SolidBrush(base.ForeColor);
				else
					m_foreBrush.Color = base.ForeColor; 
			}
		}

		public bool AutoSize {
			get { return m_autoSize; }
			set 
			{
				if (m_autoSize != value)
				{
					m_autoSize = value;
					// Turning AutoSize off keeps the current size.
					if (value)
						UpdateAutoSize();
				}
			}
		}

		public int AutoWidth {
			get { return m_autoWidth; }
			set
			{
				if (m_autoWidth != value)
				{
					if (value < 0)
						value = 0;
					m_autoWidth = value;
					if (this.AutoSize)
						UpdateAutoSize();
				}
			}
		}

		[Obsolete("Use TextAlignment property instead.", false)]
		public virtual ContentAlignment TextAlign 
		{
            get 
			{
				// Only the horizontal part survives the mapping to ContentAlignment. For example,
				// MiddleRight and BottomRight both read back as TopRight.
				switch (this.TextAlignment)
				{
					case Alignment.TopCenter:
					case Alignment.MiddleCenter:
					case Alignment.BottomCenter:
						return ContentAlignment.TopCenter;
					case Alignment.TopRight:
					case Alignment.MiddleRight:
					case Alignment.BottomRight:
						return ContentAlignment.TopRight;
				}
				return ContentAlignment.TopLeft; // default
			}
			set 
			{ 
				// Only the three top values are honoured; every other ContentAlignment becomes
				// TopLeft.
				switch (value)
				{
					case ContentAlignment.TopCenter:
						this.TextAlignment = Alignment.TopCenter;
						break;
					case ContentAlignment.TopRight:
						this.TextAlignment = Alignment.TopRight;
						break;
					default:
						this.TextAlignment = Alignment.TopLeft;
						break;
				}
			}
        }

		public virtual Alignment TextAlignment 
		{
            get { return m_textAlign; }
			set 
			{
				if (m_textAlign != value)
				{
					m_textAlign = value;
					Invalidate();
				}
			}
        }
		protected virtual bool ShouldSerializeTextAlignment()
		{
			return this.TextAlignment != Alignment.TopLeft;
		}

		public override string Text 
		{
			get { return base.Text; }
			set
			{
                if ( base.Text != value )
                {
                    base.Text = value;
                    Invalidate();
				}
			}
		}

		protected override void OnTextChanged(EventArgs e) 
		{
			// The label is resized before the base class raises TextChanged.
			UpdateAutoSize();
			base.OnTextChanged(e);
		}
		protected override void OnResize(EventArgs e) 
		{
			this.UpdateAutoSize();
			base.OnResize(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The point is mapped from the label to the screen to the parent. For example, a label
			// at (10,5) in a borderless parent turns a click at (3,4) into (13,9). The parent's
			// protected handler is invoked by reflection with a click count of 1 and a zero wheel
			// delta. Base is not called, so the label's own MouseDown event is not raised.
			Point pt = this.PointToScreen(new Point(e.X, e.Y));
			if (this.Parent != null)
			{
				pt = this.Parent.PointToClient(pt);
				InvokeMember(Parent, "OnMouseDown", new object[] { new MouseEventArgs(e.Button, 1, pt.X, pt.Y, 0) });
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point pt = this.PointToScreen(new Point(e.X, e.Y));
			if (this.Parent != null)
			{
				pt = this.Parent.PointToClient(pt);
				InvokeMember(this.Parent, "OnMouseMove", new object[] { new MouseEventArgs(e.Button, 1, pt.X, pt.Y, 0) });
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			Point pt = this.PointToScreen(new Point(e.X, e.Y));
			if (this.Parent != null)
			{
				pt = this.Parent.PointToClient(pt);
				InvokeMember(Parent, "OnMouseUp", new object[] { new MouseEventArgs(e.Button, 1, pt.X, pt.Y, 0) });
			}
		}

		private object InvokeMember(object target, string methodName, object[] args)
		{
			if (target == null)
				return null;

			MethodInfo mi = null;
			// Public and non-public instance methods are searched on the runtime type. A null
			// target or a missing method makes the call a no-op that returns null.
			mi = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (mi == null)
				return null;

			return mi.Invoke(target, args);
		}

		private void UpdateAutoSize()
		{
			// The deferred flag is cleared even when initializing or AutoSize skips the work.
			m_performAutoSize = false;
			if (!m_initializing && this.AutoSize)
			{
				Point loc = Location;
				bool resize = false;
				Size sz = ClientSize;
				Size szNew = GetPreferredSize (Size.Empty);
				
				if (sz != szNew)
				{
					// Setting ClientSize raises OnResize, which re-enters this method. The nested
					// call finds the sizes equal and only invalidates.
					ClientSize = szNew;
					if ((Anchor & AnchorStyles.Right) == AnchorStyles.Right)
					{
						// A right-anchored label keeps its right edge by shifting left by the size
						// change; anchored left and right, it shifts by half, staying centred. For
						// example, width 100 shrinking to 60 gives 40, or 20 when also
						// left-anchored.
						int xOffset = sz.Width - szNew.Width;
						if ((this.Anchor & AnchorStyles.Left) == AnchorStyles.Left)
							xOffset /= 2;
						loc = new Point(loc.X + xOffset, loc.Y);
						resize = true;
					}
					if ((Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
					{
						int yOffset = sz.Height - szNew.Height;
						if ((this.Anchor & AnchorStyles.Top) == AnchorStyles.Top)
							yOffset /= 2;
						loc = new Point(loc.X, loc.Y + yOffset);
						resize = true;
					}
				}
				if (resize)
				{
					Location = loc;
				}
				Invalidate();
			}
		}

		public virtual Size GetPreferredSize (Size proposedSize)
		{
			Size sz = ClientSize;
			using (Graphics gr = this.CreateGraphics ())
			{
				// Text wraps at AutoWidth when it is positive, and the width is then forced to
				// AutoWidth. For example, AutoWidth 80 with a border of 1 gives a width of 82.
				sz = Renvaren.Drawing.GraphicsEx.MeasureString (gr, this.Text, this.Font, AutoWidth > 0 ? AutoWidth : Int32.MaxValue);
				if (AutoWidth > 0)
					sz.Width = this.AutoWidth;
				if (this.BorderStyle != RenvarenBorderStyle.None)
				{
					sz.Width += 2 * m_border; 
					sz.Height += 2 * m_border; 
				}
			}
			return sz;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Created once so the same delegate can later be unsubscribed.
			if (m_parentBackgroundInvalidated == null)
				m_parentBackgroundInvalidated = new EventHandler(ParentBackgroundInvalidated);

			IDrawBackground invalidator = m_parent as IDrawBackground;
			if (invalidator != null)
				invalidator.BackgroundInvalidated -= m_parentBackgroundInvalidated;

			invalidator = this.Parent as IDrawBackground;
			if (invalidator != null)
				invalidator.BackgroundInvalidated += m_parentBackgroundInvalidated;

			m_parent = this.Parent;
			base.OnParentChanged(e);
		}

		private void ParentBackgroundInvalidated(object sender, EventArgs e)
		{
			if (!m_initializing)
				Invalidate();
		}

		/// <summary>
		/// Left empty so the base class never erases; all background work happens in
		/// DrawBackground, inside OnPaint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_performAutoSize)
				UpdateAutoSize();

			Graphics gr = e.Graphics;
			// When a shared back buffer is available, drawing goes into its graphics and the
			// finished image is copied to the screen in one step.
			BackBuffer backBuffer = BackBufferManager.GetBackBuffer("BackBuffer");
			if (backBuffer != null)
				gr = backBuffer.GetGraphics (this);

			DrawBackground(gr);
			Draw(gr);

			if (backBuffer != null)
			{
				Image img = backBuffer.GetImage (this);
				e.Graphics.DrawImage (img, 0, 0);
			}

			base.OnPaint(e);
		}

		private void DrawBackground(Graphics gr)
		{
			bool transparent = this.BackColor == Color.Transparent;
			// A transparent label blends with, and fills using, the parent's colour.
			Color back = transparent && this.Parent != null ? this.Parent.BackColor : this.BackColor;
			// For example, an opacity of 0.5 gives 127 after truncating 127.5.
			byte backOpacity = (byte)((double)this.BackgroundOpacity * 255.0);
			int borderCorner = this.BorderCornerSize;
			int min = Math.Min (this.Width, this.Height);
			// The corner size is capped at half the shorter side. For example, a 40x20 label with
			// corner 15 uses 10.
			if (borderCorner > min / 2)
				borderCorner = min / 2;

			// The parent's background is needed whenever something shows through: full
			// transparency, partial opacity, or the area outside rounded corners.
			if (transparent || backOpacity != 255 || this.BorderStyle == RenvarenBorderStyle.Rounded)
			{
				IDrawBackground idb = this.Parent as IDrawBackground;
				if (idb != null)
				{
					idb.DrawBackground(gr, this.Bounds);
				}
				else
				{
					gr.Clear(this.Parent != null ? this.Parent.BackColor : this.BackColor);
				}
			}
			else
			{
				gr.Clear(back);
			}

            bool blended = false;
			// Blending applies only to a visible, partly opaque colour; full opacity was already
			// painted by Clear or the rounded fill.
			if (!transparent && backOpacity != 0 && backOpacity != 255)
			{
				blended = true;
			}

			// The pen is centred on its line, so the rectangle is inset by m_border - 1. For a
			// 1-pixel border this draws at 0,0 with size ClientSize minus 1, keeping the stroke
			// inside.
			int border2 = m_border - 1;
			switch (this.BorderStyle) {
			case RenvarenBorderStyle.None:
				if (blended)
					GraphicsEx.BlendRectangle(gr, this.ClientRectangle, ColorEx.FromColor(backOpacity, back));
				break;

			case RenvarenBorderStyle.Fixed3D:
			case RenvarenBorderStyle.Sunken:
			default:
				if (blended)
					GraphicsEx.BlendRectangle(gr, this.ClientRectangle, ColorEx.FromColor(backOpacity, back));

				if (m_borderColor != Color.Transparent)
				{
					using (Pen pen = new Pen(m_borderColor, m_border))
						gr.DrawRectangle (pen, border2, border2, ClientSize.Width - border2 - m_border, ClientSize.Height - border2 - m_border);
				}
				break;

			case RenvarenBorderStyle.Rounded:
				// An opaque rounded label fills only the rounded shape, leaving the parent's
				// background visible at the corners.
				if (!transparent && backOpacity == 255)
				{
					Brush backBrush = new SolidBrush(back);
					GraphicsEx.FillRoundedRectangle (gr, backBrush, 0, 0, Width, Height, borderCorner, RoundedCornerStyles.All);
					backBrush.Dispose();
				}

				if (blended)
				{
					// Clipping to the rounded region keeps the blended colour inside the corners.
					using (Region r = GraphicsEx.RoundedRegion (0, 0, Width, Height, borderCorner, RoundedCornerStyles.All))
					{
						gr.Clip = r;
						if (blended)
							GraphicsEx.BlendRectangle(gr, this.ClientRectangle, ColorEx.FromColor(backOpacity, back));
						gr.ResetClip();
					}
				}

				if (m_borderColor != Color.Transparent)
				{
					using (Pen pen = new Pen(m_borderColor, m_border))
						GraphicsEx.DrawRoundedRectangle (gr, pen, border2, border2, ClientSize.Width - border2, ClientSize.Height - border2, borderCorner, RoundedCornerStyles.All);
				}
				break;
			}
		}

		private void Draw(Graphics gr)
		{
			// Recreates the brush if Dispose has cleared it.
			if (m_foreBrush == null)
				m_foreBrush = new SolidBrush(this.ForeColor);

			if (m_foreBrush != null)
			{
			    Rectangle rc = ClientRectangle;
			    if (this.BorderStyle != RenvarenBorderStyle.None)
				    rc.Inflate(-m_border, -m_border);

				GraphicsEx.MeasureString(gr, this.Text, this.Font, this.AutoSize && this.AutoWidth > 0 ? this.AutoWidth : Int32.MaxValue);

                DrawStringOptions options = 0;

                // Maps the nine alignments to a horizontal|vertical flag pair; unmatched values
                // stay top-left.
                Renvaren.Drawing.Alignment align = Renvaren.Drawing.Alignment.Left | Renvaren.Drawing.Alignment.Top;
                switch (this.TextAlignment)
                {
                    case Alignment.TopLeft:
                        align = Renvaren.Drawing.Alignment.Left | Renvaren.Drawing.Alignment.Top;
                        break;
                    case Alignment.TopCenter:
                        align = Renvaren.Drawing.Alignment.Center | Renvaren.Drawing.Alignment.Top;
                        break;
                    case Alignment.TopRight:
                        align = Renvaren.Drawing.Alignment.Right | Renvaren.Drawing.Alignment.Top;
                        break;
                    case Alignment.MiddleLeft:
                        align = Renvaren.Drawing.Alignment.Left | Renvaren.Drawing.Alignment.Middle;
                        break;
                    case Alignment.MiddleCenter:
                        align = Renvaren.Drawing.Alignment.Center | Renvaren.Drawing.Alignment.Middle;
                        break;
                    case Alignment.MiddleRight:
                        align = Renvaren.Drawing.Alignment.Right | Renvaren.Drawing.Alignment.Middle;
                        break;
                    case Alignment.BottomLeft:
                        align = Renvaren.Drawing.Alignment.Left | Renvaren.Drawing.Alignment.Bottom;
                        break;
                    case Alignment.BottomCenter:
                        align = Renvaren.Drawing.Alignment.Center | Renvaren.Drawing.Alignment.Bottom;
                        break;
                    case Alignment.BottomRight:
                        align = Renvaren.Drawing.Alignment.Right | Renvaren.Drawing.Alignment.Bottom;
                        break;
                }

				GraphicsEx.DrawAlignedString(gr, Text, Font, m_foreBrush, rc, align, options); 
			}
		}

		#region ISupportInitialize Members

		void ISupportInitialize.BeginInit()
		{
			// Until EndInit, UpdateAutoSize does nothing and parent background changes trigger no
			// repaint.
			m_initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			m_initializing = false;
			// Resizing is deferred to the next ScaleControl or OnPaint rather than done here.
			m_performAutoSize = true;
		}

		#endregion
	}
}

/*
 * A check box control that draws everything itself: a square box holding a drawn check mark or a
 * user image, a text label beside it, a focus rectangle, and an optional solid or rounded outer
 * border. A click or PerformClick moves the state on through CheckBoxStatus, which writes through
 * the CheckState setter; that setter repaints and then raises CheckedChanged and
 * CheckStateChanged. OnPaint first calls VariablesRefresh to place the box and text for the
 * current size, padding and CheckBoxLocation, then paints the background and border around
 * DrawContent, and copies the result to the screen when a back buffer is available. Every image is
 * drawn through one shared ImageAttributes, whose color key comes from TransparentColor or, with
 * AutoTransparent, from each image's top-left pixel. Subclasses change the look by overriding
 * OnPaintBox, OnPaintCheckedArrow and OnPaintIndeterminate.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Renvaren.Drawing;

namespace Renvaren.Controls.CommonControls
{
	/// <summary>
	/// Checked is true for both the Checked and the Indeterminate state, so code that must tell
	/// them apart reads CheckState instead.
	/// </summary>
	public class TouchCheckBox : Control
	{
		private RenvarenBorderStyle m_borderStyle = RenvarenBorderStyle.None;

		private int m_borderSize = 1;
		private Color m_borderColor = SystemColors.WindowFrame;
		private int m_borderCornerSize = 10;

		private StringFormat m_TextFormat = new System.Drawing.StringFormat();
		/// <summary>
		/// Only the Size of this rectangle carries over between paints; VariablesRefresh recomputes
		/// X and Y before each paint, and the box mark, DrawImage and the border all draw inside
		/// it.
		/// </summary>
		private Rectangle m_Box = new Rectangle(2, 2, 15, 15);
		/// <summary>
		/// Extra gap between the control edge and the box, on whichever side CheckBoxLocation puts
		/// the box.
		/// </summary>
		private int m_BoxPadding = 0;
		private Rectangle m_TextPosition;
		/// <summary>
		/// Only X is read when painting; VariablesRefresh resets it on each paint, and
		/// OnPaintTextBox may move it for centered or right-aligned text.
		/// </summary>
		private Point m_TextBoxLocation;
		private Color m_TransparentColor = Color.Transparent;
		private Color m_BoxColor = Color.Black;
		/// <summary>
		/// Shared by the border, check mark and indeterminate mark; each drawing method sets Width
		/// before use, and Color follows BoxColor, or LightGray while disabled.
		/// </summary>
		private Pen m_BoxPen;
		private Pen m_TextBoxPen;
		/// <summary>
		/// Holds the color key for every image drawn; pixels in the key color are left undrawn.
		/// </summary>
		private ImageAttributes m_ImageAttributes = new ImageAttributes();
		private CheckState m_CheckState = CheckState.Unchecked;
		private HorizontalAlignment m_TextAlignment;
		private RenvarenCheckBoxLocation m_CheckBoxLocation = RenvarenCheckBoxLocation.Left;
		private bool m_ThreeState = false;
		public enum RenvarenCheckBoxLocation{Right, Left };
		private bool m_AutoCheck = true;
		private bool m_AutoTransparent = false;
		private bool m_CheckBoxBorder = true;

		private Image m_CheckedImage = null;
		private Image m_UncheckedImage = null;
		private Image m_IndeterminateImage = null;
        /// <summary>
        /// Remembers the parent that was subscribed to, so OnParentChanged can unsubscribe from it
        /// once Parent has already changed.
        /// </summary>
        private Control m_parent;
        /// <summary>
        /// Created once and kept, so the -= in OnParentChanged removes the same delegate instance
        /// that += added.
        /// </summary>
        private EventHandler m_parentBackgroundInvalidated;
		/// <summary>
		/// Keeps the logical back color, including Transparent, while base.BackColor always gets a
		/// concrete color.
		/// </summary>
		private Color m_backColor = Color.Transparent;

		public TouchCheckBox()
		{
			Size dpi = GraphicsEx.CurrentDpi;
			m_parent = null;
			m_parentBackgroundInvalidated = null;
			m_BoxPen = new Pen(Color.Black);
			// Focus-rectangle pen scaled with the screen DPI reported by GraphicsEx: 1 pixel at 96
			// DPI, 2 at 192.
			m_TextBoxPen = new Pen(Color.Gray, dpi.Width / 96f);
			// Computed before the size is set, but VariablesRefresh overwrites X, Width and Height
			// before anything is drawn.
			m_TextPosition = new Rectangle(m_Box.Width + 8, 0, this.Size.Width - m_Box.Width - 5, this.Height);
			m_TextFormat.LineAlignment = StringAlignment.Center;
			m_TextFormat.FormatFlags = StringFormatFlags.NoWrap;
			m_CheckBoxLocation = RenvarenCheckBoxLocation.Left;
			m_TextBoxLocation = new Point(m_Box.Width + 6, this.Height / 2);
			this.Size = new Size(150, 20);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_BoxPen != null)
					m_BoxPen.Dispose();
				if (m_TextBoxPen != null)
					m_TextBoxPen.Dispose();
				if (m_ImageAttributes != null)
					m_ImageAttributes.Dispose();
				if (m_TextFormat != null)
					m_TextFormat.Dispose();
			}
			// The fields are cleared on both paths, so after disposal painting or setting
			// BoxColor, TransparentColor or AutoTransparent would reach null objects; the images
			// are only released, never disposed, because callers own them.
			m_BoxPen = null;
			m_TextBoxPen = null;
			m_ImageAttributes = null;
			m_TextFormat = null;
			m_CheckedImage = null;
			m_UncheckedImage = null;
			m_IndeterminateImage = null;
            m_parent = null;
			base.Dispose(disposing);
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// Scaling only happens when both factors differ from 1; with factor 2 a 15x15 box
			// becomes 30x30, and a border of 1 becomes 2.
			if (factor.Width != 1 && factor.Height != 1)
			{
				this.CheckBoxSize = new Size((int)((float)this.CheckBoxSize.Width * factor.Width), (int)((float)this.CheckBoxSize.Height * factor.Height));
				this.m_BoxPadding = (int)(this.CheckBoxPadding * factor.Width);
				this.m_borderSize = (int)(this.BorderSize * factor.Width);
				// Integer truncation of a small border times a factor below 1 can give 0, so the
				// border is kept at least 1 pixel.
				if (this.m_borderSize < 1)
					this.m_borderSize = 1;
				this.m_borderCornerSize = (int)(this.BorderCornerSize * factor.Width);
			}
			base.ScaleControl(factor, specified);
		}
		
		
		#region Properties

		public RenvarenBorderStyle BorderStyle
		{
			get
			{
				return this.m_borderStyle;
			}
			set
			{
				if (this.m_borderStyle != value)
				{
					this.m_borderStyle = value;
					this.Invalidate();
				}
			}
		}
 
        /// <summary>
        /// The WinForms designer finds ShouldSerializeX and ResetX by name, so only a non-default
        /// style is written to designer code.
        /// </summary>
        protected virtual bool ShouldSerializeBorderStyle()
        {
            return this.BorderStyle != RenvarenBorderStyle.None;
        }
 
        public virtual void ResetBorderStyle()
        {
            this.BorderStyle = RenvarenBorderStyle.None;
        }
 
		public int BorderSize
		{
			get
			{
				return this.m_borderSize;
			}
			set
			{
				// The comparison runs before clamping, so setting 0 or a negative value stores 1.
				if (this.m_borderSize != value)
				{
					if (value < 1)
						value = 1; //border size cannot be zero or negative!
					this.m_borderSize = value;
					this.Invalidate();
				}
			}
		}
 
		public Color BorderColor
		{
			get
			{
				return this.m_borderColor;
			}
			set
			{
				if (this.m_borderColor != value)
				{
					// An empty color falls back to the default frame color; Color.Transparent
					// instead skips drawing the border in OnPaint.
					if (value.IsEmpty)
						value = SystemColors.WindowFrame;
					this.m_borderColor = value;
					this.Invalidate();
				}
			}
		}

		public int BorderCornerSize
		{
			get
			{
				return this.m_borderCornerSize;
			}
			set
			{
				if (this.m_borderCornerSize != value)
				{
					// Negative values become 0; OnPaint further limits the radius to half of the
					// smaller side.
					if (value < 0)
						value = 0;
					this.m_borderCornerSize = value;
					this.Invalidate();
				}
			}
		}

		public Color BoxColor
		{
			get
			{
				return m_BoxColor;
			}
			set 
			{
				if (value.IsEmpty)
					value = Color.Black;
				m_BoxColor = value;
				// The pen takes the new color at once, even while the control is disabled, until
				// OnEnabledChanged sets it again.
				m_BoxPen.Color = m_BoxColor;
				this.Invalidate();
			}
		}

		public Color TransparentColor
		{
			get
			{
				return m_TransparentColor;
			}
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				m_TransparentColor = value;
				// The key is a range from the color to itself, so only that exact color is keyed
				// out.
				m_ImageAttributes.ClearColorKey();
				m_ImageAttributes.SetColorKey(m_TransparentColor, m_TransparentColor);
				this.Invalidate();
			}
		}

		public Image CheckedImage
		{
			get
			{
				return m_CheckedImage;
			}
			set
			{
				m_CheckedImage = value;
				this.Invalidate();
			}
		}
		public Image UncheckedImage
		{
			get
			{
				return m_UncheckedImage;
			}
			set
			{
				m_UncheckedImage = value;
				this.Invalidate();
			}
		}
		public Image IndeterminateImage
		{
			get
			{
				return m_IndeterminateImage;
			}
			set
			{
				m_IndeterminateImage = value;
				this.Invalidate();
			}
		}
		
		public Size CheckBoxSize
		{
			get
			{
				return m_Box.Size;
			}
			set
			{
				// Not validated; the radio subclass also reads this size for its circle.
				m_Box.Size = value;
				this.Invalidate();
			}
		}

		public int CheckBoxPadding
		{
			get
			{
				return m_BoxPadding;
			}
			set
			{
				if(m_BoxPadding != value)
				{
					m_BoxPadding = value;
					this.Invalidate();
				}
			}
		}

		public HorizontalAlignment TextAlignment
		{
			get 
			{
				return m_TextAlignment;
			}
			set 
			{
				m_TextAlignment = value;
				// Maps to the StringFormat alignment used by OnPaintText; OnPaintTextBox also
				// reads the stored value to place the focus rectangle.
				switch (value)
				{
					case HorizontalAlignment.Left:
						m_TextFormat.Alignment = StringAlignment.Near;
						break;
					case HorizontalAlignment.Center:
						m_TextFormat.Alignment = StringAlignment.Center;
						break;
					case HorizontalAlignment.Right:
						m_TextFormat.Alignment = StringAlignment.Far;
						break;
				}
				this.Invalidate();
			}
		}

		public RenvarenCheckBoxLocation CheckBoxLocation
		{
			get
			{
				return m_CheckBoxLocation;
			}
			set
			{
				m_CheckBoxLocation = value;
				this.Invalidate();
			}
		}
 
        protected virtual bool ShouldSerializeCheckBoxLocation()
        {
            return this.m_CheckBoxLocation != RenvarenCheckBoxLocation.Left;
        }
 
		public bool AutoTransparent
		{
			get
			{
				return m_AutoTransparent;
			}
			set
			{
				m_AutoTransparent = value;
				// Turning AutoTransparent off replaces any key taken from an image's corner pixel
				// with TransparentColor again.
				if (!m_AutoTransparent)
				{
					m_ImageAttributes.ClearColorKey();
					m_ImageAttributes.SetColorKey(m_TransparentColor, m_TransparentColor);
				}
				this.Invalidate();
			}
		}

		public virtual bool Checked
		{
			get
			{
				if (m_CheckState == CheckState.Checked || m_CheckState == CheckState.Indeterminate)
					return true;
				return false;
			}
			set
			{
				// Setting true while Indeterminate changes nothing, because Checked already
				// reports true.
				if (this.Checked != value)
					this.CheckState = value ? CheckState.Checked : CheckState.Unchecked;
			}
		}

		public bool AutoCheck
		{
			get
			{
				return m_AutoCheck;
			}
			set
			{
				m_AutoCheck = value;
				this.Invalidate();
			}
		}

		public bool CheckBoxBorder
		{
			get
			{
				return m_CheckBoxBorder;
			}
			set
			{
				m_CheckBoxBorder = value;
				this.Invalidate();
			}
		}

		public CheckState CheckState
		{
			get
			{
				return m_CheckState;
			}
			set
			{
				if (value != m_CheckState)
				{
					// The old boolean view is captured so CheckedChanged fires only when it flips:
					// Checked to Indeterminate raises only CheckStateChanged, while Indeterminate
					// to Unchecked raises both.
					bool tmpChkd = this.Checked;
					m_CheckState = value;
					// Refresh paints synchronously, so event handlers run after the new state is
					// already on screen.
					this.Refresh();
					if (tmpChkd != Checked)
						this.OnCheckedChanged(EventArgs.Empty);
					this.OnCheckStateChanged(EventArgs.Empty);
				}
			}
		}

		public bool ThreeState
		{
			get 
			{
				return m_ThreeState;
			}
			set 
			{
				if (m_ThreeState != value)
				{
					m_ThreeState = value;

					// Leaving three-state mode moves Indeterminate to Checked; Checked stays true,
					// so only CheckStateChanged fires.
					if (!value && m_CheckState == CheckState.Indeterminate)
						this.CheckState = CheckState.Checked;
				}
			}
		}

		public override Color BackColor
		{
			get
			{
				return m_backColor;
			}
			set
			{
				if (value != m_backColor)
				{
					if (value.IsEmpty)
						value = Color.Transparent;
					this.m_backColor = value;
					// For Transparent, base.BackColor takes the parent's color when there is a
					// parent and otherwise keeps its previous value; OnPaint reads this property,
					// so a Transparent value makes it draw the parent background.
					if (value == Color.Transparent && this.Parent != null)
						base.BackColor = this.Parent.BackColor;
					else if (value != Color.Transparent)
						base.BackColor = value;
					this.Invalidate();
				}
			}
		}

		#endregion

		#region Events

		public event System.EventHandler CheckStateChanged;
		/// <summary>
		/// Still raised by OnCheckedChanged, just before CheckedChanged.
		/// </summary>
		[Obsolete("This event is obsolete. Use CheckedChanged event instead.")]
		public event System.EventHandler CheckChanged;
		public event System.EventHandler CheckedChanged;
		#endregion

		#region Event management
		protected virtual void OnCheckStateChanged(System.EventArgs e)
		{
			if (CheckStateChanged != null)
				this.CheckStateChanged(this,e);
		}

		protected virtual void OnCheckedChanged(System.EventArgs e)
		{
			if (CheckChanged != null)
				this.CheckChanged(this, e);
			if (CheckedChanged != null)
				this.CheckedChanged(this, e);
		}
        #endregion

        #region Operational

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            if (m_parentBackgroundInvalidated == null)
                m_parentBackgroundInvalidated = new EventHandler(ParentBackgroundInvalidated);
            // Unsubscribe from the previous parent before subscribing to the new one, so a control
            // moved between containers is not repainted by the old one.
            IDrawBackground db = m_parent as IDrawBackground;
            if (db != null)
                db.BackgroundInvalidated -= m_parentBackgroundInvalidated;
            db = Parent as IDrawBackground;
            if (db != null)
                db.BackgroundInvalidated += m_parentBackgroundInvalidated;
            m_parent = Parent;
            base.OnParentChanged(e);
        }

        private void ParentBackgroundInvalidated(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// All background work happens in OnPaint on the same surface as the content, so the empty
        /// body prevents a separate background pass.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // suppress regular drawing flow
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.VariablesRefresh();

            // When a back buffer is returned, drawing goes to its graphics and is copied to the
            // screen at the end; otherwise it goes straight to e.Graphics.
            BackBuffer buffer = BackBufferManager.GetBackBuffer("TempBuffer");
            Graphics g = (buffer != null) ? buffer.GetGraphics(this) : e.Graphics;
            PaintEventArgs pea = new PaintEventArgs(g, e.ClipRectangle);
            // Transparent back color makes the control draw the parent's background behind its
            // content.
            bool empty = this.BackColor == Color.Transparent;
            int cornerSize = this.BorderCornerSize;
            int minSize = Math.Min(this.Width, this.Height);
            // Keeps the rounded corners from overlapping: a 150x20 control limits a radius of 10
            // to 20/2 = 10, and at height 16 it becomes 8.
            if (cornerSize > (minSize / 2))
                cornerSize = minSize / 2;

            // Round style also needs the parent background, because the area outside the rounded
            // corners stays visible.
            if (empty || this.BorderStyle == RenvarenBorderStyle.Round)
            {
                // A parent implementing IDrawBackground can paint its own background region under
                // this control's bounds; other parents only supply a plain color.
                IDrawBackground db = Parent as IDrawBackground;
                if (db != null)
                    db.DrawBackground(pea.Graphics, this.Bounds);
                else
                    pea.Graphics.Clear(Parent != null ? Parent.BackColor : this.BackColor);
            }
            else
                pea.Graphics.Clear(this.BackColor);

            // The pen is centered on the line, so the rectangle is inset by half its width: a
            // 3-pixel border gives shift 1.
            int shift = m_borderSize / 2;
            if (shift < 0)
                shift = 0;
            int ds = 0;
            // On Windows CE, even border widths are one pixel smaller, so ds trims the rectangle
            // by one more.
            if ((Environment.OSVersion.Platform == PlatformID.WinCE) && (m_borderSize % 2 == 0))
                ds = 1;
            switch (this.BorderStyle)
            {
                case RenvarenBorderStyle.None:
                    this.DrawContent(pea);
                    break;
                case RenvarenBorderStyle.Solid:
                    this.DrawContent(pea);
                    if (this.BorderColor != Color.Transparent)
                    {
                        using (Pen p = new Pen(this.BorderColor, this.BorderSize))
                        {
                            // Width and height subtract the full border size so the whole pen
                            // stays inside the control: 150 wide with a 2-pixel border draws from
                            // 1 to 149.
                            pea.Graphics.DrawRectangle(p, shift, shift, this.Width - ds - m_borderSize, this.Height - ds - m_borderSize);
                        }
                    }
                    break;
                case RenvarenBorderStyle.Round:
                    // A concrete back color is filled only inside the rounded shape, leaving the
                    // parent background at the corners.
                    if (!empty)
                    {
                        using (SolidBrush br = new SolidBrush(this.BackColor))
                        {
                            GraphicsEx.FillRoundedRectangle(pea.Graphics, br, 0, 0, this.Width, this.Height, cornerSize, RoundedCornerStyles.All);
                        }
                    }
                    // Clipping to the rounded region keeps text and box from being drawn into the
                    // corners.
                    using (Region r = GraphicsEx.RoundedRegion(0, 0, this.Width, this.Height, cornerSize, RoundedCornerStyles.All))
                    {
                        pea.Graphics.Clip = r;
                        this.DrawContent(pea);
                        pea.Graphics.ResetClip();
                    }
                    if (this.BorderColor != Color.Transparent)
                    {
                        using (Pen p = new Pen(this.BorderColor, this.BorderSize))
                        {
                            GraphicsEx.DrawRoundedRectangle(pea.Graphics, p, shift, shift, this.Width - m_borderSize + 1, this.Height - m_borderSize + 1, cornerSize, RoundedCornerStyles.All);
                        }
                    }
                    break;
                default:
                    this.DrawContent(pea);
                    break;
            }
            // base.OnPaint gets the buffer graphics, so Paint handlers draw into the same image
            // before it is copied.
            base.OnPaint(pea);
            if (buffer != null)
                e.Graphics.DrawImage(buffer.GetImage(this), 0, 0);
        }

        /// <summary>
        /// The mark or image is drawn first, then the box outline over it, then the text, then the
        /// focus rectangle last.
        /// </summary>
        private void DrawContent(PaintEventArgs e)
        {
            if (this.CheckState == CheckState.Checked)
                this.OnPaintChecked(e);
            if (this.CheckState == CheckState.Indeterminate)
                this.OnPaintIndeterminate(e);
            // No default mark exists for Unchecked; only a user image is drawn.
            if ((m_CheckState == CheckState.Unchecked) && (m_UncheckedImage != null))
                this.DrawImage(e, m_UncheckedImage);
            if (m_CheckBoxBorder)
                this.OnPaintBox(e);
            this.OnPaintText(e);
            // The focus rectangle around the text appears only while the control has focus;
            // OnLostFocus invalidates to remove it.
            if (this.Focused)
                this.OnPaintTextBox(e);
        }

        protected virtual void OnPaintBox(PaintEventArgs e)
        {
            // Pen width follows DPI: 1 at 96, 2 at 192; shift then pulls the rectangle in so the
            // thicker line stays inside the box.
            m_BoxPen.Width = e.Graphics.DpiX / 96f;
            int shift = (int)(m_BoxPen.Width - 1f);
            // At 96 DPI a 15x15 box draws as a 14x14 rectangle, whose outline covers exactly 15
            // pixels; Y centers the box vertically.
            e.Graphics.DrawRectangle(m_BoxPen, m_Box.X + shift, ((this.Height - m_Box.Height) / 2) + shift, m_Box.Width - shift - (int)m_BoxPen.Width, m_Box.Height - shift - (int)m_BoxPen.Width);
        }

        /// <summary>
        /// Must run before any drawing, since the box and text positions depend on the current size
        /// and on CheckBoxLocation.
        /// </summary>
        private void VariablesRefresh()
        {
            m_TextPosition.Y = 0;
            m_TextPosition.Height = this.Height;

            if (m_CheckBoxLocation == RenvarenCheckBoxLocation.Left)
            {
                // Example with the box on the left, padding 0, box 15 wide, control 150 wide: text
                // starts at 23 and is 127 wide, the focus rectangle at 21, the box at X 2 and at Y
                // 10 - 7 = 3 for height 20.
                m_TextPosition.X = m_BoxPadding + m_Box.Width + 8;
                m_TextPosition.Width = this.Width - m_TextPosition.X;

                m_TextBoxLocation.X = m_BoxPadding + m_Box.Width + 6;
                
                m_Box.X = m_BoxPadding + 2;
                m_Box.Y = this.Height / 2 - m_Box.Height / 2;
            }
            else
            {
                // With the box on the right of a 150-wide control, box 15, padding 0: the box sits
                // at X 133 and the text spans from 2 with width 127.
                m_Box.X = this.Width - m_Box.Width - 2 - m_BoxPadding;
                m_Box.Y = this.Height / 2 - m_Box.Height / 2;
                m_TextPosition.X = 2;
                m_TextPosition.Width = m_Box.X - 6;

                m_TextBoxLocation.X = 0;
            }
        }

        private void OnPaintText(PaintEventArgs e)
        {
            // text paint 
            using (SolidBrush br = this.Enabled ? new SolidBrush(this.ForeColor) : new SolidBrush(Color.LightGray))
            {
            e.Graphics.DrawString(this.Text, this.Font, br, m_TextPosition, m_TextFormat);
        }
        }

        private void OnPaintTextBox(PaintEventArgs e)
        {
            // textbox paint 

            Graphics gfx = e.Graphics;
            // The focus rectangle is sized from the measured text, not from the whole text area.
            SizeF stringSize = gfx.MeasureString(Text, Font);
            int boxWidth = (int)stringSize.Width + 3;
            // Left alignment keeps the X from VariablesRefresh; right and center move it within
            // the text area's width.
            if (m_TextAlignment == HorizontalAlignment.Right)
                m_TextBoxLocation.X = m_TextPosition.Width - (int)stringSize.Width;
            if (m_TextAlignment == HorizontalAlignment.Center)
                m_TextBoxLocation.X = m_TextPosition.Width / 2 - (int)stringSize.Width / 2 - 1;

            // When the text plus the box does not fit, the rectangle is clamped: control 150, box
            // 15, text 140 gives 143 + 15 + 3 >= 150, so the width becomes 150 - 15 - 6 = 129.
            if (boxWidth + m_Box.Width + 3 >= this.Width)
            {
                if (m_CheckBoxLocation == RenvarenCheckBoxLocation.Right)
                    m_TextBoxLocation.X = 0;
                else
                    m_TextBoxLocation.X = m_TextPosition.X - 4;
                boxWidth = this.Width - m_Box.Width - 6;
            }
            e.Graphics.DrawRectangle(m_TextBoxPen, m_TextBoxLocation.X, (int)((this.Height / 2) - stringSize.Height / 2), boxWidth, (int)stringSize.Height);
        }

        protected virtual void OnPaintIndeterminate(PaintEventArgs e)
        {
            // Each endpoint is a fixed fraction of the box width or height; with no image, the
            // same two-stroke mark is drawn twice, shift pixels apart, and joined at its ends to
            // form an outline.
            if (m_IndeterminateImage == null)
            {
                float metric = e.Graphics.DpiY / 96f;
                m_BoxPen.Width = metric;
                int shift = 0;

                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 5.0), m_Box.Y + (int)(m_Box.Height / 2.7272 + shift),
                    m_Box.X + (int)(m_Box.Width / 2.5), m_Box.Y + (int)(m_Box.Height / 1.764 + shift)
                    );
                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 2.307), m_Box.Y + (int)(m_Box.Height / 1.764 + shift),
                    m_Box.X + (int)(m_Box.Width / 1.3043), m_Box.Y + (int)(m_Box.Height / 4.285 + shift)
                    );

                // At 96 DPI: (int)3.5 - 1 = 2, so the second copy lies 2 pixels below the first.
                shift = (int)(3.5 * metric) - 1;

                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 5.0), m_Box.Y + (int)(m_Box.Height / 2.7272 + shift),
                    m_Box.X + (int)(m_Box.Width / 2.5), m_Box.Y + (int)(m_Box.Height / 1.764 + shift)
                    );
                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 2.307), m_Box.Y + (int)(m_Box.Height / 1.764 + shift),
                    m_Box.X + (int)(m_Box.Width / 1.3043), m_Box.Y + (int)(m_Box.Height / 4.285 + shift)
                    );

                // At 96 DPI this is 0, so the joining lines start exactly on the first copy.
                int line_width = (int)metric - 1;

                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 5.0), m_Box.Y + (int)(m_Box.Height / 2.7272 + line_width),
                    m_Box.X + (int)(m_Box.Width / 5.0), m_Box.Y + (int)(m_Box.Height / 2.7272 + shift + line_width));

                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 1.3043), m_Box.Y + (int)(m_Box.Height / 5.0 + line_width),
                    m_Box.X + (int)(m_Box.Width / 1.3043), m_Box.Y + (int)(m_Box.Height / 5.0 + shift + line_width));
            }
            else
                this.DrawImage(e, m_IndeterminateImage);
        }

        private void OnPaintChecked(PaintEventArgs e)
        {
            if (m_CheckedImage == null)
                this.OnPaintCheckedArrow(e);
            else
                this.DrawImage(e, m_CheckedImage);
        }

        /// <summary>
        /// Draws the same two strokes as the indeterminate mark, but as a solid band one pixel per
        /// row.
        /// </summary>
        protected virtual void OnPaintCheckedArrow(PaintEventArgs e)
        {
            m_BoxPen.Width = 1f;
            float metric = e.Graphics.DpiY / 96f;
            // At 96 DPI the loop runs 3 times (rows 0 to 2); at 192 DPI, 7 times.
            for (int i = 0; i < (int)(3.5 * metric); i++)
            {
                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 5.0), m_Box.Y + (int)(m_Box.Height / 2.7272 + i),
                    m_Box.X + (int)(m_Box.Width / 2.5), m_Box.Y + (int)(m_Box.Height / 1.764 + i)
                    );
                e.Graphics.DrawLine(m_BoxPen,
                    m_Box.X + (int)(m_Box.Width / 2.307), m_Box.Y + (int)(m_Box.Height / 1.764 + i),
                    m_Box.X + (int)(m_Box.Width / 1.3043), m_Box.Y + (int)(m_Box.Height / 4.285 + i)
                    );
            }
        }

        private void DrawImage(PaintEventArgs e, Image img)
        {
            if (img != null)
            {
                // AutoTransparent takes the top-left pixel as the key on every draw, so each image
                // keys out its own corner color.
                if (m_AutoTransparent)
                {
                    bool dispose = false;
                    Bitmap bmp = img as Bitmap;
                    if (bmp == null)
                    {
                        // GetPixel needs a Bitmap, so other image types are copied into a
                        // temporary bitmap that is disposed right after reading.
                        bmp = new Bitmap(img);
                        dispose = true;
                    }
                    Color pxl = bmp.GetPixel(0, 0);
                    m_ImageAttributes.SetColorKey(pxl, pxl);
                    if (dispose)
                        bmp.Dispose();
                }
                // The image is stretched to cover the box plus one pixel in each direction, so it
                // fills the outline drawn by OnPaintBox.
                GraphicsEx.DrawImageEx(e.Graphics, img, 
                    new Rectangle(m_Box.X, m_Box.Y, m_Box.Width + 1, m_Box.Height + 1),
                    new Rectangle(0, 0, img.Width, img.Height),
                    m_ImageAttributes
                    );
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Grays the box and mark while disabled; OnPaintText grays the text separately.
            m_BoxPen.Color = this.Enabled ? m_BoxColor : Color.LightGray;
            this.Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // A double-click also advances the state once when AutoCheck is on.
            if (m_AutoCheck)
                this.PerformClick();
            this.Invalidate();
            base.OnDoubleClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            bool now = false;
            // Taking focus first makes the focus rectangle appear in the repaint.
            this.Focus();
            if (m_AutoCheck)
                now = this.PerformClick();
            this.Invalidate();
            // The Click event is raised only when PerformClick reports a change; with AutoCheck
            // off, it is never raised.
            if (now)
                base.OnClick(e);
        }

        public virtual bool PerformClick()
        {
            // Here it always reports true; the radio subclass returns false when nothing changed.
            this.CheckBoxStatus();
            return true;
        }

        private void CheckBoxStatus()
        {
            // Three-state mode cycles Checked to Indeterminate to Unchecked and back to Checked;
            // otherwise the boolean state toggles.
            if (m_ThreeState)
                switch (m_CheckState)
                {
                    case CheckState.Checked:
                        this.CheckState = CheckState.Indeterminate;
                        break;
                    case CheckState.Indeterminate:
                        this.CheckState = CheckState.Unchecked;
                        break;
                    case CheckState.Unchecked:
                        this.CheckState = CheckState.Checked;
                        break;
                }
            else
                this.Checked = this.Checked ? false : true;
        }
		#endregion
	}
}

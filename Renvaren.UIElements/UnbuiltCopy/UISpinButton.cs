using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Represents a button with direction triangle adornment. 
    /// While the button is held down, it repeatedly raises the SpinChanged event,
    /// which allows you to increment or decrement within a range 
    /// of values when integrated with the UITextBox.
    /// It works similar to the UIButton, but has direction triangle as default adornment.
    /// </summary>
    public class UISpinButton : UIButton
    {
        /// <summary>
        /// Defines the default adornment which is used if the AdornmentType property is not set explicitly
        /// </summary>
        public AdornmentType DefaultAdornmentType;

        /// <summary>
        /// Cache handle into RoundCornerCache for the current triangle bitmap; zero means no
        /// reference is held, so every release is guarded by a greater-than-zero check.
        /// </summary>
        private AdornmentType m_adornmentType;
        private int m_adornmentSize;
        private short m_triangelIndex;
        private Timer m_timer;
        private int m_repeatDelay;
        private int m_repeatRate;
        private int m_repeatIncreaseRate;
        private int m_repeatCount;
        /// <summary>
        /// Step passed with each SpinChanged event; it starts at 1 and grows by one every
        /// m_repeatIncreaseRate ticks while the button is held.
        /// </summary>
        private int m_increaseRate; 

	    /// <summary>
        /// Constructs the UISpinButton object.
        /// </summary>
        public UISpinButton()
            : base()
        {
            // DefaultAdornmentType is an instance field read before any initializer can set it, so
            // a new button takes the enum's zero value here.
            this.m_adornmentType = DefaultAdornmentType;
            this.m_adornmentSize = 8;

            // The timer stays disabled until Start; the first tick waits m_repeatDelay, later
            // ticks wait m_repeatRate.
            this.m_timer = new Timer();
            this.m_timer.Enabled = false;
            this.m_timer.Tick += new EventHandler(OnTimerTick);
            this.m_repeatDelay = 500;
            this.m_repeatRate = 100;
            this.m_repeatIncreaseRate = 20;
            this.m_repeatCount = 0;
            this.m_increaseRate = 1;
        }
        
        /// <summary>
        /// Releases the unmanaged resources and performs other cleanup operations
        /// before the UISpinButton is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">true to release managed resources as well.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
            // Releases the cached triangle whether or not disposing is set, so the cache reference
            // is not held past the button's lifetime.
            if (this.m_triangelIndex > 0)
            {
                RoundCornerCache.DelRef(ref m_triangelIndex);
            }

            base.Dispose(disposing);
        }

        protected override void ScaleElement(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            // Only a real rescale resizes the adornment; the cached triangle was built at the old
            // size and is dropped so the next paint rebuilds it.
            if (specified != BoundsSpecified.None)
            {
                // Truncates toward zero, e.g. 8 at a factor of 1.5 gives 12, and 8 at 0.9 gives 7.
                m_adornmentSize = (int)(m_adornmentSize * factor.Width);
                if (this.m_triangelIndex > 0)
                {
                    RoundCornerCache.DelRef(ref m_triangelIndex);
                }
            }
            base.ScaleElement(factor, specified);
        }

        #region Properties

        /// <summary>
        /// Gets or sets type of adornment drawn on the button.
        /// </summary>
        [XmlAttribute()]
        public AdornmentType AdornmentType
        {
            get { return this.m_adornmentType; }
            set
            {
                if (m_adornmentType != value)
                {
                    this.m_adornmentType = value;
                    // The cached bitmap belongs to the old adornment type, so it is released
                    // before the next paint.
                    if (this.m_triangelIndex > 0)
                    {
                        RoundCornerCache.DelRef(ref m_triangelIndex);
                    }
                    if (AutoSize)
                    {
                        SetAutoSizeInvalid();
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Retrieves a value indicating whether the AdornmentType property should be serialized.
        /// </summary>
        protected virtual bool ShouldSerializeAdornmentType()
        {
            return !m_adornmentType.Equals(DefaultAdornmentType);
        }

         /// <summary>
        /// Gets or sets the size (width and height) of the adornment, in pixels.
       /// </summary>
        [XmlAttribute()]
        public int AdornmentSize
        {
            get { return this.m_adornmentSize; }
            set
            {
                if (m_adornmentSize != value)
                {
                    // Releasing before the size changes keeps the cache entry from being reused at
                    // the wrong width.
                    if (this.m_triangelIndex > 0)
                    {
                        RoundCornerCache.DelRef(ref m_triangelIndex);
                    }
                    m_adornmentSize = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Retrieves a value indicating whether the AdornmentSize property should be serialized.
        /// </summary>
        protected virtual bool ShouldSerializeAdornmentSize()
        {
            // Compares against 8 scaled for the screen DPI, matching the size a scaled default
            // button ends up with; the constructor itself stores an unscaled 8.
            return m_adornmentSize != Constants.DPIScaleX(8) ; 
        }

        /// <summary>
        /// Indicates the time, in milliseconds, that the button waits before 
        /// repeating the SpinChanged event for the first time if the user holds down the mouse button.
        /// </summary>
        [DefaultValue(500)]
        [XmlAttribute()]
        public int RepeatDelay
        {
            get
            {
                return this.m_repeatDelay;
            }
            set
            {
                if (m_repeatDelay != value)
                {
                    this.m_repeatDelay = value;
                }
            }
        }


        /// <summary>
        /// Indicates the time, in milliseconds, between further repetitions 
        /// of the SpinChanged event while the user holds down the mouse button.
        /// </summary>
        [XmlAttribute()]
        [DefaultValue(100)]
        public int RepeatRate
        {
            get
            {
                return this.m_repeatRate;
            }
            set
            {
                if (m_repeatRate != value)
                {
                    this.m_repeatRate = value;
                }
            }
        }

        /// <summary>
        /// Indicates the number of repetitions of the SpinChanged event 
        /// after which the spin increment grows by one.
        /// </summary>
        [DefaultValue(20)]
        [XmlAttribute()]
        public int RepeatIncreaseRate
        {
            get
            {
                return this.m_repeatIncreaseRate;
            }
            set
            {
                if (m_repeatIncreaseRate != value)
                {
                    this.m_repeatIncreaseRate = value;
                }
            }
        }



        #endregion

        /// <summary>
        /// gets default button size (23 x 23)
        /// </summary>
        protected internal override Size DefaultSize
        {
             get { return new Size(23, 23); }
        }

        protected override Size OnCalculateDesiredContentSize()
        {
            // Only the Text adornment takes part in auto-sizing; the symbol and arrow adornments
            // ask for no content space.
            if (AdornmentType == AdornmentType.Text)
            {
                return base.OnCalculateDesiredContentSize();
            }

            return Size.Empty;
        }

        /// <summary>
        /// Start sending messages about change
        /// </summary>
        public void Start()
        {
            // Resets the acceleration so each new press starts again at a step of 1.
            this.m_repeatCount = 0;
            this.m_increaseRate = 1;
            this.m_timer.Interval = this.m_repeatDelay;
            this.m_timer.Enabled = true;
            // Raises one event at once, so a short tap still changes the value by one step before
            // any tick.
            OnSpinChanged(new UISpinChangedEventArgs(this.m_increaseRate));
        }

        /// <summary>
        /// Stop sending messages
        /// </summary>
        public void Stop()
        {
            this.m_timer.Enabled = false;
        }

        #region Events

        /// <summary>
        /// Occurs when the spin is increased or decreased
        /// </summary>
        public event UISpinChangedEventHandler SpinChanged;
        /// <summary>
        /// Raises the SpinChanged event
        /// </summary>
        /// <param name="e">The UISpinChangedEventArgs object containing event data.</param>
        protected virtual void OnSpinChanged(UISpinChangedEventArgs e)
        {
            if (SpinChanged != null)
            {
                SpinChanged(this, e);
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Example with the defaults: after 20 ticks the step becomes 2, after 40 it becomes 3,
            // with the count reset each time.
            this.m_repeatCount++;
            if (this.m_repeatCount >= this.m_repeatIncreaseRate)
            {
                this.m_increaseRate++;
                this.m_repeatCount = 0;
            }
            OnSpinChanged(new UISpinChangedEventArgs(this.m_increaseRate));
            // The first tick came after RepeatDelay; from here on ticks use RepeatRate, so holding
            // gives 500 ms and then 100 ms between steps.
            this.m_timer.Interval = this.m_repeatRate;
        }

        #endregion


        protected override void OnForeColorChanged()
        {
	        // The triangle bitmap is drawn in the fore color, so a color change invalidates the
	        // cached copy.
	        if (this.m_triangelIndex > 0)
            {
                RoundCornerCache.DelRef(ref m_triangelIndex);
            }
            base.OnForeColorChanged();
        }

        #region Paint
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            CacheItemType adornamentType = CacheItemType.Undefined;
            switch (this.m_adornmentType)
            {
                case AdornmentType.Plus:
                case AdornmentType.Minus:
                    // Plus and Minus are drawn as text symbols and shifted by PressedContentOffset
                    // while pressed, so the button appears pushed in.
                    if (IsPressed)
                    {
                        rect.X += PressedContentOffset;
                        rect.Y += PressedContentOffset;
                    }
                    OnDrawImageAndText(e, rect, this.AdornmentType == AdornmentType.Plus ? "+" : "-", ImageToDraw);
                    return;
                case AdornmentType.Text:
                    base.OnPaint(e, rect);
                    return;
                case AdornmentType.RightArrow:
                    adornamentType = CacheItemType.TriangleRight;
                    break;
                case AdornmentType.UpArrow:
                    adornamentType = CacheItemType.TriangleUp;
                    break;
                case AdornmentType.LeftArrow:
                    adornamentType = CacheItemType.TriangleLeft;
                    break;
                case AdornmentType.DownArrow:
                    adornamentType = CacheItemType.TriangleDown;
                    break;
                default:
                    break;
            }

            // Any adornment value not handled above is left Undefined and nothing is drawn.
            if (adornamentType != CacheItemType.Undefined)
            {
                Image image;
                if (!Enabled)
                    image = TriangleImage(adornamentType, DisabledText.ForeColor, m_adornmentSize);
                else
                    if (IsPressed)
                        image = TriangleImage(adornamentType, PressedText.ForeColor, m_adornmentSize);
                    else
                        image = TriangleImage(adornamentType, ForeColor, m_adornmentSize);

                Size size = rect.Size;

                // The triangle is drawn only when it fits inside the content rectangle; a
                // too-small button shows no adornment instead of a clipped one.
                if (image != null && image.Width > 0 && image.Width <= size.Width && image.Height <= size.Height)
                {
                    // Centers the image, e.g. a 23-pixel-wide rect and an 8-pixel image give an x
                    // offset of 7.
                    int x = rect.Left + (size.Width - image.Width) / 2;
                    int y = rect.Top + (size.Height - image.Height) / 2;
                    Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, image, x, y);
                }
            }
        }

        /// <summary>
        /// Keeps one cache reference for the current size, color and direction; a different request
        /// releases the old entry before taking a new one, so references do not pile up between the
        /// disabled, pressed and normal colors.
        /// </summary>
        Bitmap TriangleImage(CacheItemType type, Color triangelColor, int width)
        {
            if (this.m_triangelIndex == 0)
            {
				this.m_triangelIndex =RoundCornerCache.TriangleAddRef(width, triangelColor, type);
            }
			else if (!RoundCornerCache.IsValidTriangle(m_triangelIndex, width, triangelColor, type))
			{
				RoundCornerCache.DelRef(ref m_triangelIndex);
				this.m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
			}

            // A zero index after TriangleAddRef means no bitmap could be cached, and the caller
            // then skips drawing.
            if (this.m_triangelIndex > 0)
            {
                return ((BitmapItem)RoundCornerCache.Get(this.m_triangelIndex)).TriangleBmp;
		    }
            return null;
        }
        #endregion
        #region Mouse events

        /// <summary>
        /// Specify the behavior of mouse down event.
        /// </summary>
        /// <param name="e">The UIMouseEventArgs object containing the event data.</param>
        protected override void OnMouseDown(UIMouseEventArgs e)
        {
            // Start runs before the base handler, so the first SpinChanged fires before the base
            // class processes the press.
            this.Start();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the MouseUp event.
        /// </summary>
        /// <param name="e">The UIMouseEventArgs object containing the event data.</param>
        internal protected override void OnMouseUp(UIMouseEventArgs e)
        {
            // Stopping the timer on release ends the repeating; the step and count are reset only
            // at the next Start.
            Stop();
            base.OnMouseUp(e);
        }
        #endregion

        internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
        {
            style.DefaultColors.DefaultButtonAppearance(p, (int)UIColors.AreaType.UIButtonPress);
            TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
        }
    }
}

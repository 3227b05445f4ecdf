/*
 * Wraps a scrollable inner container in a control that also owns two scroll bar helpers and a
 * hidden filler control, so that child controls added through Controls live in the inner container
 * and are moved by touch dragging or by the scroll bars. The scroll bars and the container are
 * kept in step in both directions: a scroll bar value change writes the container's touch scroll
 * position, while a touch scroll moves the container and writes clamped values back to the bars,
 * with a flag set so the two updates do not feed each other. Layout is recomputed by UpdateLayout,
 * which runs only while a nesting counter is zero and otherwise records a pending refresh that is
 * replayed when the counter returns to zero. Focus on a direct child of the container scrolls that
 * child into view, and the container's mouse, click and paint events are raised again by this
 * control, with mouse coordinates mapped into its own client area.
 */
namespace Renvaren.Controls.CommonControls {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
    using System.Reflection;
    using GradientColor = Renvaren.Drawing.GradientColor;


	/// <summary>
	/// Represents a class for enableing automatic scrolling for controls that inherit from the <see cref="Control"/> class.
	/// </summary>
    public class TouchPanel : Control {

        /// <summary>
        /// Scroll bar helpers built over m_controls; their ValueChanged and Changed events feed
        /// ScrollBarValueChanged and ScrollBarChanged, and DisplayRectangle reads their values and
        /// visibility.
        /// </summary>
        private VScrollBarProperties m_vScrollBar = null;
		private HScrollBarProperties m_hScrollBar = null;
        /// <summary>
        /// Collection passed to the scroll bar helpers, into which the dummy panel and the inner
        /// container are added: on Windows CE a collection from base.CreateControlsInstance,
        /// elsewhere this control's own base.Controls.
        /// </summary>
        private Control.ControlCollection m_controls = null;
        /// <summary>
        /// Nesting counter for suspended layout; while it is above zero, UpdateLayout only sets
        /// m_refreshLayout. SuspendLayout, PanelSuspendLayout and SuspendAllLayout raise it and
        /// their resume counterparts lower it, so calls must be paired.
        /// </summary>
        private int m_suspendLayout = 0;
        /// <summary>
        /// Set when UpdateLayout was deferred; PanelResumeLayout clears it and runs UpdateLayout
        /// again once the counter reaches zero.
        /// </summary>
        private bool m_refreshLayout = false;
        /// <summary>
        /// True only while SetAutoScrollPosition writes scroll bar values, so ScrollBarValueChanged
        /// does not push those same values back into the container.
        /// </summary>
        private bool m_suspendScrollBars = false;

        /// <summary>
        /// When false, ScrollControlIntoView does nothing; changing it runs the layout again.
        /// </summary>
        private bool m_autoScroll = true;
        /// <summary>
        /// Margin and minimum content size fed to the content size computation, and the margin also
        /// to ScrollToControl; the scaling methods assign these fields directly, bypassing the
        /// property setters and their UpdateLayout call.
        /// </summary>
        private Size m_autoScrollMargin = Size.Empty;
        private Size m_autoScrollMinSize = Size.Empty;

        /// <summary>
        /// Inner container that holds the user's child controls; SetAutoScrollPosition places it at
        /// the negated scroll offset.
        /// </summary>
        private TouchContainer m_panel = new TouchContainer();
		/// <summary>
		/// Hidden control without a tab stop, placed in m_controls and handed to the layout helper
		/// along with the scroll bars; its back color follows BackColor.
		/// </summary>
		private Control m_dummyPanel = new Control();
		/// <summary>
		/// Content size kept between layouts; ComputeContentSize updates it by reference and
		/// LayoutControls consumes it.
		/// </summary>
		private Size m_contentSize = Size.Empty;
		/// <summary>
		/// Set by PanelGotFocus when the inner container gains focus and cleared in OnGotFocus,
		/// which uses it to choose where focus goes.
		/// </summary>
		private Control m_focusedPanel = null;
		/// <summary>
		/// Direct child of the container that last got focus, or null after it lost focus; it is
		/// scrolled into view after resizes and after the outermost ResumeLayout.
		/// </summary>
		private Control m_focusedControl = null;
		/// <summary>
		/// Last width and height factor applied by ScaleControl, per axis; a repeated factor on an
		/// axis is treated as 1 so margins are not scaled twice.
		/// </summary>
		private SizeF m_scaleFactor = new SizeF(1, 1);

		/// <summary>
		/// Initializes a new instance of the <see cref="TouchPanel"/> class.
		/// </summary>
        public TouchPanel(){

			// On Windows CE the internal parts go into a separately created collection, while
			// CreateControlsInstance below returns the inner container's collection on that
			// platform; elsewhere they go straight into base.Controls.
			if (System.Environment.OSVersion.Platform == PlatformID.WinCE) {
                m_controls = base.CreateControlsInstance();
            }
			else {
                m_controls = base.Controls;
            }
			
			// The base suspend is called directly, so the m_suspendLayout counter is not touched
			// while the parts are set up.
			base.SuspendLayout();

			BackColor = System.Drawing.SystemColors.Window;			
			TabStop = true;

			m_vScrollBar = new VScrollBarProperties(m_controls);
			m_vScrollBar.Visible = false;
			// Both scroll bars share the same two handlers; ScrollBarValueChanged reads both
			// values whichever bar changed.
			m_vScrollBar.ValueChanged += new EventHandler(ScrollBarValueChanged);
			m_vScrollBar.Changed += new EventHandler(ScrollBarChanged);

			m_hScrollBar = new HScrollBarProperties(m_controls);
            m_hScrollBar.Visible = false;
            m_hScrollBar.ValueChanged += new EventHandler(ScrollBarValueChanged);
            m_hScrollBar.Changed += new EventHandler(ScrollBarChanged);

            m_dummyPanel.BackColor = System.Drawing.SystemColors.Window;
			m_dummyPanel.Visible = false;
            m_dummyPanel.TabStop = false;
            m_controls.Add(m_dummyPanel);

            m_panel.BackColor = System.Drawing.SystemColors.Window;
			m_panel.Visible = true;
            m_panel.TabStop = true;
			m_panel.EnableScaleChildren = false;

			// Adding or removing a child hooks or unhooks its resize and focus handlers; touch
			// scroll events drive SetAutoScrollPosition and the Scroll event.
			m_panel.ControlAdded += new ControlEventHandler(PanelControlAdded);
			m_panel.ControlRemoved += new ControlEventHandler(PanelControlRemoved);
			m_panel.TouchScroll += new TouchScrollEventHandler(PanelTouchScroll);
			m_panel.GotFocus += new EventHandler(PanelGotFocus);

			// Pointer and paint events of the container are raised again as this control's own
			// events.
			m_panel.Click += new EventHandler(PanelClick);
            m_panel.DoubleClick += new EventHandler(PanelDoubleClick);
            m_panel.MouseDown += new MouseEventHandler(PanelMouseDown);
            m_panel.MouseMove += new MouseEventHandler(PanelMouseMove);
            m_panel.MouseUp += new MouseEventHandler(PanelMouseUp);
            m_panel.Paint += new PaintEventHandler(PanelPaint);
            
			m_controls.Add(m_panel);            
            // On desktop the VisibleChanged event is found by reflection on the runtime type and
            // wired to OnVisibleChanged, so a visibility change runs the layout again; on Windows
            // CE this step is skipped.
            if (System.Environment.OSVersion.Platform != PlatformID.WinCE) {
                EventInfo eventInfo = this.GetType().GetEvent("VisibleChanged");
                if (eventInfo != null) {
                    eventInfo.AddEventHandler(this, new EventHandler(OnVisibleChanged));
                }
            }
			
            // Matches the base suspend above and leaves the counter at zero.
            base.ResumeLayout();
		}

        /// <summary>
        /// Handler attached by reflection in the constructor; the layout it requests is deferred if
        /// layout is suspended.
        /// </summary>
        protected void OnVisibleChanged(Object sender, EventArgs e) {
            UpdateLayout();
        }

		#region Methods

		/// <summary>
		/// Unhooks each handler this control attached to the container and scroll bars before
		/// disposing them, so no callback from them reaches this object afterwards. The fields are
		/// set to null whether or not disposing is true, and the null checks in the other members
		/// then treat the parts as absent.
		/// </summary>
		private void DisposeControls(bool disposing) {

			if (disposing) {
                if (m_panel != null) {
                    m_panel.ControlAdded -= new ControlEventHandler(PanelControlAdded);
                    m_panel.ControlRemoved -= new ControlEventHandler(PanelControlRemoved);
                    m_panel.TouchScroll -= new TouchScrollEventHandler(PanelTouchScroll);
                    m_panel.GotFocus -= new EventHandler(PanelGotFocus);
                    m_panel.Click -= new EventHandler(PanelClick);
                    m_panel.DoubleClick -= new EventHandler(PanelDoubleClick);
                    m_panel.MouseDown -= new MouseEventHandler(PanelMouseDown);
                    m_panel.MouseMove -= new MouseEventHandler(PanelMouseMove);
                    m_panel.MouseUp -= new MouseEventHandler(PanelMouseUp);
                    m_panel.Paint -= new PaintEventHandler(PanelPaint);
                    m_panel.Dispose();
                }

                if (m_dummyPanel!= null) {
					m_dummyPanel.Dispose();
				}

                if (m_hScrollBar != null) {
                    m_hScrollBar.ValueChanged -= new EventHandler(ScrollBarValueChanged);
                    m_hScrollBar.Changed -= new EventHandler(ScrollBarChanged);
                    m_hScrollBar.Dispose();
				}

                if (m_vScrollBar != null) {
                    m_vScrollBar.ValueChanged -= new EventHandler(ScrollBarValueChanged);
                    m_vScrollBar.Changed -= new EventHandler(ScrollBarChanged);
                    m_vScrollBar.Dispose();
                }

			}

            m_panel = null;
			m_dummyPanel = null;			
            m_hScrollBar = null;
            m_vScrollBar = null;
            m_controls = null;
            m_focusedControl = null;
			m_focusedPanel = null;
		}

        /// <summary>
        /// The parts are released before the base dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing) {

			DisposeControls(disposing);
            m_vScrollBar = null;
			base.Dispose(disposing);
		}

        /// <summary>
        /// Returning false keeps the base scaling from scaling child controls directly;
        /// ScaleControl scales the inner container itself through PerformAutoScale.
        /// </summary>
        protected override bool ScaleChildren {
            get { 
                return false; 
            }
        }

		/// <summary>
		/// Scales a control&apos;s location, size, padding and margin.
		/// </summary>
		/// <param name="factor">The factor by which the height and width of the control will be scaled.</param>
		/// 
		public void Scale(SizeF factor) {

			// Scales unconditionally, unlike ScaleControl, which ignores factors it has already
			// recorded in m_scaleFactor. The int casts truncate, so a margin of 7 by 10 with
			// factor 1.5 by 1.5 becomes 10 by 15.
			float factorWidth = factor.Width;
			float factorHeight = factor.Height;
        
            m_autoScrollMargin = new Size((int)(AutoScrollMargin.Width * factorWidth), (int)(AutoScrollMargin.Height * factorHeight));
            m_autoScrollMinSize = new Size((int)(AutoScrollMinSize.Width * factorWidth), (int)(AutoScrollMinSize.Height * factorHeight));

            if (m_hScrollBar != null) {
                m_hScrollBar.Scale(factor);
			}

            if (m_vScrollBar != null) {
                m_vScrollBar.Scale(factor);
			}

			// Here the container is scaled through its own Scale, not through PerformAutoScale.
			if (m_panel != null) {
                m_panel.Scale(factor);
			}

            // Calls the base ScaleControl directly, so the override below and its m_scaleFactor
            // bookkeeping do not run for this call.
            base.ScaleControl(factor, BoundsSpecified.All);
		}

        /// <summary>
        /// Per axis, applies a factor only if specified requests that axis and it differs from the
        /// last one recorded, using 1 otherwise. Example: with m_scaleFactor 1 by 1, factor 2 by 2
        /// and BoundsSpecified.All, factor2 becomes 2 by 2 and is recorded; the same call again
        /// gives 1 by 1, so margin, minimum size and scroll bars stay put, while the container and
        /// the base scaling still receive the full factor.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {

            float factorWidth = 1f;
            float factorHeight = 1f;

            // BoundsSpecified is a flags enum, so Width is tested by masking.
            if ((((int)(specified)) & ((int)(BoundsSpecified.Width))) == ((int)(BoundsSpecified.Width))) {
                if (m_scaleFactor.Width != factor.Width) {
                    factorWidth = factor.Width;
                    m_scaleFactor.Width = factorWidth;
                }
            }

            if ((((int)(specified)) & ((int)(BoundsSpecified.Height))) == ((int)(BoundsSpecified.Height))) {
                if (m_scaleFactor.Height != factor.Height) {
                    factorHeight = factor.Height;
                    m_scaleFactor.Height = factorHeight;
                }
            }

            m_autoScrollMargin = new Size((int)(AutoScrollMargin.Width * factorWidth), (int)(AutoScrollMargin.Height * factorHeight));
            m_autoScrollMinSize = new Size((int)(AutoScrollMinSize.Width * factorWidth), (int)(AutoScrollMinSize.Height * factorHeight));
            
            SizeF factor2 = new SizeF(factorWidth, factorHeight);
            if (m_hScrollBar != null) {
                m_hScrollBar.Scale(factor2);
            }

            if (m_vScrollBar != null) {
                m_vScrollBar.Scale(factor2);
            }

            // The container gets the unfiltered factor, with the layout of its whole subtree
            // suspended during the call.
            if (m_panel != null) {
                PerformAutoScale(m_panel, factor);
            }

            base.ScaleControl(factor, specified);
        }


        /// <summary>
        /// Suspends layout on the control and each descendant, scales the control, then resumes the
        /// subtree without forcing a layout pass. Each suspended control raises m_suspendLayout, so
        /// UpdateLayout calls triggered while scaling are deferred into m_refreshLayout.
        /// </summary>
        private void PerformAutoScale(Control control, SizeF factor) {

            bool allLayout = false;

            try {
                SuspendAllLayout(control);
                // The resume in the finally block runs only if the suspend pass finished.
                allLayout = true;

                // Crutch to fix scaling of the panel        
                Type type = control.GetType();
                // Looks for an instance Scale method, public or not, that takes two SizeF values
                // and a Control; when found, it is invoked with factor, an empty SizeF and the
                // control itself, otherwise the public Scale(SizeF) is used.
                MethodInfo scale = type.GetMethod("Scale", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(SizeF), typeof(SizeF), typeof(Control) }, null);
                
                if (scale != null) {
                    scale.Invoke(control, new object[] { factor, SizeF.Empty, control });
                }
                else {
                    control.Scale(factor);
                }
               
            }
            finally {
                if (allLayout) {
                    // With performLayout false the subtree is resumed without an immediate layout,
                    // and a deferred m_refreshLayout is not replayed here.
                    ResumeAllLayout(control, false);
                }
            }
        }


        /// <summary>
        /// Pre-order walk that adds one to m_suspendLayout per control; for a container with two
        /// children, one of which has a child, the counter rises by 4.
        /// </summary>
        private void SuspendAllLayout(Control start){

            m_suspendLayout++;
            start.SuspendLayout();

            foreach (Control child in start.Controls) {
                SuspendAllLayout(child);
            }
        }

        /// <summary>
        /// Post-order mirror of SuspendAllLayout, resuming children before their parent and
        /// lowering the counter once per control, so the counter balances only if the subtree did
        /// not change in between.
        /// </summary>
        private void ResumeAllLayout(Control start, bool performLayout){

            foreach (Control child in start.Controls) {
                ResumeAllLayout(child, performLayout);
            }

            start.ResumeLayout(performLayout);
            m_suspendLayout--;
        }



		/// <summary>
        /// Gets automatic scrolling controls located within this control.
		/// </summary>
		/// 
        public Control.ControlCollection Controls {
            // Children added through this property go into the inner container; after it is
            // disposed, the base collection is returned instead. This hides rather than overrides
            // the base Controls, so a caller holding a Control reference gets the base collection.
            get { 
                if (m_panel != null) {
                    return m_panel.Controls;
                }

                return base.Controls; 
            }
        }

        /// <summary>
        /// On Windows CE this returns the inner container's collection, or at design time the
        /// collection that holds the internal parts; elsewhere the default collection is created.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance() {
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE) {
                if (this.Site != null && this.Site.DesignMode) {
                    return m_controls;
                }
                return m_panel.Controls;
            }
            return base.CreateControlsInstance();
        }

		/// <summary>
		/// Setting applies the color to the container, the dummy panel and the base control; the
		/// getter reports the container's color while the container exists.
		/// </summary>
		public override Color BackColor {
			get { 
                if (m_panel != null) {
					return m_panel.BackColor;
				}
                return base.BackColor; 
            }
			set {
                if (m_panel != null) {
                    m_panel.BackColor = value;

					if (m_dummyPanel != null) {
						m_dummyPanel.BackColor = value;
					}
				}

                base.BackColor = value; 
			}
		}

		/// <summary>
		/// Gets or sets a <see cref="GradientColor"/> of this <see cref="TouchPanel"/> that is used for filling a background with a paint event.
		/// </summary>
		/// 
		public GradientColor GradientBackColor {
			// Returns null after the container is disposed, and the setter is then ignored.
			get {
				if(m_panel == null) {
					return null;
				}

				return m_panel.GradientBackColor;
			}
			set {
				if(m_panel != null) {				
					m_panel.GradientBackColor = value;
				}
			}

		}

		/// <summary>
		/// Gets the <see cref="HScrollBarProperties"/> object.
		/// </summary>
        public HScrollBarProperties HScrollBarProperties {
			get { 
				return m_hScrollBar; 
			}
        }

		/// <summary>
		/// Gets the <see cref="VScrollBarProperties"/> object.
		/// </summary>
        public VScrollBarProperties VScrollBarProperties {
			get { 
				return m_vScrollBar; 
			}
        }

		/// <summary>
		/// Gets or sets the <see cref="Boolean"/> value indicating whether if the scroll can change dynamically.
		/// </summary>
		/// 
        public bool AutoScroll {
			get { 
				return m_autoScroll; 
			}
			set {
				// Only a real change runs the layout again.
				if(m_autoScroll != value) {
					m_autoScroll = value;					
					UpdateLayout();
				}
			}
        }

		/// <summary>
		/// Gets or sets the <see cref="Point"/> value indicating the autoscroll position.
		/// </summary>
		/// 
        public Point AutoScrollPosition {
            // Reads and writes the container's touch scroll position, in the same units as the
            // scroll bar values, as ScrollBarValueChanged writes them.
            get { 
                if (m_panel != null) {
					return m_panel.TouchScrollPosition;
				}

                return System.Drawing.Point.Empty; 
            }
            set {
                if (m_panel != null) {                    
					m_panel.TouchScrollPosition = value;
                }
			}
        }

		/// <summary>
		/// Gets or sets the <see cref="Size"/> value indicating the auto scrollbar margin.
		/// </summary>
		/// 
		public Size AutoScrollMargin {
			get { 
				return m_autoScrollMargin; 
			}
			set {
				if(m_autoScrollMargin != value) {
					m_autoScrollMargin = value;				
					UpdateLayout();
				}
			}
        }

		/// <summary>
		/// Gets or sets the <see cref="Size"/> value indicating the auto scrollbar minimum size.
		/// </summary>
		/// 
		public Size AutoScrollMinSize {
			get { 
				return m_autoScrollMinSize; 
			}
			set {
				if(m_autoScrollMinSize != value) {
					m_autoScrollMinSize = value;				
					UpdateLayout();
				}
			}
        }

		/// <summary>
		/// Gets or sets the background image of the control.
		/// </summary>
		/// 
		public Image BackgroundImage {
			get { 
                if (m_panel == null) {
					return null;
				}
                return m_panel.BackgroundImage; 
            }
            set { 
				// The value is assigned to the container only when it differs.
				if (m_panel != null && m_panel.BackgroundImage != value) {                    
					m_panel.BackgroundImage = value;
                }
			}
		}

		/// <summary>
		/// Gets or sets the background image layout of this <see cref="TouchPanel"/>.
		/// </summary>
		/// 
		public ImageLayout BackgroundImageLayout {
			// Defaults returned after disposal: Tile here, ContentSize for BackgroundStyle, None
			// for the touch modes and 0 for speed and sensitivity.
			get { 
                if (m_panel == null) {
					return ImageLayout.Tile;
				}
                return m_panel.BackgroundImageLayout;
			}
            set { 
				if (m_panel != null && m_panel.BackgroundImageLayout != value) {
					m_panel.BackgroundImageLayout = value;
                }
			}
		}

		/// <summary>
		/// Gets or sets the background style of this <see cref="TouchPanel"/>.
		/// </summary>
		/// 
		public BackgroundStyle BackgroundStyle {
			get { 
                if (m_panel == null) {
                    return CommonControls.BackgroundStyle.ContentSize;
				}
                return m_panel.BackgroundStyle;
			}
            set { 
				if (m_panel != null) {
					m_panel.BackgroundStyle = value;
                }
			}
		}

		/// <summary>
		/// Gets the display rectangle of the <see cref="Control"/>.
		/// </summary>
		/// 
        public virtual Rectangle DisplayRectangle {
			// The origin is the negated scroll bar values and the size is the client area minus
			// any visible bar. Example: a client of 240 by 320, a visible vertical bar 13 wide, a
			// hidden horizontal bar and values 0 and 50 give (0, -50, 227, 320). This hides the
			// base DisplayRectangle, so only calls made through this type see it.
			get {
				if(m_hScrollBar != null && m_vScrollBar != null) {
                    return new Rectangle(-m_hScrollBar.Value, -m_vScrollBar.Value, 
						ClientSize.Width - (m_vScrollBar.Visible ? m_vScrollBar.Width : 0), 
						ClientSize.Height - (m_hScrollBar.Visible ? m_hScrollBar.Height : 0));
                }

				return System.Drawing.Rectangle.Empty;
			}
        }

		/// <summary>
		/// Gets a value indicating whether the control is being touch scrolled.
		/// </summary>
		/// 
        public bool TouchScrolling {
			get { 
                if (m_panel == null) {
					return false;
				}
                return m_panel.TouchScrolling; 
            }
        }

		/// <summary>
		/// Gets or sets the touch scroll mode of this <see cref="TouchPanel"/>.
		/// </summary>
		/// 
		public TouchScrollMode TouchScrollMode {
			get { 
                if (m_panel == null) {
                    return CommonControls.TouchScrollMode.None;
                }
                return m_panel.TouchScrollMode;
			}
            set { 
				if (m_panel != null) {
					m_panel.TouchScrollMode = value;
                }
			}
		}

		/// <summary>
		/// Gets or sets the touch scroll bounce mode of this <see cref="TouchPanel"/>.
		/// </summary>
		/// 
		public TouchScrollBounceMode TouchScrollBounceMode {
			get { 
                if (m_panel == null) {
                    return CommonControls.TouchScrollBounceMode.None;
                }
                return m_panel.TouchScrollBounceMode;
			}
            set { 
				if (m_panel != null) {
					m_panel.TouchScrollBounceMode = value;
                }
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the touch scroll speed.
		/// </summary>
		/// 
        public int TouchScrollSpeed {
			get { 
                if (m_panel == null) {
					return 0;
				}
                return m_panel.TouchScrollSpeed; 
            }
            set { 
				if (m_panel != null) {
					m_panel.TouchScrollSpeed = value;
                }
			}
        }
        
		/// <summary>
		/// Gets or sets a value indicating the touch scroll sensitivity.
		/// </summary>
		/// 
		public int TouchScrollSensitivity {
			get { 
                if (m_panel == null) {
					return 0;
				}
                return m_panel.TouchScrollSensitivity; 
            }
            set { 
				if (m_panel != null) {
					m_panel.TouchScrollSensitivity = value;
                }
			}
		}

        /// <summary>
        /// Hides the base method: counts the nesting level and suspends both this control and the
        /// inner container; each call must be matched by a ResumeLayout.
        /// </summary>
        public new void SuspendLayout() {
            m_suspendLayout++;
            
			base.SuspendLayout();

			if (m_panel != null) { 
                m_panel.SuspendLayout();
            }
        }

        public new void ResumeLayout() {
            this.ResumeLayout(true);
        }

        public new void ResumeLayout(bool performLayout) {

            // At the outermost level the counter is dropped to 0 briefly so UpdateLayout can run
            // while the base control and the container are still suspended, then restored so the
            // decrement below stays balanced.
            if (m_suspendLayout == 1) {
                m_suspendLayout--;
                UpdateLayout();
                m_suspendLayout++;
            }

            if (m_panel != null) { 
                m_panel.ResumeLayout(performLayout);
            }

            base.ResumeLayout(performLayout);
            
            // An extra ResumeLayout with the counter already at 0 leaves it at 0 instead of making
            // it negative.
            if(m_suspendLayout > 0) {
                m_suspendLayout--;
            }

            // Once fully resumed, the layout runs again with the children live, and the focused
            // child is scrolled back into view.
            if (m_suspendLayout == 0) { 
                UpdateLayout();
                ScrollControlIntoView(m_focusedControl);
            }
		}

		/// <summary>
		/// Updates the active layout.
		/// </summary>
		/// 
        public void UpdateLayout() {
            // Runs only when nothing holds layout suspended and each part still exists; otherwise
            // it only marks the refresh as pending.
            if (m_suspendLayout == 0 && m_panel != null && m_hScrollBar != null && m_vScrollBar != null && m_dummyPanel != null) {

                // The content size is computed from the display rectangle, minimum size and
                // margin, and stored back into m_contentSize by reference.
                TouchPanelHelper.ComputeContentSize(this, m_panel, DisplayRectangle, AutoScrollMinSize, AutoScrollMargin, ref m_contentSize, null);

                // The counter is raised around the layout, so any UpdateLayout reached from inside
                // it, such as through ScrollBarChanged, is deferred and replayed by
                // PanelResumeLayout instead of nesting.
                PanelSuspendLayout();
                // The size returned by the layout helper becomes the container's touch scroll
                // size.
                m_panel.TouchScrollSize = TouchPanelHelper.LayoutControls(this, m_contentSize, m_hScrollBar, m_vScrollBar, m_panel, m_dummyPanel);
                PanelResumeLayout();
            }
			else {
				m_refreshLayout = true;
			}
        }

        /// <summary>
        /// Unlike SuspendLayout, this leaves the base control running; it only suspends the
        /// container and counts.
        /// </summary>
        private void PanelSuspendLayout() {
            if (m_panel != null) { 
                m_panel.SuspendLayout(); 
            }
            m_suspendLayout++;
        }

        private void PanelResumeLayout() {
            if (m_panel != null) { 
                m_panel.ResumeLayout();
            }
            if (m_suspendLayout > 0) {
                m_suspendLayout--;
            }

            // A refresh deferred while the counter was raised is replayed here; each replay clears
            // the flag first, so another pass follows only if that replay deferred one more.
            if (m_suspendLayout == 0 && m_refreshLayout) {
                m_refreshLayout = false;
                UpdateLayout();
            }
        }

		/// <summary>
		/// Scrolls the specified child control into view.
		/// </summary>
		/// <param name="activeControl">The child <see cref="Control"/> to scroll into view.</param>
		/// 
        public void ScrollControlIntoView(Control activeControl) {

            // Needs AutoScroll, a control inside this one and at least one enabled scroll bar; the
            // result of ScrollToControl is negated because it is a display rectangle origin, which
            // is negative.
            if (AutoScroll && activeControl != null && IsDescendant(activeControl)) {
                if (m_hScrollBar.Enabled || m_vScrollBar.Enabled) {
					Point value = ScrollToControl(activeControl);
                    AutoScrollPosition = new Point(-value.X, -value.Y);
                }
            }
        }

        /// <summary>
        /// Returns the display rectangle origin, the negated scroll offset, needed to bring
        /// activeControl within the margin; an axis already in view keeps the current origin.
        /// Example on the left: a scroll of 100 gives X -100; with margin 5 and a control at X -40,
        /// the origin becomes -100 + 5 + 40 = -55, so the scroll drops to 55 and the control lands
        /// at X 5.
        /// </summary>
        protected virtual Point ScrollToControl(Control activeControl) {
            Rectangle displayRectangle = DisplayRectangle;

            // With AutoScroll = true, Form mimics assigns Automatic Scrollbar(s) Positions when
            // ensuring that a child control (activeControl) is visible.
			int autoscrollX = displayRectangle.X;
            int autoscrollY = displayRectangle.Y;
            int auotscrollMarginX, auotscrollMarginY;
            Rectangle clientRectangle;

			Size autoScrollMargin = AutoScrollMargin;
            auotscrollMarginX = autoScrollMargin.Width;
            auotscrollMarginY = autoScrollMargin.Height;

            // Normalize coordinates to the form. Not recursive.
            clientRectangle = activeControl.Bounds;
            if (activeControl.Parent != this) {
                clientRectangle = RectangleToClient(activeControl.Parent.RectangleToScreen(clientRectangle));
            }

            // Scroll left/right if we need to bring the control into view.
            
			if (clientRectangle.X < auotscrollMarginX) {
                autoscrollX = displayRectangle.X + auotscrollMarginX - clientRectangle.X;
            }
            else if (clientRectangle.Right + auotscrollMarginX > displayRectangle.Width) {
                // Example on the right: origin 0, width 227, margin 5 and a control from 200 to
                // 260 give 227 - (265 - 0) = -38, so the scroll becomes 38 and the right edge
                // lands at 222.
                autoscrollX = displayRectangle.Width - (clientRectangle.Right + auotscrollMarginX - displayRectangle.X);
                // Don't cause us to scroll out of view to the left.
                if (clientRectangle.X + autoscrollX - displayRectangle.X < auotscrollMarginX) {
                    // A control wider than the view is aligned by its left edge instead.
                    autoscrollX = displayRectangle.X + auotscrollMarginX - clientRectangle.X;
                }
            }

            // Scroll up/down if we need to bring the control into view.
            if (clientRectangle.Y < auotscrollMarginY) {
                // The vertical axis follows the same rules as the horizontal one, using Height and
                // the bottom edge.
                autoscrollY = displayRectangle.Y + auotscrollMarginY - clientRectangle.Y;
            }
            else if (clientRectangle.Bottom + auotscrollMarginY > displayRectangle.Height) {
                autoscrollY = displayRectangle.Height - (clientRectangle.Bottom + auotscrollMarginY - displayRectangle.Y);
                // Don't cause us to scroll out of view to the top.
                if (clientRectangle.Y + autoscrollY - displayRectangle.Y < auotscrollMarginY) {
                    autoscrollY = displayRectangle.Y + auotscrollMarginY - clientRectangle.Y;
                }
            }
			
			return new Point(autoscrollX, autoscrollY);
        }

		/// <summary>
		/// Walks the Parent chain from the control itself, so this control counts as its own
		/// descendant.
		/// </summary>
		private bool IsDescendant(Control descendant) {
            for (Control control = descendant; control != null; control = control.Parent) {
                if (control == this) {
                    return true;
                }
            }

            return false;
        }
		
		#endregion

		#region Events

		/// <summary>
		/// Occurs when the scroll position is changed.
		/// </summary>
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Raised for the start and end of a touch scroll and for each position change applied by
		/// SetAutoScrollPosition.
		/// </summary>
		protected virtual void OnScroll(ScrollEventArgs e) {
			if(Scroll != null) {
				Scroll(this, e);
			}
		}
		
        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
        }

		/// <summary>
		/// Occurs when the content is repainted.
		/// </summary>
		/// 
		public event PaintEventHandler PaintContent;

		/// <summary>
		/// Raised from the container's Paint, so the graphics and clip rectangle belong to the
		/// container, not to this control.
		/// </summary>
		protected virtual void OnPaintContent(PaintEventArgs e) {
			if(PaintContent != null) {
				PaintContent(this, e);
			}
		}
		
        protected override void OnGotFocus(EventArgs e) {
            
			// If the inner container had focus just before, focus moves backwards to the previous
			// tab stop in the parent instead of returning into the container; otherwise it is
			// forwarded into the container.
			if (m_focusedPanel != null && m_focusedPanel == m_panel && Parent != null) {                
				Parent.SelectNextControl(this, false, true, true, true);
            }
            else if (m_panel != null) {
                m_panel.Focus();
            }
            else {
                Parent.SelectNextControl(this, true, true, true, true);
            }
            
			// The marker is cleared here, so only the first focus arrival after it is affected.
			m_focusedPanel = null;
            base.OnGotFocus(e);
        }

        protected override void OnResize(EventArgs e) {

            // While layout is suspended, only the container is resized to match; the full layout
            // waits for the resume.
            if (m_suspendLayout == 0) {
                UpdateLayout();
            }
            else if (m_panel != null) {
                m_panel.Size = Size;                
            }

            if (m_suspendLayout == 0) {
                ScrollControlIntoView(m_focusedControl);
            }

            base.OnResize(e);            
        }

		/// <summary>
		/// A resize of a direct child of the container triggers a new layout; a control that raised
		/// Resize from elsewhere is treated as removed, which unhooks its handlers and also runs
		/// the layout.
		/// </summary>
		private void PanelControlResize(Object sender, EventArgs e) {
            
			Control control = (sender as Control);
            if (control != null) {
                if (control.Parent == m_panel) {
                    UpdateLayout();
                }
                else {
                    PanelControlRemoved(this, new ControlEventArgs(control));
                }
			}
			else {
                UpdateLayout();
            }
		}

		private void PanelControlGotFocus(Object sender, EventArgs e) {
            // Only direct children of the container are hooked in PanelControlAdded, so this
            // records those children, not deeper descendants.
            m_focusedControl = (sender as Control);
            if (m_suspendLayout == 0) {
                ScrollControlIntoView(m_focusedControl);
            }
        }

        private void PanelControlLostFocus(Object sender, EventArgs e) {
            m_focusedControl = null;
        }

		/// <summary>
		/// Each added child gets resize and focus handlers, removed again in PanelControlRemoved;
		/// the delegates compare equal by target and method, so the -= calls there detach them.
		/// </summary>
		private void PanelControlAdded(Object sender, ControlEventArgs e) {
            if (e.Control != null) {
                e.Control.Resize += new EventHandler(PanelControlResize);
				e.Control.GotFocus += new EventHandler(PanelControlGotFocus);
				e.Control.LostFocus += new EventHandler(PanelControlLostFocus);
            }

            UpdateLayout();
		}

		private void PanelControlRemoved(Object sender, ControlEventArgs e) {
            if (e.Control != null) {
                e.Control.Resize -= new EventHandler(PanelControlResize);
				e.Control.GotFocus -= new EventHandler(PanelControlGotFocus);
				e.Control.LostFocus -= new EventHandler(PanelControlLostFocus);
            }

            UpdateLayout();
		}

		/// <summary>
		/// Start and End report the container location as both old and new value; Scroll applies
		/// the container's current touch position through SetAutoScrollPosition; any other type is
		/// ignored.
		/// </summary>
		private void PanelTouchScroll(Object sender, TouchScrollEventArgs e) {

            if (m_panel == null) {
                return;
			}

            switch (e.Type) {
                case TouchScrollType.Start:
                    OnScroll(new ScrollEventArgs(ScrollOrientation.None, ScrollEventType.Start, m_panel.Location, m_panel.Location));
                    break;
                case TouchScrollType.End:
                    OnScroll(new ScrollEventArgs(ScrollOrientation.None, ScrollEventType.End, m_panel.Location, m_panel.Location));
                    break;
                case TouchScrollType.Scroll:                    
					SetAutoScrollPosition(m_panel.TouchScrollPosition);
                    break;
            }
        }

		/// <summary>
		/// Records that the container itself took focus, for OnGotFocus.
		/// </summary>
		private void PanelGotFocus(object sender, EventArgs e) {
			m_focusedPanel = sender as Control;
		}

        private void ScrollBarValueChanged(Object sender, EventArgs e) {
            
			// Skipped while SetAutoScrollPosition writes the bars, which would otherwise echo its
			// values back; in other cases the pair of bar values becomes the container's touch
			// scroll position.
			if (m_suspendScrollBars || m_panel == null) {
				return;
			}

			m_panel.TouchScrollPosition = new Point(m_hScrollBar.Value , m_vScrollBar.Value);
        }

        /// <summary>
        /// Any change to a bar's settings runs the layout again, or defers it if layout is
        /// suspended.
        /// </summary>
        private void ScrollBarChanged(Object sender, EventArgs e) {
            UpdateLayout();
        }

		private void PanelClick(object sender, EventArgs e) {
			OnClick(e);
		}

		private void PanelDoubleClick(object sender, EventArgs e) {
			OnDoubleClick(e);
        }

        /// <summary>
        /// Coordinates relative to the sender are mapped through screen coordinates into this
        /// control's client area, and the event is rebuilt with one click and zero wheel delta, so
        /// those fields of the original event are not passed on; with a null sender the event is
        /// forwarded unchanged.
        /// </summary>
        private void PanelMouseDown(object sender, MouseEventArgs e) {
            Control control = (sender as Control);
			if (control != null) {            
				Point location = control.PointToScreen(new Point(e.X, e.Y));
				location = PointToClient(location);
				e = new MouseEventArgs(e.Button, 1, location.X, location.Y, 0);
			}

            OnMouseDown(e);
        }

        /// <summary>
        /// Same coordinate mapping as PanelMouseDown.
        /// </summary>
        private void PanelMouseMove(object sender, MouseEventArgs e) {
            Control control = (sender as Control);
            if (control != null) {
				Point location = control.PointToScreen(new Point(e.X, e.Y));				
				location = PointToClient(location);
                e = new MouseEventArgs(e.Button, 1, location.X, location.Y, 0);
            }

            OnMouseMove(e);
        }

		/// <summary>
		/// Same coordinate mapping as PanelMouseDown.
		/// </summary>
		private void PanelMouseUp(object sender, MouseEventArgs e) {
			Control control = (sender as Control);
			if (control != null) {				
				Point location = control.PointToScreen(new Point(e.X, e.Y));
				location = PointToClient(location);
                e = new MouseEventArgs(e.Button, 1, location.X, location.Y, 0);
			}
			OnMouseUp(e);
		}

		private void PanelPaint(object sender, PaintEventArgs e) {
			
			OnPaintContent(e);
		}

		/// <summary>
		/// Posts a mouse down event to the touch scroll child control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// 
		public void PostMouseDown(Object sender, MouseEventArgs e) {
			// Forwarded to the container with sender and event data unchanged; ignored after
			// disposal.
			if(m_panel != null) {
				m_panel.PostMouseDown(sender, e);
			}
		}

		/// <summary>
		/// Posts a mouse move event to the touch scroll child control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// 
		public void PostMouseMove(Object sender, MouseEventArgs e) {
            if (m_panel != null) { 
                m_panel.PostMouseMove(sender, e);
            }
        }

		/// <summary>
		/// Posts a mouse up event to the touch scroll child control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		/// 
		public void PostMouseUp(Object sender, MouseEventArgs e) {
			if(m_panel != null) {
				m_panel.PostMouseUp(sender, e);
			}
		}

		/// <summary>
		/// Applies a scroll offset: moves the container to the negated point on the axes whose bars
		/// allow scrolling, copies the offset into the bars clamped to their range and raises
		/// Scroll with the container locations before and after the move. Nothing happens if the
		/// container is already there or if no bar allows scrolling.
		/// </summary>
		private void SetAutoScrollPosition(Point value) {

			if (m_panel == null || m_hScrollBar == null || m_vScrollBar == null) {
				return;
			}

            Point pt = new Point(-value.X, -value.Y);
            if (m_panel.Location != pt) {

                bool allowScroll = m_hScrollBar.AllowScroll || m_vScrollBar.AllowScroll;
                if (!allowScroll) {
                    return;
                }

                ScrollOrientation orient = ScrollOrientation.None;
				Point oldValue = AutoScrollPosition;

				if (oldValue.X != pt.X) {
                    orient |= ScrollOrientation.HScroll;
                }

				if (AutoScrollPosition.Y != pt.Y) {                    
                    orient |= ScrollOrientation.VScroll;
                }

				// With a display-sized background, the background is invalidated before the move.
				if (this.BackgroundStyle == CommonControls.BackgroundStyle.DisplaySize) {
					m_panel.InvalidateBackground(true);
                }

                Point oldLocation = m_panel.Location;
                if (m_hScrollBar.AllowScroll || m_vScrollBar.AllowScroll) {
                    // Example: with offset (30, 80), only the horizontal bar allowing scrolling
                    // and the container at (0, -20), the container moves to (-30, -20).
                    m_panel.Location = new Point(m_hScrollBar.AllowScroll ? pt.X : oldLocation.X, m_vScrollBar.AllowScroll ? pt.Y : oldLocation.Y);
                }

                Point newLocation = m_panel.Location;
                // The flag stops ScrollBarValueChanged from writing these values back into the
                // container.
                m_suspendScrollBars = true;
                if (value.X != m_hScrollBar.Value && m_hScrollBar.AllowScroll) {
                    // The nested conditional clamps to the bar's range: with Minimum 0 and Maximum
                    // 200, 250 gives 200 and -5 gives 0.
                    m_hScrollBar.Value = value.X < m_hScrollBar.Minimum ? m_hScrollBar.Minimum : value.X < m_hScrollBar.Maximum ? value.X : m_hScrollBar.Maximum;
                }

				if (value.Y != m_vScrollBar.Value && m_vScrollBar.AllowScroll) {
                    m_vScrollBar.Value = value.Y < m_vScrollBar.Minimum ? m_vScrollBar.Minimum : value.Y < m_vScrollBar.Maximum ? value.Y : m_vScrollBar.Maximum;
                }

				m_suspendScrollBars = false;
				Refresh();
                
				// OldValue and NewValue are container locations, so scrolling right from 0 to 30
				// reports X 0 and then -30.
				OnScroll(new ScrollEventArgs(orient, ScrollEventType.Scroll, oldLocation, newLocation));
			}
        }
		
		private TouchContainer Panel {
            get { 
                return m_panel; 
            }
        }

        #endregion
    }
}

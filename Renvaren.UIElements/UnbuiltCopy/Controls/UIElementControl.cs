using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Renvaren.Drawing;

using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements.Controls
{
    /// <summary>
    /// UIElementControl is a windows control which is able to host UIElement.
    /// </summary>
    public class UIElementControl : Control, IUISerializable
    {
        /// <summary>
        /// Root of the hosted element tree. It may be null, for example after DisposeInternal or
        /// during ReadXml, so most members test it before use.
        /// </summary>
        internal UIControl m_elementCtrl;
        private bool m_isDisposed;

        /// <summary>
        /// Resets the shared back-buffer ownership record, which is static and common to every
        /// instance of this control.
        /// </summary>
        static UIElementControl()
        {
            m_lastBackBufferControl = null;
            m_lastBackBufferUpdate = Rectangle.Empty;
        }

        /// <summary>
        /// Scrolling through the window DC stays disabled until the first back-buffer paint clears
        /// the flag (see CanScroll).
        /// </summary>
        ControlInternalFlags m_privateFlags = ControlInternalFlags.ScrollDCDisabled;

        /// <summary>
        /// Builds the control from XML. ReadXml assigns the root element, so the control has no
        /// UIControl until an "Element" child is read.
        /// </summary>
        internal UIElementControl(UIReader reader)
        {
            ReadXml(reader);
        }

        /// <summary>
        /// Creates a new instance of the UIElementControl class.
        /// </summary>
        /// <param name="ctrl">The root element for the control's visual tree.</param>
        public UIElementControl(UIControl ctrl)
        {
            // Layout is held suspended while the root is attached and the size is set, so the Size
            // change does not paint or lay out a half-built control. This is a plain counter
            // change and does not call base.SuspendLayout.
            m_bSuspendLayout++;
            UIControl = ctrl;
            UIControl.TextChanged += new EventHandler(OnUIControlTextChanged);
            Size = ctrl.DefaultSize;
            m_bSuspendLayout--;
        }

        /// <summary>
        /// Method for internal use. Don't use.
        /// </summary>
        internal void DisposeInternal()
        {
            m_elementCtrl = null;
            base.Dispose();
        }

        /// <summary>
        /// Releases the unmanaged and managed resources used by the System.Windows.Forms.Control.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The counter is set to a large value rather than incremented, so IsLayoutSuspended
            // and CanInvalidate stay blocked for good even if some later Resume call decrements
            // it.
            m_isDisposed = true;
            m_bSuspendLayout = 1000;

            if (disposing)
            {
                UnhookNativeWndProc();

                if (m_mouseTimer != null)
                {
                    m_mouseTimer.Dispose();
                    m_mouseTimer = null;
                }
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.Dispose();
                    m_elementCtrl = null;
                }
                if (m_foreBrush != null)
                {
                    m_foreBrush.Dispose();
                    m_foreBrush = null;
                }
                // The shared back-buffer owner is cleared only when it is this control, so the
                // next painter cannot treat stale buffer contents as its own.
                if (m_lastBackBufferControl != null && m_lastBackBufferControl.IsAlive &&
                    m_lastBackBufferControl.Target == this)
                {
                    m_lastBackBufferControl.Target = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets information whether the control was disposed or not.
        /// </summary>
        /// <value>True, if the control was disposed, False if not.</value>
        public bool IsDisposed
        {
            get { return m_isDisposed; }
        }


        /// <summary>
        /// Calls the base class method and HookNativeWndProc.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            HookNativeWndProc();
        }

        /// <summary>
        /// Deallocates calls UnHookNativeWndProc and calls the base class method.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            UnhookNativeWndProc();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Gets or sets the root element for the control's visual tree.
        /// </summary>
        /// <value>UIControl object which is currently binded to this control.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual UIControl UIControl
        {
            get
            {
                return m_elementCtrl;
            }
            set
            {
                // Assigning a new root does not unhook TextChanged from the previous root or
                // dispose it; the caller keeps ownership of the old element.
                m_elementCtrl = value;
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.SetFlags(ElementInternalFlags.ClipRoundedBounds);
                    m_elementCtrl.SetContainer(this, null);
                    if (m_elementCtrl.Enabled != Enabled)
                    {
                        m_elementCtrl.Enabled = Enabled;
                    }
                    // If this control already has keyboard focus, the new root is focused at once
                    // instead of waiting for the next GotFocus.
                    if (Focused)
                    {
                        SetFocusedElement(m_elementCtrl);
                    }
                }
            }
        } //UIControl

        /// <summary>
        /// Set/get whether the control should automatically resize based on its contents.
        /// </summary>
        /// <value>The control will automatically resize based to minimal size if autoSize is set to true. The resulting size is returned by <see cref="PreferredSize">PreferredSize</see> property.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoSize
        {
            // Throws when no root is attached; unlike most wrappers here, it does not check for
            // null.
            get
            {
                return m_elementCtrl.AutoSize;
            }
            set
            {
                m_elementCtrl.AutoSize = value;
                if (value)
                {
                    // Turning AutoSize on snaps the control to the root's current size right away;
                    // turning it off leaves the size unchanged.
                    if (Size != m_elementCtrl.Size)
                    {
                        Size = m_elementCtrl.Size;
                    }
                }
            }
        } //AutoSize

        /// <summary>
        /// Sets/gets the padding space between the root element's contents and its scaled rectangle. It has the same semantics as the Margin element.
        /// </summary>
        /// <value>The space between the root element's contents and its scaled rectangle padding Thickness object.</value>
        public Thickness Padding
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return Thickness.Empty;
                }
                else
                {
                    return m_elementCtrl.Padding;
                }
            }
            set
            {
                m_elementCtrl.Padding = value;
            }
        }

        /// <summary>
        /// Determines whether the Padding property should be persisted.
        /// </summary>
        /// <returns>Returns true if the Padding property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializePadding()
        {
            return this.Padding != Thickness.Empty;
        }

        /// <summary>
        /// Resets the padding value to Thickness.Empty.
        /// </summary>
        public void ResetPadding()
        {
            Padding = Thickness.Empty;
        }

        /// <summary>
        /// Overriden OnPaintBackground blocks the control to be drawn.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Walks up the parent chain to the first fully opaque back color, so partly transparent
        /// parents are skipped. White is used when no ancestor is opaque.
        /// </summary>
        internal Color ParentBackColor
        {
            get
            {
                Control parent = this.Parent;

                while (parent != null)
                {
                    Color backC = parent.BackColor;
                    if (backC.A == 255)
                    {
                        return backC;
                    }
                    parent = parent.Parent;
                }

                return Color.White;
            }
        }

        #region BackBuffer optimization

        /// <summary>
        /// The back buffer is shared by all instances. This records which control last drew into it
        /// and over what rectangle, so a repaint can reuse the content. A weak reference keeps the
        /// record from holding a disposed control alive.
        /// </summary>
        private static WeakReference m_lastBackBufferControl = null;
        private static Rectangle m_lastBackBufferUpdate = Rectangle.Empty;

        /// <summary>
        /// Method suitable for drawing into backbuffer.
        /// </summary>
        /// <remarks>This method is suitable for inherited classes. It allows drawing to backbuffer to be customized. The preferred way is to draw element tree. </remarks>
        /// <example>
        /// There is an input textbox which is drawn directly on the BackBuffer, if it is active.
        /// <code>
        ///  protected internal override void OnBackBufferPaint(UIPaintEventArgs e)
        ///  {
        ///     base.OnBackBufferPaint(e);
        ///
        ///     if (m_textBoxEditor.IsActivated)
        ///     {
        ///         m_textBoxEditor.Control.PaintTo(e.Graphics);
        ///     }
        ///  }
        /// </code>
        /// </example>
        /// <param name="e">Parameter passed by system. e.ClipRectangle property specifies the rectangle, which should be updated.</param>
        protected internal virtual void OnBackBufferPaint(UIPaintEventArgs e)
        {
            // By default the whole element tree is drawn at the origin; the clip in e limits the
            // work to the invalid area.
            m_elementCtrl.DrawElement(e, Point.Empty);
        }

        internal bool HasValidBackBuffer(Rectangle rect)
        {
            // The buffer holds valid content for rect only while this control is still the last
            // owner and rect lies inside the area it last drew.
            return (m_lastBackBufferControl != null && m_lastBackBufferControl.IsAlive &&
                m_lastBackBufferControl.Target == this && m_lastBackBufferUpdate.Contains(rect));
        }

        internal Graphics GetBackBufferGraphics(VirtualBackBuffer backBuffer, Rectangle rect)
        {
            if (m_lastBackBufferControl != null && m_lastBackBufferControl.IsAlive &&
                m_lastBackBufferControl.Target == this)
            {
                // When the same owner draws again, the recorded area is replaced only if it does
                // not already hold rect. A rectangle inside the recorded area leaves the record
                // untouched, but areas are never unioned.
                if (!m_lastBackBufferUpdate.Contains(rect))
                {
                    m_lastBackBufferUpdate = rect;
                }
            }
            else
            {
                // Ownership moves to this control. The WeakReference object is reused while its
                // target is alive and is recreated only when it is null or dead.
                if (m_lastBackBufferControl == null || !m_lastBackBufferControl.IsAlive)
                {
                    m_lastBackBufferControl = new WeakReference(this, false);
                }
                else
                {
                    m_lastBackBufferControl.Target = this;
                }
                m_lastBackBufferUpdate = rect;
            }
            return backBuffer.GetGraphics(this);
        }

        internal Graphics UpdateInvalidBackBuffer(Rectangle r)
        {
            VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
            if ((backBuffer != null) && !HasValidBackBuffer(r))
            {
                return UpdateBackBuffer(backBuffer, ref r, null);
            }
            return null;
        }

        internal Graphics UpdateBackBuffer(Rectangle r)
        {
            VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
            if (backBuffer != null)
            {
                return UpdateBackBuffer(backBuffer, ref r, null);
            }
            return null;
        }

        internal void UpdateBackBuffer(UIElement element)
        {
            VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
            if (backBuffer != null)
            {
                Rectangle r = element.ElementToContainer();
                UpdateBackBuffer(backBuffer, ref r, null);
            }
        }

        /// <summary>
        /// Darkens r by blending black with the given alpha over it.
        /// </summary>
        internal void ApplyAlpha(Graphics gx, Rectangle r, int alpha)
        {
            GraphicsEx.BlendRectangle(gx,r,ColorEx.FromColor(alpha, Color.Black));     
        }

        internal Graphics UpdateBackBuffer(VirtualBackBuffer backBuffer, ref Rectangle clipRect, Graphics flushOutput)
        {
            Size curSize = Size;
            // The clip is limited to the control's own size, since the buffer has no content
            // outside it. Callers get the limited rectangle back through ref.
            clipRect.Intersect(new Rectangle(0, 0, curSize.Width, curSize.Height));

            // IsDrawing blocks invalidation (CanInvalidate) and scrolling (CanScroll) while
            // painting, so changes made during the paint cannot start a nested paint.
            SetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled);

            Graphics gx = GetBackBufferGraphics(backBuffer, clipRect);

            UIPaintEventArgs e = UIPaintEventArgs.Create(gx, flushOutput);
            e.IntersectClip(clipRect);

            OnBackBufferPaint(e);

            // Painting may resize the control, for example through AutoSize. The whole new area is
            // then painted again so the buffer matches the final size, and clipRect is widened for
            // the caller's blit.
            if (curSize != Size)
            {
                clipRect = new Rectangle(0, 0, Size.Width, Size.Height);
                e.Dispose();
                gx = GetBackBufferGraphics(backBuffer, clipRect);

                e = UIPaintEventArgs.Create(gx, flushOutput);
                e.IntersectClip(clipRect);
                OnBackBufferPaint(e);
            }

            e.Dispose();
            // Clearing ScrollDCDisabled here is what first enables CanScroll after construction.
            ResetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled);

            return gx;
        }

        #endregion BackBuffer optimization

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // No painting happens while paint is locked or layout is suspended; the area stays
            // invalid until a later Invalidate, such as the one in ResumeElementLayout.
            if (PaintLocked || IsLayoutSuspended)
            {
                return;
            }

            VirtualBackBuffer backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
            // Without a shared back buffer the tree is drawn straight onto the screen Graphics,
            // with no buffering.
            if (backBuffer == null)
            {
                UIPaintEventArgs paintArgs = UIPaintEventArgs.Create(e.Graphics, null);
                SetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled);
                OnBackBufferPaint(paintArgs);
                ResetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled);
                paintArgs.Dispose();
                return;
            }

            Rectangle clipR = e.ClipRectangle;
            // The back buffer is brought up to date for the clip first, then only that clip is
            // copied to the screen. clipR may have been limited or widened by UpdateBackBuffer.
            UpdateBackBuffer(backBuffer, ref clipR, e.Graphics);
            GraphicsEx.DrawImageEx(e.Graphics, backBuffer.GetImage(this), clipR.X, clipR.Y, clipR);
        }

        /// <summary>
        /// Set theme for this control.
        /// </summary>
        /// <param name="theme">The theme which should be used for this control (e.g. Renvaren.UIElements.Themes.TechDark.Theme).</param>
        public void SetTheme(Themes.UITheme theme)
        {
            if (theme == null)
            {
                return;
            }

            if (m_elementCtrl != null)
            {
                // Theme changes are applied under suspended layout so each element change does not
                // invalidate on its own; a single Invalidate follows.
                m_bSuspendLayout++;
                m_elementCtrl.OnSetTheme(theme);
                m_bSuspendLayout--;
                Invalidate();
            }
        }

        internal bool IsScaled
        {
            get
            {
                return ((m_privateFlags & ControlInternalFlags.IsScaled) != 0);
            }
            set
            {
                if (value)
                {
                    m_privateFlags |= ControlInternalFlags.IsScaled;
                }
                else
                {
                    m_privateFlags &= ~ControlInternalFlags.IsScaled;
                }
            }
        }

        /// <summary>
        /// Scales a newly added element or brush only when the control itself is already scaled and
        /// the display is not QVGA. Returns true in that case so the caller knows scaling was
        /// applied.
        /// </summary>
        internal bool ScaleIfNotScaled(object obj)
        {
            if (((m_privateFlags & ControlInternalFlags.IsScaled) != 0) &&
                !Constants.IsQVGA)
            {
                if (obj is UIElement)
                {
                    ((UIElement)obj).Scale(Constants.ScaleFactor);
                }
                else if (obj is UIBrush)
                {
                    ((UIBrush)obj).Scale(Constants.X_DPIScale, Constants.Y_DPIScale, (this.Site != null && this.Site.DesignMode));
                }
                return true;
            }
            return false;
        }

        internal void ScaleControl()
        {
            // Scales at most once. The flag keeps a second call from multiplying the factor again,
            // and QVGA is the unscaled base.
            if (((m_privateFlags & ControlInternalFlags.IsScaled) == 0) &&
                !Constants.IsQVGA)
            {
                ScaleControl(Constants.ScaleFactor, BoundsSpecified.All);
                m_privateFlags |= ControlInternalFlags.IsScaled;
            }
        }

        internal void ScaleControl(SizeF factor)
        {
            ScaleControl(factor, BoundsSpecified.All);
        }

        /// <summary>
        /// Scaling is done under a paint lock so the many size changes during Scale do not each
        /// repaint; one Invalidate follows. A factor of exactly 1 skips element scaling, but the
        /// control is still marked scaled.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (m_elementCtrl != null)
            {
                if (factor.Width != 1.0d || factor.Height != 1.0d)
                {
                    PaintLocked = true;
                    m_elementCtrl.Scale(factor);
                    PaintLocked = false;
                    m_elementCtrl.Invalidate();
                }
            }
            m_privateFlags |= ControlInternalFlags.IsScaled;
        }

        /// <summary>
        /// Returns the bounds of element in parent's container coordinates.
        /// </summary>
        /// <param name="element">Element which container coordinates we want to get.</param>
        /// <returns>Rectangle, which contains element bounds.</returns>
        public Rectangle ElementBounds(UIElement element)
        {
            if (element.Parent != null)
            {
                return element.ElementToContainer();
            }
            else
            {
                return element.Bounds;
            }
        }

        /// <summary>
        /// Returns the bounds of element's content in parent's container coordinates. 
        /// </summary>
        /// <param name="element">Element which content coordinates we want to get.</param>
        /// <returns>Rectangle, which contains element content bounds.</returns>
        public Rectangle ElementContent(UIElement element)
        {
            if (element.Parent != null)
            {
                return element.ContentToContainer();
            }
            else
            {
                return element.ContentRectangle;
            }
        }

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (m_elementCtrl != null)
            {
                Size originalSize = Size;
                // bSizeLocked guards against reentry: setting Size below raises OnResize again.
                // When an auto-sized root wants a different size, this pass returns early and the
                // nested resize notifies the root instead.
                if (!bSizeLocked && m_elementCtrl.AutoSize)
                {
                    bSizeLocked = true;
                    m_elementCtrl.ValidateBounds();
                    Size newSize = m_elementCtrl.Size;
                    if (originalSize != newSize)
                    {
                        Size = newSize;
                        bSizeLocked = false;
                        return;
                    }
                    bSizeLocked = false;
                }
                m_elementCtrl.OnContainerResized(originalSize);
            }
        }

        internal bool bSizeLocked = false;

        /// <summary>
        /// Invalidation is refused while drawing, while explicitly disabled, while layout is
        /// suspended, or while paint is locked.
        /// </summary>
        internal bool CanInvalidate
        {
            get
            {
                return ((m_privateFlags & (ControlInternalFlags.IsDrawing | ControlInternalFlags.NoInvalidation)) == 0) &&
                    (m_bSuspendLayout <= 0) && (m_paintLockCounter == 0);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsLayoutSuspended
        {
            get
            {
                return (m_bSuspendLayout > 0);
            }
        }

        internal int m_bSuspendLayout = 0;

        /// <summary>
        /// Suspends layout.
        /// </summary>
        public void SuspendElementLayout()
        {
            // Only the outermost suspend calls the base SuspendLayout; nested calls only count.
            if (m_bSuspendLayout == 0)
            {
                base.SuspendLayout();
            }
            m_bSuspendLayout++;
        }

        /// <summary>
        /// Resumes layout.
        /// </summary>
        /// <param name="performLayout">If true, performance of the layout is to the container.</param>
        public void ResumeElementLayout(bool performLayout)
        {
            // Extra Resume calls are clamped at zero. Because of this the base ResumeLayout and
            // the Invalidate below can also run at zero when no suspend was active.
            if (m_bSuspendLayout > 0)
            {
                m_bSuspendLayout--;
            }
            if (m_bSuspendLayout == 0)
            {
                base.ResumeLayout(performLayout);

                // The root is told that layout resumed, and auto-size is applied, only when the
                // control is sited in a parent.
                if (Parent != null && m_elementCtrl != null)
                {
                    m_elementCtrl.OnLayoutResumed();
                    if (m_elementCtrl.AutoSize)
                    {
                        if (Size != m_elementCtrl.Size)
                        {
                            Size = m_elementCtrl.Size;
                        }
                    }
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Suspends layout. Makes sense only in case of designer.
        /// </summary>
        public void SuspendLayout()
        {
            SuspendElementLayout();
        }

        /// <summary>
        /// Resumes layout.
        /// </summary>
        public void ResumeLayout()
        {
            ResumeElementLayout(false);
        }

        /// <summary>
        /// Resumes layout.
        /// </summary>
        /// <param name="performLayout">If true, performance of the layout is to the container.</param>
        public void ResumeLayout(bool performLayout)
        {
            ResumeElementLayout(performLayout);
        }

        UITemplateActionEventHandler ec = null;

        internal event UITemplateActionEventHandler ElementActionEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ec += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ec -= value;
            }
        }

        WeakReference m_captureElement = null;

        internal UIMouseEventArgs m_mouseEvent;
        UIElement m_mouseDownElement;
        internal static Renvaren.UIElements.Internals.TouchScrollGesture MouseGesture = new Renvaren.UIElements.Internals.TouchScrollGesture(20);

        System.Windows.Forms.Timer m_mouseTimer = null;

        /// <summary>
        /// Raises the MouseDown event.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Per-press state is cleared first so a press that is ignored (disabled, or touch
            // scroll postponed) leaves no stale target for move and up.
            m_mouseEvent = null;
            m_mouseDownElement = null;
            MouseGesture.MouseDown(e.X, e.Y);

            SetFlags(ControlInternalFlags.MouseIsDown);
            SetFlags(ControlInternalFlags.TouchMoveTested);

            // With touch scroll postponed or the control disabled, nothing is routed to elements,
            // but the gesture is still recorded.
            if (!m_touchScrollPostpone && Enabled)
            {
                // The target is the capturing element if one is alive, otherwise the root; the
                // args hit-test to find the element actually pressed.
                m_mouseEvent = new UIMouseEventArgs(MouseTarget, e);
                m_mouseDownElement = m_mouseEvent.m_element;
                if (m_mouseDownElement == null)
                {
                    m_mouseEvent = null;
                }
                else
                    if (m_mouseEvent != null && m_mouseEvent.m_element.ProcessMouseDown(m_mouseEvent))
                    {
                        // actions can change the element (for example in the fast column GUI)
                        if (m_mouseEvent != null) m_mouseDownElement = m_mouseEvent.m_element;
                        // When the element handled the press itself, the drag test is skipped, so
                        // this press never becomes a touch-scroll gesture.
                        ResetFlags(ControlInternalFlags.TouchMoveTested);
                    }
            }

            base.OnMouseDown(e);

            // If a touch scroller is active, a 50 ms timer stops its momentum unless the finger
            // moves first (OnMouseMoveTimer path). The handler is attached on every press, but the
            // timer is disposed on each tick, move and up, so only one subscription is live per
            // timer.
            if (!Renvaren.UIElements.Internals.TouchScrollHelper.NoActiveScrollers)
            {
                if (m_mouseTimer == null)
                {
                    m_mouseTimer = new System.Windows.Forms.Timer();
                }
                m_mouseTimer.Tick += new EventHandler(OnMouseDownTimer);
                m_mouseTimer.Interval = 50;
                m_mouseTimer.Enabled = true;
            }
            else
            {
                if (m_mouseTimer != null)
                {
                    m_mouseTimer.Dispose();
                    m_mouseTimer = null;
                }
            }
        }

        /// <summary>
        /// Walks from the pressed element toward the root for the nearest ancestor that accepts
        /// this gesture. Reaching a form ends the search with null, so a scroller outside the form
        /// is never chosen. step is not used.
        /// </summary>
        internal static UIElement FindTouchEnabledElement(UIElement parent, UIMouseEventArgs e, GestureDirection gesture, int step)
        {
            for (; parent != null; parent = parent.Parent)
            {
                ITouchGestures swipe = parent as ITouchGestures;
                if (swipe != null)
                {
                    if (parent is UIBaseForm)
                    { //the scroller can be inside other scroller
                        //begins with swipe enabled, is not between scrollers
                        return null;
                    }
                    else
                        if (swipe.IsTouchGestureEnabled(e, gesture))
                        {
                            return parent;
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Raises the MouseMove event.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Any movement cancels the pending stop-scroll timer, so the active scroll keeps its
            // momentum.
            if (m_mouseTimer != null)
            {
                m_mouseTimer.Dispose();
                m_mouseTimer = null;
            }
            if (m_mouseEvent != null)
            {
                MouseGesture.Add(e.X, e.Y, true);
                m_mouseEvent.Set(e);

                // The drag test runs at most once per press, and not once the element holds touch
                // capture: TouchMoveTested is set as soon as a movement direction is found.
                if (!m_mouseEvent.TouchCapture && !this.HasFlags(ControlInternalFlags.TouchMoveTested))
                {
                    GestureDirection gesture = MouseGesture.HasTouchMove;
                    if (gesture != GestureDirection.None)
                    {
                        UIElement swipeElement = null;
                        SetFlags(ControlInternalFlags.TouchMoveTested);

                        if (ec != null)
                        {
                            ec(m_mouseDownElement, new UITemplateActionEventArgs(ElementAction.MouseDrag, m_mouseEvent));
                            // A MouseDrag handler may end the press, for example through a focus
                            // loss that clears m_mouseEvent; routing stops in that case.
                            if (m_mouseEvent == null)
                            {
                                return;
                            }
                        }
                        if ((swipeElement = FindTouchEnabledElement(m_mouseDownElement, m_mouseEvent, gesture, 0)) !=
                            null)
                        {
                            if (swipeElement != m_mouseDownElement)
                            {
                                m_mouseEvent.SetNewActiveElement(swipeElement, gesture);
                            }
                            ITouchGestures touchGestures = m_mouseEvent.m_element as ITouchGestures;
                            if (touchGestures != null)
                            {
                                touchGestures.OnMouseGestureStarted(m_mouseEvent, gesture);
                            }
                            // A press that turned into a gesture no longer counts as a click on
                            // release.
                            m_mouseEvent.ClickCanceled = true;
                        }
                    }
                }
                m_mouseEvent.m_element.OnMouseMove(m_mouseEvent);
            }

            base.OnMouseMove(e);
        }

        private void OnMouseDownTimer(object sender, EventArgs e)
        {
            if (m_mouseTimer != null)
            {
                m_mouseTimer.Dispose();
                m_mouseTimer = null;
            }

            // Fires when the finger stays still for 50 ms: a press and hold on a moving scroller
            // stops its scrolling.
            if (m_mouseEvent != null && m_mouseEvent.m_element != null)
            {
                UIScrollView scroller = FindTouchEnabledElement(m_mouseEvent.m_element, m_mouseEvent,
                    GestureDirection.TouchMove, 0) as UIScrollView;
                if (scroller != null)
                {
                    if (scroller.m_autoScrolling != null)
                    {
                        scroller.m_autoScrolling.StopCurrentScroll();
                    }
                }
            }
        }

        /// <summary>
        /// Closes every active auto-scroll on the path from element to the root. Returns false if
        /// any scroll was running, so a tap that only stops scrolling is not taken as a click.
        /// </summary>
        internal bool StopScroll(UIElement element)
        {
            bool stopClick = true;
            while (element != null)
            {
                UIScrollView sv = element as UIScrollView;
                if (sv != null)
                {
                    TouchScrollHelper helper = sv.m_autoScrolling;
                    if (helper != null)
                    {
                        helper.Close(false);
                        stopClick = false;
                    }
                }
                element = element.Parent;
            }
            return stopClick;
        }

        /// <summary>
        /// Raises the MouseUp event.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            UIElement clickedElement = null;
            MouseGesture.IsMouseDown = false;
            if (m_mouseTimer != null)
            {
                m_mouseTimer.Dispose();
                m_mouseTimer = null;
            }
            if (m_mouseEvent != null)
            {
                UIMouseEventArgs currentMouseEvent = m_mouseEvent;
                MouseGesture.Add(e.X, e.Y, false);
                // The field is cleared before any handler runs, so a handler that triggers
                // LostFocus does not send the same up event again.
                m_mouseEvent = null;

                currentMouseEvent.Set(e);
                if (!currentMouseEvent.UpEventCanceled)
                {
                    clickedElement = currentMouseEvent.m_element;
                    if (clickedElement != null)
                    {
                        {
                            // clicked element should be focused, even if click was cancelled
                            if (clickedElement.IsFocusable)
                            {
                                SetFocusedElement(clickedElement);
                            }

                            // A click needs an uncanceled press that is released inside the same
                            // element.
                            if (!currentMouseEvent.ClickCanceled && currentMouseEvent.MouseInElement(clickedElement))
                            {
                                // A tap with no movement first stops any active scrolling and
                                // clicks only if none was running; after a gesture the scroll-stop
                                // step is skipped.
                                bool doClick = (MouseGesture.HasTouchMove == GestureDirection.None) ? StopScroll(clickedElement) : true;
                                if (doClick)
                                {
                                    doClick = false;
                                    if (clickedElement.IsFocusable)
                                    {
                                        // A focusable element is clicked only if it really took
                                        // focus; a refused focus change cancels the click.
                                        if (m_focusedElement == clickedElement)
                                        {
                                            doClick = true;
                                        }
                                    }
                                    else
                                    {
                                        UIControl focused = m_focusedElement as UIControl;
                                        // A non-focusable element is clicked only if the focused
                                        // control passes validation, or if nothing is focused.
                                        if (focused == null || focused.DoValidation())
                                        {
                                            doClick = true;
                                        }
                                    }
                                    if (doClick)
                                    {
                                        clickedElement.OnClick(currentMouseEvent);
                                        if (ec != null)
                                        {
                                            ec(clickedElement, new UITemplateActionEventArgs(ElementAction.Click, currentMouseEvent));
                                        }
                                    }
                                }
                            }

                            // The click handler may have disposed the element, so the up event is
                            // sent only to a living element.
                            if (!clickedElement.IsDisposed)
                            {
                                clickedElement.OnMouseUp(currentMouseEvent);
                            }
                        }
                    }
                }
            }
            base.OnMouseUp(e);

            ResetFlags(ControlInternalFlags.MouseIsDown);
        }

        /// <summary>
        /// Capture is recorded weakly so it does not keep a removed element alive. HasCapture
        /// records whether the window already held native capture, so ReleaseCapture releases
        /// native capture only if it was taken here.
        /// </summary>
        internal void SetCapture(UIElement element)
        {
            UIElement currtarget = MouseCapture;
            if (element != currtarget)
            {
                m_captureElement = new WeakReference(element);
                if (Capture)
                {
                    SetFlags(ControlInternalFlags.HasCapture);
                }
                else
                {
                    ResetFlags(ControlInternalFlags.HasCapture);
                }
                if (m_mouseEvent != null)
                {
                    // A press in progress is retargeted to the capturing element at once.
                    m_mouseEvent.Set(MouseTarget, false);
                }
                if (!HasFlags(ControlInternalFlags.HasCapture))
                {
                    Capture = true;
                }
            }
        }

        internal void ReleaseCapture(UIElement element)
        {
            UIElement currtarget = MouseCapture;
            if (element == currtarget)
            {
                m_captureElement = null;
                if (!HasFlags(ControlInternalFlags.HasCapture))
                {
                    Capture = false;
                }
            }
        }

        private bool ContainerIsVisible
        {
            get
            {
                Control ctrl = this;

                while (ctrl != null)
                {
                    if (!ctrl.Visible)
                    {
                        return false;
                    }
                    ctrl = ctrl.Parent;
                }

                return true;
            }
        }

        /// <summary>
        /// Scrolling the window DC needs: not drawing, DC scrolling enabled, no paint lock, no
        /// suspended layout, and every ancestor visible.
        /// </summary>
        internal bool CanScroll
        {
            get
            {
                if ((m_privateFlags & (ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled)) != 0)
                {
                    return false;
                }
                if (m_paintLockCounter != 0 || m_bSuspendLayout != 0 || !ContainerIsVisible)
                {
                    return false;
                }
                return true;
            }
        }

        internal UIElement MouseTarget
        {
            get
            {
                if (m_captureElement == null || !m_captureElement.IsAlive)
                {
                    return m_elementCtrl;
                }
                else
                {
                    return (UIElement)m_captureElement.Target;
                }
            }
        }

        /// <summary>
        /// Reading this clears a capture that is dead or no longer backed by native capture, so it
        /// has a side effect.
        /// </summary>
        internal UIElement MouseCapture
        {
            get
            {
                if (m_captureElement != null)
                {
                    if (m_captureElement.IsAlive && Capture)
                    {
                        return (UIElement)m_captureElement.Target;
                    }
                    m_captureElement = null;
                }
                return null;
            }
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The KeyDown flag stays set until OnKeyUp, covering the time a key is held.
            SetFlags(ControlInternalFlags.KeyDown);
            base.OnKeyDown(e);

            if (!e.Handled)
            {
                if (m_focusedElement != null)
                {
                    m_focusedElement.ProcessKeyDown(e);

                    if (ec != null)
                    {
                        ec(m_focusedElement, new UITemplateActionEventArgs(ElementAction.KeyDown, e));
                    }
                }
            }
        }

        /// <summary>
        /// Raises the KeyPress event.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && m_focusedElement != null)
            {
                m_focusedElement.ProcessKeyPress(e);

                if (ec != null)
                {
                    ec(m_focusedElement, new UITemplateActionEventArgs(ElementAction.KeyPress, e));
                }
            }
        }

        /// <summary>
        /// Raises the KeyUp event.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (!e.Handled && m_focusedElement != null)
            {
                m_focusedElement.ProcessKeyUp(e);

                if (ec != null)
                {
                    ec(m_focusedElement, new UITemplateActionEventArgs(ElementAction.KeyUp, e));
                }
            }
            ResetFlags(ControlInternalFlags.KeyDown);
        }

        /// <summary>
        /// Raises the EnabledChanged event.
        /// </summary>
        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (m_elementCtrl != null)
            {
                m_elementCtrl.Enabled = Enabled;
            }
        }

        /// <summary>
        /// Raises the GotFocus event.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            // The focus flag is set before the element callbacks run, so SetFocusedElement called
            // from them raises the element focus events directly instead of calling Focus again.
            m_focused = true;
            if (m_focusedElement != null)
            {
                CancelEventArgs cea = new CancelEventArgs();
                m_focusedElement.OnGettingFocus(cea);
                // The remembered element gets focus back unless it refuses or has become disabled
                // or hidden. In that case it is forgotten and focus falls to the first element or
                // to the root below.
                if (!cea.Cancel && m_focusedElement.IsEnabledVisible)
                {
                    m_focusedElement.OnGotFocus();

                    if (ed != null)
                    {
                        ed(m_focusedElement, EventArgs.Empty);
                    }

                    base.OnGotFocus(e);
                    return;
                }
                else
                {
                    m_focusedElement = null;
                }
            }

            if (m_elementCtrl != null)
            {
                if (m_elementCtrl is UIPanel)
                {
                    m_elementCtrl.SelectNextControl(null, true, true, true, false, false);
                }
                else if (m_elementCtrl.IsFocusable)
                {
                    m_elementCtrl.Focus();
                }
            }

            base.OnGotFocus(e);
        }

        /// <summary>
        /// Raises the LostFocus event.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            // A press in progress when focus is lost is finished with an up event, so the element
            // does not stay pressed.
            if (m_mouseEvent != null)
            {
                m_mouseEvent.m_element.OnMouseUp(m_mouseEvent);
                ResetFlags(ControlInternalFlags.MouseIsDown);
                m_mouseEvent = null;
                MouseGesture.IsMouseDown = false;
            }

            // SetFocusedElement(null) raises LostFocus on the element; the element is then
            // restored as remembered, so OnGotFocus can return focus to it.
            UIElement focused = m_focusedElement;

            SetFocusedElement(null);
            m_focusedElement = focused;
            m_focused = false;

            base.OnLostFocus(e);
        }

        UIElement m_focusedElement = null;
        bool m_focused = false;

        /// <summary>
        /// Returns the focused element
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElement FocusedElement
        {
            // Reports null while the control itself is unfocused, even though an element is still
            // remembered.
            get
            {
                if (m_focused)
                {
                    return m_focusedElement;
                }
                return null;
            }
        }

        /// <summary>
        /// Make sure that the element is visible in the scroller.
        /// </summary>
        /// <param name="element">The element which should be visible.</param>
        public virtual void EnsureVisible(UIElement element)
        {
            if (element != null && m_elementCtrl != null)
            {
                if (m_elementCtrl != (element as object) && m_elementCtrl is UIPanel)
                {
                    ((UIPanel)m_elementCtrl).EnsureVisible(element);
                }
            }
        }

        /// <summary>
        /// Make sure that the focused element is visible in the scroller.
        /// </summary>
        public virtual void EnsureVisibleFocusedElement()
        {
            EnsureVisible(m_focusedElement);
        }
 
        internal void ElementAdded(UIElement e)
        {

        }

        internal void ElementRemoved(UIPanel parent, UIElement e)
        {
            // When a removed subtree holds focus, focus moves to the next element of the parent.
            // If there is none, focus is cleared; when the parent is already disposed, the
            // reference is dropped without any events.
            if (parent != null && IsChildFocused(e))
            {
                if (parent.IsDisposed)
                {
                    m_focusedElement = null;
                }
                else
                if (!parent.SelectNextControl(null, true, true, true, false, true))
                {
                    SetFocusedElement(null);
                }               
            }
        }

        // returns true if element or one of its children is focused
        private bool IsChildFocused(UIElement e)
        {
            if (m_focusedElement == e)
            {
                return true;
            }

            UIPanel panel = e as UIPanel;
            if (panel != null)
            {
                foreach (UIElement child in panel.Children)
                {
                    if (IsChildFocused(child))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal void ResetFocus(UIElement element)
        {
            if (m_focusedElement == element)
            {
                SetFocusedElement(null);
            }
        }

        EventHandler ed = null;
        EventHandler ee = null;

        /// <summary>
        /// Occurs after the element receives focus.
        /// </summary>
        public event System.EventHandler GotElementFocus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ed += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ed -= value;
            }
        }

        /// <summary>
        /// Occurs after the element loses focus.
        /// </summary>
        public event System.EventHandler LostElementFocus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ee += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ee -= value;
            }
        }

        /// <summary>
        /// Returns whether element really ended up focused. Designer hosting never moves focus.
        /// Repeating the current element only makes sure the control itself has focus.
        /// </summary>
        internal bool SetFocusedElement(UIElement element)
        {
            if (this.Site != null && this.Site.DesignMode)
            {
                return false;
            }
            if (m_focusedElement == element)
            {
                return m_focused || this.Focus();
            }

            if (element != null)
            {
                // Disabled, hidden or non-focusable elements are refused before OnGettingFocus is
                // called, so they cannot veto or react.
                if (!element.IsEnabledVisible || !element.IsFocusable)
                {
                    return false;
                }
            }

            if (element != null)
            {
                CancelEventArgs cea = new CancelEventArgs();
                element.OnGettingFocus(cea);
                if (cea.Cancel)
                {
                    return false;
                }
            }

            UIElement prevFocus = m_focusedElement;
            // The new element is stored before the old one gets OnLostFocus, so handlers that read
            // FocusedElement already see the new one.
            m_focusedElement = element;

            if (prevFocus != null)
            {
                prevFocus.OnLostFocus();

                if (ee != null)
                {
                    ee(prevFocus, EventArgs.Empty);
                }
            }

            // While the control is unfocused, the element is only remembered and the control asks
            // for focus; OnGotFocus then raises the element events.
            if (m_focused)
            {
                if (m_focusedElement != null)
                {
                    m_focusedElement.OnGotFocus();

                    if (ed != null)
                    {
                        ed(m_focusedElement, EventArgs.Empty);
                    }
                    return true;
                }
                return false;
            }
            return this.Focus();
        }

        /// <summary>
        /// Hook native wndproc for posting right key messages.
        /// </summary>
        private void HookNativeWndProc()
        {
            NativeMethods.WndProcDelegate del = new NativeMethods.WndProcDelegate(NativeWndProc);
            IntPtr ptr = Marshal.GetFunctionPointerForDelegate(del);
            // The delegate is kept alive by this GCHandle for as long as native code may call
            // through the pointer, otherwise the collector could reclaim it and the window would
            // call into freed memory. Under CE the handle is pinned; elsewhere a normal handle is
            // enough to keep it reachable.
            _NativeWndProcHandle = GCHandle.Alloc(del,
                                                  NativeMethods.UnderCE ? GCHandleType.Pinned : GCHandleType.Normal);
            // The previous window procedure is saved so NativeWndProc can forward every message it
            // does not consume and so UnhookNativeWndProc can restore it.
            _OldWndProc = Renvaren.InteropServices.WindowsApi.SetWindowLong(Handle, Renvaren.InteropServices.WindowsApi.GWL.GWL_WNDPROC, ptr);
        }

        /// <summary>
        /// Unhook native wndproc.
        /// </summary>
        private void UnhookNativeWndProc()
        {
            // Checking IsAllocated makes unhooking idempotent: it runs from both OnHandleDestroyed
            // and Dispose, and a second Free on the same handle would throw.
            if (_NativeWndProcHandle.IsAllocated)
            {
                // The old procedure is restored only while a window handle still exists; the
                // GCHandle is freed in either case.
                if (Handle != IntPtr.Zero)
                {
                    Renvaren.InteropServices.WindowsApi.SetWindowLong(Handle, Renvaren.InteropServices.WindowsApi.GWL.GWL_WNDPROC, _OldWndProc);
                }

                _NativeWndProcHandle.Free();
            }
        }

        private GCHandle _NativeWndProcHandle;
        private IntPtr _OldWndProc;

        /// <summary>
        /// Virtual-key code of Tab, compared with wParam.
        /// </summary>
        private static IntPtr KeyTab = new IntPtr(9);

        /// <summary>
        /// Native wndproc for posting right key messages. This must be done, because some right key messages are
        /// post to the windows descendant controls instead of this control.
        /// </summary>
        /// <param name="hWnd">Handle to this window.</param>
        /// <param name="msg">The message ID</param>
        /// <param name="wParam">The message's wParam field. The value depends on the message.</param>
        /// <param name="lParam">The message's lParam field. The value depends on the message.</param>
        /// <returns></returns>
        private IntPtr NativeWndProc(IntPtr hWnd, NativeMethods.WM msg, IntPtr wParam, IntPtr lParam)
        {
            // Exceptions are caught here because this method is entered from native code. Under CE
            // the exception is re-raised later on the UI thread through BeginInvoke, since
            // throwing inside the native callback would restart the process.
            try
            {
                switch (msg)
                {
                    case NativeMethods.WM.WM_KEYDOWN:
                        // Tab is handled natively because the managed key events may not receive
                        // it. When the focused element's parent moves focus, the message is
                        // swallowed by returning zero; otherwise it falls through to the default
                        // processing below.
                        if (wParam == KeyTab)
                        {
                            if (m_focusedElement != null && m_focusedElement.Parent != null)
                            {
                                if (m_focusedElement.Parent.SelectNextControl(m_focusedElement,
                                    !NativeMethods.ShiftState, true, true, true, false))
                                {
                                    return IntPtr.Zero;
                                }
                            }
                            else if (Focused)
                            {
                                if (m_elementCtrl != null)
                                {
                                    m_elementCtrl.SelectNextControl(null, !NativeMethods.ShiftState, true, true, false, true);
                                }
                            }
                        }
                        // A control with no managed parent that is still a native child window
                        // receives its key messages here and raises the managed key handlers by
                        // hand, then swallows the message so it is not processed twice.
                        if (Parent == null && NativeMethods.GetParent(hWnd) != IntPtr.Zero)
                        {
                            KeyEventArgs e = new KeyEventArgs((Keys)((int)wParam));
                            OnKeyDown(e);
                            return IntPtr.Zero;
                        }
                        break;

                    case NativeMethods.WM.WM_KEYUP:
                        if (Parent == null && NativeMethods.GetParent(hWnd) != IntPtr.Zero)
                        {
                            KeyEventArgs e = new KeyEventArgs((Keys)((int)wParam));
                            OnKeyUp(e);
                            return IntPtr.Zero;
                        }
                        break;

                    case NativeMethods.WM.WM_CHAR:
                        if (Parent == null && NativeMethods.GetParent(hWnd) != IntPtr.Zero)
                        {
                            KeyPressEventArgs e = new KeyPressEventArgs((char)((int)wParam));
                            OnKeyPress(e);
                            return IntPtr.Zero;
                        }
                        break;

                    case NativeMethods.WM.WM_SETFOCUS:
                        if (m_elementCtrl is UIPanel)
                        {
                            // The direction comes from the key that caused focus to arrive, so
                            // entering by Right/Down/Tab focuses the first element and
                            // Left/Up/Shift+Tab focuses the last. Any other key leaves the focused
                            // element unchanged.
                            bool? forward = null;
                            Keys nextKey = NativeMethods.PeekKeyMsg(Handle);
                            // A key code in the range F13..F24 is not treated as a real key. The
                            // actual arrow or Tab state is then read with CheckKeyState instead.
                            if (nextKey > Keys.F12 && nextKey <= Keys.F24) // if key message was not yet popped from Pocket PC queue
                            {
                                nextKey = NativeMethods.CheckKeyState(Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Tab);
                            }
                            switch (nextKey)
                            {
                                case Keys.Right:
                                case Keys.Down:
                                    {
                                        forward = true;
                                        break;
                                    }
                                case Keys.Left:
                                case Keys.Up:
                                    {
                                        forward = false;
                                        break;
                                    }
                                case Keys.Tab:
                                    {
                                        forward = !NativeMethods.ShiftState;
                                        break;
                                    }
                            }
                            if (forward.HasValue)
                            {
                                // The field is assigned directly, without SetFocusedElement, so no
                                // focus events fire here; OnGotFocus, which follows the native
                                // focus change, raises them for this element.
                                m_focusedElement = ((UIPanel)m_elementCtrl).Children.GetNextByTabIndex(null, forward.Value, true, true);
                            }
                        }
                        break;
                }
                return NativeMethods.CallWindowProc(_OldWndProc, hWnd, msg, wParam, lParam);
            }
            catch (Exception ex)
            {
                if (NativeMethods.UnderCE)
                {
                    BeginInvoke(new Action<Exception>(ThrowUnhandledException), ex); //cannot throw within this thread because it will cause restart
                }
                else
                {
                    throw ex;
                }
            }
            // Reached only after the CE path has queued the exception; zero tells the caller the
            // message was handled.
            return IntPtr.Zero;
        }

        private void ThrowUnhandledException(Exception ex)
        {
            throw ex;
        }

        int m_paintLockCounter = 0;

        /// <summary>
        /// Gets or sets whether the element refresh (invalidation) is locked.
        /// </summary>
        /// <value>True, if refresh (invalidation) is locked, False if not.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PaintLocked
        {
            get
            {
                return (m_paintLockCounter != 0);
            }
            // A nesting counter: each true must pair with a false. An extra false makes the count
            // negative, and that also reads as locked.
            set
            {
                if (value)
                {
                    m_paintLockCounter++;
                }
                else
                {
                    m_paintLockCounter--;
                }
            }
        }

        Font m_defaultFont = null;

        /// <summary>
        /// Specify the background color of the control in normal state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIBrush NormalBackground
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return null;
                }
                return m_elementCtrl.NormalBackground;
            }
        }

        /// <summary>
        /// Determines whether the NormalBackground property should be persisted.
        /// </summary>
        /// <returns>Returns true if the NormalBackground property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeNormalBackground()
        {
            return (NormalBackground != null && !NormalBackground.IsEmpty);
        }

        /// <summary>
        /// Resets the NormalBackground property to null value, forces to reset to theme default.
        /// </summary>
        public virtual void ResetNormalBackground()
        {
            if (m_elementCtrl != null)
            {
                m_elementCtrl.ResetNormalBackground();
            }
        }



        /// <summary>
        /// Specifies the background color of the control in disabled state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIBrush DisabledBackground
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return null;
                }
                return m_elementCtrl.DisabledBackground;
            }
        }

        /// <summary>
        /// Determines whether the DisabledBackground property should be persisted.
        /// </summary>
        /// <returns>Returns true if the DisabledBackground property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeDisabledBackground()
        {
            return (DisabledBackground != null && !DisabledBackground.IsEmpty);
        }

        /// <summary>
        /// Resets the DisabledBackground property to null value, forces to reset to theme default.
        /// </summary>
        public virtual void ResetDisabledBackground()
        {
            if (m_elementCtrl != null)
            {
                m_elementCtrl.ResetDisabledBackground();
            }
        }


        /// <summary>
        /// Specify the background color of the control in focused state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIBrush FocusedBackground
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return null;
                }
                return m_elementCtrl.FocusedBackground;
            }
        }

        /// <summary>
        /// Determines whether the FocusedBackground property should be persisted.
        /// </summary>
        /// <returns>Returns true if the FocusedBackground property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeFocusedBackground()
        {
            return (FocusedBackground != null && !FocusedBackground.IsEmpty);
        }

        /// <summary>
        /// Resets the FocusedBackground property to null value, forces to reset to theme default.
        /// </summary>
        public virtual void ResetFocusedBackground()
        {
            if (m_elementCtrl != null)
            {
                m_elementCtrl.ResetFocusedBackground();
            }
        }


        /// <summary>
        /// Specify the text properties of the control in disabled state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIText DisabledText
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return null;
                }
                return m_elementCtrl.DisabledText;
            }
        }

        /// <summary>
        /// Determines whether the DisabledText property should be persisted.
        /// </summary>
        /// <returns>Returns true if the DisabledText property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeDisabledText()
        {
            return (DisabledText != null && !DisabledText.IsEmpty);
        }

        /// <summary>
        /// Resets the DisabledText property to null value, forces to reset to theme default.
        /// </summary>
        public virtual void ResetDisabledText()
        {
            if (m_elementCtrl != null)
            {
                m_elementCtrl.ResetDisabledText();
            }
        }


        /// <summary>
        /// Specifies the text properties of the control in focused state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIText FocusedText
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return null;
                }
                return m_elementCtrl.FocusedText;
            }
        }

        /// <summary>
        /// Determines whether the FocusedText property should be persisted.
        /// </summary>
        /// <returns>Returns true if the FocusedText property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeFocusedText()
        {
            return (FocusedText != null && !FocusedText.IsEmpty);
        }

        /// <summary>
        /// Resets the FocusedText property to null value, forces to reset to theme default.
        /// </summary>
        public virtual void ResetFocusedText()
        {
            if (m_elementCtrl != null)
            {
                m_elementCtrl.ResetFocusedText();
            }
        }


        /// <summary>
        /// Specifies the background color of the control.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return UIThemeManager.ThemeStyle.Window;
                }
                return m_elementCtrl.BackColor;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.BackColor = value;
                }
            }
        }

        /// <summary>
        /// Sets/gets the element background gradient object.
        /// </summary>
        /// <value>The element background gradient object gradient object.</value>
        public Renvaren.Drawing.GradientColor BackgroundGradient
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return null;
                }
                return m_elementCtrl.BackgroundGradient;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.BackgroundGradient = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the BackgroundGradient property should be persisted.
        /// </summary>
        /// <returns>Returns true if the BackgroundGradient property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeBackgroundGradient()
        {
            return (BackgroundGradient != null && BackgroundGradient.CanDraw);
        }

        /// <summary>
        /// Resets the BackgroundGradient property to null value.
        /// </summary>
        public virtual void ResetBackgroundGradient()
        {
            BackgroundGradient = null;
        }

        /// <summary>
        /// Sets/gets the image which will be drawn as background of the element.
        /// </summary>
        /// <value>The image which will be drawn as background of the element.</value>
        public Image BackgroundImage
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return null;
                }
                return m_elementCtrl.BackgroundImage;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.BackgroundImage = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the BackgroundImage property should be persisted.
        /// </summary>
        /// <returns>Returns true if the BackgroundImage property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeBackgroundImage()
        {
            return (BackgroundImage != null);
        }

        /// <summary>
        /// Resets the BackgroundImage property to null value.
        /// </summary>
        public virtual void ResetBackgroundImage()
        {
            BackgroundImage = null;
        }


        /// <summary>
        /// Gets/gets ImageLayout value which affect how the background image should be layouted (Tile, Center, Stretch).
        /// </summary>
        /// <value>Value which affect how the background image should be layouted (Tile, Center, Stretch).</value>
        public ImageLayout BackgroundImageLayout
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return ImageLayout.Tile;
                }
                return m_elementCtrl.BackgroundImageLayout;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.BackgroundImageLayout = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the BackgroundImageLayout property should be persisted.
        /// </summary>
        /// <returns>Returns true if the BackgroundImageLayout property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeBackgroundImageLayout()
        {
            return (BackgroundImageLayout != ImageLayout.Tile);
        }

        /// <summary>
        /// Resets the BackgroundImageLayout property to null value.
        /// </summary>
        public virtual void ResetBackgroundImageLayout()
        {
            BackgroundImageLayout = ImageLayout.Tile;
        }

        /// <summary>
        /// Sets/gets ImageBrushProperties which determine how the background image should be draw.
        /// </summary>
        /// <value>ImageBrushProperties object which determine how the background image should be draw.</value>
        public ImageBrushProperties BackgroundImageProperties
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return ImageBrushProperties.Empty;
                }
                return m_elementCtrl.BackgroundImageProperties;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.BackgroundImageProperties = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the BackgroundImageProperties property should be persisted.
        /// </summary>
        /// <returns>Returns true if the BackgroundImageProperties property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeBackgroundImageProperties()
        {
            return (!BackgroundImageProperties.IsEmpty);
        }

        /// <summary>
        /// Resets the BackgroundImageProperties property to null value.
        /// </summary>
        public virtual void ResetBackgroundImageProperties()
        {
            BackgroundImageProperties = ImageBrushProperties.Empty;
        }




        /// <summary>
        /// Specifies the thickness of the border in pixels.
        /// </summary>
        public int BorderThickness
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return 1;
                }
                return m_elementCtrl.BorderThickness;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.BorderThickness = value;
                }
            }
        }

        /// <summary>
        /// Specifies the color of the border.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return Color.Transparent;
                }
                return m_elementCtrl.BorderColor;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.BorderColor = value;
                }
            }
        }

        /// <summary>
        /// Specifies the radius of the rounded corners of the control.
        /// </summary>
        public int RoundedCornerRadius
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return 0;
                }
                return m_elementCtrl.RoundedCornerRadius;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.RoundedCornerRadius = value;
                }
            }
        }

        ///<summary>Sets/gets RoundedCornerStyles which help specify which corners to round (top-left, top-right, bottom-left or bottom-right).</summary>
        ///<value>RoundedCornerStyles which help specify which corners to round</value>
        ///<remarks>This property doesn't influence the element representation in design time (To see how it affects the representation in run time (visualization) use ct_ITE1.cs example).</remarks>
        public Renvaren.Drawing.RoundedCornerStyles RoundedCornerStyles
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return Renvaren.Drawing.RoundedCornerStyles.All;
                }
                return m_elementCtrl.RoundedCornerStyles;
            }
            set
            {
                if (m_elementCtrl != null)
                {
                    m_elementCtrl.RoundedCornerStyles = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the RoundedCornerStyles property should be persisted.
        /// </summary>
        /// <returns>Returns true if the RoundedCornerStyles property should be persisted otherwise false.</returns>
        protected virtual bool ShouldSerializeRoundedCornerStyles()
        {
            return (RoundedCornerStyles != Renvaren.Drawing.RoundedCornerStyles.All);
        }

        /// <summary>
        /// Resets the RoundedCornerStyles property to null value.
        /// </summary>
        public virtual void ResetRoundedCornerStyles()
        {
            RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All;
        }

        /// <summary>
        /// Specifies foreground color of the text.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (m_elementCtrl == null || !m_elementCtrl.HasOwnForeColor)
                {
                    return base.ForeColor;
                }
                return m_elementCtrl.ForeColor;
            }
            set
            {
                // The cached brush is thrown away on a color change so ForeBrush builds a new one
                // with the new color.
                if (this.ForeColor != value)
                {
                    base.ForeColor = value;
                    if (m_foreBrush != null)
                    {
                        m_foreBrush.Dispose();
                        m_foreBrush = null;
                    }
                    if (m_elementCtrl != null)
                    {
                        m_elementCtrl.ForeColor = value;
                    }
                    else
                    {
                        base.ForeColor = value;
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the horizontal and vertical alignment of the text.
        /// </summary>
        public Renvaren.Drawing.Alignment TextAlignment
        {
            get
            {
                if (m_elementCtrl == null)
                {
                    return Renvaren.Drawing.Alignment.Default;
                }
                return m_elementCtrl.TextAlignment;
            }
            set
            {
                if (TextAlignment != value && m_elementCtrl != null)
                {
                    m_elementCtrl.TextAlignment = value;
                }
            }
        }

        /// <summary>
        /// Specifies the font used for the text.
        /// </summary>
        public override Font Font
        {
            get
            {
                if (m_elementCtrl == null || !m_elementCtrl.HasOwnFont)
                {
                    // The theme default font is cached on first use and is not refreshed when the
                    // theme changes later.
                    if (m_defaultFont == null)
                    {
                        m_defaultFont = UIThemeManager.CurrentTheme.DefaultFonts.Control;
                    }
                    return m_defaultFont;
                }
                return m_elementCtrl.Font;
            }
            set
            {
                if (!UIControl.EqualFonts(this.Font, value))
                {
                    PaintLocked = true;

                    if (m_elementCtrl != null)
                    {
                        m_elementCtrl.Font = value;
                    }
                    else
                    {
                        m_defaultFont = value;
                    }

                    PaintLocked = false;
                    Invalidate();
                }
            }
        }

        Brush m_foreBrush = null;

        /// <summary>
        /// Returns the brush of current foreground color.
        /// </summary>
        internal Brush ForeBrush
        {
            // Returns null for a transparent or empty color; callers must handle a missing brush.
            get
            {
                if (m_foreBrush == null)
                {
                    Color c = this.ForeColor;
                    if (c != Color.Transparent && !c.IsEmpty)
                    {
                        m_foreBrush = new SolidBrush(c);
                    }
                }
                return m_foreBrush;
            }
        }

        bool m_onSetText = false;

        /// <summary>
        /// Gets or sets the text that is displayed by the system. If the UIControl exists, use its text, otherwise the default Control.text.
        /// </summary>
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // While Text is being set, the getter returns the base text, so the base setter
                // and change notifications do not read back the element's text mid-update. Every
                // read also clears the flag.
                string s = (!m_onSetText && m_elementCtrl != null) ? m_elementCtrl.Text : base.Text;
                m_onSetText = false;
                return s;
            }
            set
            {
                m_onSetText = true;

                if (m_elementCtrl != null)
                {
                    m_elementCtrl.Text = value;
                }
                base.Text = value;

                m_onSetText = false;
            }
        }

        /// <summary>
        /// Called when the Text has been changed in the UIControl.
        /// </summary>
        /// <param name="sender">Control, which called the method.</param>
        /// <param name="e">Arguments from the event.</param>
        private void OnUIControlTextChanged(object sender, EventArgs e)
        {
            // Mirrors the element's text into the window text without writing it back to the
            // element.
            m_onSetText = true;

            if (m_elementCtrl != null)
            {
                base.Text = m_elementCtrl.Text;
            }

            m_onSetText = false;
        }

        bool m_touchScrollPostpone = false;

        /// <summary>
        /// Get/set whether the touch scroll is postponed.
        /// </summary>
        public bool TouchScrollPostpone
        {
            get
            {
                return m_touchScrollPostpone;
            }
            set
            {
                m_touchScrollPostpone = value;
            }
        }

        /// <summary>
        /// Write xml.
        /// </summary>
        /// <param name="writer">The xml stream writer.</param>
        /// <param name="name">The name of the element.</param>
        public void WriteXml(UIWriter writer, string name)
        {
            if (m_elementCtrl == null)
            {
                return;
            }
            string elemType = this.GetType().ToString();
            // The parameter is ignored; the control's own Name is always written.
            name = Name; // overrides parameter (which is not used anyway)
            writer.WriteStartElement("ElementControl");

            // Types in the library namespace are written without its prefix, shortening
            // "Renvaren.UIElements.Controls.X" to "Controls.X".
            if (elemType.StartsWith("Renvaren.UIElements."))
            {
                elemType = elemType.Substring("Renvaren.UIElements.".Length);
            }
            writer.WriteAttributeString("Type", elemType);

            if (!string.IsNullOrEmpty(name))
            {
                writer.WriteAttributeString("Name", name);
            }
            writer.WriteAttributeString("X", this.Location.X.ToString());
            writer.WriteAttributeString("Y", this.Location.Y.ToString());
            writer.WriteAttributeString("Width", this.Size.Width.ToString());
            writer.WriteAttributeString("Height", this.Size.Height.ToString());
            writer.WriteAttributeString("Dock", Dock.ToString());
            m_elementCtrl.WriteXml(writer, "Element");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        /// <param name="reader">The xml stream writer.</param>
        public void ReadXml(UIReader reader)
        {
            try
            {
                // Layout stays suspended while the root and bounds are applied, so the reading
                // does not lay out or paint part-way.
                SuspendElementLayout();

                Rectangle rect = Rectangle.Empty;
                DockStyle dock = (DockStyle)reader.AttributeToEnum(typeof(DockStyle), "Dock", DockStyle.None);

                rect.X = reader.AttributeToInt("X");
                rect.Y = reader.AttributeToInt("Y");
                rect.Width = reader.AttributeToInt("Width");
                rect.Height = reader.AttributeToInt("Height");
                this.Name = reader["Name"];

                if (!reader.IsEmptyElement)
                {
                    while (reader.Read() && reader.NodeType != XmlNodeType.EndElement)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Each "Element" child with a type that can be created becomes the new
                            // root. The last valid one wins, and unknown types are skipped.
                            if (reader.Name == "Element")
                            {
                                UIControl uic = reader.CreateObject(reader["Type"]) as UIControl;
                                if (uic != null)
                                {
                                    UIControl = uic;
                                    UIControl.ReadXml(reader);
                                }
                            }
                        }
                    }
                }

                // Dock is applied before location and size. Bounds read from XML are then applied
                // even when docked, and the dock layout overrides them later.
                Dock = dock;
                this.Location = rect.Location;
                this.Size = rect.Size;

                ResumeElementLayout(false);
            }
            catch (Exception ex)
            {
                // The suspend is balanced on failure too, before rethrowing. throw ex resets the
                // stack trace.
                ResumeElementLayout(false);
                throw ex;
            }
        }

        internal bool HasFlags(ControlInternalFlags flag)
        {
            return ((m_privateFlags & flag) == flag);
        }

        /// <summary>
        /// Returns true only if some bit in flag was not yet set.
        /// </summary>
        internal bool SetFlags(ControlInternalFlags flag)
        {
            if ((m_privateFlags & flag) != flag)
            {
                m_privateFlags |= flag;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if any bit in flag was set.
        /// </summary>
        internal bool ResetFlags(ControlInternalFlags flag)
        {
            if ((m_privateFlags & flag) != 0)
            {
                m_privateFlags &= ~flag;
                return true;
            }
            return false;
        }

        bool m_bBindingContextChanging = false;

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // The guard keeps the root's handler from re-entering this method through a nested
            // binding-context change.
            if (!m_bBindingContextChanging)
            {
                m_bBindingContextChanging = true;
                BindingContext context = BindingContext;

                if (m_elementCtrl != null)
                {
                    m_elementCtrl.OnParentBindingContextChanged(EventArgs.Empty);
                }

                base.OnBindingContextChanged(e);
                m_bBindingContextChanging = false;
            }
        }
    }
}

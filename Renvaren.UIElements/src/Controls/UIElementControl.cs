/*
 * Hosts a tree of UI elements inside one WinForms Control. A single root UIControl (m_elementCtrl)
 * receives the control's paint, mouse, keyboard, focus, size and appearance state, and most
 * appearance properties simply forward to it. When a shared back buffer named "BackBuffer" exists,
 * OnPaint renders the clip area into it through UpdateBackBuffer and OnBackBufferPaint, then
 * copies that area to the screen. A press builds one UIMouseEventArgs that OnMouseMove and
 * OnMouseUp reuse to detect drags, hand them to scrollable parents and fire clicks only after
 * focus and validation checks. Focus is tracked per element through SetFocusedElement, and a
 * native window-procedure hook routes Tab and, for natively parented windows, key messages to the
 * elements. A layout-suspend counter and a paint-lock counter gate painting, invalidation and
 * scrolling, so every increment must be matched by a decrement.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Xml.XPath;


namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// The IUISerializable part is implemented by WriteXml and ReadXml near the end of the class.
	/// </summary>
	public class UIElementControl : Control, IUISerializable
	{
		/// <summary>
		/// Starts with ScrollDCDisabled set, so CanScroll reports false until the first paint;
		/// UpdateBackBuffer and OnPaint clear that bit together with IsDrawing when they finish.
		/// </summary>
		private ControlInternalFlags m_privateFlags = ControlInternalFlags.ScrollDCDisabled;

		/// <summary>
		/// Used for deserialization: ReadXml reads name, bounds and dock and creates the root
		/// element from the reader's "Element" child.
		/// </summary>
		internal UIElementControl(UIReader reader)
		{
			this.ReadXml(reader);
		}

		/// <summary>
		/// The counter is raised by hand around setup, so the Size assignment and the element
		/// attach run while IsLayoutSuspended is true and CanInvalidate is false; nothing paints
		/// until construction ends.
		/// </summary>
		public UIElementControl(UIControl ctrl)
		{
			this.m_bSuspendLayout++;
			this.UIControl = ctrl;
			this.UIControl.TextChanged += OnUIControlTextChanged;
			this.Size = ctrl.DefaultSize;
			this.m_bSuspendLayout--;
		}

		/// <summary>
		/// Drops the root element reference before base.Dispose runs Dispose(true), so the element
		/// is not disposed along with this control.
		/// </summary>
		internal void DisposeInternal()
		{
			this.m_elementCtrl = null;
			base.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			// Any positive value keeps IsLayoutSuspended true and CanInvalidate and CanScroll
			// false for the rest of teardown, so events raised while parts are released do not
			// start a paint.
			this.m_bSuspendLayout = 1000; 

			if (disposing)
			{
				// Puts the original window procedure back and frees the delegate handle before the
				// window goes away.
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
				// The back-buffer owner is static and shared by every instance; it is cleared only
				// when this control holds it, so another control's cached area stays valid.
				if (m_lastBackBufferControl != null && m_lastBackBufferControl.IsAlive && m_lastBackBufferControl.Target == this)
					m_lastBackBufferControl.Target = null;
			}

			base.Dispose(disposing);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Hooking must follow base.OnHandleCreated because HookNativeWndProc reads
			// base.Handle.
			HookNativeWndProc();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Unhooks before the base destroys the window, while Handle still refers to it.
			UnhookNativeWndProc();
			base.OnHandleDestroyed(e);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual UIControl UIControl			
		{
			get
			{return m_elementCtrl;}
			// Assigning replaces the reference without touching the previous element; null leaves
			// the host without a root. A new root gets rounded-bounds clipping, this control as
			// its container and the host's Enabled state.
			set
			{
				m_elementCtrl = value;
				if (m_elementCtrl != null)
				{
					m_elementCtrl.SetFlags(ElementInternalFlags.ClipRoundedBounds, true);
					m_elementCtrl.SetContainer(this, null);
					if (m_elementCtrl.Enabled != this.Enabled)
						m_elementCtrl.Enabled = this.Enabled;

					// If the host already has keyboard focus, the new root becomes the focused
					// element at once.
					if (this.Focused)
						SetFocusedElement(m_elementCtrl);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoSize
		{
			get {return m_elementCtrl.AutoSize;}
			// Setting true pulls the host size from the element's current size; setting false
			// leaves the host size as it is.
			set 
			{
				m_elementCtrl.AutoSize = value;
				if (value && this.Size != m_elementCtrl.Size)
					this.Size = m_elementCtrl.Size;
			}
		}

		public Thickness Padding
		{
			get
			{
				// Without a root element the padding reads as Thickness.Empty.
				if (m_elementCtrl == null) 
					return Thickness.Empty;

				return m_elementCtrl.Padding;
			}
			set { m_elementCtrl.Padding = value; }
		}
		/// <summary>
		/// Follows the designer's ShouldSerialize/Reset convention: padding is written only when it
		/// is not Thickness.Empty.
		/// </summary>
		protected virtual bool ShouldSerializePadding()
		{
			return Padding != Thickness.Empty;
		}
		public void ResetPadding()
		{
			Padding = Thickness.Empty;
		}
		/// <summary>
		/// Left empty so the background erase does not paint over the area; all drawing, background
		/// included, happens in OnPaint through the element.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		internal Color ParentBackColor
		{
			// Walks up the ancestors and returns the first fully opaque BackColor. For example, a
			// parent with alpha 128 is skipped and its own parent is checked; white is returned
			// when none is opaque.
			get
			{
				for (Control parent = this.Parent; parent != null; parent = parent.Parent)
				{
					if (parent.BackColor.A == 255)
						return parent.BackColor;
				}
				return Color.White;
			}
		}

		/// <summary>
		/// Both OnPaint paths and UpdateBackBuffer draw through here; the root is drawn at the
		/// graphics origin, and subclasses can override this to add painting.
		/// </summary>
		protected internal virtual void OnBackBufferPaint(UIPaintEventArgs e)
		{
			m_elementCtrl.DrawElement(e, Point.Empty);
		}

		internal bool HasValidBackBuffer(Rectangle rect)
		{
			// True only when this control was the last to render into the shared buffer and the
			// area it rendered covers rect. For example, with a last update of (0,0,100,100),
			// (10,10,20,20) is valid and (90,90,20,20) is not.
			return m_lastBackBufferControl != null && m_lastBackBufferControl.IsAlive && m_lastBackBufferControl.Target == this && m_lastBackBufferUpdate.Contains(rect);
		}

		internal Graphics GetBackBufferGraphics(Renvaren.Drawing.VirtualBackBuffer backBuffer, Rectangle rect)
		{
			// Still the owner: the recorded area is replaced by rect, not merged with it, whenever
			// rect is not already inside. Otherwise ownership moves to this control, reusing the
			// WeakReference when it is alive, and the area becomes rect.
			if (m_lastBackBufferControl != null && m_lastBackBufferControl.IsAlive && m_lastBackBufferControl.Target == this)
			{
				if (!m_lastBackBufferUpdate.Contains(rect))
					m_lastBackBufferUpdate = rect;
			}
			else
			{
				if (m_lastBackBufferControl == null || !m_lastBackBufferControl.IsAlive)
					m_lastBackBufferControl = new WeakReference(this, false);
				else
					m_lastBackBufferControl.Target = this;
				m_lastBackBufferUpdate = rect;
			}
			return backBuffer.GetGraphics(this);
		}

		/// <summary>
		/// MouseGesture is one shared tracker for all instances; KeyTab is the wParam value
		/// NativeWndProc compares on WM_KEYDOWN.
		/// </summary>
		static UIElementControl()
		{
			m_lastBackBufferControl = null;
			m_lastBackBufferUpdate = Rectangle.Empty;
			MouseGesture = new Renvaren.UIElements.Internals.TouchScrollGesture(20);
			UIElementControl.KeyTab = new IntPtr(9);
		}

		/// <summary>
		/// Static because the buffer is shared by name; the weak reference lets a disposed owner be
		/// collected.
		/// </summary>
		static WeakReference m_lastBackBufferControl;
		static Rectangle m_lastBackBufferUpdate;

		/// <summary>
		/// Repaints only when the shared buffer exists and does not already hold r for this
		/// control; otherwise returns null. r is a by-value copy, so the caller's rectangle is not
		/// changed.
		/// </summary>
		internal Graphics UpdateInvalidBackBuffer(Rectangle r)
		{
			Renvaren.Drawing.VirtualBackBuffer backBuffer = Renvaren.Drawing.VirtualBackBufferManager.GetBackBuffer("BackBuffer");
			if (backBuffer != null && ! HasValidBackBuffer(r))
				return UpdateBackBuffer(backBuffer, ref r, null);
			return null;
		}

		/// <summary>
		/// Unlike UpdateInvalidBackBuffer, this repaints r even when the buffer already holds it.
		/// </summary>
		internal Graphics UpdateBackBuffer(Rectangle r)
		{
			Renvaren.Drawing.VirtualBackBuffer backBuffer = Renvaren.Drawing.VirtualBackBufferManager.GetBackBuffer("BackBuffer");
			if (backBuffer != null)
				return UpdateBackBuffer(backBuffer, ref r, null);
			return null;
		}

		internal void UpdateBackBuffer(UIElement element)
		{
			Renvaren.Drawing.VirtualBackBuffer backBuffer = Renvaren.Drawing.VirtualBackBufferManager.GetBackBuffer("BackBuffer");
			if (backBuffer != null)
			{
				// The element's bounds are taken in host coordinates, so only its area of the
				// buffer is redrawn.
				Rectangle rect = element.ElementToContainer();
				UpdateBackBuffer(backBuffer, ref rect, null);
			}
		}

		internal void ApplyAlpha(Graphics gx, Rectangle r, int alpha)
		{
			// Overlays r with black at the given alpha through the drawing library's
			// BlendRectangle.
			Renvaren.Drawing.GraphicsEx.BlendRectangle(gx, r, Renvaren.Drawing.ColorEx.FromColor(alpha, Color.Black));
		}

		/// <summary>
		/// Returns the graphics of the last pass, and clipRect comes back holding the area actually
		/// drawn; flushOutput is handed to the paint args unchanged.
		/// </summary>
		internal Graphics UpdateBackBuffer(Renvaren.Drawing.VirtualBackBuffer backBuffer, ref Rectangle clipRect, Graphics flushOutput)
		{
			Size size = this.Size;
			// Clips to the client area. For example, (80,10,50,20) on a 100x40 control becomes
			// (80,10,20,20); a rectangle fully outside becomes empty.
			clipRect.Intersect(new Rectangle(0, 0, size.Width, size.Height));
			// IsDrawing makes CanInvalidate and CanScroll false, so invalidations raised by
			// elements during the paint do not queue further paints.
			SetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled, true);
			Graphics gx = GetBackBufferGraphics(backBuffer, clipRect);
			UIPaintEventArgs e = UIPaintEventArgs.Create(gx, flushOutput);
			e.IntersectClip(clipRect);
			OnBackBufferPaint(e);
			
			// Painting can resize the host, for example an auto-sized element growing from 100x40
			// to 100x60. The whole new client area is then repainted once, so the buffer and the
			// caller's blit cover all of it.
			if (size != this.Size)
			{
				clipRect = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
				// The first pass's args are disposed before the second pass creates new ones.
				e.Dispose();
				gx = GetBackBufferGraphics(backBuffer, clipRect);
				e = UIPaintEventArgs.Create(gx, flushOutput);
				e.IntersectClip(clipRect);
				OnBackBufferPaint(e);
			}
			e.Dispose();
			SetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled, false);
			return gx;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// While paint-locked or layout-suspended nothing is drawn; the area is only refreshed
			// by a later invalidate.
			if (PaintLocked || IsLayoutSuspended) 
				return;

			Renvaren.Drawing.VirtualBackBuffer backBuffer = Renvaren.Drawing.VirtualBackBufferManager.GetBackBuffer("BackBuffer");
			// Without a shared buffer the element paints straight onto the screen graphics.
			if (backBuffer == null)
			{
				UIPaintEventArgs ue = UIPaintEventArgs.Create(e.Graphics, null);
				SetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled, true);

				OnBackBufferPaint(ue);

				SetFlags(ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled, false);
				ue.Dispose();
				return;
			}

			Rectangle clipRect = e.ClipRectangle;
			UpdateBackBuffer(backBuffer, ref clipRect, e.Graphics);

			// clipRect may have grown if the paint resized the control, so the copy covers
			// everything that was redrawn.
			Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, backBuffer.GetImage(this), clipRect.X, clipRect.Y, clipRect);
		}

		public void SetTheme(Renvaren.UIElements.Themes.UITheme theme)
		{
			// A null theme is ignored. Layout is suspended while the element applies the theme, so
			// the intermediate changes cause no paints, followed by one Invalidate.
			if (theme == null)
				return;
			if (m_elementCtrl != null)
			{
				m_bSuspendLayout++;
				m_elementCtrl.OnSetTheme(theme);
				m_bSuspendLayout--;
				Invalidate();
			}
		}

		/// <summary>
		/// Records whether the DPI scale has already been applied to this control.
		/// </summary>
		internal bool IsScaled
		{
			get { return (m_privateFlags & ControlInternalFlags.IsScaled) != 0; }
			set
			{
				if (value)
					m_privateFlags |= ControlInternalFlags.IsScaled;
				else
					m_privateFlags &= ~ControlInternalFlags.IsScaled;
			}
		}
		/// <summary>
		/// Scales obj only when this control already has IsScaled set and Constants.IsQVGA is
		/// false, and returns whether that branch ran. Elements get ScaleFactor, brushes get the
		/// per-axis DPI scales plus a design-mode flag, and other types are left alone but still
		/// return true.
		/// </summary>
		internal bool ScaleIfNotScaled(object obj)
		{
			if ((m_privateFlags & ControlInternalFlags.IsScaled) != 0 && !Constants.IsQVGA)
			{
				if (obj is UIElement)
					((UIElement)obj).Scale(Constants.ScaleFactor);
				else if (obj is UIBrush)
					((UIBrush)obj).Scale(Constants.X_DPIScale, Constants.Y_DPIScale, Site != null && Site.DesignMode);
				return true;
			}
			return false;
		}

		internal void ScaleControl()
		{
			// The IsScaled guard makes this one-time, so repeated calls do not compound scaling;
			// for example, a factor of 2 applied twice would give 4.
			if ((m_privateFlags & ControlInternalFlags.IsScaled) == 0 && !Constants.IsQVGA)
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
		/// The base scales bounds first. The element tree is then scaled under a paint lock so its
		/// intermediate layouts do not paint, and a unit factor skips it. IsScaled is set in every
		/// case.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
				if (m_elementCtrl != null)
				{
					if (factor.Width != 1 || factor.Height != 1)
				{
					PaintLocked = true;
					m_elementCtrl.Scale(factor);
					PaintLocked = false;
					m_elementCtrl.Invalidate();
				}
			}
			m_privateFlags |= ControlInternalFlags.IsScaled;
		}

		public Rectangle ElementBounds(UIElement element)
		{
			// A child element's bounds in host coordinates; a root element without a parent
			// returns its own Bounds.
			if (element.Parent != null)
				return element.ElementToContainer();
			return element.Bounds;
		}
		public Rectangle ElementContent(UIElement element)
		{
			if (element.Parent != null)
				return element.ContentToContainer();
			return element.ContentRectangle;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_elementCtrl != null)
			{
				Size oldSize = this.Size;
				// bSizeLocked stops re-entry: setting Size raises OnResize again, and the nested
				// call skips this block. That nested call reports the resize to the element, so
				// the outer call returns early. For example, an element auto-sized to 120x30 in a
				// host resized to 200x50 sets the host back to 120x30.
				if (!bSizeLocked && m_elementCtrl.AutoSize)
				{
					bSizeLocked = true;
					m_elementCtrl.ValidateBounds();
					Size newSize = m_elementCtrl.Size;
					if (oldSize != newSize)
					{
						this.Size = newSize;
						bSizeLocked = false;
						return;
					}
					else
						bSizeLocked = false;
				}
				// The value passed is the host's size as read after base.OnResize, not the size
				// before the resize.
				m_elementCtrl.OnContainerResized(oldSize);
			}
		}

		internal UIControl m_elementCtrl;
		internal bool bSizeLocked;
		/// <summary>
		/// Layout suspend depth shared by the constructor, SetTheme, the Suspend/Resume pair,
		/// ReadXml and Dispose.
		/// </summary>
		internal int m_bSuspendLayout;

		internal bool CanInvalidate
		{
			get
			{
				// False while drawing, while NoInvalidation is set, while layout is suspended or
				// while paint is locked.
				return ((m_privateFlags & (ControlInternalFlags.IsDrawing | ControlInternalFlags.NoInvalidation)) == 0) && m_bSuspendLayout <= 0 && m_paintLockCounter == 0;
			}
		}
			
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsLayoutSuspended
		{
			get	{return m_bSuspendLayout > 0;}
		}
		public void SuspendElementLayout()
		{
			// Only the outermost call suspends the base layout; nested calls just raise the
			// counter.
			if (m_bSuspendLayout == 0)
				base.SuspendLayout();
			m_bSuspendLayout++;
		}

		public void ResumeElementLayout(bool performLayout)
		{
			// The counter never goes below zero, but a call at zero still runs the resume branch
			// below.
			if (m_bSuspendLayout > 0)
				m_bSuspendLayout--;

			if (m_bSuspendLayout == 0)
			{
				// At depth zero the base layout resumes, the element runs its resumed step, an
				// AutoSize host adopts the element's size, and the control repaints.
				base.ResumeLayout (performLayout);
				// Without a parent, or without a root element, the element's layout-resumed step
				// and the AutoSize sync are skipped; only the Invalidate below runs.
				if (Parent != null && m_elementCtrl != null)
				{
					m_elementCtrl.OnLayoutResumed();
					if (m_elementCtrl.AutoSize && this.Size != m_elementCtrl.Size)
						this.Size = m_elementCtrl.Size;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// These hide Control's non-virtual SuspendLayout and ResumeLayout, so only calls made
		/// through this type reach the counter-based versions; calls through a Control reference
		/// reach the base.
		/// </summary>
		public void SuspendLayout()
		{
			SuspendElementLayout();
		}

		public void ResumeLayout()
		{
			ResumeElementLayout(false);
		}

		public void ResumeLayout(bool performLayout)
		{
			ResumeElementLayout(performLayout);
		}
		#region Mouse event handling

		internal event UITemplateActionEventHandler ElementActionEvent
		{
			// Lock-free add: combine with the current delegate and publish only if the field still
			// holds what was read, otherwise retry, so concurrent add and remove calls do not
			// overwrite each other.
			add 
			{ 
				UITemplateActionEventHandler handler = this.m_elementActionHandler;
				UITemplateActionEventHandler oldHandler;
				do
				{
					oldHandler = handler;
					UITemplateActionEventHandler newHandler = (UITemplateActionEventHandler)Delegate.Combine(oldHandler, value);
					handler = Interlocked.CompareExchange(ref this.m_elementActionHandler, newHandler, oldHandler);
				}while(handler != oldHandler);
			}
			remove 
			{ 
				UITemplateActionEventHandler handler = this.m_elementActionHandler;
				UITemplateActionEventHandler oldHandler;
				do
				{
					oldHandler = handler;
					UITemplateActionEventHandler newHandler = (UITemplateActionEventHandler)Delegate.Remove(oldHandler, value);
					handler = Interlocked.CompareExchange(ref this.m_elementActionHandler, newHandler, oldHandler);
				}while(handler != oldHandler);
			}
		}

		/// <summary>
		/// Static, so all instances share one pointer-movement history.
		/// </summary>
		internal static Renvaren.UIElements.Internals.TouchScrollGesture MouseGesture;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Each press starts with no tracked event and no pressed element.
			m_mouseEvent = null;
			m_mouseDownElement = null;
			MouseGesture.MouseDown(e.X, e.Y);
			SetFlags(ControlInternalFlags.MouseIsDown, true);
			SetFlags(ControlInternalFlags.TouchMoveTested, true);
			// With TouchScrollPostpone set or the control disabled, no event args are built, so
			// the press reaches no element and later moves and the release are not dispatched.
			if (!m_touchScrollPostpone && Enabled)
			{
				// Hit-testing starts from MouseTarget: the capture element if one is alive, else
				// the root.
				m_mouseEvent = new UIMouseEventArgs(MouseTarget, e);
				m_mouseDownElement = m_mouseEvent.m_element;
				if (m_mouseDownElement == null)
					m_mouseEvent = null;
				else if (m_mouseEvent != null && m_mouseEvent.m_element.ProcessMouseDown(m_mouseEvent))
				{
					if (m_mouseEvent != null)
						m_mouseDownElement = m_mouseEvent.m_element;
					SetFlags(ControlInternalFlags.TouchMoveTested, false);
				}
			}

			base.OnMouseDown(e);
			// While an auto-scroller is running, a 50 ms timer starts; it is disposed by its first
			// tick, by a move or by the release. A press held still therefore stops the scroll,
			// while a move cancels the timer.
			if (!Renvaren.UIElements.Internals.TouchScrollHelper.NoActiveScrollers)
			{
				if (m_mouseTimer == null)
					m_mouseTimer = new System.Windows.Forms.Timer();
				m_mouseTimer.Tick += OnMouseDownTimer;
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

		internal static UIScrollView GetScrollableParent(UIElement parent, UIMouseEventArgs e, GestureDirection gesture, int step)
		{
			// Checks the given element itself and then each ancestor, returning the first scroll
			// view that accepts the gesture. It stops with null at a UIBaseForm, which is itself a
			// scroll view.
			while (parent != null)
			{	
				if (parent is UIScrollView)
				{
					UIScrollView sv = (UIScrollView)parent;
					if (parent is UIBaseForm)
						return null;
					if (sv.GestureEnabled(e, gesture))
						return sv;
				}
				parent = parent.Parent;
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Any movement cancels the held-press timer before it can stop a scroll.
			if (m_mouseTimer != null)
			{
				m_mouseTimer.Dispose();
				m_mouseTimer = null;
			}
			if (m_mouseEvent != null)
			{
				MouseGesture.Add(e.X, e.Y, true);
				m_mouseEvent.Set(e);
				// Drag detection runs once per press, only when the element handled the press and
				// has not taken touch capture.
				if (!m_mouseEvent.TouchCapture && !HasFlags(ControlInternalFlags.TouchMoveTested))
				{
					GestureDirection gesture = MouseGesture.HasTouchMove;
					if (gesture != 0)
					{
						UIScrollView sv = null;
						SetFlags(ControlInternalFlags.TouchMoveTested, true);
						if (m_elementActionHandler != null)
						{
							// The handler can end the press by clearing m_mouseEvent, for example
							// through OnLostFocus, so the code returns when that happens.
							m_elementActionHandler(m_mouseDownElement, new UITemplateActionEventArgs(ElementAction.MouseDrag, m_mouseEvent));
							if (m_mouseEvent == null)
								return;
						}
						if ((sv = GetScrollableParent(m_mouseDownElement, m_mouseEvent, gesture, 0)) != null)
						{
							// The nearest scroll view that accepts the gesture takes over the
							// press and the pending click is cancelled; later moves go to it.
							if (sv != m_mouseDownElement)
								m_mouseEvent.SetNewActiveElement(sv, gesture);
							m_mouseEvent.m_element.OnMouseGestureStarted(m_mouseEvent, gesture);
							m_mouseEvent.ClickCanceled = true;
						}
					}
				}
				m_mouseEvent.m_element.OnMouseMove(m_mouseEvent);
			}
			base.OnMouseMove(e);
		}
		/// <summary>
		/// Runs once: the timer is disposed here and the scroll of the pressed element's nearest
		/// scrollable ancestor is stopped.
		/// </summary>
		private void OnMouseDownTimer(object sender, EventArgs e)
		{
			if (m_mouseTimer != null)
			{
				m_mouseTimer.Dispose();
				m_mouseTimer = null;
			}
			if (m_mouseEvent != null && m_mouseEvent.m_element != null)
			{
				UIScrollView sv = GetScrollableParent(m_mouseEvent.m_element, m_mouseEvent, GestureDirection.TouchMove, 0);
				if (sv != null && sv.m_autoScrolling != null)
					sv.m_autoScrolling.StopCurrentScroll();
			}
		}

		/// <summary>
		/// Closes the auto-scroll of the element and every scroll-view ancestor, and returns true
		/// only when none of them were scrolling. A tap on a moving list therefore stops the list
		/// instead of clicking.
		/// </summary>
		internal bool StopScroll(UIElement element)
		{
			bool res = true;
			while (element != null)
			{
				if (element is UIScrollView)
				{
					Renvaren.UIElements.Internals.TouchScrollHelper sv;
					if ((sv = ((UIScrollView)element).m_autoScrolling) != null)
					{
						sv.Close(false);
						res = false;
					}
				}
				element = element.Parent;
			}
			return res;
		}

		private System.Windows.Forms.Timer m_mouseTimer;

		protected override void OnMouseUp(MouseEventArgs e)
		{
			UIElement fe = null;
			MouseGesture.IsMouseDown = false;

			if (m_mouseTimer != null)
			{
				m_mouseTimer.Dispose();
				m_mouseTimer = null;
			}

			if (m_mouseEvent != null)
			{
				UIMouseEventArgs ev = m_mouseEvent;
				MouseGesture.Add(e.X, e.Y, false);
				// Cleared before dispatch, so handlers that run during the release see no active
				// press.
				m_mouseEvent = null;

				ev.Set(e);
				if (ev.UpEventCanceled == false)
				{
					fe = ev.m_element;
					if (fe != null)
					{
						// remove focus from container (it's passed to element)
						if (fe.IsFocusable)
							SetFocusedElement(fe);
						// fire "click" once
						if (ev.ClickCanceled == false && ev.MouseInElement(fe))
						{
							// validated before setting focus and before performing gestures
							// or clicks (also the old m_focusedElement must implement IValidation through 
							// UIControl class)
							bool ok = ((MouseGesture.HasTouchMove != 0) || StopScroll(fe));
							// A click needs a gesture or no running scroll, and then either of two
							// things. A focusable element must have actually become the focused
							// element, since SetFocusedElement can refuse. A non-focusable one
							// needs the previously focused UIControl, if any, to pass validation.
							if (ok)
							{
								ok = false;
								if (fe.IsFocusable)
								{
									if (m_focusedElement == fe)
										ok = true;
								}
								else
								{
									UIControl oldFocused = (m_focusedElement) as UIControl;
									if (oldFocused == null || oldFocused.DoValidation())
										ok = true;
								}
							}

							if (ok)
							{
								fe.OnClick(ev);
								if (m_elementActionHandler != null)
									m_elementActionHandler(fe, new UITemplateActionEventArgs(ElementAction.Click, ev));
							}
						}

						// A click handler may dispose the element, in which case the release is
						// not delivered to it.
						if (!fe.IsDisposed)
							fe.OnMouseUp(ev);
					}
				}
			}
			base.OnMouseUp(e);
			SetFlags(ControlInternalFlags.MouseIsDown, false);
		}

		internal void SetCapture(UIElement element)
		{
			// The element is held weakly. HasFlags records whether the window already had capture,
			// so ReleaseCapture does not take away capture it did not set, and the active press is
			// retargeted.
			UIElement mouseCapture = MouseCapture;
			if (element != mouseCapture)
			{
				m_captureElement = new WeakReference(element);
				SetFlags(ControlInternalFlags.HasCapture, base.Capture);
				if (m_mouseEvent != null)
					m_mouseEvent.Set(MouseTarget, false);
				if (!HasFlags(ControlInternalFlags.HasCapture)) 
					base.Capture = true;
			}
		}
		internal void ReleaseCapture(UIElement element)
		{
			// Only the current capture element can release it, and native capture is dropped only
			// if this control took it.
			UIElement mouseCapture = MouseCapture;
			if (element == mouseCapture)
			{
				m_captureElement = null;
				if (!HasFlags(ControlInternalFlags.HasCapture)) 
					base.Capture = false;
			}
		}
				
		private bool ContainerIsVisible
		{
			// False if this control or any ancestor is hidden.
			get 
			{
				Control parent = this;
				while (parent != null)
				{
					if (!parent.Visible)
						return false;
					parent = parent.Parent;
				}
				return true;
			}
		}

		internal bool CanScroll
		{
			get
			{
				// Scrolling is refused while drawing or before the first paint clears
				// ScrollDCDisabled, while paint-locked or layout-suspended, or when any container
				// is hidden.
				if ((m_privateFlags & (ControlInternalFlags.IsDrawing | ControlInternalFlags.ScrollDCDisabled)) != 0) 
					return false;
				if (m_paintLockCounter != 0 || m_bSuspendLayout != 0 || !ContainerIsVisible)
					return false;

				return true;
			}
		}

		internal UIElement MouseTarget
		{
			get
			{
				// Falls back to the root when there is no capture element or it has been
				// collected.
				if (m_captureElement == null || !m_captureElement.IsAlive)
					return m_elementCtrl;
				return (UIElement)m_captureElement.Target;
			}
		}
		internal UIElement MouseCapture
		{
			get
			{
				// Reported only while the window still holds native capture. A stale reference is
				// cleared once capture is lost or the element is collected.
				if (m_captureElement != null)
				{
					if (m_captureElement.IsAlive && this.Capture)
						return (UIElement)m_captureElement.Target;
					m_captureElement = null;
				}
				return null;
			}
		}

		private WeakReference m_captureElement;
		private UIElement m_mouseDownElement;
		internal UIMouseEventArgs m_mouseEvent;

		#endregion
		#region Key event handling 

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The KeyDown flag stays set until OnKeyUp. Base handlers run first, and if they mark
			// the key Handled the focused element never sees it.
			SetFlags(ControlInternalFlags.KeyDown, true);
			base.OnKeyDown(e);
			if (!e.Handled && m_focusedElement != null)
			{
				m_focusedElement.ProcessKeyDown(e);
				if (this.m_elementActionHandler != null)
					this.m_elementActionHandler(m_focusedElement, new UITemplateActionEventArgs(ElementAction.KeyDown, e));
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && m_focusedElement != null)
			{
				m_focusedElement.ProcessKeyPress(e);
				if (this.m_elementActionHandler != null)
					this.m_elementActionHandler(m_focusedElement, new UITemplateActionEventArgs(ElementAction.KeyPress, e));
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (!e.Handled && m_focusedElement != null)
			{
				m_focusedElement.ProcessKeyUp(e);
				if (this.m_elementActionHandler != null)
					this.m_elementActionHandler(m_focusedElement, new UITemplateActionEventArgs(ElementAction.KeyUp, e));
			}
			SetFlags(ControlInternalFlags.KeyDown, false);		
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			// The elements follow the control's own state, not a disabled parent's: Mono's
			// ShowDialog disables every other open form (Windows CE only the owner's window),
			// which would clear an option view's selection under the box it opened.
			if (m_elementCtrl != null && (Parent == null || Parent.Enabled))
				m_elementCtrl.Enabled = Enabled;
		}

		#endregion
		#region Focus event handling 

		protected override void OnGotFocus(EventArgs e)
		{
			// Returns focus to the element remembered by OnLostFocus if it still accepts focus.
			// Otherwise it lets a panel root choose a child, or focuses a focusable root.
			m_focused = true;
			if (m_focusedElement != null)
			{
				CancelEventArgs ce = new CancelEventArgs();
				m_focusedElement.OnGettingFocus(ce);
				if (!ce.Cancel && m_focusedElement.IsEnabledVisible)
				{
					m_focusedElement.OnGotFocus();
					if (this.m_gotElementFocusHandler != null)
						this.m_gotElementFocusHandler(m_focusedElement, EventArgs.Empty);
					base.OnGotFocus (e);
					return;
				}
				else
					m_focusedElement = null;
			}
			if (m_elementCtrl != null)
			{
				if (m_elementCtrl is UIPanel)
					m_elementCtrl.SelectNextControl(null, true, true, true, false, false);
				else if (m_elementCtrl.IsFocusable)
					m_elementCtrl.Focus();
			}
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			// A press in progress is ended by delivering OnMouseUp, so the element does not stay
			// pressed after focus leaves.
			if (m_mouseEvent != null)
			{
				m_mouseEvent.m_element.OnMouseUp(m_mouseEvent);
				this.SetFlags(ControlInternalFlags.MouseIsDown, false);
				m_mouseEvent = null;
				MouseGesture.IsMouseDown = false;
			}
			UIElement uie = m_focusedElement;
			// m_focused is still true here, so SetFocusedElement raises the lost-focus
			// notifications without calling base.Focus. The element is then put back so OnGotFocus
			// can restore it.
			SetFocusedElement(null);
			m_focusedElement = uie;
			m_focused = false;
			base.OnLostFocus (e);
		}

		UIElement m_focusedElement = null;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElement FocusedElement
		{
			get
			{
				// Null whenever the host lacks focus, even though the last element is remembered.
				if (!m_focused)
					return null;
				return m_focusedElement;
			}
		}

		public virtual void EnsureVisible(UIElement element)
		{
			// Only a panel root can scroll a child into view; the root itself is never passed on.
			if (element != null && m_elementCtrl != null && m_elementCtrl != element && m_elementCtrl is UIPanel)
				((UIPanel)m_elementCtrl).EnsureVisible(element);
		}

		public virtual void EnsureVisibleFocusedElement()
		{
			EnsureVisible(m_focusedElement);
		}

		internal void ElementAdded(UIElement e)
		{
		}

		internal void ElementRemoved(UIPanel parent, UIElement e)
		{
			// Acts when the removed element or any descendant of it has focus, moving focus to the
			// next control in the parent panel or clearing it. If the parent is already disposed,
			// the reference is dropped without notifications.
			if (parent != null && IsChildFocused(e))
			{
				// wait until it's unloaded (cf)
				if (parent.IsDisposed)
				{
					m_focusedElement = null;
					return;
				}

				if ((parent.SelectNextControl(null, true, true, true, false, true) == false))
					SetFocusedElement(null);
			}
		}

		private bool IsChildFocused(UIElement e)
		{
			// Recurses through nested panels' children.
			if (m_focusedElement == e)
				return true;

			UIPanel panel = e as UIPanel;
			if (panel != null)
				foreach (UIElement child in panel.Children)
					if (IsChildFocused(child))
						return true;

			return false;
		}

		/// <summary>
		/// Clears focus only when the given element holds it.
		/// </summary>
		internal void ResetFocus(UIElement element)
		{
			if (m_focusedElement == element)
				SetFocusedElement(null);
		}

		/// <summary>
		/// Uses the same lock-free accessor pattern as ElementActionEvent; raised by OnGotFocus and
		/// SetFocusedElement.
		/// </summary>
		public event EventHandler GotElementFocus
		{
			add 
			{ 
				EventHandler handler = m_gotElementFocusHandler;
				EventHandler oldHandler;
				do
				{
					oldHandler = handler;
					EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
					handler = Interlocked.CompareExchange(ref this.m_gotElementFocusHandler, newHandler, oldHandler);
				}while(handler != oldHandler);
			}
			remove 
			{ 
				EventHandler handler = m_gotElementFocusHandler;
				EventHandler oldHandler;
				do
				{
					oldHandler = handler;
					EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
					handler = Interlocked.CompareExchange(ref this.m_gotElementFocusHandler, newHandler, oldHandler);
				}while(handler != oldHandler);
			}

		}
		/// <summary>
		/// Raised only from SetFocusedElement, for the element that loses focus.
		/// </summary>
		public event EventHandler LostElementFocus
		{
			add 
			{ 
				EventHandler handler = m_lostElementFocusHandler;
				EventHandler oldHandler;
				do
				{
					oldHandler = handler;
					EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
					handler = Interlocked.CompareExchange(ref this.m_lostElementFocusHandler, newHandler, oldHandler);
				}while(handler != oldHandler);
			}
			remove 
			{ 
				EventHandler handler = m_lostElementFocusHandler;
				EventHandler oldHandler;
				do
				{
					oldHandler = handler;
					EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
					handler = Interlocked.CompareExchange(ref this.m_lostElementFocusHandler, newHandler, oldHandler);
				}while(handler != oldHandler);
			}
		}

		internal bool SetFocusedElement(UIElement element)
		{
			// Does nothing in the designer.
			if (Site != null && Site.DesignMode)
				return false;

			// For the same element it returns true when the host has focus; otherwise it focuses
			// the host, and OnGotFocus delivers focus to the element.
			if (m_focusedElement == element)
				return m_focused || base.Focus();
			// A non-null element must be enabled, visible and focusable, and must not cancel
			// OnGettingFocus; null passes straight through.
			if (element != null && (!element.IsEnabledVisible || !element.IsFocusable))
				return false;
			if (element != null)
			{
				CancelEventArgs ce = new CancelEventArgs();
				element.OnGettingFocus(ce);
				if (ce.Cancel)
					return false;
			}
			UIElement oldFocused = m_focusedElement;
			m_focusedElement = element;
			// The old element loses focus before the new one gains it. If the host is unfocused,
			// base.Focus is called and OnGotFocus notifies the new element.
			if (oldFocused != null)
			{
				oldFocused.OnLostFocus();
				if (m_lostElementFocusHandler != null)
					m_lostElementFocusHandler(oldFocused, EventArgs.Empty);
			}
			if (m_focused)
			{
				if (m_focusedElement != null)
				{
					m_focusedElement.OnGotFocus();
					if (m_gotElementFocusHandler != null)
						m_gotElementFocusHandler(m_focusedElement, EventArgs.Empty);
					return true;
				}
				// The host has focus but the new element is null.
				return false;
			}
			return base.Focus();
		}

		#endregion
		#region Native WndProc hook

		private void HookNativeWndProc()
		{
			// The delegate is kept alive through a GCHandle so the collector cannot reclaim it
			// while native code holds its pointer; it is pinned under Windows CE. The previous
			// procedure is saved for forwarding and restoring.
			Renvaren.UIElements.Internals.NativeMethods.WndProcDelegate d = new Renvaren.UIElements.Internals.NativeMethods.WndProcDelegate(NativeWndProc);
			IntPtr ptr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(d);
			this._NativeWndProcHandle = GCHandle.Alloc(d, Renvaren.UIElements.Internals.NativeMethods.UnderCE ? System.Runtime.InteropServices.GCHandleType.Pinned : System.Runtime.InteropServices.GCHandleType.Normal);
			this._OldWndProc = Renvaren.UIElements.Internals.NativeMethods.SetWindowLong(base.Handle, Renvaren.UIElements.Internals.NativeMethods.GWL.WNDPROC, ptr);
		}

		private void UnhookNativeWndProc()
		{
			// Only acts when hooked. Free clears IsAllocated, so a second call, for example from
			// Dispose after OnHandleDestroyed, does nothing.
			if (this._NativeWndProcHandle.IsAllocated)
			{
				if (base.Handle != IntPtr.Zero)
					Renvaren.UIElements.Internals.NativeMethods.SetWindowLong(base.Handle, Renvaren.UIElements.Internals.NativeMethods.GWL.WNDPROC, this._OldWndProc);
				this._NativeWndProcHandle.Free();
			}
		}

		static IntPtr KeyTab;

		private IntPtr NativeWndProc(IntPtr hWnd, Renvaren.UIElements.Internals.NativeMethods.WM msg, IntPtr wParam, IntPtr lParam)
		{
			try
			{
				switch (msg)
				{
					case Renvaren.UIElements.Internals.NativeMethods.WM.WM_KEYDOWN:
						// Tab moves focus within the focused element's parent, forward unless
						// Shift is held. The message is swallowed only when that selection
						// succeeds; without a focused element the root picks one and the message
						// continues.
						if (wParam == KeyTab)
						{
							if (m_focusedElement != null && m_focusedElement.Parent != null)
							{
								if (m_focusedElement.Parent.SelectNextControl(m_focusedElement, !Renvaren.UIElements.Internals.NativeMethods.ShiftState, true, true, true, false))
									return IntPtr.Zero;
							}
							else if (this.Focused && m_elementCtrl != null)
								m_elementCtrl.SelectNextControl(null, !Renvaren.UIElements.Internals.NativeMethods.ShiftState, true, true, false, true);
						}
						// A window with no WinForms parent but a native parent does not get these
						// key events through normal routing, so they are raised here and the
						// message is swallowed.
						if (Parent == null && Renvaren.UIElements.Internals.NativeMethods.GetParent(hWnd) != IntPtr.Zero)
						{
							KeyEventArgs e = new KeyEventArgs((Keys)(int) wParam);
							OnKeyDown(e);
							return IntPtr.Zero;
						}
						break;
					case Renvaren.UIElements.Internals.NativeMethods.WM.WM_KEYUP:
						if (Parent == null && Renvaren.UIElements.Internals.NativeMethods.GetParent(hWnd) != IntPtr.Zero)
						{
							KeyEventArgs e = new KeyEventArgs((Keys)(int)wParam);
							OnKeyUp(e);
							return IntPtr.Zero;
						}
						break;
					case Renvaren.UIElements.Internals.NativeMethods.WM.WM_CHAR:
						if (Parent == null && Renvaren.UIElements.Internals.NativeMethods.GetParent(hWnd) != IntPtr.Zero)
						{
							KeyPressEventArgs e = new KeyPressEventArgs((char)(int)wParam);
							OnKeyPress(e);
							return IntPtr.Zero;
						}
						break;
					case Renvaren.UIElements.Internals.NativeMethods.WM.WM_SETFOCUS:
						// The direction comes from the pending key, and the first or last child in
						// tab order becomes the focused element. Keys above F12 up to F24 are
						// replaced by a CheckKeyState look-up over the arrow and Tab keys.
						if (m_elementCtrl is UIPanel)
						{
							bool? forward = null;
							Keys key = Renvaren.UIElements.Internals.NativeMethods.PeekKeyMsg(Handle);
							if (key > Keys.F12 && key <= Keys.F24)
								key = Renvaren.UIElements.Internals.NativeMethods.CheckKeyState(Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Tab);
							switch (key)
							{
								case Keys.Right:
								case Keys.Down:
									forward = true;
									break;
								case Keys.Left:
								case Keys.Up:
									forward = false;
									break;
								case Keys.Tab:
									forward = !Renvaren.UIElements.Internals.NativeMethods.ShiftState;
									break;
							}
							if (forward.HasValue)
								this.m_focusedElement = (m_elementCtrl as UIPanel).Children.GetNextByTabIndex(null, forward.Value, true, true);
						}
						break;
				}
				// All other messages, and those not swallowed above, go to the original window
				// procedure.
				return Renvaren.UIElements.Internals.NativeMethods.CallWindowProc(_OldWndProc, hWnd, msg, wParam, lParam);
			}
			catch (Exception ex)
			{
				// Exceptions are kept from unwinding into native code: under Windows CE they are
				// re-raised later on the UI thread and zero is returned, elsewhere they are
				// rethrown.
				if (Renvaren.UIElements.Internals.NativeMethods.UnderCE)
					BeginInvoke(new Action<Exception>(ThrowUnhandledException), new object[] { ex });
				else
					throw ex;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Runs from the message loop through BeginInvoke, so the exception surfaces as an ordinary
		/// unhandled UI exception.
		/// </summary>
		private void ThrowUnhandledException(Exception ex)
		{
			throw ex;
		}
		#endregion

		int m_paintLockCounter = 0;

		/// <summary>
		/// A counter, not a flag: true increments and false decrements, so nested locks work. For
		/// example, two true calls and one false call still leave painting locked.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PaintLocked
		{
			get { return m_paintLockCounter != 0; }
			set
			{
				if (value)
					m_paintLockCounter++;
				else
					m_paintLockCounter--;
			}
		}

		//Appearance properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush NormalBackground
		{
			// These appearance properties forward to the root element. Without one, getters return
			// fixed defaults (null, Tile, 1, Transparent, 0, All, MiddleLeft) and setters do
			// nothing.
			get
			{
				if (m_elementCtrl == null) 
					return null;

				return m_elementCtrl.NormalBackground;
			}
		}
		/// <summary>
		/// Brushes are serialized only when present and not empty.
		/// </summary>
		protected virtual bool ShouldSerializeNormalBackground()
		{
			return NormalBackground != null && !NormalBackground.IsEmpty;
		}
		public virtual void ResetNormalBackground()
		{
			if (m_elementCtrl != null)
				m_elementCtrl.ResetNormalBackground();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush DisabledBackground
		{
			get
			{
				if (m_elementCtrl == null) 
					return null;

				return m_elementCtrl.DisabledBackground;
			}
		}
		protected virtual bool ShouldSerializeDisabledBackground()
		{
			return DisabledBackground != null && !DisabledBackground.IsEmpty;
		}
		public virtual void ResetDisabledBackground()
		{
			if (m_elementCtrl != null)
				m_elementCtrl.ResetDisabledBackground();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush FocusedBackground
		{
			get
			{
				if (m_elementCtrl == null) 
					return null;

				return m_elementCtrl.FocusedBackground;
			}
		}
		protected virtual bool ShouldSerializeFocusedBackground()
		{
			return FocusedBackground != null && !FocusedBackground.IsEmpty;
		}
		public virtual void ResetFocusedBackground()
		{
			if (m_elementCtrl != null)
				m_elementCtrl.ResetFocusedBackground();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIText DisabledText
		{
			get
			{
				if (m_elementCtrl == null) 
					return null;

				return m_elementCtrl.DisabledText;
			}
		}
		protected virtual bool ShouldSerializeDisabledText()
		{
			return DisabledText != null && !DisabledText.IsEmpty;
		}
		public virtual void ResetDisabledText()
		{
			if (m_elementCtrl != null)
				m_elementCtrl.ResetDisabledText();
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIText FocusedText
		{
			get
			{
				if (m_elementCtrl == null) 
					return null;

				return m_elementCtrl.FocusedText;
			}
		}
		protected virtual bool ShouldSerializeFocusedText()
		{
			return FocusedText != null && !FocusedText.IsEmpty;
		}
		public virtual void ResetFocusedText()
		{
			if (m_elementCtrl != null)
				m_elementCtrl.ResetFocusedText();
		}
		
		public override Color BackColor
		{
			get
			{
				// Without a root the theme's window colour is returned. base.BackColor is never
				// written by this property.
				if (m_elementCtrl == null)
					return Renvaren.UIElements.Themes.UIThemeManager.ThemeStyle.Window;
				return m_elementCtrl.BackColor;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.BackColor = value;
			}
		}
		public Renvaren.Drawing.GradientColor BackgroundGradient
		{
			get
			{
				if (m_elementCtrl == null)
					return null;
				return m_elementCtrl.BackgroundGradient;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.BackgroundGradient = value;
			}
		}
		protected virtual bool ShouldSerializeBackgroundGradient()
		{
			return BackgroundGradient != null && BackgroundGradient.CanDraw;
		}
		public virtual void ResetBackgroundGradient()
		{
			this.BackgroundGradient = null;
		}
		public System.Drawing.Image BackgroundImage
		{
			get
			{
				if (m_elementCtrl == null)
					return null;
				return m_elementCtrl.BackgroundImage;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.BackgroundImage = value;
			}
		}
		protected virtual bool ShouldSerializeBackgroundImage()
		{
			return (this.BackgroundImage != null);
		}
		public virtual void ResetBackgroundImage()
		{
			this.BackgroundImage = null;
		}
		public ImageLayout BackgroundImageLayout
		{
			get
			{
				if (m_elementCtrl == null)
					return ImageLayout.Tile;
				return m_elementCtrl.BackgroundImageLayout;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.BackgroundImageLayout = value;
			}
		}
		protected virtual bool ShouldSerializeBackgroundImageLayout()
		{
			return BackgroundImageLayout != ImageLayout.Tile;
		}
		public virtual void ResetBackgroundImageLayout()
		{
			this.BackgroundImageLayout = ImageLayout.Tile;
		}

		public ImageBrushProperties BackgroundImageProperties
		{
			get
			{
				if (m_elementCtrl == null)
					return ImageBrushProperties.Empty;
				return m_elementCtrl.BackgroundImageProperties;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.BackgroundImageProperties = value;
			}
		}
		protected virtual bool ShouldSerializeBackgroundImageProperties()
		{
			return !BackgroundImageProperties.IsEmpty;
		}
		public virtual void ResetBackgroundImageProperties()
		{
			this.BackgroundImageProperties = ImageBrushProperties.Empty;
		}

		public int BorderThickness
		{
			get
			{
				if (m_elementCtrl == null)
					return 1;
				return m_elementCtrl.BorderThickness;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.BorderThickness = value;
			}
		}
		public Color BorderColor
		{
			get
			{
				if (m_elementCtrl == null)
					return Color.Transparent;
				return m_elementCtrl.BorderColor;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.BorderColor = value;
			}
		}
		public int RoundedCornerRadius
		{
			get
			{
				if (m_elementCtrl == null)
					return 0;
				return m_elementCtrl.RoundedCornerRadius;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.RoundedCornerRadius = value;
			}
		}
		public Renvaren.Drawing.RoundedCornerStyles RoundedCornerStyles
		{
			get
			{
				if (m_elementCtrl == null)
					return Renvaren.Drawing.RoundedCornerStyles.All;
				return m_elementCtrl.RoundedCornerStyles;
			}
			set
			{
				if (m_elementCtrl != null)
					m_elementCtrl.RoundedCornerStyles = value;
			}
		}
		protected virtual bool ShouldSerializeRoundedCornerStyles()
		{
			return RoundedCornerStyles != Renvaren.Drawing.RoundedCornerStyles.All;
		}
		public virtual void ResetRoundedCornerStyles()
		{
			this.RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All;
		}

		public override Color ForeColor
		{
			get
			{
				// Prefers the element's own colour; otherwise the base, possibly inherited,
				// colour.
				if (m_elementCtrl == null || !m_elementCtrl.HasOwnForeColor)
					return base.ForeColor;
				return m_elementCtrl.ForeColor;
			}
			set
			{
				// Compared with the effective colour. The cached brush is dropped so ForeBrush
				// rebuilds it with the new colour.
				if (ForeColor != value)
				{
					base.ForeColor = value;
					if (m_foreBrush != null)
					{ 
						m_foreBrush.Dispose();
						m_foreBrush = null;
					}
					if (m_elementCtrl != null)
						m_elementCtrl.ForeColor = value;
					else
						base.ForeColor = value;
				}
			}
		}

		public Renvaren.Drawing.Alignment TextAlignment
		{
			get
			{
				if (m_elementCtrl == null)
					return Renvaren.Drawing.Alignment.MiddleLeft;
				return m_elementCtrl.TextAlignment;
			}
			set
			{
				if (TextAlignment != value && m_elementCtrl != null)
					m_elementCtrl.TextAlignment = value;
			}
		}

		/// <summary>
		/// Cached on first read from the current theme and kept afterwards.
		/// </summary>
		private Font m_defaultFont;

		public override Font Font
		{
			get
			{
				if (m_elementCtrl == null || !m_elementCtrl.HasOwnFont)
					return m_defaultFont ?? (m_defaultFont = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultFonts.Control);
				return m_elementCtrl.Font;
			}
			set
			{
				// Compared with EqualFonts. The change is applied under a paint lock and followed
				// by one Invalidate.
				if (!Renvaren.UIElements.UIControl.EqualFonts(Font, value))
				{
					PaintLocked = true;
					if (m_elementCtrl != null)
						m_elementCtrl.Font = value;
					else
						m_defaultFont = value;
					PaintLocked = false;
					Invalidate();
				}
			}
		}

		private Brush m_foreBrush;
		internal Brush ForeBrush
		{
			// Created lazily. It stays null for a transparent or empty colour, is dropped by the
			// ForeColor setter and is disposed in Dispose.
			get
			{
				if (m_foreBrush == null)
				{
					Color color = this.ForeColor;
					if (color != Color.Transparent && !color.IsEmpty)
						m_foreBrush = new SolidBrush(color);
				}
				return m_foreBrush;
			}
		}

		/// <summary>
		/// While set, the Text getter reads base.Text instead of the element. Every read of Text
		/// also clears it, so a set flag is consumed by the first read.
		/// </summary>
		private bool m_onSetText;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public override string Text
		{
			get
			{
				string s = (!m_onSetText && m_elementCtrl != null) ? m_elementCtrl.Text : base.Text;
				m_onSetText = false;
				return s;
			}
			set
			{
				m_onSetText = true;
				if (m_elementCtrl != null)
					m_elementCtrl.Text = value;
				base.Text = value;
				m_onSetText = false;
			}
		}
		private void OnUIControlTextChanged(object sender, EventArgs e)
		{
			// Mirrors the element's text into base.Text whenever the element raises TextChanged.
			m_onSetText = true;
			if (m_elementCtrl != null)
				base.Text = m_elementCtrl.Text;
			m_onSetText = false;
		}

		private bool m_touchScrollPostpone;

		/// <summary>
		/// When true, presses are still recorded by the gesture tracker but are not dispatched to
		/// any element.
		/// </summary>
		public bool TouchScrollPostpone
		{
			get
			{return m_touchScrollPostpone;}
			set
			{m_touchScrollPostpone = value;}
		}

		public void WriteXml(UIWriter writer, string name)
		{
			// Nothing is written without a root element, and the name argument is replaced by the
			// control's Name.
			if (m_elementCtrl == null)
				return;
			string className = this.GetType().ToString();
			name = this.Name;
			writer.WriteStartElement("ElementControl");
			if (className.StartsWith("Renvaren.UIElements."))
				className = className.Substring(17);
			writer.WriteAttributeString("Type", className);
			if (!string.IsNullOrEmpty(name))
				writer.WriteAttributeString("Name", name);
			writer.WriteAttributeString("X", this.Location.X.ToString());
			writer.WriteAttributeString("Y", this.Location.Y.ToString());
			writer.WriteAttributeString("Width", this.Size.Width.ToString());
			writer.WriteAttributeString("Height", this.Size.Height.ToString());
			writer.WriteAttributeString("Dock", this.Dock.ToString());
			// The root element is written as a child named "Element", which ReadXml looks for.
			m_elementCtrl.WriteXml(writer, "Element");
			writer.WriteEndElement();
		}

		public void ReadXml(UIReader reader)
		{
			try
			{
				// Layout stays suspended until bounds are applied, so the element is attached
				// before any resize logic runs; each "Element" child replaces the previous root.
				this.SuspendElementLayout();

				Rectangle bounds = Rectangle.Empty;
				DockStyle dock = (DockStyle)reader.AttributeToEnum(typeof(DockStyle), "Dock", DockStyle.None);
				bounds.X = reader.AttributeToInt("X");
				bounds.Y = reader.AttributeToInt("Y");
				bounds.Width = reader.AttributeToInt("Width");
				bounds.Height = reader.AttributeToInt("Height");
				this.Name = reader["Name"];
				if (!reader.IsEmptyElement)
				{
					while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.EndElement)
					{
						if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "Element")
						{
							UIControl uic = reader.CreateObject(reader["Type"]) as UIControl;
							if (uic != null)
							{
								this.UIControl = uic;
								this.UIControl.ReadXml(reader);
							}
						}
					}
				}
				// Dock, location and size are applied after the element is attached, so AutoSize
				// and OnResize see it.
				this.Dock = dock;
				Location = bounds.Location;
				Size = bounds.Size;
				this.ResumeElementLayout(false);
			}
			catch (Exception e)
			{
				// Keeps the suspend counter balanced on failure before rethrowing.
				this.ResumeElementLayout(false);
				throw e;
			}
		}

		internal bool HasFlags(ControlInternalFlags flag)
		{
			// A mask counts as set only when all its bits are set.
			return (m_privateFlags & flag) == flag;
		}
		internal bool SetFlags(ControlInternalFlags flag, bool bSet)
		{
			// Returns whether anything changed. For example, with only ScrollDCDisabled set,
			// setting IsDrawing|ScrollDCDisabled to true adds IsDrawing and returns true; setting
			// both to false afterwards clears both.
			bool set = (m_privateFlags & flag) == flag;
			if (set != bSet)
			{
				if (bSet)
					m_privateFlags |= flag;
				else
					m_privateFlags &= ~flag;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tracks host focus between OnGotFocus and OnLostFocus; SetFocusedElement and
		/// FocusedElement read it.
		/// </summary>
		private bool m_focused;

		private EventHandler m_gotElementFocusHandler;
		private EventHandler m_lostElementFocusHandler;
		private UITemplateActionEventHandler m_elementActionHandler;

		private GCHandle _NativeWndProcHandle;
		private IntPtr _OldWndProc;

		private bool m_bBindingContextChanging = false;
		protected override void OnBindingContextChanged(EventArgs e)
		{
			// Re-entrancy guard: notifying the element can raise this event again on the host, and
			// the nested call is ignored.
			if (!m_bBindingContextChanging)
			{
				m_bBindingContextChanging = true;
				BindingContext context = this.BindingContext;
				if (m_elementCtrl != null)
					m_elementCtrl.OnParentBindingContextChanged(EventArgs.Empty);

				base.OnBindingContextChanged(e);
				m_bBindingContextChanging = false;
			}
		}
	}
}

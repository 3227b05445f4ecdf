/*
 * Shows a Windows Forms control as a floating popup by moving it into a native "static" window
 * that is created on the first Show, using the cached _Bounds. The native window's procedure is
 * replaced by NativeWndProc, which hides the popup and raises Deactivated when it loses
 * activation, gets a cancel-mode message or loses mouse capture. Bounds, Location and Size update
 * the cached rectangle and, once the window exists, move it with SetWindowPos. If the window
 * cannot be created, the control is placed on the owner's form and closes when it loses focus.
 * Dispose(true) disposes the child, destroys the window and frees the delegate handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using WPOINT = System.Drawing.Point;
using WSIZE = System.Drawing.Size;

namespace Renvaren.UIElements.Internals
{
	internal class PopupWindow : IDisposable
	{
		IntPtr _hWnd = IntPtr.Zero;
		IntPtr _hOwnerWnd = IntPtr.Zero;
		bool _Visible;
		Rectangle _Bounds;
		Control _ChildCtrl;
        /// <summary>
        /// Keeps the delegate given to native code alive so the garbage collector cannot collect it
        /// while the window still calls it; it is freed only in Dispose(true).
        /// </summary>
        GCHandle _WndProcHandle;
		delegate IntPtr WndProcDelegate(IntPtr hWnd, NativeMethods.WM msg, IntPtr wParam, IntPtr lParam);
		/// <summary>
		/// The window procedure that SetWindowLong replaced; NativeWndProc passes every message on
		/// to it.
		/// </summary>
		IntPtr _OldWndProc;


		public PopupWindow(Control ctrl, Control ownerCtrl)
		{
			SetChildCtrl(ctrl, ownerCtrl);
		}

		/// <summary>
		/// On the finalizer path only the fields are cleared; the child, the native window and the
		/// GCHandle are released only by Dispose(true).
		/// </summary>
		~PopupWindow()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_ChildCtrl != null)
				{
					_ChildCtrl.Dispose();
				}
				if (_hWnd != IntPtr.Zero)
				{
					NativeMethods.DestroyWindow(_hWnd);
				}
				if (_WndProcHandle.IsAllocated)
				{
					_WndProcHandle.Free();
				}
			}
			_ChildCtrl = null;
			_hWnd = IntPtr.Zero;
		}

		public IntPtr Handle
		{
			get
			{
				return _hWnd;
			}
		}

		public Control ChildCtrl
		{
			get
			{
				return _ChildCtrl;
			}
		}

		/// <summary>
		/// Passing the current control returns at once, so it is not disposed. Any other control
		/// replaces the old one, which is disposed, so the popup owns its child. The owner's
		/// top-level window handle is stored for the next window creation and for the WM_ACTIVATE
		/// check. If the window already exists, the new control is moved into it at once.
		/// </summary>
		public void SetChildCtrl(Control ctrl, Control ownerCtrl)
		{
			if (ctrl == _ChildCtrl)
			{
				return;
			}
			if (_ChildCtrl != null)
			{
				_ChildCtrl.Dispose();
			}
			_ChildCtrl = ctrl;
			_ChildCtrl.BindingContext = new BindingContext();
			_hOwnerWnd = (ownerCtrl != null && ownerCtrl.TopLevelControl != null) ? ownerCtrl.TopLevelControl.Handle : IntPtr.Zero;
			if (_hWnd != IntPtr.Zero)
			{
				NativeMethods.SetParent(_ChildCtrl.Handle, _hWnd);
			}
		}

		
		public Rectangle Bounds
		{
			get
			{
				return _Bounds;
			}
			set
			{
				if (value != _Bounds)
				{
					Rectangle bounds = value;
					if (_hWnd != IntPtr.Zero)
					{
						// Try not to repaint the popup menu when scrolling the ListBox (resizing causes a delay on WM6, at least with ClearType enabled)
                        NativeMethods.SetWindowPosFlags flags = (NativeMethods.SetWindowPosFlags)
                            ((_Bounds.Size == bounds.Size ? NativeMethods.SetWindowPosFlags.SWP_NOSIZE : 0) |
                            (_Bounds.Location == bounds.Location ? NativeMethods.SetWindowPosFlags.SWP_NOMOVE : 0));
                        NativeMethods.SetWindowPos(_hWnd, NativeMethods.HWND_TOP, bounds.X, bounds.Y, bounds.Width, bounds.Height, flags);
					}
					_Bounds = bounds;
				}
			}
		}

		public Point Location
		{
			get
			{
				return _Bounds.Location;
			}
			set
			{
				if (value != this.Location)
				{
					Point point = value;
					if (_hWnd != IntPtr.Zero)
					{
                        // SWP_NOZORDER keeps the current stacking order, while the Bounds setter
                        // also brings the window to the top.
                        NativeMethods.SetWindowPos(_hWnd, NativeMethods.HWND_TOP, point.X, point.Y, 0, 0,
                            NativeMethods.SetWindowPosFlags.SWP_NOSIZE | NativeMethods.SetWindowPosFlags.SWP_NOZORDER);
					}
					_Bounds.X = point.X;
					_Bounds.Y = point.Y;
				}
			}
		}

		public Size Size
		{
			get
			{
				return _Bounds.Size;
			}
			set
			{
				if (value != this.Size)
				{
					Size size = value;
					if (_hWnd != IntPtr.Zero)
					{
                        NativeMethods.SetWindowPos(_hWnd, NativeMethods.HWND_TOP, 0, 0, size.Width, size.Height,
                             NativeMethods.SetWindowPosFlags.SWP_NOMOVE | NativeMethods.SetWindowPosFlags.SWP_NOZORDER);
					}
					_Bounds.Width = size.Width;
					_Bounds.Height = size.Height;
				}
			}
		}

		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				if (value != _Visible)
				{
					if (value)
					{
						this.Show();
					}
					else
					{
						this.Hide();
					}
				}
			}
		}

		public void Show()
		{
			if (_hWnd == IntPtr.Zero)
			{
                NativeMethods.WndStyle style = NativeMethods.WndStyle.WS_CLIPSIBLINGS | NativeMethods.WndStyle.WS_CLIPCHILDREN;
                style |= _hOwnerWnd != IntPtr.Zero ? NativeMethods.WndStyle.WS_CHILD : NativeMethods.WndStyle.WS_POPUP;
                
				NativeMethods.ExtWndStyle estyle = NativeMethods.ExtWndStyle.WS_EX_TOPMOST | NativeMethods.ExtWndStyle.WS_EX_TOOLWINDOW;
                
                if (NativeMethods.UnderCE)
                {
                    estyle |= NativeMethods.ExtWndStyle.WS_EX_ABOVESTARTUP;
                }

				// The owner is also the window's first parent, so the window is created as
				// WS_CHILD whenever an owner exists.
				IntPtr hParentWnd = _hOwnerWnd;
                _hWnd = NativeMethods.CreateWindowEx(estyle, "static", string.Empty, style, _Bounds.X, _Bounds.Y, _Bounds.Width, _Bounds.Height, 
									hParentWnd, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);

                if (_hWnd != IntPtr.Zero)
                {
                    // First the child goes into the popup, then the popup is given the desktop as
                    // parent, so it is detached from the owner after creation.
                    NativeMethods.SetParent(_ChildCtrl.Handle, _hWnd);
                    NativeMethods.SetParent(_hWnd, IntPtr.Zero);
                    _ChildCtrl.Show();
                    _Visible = true;

                    WndProcDelegate d = new WndProcDelegate(this.NativeWndProc);
                    IntPtr pdelegate = Marshal.GetFunctionPointerForDelegate(d);
                    // The handle is pinned under CE and normal elsewhere.
                    _WndProcHandle = GCHandle.Alloc(d, NativeMethods.UnderCE ? GCHandleType.Pinned : GCHandleType.Normal); // win32 callback issue  http://support.microsoft.com/kb/822067

                    // The new procedure is installed before ShowPopup, so messages sent while the
                    // window is shown already go through NativeWndProc.
                    _OldWndProc = NativeMethods.SetWindowLong(_hWnd, NativeMethods.GWL.WNDPROC, pdelegate);
                    NativeMethods.ShowPopup(_hWnd, true);                    
                }
                else
                {
                    // Creation failed: the next Show retries creation. Where the runtime's own
                    // controls have no native window (Mono), the control is shown on the owner's
                    // form instead, above its other controls.
                    Control owner = Control.FromHandle(_hOwnerWnd);
                    _Visible = owner != null;
                    if (_Visible)
                    {
                        owner.Controls.Add(_ChildCtrl);
                        _ChildCtrl.Bounds = new Rectangle(owner.PointToClient(_Bounds.Location), _Bounds.Size);
                        _ChildCtrl.BringToFront();
                        _ChildCtrl.Show();
                        // A tap elsewhere takes the focus away and closes it, as losing
                        // activation closes the native window.
                        _ChildCtrl.LostFocus -= ChildLostFocus;
                        _ChildCtrl.LostFocus += ChildLostFocus;
                        _ChildCtrl.Focus();
                    }
                }
			}
			else
			{
				// The window already exists, so showing it again does not create it a second time
				// or re-install the window procedure.
				if (!this.Visible)
				{
					_Visible = true;
                    if (_ChildCtrl != null)
					{
                        _ChildCtrl.Show();
					}
					if (_hWnd != IntPtr.Zero)
					{
						NativeMethods.ShowPopup(_hWnd, false);
					}
				}
			}
		}

		public void Hide()
		{
			if (_Visible)
			{
				// _Visible is cleared before hiding, so any activation or capture message sent
				// during hiding fails the _Visible checks in NativeWndProc and does not call
				// Deactivate again.
				_Visible = false;
				if (_hWnd != IntPtr.Zero)
				{
					NativeMethods.ShowWindow(_hWnd, NativeMethods.ShowWindowFlags.SW_HIDE);
				}
				if (_ChildCtrl != null)
				{
					_ChildCtrl.Hide();
				}
			}
		}

		public void Focus()
		{
			if (_ChildCtrl != null)
			{
				NativeMethods.SetFocus(_ChildCtrl.Handle);
			}
		}

		public bool Focused
		{
			get
			{
				IntPtr hFocus = NativeMethods.GetFocus();
				// Only the popup window and the child's own handle count; focus on a control
				// nested inside the child reports false.
				return hFocus == _hWnd || (_ChildCtrl != null && (hFocus == _ChildCtrl.Handle));
			}
		}

		protected virtual void OnDeactivated(EventArgs args)
		{
			if (Deactivated != null)
			{
				Deactivated(this, args);
			}
		}

		/// <summary>
		/// The event is raised before Hide, so handlers still see Visible as true.
		/// </summary>
		void Deactivate()
		{
			this.OnDeactivated(EventArgs.Empty);
			this.Hide();
		}

		void ChildLostFocus(object sender, EventArgs e)
		{
			if (_Visible)
			{
				this.Deactivate();
			}
		}

		IntPtr NativeWndProc(IntPtr hWnd, NativeMethods.WM msg, IntPtr wParam, IntPtr lParam)
		{
			switch (msg)
			{
				case NativeMethods.WM.WM_ACTIVATE:
					{
						// The low word of wParam is the activation state; zero means inactive.
						// Example: wParam 0x00010000 has low word 0, so the window is inactive.
						bool bInactive = (wParam.ToInt32() & 0xFFFF) == 0;
						if (_Visible)
						{
							if (bInactive)
							{								
								// Under CE, giving activation to the owner window does not close
								// the popup.
								if (NativeMethods.UnderCE && lParam != IntPtr.Zero && lParam == this._hOwnerWnd)
								{
									break;
								}
								this.Deactivate();
							}
							else
							{
								NativeMethods.ShowFullscreen(hWnd);
							}
						}
					}
					break;
				case NativeMethods.WM.WM_SETFOCUS:
					if (_ChildCtrl != null && _ChildCtrl.Handle != IntPtr.Zero)
					{
						NativeMethods.SetFocus(_ChildCtrl.Handle);
					}
					break;
				case NativeMethods.WM.WM_CANCELMODE:
					if (_Visible)
					{
						this.Deactivate();
					}
					break;
				case NativeMethods.WM.WM_NCACTIVATE:
					NativeMethods.ShowFullscreen(hWnd);
					break;
				case NativeMethods.WM.WM_CAPTURECHANGED:
					// lParam is the window that gains capture; capture moving to any window other
					// than the child closes the popup.
					if (_Visible && lParam != this._ChildCtrl.Handle)
					{
						Deactivate();
					}
					break;
			} 
			// Every message, including the ones handled above, is passed on to the previous
			// procedure.
			return NativeMethods.CallWindowProc(_OldWndProc, hWnd, msg, wParam, lParam);
		}

		public event EventHandler Deactivated;
	}
}

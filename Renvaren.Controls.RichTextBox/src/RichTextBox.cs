/*
 * Wraps a native rich edit window, created through RichInkCtrl as a child of the managed control's
 * own window, and exposes it as a Windows Forms control with text, RTF, selection, formatting,
 * clipboard and file APIs. Until that native window exists, property values wait in fields
 * (textPlain, textRtf, _Font, _Style, colors, zoom), and ForceHandleCreate replays them once the
 * control gets a parent. RecreateHandle saves the content and selection, destroys the native
 * window and rebuilds it for style changes that only take effect at creation. The window
 * procedures of both the native and the managed window are replaced: NativeWndProc turns mouse,
 * key, focus, scroll and edit messages into Control events, and ManagedWndProc turns the child's
 * notifications into selection, link, protection and text-change events. Content moves through
 * EM_STREAMIN and EM_STREAMOUT, with EditStreamProc reading from or writing to whatever stream
 * editStream holds for the length of one call.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renvaren.Controls.RichTextBox
{
	/// <summary>
	/// Draws nothing itself; the visible editor is the native child window whose handle lives in
	/// NativeMethods.Handle, so IsHandleCreated tests that child window and not the managed Control
	/// handle.
	/// </summary>
	public class RichTextBox : Control
	{
		/// <summary>
		/// True on Windows CE, where OverrideWndProc pins the window procedure delegate instead of
		/// holding it with a normal handle.
		/// </summary>
		bool UnderCE
		{
			get
			{
				return Environment.OSVersion.Platform == PlatformID.WinCE;
			}
		}

		internal const float DefaultZoomFactor = 1.0f;

		/// <summary>
		/// Content cache used while no native window exists and replayed by ForceHandleCreate. When
		/// both are set, textRtf wins. Assigning a non-empty Text clears textRtf.
		/// </summary>
		string textPlain, textRtf;

		/// <summary>
		/// These handles keep the two WndProc delegates reachable for as long as the windows may
		/// call them. RestoreWndProc frees them only after the old procedure is back in place.
		/// </summary>
		GCHandle _NativeProcHandle = new GCHandle();
		GCHandle _ManagedProcHandle = new GCHandle();
		RichInkCtrl _Ctrl;
		/// <summary>
		/// Size last given to the native window. WM_PAINT and OnResize compare it with ClientSize
		/// to decide whether to resize the child.
		/// </summary>
		Size _CtrlSize;
		/// <summary>
		/// Set on a left or right button down and cleared on button up. Click and DoubleClick fire
		/// only when it is set, so a press that started elsewhere does not count.
		/// </summary>
		internal bool m_fMousePressed;
		/// <summary>
		/// The only channel between StreamIn/StreamOut and EditStreamProc. Each stream operation
		/// sets it and its finally block resets it to null.
		/// </summary>
		Stream editStream;
		NativeMethods NativeMethods = NativeMethods.Create();

		/// <summary>
		/// Defaults to ES_MULTILINE, so Multiline reads true before creation. Once the window
		/// exists, the Style getter overwrites this with the live window style.
		/// </summary>
		WindowStyles _Style = WindowStyles.ES_MULTILINE;
		/// <summary>
		/// Previous window procedures saved by OverrideWndProc. The replacement procedures forward
		/// to them, and RestoreWndProc puts them back.
		/// </summary>
		IntPtr _OrigNativeWndProcPtr = IntPtr.Zero;
		IntPtr _OrigManagedWndProcPtr = IntPtr.Zero;

		#region Constructors

		/// <summary>
		/// Starts from the same SystemColors defaults that ForceHandleCreate compares against, so
		/// untouched colors are not pushed into the native control.
		/// </summary>
		public RichTextBox()
		{
			base.BackColor = this.DefaultBackColor;
			base.ForeColor = this.DefaultForeColor;
		}

		#endregion // Constructors

		#region Handle creation

		/// <summary>
		/// The native window is built as soon as a parent is assigned. Removing the parent does not
		/// destroy it.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (this.Parent != null)
			{
				ForceHandleCreate();
			}
		}

		/// <summary>
		/// Every step sits inside a catch-all, so base.Dispose runs even when unhooking or
		/// destroying the native window throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// can't call user-overridable methods on the finalizer thread
				if (_NativeProcHandle.IsAllocated)
				{
					// If the native window still exists its old procedure must be restored before
					// the delegate is released. If it is already gone, freeing the handle is
					// enough.
					if (this.NativeMethods.Handle != IntPtr.Zero) 
					{
						RestoreWndProc(this.NativeMethods.Handle, ref _NativeProcHandle, ref _OrigNativeWndProcPtr);
					}
					else
					{
						_NativeProcHandle.Free();
					}
				}

				if (_ManagedProcHandle.IsAllocated)
				{
					// Only touches Handle when disposing; on the finalizer path the managed
					// delegate handle is just freed.
					if (disposing) 
					{
						RestoreWndProc(Handle, ref _ManagedProcHandle, ref _OrigManagedWndProcPtr);
					}
					else
					{
						_ManagedProcHandle.Free();
					}
				}

				// Destroying the native window sends it WM_DESTROY, which NativeWndProc uses to
				// clear NativeMethods.Handle and _Ctrl.
				if (this.NativeMethods.Handle != IntPtr.Zero)
				{
					this.NativeMethods.DestroyWindow();
				}

				_Ctrl = null;
				// Normally null outside a stream call; closed only on explicit disposal.
				if (disposing && this.editStream != null)
				{
					this.editStream.Close();
					this.editStream = null;
				}

			}
			catch 
			{
			}
			base.Dispose(disposing);
		}
		#endregion // Handle creation

		#region Error handling

		/// <summary>
		/// In the designer the error is shown in a message box and the call returns normally, so
		/// callers follow this with return to stop the operation. At run time the exception is
		/// thrown.
		/// </summary>
		private void RaiseException(Exception e)
		{
			if (this.Site != null && this.Site.DesignMode)
			{
				MessageBox.Show("An error occurred while setting the property:\r\n" + e.Message, typeof(RichTextBox).Name);
			}
			else
			{
				throw e;
			}
		}

		#endregion // Error handling

		#region Plain text and RTF

		/// <summary>
		/// Reads from the cache whenever asking the native window is not needed: before creation,
		/// in the designer, or when content was set as plain text and is unmodified. Otherwise it
		/// streams the live content out as Unicode text.
		/// </summary>
		public override string Text
		{
			get
			{
				if (this.IsHandleCreated == false)
				{
					// Before creation, pending RTF hides any cached plain text, so the result is
					// empty rather than stale text.
					if (this.textRtf == null && textPlain != null) 
					{
						return textPlain;
					}
					else
					{
						return string.Empty;
					}
				}

				if (this.Site != null && this.Site.DesignMode)
				{
					if (textPlain == null)
					{
						return string.Empty;
					}
					return textPlain;
				}

				// Example: after Text = "abc" with no edits, textRtf is null and Modified is
				// false, so "abc" comes back without a round trip through the control.
				if (this.textRtf == null && this.Modified == false)
				{
					if (textPlain != null)
					{
						return textPlain;
					}
					else
					{
						return string.Empty;
					}
				}

				// An empty control skips the stream-out entirely.
				int nTextLen = this.TextLength;
				if (nTextLen == 0)
				{
					return string.Empty;
				}
				string text = this.StreamOut(ContentType.SF_UTEXT);
				return text;
			}
			// Null or empty values leave textRtf in place, so the cached RTF still wins on the
			// next creation. With a live window the text is streamed in and then marked
			// unmodified.
			set
			{
				this.textPlain = value;
				if (this.textPlain != null && this.textPlain != string.Empty)
				{
					this.textRtf = null;
				}
				if (this.IsHandleCreated)
				{
					this.StreamIn(this.textPlain, ContentType.SF_UTEXT);
					// StreamIn ends by setting the native modified flag, so it is cleared here to
					// keep a programmatic load from reading as a user edit.
					Modified = false;
				}
			}
		}

		/// <summary>
		/// Asks the native window directly and has no cached fallback, unlike Text.
		/// </summary>
		public virtual int TextLength
		{
			get
			{
				return (int)this.NativeMethods.SendMessage(EMMessage.WM_GETTEXTLENGTH, 0, 0);
			}
		}

		/// <summary>
		/// With a live window outside the designer, RTF is streamed out when the content came in as
		/// plain text or has been edited. Otherwise the cached textRtf is returned, or an empty
		/// string when there is none.
		/// </summary>
		public string Rtf
		{
			get
			{
				if (this.IsHandleCreated && (this.Site == null || !this.Site.DesignMode))
				{
					if ((this.textRtf == null && this.textPlain != null) || this.Modified)
					{
						return this.StreamOut(ContentType.SF_RTF);
					}
				}
				if (this.textRtf == null)
				{
					return string.Empty;
				}
				return this.textRtf;
			}
			// Null is stored as an empty string, and with a live window that clears the content
			// through StreamIn's empty-string branch.
			set
			{
				this.textRtf = value;

				if (this.textRtf == null) this.textRtf = string.Empty;

				if (this.IsHandleCreated)
				{
					this.StreamIn(this.textRtf, ContentType.SF_RTF);
					this.Modified = false;
				}
			}
		}

		#endregion // Plain text and RTF

		#region Style

		/// <summary>
		/// Reading refreshes the _Style cache from the live window. Writing stores the value and
		/// applies it at once when the window exists.
		/// </summary>
		WindowStyles Style
		{
			get
			{
				if (this.IsHandleCreated) 
				{
					this._Style = GetStyle();
				}
				return _Style;
			}
			set 
			{
				this._Style = value;
				if (this.IsHandleCreated) 
				{
					SetStyle(this._Style);
				}
			}
		}

		/// <summary>
		/// Reads GWL_STYLE of the native window, not of the managed one.
		/// </summary>
		WindowStyles GetStyle()
		{
			return (WindowStyles)this.NativeMethods.GetWindowLong(GetWindowLongCommand.GWL_STYLE);
		}


		void SetStyle(WindowStyles s)
		{
			this.NativeMethods.SetWindowLong(this.NativeMethods.Handle, GetWindowLongCommand.GWL_STYLE, (uint)s);

		}

		bool HasStyle(WindowStyles s)
		{
			return (Style & s) != 0;
		}

		/// <summary>
		/// Sets or clears the bits and returns true only when the style actually changed. Example:
		/// ES_READONLY absent, AddStyle(ES_READONLY, true) sets it and returns true; a second
		/// identical call returns false.
		/// </summary>
		bool AddStyle(WindowStyles style, bool toAdd)
		{	
			WindowStyles origStyle = Style;
			if (toAdd)
			{
				origStyle |= style;
			}
			else
			{
				origStyle &= ~style;
			}
			// The Style getter above has just refreshed _Style, so this compares against the
			// current value.
			if (origStyle != this._Style)
			{
				Style = origStyle;
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Builds the creation style from the current property values; ForceHandleCreate uses it
		/// for every new native window.
		/// </summary>
		void CalcDesiredStyle(out WindowStyles style, out WindowStylesEx styleEx)
		{
			style = (WindowStyles.WS_CHILD | WindowStyles.WS_VISIBLE);
			styleEx = WindowStylesEx.WS_EX_LEFT;

			switch (this.BorderStyle)
			{
				case BorderStyle.FixedSingle:
					style |= WindowStyles.WS_BORDER;
					break;
				case BorderStyle.Fixed3D:
					style |= WindowStyles.WS_BORDER;
					styleEx |= WindowStylesEx.WS_EX_STATICEDGE;
					break;
			}

			// In the designer the control is forced read-only, and the Enabled, TabStop and
			// ReadOnly properties are ignored.
			if (this.Site != null && this.Site.DesignMode)
			{
				style |= WindowStyles.ES_READONLY;
			}
			else
			{
				if (!this.Enabled) style |= WindowStyles.WS_DISABLED;
				if (this.TabStop) style |= WindowStyles.WS_TABSTOP;
				if (this.ReadOnly) style |= WindowStyles.ES_READONLY;
			}

			ScrollBars sb = this.ScrollBars;
			if (((int)sb & (int)ScrollBars.Horizontal) != 0) style |= WindowStyles.WS_HSCROLL;
			if (((int)sb & (int)ScrollBars.Vertical) != 0) style |= WindowStyles.WS_VSCROLL;
			if (!this.HideSelection) style |= WindowStyles.ES_NOHIDESEL;
			if (this.Multiline)
			{
				style |= WindowStyles.ES_MULTILINE;
				// Auto vertical scrolling is added only when there is no vertical scroll bar.
				if ((style & WindowStyles.WS_VSCROLL) == 0) style |= WindowStyles.ES_AUTOVSCROLL;
			}

			// Example: WordWrap true with ScrollBars.Both drops WS_HSCROLL and keeps WS_VSCROLL.
			// WordWrap false with ScrollBars.Vertical has no WS_HSCROLL, so ES_AUTOHSCROLL is
			// added.
			if (this.WordWrap)
				style &= ~(WindowStyles.WS_HSCROLL | WindowStyles.ES_AUTOHSCROLL);
			else if ((style & WindowStyles.WS_HSCROLL) == 0) 
				style |= WindowStyles.ES_AUTOHSCROLL;
		}

		#endregion // Style

		#region handle creation, recreation and destruction

		/// <summary>
		/// True only while the native child window exists; WM_DESTROY in NativeWndProc resets it.
		/// </summary>
		internal bool IsHandleCreated
		{
			get { return this.NativeMethods.Handle != IntPtr.Zero; }
		}

		/// <summary>
		/// Creates the native window once per lifetime of _Ctrl, replays cached state into it, then
		/// hooks the window procedures. RecreateHandle calls it after nulling _Ctrl.
		/// </summary>
		internal void ForceHandleCreate()
		{
			if (_Ctrl == null && this.Handle != IntPtr.Zero)
			{
				IntPtr hParent = Handle;
				WindowStyles style;
				WindowStylesEx styleEx;
				CalcDesiredStyle(out style, out styleEx);
				// The native control is a child of the managed window, sized to the whole client
				// rectangle.
				_Ctrl = RichInkCtrl.Create(hParent, (uint)style, (uint)styleEx, ClientRectangle, this.NativeMethods);
				this._CtrlSize = ClientSize;
				// aggregated native object handle becomes our handle
				this.NativeMethods.Handle = _Ctrl.Handle;

				// The control's initial font is captured before content is loaded, so the check
				// below only pushes a font that differs from it.
				Font currFont = _Ctrl.GetFont(CharFormatRange.SCF_ALL);
				// Content replay happens only after NativeMethods.Handle is set, because the Rtf
				// and Text setters stream in only when IsHandleCreated is true.
				if (textRtf != null)
				{
					Rtf = textRtf;
				}
				else if (textPlain != null) 
				{
					Text = textPlain;
				}
				// A font equal to the control's own or to the static DefaultFont is not pushed.
				if (_Font != null && !_Font.Equals(currFont) && !_Font.Equals(DefaultFont))
				{
					this.Font = _Font;
				}
				// Reassigning a property to itself routes through the setters, which apply the
				// color to the new native control.
				if (this.ForeColor.ToArgb() != this.DefaultForeColor.ToArgb()) this.ForeColor = this.ForeColor;
				if (this.BackColor.ToArgb() != this.DefaultBackColor.ToArgb()) this.BackColor = this.BackColor;

				// The stored zoom is reapplied only when it differs from 1.0.
				if (this._ZoomFactor != DefaultZoomFactor) this.ZoomFactor = _ZoomFactor;

				if (AutoWordSelection) AutoWordSelection = true; // hack to send EM_SETOPTIONS

				// superclass native win
				OverrideWndProc(this.NativeMethods.Handle, new WndProcDelegate(this.NativeWndProc), ref this._NativeProcHandle, ref this._OrigNativeWndProcPtr);

				// superclass managed win - only once for different handles
				if (!_ManagedProcHandle.IsAllocated)
					OverrideWndProc(this.Handle, new WndProcDelegate(this.ManagedWndProc), ref this._ManagedProcHandle, ref this._OrigManagedWndProcPtr);
			}
		}

		/// <summary>
		/// Saves the selection and any edited content, restores the old native procedure, destroys
		/// the native window, then builds a new one with the current style.
		/// </summary>
		private void RecreateHandle()
		{
			// save selection
			int start = 0;
			int end = 0;
			// With no native window there is nothing to save, and only the rebuild runs.
			if (this.NativeMethods.Handle != IntPtr.Zero)
			{
				this.NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);

				// try to save the contents
				if (Modified)
				{
					// Edited content is captured as RTF with CRLFs into textRtf, and textPlain is
					// dropped so ForceHandleCreate restores the RTF. A failure here is ignored and
					// the older cached content is restored instead.
					try
					{
						using (MemoryStream stream = new MemoryStream())
						{
							this.StreamOut(stream, ContentType.SF_RTF, true);
							this.textPlain = null;
							stream.Position = 0;
							using (StreamReader reader = new StreamReader(stream))
							{
								this.textRtf = reader.ReadToEnd();
							}
						}
					}
					catch
					{
					}
				}

				// The old procedure must be restored before DestroyWindow, so the destroy messages
				// do not reach a delegate that is about to be released.
				RestoreWndProc(NativeMethods.Handle, ref _NativeProcHandle, ref _OrigNativeWndProcPtr);

				this.NativeMethods.DestroyWindow();
			}
			_Ctrl = null;
			ForceHandleCreate();

			// restore selection
			if (this.NativeMethods.Handle != IntPtr.Zero && start > 0)
			{
				// Runs only when the saved start was above zero, so a selection starting at
				// position 0 is not restored. The caret is then scrolled into view.
				this.NativeMethods.SendMessage(EMMessage.EM_SETSEL, start, end);
				this.NativeMethods.SendMessage(EMMessage.EM_SCROLLCARET, 0, 0);
			}
		}

		/// <summary>
		/// Swaps the window procedure of hWnd for wndProc and returns the previous one through
		/// oldWndProc. The GCHandle must stay allocated until RestoreWndProc runs, or the native
		/// side could call a collected delegate.
		/// </summary>
		private void OverrideWndProc(IntPtr hWnd, Delegate wndProc, ref GCHandle gcHandle, ref IntPtr oldWndProc)
		{
			IntPtr wndProcPtr = Marshal.GetFunctionPointerForDelegate(wndProc);

			// this avoids GC collecting the delegate
			gcHandle = GCHandle.Alloc(wndProc, this.UnderCE ? GCHandleType.Pinned : GCHandleType.Normal);

			// and register new WndProc
			oldWndProc = this.NativeMethods.SetWindowLong(hWnd, GetWindowLongCommand.GWL_WNDPROC, wndProcPtr);
		}
		/// <summary>
		/// Puts the saved procedure back first and only then frees the delegate handle, so the
		/// window never points at a released delegate.
		/// </summary>
		void RestoreWndProc(IntPtr hWnd, ref GCHandle gcHandle, ref IntPtr oldWndProc)
		{
			// restore old WndProc
			this.NativeMethods.SetWindowLong(hWnd, GetWindowLongCommand.GWL_WNDPROC, oldWndProc);

			// and release our delegate
			if (gcHandle.IsAllocated) 
			{
				gcHandle.Free();
			}
		}

		#endregion // handle creation and destruction

		#region Window proc

		/// <summary>
		/// Procedure of the managed parent window. It receives the native child's notifications and
		/// turns them into events; everything reaches the original procedure except EN_LINK, which
		/// returns 1.
		/// </summary>
		private int ManagedWndProc(IntPtr hWnd, WM msg, int wParam, int lParam)
		{
			switch (msg)
			{
				case WM.WM_NOTIFY:
				{
					// Reads the common NMHDR header first to get the notification code, then
					// reinterprets the same lParam as the specific structure.
					NMHDR hdr = (NMHDR)Marshal.PtrToStructure((IntPtr)lParam, typeof(NMHDR));
					switch ((ENNotification)hdr.code)
					{
						case ENNotification.EN_SELCHANGE:
						{
							// Notified selections pass through CheckSelectionChanged, which drops
							// repeats.
							SELCHANGE change = SELCHANGE.FromLPARAM((IntPtr)lParam);
							CheckSelectionChanged(change.cpMin, change.cpMax);
							break;
						}
						case ENNotification.EN_LINK:
						{
							// The link text is taken from the notified character range, and
							// LinkClicked fires only for a left button down over a non-empty
							// range.
							ENLINK enLink = ENLINK.FromLPARAM((IntPtr)lParam);
							CHARRANGE chrg = new CHARRANGE();
							chrg.cpMin = enLink.cpMin;
							chrg.cpMax = enLink.cpMax;
							string target = _Ctrl.CharRangeToString(chrg);
							if (!string.IsNullOrEmpty(target) && enLink.msg == (int)WM.WM_LBUTTONDOWN)
							{
								OnLinkClicked(new LinkClickedEventArgs(target));
							}
							return 1;
						}
						case ENNotification.EN_PROTECTED:
							OnProtected(EventArgs.Empty);
							break;
					}
					break;
				}
				case WM.WM_COMMAND:
					// For WM_COMMAND the notification code is in the high 16 bits of wParam.
					switch ((ENNotification)(wParam >> 16))
					{
						case ENNotification.EN_CHANGE:
							OnTextChanged(EventArgs.Empty);
							break;
					}
					break;
			}
			return this.NativeMethods.CallWindowProc(_OrigManagedWndProcPtr, hWnd, msg, wParam, lParam);
		}

		/// <summary>
		/// Procedure of the native rich edit window. It raises Control events around the original
		/// procedure and can swallow mouse input when DisableSelection is set. Any exception falls
		/// back to DefWindowProc, and then to zero, so nothing propagates into native code.
		/// </summary>
		private int NativeWndProc(IntPtr hWnd, WM msg, int wParam, int lParam)
		{
			try
			{
				// The designer needs mouse input on the managed window to select and drag the
				// control, and a 0 for WM_SETCURSOR leaves the cursor to the designer.
				if (this.Site != null && this.Site.DesignMode)
				{
					// in the designer, mouse messages go to the managed window
					if ((uint)msg >= 0x200 && (uint)msg <= 0x209)
					{
						return (int)this.NativeMethods.SendMessage(this.Handle, (EMMessage)msg, wParam, lParam);
					}
					if (msg == WM.WM_SETCURSOR)
					{
						return 0;
					}
				}

				switch (msg)
				{
					// Clearing the handle here makes IsHandleCreated false for every later call,
					// whether the window is destroyed by Dispose, RecreateHandle or the system.
					case WM.WM_DESTROY:
						this.NativeMethods.Handle = IntPtr.Zero;
						_Ctrl = null;
						break;
					// Calls the base handlers directly because this class overrides OnGotFocus to
					// forward focus and overrides OnLostFocus to do nothing, so the events come
					// from the native window's focus.
					case WM.WM_SETFOCUS:
						base.OnGotFocus(EventArgs.Empty);
						break;
					case WM.WM_KILLFOCUS:
						base.OnLostFocus(EventArgs.Empty);
						break;
					case WM.WM_PAINT:
						// A pending resize is applied lazily at paint time when ClientSize no
						// longer matches _CtrlSize.
						if (_CtrlSize != ClientSize)
						{
							this.NativeMethods.SetWindowPos(IntPtr.Zero, 0, 0, ClientSize.Width, ClientSize.Height, NativeMethods.SWP_NOMOVE | NativeMethods.SWP_NOZORDER);
							_CtrlSize = ClientSize;
						}
						break;

					// Messages that change content run through the original procedure first. If
					// the native control does not send its own change notification, TextChanged is
					// raised here so it still fires once.
					case WM.WM_SETTEXT:
					case WM.EM_UNDO:
					case WM.WM_CUT:
					case WM.WM_PASTE:
					case WM.WM_CLEAR:
					case WM.EM_REDO:
					case WM.EM_UNDOEVENT:
					case WM.EM_REDOEVENT:
					case WM.EM_REPLACESEL:
					{
						// if didn't receive text change when using StreamIn, post a changed notification
						int ret = this.NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
						if (!_Ctrl.SendsTextChanged)
						{
							OnTextChanged(EventArgs.Empty);
						}
						return ret;
					}
					case WM.WM_MOUSEFIRST:
						// Raised as MouseMove with the buttons currently held. X is the low word
						// cast to short so negative coordinates survive, and Y is the high word.
						// Example: lParam 0x0014000A gives X 10 and Y 20.
						MouseEventArgs mea = new MouseEventArgs(Control.MouseButtons, 1, (short)lParam, lParam >> 16, 0);
						OnMouseMove(mea);
						// With DisableSelection the message goes to DefWindowProc instead of the
						// edit control, so the selection never follows the mouse.
						if (this.DisableSelection)
						{
							return this.NativeMethods.DefWindowProc(msg, wParam, lParam);
						}
						break;
					case WM.WM_LBUTTONDOWN:
					case WM.WM_RBUTTONDOWN:
						m_fMousePressed = true;
						MouseButtons btn = (msg == WM.WM_LBUTTONDOWN) ? MouseButtons.Left : MouseButtons.Right;
						MouseEventArgs ea = new MouseEventArgs(btn, 1, (short)lParam, lParam >> 16, 0);
						OnMouseDown(ea);
						if (this.DisableSelection)
						{
							// Focus still moves to the editor even though the click is kept from
							// the edit control.
							this.NativeMethods.SetFocus();
							return this.NativeMethods.DefWindowProc(msg, wParam, lParam);
						}
						break;
					case WM.WM_LBUTTONUP:
					case WM.WM_LBUTTONDBLCLK:
					case WM.WM_RBUTTONUP:
					case WM.WM_RBUTTONDBLCLK:
						// Click or DoubleClick fires only for a release inside the client area
						// that follows a press seen by this window. MouseUp always fires.
						if (this.ClientRectangle.Contains((short)lParam, lParam >> 16) && this.m_fMousePressed) 
						{
							if(msg == WM.WM_LBUTTONUP || msg == WM.WM_RBUTTONUP)
								OnClick(EventArgs.Empty);
							else
								OnDoubleClick(EventArgs.Empty);
						}
						// A double-click message reports the same button as its up message.
						MouseEventArgs ea1 = new MouseEventArgs((msg == WM.WM_LBUTTONUP || msg == WM.WM_LBUTTONDBLCLK) ? MouseButtons.Left : MouseButtons.Right , 1, (short)lParam, lParam >> 16, 0);
						OnMouseUp(ea1);
						m_fMousePressed = false;

						if (this.DisableSelection)
						{
							return this.NativeMethods.DefWindowProc(msg, wParam, lParam);
						}
						break;
					// Scroll events fire after the original procedure has moved the view, so
					// handlers see the new position.
					case WM.WM_VSCROLL:
					{
						int ret = this.NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
						OnVScroll(EventArgs.Empty);
						return ret;
					}
					case WM.WM_HSCROLL:
					{
						int ret = this.NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
						OnHScroll(EventArgs.Empty);
						return ret;
					}
					// The key code comes from wParam alone, so modifier flags are not part of
					// KeyEventArgs. A handler setting Handled keeps the key from the edit control.
					case WM.WM_KEYDOWN:
					{
						KeyEventArgs kea = new KeyEventArgs((Keys)wParam);
						OnKeyDown(kea);
						if (kea.Handled) 
						{
							return 4097;
						}
						break;
					}
					case WM.WM_KEYUP:
					{
						KeyEventArgs kea = new KeyEventArgs((Keys)wParam);
						OnKeyUp(kea);
						if (kea.Handled) 
						{
							return 4097;
						}
						break;
					}
					// A handled character is swallowed. Otherwise it is inserted by the original
					// procedure and TextChanged is raised when the control does not report it.
					case WM.WM_KEYCHAR:
					{
						KeyPressEventArgs kpea = new KeyPressEventArgs((char)wParam);
						OnKeyPress(kpea);
						if (kpea.Handled)
						{
							return 4097;
						}
						else
						{
							int ret = this.NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
							if (!_Ctrl.SendsTextChanged)
							{
								OnTextChanged(EventArgs.Empty);
							}
							return ret;
						}
					}
				}
				return this.NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
			}
			catch (Exception)
			{
				// DefWindowProc can throw as well, so a second catch returns zero as the last
				// resort.
				try
				{
					return this.NativeMethods.DefWindowProc(msg, wParam, lParam); // call default proc -- can't throw
				}
				catch
				{
					return (int)IntPtr.Zero;
				}
			}
		}

		#endregion // Window proc

		#region File handling

		/// <summary>
		/// Loads a file path as RTF.
		/// </summary>
		public void LoadFile(string path)
		{
			LoadFile(path, RichTextBoxStreamType.RichText);
		}

		/// <summary>
		/// Maps the public stream type to stream flags and loads the stream. An unknown type goes
		/// through RaiseException and leaves the content untouched.
		/// </summary>
		public void LoadFile(Stream data, RichTextBoxStreamType fileType)
		{
			ContentType cType;
			switch (fileType)
			{
				case RichTextBoxStreamType.RichText:
					cType = ContentType.SF_RTF;
					break;
				case RichTextBoxStreamType.PlainText:
					// Clearing the RTF first resets content and formatting before plain text is
					// streamed in.
					this.Rtf = string.Empty;
					cType = ContentType.SF_TEXT;
					break;
				case RichTextBoxStreamType.UnicodePlainText:
					cType = ContentType.SF_UTEXT;
					break;
				default:
					this.RaiseException(new ArgumentException("InvalidFileType"));
					return;
			}
			this.StreamIn(data, cType);
		}

		public void LoadFile(string path, RichTextBoxStreamType fileType)
		{
			// Opened read-only with read sharing and always closed, even when loading throws.
			Stream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			try
			{
				LoadFile(fileStream, fileType);
			}
			finally
			{
				fileStream.Close();
			}
		}

		/// <summary>
		/// Saves to a file path as RTF.
		/// </summary>
		public void SaveFile(string path)
		{
			SaveFile(path, RichTextBoxStreamType.RichText);
		}

		/// <summary>
		/// Writes the content in the chosen format with CRLF line ends kept for plain text.
		/// </summary>
		public void SaveFile(Stream data, RichTextBoxStreamType fileType)
		{
			ContentType cType;
			switch (fileType)
			{
				case RichTextBoxStreamType.RichText:
					cType = ContentType.SF_RTF;
					break;
				case RichTextBoxStreamType.PlainText:
					cType = ContentType.SF_TEXT;
					break;
				case RichTextBoxStreamType.UnicodePlainText:
					cType = ContentType.SF_UTEXT;
					break;
				default:
					RaiseException(new ArgumentException("Invalid file type.", "fileType"));
					return;
			}
			StreamOut(data, cType, true);
		}

		public void SaveFile(string path, RichTextBoxStreamType fileType)
		{
			// File.Create truncates an existing file; the stream is closed in finally.
			Stream fileStream = File.Create(path);
			try
			{
				SaveFile(fileStream, fileType);
			}
			finally
			{
				fileStream.Close();
			}
		}

		#endregion // File handling

		#region Stream handling

		/// <summary>
		/// Every RTF document starts with this tag; StreamIn compares the first bytes of RTF input
		/// against it.
		/// </summary>
		static readonly string SZ_RTF_TAG = @"{\rtf";

		/// <summary>
		/// Loads a stream into the control through EM_STREAMIN, with EditStreamProc pulling bytes
		/// from editStream. For RTF the stream must be seekable, because its start is peeked and
		/// rewound.
		/// </summary>
		void StreamIn(Stream data, ContentType flags)
		{			
			try
			{
				this.editStream = data;
				// Example: input starting with {\rtf1 yields the five bytes {\rtf, which match the
				// tag, and the position is reset so the whole document is streamed.
				if ((flags & ContentType.SF_RTF) != 0)
				{
					long pos = this.editStream.Position;
					byte[] szTag = new byte[SZ_RTF_TAG.Length];
					this.editStream.Read(szTag, 0, SZ_RTF_TAG.Length);
					string sz = Encoding.Default.GetString(szTag, 0, szTag.Length);
					if (!SZ_RTF_TAG.Equals(sz))
					{
						RaiseException(new ArgumentException("InvalidFileFormat"));
						return;
					}
					editStream.Position = pos;
				}

				// data is written to the edit control
				int msgFlag = 0;
				// The flags built here use the bit layout of ESPCookieVal, with direction
				// DirOutput so EditStreamProc reads from editStream; 0x8 marks two-byte
				// characters, 0x40 the RTF kind and 0x10 the plain-text kind.
				if ((flags & ContentType.SF_UNICODE) != 0)
				{
					msgFlag = 0x8 | (int)ESPCookieVal.DirOutput;
				}
				else
				{
					msgFlag = 0x4 | (int)ESPCookieVal.DirOutput;
				}
				if ((flags & ContentType.SF_RTF) != 0)
				{
					msgFlag |= 0x40;
				}
				else
				{
					msgFlag |= 0x10;
				}
				int err = this.NativeMethods.SendStreamMsg(EMMessage.EM_STREAMIN, new EditStreamCallback(EditStreamProc), flags, msgFlag);
				// A nonzero result means the transfer failed, and the control is not marked
				// modified.
				if (err != 0)
				{
					RaiseException(new InvalidOperationException("LoadTextError"));
					return;
				}

				// Any nonzero wParam sets the native modified flag; the Text and Rtf setters clear
				// it again right after.
				this.NativeMethods.SendMessage(EMMessage.EM_SETMODIFY, -1, 0);
			}
			finally
			{
				// Cleared even on failure, so later callbacks never see a stale stream.
				this.editStream = null;
			}
		}

		/// <summary>
		/// Loads a string by encoding it into a memory stream. An empty string clears only the
		/// selection when SF_SELECTION is set, and the whole content otherwise.
		/// </summary>
		internal void StreamIn(string str, ContentType flags)
		{
			if (str.Length == 0)
			{
				if ((flags & ContentType.SF_SELECTION) != 0)
				{
					this.NativeMethods.SendMessage(EMMessage.WM_CLEAR, 0, 0);
				}
				else
				{
					this.NativeMethods.SendMessage(EMMessage.WM_SETTEXT, 0, "");
				}
				return;
			}
			else
			{
				// Text from the first NUL onward is dropped. Example: "ab\0cd" loads as "ab".
				int i = str.IndexOf('\0');
				if (i != -1)
				{
					str = str.Substring(0, i);
				}


				byte[] b;
				// Unicode flags use UTF-16; other content uses the system ANSI code page.
				if ((flags & ContentType.SF_UNICODE) != 0) 
				{
					b = Encoding.Unicode.GetBytes(str);
				}
				else
				{
					b = Encoding.Default.GetBytes(str);
				}
				// convert string to stream
				editStream = new MemoryStream(b.Length);
				editStream.Write(b, 0, b.Length);
				editStream.Position = 0;
				// The stream overload resets editStream to null when it finishes.
				StreamIn(editStream, flags);
			}
		}

		/// <summary>
		/// Streams the content out to a memory stream without CRLF conversion and decodes it with
		/// the same encoding rule that StreamIn uses.
		/// </summary>
		string StreamOut(ContentType flags)
		{
			// write to a memory stream and returns a string
			Stream myStream = new MemoryStream();
			StreamOut(myStream, flags, false);
			myStream.Position = 0;
			// An empty stream yields an empty string.
			int len = (int)myStream.Length;
			string retVal = string.Empty;
			if (len > 0)
			{
				byte[] b = new byte[len];
				myStream.Read(b, 0, len);
				if ((flags & ContentType.SF_UNICODE) != 0)
				{
					retVal = Encoding.Unicode.GetString(b, 0, b.Length);
				}
				else
				{
					retVal = Encoding.Default.GetString(b, 0, b.Length);
				}
				// make sure that we did not get string terminator
				if (!string.IsNullOrEmpty(retVal) && retVal[retVal.Length-1] == '\0')
				{
					// Only one trailing NUL is removed. Example: "abc\0" becomes "abc".
					retVal = retVal.Substring(0, retVal.Length-1);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Reads the content out through EM_STREAMOUT, with EditStreamProc appending to data. For
		/// plain text, includeCrLfs picks the 0x20 kind, copied verbatim, over 0x10, which strips
		/// every carriage return.
		/// </summary>
		void StreamOut(Stream data, ContentType flags, bool includeCrLfs)
		{
			this.editStream = data;
			try
			{
				// data is read from the edit control
				int msgFlag = 0;
				if ((flags & ContentType.SF_UNICODE) != 0) 
				{
					msgFlag = 0x8 | (int)ESPCookieVal.DirInput;
				}
				else
				{
					msgFlag = 0x4 | (int)ESPCookieVal.DirInput;
				}
				if ((flags & ContentType.SF_RTF) != 0) 
				{
					msgFlag |= 0x40;
				}
				else
				{
					msgFlag |= includeCrLfs ? 0x20 : 0x10;
				}
				// On failure RaiseException runs, and in the designer the stream holds whatever
				// was written before the error.
				int err = this.NativeMethods.SendStreamMsg(EMMessage.EM_STREAMOUT, new EditStreamCallback(EditStreamProc), flags, msgFlag);
				if (err != 0)
				{
					RaiseException(new InvalidOperationException("SaveTextError"));
					return;
				}
			}
			finally
			{
				this.editStream = null;
			}
		}

		/// <summary>
		/// Bit layout of the flags that EditStreamProc decodes from its cookie: the low two bits
		/// give the direction, and KindMask selects 0x10, 0x20 or 0x40. Bit 0x8 lies outside both
		/// masks and is tested on its own for two-byte characters.
		/// </summary>
		enum ESPCookieVal
		{
			DirOutput    = 0x1, // editstream description
			DirInput     = 0x2, // from edit control

			DirectionMask = 0x3, // mask for direction

			KindMask     = 0x70, // kind: RichEdit, Text, Text+CrLf, Unicode Text
		}

		/// <summary>
		/// Edit-stream callback for both directions. For DirOutput it copies up to cb bytes from
		/// editStream into buf. For DirInput it appends buf to editStream, filtered by kind, and
		/// always reports cb bytes transferred.
		/// </summary>
		private unsafe int EditStreamProc(IntPtr dwCookie, IntPtr buf, int cb, ref int transferred)
		{
			int retVal = 0;
			// Scratch buffer of the callback's size, used for the copy in either direction.
			byte[] readBuffer = new byte[cb];
			ESPCookieVal cookieVal = (ESPCookieVal)(int)dwCookie;
			transferred = 0;
			try
			{
				switch (cookieVal & ESPCookieVal.DirectionMask)
				{
					case ESPCookieVal.DirOutput:
						// With no stream, zero bytes are reported, which ends the transfer into
						// the control.
						if (this.editStream == null)
						{
							transferred = 0;
						}
						else
						{
							// cookie is out-stream pointer (data written to edit control)
							transferred = editStream.Read(readBuffer, 0, cb);
							Marshal.Copy(readBuffer, 0, buf, transferred);
							if (transferred < 0)
							{
								transferred = 0;
							}
						}
						break;
					case ESPCookieVal.DirInput:
						// cookie is in-stream index (data read from edit control)
						if (this.editStream == null) this.editStream = new MemoryStream();
						// Kinds other than 0x10, 0x20 and 0x40 write nothing but still report cb
						// transferred.
						switch ((int)(cookieVal & ESPCookieVal.KindMask))
						{
							// Plain text without CRLFs drops every '\r' while copying. Example:
							// "a\r\nb" arrives as four characters and three, "a\nb", are written.
							case 0x10:
								// Two-byte text counts characters as cb / 2 and compares whole
								// chars, then writes twice the kept count in bytes.
								if (((int)cookieVal & 0x8) != 0)
								{
									// remove CR in edit control stream as if plain EM_STREAMIN just like rich edit
									int nChars = cb / 2;
									int nCharsWritten = 0;
									// The kept characters are compacted into readBuffer, so only
									// its first nCharsWritten entries are meaningful.
									fixed(byte* pb = readBuffer)
									{
										char* cw = (char*)pb;
										char* p = (char*)(void*)buf;
										for (int i = 0; i < nChars; i++)
										{
											if (*p == '\r')
											{
												p++;
											}
											else
											{
												*(cw++) = *(p++);
												nCharsWritten++;
											} 
										}
									}
									this.editStream.Write(readBuffer, 0, nCharsWritten * 2);
								}
								else
								{
									// remove CR in edit control stream as if plain EM_STREAMIN just like rich edit
									int nChars = cb;
									int nCharsWritten = 0;
									fixed(byte* pb = readBuffer)
									{
										byte* cw = pb;
										byte* p = (byte*)(void*)buf;
										for (int i = 0; i < nChars; i++)
										{
											if (*p == '\r')
											{
												p++;
											}
											else
											{
												*(cw++) = *(p++);
												nCharsWritten++;
											} 
										}
									}
									this.editStream.Write(readBuffer, 0, nCharsWritten);
								}
								break;
							// CRLF text and RTF are copied unchanged.
							case 0x20:
							case 0x40:
								Marshal.Copy(buf, readBuffer, 0, cb);
								this.editStream.Write(readBuffer, 0, cb);
								break;
						}
						transferred = cb; // assume all data transferred
						break;
				}
			} 
			catch (IOException)
			{
				// A nonzero return is the edit-stream callback's way of reporting an error;
				// IOExceptions end up here.
				transferred = 0;
				retVal = 1;
			}
			return retVal;
		}

		#endregion // Stream handling

		#region Public properties and methods

		/// <summary>
		/// Every text change marks the control modified before handlers run, so they already see
		/// Modified as true.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			this.Modified = true;
			base.OnTextChanged(e);
		}

		/// <summary>
		/// Keeps WS_DISABLED on the native window in step with Enabled.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			AddStyle(WindowStyles.WS_DISABLED, !base.Enabled);
		}

		/// <summary>
		/// For controls that do not send selection notifications, the selection is polled after
		/// each mouse release.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (IsHandleCreated && !_Ctrl.SendsSelChanged) 
			{
				int start = 0;
				int end = 0;
				this.NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
				CheckSelectionChanged(start, end);
			}
		}

		/// <summary>
		/// Resizes the native child to the new client size when it differs; WM_PAINT updates
		/// _CtrlSize on the next paint.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (this.ClientSize != this._CtrlSize)
			{
				this.NativeMethods.SetWindowPos(IntPtr.Zero, 0, 0, ClientSize.Width, ClientSize.Height, NativeMethods.SWP_NOMOVE | NativeMethods.SWP_NOZORDER);
			}
		}

		/// <summary>
		/// Focus given to the managed control is passed to the native editor; the GotFocus event is
		/// raised from NativeWndProc instead.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			this.NativeMethods.SetFocus();
		}


		/// <summary>
		/// Left empty because LostFocus is raised from NativeWndProc's WM_KILLFOCUS.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
		}

		#region Colors

		/// <summary>
		/// Setting the color always goes through OnBackColorChanged, which applies it to a live
		/// control and raises this class's own BackColorChanged event.
		/// </summary>
		[DispId(NativeMethods.DISPID_BACKCOLOR)]
		public override Color BackColor 
		{
			get { return base.BackColor; }
			set 
			{
				base.BackColor = value;
				OnBackColorChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// Instance default compared by ForceHandleCreate to decide whether to push the back color.
		/// </summary>
		Color DefaultBackColor
		{
			get { return SystemColors.Window; }
		}
		public event EventHandler BackColorChanged;
		/// <summary>
		/// Applied to the native control only when it exists; ForceHandleCreate reapplies it after
		/// creation.
		/// </summary>
		protected void OnBackColorChanged(EventArgs e)
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SetBackColor(this.BackColor);
			}
			if (BackColorChanged != null)
			{
				BackColorChanged(this, e);
			}
		}

		/// <summary>
		/// Same pattern as BackColor: the setter pushes the color to all text and raises
		/// ForeColorChanged.
		/// </summary>
		[DispId(NativeMethods.DISPID_FORECOLOR)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set 
			{
				base.ForeColor = value;
				OnForeColorChanged(EventArgs.Empty);
			}
		}
		Color DefaultForeColor
		{
			get { return SystemColors.ControlText; }
		}
		public event EventHandler ForeColorChanged;
		/// <summary>
		/// Recolors all existing text, not just new input.
		/// </summary>
		protected void OnForeColorChanged(EventArgs e)
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SetTextColor(ForeColor, CharFormatRange.SCF_ALL); 
			}
			if (ForeColorChanged != null)
			{
				ForeColorChanged(this, e);
			}
		}
		/// <summary>
		/// Without a live control the getter returns ForeColor and the setter does nothing.
		/// </summary>
		public Color SelectionColor
		{
			get
			{
				if (this.IsHandleCreated)
				{
					return _Ctrl.GetTextColor(CharFormatRange.SCF_SELECTION);
				}
				else
				{
					return ForeColor;
				}
			}
			set
			{
				if (this.IsHandleCreated) 
				{
					_Ctrl.SetTextColor(value, CharFormatRange.SCF_SELECTION);
				}
			}
		}
		/// <summary>
		/// Color.Empty from the control means no explicit selection background, so BackColor is
		/// returned.
		/// </summary>
		public Color SelectionBackColor
		{
			get
			{
				if (this.IsHandleCreated)
				{
					Color bkColor = _Ctrl.GetSelBackColor(CharFormatRange.SCF_SELECTION);
					if (bkColor != Color.Empty) 
					{
						return bkColor;
					}
				}
				return BackColor;
			}
			set
			{
				if (this.IsHandleCreated) 
				{
					_Ctrl.SetSelBackColor(CharFormatRange.SCF_SELECTION, value);
				}
			}
		}

		#endregion // Colors

		#region Font

		/// <summary>
		/// The border is part of the creation style from CalcDesiredStyle, so a change rebuilds a
		/// live native window.
		/// </summary>
		[DispId(NativeMethods.DISPID_BORDERSTYLE)]
		public BorderStyle BorderStyle
		{
			get
			{
				return this._BorderStyle; 
			}
			set
			{
				if (value != _BorderStyle)
				{
					this._BorderStyle = value;
					if (this.IsHandleCreated)
					{
						this.RecreateHandle();
					}
				}
			}
		}
		BorderStyle _BorderStyle = BorderStyle.FixedSingle;

		/// <summary>
		/// Cached font, also filled on demand by the getter. Null means nothing chosen yet.
		/// </summary>
		Font _Font;
		static Font DefaultFont = new Font("Tahoma", 9, FontStyle.Regular);
		/// <summary>
		/// The getter prefers the cache, then the control's current font, then DefaultFont, and
		/// caches whatever it finds. The setter maps null to DefaultFont.
		/// </summary>
		public override Font Font
		{
			get
			{
				if (_Font != null)
					return _Font;

				if (this.IsHandleCreated)
				{
					if ((this._Font = this._Ctrl.GetFont(CharFormatRange.SCF_ALL)) != null)
						return _Font;
				}
				this._Font = DefaultFont;
				return this._Font;
			}

			set
			{
				if ((this._Font = value) == null) 
				{
					this._Font = DefaultFont;
				}
				if (this.IsHandleCreated)
				{
					this._Ctrl.SetFont(this._Font, CharFormatRange.SCF_ALL);
				}
			}
		}

		/// <summary>
		/// Before creation this returns the cached font field, which may be null.
		/// </summary>
		public Font SelectionFont
		{
			get
			{
				if (this.IsHandleCreated)
				{
					return _Ctrl.GetFont(CharFormatRange.SCF_SELECTION);
				}
				else
				{
					return _Font;
				}
			}
			set
			{
				if (this.IsHandleCreated) 
				{
					_Ctrl.SetFont(value, CharFormatRange.SCF_SELECTION);
				}
			}
		}

		/// <summary>
		/// Reads 0 and ignores writes until the native window exists.
		/// </summary>
		public int SelectionIndent
		{
			get
			{
				if (this.IsHandleCreated) 
				{
					return _Ctrl.GetSelectionIndent();
				}
				return 0;
			}
			set
			{
				if (this.IsHandleCreated) 
				{
					_Ctrl.SetSelectionIndent(value);
				}
			}
		}

		/// <summary>
		/// Indent passed with every bullet change; BulletIndent keeps it non-negative.
		/// </summary>
		int bulletIndent = 0;

		/// <summary>
		/// False whenever no native window exists.
		/// </summary>
		[DefaultValue(false)]
		public bool SelectionBullet
		{
			get
			{
				return this.IsHandleCreated && _Ctrl.GetSelectionBullet();
			}
			set
			{
				if (this.IsHandleCreated) 
				{
					_Ctrl.SetSelectionBullet(value, this.bulletIndent);
				}
			}
		}

		/// <summary>
		/// Negative values go through RaiseException and are not stored.
		/// </summary>
		[DefaultValue(0)]
		public int BulletIndent
		{
			get
			{
				return this.bulletIndent;
			}
			set
			{
				if (value < 0)
				{
					RaiseException(new ArgumentOutOfRangeException("BulletIndent", "Invalid argument - positive value expected"));
					return;
				}

				this.bulletIndent = value;

				// Reapplies bullets so a bulleted selection picks up the new indent at once.
				if (this.IsHandleCreated && this.SelectionBullet)
				{
					this.SelectionBullet = true;
				}
			}
		}

		/// <summary>
		/// Reads Left and ignores writes while no native window exists.
		/// </summary>
		public HorizontalAlignment SelectionAlignment	
		{
			get
			{
				if (this.IsHandleCreated)
				{
					return _Ctrl.GetSelectionAlignment();
				}
				return HorizontalAlignment.Left;
			}
			set
			{
				if (this.IsHandleCreated)
				{
					_Ctrl.SetSelectionAlignment(value);
				}
			}
		}

		#endregion // Font

		#region Text properties and methods

		/// <summary>
		/// Setting the start keeps the current selection length. Example: selection 3..7, then
		/// SelectionStart = 10 selects 10..14.
		/// </summary>
		public int SelectionStart
		{
			get
			{
				int start = 0;
				int end = 0;
				if (this.IsHandleCreated) 
				{
					this.NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
				}
				return start;
			}
			set
			{
				if (this.IsHandleCreated) 
				{
					this.NativeMethods.SendMessage(EMMessage.EM_SETSEL, value, SelectionLength + value);

					// Without native selection notifications, the change is reported here through
					// CheckSelectionChanged.
					if (!_Ctrl.SendsSelChanged)
					{
						CheckSelectionChanged(value, SelectionLength + value);
					}
				}
			}
		}

		/// <summary>
		/// Length is end minus start of EM_GETSEL, so with no native window it is 0.
		/// </summary>
		public virtual int SelectionLength
		{
			get
			{
				int start = 0;
				int end = 0;
				if (this.IsHandleCreated)
				{
					this.NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
				}
				return end - start;
			}
			set
			{
				// Negative lengths throw directly, even in the designer, unlike the RaiseException
				// path.
				if (value < 0) throw new ArgumentOutOfRangeException();
				if (this.IsHandleCreated)
				{
					int start = this.SelectionStart;
					this.NativeMethods.SendMessage(EMMessage.EM_SETSEL, start, start + value);

					if (!_Ctrl.SendsSelChanged)
					{
						CheckSelectionChanged(start, start + value);
					}
				}
			}
		}

		/// <summary>
		/// Uses the control's own selected-text helper first; when that returns null it slices Text
		/// by the selection range.
		/// </summary>
		public virtual string SelectedText
		{
			get
			{
				if (!this.IsHandleCreated) return string.Empty;

				string ret = this._Ctrl.GetSelectedText();
				if (ret != null) return ret;

				int start = 0;
				int end = 0;
				this.NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
				string s = Text;
				int len = s.Length;
				// The end is clamped to the text length. Example: text "hello" with selection 2..9
				// gives "llo".
				if (end > len) end = len;
				return s.Substring(start, end - start);
			}
			set
			{
				if (this.IsHandleCreated)
				{
					// wParam 1 lets the replacement be undone.
					this.NativeMethods.SendMessage(EMMessage.EM_REPLACESEL, 1, value);
				}
			}
		}

		/// <summary>
		/// Reads and replaces only the selected range as RTF; a null value clears the selection.
		/// </summary>
		public string SelectedRtf
		{
			get
			{
				if (this.IsHandleCreated) 
				{
					return StreamOut(ContentType.SF_RTF | ContentType.SF_SELECTION);
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
				if (this.IsHandleCreated)
				{
					if (value == null) value = "";
					StreamIn(value, ContentType.SF_RTF | ContentType.SF_SELECTION);
				}
			}
		}

		/// <summary>
		/// Appends plain text at the end with EM_REPLACESEL, which leaves the caret after the new
		/// text.
		/// </summary>
		public void AppendText(string text)
		{
			if (this.IsHandleCreated) 
			{
				// move caret to last position
				int textLength = this.TextLength;
				// Uses the current selection to skip EM_SETSEL when the caret is already at
				// the end.
				int selStart = 0;
				int selEnd = 0;
				this.NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref selStart, ref selEnd);
				if (selStart != textLength || selEnd != textLength)
				{
					this.NativeMethods.SendMessage(EMMessage.EM_SETSEL, textLength, textLength);
				}
				// insert text and caret moves to the end of it
				this.NativeMethods.SendMessage(EMMessage.EM_REPLACESEL, 0, text);
			}
		}

		/// <summary>
		/// Moves the caret to the end the same way as AppendText, then streams the RTF in as a
		/// replacement for the empty selection there.
		/// </summary>
		public void AppendRtf(string rtf)
		{
			if (this.IsHandleCreated) 
			{
				// move caret to last position
				int textLength = this.TextLength;
				int selStart = 0;
				int selEnd = 0;
				this.NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref selStart, ref selEnd);
				if (selStart != textLength || selEnd != textLength)
				{
					this.NativeMethods.SendMessage(EMMessage.EM_SETSEL, textLength, textLength);
				}
				// insert text and caret moves to the end of it
				this.StreamIn(rtf, ContentType.SF_RTF | ContentType.SF_SELECTION);
			}
		}

		/// <summary>
		/// Wraps text in an RTF HYPERLINK field whose instruction holds target in quotes and whose
		/// shown result is text underlined in color 1, then appends it through AppendRtf.
		/// </summary>
		public void AppendLink(string text, string target)
		{
			if (this.IsHandleCreated) 
			{
				string link = @"{\rtf1\ansi\ansicpg1252{\field{\*\fldinst{HYPERLINK """ + target + @"""}}{\fldrslt{\cf1\ul " + text + @"}}}}";
				this.AppendRtf(link);
			}
		}

		/// <summary>
		/// Stored inverted as ES_NOHIDESEL. The setter also updates the control option on a live
		/// window and raises HideSelectionChanged only when the style bit changed.
		/// </summary>
		public bool HideSelection
		{
			get { return !HasStyle(WindowStyles.ES_NOHIDESEL); }
			set 
			{
				if (AddStyle(WindowStyles.ES_NOHIDESEL, !value))
				{
					if (this.IsHandleCreated)
					{
						_Ctrl.SetControlOption(EditControlOptions.ECO_NOHIDESEL, !value);
					}
					OnHideSelectionChanged(EventArgs.Empty);
				}
			}
		}

		public event EventHandler HideSelectionChanged;
		protected virtual void OnHideSelectionChanged(EventArgs e)
		{
			if (HideSelectionChanged != null) HideSelectionChanged(this, e);
		}

		public event EventHandler ModifiedChanged;

		/// <summary>
		/// The multiline bit cannot change on a live window, so a change rebuilds it through
		/// RecreateHandle.
		/// </summary>
		public virtual bool Multiline
		{
			get { return HasStyle(WindowStyles.ES_MULTILINE); }
			set
			{
				if (AddStyle(WindowStyles.ES_MULTILINE, value))
				{
					if (this.IsHandleCreated)
					{
						RecreateHandle();
					}
					OnMultilineChanged(EventArgs.Empty);
				}
			}
		}

		public event EventHandler MultilineChanged;
		protected virtual void OnMultilineChanged(EventArgs e)
		{
			if (MultilineChanged != null) MultilineChanged(this, e);
		}

		/// <summary>
		/// Kept separately because the Style getter reflects the window, while CalcDesiredStyle
		/// needs the requested value.
		/// </summary>
		private bool _ReadOnly = false;
		public bool ReadOnly
		{
			get { return this._ReadOnly; }
			set 
			{
				// The field is always stored, but the option and event follow only an actual style
				// change.
				this._ReadOnly = value;
				if (AddStyle(WindowStyles.ES_READONLY, value))
				{
					if (this.IsHandleCreated)
					{
						_Ctrl.SetControlOption(EditControlOptions.ECO_READONLY, value);
					}
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		public event EventHandler ReadOnlyChanged;
		protected virtual void OnReadOnlyChanged(EventArgs e)
		{
			if (ReadOnlyChanged != null) ReadOnlyChanged(this, e);
		}

		/// <summary>
		/// Both bars by default, but CalcDesiredStyle drops the horizontal bar while WordWrap is
		/// true.
		/// </summary>
		ScrollBars _ScrollBars = ScrollBars.Both;
		public ScrollBars ScrollBars
		{
			get
			{
				return _ScrollBars;
			}
			// Updates the scroll bits and then rebuilds any live window, even when nothing
			// changed.
			set
			{
				this._ScrollBars = value; 

				WindowStyles s = Style;
				WindowStyles oldStyle = s;

				// horizontal scroll bar
				if (((int)this._ScrollBars & (int)ScrollBars.Horizontal) != 0)
				{
					s |= WindowStyles.WS_HSCROLL;
				}
				else
				{
					s &= ~WindowStyles.WS_HSCROLL;
				}

				// vertical scroll bar
				if (((int)this._ScrollBars & (int)ScrollBars.Vertical) != 0)
				{
					s |= WindowStyles.WS_VSCROLL;
				}
				else
				{
					s &= ~WindowStyles.WS_VSCROLL;
				}


				if (s != oldStyle)
				{
					Style = s;
				}

				if (this.IsHandleCreated)
				{
					this.RecreateHandle();
				}
			}
		}

		/// <summary>
		/// Packs a color as 0x00BBGGRR. Example: R 0x12, G 0x34, B 0x56 gives 0x563412.
		/// </summary>
		private static int ColorToWin32(Color c)
		{
			return (c.R | (c.G << 8) | (c.B << 16));
		}

		/// <summary>
		/// True only with a live window and a nonzero EM_CANPASTE reply for the given clipboard
		/// format.
		/// </summary>
		public bool CanPaste(string clipFormat)
		{
			return IsHandleCreated && this.NativeMethods.SendMessage(EMMessage.EM_CANPASTE, clipFormat, 0) != IntPtr.Zero;
		}

		public bool CanRedo
		{
			get
			{
				return this.IsHandleCreated && _Ctrl.SendV2Message(EMMessage.EM_CANREDO, 0, 0) != 0;
			}
		}

		public bool CanUndo
		{
			get
			{
				return this.IsHandleCreated && _Ctrl.SendV2Message(EMMessage.EM_CANUNDO, 0, 0) != 0;
			}
		}

		/// <summary>
		/// Replaces all content with an empty string through WM_SETTEXT; NativeWndProc then reports
		/// the text change.
		/// </summary>
		public void Clear()
		{
			if (this.IsHandleCreated)
			{
				this.NativeMethods.SendMessage(Renvaren.Controls.RichTextBox.EMMessage.WM_SETTEXT, 0, string.Empty);
			}
		}

		public void ClearUndo()
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SendV2Message(EMMessage.EM_EMPTYUNDOBUFFER, 0, 0);
			}
		}

		public void Redo()
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SendV2Message(EMMessage.EM_REDO, 0, 0);
			}
		}

		public void Undo()
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SendV2Message(EMMessage.EM_UNDO, 0, 0);
			}
		}

		public void Copy()
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SendV2Message(EMMessage.WM_COPY, 0, 0);
			}
		}

		public void Cut()
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SendV2Message(EMMessage.WM_CUT, 0, 0);
			}
		}

		public void Paste()
		{
			if (this.IsHandleCreated)
			{
				_Ctrl.SendV2Message(EMMessage.WM_PASTE, 0, 0);
			}
		}

		public void ScrollToCaret()
		{
			if (this.IsHandleCreated)
			{
				this.NativeMethods.SendMessage(EMMessage.EM_SCROLLCARET, 0, 0);
			}
		}

		/// <summary>
		/// Sends a predefined scroll action through EM_SCROLL.
		/// </summary>
		public void Scroll(ScrollAction scrollAction)
		{
			if (this.IsHandleCreated)
			{
				this.NativeMethods.SendMessage(EMMessage.EM_SCROLL, (int)scrollAction, 0);
			}
		}

		/// <summary>
		/// Scrolls vertically by cyScroll lines; negative values scroll up.
		/// </summary>
		public void Scroll(int cyScroll)
		{
			if (this.IsHandleCreated)
			{
				this.NativeMethods.SendMessage(EMMessage.EM_LINESCROLL, 0, cyScroll);
			}
		}

		/// <summary>
		/// Unlike the SelectionStart and SelectionLength setters, this does not report the change
		/// through CheckSelectionChanged.
		/// </summary>
		public void Select(int start, int length)
		{
			if (this.IsHandleCreated)
			{
				this.NativeMethods.SendMessage(EMMessage.EM_SETSEL, start, start + length);
			}
		}

		public void SelectAll()
		{
			if (this.IsHandleCreated)
			{
				// An end of -1 extends the selection to the end of the text.
				this.NativeMethods.SendMessage(EMMessage.EM_SETSEL, 0, -1);
			}
		}

		/// <summary>
		/// Keeps the start and collapses the selection to a caret there.
		/// </summary>
		public void DeselectAll()
		{
			this.SelectionLength = 0;
		}

		/// <summary>
		/// True by default, which combines with the default ScrollBars.Both to leave only the
		/// vertical bar.
		/// </summary>
		private bool _WordWrap = true;
		public bool WordWrap
		{
			get { return this._WordWrap; }
			set 
			{
				this._WordWrap = value;
				bool recreate;
				// Wrapping removes auto horizontal scrolling and the horizontal bar; not wrapping
				// only adds auto horizontal scrolling. The window is rebuilt only when the style
				// bits changed.
				if (this._WordWrap)
					recreate = AddStyle(WindowStyles.ES_AUTOHSCROLL | WindowStyles.WS_HSCROLL, false);
				else
					recreate = AddStyle(WindowStyles.ES_AUTOHSCROLL, true);

				if (recreate && this.IsHandleCreated)
				{
					RecreateHandle();
				}
			}
		}
		#endregion // Text properties and methods

		#region Zoom and colors
		/// <summary>
		/// Builds the message with the property name filled in; the caller decides whether to throw
		/// it.
		/// </summary>
		private static Exception NotSupportedRuntimePropChangeException(string propName)
		{
			string msg = string.Format("It is not possible to change the value of the {0} property if the control is already created.", propName);
			return new NotSupportedException(msg);
		}

		/// <summary>
		/// Before creation the getter returns 1.0 whatever value is stored.
		/// </summary>
		[DefaultValue(DefaultZoomFactor)]
		public float ZoomFactor
		{
			get
			{
				float factor = DefaultZoomFactor;
				if (this.IsHandleCreated)
				{
					factor = _Ctrl.ZoomFactor;
					// A zero from the control falls back to the stored factor; any other value
					// refreshes the stored one.
					if (factor == 0) factor = this._ZoomFactor;
					else this._ZoomFactor = factor;
				}
				return factor;
			}
			set
			{
				this._ZoomFactor = value;
				if (_Ctrl != null)
				{
					// Clamped to the control's range only while _Ctrl exists; before that the raw
					// value is stored and set on the control after creation.
					if (this._ZoomFactor < _Ctrl.ZoomMin) this._ZoomFactor = _Ctrl.ZoomMin;
					if (this._ZoomFactor > _Ctrl.ZoomMax) this._ZoomFactor = _Ctrl.ZoomMax;
				}
				if (this.IsHandleCreated)
				{
					_Ctrl.ZoomFactor = this._ZoomFactor;
				}
			}
		}

		float _ZoomFactor = DefaultZoomFactor;
		#endregion // Zoom and colors

		#region Settings

		/// <summary>
		/// Option bits kept for replay; only the auto word selection bit is read or written here.
		/// </summary>
		private EditControlOptions _ECOptions = (EditControlOptions)0;
		bool _Modified;

		/// <summary>
		/// The setter always stores the value. With a live window it syncs the native flag on every
		/// set when nobody listens to ModifiedChanged, but only on a real change when someone does,
		/// and then also raises the event.
		/// </summary>
		public bool Modified
		{
			get { return _Modified; }
			set
			{
				bool oldValue = _Modified;
				_Modified = value;

				if (this.IsHandleCreated)
				{
					if (this.ModifiedChanged == null)
					{
						this.NativeMethods.SendMessage(EMMessage.EM_SETMODIFY, value ? 1 : 0, 0);
					}
					else
					{
						if (oldValue != value)
						{
							this.NativeMethods.SendMessage(EMMessage.EM_SETMODIFY, value ? 1 : 0, 0);
							this.ModifiedChanged(this, EventArgs.Empty);
						}
					}
				}
			}
		}

		/// <summary>
		/// The setter sends EM_SETOPTIONS with OR and the bit to set it, or AND with the inverted
		/// bit to clear it, leaving the other options alone.
		/// </summary>
		public bool AutoWordSelection
		{
			get
			{
				return (_ECOptions & EditControlOptions.ECO_AUTOWORDSELECTION) != 0;
			}
			set
			{
				if (value)
				{
					_ECOptions |= EditControlOptions.ECO_AUTOWORDSELECTION;
				}
				else
				{
					_ECOptions &= ~EditControlOptions.ECO_AUTOWORDSELECTION;
				}
				if (this.IsHandleCreated)
				{
					_Ctrl.SendV2Message(EMMessage.EM_SETOPTIONS, value ? (int)ECOOP.OR : (int)ECOOP.AND, value ? (int)EditControlOptions.ECO_AUTOWORDSELECTION : ~(int)EditControlOptions.ECO_AUTOWORDSELECTION);
				}
			}
		}

		private bool _DetectUrls = false;
		/// <summary>
		/// Stored always and sent as EM_AUTOURLDETECT only to a live window.
		/// </summary>
		public bool DetectUrls
		{
			get
			{
				return _DetectUrls;
			}
			set
			{
				_DetectUrls = value;
				if (this.IsHandleCreated)
				{
					_Ctrl.SendV2Message(EMMessage.EM_AUTOURLDETECT, value ? 1 : 0, 0);
				}
			}
		}

		/// <summary>
		/// Read by NativeWndProc, which keeps mouse messages from the edit control while it is
		/// true.
		/// </summary>
		[DefaultValue(false)]
		public bool DisableSelection { get; set; }

		#endregion // Settings

		#region Events

		public event EventHandler HScroll;
		protected virtual void OnHScroll(EventArgs e)
		{
			if (HScroll != null) HScroll(this, e);
		}

		public event EventHandler SelectionChanged;
		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null) SelectionChanged(this, e);
		}
		private int _LastSelStart = 0;
		private int _LastSelEnd = 0;
		/// <summary>
		/// Raises SelectionChanged only when the range differs from the last one reported, so
		/// notifications and polling of the same selection fire it once. Example: last 3..3, then
		/// 3..3 does nothing, and 3..5 fires and is stored.
		/// </summary>
		private void CheckSelectionChanged(int start, int end)
		{
			if (start != this._LastSelStart || end != this._LastSelEnd)
			{
				this._LastSelStart = start;
				this._LastSelEnd = end;
				OnSelectionChanged(EventArgs.Empty);
			}
		}

		public event EventHandler VScroll;
		protected virtual void OnVScroll(EventArgs e)
		{
			if (VScroll != null) VScroll(this, e);
		}

		public event EventHandler<LinkClickedEventArgs> LinkClicked;
		protected virtual void OnLinkClicked(LinkClickedEventArgs e)
		{
			if (LinkClicked != null) LinkClicked(this, e);
		}

		public event EventHandler Protected;
		protected virtual void OnProtected(EventArgs e)
		{
			if (Protected != null) Protected(this, e);
		}

		#endregion // Events

		#endregion
	}
}

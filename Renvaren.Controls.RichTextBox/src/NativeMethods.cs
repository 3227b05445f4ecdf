// Stand-in for the missing native layer of the rich edit wrapper: the window calls on the one
// edit window (Handle) that RichTextBox and RichInkCtrl drive through messages. Windows CE goes
// to coredll.dll, desktop Windows to user32/gdi32; where no Win32 window exists (Mono on
// Linux/X11) Create hands out FormsNativeMethods, which shows the text in a Windows Forms control.
namespace Renvaren.Controls.RichTextBox {
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Signature of the managed window procedures that RichTextBox installs on the edit window and
	/// on its parent. Marshal.GetFunctionPointerForDelegate turns them into the raw pointer passed
	/// to SetWindowLong with GWL_WNDPROC.
	/// </summary>
	internal delegate int WndProcDelegate(IntPtr hWnd, WM msg, int wParam, int lParam);

	/// <summary>
	/// The edit control calls this during EM_STREAMIN and EM_STREAMOUT with a native buffer and its
	/// size cb. The callback sets transferred to the number of bytes it moved and returns nonzero
	/// to stop the transfer with an error.
	/// </summary>
	internal delegate int EditStreamCallback(IntPtr dwCookie, IntPtr buf, int cb, ref int transferred);

	/// <summary>
	/// Sequential layout makes the fields follow the native EDITSTREAM in order (cookie, error,
	/// callback). The control reads them by position, so the order must not change.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct EDITSTREAM {
		public IntPtr dwCookie;
		/// <summary>
		/// Written by the control when the transfer fails; SendStreamMsg returns it to the caller.
		/// </summary>
		public int dwError;
		public EditStreamCallback pfnCallback;
	}

	/// <summary>
	/// Each public method picks the coredll import under Windows CE and the desktop import
	/// otherwise. The methods are virtual so a subclass can replace the native calls entirely.
	/// </summary>
	internal class NativeMethods {
		private const string DllNameCE = "coredll.dll";
		private const string DllNameW32 = "user32.dll";
		private const string DllNameGdiW32 = "gdi32.dll";
		private const string DllNameKernelW32 = "kernel32.dll";

		/// <summary>
		/// Used as DispId attributes on the BackColor, BorderStyle and ForeColor properties of
		/// RichTextBox.
		/// </summary>
		public const int DISPID_BACKCOLOR = -501;
		public const int DISPID_BORDERSTYLE = -504;
		public const int DISPID_FORECOLOR = -513;

		/// <summary>
		/// RichTextBox combines SWP_NOMOVE and SWP_NOZORDER, so its SetWindowPos calls change only
		/// the size of the edit window.
		/// </summary>
		public const uint SWP_NOSIZE = 0x0001;
		public const uint SWP_NOMOVE = 0x0002;
		public const uint SWP_NOZORDER = 0x0004;

		/// <summary>The edit window all calls without an explicit window act on.</summary>
		public IntPtr Handle;

		/// <summary>
		/// Read from the platform on every call rather than cached.
		/// </summary>
		protected static bool UnderCE {
			get { return Environment.OSVersion.Platform == PlatformID.WinCE; }
		}

		/// <summary>
		/// Only the three Win32-family platform ids get the native implementation. Every other
		/// PlatformID value gets FormsNativeMethods.
		/// </summary>
		public static NativeMethods Create() {
			switch (Environment.OSVersion.Platform) {
				case PlatformID.WinCE:
				case PlatformID.Win32NT:
				case PlatformID.Win32Windows:
					return new NativeMethods();
				default:
					return new FormsNativeMethods();
			}
		}

		#region imports

		/// <summary>
		/// Each import has a CE and a desktop twin under one name stem, both bound to the wide
		/// entry point. The overloads below differ only in how wParam and lParam are marshalled.
		/// </summary>
		[DllImport(DllNameCE, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageCE(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport(DllNameW32, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageW32(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// The by-ref overload lets messages such as EM_GETSEL write the start and end positions
		/// back into the caller's two ints.
		/// </summary>
		[DllImport(DllNameCE, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageCE(IntPtr hWnd, int msg, ref int wParam, ref int lParam);
		[DllImport(DllNameW32, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageW32(IntPtr hWnd, int msg, ref int wParam, ref int lParam);

		/// <summary>
		/// The string is marshalled as a UTF-16 pointer, as WM_SETTEXT and EM_REPLACESEL expect.
		/// </summary>
		[DllImport(DllNameCE, EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		static extern IntPtr SendMessageCE(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
		[DllImport(DllNameW32, EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
		static extern IntPtr SendMessageW32(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

		/// <summary>
		/// The range is marshalled both ways, so what the control writes back is visible to the
		/// caller.
		/// </summary>
		[DllImport(DllNameCE, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageCE(IntPtr hWnd, int msg, IntPtr wParam, [In, Out] TEXTRANGE lParam);
		[DllImport(DllNameW32, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageW32(IntPtr hWnd, int msg, IntPtr wParam, [In, Out] TEXTRANGE lParam);

		/// <summary>
		/// Passed by reference so that the dwError value the control stores becomes visible in
		/// SendStreamMsg.
		/// </summary>
		[DllImport(DllNameCE, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageCE(IntPtr hWnd, int msg, IntPtr wParam, ref EDITSTREAM lParam);
		[DllImport(DllNameW32, EntryPoint = "SendMessageW")]
		static extern IntPtr SendMessageW32(IntPtr hWnd, int msg, IntPtr wParam, ref EDITSTREAM lParam);

		[DllImport(DllNameCE, EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode)]
		static extern IntPtr CreateWindowExCE(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);
		[DllImport(DllNameW32, EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode)]
		static extern IntPtr CreateWindowExW32(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

		[DllImport(DllNameCE, EntryPoint = "DestroyWindow")]
		static extern bool DestroyWindowCE(IntPtr hWnd);
		[DllImport(DllNameW32, EntryPoint = "DestroyWindow")]
		static extern bool DestroyWindowW32(IntPtr hWnd);

		[DllImport(DllNameCE, EntryPoint = "GetWindowLongW")]
		static extern int GetWindowLongCE(IntPtr hWnd, int nIndex);
		[DllImport(DllNameW32, EntryPoint = "GetWindowLongW")]
		static extern int GetWindowLongW32(IntPtr hWnd, int nIndex);

		[DllImport(DllNameCE, EntryPoint = "SetWindowLongW")]
		static extern IntPtr SetWindowLongCE(IntPtr hWnd, int nIndex, IntPtr dwNewLong);
		[DllImport(DllNameW32, EntryPoint = "SetWindowLongW")]
		static extern IntPtr SetWindowLongW32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);
		/// <summary>
		/// SetWindowLongPtrW exists only in the desktop user32. It is chosen for 64-bit processes
		/// so that a window procedure pointer is not cut to 32 bits.
		/// </summary>
		[DllImport(DllNameW32, EntryPoint = "SetWindowLongPtrW")]
		static extern IntPtr SetWindowLongW64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

		[DllImport(DllNameCE, EntryPoint = "CallWindowProcW")]
		static extern IntPtr CallWindowProcCE(IntPtr lpPrevWndFunc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport(DllNameW32, EntryPoint = "CallWindowProcW")]
		static extern IntPtr CallWindowProcW32(IntPtr lpPrevWndFunc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport(DllNameCE, EntryPoint = "DefWindowProcW")]
		static extern IntPtr DefWindowProcCE(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport(DllNameW32, EntryPoint = "DefWindowProcW")]
		static extern IntPtr DefWindowProcW32(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport(DllNameCE, EntryPoint = "SetWindowPos")]
		static extern bool SetWindowPosCE(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
		[DllImport(DllNameW32, EntryPoint = "SetWindowPos")]
		static extern bool SetWindowPosW32(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

		[DllImport(DllNameCE, EntryPoint = "SetFocus")]
		static extern IntPtr SetFocusCE(IntPtr hWnd);
		[DllImport(DllNameW32, EntryPoint = "SetFocus")]
		static extern IntPtr SetFocusW32(IntPtr hWnd);

		[DllImport(DllNameCE, EntryPoint = "GetDC")]
		static extern IntPtr GetDCCE(IntPtr hWnd);
		[DllImport(DllNameW32, EntryPoint = "GetDC")]
		static extern IntPtr GetDCW32(IntPtr hWnd);

		[DllImport(DllNameCE, EntryPoint = "ReleaseDC")]
		static extern int ReleaseDCCE(IntPtr hWnd, IntPtr hDC);
		[DllImport(DllNameW32, EntryPoint = "ReleaseDC")]
		static extern int ReleaseDCW32(IntPtr hWnd, IntPtr hDC);

		[DllImport(DllNameCE, EntryPoint = "GetDeviceCaps")]
		static extern int GetDeviceCapsCE(IntPtr hDC, int nIndex);
		[DllImport(DllNameGdiW32, EntryPoint = "GetDeviceCaps")]
		static extern int GetDeviceCapsW32(IntPtr hDC, int nIndex);

		[DllImport(DllNameCE, EntryPoint = "RegisterClipboardFormatW", CharSet = CharSet.Unicode)]
		static extern int RegisterClipboardFormatCE(string format);
		[DllImport(DllNameW32, EntryPoint = "RegisterClipboardFormatW", CharSet = CharSet.Unicode)]
		static extern int RegisterClipboardFormatW32(string format);

		[DllImport(DllNameCE, EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode)]
		static extern IntPtr LoadLibraryCE(string lpLibFileName);
		[DllImport(DllNameKernelW32, EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode)]
		static extern IntPtr LoadLibraryW32(string lpLibFileName);

		/// <summary>
		/// Has no CE/desktop pair and is bound to richink.dll by name. If the DLL or the entry
		/// point is absent, the first call throws, and InitRichInk catches that.
		/// </summary>
		[DllImport("richink.dll", EntryPoint = "InitRichInkDLL")]
		static extern void InitRichInkDLL();

		#endregion

		#region window creation

		/// <summary>
		/// Succeeds when a module handle is returned. The handle is neither kept nor freed, so the
		/// library stays loaded for the process.
		/// </summary>
		public virtual bool LoadLibrary(string dllName) {
			return (UnderCE ? LoadLibraryCE(dllName) : LoadLibraryW32(dllName)) != IntPtr.Zero;
		}

		/// <summary>Registers the RichInk window class; false where richink.dll is not present.</summary>
		public virtual bool InitRichInk() {
			// A missing DLL or entry point becomes false, and RichInkCtrl.Create then falls
			// through to its final exception.
			try {
				InitRichInkDLL();
				return true;
			} catch (DllNotFoundException) {
				return false;
			} catch (EntryPointNotFoundException) {
				return false;
			}
		}

		/// <summary>
		/// The window gets an empty title and no menu, instance or creation parameter. It returns
		/// zero on failure, and RichInkCtrl.Create checks for zero before trying the next window
		/// class.
		/// </summary>
		public virtual IntPtr CreateWindow(string className, uint style, uint styleEx, Rectangle rect, IntPtr hParent) {
			if (UnderCE) {
				return CreateWindowExCE(styleEx, className, string.Empty, style, rect.X, rect.Y, rect.Width, rect.Height, hParent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
			}
			return CreateWindowExW32(styleEx, className, string.Empty, style, rect.X, rect.Y, rect.Width, rect.Height, hParent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
		}

		public virtual bool DestroyWindow() {
			// Handle is cleared before the call, so code that runs during destruction already sees
			// IsHandleCreated as false. The saved copy h is the window that gets destroyed.
			IntPtr h = Handle;
			Handle = IntPtr.Zero;
			return UnderCE ? DestroyWindowCE(h) : DestroyWindowW32(h);
		}

		#endregion

		#region messages

		/// <summary>
		/// Overloads without a window argument act on Handle.
		/// </summary>
		public virtual IntPtr SendMessage(EMMessage msg, int wParam, int lParam) {
			return SendMessage(Handle, msg, wParam, lParam);
		}

		public virtual IntPtr SendMessage(IntPtr hWnd, EMMessage msg, int wParam, int lParam) {
			if (UnderCE) {
				// An int widened to IntPtr keeps its sign on 64-bit, so SelectAll's end value of
				// -1 still arrives as -1.
				return SendMessageCE(hWnd, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
			}
			return SendMessageW32(hWnd, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
		}

		public virtual IntPtr SendMessage(EMMessage msg, ref int wParam, ref int lParam) {
			if (UnderCE) {
				return SendMessageCE(Handle, (int)msg, ref wParam, ref lParam);
			}
			return SendMessageW32(Handle, (int)msg, ref wParam, ref lParam);
		}

		public virtual IntPtr SendMessage(EMMessage msg, int wParam, string lParam) {
			if (UnderCE) {
				return SendMessageCE(Handle, (int)msg, (IntPtr)wParam, lParam);
			}
			return SendMessageW32(Handle, (int)msg, (IntPtr)wParam, lParam);
		}

		/// <summary>The string names a clipboard format (EM_CANPASTE); its registered id is sent.</summary>
		public virtual IntPtr SendMessage(EMMessage msg, string wParam, int lParam) {
			// The same format name always yields the same registered id. A failed registration
			// yields 0, which is sent unchanged.
			int format = UnderCE ? RegisterClipboardFormatCE(wParam) : RegisterClipboardFormatW32(wParam);
			return SendMessage(Handle, msg, format, lParam);
		}

		public virtual IntPtr SendMessage(EMMessage msg, int wParam, TEXTRANGE lParam) {
			if (UnderCE) {
				return SendMessageCE(Handle, (int)msg, (IntPtr)wParam, lParam);
			}
			return SendMessageW32(Handle, (int)msg, (IntPtr)wParam, lParam);
		}

		/// <summary>
		/// EM_STREAMIN / EM_STREAMOUT with flags as wParam; the cookie reaches the callback as
		/// dwCookie. Returns the stream's error code (0 on success).
		/// </summary>
		public virtual int SendStreamMsg(EMMessage msg, EditStreamCallback callback, ContentType flags, int cookie) {
			EDITSTREAM es = new EDITSTREAM();
			// RichTextBox passes a cookie holding direction, character width and kind bits, which
			// EditStreamProc decodes from dwCookie.
			es.dwCookie = (IntPtr)cookie;
			es.pfnCallback = callback;
			if (UnderCE) {
				// The stream flags travel as wParam, cast through int to IntPtr.
				SendMessageCE(Handle, (int)msg, (IntPtr)(int)flags, ref es);
			} else {
				SendMessageW32(Handle, (int)msg, (IntPtr)(int)flags, ref es);
			}
			// The native side holds only a function pointer to the callback. KeepAlive keeps the
			// delegate reachable until the synchronous send has returned.
			GC.KeepAlive(callback);
			return es.dwError;
		}

		#endregion

		#region window procedure and position

		/// <summary>
		/// RichTextBox uses this only with GWL_STYLE, for which an int result is enough.
		/// </summary>
		public virtual int GetWindowLong(GetWindowLongCommand cmd) {
			return UnderCE ? GetWindowLongCE(Handle, (int)cmd) : GetWindowLongW32(Handle, (int)cmd);
		}

		/// <summary>
		/// Returns the previous value. For GWL_WNDPROC, RichTextBox stores it as the old procedure
		/// for chaining and for restoring later.
		/// </summary>
		public virtual IntPtr SetWindowLong(IntPtr hWnd, GetWindowLongCommand cmd, IntPtr value) {
			if (UnderCE) {
				return SetWindowLongCE(hWnd, (int)cmd, value);
			}
			if (IntPtr.Size == 8) {
				return SetWindowLongW64(hWnd, (int)cmd, value);
			}
			return SetWindowLongW32(hWnd, (int)cmd, value);
		}

		/// <summary>
		/// Reinterprets the bits instead of converting the value. For example, 0x80000000 becomes
		/// int.MinValue, and that is then sign-extended to IntPtr on 64-bit.
		/// </summary>
		public IntPtr SetWindowLong(IntPtr hWnd, GetWindowLongCommand cmd, uint value) {
			return SetWindowLong(hWnd, cmd, (IntPtr)unchecked((int)value));
		}

		/// <summary>
		/// Hands a message to the saved previous procedure. The pointer-sized result is cut to int.
		/// </summary>
		public virtual int CallWindowProc(IntPtr proc, IntPtr hWnd, WM msg, int wParam, int lParam) {
			if (UnderCE) {
				return (int)CallWindowProcCE(proc, hWnd, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
			}
			return (int)CallWindowProcW32(proc, hWnd, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
		}

		/// <summary>
		/// Always targets Handle, whatever window the hook was called for. RichTextBox uses it to
		/// keep a message away from the edit control's own procedure.
		/// </summary>
		public virtual int DefWindowProc(WM msg, int wParam, int lParam) {
			if (UnderCE) {
				return (int)DefWindowProcCE(Handle, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
			}
			return (int)DefWindowProcW32(Handle, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
		}

		/// <summary>
		/// Moves or sizes Handle. With SWP_NOZORDER set, hWndInsertAfter is ignored.
		/// </summary>
		public virtual bool SetWindowPos(IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags) {
			if (UnderCE) {
				return SetWindowPosCE(Handle, hWndInsertAfter, x, y, cx, cy, flags);
			}
			return SetWindowPosW32(Handle, hWndInsertAfter, x, y, cx, cy, flags);
		}

		/// <summary>
		/// Returns the window that had the focus before.
		/// </summary>
		public virtual IntPtr SetFocus() {
			return UnderCE ? SetFocusCE(Handle) : SetFocusW32(Handle);
		}

		#endregion

		#region device context

		/// <summary>
		/// Each device context obtained here must be released through ReleaseDC with the same
		/// window handle.
		/// </summary>
		public virtual IntPtr GetDC(IntPtr hWnd) {
			return UnderCE ? GetDCCE(hWnd) : GetDCW32(hWnd);
		}

		public virtual int ReleaseDC(IntPtr hWnd, IntPtr hDC) {
			return UnderCE ? ReleaseDCCE(hWnd, hDC) : ReleaseDCW32(hWnd, hDC);
		}

		/// <summary>
		/// On the desktop this goes to gdi32; under CE it goes to coredll like the other imports.
		/// </summary>
		public virtual int GetDeviceCaps(IntPtr hDC, int index) {
			return UnderCE ? GetDeviceCapsCE(hDC, index) : GetDeviceCapsW32(hDC, index);
		}

		#endregion
	}
}

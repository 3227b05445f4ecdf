/*
 * Wraps native window, message, keyboard and GDI calls so that one code path runs on both Windows
 * CE and desktop Windows. Most functions are imported twice, once from coredll.dll and once from
 * user32.dll or gdi32.dll, and a public wrapper picks one at call time by checking UnderCE. A few
 * wrappers also branch on pointer size. Some members serve only CE: the Pocket PC taskbar
 * handling, gesture recognition and the platform-type query. Two static fields are filled on first
 * read and then reused: whether an extra SetWindowLong library loads, and whether the device is a
 * Pocket PC.
 */
namespace Renvaren.UIElements.Internals
{
	using System;
	using System.Drawing;
	using System.Text;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.IO;

	static class NativeMethods
	{
		/// <summary>
		/// Library names for the two platforms: on CE coredll.dll carries both the window and GDI
		/// entry points, while the desktop splits them between user32.dll and gdi32.dll.
		/// </summary>
		private const string DllNameCE = "coredll.dll";
		private const string DllNameW32 = "user32.dll";
		private const string DllNameGdiW32 = "gdi32.dll";
		/// <summary>
		/// Action code passed to SystemParametersInfo by GetPocketPC to read the platform type
		/// string.
		/// </summary>
		private const uint SPI_GETPLATFORMTYPE = 0x101;
		/// <summary>
		/// Set in SHRGINFO.dwFlags by RecognizeGesture so that the recognized gesture comes back as
		/// the return value, which the comparison there relies on.
		/// </summary>
		private const int SHRG_RETURNCMD = 0x00000001;
		/// <summary>
		/// The SHRecognizeGesture result that RecognizeGesture counts as a context-menu gesture.
		/// </summary>
		private const int GN_CONTEXTMENU = 1000;

		#region asynchronous key state

		/// <summary>
		/// Each pair of imports like this one binds the same native function under two names, one
		/// per library. Callers go through the matching wrapper in the public methods region, which
		/// picks the import by UnderCE.
		/// </summary>
		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("GetAsyncKeyState"))]
		public static extern System.UInt16 GetAsyncKeyStateWCE(int vKey);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("GetAsyncKeyState"))]
		public static extern System.UInt16 GetAsyncKeyStateW32(int vKey);

		#endregion

		#region show window

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("ShowWindow"))]
		public extern static int ShowWindowCE(IntPtr hWnd, ShowWindowFlags flags);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("ShowWindow"))]
		public extern static int ShowWindowW32(IntPtr hWnd, ShowWindowFlags flags);

		public enum ShowWindowFlags : int
		{
			SW_HIDE = 0,
			SW_SHOWNORMAL = 1,
			SW_SHOW = 5,
			SW_SHOWNA = 8
		}

		#endregion

		#region GetFocus, SetFocus

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("GetFocus"))]
		public static extern IntPtr GetFocusCE();

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("GetFocus"))]
		public static extern IntPtr GetFocusW32();

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("SetFocus"))]
		public static extern IntPtr SetFocusCE(IntPtr hWnd);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("SetFocus"))]
		public static extern IntPtr SetFocusW32(IntPtr hWnd);

		#endregion

		#region create/destroy window

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("CreateWindowEx"), CharSet = CharSet.Unicode)]
		public extern static IntPtr CreateWindowExCE(
			ExtWndStyle dwExStyle,
			String lpClassName,
			String lpWindowName,
			WndStyle dwStyle,
			Int32 X,
			Int32 Y,
			Int32 nWidth,
			Int32 nHeight,
			IntPtr hWndParent,
			IntPtr hMenu,
			IntPtr hInstance,
			IntPtr lpParam);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("CreateWindowEx"), CharSet = CharSet.Unicode)]
		public extern static IntPtr CreateWindowExW32(
			ExtWndStyle dwExStyle,
			String lpClassName,
			String lpWindowName,
			WndStyle dwStyle,
			Int32 X,
			Int32 Y,
			Int32 nWidth,
			Int32 nHeight,
			IntPtr hWndParent,
			IntPtr hMenu,
			IntPtr hInstance,
			IntPtr lpParam);

		/// <summary>
		/// Sentinel handles. HWND_DESKTOP serves as the parent for CreateWindowEx, and the other
		/// three serve as hwndInsertAfter for SetWindowPos. HWND_TOP and HWND_DESKTOP share the
		/// zero value, so their meaning depends on which parameter receives them.
		/// </summary>
		public static readonly IntPtr HWND_DESKTOP = IntPtr.Zero;
		public static readonly IntPtr HWND_TOP = IntPtr.Zero;
		public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
		public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

		/// <summary>
		/// Flag enums like this one are combined with | and passed unchanged as the native style
		/// values.
		/// </summary>
		[System.Flags()]
		public enum WndStyle : uint
		{
			WS_CHILD = 0x40000000,
			WS_VISIBLE = 0x10000000,
			WS_CLIPSIBLINGS = 0x04000000,
			WS_CLIPCHILDREN = 0x02000000,
			WS_BORDER = 0x00800000,
			WS_POPUP = 0x80000000
		}

		[System.Flags()]
		public enum ExtWndStyle : uint
		{
			WS_EX_TOPMOST = 0x00000008,
			WS_EX_TOOLWINDOW = 0x00000080,
			WS_EX_ABOVESTARTUP = 0x20000000
		}

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("DestroyWindow"))]
		public extern static Int32 DestroyWindowCE(IntPtr hWnd);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("DestroyWindow"))]
		public extern static Int32 DestroyWindowW32(IntPtr hWnd);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = "SetParent")]
		public extern static IntPtr SetParentCE(IntPtr hwnd, IntPtr hwndParent);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = "SetParent")]
		public extern static IntPtr SetParentW32(IntPtr hwnd, IntPtr hwndParent);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = "GetParent")]
		public extern static IntPtr GetParentCE(IntPtr hwnd);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = "GetParent")]
		public extern static IntPtr GetParentW32(IntPtr hwnd);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = "SetWindowPos")]
		public static extern int SetWindowPosCE(
			IntPtr hwnd,
			IntPtr hwndInsertAfter,
			int x,
			int y,
			int dx,
			int dy,
			SetWindowPosFlags fuFlags);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = "SetWindowPos")]
		public static extern int SetWindowPosW32(
			IntPtr hwnd,
			IntPtr hwndInsertAfter,
			int x,
			int y,
			int dx,
			int dy,
			SetWindowPosFlags fuFlags);

		/// <summary>
		/// Combined bitwise and passed through as the native flags; ShowPopup uses SWP_NOSIZE |
		/// SWP_NOMOVE | SWP_SHOWWINDOW.
		/// </summary>
		[Flags()]
		public enum SetWindowPosFlags : uint
		{
			None = 0,

			/// <summary>Retains the current size (ignores the cx and cy parameters).</summary>
			SWP_NOSIZE = 0x0001,

			/// <summary>Retains the current position (ignores X and Y parameters).</summary>
			SWP_NOMOVE = 0x0002,

			/// <summary>Retains the current Z order (ignores the hWndInsertAfter parameter).</summary>
			SWP_NOZORDER = 0x0004,

			SWP_NOACTIVATE = 0x0010,
			SWP_FRAMECHANGED = 0x0020,  // The frame changed: send WM_NCCALCSIZE
			SWP_SHOWWINDOW = 0x0040,
			SWP_HIDEWINDOW = 0x0080,

			/// <summary>
			/// If the calling thread and the thread that owns the window are attached to different input queues,
			/// the system posts the request to the thread that owns the window.
			/// This prevents the calling thread from blocking its execution while other threads process the request.
			/// </summary>
			SWP_NOOWNERZORDER = 0x0200,
			SWP_NOSTARTUP = 0x4000000,
            SWP_STARTUP = 0x8000000
		}

		/// <summary>
		/// Fields follow the order of the native WINDOWPOS, so a pointer such as the lParam of
		/// WM_WINDOWPOSCHANGED can be marshalled into this struct.
		/// </summary>
		public struct WINDOWPOS
		{
			public IntPtr hwnd;
			public IntPtr hwndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			public SetWindowPosFlags flags;
		}

		#endregion

		#region SetWindowLong

		/// <summary>
		/// Tri-state cache: null until IsCustomSetWindowLongDll is first read, then whether
		/// SetWindowLong.dll loaded.
		/// </summary>
		private static bool? m_isCustomSetWindowLongDll = null;
		/// <summary>
		/// Loads SetWindowLong.dll at most once, on first read. A successful load makes
		/// SetWindowLong route CE calls to that library's export instead of coredll.dll.
		/// LoadLibrary is imported from coredll.dll, so this is read only on the CE branch of
		/// SetWindowLong.
		/// </summary>
		private static bool IsCustomSetWindowLongDll
		{
			get
			{
				if (!m_isCustomSetWindowLongDll.HasValue)
				{
					m_isCustomSetWindowLongDll = (NativeMethods.LoadLibrary("SetWindowLong.dll") != System.IntPtr.Zero);
				}
				return m_isCustomSetWindowLongDll.HasValue ? m_isCustomSetWindowLongDll.Value : false;
			}
		}
		
		[DllImport(NativeMethods.DllNameCE, EntryPoint = "SetWindowLong")]
		public extern static IntPtr SetWindowLongCE(IntPtr hWnd, GWL cmd, IntPtr val);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = "SetWindowLong")]
		public extern static IntPtr SetWindowLongW32(IntPtr hWnd, GWL cmd, IntPtr val);

		/// <summary>
		/// Desktop 64-bit entry point: SetWindowLong chooses it when IntPtr.Size is 8, because the
		/// 32-bit SetWindowLong stores only a 32-bit value.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
		public extern static IntPtr SetWindowLongW64(IntPtr hWnd, GWL cmd, IntPtr val);

		/// <summary>
		/// Same shape as SetWindowLongCE but with the index as a plain int. SetLastError lets a
		/// caller read the failure code through Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("SetWindowLong.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
		static extern IntPtr SetWindowLongCEEx(
			IntPtr hWnd,
			int nIndex,
			IntPtr newProc);

		/// <summary>
		/// Window-long index. WNDPROC replaces the window procedure; SetWindowLong returns the
		/// previous procedure, to which CallWindowProc can later forward messages.
		/// </summary>
		public enum GWL : int
		{
			WNDPROC = -4
		}

		#endregion

		#region LoadLibrary

		/// <summary>
		/// Called only by IsCustomSetWindowLongDll; a zero handle means the library could not be
		/// loaded.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode, SetLastError = true)]
		static extern IntPtr LoadLibrary(string lpLibFileName);
		
		#endregion

		#region CallWindowProc

		[DllImport(NativeMethods.DllNameCE, EntryPoint = "CallWindowProc")]
		public extern static IntPtr CallWindowProcCE(
			IntPtr prevWndFunc,
			IntPtr hWnd,
			WM msg,
			IntPtr wParam,
			IntPtr lParam);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = "CallWindowProc")]
		public extern static IntPtr CallWindowProcW32(
			IntPtr prevWndFunc,
			IntPtr hWnd,
			WM msg,
			IntPtr wParam,
			IntPtr lParam);

		/// <summary>
		/// Signature of a managed window procedure that can be installed with SetWindowLong and
		/// GWL.WNDPROC. The delegate must stay referenced for as long as it is installed, or the
		/// native side is left calling a collected delegate.
		/// </summary>
		public delegate IntPtr WndProcDelegate(
			IntPtr hWnd,
			WM msg,
			IntPtr wParam,
			IntPtr lParam);

		/// <summary>
		/// Holds only the message codes this library uses. WM_KEYDOWN and WM_KEYUP are adjacent
		/// values, which lets PeekKeyMsg peek at both as one range.
		/// </summary>
		public enum WM : int
		{
			WM_ACTIVATE = 0x0006,
			WM_NCACTIVATE = 0x0086,
			WM_SETFOCUS = 0x0007,
			WM_KILLFOCUS = 0x0008,
			WM_PAINT = 0x000F,
			WM_CANCELMODE = 0x001F,
			WM_WINDOWPOSCHANGED = 0x0047,
			WM_CAPTURECHANGED = 0x0215,
			WM_KEYDOWN = 0x0100,
			WM_KEYUP = 0x0101,
			WM_CHAR = 0x0102
		}

		#endregion

		#region PeekMessage

		/// <summary>
		/// 32-bit layout of the native MSG, with wParam and lParam as uint. A 64-bit desktop
		/// process reads into MSG64 instead and copies the result back into this shape.
		/// </summary>
		public struct MSG
		{
			public IntPtr hwnd;
			public uint message;
			public uint wParam;
			public uint lParam;
			public uint time;
			public int ptX;
			public int ptY;
		}

		[DllImport(NativeMethods.DllNameCE, EntryPoint = "PeekMessage")]
		public static extern int PeekMessageWCE(
			ref MSG msg,
			IntPtr hWnd,
			uint msgMin,
			uint msgMax,
			uint removeMsg);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = "PeekMessage")]
		public static extern int PeekMessageW32(
			ref MSG msg,
			IntPtr hWnd,
			uint msgMin,
			uint msgMax,
			uint removeMsg);

		/// <summary>
		/// Desktop message layout with pointer-sized wParam and lParam, used by 64-bit processes.
		/// </summary>
		private struct MSG64
		{
			public IntPtr hwnd;
			public uint message;
			public IntPtr wParam;
			public IntPtr lParam;
			public uint time;
			public int ptX;
			public int ptY;
			public uint lPrivate;
		}

		[DllImport(NativeMethods.DllNameW32, EntryPoint = "PeekMessage")]
		private static extern int PeekMessageW64(
			ref MSG64 msg,
			IntPtr hWnd,
			uint msgMin,
			uint msgMax,
			uint removeMsg);
		#endregion

		#region DC

		/// <summary>
		/// A DC obtained through GetDC must be returned with ReleaseDC for the same window. A DC
		/// from CreateCompatibleDC is freed with DeleteDC instead.
		/// </summary>
		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("GetDC"))]
		private extern static IntPtr GetDCCE(IntPtr hWnd);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("GetDC"))]
		private extern static IntPtr GetDCW32(IntPtr hWnd);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("ReleaseDC"))]
		private extern static Int32 ReleaseDCCE(IntPtr hWnd, IntPtr hDC);

		[DllImport(NativeMethods.DllNameW32, EntryPoint = ("ReleaseDC"))]
		private extern static Int32 ReleaseDCW32(IntPtr hWnd, IntPtr hDC);

		[DllImport(NativeMethods.DllNameGdiW32, EntryPoint = ("CreateCompatibleDC"), CharSet = CharSet.Unicode)]
		private extern static IntPtr CreateCompatibleDCW32(IntPtr hdc);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("CreateCompatibleDC"), CharSet = CharSet.Unicode)]
		private extern static IntPtr CreateCompatibleDCWCE(IntPtr hdc);

		[DllImport(NativeMethods.DllNameGdiW32, EntryPoint = ("DeleteDC"), CharSet = CharSet.Unicode)]
		private extern static bool DeleteDCW32(IntPtr hDC);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("DeleteDC"), CharSet = CharSet.Unicode)]
		private extern static bool DeleteDCWCE(IntPtr hDC);

		/// <summary>
		/// pBits receives the address of the bitmap's pixel memory. That memory belongs to the
		/// returned bitmap and stays valid until DeleteObject frees it.
		/// </summary>
		[DllImport(NativeMethods.DllNameGdiW32, EntryPoint = ("CreateDIBSection"), CharSet = CharSet.Unicode)]
		private extern static IntPtr CreateDIBSectionW32(IntPtr hdc, IntPtr hdr, uint colors, ref IntPtr pBits, IntPtr hFile, uint offset);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("CreateDIBSection"), CharSet = CharSet.Unicode)]
		private extern static IntPtr CreateDIBSectionWCE(IntPtr hdc, IntPtr hdr, uint colors, ref IntPtr pBits, IntPtr hFile, uint offset);

		[DllImport(NativeMethods.DllNameGdiW32, EntryPoint = ("SelectObject"), CharSet = CharSet.Unicode)]
		private extern static IntPtr SelectObjectW32(IntPtr hdc, IntPtr hObj);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("SelectObject"), CharSet = CharSet.Unicode)]
		private extern static IntPtr SelectObjectWCE(IntPtr hdc, IntPtr hObj);

		[DllImport(NativeMethods.DllNameGdiW32, EntryPoint = ("DeleteObject"), CharSet = CharSet.Unicode)]
		private extern static bool DeleteObjectW32(IntPtr hObj);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("DeleteObject"), CharSet = CharSet.Unicode)]
		private extern static bool DeleteObjectWCE(IntPtr hObj);

		[DllImport(NativeMethods.DllNameGdiW32, EntryPoint = ("SetDIBColorTable"), CharSet = CharSet.Unicode)]
		private extern static Int32 SetDIBColorTableW32(IntPtr hdc, uint uStartIndex, uint cEntries, RGBQUAD[] pColor);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("SetDIBColorTable"), CharSet = CharSet.Unicode)]
		private extern static Int32 SetDIBColorTableWCE(IntPtr hdc, uint uStartIndex, uint cEntries, RGBQUAD[] pColor);

		#endregion

		#region image transparency

		/// <summary>
		/// The desktop binds TransparentBlt from msimg32.dll and CE binds TransparentImage from
		/// coredll.dll. Both take the same arguments, so the TransparentImage wrapper forwards them
		/// unchanged.
		/// </summary>
		[DllImport("msimg32.dll", EntryPoint = ("TransparentBlt"), CharSet = CharSet.Unicode)]
		private extern static Int32 TransparentBltW32(IntPtr hdcDest, Int32 nXOriginDest, Int32 nYOriginDest, Int32 nWidthDest, Int32 hHeightDest,
			IntPtr hdcSrc, Int32 nXOriginSrc, Int32 nYOriginSrc, Int32 nWidthSrc, Int32 nHeightSrc, UInt32 crTransparent);

		[DllImport(NativeMethods.DllNameCE, EntryPoint = ("TransparentImage"), CharSet = CharSet.Unicode)]
		private extern static Int32 TransparentImageWCE(IntPtr hdcDest, Int32 nXOriginDest, Int32 nYOriginDest, Int32 nWidthDest, Int32 hHeightDest,
			IntPtr hdcSrc, Int32 nXOriginSrc, Int32 nYOriginSrc, Int32 nWidthSrc, Int32 nHeightSrc, UInt32 crTransparent);

		#endregion

		#region set viewport org
		/// <summary>
		/// lpPoint is a raw pointer, so a caller that does not need the previous origin can pass
		/// IntPtr.Zero.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "SetViewportOrgEx")]
		private extern static Int32 SetViewportOrgExCE([In()] IntPtr hdc, Int32 X, Int32 Y, [In()] IntPtr lpPoint);

		[DllImport("gdi32.dll", EntryPoint = "SetViewportOrgEx")]
		private extern static Int32 SetViewportOrgExW32([In()] IntPtr hdc, Int32 X, Int32 Y, [In()] IntPtr lpPoint);
		#endregion

		#region SHFullscreen

		public enum SHFullScreenFlags : int
		{
			HIDETASKBAR = 0x02
		}

		/// <summary>
		/// In this class only ShowPopup and ShowFullscreen call this, and both first check that the
		/// device is a Pocket PC.
		/// </summary>
		[DllImport("aygshell.dll", EntryPoint = ("SHFullScreen"), CharSet = CharSet.Unicode)]
		public extern static int SHFullScreen(IntPtr hwndRequester, SHFullScreenFlags dwState);

		#endregion

		#region Launch application

		/// <summary>
		/// These three bind only to coredll.dll. In this class they are used only by the taskbar
		/// helpers, which run only on a Pocket PC.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
		public extern static IntPtr FindWindow(string className, string wndName);

		[DllImport("coredll.dll", EntryPoint = "MoveWindow", CharSet = CharSet.Unicode)]
		private extern static int MoveWindow(IntPtr hwnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

		[DllImport("coredll.dll", EntryPoint = "GetWindowRect", CharSet = CharSet.Unicode)]
		private extern static int GetWindowRect(IntPtr hWnd, ref RECT lpRect);
		#endregion

		#region platform detection

		/// <summary>
		/// Evaluated on every call rather than cached; almost every wrapper below branches on it.
		/// </summary>
		public static bool UnderCE
		{
			get
			{
				return Environment.OSVersion.Platform == PlatformID.WinCE;
			}
		}

		#endregion
		
		#region SystemParametersInfo

		/// <summary>
		/// Imported only from coredll.dll; GetPocketPC, its only caller, is reached only when
		/// UnderCE is true.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "SystemParametersInfoW", CharSet = CharSet.Unicode)]
		private extern static int SystemParametersInfo4Strings(uint uiAction, uint uiParam, StringBuilder pvParam, uint fWinIni);

		#endregion
		
		#region Recognize Gesture
		/// <summary>
		/// Sequential layout for the native gesture-info struct. ptDownx and ptDowny stand in for
		/// its point member as two ints.
		/// </summary>
		private struct SHRGINFO 
		{
			public int cbSize;
			public IntPtr hwndClient;
			public int ptDownx;
			public int ptDowny;
			public int dwFlags;
		}

		[DllImport("aygshell.dll", EntryPoint = "SHRecognizeGesture")]
		private static extern int SHRecognizeGesture(ref SHRGINFO shrg);
		#endregion

		#region RGBQUAD

		/// <summary>
		/// Four bytes in blue, green, red, reserved order, the layout of a native color-table
		/// entry, so SetDIBColorTable passes arrays of this struct straight to GDI.
		/// </summary>
		public struct RGBQUAD
		{
			public byte rgbBlue;
			public byte rgbGreen;
			public byte rgbRed;
			public byte rgbReserved;

			/// <summary>
			/// Constructor
			/// </summary>
			public RGBQUAD(byte b, byte g, byte r)
			{
				rgbBlue = b;
				rgbGreen = g;
				rgbRed = r;
				// Both constructors set the fourth byte to 255.
				rgbReserved = 255;
			}

			/// <summary>
			/// Constructor
			/// </summary>
			public RGBQUAD(Color color)
			{
				rgbBlue = color.B;
				rgbGreen = color.G;
				rgbRed = color.R;
				rgbReserved = 255;
			}

			/// <summary>
			/// Writes RGBQUAD structure to stream
			/// </summary>
			public void Write(BinaryWriter stream)
			{
				stream.Write(rgbBlue);
				stream.Write(rgbGreen);
				stream.Write(rgbRed);
				stream.Write(rgbReserved);
			}

			/// <summary>
			/// Reads RGBQUAD structure from stream
			/// </summary>
			public int Read(BinaryReader stream)
			{
				rgbBlue = stream.ReadByte();
				rgbGreen = stream.ReadByte();
				rgbRed = stream.ReadByte();
				rgbReserved = stream.ReadByte();
				// Reports the number of bytes consumed, which is always 4.
				return 4;
			}

			/// <summary>
			/// Converts rgbquad structure to byte array
			/// </summary>
			public byte[] ToArray()
			{
				return new byte[] { rgbBlue, rgbGreen, rgbRed, rgbReserved };
			}

			/// <summary>
			/// Converts rgbquad to UInt32
			/// </summary>
			public UInt32 ToUInt32()
			{
				// Packs the bytes from high to low as reserved, blue, green, red. For example,
				// b=0x10, g=0x20, r=0x30 with reserved 255 gives 0xFF102030, with red in the
				// lowest byte.
				return (UInt32)((UInt32)this.rgbReserved << 24 | (UInt32)this.rgbBlue << 16 | (UInt32)this.rgbGreen << 8 | (UInt32)this.rgbRed);
			}

			/// <summary>
			/// Converts rgb to color
			/// </summary>
			public Color ToColor()
			{
				// The reserved byte is dropped; the three-argument FromArgb gives a fully opaque
				// color.
				return Color.FromArgb(rgbRed, rgbGreen, rgbBlue);
			}
			
			/// <summary>
			/// Writes RGB quad to pointer
			/// </summary>
			public void WriteToPtr(IntPtr ptr, int ofs)
			{
				// Writes the same byte order as Write and ToArray, starting at byte offset ofs.
				// The caller must make sure ptr has room for bytes ofs through ofs+3.
				Marshal.WriteByte(ptr, ofs, rgbBlue);
				Marshal.WriteByte(ptr, ofs + 1, rgbGreen);
				Marshal.WriteByte(ptr, ofs + 2, rgbRed);
				Marshal.WriteByte(ptr, ofs + 3, rgbReserved);
			}
		}
		#endregion

		#region public methods

		/// <summary>
		/// state of shift key
		/// </summary>
		public static bool ShiftState
		{
			// GetAsyncKeyState sets the high bit, 0x8000, while the key is held; the other bits
			// are ignored here.
			get { return (GetAsyncKeyState((int)Keys.ShiftKey) & 0x8000) != 0; }
		}

		/// <summary>
		/// gets asynchronous key state
		/// </summary>
		/// <param name="vKey">key</param>
		/// <returns>key state</returns>
		public static UInt16 GetAsyncKeyState(int vKey)
		{
			if (UnderCE)
				return GetAsyncKeyStateWCE(vKey);
			return GetAsyncKeyStateW32(vKey);
		}

		/// <summary>
		/// PInvoke call of win32 ShowWindow
		/// </summary>
		/// <param name="hWnd">window handle</param>
		/// <param name="flags">how to show window</param>
		/// <returns>previous state of window</returns>
		public static Int32 ShowWindow(IntPtr hWnd, ShowWindowFlags flags)
		{
			if (UnderCE)
				return ShowWindowCE(hWnd, flags);
			return ShowWindowW32(hWnd, flags);
		}

		public static IntPtr GetFocus()
		{
			if (UnderCE)
				return GetFocusCE();
			return GetFocusW32();
		}

		public static IntPtr SetFocus(IntPtr hWnd)
		{
			if (UnderCE)
				return SetFocusCE(hWnd);
			return SetFocusW32(hWnd);
		}

		public static IntPtr CreateWindowEx(
			ExtWndStyle dwExStyle,
			String lpClassName,
			String lpWindowName,
			WndStyle dwStyle,
			Int32 X,
			Int32 Y,
			Int32 nWidth,
			Int32 nHeight,
			IntPtr hWndParent,
			IntPtr hMenu,
			IntPtr hInstance,
			IntPtr lpParam)
		{
			if (UnderCE)
				return CreateWindowExCE(dwExStyle, lpClassName, lpWindowName, dwStyle, X, Y, nWidth, nHeight, hWndParent, hMenu, hInstance, lpParam);
			return CreateWindowExW32(dwExStyle, lpClassName, lpWindowName, dwStyle, X, Y, nWidth, nHeight, hWndParent, hMenu, hInstance, lpParam);
		}

		public static Int32 DestroyWindow(IntPtr hWnd)
		{
			if (UnderCE)
				return DestroyWindowCE(hWnd);
			return DestroyWindowW32(hWnd);
		}

		public static IntPtr SetParent(IntPtr hwnd, IntPtr hwndParent)
		{
			if (UnderCE)
				return SetParentCE(hwnd, hwndParent);
			return SetParentW32(hwnd, hwndParent);
		}

		public static IntPtr GetParent(IntPtr hwnd)
		{
			if (UnderCE)
				return GetParentCE(hwnd);
			return GetParentW32(hwnd);
		}

		public static int SetWindowPos(
			IntPtr hwnd,
			IntPtr hwndInsertAfter,
			int x,
			int y,
			int dx,
			int dy,
			SetWindowPosFlags fuFlags)
		{
			if (UnderCE)
				return SetWindowPosCE(hwnd, hwndInsertAfter, x, y, dx, dy, fuFlags);
			return SetWindowPosW32(hwnd, hwndInsertAfter, x, y, dx, dy, fuFlags);
		}

		/// <summary>
		/// PInvoke call of SetWindowLong Ptr
		/// </summary>
		/// <param name="hWnd">window handle</param>
		/// <param name="cmd">command</param>
		/// <param name="val">new value</param>
		/// <returns>previous value</returns>
		public static IntPtr SetWindowLong(IntPtr hWnd, GWL cmd, IntPtr val)
		{
			if (UnderCE)
			{
                // Under CE, uses SetWindowLong.dll when it loaded and coredll.dll otherwise. This
                // is the only read of IsCustomSetWindowLongDll, so the library load happens on the
                // first CE call.
                return IsCustomSetWindowLongDll ? SetWindowLongCEEx(hWnd, (int)cmd, val) : SetWindowLongCE(hWnd, cmd, val);
			}

			// On the desktop, IntPtr.Size picks SetWindowLongPtr for 64-bit processes and
			// SetWindowLong for 32-bit ones.
			return System.IntPtr.Size == 8 ? SetWindowLongW64(hWnd, cmd, val) : SetWindowLongW32(hWnd, cmd, val);
		}

		public static IntPtr CallWindowProc(
			IntPtr prevWndFunc,
			IntPtr hWnd,
			WM msg,
			IntPtr wParam,
			IntPtr lParam
		)
		{
			if (UnderCE)
				return CallWindowProcCE(prevWndFunc, hWnd, msg, wParam, lParam);
			return CallWindowProcW32(prevWndFunc, hWnd, msg, wParam, lParam);
		}

		/// <summary>
		/// PInvoke call of win32 PeekMessage
		/// </summary>
		/// <param name="msg">message</param>
		/// <param name="hWnd">window handle</param>
		/// <param name="msgMin">minimal message</param>
		/// <param name="msgMax">maximal message</param>
		/// <param name="removeMsg">remove method</param>
		public static Int32 PeekMessage(
			ref MSG msg,
			IntPtr hWnd,
			UInt32 msgMin,
			UInt32 msgMax,
			UInt32 removeMsg)
		{
			if (UnderCE)
				return PeekMessageWCE(ref msg, hWnd, msgMin, msgMax, removeMsg);
			// A 64-bit desktop process needs the pointer-sized MSG64 layout. Fields are copied
			// into the caller's MSG only when a message was found; otherwise msg is left as it
			// was.
			if (System.IntPtr.Size == 8)
			{
				MSG64 msg64 = new MSG64();
				int result = PeekMessageW64(ref msg64, hWnd, msgMin, msgMax, removeMsg);
				if (result != 0)
				{
					msg.hwnd = msg64.hwnd;
					msg.message = msg64.message;
					// unchecked keeps only the low 32 bits without throwing even in a checked
					// build; for example, 0x100000041 becomes 0x41.
					msg.wParam = unchecked((uint)msg64.wParam.ToInt64());
					msg.lParam = unchecked((uint)msg64.lParam.ToInt64());
					msg.time = msg64.time;
					msg.ptX = msg64.ptX;
					msg.ptY = msg64.ptY;
				}
				return result;
			}
			return PeekMessageW32(ref msg, hWnd, msgMin, msgMax, removeMsg);
		}

		/// <summary>
		/// PInclode call for win32 GetDC
		/// </summary>
		/// <param name="hWnd">window handle</param>
		/// <returns>handle to device context</returns>
		public static IntPtr GetDC(IntPtr hWnd)
		{
			if (UnderCE)
				return GetDCCE(hWnd);
			return GetDCW32(hWnd);
		}

		/// <summary>
		/// PInclode call for win32 ReleaseDC
		/// </summary>
		/// <param name="hWnd">window handle</param>
		/// <param name="hDC">device context handle</param>
		/// <returns>0 for no hDC release</returns>
		public static Int32 ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			if (UnderCE)
				return ReleaseDCCE(hWnd, hDC);
			return ReleaseDCW32(hWnd, hDC);
		}

		/// <summary>
		/// PInclode call for win32 CreateCompatibleDC
		/// </summary>
		/// <param name="hdc">handle to a device context</param>
		/// <returns>A handle to a memory device context indicates success. NULL indicates failure.</returns>
		public static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			if (UnderCE)
				return CreateCompatibleDCWCE(hdc);
			return CreateCompatibleDCW32(hdc);
		}

		/// <summary>
		/// PInclode call for win32 DeleteDC
		/// </summary>
		/// <param name="hdc">handle to a memory device context</param>
		/// <returns>true indicates success</returns>
		public static bool DeleteDC(IntPtr hdc)
		{
			if (UnderCE)
				return DeleteDCWCE(hdc);
			return DeleteDCW32(hdc);
		}

		/// <summary>
		/// create device independent bitmap
		/// </summary>
		public static IntPtr CreateDIBSection(IntPtr hdc, IntPtr hdr, uint colors, ref IntPtr pBits, IntPtr hFile, uint offset)
		{
			if (UnderCE)
				return CreateDIBSectionWCE(hdc, hdr, colors, ref pBits, hFile, offset);
			return CreateDIBSectionW32(hdc, hdr, colors, ref pBits, hFile, offset);
		}

		/// <summary>
		/// select gdi object
		/// </summary>
		/// <param name="hdc">destination dc</param>
		/// <param name="hObj">source handle</param>
		/// <returns>previous object</returns>
		public static IntPtr SelectObject(IntPtr hdc, IntPtr hObj)
		{
			if (UnderCE)
				return SelectObjectWCE(hdc, hObj);
			return SelectObjectW32(hdc, hObj);
		}

		/// <summary>
		/// Deletes a gdi object
		/// </summary>
		/// <param name="hObj">gdi object</param>
		/// <returns>true indicates success</returns>
		public static bool DeleteObject(IntPtr hObj)
		{
			if (UnderCE)
				return DeleteObjectWCE(hObj);
			return DeleteObjectW32(hObj);
		}

		/// <summary>
		/// Sets the colors in the color table of the DIB section currently selected into the device context
		/// </summary>
		/// <param name="hdc">device content</param>
		public static Int32 SetDIBColorTable(IntPtr hdc, uint uStartIndex, uint cEntries, RGBQUAD[] pColor)
		{
			if (UnderCE)
				return SetDIBColorTableWCE(hdc, uStartIndex, cEntries, pColor);
			return SetDIBColorTableW32(hdc, uStartIndex, cEntries, pColor);
		}

		/// <summary>
		/// draws transparent bitmap
		/// </summary>
		public static Int32 TransparentImage(IntPtr hdcDest, Int32 nXOriginDest, Int32 nYOriginDest, Int32 nWidthDest, Int32 hHeightDest,
			IntPtr hdcSrc, Int32 nXOriginSrc, Int32 nYOriginSrc, Int32 nWidthSrc, Int32 nHeightSrc, UInt32 crTransparent)
		{
			if (UnderCE)
				return TransparentImageWCE(hdcDest, nXOriginDest, nYOriginDest, nWidthDest, hHeightDest,
					hdcSrc, nXOriginSrc, nYOriginSrc, nWidthSrc, nHeightSrc, crTransparent);
			return TransparentBltW32(hdcDest, nXOriginDest, nYOriginDest, nWidthDest, hHeightDest,
				hdcSrc, nXOriginSrc, nYOriginSrc, nWidthSrc, nHeightSrc, crTransparent);
		}


		#endregion

		#region set viewport
		public static int SetViewportOrgEx(IntPtr hdc, int X, int Y, IntPtr lpPoint)
		{
			if (UnderCE)
				return NativeMethods.SetViewportOrgExCE(hdc, X, Y, lpPoint);
			else
				return NativeMethods.SetViewportOrgExW32(hdc, X, Y, lpPoint);
		}
		#endregion

		#region key checking

		/// <summary>
		/// Peeks key from key message queue
		/// </summary>
		/// <param name="hWnd">window handle</param>
		/// <returns>key</returns>
		public static Keys PeekKeyMsg(System.IntPtr hWnd)
		{
			// The range WM_KEYDOWN to WM_KEYUP limits the peek to key-down and key-up messages. A
			// removeMsg of 0 leaves the message in the queue, so normal dispatch still receives
			// it.
			NativeMethods.MSG keyMsg = new NativeMethods.MSG();
			// peek message
			if (NativeMethods.PeekMessage(ref keyMsg, hWnd, (uint)WM.WM_KEYDOWN, (uint)WM.WM_KEYUP, 0) == 0)
				return Keys.None;
			// For these two messages wParam is the virtual-key code, so it casts directly to Keys.
			// A key-up message returns its key just as a key-down does.
			return (Keys)(int)keyMsg.wParam;
		}

		public static Keys CheckKeyState(params Keys[] keySet)
		{
			// Returns the first key, in argument order, that is currently held. With no arguments,
			// or none held, the result is Keys.None.
			foreach (Keys key in keySet)
			{
				if ((NativeMethods.GetAsyncKeyState((int)key) & 0x8000) != 0)
				{
					return key;
				}
			}
			return Keys.None;
		}
		#endregion

		#region showing editor

		public static void ShowPopup(IntPtr hWnd, bool onCreate)
		{
			// Empty bounds mean the taskbar was not moved, which the finally block uses to skip
			// restoring it.
			Rectangle bounds = Rectangle.Empty;
			bool isPocketPC = IsPocketPC == PocketPCPlatform.Yes;

			// The taskbar stays off screen only while the window is shown and SHFullScreen runs.
			// The finally block moves it back to its saved bounds even if one of those calls
			// throws.
			try
			{
				// hiding taskbar
				if (isPocketPC)
					bounds = HideTaskBar();

				// showing window
				if (onCreate)
				{
					// With SWP_NOSIZE and SWP_NOMOVE the zero coordinates are ignored, so the call
					// only raises the window to the top of the Z order and shows it.
					IntPtr insAfter = HWND_TOP;
					SetWindowPos(hWnd, insAfter, 0, 0, 0, 0, 
						NativeMethods.SetWindowPosFlags.SWP_NOSIZE | 
						NativeMethods.SetWindowPosFlags.SWP_NOMOVE | 
						NativeMethods.SetWindowPosFlags.SWP_SHOWWINDOW);
				}
				else
				{					
					NativeMethods.ShowWindow(hWnd, NativeMethods.ShowWindowFlags.SW_SHOW);
				}
				
				// hiding taskbar
				if (isPocketPC)
					NativeMethods.SHFullScreen(hWnd, NativeMethods.SHFullScreenFlags.HIDETASKBAR);
			}
			finally
			{
				// showing taskbar
				if (isPocketPC && !bounds.IsEmpty)
					ShowTaskBar(bounds);
			}
		}

		/// <summary>
		/// Does nothing unless the device is a Pocket PC. Unlike ShowPopup, it does not move the
		/// taskbar; it only asks SHFullScreen to hide it.
		/// </summary>
		public static void ShowFullscreen(IntPtr hWnd)
		{
			if (IsPocketPC == PocketPCPlatform.Yes)
			{
				// hiding taskbar
				NativeMethods.SHFullScreen(hWnd, NativeMethods.SHFullScreenFlags.HIDETASKBAR);
			}
		}

		private static void ShowTaskBar(System.Drawing.Rectangle bounds)
		{
			// Finds the taskbar by window class; if no such window exists, nothing is moved.
			IntPtr hTaskBar = FindWindow("HHTaskBar", "");
			if (hTaskBar != IntPtr.Zero)
			{
				MoveWindow(hTaskBar, bounds.X, bounds.Y, bounds.Width, bounds.Height, false);
			}
		}

		private static Rectangle HideTaskBar()
		{
			Rectangle bounds = Rectangle.Empty;
			IntPtr hTaskBar = FindWindow("HHTaskBar", "");
			if (hTaskBar != IntPtr.Zero)
			{
				RECT taskBarRect = new RECT();
				GetWindowRect(hTaskBar, ref taskBarRect);
				bounds = taskBarRect.ToRectangle();
				// Keeps x, width and height but sets the top to the primary screen's bottom edge,
				// pushing the bar below the visible area. The bounds returned are those read
				// before the move.
				MoveWindow(hTaskBar, bounds.X, Screen.PrimaryScreen.Bounds.Bottom, bounds.Width, bounds.Height, false);
			}
			return bounds;
		}
		#endregion				

		/// <summary>
		/// Unknown is the starting value of m_isPocketPC and means the check has not run yet.
		/// </summary>
		private enum PocketPCPlatform:int
		{			
			Unknown = 0,										
			Yes,
			No
		};		

		private static PocketPCPlatform m_isPocketPC = PocketPCPlatform.Unknown;

		private static PocketPCPlatform IsPocketPC
		{
			get 
            {
				if (m_isPocketPC == PocketPCPlatform.Unknown)
				{
					// The && short-circuits, so GetPocketPC and its coredll import run only under
					// CE; any other platform caches No without calling it.
					m_isPocketPC = UnderCE && GetPocketPC() ? PocketPCPlatform.Yes : PocketPCPlatform.No;
				}
				return m_isPocketPC; 
			}			
		}

		private static bool GetPocketPC()
		{
			// A 50-character buffer whose capacity is passed to the native call as the buffer
			// size.
			StringBuilder s = new StringBuilder(50);
			SystemParametersInfo4Strings(SPI_GETPLATFORMTYPE, (uint)s.Capacity, s, 0);
			// The comparison ignores case. A failed query leaves the builder empty, which compares
			// unequal and gives false.
			return String.Compare(s.ToString(), "PocketPC", true) == 0;
		}

		public static bool RecognizeGesture(IntPtr handle, int x, int y)
		{
			try
			{
				NativeMethods.SHRGINFO shrg = new SHRGINFO();
				// cbSize is filled from the marshalled size of the struct so the native side can
				// check which layout it received.
				shrg.cbSize = Marshal.SizeOf(shrg);
				shrg.hwndClient = handle;
				shrg.dwFlags = SHRG_RETURNCMD;
				shrg.ptDownx = x;
				shrg.ptDowny = y;

				//The SHRecognizeGesture function returns one of the following predefined gestures as a signed integer. 
				//Upon failure, the function returns -2000 (Gesture value error). GN_CONTEXTMENU (1000). 
				//Notifies the application that the user has performed a gesture for invoking a context menu. 
				int returnValue = NativeMethods.SHRecognizeGesture(ref shrg);
				return returnValue == GN_CONTEXTMENU;
			}
			catch
			{
			}
			// Reached only after the empty catch. Any exception from filling the struct or from
			// the native call, such as the library not being present, yields false.
			return false;
		}
	}
}

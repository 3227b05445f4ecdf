// Stand-in for the missing message, style and structure declarations of the rich edit /
// RichInk wrapper (values from the public Win32 and Windows CE headers).
namespace Renvaren.Controls.RichTextBox {
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>Messages sent to the edit window.</summary>
	internal enum EMMessage : int {
		/// <summary>
		/// The WM_ values share this enum with the EM_ ones because the same SendMessage overloads
		/// carry both. Entries written 0x0400 + n are offsets from WM_USER.
		/// </summary>
		WM_SETTEXT = 0x000C,
		WM_GETTEXTLENGTH = 0x000E,
		WM_CUT = 0x0300,
		WM_COPY = 0x0301,
		WM_PASTE = 0x0302,
		WM_CLEAR = 0x0303,
		EM_GETSEL = 0x00B0,
		EM_SETSEL = 0x00B1,
		EM_SCROLL = 0x00B5,
		EM_LINESCROLL = 0x00B6,
		EM_SCROLLCARET = 0x00B7,
		EM_SETMODIFY = 0x00B9,
		EM_REPLACESEL = 0x00C2,
		EM_CANUNDO = 0x00C6,
		EM_UNDO = 0x00C7,
		EM_EMPTYUNDOBUFFER = 0x00CD,
		EM_SETREADONLY = 0x00CF,
		EM_CANPASTE = 0x0400 + 50,
		EM_GETCHARFORMAT = 0x0400 + 58,
		EM_GETPARAFORMAT = 0x0400 + 61,
		EM_GETSELTEXT = 0x0400 + 62,
		EM_SETBKGNDCOLOR = 0x0400 + 67,
		EM_SETCHARFORMAT = 0x0400 + 68,
		EM_SETEVENTMASK = 0x0400 + 69,
		EM_SETPARAFORMAT = 0x0400 + 71,
		EM_STREAMIN = 0x0400 + 73,
		EM_STREAMOUT = 0x0400 + 74,
		EM_GETTEXTRANGE = 0x0400 + 75,
		EM_SETOPTIONS = 0x0400 + 77,
		EM_REDO = 0x0400 + 84,
		EM_CANREDO = 0x0400 + 85,
		EM_AUTOURLDETECT = 0x0400 + 91,
		EM_GETZOOM = 0x0400 + 224,
		EM_SETZOOM = 0x0400 + 225,
		// RichInk (Windows CE) messages; EM_GETSTYLE / EM_SETSTYLE are undocumented, their
		// numbers here are placeholders to be checked on the device.
		EM_UNDOEVENT = 0x0400 + 834,
		EM_REDOEVENT = 0x0400 + 835,
		EM_GETSTYLE = 0x0400 + 306,
		EM_SETSTYLE = 0x0400 + 307,
	}

	/// <summary>Messages seen by the window procedures.</summary>
	internal enum WM : int {
		/// <summary>
		/// Several values repeat EMMessage values, so a message sent as one can be compared as the
		/// other.
		/// </summary>
		WM_DESTROY = 0x0002,
		WM_SETFOCUS = 0x0007,
		WM_KILLFOCUS = 0x0008,
		WM_SETTEXT = 0x000C,
		WM_PAINT = 0x000F,
		WM_SETCURSOR = 0x0020,
		WM_NOTIFY = 0x004E,
		WM_KEYDOWN = 0x0100,
		WM_KEYUP = 0x0101,
		WM_KEYCHAR = 0x0102,
		WM_COMMAND = 0x0111,
		WM_HSCROLL = 0x0114,
		WM_VSCROLL = 0x0115,
		WM_MOUSEFIRST = 0x0200,
		WM_LBUTTONDOWN = 0x0201,
		WM_LBUTTONUP = 0x0202,
		WM_LBUTTONDBLCLK = 0x0203,
		WM_RBUTTONDOWN = 0x0204,
		WM_RBUTTONUP = 0x0205,
		WM_RBUTTONDBLCLK = 0x0206,
		WM_CUT = 0x0300,
		WM_PASTE = 0x0302,
		WM_CLEAR = 0x0303,
		EM_REPLACESEL = 0x00C2,
		EM_UNDO = 0x00C7,
		EM_REDO = 0x0400 + 84,
		EM_UNDOEVENT = 0x0400 + 834,
		EM_REDOEVENT = 0x0400 + 835,
	}

	/// <summary>
	/// ApplyStyle maps these bits: the low ES_ bits are edit styles and the high WS_ bits window
	/// styles, together the value GetWindowLong(GWL_STYLE) returns.
	/// </summary>
	[Flags]
	internal enum WindowStyles : uint {
		ES_MULTILINE = 0x0004,
		ES_AUTOVSCROLL = 0x0040,
		ES_AUTOHSCROLL = 0x0080,
		ES_NOHIDESEL = 0x0100,
		ES_READONLY = 0x0800,
		WS_TABSTOP = 0x00010000,
		WS_HSCROLL = 0x00100000,
		WS_VSCROLL = 0x00200000,
		WS_BORDER = 0x00800000,
		WS_DISABLED = 0x08000000,
		WS_VISIBLE = 0x10000000,
		WS_CHILD = 0x40000000,
	}

	[Flags]
	internal enum WindowStylesEx : uint {
		/// <summary>
		/// Zero, so a bitwise test for it is never true; it only names the default.
		/// </summary>
		WS_EX_LEFT = 0x0000,
		WS_EX_STATICEDGE = 0x00020000,
	}

	internal enum GetWindowLongCommand : int {
		/// <summary>
		/// Negative indices, as in Win32.
		/// </summary>
		GWL_WNDPROC = -4,
		GWL_STYLE = -16,
		GWL_EXSTYLE = -20,
	}

	/// <summary>Stream formats of EM_STREAMIN / EM_STREAMOUT.</summary>
	[Flags]
	internal enum ContentType : int {
		/// <summary>
		/// SF_TEXT or SF_RTF picks the format, SF_UNICODE the character size, and SF_SELECTION
		/// limits the stream to the selection.
		/// </summary>
		SF_TEXT = 0x0001,
		SF_RTF = 0x0002,
		SF_UNICODE = 0x0010,
		SF_UTEXT = SF_TEXT | SF_UNICODE,
		SF_SELECTION = 0x8000,
	}

	internal enum CharFormatRange : int {
		/// <summary>
		/// The Forms formatting treats every value except SCF_SELECTION as the whole control.
		/// </summary>
		SCF_DEFAULT = 0x0000,
		SCF_SELECTION = 0x0001,
		SCF_WORD = 0x0002,
		SCF_ALL = 0x0004,
	}

	/// <summary>
	/// Typed uint because CFM_SIZE uses the top bit.
	/// </summary>
	[Flags]
	internal enum CharFormatMask : uint {
		CFM_BOLD = 0x00000001,
		CFM_ITALIC = 0x00000002,
		CFM_UNDERLINE = 0x00000004,
		CFM_STRIKEOUT = 0x00000008,
		CFM_PROTECTED = 0x00000010,
		CFM_LINK = 0x00000020,
		CFM_BACKCOLOR = 0x04000000,
		CFM_CHARSET = 0x08000000,
		CFM_OFFSET = 0x10000000,
		CFM_FACE = 0x20000000,
		CFM_COLOR = 0x40000000,
		CFM_SIZE = 0x80000000,
	}

	/// <summary>
	/// Effect bits share positions with the matching CharFormatMask bits: CFE_BOLD and CFM_BOLD are
	/// both 0x0001, and CFE_AUTOCOLOR sits on CFM_COLOR's 0x40000000.
	/// </summary>
	[Flags]
	internal enum CharEffect : int {
		CFE_BOLD = 0x0001,
		CFE_ITALIC = 0x0002,
		CFE_UNDERLINE = 0x0004,
		CFE_STRIKEOUT = 0x0008,
		CFE_PROTECTED = 0x0010,
		CFE_LINK = 0x0020,
		CFE_AUTOBACKCOLOR = 0x04000000,
		CFE_AUTOCOLOR = 0x40000000,
	}

	/// <summary>
	/// The autoscroll, NOHIDESEL and READONLY values equal the ES_ style bits of the same names
	/// (0x40, 0x80, 0x100, 0x800).
	/// </summary>
	[Flags]
	internal enum EditControlOptions : int {
		ECO_AUTOWORDSELECTION = 0x00000001,
		ECO_AUTOVSCROLL = 0x00000040,
		ECO_AUTOHSCROLL = 0x00000080,
		ECO_NOHIDESEL = 0x00000100,
		ECO_READONLY = 0x00000800,
		ECO_WANTRETURN = 0x00001000,
		ECO_SELECTIONBAR = 0x01000000,
	}

	/// <summary>Operation of EM_SETOPTIONS.</summary>
	internal enum ECOOP : int {
		/// <summary>
		/// The same numbers as EditOptionMessage, so a cast turns either into the other.
		/// </summary>
		SET = 1,
		OR = 2,
		AND = 3,
		XOR = 4,
	}

	internal enum EditOptionMessage : int {
		ECOOP_SET = 1,
		ECOOP_OR = 2,
		ECOOP_AND = 3,
		ECOOP_XOR = 4,
	}

	/// <summary>
	/// Bits for EM_SETEVENTMASK, choosing which notifications the edit window sends; ENM_NONE sends
	/// none.
	/// </summary>
	[Flags]
	internal enum EventMask : int {
		ENM_NONE = 0,
		ENM_CHANGE = 0x00000001,
		ENM_SELCHANGE = 0x00080000,
		ENM_PROTECTED = 0x00200000,
		ENM_LINK = 0x04000000,
	}

	/// <summary>
	/// EN_CHANGE arrives in the high word of a WM_COMMAND wParam, as Box_TextChanged builds it; the
	/// codes from 0x0700 arrive as NMHDR.code of a WM_NOTIFY.
	/// </summary>
	internal enum ENNotification : int {
		EN_CHANGE = 0x0300,
		EN_SELCHANGE = 0x0702,
		EN_PROTECTED = 0x0704,
		EN_LINK = 0x070B,
	}

	/// <summary>Scroll command of EM_SCROLL.</summary>
	public enum ScrollAction {
		LineUp = 0,
		LineDown = 1,
		PageUp = 2,
		PageDown = 3,
	}

	internal enum DeviceCap : int {
		/// <summary>
		/// Indices for GetDeviceCaps; the Forms version answers 96 to both.
		/// </summary>
		LOGPIXELSX = 88,
		LOGPIXELSY = 90,
	}

	/// <summary>
	/// Tells which PARAFORMAT fields count.
	/// </summary>
	[Flags]
	internal enum PARAM : uint {
		PFM_STARTINDENT = 0x0001,
		PFM_RIGHTINDENT = 0x0002,
		PFM_OFFSET = 0x0004,
		PFM_ALIGNMENT = 0x0008,
		PFM_TABSTOPS = 0x0010,
		PFM_NUMBERING = 0x0020,
	}

	/// <summary>
	/// Typed short because PFA and PFN fill the 16-bit wAlignment and wNumbering fields of
	/// PARAFORMAT.
	/// </summary>
	internal enum PFA : short {
		PFA_LEFT = 1,
		PFA_RIGHT = 2,
		PFA_CENTER = 3,
	}

	internal enum PFN : short {
		PFN_BULLET = 1,
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct CHARRANGE {
		/// <summary>
		/// cpMin is inclusive and cpMax exclusive, as CharRangeToString reads them.
		/// </summary>
		public int cpMin;
		public int cpMax;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct CHARFORMATW {
		/// <summary>
		/// cbSize must hold Marshal.SizeOf of the struct before it is sent, since the size is what
		/// marks CHARFORMATW apart from CHARFORMAT2W. szFaceName is marshalled inline as 32 UTF-16
		/// characters.
		/// </summary>
		public int cbSize;
		public CharFormatMask dwMask;
		public int dwEffects;
		public int yHeight;
		public int yOffset;
		public int crTextColor;
		public byte bCharSet;
		public byte bPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szFaceName;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct CHARFORMAT2W {
		/// <summary>
		/// Begins with the same fields as CHARFORMATW, at the same offsets; the fields after
		/// szFaceName count only when cbSize gives this larger size.
		/// </summary>
		public int cbSize;
		public CharFormatMask dwMask;
		public int dwEffects;
		public int yHeight;
		public int yOffset;
		public int crTextColor;
		public byte bCharSet;
		public byte bPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szFaceName;
		public short wWeight;
		public short sSpacing;
		public int crBackColor;
		public int lcid;
		public int dwReserved;
		public short sStyle;
		public short wKerning;
		public byte bUnderlineType;
		public byte bAnimation;
		public byte bRevAuthor;
		public byte bReserved1;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct PARAFORMAT {
		public int cbSize;
		public PARAM dwMask;
		public PFN wNumbering;
		public short wReserved;
		public int dxStartIndent;
		public int dxRightIndent;
		public int dxOffset;
		public PFA wAlignment;
		public short cTabCount;
		/// <summary>
		/// Marshalled inline as exactly RichInkCtrl.MAX_TAB_STOPS ints; cTabCount says how many are
		/// used.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = RichInkCtrl.MAX_TAB_STOPS)]
		public int[] rgxTabs;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NMHDR {
		/// <summary>
		/// Header at the start of each WM_NOTIFY payload; SELCHANGE and ENLINK begin with it.
		/// </summary>
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		public int code;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct SELCHANGE {
		public NMHDR nmhdr;
		public CHARRANGE chrg;
		public short seltyp;

		public int cpMin { get { return chrg.cpMin; } }
		public int cpMax { get { return chrg.cpMax; } }

		/// <summary>
		/// Copies the notification out of the memory lParam points to, which must hold a SELCHANGE.
		/// </summary>
		public static SELCHANGE FromLPARAM(IntPtr lParam) {
			return (SELCHANGE)Marshal.PtrToStructure(lParam, typeof(SELCHANGE));
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct ENLINK {
		public NMHDR nmhdr;
		public int msg;
		/// <summary>
		/// IntPtr keeps the layout right for either pointer size.
		/// </summary>
		public IntPtr wParam;
		public IntPtr lParam;
		public CHARRANGE chrg;

		public int cpMin { get { return chrg.cpMin; } }
		public int cpMax { get { return chrg.cpMax; } }

		public static ENLINK FromLPARAM(IntPtr lParam) {
			return (ENLINK)Marshal.PtrToStructure(lParam, typeof(ENLINK));
		}
	}

	/// <summary>Marshalled by reference (a class), so the control fills the buffer lpstrText points to.</summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class TEXTRANGE {
		/// <summary>
		/// lpstrText must point to room for cpMax - cpMin characters plus a terminating NUL.
		/// </summary>
		public int cpMin;
		public int cpMax;
		public IntPtr lpstrText;
	}

	/// <summary>Text buffer in the system character size, copied to and from native memory.</summary>
	internal abstract class CharBuffer {
		/// <summary>
		/// A byte buffer when Marshal.SystemDefaultCharSize is 1, a char buffer otherwise, so size
		/// counts characters of that width. AllocCoTaskMem copies the buffer into new memory the
		/// caller must release with Marshal.FreeCoTaskMem. PutCoTaskMem copies the same number of
		/// units back, and GetString stops at the first NUL or, with none, at the end.
		/// </summary>
		public static CharBuffer CreateBuffer(int size) {
			if (Marshal.SystemDefaultCharSize == 1) {
				return new AnsiCharBuffer(size);
			}
			return new UnicodeCharBuffer(size);
		}
		public abstract IntPtr AllocCoTaskMem();
		public abstract void PutCoTaskMem(IntPtr ptr);
		public abstract string GetString();

		class AnsiCharBuffer : CharBuffer {
			byte[] buffer;
			public AnsiCharBuffer(int size) { buffer = new byte[size]; }
			public override IntPtr AllocCoTaskMem() {
				IntPtr p = Marshal.AllocCoTaskMem(buffer.Length);
				Marshal.Copy(buffer, 0, p, buffer.Length);
				return p;
			}
			public override void PutCoTaskMem(IntPtr ptr) { Marshal.Copy(ptr, buffer, 0, buffer.Length); }
			public override string GetString() {
				int i = Array.IndexOf(buffer, (byte)0);
				// The bytes are decoded with Encoding.Default.
				return Encoding.Default.GetString(buffer, 0, i < 0 ? buffer.Length : i);
			}
		}

		class UnicodeCharBuffer : CharBuffer {
			char[] buffer;
			public UnicodeCharBuffer(int size) { buffer = new char[size]; }
			public override IntPtr AllocCoTaskMem() {
				// Two bytes per char.
				IntPtr p = Marshal.AllocCoTaskMem(buffer.Length * 2);
				Marshal.Copy(buffer, 0, p, buffer.Length);
				return p;
			}
			public override void PutCoTaskMem(IntPtr ptr) { Marshal.Copy(ptr, buffer, 0, buffer.Length); }
			public override string GetString() {
				int i = Array.IndexOf(buffer, '\0');
				return new string(buffer, 0, i < 0 ? buffer.Length : i);
			}
		}
	}

	// RichInk style block (EM_GETSTYLE / EM_SETSTYLE) from offset 68 of the 256-byte buffer that
	// RichInkStyle passes; the byteNNN fields sit at the absolute offsets their names give.

	[Flags]
	internal enum RISDiff : int {
		FontFace = 0x0001,
		FontSize = 0x0002,
		Color = 0x0004,
		Bold = 0x0008,
		Weight = 0x0010,
		Underline = 0x0020,
		StrikeOut = 0x0040,
		Italic = 0x0080,
	}

	internal enum RISAlign : byte {
		Left = 0,
		Right = 1,
		Center = 2,
	}

	[Flags]
	internal enum RISStyle : byte {
		Bold = 0x01,
		Italic = 0x02,
		Underline = 0x04,
		StrikeThrough = 0x08,
	}

	internal enum RISWeight : short {
		Regular = 400,
		Bold = 700,
	}

	/// <summary>
	/// 188 bytes (256 - 68), with every FieldOffset counted from byte 68, so byte090 sits at 90 -
	/// 68 = 22.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 256 - 68)]
	internal struct RichInkStyleData {
		[FieldOffset(0)] public RISDiff risDiff;
		[FieldOffset(4)] public RISWeight risWeight;
		[FieldOffset(6)] public RISStyle risStyle;
		[FieldOffset(7)] public byte risSize;
		[FieldOffset(8)] public byte risColor;
		[FieldOffset(9)] public RISAlign risAlign;
		[FieldOffset(90 - 68)] public byte byte090;
		[FieldOffset(98 - 68)] public byte byte098;
		[FieldOffset(99 - 68)] public byte byte099;
		[FieldOffset(100 - 68)] public byte byte100;
		[FieldOffset(101 - 68)] public byte byte101;
	}
}

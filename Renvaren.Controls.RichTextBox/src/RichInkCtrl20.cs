/*
 * Wraps a rich edit control at its window handle and turns typed requests into rich edit window
 * messages: character formatting (colour, back colour, font), paragraph formatting (indent,
 * alignment, bullets), zoom, selected text and control options. Character and paragraph calls
 * share one path: they fill a CHARFORMATW, CHARFORMAT2W or PARAFORMAT with a mask of the fields to
 * read or write, copy it to unmanaged memory, send it, and copy it back so that get calls can read
 * what the control filled in. Indents are kept in twips by the control and shown in pixels here,
 * using the screen DPI held in static fields.
 */
namespace Renvaren.Controls.RichTextBox {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using System.Text;
    using System.Runtime.InteropServices;

	internal class RichInkCtrl20 : RichInkCtrl {
		/// <summary>
		/// Only None and All are ever assigned here; a bullet query yields All when the whole
		/// selection is bulleted.
		/// </summary>
		private enum RichTextBoxSelectionAttribute {
			None = 0,
			All = 1,
			Mixed = -1
		}

        /// <summary>
        /// Picks the wide-character window class when the platform's default character size is 2
        /// bytes, and the ANSI class otherwise.
        /// </summary>
        public static string ClassName20 {
            get {
                if( Marshal.SystemDefaultCharSize != 1 ) {// UNICODE
                    return "RICHEDIT20W";
                }
                return "RICHEDIT20A";
            }
        }

		/// <summary>
		/// Asks the control to send change, selection-change, protected and link notifications,
		/// which is why SendsTextChanged and SendsSelChanged can return true.
		/// </summary>
		public RichInkCtrl20(IntPtr handle, NativeMethods meth) : base(handle, meth) {
			meth.SendMessage( EMMessage.EM_SETEVENTMASK, 0, (int)(EventMask.ENM_CHANGE | EventMask.ENM_SELCHANGE | EventMask.ENM_PROTECTED | EventMask.ENM_LINK) );
		}

		/// <summary>
		/// Sets cbSize before marshalling so the control knows which structure layout it was given,
		/// and copies the buffer back into cf after the call so EM_GETCHARFORMAT results reach the
		/// caller. For EM_GETCHARFORMAT the return value is the mask of attributes that are the
		/// same across the range.
		/// </summary>
		private int SendCharFormatMessage(EMMessage msg, int wParam, ref CHARFORMATW cf) {
			cf.cbSize		= Marshal.SizeOf(typeof(CHARFORMATW));			
			IntPtr lParam	= Marshal.AllocHGlobal(cf.cbSize);
			Marshal.StructureToPtr(cf, lParam, false);
			int res = (int)NativeMethods.SendMessage(msg, wParam, (int)lParam);
			cf = (CHARFORMATW)Marshal.PtrToStructure(lParam, typeof(CHARFORMATW));
			Marshal.FreeHGlobal(lParam);
			return res;
		}
		/// <summary>
		/// Same marshalling round trip as SendCharFormatMessage, but with the larger CHARFORMAT2W
		/// layout that carries the background colour.
		/// </summary>
		private int SendCharFormat2Message(EMMessage msg, int wParam, ref CHARFORMAT2W cf) {
			cf.cbSize		= Marshal.SizeOf(typeof(CHARFORMAT2W));			
			IntPtr lParam	= Marshal.AllocHGlobal(cf.cbSize);
			Marshal.StructureToPtr(cf, lParam, false);
			int res = (int)NativeMethods.SendMessage(msg, wParam, (int)lParam);
			cf = (CHARFORMAT2W)Marshal.PtrToStructure(lParam, typeof(CHARFORMAT2W));
			Marshal.FreeHGlobal(lParam);
			return res;
		}

        public override Color GetTextColor(CharFormatRange range) {
            CHARFORMATW cf = new CHARFORMATW();
            cf.dwMask = CharFormatMask.CFM_COLOR;
            // The returned mask lacks CFM_COLOR when the range mixes colours, and in that case the
            // system window text colour is returned.
            CharFormatMask mask = (CharFormatMask)SendCharFormatMessage(EMMessage.EM_GETCHARFORMAT, (int)range, ref cf);
            if( (mask & CharFormatMask.CFM_COLOR) != 0 ) {
                return ColorTranslator.FromWin32(cf.crTextColor);
            }
            return SystemColors.WindowText;
        }
        public override bool SetTextColor(Color value, CharFormatRange range) {
            CHARFORMATW cf = new CHARFORMATW();
            cf.dwMask = CharFormatMask.CFM_COLOR;
            // Clearing dwEffects keeps CFE_AUTOCOLOR off, so the explicit crTextColor applies.
            cf.dwEffects = 0;
            cf.crTextColor = ColorToWin32(value);
            int res = SendCharFormatMessage(EMMessage.EM_SETCHARFORMAT, (int)range, ref cf);
            return (res != 0);
        }

        public override void SetBackColor(Color col) {
            NativeMethods.SendMessage(EMMessage.EM_SETBKGNDCOLOR, 0, RichInkCtrl.ColorToWin32(col));
        }


        public override Color GetSelBackColor(CharFormatRange range) {
			CHARFORMAT2W cf = new CHARFORMAT2W();
			cf.dwMask = CharFormatMask.CFM_BACKCOLOR;
			CharFormatMask mask = (CharFormatMask)SendCharFormat2Message(EMMessage.EM_GETCHARFORMAT, (int)range, ref cf);
			// Color.Empty stands for both a mixed back colour and the automatic back colour, which
			// matches how SetSelBackColor encodes Color.Empty.
			if( ((mask & CharFormatMask.CFM_BACKCOLOR) != 0) && ((cf.dwEffects & (int)CharEffect.CFE_AUTOBACKCOLOR) == 0) ) {
				return ColorTranslator.FromWin32(cf.crBackColor);
			}
			return Color.Empty;
		}
		public override bool SetSelBackColor(CharFormatRange range, Color col) {
            CHARFORMAT2W cf = new CHARFORMAT2W();
			// Color.Empty asks for the automatic background by setting CFE_AUTOBACKCOLOR rather
			// than an explicit colour.
			if( col == Color.Empty ) {
				cf.dwMask = CharFormatMask.CFM_BACKCOLOR;
				cf.dwEffects = (int)CharEffect.CFE_AUTOBACKCOLOR;
			} else {
				cf.dwMask = CharFormatMask.CFM_BACKCOLOR;
				cf.crBackColor = RichInkCtrl.ColorToWin32(col);
			}
            int res = SendCharFormat2Message(EMMessage.EM_SETCHARFORMAT, (int)range, ref cf);
            return (res != 0);
        }

		/// <summary>
		/// Twips per point: the control's yHeight is in twips, so a 12 pt font is stored as 240.
		/// </summary>
		private const float FontHeightCoef = 20f;
		public override Font GetFont(CharFormatRange range) {
			CharFormatMask fontMask = CharFormatMask.CFM_BOLD | CharFormatMask.CFM_FACE | CharFormatMask.CFM_ITALIC | CharFormatMask.CFM_STRIKEOUT | CharFormatMask.CFM_UNDERLINE | CharFormatMask.CFM_SIZE | CharFormatMask.CFM_CHARSET;
			CHARFORMATW cf = new CHARFORMATW();
			cf.dwMask = fontMask;
			CharFormatMask mask = (CharFormatMask)SendCharFormatMessage(EMMessage.EM_GETCHARFORMAT, (int)range, ref cf);
			// A font is built only when every font attribute is the same across the range; a range
			// mixing faces, sizes or styles gives null.
			if( (mask & fontMask) == fontMask ) {
                string font = cf.szFaceName;
				// The low four effect bits (bold 1, italic 2, underline 4, strikeout 8) line up
				// with FontStyle's Bold, Italic, Underline and Strikeout values, so the cast
				// carries them over directly.
				return new Font(font, cf.yHeight / FontHeightCoef, (FontStyle)(cf.dwEffects & 0xF));
			}
			return null;
		}

		public override bool SetFont(Font font, CharFormatRange range) {
			CHARFORMATW cf = new CHARFORMATW();
			cf.dwMask = CharFormatMask.CFM_BOLD | CharFormatMask.CFM_FACE | CharFormatMask.CFM_ITALIC | CharFormatMask.CFM_STRIKEOUT | CharFormatMask.CFM_UNDERLINE | CharFormatMask.CFM_SIZE | CharFormatMask.CFM_CHARSET;
            cf.dwEffects = (int)font.Style & 0xF;
            cf.yHeight = (int)(font.Size * FontHeightCoef);
            cf.szFaceName = font.Name;
            int res = SendCharFormatMessage(EMMessage.EM_SETCHARFORMAT, (int)range, ref cf);
            return (res != 0);
		}

        /// <summary>
        /// Rich edit zoom ratios must lie between 1/64 and 64.
        /// </summary>
        public override float ZoomMin {
            get { return 1f / 64; }
        }

        public override float ZoomMax {
            get { return 64; }
        }

        public override float ZoomFactor {
            get {
                int num = 0, den = 0;
                // EM_GETZOOM returns non-zero on success; a zero denominator means no zoom is set,
                // so it reads as 1.
                if( NativeMethods.SendMessage(EMMessage.EM_GETZOOM, ref num, ref den) != IntPtr.Zero ) {
                    if( den == 0 ) { return 1; }
                    return ((float)num) / ((float)den);
                }
                return 1;
            }
            set {
                // The factor is sent as a ratio over 10000, so 1.5 becomes 15000/10000 and
                // precision below 0.0001 is dropped.
                int num = (int)(value * 10000);
                NativeMethods.SendMessage(EMMessage.EM_SETZOOM, num, 10000);
            }
		}

		public override string GetSelectedText() {
			int start = 0, end = 0;
			NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
			// Allocates two bytes per UTF-16 character for the selection length plus spare room;
			// selecting characters 5 to 9 gives (9-5+1+3)*2 = 16 bytes.
			IntPtr lParam = Marshal.AllocHGlobal((end - start + 1 + 3) * 2);
            int ret = (int)NativeMethods.SendMessage(EMMessage.EM_GETSELTEXT, 0, (int)lParam);
            // EM_GETSELTEXT returns the number of characters copied, so only that many are read
            // back.
            string s = Marshal.PtrToStringUni(lParam, ret);
            Marshal.FreeHGlobal(lParam);
			return s;
		}

        public override bool SendsTextChanged { get { return true; } }
        public override bool SendsSelChanged  { get { return true; } }
        public override string CharRangeToString(CHARRANGE c) {
            TEXTRANGE e = new TEXTRANGE();
            e.cpMin = c.cpMin;
            e.cpMax = c.cpMax;
            // One extra character leaves room for the terminating null the control writes after
            // the copied text.
            int len = (c.cpMax - c.cpMin) + 1;
            CharBuffer lpstr = CharBuffer.CreateBuffer(len);
            IntPtr pString = lpstr.AllocCoTaskMem();
            if( pString == IntPtr.Zero ) { throw new OutOfMemoryException(); }
            e.lpstrText = pString;

            IntPtr result = NativeMethods.SendMessage(EMMessage.EM_GETTEXTRANGE, 0, e);
            // Copies the text out of unmanaged memory into the managed buffer before that memory
            // is released.
            lpstr.PutCoTaskMem(pString);
            if (e.lpstrText != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(pString);
            }
            return lpstr.GetString();
        }

        private int SendParagraphMessage(EMMessage msg, int wParam, ref PARAFORMAT pf) {
            // cbSize is set inside the allocation call, so the structure records its own size
            // before it is marshalled.
            IntPtr lParam = Marshal.AllocHGlobal(pf.cbSize = Marshal.SizeOf(typeof(PARAFORMAT)));
            Marshal.StructureToPtr(pf, lParam, false);
            int res = (int)NativeMethods.SendMessage(msg, wParam, (int)lParam);
            pf = (PARAFORMAT)Marshal.PtrToStructure(lParam, typeof(PARAFORMAT));
            Marshal.FreeHGlobal(lParam);
            return res;
        }

        /// <summary>
        /// Twips to pixels: v / 20 gives points, / 72 gives inches, times DPI gives pixels; 1440
        /// twips at 96 DPI is 96 pixels.
        /// </summary>
        private int Twip2Pixel(IntPtr hDC, int v, bool xDirection) {
            SetupLogPixels(hDC);
            int coef = xDirection ? logPixelsX : logPixelsY;
            return (int)((((double)v) / 20 / 72) * coef);//1440
        }
        /// <summary>
        /// Inverse of Twip2Pixel: 96 pixels at 96 DPI is 1440 twips.
        /// </summary>
        private int Pixel2Twip(IntPtr hDC, int v, bool xDirection) {
            SetupLogPixels(hDC);
            int coef = xDirection ? logPixelsX : logPixelsY;
            return (int)(((((double)v) / coef) * 72) * 20);
        }

        /// <summary>
        /// Static, so every instance shares the last DPI read; SetupLogPixels refreshes them on
        /// each conversion.
        /// </summary>
        static int logPixelsX, logPixelsY;
        private void SetupLogPixels(IntPtr hDC) {
            bool mustfreedc = false;
            // A zero DC means the screen: one is fetched and released here, while a DC passed in
            // by the caller is left open.
            if( hDC == IntPtr.Zero ) { hDC = NativeMethods.GetDC(IntPtr.Zero); mustfreedc = true; }
            // If no DC can be obtained the previous DPI values stay in place.
            if( hDC != IntPtr.Zero ) {
                logPixelsX = NativeMethods.GetDeviceCaps(hDC, (int)DeviceCap.LOGPIXELSX);
                logPixelsY = NativeMethods.GetDeviceCaps(hDC, (int)DeviceCap.LOGPIXELSY);
                if( mustfreedc ) { NativeMethods.ReleaseDC(IntPtr.Zero, hDC); }
            }
        }

        public override int GetSelectionIndent() {
            int val = 0;
            PARAFORMAT pf = new PARAFORMAT();
            // The tab array is allocated so the structure has the fixed size the marshaller
            // expects.
            pf.rgxTabs = new int[MAX_TAB_STOPS];
            SendParagraphMessage(EMMessage.EM_GETPARAFORMAT, 0, ref pf);
            // A mixed indent across the selection leaves PFM_STARTINDENT clear and is reported as
            // 0.
            if( (pf.dwMask & PARAM.PFM_STARTINDENT) != 0 ) { val = pf.dxStartIndent; }
            return Twip2Pixel(IntPtr.Zero, val, true);
        }

        public override void SetSelectionIndent(int value) {
            PARAFORMAT pf = new PARAFORMAT();
            pf.dwMask = PARAM.PFM_STARTINDENT;
            pf.dxStartIndent = Pixel2Twip(IntPtr.Zero, value, true);
            SendParagraphMessage(EMMessage.EM_SETPARAFORMAT, 0, ref pf);
        }

        public override HorizontalAlignment GetSelectionAlignment()
        {
            PARAFORMAT pf = new PARAFORMAT();
            pf.rgxTabs = new int[MAX_TAB_STOPS];
            SendParagraphMessage(EMMessage.EM_GETPARAFORMAT, 0, ref pf);

            // Justified, mixed or unknown alignments all fall back to Left.
            if ((pf.dwMask & PARAM.PFM_ALIGNMENT) != 0)
            {
                switch (pf.wAlignment)
                {
                    case PFA.PFA_LEFT:
                        return HorizontalAlignment.Left;
                    case PFA.PFA_RIGHT:
                        return HorizontalAlignment.Right;
                    case PFA.PFA_CENTER:
                        return HorizontalAlignment.Center;
                }
            }

            return HorizontalAlignment.Left;
        }

        public override void SetSelectionAlignment(HorizontalAlignment value)
        {
            PARAFORMAT pf = new PARAFORMAT();
            pf.dwMask = PARAM.PFM_ALIGNMENT;
            // A value not listed here leaves wAlignment at 0.
            switch (value)
            {
                case HorizontalAlignment.Left:
                    pf.wAlignment = PFA.PFA_LEFT;
                    break;
                case HorizontalAlignment.Right:
                    pf.wAlignment = PFA.PFA_RIGHT;
                    break;
                case HorizontalAlignment.Center:
                    pf.wAlignment = PFA.PFA_CENTER;
                    break;
            }
            SendParagraphMessage(EMMessage.EM_SETPARAFORMAT, 0, ref pf);
        }

        public override bool GetSelectionBullet()
        {
            RichTextBoxSelectionAttribute currentBullet = RichTextBoxSelectionAttribute.None;
            PARAFORMAT pf = new PARAFORMAT();
            pf.rgxTabs = new int[MAX_TAB_STOPS];
            SendParagraphMessage(EMMessage.EM_GETPARAFORMAT, 0, ref pf);

            if ((pf.dwMask & PARAM.PFM_NUMBERING) != 0)
            {
                if (pf.wNumbering == PFN.PFN_BULLET)
                {
                    currentBullet = RichTextBoxSelectionAttribute.All;
                }

                // True only when the numbering is the same across the selection and is the bullet
                // style.
                return (currentBullet == RichTextBoxSelectionAttribute.All);	    
            }

            return false;
        }

        public override void SetSelectionBullet(bool value, int indent)
        {
            PARAFORMAT pf = new PARAFORMAT();
            pf.dwMask = PARAM.PFM_NUMBERING | PARAM.PFM_OFFSET;

            // Turning bullets off also sets the hanging offset back to 0; turning them on uses the
            // given pixel indent, converted to twips.
            if (value == false)
            {
                pf.wNumbering = 0;
                pf.dxOffset = 0;
            }
            else
            {
                pf.wNumbering = PFN.PFN_BULLET;
                pf.dxOffset = Pixel2Twip(IntPtr.Zero, indent, true);
            }
            SendParagraphMessage(EMMessage.EM_SETPARAFORMAT, 0, ref pf);
        }
        /// <summary>
        /// Passes the message straight through with no marshalling, for callers that already hold
        /// plain integer arguments.
        /// </summary>
        public override int SendV2Message(EMMessage msg, int wParam, int lParam) {
            return (int)NativeMethods.SendMessage(msg, wParam, lParam);
        }

        public override void SetControlOption(EditControlOptions opt, bool value) {
            // ECOOP_OR adds the option bits; ECOOP_AND with the inverted bits clears them.
            NativeMethods.SendMessage(EMMessage.EM_SETOPTIONS, value ? (int)EditOptionMessage.ECOOP_OR : (int)EditOptionMessage.ECOOP_AND, value ? (int)opt : ~(int)opt);
        }
    }
}

// Stand-in for the missing base of the edit window wrappers: it creates the edit window
// (RichEdit 5.0, else 2.0, else the Windows CE RichInk control, else - where no Win32 window can
// be made - a Windows Forms rich text box) and, for the RichInk control, formats text through
// the RichInk style block (RichInkStyle). RichInkCtrl20/RichInkCtrl50 override it for RichEdit.
namespace Renvaren.Controls.RichTextBox {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	internal class RichInkCtrl {
		public const int MAX_TAB_STOPS = 32;

		public static string ClassName {
			get { return "RichInk"; }
		}

		IntPtr _Handle;
		NativeMethods _NativeMethods;

		public RichInkCtrl(IntPtr handle, NativeMethods meth) {
			this._Handle = handle;
			this._NativeMethods = meth;
		}

		public IntPtr Handle {
			get { return _Handle; }
		}

		protected NativeMethods NativeMethods {
			get { return _NativeMethods; }
		}

		public static RichInkCtrl Create(IntPtr hParent, uint style, uint styleEx, Rectangle rect, NativeMethods meth) {
			IntPtr hWnd;
			FormsNativeMethods forms = meth as FormsNativeMethods;
			if (forms != null) {
				hWnd = forms.CreateWindow(null, style, styleEx, rect, hParent);
				return new RichInkCtrlForms(hWnd, forms);
			}
			if (meth.LoadLibrary("msftedit.dll")) {
				hWnd = meth.CreateWindow(RichInkCtrl50.ClassName50, style, styleEx, rect, hParent);
				if (hWnd != IntPtr.Zero) return new RichInkCtrl50(hWnd, meth);
			}
			if (meth.LoadLibrary("riched20.dll")) {
				hWnd = meth.CreateWindow(RichInkCtrl20.ClassName20, style, styleEx, rect, hParent);
				if (hWnd != IntPtr.Zero) return new RichInkCtrl20(hWnd, meth);
			}
			if (meth.InitRichInk()) {
				hWnd = meth.CreateWindow(ClassName, style, styleEx, rect, hParent);
				if (hWnd != IntPtr.Zero) return new RichInkCtrl(hWnd, meth);
			}
			throw new InvalidOperationException("The rich edit window could not be created.");
		}

		/// <summary>Packs as 0x00BBGGRR (COLORREF).</summary>
		public static int ColorToWin32(Color c) {
			return (c.R | (c.G << 8) | (c.B << 16));
		}

		#region font and colours

		public virtual Font GetFont(CharFormatRange range) {
			RichInkStyle style = new RichInkStyle();
			if (style.Load(NativeMethods) && style.FontSize != 0) {
				return new Font(style.FontFace, style.FontSize, style.FontStyle);
			}
			return null;
		}

		public virtual bool SetFont(Font font, CharFormatRange range) {
			RichInkStyle style = new RichInkStyle();
			if (!style.Load(NativeMethods)) return false;
			style.FontFace = font.Name;
			style.FontSize = (byte)font.Size;
			style.FontStyle = font.Style;
			return style.Save(NativeMethods);
		}

		/// <summary>The RichInk style holds a palette index, not a colour: the system text colour is reported.</summary>
		public virtual Color GetTextColor(CharFormatRange range) {
			return SystemColors.WindowText;
		}

		public virtual bool SetTextColor(Color value, CharFormatRange range) {
			return false;
		}

		public virtual void SetBackColor(Color col) {
		}

		public virtual Color GetSelBackColor(CharFormatRange range) {
			return Color.Empty;
		}

		public virtual bool SetSelBackColor(CharFormatRange range, Color col) {
			return false;
		}

		#endregion

		#region zoom

		public virtual float ZoomMin {
			get { return 1; }
		}

		public virtual float ZoomMax {
			get { return 1; }
		}

		/// <summary>0: the RichInk control reports no zoom.</summary>
		public virtual float ZoomFactor {
			get { return 0; }
			set { }
		}

		#endregion

		#region text and notifications

		/// <summary>null: RichTextBox cuts the selection out of Text instead.</summary>
		public virtual string GetSelectedText() {
			return null;
		}

		public virtual bool SendsTextChanged { get { return false; } }
		public virtual bool SendsSelChanged { get { return false; } }

		public virtual string CharRangeToString(CHARRANGE c) {
			return null;
		}

		#endregion

		#region paragraph

		public virtual int GetSelectionIndent() {
			return 0;
		}

		public virtual void SetSelectionIndent(int value) {
		}

		public virtual HorizontalAlignment GetSelectionAlignment() {
			RichInkStyle style = new RichInkStyle();
			if (style.Load(NativeMethods)) {
				return style.Alignment;
			}
			return HorizontalAlignment.Left;
		}

		public virtual void SetSelectionAlignment(HorizontalAlignment value) {
			RichInkStyle style = new RichInkStyle();
			if (style.Load(NativeMethods)) {
				style.Alignment = value;
				style.Save(NativeMethods);
			}
		}

		public virtual bool GetSelectionBullet() {
			RichInkStyle style = new RichInkStyle();
			return style.Load(NativeMethods) && style.SelectionBullet;
		}

		public virtual void SetSelectionBullet(bool value, int indent) {
			RichInkStyle style = new RichInkStyle();
			if (style.Load(NativeMethods)) {
				style.SelectionBullet = value;
				style.Save(NativeMethods);
			}
		}

		#endregion

		#region messages of RichEdit 2.0 and later

		/// <summary>The RichInk control undoes and redoes through its own event messages.</summary>
		public virtual int SendV2Message(EMMessage msg, int wParam, int lParam) {
			switch (msg) {
				case EMMessage.EM_UNDO:
					msg = EMMessage.EM_UNDOEVENT;
					break;
				case EMMessage.EM_REDO:
					msg = EMMessage.EM_REDOEVENT;
					break;
			}
			return (int)NativeMethods.SendMessage(msg, wParam, lParam);
		}

		/// <summary>Of the edit options the RichInk control takes only read-only, through EM_SETREADONLY.</summary>
		public virtual void SetControlOption(EditControlOptions opt, bool value) {
			if ((opt & EditControlOptions.ECO_READONLY) != 0) {
				NativeMethods.SendMessage(EMMessage.EM_SETREADONLY, value ? 1 : 0, 0);
			}
		}

		#endregion
	}
}

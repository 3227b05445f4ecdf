// Stand-in for the native edit window where none can be created (no Win32 window system, e.g.
// Mono on Linux/X11): a System.Windows.Forms.RichTextBox, child of the RichTextBox control, shows
// the text. FormsNativeMethods carries out on it the messages RichTextBox sends to the edit
// window; its own window messages pass through the procedure RichTextBox hooks in (NativeWndProc),
// and its text changes reach the parent's hook as EN_CHANGE, as a native window would send them.
namespace Renvaren.Controls.RichTextBox {
	using System;
	using System.Drawing;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// One instance serves at most one box: CreateWindow sets Box, DestroyWindow clears it, and the
	/// members check Box for null so that calls without a box return zero, false or -1.
	/// </summary>
	internal class FormsNativeMethods : NativeMethods {
		// stand for the previous window procedures returned by SetWindowLong(GWL_WNDPROC)
		static readonly IntPtr BoxProc = new IntPtr(1);
		/// <summary>
		/// BoxProc and ParentProc are only compared, never invoked. Handing either back through
		/// SetWindowLong, or zero, removes the matching hook.
		/// </summary>
		static readonly IntPtr ParentProc = new IntPtr(2);

		/// <summary>
		/// Null before CreateWindow and after DestroyWindow; RichInkCtrlForms reads it on every
		/// call.
		/// </summary>
		internal EditBox Box;
		/// <summary>
		/// The handle passed to CreateWindow; SetWindowLong hooks the parent only for this handle,
		/// and EN_CHANGE goes out with it.
		/// </summary>
		IntPtr _ParentHandle;
		/// <summary>
		/// Null until SetWindowLong hooks the parent; while null, text changes notify nobody.
		/// </summary>
		WndProcDelegate _ParentHook;
		/// <summary>
		/// The last style given to ApplyStyle, kept because GetWindowLong(GWL_STYLE) must answer
		/// with the raw bits.
		/// </summary>
		uint _Style;

		/// <summary>
		/// Hands every message to Hook first; the hook decides whether the box's own handling runs
		/// by calling back through CallBase.
		/// </summary>
		internal class EditBox : System.Windows.Forms.RichTextBox {
			internal WndProcDelegate Hook;
			/// <summary>
			/// The message now with the hook; CallBase reuses it so the base sees the original
			/// HWnd.
			/// </summary>
			Message _Current;
			bool _BaseRan;

			/// <summary>
			/// Without a hook the message goes straight to the base. With one, the hook gets wParam
			/// and lParam truncated to 32 bits, and if it reached CallBase the base's Result
			/// replaces the hook's return value.
			/// </summary>
			protected override void WndProc(ref Message m) {
				WndProcDelegate hook = this.Hook;
				if (hook == null) {
					base.WndProc(ref m);
					return;
				}
				// Saved and restored in finally because the hook or the base can send further
				// messages to this box, and a nested WndProc overwrites _Current and _BaseRan.
				Message previous = _Current;
				bool previousRan = _BaseRan;
				_Current = m;
				_BaseRan = false;
				try {
					int ret = hook(m.HWnd, (WM)m.Msg, unchecked((int)m.WParam.ToInt64()), unchecked((int)m.LParam.ToInt64()));
					// Example: the hook calls CallBase, the base sets Result 0, then the hook
					// returns 5; m.Result is still 0.
					m.Result = _BaseRan ? _Current.Result : (IntPtr)ret;
				} finally {
					_Current = previous;
					_BaseRan = previousRan;
				}
			}

			/// <summary>The previous procedure: this control's own handling of the current message.</summary>
			internal int CallBase(WM msg, int wParam, int lParam, bool defaultOnly) {
				// The current Message is reused only when msg, wParam and lParam all match it;
				// otherwise a fresh Message is built for this box's handle. defaultOnly picks
				// DefWndProc over the full base WndProc. The result is stored in _Current and
				// flagged so the enclosing WndProc returns it.
				Message m = _Current;
				if (m.Msg != (int)msg || unchecked((int)m.WParam.ToInt64()) != wParam || unchecked((int)m.LParam.ToInt64()) != lParam) {
					m = Message.Create(this.Handle, (int)msg, (IntPtr)wParam, (IntPtr)lParam);
				}
				if (defaultOnly) {
					base.DefWndProc(ref m);
				} else {
					base.WndProc(ref m);
				}
				_Current.Result = m.Result;
				_BaseRan = true;
				return unchecked((int)m.Result.ToInt64());
			}
		}

		#region window creation

		/// <summary>
		/// Always reports failure, and loads nothing.
		/// </summary>
		public override bool LoadLibrary(string dllName) {
			return false;
		}

		public override bool InitRichInk() {
			return false;
		}

		/// <summary>
		/// className is ignored: every window is a new EditBox. Control.FromHandle finds the parent
		/// only when hParent belongs to a Forms control; otherwise the box stays without a parent.
		/// Reading Box.Handle creates the native handle, which the other members then compare hWnd
		/// against.
		/// </summary>
		public override IntPtr CreateWindow(string className, uint style, uint styleEx, Rectangle rect, IntPtr hParent) {
			Control parent = Control.FromHandle(hParent);
			this._ParentHandle = hParent;
			this.Box = new EditBox();
			this.Box.Bounds = rect;
			// a rich edit window keeps the window colour when read-only
			this.Box.BackColor = SystemColors.Window;
			// ApplyStyle runs first because it sets the border from WS_BORDER; WS_EX_STATICEDGE
			// then only turns an existing border into Fixed3D and never adds one.
			ApplyStyle(style);
			if ((styleEx & (uint)WindowStylesEx.WS_EX_STATICEDGE) != 0 && this.Box.BorderStyle != BorderStyle.None) {
				this.Box.BorderStyle = BorderStyle.Fixed3D;
			}
			this.Box.TextChanged += new EventHandler(Box_TextChanged);
			if (parent != null) {
				parent.Controls.Add(this.Box);
			}
			return this.Box.Handle;
		}

		/// <summary>
		/// The fields are cleared first, so messages raised during teardown find no box. The hook
		/// and the TextChanged handler are detached before Dispose, so teardown messages skip the
		/// hook and send no EN_CHANGE. Returns false when there was no box.
		/// </summary>
		public override bool DestroyWindow() {
			EditBox box = this.Box;
			this.Box = null;
			this.Handle = IntPtr.Zero;
			if (box == null) return false;
			box.Hook = null;
			box.TextChanged -= new EventHandler(Box_TextChanged);
			if (box.Parent != null) {
				box.Parent.Controls.Remove(box);
			}
			box.Dispose();
			return true;
		}

		/// <summary>
		/// Sends the parent the WM_COMMAND of a notifying edit window: the code in the high word of
		/// wParam, zero in the low word and in lParam. EN_CHANGE 0x0300 gives wParam 0x03000000.
		/// </summary>
		void Box_TextChanged(object sender, EventArgs e) {
			if (_ParentHook != null) {
				_ParentHook(_ParentHandle, WM.WM_COMMAND, (int)ENNotification.EN_CHANGE << 16, 0);
			}
		}

		/// <summary>
		/// Every flag is written both ways, so a restyle also clears what the previous style set.
		/// </summary>
		void ApplyStyle(uint style) {
			this._Style = style;
			WindowStyles s = (WindowStyles)style;
			EditBox box = this.Box;
			box.Multiline = (s & WindowStyles.ES_MULTILINE) != 0;
			box.ReadOnly = (s & WindowStyles.ES_READONLY) != 0;
			box.HideSelection = (s & WindowStyles.ES_NOHIDESEL) == 0;
			box.Enabled = (s & WindowStyles.WS_DISABLED) == 0;
			box.Visible = (s & WindowStyles.WS_VISIBLE) != 0;
			// Either ES_AUTOHSCROLL or WS_HSCROLL turns word wrap off.
			box.WordWrap = (s & (WindowStyles.ES_AUTOHSCROLL | WindowStyles.WS_HSCROLL)) == 0;
			bool h = (s & WindowStyles.WS_HSCROLL) != 0;
			bool v = (s & WindowStyles.WS_VSCROLL) != 0;
			box.ScrollBars = h && v ? RichTextBoxScrollBars.Both : h ? RichTextBoxScrollBars.Horizontal : v ? RichTextBoxScrollBars.Vertical : RichTextBoxScrollBars.None;
			// Without WS_BORDER the box has no border. With it, an existing border such as Fixed3D
			// is kept, and only a missing one becomes FixedSingle.
			if ((s & WindowStyles.WS_BORDER) == 0) {
				box.BorderStyle = BorderStyle.None;
			} else if (box.BorderStyle == BorderStyle.None) {
				box.BorderStyle = BorderStyle.FixedSingle;
			}
		}

		#endregion

		#region messages

		/// <summary>
		/// Reads the COLORREF layout 0x00BBGGRR and ignores the top byte. Example: 0x00336699 gives
		/// red 0x99, green 0x66, blue 0x33.
		/// </summary>
		static Color Win32ToColor(int c) {
			return Color.FromArgb(c & 0xFF, (c >> 8) & 0xFF, (c >> 16) & 0xFF);
		}

		/// <summary>
		/// Handles only the messages listed here, and returns zero for any other message or when
		/// there is no box.
		/// </summary>
		public override IntPtr SendMessage(EMMessage msg, int wParam, int lParam) {
			EditBox box = this.Box;
			if (box == null) return IntPtr.Zero;
			switch (msg) {
				case EMMessage.WM_GETTEXTLENGTH:
					return (IntPtr)box.TextLength;
				case EMMessage.EM_SETSEL:
					// (0, -1) selects all, and a negative start collapses the selection where it
					// begins. Otherwise the start is capped at the text length, an end that is
					// negative or past the text becomes the length, and reversed ends are swapped.
					// With 10 characters, (8, 3) selects 3 to 8 and (4, -1) selects 4 to 10.
					if (wParam == 0 && lParam == -1) {
						box.SelectAll();
					} else if (wParam < 0) {
						box.SelectionLength = 0;
					} else {
						int len = box.TextLength;
						int start = Math.Min(wParam, len);
						int end = (lParam < 0 || lParam > len) ? len : lParam;
						if (end < start) { int t = start; start = end; end = t; }
						box.Select(start, end - start);
					}
					return IntPtr.Zero;
				case EMMessage.EM_SCROLLCARET:
					box.ScrollToCaret();
					return IntPtr.Zero;
				case EMMessage.EM_SETMODIFY:
					box.Modified = wParam != 0;
					return IntPtr.Zero;
				case EMMessage.WM_CLEAR:
					if (!box.ReadOnly) box.SelectedText = string.Empty;
					return IntPtr.Zero;
				case EMMessage.WM_COPY:
					box.Copy();
					return IntPtr.Zero;
				case EMMessage.WM_CUT:
					box.Cut();
					return IntPtr.Zero;
				case EMMessage.WM_PASTE:
					box.Paste();
					return IntPtr.Zero;
				case EMMessage.EM_CANUNDO:
					return (IntPtr)(box.CanUndo ? 1 : 0);
				case EMMessage.EM_UNDO:
					box.Undo();
					return (IntPtr)1;
				case EMMessage.EM_CANREDO:
					return (IntPtr)(box.CanRedo ? 1 : 0);
				case EMMessage.EM_REDO:
					box.Redo();
					return (IntPtr)1;
				case EMMessage.EM_EMPTYUNDOBUFFER:
					box.ClearUndo();
					return IntPtr.Zero;
				case EMMessage.EM_SETREADONLY:
					box.ReadOnly = wParam != 0;
					return (IntPtr)1;
				case EMMessage.EM_SETOPTIONS:
					SetOptions((EditOptionMessage)wParam, (EditControlOptions)lParam);
					return IntPtr.Zero;
				case EMMessage.EM_AUTOURLDETECT:
					box.DetectUrls = wParam != 0;
					return IntPtr.Zero;
				case EMMessage.EM_SETBKGNDCOLOR:
					// A nonzero wParam restores the system window colour and ignores lParam; zero
					// reads lParam as a COLORREF.
					box.BackColor = wParam != 0 ? SystemColors.Window : Win32ToColor(lParam);
					return IntPtr.Zero;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Only messages aimed at the box's handle are forwarded; any other hWnd gets zero.
		/// </summary>
		public override IntPtr SendMessage(IntPtr hWnd, EMMessage msg, int wParam, int lParam) {
			if (this.Box != null && hWnd == this.Box.Handle) {
				return SendMessage(msg, wParam, lParam);
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Writes start and end (start plus length) into the refs and packs them, start in the low
		/// word and end in the high word: start 3 with length 4 gives 3, 7 and 0x00070003. Other
		/// messages leave the refs untouched.
		/// </summary>
		public override IntPtr SendMessage(EMMessage msg, ref int wParam, ref int lParam) {
			EditBox box = this.Box;
			if (box == null) return IntPtr.Zero;
			if (msg == EMMessage.EM_GETSEL) {
				wParam = box.SelectionStart;
				lParam = wParam + box.SelectionLength;
				return (IntPtr)((wParam & 0xFFFF) | (lParam << 16));
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// EM_REPLACESEL with nothing selected inserts the string at the caret.
		/// </summary>
		public override IntPtr SendMessage(EMMessage msg, int wParam, string lParam) {
			EditBox box = this.Box;
			if (box == null) return IntPtr.Zero;
			switch (msg) {
				case EMMessage.WM_SETTEXT:
					box.Text = lParam;
					return (IntPtr)1;
				case EMMessage.EM_REPLACESEL:
					box.SelectedText = lParam;
					return IntPtr.Zero;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// wParam is a clipboard format name; the answer is 1 when the clipboard holds data in that
		/// format.
		/// </summary>
		public override IntPtr SendMessage(EMMessage msg, string wParam, int lParam) {
			if (msg == EMMessage.EM_CANPASTE && this.Box != null) {
				return (IntPtr)(Clipboard.ContainsData(wParam) ? 1 : 0);
			}
			return IntPtr.Zero;
		}

		public override IntPtr SendMessage(EMMessage msg, int wParam, TEXTRANGE lParam) {
			return IntPtr.Zero;
		}

		/// <summary>
		/// Only three options are tracked. The current set is rebuilt from AutoWordSelection,
		/// HideSelection and ReadOnly, combined with options, and written back, so other bits such
		/// as ECO_SELECTIONBAR have no effect. An unknown operation writes the state back
		/// unchanged.
		/// </summary>
		void SetOptions(EditOptionMessage op, EditControlOptions options) {
			EditControlOptions current = (EditControlOptions)0;
			EditBox box = this.Box;
			if (box.AutoWordSelection) current |= EditControlOptions.ECO_AUTOWORDSELECTION;
			if (!box.HideSelection) current |= EditControlOptions.ECO_NOHIDESEL;
			if (box.ReadOnly) current |= EditControlOptions.ECO_READONLY;
			switch (op) {
				// Example: with ECO_READONLY and ECO_NOHIDESEL current, ECOOP_AND with
				// ~ECO_READONLY leaves ECO_NOHIDESEL, so the box turns editable and keeps showing
				// its selection.
				case EditOptionMessage.ECOOP_SET: current = options; break;
				case EditOptionMessage.ECOOP_OR: current |= options; break;
				case EditOptionMessage.ECOOP_AND: current &= options; break;
				case EditOptionMessage.ECOOP_XOR: current ^= options; break;
			}
			box.AutoWordSelection = (current & EditControlOptions.ECO_AUTOWORDSELECTION) != 0;
			box.HideSelection = (current & EditControlOptions.ECO_NOHIDESEL) == 0;
			box.ReadOnly = (current & EditControlOptions.ECO_READONLY) != 0;
		}

		/// <summary>
		/// EM_STREAMIN pulls the bytes from the callback and loads them as RTF or text (whole
		/// content or selection); EM_STREAMOUT pushes the content to the callback in the encoding
		/// and line breaks a rich edit window gives.
		/// </summary>
		public override int SendStreamMsg(EMMessage msg, EditStreamCallback callback, ContentType flags, int cookie) {
			// Returns 0 on success, the callback's code as soon as it is nonzero, and -1 for a
			// missing box or another message. SF_RTF, SF_UNICODE and SF_SELECTION are tested
			// separately, so SF_UTEXT streams plain UTF-16 text, and without SF_UNICODE
			// Encoding.Default applies.
			EditBox box = this.Box;
			if (box == null) return -1;
			Encoding enc = (flags & ContentType.SF_UNICODE) != 0 ? Encoding.Unicode : Encoding.Default;
			bool rtf = (flags & ContentType.SF_RTF) != 0;
			bool selection = (flags & ContentType.SF_SELECTION) != 0;
			const int BufSize = 4096;
			// One native buffer carries every chunk both ways; finally frees it on every return,
			// including callback errors.
			IntPtr buf = Marshal.AllocHGlobal(BufSize);
			try {
				if (msg == EMMessage.EM_STREAMIN) {
					MemoryStream data = new MemoryStream();
					byte[] chunk = new byte[BufSize];
					// The callback is asked for up to BufSize bytes until it reports 0. The bytes
					// are decoded only once they have all arrived, so a character split across
					// chunks still decodes, and a callback error loads nothing.
					while (true) {
						int transferred = 0;
						int err = callback((IntPtr)cookie, buf, BufSize, ref transferred);
						if (err != 0) return err;
						if (transferred <= 0) break;
						Marshal.Copy(buf, chunk, 0, transferred);
						data.Write(chunk, 0, transferred);
					}
					string s = enc.GetString(data.ToArray());
					if (rtf) {
						if (selection) {
							box.SelectedRtf = s;
						} else {
							// the Forms box raises no TextChanged for Rtf; the edit window sends EN_CHANGE
							box.Rtf = s;
							Box_TextChanged(box, EventArgs.Empty);
						}
					} else {
						if (selection) box.SelectedText = s; else box.Text = s;
					}
					return 0;
				} else if (msg == EMMessage.EM_STREAMOUT) {
					string s;
					if (rtf) {
						s = selection ? box.SelectedRtf : box.Rtf;
					} else {
						s = selection ? box.SelectedText : box.Text;
						// Existing CRLF pairs fold to LF first so they cannot become CR CR LF:
						// "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc".
						s = s.Replace("\r\n", "\n").Replace("\n", "\r\n");
					}
					byte[] b = enc.GetBytes(s);
					int pos = 0;
					// Slices of at most BufSize bytes: 10000 bytes go out as 4096, 4096 and 1808,
					// and empty content makes no call.
					while (pos < b.Length) {
						int n = Math.Min(BufSize, b.Length - pos);
						Marshal.Copy(b, pos, buf, n);
						int transferred = 0;
						int err = callback((IntPtr)cookie, buf, n, ref transferred);
						if (err != 0) return err;
						pos += n;
					}
					return 0;
				}
				return -1;
			} finally {
				Marshal.FreeHGlobal(buf);
			}
		}

		#endregion

		#region window procedure and position

		/// <summary>
		/// Only GWL_STYLE is answered; every other index reads 0.
		/// </summary>
		public override int GetWindowLong(GetWindowLongCommand cmd) {
			if (cmd == GetWindowLongCommand.GWL_STYLE) {
				return unchecked((int)this._Style);
			}
			return 0;
		}

		/// <summary>
		/// For GWL_STYLE the old style comes back whatever hWnd is, but the new one is applied only
		/// to the box. For GWL_WNDPROC a real pointer becomes the hook of the box or the parent,
		/// matched by handle, and BoxProc or ParentProc comes back as the previous procedure. Any
		/// other window or index gets zero.
		/// </summary>
		public override IntPtr SetWindowLong(IntPtr hWnd, GetWindowLongCommand cmd, IntPtr value) {
			bool isBox = this.Box != null && hWnd == this.Box.Handle;
			switch (cmd) {
				case GetWindowLongCommand.GWL_STYLE:
					IntPtr old = (IntPtr)unchecked((int)this._Style);
					if (isBox) ApplyStyle(unchecked((uint)value.ToInt64()));
					return old;
				case GetWindowLongCommand.GWL_WNDPROC:
					if (isBox) {
						this.Box.Hook = (value == BoxProc || value == IntPtr.Zero) ? null : (WndProcDelegate)Marshal.GetDelegateForFunctionPointer(value, typeof(WndProcDelegate));
						return BoxProc;
					}
					if (hWnd == this._ParentHandle) {
						this._ParentHook = (value == ParentProc || value == IntPtr.Zero) ? null : (WndProcDelegate)Marshal.GetDelegateForFunctionPointer(value, typeof(WndProcDelegate));
						return ParentProc;
					}
					return IntPtr.Zero;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Only BoxProc runs anything: the box's full handling of the message. Any other procedure,
		/// ParentProc included, returns 0.
		/// </summary>
		public override int CallWindowProc(IntPtr proc, IntPtr hWnd, WM msg, int wParam, int lParam) {
			if (proc == BoxProc && this.Box != null) {
				return this.Box.CallBase(msg, wParam, lParam, false);
			}
			return 0;
		}

		/// <summary>
		/// Only the default window handling runs here, without the Forms RichTextBox logic that
		/// CallWindowProc applies.
		/// </summary>
		public override int DefWindowProc(WM msg, int wParam, int lParam) {
			if (this.Box != null) {
				return this.Box.CallBase(msg, wParam, lParam, true);
			}
			return 0;
		}

		/// <summary>
		/// hWndInsertAfter is ignored, so z-order never changes; with both SWP_NOMOVE and
		/// SWP_NOSIZE nothing changes, yet true is returned.
		/// </summary>
		public override bool SetWindowPos(IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags) {
			if (this.Box == null) return false;
			if ((flags & SWP_NOMOVE) == 0) this.Box.Location = new Point(x, y);
			if ((flags & SWP_NOSIZE) == 0) this.Box.Size = new Size(cx, cy);
			return true;
		}

		public override IntPtr SetFocus() {
			if (this.Box != null) this.Box.Focus();
			return IntPtr.Zero;
		}

		#endregion

		#region device context

		/// <summary>
		/// There is no device context: GetDC gives zero, ReleaseDC accepts anything, and
		/// GetDeviceCaps returns 96 for every index and hDC.
		/// </summary>
		public override IntPtr GetDC(IntPtr hWnd) {
			return IntPtr.Zero;
		}

		public override int ReleaseDC(IntPtr hWnd, IntPtr hDC) {
			return 0;
		}

		public override int GetDeviceCaps(IntPtr hDC, int index) {
			return 96;
		}

		#endregion
	}

	/// <summary>Formats the Windows Forms stand-in directly (no native structures to pass).</summary>
	internal class RichInkCtrlForms : RichInkCtrl {
		/// <summary>
		/// The same object the base gets as meth, kept with its Forms type so Box can be reached.
		/// </summary>
		FormsNativeMethods _Forms;

		public RichInkCtrlForms(IntPtr handle, FormsNativeMethods meth) : base(handle, meth) {
			this._Forms = meth;
		}

		/// <summary>
		/// Read anew on every use, so it follows DestroyWindow and CreateWindow; the members below
		/// need a live box.
		/// </summary>
		System.Windows.Forms.RichTextBox Box {
			get { return _Forms.Box; }
		}

		/// <summary>
		/// SCF_SELECTION means the selection; every other range, SCF_ALL and SCF_WORD included,
		/// means the whole control. Forms gives a null SelectionFont when the selection mixes
		/// fonts.
		/// </summary>
		public override Font GetFont(CharFormatRange range) {
			return range == CharFormatRange.SCF_SELECTION ? Box.SelectionFont : Box.Font;
		}

		public override bool SetFont(Font font, CharFormatRange range) {
			if (range == CharFormatRange.SCF_SELECTION) {
				Box.SelectionFont = font;
			} else {
				Box.Font = font;
			}
			return true;
		}

		public override Color GetTextColor(CharFormatRange range) {
			return range == CharFormatRange.SCF_SELECTION ? Box.SelectionColor : Box.ForeColor;
		}

		public override bool SetTextColor(Color value, CharFormatRange range) {
			if (range == CharFormatRange.SCF_SELECTION) {
				Box.SelectionColor = value;
			} else {
				Box.ForeColor = value;
			}
			return true;
		}

		public override void SetBackColor(Color col) {
			Box.BackColor = col;
		}

		/// <summary>
		/// range is ignored here and in SetSelBackColor.
		/// </summary>
		public override Color GetSelBackColor(CharFormatRange range) {
			return Box.SelectionBackColor;
		}

		public override bool SetSelBackColor(CharFormatRange range, Color col) {
			Box.SelectionBackColor = col;
			return true;
		}

		/// <summary>
		/// These bounds match the range Forms RichTextBox.ZoomFactor accepts.
		/// </summary>
		public override float ZoomMin { get { return 1f / 64; } }
		public override float ZoomMax { get { return 64; } }

		public override float ZoomFactor {
			get { return Box.ZoomFactor; }
			set { Box.ZoomFactor = value; }
		}

		public override string GetSelectedText() {
			return Box.SelectedText;
		}

		// text changes reach the parent's window procedure as EN_CHANGE; selection changes are polled
		public override bool SendsTextChanged { get { return true; } }
		public override bool SendsSelChanged { get { return false; } }

		/// <summary>
		/// Clamps the start into 0..length and the end into start..length, so bad ranges give a
		/// shorter or empty string instead of an exception. With 5 characters, (-2, 9) gives the
		/// whole text and (0, -1) gives "".
		/// </summary>
		public override string CharRangeToString(CHARRANGE c) {
			string text = Box.Text;
			int start = Math.Max(0, Math.Min(c.cpMin, text.Length));
			int end = Math.Max(start, Math.Min(c.cpMax, text.Length));
			return text.Substring(start, end - start);
		}

		public override int GetSelectionIndent() {
			return Box.SelectionIndent;
		}

		public override void SetSelectionIndent(int value) {
			Box.SelectionIndent = value;
		}

		public override HorizontalAlignment GetSelectionAlignment() {
			return Box.SelectionAlignment;
		}

		public override void SetSelectionAlignment(HorizontalAlignment value) {
			Box.SelectionAlignment = value;
		}

		public override bool GetSelectionBullet() {
			return Box.SelectionBullet;
		}

		/// <summary>
		/// BulletIndent is set before the bullet is switched on, so the new bullet already has that
		/// indent.
		/// </summary>
		public override void SetSelectionBullet(bool value, int indent) {
			Box.BulletIndent = indent;
			Box.SelectionBullet = value;
		}

		/// <summary>
		/// The result is truncated from IntPtr to int.
		/// </summary>
		public override int SendV2Message(EMMessage msg, int wParam, int lParam) {
			return (int)NativeMethods.SendMessage(msg, wParam, lParam);
		}

		/// <summary>
		/// Setting ORs opt in; clearing ANDs with its complement. For ECO_READONLY (0x800) and
		/// false, lParam is ~0x800, so the other options stay as they are.
		/// </summary>
		public override void SetControlOption(EditControlOptions opt, bool value) {
			NativeMethods.SendMessage(EMMessage.EM_SETOPTIONS, value ? (int)EditOptionMessage.ECOOP_OR : (int)EditOptionMessage.ECOOP_AND, value ? (int)opt : ~(int)opt);
		}
	}
}

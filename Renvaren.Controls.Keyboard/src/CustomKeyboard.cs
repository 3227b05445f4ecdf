/*
 * A touch keyboard control that draws the active layout of a Keyboard collection and turns taps
 * into input for the window that has the focus. A mouse down over an enabled key raises
 * KeyboardKeyDown and marks the key for repaint. The matching mouse up asks the layout remembered
 * at mouse down, raises KeyboardKeyUp and, unless a handler sets Handled, sends SendKeys text or
 * WM_KEYDOWN/WM_CHAR/WM_KEYUP messages through coredll on WinCE or user32 elsewhere. Painting uses
 * a shared back buffer when one exists and repaints only the keys listed in _changedKeys, or
 * everything when that list is empty. LoadXml rebuilds the layouts and keys from CustomKeyboard,
 * Layout and KeyDescriptor elements. Pen, brush and pixel caches are static, so all instances
 * share them.
 */
namespace Renvaren.Controls.Keyboard
{
	using System;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Windows.Forms;
	using System.Collections;
	using System.Reflection;
	using System.Xml;
	using System.ComponentModel;
	using Renvaren.Drawing;

	public class CustomKeyboard : System.Windows.Forms.UserControl, IParentControl
	{
		/// <summary>
		/// Message ids passed to SendMessage; wParam carries the key code or character and lParam
		/// is always 0 here.
		/// </summary>
		public const int WM_KEYDOWN = 0x0100;
		public const int WM_KEYUP = 0x0101;
		public const int WM_CHAR = 0x0102;
		public const int WM_UNICHAR = 0x0109;
		
		public event KeyPressedEventHandler KeyboardKeyDown;
		/// <summary>
		/// Handlers can set Handled on the up event to stop the control from sending any input
		/// itself.
		/// </summary>
		public event KeyPressedEventHandler KeyboardKeyUp;

		private void OnKeyboardKeyDown(KeyPressedEventArgs e)
		{
			if (KeyboardKeyDown != null)
				KeyboardKeyDown(this, e);
		}

		private void OnKeyboardKeyUp(KeyPressedEventArgs e)
		{
			if (KeyboardKeyUp != null)
				KeyboardKeyUp(this, e);
		}

		/// <summary>
		/// The flag lives in a static field on Layout, so every keyboard instance shares it; the
		/// control only repaints when the value really changes.
		/// </summary>
		public bool StretchImage { get { return Renvaren.Controls.Keyboard.Layout.m_StretchImage; } set { if (Renvaren.Controls.Keyboard.Layout.m_StretchImage != value) { Renvaren.Controls.Keyboard.Layout.m_StretchImage = value; Invalidate(); } } }
		/// <summary>
		/// Only a true value is written by the designer.
		/// </summary>
		protected virtual bool ShouldSerializeStretchImage() { return Renvaren.Controls.Keyboard.Layout.m_StretchImage; }

		/// <summary>
		/// True maps to a static offset of 2 and false to 1; any offset other than 1 reads back as
		/// true.
		/// </summary>
		public bool IsVgaDevice { get { return KeyDescriptor.m_VgaOffset != 1; } set { KeyDescriptor.m_VgaOffset = value ? 2 : 1; } }
		protected virtual bool ShouldSerializeIsVgaDevice() { return KeyDescriptor.m_VgaOffset != 1; }
		public bool AutoCorrectForVgaDevice
		{
			get { return m_AutoCorrectForVgaDevice; }
			// Enabling measures this control's DPI: 192 DPI gives offset 2, any other DPI gives 1.
			// Disabling resets the offset to 1 and the scale factor to 1x1, undoing what
			// ScaleControl stored.
			set
			{
				m_AutoCorrectForVgaDevice = value;
				if (m_AutoCorrectForVgaDevice)
				{
					using (Graphics g = this.CreateGraphics())
						KeyDescriptor.m_VgaOffset = g.DpiX == 192f ? 2 : 1;
				}
				else
				{
					KeyDescriptor.m_VgaOffset = 1;
					KeyDescriptor.m_ScaleFactor = new SizeF(1, 1);
				}
			}
		}
		/// <summary>
		/// The default is true, so only false is serialized.
		/// </summary>
		protected virtual bool ShouldSerializeAutoCorrectForVgaDevice() { return !m_AutoCorrectForVgaDevice; }

		private Keyboard m_Keyboard = new Keyboard();
		public Keyboard KeyboardLayouts
		{
			get
			{
				return m_Keyboard;
			}
			// Handlers are detached from the old keyboard first, so it can no longer repaint or
			// resize this control; null is accepted because both helpers return early on it.
			set
			{
				DisableKeyboardEventHandlers();
				m_Keyboard = value;
				EnableKeyboardEventHandlers();
			}
		}
		protected virtual bool ShouldSerializeKeyboardLayouts() { return !(m_Keyboard == null || m_Keyboard.Count == 0); }
		bool m_AutoCorrectForVgaDevice = true;

		/// <summary>
		/// Stored statically on Layout, so it switches debug drawing for every instance at once.
		/// </summary>
		public bool DebugMode
		{
			get
			{
				return Renvaren.Controls.Keyboard.Layout.DebugMode;
			}
			set
			{
				Renvaren.Controls.Keyboard.Layout.DebugMode = value;
				Invalidate();
			}
		}

		internal static Pen _cachedPen; // retain pen, prevent from creating more than one instance

		/// <summary>
		/// Returns one shared pen recoloured on each call, so a caller must finish drawing with it
		/// before the next GetPen and must not dispose it; after any instance's Dispose the next
		/// call creates a new pen.
		/// </summary>
		internal static Pen GetPen(Color c)
		{
			if (_cachedPen == null)
				_cachedPen = new Pen(c);
			else
				_cachedPen.Color = c;
			return _cachedPen;
		}

		internal static Brush _cachedBrush; // retain brush, prevent frkom creating more than one instance

		/// <summary>
		/// Same sharing rule as GetPen, with a single SolidBrush whose colour is overwritten on
		/// each call.
		/// </summary>
		internal static Brush GetBrush(Color c)
		{
			if (_cachedBrush == null)
				_cachedBrush = new SolidBrush(c);
			else
				((SolidBrush)_cachedBrush).Color = c;
			return _cachedBrush;
		}

		internal static Bitmap _fakePixel; // retain bitmap, prevent from creating more than one instance

		/// <summary>
		/// Draws one pixel by colouring a shared 1x1 bitmap and drawing that bitmap at x, y.
		/// </summary>
		internal static void DrawPixel(Graphics gr, Color c, int x, int y)
		{
			if (_fakePixel == null)
				_fakePixel = new Bitmap(1, 1);

			_fakePixel.SetPixel(0, 0, c);
			gr.DrawImage(_fakePixel, x, y);
		}
		private int m_activeLayout;
		public int ActiveLayoutIndex
		{
			get
			{
				return m_activeLayout;
			}
			// Clearing _changedKeys makes the next paint redraw everything. An out-of-range index
			// is stored, but ResizeRequired and the drawing code then ignore it, so nothing is
			// drawn.
			set
			{
				if (m_activeLayout != value)
				{
					_changedKeys.Clear();

					m_activeLayout = value;
					ResizeRequired();
					Invalidate();
				}
			}
		}

		public CustomKeyboard()
		{
			InitializeComponent();
			// Paired with Release in Dispose, which keeps the shared back buffers counted per
			// instance.
			BackBufferManager.AddRef();

			_changedKeys = new System.Collections.Generic.List<KeyDescriptor>();

			m_activeLayout = 0;
			// This width stays only if ResizeRequired finds no active layout; otherwise the
			// layout's size replaces it.
			this.Width = 240;
			KeyDescriptor.m_VgaOffset = GraphicsEx.CurrentDpi.Width == 192 ? 2 : 1;

			// remove this control from Tab order
			base.TabStop = false;
			// A tap leaves the focus where it is (Mono focuses a selectable control on a click), so
			// the keys go to the field that has it.
			SetStyle(ControlStyles.Selectable, false);

			ResizeRequired();
			EnableKeyboardEventHandlers();
		}

		/// <summary>
		/// An empty change list forces a full repaint, and Refresh paints at once instead of
		/// waiting for the message queue.
		/// </summary>
		public void ForceRefresh()
		{
			_changedKeys.Clear();
			this.Refresh();
		}

		private void EnableKeyboardEventHandlers()
		{
			if (m_Keyboard == null)
				return;

			m_Keyboard.m_Parent = this;
			m_Keyboard.RefreshRequired += new EventHandler(Keyboard_RefreshRequired);
			m_Keyboard.ResizeRequired += new EventHandler(Keyboard_ResizeRequired);
			m_Keyboard.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(Keyboard_RefreshKeyRequired);
		}

		private void DisableKeyboardEventHandlers()
		{
			if (m_Keyboard == null)
				return;

			m_Keyboard.RefreshRequired -= new EventHandler(Keyboard_RefreshRequired);
			m_Keyboard.ResizeRequired -= new EventHandler(Keyboard_ResizeRequired);
			m_Keyboard.RefreshKeyRequired -= new RefreshKeyRequiredEventHandler(Keyboard_RefreshKeyRequired);
		}

		/// <summary>
		/// Keys whose bounds must be repainted on the next paint; an empty list means the whole
		/// surface is cleared and redrawn. OnPaint empties it after each draw.
		/// </summary>
		System.Collections.Generic.List<KeyDescriptor> _changedKeys;

		private void Keyboard_RefreshRequired(object sender, EventArgs e)
		{
			_changedKeys.Clear();
			this.Refresh();
		}

		/// <summary>
		/// Even a single-key refresh clears the list, so the whole keyboard is repainted, not just
		/// e's key.
		/// </summary>
		private void Keyboard_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
		{
			_changedKeys.Clear();
			this.Refresh();
		}

		private void Keyboard_ResizeRequired(object sender, EventArgs e)
		{
			ResizeRequired();
		}

		/// <summary>
		/// Copies the active layout's size onto the control, e.g. a 320x120 layout makes the
		/// control 320x120; an index outside the collection leaves the size unchanged.
		/// </summary>
		private void ResizeRequired()
		{
			if (ActiveLayoutIndex >= this.m_Keyboard.Count)
				return;
			else if (ActiveLayoutIndex < 0)
				return;
			Layout l = m_Keyboard[this.ActiveLayoutIndex];
			this.SuspendLayout();
			this.Width = l.Width;
			this.Height = l.Height;
			this.ResumeLayout();
		}

		/// <summary>
		/// Hides the base Size so a new size is written back to the active layout as well. This
		/// only applies when the property is set through a CustomKeyboard reference, because a
		/// Control reference reaches the base property.
		/// </summary>
		public new Size Size
		{
			get { return base.Size; }
			set
			{
				base.Size = value;
				if (m_Keyboard == null)
					return;
				if (m_Keyboard.Count > 0 && m_activeLayout >= 0 && m_activeLayout < m_Keyboard.Count)
				{
					if (m_Keyboard[m_activeLayout].Width != value.Width)
						m_Keyboard[m_activeLayout].Width = value.Width;
					if (m_Keyboard[m_activeLayout].Height != value.Height)
						m_Keyboard[m_activeLayout].Height = value.Height;
				}
			}
		}

		/// <summary>
		/// Both SIP methods build a SipController for aParent and only flip its SipEnabled flag.
		/// </summary>
		public void HideSipKeyboard(Form aParent)
		{
			SipController sc = new SipController(aParent);
			sc.SipEnabled = false;
		}

		public void ShowSipKeyboard(Form aParent)
		{
			SipController sc = new SipController(aParent);
			sc.SipEnabled = true;
		}

		// event
		private void Keyboard_KeyDown(KeyDescriptor aKey)
		{
			if (aKey == null)
				return;

			KeyPressedEventArgs ea = new KeyPressedEventArgs(aKey);
			Keyboard_KeyDown(ea);
		}

		private void Keyboard_KeyDown(KeyPressedEventArgs e)
		{
			OnKeyboardKeyDown(e);

			if (e.Handled)
				return;
		}


		// event
		private void Keyboard_KeyUp(KeyDescriptor aKey)
		{
			if (aKey == null)
				return;

			KeyPressedEventArgs ea = new KeyPressedEventArgs(aKey);
			Keyboard_KeyUp(ea);
		}

		/// <summary>
		/// Key data is read before the event is raised. Value-sourced text in braces, such as
		/// "{BS}", goes through SendKeys. Other Value keys send every code as a down then an up,
		/// and Keys-sourced keys send their Keys value.
		/// </summary>
		private void Keyboard_KeyUp(KeyPressedEventArgs e)
		{
			KeyDescriptor.KeyDataSource ds = e.Key.KeyValueSource;
			string eKeyText = e.Key.KeyText;
			uint[] hex = e.Key.Value;
			Keys key = e.Key.Keys;
			
			OnKeyboardKeyUp(e);
			if (e.Handled)
				return;

			if (ds == KeyDescriptor.KeyDataSource.Value)
			{
				if (eKeyText.StartsWith("{") && eKeyText.EndsWith("}"))
				{
					SendKeys(eKeyText);
					return;
				}

				SendKeyDownToParent(hex);
				SendKeyUpToParent(hex);
			}
			else
			{
				SendKeyDownToParent(key);
				SendKeyUpToParent(key);
			}
		}


		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// avoid flicker
		}

		/// <summary>
		/// Draws into the shared buffer named "BackBuffer" when it exists and then copies it to the
		/// screen at 0,0, otherwise draws directly. The first paint sets m_FirstPaint, which lets
		/// mouse input through.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			BackBuffer bb = BackBufferManager.GetBackBuffer("BackBuffer");
			Graphics gr = (bb == null ? e.Graphics : bb.GetGraphics(this));

			DrawKeyboard(gr, ClientRectangle, _changedKeys);
			_changedKeys.Clear();

			if (!m_FirstPaint)
			{
				m_FirstPaint = true;
			}

			if (bb != null)
				e.Graphics.DrawImage(bb.GetImage(this), 0, 0);

			base.OnPaint(e);
		}

		/// <summary>
		/// When the list is empty the whole surface is cleared; otherwise only each changed key's
		/// Bounds is filled with BackColor before the layout draws over it.
		/// </summary>
		private void DrawKeyboard(Graphics gr, Rectangle aRect, System.Collections.Generic.List<KeyDescriptor> changedKeys)
		{
			if (m_Keyboard != null)
			{
				// clear keys
				if (changedKeys.Count == 0)
					gr.Clear(this.BackColor);
				else
				{
					Brush b = GetBrush(this.BackColor);
					for (int i = 0, len = changedKeys.Count; i < len; ++i)
						gr.FillRectangle(b, changedKeys[i].Bounds);
				}

				// draw keys
				if (m_activeLayout >= 0 && m_activeLayout < m_Keyboard.Count)
				{
					Layout l = m_Keyboard[m_activeLayout];
					if (l != null)
						l.Draw(gr, aRect, changedKeys);
				}
			}
			else
				gr.Clear(this.BackColor);
		}

		internal bool m_FirstPaint;

		/// <summary>
		/// Taps are ignored until the first paint. Capture ensures the mouse up arrives here even
		/// when it is released outside the control.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!m_FirstPaint)
				return;
			Capture = true;
			
			KeyDescriptor oKeyDescriptor = null;
			if (m_activeLayout >= 0 && m_activeLayout < m_Keyboard.Count)
			{
				Layout l = m_Keyboard[m_activeLayout];
				if (l != null)
					oKeyDescriptor = l.OnMouseDown(e);
			}

			// Remembers which layout received the down, or -1 if no key was hit, so the up goes to
			// the same layout even if a key-down handler switched layouts.
			m_mouseDownLayout = oKeyDescriptor == null ? -1 : m_activeLayout;

			// A disabled key is neither marked for repaint nor reported.
			if (oKeyDescriptor != null && oKeyDescriptor.Enabled)
			{
				if (!_changedKeys.Contains(oKeyDescriptor))
					_changedKeys.Add(oKeyDescriptor);

				Keyboard_KeyDown(oKeyDescriptor);
				Invalidate(oKeyDescriptor.Bounds);
			}

			base.OnMouseDown(e);
		}

		int m_mouseDownLayout;
		/// <summary>
		/// KeyUp is raised only while the key is still Pressed, and Pressed is then reset. The key
		/// is marked for a partial repaint only if its layout is still active; a hidden control
		/// clears the list so the next paint is full.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			KeyDescriptor oKeyDescriptor = null;
			if (m_mouseDownLayout >= 0 && m_mouseDownLayout < m_Keyboard.Count)
			{
				Layout l = m_Keyboard[m_mouseDownLayout];
				if (l != null)
					oKeyDescriptor = l.OnMouseUp(e);
			}

			if (oKeyDescriptor != null && oKeyDescriptor.Enabled)
			{
				if (!_changedKeys.Contains(oKeyDescriptor) && m_activeLayout == m_mouseDownLayout)
					_changedKeys.Add(oKeyDescriptor);

				if (oKeyDescriptor.Pressed)
					Keyboard_KeyUp(oKeyDescriptor);
				oKeyDescriptor.Pressed = false;

				if (!this.Visible)
					_changedKeys.Clear();

				Invalidate(oKeyDescriptor.Bounds);
			}

			base.OnMouseUp(e);

			Capture = false;
		}

		#region input characters

		/// <summary>
		/// On WinCE the codes go to SendMyKeys. Elsewhere each code is sent as WM_KEYDOWN then
		/// WM_CHAR to the focused window, e.g. {0x41, 0x42} gives KEYDOWN 0x41, CHAR 0x41, KEYDOWN
		/// 0x42, CHAR 0x42.
		/// </summary>
		private void SendKeyDownToParent(uint[] aLetter)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				SendMyKeys.SendCharUint(aLetter, true);
				return;
			}

			System.IntPtr activeHWnd = GetFocus();
			for (int i = 0; i < aLetter.Length; i++)
			{
				SendMessage(activeHWnd, WM_KEYDOWN, aLetter[i], 0);

				SendMessage(activeHWnd, WM_CHAR, aLetter[i], 0);
			}
		}

		/// <summary>
		/// KeyValue drops the modifier bits. For Keys.A (65), WM_KEYDOWN gets 65 and WM_CHAR gets
		/// 'a' (97); with Keys.Shift | Keys.A, WM_CHAR gets 65 ('A'). WM_CHAR is skipped when the
		/// full Keys value, modifiers included, is listed in FunctionKeys.
		/// </summary>
		private void SendKeyDownToParent(Keys aKeyCode)
		{
			IntPtr activeHWnd = CustomKeyboard.GetFocus();
			KeyEventArgs kea = new KeyEventArgs(aKeyCode);
			uint x = (uint)kea.KeyValue;
			char c = (char)(kea.KeyValue);
			SendMessage(activeHWnd, WM_KEYDOWN, x, 0);
			// if letter is uppercase => send lowercase 
			if (c >= 'A' && c <= 'Z' && ((aKeyCode & Keys.Shift) != Keys.Shift))
				x = (uint)(c.ToString().ToLower())[0];

			if (KeyPressFilter((uint)aKeyCode))
				SendMessage(activeHWnd, WM_CHAR, x, 0);
		}

		/// <summary>
		/// Up messages only; WinCE again goes through SendMyKeys.
		/// </summary>
		private void SendKeyUpToParent(uint[] aLetter)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				SendMyKeys.SendCharUint(aLetter, false);
				return;
			}

			IntPtr activeHWnd = GetFocus();
			for (int i = 0; i < aLetter.Length; i++)
				SendMessage(activeHWnd, WM_KEYUP, aLetter[i], 0);
		}

		static CustomKeyboard()
		{
		}

		private void SendKeyUpToParent(Keys aKeyCode)
		{
			IntPtr activeHWnd = CustomKeyboard.GetFocus();
			KeyEventArgs kea = new KeyEventArgs(aKeyCode);
			uint x = (uint)kea.KeyValue;
			SendMessage(activeHWnd, WM_KEYUP, x, 0);
		}

		/// <summary>
		/// Returns false when the value matches any entry in FunctionKeys.m_FunctionKeys, found by
		/// a linear scan, and true otherwise.
		/// </summary>
		bool KeyPressFilter(uint aLetter)
		{
			for (int i = 0; i < FunctionKeys.m_FunctionKeys.Length; i++)
				if (FunctionKeys.m_FunctionKeys[i] == aLetter)
					return false;
			return true;
		}


		[System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessageCE(IntPtr hwnd, uint msg, uint wParam, uint lParam);
		[System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "SendMessage")]
		private static extern IntPtr SendMessageCE2(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessageWin(IntPtr hWnd, uint Msg, uint wParam, uint lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessageWin2(IntPtr hWnd, uint Msg, Int32 wParam, Int32 lParam);

		/// <summary>
		/// Selects the coredll entry point on WinCE and user32 elsewhere; SendMessage returns only
		/// after the target window has handled the message.
		/// </summary>
		internal static int SendMessage(IntPtr hwnd, uint msg, uint wParam, uint lParam)
		{
			if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
				return SendMessageCE(hwnd, msg, wParam, lParam);
			else
				return SendMessageWin(hwnd, msg, wParam, lParam);
		}

		[System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "GetFocus")]
		private static extern IntPtr GetFocusCE();
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetFocus")]
		private static extern IntPtr GetFocusWin();

		internal static IntPtr GetFocus()
		{
			if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
				return CustomKeyboard.GetFocusCE();
			else
				return CustomKeyboard.GetFocusWin();
		}

		#endregion input characters

		/// <summary>
		/// The callback is visible to the Read methods only during this load and is cleared in
		/// finally. A null XmlResolver stops external resources from being resolved, and whitespace
		/// nodes are skipped.
		/// </summary>
		public void LoadXml(string location, DesignTimeCallback dtc)
		{
			XmlTextReader xr = null;

			this._designTimeCallback = dtc;

			try
			{
				xr = new XmlTextReader(location);
				xr.XmlResolver = null;
				xr.WhitespaceHandling = WhitespaceHandling.None;

				this.LoadXml(xr);
			}
			finally
			{
				if (xr != null)
					xr.Close();
				xr = null;
				this._designTimeCallback = null;
			}
		}
		/// <summary>
		/// Every node named CustomKeyboard is handed to ReadCustomKeyboard. Whatever happens, the
		/// change list is cleared so the reloaded keyboard gets a full repaint.
		/// </summary>
		public void LoadXml(XmlReader reader)
		{
			try
			{
				SuspendLayout();
				while (reader.Read())
				{
					switch (reader.Name)
					{
						case "CustomKeyboard":
							this.ReadCustomKeyboard(reader);
							break;
						default:
							break;
					}
				}
			}
			finally
			{
				this._changedKeys.Clear();
				ResumeLayout();
				this.Invalidate();
			}

		}
		/// <summary>
		/// Loads without a design-time callback, so ReadLayout and ReadKeyDescriptor skip their
		/// callback calls.
		/// </summary>
		public void LoadXml(string location)
		{
			XmlTextReader xr = null;
			try
			{
				xr = new XmlTextReader(location);
				xr.XmlResolver = null;
				xr.WhitespaceHandling = WhitespaceHandling.None;

				this.LoadXml(xr);
			}
			finally
			{
				if (xr != null)
					xr.Close();
				xr = null;
			}
		}

		CustKeybConversion m_Conversion;
		private DesignTimeCallback _designTimeCallback;
		/// <summary>
		/// Each attribute becomes a property through m_Conversion, and a failing one is skipped.
		/// The existing layouts are removed only after the attributes are applied. Children are
		/// then read until the next node named CustomKeyboard, which is the end tag. Update runs
		/// only when the reader runs out before that tag. m_Conversion exists only for this call,
		/// and the Read methods below depend on it.
		/// </summary>
		private void ReadCustomKeyboard(XmlReader reader)
		{
			m_Conversion = new CustKeybConversion(this.Site, this._designTimeCallback);
			try
			{
				if (reader.HasAttributes)
				{
					while (reader.MoveToNextAttribute())
					{
						try
						{
							m_Conversion.SetProperty(this, reader.Name, reader.Value);
						}
						catch
						{ }
					}
					reader.MoveToElement();
				}

				if (this._designTimeCallback != null)
					this._designTimeCallback(this.m_Keyboard, null);

				this.m_Keyboard.Clear();

				if (reader.IsEmptyElement)
					return;

				while (reader.Read())
				{
					try
					{
						switch (reader.Name)
						{
							// Nodes with an empty name, such as text, are skipped; elements other
							// than Layout and Property are applied as properties named by the
							// element, with its text as the value.
							case "":
								break;
							case "CustomKeyboard":
								return;
							case "Layout":
								this.m_Keyboard.Add(this.ReadLayout(reader));
								break;
							case "Property":
								m_Conversion.SetProperty(this, reader["Name"], reader["Value"]);
								break;
							default:
								m_Conversion.SetProperty(this, reader.Name, reader.ReadString());
								break;
						}

					}
					catch
					{ }
				}

				this.Update();
			}
			catch
			{ }
			finally
			{
				m_Conversion = null;
			}

		}

		/// <summary>
		/// The Data attribute is turned into a Bitmap and assigned to the layout property named by
		/// the Name attribute; any failure leaves the layout unchanged.
		/// </summary>
		private void ReadImage(Layout aLayout, XmlReader reader)
		{
			string s;
			try
			{
				if (reader.Name == "Image")
				{
					s = reader["Data"];
					Bitmap bmp = CustKeybConversion.ImageFromString(s);
					m_Conversion.SetProperty(aLayout, reader["Name"], bmp);
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Reads children until a node named Layout, the end tag. Errors on one child are swallowed
		/// there. If the outer block fails, it tries to skip ahead to the closing Layout node, and
		/// it always returns a Layout, an empty new one if creation itself failed.
		/// </summary>
		private Layout ReadLayout(XmlReader reader)
		{
			// request a new Layout-object and read in the attributes and elements ( <control>)
			Layout l = null;

			try
			{
				string sName = reader["Name"];

				l = new Layout();
				// The callback sees the new layout before its name or properties are set.
				if (this._designTimeCallback != null)
					this._designTimeCallback(l, null);
				l.Name = sName;

				if (reader.IsEmptyElement)
					return l;

				while (reader.Read())
				{
					try
					{
						switch (reader.Name)
						{
							case "Layout":
								return l;
							case "KeyDescriptor":
								l.KeyDescriptors.Add(this.ReadKeyDescriptor(reader));
								break;
							case "Image":
								this.ReadImage(l, reader);
								break;
							case "Property":
								m_Conversion.SetProperty(l, reader["Name"], reader["Value"]);
								break;
							default:
								break;
						}

					}
					catch
					{ }
				}
			}
			catch
			{
				try
				{
					if (reader.Name == "Layout" && reader.IsStartElement() && !reader.IsEmptyElement)
					{
						while (reader.Read())
						{
							if (reader.Name == "Layout")
								break; // we have found an end node</control> and can exit the loop
						}
					}
				}
				catch
				{ }
			}

			if (l != null)
				return l;
			return new Layout();
		}

		/// <summary>
		/// Same pattern as ReadLayout for one key. The design-time callback runs once on creation
		/// and again at the end tag, after all Property elements have been applied.
		/// </summary>
		private KeyDescriptor ReadKeyDescriptor(XmlReader reader)
		{
			KeyDescriptor k = null;

			try
			{
				string sName = reader["Name"];

				k = new KeyDescriptor();
				if (this._designTimeCallback != null)
					this._designTimeCallback(k, null);
				k.Name = sName;

				if (reader.IsEmptyElement)
					return k;

				while (reader.Read())
				{
					try
					{
						switch (reader.Name)
						{
							case "KeyDescriptor":
								if (this._designTimeCallback != null)
									this._designTimeCallback(k, null);
								return k;
							case "Property":
								m_Conversion.SetProperty(k, reader["Name"], reader["Value"]);
								break;
							default:
								break;
						}
					}
					catch
					{ }
				}
			}
			catch
			{
				try
				{
					if (reader.Name == "KeyDescriptor" && reader.IsStartElement() && !reader.IsEmptyElement)
					{
						while (reader.Read())
						{
							if (reader.Name == "KeyDescriptor")
								break;
						}
					}
				}
				catch
				{ }
			}

			if (k != null)
				return k;
			return new KeyDescriptor();
		}

		/// <summary>
		/// With auto-correction on, the factor is stored statically for all keys; with
		/// AutoScaleDimensions 96 in DPI mode, a 192 DPI screen gives 2x2.
		/// </summary>
		protected override void ScaleControl(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			if (this.m_AutoCorrectForVgaDevice)
				KeyDescriptor.m_ScaleFactor = factor;
			base.ScaleControl(factor, specified);
		}

		#region static sendkeys
		public static void ShiftTurnOn()
		{
			SendMyKeys.ShiftTurnOn();
		}
		public static void ShiftTurnOff()
		{
			SendMyKeys.ShiftTurnOff();
		}

		public static void SendBackspace()
		{
			SendKeys("{BS}");
		}

		/// <summary>
		/// On WinCE the text goes to SendMyKeys. Elsewhere SendKeys.Send(string) is found by
		/// reflection in the assembly that defines Control, so this code has no compile-time
		/// reference to that type; nothing is sent if the type or method is not found.
		/// </summary>
		public static void SendKeys(string aText)
		{
			if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				SendMyKeys.Send(aText);
				return;
			}
			
			// else Win32
			Type t = typeof(Control).Assembly.GetType("System.Windows.Forms.SendKeys");
			if (t != null)
			{
				MethodInfo mi = t.GetMethod("Send", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public, null, new Type[] { typeof(string) }, null);
				if (mi != null)
				{
					mi.Invoke(null, new object[] { aText });
				}
			}
		}

		public static void SendControlC()
		{
			SendMyKeys.SendControlC();
		}

		public static void SendControlV()
		{
			SendMyKeys.SendControlV();
		}

		public static void SendControlX()
		{
			SendMyKeys.SendControlX();
		}
		#endregion static sendkeys
		#region dispose and clear resources
		/// <summary>
		/// The static pen, brush and pixel are disposed by whichever instance is disposed first,
		/// and later Get calls recreate them. Release runs even when disposing is false, matching
		/// the AddRef in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Keyboard != null)
				{
					DisableKeyboardEventHandlers();
					m_Keyboard.Dispose();
					m_Keyboard = null;
				}

				if (CustomKeyboard._cachedPen != null)
				{
					CustomKeyboard._cachedPen.Dispose();
					CustomKeyboard._cachedPen = null;
				}
				if (CustomKeyboard._cachedBrush != null)
				{
					CustomKeyboard._cachedBrush.Dispose();
					CustomKeyboard._cachedBrush = null;
				}
				if (CustomKeyboard._fakePixel != null)
				{
					CustomKeyboard._fakePixel.Dispose();
					CustomKeyboard._fakePixel = null;
				}
				if (components != null)
					components.Dispose();
			}
			BackBufferManager.Release();
			base.Dispose(disposing);
		}
		#endregion dispose and clear resources
		#region component designer

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// KeyboardControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "KeyboardControl";
			this.Size = new System.Drawing.Size(252, 119);
			this.ResumeLayout(false);
		}
		#endregion component designer

		/// <summary>
		/// The Read methods pass each newly created object as o and always null as o2.
		/// </summary>
		public delegate void DesignTimeCallback(object o, object o2);
	}

	public class KeyDescriptorCollection : System.Collections.CollectionBase
	{
		#region RefreshKeyRequired
		internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;
		protected virtual void OnRefreshKeyRequired(KeyDescriptorEventArgs anArgs)
		{
			if (RefreshKeyRequired != null)
				RefreshKeyRequired(this, anArgs);
		}
		#endregion RefreshKeyRequired		

		internal IParentControl m_Parent;

		public KeyDescriptorCollection() : base() { }

		/// <summary>
		/// The collection listens for each added key's refresh requests and passes them on as its
		/// own event, and hands the key its parent when it has one.
		/// </summary>
		public void Add(KeyDescriptor anItem)
		{
			anItem.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(KeyDescriptor_RefreshKeyRequired);
			if (m_Parent != null)
				anItem.m_Parent = m_Parent;
			this.List.Add(anItem);
		}

		private void KeyDescriptor_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
		{
			this.OnRefreshKeyRequired(e);
		}

		/// <summary>
		/// Throws IndexOutOfRangeException outside 0..Count-1; a removed key stops forwarding
		/// refreshes and loses its parent.
		/// </summary>
		public void Remove(int anIndex)
		{
			if (anIndex > Count - 1 || anIndex < 0)
				throw new System.IndexOutOfRangeException();
			if (this.List[anIndex] != null && this.List[anIndex] is KeyDescriptor)
			{
				KeyDescriptor k = this.List[anIndex] as KeyDescriptor;
				if (k != null)
				{
					k.RefreshKeyRequired -= new RefreshKeyRequiredEventHandler(KeyDescriptor_RefreshKeyRequired);
					k.m_Parent = null;
				}
			}
			this.List.RemoveAt(anIndex);
		}

		public KeyDescriptor this[int index]
		{
			get { return ((KeyDescriptor)(List[index])); }
			set { List[index] = value; }
		}

		public int IndexOf(KeyDescriptor value)
		{
			return (List.IndexOf(value));
		}

		public bool Contains(KeyDescriptor value)
		{
			return (List.Contains(value));
		}
	}

	/// <summary>
	/// Handled starts false; setting it in KeyboardKeyUp stops the control from sending the key.
	/// </summary>
	public class KeyPressedEventArgs : EventArgs
	{
		KeyDescriptor m_Key;
		bool m_Handled;

		public KeyPressedEventArgs(KeyDescriptor aKey)
		{
			m_Key = aKey;
			m_Handled = false;
		}

		public KeyDescriptor Key
		{
			get { return m_Key; }
		}

		public bool Handled
		{
			get { return m_Handled; }
			set { m_Handled = value; }
		}
	}
}

/*
 * Wraps a native on-screen keyboard window in a WinForms component. Every instance shares one
 * native panel (s_Panel), kept alive by a reference count, and one static record of the panel's
 * current settings. Each instance also keeps its own per-form copies (the _Form* fields), which
 * are replayed onto the shared panel when that instance's form is activated. Attach hooks the
 * form's events: Activated makes this instance the active one and restores its settings, and
 * Deactivate saves the layout, withdraws this instance's button callbacks, labels and states, and
 * hides the panel. All native calls are gated by _ActiveMode, so on other platforms the setters
 * only record values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renvaren.Controls.KeyboardPro
{
	/// <summary>
	/// Placement of keyboard window
	/// </summary>
	public enum PanelPlacementType
	{
		/// <summary>
		/// These values go to MoveIMWindow unchanged. Only Pos uses the point argument; the
		/// PanelPlacement setter passes Point.Empty for the others.
		/// </summary>
		FormBottom		= 0x00000000,//FIT_BOTTOM
		FormTop			= 0x00000001,//FIT_TOP
		Pos				= 0x00000002,
		Auto			= 0x00000003,
		ScreenBottom	= 0x00000004,//FIT_BOTTOM_SCREEN
	}

	/// <summary>
	/// Preview mode type
	/// </summary>
	public enum PreviewModeType
	{
		/// <summary>
		/// The PreviewMode setter sends these values to the native side as their decimal integer
		/// text, so the numbers must stay as they are.
		/// </summary>
		NoPreview			= 0x00000000,
		FloatingPreview		= 0x00000001,//PREVIEW_ABOVE
		CenterPreview		= 0x00000002,//PREVIEW_STANDARD
	}

	/// <summary>
	/// Advanced gesture mode
	/// </summary>
	public enum GestureModeType
	{
		/// <summary>
		/// The GestureMode setter sends these as decimal integer text, just like PreviewModeType.
		/// </summary>
		NoGestures		= 0x00000000,
		SlidingPanels	= 0x00000001,
		AdvGestures		= 0x00000002,
	}

	/// <summary>
	/// These codes are passed straight to the native SetParam. SP_SetFX is a base value:
	/// SetFxPhrase adds the phrase index, so pos 2 sends 0x00010002.
	/// </summary>
	enum SetParamCodesFlag
	{
		SP_None				= 0x00000000, // used by .NET 
		SP_Language			= 0x00000001,
		SP_Skin				= 0x00000002,
		SP_Layout			= 0x00000003,
		SP_TapNotification	= 0x00000004,
		SP_PreviewMode		= 0x00000005,
		SP_GestureMode		= 0x00000006,
		SP_OverrideButtons	= 0x00000007,
		SP_OverrideSymbols	= 0x00000008,
		SP_DisableChars		= 0x00000009,
		SP_VibrateLED		= 0x0000000A,
		SP_SipButton		= 0x0000000B,
		SP_AllowFxEdit		= 0x0000000C,
		SP_SetButtonLabel	= 0x0000000D, // backward compatibility
		SP_DisableButton	= 0x0000000E, // backward compatibility
		SP_DisableButtonPreview = 0x0000000F, // backward compatibility
		SP_SymbolSet		= 0x00000010,
		SP_SetFX			= 0x00010000,
	};
	/// <summary>
	/// GP_Layout fills a caller buffer with a string, as used by GetLayout. GP_SymbolSet is read
	/// from the return value, with a null buffer.
	/// </summary>
	enum GetParamCodesFlag
	{
		GP_Version			= 0x00000000,
		GP_Layout			= 0x00000001,
		GP_SymbolSet		= 0x00000002,
	};
	/// <summary>
	/// The fields are laid out sequentially and must stay in left, top, right, bottom order,
	/// because GetWindowRect fills them by position.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	struct RECT
	{
		public Int32 left;
		public Int32 top;
		public Int32 right;
		public Int32 bottom;
	}

	/// <summary>
	/// Summary description for KeyboardPro.
	/// </summary>
	public class KeyboardPro : System.ComponentModel.Component
	{
		const string DefaultLanguage = "English";
		const string DefaultLayout = "Layout_Text";

		const string DefaultSkin = "Default";
		const string DefaultTapNotification = "Vibrate";
		const PreviewModeType DefaultPreviewMode = PreviewModeType.FloatingPreview;
		const GestureModeType DefaultGestureMode = GestureModeType.SlidingPanels;
		const bool DefaultDisableFxEdit = false;

		/// <summary>
		/// Holds the one native window shared by all instances. s_PanelRef counts the instances
		/// whose _Panel holds it, and the window is destroyed when that count drops to zero.
		/// </summary>
		static private IntPtr		s_Panel = IntPtr.Zero;
		static private int			s_PanelRef = 0;
		/// <summary>
		/// The last known visibility of the shared panel. Show compares it before and after to
		/// decide whether to raise VisibilityChanged, and parent_HandleCreated uses it to reshow.
		/// </summary>
		static private bool			_Visible = false;
		/// <summary>
		/// The single instance whose settings are currently applied to the shared panel, or null
		/// when none is active.
		/// </summary>
		static private KeyboardPro	s_ActiveComponent = null;
		/// <summary>
		/// These static values mirror what the native panel currently holds. Show resets them to
		/// the defaults when it creates a fresh panel, and setters change them only when the native
		/// call succeeds.
		/// </summary>
		static private string		_Language = DefaultLanguage;
		static private string		_Layout = DefaultLayout;
		static private string		_Skin = DefaultSkin;
		static private string		_TapNotification = DefaultTapNotification;
		static private PreviewModeType		_PreviewMode = DefaultPreviewMode;
		static private GestureModeType		_GestureMode = DefaultGestureMode;
		static private bool			_DisableFxEdit = DefaultDisableFxEdit;

		/// <summary>
		/// Evaluated once, at type initialisation. It is true only on Windows CE, which is where
		/// the native calls are made.
		/// </summary>
		static internal bool			_ActiveMode = (Environment.OSVersion.Platform == PlatformID.WinCE);
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Remembered per instance, even without a panel, so that ResetFormParams can replay the
		/// placement later.
		/// </summary>
		PanelPlacementType	_Placement = PanelPlacementType.FormBottom;
		Point				_PlacementPoint = new Point();

		/// <summary>
		/// Whether the keyboard should be visible while this instance's form is active.
		/// parent_Activated uses it to restore the panel's state.
		/// </summary>
		bool			_VisibileAtForm = false;
		bool			_FormDisableFxEdit = false;
		public event EventHandler	VisibilityChanged;
		/// <summary>
		/// This instance's reference to s_Panel. A nonzero value means the instance holds one count
		/// in s_PanelRef.
		/// </summary>
		IntPtr			_Panel = IntPtr.Zero;
		/// <summary>
		/// Handles of the attached forms. The first one is passed to OnInitComponent and
		/// ShowSipButton, and Show(true) requires at least one.
		/// </summary>
		List<IntPtr>	_FormHandles = new List<IntPtr>();
		Size			_Size = new Size();

		/// <summary>
		/// The values this form wants. The public setters store them even when the native call
		/// fails, so they are retried when the form is next activated.
		/// </summary>
		string		_FormLanguage = DefaultLanguage;
		string		_FormLayout = DefaultLayout;
		string		_FormSkin = DefaultSkin;
		string		_FormTapNotification = DefaultTapNotification;
		PreviewModeType		_FormPreviewMode = DefaultPreviewMode;
		GestureModeType		_FormGestureMode = DefaultGestureMode;
		/// <summary>
		/// When true, parent_Activated hides the floating SIP button each time the form is
		/// activated.
		/// </summary>
		bool		_AutoHideSipButton = true;

		public KeyboardPro()
		{
			InitializeComponent();
			OnInitComponent(null);
		}
		public KeyboardPro(Form parentForm)
		{
			InitializeComponent();
			OnInitComponent(parentForm);
		}

		public KeyboardPro(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			OnInitComponent(null);
		}
		public KeyboardPro(Form parentForm, System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			OnInitComponent(parentForm);
		}
		/// <summary>
		/// Does nothing outside active mode. The form is attached first so that its handle, if
		/// already created, can be passed to the native side; otherwise zero is passed.
		/// </summary>
		private void OnInitComponent(Form parentForm)
		{
			if (_ActiveMode)
			{
				if (parentForm != null)
				{
					Attach(parentForm);
				}
				KeyboardProWrapper.OnInitComponent(_FormHandles.Count > 0 ? _FormHandles[0] : IntPtr.Zero);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Skin buttons are disposed before the panel is released, so that their native
			// callback registrations are removed and their GCHandles freed.
			if (disposing)
			{
				if (_SkinButtons != null)
					_SkinButtons.Dispose();
				DestroyPanel();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
			_SkinButtons = null;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Implementation part

		#region Implementation of component panel
		/// <summary>
		/// Releases this instance's share of the panel. Example: two shown components give
		/// s_PanelRef 2; disposing one leaves 1 and keeps the window, and disposing the other
		/// reaches 0 and destroys it.
		/// </summary>
		private void DestroyPanel()
		{
			if (_Panel != IntPtr.Zero)
			{
				if (s_Panel != IntPtr.Zero)
				{
					if (--s_PanelRef <= 0)
					{
						KeyboardProWrapper.DestroyIMWindow(s_Panel);
						s_Panel = IntPtr.Zero;
					}
				}
				_Panel = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Replays this instance's saved settings onto the shared panel. Each value is compared
		/// with the static current value to skip redundant native calls. Skin comes first because a
		/// successful skin change resets _Layout to the default, so the saved layout must be
		/// applied after it.
		/// </summary>
		private void ResetFormParams()
		{
			if (_Panel != IntPtr.Zero)
			{
				if (Skin != _FormSkin)
					Skin = _FormSkin;
				if (Language != _FormLanguage)
					Language = _FormLanguage;
				if (Layout != _FormLayout)
					Layout = _FormLayout;
				if (TapNotification != _FormTapNotification)
					TapNotification = _FormTapNotification;
				if (PreviewMode != _FormPreviewMode)
					PreviewMode = _FormPreviewMode;
				if (GestureMode != _FormGestureMode)
					GestureMode = _FormGestureMode;
				if (DisableFxEdit != _FormDisableFxEdit)
					DisableFxEdit = _FormDisableFxEdit;
				// A zero size means Resize was never called for this instance, so the panel keeps
				// whatever size it has.
				if (_Size.Width != 0 || _Size.Height != 0)
					Resize(_Size);
				Move(_Placement, _PlacementPoint);
				// Re-sends this instance's button callbacks, labels and states, which Deactivate
				// withdrew when another form took over.
				ActivateButtonCallbacks(true);
				ActivateButtonLabels(true);
				ActivateButtonStates(true);
			}
		}
		/// <summary>
		/// Does nothing when the collection was never created or when this instance holds no panel.
		/// </summary>
		private void ActivateButtonLabels(bool activate)
		{
			if(_SkinButtons != null && _Panel != IntPtr.Zero)
				foreach (SkinButton sb in _SkinButtons)
					sb.RefreshLabel(activate);
		}
		private void ActivateButtonStates(bool activate)
		{
			if(_SkinButtons != null && _Panel != IntPtr.Zero)
				foreach (SkinButton sb in _SkinButtons)
				{
					// The enabled flag and the preview flag are re-sent together, matching the
					// withdrawal done in Deactivate.
					sb.RefreshEnabled(activate);
					sb.RefreshDisablePreview(activate);
				}
		}

		#endregion

		#region Implementation of parent forms
		[Obsolete("Use Attach method instead")]
		public void Create(Form parent)
		{
			Attach(parent);
		}
		/// <summary>
		/// Attaches keyboard panel to the form
		/// </summary>
		/// <param name="form">The form</param>
		public void Attach(Form form)
		{
			// A handle already in the list is ignored, so form events are subscribed once per
			// handle. A form whose handle is still zero is added later, in parent_HandleCreated.
			IntPtr parentHandle = form.Handle;
			if (!_FormHandles.Contains(parentHandle))
			{
				form.Activated += new EventHandler(parent_Activated);
				form.Deactivate += new EventHandler(parent_Deactivate);
				form.Closed += new EventHandler(parent_Closed);
				if (parentHandle == IntPtr.Zero)
				{
					form.HandleCreated += new EventHandler(parent_HandleCreated);
				}
				else
				{
					_FormHandles.Add(parentHandle);
				}
			}
		}

		/// <summary>
		/// Discards this form's skin buttons and frees their callbacks. When another instance still
		/// holds the panel (count above 1), labels and states are reverted first so that form does
		/// not inherit them.
		/// </summary>
		private void parent_Closed (object sender, System.EventArgs e)
		{
			if(_SkinButtons != null)
			{
				if(s_PanelRef > 1)
				{
					ActivateButtonLabels(false);
					ActivateButtonStates(false);
				}
				_SkinButtons.Dispose();
				_SkinButtons = null;
			}
		}
		private void parent_HandleCreated (object sender, System.EventArgs e)
		{
			// Records the new handle. If the keyboard was visible, it is shown again for this
			// form.
			_FormHandles.Add(((Control)sender).Handle);
			if (_Visible)
				Show(true);
		}

		/// <summary>
		/// Activate runs first, so this form's settings are on the panel before its visibility is
		/// restored.
		/// </summary>
		private void parent_Activated (object sender, EventArgs e)
		{
			Activate();
			// The saved flag is copied before Visible is read, because the Visible getter
			// overwrites _VisibileAtForm.
			bool visible = _VisibileAtForm;
			if (visible != Visible)
				Show(visible);
			if (_AutoHideSipButton)
				ShowSipButton(false);
		}

		private void parent_Deactivate (object sender, EventArgs e)
		{
			Deactivate();
		}
		#endregion

		/// <summary>
		/// Returns early when already active, so repeated activation does not replay settings.
		/// Otherwise the previous owner is deactivated first, so its callbacks and labels are
		/// withdrawn before this instance's are sent.
		/// </summary>
		private void Activate ()
		{
			if (s_ActiveComponent == this)
				return;
			if (s_ActiveComponent != null)
				s_ActiveComponent.Deactivate();
			s_ActiveComponent = this;
			ResetFormParams();
		}
		private void Deactivate ()
		{
			if (s_ActiveComponent == this)
			{
				// Reads Layout through the getter, which asks the native side. A layout the user
				// switched to inside the keyboard is therefore kept for this form.
				_FormLayout = Layout;
				ActivateButtonCallbacks(false);
				ActivateButtonStates(false);
				ActivateButtonLabels(false);
				// The panel is hidden without touching _VisibileAtForm, so parent_Activated can
				// show it again when this form returns.
				if (Visible && _Panel != IntPtr.Zero)
				{
					KeyboardProWrapper.ShowIMWindow(_Panel, 0);
				}
				s_ActiveComponent = null;
			}
		}

		/// <summary>
		/// Returns 0 outside active mode, which callers such as DisableChars report as false.
		/// </summary>
		internal static int SetParam(SetParamCodesFlag code, string val)
		{
			if(!_ActiveMode)
				return 0;
			return KeyboardProWrapper.SetParam(code, val);
		}

		#region Implementation of properties, methods and events

		private SkinButtonCollection _SkinButtons = null;
		/// <summary>
		/// Created on first access. After parent_Closed or Dispose sets it to null, the next access
		/// starts an empty collection.
		/// </summary>
		public SkinButtonCollection SkinButtons
		{
			get
			{
				if (_SkinButtons == null)
					_SkinButtons = new SkinButtonCollection();
				return _SkinButtons;
			}
		}
		/// <summary>
		/// Show/hides the window.
		/// </summary>
		/// <param name="show">True - shows window, False - hides window</param>
		public void Show(bool show)
		{
			if (show && _FormHandles.Count == 0)
			{
				throw new System.InvalidOperationException("KeyboardPro component window was not created.\n Call \"Attach\" method first or pass a Form object into the constructor.");
			}

			// The request is recorded before any creation attempt, so it is kept even if no panel
			// can be created.
			_VisibileAtForm = show;
			bool oldVisible = _Visible;
			if (show)
			{
				if (_Panel == IntPtr.Zero)
				{
					// The first show creates the native window with this form's language and skin.
					// On success the static mirrors are set to match a fresh panel.
					if (s_Panel == IntPtr.Zero)
					{
						s_Panel = KeyboardProWrapper.CreateIMWindow(IntPtr.Zero, IntPtr.Zero, _FormLanguage, _FormSkin);
						if (s_Panel != IntPtr.Zero)
						{
							_Language = _FormLanguage;
							_Skin = _FormSkin;
							_Layout = DefaultLayout;
							_TapNotification = DefaultTapNotification;
							_PreviewMode = DefaultPreviewMode;
							_GestureMode = DefaultGestureMode;
							_DisableFxEdit = DefaultDisableFxEdit;
						}
					}
					if (s_Panel != IntPtr.Zero)
					{
						_Panel = s_Panel;
						// Takes one reference. Activate replays this form's settings, but it would
						// return early for the already-active instance, so ResetFormParams is
						// called directly in that case.
						s_PanelRef++;
						if (s_ActiveComponent != this)
						{
							Activate();
						}
						else
						{
							ResetFormParams();
						}
					}
				}

				if (_Panel != IntPtr.Zero)
				{
					KeyboardProWrapper.ShowIMWindow(_Panel, 1);
					// Re-reads the real window state from the native side rather than assuming the
					// show succeeded.
					_Visible = Visible;
				}
			}
			else if (_Panel != IntPtr.Zero)
			{
				KeyboardProWrapper.ShowIMWindow(_Panel, 0);
				_Visible = Visible;
			}
			// Raised only when the actual shared visibility changed, not on every call.
			if (VisibilityChanged != null && oldVisible != _Visible)
				VisibilityChanged(this, EventArgs.Empty);
		}
		/// <summary>
		/// The placement is stored even without a panel, so ResetFormParams can apply it once the
		/// panel exists.
		/// </summary>
		private void Move(PanelPlacementType placement, Point p)
		{
			if (_Panel != IntPtr.Zero)
				KeyboardProWrapper.MoveIMWindow(_Panel, placement, p);
			_Placement = placement;
			_PlacementPoint = p;
		}
		/// <summary>
		/// A size stored without a panel is applied later by ResetFormParams.
		/// </summary>
		private void Resize(Size sz)
		{
			if (_Panel != IntPtr.Zero)
				KeyboardProWrapper.ResizeIMWindow(_Panel, sz);
			_Size = sz;
		}

		/// <summary>
		/// Sets text layout
		/// </summary>
		public void SetTextLayout()
		{
			Layout = DefaultLayout;
		}

		/// <summary>
		/// Sets numeric keypad layout
		/// </summary>
		public void SetNumLayout()
		{
			Layout = "Layout_Num";
		}

		/// <summary>
		/// Quotes a value for the comma-separated tables. Null becomes "". A value with neither
		/// quote nor comma is returned unchanged; otherwise quotes are backslash-escaped and the
		/// whole value is wrapped in quotes. Example: a,b becomes "a,b", and x"y becomes "x\"y".
		/// </summary>
		private static string EncodeLangString(string s)
		{
			if (s == null) return "";
			string t = s.Replace("\"", "\\\"");
			if (t.Length == s.Length && s.IndexOf(',') < 0) return s;
			else return "\"" + t + "\"";
		}

		/// <summary>
		/// Maps a virtual keycode to a corresponding button
		/// </summary>
		/// <param name="skinID">Supported values: En</param>
		/// <param name="scanCode">Supported values: 0x08, 0x09, 0x0d, 0x1b, 0x20, 0x25, 0x26, 0x27, 0x28, 0x2d, 0x2e, 0x30, 
		///							0x41, 0x5b, 0x70, 0x71, 0x72, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x7b,
		///							0x7c, 0x7d, 0x7e, 0x7F, 0x90, 0xba, 0xbb, 0xbc, 0xbd, 0xbe,0xbf, 0xc0, 0xdb, 0xdc, 0xdd, 0xde</param>
		/// <param name="character"></param>
		/// <param name="holdChar"></param>
		/// <param name="shiftChar"></param>
		/// <param name="advChars"></param>
		/// <param name="advShiftChars"></param>
		public void OverrideButton(string skinID, int scanCode, char character, 
			 char holdChar, char shiftChar, string advChars, string advShiftChars)
		{
			// Builds one table row: skin ID, scan code in decimal, then five encoded fields,
			// ending in CRLF. Example: skin En with scan code 0x41 starts the row as En,65,...
			string bDef = skinID + "," + scanCode.ToString() + "," 
				+ EncodeLangString(character.ToString()) + "," 
				+ EncodeLangString(holdChar.ToString()) + "," 
				+ EncodeLangString(shiftChar.ToString()) + "," 
				+ EncodeLangString(advChars) + ","
				+ EncodeLangString(advShiftChars) + "\r\n";
			OverrideButtons(bDef);
		}

		/// <summary>
		/// Rows are concatenated in array order. An empty array sends only the header and
		/// placeholder rows.
		/// </summary>
		public void OverrideButtons(ButtonDefinition[] buttonDef)
		{
			string bDef = "";
			foreach(ButtonDefinition def in buttonDef)
				bDef += def.SkinID + "," + def.ScanCode.ToString() + "," 
					+ EncodeLangString(def.Character.ToString()) + "," 
					+ EncodeLangString(def.HoldChar.ToString()) + "," 
					+ EncodeLangString(def.ShiftChar.ToString()) + "," 
					+ EncodeLangString(def.AdvChars) + ","
					+ EncodeLangString(def.AdvShiftChars) + "\r\n";
			OverrideButtons(bDef);
		}

		private void OverrideButtons(string keyDefinition)
		{
			// The whole table goes to the native side as one string. It starts with a byte order
			// mark and a header, and each row must follow the header's seven-column order.
			string overrideButtons = "\uFEFF" +
				"SkinID,ScanCode,Label,HoldKey,ShiftKey,Keys,ShiftKeys\r\n" +
				"En,,,,,,\r\n"+// dummy for switch table changed correctly
				keyDefinition;
			SetParam(SetParamCodesFlag.SP_OverrideButtons, overrideButtons);
		}

		/// <summary>
		/// Overrides symbol tables
		/// </summary>
		/// <param name="symbols"></param>
		public void OverrideSymbols(string[,] symbols)
		{
			// Example: a 2x3 array gives the header SymbolID,Char1,Char2,Char3, then a line of
			// three commas (PadLeft of an empty string with c commas), then rows numbered from 1,
			// such as 1,a,b,c.
			int c = symbols.GetLength(1); // columns
			int r = symbols.GetLength(0); // rows
			string overrideSymbols = "\uFEFF" +
				"SymbolID";
			int i;
			for (i = 0; i < c; i++)
				overrideSymbols += ",Char" + (i+1).ToString();
			overrideSymbols += "\r\n" + "".PadLeft(c, ',') + "\r\n"; // dummy lines
			for (i = 0; i < r; i++)
			{
				overrideSymbols += (i+1).ToString();
				for(int j = 0; j < c; j++)
					overrideSymbols += "," + EncodeLangString(symbols[i,j]);
				overrideSymbols += "\r\n";
			}
			SetParam(SetParamCodesFlag.SP_OverrideSymbols, overrideSymbols);
		}
		/// <summary>
		/// Disable characters keys
		/// </summary>
		/// <param name="chars"></param>
		public bool DisableChars(string chars)
		{
			return SetParam(SetParamCodesFlag.SP_DisableChars, chars) != 0;
		}
		/// <summary>
		/// Sets Fx bar phrase
		/// </summary>
		/// <param name="pos">Index 0-3</param>
		/// <param name="phrase"></param>
		public bool SetFxPhrase(int pos, string phrase)
		{
			// pos is added to the base code without a range check.
			return SetParam(SetParamCodesFlag.SP_SetFX + pos, phrase) != 0;
		}
		/// <summary>
		/// Sets all Fx bar phrases
		/// </summary>
		/// <param name="phrases">Array of FX phrases.</param>
		public bool SetFxPhrases(string[] phrases)
		{
			// Every phrase is sent even after a failure. The result is true only if all calls
			// succeed, and an empty array gives true.
			bool res = true;
			int pos = 0;
			foreach (string p in phrases)
				res &= SetFxPhrase(pos++, p);
			return res;
		}
		/// <summary>
		/// Shows/hides floating SIP button
		/// </summary>
		/// <param name="show"></param>
		public void ShowSipButton(bool show)
		{
			// The value sent is "handle,flag", with the first form's handle in decimal, or just
			// the flag when no form is attached. Example: handle 0x1234 shown gives 4660,1.
			SetParam(SetParamCodesFlag.SP_SipButton, 
				(_FormHandles.Count == 0 ? "" : _FormHandles[0].ToString() + ",") + (show ? "1" : "0"));
		}

		/// <summary>
		/// The delegates become native function pointers in SkinButton.SetCallback, so their
		/// signatures define what the native side calls.
		/// </summary>
		public delegate ButtonCallbackResult ButtonCallback (string button);
		public delegate ButtonCallbackResult ButtonCallbackEx (string button, ButtonPressType pressType);

		[Obsolete("This method is obsolete. Use SkinButtons[button].SetCallback(callback) instead.")]
		public void RegisterButtonCallback(string button, ButtonCallback callback)
		{
			SkinButtons[button].SetCallback(callback);
		}
		[Obsolete("This method is obsolete. Use SkinButtons[button].ResetCallback() instead.")]
		public void UnregisterButtonCallback(string button)
		{
			SkinButtons[button].ResetCallback();
		}
		
		/// <summary>
		/// true registers each button's stored function pointer; false registers zero for each
		/// button, which removes the callbacks while another form is active.
		/// </summary>
		private void ActivateButtonCallbacks(bool activate)
		{
			if(_SkinButtons != null && _Panel != IntPtr.Zero)
				foreach (SkinButton sb in _SkinButtons)
					sb.RegisterCallback(activate);
		}

		/// <summary>
		/// Shows/hides the component window
		/// </summary>
		public bool Visible
		{
			get 
			{ 
				// Returns false when no panel exists. As a side effect, both _Visible and
				// _VisibileAtForm are overwritten with the queried state.
				return _VisibileAtForm = _Visible = _Panel != IntPtr.Zero && KeyboardProWrapper.IsWindowVisible(_Panel) != 0;
			}
			set
			{
				// Outside active mode the assignment is ignored entirely; nothing is stored.
				if(_ActiveMode)
					Show(value);
			}
		}
		/// <summary>
		/// Gets or sets current language
		/// </summary>
		public string Language
		{
			get
			{
				return _Language;
			}
			set
			{
				// An equal value skips the native call. In active mode, _Language changes only if
				// the native side accepts the value, and labels are re-sent for the new language.
				// _FormLanguage is stored either way.
				if(value != _Language)
				{
					if (!_ActiveMode)
						_Language = value;
					else if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_Language, value) != 0)
					{
						_Language = value;
						ActivateButtonLabels(true);
					}
				}
				_FormLanguage = value;
			}
		}
		/// <summary>
		/// Gets or setc current skin
		/// </summary>
		public string Skin
		{
			get
			{
				return _Skin;
			}
			set
			{
				// A successful skin change resets the mirrored layout to the default and re-sends
				// this instance's callbacks and button states for the new skin.
				if(value != _Skin)
				{
					if (!_ActiveMode)
						_Skin = value;
					else if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_Skin, value) != 0)
					{
						_Skin = value;
						_Layout = DefaultLayout;
						ActivateButtonCallbacks(true);
						ActivateButtonStates(true);
					}
				}
				_FormSkin = value;
			}
		}
		/// <summary>
		/// Gets or sets current layout
		/// </summary>
		public string Layout
		{
			get
			{
				// check if changed internally, like "." 
				string layout = KeyboardProWrapper.GetLayout();
				// GetLayout returns null when the native query fails, in which case the cached
				// value is returned.
				if (layout != null)
					_Layout = layout;
				return _Layout;
			}
			set
			{
				// There is no equality check here, so in active mode the native call is made on
				// every assignment.
				if (!_ActiveMode || KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_Layout, value) != 0)
					_Layout = value;
				// memorize layout if the component is inactive (i.e. for opening new forms)
				_FormLayout = value;
			}
		}
		/// <summary>
		/// Gets or sets current tap notification
		/// </summary>
		public string TapNotification
		{
			get
			{
				return _TapNotification;
			}
			set
			{
				if(value != _TapNotification)
				{
					// Follows the same pattern as Language: the mirror changes only if the native
					// side accepts the value, while the form copy is always stored.
					if (!_ActiveMode || KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_TapNotification, value) != 0)
					{
						_TapNotification = value;
					}
				}
				_FormTapNotification = value;
			}
		}
		/// <summary>
		/// Gets or sets current preview mode
		/// </summary>
		public PreviewModeType PreviewMode
		{
			get
			{
				return _PreviewMode;
			}
			set
			{
				if(value != _PreviewMode)
				{
					// The enum is sent as its integer in decimal, so CenterPreview sends "2".
					if (!_ActiveMode || KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_PreviewMode, ((int) value).ToString()) != 0)
					{
						_PreviewMode = value;
					}
				}
				_FormPreviewMode = value;
			}
		}
		/// <summary>
		/// Gets or sets current gesture mode
		/// </summary>
		public GestureModeType GestureMode
		{
			get
			{
				return _GestureMode;
			}
			set
			{
				if(value != _GestureMode)
				{
					if (!_ActiveMode || KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_GestureMode, ((int) value).ToString()) != 0)
					{
						_GestureMode = value;
					}
				}
				_FormGestureMode = value;
			}
		}
		/// <summary>
		/// Gets or sets whether Fx bar should be disabled.
		/// <para>True - disable fx bar, False - enable fx bar</para>
		/// </summary>
		public bool DisableFxEdit
		{
			get
			{
				return _DisableFxEdit;
			}
			set
			{
				if(value != _DisableFxEdit)
				{
					// The native parameter is inverted: disabling sends "0" and enabling sends
					// "1".
					if (!_ActiveMode || KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_AllowFxEdit, value ? "0" : "1") != 0)
						_DisableFxEdit = value;
				}
				_FormDisableFxEdit = value;
			}
		}
		/// <summary>
		/// Stays -1 until it is read from a panel or assigned.
		/// </summary>
		int _SymbolSet = -1;
		public int SymbolSet
		{
			get
			{
				// With a panel, the value is read from the native side on every get; without one,
				// the last stored value is returned.
				if (_Panel != IntPtr.Zero)
				{
					_SymbolSet = KeyboardProWrapper.GetParam(GetParamCodesFlag.GP_SymbolSet, IntPtr.Zero, 0);
				}
				return _SymbolSet;
			}
			set
			{
				// The comparison uses the getter, which may query the native side. A new value is
				// always stored, but it reaches the native side only while a panel exists.
				if (value != SymbolSet)
				{
					_SymbolSet = value;
					if (_Panel != IntPtr.Zero)
						KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_SymbolSet, _SymbolSet.ToString());
					
				}
			}
		}
		/// <summary>
		/// Gets or sets keyboard window size and position
		/// </summary>
		public Rectangle Bounds
		{
			get
			{
				if (_Panel != IntPtr.Zero)
				{
					RECT r = new RECT();
					KeyboardProWrapper.GetWindowRect(_Panel, ref r);
					// Native edges are converted to width and height. Example: left 0, top 200,
					// right 240, bottom 320 gives (0, 200, 240, 120).
					return new Rectangle(r.left, r.top, r.right - r.left, r.bottom - r.top);
				}
				return Rectangle.Empty;
			}
			set
			{
				// Resizes first, then moves with Pos placement to the given location. Both values
				// are stored for replay.
				Resize(value.Size);
				Move(PanelPlacementType.Pos, value.Location);
			}
		}

		/// <summary>
		/// Gets the size of the keyboard window
		/// </summary>
		public Size Size
		{
			get
			{
				// Reads the size through Bounds, so it is empty whenever this instance holds no
				// panel.
				if (_Panel != IntPtr.Zero)
					return Bounds.Size;
				return Size.Empty;
			}
			set { Resize(value); }
		}

		/// <summary>
		/// Gets and sets the position of the keyboard window
		/// </summary>
		public Point Location
		{
			get
			{
				if (_Panel != IntPtr.Zero)
					return Bounds.Location;
				return Point.Empty;
			}
			set { Move(PanelPlacementType.Pos, value); }
		}

		/// <summary>
		/// Sets keyboard window automatical position
		/// </summary>
		public PanelPlacementType PanelPlacement
		{
			get
			{
				return _Placement;
			}
			set
			{
				// Pos is ignored because it needs an explicit point; callers set Location or
				// Bounds for that.
				if(value != PanelPlacementType.Pos)
					Move(value, Point.Empty);
			}
		}

		public int Top
		{
			get
			{
				return Bounds.Y;
			}
			set
			{
				// Keeps the current left edge. Without a panel, Bounds is empty, so the left edge
				// becomes 0.
				Move(PanelPlacementType.Pos, new Point(Bounds.Left, value));
			}
		}
		
		public int Bottom
		{
			get
			{
				return Bounds.Bottom;
			}
			set
			{
				// Converts the bottom edge to a top edge. Example: value 320 with height 120 moves
				// the top to 200.
				Move(PanelPlacementType.Pos, new Point(Bounds.Left, value - Bounds.Height));
			}
		}
		/// <summary>
		/// Visible area of HW screen after KeyboardPro component was shown.
		/// </summary>
		public Rectangle VisibleDesktop
		{
			get
			{
				// Gives the screen area above the keyboard. Example: bounds (0, 200, 240, 120)
				// give (0, 0, 240, 200). Without a panel, the result is all zeros.
				Rectangle rc = Bounds;
				rc.Height = rc.Y;
				rc.Y = 0;
				return rc;
			}
		}	
		public int VibrateLED
		{
			set
			{
				// Write-only. The value is sent as decimal text.
				SetParam(SetParamCodesFlag.SP_VibrateLED, value.ToString());
			}
		}
		public bool AutoHideSipButton
		{
			get
			{
				return _AutoHideSipButton;
			}
			set
			{
				// Read in parent_Activated each time the form is activated.
				_AutoHideSipButton = value;
			}
		}
		#endregion

		#endregion
	}

	/// <summary>
	/// Holds the settings for one named skin button. Its setters send changes immediately, while
	/// KeyboardPro calls the Refresh and Register methods to re-send or withdraw them when forms
	/// switch.
	/// </summary>
	public class SkinButton
	{
		internal SkinButton(string name)
		{
			m_Name = name;
		}

		public bool HasCallback
		{
			// True while a GCHandle keeps a callback delegate alive.
			get { return m_CallbackHandle.IsAllocated; }
		}
		string m_Name;

		bool m_bEnabled = true;
		public bool Enabled
		{
			get { return m_bEnabled; }
			set 
			{ 
				m_bEnabled = value;
				RefreshEnabled(true);
			}
		}

		internal void RefreshEnabled(bool activate)
		{
			// Activation sends name,1 for a disabled button and name,0 for an enabled one.
			// Deactivation sends name,0 only for disabled buttons, so they work again while
			// another form is active.
			if(activate)
				KeyboardPro.SetParam(SetParamCodesFlag.SP_DisableButton, string.Format("{0},{1}", m_Name, m_bEnabled ? "0" : "1"));
			else if(!m_bEnabled)
				KeyboardPro.SetParam(SetParamCodesFlag.SP_DisableButton, string.Format("{0},0", m_Name)); //disable temporarily
		}

		bool m_bDisablePreview = false;
		public bool DisablePreview
		{
			get { return m_bDisablePreview; }
			set 
			{ 
				m_bDisablePreview = value;
				RefreshDisablePreview(true);
			}
		}

		internal void RefreshDisablePreview(bool activate)
		{
			// Mirrors RefreshEnabled: activation sends the flag, and deactivation clears it only
			// for buttons where preview is disabled.
			if(activate)
				KeyboardPro.SetParam(SetParamCodesFlag.SP_DisableButtonPreview, string.Format("{0},{1}", m_Name, m_bDisablePreview ? "1" : "0"));
			else if(m_bDisablePreview)
				KeyboardPro.SetParam(SetParamCodesFlag.SP_DisableButtonPreview, string.Format("{0},0", m_Name)); //disable temporarily
		}

		string m_Label;
		public string Label
		{
			get { return m_Label; }
			set 
			{ 
				m_Label = value;
				RefreshLabel(true);
			}
		}

		internal void RefreshLabel(bool activate)
		{
			// A null label sends only the name. Deactivation sends the same name-only value for
			// labelled buttons, which reverts the label.
			if(activate)
				KeyboardPro.SetParam(SetParamCodesFlag.SP_SetButtonLabel, m_Label == null ? m_Name : string.Format("{0},{1}", m_Name, m_Label));
			else if(m_Label != null)
				KeyboardPro.SetParam(SetParamCodesFlag.SP_SetButtonLabel, m_Name); //disable temporalily
		}

		/// <summary>
		/// The GCHandle keeps the delegate alive while the native side holds its function pointer.
		/// Any previous handle is freed first, and the new callback is registered at once.
		/// </summary>
		public void SetCallback(KeyboardPro.ButtonCallback callback)
		{
			if (HasCallback)
				m_CallbackHandle.Free();
			m_CallbackHandle = GCHandle.Alloc(callback, GCHandleType.Normal);
			m_CallbackPointer = Marshal.GetFunctionPointerForDelegate(callback);
			RegisterCallback(true);
		}

		/// <summary>
		/// Same as the other overload, but for the delegate that also receives the press type.
		/// </summary>
		public void SetCallback(KeyboardPro.ButtonCallbackEx callback)
		{
			if (HasCallback)
				m_CallbackHandle.Free();
			m_CallbackHandle = GCHandle.Alloc(callback, GCHandleType.Normal);
			m_CallbackPointer = Marshal.GetFunctionPointerForDelegate(callback);
			RegisterCallback(true);
		}

		public void ResetCallback ()
		{
			// Unregisters with zero first, then frees the handle, so the native side stops using
			// the pointer before the delegate can be collected.
			RegisterCallback(false);
			if(HasCallback)
				m_CallbackHandle.Free();
			m_CallbackPointer = IntPtr.Zero;
		}

		internal void RegisterCallback(bool bRegister)
		{
			// Outside active mode nothing is sent. The flags argument is always 0.
			if(KeyboardPro._ActiveMode)
				KeyboardProWrapper.RegisterButtonCallback(m_Name, bRegister ? m_CallbackPointer : IntPtr.Zero, 0);
		}

		internal void Dispose()
		{
			if(HasCallback)
				ResetCallback();
		}

		System.Runtime.InteropServices.GCHandle m_CallbackHandle;
		System.IntPtr m_CallbackPointer;
	}
	public class SkinButtonCollection : System.Collections.IEnumerable, System.IDisposable
	{
		/// <summary>
		/// Any name read through the indexer is added on demand. Names are matched with the
		/// dictionary's default case-sensitive ordinal comparer.
		/// </summary>
		public SkinButton this[string skinName]
		{
			get 
			{
				SkinButton sb;
				if (m_buttons.TryGetValue(skinName, out sb))
					return sb;
				sb = new SkinButton(skinName);
				m_buttons[skinName] = sb;
				return sb;
			}
		}
		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_buttons.Values.GetEnumerator();
		}

		#endregion
		#region IDisposable Members

		/// <summary>
		/// Resets each button's callback, then empties the collection.
		/// </summary>
		public void Dispose()
		{
			foreach(SkinButton sb in this)
				sb.Dispose();

			m_buttons.Clear();
		}
		#endregion
		System.Collections.Generic.Dictionary<string, SkinButton> m_buttons = new System.Collections.Generic.Dictionary<string,SkinButton>();
	}

	/// <summary>
	/// Defines KeyboardPro key.
	/// </summary>
	public struct ButtonDefinition
	{
		/// <summary>
		/// Skin which button will be overriden
		/// </summary>
		public string SkinID;
		/// <summary>
		/// Key code in the mapping table
		/// </summary>
		public int ScanCode;
		/// <summary>
		/// Character for normal key press. If none, set to NULL
		/// </summary>
		public char Character;
		/// <summary>
		/// Character for key press and hold. If none, set to NULL.
		/// </summary>
		public char HoldChar;
		/// <summary>
		/// Character with shift pressed. If none, set to NULL.
		/// </summary>
		public char ShiftChar;
		/// <summary>
		/// Characters assigned to advanced gestures for lowercase. If none, set to empty string.
		/// </summary>
		public string AdvChars;
		/// <summary>
		/// Characters assigned to advanced gestures with shift pressed. If none, set to empty string.
		/// </summary>
		public string AdvShiftChars;
		/// <summary>
		/// Copies every argument into the field of the same name; the field order matches the
		/// column order written by OverrideButtons.
		/// </summary>
		public ButtonDefinition(string skinID, int scanCode, char character, 
				char holdChar, char shiftChar, string advChars, string advShiftChars)
		{
			SkinID = skinID;
			ScanCode = scanCode;
			Character = character;
			HoldChar = holdChar;
			ShiftChar = shiftChar;
			AdvChars = advChars; 
			AdvShiftChars = advShiftChars;
		}
	}

	#region P/Invoke part
	/// <summary>
	/// Values a button callback returns to the native side as an integer.
	/// </summary>
	public enum ButtonCallbackResult
	{
		Unhandled = 0,
		Handled = 1,
	}
	public enum ButtonPressType
	{
		Click = 0,
		Hold = 1,
	}
	/// <summary>
	/// P/Invoke entry points into the native keyboard library, plus GetLayout, which wraps the
	/// buffer-based GP_Layout query.
	/// </summary>
	class KeyboardProWrapper
	{
		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern int OnInitComponent(IntPtr formHandle);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern IntPtr CreateIMWindow(IntPtr handle, IntPtr instance, string language, string skin);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern IntPtr DestroyIMWindow(IntPtr handle);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern int GetParam(GetParamCodesFlag code, IntPtr val, int size);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern int SetParam(SetParamCodesFlag code, string val);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern IntPtr MoveIMWindow(IntPtr handle, PanelPlacementType placement, Point p);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern void ResizeIMWindow(IntPtr handle, Size sz);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern int ShowIMWindow(IntPtr hwnd, int show);

		[DllImport("Renvaren.KeyboardPro.Native.dll")]
		public static extern int RegisterButtonCallback(string buttonName, IntPtr callback, uint flags);

		/// <summary>
		/// IsWindowVisible and GetWindowRect come from coredll, the Windows CE system library.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern int IsWindowVisible(IntPtr hwnd);

		[DllImport("coredll.dll")]
		public static extern int GetWindowRect(IntPtr hwnd, ref RECT rc);

		public static string GetLayout()
		{
			string layout = null;
			// 512 bytes hold 256 UTF-16 characters, which is how PtrToStringUni reads them. The
			// buffer is freed on both paths before returning.
			IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(512);
			if (GetParam(GetParamCodesFlag.GP_Layout, ptr, 256) != 0)
				layout = System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
			return layout;
		}
	}
	#endregion
}

// Stand-in: the keyboard library's native key senders for Windows CE (and the SIP switch), written
// from the calls in CustomKeyboard.cs. They reach the system through coredll on Windows CE and
// user32 elsewhere, as CustomKeyboard's own SendMessage does.
namespace Renvaren.Controls.Keyboard
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// Keys that only get WM_KEYDOWN/WM_KEYUP and no WM_CHAR: F1 to F24, and the keys that change
	/// the keyboard's layout (Shift, NumLock, Alt).
	/// </summary>
	internal static class FunctionKeys
	{
		internal static readonly uint[] m_FunctionKeys = MakeFunctionKeys();

		private static uint[] MakeFunctionKeys()
		{
			uint[] keys = new uint[27];
			for (int i = 0; i < 24; i++)
				keys[i] = (uint)Keys.F1 + (uint)i;
			keys[24] = (uint)Keys.ShiftKey;
			keys[25] = (uint)Keys.NumLock;
			keys[26] = (uint)Keys.Alt;
			return keys;
		}
	}

	/// <summary>
	/// Sends characters and key strokes into the system keyboard queue.
	/// </summary>
	internal static class SendMyKeys
	{
		private const uint KEYEVENTF_KEYUP = 0x0002;
		private const uint KeyStateDownFlag = 0x0080;
		private const uint KeyStatePrevDownFlag = 0x0040;

		[DllImport("coredll.dll", EntryPoint = "keybd_event")]
		private static extern void keybd_eventCE(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
		[DllImport("user32.dll", EntryPoint = "keybd_event")]
		private static extern void keybd_eventWin(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
		[DllImport("coredll.dll")]
		private static extern bool PostKeybdMessage(IntPtr hwnd, uint VKey, uint KeyStateFlags, uint cCharacters, uint[] pShiftStateBuffer, uint[] pCharacterBuffer);

		private static void KeybdEvent(Keys aKey, bool down)
		{
			uint flags = down ? 0 : KEYEVENTF_KEYUP;
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				keybd_eventCE((byte)aKey, 0, flags, 0);
			else
				keybd_eventWin((byte)aKey, 0, flags, 0);
		}

		private static void Stroke(Keys aKey)
		{
			KeybdEvent(aKey, true);
			KeybdEvent(aKey, false);
		}

		/// <summary>
		/// Posts each character code as pressed (down) or released to the focused window.
		/// </summary>
		internal static void SendCharUint(uint[] aChars, bool down)
		{
			uint state = down ? KeyStateDownFlag : KeyStatePrevDownFlag;
			for (int i = 0; i < aChars.Length; i++)
				PostKeybdMessage(new IntPtr(-1), 0, state, 1, new uint[] { state }, new uint[] { aChars[i] });
		}

		internal static void ShiftTurnOn()
		{
			KeybdEvent(Keys.ShiftKey, true);
		}

		internal static void ShiftTurnOff()
		{
			KeybdEvent(Keys.ShiftKey, false);
		}

		private static void SendControl(Keys aKey)
		{
			KeybdEvent(Keys.ControlKey, true);
			Stroke(aKey);
			KeybdEvent(Keys.ControlKey, false);
		}

		internal static void SendControlC()
		{
			SendControl(Keys.C);
		}

		internal static void SendControlV()
		{
			SendControl(Keys.V);
		}

		internal static void SendControlX()
		{
			SendControl(Keys.X);
		}

		/// <summary>
		/// Sends a text in SendKeys notation: named keys in braces ("{BS}", "{ENTER}"...), "~" for
		/// Enter, everything else as characters.
		/// </summary>
		internal static void Send(string aText)
		{
			int i = 0;
			while (i < aText.Length)
			{
				char c = aText[i];
				int close = c == '{' ? aText.IndexOf('}', i + 2) : -1;
				if (close > i)
				{
					string name = aText.Substring(i + 1, close - i - 1);
					Keys key = NamedKey(name);
					if (key != Keys.None)
						Stroke(key);
					else
						SendChars(name);
					i = close + 1;
				}
				else
				{
					if (c == '~')
						Stroke(Keys.Return);
					else
						SendChars(c.ToString());
					i++;
				}
			}
		}

		private static void SendChars(string aText)
		{
			uint[] codes = new uint[aText.Length];
			for (int i = 0; i < codes.Length; i++)
				codes[i] = aText[i];
			SendCharUint(codes, true);
			SendCharUint(codes, false);
		}

		private static Keys NamedKey(string aName)
		{
			switch (aName.ToUpperInvariant())
			{
				case "BS":
				case "BKSP":
				case "BACKSPACE":
					return Keys.Back;
				case "ENTER":
					return Keys.Return;
				case "TAB":
					return Keys.Tab;
				case "ESC":
					return Keys.Escape;
				case "DEL":
				case "DELETE":
					return Keys.Delete;
				case "INS":
				case "INSERT":
					return Keys.Insert;
				case "HOME":
					return Keys.Home;
				case "END":
					return Keys.End;
				case "LEFT":
					return Keys.Left;
				case "RIGHT":
					return Keys.Right;
				case "UP":
					return Keys.Up;
				case "DOWN":
					return Keys.Down;
				case "PGUP":
					return Keys.PageUp;
				case "PGDN":
					return Keys.PageDown;
				default:
					return Keys.None;
			}
		}
	}

	/// <summary>
	/// Shows or hides the Windows CE soft input panel for a form; other systems have none.
	/// </summary>
	internal class SipController
	{
		private const uint SIPF_OFF = 0x0;
		private const uint SIPF_ON = 0x1;

		[DllImport("coredll.dll")]
		private static extern bool SipShowIM(uint dwFlag);

		private Form m_Form;
		private bool m_SipEnabled;

		internal SipController(Form aParent)
		{
			m_Form = aParent;
		}

		internal bool SipEnabled
		{
			get { return m_SipEnabled; }
			set
			{
				m_SipEnabled = value;
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
					SipShowIM(value ? SIPF_ON : SIPF_OFF);
			}
		}
	}
}

// Stand-in: tap-and-hold recognition used by SmartGrid.OnMouseDown to open the context menu. It
// asks the Windows CE shell (aygshell SHRecognizeGesture); where that library is missing the call
// throws and the grid falls back to its own 500 ms long-press timer.
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Runtime.InteropServices;

	internal static class ContextMenuSupport
	{
		private const int SHRG_RETURNCMD = 0x00000001;
		private const int GN_CONTEXTMENU = 1000;

		[StructLayout(LayoutKind.Sequential)]
		private struct SHRGINFO
		{
			public int cbSize;
			public IntPtr hwndClient;
			public int ptDownX;
			public int ptDownY;
			public int dwFlags;
		}

		[DllImport("aygshell.dll")]
		private static extern int SHRecognizeGesture(ref SHRGINFO shrg);

		/// <summary>
		/// True when the press at (x, y) in the window is held long enough to ask for the
		/// context menu.
		/// </summary>
		public static bool RecognizeGesture(IntPtr hwnd, int x, int y)
		{
			SHRGINFO info = new SHRGINFO();
			info.cbSize = Marshal.SizeOf(typeof(SHRGINFO));
			info.hwndClient = hwnd;
			info.ptDownX = x;
			info.ptDownY = y;
			info.dwFlags = SHRG_RETURNCMD;
			return SHRecognizeGesture(ref info) == GN_CONTEXTMENU;
		}
	}
}

/*
 * Wraps the native ScrollDC function for both Windows CE and desktop Windows, and picks the
 * library at run time from the reported platform. Managed Rectangle values, which store width and
 * height, are converted to the edge-based RECT layout the native call takes, and converted back
 * afterwards.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.UIElements.Internals {
	/// <summary>
	/// Field order matches the native RECT: left, top, right, bottom.
	/// </summary>
	internal struct RECT {
		public int left;
		public int top;
		public int right;
		public int bottom;
		public static RECT FromRectangle(Rectangle r) {
			RECT returnValue = new RECT();

			returnValue.left = r.Left;
			returnValue.top = r.Top;
			returnValue.right = r.Right;
			returnValue.bottom = r.Bottom;
			return returnValue;
		}
		public Rectangle ToRectangle() {
			// Width and height come from the edges. For example, left 10 and right 50 give a width
			// of 40.
			return new System.Drawing.Rectangle(left, top, right - left, bottom - top);
		}
	}

	internal class ScrollDCWorker {
		[DllImport("coredll.dll", EntryPoint = "ScrollDC", CharSet = CharSet.Unicode)]
		private static extern int ScrollDC_CE(IntPtr hDC, int dx, int dy, ref RECT lprcScroll, ref RECT lprcClip, IntPtr hrgnUpdate, ref RECT lprcUpdate);

		[DllImport("user32.dll", EntryPoint = "ScrollDC", CharSet = CharSet.Unicode)]
		private static extern int ScrollDC_DSK(IntPtr hDC, int dx, int dy, ref RECT lprcScroll, ref RECT lprcClip, IntPtr hrgnUpdate, ref RECT lprcUpdate);


		private static int ScrollDC(IntPtr hDC, int dx, int dy, ref RECT lprcScroll, ref RECT lprcClip, IntPtr hrgnUpdate, ref RECT lprcUpdate)
		{
			// The platform is checked on every call, so only the running platform's library entry
			// point is called.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				return ScrollDC_CE(hDC, dx, dy, ref lprcScroll, ref lprcClip, hrgnUpdate, ref lprcUpdate);
			else
				return ScrollDC_DSK(hDC, dx, dy, ref lprcScroll, ref lprcClip, hrgnUpdate, ref lprcUpdate);
		}

		public static bool ScrollDC(IntPtr hDC, int dx, int dy, Rectangle rScroll, Rectangle rClip, IntPtr region, out Rectangle rUpdate)
		{
			RECT scroll = RECT.FromRectangle(rScroll);
			RECT clip = RECT.FromRectangle(rClip);
			RECT update = new RECT();
			// The native call fills update with the area the scroll uncovered, which is returned
			// as a Rectangle. A nonzero native result means success.
			int ret = ScrollDC(hDC, dx, dy, ref scroll, ref clip, region, ref update);
			rUpdate = new Rectangle(update.left, update.top, update.right - update.left, update.bottom - update.top);

			return ret != 0;
		}

		/// <summary>
		/// Performs the same scroll but does not report the uncovered area; no update region is
		/// passed.
		/// </summary>
		public static bool ScrollDC(IntPtr hDC, int dx, int dy, Rectangle rScroll, Rectangle rClip)
		{
			RECT update = new RECT();
			RECT scroll = RECT.FromRectangle(rScroll);
			RECT clip = RECT.FromRectangle(rClip);

			int ret = ScrollDC(hDC, dx, dy, ref scroll, ref clip, IntPtr.Zero, ref update);

			return ret != 0;
		}
	}
}

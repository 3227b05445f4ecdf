/*
 * Scrolls a rectangle of a control's pixels with the Win32 ScrollDC function and repaints only the
 * strip that scrolling exposes. ScrollCtrlContent gets a Graphics from the control, and
 * ScrollDCApi.ScrollDC borrows its device context. ScrollDCWorker converts Rectangles to RECT
 * structures and calls the coredll.dll export on Windows CE or the user32.dll one elsewhere.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.UIElements.Internals
{
	class ScrollDCApi
	{
		public static bool ScrollDC(Graphics gx, int dx, int dy, Rectangle rect, Rectangle clip, out Rectangle updateRect)
		{
			updateRect = rect;
			IntPtr hdc = IntPtr.Zero;
			bool res = false;
			try
			{
				hdc = gx.GetHdc();
				res = ScrollDCWorker.ScrollDC(hdc, dx, dy, rect, clip, IntPtr.Zero, out updateRect);
			}
			finally
			{
				// The HDC is released in finally even when the scroll call throws, because the
				// Graphics cannot be used again until the handle is returned.
				if (hdc != IntPtr.Zero)
					gx.ReleaseHdc(hdc);
			}
			return res;
		}

		public static void ScrollCtrlContent(Control ctrl, Rectangle scrollArea, int dx, int dy)
		{
			// Nothing moved, so there is nothing to scroll or repaint.
			if (dx == 0 && dy == 0)
				return;
			if (dx != 0 && dy != 0) //diagonal scrolling is not supported
			{
				ctrl.Invalidate(scrollArea);
				return;
			}
		
			Rectangle r = Rectangle.Empty;
			using (Graphics gx = ctrl.CreateGraphics())
			{
				// The scroll rectangle also serves as the clip, so nothing outside it is
				// overwritten. When the call reports failure, the whole area is invalidated
				// instead of just the exposed strip.
				if (!ScrollDC(gx, dx, dy, scrollArea, scrollArea, out r))
					r = scrollArea; //fallback
			}
			// An empty update rectangle means nothing was exposed, so no repaint is requested.
			if (!r.IsEmpty)
				ctrl.Invalidate(r);
		}
	}


	// definitions ********************************************************

	struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;


		/// <summary>
		/// Win32 RECT stores edges, with right and bottom as exclusive coordinates rather than
		/// width and height: a 10x5 Rectangle at (2,3) becomes 2,3,12,8.
		/// </summary>
		public static RECT FromRectangle(Rectangle r)
		{
			RECT rc;
			rc.left = r.Left;
			rc.top = r.Top;
			rc.right = r.Right;
			rc.bottom = r.Bottom;
			return rc;
		}

		public Rectangle ToRectangle()
		{
			return new Rectangle(left, top, right - left, bottom - top);
		}
	}

	class ScrollDCWorker
	{

		[DllImport("coredll.dll", EntryPoint = "ScrollDC", CharSet = CharSet.Unicode)]
		private static extern int ScrollDC_CE(IntPtr hDC, int dx, int dy, ref RECT lprcScroll, ref RECT lprcClip, IntPtr hrgnUpdate, ref RECT lprcUpdate);

		[DllImport("user32.dll", EntryPoint = "ScrollDC", CharSet = CharSet.Unicode)]
		private static extern int ScrollDC_DSK(IntPtr hDC, int dx, int dy, ref RECT lprcScroll, ref RECT lprcClip, IntPtr hrgnUpdate, ref RECT lprcUpdate);

		/// <summary>
		/// Both imports bind the same ScrollDC entry point. The platform is checked on every call
		/// to pick the Windows CE or desktop library.
		/// </summary>
		private static int ScrollDC(IntPtr hDC, int dx, int dy, ref RECT lprcScroll, ref RECT lprcClip, IntPtr hrgnUpdate, ref RECT lprcUpdate)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				return ScrollDC_CE(hDC, dx, dy, ref lprcScroll, ref lprcClip, hrgnUpdate, ref lprcUpdate);
			
			return ScrollDC_DSK(hDC, dx, dy, ref lprcScroll, ref lprcClip, hrgnUpdate, ref lprcUpdate);
		}

		public static bool ScrollDC(IntPtr hDC, int dx, int dy, Rectangle rScroll, Rectangle rClip, IntPtr region, out Rectangle rUpdate)
		{
			RECT rScrollStruct = RECT.FromRectangle(rScroll);
			RECT rClipStruct = RECT.FromRectangle(rClip);
			RECT rUpdateStructOut = new RECT();
			
			int res = ScrollDC(hDC, dx, dy, ref rScrollStruct, ref rClipStruct, region, ref rUpdateStructOut);
			
			// A nonzero return means success. The update RECT is converted back into
			// position-and-size form.
			rUpdate = new Rectangle(rUpdateStructOut.left, rUpdateStructOut.top, rUpdateStructOut.right - rUpdateStructOut.left, rUpdateStructOut.bottom - rUpdateStructOut.top);
			return res != 0;
		}

		public static bool ScrollDC(IntPtr hDC, int dx, int dy, Rectangle rScroll, Rectangle rClip)
		{
			RECT rUpdateStruct = new RECT();
			RECT rScrollStruct = RECT.FromRectangle(rScroll);
			RECT rClipStruct = RECT.FromRectangle(rClip);

			int res = ScrollDC(hDC, dx, dy, ref rScrollStruct, ref rClipStruct, IntPtr.Zero, ref rUpdateStruct);
			return res != 0;
		}
	
	}
	
		
	
}

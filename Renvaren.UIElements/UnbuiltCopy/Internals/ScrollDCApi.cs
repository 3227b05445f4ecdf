/*
 * Moves a control's already painted pixels with the native ScrollDC call and invalidates only the
 * uncovered part. The device context is taken from the Graphics and released in a finally block,
 * so it is returned even when the native call throws.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements.Internals
{
    internal class ScrollDCApi
    {
        public static bool ScrollDC(Graphics gx, int dx, int dy, Rectangle rect, Rectangle clip, out Rectangle updateRect)
        {
            updateRect = rect;
            IntPtr hdc = IntPtr.Zero;
            bool ret = false;
            try
            {
                hdc = gx.GetHdc();
                ret = ScrollDCWorker.ScrollDC(hdc, dx, dy, rect, clip, IntPtr.Zero, out updateRect);
            }
            finally
            {
                if (hdc != IntPtr.Zero)
                    gx.ReleaseHdc(hdc);
            }
            return ret;
        }

		public static void ScrollCtrlContent(System.Windows.Forms.Control ctrl, Rectangle scrollArea, int dx, int dy)
		{
			if (dx == 0 && dy == 0)
				return;
			// A scroll on both axes at once is not copied; the whole area is repainted instead.
			if (dx != 0 && dy != 0)
			{
				ctrl.Invalidate(scrollArea);
				return;
			}

			Rectangle updateRect = Rectangle.Empty;
			using (Graphics gx = ctrl.CreateGraphics())
			{
				// If the native scroll fails, the whole area is invalidated, so the content is
				// redrawn rather than left stale.
				if (!ScrollDC(gx, dx, dy, scrollArea, scrollArea, out updateRect))
				{
					updateRect = scrollArea;
				}
			}
			if (!updateRect.IsEmpty)
			{
				ctrl.Invalidate(updateRect);
			}
		}
    }
}

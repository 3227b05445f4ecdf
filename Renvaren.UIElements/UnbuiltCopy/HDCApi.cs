/*
 * Declares a native RectVisible import and a RECT struct that turns a Rectangle into the left,
 * top, right and bottom edges that the call takes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.UIElements
{
	internal class HDCApi
	{
		[DllImport("coredll.dll")]
        public static extern int RectVisible(IntPtr hdc, ref RECT lprc);

		public struct RECT
		{
            public RECT(Rectangle r)
            {
                this.left = r.X;
                this.top = r.Y;
                // Right and bottom come from adding the size to the origin, so a Rectangle at X 10
                // with Width 5 gives left 10 and right 15.
                this.right = this.left + r.Width;
                this.bottom = this.top + r.Height;
            }

		    public int left;
		    public int top;
		    public int right;
		    public int bottom;
		}

		private const string DllLibrary = "coredll.dll";
	}
}

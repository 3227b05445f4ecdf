using System;
using System.Runtime.InteropServices;

namespace Renvaren.UIElements
{
	internal class HDCApi
	{
		// coredll is a special library name, resolved and loaded
		// by implementation, no any extension code needed
		private const string DllLibrary = "coredll.dll";

		/// <summary>
		/// A nonzero return means some part of the rectangle lies inside the clipping region of the
		/// device context.
		/// </summary>
		[DllImport(DllLibrary, EntryPoint = "RectVisible")]
		public static extern int RectVisible(IntPtr hdc, ref RECT lprc);

		public struct RECT
		{
			public int left, top, right, bottom;

			/// <summary>
			/// Win32 RECT uses edges, not a size, so right and bottom are origin plus extent. For
			/// example, (10, 20, 30, 40) becomes left 10, top 20, right 40, bottom 60.
			/// </summary>
			public RECT(System.Drawing.Rectangle r)
			{
				left = r.X;
				top = r.Y;
				right = left + r.Width;
				bottom = top + r.Height;
			}
		}
	}
}

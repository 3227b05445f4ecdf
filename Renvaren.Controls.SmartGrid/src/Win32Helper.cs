/*
 * Declares the GradientFill import from coredll.dll, the Windows CE system library, together with
 * the vertex and rectangle structures it takes. TRIVERTEX widens 8-bit color channels to the
 * 16-bit values GradientFill expects. GRADIENT_RECT holds two indices into the vertex array.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.Controls.SmartGrid
{
	internal sealed class Win32Helper
	{
		/// <summary>
		/// SizeParamIndex ties each marshaled array's length to the count argument at that
		/// position, 2 for vertices and 4 for rectangles.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "GradientFill", SetLastError = true)]
		public static extern bool GradientFill(IntPtr hdc, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] TRIVERTEX[] pVertex, uint dwNumVertex, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);

		public struct TRIVERTEX
		{
			public int x;
			public int y;
			public ushort Red;
			public ushort Green;
			public ushort Blue;
			public ushort Alpha;

			public TRIVERTEX(int x, int y, Color color)
				: this(x, y, color.R, color.G, color.B, color.A)
			{ }

			public TRIVERTEX(int x, int y, ushort red, ushort green, ushort blue, ushort alpha)
			{
				this.x = x;
				this.y = y;
				// Shifting left by 8 moves the byte into the high half of the 16-bit channel, so
				// red 255 becomes 0xFF00 (65280).
				this.Red = (ushort)(red << 8);
				this.Green = (ushort)(green << 8);
				this.Blue = (ushort)(blue << 8);
				this.Alpha = (ushort)(alpha << 8);
			}
		}

		public struct GRADIENT_RECT
		{
			public uint UpperLeft;
			public uint LowerRight;
			public GRADIENT_RECT(uint ul, uint lr)
			{
				UpperLeft = ul;
				LowerRight = lr;
			}
		}
	}
}

/*
 * Declares the structures and the coredll.dll GradientFill import used for native gradient fills.
 * The constructors widen each 8-bit colour channel into the 16-bit form the structure carries,
 * e.g. 255 becomes 65280.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.Controls.CompactChart
{
	internal sealed class Win32Helper
	{
		public struct TRIVERTEX
		{
			public int x;
			public int y;
			public UInt16 Red;
			public UInt16 Green;
			public UInt16 Blue;
			public UInt16 Alpha;

			public TRIVERTEX(int x, int y, Color color) : this(
				x, y, color.R, color.G, color.B, color.A) {}

			public TRIVERTEX(int x, int y, UInt16 red, UInt16 green, UInt16 blue, UInt16 alpha)
			{
				this.x = x;
				this.y = y;
				this.Red =(UInt16)(red<<8);
				this.Green =(UInt16)(green<<8);
				this.Blue =(UInt16)(blue<<8);
				this.Alpha =(UInt16)(alpha<<8);
			}
		}
	
		/// <summary>
		/// Holds indexes into the vertex array for the two corners; 0 and 1 pick the first and
		/// second vertex.
		/// </summary>
		public struct GRADIENT_RECT
		{
			public UInt32 UpperLeft;
			public UInt32 LowerRight;
			public GRADIENT_RECT(UInt32 ul, UInt32 lr)
			{
				this.UpperLeft = ul;
				this.LowerRight = lr;
			}
		}
	

		[DllImport("coredll.dll", SetLastError=true)]
		public extern static bool GradientFill(IntPtr hdc,
			[In] TRIVERTEX[] pVertex, uint dwNumVertex,
			[In] GRADIENT_RECT[] pMesh, uint dwNumMesh,
			uint dwMode);
	}
}

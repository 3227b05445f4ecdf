/*
 * Converts sizes given for a 96 DPI screen into device pixels, using the horizontal and vertical
 * DPI from GraphicsEx.CurrentDpi, and records whether the process runs on Windows CE.
 */
using System;
using Renvaren.Drawing;
using System.Drawing;

namespace Renvaren.UIElements
{
	internal class Constants
	{
		/// <summary>
		/// These two factors are computed once, when the type is initialized. The methods below
		/// read the DPI again on every call.
		/// </summary>
		public static float X_DPIScale = (float)GraphicsEx.CurrentDpi.Width/96F;
		public static float Y_DPIScale = (float)GraphicsEx.CurrentDpi.Height/96F;
		public static ePlatforms Platform = (Environment.OSVersion.Platform == PlatformID.WinCE) ? ePlatforms.WindowsCE : ePlatforms.WindowsNT;

		public static bool IsQVGA
		{
			get
			{
				return GraphicsEx.CurrentDpi.Width == 96;
			}
		}

		public static SizeF ScaleFactor
		{
			get 
			{ 
				Size dpi = GraphicsEx.CurrentDpi;
				return new SizeF(dpi.Width/96F, GraphicsEx.CurrentDpi.Height/96F); 
			}
		}
		
		public static int DPIScaleX(int x)
		{
			// Multiplying before dividing means integer truncation happens only once: at 131 DPI,
			// 10 becomes 1310/96 = 13.
			return x * GraphicsEx.CurrentDpi.Width/96;
		}
		public static int DPIScaleY(int y)
		{
			return y * GraphicsEx.CurrentDpi.Height/96;
		}

		public static Size DPIScaleSize(int x, int y)
		{
			return new Size(x * GraphicsEx.CurrentDpi.Width/96, y * GraphicsEx.CurrentDpi.Height/96);
		}

		public static Size DPIScaleSize(Size sz)
		{
			return new Size(sz.Width * GraphicsEx.CurrentDpi.Width/96, sz.Height * GraphicsEx.CurrentDpi.Height/96);
		}

		public static Thickness DPIScaleThickness(int l, int t, int r, int b)
		{
			return new Thickness(l * GraphicsEx.CurrentDpi.Width/96, 
				                   t * GraphicsEx.CurrentDpi.Height/96, 
				                   r * GraphicsEx.CurrentDpi.Width/96, 
				                   b * GraphicsEx.CurrentDpi.Height/96);
		}		
	}
}

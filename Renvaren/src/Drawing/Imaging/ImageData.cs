/*
 * Holds one image's width, height, stride, pixel format and first-scanline pointer. The
 * constructor stores these as given and zeroes Reserved.
 */
using System;

namespace Renvaren.Drawing.Imaging
{
	internal struct ImageData
	{
		public int Width;
		public int Height;
		public int Stride;
		public PixelFormatID PixelFormat;
		public IntPtr Scan0;
		public int Reserved;

		public ImageData(int width, int height, int stride, PixelFormatID pixelFormat, IntPtr scan0)
		{
			Width = width;
			Height = height;
			Stride = stride;
			PixelFormat = pixelFormat;
			Scan0 = scan0;
			Reserved = 0;
		}
	}
}

/*
 * Draws rounded-corner circle regions by writing 16-bit RGB565 pixels straight into a bitmap
 * through unsafe pointers. The constructor packs the fill colour once and caches the bitmap's
 * Scan0 and its row length in pixels. Every draw method then addresses pixels as row * _Stride +
 * column, measured from the corner centres it inherits. Each method repeats its writes for every
 * corner flag that is set, mirroring the offsets left/right and up/down. The antialiased variants
 * blend edge pixels against OutBkgnd and InBkgnd using a weight from 0 to 255.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Renvaren.Drawing
{
	internal class BBCircleRegionDraw : CircleRegionDraw
	{
		private VirtualBitmap _Bitmap;
		private IntPtr _Scan0;
		private int _Stride;
		private ushort _Color;

		public BBCircleRegionDraw(VirtualBitmap bitmap, Rectangle rect, Color col, RoundedCornerStyles cornerStyle)
			: base(null, rect, Color.Empty, cornerStyle, Rectangle.Empty)
		{
			this.color = col;
			this._Color = ColorTo565(col);
			_Bitmap = bitmap;
			_Scan0 = _Bitmap.Scan0;
			// Stride is given in bytes, and every write here is a 16-bit ushort, so halving it
			// gives pixels per row; a 480-byte row, for example, holds 240 pixels.
			_Stride = _Bitmap.Stride / 2;
		}

		static ushort ColorTo565(Color col)
		{
			// Keeps the top 5 bits of red and blue and the top 6 bits of green, packed as
			// RRRRRGGGGGGBBBBB; for example, (R 255, G 128, B 0) gives 31<<11 | 32<<5 = 0xFC00.
			return (ushort)((col.B >> 3 & 31) | ((col.G >> 2 & 63) << 5) | ((col.R >> 3 & 31) << 11));
		}

		static ushort GetWeightColor565(Color fore, Color back, int weight)
		{
			int m_weight = 255 - weight;

			// Each channel sum fore*weight + back*(255-weight) is at most 255*255. Shifting right
			// by 11, or by 10 for green, scales it to 5 or 6 bits, so weight 255 yields pure fore
			// (65025>>11 = 31) and weight 0 yields pure back.
			return (ushort)((fore.B * weight + back.B * m_weight >> 11 & 31) | (((fore.G * weight + back.G * m_weight) >> 10 & 63) << 5) | ((fore.R * weight + back.R * m_weight >> 11 & 31) << 11));
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Writes a run of s solid pixels in each enabled quadrant, on row y above centerTop or
		/// below centerBottom. On the left the run starts x1 columns left of centerLeft, and on the
		/// right x2 columns right of centerRight; every run extends rightward from its start.
		/// </summary>
		public override unsafe void Draw(int x1, int x2, int y, int s)
		{
			ushort* ptr = (ushort*)(void*)(IntPtr)_Scan0;
			if (bShowLeftTop)
			{
				int start = (centerLeft - x1) + (centerTop - y) * (int)_Stride;
				for (int i = s; i-- > 0;)
					ptr[start++] = _Color;

			}
			if (bShowLeftBottom)
			{
				int start = (centerLeft - x1) + (centerBottom + y) * (int)_Stride;
				for (int i = s; i-- > 0;)
					ptr[start++] = _Color;
			}
			if (bShowRightTop)
			{
				int start = (centerRight + x2) + (centerTop - y) * (int)_Stride;
				for (int i = s; i-- > 0;)
					ptr[start++] = _Color;
			}
			if (bShowRightBottom)
			{
				int start = (centerRight + x2) + (centerBottom + y) * (int)_Stride;
				for (int i = s; i-- > 0;)
					ptr[start++] = _Color;
			}
		}

		public override unsafe void DrawAliasedRegion(int x0, int y0, int fi)
		{
			// colora blends the shape colour over the outside background, and colorb blends the
			// inside background over the shape colour, both with weight fi.
			ushort colora = GetWeightColor565(color, OutBkgnd, fi);
			ushort colorb = GetWeightColor565(InBkgnd, color, fi);

			ushort* ptr = (ushort*)(void*)(IntPtr)_Scan0;
			int x = x0 + 1;
			int lx = centerLeft - y0;
			int rx = centerRight + y0;
			int ly = (centerTop - y0) * (int)_Stride;
			int dy = (centerBottom + y0) * (int)_Stride;

			// Each quadrant gets colora at offset x0+1 and colorb at offset x0 along one axis,
			// with y0 on the other axis. The same pair is written again mirrored across the
			// diagonal by swapping the row and column offsets.
			if (bShowLeftTop)
			{
				ptr[lx + (centerTop - x) * (int)_Stride] = colora;
				ptr[lx + (centerTop - x0) * (int)_Stride] = colorb;
				ptr[centerLeft - x + ly] = colora;
				ptr[centerLeft - x0 + ly] = colorb;
			}
			if (bShowLeftBottom)
			{
				ptr[centerLeft - x + dy] = colora;
				ptr[centerLeft - x0 + dy] = colorb;
				ptr[lx + (centerBottom + x) * (int)_Stride] = colora;
				ptr[lx + (centerBottom + x0) * (int)_Stride] = colorb;
			}
			if (bShowRightTop)
			{
				ptr[rx + (centerTop - x) * (int)_Stride] = colora;
				ptr[rx + (centerTop - x0) * (int)_Stride] = colorb;
				ptr[centerRight + x + ly] = colora;
				ptr[centerRight + x0 + ly] = colorb;
			}
			if (bShowRightBottom)
			{
				ptr[centerRight + x + dy] = colora;
				ptr[centerRight + x0 + dy] = colorb;
				ptr[rx + (centerBottom + x) * (int)_Stride] = colora;
				ptr[rx + (centerBottom + x0) * (int)_Stride] = colorb;
			}
		}

		public override unsafe void FillAliasedRegion(int x0, int y0, int f)
		{
			ushort color = GetWeightColor565(this.color, OutBkgnd, f);
			int start;
			int size;
			ushort* ptr = (ushort*)(void*)(IntPtr)_Scan0;
			int x = x0 + 1;
			// s is the number of solid pixels between the edge pixel and the diagonal. For
			// example, x0=5 and y0=3 give x=6 and s=3, so the top-left row has its edge at
			// centerLeft-6 and solids from centerLeft-5 to centerLeft-3; s is clamped to 0 once
			// the edge passes the diagonal.
			int s = x - y0;
			if (s < 0)
				s = 0;
			if (bShowLeftTop)
			{
				ptr[start = centerLeft - x + (centerTop - y0) * (int)_Stride] = color;
				for (size = s; size-- > 0; )
					ptr[++start] = _Color;
				ptr[start = centerLeft - y0 + (centerTop - x) * (int)_Stride] = color;
				for (size = s; size-- > 0; )
					ptr[start += _Stride] = _Color;
			}
			if (bShowLeftBottom)
			{
				ptr[start = centerLeft - x + (centerBottom + y0) * _Stride] = color;
				for (size = s; size-- > 0; )
					ptr[++start] = _Color;
				ptr[start = centerLeft - y0 + (centerBottom + x) * (int)_Stride] = color;
				for (size = s; size-- > 0; )
					ptr[start -= _Stride] = _Color;
			}
			if (bShowRightTop)
			{
				ptr[start = centerRight + y0 + (centerTop - x) * (int)_Stride] = color;
				for (size = s; size-- > 0; )
					ptr[start += _Stride] = _Color;
				ptr[start = centerRight + x + (centerTop - y0) * (int)_Stride] = color;
				for (size = s; size-- > 0; )
					ptr[--start] = _Color;
			}
			if (bShowRightBottom)
			{
				ptr[start = centerRight + x + (centerBottom + y0) * (int)_Stride] = color;
				// Stepping back first and then post-decrementing places the first solid pixel just
				// left of the edge, the same as --start in the other branches.
				start--;
				for (size = s; size-- > 0; )
					ptr[start--] = _Color;
				ptr[start = centerRight + y0 + (centerBottom + x) * _Stride] = color;
				for (size = s; size-- > 0; )
					ptr[start -= _Stride] = _Color;
			}
		}

		public override unsafe void DrawAliasedRegion(int x0, int in_x0, int y0, int f, int in_f)
		{
			ushort color = GetWeightColor565(this.color, OutBkgnd, f);
			ushort in_color = GetWeightColor565(InBkgnd, this.color, in_f);
			int start;
			ushort* ptr = (ushort*)(void*)(IntPtr)_Scan0;

			int x = x0 + 1;
			// Here each span stops at in_x0 rather than at the diagonal: the loops run s-1 times
			// and then write one in_color pixel. For example, x0=5 and in_x0=2 give s=4: edge at
			// centerLeft-6, solids at -5 to -3 and the inner blend at -2.
			int s = x - in_x0;
			if (s < 0)
				s = 0;


			if (bShowLeftTop)
			{
				ptr[start = centerLeft - x + (centerTop - y0) * (int)_Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[++start] = _Color;
				ptr[++start] = in_color;
				ptr[start = centerLeft - y0 + (centerTop - x) * (int)_Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[start += _Stride] = _Color;
				ptr[start += _Stride] = in_color;
			}
			if (bShowLeftBottom)
			{
				ptr[start = centerLeft - x + (centerBottom + y0) * _Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[++start] = _Color;
				ptr[++start] = in_color;
				ptr[start = centerLeft - y0 + (centerBottom + x) * (int)_Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[start -= _Stride] = _Color;
				ptr[start -= _Stride] = in_color;
			}
			if (bShowRightTop)
			{
				ptr[start = centerRight + y0 + (centerTop - x) * (int)_Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[start += _Stride] = _Color;
				ptr[start += _Stride] = in_color;
				ptr[start = centerRight + x + (centerTop - y0) * (int)_Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[--start] = _Color;
				ptr[--start] = in_color;
			}
			if (bShowRightBottom)
			{
				ptr[start = centerRight + x + (centerBottom + y0) * (int)_Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[--start] = _Color;
				ptr[--start] = in_color;
				ptr[start = centerRight + y0 + (centerBottom + x) * _Stride] = color;
				for (int counter = s; --counter > 0; )
					ptr[start -= _Stride] = _Color;
				ptr[start -= _Stride] = in_color;
			}
		}
	}
}

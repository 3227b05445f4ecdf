/*
 * Blends 16-bit 565 source pixels onto a 16-bit 565 destination, both reached through locked
 * BitmapData. The opacity is fixed at construction. Copy performs a straight or a
 * nearest-neighbour scaled blit, and Fill blends a solid color or a color sampled from the source.
 * Every pixel goes through AlphaImage32Primitives.MakeAlpha16_16. No clipping is done, so
 * rectangles must lie inside both bitmaps.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Renvaren.Drawing.Imaging
{
	internal struct AlphaImage16Primitives : IImagePrimitives
	{
		System.Drawing.Imaging.BitmapData m_dstBmp;
		System.Drawing.Imaging.BitmapData m_srcBmp;
		uint m_alpha;
		int dstStride;
		int srcStride;
		public AlphaImage16Primitives(System.Drawing.Imaging.BitmapData dstBmp, System.Drawing.Imaging.BitmapData srcBmp, uint opacity)
		{
			m_dstBmp = dstBmp;
			m_srcBmp = srcBmp;
			// Strides are kept in ushort units (bytes divided by 2) so they can be added directly
			// to ushort pointers.
			dstStride = dstBmp.Stride/2;
			srcStride = srcBmp.Stride/2;
			// Only the low 8 bits are kept, giving an opacity of 0..255.
			m_alpha = opacity & 0xFF;
		}

		public unsafe void Copy(int dstX, int dstY, Rectangle r)
		{
			ushort* pDest = (ushort*)m_dstBmp.Scan0;
			ushort* pSrc = (ushort*)m_srcBmp.Scan0;

			int width = r.Width;
			int height = r.Height;
			pSrc += r.X + r.Y*srcStride;
			pDest += dstX + dstY*dstStride;
			while(height-- > 0)
			{
				for (int i=0; i<width; i++)
				{
					pDest[i] = AlphaImage32Primitives.MakeAlpha16_16(m_alpha, pSrc[i], pDest[i]);
				}
				pDest += dstStride;
				pSrc += srcStride;
			}
		}

		public unsafe void Copy(Rectangle destRect, Rectangle srcRect)
		{
			// Uses a 16.16 fixed-point step. Shrinking 100 source pixels into 50 gives
			// (100<<16)/50 = 0x20000, two source pixels per destination pixel.
			UInt32 scaleStepX = ((UInt32) srcRect.Width << 16)/ (UInt32) destRect.Width;
			UInt32 scaleStepY = ((UInt32) srcRect.Height << 16)/ (UInt32) destRect.Height;

			ushort *pDest16 = (ushort*)(void*)m_dstBmp.Scan0;
			ushort *pSrc16 = (ushort*)(void*)m_srcBmp.Scan0;

			pDest16 += destRect.X + destRect.Y*dstStride;

			UInt32 scaledY =  ((UInt32) srcRect.Y << 16);
			for (int y=0; y< destRect.Height; y++)
			{
				ushort *pSrc16Scaled = (ushort*)(pSrc16 + (UInt32)(scaledY >> 16) * srcStride) + srcRect.X;
				// scaledX restarts at zero on each row because srcRect.X was already added to the
				// row pointer.
				UInt32 scaledX = 0;

				for (int x=0; x<destRect.Width; x++)
				{
					ushort pixel16 = *(UInt16*)((UInt32)(pSrc16Scaled + (scaledX >> 16)));
					ushort pixel16D = pDest16[x];
					pDest16[x] = AlphaImage32Primitives.MakeAlpha16_16(m_alpha, pixel16, pixel16D);
					scaledX += scaleStepX; //Scalladot
				}

				pDest16 += dstStride;
				scaledY += scaleStepY; //Scalladot
			}
		}
		public unsafe void Fill(Rectangle dstRect, Color col)
		{
			ushort* pDest = (ushort*)m_dstBmp.Scan0;

			// Packs the color to 565 by keeping the top 5, 6 and 5 bits of red, green and blue.
			// The color's own alpha is the opacity here, not m_alpha.
			uint pixel16 = (uint)((col.R & 0xF8)<<8 | (col.G & 0xFC)<<3 | col.B>>3);
			uint alpha = col.A;

			int width = dstRect.Width;
			int height = dstRect.Height;
			pDest += dstRect.X + dstRect.Y*dstStride;
			while (height-- > 0)
			{
				for (int i=0; i < width; i++)
				{
					pDest[i] = AlphaImage32Primitives.MakeAlpha16_16(alpha, pixel16, pDest[i]);
				}
				pDest += dstStride;
			}
		}

		public unsafe void Fill(Rectangle dsrRect, int srcX, int srcY)
		{
			ushort *pSrc = (ushort*)m_srcBmp.Scan0;
			pSrc += srcY * srcStride;

			int c16 = pSrc[srcX];
			// Expands the 565 sample back to 8-bit channels with the low bits zero, then pairs it
			// with the constructor's opacity before filling.
			Color col = ColorEx.FromArgb((int)m_alpha, (c16>>8)&0xF8, (c16>>3)&0xFC, (c16<<3)&0xF8);
			Fill(dsrRect, col);
		}
	}
}

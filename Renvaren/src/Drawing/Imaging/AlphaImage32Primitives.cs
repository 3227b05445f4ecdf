/*
 * Alpha-blends a 32-bit ARGB source onto a 16-bit 565 destination, using each source pixel's own
 * alpha. An optional color key marks pixels to skip. The factories read the key from
 * ImageAttributes by reflection and take the destination from either BitmapData or a
 * VirtualBitmap. Each Copy hands the work to NativeHelper.DrawAlphaBitmap16 when a native helper
 * is present; otherwise it runs managed loops that clip to the destination. The static MakeAlpha
 * helpers perform the per-pixel 565 blend and are shared with AlphaImage16Primitives.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace Renvaren.Drawing.Imaging
{
	internal struct AlphaImage32Primitives : IImagePrimitives
	{
		IntPtr m_dstScan0;
		IntPtr m_srcScan0;
		int m_dstStride;
		int m_srcStride;
		int m_dstHeight;

		/// <summary>
		/// When set, source pixels equal to m_uColorKey are left undrawn.
		/// </summary>
		bool m_bColorKey;
		uint m_uColorKey;

		public static IImagePrimitives GetAlphaImageDraw(BitmapData dstBD, BitmapData srcBD, ImageAttributes imageAttr)
		{
			uint uColorKey;
			bool bColorKey = GetColorKey(imageAttr, out uColorKey);

			return new AlphaImage32Primitives(dstBD.Scan0, srcBD.Scan0, 
				dstBD.Stride, srcBD.Stride, dstBD.Height, bColorKey, uColorKey);
		}
		public static IImagePrimitives GetAlphaImageDraw(VirtualBitmap dstImage, BitmapData srcBD, ImageAttributes imageAttr)
		{
			uint uColorKey;
			bool bColorKey = GetColorKey(imageAttr, out uColorKey);

			return new AlphaImage32Primitives(dstImage.Scan0, srcBD.Scan0, 
				dstImage.Stride, srcBD.Stride, dstImage.Height, bColorKey, uColorKey);
		}


		/// <summary>
		/// Reads the non-public fields m_fKey and m_colorKey of ImageAttributes by reflection. If
		/// m_fKey is absent the key stays off, and if m_colorKey is absent the key value stays
		/// Color.Empty's ARGB. Returns whether a key is in use.
		/// </summary>
		private static bool GetColorKey(ImageAttributes imageAttr, out uint uColorKey)
		{
			bool bKey = false;
			FieldInfo fieldInfo;

			Color color = Color.Empty;
			uColorKey = (uint)color.ToArgb() ;

			if (imageAttr != null)
			{
				fieldInfo = typeof(ImageAttributes).GetField("m_fKey", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (fieldInfo != null)
					bKey = (bool)fieldInfo.GetValue(imageAttr);
				if (bKey)
				{
					fieldInfo = typeof(ImageAttributes).GetField("m_colorKey", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (fieldInfo != null)
						uColorKey = (uint)((Color)fieldInfo.GetValue(imageAttr)).ToArgb();
				}
			}

			return bKey;
		}


		public AlphaImage32Primitives(IntPtr dstScan0, IntPtr srcScan0, 
				int dstStride, int srcStride, int dstHeight, bool bColorKey, uint uColorKey)
		{
			m_bColorKey = bColorKey;
			m_uColorKey = uColorKey;

			m_dstScan0 = dstScan0;
			m_srcScan0 = srcScan0;
			m_dstStride = dstStride;
			m_srcStride = srcStride;
			m_dstHeight = dstHeight;
			
		}

		/// <summary>
		/// The source is 0xAARRGGBB. s&gt;&gt;8 masked with 0xF800 keeps red's top 5 bits,
		/// s&gt;&gt;5 masked with 0x7E0 keeps green's top 6, and s&gt;&gt;3 masked with 0x1F keeps
		/// blue's top 5. Opacity is cut to 5 bits, so 255 becomes 31 and the result moves 31/32 of
		/// the way from D toward S.
		/// </summary>
		internal static ushort MakeAlpha32_16(uint opacity, uint srcPixel, uint destPixel )
		{
			//converts the 32bpp source pixel to 565 and blends it with the 565 dest pixel:
			//result = D + (((S-D)*(a>>3))>>5)
			uint s = srcPixel;
			
			uint temp = s >> 8;
			temp &= 0xF800;

			uint g = s >> 5;
			g &= 0x7E0;
			temp |= g;

			g=s>>3;
			g &= 0x1F;
			temp |= g;

			uint alpha = opacity >> 3;
			uint d = destPixel;

			//red and blue
			uint mask = 0xF81F;
			// Red (bits 11-15) and blue (bits 0-4) are blended in one pass under mask 0xF81F. A
			// negative difference wraps as uint, and the final mask keeps only those two fields.
			uint result = d & mask;
			uint diff = (temp & mask) - result;
			diff = (alpha * diff) >> 5;
			result += diff;
			result &= mask;

			//green
			mask = 0x7E0;
			// Green is blended separately under mask 0x7E0 with the same formula, so its bits do
			// not mix with the red and blue pass.
			d &= mask;
			temp &= mask;
			temp -= d;
			temp = (alpha * temp) >> 5;
			temp += d;
			temp &= mask;

			result |= temp;
			return (ushort)result;
		}

		/// <summary>
		/// Same blend as MakeAlpha32_16, but the source is already 565. Opacity 128 becomes 16, so
		/// each field moves halfway from D toward S.
		/// </summary>
		internal static ushort MakeAlpha16_16(uint opacity, uint srcPixel, uint destPixel)
		{
			//result = D + (((S-D)*(a>>3))>>5)
			uint alpha = opacity >> 3;
			uint s = srcPixel;
			uint d = destPixel;

			//red and blue
			uint mask = 0xF81F;
			uint result = d & mask;
			uint diff = (s & mask) - result;
			diff = (alpha * diff) >> 5;
			result += diff;
			result &= mask;

			//green
			mask = 0x7E0;
			d &= mask;
			s &= mask;
			s -= d;
			s = (alpha * s) >> 5;
			s += d;
			s &= mask;

			result |= s;
			return (ushort)result;
		}

		public unsafe void Copy(int dstX, int dstY, Rectangle srcRect)
		{
			RECT dstRect, srcRECT;

			// When the native helper is present, the whole rectangle and the color key go to
			// DrawAlphaBitmap16, and the managed path below is skipped.
			if (NativeHelper.HasNative)
			{
				dstRect = new RECT(dstX, dstY, dstX+srcRect.Width, dstY+srcRect.Height);
				srcRECT = new RECT(srcRect);
				NativeHelper.DrawAlphaBitmap16(m_dstStride, m_srcStride, m_dstHeight, m_dstScan0, m_srcScan0, ref dstRect, ref srcRECT, m_bColorKey, m_uColorKey);
				return;	
			}

			int dstStride16 = m_dstStride/2;
			int srcStride32 = m_srcStride/4;

			int dstRight = dstX + srcRect.Width;
			int dstBottom = dstY + srcRect.Height;
			// Returns when the target lies wholly outside the destination. Row width is taken as
			// the stride in ushorts.
			if (dstRight < 0 || dstX>=dstStride16 || dstBottom <0 || dstY>=m_dstHeight)
				return;

			ushort *pDest16 = (ushort*)(void*)m_dstScan0;
			uint *pSrc32 = (uint*)(void*)m_srcScan0;

			int		width, height;
			

			width = srcRect.Width;
			height = srcRect.Height;

			// A negative origin shifts the source start and shortens the run. For example, dstX =
			// -3 with width 10 starts 3 source pixels in and draws 7.
			if (dstX<0)
			{
				srcRect.X -= dstX;
				width += dstX;
				dstX = 0;
			}
			if (dstY <0)
			{
				srcRect.Y -= dstY;
				height += dstY;
				dstY = 0;
			}

			int offset;
			// Trims the right and bottom overhang. For example, a dstRight of 130 against a
			// 120-pixel row drops 10 columns.
			offset = dstRight - dstStride16;
			if (offset>0)
				width -= offset;
			offset = dstBottom - m_dstHeight;
			if (offset>0)
				height -= offset;

			pSrc32 += srcRect.X + srcRect.Y*srcStride32;
			pDest16 += dstX + dstY*dstStride16;

			// The unkeyed loop has no key test. In the keyed loop, a pixel equal to the full
			// 32-bit key, alpha included, leaves the destination unchanged.
			if (!m_bColorKey)
			{
				while (height-- >0)
				{
					for (int i=0; i<width; i++)
					{
						uint pixel32 = pSrc32[i];
						// Each pixel's own alpha is its opacity, so alpha 0 leaves the destination
						// pixel as it was.
						uint alpha = pixel32 >> 24;						
						pDest16[i] = MakeAlpha32_16(alpha, pixel32, pDest16[i]);
					}
					pDest16 += dstStride16;
					pSrc32 += srcStride32;
				}
			}
			else
			{
				while (height-- >0)
				{
					for (int i=0; i<width; i++)
					{
						uint pixel32 = pSrc32[i];
						if (pixel32 != m_uColorKey)
						{
							uint alpha = pixel32 >> 24;
							pDest16[i] = MakeAlpha32_16(alpha, pixel32, pDest16[i]);
						}
					}
					pDest16 += dstStride16;
					pSrc32 += srcStride32;
				}
			}

		}


		/// <summary>
		/// Performs a scaled copy with 16.16 fixed-point steps. For example, 40 source pixels into
		/// 80 destination pixels gives 0x8000, so each source pixel is used twice. Destination rows
		/// and columns outside the bitmap are skipped, but the source position still advances, so
		/// clipping does not shift the image.
		/// </summary>
		public unsafe void Copy(Rectangle destRect, Rectangle srcRect)
		{
			RECT dstRect, srcRECT;

			if (NativeHelper.HasNative)
			{
				dstRect = new RECT(destRect);
				srcRECT = new RECT(srcRect);
				NativeHelper.DrawAlphaBitmap16(m_dstStride, m_srcStride, m_dstHeight, m_dstScan0, m_srcScan0, ref dstRect, ref srcRECT, m_bColorKey, m_uColorKey);
				return;	
			}

			int dstStride16 = m_dstStride/2;
			int srcStride32 = m_srcStride/4;

			int dstTop = destRect.Top;
			int dstBottom = destRect.Bottom;
			int dstLeft = destRect.Left;
			int dstRight = destRect.Right;

			
			UInt32 scaleStepX, scaleStepY;

			scaleStepX = ((UInt32) srcRect.Width << 16)/ (UInt32) destRect.Width;
			scaleStepY = ((UInt32) srcRect.Height << 16)/ (UInt32) destRect.Height;

			ushort *pDest16 = (ushort*)(void*)m_dstScan0;
			uint *pSrc32 = (uint*)(void*)m_srcScan0;

			pDest16 += dstTop*dstStride16 + dstLeft;

			UInt32 scaledY =  ((UInt32) srcRect.Y << 16);

			if (!m_bColorKey)
			{
				for (int y=dstTop; y < dstBottom && y<m_dstHeight; y++)
				{
					// Rows above the top draw nothing but still advance pDest16 and scaledY at the
					// loop end, keeping later rows aligned.
					if (y>=0)
					{
						//start of new src line
						uint *pSrc32Scaled = (uint*)(pSrc32 + (uint)(scaledY>> 16) * srcStride32) + srcRect.X;
						UInt32 scaledX = 0;

						UInt32 di = 0; //index of the dest pixel
						for (int x=dstLeft; x<dstRight && x<dstStride16; x++)
						{
							if (x>=0)
							{
								uint pixel32 = *(uint*)((UInt32)(pSrc32Scaled + (scaledX >> 16)));
								uint pixel16 = *(UInt16*)((UInt32)(pDest16 + di));

								uint alpha = pixel32 >> 24;
								*(UInt16*)((UInt32)(pDest16 + di)) = MakeAlpha32_16(alpha, pixel32, pixel16);							
							}
							di ++;
							scaledX += scaleStepX; //Scalladot
						}
					}

					pDest16 += dstStride16;
					scaledY += scaleStepY; //Scalladot
				}
			}
			else
			{
				for (int y=dstTop; y < dstBottom && y<m_dstHeight; y++)
				{
					if (y>=0)
					{
						//start of new src line
						uint *pSrc32Scaled = (uint*)(pSrc32 + (uint)(scaledY>> 16) * srcStride32) + srcRect.X;
						UInt32 scaledX = 0;

						UInt32 di = 0; //index of the dest pixel
						for (int x=dstLeft; x<dstRight && x<dstStride16; x++)
						{
							if (x>=0)
							{
								uint pixel32 = *(uint*)((UInt32)(pSrc32Scaled + (scaledX >> 16)));
								if (pixel32 != m_uColorKey)
								{
									uint alpha = pixel32 >> 24;
									pDest16[di] = MakeAlpha32_16(alpha, pixel32, pDest16[di]);
								}
							}
							di ++;
							scaledX += scaleStepX; //Scalladot
						}
					}

					pDest16 += dstStride16;
					scaledY += scaleStepY; //Scalladot
				}
			}
		}
		/// <summary>
		/// Blends a solid color using its own alpha as the opacity. No clipping is applied, so
		/// dsrRect must fit inside the destination.
		/// </summary>
		public unsafe void Fill(Rectangle dsrRect, Color col)
		{
			int dstStride16 = m_dstStride/2;
			ushort *pDest16 = (ushort*)(void*)m_dstScan0;

			// The fill color is packed to 565 for drawing; the key compares against its 32-bit
			// value, as the copies do.
			uint pixel16 = (uint)((col.R & 0xF8)<<8 | (col.G & 0xFC)<<3 | col.B>>3);
			if (m_bColorKey && (uint)col.ToArgb() == m_uColorKey)
				return;

			uint alpha = col.A;
	
			int width = dsrRect.Width;
			int height = dsrRect.Height;
			pDest16 += dsrRect.X + dsrRect.Y*dstStride16;
			while (height-- > 0)
			{
				for (int i=0; i < width; i++)
				{
					pDest16[i] = MakeAlpha16_16(alpha, pixel16, pDest16[i]);
				}
				pDest16 += dstStride16;
			}
		}

		/// <summary>
		/// Samples the source pixel at (srcX, srcY) and splits it into A, R, G and B bytes before
		/// filling. The sample's alpha becomes the fill opacity, and the color-key test in Fill
		/// applies to it.
		/// </summary>
		public unsafe void Fill(Rectangle dsrRect, int srcX, int srcY)
		{
			int srcStride32 = m_srcStride/4;
			uint *pSrc32 = (uint*)(void*)m_srcScan0;

			pSrc32 += srcY * srcStride32;
			uint c32 = pSrc32[srcX];
			Color col = ColorEx.FromArgb((int)(c32>>24), ((int)c32>>16)&0xFF, ((int)c32>>8)&0xFF, (int)c32 & 0xFF);
			Fill(dsrRect, col);

		}
	}
}

/*
 * Builds and caches a shaded roller bitmap with a frame at top and bottom. Rows are drawn from
 * both edges toward the middle, their gray follows a circular curve, and they are dithered into
 * RGB565; a glass image may be copied into the centre. RollerBmp builds the bitmap on first read,
 * and SetBrushImage hands it to a UIBrush. Dispose drops it, so the next read builds it again. Off
 * Windows CE, pixels go into an unmanaged 16-bit buffer that CopyBuffer16 expands to 32-bit and
 * frees.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements.Themes
{
	internal class RollerBkgnd : UIRollerStyle
	{
		private int Height;
		private Bitmap m_rollerBmp;

		public RollerBkgnd(int h, UIRollerStyle style)
			: base(style)
		{
			Height = h <= 0 ? Constants.DPIScaleY(style.DefaultHeight) : h;
		}

		/// <summary>
		/// The given bitmap becomes the cached image, so RollerBmp returns it instead of building
		/// one, and Dispose disposes it.
		/// </summary>
		public RollerBkgnd(Bitmap rollerBkgnd)
			: base(0, 0xEF)
		{
			m_rollerBmp = rollerBkgnd;
			Height = rollerBkgnd.Height;
		}
		public void Dispose()
		{
			if (m_rollerBmp != null)
			{
				m_rollerBmp.Dispose();
				m_rollerBmp = null;
			}
		}

		/// <summary>
		/// Returns null and leaves the brush untouched when there is no bitmap; otherwise it resets
		/// the brush and fills it with the roller image.
		/// </summary>
		public Image SetBrushImage(UIBrush brs, bool bShareBitmap)
		{
			Bitmap b = this.RollerBmp;
			if (b != null)
			{
				int bw = b.Width;
				brs.ResetFill();
				brs.BackColor = Color.Black;
				brs.Image = b;
				brs.ImageLayout = ImageLayout.None;
				brs.SharedImage = bShareBitmap;
				brs.SetImageBrushPropertiesAsScaled(new ImageBrushProperties(bw / 2, 0, bw - 2 * Constants.DPIScaleX(5), 0));
			}
			return b;
		}

		public Bitmap RollerBmp
		{
			get
			{
				if (m_rollerBmp == null)
				{
					Bitmap glass = null;

					if (HasGlass)
						glass = UIThemeManager.ResourceImages.LoadImage(ResourceImagesName.RollerGlass);

					m_rollerBmp = CreateRollerBitmap16(Height, glass);
				}

				return m_rollerBmp;
			}
		}

		/// <summary>
		/// The width is fixed at 40 and the height undoes the vertical DPI scale: 96 pixels at
		/// scale 2 gives 48.
		/// </summary>
		public Size Size
		{
			get
			{
				return new Size(40, (int)(Height / Constants.Y_DPIScale));
			}
		}

		private Bitmap CreateRollerBitmap(int height, Bitmap glass)
		{
			return CreateRollerBitmap16(height, glass);
		}

		/// <summary>
		/// Indexed by the low three bits of row and column, so the pattern repeats every 8 by 8
		/// pixels.
		/// </summary>
		private static int[] ThresholdMatrix = new int[] {
			0,48,12,60,3,51,15,63,
			32,16,44,28,35,19,47,31,
			8,56,4,52,11,59,7,55,
			40,24,36,20,43,27,39,23,
			2,50,14,62,1,49,13,61,
			34,18,46,30,33,17,45,29,
			10,58,6,54,9,57,5,53,
			42,26,38,22,41,25,37,21 };

		/// <summary>
		/// Sets up the circular curve over h rows, mapping minGray..r1 onto
		/// StartGradientGray..EndGradientGray. Example: h = 10 gives r1 = 14, R2 = 196 and minGray
		/// = √96 ≈ 9.80.
		/// </summary>
		private int CalculareRollerR2(int h, out double cnst, out double minGray)
		{
			int r2 = h * h;
			int r1 = (int)Math.Sqrt(2 * r2);
			int R2 = r1 * r1;
			minGray = Math.Sqrt(R2 - r2);
			cnst = (EndGradientGray - StartGradientGray) / (r1 - minGray); 
			return R2;
		}

		private Bitmap CreateRollerBitmap16(int height, Bitmap glass)
		{
			int width = glass != null ? glass.Width : Constants.DPIScaleX(40);
			width = (width / 4) * 4; // force alignment to long (needed for write)

			// Off Windows CE, GDI+ can't lock 16-bit bitmaps: the roller is drawn into a 16-bit buffer
			// of its own and copied into a 32-bit bitmap at the end.
			bool native16 = Environment.OSVersion.Platform == PlatformID.WinCE;
			Bitmap rollerBmp = new Bitmap(width, height, native16 ? System.Drawing.Imaging.PixelFormat.Format16bppRgb565 : System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			unsafe
			{
				if (rollerBmp != null)
				{
					int w = rollerBmp.Width;
					int h = rollerBmp.Height;
					int dy = h / 2;
					System.Drawing.Imaging.BitmapData bmpData = native16 ? rollerBmp.LockBits(new Rectangle(0, 0, w, h),
						System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format16bppRgb565) : Buffer16(w, h);

					bool bApplyGlass = glass != null && w == glass.Width && h >= 2 * glass.Height;

					byte gray = StartGradientGray;
					int borderSize = Constants.DPIScaleX(1);
					if (bApplyGlass)
					{
						int glassHeight = glass.Height;
						dy -= glassHeight / 2 - 3 * borderSize;
					}

					// dy is the number of gradient rows drawn from each edge. Example: h = 100
					// without glass gives 49; with a 30-row glass and a 1-pixel border it gives 50
					// - (15 - 3) - 1 = 37.
					dy --;
					double dx, cnst, minGray;
					int R2 = CalculareRollerR2(dy, out cnst, out minGray);

					// The stride is counted in pixels and equals w because the width is a multiple
					// of 4, so writing one full row moves a pointer exactly one row. ptrTop and
					// ptrBot fill mirrored rows together.
					int stride = bmpData.Stride / 2;
					int w2 = w;
					ushort* ptrTop = (ushort*)bmpData.Scan0;
					ushort* ptrBot = ptrTop + (h - 1) * stride; 

					if (HFrameSize > 0)
					{
						int n2 = HFrameSize; 

						// Packs an 8-bit gray into RGB565 by keeping its top 5, 6 and 5 bits; gray
						// 128 gives 0x8410.
						ushort c1 = (ushort)(((HFrames & 0xf8) << 8) | ((HFrames & 0xfc) << 3) | (HFrames >> 3)); 
						while (n2-- > 0)
						{
							w2 = w;
							while (w2-- > 0)
								*ptrTop++ = *ptrBot++ = c1;

							// ptrBot moved forward one row while writing, so this steps it to the
							// row above.
							ptrBot -= 2 * stride;
						}
					}
				
					// Reserves the fixed edge pixels: frame plus edge shade take 3 pixels per side
					// at 1-pixel borders and 6 otherwise.
					w -= borderSize * 6;

					ushort fr = (ushort)(((VFrames & 0xf8) << 8) | ((VFrames & 0xfc) << 3) | (VFrames >> 3)); 
					int k;
					while (dy-- > 0)
					{
						ushort* ptr1 = ptrTop;
						ushort* ptr2 = ptrBot;

						ushort gX = gray < 32u ? (ushort)0 : (ushort)(gray - 32);
						gX = (ushort)(((gX & 0xf8) << 8) | ((gX & 0xfc) << 3) | (gX >> 3)); 
					
						if (borderSize == 1)
						{
							*ptr1++ = *ptr2++ = fr;

							*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = gX;

						}
						else
						{
							*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = fr;
							*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = gX;
							*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = gX;
						}

						w2 = w;

						unsafe
						{
							while (w2-- > 0)
							{
								// The table entry adds k>>3 to red and blue and k>>4 to green,
								// each minus 2, before truncation to 565. This dithers the gray;
								// the clamps keep each channel within 0..255.
								k = ((dy & 7) << 3) + (w2 & 7);
								k = ThresholdMatrix[k];

								int dz = gray + (k >> 3) - 2, dt = gray + (k >> 4) - 2;
								if (dz < 0)
									dz = 0;
								if (dz > 255)
									dz = 255;
								if (dt < 0)
									dt = 0;
								if (dt > 255)
									dt = 255;

								ushort t = (ushort)(((dz & 0xf8) << 8) | ((dt & 0xfc) << 3) | (dz >> 3));
								*ptr1++ = *ptr2++ = t;
							}

							if (borderSize == 1)
							{
								*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = gX;
								*ptr1 = *ptr2 = fr;
							}
							else
							{
								*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = gX;
								*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = gX;
								*ptr1++ = *ptr2++ = *ptr1++ = *ptr2++ = fr;
							}
						}

						ptrTop += stride;
						ptrBot -= stride;

						// Gives the next row's gray, which is (√(R2 − dy²) − minGray)·cnst +
						// StartGradientGray and reaches EndGradientGray as dy falls to 0.
						dx = Math.Sqrt(R2 - dy * dy) - minGray;
						gray = (byte)(dx * cnst + StartGradientGray);
					}

					if (bApplyGlass)
					{
						System.Drawing.Imaging.BitmapData glassData  = native16 ? glass.LockBits(
							new Rectangle(0, 0, glass.Width, glass.Height),
							System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format16bppRgb565) : GlassBuffer16(glass);

						ApplyGlass16(bmpData, rollerBmp.Width, rollerBmp.Height, glassData, glass.Width, glass.Height);

						if (native16)
							glass.UnlockBits(glassData);
						else
							System.Runtime.InteropServices.Marshal.FreeHGlobal(glassData.Scan0);
					}
					
					if (native16)
						rollerBmp.UnlockBits(bmpData);
					else
						CopyBuffer16(bmpData, rollerBmp);
				}
			}

			return rollerBmp;
		}

		/// <summary>
		/// Rows are padded to 4 bytes, so w = 41 gives stride 84. The caller must free Scan0 with
		/// FreeHGlobal.
		/// </summary>
		private static System.Drawing.Imaging.BitmapData Buffer16(int w, int h)
		{
			System.Drawing.Imaging.BitmapData data = new System.Drawing.Imaging.BitmapData();
			data.Width = w;
			data.Height = h;
			data.Stride = ((w * 2 + 3) / 4) * 4;
			data.PixelFormat = System.Drawing.Imaging.PixelFormat.Format16bppRgb565;
			data.Scan0 = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Stride * h);
			return data;
		}

		private static unsafe System.Drawing.Imaging.BitmapData GlassBuffer16(Bitmap glass)
		{
			System.Drawing.Imaging.BitmapData data = Buffer16(glass.Width, glass.Height);
			System.Drawing.Imaging.BitmapData g = glass.LockBits(new Rectangle(0, 0, glass.Width, glass.Height),
				System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			for (int y = 0; y < glass.Height; y++)
			{
				uint* s = (uint*)((byte*)g.Scan0 + y * g.Stride);
				ushort* t = (ushort*)((byte*)data.Scan0 + y * data.Stride);
				for (int x = 0; x < glass.Width; x++, s++)
					*t++ = (ushort)(((*s >> 8) & 0xf800) | ((*s >> 5) & 0x07e0) | ((*s >> 3) & 0x001f));
			}
			glass.UnlockBits(g);
			return data;
		}

		/// <summary>
		/// Expands RGB565 to opaque 32-bit with zeroed low bits (0x8410 becomes 0xFF808080), then
		/// frees src, so src must come from Buffer16.
		/// </summary>
		private static unsafe void CopyBuffer16(System.Drawing.Imaging.BitmapData src, Bitmap dst)
		{
			System.Drawing.Imaging.BitmapData d = dst.LockBits(new Rectangle(0, 0, src.Width, src.Height),
				System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			for (int y = 0; y < src.Height; y++)
			{
				ushort* s = (ushort*)((byte*)src.Scan0 + y * src.Stride);
				uint* t = (uint*)((byte*)d.Scan0 + y * d.Stride);
				for (int x = 0; x < src.Width; x++, s++)
					*t++ = 0xff000000u | (uint)((*s & 0xf800) << 8) | (uint)((*s & 0x07e0) << 5) | (uint)((*s & 0x001f) << 3);
			}
			dst.UnlockBits(d);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(src.Scan0);
		}

		/// <summary>
		/// Centres the glass vertically, one scaled pixel lower; a 30-row glass on 100 rows starts
		/// at row 35 plus that offset. The single run of copies needs equal strides, which the
		/// equal-width check gives.
		/// </summary>
		private void ApplyGlass16(System.Drawing.Imaging.BitmapData dstBD, int dstW, int dstH, System.Drawing.Imaging.BitmapData glassBD, int glassW, int glassH)
		{
			unsafe
			{
				uint* dstOrigin = (uint*)dstBD.Scan0;
				uint* srcOrigin = (uint*)glassBD.Scan0;

				int dstStrideUint = dstBD.Stride / 4; 
				int glassStrideUint = glassBD.Stride / 4; 

				int h;
				int voffs = (dstH - glassH) / 2; 

				dstOrigin += (voffs + Constants.DPIScaleY(1)) * dstStrideUint; 

				h = glassH * glassStrideUint;

				while (h-- > 0)
				{
					*dstOrigin++ = *srcOrigin++;
				}
			}
		}

	}

}

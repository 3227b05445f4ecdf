/*
 * Renders a roller background into a 16-bit RGB565 bitmap: a gray gradient that follows a circular
 * arc, mirrored about the middle row and ordered-dithered. It is framed by border rows and columns
 * and can be overlaid with a glass image in the middle. RollerBmp builds the bitmap on first use
 * from the inherited style settings and caches it until Dispose. SetBrushImage hands the cached
 * bitmap to a UIBrush.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Themes
{	
	class RollerBkgnd : UIRollerStyle
	{
        int Height;
		System.Drawing.Bitmap m_rollerBmp;

		public RollerBkgnd(int h, UIRollerStyle style) : base(style)
		{
            // A height of zero or less falls back to the style's DefaultHeight scaled for DPI.
            Height = h <= 0 ? Constants.DPIScaleY(style.DefaultHeight) : h;
		}
		
		/// <summary>
		/// Takes a ready bitmap and its height; RollerBmp then returns that bitmap as is, and
		/// Dispose disposes it.
		/// </summary>
		public RollerBkgnd(System.Drawing.Bitmap rollerBkgnd) : base(0, 239)
		{
			m_rollerBmp = rollerBkgnd;
			this.Height = rollerBkgnd.Height;
		}

		public void Dispose()
		{
			if (this.m_rollerBmp != null)
			{
				this.m_rollerBmp.Dispose();
				this.m_rollerBmp = null;
			}
		}


		public Image SetBrushImage(UIBrush brs, bool bShareBitmap)
		{
			System.Drawing.Bitmap rImage = RollerBmp;
			// With no bitmap, the brush is left untouched and null is returned.
			if(rImage != null)
			{
				int width = rImage.Width;
                brs.ResetFill();
				brs.BackColor = Color.Black;
				brs.Image = rImage;
				brs.ImageLayout = ImageLayout.None;
				brs.SharedImage = bShareBitmap;
                
                brs.SetImageBrushPropertiesAsScaled(new ImageBrushProperties(width / 2, 0, width - 2 * Constants.DPIScaleX(5), 0));
			}
			return rImage;
		}
		
		// new methods using a Bitmap rendering buffer
		public System.Drawing.Bitmap RollerBmp
        {
			get
			{
				if (m_rollerBmp == null)
				{
					System.Drawing.Bitmap rGlass = null;
					if (HasGlass)
                        rGlass = UIThemeManager.ResourceImages.LoadImage(ResourceImagesName.RollerGlass);
					m_rollerBmp = CreateRollerBitmap16(Height, rGlass);
				}
				return m_rollerBmp;
			}
		}

        public System.Drawing.Size Size
        {
            get
            {
                // Width is fixed at 40, and the height is converted back to unscaled units by
                // dividing by the vertical DPI scale.
                return new System.Drawing.Size(40, (int)((float)Height / Constants.Y_DPIScale));
            }
        }

		/// <summary>
		/// 8x8 ordered-dither thresholds from 0 to 63, indexed by row and column modulo 8.
		/// </summary>
		static int[] ThresholdMatrix = new int[] 
        {
             0,48,12,60, 3,51,15,63,
            32,16,44,28,35,19,47,31,
             8,56, 4,52,11,59, 7,55,
            40,24,36,20,43,27,39,23,
             2,50,14,62, 1,49,13,61,
            34,18,46,30,33,17,45,29,
            10,58, 6,54, 9,57, 5,53,
            42,26,38,22,41,25,37,21,
        };

		System.Drawing.Bitmap CreateRollerBitmap(int height, System.Drawing.Bitmap glass)
        {
            return CreateRollerBitmap16(height, glass);
        }

        /// <summary>
        /// Fits a circle to the half height h: r is the square root of 2h² rounded down, and
        /// minGray is the arc's distance at the outermost row. cnst then maps distances from 0 to r
        /// - minGray onto the gray range. For h 69 and grays 0 to 239, r is 97, minGray is about
        /// 68.2 and cnst is about 8.3.
        /// </summary>
        int CalculareRollerR2(int h, out double cnst, out double minGray)
        {
            int hh = h * h;
            int r = (int)Math.Sqrt(2 * hh);
            int r2 = r * r;
            minGray = Math.Sqrt(r2 - hh);
            cnst = 1.0 * (EndGradientGray - StartGradientGray) / (r - minGray);
            return r2;
        }

        unsafe System.Drawing.Bitmap CreateRollerBitmap16(int height, System.Drawing.Bitmap glass)
		{
            int w = glass != null ? glass.Width : Constants.DPIScaleX(40);
			// Rounding the width down to a multiple of four pixels keeps each 16-bit row free of
			// padding, which the pointer stepping below and the block copy of the glass rely on;
			// for example, 41 becomes 40.
			w = (w / 4) * 4;
            System.Drawing.Bitmap bm = new System.Drawing.Bitmap(w, height, 
                System.Drawing.Imaging.PixelFormat.Format16bppRgb565
                );
			if(bm != null)
			{						
				int width = bm.Width;
				int height2 = bm.Height;
				int half_height = height2 / 2;

                System.Drawing.Imaging.BitmapData bd = bm.LockBits(new Rectangle(0, 0, width, height2), 
						System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);

                // Glass is applied only when it is exactly as wide as the bitmap and the bitmap is
                // at least twice as tall as the glass.
                bool bHasGlass = glass!=null && width==glass.Width && height2 >= 2 * glass.Height;
                
                uint gray = this.StartGradientGray;

                int border_width = Constants.DPIScaleX(1);
                if (bHasGlass)
                {
                    int glassH = glass.Height;                                        
                    // Stops the gradient rows short of the middle band that the glass is copied
                    // over.
                    half_height -= glassH/2 - border_width*3; // overlapping glass and roller
                }
                half_height--;

                double cnst, minGray;
                int r2 = CalculareRollerR2(half_height, out cnst, out minGray);

				// Stride is counted in pixels. pTop walks down from the first row and pBot up from
				// the last, and each row pair gets the same values.
				int stride = bd.Stride / 2;
				
				int k = width;
				ushort * pTop = (ushort*)(void*)bd.Scan0;
				ushort * pBot = pTop + (height2 - 1) * stride;
                ushort val;

                if (HFrameSize > 0)
                {
                    int hb = HFrameSize;
                    // Packs an 8-bit gray into RGB565 by taking its top 5, 6 and 5 bits; 82
                    // becomes 0x528A.
                    val = (ushort)(((HFrames & 0xF8) << 8) | ((HFrames & 0xFC) << 3) | (HFrames >> 3));

                    while (hb-- > 0)
                    {
                        for (k = width; k-- > 0; )
                        {
                            *pTop++ = *pBot++ = val;
                        }

                        // Both pointers moved forward one row, so pBot goes back two rows to reach
                        // the row above.
                        pBot -= 2 * stride;
                    }
                }

                // Each side keeps border_width frame pixels and twice that many darker edge
                // pixels, 3 * border_width in all.
                width -= border_width * 6; 

                // set border
                val = (ushort)(((VFrames & 0xF8) << 8) | ((VFrames & 0xFC) << 3) | (VFrames >> 3));

				while (half_height-- > 0)
				{
                    ushort* pTopL = pTop, pBotL = pBot;

                    ushort valCol = gray < 32 ? (ushort)0 : (ushort)(gray - 32);
                    valCol = (ushort)(((valCol & 0xF8) << 8) | ((valCol & 0xFC) << 3) | (valCol >> 3));

                    if (border_width == 1)
                    {
                        *pTopL++ = *pBotL++ = val;

                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = valCol;
                    }
                    else
                    {
                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = val;

                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = valCol;
                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = valCol;
                    }

					for (k = width; k-- > 0; )
					{
                        int indB = ((half_height & 7) << 3) + (k & 7); //dithering index
                        int v = ThresholdMatrix[indB];
                        // Thresholds add -2 to 5 to red and blue, and -2 to 1 to the finer 6-bit
                        // green, before clamping to 0..255.
                        int x = (int)gray + (v >> 3) - 2;
                        int y = (int)gray + (v >> 4) - 2;

                        if (x < 0)
                            x = 0;
                        else if (x > 0xFF)
                            x = 0xFF;

                        if (y < 0)
                            y = 0;
                        else if (y > 0xFF)
                            y = 0xFF;

                        ushort val2 = (ushort)(((x & 0xF8) << 8) | ((y & 0xFC) << 3) | (x >> 3));

                        *pTopL++ = *pBotL++ = val2;
					}

                    if (border_width == 1)
                    {                        
                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = valCol;

                        *pTopL = *pBotL = val;
                    }
                    else
                    {
                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = valCol;
                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = valCol;
                        
                        *pTopL++ = *pBotL++ = *pTopL++ = *pBotL++ = val;
                    }

                    pTop += stride;
					pBot -= stride;

                    // Gray for the next row pair, one row nearer the middle, comes from the arc,
                    // and the distance grows toward the middle. With the numbers above, at
                    // half_height 68 dist is about 1.0 and gray about 8. The first pair uses
                    // StartGradientGray.
                    double dist = Math.Sqrt(r2 - (half_height * half_height)) - minGray;
                    gray = (byte)(dist * cnst + StartGradientGray);
				}

				if(bHasGlass)
				{
                    System.Drawing.Imaging.BitmapData bd2 = glass.LockBits(new Rectangle(0, 0, glass.Width, glass.Height), 
						System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);

                    ApplyGlass16(bd, bm.Width, bm.Height, bd2, glass.Width, glass.Height);

					glass.UnlockBits(bd2);
				}

				bm.UnlockBits(bd);			
			}
			return bm;
        }

        unsafe void ApplyGlass16(System.Drawing.Imaging.BitmapData dstBD, int dstW, int dstH, 
            System.Drawing.Imaging.BitmapData glassBD, int glassW, int glassH)
        {
            int dstStride = dstBD.Stride / 4;
            int glassStride = glassBD.Stride / 4;
            uint* pDst = (uint*)(void*)dstBD.Scan0;
            uint* pGlass = (uint*)(void*)glassBD.Scan0;
            // The glass is centred vertically and then moved down one DPI-scaled row.
            int row = (dstH - glassH)/2;
            int count;

            row += Constants.DPIScaleY(1);

            pDst += row * dstStride;

            // Copies glassH rows as one contiguous block of two-pixel words; this relies on the
            // equal widths checked earlier giving both bitmaps the same stride.
            count = glassH * glassStride;
            while (count-- > 0)
            {
                pDst[0] = pGlass[0];

                pDst++; pGlass++;
            }
        }
	}
}

/*
 * Keeps one shared, reference-counted cache of rounded-corner clip regions, corner template
 * bitmaps and antialiased triangle bitmaps, handed out as short indices. Callers get an index from
 * RegionAddRef, BitmapAddRef or TriangleAddRef, recheck it with the IsValid methods, read the item
 * through Get and release it with DelRef. Identical requests share one slot, because AddRef
 * compares the type and then Equal before storing a new entry. Each item builds its GDI objects on
 * first use and disposes them in Free when its count reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Internals
{
	/// <summary>
	/// Base of every cache entry. m_type is compared before Equal is called, so subclasses can cast
	/// the argument to their own type. A plain instance fills slot 0 and never matches anything.
	/// </summary>
	internal class BaseCaheItem
	{
		internal CacheItemType m_type;
		internal int m_refCount;

		public virtual void Free()
		{
			this.m_refCount = 0;
		}

		public virtual bool Equal(BaseCaheItem item)
		{
			return false;
		}
	}

	internal class RoundRegion : BaseCaheItem
	{
        private Region[] m_regions = null;		// created only when we need to round some corner
        protected int m_roundRadius;    

		public RoundRegion(int roundRadius)
		{
			m_type = CacheItemType.CornerRegion;
			this.m_roundRadius = roundRadius;
		}

		/// <summary>
		/// returns radius of rounded corner
		/// </summary>
		public int RoundRadius
		{
			get { return this.m_roundRadius; }
		}

		public override void Free()
		{
			if (m_regions != null)
			{
				for (int i = 0; i < 4; ++i)
				{
					if (m_regions[i] != null)
						m_regions[i].Dispose();
				}
				m_regions = null;
			}
		}

		/// <summary>
		/// Only the radius decides a match.
		/// </summary>
		public override bool Equal(BaseCaheItem item)
		{
			return this.m_roundRadius == ((RoundRegion)item).m_roundRadius;
		}

		/// <summary>
		/// Returns a new region covering r with each requested corner cut away by the radius
		/// template, or null for None. The template regions are built once and kept, while the
		/// returned region is not held by the cache.
		/// </summary>
		public Region Calculate(Rectangle r, RoundedCornerStyles corners)
		{
			if (corners != RoundedCornerStyles.None)
			{
                Region finalReg = new Region(r);
				if (m_regions == null)
				{
					this.m_regions = Renvaren.Drawing.CircleDraw.CalculateClipRegions(m_roundRadius);
				}
				if ((corners & RoundedCornerStyles.TopLeft) == RoundedCornerStyles.TopLeft)
					Calculate(finalReg, r.Left, r.Top, RegionQuadrant.BottomRight);
				if ((corners & RoundedCornerStyles.TopRight) == RoundedCornerStyles.TopRight)
					Calculate(finalReg, r.Right - m_roundRadius, r.Top, RegionQuadrant.BottomLeft);
				if ((corners & RoundedCornerStyles.BottomRight) == RoundedCornerStyles.BottomRight)
					Calculate(finalReg, r.Right - m_roundRadius, r.Bottom - m_roundRadius, RegionQuadrant.TopLeft);
				if ((corners & RoundedCornerStyles.BottomLeft) == RoundedCornerStyles.BottomLeft)
					Calculate(finalReg, r.Left, r.Bottom - m_roundRadius, RegionQuadrant.TopRight);
				return finalReg;
			}
			return null;
		}

		/// <summary>
		/// Moves the cached template to the corner, subtracts it, then moves it back so the
		/// template sits at the origin again for the next call.
		/// </summary>
		private void Calculate(Region finalRegion, int posX, int posY, RegionQuadrant quadrant)
		{
            Region reg = m_regions[(int)quadrant];
            reg.Translate(posX, posY);
            finalRegion.Exclude(reg);
            reg.Translate(-posX, -posY);
		}
	}
    
	internal class BitmapItem : BaseCaheItem
	{
		protected Bitmap m_bmp = null;
		protected Color m_backColor;

		/// <summary>
		/// size of diamond / triangle
		/// </summary>
		protected int m_size;

		public BitmapItem()
		{
			this.m_type = CacheItemType.Bitmap;
		}

		public BitmapItem(int width, Color backC)
		{
			this.m_size = width;
			this.m_backColor = backC;
			this.m_type = CacheItemType.Bitmap;
		}

		public BitmapItem(int width, Color backC, CacheItemType type)
		{
			this.m_size = width;
			this.m_backColor = backC;
			this.m_type = type;
		}

		public override void Free()
		{
			if (this.m_bmp != null)
			{
				m_bmp.Dispose();
				m_bmp = null;
			}
		}

		public override bool Equal(BaseCaheItem item)
		{
			// Zero-size items never match, so each one gets its own slot.
			return m_size > 0 && m_size == ((BitmapItem)item).m_size && m_backColor == ((BitmapItem)item).m_backColor;
		}

		public bool Equal(int size, Color backC)
		{
			return m_size > 0 && m_size == size && backC == m_backColor;
		}

		/// <summary>
		/// takes triangle bitmap
		/// </summary>
		public unsafe Bitmap TriangleBmp
		{
			get
			{
				// Built once, on first read, and only for a size above 1. A failed Create returns
				// null and caches nothing, so the next read tries again.
				if (m_bmp == null && this.m_size > 1)
				{
					uint backC = (uint)this.m_backColor.ToArgb();
					if (m_type == CacheItemType.TriangleLeft || m_type == CacheItemType.TriangleRight)
					{
						// horizontal half
						int w = this.m_size;
						int halfW = w / 2;
						m_bmp = BitmapEx.Create(halfW, w, PixelFormatEx.Format32bppArgb);
						if (m_bmp == null)
							return null;
						System.Drawing.Imaging.BitmapData bmpData = m_bmp.LockBits(new Rectangle(0, 0, halfW, w), System.Drawing.Imaging.ImageLockMode.WriteOnly, (System.Drawing.Imaging.PixelFormat)PixelFormatEx.Format32bppArgb);
						uint* pix = (uint*)bmpData.Scan0;
						int stride = bmpData.Stride / 4;

						// calculate line
						double deltaX = w / (2 * halfW);
						int dir = 1;
						if (this.m_type == CacheItemType.TriangleLeft)
						{
							// For TriangleLeft the columns are written from the right edge
							// leftwards, so the widest column sits at the right and the point
							// faces left. TriangleRight keeps the widest column at x 0.
							pix += halfW - 1;
							dir = -1;
						}

						for (int x = 0; x < halfW; ++x)
						{
							// Example with size 8: deltaX is 1, and column 2 gives posX 2.5,
							// fullPix 2 and alpha 128, so rows 0-1 are clear, row 2 is half-alpha,
							// rows 3-4 are filled, row 5 is half-alpha and rows 6-7 are clear.
							double posX = (x + 0.5) * deltaX;
							int fullPix = (int)posX;
							uint alpha = 255 - (uint)((posX % 1.0) * 255);

							uint* itemPix = pix + x * dir;
							int i = 0;
							for (; i < fullPix; ++i)
							{
								itemPix[i*stride] = 0;
							}
							// Edge pixels keep the fill color's RGB but take the coverage alpha,
							// and pixels outside the triangle are written as 0, fully transparent.
							uint last = ((alpha << 24) & 0xff000000) | (backC & 0xffffff);
							itemPix[i++ * stride] = last;
							for (; i < w - fullPix - 1; ++i)
							{
								itemPix[i*stride] = backC;
							}
							itemPix[i++ * stride] = last;
							for (; i < w; ++i)
							{
								itemPix[i*stride] = 0;
							}
						}
						m_bmp.UnlockBits(bmpData);
					}
					else
					{
						// vertical half
						int w = this.m_size;
						int h = w / 2;
						m_bmp = BitmapEx.Create(w, h, PixelFormatEx.Format32bppArgb);
						if (m_bmp == null)
							return null;
						System.Drawing.Imaging.BitmapData bmpData = m_bmp.LockBits(new Rectangle(0, 0, w, h), System.Drawing.Imaging.ImageLockMode.WriteOnly, (System.Drawing.Imaging.PixelFormat)PixelFormatEx.Format32bppArgb);
						uint* pix = (uint*)bmpData.Scan0;
						int stride = bmpData.Stride / 4;

						// calculate triangle
						double deltaX = w / (2 * h);
						// For TriangleUp the walk starts on the last row with a negative stride,
						// which puts the widest row at the bottom. Otherwise the widest row is at
						// the top.
						if (m_type == CacheItemType.TriangleUp)
						{
							pix += stride * (h - 1);
							stride *= -1;
						}

						for (int y = 0; y < h; ++y)
						{
							double posX = (y + 0.5) * deltaX;
							int fullPix = (int)posX;
							uint alpha = 255 - (uint)((posX % 1.0) * 255);

							uint* itemPix = pix;
							int i = 0;
							for (; i < fullPix; ++i)
							{
								itemPix[i] = 0;
							}
							uint last = ((alpha << 24) & 0xff000000) | (backC & 0xffffff);
							itemPix[i++] = last;
							for (; i < w - fullPix - 1; ++i)
							{
								itemPix[i] = backC;
							}
							itemPix[i++] = last;
							for (; i < w; ++i)
							{
								itemPix[i] = 0;
							}
							pix += stride;
						}
						m_bmp.UnlockBits(bmpData);
					}
				}
				return m_bmp;
			}
		}
	}
    
	internal class CornerBitmapItem : BitmapItem
	{
		private Color m_borderColor;
		private int m_borderWidth;

		/// <summary>
		/// radius of rounded corner
		/// </summary>
		protected int m_roundRadius;

		public CornerBitmapItem(int roundRadius, int borderW, Color borderC, Color backC)
		{
			m_type = CacheItemType.CornerBitmap;

			this.m_borderColor = borderC;
			this.m_backColor = backC;
			this.m_borderWidth = borderW > roundRadius ? roundRadius : borderW; //border can't be bigger than radius
			this.m_roundRadius = roundRadius;
		}
		
		/// <summary>
		/// returns radius of rounded corner
		/// </summary>
		public int RoundRadius
		{
			get { return this.m_roundRadius;}
		}

		/// <summary>
		/// A set m_size or a non-corner item is rejected. Border widths that differ still match
		/// when the other border is at least the radius, since both are clamped to it.
		/// </summary>
		public override bool Equal(BaseCaheItem item)
		{
			if (m_size > 0 || !(item is CornerBitmapItem)) return false;

			if (this.m_roundRadius != ((CornerBitmapItem)item).m_roundRadius)
				return false;
			if (this.m_borderWidth != ((CornerBitmapItem)item).m_borderWidth && m_roundRadius > ((CornerBitmapItem)item).m_borderWidth)
				return false;
			if (this.m_borderColor != ((CornerBitmapItem)item).m_borderColor)
				return false;
			return this.m_backColor == ((CornerBitmapItem)item).m_backColor;
		}

		/// <summary>
		/// The same rule applies to a request: radius 4 stores border 4, and a request with border
		/// 6 passes because 6 is not below 4.
		/// </summary>
		public bool Equal(int roundRadius, int borderW, Color borderC, Color backC)
		{
			if (this.m_roundRadius != roundRadius)
				return false;
			if (borderW != this.m_borderWidth && borderW < this.m_roundRadius)
				return false;
			if (borderC != this.m_borderColor)
				return false;
			return backC == this.m_backColor;
		}

		/// <summary>
		/// takes round bitmap
		/// </summary>
		public Bitmap CornerBmp
		{
			get
			{
				if (m_bmp == null)
				{
					// Drawn once by CircleDraw on first read and kept until Free.
					m_bmp = CircleDraw.CreateCornerTemplateBmp(m_roundRadius, m_backColor, m_borderColor, m_borderWidth);
				}
				return m_bmp;
			}
		}
	}
    
	internal class RoundCornerCache : List<BaseCaheItem>, IDisposable
	{
		/// <summary>
		/// One shared cache used by all the static methods. Slot 0 holds a placeholder, so index 0
		/// can mean no item.
		/// </summary>
		static internal RoundCornerCache m_cache = new RoundCornerCache();

		public RoundCornerCache()
		{
			this.Add(new BaseCaheItem());
		}

		/// <summary>
		/// Frees and nulls every entry, including the placeholder, without removing any slots.
		/// </summary>
		public void Dispose()
		{
			for (int i = 0; i < Count; ++i)
			{
				BaseCaheItem item = this[i];
				if (item != null)
				{
					item.Free();
					this[i] = null;
				}
			}
		}
		
        public static Region CreateRoundClipRegion(Rectangle rect, Rectangle clip, ref short regionID, int borderThickness, int R, RoundedCornerStyles style)
        {
            // Returns null when R is 0 or less, or when the border is thick enough. For R 10,
            // sqrt(50) - 0.5 truncates to 6, so a region is made only for a border thinner than 4.
            if (R <= 0 || R - (int)(Math.Sqrt((R * R) / 2.0) - 0.5) > borderThickness)
            {
                if (R > 0)
                {
                    // Pulls in by R each side that touches a rounded corner. With only TopLeft,
                    // left and top move while right and bottom stay.
                    int left = rect.Left;
                    int top = rect.Top;
                    int right = rect.Right;
                    int bottom = rect.Bottom;

                    if ((style & (RoundedCornerStyles.TopLeft | RoundedCornerStyles.BottomLeft)) != RoundedCornerStyles.None)
                        left += R;
                    if ((style & (RoundedCornerStyles.TopRight | RoundedCornerStyles.BottomRight)) != RoundedCornerStyles.None)
                        right -= R;
                    if ((style & (RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight)) != RoundedCornerStyles.None)
                        top += R;
                    if ((style & (RoundedCornerStyles.BottomLeft | RoundedCornerStyles.BottomRight)) != RoundedCornerStyles.None)
                        bottom -= R;

                    if (clip.Left < left || clip.Right > right || clip.Top < top || clip.Bottom > right)
                    {
                        // Insets the rectangle by one less than the border and shrinks the radius
                        // by the same amount. Border 3 with R 10 insets by 2 and uses radius 8.
                        if (borderThickness > 0)
                        {
                            --borderThickness;
                            rect.Inflate(-borderThickness, -borderThickness);
                        }
                        R -= borderThickness;

                        // regionID is the caller's handle. It is kept if it still names a region
                        // of this radius; otherwise it is released and replaced.
                        if (regionID == 0)
                        {
                            regionID = RegionAddRef(R);
                        }
                        else if (!IsValidRegion(regionID, R))
                        {
                            DelRef(ref regionID);
                            regionID = RegionAddRef(R);
                        }
                        if (regionID > 0)
                        {
                            RoundRegion reg = (RoundRegion)Get(regionID);
                            Region finalReg = reg.Calculate(rect, style);

                            // The result is limited to the clip, and a new region is built on
                            // every call.
                            if (finalReg != null)
                                finalReg.Intersect(clip);

                            return finalReg;
                        }
                    }
                }
            }
            return null;
        }
	
		public static short RegionAddRef(int round)
		{
			return m_cache.AddRef(new RoundRegion(round));
		}

		public static short AddRef(short iIndex)
		{
			// Accepts slot 0 too, so a zero handle raises the placeholder's count.
			if (iIndex >= 0 && iIndex < m_cache.Count)
			{
				m_cache[iIndex].m_refCount++;
				return iIndex;
			}
			return 0; 
		}
		
		public static short TriangleAddRef(int width, Color backColor, CacheItemType type)
		{
			return m_cache.AddRef(new BitmapItem(width, backColor, type));
		}

		public static short BitmapAddRef(int round, int thickness, Color border, Color backColor)
		{
			return m_cache.AddRef(new CornerBitmapItem(round, thickness, border, backColor));
		}

		public static BaseCaheItem Get(short index)
		{
			// Indexes the list directly. The index must name a live slot, because a released slot
			// may be null or gone.
			return m_cache[index];
		}

		public static void DelRef(ref short index)
		{
			// Index 0 and out-of-range handles are ignored, but the caller's variable is always
			// reset to 0.
			if (index > 0 && index < m_cache.Count)
			{
				BaseCaheItem reg = m_cache[(int)index];
				if (reg != null)
				{
					reg.m_refCount--;

					if (reg.m_refCount <= 0)
					{
						reg.Free();
						m_cache[(int)index] = null;
						// Trailing empty slots are removed, stopping above slot 0. For example,
						// placeholder, A, null, B becomes placeholder, A when B is released.
						for (int i = m_cache.Count - 1; i > 0 && m_cache[i] == null; --i)
						{
							m_cache.RemoveAt(i);
						}
					}
				}
			}
			index = 0;
		}
		
		private short AddRef(BaseCaheItem item)
		{
			int nullInd = -1;
			// The search starts at 1 to skip the placeholder. A match takes the existing entry and
			// drops the new item, which has not built any GDI objects yet.
			for (int i = 1; i < Count; i++)
			{
				BaseCaheItem ci = this[i];
				if (ci != null)
				{
					if (ci.m_type == item.m_type && ci.Equal(item))
					{
						ci.m_refCount++;
						return (short)i;
					}
				}
				else if (nullInd < 0)
					nullInd = i;
			}

			item.m_refCount = 1;
			// Without a match, the new item starts at count 1 and fills the first empty slot or is
			// appended.
			if (nullInd < 0)
			{
				Add(item);
				return (short)(Count - 1);
			}
			this[nullInd] = item;
			return (short)nullInd;
		}

		public static bool IsValidRegion(short iIndex, int round)
		{
			// Region handles must be above 0, while the bitmap and triangle checks below also
			// accept 0.
			if (iIndex > 0 && iIndex < m_cache.Count)
			{
				BaseCaheItem item = m_cache[iIndex];
				return item != null && item.m_type == CacheItemType.CornerRegion && ((RoundRegion)item).RoundRadius == round;
			}
			return false;
		}

		public static bool IsValidBitmap(short iIndex, int round, int thickness, Color border, Color bkgColor)
		{
			if (iIndex >= 0 && iIndex < m_cache.Count)
			{
				BaseCaheItem item = m_cache[iIndex];
				return item != null && item.m_type == CacheItemType.CornerBitmap && ((CornerBitmapItem)item).Equal(round, thickness, border, bkgColor);
			}
			return false;
		}

		public static bool IsValidTriangle(short iIndex, int width, Color bkgColor, CacheItemType type)
		{
			if (iIndex >= 0 && iIndex < m_cache.Count)
			{
				BaseCaheItem item = m_cache[iIndex];
				return item != null && item.m_type == type && ((BitmapItem)item).Equal(width, bkgColor);
			}
			return false;
		}
	}
}

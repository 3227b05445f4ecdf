/*
 * Describes one rounded corner by radius and style, and gets its bitmap and clip region from
 * RoundCornerCache, keeping the cache IDs in m_regionID and m_bitmapID; Free releases whichever
 * IDs are above zero.
 */
using System.Drawing;
using Renvaren.UIElements.Internals;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    internal class RoundCorner
	{
		public short m_radius;
		public short m_regionID;
		public short m_bitmapID;
		public RoundedCornerStyles m_style = RoundedCornerStyles.All;

		public RoundCorner () {}
		public RoundCorner (short radius,RoundedCornerStyles style) 
		{
			m_radius=radius;
			m_style=style;
		}
		public void Free () 
		{
			if (m_regionID>0)
				RoundCornerCache.DelRef (ref m_regionID);
			if (m_bitmapID>0)
                RoundCornerCache.DelRef(ref m_bitmapID);
		}

		public static bool Equals (RoundCorner r1,RoundCorner r2) 
		{
			// Two non-null corners match on style and radius alone; two nulls match, one null does
			// not.
			if (r1 != null && r2 != null) 
			{
				if (r1.m_style==r2.m_style && r1.m_radius==r2.m_radius) return true;
			}
			else 
				if (r1 == r2) return true;
			return false;
		}

        public Bitmap CornerBitmap(Color backColor, Color borderColor, ref int borderThickness)
        {
            int r = m_radius;
            // A transparent border shrinks the drawn radius by the border width and sets the
            // caller's thickness to zero: radius 5 with thickness 2 gives 3, and radius 2 gives
            // null.
            if (borderColor.A == 0)    // border is transparent so we don"t need it
            {
                r -= borderThickness;
                borderThickness = 0;
                if (r <= 0) return null;
            }
            // The held bitmap is kept only while it still fits these inputs; otherwise its
            // reference is released and replaced.
            if (m_bitmapID == 0)
                m_bitmapID = RoundCornerCache.BitmapAddRef(r, borderThickness, borderColor, backColor);
            else if (!RoundCornerCache.IsValidBitmap(m_bitmapID, r, borderThickness, borderColor, backColor))
            {
                RoundCornerCache.DelRef(ref m_bitmapID);
                m_bitmapID = RoundCornerCache.BitmapAddRef(r, borderThickness, borderColor, backColor);
            }
            return ((CornerBitmapItem)RoundCornerCache.Get(m_bitmapID)).CornerBmp;
        }

		public Region CornerRegion(Rectangle rect,Rectangle clip,int borderThickness)
		{
			return RoundCornerCache.CreateRoundClipRegion(rect,clip,ref m_regionID,borderThickness,m_radius,m_style);			
		}
	}
}

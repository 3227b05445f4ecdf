/*
 * Pairs a GDI+ clip Region with its integer bounding rectangle. Constructors and IntersectClip
 * overloads that take a Graphics recompute the rectangle from the region's bounds, truncating each
 * float, so bounds of (10.7, 5.2, 30.9, 0.6) become (10, 5, 30, 0), which EmptyClip reports as
 * empty.
 */
using System.Drawing;

namespace Renvaren.UIElements 
{	
	#region UIClip
	internal struct UIClip
	{
		public Rectangle Rectangle;
		public Region Region;

        public UIClip(Region reg)
        {
            this.Rectangle = Rectangle.Empty;
            this.Region = reg;
        }

        public UIClip(UIPaintEventArgs e, Region reg)
		{
            // The passed region is intersected in place, so the caller's Region object is changed
            // and becomes this clip's Region.
            reg.Intersect(e.Clip.Region);
            RectangleF r = reg.GetBounds(e.Graphics);
            this.Rectangle = new Rectangle((int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
            this.Region = reg;
        }

        public UIClip(UIPaintEventArgs e, Rectangle reg)
		{
            this.Region = new Region(reg);
            this.Region.Intersect(e.Clip.Region);
			RectangleF r = Region.GetBounds(e.Graphics);
            this.Rectangle = new Rectangle((int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
		}

        public UIClip(Rectangle r)
		{
			this.Rectangle = r;
			this.Region = new Region(r);
		}

        public UIClip(Region reg, Rectangle r)
		{
			this.Rectangle = r;
			this.Region = reg;
		}

        /// <summary>
        /// Region is a reference, so copies of this struct share it and see the narrowed region,
        /// but only the copy this is called on gets the updated Rectangle.
        /// </summary>
        internal void IntersectClip(System.Drawing.Graphics gx, Rectangle r)
        {
            Region.Intersect(r);
            RectangleF rx = Region.GetBounds(gx);
            Rectangle = new Rectangle((int)rx.Left, (int)rx.Top, (int)rx.Width, (int)rx.Height);
        }

        internal void IntersectClip(System.Drawing.Graphics gx, Region reg)
        {
            Region.Intersect(reg);
            RectangleF rx = Region.GetBounds(gx);
            Rectangle = new Rectangle((int)rx.Left, (int)rx.Top, (int)rx.Width, (int)rx.Height);
        }

        internal bool EmptyClip { get { return Rectangle.Width <= 0 || Rectangle.Height <= 0; } }

        public static readonly UIClip Empty = new UIClip(null);
		
		
	}
	#endregion
}

/*
 * Extends the Windows Forms paint arguments with a UIClip kept in step with the Graphics clip, a
 * second Graphics for flushing output, and an optional virtual bitmap. Because Graphics.Clip hands
 * out and takes copies of regions, each method that changes Clip.Region writes it back to
 * Graphics.Clip afterwards. Dispose resets the Graphics clip and releases only the clip region.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements
{	
    public class UIPaintEventArgs : System.Windows.Forms.PaintEventArgs, IDisposable
	{
		#region Implementation

		private Renvaren.Drawing.VirtualBitmap m_virtualBuffer;
        internal System.Drawing.Graphics OutGraphics;
        internal int RoundClipCounter;

        internal static UIPaintEventArgs Create(System.Drawing.Graphics graphics, 
            System.Drawing.Graphics flushOutput)
        {
            // Starts from the Graphics' current clip; the Clip getter returns a new Region, which
            // the new args then own and dispose.
            UIClip clip= UIClip.Empty;
            RectangleF r = RectangleF.Empty;
            clip.Region = graphics.Clip;
            r = clip.Region.GetBounds(graphics);
            clip.Rectangle = new Rectangle((int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
            UIPaintEventArgs popaint2 = new UIPaintEventArgs(graphics, flushOutput, clip);
            return popaint2;
        }
        internal static UIPaintEventArgs Create(System.Drawing.Graphics graphics, System.Drawing.Rectangle clip, System.Drawing.Graphics flushOutput)
        {
            // The rectangle narrows the Graphics clip before Create reads it, then the args' own
            // region is intersected again and written back, so both clips end at their common
            // area.
            graphics.IntersectClip(clip);
            UIPaintEventArgs pe = Create(graphics, flushOutput);
            pe.Clip.Region.Intersect(clip);
            RectangleF r = pe.Clip.Region.GetBounds(graphics);
            pe.Clip.Rectangle = new Rectangle((int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
            graphics.Clip = pe.Clip.Region;
            return pe;
        }
		
        internal UIClip Clip = UIClip.Empty;
        internal Point ScrollPosition = Point.Empty;

        public UIPaintEventArgs(System.Drawing.Graphics graphics, 
            System.Drawing.Graphics flushOutput, Rectangle clipRectangle)
            : base(graphics, clipRectangle)
        {
            // VirtualBuffer stays null unless the shared registry holds a VirtualBackBuffer under
            // this key.
            object backbuffer = Renvaren.Drawing.VirtualBackBufferManager.BackBuffers["BackBuffer"];

            this.OutGraphics = flushOutput;
            if (backbuffer != null && backbuffer is Renvaren.Drawing.VirtualBackBuffer)
                m_virtualBuffer = ((Renvaren.Drawing.VirtualBackBuffer)backbuffer).GetImage(graphics);

            this.Clip = new UIClip(new Region(clipRectangle), clipRectangle);
            graphics.Clip = Clip.Region;
        }

        internal UIPaintEventArgs(System.Drawing.Graphics graphics, 
            System.Drawing.Graphics flushOutput, UIClip clip)
            : base(graphics, clip.Rectangle)
        {
            object backbuffer = Renvaren.Drawing.VirtualBackBufferManager.BackBuffers["BackBuffer"];

            this.OutGraphics = flushOutput;
            if (backbuffer != null && backbuffer is Renvaren.Drawing.VirtualBackBuffer)
                m_virtualBuffer = ((Renvaren.Drawing.VirtualBackBuffer)backbuffer).GetImage(graphics);

            this.Clip = clip;
            graphics.Clip = Clip.Region;
        }
        internal void SetClip(UIClip clip)
        {
            Clip = clip; 
            base.Graphics.Clip = Clip.Region;
        }

        internal UIClip SetClip(Region reg)
        {
            // The UIClip constructor intersects reg in place with the current Clip.Region before
            // Clip is replaced, so the result is narrowed to the old clip.
            Clip = new UIClip(this, reg);
            base.Graphics.Clip = Clip.Region;
            return Clip;
        }

        internal void IntersectClip(Region reg)
        {
            if(reg != null)
            {
                // Clip is a field, so this mutates the stored struct; a null region leaves the
                // clip unchanged.
                Clip.IntersectClip(Graphics, reg);
                Graphics.Clip = Clip.Region;
            }
        }
		
		internal void IntersectClip(Rectangle r)
		{
			Clip.IntersectClip(Graphics, r);
			Graphics.Clip = Clip.Region;
		}

		#endregion

		#region IDisposable overrides
		
		public void Dispose()
		{
            Graphics.ResetClip();
			if(Clip.Region != null)
			{
				Clip.Region.Dispose();
                Clip.Region = null; 
			}
		}

        public Renvaren.Drawing.VirtualBitmap VirtualBuffer
        {
            get { return m_virtualBuffer; }
        }

		#endregion
	}
}

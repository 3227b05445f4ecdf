/*
 * UIClip pairs a clip Region with an integer bounding rectangle, and its constructors and
 * IntersectClip methods recompute that rectangle from Region.GetBounds so the two stay in step.
 * UIPaintEventArgs holds one UIClip and writes its Region to Graphics.Clip on every clip change,
 * so drawing and the stored bounds agree. It also keeps the unbuffered output graphics and, when
 * the "BackBuffer" back buffer exists, that buffer's image. Dispose resets the Graphics clip and
 * disposes the clip Region.
 */
using System;
using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Clipping region and its bounding rectangle used while painting.
	/// </summary>
	internal struct UIClip
	{
		public Rectangle Rectangle;
		public Region Region;
		/// <summary>
		/// Empty has a null Region, so a Region must be assigned before its IntersectClip methods
		/// are used.
		/// </summary>
		public static readonly UIClip Empty=new UIClip(null);

		public UIClip(Region reg)
		{
			Rectangle=Rectangle.Empty;
			Region=reg;
		}

		public UIClip(UIPaintEventArgs e,Region reg)
		{
			// The passed region is intersected in place and then held by the clip.
			reg.Intersect(e.Clip.Region);

			RectangleF rect=reg.GetBounds(e.Graphics);
			// The casts truncate, so bounds of (1.5, 2.7, 10.9, 4.2) become a rectangle of (1, 2,
			// 10, 4).
			Rectangle=new Rectangle((int)rect.Left,(int)rect.Top,(int)rect.Width,(int)rect.Height);
			Region=reg;
		}

		public UIClip(UIPaintEventArgs e,Rectangle reg)
		{
			Region=new Region(reg);
			Region.Intersect(e.Clip.Region);

			RectangleF rect=Region.GetBounds(e.Graphics);
			Rectangle=new Rectangle((int)rect.Left,(int)rect.Top,(int)rect.Width,(int)rect.Height);
		}

		public UIClip(Rectangle r)
		{
			Rectangle=r;
			Region=new Region(r);
		}

		public UIClip(Region reg,Rectangle r)
		{
			Rectangle=r;
			Region=reg;
		}

		internal void IntersectClip(Graphics gx,Rectangle r)
		{
			Region.Intersect(r);
			RectangleF rect=Region.GetBounds(gx);
			Rectangle=new Rectangle((int)rect.Left,(int)rect.Top,(int)rect.Width,(int)rect.Height);
		}

		internal void IntersectClip(Graphics gx,Region reg)
		{
			Region.Intersect(reg);
			RectangleF rect=Region.GetBounds(gx);
			Rectangle=new Rectangle((int)rect.Left,(int)rect.Top,(int)rect.Width,(int)rect.Height);
		}

		internal bool EmptyClip
		{
			// True when the width or height is zero or negative, for example after intersecting
			// with an area that does not overlap.
			get { return Rectangle.Width<=0 || Rectangle.Height<=0; }
		}
	}

	public class UIPaintEventArgs:System.Windows.Forms.PaintEventArgs, IDisposable
	{
		internal static UIPaintEventArgs Create(Graphics graphics,Graphics flushOutput)
		{
			UIClip clip=UIClip.Empty;
			RectangleF bounds=RectangleF.Empty;

			clip.Region=graphics.Clip;
			bounds=clip.Region.GetBounds(graphics);
			clip.Rectangle=new Rectangle((int)bounds.Left,(int)bounds.Top,(int)bounds.Width,(int)bounds.Height);
			return new UIPaintEventArgs(graphics,flushOutput,clip);
		}

		internal static UIPaintEventArgs Create(Graphics graphics,Rectangle clip,Graphics flushOutput)
		{
			// The rectangle is intersected with the Graphics clip and again with the new
			// Clip.Region, the bounds are recomputed, and the region is written back so Graphics
			// and Clip match.
			graphics.IntersectClip(clip);
			UIPaintEventArgs e=Create(graphics,flushOutput);
			e.Clip.Region.Intersect(clip);
			RectangleF bounds=e.Clip.Region.GetBounds(graphics);
			e.Clip.Rectangle=new Rectangle((int)bounds.Left,(int)bounds.Top,(int)bounds.Width,(int)bounds.Height);
			graphics.Clip=e.Clip.Region;
			return e;
		}

		private VirtualBitmap m_virtualBuffer;
		//graphics without buffering
		internal Graphics OutGraphics;

		internal UIClip Clip=UIClip.Empty;
		internal int RoundClipCounter;
		internal Point ScrollPosition=Point.Empty;

		public UIPaintEventArgs(Graphics graphics,Graphics flushOutput,Rectangle clipRectangle):base(graphics,clipRectangle)
		{
			object buf=VirtualBackBufferManager.BackBuffers["BackBuffer"];
			this.OutGraphics=flushOutput;

			if(buf!=null && buf is VirtualBackBuffer)
			{
				m_virtualBuffer=((VirtualBackBuffer)buf).GetImage(graphics);
			}

			// The clip comes from the rectangle alone and replaces any clip the graphics already
			// had.
			Clip=new UIClip(new Region(clipRectangle),clipRectangle);
			graphics.Clip=Clip.Region;
		}

		internal UIPaintEventArgs(Graphics graphics,Graphics flushOutput,UIClip clip):base(graphics,clip.Rectangle)
		{
			object buf=VirtualBackBufferManager.BackBuffers["BackBuffer"];
			this.OutGraphics=flushOutput;

			if(buf!=null && buf is VirtualBackBuffer)
			{
				m_virtualBuffer=((VirtualBackBuffer)buf).GetImage(graphics);
			}

			Clip=clip;
			graphics.Clip=Clip.Region;
		}

		internal void SetClip(UIClip clip)
		{
			Clip=clip;
			Graphics.Clip=Clip.Region;
		}

		internal UIClip SetClip(Region reg)
		{
			Clip=new UIClip(this,reg);
			Graphics.Clip=Clip.Region;
			return Clip;
		}

		internal void IntersectClip(Region reg)
		{
			// A null region leaves the clip unchanged.
			if(reg!=null)
			{
				Clip.IntersectClip(Graphics,reg);
				Graphics.Clip=Clip.Region;
			}
		}

		internal void IntersectClip(Rectangle r)
		{
			Clip.IntersectClip(Graphics,r);
			Graphics.Clip=Clip.Region;
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Clearing Region after disposing it makes a second Dispose skip the region.
			Graphics.ResetClip();
			if(Clip.Region!=null)
			{
				Clip.Region.Dispose();
				Clip.Region=null;
			}
		}
		#endregion

		#region EBitmap Information Functions
		/// <summary>
		/// Gets the back buffer image for the painted graphics, or null when no back buffer is available.
		/// </summary>
		public VirtualBitmap VirtualBuffer
		{
			get { return m_virtualBuffer; }
		}

		#endregion
	}
}

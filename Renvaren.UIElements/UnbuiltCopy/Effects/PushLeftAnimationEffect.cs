/*
 * Push effects move the old content out of the area by scrolling the screen and paint the newly
 * exposed band from the destination bitmap, so each step draws only the change. PrepareScene turns
 * a rising percentage into a pixel offset along the axis given by GetSize. OnPrepareScene,
 * overridden for each direction, then scrolls by the difference from the previous offset. OnInit
 * must succeed first; it keeps dst and the Graphics, while src is only checked.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Internals;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Effects
{
	class PushLeftAnimationEffect : IAnimationEffect
	{
		// members
		protected VirtualBitmap		m_dst;
		protected Graphics			m_graphics;
		protected Rectangle			m_animationArea;
		/// <summary>
		/// m_curPos and m_oldPos are pixel offsets along the moving axis for this step and for the
		/// last drawn step.
		/// </summary>
		protected int				m_perc, m_curPos, m_oldPos;
	
		//methods
		public PushLeftAnimationEffect()
		{
		}

		#region IAnimationEffect Members

		public bool OnInit(System.Drawing.Graphics g, Rectangle rect, VirtualBitmap src, VirtualBitmap dst)
		{
			if (src == null || dst == null || src.Width == 0 || dst.Width == 0)
				return false;

			int width = rect.Width;
			int height = rect.Height;
			if (src.Width < width || dst.Width < width || src.Height < height || dst.Height < height
				|| src.PixelFormat != dst.PixelFormat)
				return false;

			this.m_curPos = this.m_oldPos = 0;
			this.m_perc = 0;
			this.m_dst = dst;
			this.m_graphics = g;
			this.m_animationArea = rect;

			return true;
		}
		protected virtual int GetSize()
		{
			return m_animationArea.Width;
		}

		public bool PrepareScene(int perc)
		{
			if(perc - m_perc > 0)
			{
				this.m_perc = perc;
				// For example, a width of 200 at 33 percent gives an offset of 66.
				this.m_curPos = GetSize() * m_perc / 100;
					
				// When the percentage rose but the pixel offset did not, nothing is drawn and
				// false is returned, though m_perc already holds the new value.
				if(this.m_curPos == this.m_oldPos)
					return false;

				//////////////////////////////////
				// scroll
				OnPrepareScene();
				//////////////////////////////////

				this.m_oldPos = this.m_curPos;

				return true;
			}
			if(m_perc >= 100)
				return false;
			return true;
		}

		protected virtual void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			// ScrollDC shifts the area left by the step and reports the exposed band in rect. That
			// band is filled from dst starting at column m_oldPos, the part of dst not yet shown.
			if(ScrollDCApi.ScrollDC(this.m_graphics, -(this.m_curPos - this.m_oldPos), 0, this.m_animationArea, this.m_animationArea, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(this.m_oldPos, 0, rect.Width, m_animationArea.Height));
		}
		#endregion
	}

	class PushRightAnimationEffect : PushLeftAnimationEffect
	{
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			if(ScrollDCApi.ScrollDC(this.m_graphics, this.m_curPos - this.m_oldPos, 0, this.m_animationArea, this.m_animationArea, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(m_animationArea.Width - this.m_curPos, 0, rect.Width, m_animationArea.Height));
		}
	}

	class PushDownAnimationEffect : PushLeftAnimationEffect
	{
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			if(ScrollDCApi.ScrollDC(this.m_graphics, 0, this.m_curPos - this.m_oldPos, this.m_animationArea, this.m_animationArea, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(0, m_animationArea.Height - this.m_curPos, m_animationArea.Width, rect.Height));
		}
	}
	
	class PushUpAnimationEffect : PushLeftAnimationEffect
	{
		protected override int GetSize()
		{
			return m_animationArea.Height;
	
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			if(ScrollDCApi.ScrollDC(this.m_graphics, 0, -(this.m_curPos - this.m_oldPos), this.m_animationArea, this.m_animationArea, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(0, this.m_oldPos, m_animationArea.Width, rect.Height));
		}
	}
}

/*
 * Cross-fades from one bitmap to another over a rectangle by blending both into the back buffer of
 * the target graphics. OnInit must succeed before PrepareScene is used, because it stores the
 * bitmaps and the back buffer. PrepareScene redraws only when the percentage rises.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Effects
{
	class AlphaBlendAnimationEffect : IAnimationEffect
	{
		protected VirtualBitmap m_src;
		protected VirtualBitmap m_dst;
		protected VirtualBitmap m_out;
		protected Rectangle m_animationArea;
		protected int			m_perc;

		#region Constructors
		public AlphaBlendAnimationEffect()
		{
		}
		#endregion //Constructors

		#region IAnimationEffect Members
		public bool OnInit(System.Drawing.Graphics g, Rectangle rect, VirtualBitmap src, VirtualBitmap dst)
		{
			if(src == null || dst == null || src.Width == 0 || dst.Width == 0)
				return false;

			int width = rect.Width;
			int height = rect.Height;
			if(src.Width < width || dst.Width < width || src.Height < height || dst.Height < height 
				|| src.PixelFormat != dst.PixelFormat)
				return false;

			m_perc = 0;
			
			m_src = src;
			m_dst = dst;
			m_out = GraphicsEx.GetVirtualBackBufferImage(g);
			m_animationArea = rect;

			return m_out != null;
		}

		public bool PrepareScene(int perc)
		{
			if(perc > m_perc)
			{
				Rectangle rect = m_animationArea;
				// Alpha comes from the percentage stored before this call, so calls with 50 and
				// then 100 blend at alpha 0 and then 127.
				int alpha = (m_perc * 255) / 100;
				rect.X = rect.Y = 0;
				m_perc = perc;
				
				GraphicsEx.DrawImageEx(m_out, m_dst, m_src, m_animationArea, new Point(0, 0), new Point(0, 0), alpha);

				return true;
			}
			else if(m_perc >= 100)
				return false;
			return true;
		}

		#endregion //IAnimationEffect Members

	}
}

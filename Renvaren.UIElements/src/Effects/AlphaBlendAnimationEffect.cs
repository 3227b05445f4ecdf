using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Effects
{
	/// <summary>
	/// Cross-fade from src to dst into the back buffer of the graphics target.
	/// </summary>
	internal class AlphaBlendAnimationEffect : IAnimationEffect
	{
		protected VirtualBitmap m_src = null, m_dst = null, m_out = null;
		protected System.Drawing.Rectangle m_animationArea;
		protected int m_perc = 0; // current percentage

		public AlphaBlendAnimationEffect()
		{}

		#region IScreenEffect Members

		/// <summary>
		/// Initializes the effect. Clipping region represent the capability of graphics target. If there is any problem with 
		/// initialization return false to process animation without effect.
		/// </summary>
		/// <returns>true if successfull, false otherwise.</returns>
		public bool OnInit(System.Drawing.Graphics g, System.Drawing.Rectangle rect, VirtualBitmap src, VirtualBitmap dst)
		{
			// Returning false lets the caller run the transition without the effect. Both bitmaps
			// must cover the area and share a pixel format.
			if(src == null || dst == null || src.Width == 0 || dst.Width == 0)
				return false;

			int width = rect.Width, height = rect.Height;

			// precondition
			if(src.Width < width || dst.Width < width || src.Height < height || dst.Height < height)
				return false;
			if(src.PixelFormat != dst.PixelFormat)
				return false;

			m_perc = 0;
			m_src = src;
			m_dst = dst;
			m_out = g.GetVirtualBackBufferImage();
			m_animationArea = rect;

			if(m_out == null)
				return false;

			return true;
		}

		/// <summary>
		/// Prepare new scene for animation and return true if the scene is changed, false otherwise.
		/// </summary>
		public bool PrepareScene(int perc)
		{
			// Alpha uses the previous percentage and is taken before m_perc is updated, so each
			// frame trails by one step; at 50 percent the alpha is 127.
			if(perc > m_perc)
			{
				Rectangle rect = m_animationArea;
				int alpha = m_perc * 0xFF / 100;

				rect.X = rect.Y = 0;

				m_perc = perc;

				GraphicsEx.DrawImageEx(m_out, m_dst, m_src, m_animationArea, Point.Empty, Point.Empty, alpha);
				return true;
			} 
			else if( m_perc < 100)
				return true;

			return false;
		}
		#endregion
	}
}

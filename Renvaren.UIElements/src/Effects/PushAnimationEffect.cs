/*
 * Slide transitions from the picture already drawn in an area to a dst bitmap, driven by a rising
 * percentage. OnInit must run first, because it stores the graphics, area and dst that every step
 * reads. PrepareScene turns a higher percentage into a pixel offset along the axis GetSize picks,
 * then calls OnPrepareScene to paint the change from m_oldPos to m_curPos. Push variants scroll
 * the whole area, Uncover variants scroll only the part still showing the old picture so dst stays
 * in place, and Cover variants draw dst without scrolling.
 */
using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Effects
{
	#region Push Effect 
	/// <summary>
	/// Represents simple push effect.
	/// </summary>
	internal class PushLeftAnimationEffect : IAnimationEffect
	{ 
		/// <summary>
		/// src is only checked in OnInit and never kept; the outgoing picture is whatever is
		/// already drawn in the area.
		/// </summary>
		protected VirtualBitmap m_dst = null;
		protected Graphics m_graphics = null;
		protected Rectangle m_animationArea;
		protected int m_perc = 0; // current percentage
		/// <summary>
		/// Pixel offsets along the axis for this step and for the last painted step; their
		/// difference is how far one step moves.
		/// </summary>
		protected int m_curPos = 0, m_oldPos = 0;

		public PushLeftAnimationEffect()
		{}

		#region IScreenEffect Members
		public bool OnInit(Graphics g, Rectangle rect, VirtualBitmap src, VirtualBitmap dst)
		{
			if(src == null || dst == null || src.Width == 0 || dst.Width == 0)
				return false;

			// Both bitmaps must cover the whole area and share a pixel format; a failed check
			// returns false and stores nothing.
			int width = rect.Width, height = rect.Height;
			// precondition
			if(src.Width < width || dst.Width < width || src.Height < height || dst.Height < height)
				return false;
			if(src.PixelFormat != dst.PixelFormat)
				return false;

			m_curPos = m_oldPos = 0;
			m_perc = 0;
			m_dst = dst;
			m_graphics = g;
			m_animationArea = rect;

			return true;
		}

		protected virtual int GetSize()
		{
			return m_animationArea.Width;
		}

		public bool PrepareScene(int perc)
		{
		
			// Example: size 240 and perc 30 give m_curPos 72. Integer division can leave the
			// offset unchanged: size 50 at 1 percent gives 0, so the call returns false, yet
			// m_perc still advances.
			if(perc - m_perc > 0) 
			{
				m_perc = perc;

				m_curPos = GetSize() * m_perc / 100;
				if(m_curPos == m_oldPos)
					return false;

				// OnPrepareScene reads m_oldPos as the previous offset, so it is updated only
				// afterwards.
				OnPrepareScene();
				m_oldPos = m_curPos;
				return true;
			}
			else if( m_perc < 100)
				return true;

			// Reached only when perc did not rise and m_perc has reached 100; a non-rising call
			// below 100 returns true without painting.
			return false;
		}

		protected virtual void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			// Scrolls left by one step, then fills the strip ScrollDC reports with dst from column
			// m_oldPos. Example: width 240 going from 72 to 96 scrolls 24 pixels and paints dst
			// columns 72 to 95. Nothing is painted if ScrollDC returns false.
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, -(m_curPos - m_oldPos), 0, m_animationArea, m_animationArea, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(m_oldPos, 0, rect.Width, m_animationArea.Height));
		}
		#endregion

	}

	/// <summary>
	/// Represents simple push effect.
	/// </summary>
	internal class PushRightAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			// Scrolls right and reads dst from column width minus m_curPos, so the right end of
			// dst enters first.
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, m_curPos - m_oldPos, 0, m_animationArea, m_animationArea, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(m_animationArea.Width - m_curPos, 0, rect.Width, m_animationArea.Height));
		}
	}

	/// <summary>
	/// Represents simple push effect.
	/// </summary>
	internal class PushDownAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			// Scrolls down and reads from row height minus m_curPos, so the bottom of dst enters
			// first.
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, 0, m_curPos - m_oldPos, m_animationArea, m_animationArea, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(0, m_animationArea.Height - m_curPos, m_animationArea.Width, rect.Height));
		}
	}	
	/// <summary>
	/// Represents simple push effect.
	/// </summary>
	internal class PushUpAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			// Scrolls up and reads from row m_oldPos, so the top of dst enters first.
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, 0, -(m_curPos - m_oldPos), m_animationArea, m_animationArea, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(0, m_oldPos, m_animationArea.Width, rect.Height));
		}
	}
	#endregion
	#region Uncover
	internal class UncoverLeftAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			// Only the still-covered part, width minus m_oldPos columns from the left, scrolls.
			// The strip it leaves is painted from the same columns of dst, so dst never moves.
			// Example: width 240 going from 72 to 96 paints columns 144 to 167.
			rect.Width -= m_oldPos;
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, m_oldPos - m_curPos, 0, rect, rect, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(m_animationArea.Width - m_curPos, 0, rect.Width, m_animationArea.Height));
		}
	}

	internal class UncoverRightAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			int dx = m_curPos - m_oldPos;
			// The still-covered part starts at column m_oldPos; scrolling it right bares columns
			// m_oldPos up to m_curPos, drawn from the same dst columns.
			rect.X += m_oldPos;
			rect.Width -= m_oldPos;
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, dx, 0, rect, rect, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(m_oldPos, 0, rect.Width, m_animationArea.Height));
		}
	}

	internal class UncoverUpAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			rect.Height -= m_oldPos;
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, 0, m_oldPos - m_curPos, rect, rect, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(0, m_animationArea.Height - m_curPos, m_animationArea.Width, rect.Height));
		}
	}

	internal class UncoverDownAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = m_animationArea;
			int dy = m_curPos - m_oldPos;
			rect.Y += m_oldPos;
			rect.Height -= m_oldPos;
			if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(m_graphics, 0, dy, rect, rect, out rect))
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(0, m_oldPos, m_animationArea.Width, rect.Height));
		}
	}
	#endregion
	#region Cover

	internal class CoverLeftAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}
		protected override void OnPrepareScene()
		{
			// No scrolling: the whole covered width is redrawn each step because dst moves. Dst
			// column 0 sits at the area's right minus m_curPos, so dst enters from the right.
			Rectangle rect = new Rectangle(m_animationArea.Right - m_curPos, m_animationArea.Top, m_curPos, m_animationArea.Height);
			GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(0, 0, m_curPos, rect.Height));
		}
	}

	internal class CoverRightAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = new Rectangle(m_animationArea.Left, m_animationArea.Top, m_curPos, m_animationArea.Height);
			// The last m_curPos columns of dst are drawn at the left edge, so dst enters from the
			// left.
			GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(m_animationArea.Width - m_curPos, 0, m_curPos, rect.Height));
		}
	}

	internal class CoverUpAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = new Rectangle(m_animationArea.Left, m_animationArea.Bottom - m_curPos, m_animationArea.Width, m_curPos);
			GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(0, 0, rect.Width, m_curPos));
		}
	}

	internal class CoverDownAnimationEffect : PushLeftAnimationEffect
	{ 
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}
		protected override void OnPrepareScene()
		{
			Rectangle rect = new Rectangle(m_animationArea.Left, m_animationArea.Top, m_animationArea.Width, m_curPos);
			// The bottom m_curPos rows of dst are drawn at the top edge, so dst drops in from
			// above.
			GraphicsEx.DrawImageEx(m_graphics, m_dst, rect, new Rectangle(0, m_animationArea.Height - m_curPos, rect.Width, m_curPos));
		}
	}
	#endregion
}

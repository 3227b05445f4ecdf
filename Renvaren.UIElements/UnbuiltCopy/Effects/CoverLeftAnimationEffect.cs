/*
 * Cover effects slide the destination image in from one edge over the old content, drawing a
 * growing strip of it at each step. They reuse the stepping of PushLeftAnimationEffect and
 * override only the size along the moving axis and the drawing. The drawing repaints the whole
 * strip each time and does not scroll.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Internals;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Effects
{
	class CoverLeftAnimationEffect : PushLeftAnimationEffect
	{
		//methods
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}

		protected override void OnPrepareScene()
		{
			// The strip sits against the right edge and shows the left part of dst: with a width
			// of 200 and m_curPos 50, it covers the last 50 columns with dst columns 0 to 49.
			Rectangle rect = new Rectangle(m_animationArea.Right - this.m_curPos, m_animationArea.Top, this.m_curPos, m_animationArea.Height);
			GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(0, 0, this.m_curPos, rect.Height));
		}

	}
	
	class CoverRightAnimationEffect : PushLeftAnimationEffect
	{
		//methods
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = new Rectangle(m_animationArea.Left, m_animationArea.Top, this.m_curPos, m_animationArea.Height);
			// Mirrors CoverLeft: the strip grows from the left edge and shows the rightmost
			// m_curPos columns of dst.
			GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(m_animationArea.Width - this.m_curPos, 0, this.m_curPos, rect.Height));
		}

	}

	class CoverUpAnimationEffect : PushLeftAnimationEffect
	{
		//methods
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = new Rectangle(m_animationArea.Left, m_animationArea.Bottom - this.m_curPos, m_animationArea.Width, this.m_curPos);
			GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(0, 0, rect.Width, this.m_curPos));
		}

	}

	class CoverDownAnimationEffect : PushLeftAnimationEffect
	{
		//methods
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = new Rectangle(m_animationArea.Left, m_animationArea.Top, m_animationArea.Width, this.m_curPos);
			GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(0, m_animationArea.Height - this.m_curPos, rect.Width, this.m_curPos));
		}
	}
}

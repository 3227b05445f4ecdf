/*
 * Uncover effects slide the old content away toward one edge and paint the destination bitmap into
 * the band left behind. Only the part still showing old content is scrolled. The stepping comes
 * from PushLeftAnimationEffect, which supplies m_oldPos and m_curPos.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Internals;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Effects
{
	class UncoverLeftAnimationEffect : PushLeftAnimationEffect
	{	
		//methods
	
		protected override int GetSize()
		{
			return this.m_animationArea.Width;
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = this.m_animationArea;
			// Shrinking the scroll area by m_oldPos keeps the already revealed part still. With
			// width 200, m_oldPos 40 and m_curPos 60, 160 columns move left by 20, and the band at
			// columns 140 to 159 is drawn from dst column 140.
			rect.Width -= this.m_oldPos;
			if(ScrollDCApi.ScrollDC(this.m_graphics, this.m_oldPos - this.m_curPos, 0, rect, rect, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(m_animationArea.Width - this.m_curPos, 0, rect.Width, m_animationArea.Height));
		}
	}

	class UncoverRightAnimationEffect : PushLeftAnimationEffect
	{	
		//methods
	
		protected override int GetSize()
		{
			return m_animationArea.Width;
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = this.m_animationArea;
			int offset = this.m_curPos - this.m_oldPos;
			// The scroll area starts after the revealed part on the left, and the band exposed at
			// its left edge is drawn from dst column m_oldPos.
			rect.X += m_oldPos;
			rect.Width -= this.m_oldPos;
			
			if(ScrollDCApi.ScrollDC(this.m_graphics, offset, 0, rect, rect, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(m_oldPos, 0, rect.Width, m_animationArea.Height));
		}
	}

	class UncoverUpAnimationEffect : PushLeftAnimationEffect
	{	
		//methods
	
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = this.m_animationArea;
			rect.Height -= this.m_oldPos;
			if(ScrollDCApi.ScrollDC(this.m_graphics, 0, this.m_oldPos - this.m_curPos, rect, rect, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(0, m_animationArea.Height - this.m_curPos, m_animationArea.Width, rect.Height));
		}
	}

	class UncoverDownAnimationEffect : PushLeftAnimationEffect
	{	
		//methods
	
		protected override int GetSize()
		{
			return m_animationArea.Height;
		}

		protected override void OnPrepareScene()
		{
			Rectangle rect = this.m_animationArea;
			int offset = this.m_curPos - this.m_oldPos;
			rect.Y += m_oldPos;
			rect.Height -= this.m_oldPos;
			if(ScrollDCApi.ScrollDC(this.m_graphics, 0, offset, rect, rect, out rect))
				GraphicsEx.DrawImageEx(this.m_graphics, this.m_dst, rect, new Rectangle(0, m_oldPos, m_animationArea.Width, rect.Height));
		}
	}
 
}

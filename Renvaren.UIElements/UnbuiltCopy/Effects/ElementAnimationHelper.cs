/*
 * Captures a rectangle of an element's container as two off-screen bitmaps, a source scene and a
 * destination scene, and plays a timed transition between them onto the control. Construction
 * clips the area to the container bounds and then to the primary screen. Both
 * SaveBufferAsSourceScene and SaveBufferAsDestinationScene must succeed before DoAnimation will
 * draw anything, because it needs both bitmaps. The lazily fetched back-buffer Graphics is shared
 * by the save methods and the animation loop. Dispose frees only the two scene bitmaps.
 */
using System;
using Renvaren.Drawing;
using System.Drawing;
using Renvaren.UIElements.Controls;
using System.Windows.Forms;
using Renvaren.UIElements.Internal;

namespace Renvaren.UIElements.Effects
{
	#region ### CLASS :: ElementAnimationHelper ###
	internal class ElementAnimationHelper:IDisposable
	{
		private VirtualBackBuffer m_backBuffer;
		private UIElementControl m_ctrl;
		private VirtualBitmap m_src, m_dst;
		private Graphics m_bbGrp;
		
		private UIElement m_element;
		private Rectangle m_animationArea;
		/// <summary>
		/// True when the latest capture was the source scene, so DoAnimation skips redrawing the
		/// source into the back buffer.
		/// </summary>
		private bool m_bSrcInBuffer;

		public ElementAnimationHelper(UIElement element)
		{
			Init(element, Rectangle.Empty);
		}
		public ElementAnimationHelper(UIElement element, Rectangle rect)
		{
			Init(element, rect);
		}
		/// <summary>
		/// An empty area means the whole element; any other area is in content coordinates. For
		/// example, a 200x100 container and an area mapped to (150,50,100,100) is clipped to
		/// (150,50,50,50). With a null element or container, the area stays empty and both save
		/// methods return false.
		/// </summary>
		private void Init(UIElement element, Rectangle area)
		{
			m_element = element;
			if (element != null)
			{
				if ((m_ctrl = element.ElementContainer) != null)
				{
					if (area == Rectangle.Empty)
						m_animationArea = element.ElementToContainer();
					else
						m_animationArea = element.ContentToContainer(area);
					m_animationArea.Intersect(new Rectangle(0, 0, m_ctrl.Width, m_ctrl.Height));
					Rectangle screenRect = m_ctrl.RectangleToScreen(m_animationArea);
					Rectangle screen = Screen.PrimaryScreen.Bounds;
					screenRect.Intersect(screen);
					m_animationArea = m_ctrl.RectangleToClient(screenRect);
				}
			}
		}
		public virtual void Dispose()
		{
			if (m_src != null)
			{
				m_src.Dispose();
				m_src = null;
			}
			if (m_dst != null)
			{
				m_dst.Dispose();
				m_dst = null;
			}
		}
		/// <summary>
		/// Fetches the shared "BackBuffer" and its Graphics on first use. If no back buffer exists,
		/// this returns null and the lookup is retried on the next access.
		/// </summary>
		private Graphics Graphics
		{
			get
			{
				if (m_bbGrp == null)
				{
					m_backBuffer = VirtualBackBufferManager.GetBackBuffer((object)"BackBuffer");
					if(m_backBuffer!=null)
						m_bbGrp = m_ctrl.GetBackBufferGraphics(m_backBuffer, Rectangle.Empty);
				}
				return m_bbGrp;
			}
		}
		/// <summary>
		/// Only the bitmaps are exchanged; m_bSrcInBuffer keeps its value.
		/// </summary>
		public void SwapBuffers()
		{
			VirtualBitmap tmp = m_src;
			m_src = m_dst;
			m_dst = tmp;
		}
		/// <summary>
		/// Returns false for an empty area. An exception while copying is swallowed, and the result
		/// then reports only whether the bitmap object exists.
		/// </summary>
		public bool SaveBufferAsDestinationScene()
		{
			Size sz = m_animationArea.Size;
			if (sz.Width <= 0 || sz.Height <= 0)
				return false;
			if (m_dst != null)
			{
				m_dst.Dispose();
				m_dst = null;
			}
			try {
				if ((m_dst = new VirtualBitmap(sz.Width, sz.Height)) != null)
				{
					Graphics grpBB = null;
					if (m_ctrl != null)
						grpBB = m_ctrl.UpdateBackBuffer(m_animationArea);
					m_dst.BlitFrom(grpBB != null ? grpBB : Graphics, m_animationArea, 0, 0);
				}
				m_bSrcInBuffer = false;
			} catch(Exception) {}
			return m_dst != null;
		}
		public bool SaveBufferAsSourceScene()
		{
			Size sz = m_animationArea.Size;
			if (sz.Width <= 0 || sz.Height <= 0)
				return false;
			if (m_src != null)
			{
				m_src.Dispose();
				m_src = null;
			}
			try {
				if ((m_src = new VirtualBitmap(sz.Width, sz.Height)) != null)
				{
					Graphics grpBB = null;
					if (m_ctrl != null)
						grpBB = m_ctrl.UpdateInvalidBackBuffer(m_animationArea);
					m_src.BlitFrom(grpBB != null ? grpBB : Graphics, m_animationArea, 0, 0);
				}
				m_bSrcInBuffer = true;
			} catch (Exception) { }
			return m_src != null;
		}
		/// <summary>
		/// Returns false without drawing unless the Graphics, both scenes and a live control are
		/// available, or if the effect's OnInit refuses. A null math argument defaults to
		/// LinearFunc.
		/// </summary>
		public bool DoAnimation(IAnimationEffect effect, int duration, IEffectMath math)
		{
			Graphics grp = Graphics;
			if (grp != null && m_src != null && m_dst != null && !m_ctrl.IsDisposed)
			{
				if (!effect.OnInit(Graphics, m_animationArea, m_src, m_dst))
					return false;
				if (math == null)
					math = new LinearFunc();
				VirtualBitmap virtualImage = m_backBuffer.GetImage(m_ctrl);
				Rectangle irect = new Rectangle(0, 0, m_animationArea.Width, m_animationArea.Height);
				
				// Progress is math(elapsed) * 100 / maxVal. For example, if Function(duration) is
				// 300 and Function(elapsed) is 150, cnt is 50.
				float maxVal = math.Function(duration) ;

				m_element.SetFlags(ElementInternalFlags.IsAnimating);
				
				int tickStart = Environment.TickCount;
				Graphics imageGrp = m_ctrl.CreateGraphics();
				try
				{
					// The source is drawn into the back buffer only when it was not captured from
					// it.
					if (!m_bSrcInBuffer)
						GraphicsEx.DrawImageEx(grp, m_src, m_animationArea, irect);
					int cnt = 1 ;

					// Each pass asks the effect to prepare frame cnt and copies the image to the
					// screen only when the effect reports a change. cnt changes only once time has
					// elapsed. A zero maxVal yields 100, which ends the loop.
					while (cnt < 98 && !m_ctrl.IsDisposed)
					{
						if (cnt < 0) cnt = 0;
						if (effect.PrepareScene(cnt))
							GraphicsEx.DrawImageEx(imageGrp, virtualImage, m_animationArea.X, m_animationArea.Y, m_animationArea);
						int curVal = Environment.TickCount - tickStart;
						if (curVal > 0)
						{
							float m = math.Function(curVal);
							cnt = maxVal != 0 ? (int)(m * 100 / maxVal) : 100;
						}
					}

					// The final frame is the destination scene itself, so the area ends exactly on
					// it.
					GraphicsEx.DrawImageEx(grp, m_dst, m_animationArea.X, m_animationArea.Y);
					GraphicsEx.DrawImageEx(imageGrp, virtualImage, m_animationArea.X, m_animationArea.Y, m_animationArea);
				}
				finally
				{
					if (imageGrp != null)
						imageGrp.Dispose();
				}

                m_element.ResetFlags(ElementInternalFlags.IsAnimating);
				Internals.NativeMethods.RemoveMsgQueue(m_ctrl.Handle, Internals.NativeMethods.WM.WM_MOUSEFIRSTMSG, Internals.NativeMethods.WM.WM_MOUSELASTMSG);
				return true;
			}
			return false;
		}
	}
	#endregion
}

using System;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements.Effects
{
	/// <summary>
	/// Used (in UIAnimationEffect descendants) to:
	/// <list type="">
	/// <item>capture screen to buffer</item>
	/// <item>draw buffer to screen</item>
	/// <item>draw inside an element (or controls elements collection)</item>
	/// </list>
	/// </summary>
	internal class ElementAnimationHelper:IDisposable
	{
		private VirtualBackBuffer m_backBuffer;
		private UIElementControl m_ctrl;
		private VirtualBitmap m_src;
		private VirtualBitmap m_dst;
		private Graphics m_bbGrp;
		private UIElement m_element;
		private Rectangle m_animationArea;
		private bool m_bSrcInBuffer;

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementAnimationHelper"/> class.
		/// </summary>
		/// <param name="element">Root element</param>
		public ElementAnimationHelper(UIElement element)
		{
			Init(element,Rectangle.Empty);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementAnimationHelper"/> class.
		/// </summary>
		/// <param name="element">Root element</param>
		/// <param name="rect">Element rectangle that will be included in animation.</param>
		public ElementAnimationHelper(UIElement element,Rectangle rect)
		{
			Init(element,rect);
		}

		private void Init(UIElement element,Rectangle area)
		{
			m_element=element;
			if(element!=null)
			{
				if((m_ctrl=element.ElementContainer)!=null)
				{
					//calculate animation area inside client rectangle
					if(area==Rectangle.Empty)
					{
						m_animationArea=element.ElementToContainer();
					}
					else
					{
						m_animationArea=element.ContentToContainer(area);
					}
					// First clamp to the control's client area, then to the screen; the result may
					// be empty, which the save methods reject.
					m_animationArea.Intersect(new Rectangle(0,0,m_ctrl.Width,m_ctrl.Height));

					//clip to screen bounds
					Rectangle animationScreenRect=m_ctrl.RectangleToScreen(m_animationArea);
					Rectangle screenRect=System.Windows.Forms.Screen.PrimaryScreen.Bounds;
					animationScreenRect.Intersect(screenRect);

					//final animationArea is the intersction of both clips - clip to both controls rect and to screen rect
					m_animationArea=m_ctrl.RectangleToClient(animationScreenRect);
				}
			}
		}

		#region IDisposable Members

		public virtual void Dispose()
		{
			if(m_src!=null)
			{
				m_src.Dispose();
				m_src=null;
			}

			if(m_dst!=null)
			{
				m_dst.Dispose();
				m_dst=null;
			}
		}
		#endregion

		/// <summary>
		/// Created lazily on first use; stays null when no back buffer named BackBuffer exists, and
		/// DoAnimation then returns false.
		/// </summary>
		private Graphics Graphics
		{
			get
			{
				if(m_bbGrp==null)
				{
					m_backBuffer=VirtualBackBufferManager.GetBackBuffer("BackBuffer");
					if(m_backBuffer!=null)
					{
						m_bbGrp=m_ctrl.GetBackBufferGraphics(m_backBuffer,Rectangle.Empty);
					}
				}
				return m_bbGrp;
			}
		}

		#region Misc
		/// <summary>
		/// Performs buffer double buffering. This call is valid only after <see cref="SaveBufferAsDestinationScene"/>
		/// and <see cref="SaveBufferAsSourceScene"/> calls.
		/// </summary>
		public void SwapBuffers()
		{
			VirtualBitmap tmp=m_src;
			m_src=m_dst;
			m_dst=tmp;
		}

		/// <summary>
		/// Copy screen to destination (when entering from non-visible state)
		/// </summary>
		public bool SaveBufferAsDestinationScene()
		{
			Size sz=m_animationArea.Size;

			if(sz.Width<=0 || sz.Height<=0)
			{
				//m_animationArea invalid
				return false;
			}

			if(m_dst!=null)
			{
				m_dst.Dispose();
				m_dst=null;
			}

			// Capture failures are swallowed; the return value reports whether a destination
			// bitmap exists.
			try
			{
				if((m_dst=new VirtualBitmap(sz.Width,sz.Height))!=null)
				{
					Graphics gx=null;
					if(m_ctrl!=null)
					{
						gx=m_ctrl.UpdateBackBuffer(m_animationArea);
					}
					m_dst.BlitFrom((gx!=null)?gx:this.Graphics,m_animationArea,0,0);
				}

				// Marks that the source image is not what is currently shown, so DoAnimation must
				// draw it first.
				m_bSrcInBuffer=false;
			}
			catch(Exception)
			{
			}
			return m_dst!=null;
		}

		/// <summary>
		/// Copy screen to source graphics device (when exiting to non-visible state)
		/// </summary>
		public bool SaveBufferAsSourceScene()
		{
			Size sz=m_animationArea.Size;

			if(sz.Width<=0 || sz.Height<=0)
			{
				//m_animationArea invalid
				return false;
			}

			if(m_src!=null)
			{
				m_src.Dispose();
				m_src=null;
			}

			try
			{
				if((m_src=new VirtualBitmap(sz.Width,sz.Height))!=null)
				{
					Graphics gx=null;
					if(m_ctrl!=null)
					{
						// Unlike the destination capture, this uses the invalid back buffer so the
						// scene before the change is captured.
						gx=m_ctrl.UpdateInvalidBackBuffer(m_animationArea);
					}
					m_src.BlitFrom((gx!=null)?gx:this.Graphics,m_animationArea,0,0);
				}
				// Source already matches the screen, so DoAnimation skips redrawing it.
				m_bSrcInBuffer=true;
			}
			catch(Exception)
			{
			}
			return m_src!=null;
		}

		/// <summary>
		/// Starts animation - handles most aspects of animation that all concrete
		/// <see cref="UIAnimationEffect"/>s have in common.
		/// </summary>
		/// <param name="effect">The effect to be animated.</param>
		/// <param name="duration">The duration(in milliseconds) of the animation.</param>
		/// <param name="math">Math functions used in this animation.</param>
		/// <returns>True, if the animation started normally; false, otherwise.</returns>
		public bool DoAnimation(IAnimationEffect effect,int duration,IEffectMath math)
		{
			Graphics gx=Graphics;
			// Both scenes must be captured and the control alive; otherwise nothing is animated.
			if(gx!=null && m_src!=null && m_dst!=null && !m_ctrl.IsDisposed)
			{
				if(!effect.OnInit(Graphics,m_animationArea,m_src,m_dst)) return false;

				if(math==null)
				{
					math=new LinearFunc();
				}

				VirtualBitmap drawingBitmap=m_backBuffer.GetImage(m_ctrl);
				Rectangle r=new Rectangle(0,0,m_animationArea.Width,m_animationArea.Height);

				// Progress runs 0 to 100 as math of elapsed time over math of duration; with the
				// linear default, 250 ms of a 1000 ms animation gives state 25.
				float totalDuration=math.Function(duration);

				// While set, normal painting skips the element so it does not overwrite animation
				// frames.
				m_element.SetFlags(ElementInternalFlags.IsAnimating,true);//exclude this element from painting
				int now=Environment.TickCount;

				Graphics controlGfx=m_ctrl.CreateGraphics();
				try
				{
					if(!m_bSrcInBuffer)
					{
						//this is necessary - src picture will be displayed sooner than updated picture becomes final
						GraphicsEx.DrawImageEx(gx,m_src,m_animationArea,r);
					}
					
					int state=1;
					// Loop stops once state reaches 98, so the last frames are replaced by the
					// explicit final picture below.
					while(state<98 && !m_ctrl.IsDisposed)
					{
						// Guards against a negative state if the math function returns a negative
						// value.
						if(state<0) state=0;

						if(effect.PrepareScene(state))
						{
							//draw final image
							GraphicsEx.DrawImageEx(controlGfx,drawingBitmap,
								m_animationArea.X,m_animationArea.Y,m_animationArea);
						}

						int timedif=Environment.TickCount - now;
						// TickCount may not advance between frames; state is then kept and the
						// same frame is prepared again.
						if(timedif>0)
						{
							float realWork=math.Function(timedif);
							state=totalDuration!=0 ? (int)((float)(realWork*100)/totalDuration) : 100;
						}
					}

					//final picture
					GraphicsEx.DrawImageEx(gx,m_dst,m_animationArea.X,m_animationArea.Y);
					GraphicsEx.DrawImageEx(controlGfx,drawingBitmap,
						m_animationArea.X,m_animationArea.Y,m_animationArea);
				}
				finally
				{
					if(controlGfx!=null)
					{
						controlGfx.Dispose();
					}
				}

				m_element.SetFlags(ElementInternalFlags.IsAnimating,false);
				return true;
			}
			return false;
		}
		#endregion
	}
}

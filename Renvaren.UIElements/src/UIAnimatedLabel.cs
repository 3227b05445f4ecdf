using System;
using Renvaren.Drawing;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Lets you  display read-only text that automatically animate itself to appeal to the user.
	/// </summary>
	public partial class UIAnimatedLabel : UIScrollView
	{
		/// <summary>
		/// Content width the text was last measured against; a resize only forces a re-measure in
		/// vertical mode when it differs.
		/// </summary>
		private int m_contentWidth;

		// animation area
		private Timer m_animationTimer;	// is null if animation is stopped
		private int m_currentTimerInterval = DefaultTimerInterval;

		private string m_formatString = DefaultFormatString;
		private AnimationType m_animationType = DefaultAnimationType;
		private int m_animationSpeed = DefaultAnimationSpeed;
		/// <summary>
		/// Extra gap added to the document size after the text, so a looped copy does not touch the
		/// end of the previous one.
		/// </summary>
		private static int m_textMargin = Constants.DPIScaleX(20); 
		private int m_timerInterval = DefaultTimerInterval;
		private int m_moveOffset = DefaultMoveOffset;

		// blocks
		private Size m_textSize = Size.Empty;
		/// <summary>
		/// Kept small with ushort fields, so text offsets and lengths above 65535 would be
		/// truncated.
		/// </summary>
		private struct BlockInfo
		{
			public ushort textIndex;
			public ushort textSize;
			public Size size;

			public BlockInfo(int index)
			{
				this.textIndex = (ushort)index;
				textSize = 0;
				size = Size.Empty;
			}
		}

		private class TextBlocks : System.Collections.Generic.List<BlockInfo>
		{
			public void AnalyzeText(string txt)
			{
				Clear();
			}
		}

		/// <summary>
		/// Creates a new UIAnimatedLabel instance.
		/// </summary>
		public UIAnimatedLabel() : this(null, null) 
		{
		}

		/// <summary>
		/// Loop scrolling is switched on and scroll bars hidden before any layout, so the label
		/// behaves as a ticker rather than a scroll view.
		/// </summary>
		internal UIAnimatedLabel(UIStyle style, string name)
			: base(style, name)
		{
			this.SetFlags(ScrollViewFlags.LoopScrollEnabled, true);
			this.ScrollBarsVisibility = ScrollBars.None;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.ClipContent | ElementInternalFlags.TransparentMouse;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// StopAnimation disposes the timer; on finalization the timer reference is only
				// dropped, since other managed objects must not be touched there.
				StopAnimation();
			}
			else
			{
				// object is being finalized
				if (m_animationTimer != null)
				{
					m_animationTimer = null;
				}
			}
			base.Dispose(disposing);
		}

		protected override bool ShouldSerializeScrollBarsVisibility()
		{
			return ScrollBarsVisibility != ScrollBars.None;
		}

		#region Properties
		/// <summary>
		/// Gets the complete text including text format.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string DisplayText
		{
			// A format string with no "{0}" placeholder shows the format text alone and ignores
			// Text.
			get { return string.Format(m_formatString, Text); }
		}

		/// <summary>
		/// Specifies a composite format string applied to the text.
		/// </summary>
		[DefaultValue(DefaultFormatString)]
		public string TextFormat
		{
			get { return m_formatString; }
			set
			{
				if (m_formatString != value)
				{
					// Clearing the cached size makes OnLayoutUpdated measure the new display text
					// again.
					m_textSize = System.Drawing.Size.Empty;
					m_formatString = value;
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Specifies the text display on the UIAnimatedLabel
		/// </summary>
		[XmlAttribute]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				m_textSize = System.Drawing.Size.Empty;
				base.Text = value;
				this.UpdateLayout();
			}
		}

		/// <summary>
		/// Gets or sets the style of text animation.
		/// </summary>
		[DefaultValue(DefaultAnimationType)]
		public AnimationType AnimationType
		{
			get { return m_animationType; }
			set
			{
				if (value != m_animationType)
				{
					// Pause returns true only if the animation was running, which is what decides
					// whether it is resumed afterwards.
					bool paused = this.Pause(true);

					m_animationType = value;
					if (paused)
					{
						// The step sign depends on the direction bit of the animation type.
						CalculateTimerInterval();
					}
					// Looping is enabled for any of the scroll-in-loop bits; the bounce types
					// leave it off.
					EnableScrollInLoop((m_animationType & AnimationType.ScrollAreInLoop) != AnimationType.None);
					UpdateLayout();

					// restart only if started - otherwise not-animating scrollers will start automaticaly
					if (paused)
					{
						Pause(false);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the speed of text animation.
		/// </summary>
		[DefaultValue(DefaultAnimationSpeed)]
		public int AnimationSpeed
		{
			get { return m_animationSpeed; }
			set
			{
				if (m_animationSpeed != value)
				{
					if (value <= 0)
					{
						throw new System.ArgumentOutOfRangeException("AnimationSpeed", string.Format("Value of '{0}' is not valid for 'AnimationSpeed'. 'AnimationSpeed' must be greater than 0.", value));
					}
					bool paused = Pause(true);

					m_animationSpeed = value;

					if (paused)
					{
						// The interval is only recalculated here while running; a stopped label
						// picks up the new speed in StartAnimation.
						CalculateTimerInterval();
						Pause(false);
					}
				}
			}
		}
		
		/// <summary>
		/// Turns a speed in pixels per minute into a timer interval and a pixel step per tick.
		/// Default 3000 px/min gives 0.05 px/ms, so at 30 ms the step is 1.5, rounded to 2, and the
		/// interval becomes 2 / 0.05 = 40 ms.
		/// </summary>
		private int CalculateTimerInterval()
		{
			double mOffset = m_animationSpeed / (60.0 * 1000.0);
			double intrval = DefaultTimerInterval * mOffset;

			if (intrval < 1)
			{
				m_moveOffset = 1;
			}
			else
			{
				// Steps are always whole pixels, so the interval is then stretched to keep the
				// speed close to the requested one.
				m_moveOffset = (int)(intrval + 0.5);
			}

			// Slow speeds raise the interval instead: at 600 px/min the step stays 1 and the
			// interval becomes 100 ms.
			m_timerInterval = (int)(m_moveOffset / mOffset);
			// minimal redraw time is 20ms
			if (m_timerInterval < 20)
			{
				m_timerInterval = 20;
				// When the interval is clamped to 20 ms the step is recomputed from that
				// interval's pixel rate.
				m_moveOffset = (int)(m_moveOffset * mOffset);
			}
			if ((m_animationType & AnimationType.ToLeft) == AnimationType.None)
			{
				// A positive step moves the scroll position forward; types without a ToLeft bit
				// get a negative step and run the other way.
				m_moveOffset = -m_moveOffset;
			}
			m_currentTimerInterval = m_timerInterval;

			return m_timerInterval;
		}
		#endregion

		/// <summary>
		/// Resets the position of text to the initial position.
		/// </summary>
		public void ResetTextPosition()
		{
			StopAnimation();
			ResetScrollPosition();

			InvalidateContent();
		}

		#region Animation

		/// <summary>
		/// Gets a value that specifies whether text animation started.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AnimationStarted
		{
			get { return m_animationTimer != null; }
		}
		
		/// <summary>
		/// Starts the UIAnimatedLabel animation.
		/// </summary>
		/// <returns>Returns false if animation couldn't start.</returns>
		public bool StartAnimation()
		{
			// A timer is created only once per start; a second StartAnimation just resumes it.
			if (m_animationTimer == null)
			{
				// create timer for animation
				CalculateTimerInterval();
				m_animationTimer = new Timer();
				m_animationTimer.Tick += new System.EventHandler(AnimationTimerTick);
				m_animationTimer.Interval = m_timerInterval;
				m_animationTimer.Enabled = false;
			}
			// Returns false if the animation was already running.
			return Pause(false);
		}

		/// <summary>
		/// Stops the UIAnimatedLabel animation.
		/// </summary>
		/// <returns>Returns false if animation is not started or UIAnimatedLabel is not visible.</returns>
		public bool StopAnimation()
		{
			if (m_animationTimer != null)
			{
				// kill flag on
				m_animationTimer.Dispose();
				m_animationTimer = null;
				this.SetFlags(ElementInternalFlags.IsAnimating, false);
				return true;
			}
			return false;
		}

		private bool Pause(bool bPause)
		{
			if (m_animationTimer != null)
			{
				bool bAnimating = this.HasFlags(ElementInternalFlags.IsAnimating);
				if (bPause && bAnimating)
				{
					// kill flag on
					this.SetFlags(ElementInternalFlags.IsAnimating, false);
					// The scroll helper is released while paused and taken back in the resume
					// branch below.
					CloseScrollHelper();
					m_animationTimer.Enabled = false;
					return true;
				}
				else if (!bPause && !bAnimating)
				{
					// resume timer 
					this.SetFlags(ElementInternalFlags.IsAnimating, true);
					GetScrollHelper(true);

					// start
					m_animationTimer.Interval = m_timerInterval;
					m_animationTimer.Enabled = true;
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Paints and Resize
		
		/// <summary>
		/// Processes Paint events.
		/// </summary>
		/// <param name="e">UIPaintEventArgs instance containing the event data.</param>
		/// <param name="rect">Specifies the rectangle that encloses the element in document coordinates.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// calculate text size
			string text = this.DisplayText;
			if (string.IsNullOrEmpty(text))
				return;

			ScrollDirection sDir = this.TouchScrollDirection;
			Renvaren.Drawing.DrawStringOptions lpOptions = Renvaren.Drawing.DrawStringOptions.None;
			Rectangle clipRect;
			Rectangle origClip = rect;
			Rectangle clip2 = e.Clip.Rectangle;
            Size textSize = DocumentSize;
			// set rects for text block
			
			if (sDir == ScrollDirection.None)
			{
				clipRect = rect;
			}
			else if (sDir == ScrollDirection.Horizontal)
			{
				// ContentAlignment = centre_vertical
				Alignment align = this.TextAlignment;
				lpOptions = Renvaren.Drawing.DrawStringOptions.NoClip;
				if (align == Alignment.MiddleLeft || align == Alignment.MiddleCenter || align == Alignment.MiddleRight)
				{
					rect.Y += (rect.Height - textSize.Height) / 2;
				}
				if (align == Alignment.BottomLeft || align == Alignment.BottomCenter || align == Alignment.BottomRight)
				{
					rect.Y = rect.Bottom - textSize.Height;
				}
				clipRect = new Rectangle(rect.X, rect.Y, textSize.Width, textSize.Height);
			}
			else
			{
				clipRect = new Rectangle(rect.X, rect.Y, textSize.Width, textSize.Height);
			}


			Point sPos = this.ScrollPosition;
			Point orgPos = this.ViewOrigin;

			// The scroll position is folded into one text length. Adding MaxLoopRepeat lengths
			// first keeps a negative position from giving a negative remainder, for positions no
			// lower than 20 lengths below zero.
			if (textSize.Width > 0)
			{
				if (sPos.X < 0)
					sPos.X += MaxLoopRepeat * textSize.Width;
				sPos.X %= textSize.Width;
			}
			if (textSize.Height > 0)
			{
				if (sPos.Y < 0)
					sPos.Y += MaxLoopRepeat * textSize.Height;
				sPos.Y %= textSize.Height;
			}
			// Moving the text rectangle opposite to the scroll position is what makes the text
			// appear to move.
			clipRect.Offset(orgPos.X - sPos.X, orgPos.Y - sPos.Y);
			DrawString(e.Graphics, text, clipRect, lpOptions);

			if (HasFlags(ScrollViewFlags.LoopScrollEnabled))
			{
				// draw on another side
				clipRect.Intersect(rect);

				if (sDir == ScrollDirection.Horizontal)
				{
					if (origClip.Width < textSize.Width)
					{
						if (clipRect.Right < rect.Right)
						{
							// The copy starts where the visible part of the first copy ends.
							clipRect.X = clipRect.Right;
							clipRect.Width = rect.Width;
							DrawString(e.Graphics, text, clipRect, lpOptions);
						}
						else if (clipRect.Left > rect.Left)
						{
							// The copy is placed one text length before the first one.
							clipRect.X = clipRect.Left - textSize.Width;
							clipRect.Width = textSize.Width;
							DrawString(e.Graphics, text, clipRect, lpOptions);
						}
					}
				}
				else if (origClip.Height < textSize.Height)
				{
					if (clipRect.Bottom < rect.Bottom)
					{
						clipRect.Y = clipRect.Bottom;
						clipRect.Height = rect.Height;	
						DrawString(e.Graphics, text, clipRect, lpOptions);
					}
					else if (clipRect.Top > rect.Top)
					{
						clipRect.Y = clipRect.Top - textSize.Height;
						clipRect.Height = textSize.Height;
						DrawString(e.Graphics, text, clipRect, lpOptions);
					}
				}
			}
		}

		/// <summary>
		/// Processeses the change of font.
		/// </summary>
		/// <param name="fontOwner">UIElement that owns the font.</param>
		/// <param name="font">New font.</param>
		internal protected override void OnFontChanged(UIElement fontOwner, System.Drawing.Font font)
		{
			m_textSize = System.Drawing.Size.Empty;

			base.OnFontChanged(fontOwner, font);
			this.UpdateLayout();
		}

		/// <summary>
		/// Processes resize events.
		/// </summary>
		/// <param name="newCtrlSize">New size of UIElement.</param>
		protected override void OnResize(Size newCtrlSize)
		{
			// Only vertical styles wrap text to the content width, so only they need re-measuring
			// when the width changes.
			bool textResize = (m_animationType & AnimationType.StyleVertical) != AnimationType.None;

			base.OnResize(newCtrlSize);
			if (textResize)
			{
				if (m_contentWidth != ContentSize.Width)
				{
					m_textSize = System.Drawing.Size.Empty;
					this.UpdateLayout();
				}
			}
		}
		#endregion

		#region Layout
		/// <summary>
		/// Called on the top container when UpdateLayout method is called on it.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			// calculate rectangle
			string text = this.DisplayText;

			ScrollDirection sDir = ScrollDirection.None;
			// The timer is held while the document size changes and resumed at the end, so a tick
			// never sees a half-updated layout.
			Pause(true);	// wait for set document with new size
			if (string.IsNullOrEmpty(text))
			{
				// Empty text still gets a 1 by 1 document and the animation stops, since there is
				// nothing to move.
				SetDocument(0, 0, 1, 1);
				StopAnimation();
			}
			else
			{
				System.Drawing.Size view = this.ContentSize;
				bool vertical = (m_animationType & AnimationType.StyleVertical) != AnimationType.None;

				if (m_textSize.IsEmpty)
				{
					// Vertical styles wrap the text at the content width; horizontal ones measure
					// a single unbounded line.
					int maxW = vertical ? ContentSize.Width : int.MaxValue;
					if (this.ElementContainer != null)
					{
						System.Drawing.Graphics g = this.ElementContainer.CreateGraphics();
						try
						{
							m_textSize = MeasureString(g, text, maxW);
						}
						finally
						{
							if (g != null)
								g.Dispose();
						}
					}
					else
					{
						// Without a container there is no control to measure with, so a screen
						// graphics object is used instead.
						Renvaren.Drawing.ScreenGraphics sg = new Renvaren.Drawing.ScreenGraphics();
						try
						{
							m_textSize = MeasureString(sg.Graphics, text, maxW);
						}
						finally
						{
							if (sg != null)
								sg.Dispose();
						}
					}
					m_contentWidth = view.Width;
				}
				System.Drawing.Size docSize = m_textSize;

				if (vertical)
				{
					docSize.Height += m_textMargin;
					// Scrolling is needed only when the measured text does not fit; otherwise
					// direction None makes the next tick stop the animation.
					sDir = (view.Height < m_textSize.Height) ? ScrollDirection.Vertical : ScrollDirection.None;
				}
				else
				{
					docSize.Width += m_textMargin;
					sDir = (view.Width < m_textSize.Width) ? ScrollDirection.Horizontal : ScrollDirection.None;
				}
				// The arguments are passed as height then width.
				SetDocument(docSize.Height, docSize.Width, 1, 1);
				this.TouchScrollDirection = sDir;
			}
			Pause(false);
		}
		#endregion

		#region Private methods

		private Point GetNextPosition()
		{
			Point nextPos = this.ScrollPosition;
			Size doc = this.DocumentSize;

			if (TouchScrollDirection ==  ScrollDirection.Horizontal && doc.Width > 0)
			{
				// The step's sign gives the direction and is flipped at each end when bouncing.
				nextPos.X += this.m_moveOffset;	// move text
				if ((m_animationType & AnimationType.OnBlockEnd) != AnimationType.None)
				{
					Size docView = this.ContentSize;
					// For a bounce the position is held between 0 and the document length minus
					// the visible width, so the text ends stop at the view edges.
					int maxPos = doc.Width - docView.Width;
					if (nextPos.X > maxPos)
					{
						nextPos.X = maxPos;
						m_moveOffset = -m_moveOffset;
					}
					else if (nextPos.X < 0)
					{
						nextPos.X = 0;
						m_moveOffset = -m_moveOffset;
					}
				}
				if (nextPos.X < 0)
				{
					// Adding three document lengths keeps the modulo result non-negative for a
					// step smaller than that.
					nextPos.X += 3 * doc.Width;
				}
				nextPos.X = nextPos.X % doc.Width;
			}
			else if (doc.Height > 0)
			{
				nextPos.Y += this.m_moveOffset;	// move text
				if ((m_animationType & AnimationType.OnBlockEndVertical) != AnimationType.None)
				{
					int docHeight = this.ContentSize.Height;
					int maxPos = doc.Height - docHeight;
					if (nextPos.Y > maxPos)
					{
						nextPos.Y = maxPos;
						m_moveOffset = -m_moveOffset;
					}
					else if (nextPos.Y < 0)
					{
						nextPos.Y = 0;
						m_moveOffset = -m_moveOffset;
					}
				}
				if (nextPos.Y < 0)
				{
					nextPos.Y += 3 * doc.Height;
				}
				nextPos.Y = nextPos.Y % doc.Height;
			}
			return nextPos;
		}

		private void AnimationTimerTick(object sender, System.EventArgs e)
		{
			Controls.UIElementControl ec = this.ElementContainer;
			// Ticks are skipped while any touch scroller is active so the user's drag is not
			// fought by the animation.
			if (ec != null && !ec.IsDisposed && Internals.TouchScrollHelper.NoActiveScrollers)
			{
				MoveToNextPos();
			}
		}

		/// <summary>
		/// Animates UIAnimatedLabel
		/// </summary>
		private void MoveToNextPos()
		{
			Controls.UIElementControl ec = this.ElementContainer;
			if (ec == null || ec.IsDisposed)
			{
				return;
			}

			// text is moved only when another scroll is not in progress 
			if (!this.IsScrolling)
			{
				if (this.TouchScrollDirection == ScrollDirection.None)
				{
					StopAnimation();
					return;
				}
				else if (Visible)
				{
					// Hidden labels get a 200 ms interval below and a stalled move gets 5 ms; this
					// restores the normal interval.
					m_currentTimerInterval = m_timerInterval;

					Point curPos = ScrollPosition;
					// set new position
					Point nextPos = GetNextPosition();
					if (nextPos.X != curPos.X || nextPos.Y != curPos.Y)
					{
						SetScrollPosition(nextPos, ScrollType.Scroll);
					}
					else
					{
						// something wrong (may be labeltext is too small) - get out of the cycle, we want to repaint
						m_currentTimerInterval = 5;
					}
				}
				else
				{
					m_currentTimerInterval = 200;
				}
			}
		}
		#endregion

	}
}

/*
 * Draws a single text string that scrolls in a loop or bounces back and forth inside a
 * UIScrollView. The scroll view's document is the measured text plus a margin, and a WinForms
 * Timer moves the scroll position by a fixed step on each tick. OnLayoutUpdated measures the text
 * and decides whether it needs to scroll. CalculateTimerInterval turns the pixels-per-minute speed
 * into a step and an interval. GetNextPosition computes each new position, and OnPaint draws the
 * text at that offset, plus a second copy when looping so the gap wraps seamlessly. Property
 * setters pause the timer, change state, then resume it only if it had been running.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Controls;
using Renvaren.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a label that can have it's text animated.
	/// </summary>
	public class UIAnimatedLabel : UIScrollView
	{
		/// <summary>
		/// A DPI-scaled gap added to the document along the animation axis, so looped copies of the
		/// text are separated by this space.
		/// </summary>
		static int m_textMargin = Renvaren.Controls.Constants.DPIScaleX(20);

		Timer m_animationTimer = null;
		/// <summary>
		/// The content width at the time of the last text measurement; OnResize compares against it
		/// to decide whether vertical (wrapped) text must be measured again.
		/// </summary>
		int m_contentWidth;

		/// <summary>
		/// Holds a text start index and length as ushort, so casting an index above 65535 wraps
		/// around.
		/// </summary>
		struct BlockInfo
		{
			public ushort	textIndex;
			public ushort	textSize;
			public Size		size;

			public BlockInfo(int index)
			{
				textIndex = (ushort)index;
				textSize = 0;
				size = Size.Empty;
			}
		}

		class TextBlocks : System.Collections.Generic.List<BlockInfo>
		{
			public void AnalyzeText(string txt)
			{
				this.Clear();
			}
		}

		/// <summary>
		/// Initializes a new instance of the UIAnimatedLabel class.
		/// </summary>
		public UIAnimatedLabel() : this(null, null) { }

		///	<exclude/>
		internal UIAnimatedLabel(UIStyle style, string name)
			: base(style, name)
		{
			// Looping is on by default to match the default FromRightToLeft animation, and scroll
			// bars are hidden because the scrolling is driven by the timer.
			SetFlags(ScrollViewFlags.LoopScrollEnabled);
			ScrollBarsVisibility = ScrollBars.None;
		}

		///<exclude/>
		override internal ElementInternalFlags DefaultFlags() { return ElementInternalFlags.ClipContent | ElementInternalFlags.TransparentMouse; }

		///	<exclude/>
		protected override void Dispose(bool disposing)
		{
			// When disposing, StopAnimation disposes the timer; on the finalizer path only the
			// reference is dropped.
			if (disposing)
				StopAnimation();
			else
			{
				if (m_animationTimer != null)
				{
					// Disposing the timer in the finalizer can throw.
					m_animationTimer = null;
				}
			}
			base.Dispose(disposing);
		}

		///	<exclude/>
		protected override bool ShouldSerializeScrollBarsVisibility()
		{
			// The constructor sets None, so the property is serialized only when it differs from
			// that value.
			return ScrollBarsVisibility != ScrollBars.None;
		}

		/// <summary>
		/// Gets the text displayed in the label. This property can be set by <see cref="Renvaren.UIElements.UIAnimatedLabel.TextFormat">TextFormat</see>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string DisplayText { get { return string.Format(m_formatString, Text); } }

		/// <summary>
		/// Used with string.Format, so a format without {0} shows the format text unchanged, and
		/// stray braces make DisplayText throw FormatException.
		/// </summary>
		private string m_formatString = "{0}";
		/// <summary>
		/// Gets or sets the format to show the text in the label.
		/// The value should contain '{0}' which will be replaced by label text property. 
		/// <example>The sample code below shows a label that says "This is a running text!".
		/// <code>
		/// animatedLabel1.Text = "This is a running text!";
		/// animatedLabel1.TextFormat = "This is a {0}";
		/// </code>
		/// </example>
		/// </summary>
		[DefaultValue(@"{0}")]
		public string TextFormat
		{
			get { return m_formatString; }
			set
			{
				if (m_formatString != value)
				{
					// Clearing the cached size makes the next OnLayoutUpdated measure the new
					// display text.
					m_textSize = Size.Empty;
					m_formatString = value;
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Overrides <see cref="Renvaren.UIElements.UIElement.Text">Text</see> property.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				// Cleared on every assignment, even when the text is unchanged, so the layout
				// always measures again.
				m_textSize = Size.Empty;
				base.Text = value;
				UpdateLayout();
			}
		}

		private AnimationType m_animationType = AnimationType.FromRightToLeft;
		/// <summary>
		/// Gets or sets one of the AnimationType values.
		/// </summary>
		[DefaultValue(AnimationType.FromRightToLeft)]
		public AnimationType AnimationType
		{
			get { return m_animationType; }
			set
			{
				if (m_animationType != value)
				{
					// Pause returns true only if the timer was running, so the animation is
					// resumed at the end only in that case.
					bool wasPaused = Pause(true);
					m_animationType = value;
					CalculateTimerInterval();
					// Looping is enabled only for the four From types; the bounce types reverse
					// direction at the ends instead of wrapping.
					EnableScrollInLoop((m_animationType & (AnimationType.FromLeftToRight | AnimationType.FromRightToLeft | AnimationType.FromUpToDown | AnimationType.FromDownToUp)) != 0);
					UpdateLayout();
					if (wasPaused) Pause(false);
				}
			}
		}

		private int m_animationSpeed = 3000;
		/// <summary>
		/// Gets or sets animation speed. Only animations coming from 
		/// left/right or up/down are controlled via this property. 
		/// Size measure is pixels per minute.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The 'AnimationSpeed' must be greater than 0.</exception>
		[DefaultValue(3000)]
		public int AnimationSpeed
		{
			get { return m_animationSpeed; }
			set
			{
				if (m_animationSpeed != value)
				{
					// Zero or negative speeds are rejected because CalculateTimerInterval divides
					// by the per-millisecond rate.
					if (value < 1) throw new ArgumentOutOfRangeException("AnimationSpeed", string.Format("Value of '{0}' is not valid for 'AnimationSpeed'. 'AnimationSpeed' must be greater than 0.", value));
					bool wasPaused = Pause(true);
					m_animationSpeed = value;
					// A stopped or paused label is not recalculated here; StartAnimation calls
					// CalculateTimerInterval when it creates a new timer.
					if (wasPaused)
					{
						CalculateTimerInterval();
						Pause(false);
					}
				}
			}
		}

		private int m_timerInterval = 30;
		private int m_currentTimerInterval = 30;
		private int m_moveOffset = 1;
		private int CalculateTimerInterval()
		{
			// This is the number of pixels per millisecond, despite the variable name. Example
			// with the default 3000: 0.05 px/ms, so the offset is 1.5, rounded to a step of 2, and
			// the interval is 2/0.05 = 40 ms, which gives 50 px/s.
			double perSec = (m_animationSpeed) / 60000.0;
			double offset = 30 * perSec;
			// Steps below one pixel are raised to 1, and the interval grows instead; at 600 px/min
			// the rate is 0.01 px/ms, giving a 1 px step every 100 ms.
			if (offset < 1)
				m_moveOffset = 1;
			else
				m_moveOffset = (int)(offset + 0.5);
			m_timerInterval = (int)(m_moveOffset / perSec);

			// The interval is clamped to at least 20 ms, and the step is recomputed from the
			// clamped value.
			if (m_timerInterval < 20)
			{
				m_timerInterval = 20;
				m_moveOffset = (int)(m_moveOffset * perSec);
			}

			// The step is positive for the left-to-right and up-to-down kinds, both running and
			// bouncing, and negative for every other type.
			if ((m_animationType & (AnimationType.FromLeftToRight | AnimationType.BounceLeftToRight | AnimationType.FromUpToDown | AnimationType.BounceUpToDown)) == 0)
				m_moveOffset = -m_moveOffset;
			m_currentTimerInterval = m_timerInterval;
			return m_timerInterval;
		}

		/// <summary>
		/// Resets text start position to correct position for current animation type.
		/// </summary>
		public void ResetTextPosition()
		{
			// Stopping first disposes the timer, so the position reset is not overwritten by a
			// pending tick.
			StopAnimation();
			ResetScrollPosition();
			InvalidateContent();
		}

		/// <summary>
		/// Gets indication whether animation is started or not.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AnimationStarted { get { return m_animationTimer != null; } }

		/// <summary>
		/// Method to resume previously stopped animation or start the cycle animation.
		/// </summary>
		public bool StartAnimation()
		{
			if (m_animationTimer == null)
			{
				CalculateTimerInterval();
				// The timer is created disabled; Pause(false) then enables it, sets the
				// IsAnimating flag, and reports that the animation started.
				m_animationTimer = new Timer();
				m_animationTimer.Tick += new EventHandler(this.AnimationTimerTick);
				m_animationTimer.Interval = m_timerInterval;
				m_animationTimer.Enabled = false;
			}
			return Pause(false);
		}

		/// <summary>
		/// Method tostop ongoing animation. Use StartAnimation to start animation again.
		/// </summary>
		public bool StopAnimation()
		{
			if (m_animationTimer != null)
			{
				// Returns true only if a timer existed. Afterwards AnimationStarted is false, and
				// StartAnimation builds a new timer.
				m_animationTimer.Dispose();
				m_animationTimer = null;
				ResetFlags(ElementInternalFlags.IsAnimating);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only when the call changes the state. Pausing while already paused,
		/// resuming while already running, or calling with no timer all return false.
		/// </summary>
		private bool Pause(bool bPause)
		{
			if (m_animationTimer != null)
			{
				bool bIsAnimating = this.HasFlags(ElementInternalFlags.IsAnimating);
				if (bPause)
				{
					if (bIsAnimating)
					{
						ResetFlags(ElementInternalFlags.IsAnimating);
						CloseScrollHelper();
						m_animationTimer.Enabled = false;
						return true;
					}
				}
				else if (!bIsAnimating)
				{
					SetFlags(ElementInternalFlags.IsAnimating);
					GetScrollHelper(true);
					// The interval is reapplied on each resume, so a value from
					// CalculateTimerInterval takes effect when the timer restarts.
					m_animationTimer.Interval = m_timerInterval;
					m_animationTimer.Enabled = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Occurs to paint content of the element.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			string displayText = DisplayText;
			if (!string.IsNullOrEmpty(displayText))
			{
				ScrollDirection animationDir = TouchScrollDirection;
				DrawStringOptions options = 0;
				Rectangle textStartRect;
				Rectangle textRect = rect;
				Rectangle clipRect = e.Clip.Rectangle;
				// DocumentSize includes m_textMargin along the animated axis, so the wrap period
				// below is the text plus its gap.
				Size textSize = this.DocumentSize;
				if (animationDir == ScrollDirection.None)
					textStartRect = rect;
				else
				{
					// Horizontal scrolling draws the text unwrapped. It is centred vertically
					// unless the alignment is top or bottom, and for bottom alignments it is
					// placed against the lower edge.
					if (animationDir == ScrollDirection.Horizontal)
					{
						switch (TextAlignment)
						{
							case Alignment.TopLeft:
							case Alignment.TopRight:
							case Alignment.TopCenter:
							case Alignment.BottomLeft:
							case Alignment.BottomRight:
							case Alignment.BottomCenter:
								break;
							default:
								rect.Y += (rect.Height - textSize.Height) / 2;
								break;
						}
						switch (TextAlignment)
						{
							case Alignment.BottomLeft:
							case Alignment.BottomRight:
							case Alignment.BottomCenter:
								rect.Y = rect.Bottom - textSize.Height;
								break;
						}

						options = DrawStringOptions.NoWrap;
					}
					textStartRect = new Rectangle(rect.X, rect.Y, textSize.Width, textSize.Height);
				}
				Point scrollPos = this.ScrollPosition;
				Point viewPos = this.ViewOrigin;
				if (textSize.Width > 0)
				{
					// C# % keeps the sign of the dividend, so negative positions are first shifted
					// by 20 periods. Example: width 100 and X = -30 gives 1970 % 100 = 70.
					if (scrollPos.X < 0)
						scrollPos.X += (20 * textSize.Width);
					scrollPos.X %= textSize.Width;
				}
				if (textSize.Height > 0)
				{
					if (scrollPos.Y < 0)
						scrollPos.Y += (20 * textSize.Height);
					scrollPos.Y %= textSize.Height;
				}
				textStartRect.Offset(viewPos.X - scrollPos.X, viewPos.Y - scrollPos.Y);
				DrawString(e.Graphics, displayText, textStartRect, options);
				if (HasFlags(ScrollViewFlags.LoopScrollEnabled))
				{
					// The first copy's visible part decides where the second copy goes. If the
					// copy ends before the right edge, the next copy is drawn after it; if it
					// starts after the left edge, the previous copy is drawn before it.
					textStartRect.Intersect(rect);
					if (animationDir == ScrollDirection.Horizontal)
					{
						// A wrap copy is needed only when the text with its margin is wider than
						// the view; otherwise one draw covers it.
						if (textRect.Width < textSize.Width)
						{
							if (textStartRect.Right < rect.Right)
							{
								textStartRect.X = textStartRect.Right;
								textStartRect.Width = rect.Width;
								DrawString(e.Graphics, displayText, textStartRect, options);
							}
							else if (textStartRect.Left > rect.Left)
							{
								textStartRect.X = textStartRect.Left - textSize.Width;
								textStartRect.Width = textSize.Width;
								DrawString(e.Graphics, displayText, textStartRect, options);
							}					
						}
					}
					else if (textRect.Height < textSize.Height)
					{
						if (textStartRect.Bottom < rect.Bottom)
						{
							textStartRect.Y = textStartRect.Bottom;
							textStartRect.Height = rect.Height;
							DrawString(e.Graphics, displayText, textStartRect, options);
						}
						else if (textStartRect.Top > rect.Top)
						{
							textStartRect.Y = textStartRect.Top - textSize.Height;
							textStartRect.Height = textSize.Height;
							DrawString(e.Graphics, displayText, textStartRect, options);
						}
					}
				}
			}
		}

		/// <exclude/>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			m_textSize = Size.Empty;
			base.OnFontChanged(fontOwner, font);
			UpdateLayout();
		}

		/// <exclude/>
		protected override void OnResize(Size newCtrlSize)
		{
			// The width affects layout only for vertical animations, because that text is wrapped
			// to the content width.
			bool horiz = (m_animationType & (AnimationType.FromDownToUp | AnimationType.FromUpToDown | AnimationType.BounceUpToDown | AnimationType.BounceDownToUp)) == 0;
			base.OnResize(newCtrlSize);
			if (!horiz && m_contentWidth != ContentSize.Width)
			{
				m_textSize = Size.Empty;
				UpdateLayout();
			}
		}

		private Size m_textSize = Size.Empty;
		/// <exclude/>
		protected internal override void OnLayoutUpdated()
		{		
			// The timer is paused while measuring so no tick moves a document whose size is
			// changing.
			string displayText = this.DisplayText;
			ScrollDirection t = ScrollDirection.None;
			Pause(true);
			if (string.IsNullOrEmpty(displayText))
			{
				SetDocument(0, 0, 1, 1);
				StopAnimation();
			}
			else
			{
				Size ss = ContentSize;
				bool vert = (m_animationType & (AnimationType.FromUpToDown | AnimationType.FromDownToUp | AnimationType.BounceUpToDown | AnimationType.BounceDownToUp)) != 0;
				// The measurement is cached until the text, format or font changes, or the width
				// changes for vertical text. Horizontal text is measured with no width limit so it
				// stays on one line.
				if (m_textSize.IsEmpty)
				{
					int maxWidth = vert ? ContentSize.Width : int.MaxValue;
					if (ElementContainer != null)
					{
						using (System.Drawing.Graphics g = ElementContainer.CreateGraphics())
						{
							m_textSize = MeasureString(g, displayText, maxWidth);
						}
					}
					else
					{
						// With no hosting control to create a Graphics from, a ScreenGraphics is
						// used for measuring.
						using (Renvaren.Drawing.ScreenGraphics fakeGraphics = new Renvaren.Drawing.ScreenGraphics())
						{
							m_textSize = MeasureString(fakeGraphics.Graphics, displayText, maxWidth);
						}
					}
					m_contentWidth = ss.Width;
				}
				Size doc = m_textSize;

				if (vert)
				{
					doc.Height += m_textMargin;
					// Scrolling is enabled only when the text is larger than the view along the
					// animated axis; otherwise the direction is None and the next tick stops the
					// animation.
					t = ss.Height < m_textSize.Height ? ScrollDirection.Vertical : ScrollDirection.None;
				}
				else
				{
					doc.Width += m_textMargin;
					t = ss.Width < m_textSize.Width ? ScrollDirection.Horizontal : ScrollDirection.None;
				}
				this.SetDocument(doc.Height, doc.Width, 1, 1);
				this.TouchScrollDirection = t;
			}
			// This restarts the timer whenever one exists, including one that was paused before
			// this call; after the empty-text branch there is no timer, so it does nothing.
			Pause(false);
		}

		Point GetNextPosition()
		{
			Point start = ScrollPosition;
			Size doc = DocumentSize;

			if (TouchScrollDirection == ScrollDirection.Horizontal && doc.Width > 0)
			{
				// For bounce types the position is clamped to 0..(document − view) and the step
				// sign is flipped at either end. Example: document 200, view 150, max 50; X = 49
				// with a step of +2 becomes 50, and the step becomes −2.
				start.X += m_moveOffset;

				if ((m_animationType & (AnimationType.BounceLeftToRight | AnimationType.BounceRightToLeft)) != 0)
				{
					Size content = ContentSize;
					int width = content.Width;

					int max = doc.Width - width;
					if (start.X > max)
					{
						start.X = max;
						m_moveOffset = -m_moveOffset;
					}
					else if (start.X < 0)
					{
						start.X = 0;
						m_moveOffset = -m_moveOffset;
					}
				}
				// Adding three periods before % keeps the result non-negative. Example: width 120
				// and X = −1 gives 359 % 120 = 119.
				if (start.X < 0) start.X += 3 * doc.Width;
				start.X = start.X % doc.Width;
			}
			else if (doc.Height > 0)
			{
				start.Y += m_moveOffset;

				if ((m_animationType & (AnimationType.BounceUpToDown | AnimationType.BounceDownToUp)) != 0)
				{
					int height = ContentSize.Height;
					int max = doc.Height - height;
					if (start.Y > max)
					{
						start.Y = max;
						m_moveOffset = -m_moveOffset;
					}
					else if (start.Y < 0)
					{
						start.Y = 0;
						m_moveOffset = -m_moveOffset;
					}
				}
				if (start.Y < 0) start.Y += 3 * doc.Height;
				start.Y = start.Y % doc.Height;
			}
			return start;
		}

		private void AnimationTimerTick(object sender, EventArgs e)
		{
			// The label moves only while its hosting control is alive and the
			// TouchScrollHelper.NoActiveScrollers property reports true.
			if (ElementContainer != null && !ElementContainer.IsDisposed && Renvaren.UIElements.Internals.TouchScrollHelper.NoActiveScrollers) 
				MoveToNextPos();
		}

		private void MoveToNextPos()
		{
			UIElementControl c = ElementContainer;
			if (c == null || c.IsDisposed)
				return;
			// Ticks are skipped while the view is already scrolling, so timer steps do not fight a
			// scroll in progress.
			if (!IsScrolling)
			{
				if (TouchScrollDirection == ScrollDirection.None)
				{
					StopAnimation();
					return;
				}

				if (Visible)
				{
					m_currentTimerInterval = m_timerInterval;
					Point startPos = this.ScrollPosition;
					Point pt = GetNextPosition();
					if (pt.X != startPos.X || pt.Y != startPos.Y)
					{
						SetScrollPosition(pt, ScrollType.Scroll);
					}
					else
						m_currentTimerInterval = 5;
				}
				else
					m_currentTimerInterval = 200;
			}
		}
	}
}

/*
 * Turns touch drags on one UIScrollView into scrolling, flings, bounce-back and snapping. The
 * constructor reads the view's extents into horizontal and vertical ScrollParams and sets
 * capability flags. The move handlers pick an axis from the shared UIElementControl.MouseGesture.
 * When this view cannot scroll along that axis they hand the gesture to a scrollable parent;
 * otherwise they move the view by the finger's delta. Mouse-up converts the gesture speed into an
 * Autoscroll fling. A background thread then marshals ThreadMove onto the view's container every
 * FrameDelay ms until Close. The UI handlers and the worker share all mode state through the
 * m_flags bitfield.
 */
using System;
using System.Drawing;
using System.Threading;
using Renvaren.UIElements.Controls;


namespace Renvaren.UIElements.Internals
{
	#region Touch scrolling

	internal class TouchScrollHelper : IDisposable
	{
		/// <summary>
		/// The press point becomes pLastPosition, so the first drag delta is measured from where
		/// the finger went down.
		/// </summary>
		public TouchScrollHelper(UIScrollView view, ScrollDirection mode, int friction)
		{
			Size documentSize = view.ContentRectangle.Size;
			ScrollSnapMode snapMode = view.SnapMode;
			// Only Dispose(true) decrements this counter, so NoActiveScrollers turns true only
			// after every helper has been disposed explicitly.
			m_scrollerCounter++;
			m_ScrollView = view;
			m_autoscroll = new Autoscroll(0);
			m_hSizes = new ScrollParams(view, documentSize, true);
			m_vSizes = new ScrollParams(view, documentSize, false);
			m_autoscroll.Friction = friction;
			
			// Both lets the two axes scroll together; CanScrollIn_H_or_V records that both axes
			// can scroll but only one at a time.
			if (view.TouchScrollDirection == Renvaren.UIElements.ScrollDirection.Both)
				m_flags |= AutoScrollFlags.CanScrollIn_H_and_V;
			else if (m_vSizes.CanScroll && m_hSizes.CanScroll)
				m_flags |= AutoScrollFlags.CanScrollIn_H_or_V;

			if ((snapMode == ScrollSnapMode.SnapToPage)) 
				m_flags |= AutoScrollFlags.CanSnapToPage;
			else if (snapMode != ScrollSnapMode.None) 
				m_flags |= AutoScrollFlags.CanSnap;

			pLastPosition = UIElementControl.MouseGesture.DownPosition;

		}

		/// <summary>
		/// Re-reads both axes' extents after the view's content changes.
		/// </summary>
		public void OnDocumentSizeChanged()
		{
			m_hSizes.RecalculateDocumentSize(m_ScrollView,true);
			m_vSizes.RecalculateDocumentSize(m_ScrollView,false);
		}

		~TouchScrollHelper()
		{
			Dispose(false);
		}

		#region IDisposable Members

		public virtual void Dispose()
		{
			Dispose(true);
		}
		#endregion
		
		/// <summary>
		/// Setting _Disposed makes the worker loop exit at its next check; Close(true) skips the
		/// final scroll position and the ScrollFinished event.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				_Disposed = true;
				m_scrollerCounter--;
				Close(true);
			}else{
				if (m_autoscroll.AutoThread != null) m_autoscroll.AutoThread = null;
			}
		}


		public event EventHandler ScrollFinished;

		/// <summary>
		/// The IsClosing bit makes repeated calls return at once. Resetting m_flags to IsClosing
		/// alone clears the direction bits, which makes IsScrolling false and stops the worker.
		/// </summary>
		public void Close(bool scrollerDisposing)
		{
			if ((m_flags & AutoScrollFlags.IsClosing) != 0)
				return;
			m_flags |= AutoScrollFlags.IsClosing;
			if (m_autoscroll.AutoThread != null) 
			{
				// Clearing AutoThread makes the worker's thread-id check fail, so it leaves its
				// loop.
				_Disposed = true; 
				GC.SuppressFinalize(this);
				m_autoscroll.AutoThread = null;
			}
			if (!scrollerDisposing)
			{
				// The view receives End before the direction bits are wiped.
				if (IsScrolling) 
					SetScrollPos(m_ScrollView.ScrollPosition, ScrollType.End);
				m_flags = AutoScrollFlags.IsClosing;
				m_hSizes.FinishPos = m_vSizes.FinishPos = 0;
				if (ScrollFinished != null) 
					ScrollFinished(this, EventArgs.Empty);
			}
			m_flags = AutoScrollFlags.IsClosing;
		}

		/// <summary>
		/// A zero m_continueTimeout turns AnotherShortMove off. The view then jumps straight to the
		/// finish position and the autoscroll state is reset.
		/// </summary>
		internal void StopCurrentScroll()
		{
			m_continueTimeout = 0;
			if (IsScrolling)
			{
				m_flags &= ~AutoScrollFlags.TouchMove;
				if (m_autoscroll.AutoThread != null) 
				{
					GC.SuppressFinalize(this);
					m_autoscroll.AutoThread = null;
				}
				if (!IsAtFinishPos())
					m_ScrollView.SetScrollPosition(new Point(m_hSizes.FinishPos, m_vSizes.FinishPos),ScrollType.End);
			}
			m_autoscroll.Reset();
		}

		/// <summary>
		/// The view sees Start, then Scroll calls, then End. An End arriving before any Start is
		/// dropped. Only the horizontal EnableLoopScroll decides whether both coordinates go
		/// through ValidatePos.
		/// </summary>
		internal void SetScrollPos(Point pos, ScrollType type)
		{
			if (!m_hSizes.EnableLoopScroll)
			{
				pos.X = m_hSizes.ValidatePos(pos.X);
				pos.Y = m_vSizes.ValidatePos(pos.Y);
			}
			if ((m_flags & AutoScrollFlags.ScrollStarted) == 0)
			{
				if (type == ScrollType.End) 
					return;
				m_flags |= AutoScrollFlags.ScrollStarted;
				m_ScrollView.SetScrollPosition(pos, ScrollType.Start);
			}
			else
			{
				if (type == ScrollType.End)
				{
					if (!IsAtFinishPos())
						m_ScrollView.SetScrollPosition(new Point(m_hSizes.FinishPos, m_vSizes.FinishPos), type);
					else
						m_ScrollView.SetScrollPosition(m_ScrollView.ScrollPosition, type);
					m_flags &= ~AutoScrollFlags.ThreadRunning;
				}
				else
					m_ScrollView.SetScrollPosition(pos, ScrollType.Scroll);
			}
		}
		
		public bool CanScrollHorizontal()
		{
			return m_hSizes.CanScroll;
		}

		public bool CanScrollVertical()
		{
			return m_vSizes.CanScroll;
		}

		/// <summary>
		/// The finger delta is subtracted. A downward drag of 20 px at a vertical position of 100
		/// gives org.Y = 80. Only axes whose direction bit is set are written.
		/// </summary>
		public bool OnChangePos(ref Point org, int diffX, int diffY)
		{
			if ((diffX == 0) && (diffY == 0))
				return false;
			
			if ((m_flags & AutoScrollFlags.CanScrollIn_H_and_V) == 0)
			{
				if (!IsScrollingHorizontally) diffX = 0;
				if (!IsScrollingVertically) diffY = 0;
			}
			
			if (IsScrollingHorizontally) 
				org.X = m_ScrollView.ScrollPosition.X - diffX;
			if (IsScrollingVertically) 
				org.Y = m_ScrollView.ScrollPosition.Y - diffY;
			
			return org != m_ScrollView.ScrollPosition;
		}



		/// <summary>
		/// True when either coordinate lies below 0 or beyond its MaxScrollPos; vertical loop
		/// scrolling turns the check off.
		/// </summary>
		public bool IsScrolledOutside()
		{
			if (m_vSizes.EnableLoopScroll) return false;
			Point curHPosPoint = m_ScrollView.ScrollPosition;
			if (curHPosPoint.Y < 0 ||
				curHPosPoint.X < 0 || 
				curHPosPoint.Y > m_vSizes.MaxScrollPos || 
				curHPosPoint.X > m_hSizes.MaxScrollPos)
				return true;
			return false;
		}

		/// <summary>
		/// A UIRoller checks only the vertical axis and uses SetSlowRollerFinishPos below 400 px/s;
		/// other views require both axes to be at their finish positions.
		/// </summary>
		private bool IsAtFinishPos()
		{
			Point curPos = m_ScrollView.ScrollPosition;
			bool ret;
			if (m_ScrollView is UIRoller)
			{
				if (Math.Abs(m_autoscroll.SpeedY) < 400)
					ret = m_vSizes.SetSlowRollerFinishPos(curPos.Y, m_autoscroll.SpeedY);
				else
					ret = m_vSizes.IsAtFinishPos(curPos.Y, m_autoscroll.SpeedY);
			}
			else
			{
				bool vectorX = m_hSizes.IsAtFinishPos(curPos.X, m_autoscroll.SpeedX);
				bool vectorY = m_vSizes.IsAtFinishPos(curPos.Y, m_autoscroll.SpeedY);
				ret = vectorX && vectorY;
			}

			return ret;
		}

		#region properties
		public static bool NoActiveScrollers { get { return m_scrollerCounter == 0; } }
		internal static int m_scrollerCounter = 0;


		/// <summary>
		/// The direction bits currently locked; IsScrolling is true when any of them is set.
		/// </summary>
		private AutoScrollFlags ScrollDirection { get { return (m_flags & AutoScrollFlags.TouchMove); } }
		private AutoScrollFlags ThreadMoveType { get { return (m_flags & AutoScrollFlags.THREAD_MOVE_MASK); } }
		public bool IsScrolling { get { return ScrollDirection != 0; } }
		public bool IsScrollingHorizontally { get { return (m_flags & AutoScrollFlags.HorizontalTouch) == AutoScrollFlags.HorizontalTouch; } }
		public bool IsScrollingVertically { get { return (m_flags & AutoScrollFlags.VerticalTouch) == AutoScrollFlags.VerticalTouch; } }
		#endregion

		public void OnGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			// With the thread mode cleared, the worker's ticks still run but ThreadMove does
			// nothing, so a running fling freezes under the new touch.
			m_flags &= ~(AutoScrollFlags.MouseEventEnded | AutoScrollFlags.THREAD_MOVE_MASK);
			pLastPosition = UIElementControl.MouseGesture.LastPosition;
		}



		/// <summary>
		/// A new touch during a fling in the same direction only records its timestamp and keeps
		/// the fling going; AnotherShortMove then ignores moves for 200 ms after it.
		/// </summary>
		public void OnContinueScroll(UIMouseEventArgs e, GestureDirection gesture)
		{
			m_continueTimeout = 0;
			m_flags &= ~AutoScrollFlags.MouseEventEnded;
			bLastTouchScrolling = (uint)ScrollDirection;
			pLastPosition = UIElementControl.MouseGesture.LastPosition;
			if(m_autoscroll.AutoThread != null && IsScrolling) 
			{
				UIElement call;
				var moveDirection = TestMoveChange(e, out call);
				if (moveDirection == ScrollDirection)
				{
					m_continueTimeout = UIElementControl.MouseGesture.LastPositionTime;
					return;
				}
			}

			OnMouseMove(e);
		}

		/// <summary>
		/// Returns the locked directions as they stand once both are set. For an axis this view
		/// cannot scroll, a dominant move looks for a scrollable parent; when none is found,
		/// ExternCtrlTested stops further lookups. Otherwise the result combines the scrollable
		/// axes that have moved.
		/// </summary>
		private AutoScrollFlags TestMoveChange(UIMouseEventArgs e, out UIElement scrollElement)
		{
			AutoScrollFlags rt = m_flags & AutoScrollFlags.TouchMove;
			scrollElement = null;
			
			if (rt != AutoScrollFlags.TouchMove) 
			{
				int vectorX = 0;
				int vectorY = 0;
				var SCtrlH = CanScrollHorizontal();
				var SCtrlV = CanScrollVertical();
				UIElementControl.MouseGesture.GetMoveVectors(ref vectorX, ref vectorY);
				if (((m_flags & AutoScrollFlags.ExternCtrlTestedH) == 0) && !SCtrlH)
				{
					// The horizontal move must exceed four times the vertical one, or 10 px when
					// the vertical move is zero; a vertical move of 5 needs more than 20.
					if (vectorX > (vectorY == 0 ? 10 : (vectorY * 4)))
					{
						UIScrollView sCtrl = UIElementControl.GetScrollableParent(m_ScrollView.Parent, e, GestureDirection.HorizontalTouch, 0);

						UIElement parentElement = sCtrl;
						scrollElement = sCtrl;
						if (parentElement != null)
							return AutoScrollFlags.HorizontalTouch;
						m_flags |= AutoScrollFlags.ExternCtrlTestedH;
					}
				}
				if (((m_flags & AutoScrollFlags.ExternCtrlTestedV) == 0) && !SCtrlV)
				{
					if((vectorX == 0 ? 10 : (vectorX * 4)) < vectorY)
					{
						UIScrollView sCtrl = UIElementControl.GetScrollableParent(m_ScrollView.Parent, e, GestureDirection.VerticalTouch, 0);

						UIElement parentElement = sCtrl;
						scrollElement = sCtrl;
						if (parentElement != null)
							return AutoScrollFlags.VerticalTouch;
						m_flags |= AutoScrollFlags.ExternCtrlTestedV;
					}
				}
				AutoScrollFlags n = AutoScrollFlags.NONE;
				if (SCtrlH && vectorX > 0) n |= AutoScrollFlags.HorizontalTouch;
				if (SCtrlV && vectorY > 0) n |= AutoScrollFlags.VerticalTouch;
				// Without CanScrollIn_H_and_V only the larger axis is kept, and a tie goes to
				// vertical; vectors (30, 20) give HorizontalTouch.
				if ((n == AutoScrollFlags.TouchMove) && ((m_flags & AutoScrollFlags.CanScrollIn_H_and_V) == 0))
				{
					if (vectorY < vectorX)
						n &= ~AutoScrollFlags.VerticalTouch;
					else
						n &= ~AutoScrollFlags.HorizontalTouch;
				}
				return n;
			}
			return rt;
		}

		/// <summary>
		/// True within 200 ms of the recorded continue touch, measured with gesture timestamps.
		/// </summary>
		bool AnotherShortMove { get { return (m_continueTimeout> 0 && (UIElementControl.MouseGesture.LastPositionTime - m_continueTimeout < 200));  } }

		public void OnMouseMove(UIMouseEventArgs e)
		{
			if (AnotherShortMove || ((m_flags & AutoScrollFlags.MouseEventEnded) != 0))
				return;
			UIElement scrollElement = null;
			AutoScrollFlags n = TestMoveChange(e, out scrollElement);
			// Clearing the thread mode stops any fling from moving the view while the finger drags
			// it.
			m_flags &= ~AutoScrollFlags.THREAD_MOVE_MASK;

			// Hands the gesture over: this helper closes, the parent becomes the active element,
			// the click is canceled and the parent starts its own gesture.
			if (scrollElement != null)
			{
				GestureDirection gesture = (n == AutoScrollFlags.HorizontalTouch) ? GestureDirection.HorizontalTouch : GestureDirection.VerticalTouch;
				Close(false);
				e.SetNewActiveElement(scrollElement, gesture);
				e.ClickCanceled = true;
				scrollElement.OnMouseGestureStarted(e, gesture);
				return;
			}

			var flags = ScrollDirection;
			// The first direction lock cancels the click and sends Start through SetScrollPos.
			if (flags == AutoScrollFlags.NONE)
			{
				if (n == AutoScrollFlags.NONE)
					return;
				
				m_flags |= n;
				e.ClickCanceled = true;
				
				m_ScrollView.OnTouchScrollDirectionChanged();
				SetScrollPos(m_ScrollView.ScrollPosition, ScrollType.Scroll);
			}
			else if (n != AutoScrollFlags.NONE && flags != n)
			{
				if ((m_flags & AutoScrollFlags.CanScrollIn_H_and_V) != 0)
				{
					e.ClickCanceled = true;

					m_flags &= ~AutoScrollFlags.TouchMove;
					m_flags |= n;
				}
				else if ((m_flags & AutoScrollFlags.CanScrollIn_H_or_V) != 0 && flags == AutoScrollFlags.NONE)
				{
					e.ClickCanceled = true;

					m_flags &= ~AutoScrollFlags.TouchMove;
					m_flags |= n;
					StopCurrentScroll();
					m_ScrollView.OnTouchScrollDirectionChanged();
				}
			}
			if (IsScrolling)
				OnDragMove(UIElementControl.MouseGesture.LastPosition);
		}

		public void OnMouseUp(UIMouseEventArgs e)
		{
			// Setting MouseEventEnded makes any later moves in this gesture be ignored.
			m_flags |= AutoScrollFlags.MouseEventEnded;
			// A canceled release, or one without movement, closes the helper at once and starts no
			// fling.
			if (e.UpEventCanceled || e.HasTouchMove == GestureDirection.None)
			{
				Close(false);
				return;
			}
			var curPos = UIElementControl.MouseGesture.LastPosition;
			if (IsScrolling)
				OnDragEnd(curPos);
			if (!IsScrolling)
				Close(false);
		}


		/// <summary>
		/// pLastPosition advances only when the view actually moves, so small deltas add up until
		/// they take effect.
		/// </summary>
		private void OnDragMove(Point curPos)
		{
			Point newHPos = m_ScrollView.ScrollPosition;
			int difX = curPos.X - pLastPosition.X;
			int difY = curPos.Y - pLastPosition.Y;
			if (OnChangePos(ref newHPos, difX, difY))
			{
				pLastPosition = curPos;
				SetScrollPos(newHPos, ScrollType.Scroll);
			}
		}

		/// <summary>
		/// The order matters: the final drag step comes first, then a bounce-back replaces the
		/// fling if the view is out of bounds. Page snapping skips the fling and animates straight
		/// to the finish position. With CanSnap, the fling speed is corrected so the projected stop
		/// lands on the nearest snap point.
		/// </summary>
		private void OnDragEnd(Point curPos)
		{
			if (!AnotherShortMove)
				OnDragMove(curPos);

			m_autoscroll.Reset();
			if (!IsScrollingOutside())
			{
				var utime = UIElementControl.MouseGesture.LastPositionTime;
				CalculateInitialSpeed(out m_autoscroll.SpeedX, out m_autoscroll.SpeedY);
				
				if ((m_flags & AutoScrollFlags.CanSnapToPage) == AutoScrollFlags.CanSnapToPage)
				{
					FinishScroll();
					return;
				}

				if (!m_autoscroll.StartAutoScroll(m_ScrollView.ScrollPosition, m_autoscroll.SpeedX, m_autoscroll.SpeedY, utime))
				{
					FinishScroll();
					return;
				}

				if ((m_flags & AutoScrollFlags.CanSnap) != 0)
				{
					Point lastPos = m_autoscroll.CalcLastPosition();
					Point flickPos = Point.Empty;
					
					flickPos.X = m_hSizes.GetNearestSnapPoint(lastPos.X, m_autoscroll.StartPos.X);
					flickPos.Y = m_vSizes.GetNearestSnapPoint(lastPos.Y, m_autoscroll.StartPos.Y);
					m_autoscroll.CorrectSpeed(flickPos, lastPos);
				}
				// An existing thread mode is kept; m_flags is passed whole because DoScrollLoop
				// masks it.
				DoScrollLoop(ThreadMoveType == 0 ? AutoScrollFlags.THREAD_MOVE : m_flags);
			}
		}

		/// <summary>
		/// Only a locked axis gets a speed; the other axis gets 0.
		/// </summary>
		private void CalculateInitialSpeed(out double SpeedX, out double SpeedY)
		{
			SpeedX = IsScrollingHorizontally ? UIElementControl.MouseGesture.CalcSpeed(true) : 0;
			SpeedY = IsScrollingVertically ? UIElementControl.MouseGesture.CalcSpeed(false) : 0;
		}

		/// <summary>
		/// Has side effects: an out-of-bounds view is either closed or given a bounce-back
		/// animation.
		/// </summary>
		private bool IsScrollingOutside()
		{
			if (IsScrolledOutside())
			{
				if (IsAtFinishPos())
					Close(false);
				else
					DoScrollLoop(AutoScrollFlags.THREAD_FINISHING);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only when an animation toward the finish position was started.
		/// </summary>
		private bool FinishScroll()
		{
			if (IsScrolling)
			{
				if (!IsAtFinishPos())
				{
					// Snapping animates to the finish position the same way as the bounce-back.
					DoScrollLoop((m_flags & AutoScrollFlags.CanSnap) != 0 ? AutoScrollFlags.THREAD_FINISHING : AutoScrollFlags.THREAD_MOVE);
					return true;
				}
				else
					Close(false);
			}
			return false;
		}

		/// <summary>
		/// FrameDelay is the milliseconds between frames; BoundsFinishing is the length in
		/// milliseconds of a finishing animation.
		/// </summary>
		public const int FrameDelay = 25;
		public const uint BoundsFinishing = 300;

		/// <summary>
		/// Replaces the thread mode and, for finishing, sets a deadline 300 ms ahead. A thread is
		/// started only when none exists; a running thread picks up the new mode on its next tick.
		/// </summary>
		private void DoScrollLoop(AutoScrollFlags mode)
		{
			m_flags &= ~AutoScrollFlags.THREAD_MOVE_MASK; //remove thread flags
			m_flags |= mode & AutoScrollFlags.THREAD_MOVE_MASK;
			if ((m_flags & AutoScrollFlags.THREAD_FINISHING) == AutoScrollFlags.THREAD_FINISHING)
				m_autoscroll.EndTime = (uint)(Environment.TickCount + BoundsFinishing);
			if (m_autoscroll.AutoThread == null)
			{
				m_autoscroll.AutoThread = new Thread(new ThreadStart(ScrollLoopThreadWorker));
				m_autoscroll.AutoThread.IsBackground = true;
				m_autoscroll.AutoThread.Priority = ThreadPriority.Normal;
				m_autoscroll.AutoThread.Start();
			}
		}

		/// <summary>
		/// Each tick posts ThreadMove to the UI thread, sleeps 25 ms, then waits for that call to
		/// finish, so at most one call is pending. The id check makes a replaced thread exit.
		/// Exceptions end the loop silently.
		/// </summary>
		private void ScrollLoopThreadWorker()
		{
			int id = Thread.CurrentThread.ManagedThreadId;
			try
			{
				while (!_Disposed && IsScrolling && m_autoscroll.AutoThread != null && id == m_autoscroll.AutoThread.ManagedThreadId)
				{
					var time = (uint)Environment.TickCount;
					IAsyncResult a = m_ScrollView.ElementContainer.BeginInvoke(new Action(ThreadMove));
					Thread.Sleep(FrameDelay);
					if (!a.IsCompleted) a.AsyncWaitHandle.WaitOne();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Clears AutoThread only if it still belongs to this thread or the helper is
				// disposed.
				if (m_autoscroll.AutoThread != null && (_Disposed || id == m_autoscroll.AutoThread.ManagedThreadId))
					m_autoscroll.AutoThread = null;
			}
		}

		/// <summary>
		/// The mode is cleared first, so each branch has to set its bit again to get another frame;
		/// otherwise the next tick does nothing.
		/// </summary>
		private void ThreadMove()
		{
			var flags = ThreadMoveType;
			m_flags &= ~AutoScrollFlags.THREAD_MOVE_MASK;

			switch (flags)
			{
				case AutoScrollFlags.THREAD_FINISHING:
					if (IsScrolling)
					{
						Point curFPos = m_ScrollView.ScrollPosition;
						var time = (uint)Environment.TickCount;
						int posX = curFPos.X,
							posY = curFPos.Y;
						// The milliseconds left before the deadline; RecalculateOrigin keeps the
						// animation going for as long as either axis returns true.
						int rtime = (int)(m_autoscroll.EndTime - time);

						bool finishingY = m_vSizes.RecalculateOrigin(ref posY, rtime);
						bool finishingX = m_hSizes.RecalculateOrigin(ref posX, rtime);
						
						if (finishingX || finishingY)
						{
							m_flags |= AutoScrollFlags.THREAD_FINISHING;
							SetScrollPos(new Point(posX, posY), ScrollType.Scroll);
						}
						else
							Close(false);
					}
					break;
				case AutoScrollFlags.THREAD_MOVE:
					uint time1 = m_autoscroll.NextFrameTime();

					// Once the fling time is over, the helper closes if the view is at its finish
					// position; otherwise it switches to a 300 ms finishing animation.
					if (time1 >= m_autoscroll.EndTime)
					{
						if (IsAtFinishPos())
							Close(false);
						else
						{
							m_autoscroll.EndTime = (uint)(Environment.TickCount + BoundsFinishing);
							m_flags |= AutoScrollFlags.THREAD_FINISHING;
						}
					}
					else if (!IsScrollingOutside())
					{
						if (time1 >= m_autoscroll.EndTime)
							time1 = m_autoscroll.EndTime;
						else
							m_flags |= AutoScrollFlags.THREAD_MOVE;
						Point newPos = m_autoscroll.CalcPositionInTime(time1);
						SetScrollPos(newPos, ScrollType.Scroll);
					}
					// Reached when no branch re-armed a mode; FinishScroll does nothing if Close
					// has already cleared the direction bits.
					if ((m_flags & AutoScrollFlags.THREAD_MOVE_MASK) == 0)
						// Slow scrolling - snap if needed
						FinishScroll();
					break;
			}
		}

		private UIScrollView m_ScrollView;
		
		private AutoScrollFlags m_flags;

		private ScrollParams m_hSizes;
		private ScrollParams m_vSizes;

		private Autoscroll m_autoscroll;

		/// <summary>
		/// The finger position from which the last applied drag step was measured.
		/// </summary>
		private Point pLastPosition;
		private uint bLastTouchScrolling = 0;
		/// <summary>
		/// Also read by the worker thread as its stop signal.
		/// </summary>
		private bool _Disposed = false;
		/// <summary>
		/// The gesture timestamp of a continue touch; 0 disables the short-move window.
		/// </summary>
		private uint m_continueTimeout;
	}
	#endregion
}

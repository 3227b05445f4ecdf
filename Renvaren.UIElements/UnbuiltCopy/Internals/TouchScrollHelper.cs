/*
 * Runs touch-drag and inertial scrolling for one UIScrollView. Mouse events arrive as
 * OnGestureStarted, OnContinueScroll or OnMouseMove, and then OnMouseUp. Moves set direction bits
 * in m_flags and drag the scroll position; a release turns the gesture speed into an AutoScroll
 * run. A background thread drives that run: every FrameDelay ms it posts ThreadMove to the view's
 * UI thread and waits for it to finish. ThreadMove either advances the inertia or settles the view
 * back into bounds or onto a snap point. Close ends everything, reduces m_flags to IsClosing and
 * raises ScrollFinished, while a static counter tracks live instances.
 */
using System;
using System.Drawing;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements.Internals
{
	internal class TouchScrollHelper : IDisposable
	{
		/// <summary>
		/// Counts instances that were created and not yet disposed; NoActiveScrollers reads it. It
		/// is shared by all instances and updated without locking.
		/// </summary>
		internal static int m_scrollerCounter;
		public const int FrameDelay = 25;
		public const uint BoundsFinishing = 300;

		/// <summary>
		/// Holds the capability bits (axes, snapping), the current touch direction, the pending
		/// thread mode and state bits such as IsClosing. Most state changes are done by masking
		/// this one field.
		/// </summary>
		AutoScrollFlags m_flags;
		UIScrollView m_ScrollView;
		/// <summary>
		/// Per-axis limits and finish and snap positions. The first is built with true and serves
		/// X; the second serves Y.
		/// </summary>
		ScrollParams m_hSizes;
		ScrollParams m_vSizes;
		AutoScroll m_autoscroll;

		/// <summary>
		/// The pointer position that drag deltas are measured from. It advances only when a move
		/// actually changed the scroll position, so small moves add up until they do.
		/// </summary>
		Point pLastPosition;
		uint bLastTouchScrolling;
		/// <summary>
		/// Set on dispose, or by Close while a worker runs; the worker loop stops when it sees it.
		/// </summary>
		bool _Disposed;
		EventHandler ef;
		public TouchScrollHelper(UIScrollView view, ScrollDirection mode, int friction)
		{
			Size docsize = view.ContentRectangle.Size;
			ScrollSnapMode snap = view.SnapMode;
			++m_scrollerCounter;

			m_ScrollView = view;
			m_autoscroll = new AutoScroll(0.0d);
			m_hSizes = new ScrollParams(view, docsize, true);
			m_vSizes = new ScrollParams(view, docsize, false);

			m_autoscroll.Friction = friction;

			// CanScrollIn_H_and_V lets one gesture move both axes. Otherwise, when both axes can
			// scroll, CanScrollIn_H_or_V lets the stronger axis be chosen per move.
			if (view.TouchScrollDirection == Renvaren.UIElements.ScrollDirection.Both)
			{
				m_flags |= AutoScrollFlags.CanScrollIn_H_and_V;
			}
			else
			{
				if (m_vSizes.CanScroll && m_hSizes.CanScroll)
					m_flags |= AutoScrollFlags.CanScrollIn_H_or_V;
			}

			// Page snapping and other snap modes set different flags; SnapToNone sets neither.
			if (snap == ScrollSnapMode.SnapToPage)
				m_flags |= AutoScrollFlags.CanSnapToPage;
			else if (snap != ScrollSnapMode.SnapToNone)
				m_flags |= AutoScrollFlags.CanSnap;

			pLastPosition = UIElementControl.MouseGesture.DownPosition;
		}

		/// <summary>
		/// Call this when the content size changes, so clamping and snap limits follow the new
		/// size.
		/// </summary>
		public void OnDocumentSizeChanged()
		{
			m_hSizes.RecalculateDocumentSize(m_ScrollView, true);
			m_vSizes.RecalculateDocumentSize(m_ScrollView, false);
		}

		~TouchScrollHelper()
		{
			Dispose(false);
		}

		public virtual void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The managed path marks the helper disposed, decrements the instance counter and closes
		/// without finishing the scroll or raising ScrollFinished. The finalizer path only detaches
		/// the worker thread.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				_Disposed = true;
				--m_scrollerCounter;
				Close(true);
			}
			else
			{
				if (m_autoscroll.AutoThread != null)
					m_autoscroll.AutoThread = null;
			}
		}

		public event EventHandler ScrollFinished
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				ef += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				ef -= value;
			}
		}

		public void Close(bool scrollerDisposing)
		{
			// Returns at once while IsClosing is set. Because the method leaves that bit set, the
			// finishing steps and the event run at most once.
			if ((m_flags & AutoScrollFlags.IsClosing) != 0)
				return;

			m_flags |= AutoScrollFlags.IsClosing;  // close if only finishing

			// Nulling AutoThread retires the worker, because both its loop and its finally block
			// compare against the current AutoThread.
			if (m_autoscroll.AutoThread != null)
			{
				_Disposed = true; // disable thread worker

				GC.SuppressFinalize(this);	// avoid hanging thread on SuppressFinalize()
				m_autoscroll.AutoThread = null;
			}

			// Only a non-disposing close snaps the view to its finish position with an End update,
			// clears the finish positions and raises ScrollFinished.
			if (!scrollerDisposing)
			{
				if (IsScrolling)
					SetScrollPos(m_ScrollView.ScrollPosition, ScrollType.End);

				m_flags = AutoScrollFlags.IsClosing;
				m_hSizes.FinishPos = m_vSizes.FinishPos = 0;

				if (ef != null)
					ef(this, EventArgs.Empty);
			}
			// Capability and direction bits are dropped too, so IsScrolling is false from here on.
			m_flags = AutoScrollFlags.IsClosing;
		}

		/// <summary>
		/// Aborts inertia. It clears the short-move window and the direction, retires the worker
		/// thread and jumps straight to the finish position.
		/// </summary>
		internal void StopCurrentScroll()
		{
			m_continueTimeout = 0;

			if (IsScrolling)
			{
				m_flags &= ~AutoScrollFlags.TouchMove;
				if (m_autoscroll.AutoThread != null)
				{
					GC.SuppressFinalize(this);	// avoid hanging thread on SuppressFinalize()
					m_autoscroll.AutoThread = null;
				}

				if (!IsAtFinishPos())
				{
					m_ScrollView.SetScrollPosition(new Point(m_hSizes.FinishPos, m_vSizes.FinishPos), ScrollType.End);
				}
			}

			m_autoscroll.Reset();
		}

		/// <summary>
		/// Each axis is clamped unless loop scrolling is enabled on the horizontal sizes. The first
		/// update of a scroll is always sent as Start, and an End that arrives before any Start is
		/// dropped. An End moves to the finish position when the view is not already there, and
		/// clears BoundsFinishing.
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
				return;
			}

			if (type == ScrollType.End)
			{
				if (!IsAtFinishPos())
					m_ScrollView.SetScrollPosition(new Point(m_hSizes.FinishPos, m_vSizes.FinishPos), type);
				else
					m_ScrollView.SetScrollPosition(m_ScrollView.ScrollPosition, type);
				m_flags &= ~AutoScrollFlags.BoundsFinishing;

			}
			else
				m_ScrollView.SetScrollPosition(pos, ScrollType.Scroll);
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
		/// Finger movement shifts the offset the opposite way: dragging 10 px right lowers
		/// ScrollPosition.X by 10. Only axes in the current touch direction change. Returns whether
		/// the result differs from the current position.
		/// </summary>
		public bool OnChangePos(ref Point org, int diffX, int diffY)
		{
			if (diffX == 0 && diffY == 0)
				return false;

			if ((m_flags & AutoScrollFlags.CanScrollIn_H_and_V) == 0)
			{
				if (!IsScrollingHorizontally)
					diffX = 0;
				if (!IsScrollingVertically)
					diffY = 0;
			}

			if (IsScrollingHorizontally)
				org.X = m_ScrollView.ScrollPosition.X - diffX;
			if (IsScrollingVertically)
				org.Y = m_ScrollView.ScrollPosition.Y - diffY;

			return org != m_ScrollView.ScrollPosition;
		}

		public bool IsScrolledOutside()
		{
			// Loop scrolling, checked on the vertical sizes, never counts as outside. Otherwise
			// any coordinate below 0 or above its axis maximum does.
			if (m_vSizes.EnableLoopScroll)
				return false;

			Point pos = m_ScrollView.ScrollPosition;

			return pos.Y < 0 || pos.X < 0 || pos.Y > m_vSizes.MaxScrollPos || pos.X > m_hSizes.MaxScrollPos;
		}

		bool IsAtFinishPos()
		{
			Point pos = m_ScrollView.ScrollPosition;
			// Rollers use only the vertical axis, and below a speed of 400 SetSlowRollerFinishPos
			// decides. Other views need both axes at their finish position, each checked with its
			// own speed.
			if (m_ScrollView is UIRoller)
			{
				if (Math.Abs(m_autoscroll.SpeedY) < 400)
					return m_vSizes.SetSlowRollerFinishPos(pos.Y, m_autoscroll.SpeedY);
				else
					return m_vSizes.IsAtFinishPos(pos.Y, m_autoscroll.SpeedY);
			}
			else
			{
				bool isX = m_hSizes.IsAtFinishPos(pos.X, m_autoscroll.SpeedX);
				bool isY = m_vSizes.IsAtFinishPos(pos.Y, m_autoscroll.SpeedY);
				return isX ? isY : false;
			}
		}

		public static bool NoActiveScrollers
		{
			get
			{
				return m_scrollerCounter == 0;
			}
		}

		/// <summary>
		/// Current touch direction bits; zero while no drag direction has been chosen.
		/// </summary>
		AutoScrollFlags ScrollDirection
		{
			get
			{
				return m_flags & AutoScrollFlags.TouchMove;
			}
		}

		/// <summary>
		/// The pending worker mode, which ThreadMove reads and clears every frame.
		/// </summary>
		AutoScrollFlags ThreadMoveType
		{
			get
			{
				return m_flags & AutoScrollFlags.THREAD_MOVE_MASK;
			}
		}

		public bool IsScrolling
		{
			get
			{
				return (m_flags & AutoScrollFlags.TouchMove) != 0;
			}
		}
		public bool IsScrollingHorizontally
		{
			get
			{
				return (m_flags & AutoScrollFlags.HorizontalTouch) == AutoScrollFlags.HorizontalTouch;
			}
		}
		public bool IsScrollingVertically
		{
			get
			{
				return (m_flags & AutoScrollFlags.VerticalTouch) == AutoScrollFlags.VerticalTouch;
			}
		}

		/// <summary>
		/// A new gesture drops any pending thread mode and the ended mark, and measures deltas from
		/// the gesture's latest position.
		/// </summary>
		public void OnGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			m_flags &= ~(AutoScrollFlags.THREAD_MOVE_MASK | AutoScrollFlags.MouseEventEnded);

			pLastPosition = UIElementControl.MouseGesture.LastPosition;
		}

		public void OnContinueScroll(UIMouseEventArgs e, GestureDirection gesture)
		{
			m_continueTimeout = 0;
			m_flags &= ~AutoScrollFlags.MouseEventEnded;
			bLastTouchScrolling = (uint)ScrollDirection;
			pLastPosition = UIElementControl.MouseGesture.LastPosition;

			// While inertia still runs in an unchanged direction, this move only opens the
			// short-move window. OnMouseMove then ignores moves within 200 of LastPositionTime,
			// and OnDragEnd skips its last drag step. In every other case the move is processed
			// now.
			if (m_autoscroll.AutoThread != null)
			{
				if (IsScrolling)
				{
					UIElement thisTouchScroling;

					// if TouchScrolling direction has not changed, restart scroll
					AutoScrollFlags thisScrollMove = TestMoveChange(e, out thisTouchScroling);
					if (thisScrollMove == ScrollDirection)
					{
						m_continueTimeout = UIElementControl.MouseGesture.LastPositionTime;
						return;
					}
				}
			}
			// in new touch-move event, direction change restart scroll, and generate first move event
			OnMouseMove(e);
		}

		/// <summary>
		/// Picks the direction a move should scroll, or finds a touch-enabled ancestor to hand the
		/// gesture to. Once both direction bits are set, the answer stays fixed.
		/// </summary>
		AutoScrollFlags TestMoveChange(UIMouseEventArgs e, out UIElement scrollElement)
		{
			AutoScrollFlags flags = m_flags & AutoScrollFlags.TouchMove;
			scrollElement = null;
			if (flags == AutoScrollFlags.TouchMove)
				return flags;

			int hChange = 0, vChange = 0;
			bool canH = CanScrollHorizontal();
			bool canV = CanScrollVertical();
			bool parentTestedH = false;

			UIElementControl.MouseGesture.GetMoveVectors(ref hChange, ref vChange);

			if ((m_flags & AutoScrollFlags.ExternCtrlTestedH) == 0 && !canH)
			{ // container does not have Horizontal change : test scrolling for parent
				// A hand-off needs a clearly dominant axis: the horizontal change must exceed 4
				// times the vertical change, or 10 when there is none. For example, hChange 12
				// with vChange 3 fails, since 12 is not above 12, while 13 passes. A failed search
				// is marked in ExternCtrlTested bits so it is not repeated.
				if (hChange > (vChange == 0 ? 10 : vChange * 4))
				{
					if ((scrollElement = UIElementControl.FindTouchEnabledElement(m_ScrollView.Parent, e, GestureDirection.HorizontalTouch, 0)) != null)
						return AutoScrollFlags.HorizontalTouch;

					m_flags |= AutoScrollFlags.ExternCtrlTestedH;
					// After a failed horizontal search, the vertical search is skipped for this
					// move.
					parentTestedH = true;
				}
			}

			if (!parentTestedH && (m_flags & AutoScrollFlags.ExternCtrlTestedV) == 0 && !canV)
			{
				// container does not have Vertical gestures : test scroll for parent
				if ((hChange == 0 ? 10 : hChange * 4) < vChange)
				{
					if ((scrollElement = UIElementControl.FindTouchEnabledElement(m_ScrollView.Parent, e, GestureDirection.VerticalTouch, 0)) != null)
						return AutoScrollFlags.VerticalTouch;

					m_flags |= AutoScrollFlags.ExternCtrlTestedV;
				}
			}

			AutoScrollFlags moveGesture = AutoScrollFlags.NONE;
			if (canH && hChange > 0) moveGesture |= AutoScrollFlags.HorizontalTouch;
			if (canV && vChange > 0) moveGesture |= AutoScrollFlags.VerticalTouch;

			// When both axes moved and diagonal scrolling is off, the larger change wins; a tie
			// keeps vertical.
			if (moveGesture == AutoScrollFlags.TouchMove && (m_flags & AutoScrollFlags.CanScrollIn_H_and_V) == 0)
			{
				if (vChange < hChange) moveGesture &= ~AutoScrollFlags.VerticalTouch;
				else moveGesture &= ~AutoScrollFlags.HorizontalTouch;
			}

			return moveGesture;
		}

		bool AnotherShortMove
		{
			get
			{
				// True within 200 of the time OnContinueScroll recorded; a value of zero disables
				// the window.
				return (m_continueTimeout > 0 && UIElementControl.MouseGesture.LastPositionTime - m_continueTimeout < 200);
			}
		}
		public void OnMouseMove(UIMouseEventArgs e)
		{
			// A drag step is ignored during the short-move window or after release.
			if (AnotherShortMove || (m_flags & AutoScrollFlags.MouseEventEnded) != 0)
			{
				return;
			}
			UIElement touchScrollElement = null;
			AutoScrollFlags touchScroll = TestMoveChange(e, out touchScrollElement);
			m_flags &= ~AutoScrollFlags.THREAD_MOVE_MASK;

			// An ancestor that can scroll in this direction takes over. This helper closes, the
			// event gets the new active element and direction, the click is canceled, and the
			// ancestor is told its gesture started.
			if (touchScrollElement != null)
			{
				GestureDirection dir = (GestureDirection)(touchScroll == AutoScrollFlags.HorizontalTouch ? UIMouseEventArgs.GestureFlagHorizontalTouch : UIMouseEventArgs.GestureFlagVerticalTouch);
				Close(false);
				e.SetNewActiveElement(touchScrollElement, dir);
				e.ClickCanceled = true;
				ITouchGestures ir = (touchScrollElement as ITouchGestures);
				if (ir != null)
					ir.OnMouseGestureStarted(e, dir);
				return;
			}
			AutoScrollFlags oldScrollDirection = ScrollDirection;

			// The first direction found starts the scroll: the view is told about the direction
			// and receives its Start update.
			if (oldScrollDirection == 0)
			{ // normal scroll start
				if (touchScroll == 0)
					return;

				m_flags |= touchScroll; e.ClickCanceled = true;
				m_ScrollView.OnTouchScrollDirectionChanged();
				SetScrollPos(m_ScrollView.ScrollPosition, ScrollType.Scroll);
			}
			else if (touchScroll != 0 && oldScrollDirection != touchScroll)
			{
				// A change of direction in the middle of a drag switches only when diagonal
				// scrolling is allowed.
				if ((m_flags & AutoScrollFlags.CanScrollIn_H_and_V) != 0)
				{
					e.ClickCanceled = true;
					m_flags = (m_flags & ~AutoScrollFlags.TouchMove) | touchScroll;
				}
				else
					if ((m_flags & AutoScrollFlags.CanScrollIn_H_or_V) != 0 && oldScrollDirection == 0)
					{
						e.ClickCanceled = true;
						m_flags = (m_flags & ~AutoScrollFlags.TouchMove) | touchScroll;

						StopCurrentScroll();
						m_ScrollView.OnTouchScrollDirectionChanged();
					}
			}

			if (IsScrolling)
				OnDragMove(UIElementControl.MouseGesture.LastPosition);
		}

		public void OnMouseUp(UIMouseEventArgs e)
		{
			m_flags |= AutoScrollFlags.MouseEventEnded;
			// An up event that was canceled, or that reports no touch movement, just closes the
			// helper. Otherwise the drag ends into inertia, and if nothing is scrolling afterwards
			// the helper closes.
			if (e.UpEventCanceled || e.HasTouchMove == 0)
			{ /* TouchMove Event is canceled : remove drag */
				Close(false);
				return;
			}

			if (IsScrolling)
				OnDragEnd(UIElementControl.MouseGesture.LastPosition);

			if (!IsScrolling)
				Close(false);
		}

		void OnDragMove(Point curPos)
		{
			Point pos = m_ScrollView.ScrollPosition;
			int diffX = curPos.X - pLastPosition.X;
			int diffY = curPos.Y - pLastPosition.Y;

			if (OnChangePos(ref pos, diffX, diffY))
			{
				pLastPosition = curPos;
				SetScrollPos(pos, ScrollType.Scroll);
			}
		}

		uint m_continueTimeout;
		void OnDragEnd(Point curPos)
		{
			if (!AnotherShortMove)
				OnDragMove(curPos);

			//clear current speeds
			m_autoscroll.Reset();

			// Overscroll is handled first: IsScrollingOutside starts settling back or closes.
			// Otherwise the release speed of the gesture seeds AutoScroll.
			if (!IsScrollingOutside())
			{
				uint endTime = UIElementControl.MouseGesture.LastPositionTime;
				CalculateInitialSpeed(ref m_autoscroll.SpeedX, ref m_autoscroll.SpeedY);

				// Page snapping skips inertia and settles straight to the finish position.
				if ((m_flags & AutoScrollFlags.CanSnapToPage) == AutoScrollFlags.CanSnapToPage)
				{
					FinishScroll();
				}
				else
				{
					// start scrolling
					if (!m_autoscroll.StartAutoScroll(m_ScrollView.ScrollPosition, m_autoscroll.SpeedX, m_autoscroll.SpeedY, endTime))
					{
						// If inertia cannot start, the position settles or the helper closes
						// instead.
						FinishScroll();
						return;
					}

					// The predicted stop point is moved to the nearest snap point relative to the
					// start, and the speed is corrected so the motion ends there.
					if ((m_flags & AutoScrollFlags.CanSnap) != 0)
					{
						Point lastPos = m_autoscroll.CalcLastPosition();

						Point nextsnap = Point.Empty;
						nextsnap.X = m_hSizes.GetNearestSnapPoint(lastPos.X, m_autoscroll.StartPos.X);
						nextsnap.Y = m_vSizes.GetNearestSnapPoint(lastPos.Y, m_autoscroll.StartPos.Y);

						m_autoscroll.CorrectSpeed(nextsnap, lastPos);
					}
					// A pending thread mode is kept, because DoScrollLoop masks m_flags down to
					// its mode bits; otherwise inertial movement starts.
					DoScrollLoop(ThreadMoveType == 0 ? AutoScrollFlags.THREAD_MOVE : m_flags);
				}
			}
		}

		void CalculateInitialSpeed(ref double SpeedX, ref double SpeedY)
		{ // speed is relative
			// Axes outside the current direction get zero speed.
			SpeedX = IsScrollingHorizontally ? UIElementControl.MouseGesture.CalcSpeed(true) : 0d;
			SpeedY = IsScrollingVertically ? UIElementControl.MouseGesture.CalcSpeed(false) : 0d;
		}

		bool IsScrollingOutside()
		{
			// Returns true when the view is out of bounds, after either closing (if it is already
			// at its finish position) or starting to settle back. Callers stop their normal
			// handling on true.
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

		bool FinishScroll()
		{
			if (IsScrolling)
			{
				if (!IsAtFinishPos())
				{
					// Returns true only when a settle loop was started; if the view is already at
					// its finish position, the helper closes instead.
					DoScrollLoop((m_flags & AutoScrollFlags.CanSnap) != 0 ? AutoScrollFlags.THREAD_SNAP : AutoScrollFlags.THREAD_FINISHING);
					return true;
				}
				Close(false);
			}
			return false;
		}

		/// <summary>
		/// Replaces the pending mode. Finishing gets a 300 ms window, the BoundsFinishing value,
		/// measured from now. A worker thread starts only when none is running; a running worker
		/// picks up the new mode on its next frame.
		/// </summary>
		void DoScrollLoop(AutoScrollFlags mode)
		{
			m_flags &= ~AutoScrollFlags.THREAD_MOVE_MASK;
			m_flags |= mode & AutoScrollFlags.THREAD_MOVE_MASK;

			if ((m_flags & AutoScrollFlags.THREAD_FINISHING) == AutoScrollFlags.THREAD_FINISHING)
				m_autoscroll.EndTime = (uint)(Environment.TickCount + 300) /*BoundsFinishing*/;

			if (m_autoscroll.AutoThread == null)
			{
				m_autoscroll.AutoThread = new System.Threading.Thread(new System.Threading.ThreadStart(ScrollLoopThreadWorker));
				m_autoscroll.AutoThread.IsBackground = true;
				m_autoscroll.AutoThread.Priority = System.Threading.ThreadPriority.Normal;
				m_autoscroll.AutoThread.Start();
			}
		}

		/// <summary>
		/// Each frame posts ThreadMove to the view's UI thread, sleeps FrameDelay (25 ms), then
		/// waits until that frame has run, so frames never pile up. The loop ends on dispose, when
		/// scrolling stops, when AutoThread no longer refers to this thread, or when any exception
		/// is thrown.
		/// </summary>
		void ScrollLoopThreadWorker()
		{
			int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			try
			{
				while (!_Disposed && IsScrolling && m_autoscroll.AutoThread != null && threadId == m_autoscroll.AutoThread.ManagedThreadId)
				{
					IAsyncResult asyncResult = m_ScrollView.ElementContainer.BeginInvoke(new Action(ThreadMove));
	
					System.Threading.Thread.Sleep(FrameDelay);

					if (!asyncResult.IsCompleted)
						asyncResult.AsyncWaitHandle.WaitOne();
				}
			}
			catch
			{
			}
			finally
			{
				// Clears AutoThread only when it still refers to this thread, or on dispose, so a
				// newer worker is not detached.
				if (m_autoscroll.AutoThread != null)
				{
					if (_Disposed || threadId == m_autoscroll.AutoThread.ManagedThreadId)
						m_autoscroll.AutoThread = null;
				}
			}
		}

		/// <summary>
		/// Runs on the UI thread. Every frame clears the mode, and a branch sets it again to
		/// continue; a frame that leaves no mode set ends the run.
		/// </summary>
		void ThreadMove()
		{
			AutoScrollFlags mode = ThreadMoveType;
			m_flags &= ~AutoScrollFlags.THREAD_MOVE_MASK;

			if (mode == AutoScrollFlags.THREAD_FINISHING)
			{
				if (IsScrolling)
				{
					Point pos = m_ScrollView.ScrollPosition;
					uint tickNow = (uint)Environment.TickCount;

					int x = pos.X;
					int y = pos.Y;

					// The time left in the finishing window goes to each axis, which moves its
					// coordinate toward its target. Finishing continues while either axis moved;
					// otherwise the helper closes.
					int remainingTime = (int)(m_autoscroll.EndTime - tickNow);

					bool isY = m_vSizes.RecalculateOrigin(ref y, remainingTime);
					bool isX = m_hSizes.RecalculateOrigin(ref x, remainingTime);

					if (isX || isY)
					{
						m_flags |= AutoScrollFlags.THREAD_FINISHING;
						SetScrollPos(new Point(x, y), ScrollType.Scroll);
					}
					else
						Close(false);
				}
			}
			else
				if (mode == AutoScrollFlags.THREAD_MOVE)
				{
					uint tickNow = m_autoscroll.NextFrameTime();
					// Once inertia passes its end time, the helper either closes at a finish
					// position or switches to a 300 ms finishing pass.
					if (tickNow >= m_autoscroll.EndTime)
					{
						if (IsAtFinishPos())
						{
							Close(false);
						}
						else
						{
							m_autoscroll.EndTime = (uint)(Environment.TickCount + 300 /*BoundsFinishing*/);
							m_flags |= AutoScrollFlags.THREAD_FINISHING;
						}
					}
					else if (!IsScrollingOutside())
					{
						if (tickNow >= m_autoscroll.EndTime)
						{
							tickNow = m_autoscroll.EndTime;
						}
						else
							m_flags |= AutoScrollFlags.THREAD_MOVE;

						// Samples the inertia curve at the frame time; THREAD_MOVE was set again
						// above, so the next frame continues.
						Point position = m_autoscroll.CalcPositionInTime(tickNow);
						SetScrollPos(position, ScrollType.Scroll);
					}

					// When this frame left no mode pending, FinishScroll settles the position or
					// closes.
					if ((m_flags & AutoScrollFlags.THREAD_MOVE_MASK) == 0)
						FinishScroll();
				}
		}
	}
}

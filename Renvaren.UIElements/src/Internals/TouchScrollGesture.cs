/*
 * Records one pointer gesture from press to release and derives a fling speed from it. MouseDown
 * clears all state and stores the press point. Each Add with a changed position stamps it with the
 * tick count and appends it to a fixed-size ring buffer. The direction, click and vector accessors
 * compare the first and latest points against a DPI-scaled threshold. CalcSpeed runs exponential
 * moving averages over the buffered samples to produce a velocity in pixels per second. MouseDown
 * has to come before Add, because it resets the buffer and the last-position sentinel.
 */
using System;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements.Internals
{
	#region TouchInfo
	/// <summary>
	/// One pointer sample: position, a millisecond timestamp from Environment.TickCount cast to
	/// uint, and button state.
	/// </summary>
	struct TouchInfo
	{
		public int X;
		public int Y;
		public uint time;
		public bool bMouseDown;

	    public static readonly TouchInfo Empty = new TouchInfo(0, 0);

	    public TouchInfo(int _x, int _y)
		{ 
			X = _x; 
			Y = _y; 
			time = 0;
			bMouseDown = false;
		}

		/// <summary>
		/// The timestamp wraps with TickCount, but the code subtracts timestamps as uint, so
		/// differences between samples stay correct across the wrap.
		/// </summary>
		public void Set(int x, int y, bool mouseDown)
		{
			X = x;
			Y = y;
			time = (uint)Environment.TickCount;
			bMouseDown = mouseDown;
		}

		public void Set(int x, int y, uint t, bool mouseDown)
		{
			X = x;
			Y = y;
			time = t;
			bMouseDown = mouseDown;
		}
	}
	#endregion

	#region TouchScrollGesture

	internal struct TouchScrollGesture
	{
		private const int FLICK_TIME_BACK = 0x46;
		private TouchInfo[] history;
		private TouchInfo m_mouseDown;
		private TouchInfo m_lastMousePos;
		private TouchInfo m_firstMousePos;
		private MouseFlags m_flags;
        /// <summary>
        /// Computed once, when the type is first used, and copied into m_moveTreshold on
        /// construction and on every Reset.
        /// </summary>
        private static int DefaultMoveTreshold = Constants.DPIScaleX(15); // Pixels to move the mouse mouse before touch drag is issued
        public bool IsMouseDown;

        /// <summary>
        /// Length of history, as passed to the constructor; the ring buffer never grows beyond it.
        /// </summary>
        private int DEFAULT_CAPACITY;
        /// <summary>
        /// historyCount counts the filled slots up to capacity; once the buffer is full,
        /// historyHead is the slot of the oldest sample.
        /// </summary>
        private int historyCount;
        private int historyHead;
        private int m_moveTreshold;
		
		/// <summary>
		/// Only instances built through this constructor have a history buffer;
		/// default(TouchScrollGesture) leaves it null.
		/// </summary>
		public TouchScrollGesture(int bufferSize)
		{
            this.historyCount = 0;
            this.historyHead = 0;
            this.IsMouseDown = false;
            this.DEFAULT_CAPACITY = bufferSize;
            this.m_flags = MouseFlags.None;
            this.history = new TouchInfo[DEFAULT_CAPACITY];
            this.m_mouseDown = default(TouchInfo);
            this.m_lastMousePos = default(TouchInfo);
            this.m_firstMousePos = default(TouchInfo);
			m_moveTreshold = DefaultMoveTreshold;
		}

		public void MouseDown(int x, int y)
		{
			// Reset puts the last position at -1000, so Add always records the press, even when it
			// lands on the previous release point.
			Reset();
			Add(x, y, true);
			// Copied after Add so that the press, first and last snapshots share one timestamp,
			// which makes ClickDuration start at zero.
			m_mouseDown = m_lastMousePos;
			m_firstMousePos = m_lastMousePos;
		}

		private void Reset()
		{
			this.historyCount = 0;
			this.historyHead = 0;
			this.IsMouseDown = false;
			this.m_flags = MouseFlags.None;
			this.m_lastMousePos.X = this.m_lastMousePos.Y = -1000;
			m_moveTreshold = DefaultMoveTreshold;

            for (var i = 0; i < DEFAULT_CAPACITY; i++)
                history[i] = TouchInfo.Empty;
		}

		public int MoveTreshold
		{
			get { return m_moveTreshold; }
			set { m_moveTreshold = value; }
		}

		public Point DownPosition { get { return new Point(m_mouseDown.X, m_mouseDown.Y); } }
		public uint LastPositionTime { get { return m_lastMousePos.time; } }
		public Point LastPosition { get { return new Point(m_lastMousePos.X, m_lastMousePos.Y); } }


		/// <summary>
		/// Milliseconds from the press to the latest recorded position change, computed with uint
		/// subtraction.
		/// </summary>
		public int ClickDuration { get { return (int)(m_lastMousePos.time - m_mouseDown.time); } }

		/// <summary>
		/// Compares the larger of the X and Y distances between press and latest point with the
		/// threshold; the scaled threshold goes through DPIScaleX again before the comparison.
		/// </summary>
		public bool IsClick() 
		{
			var p = DownPosition;
			int treshold = Constants.DPIScaleX(10);
			int difX = Math.Abs(m_mouseDown.X - m_lastMousePos.X);
            int difY = Math.Abs(m_mouseDown.Y - m_lastMousePos.Y);
            return Math.Max(difX, difY) <= Constants.DPIScaleX(treshold);
		}

		/// <summary>
		/// First point minus latest point, so dragging the finger right or down gives negative
		/// components.
		/// </summary>
		public Point MoveVector { get { return new Point(m_firstMousePos.X - m_lastMousePos.X, m_firstMousePos.Y - m_lastMousePos.Y); } }

		/// <summary>
		/// Absolute distances, zeroed below the threshold; with a threshold of 15 and a move of
		/// (40, 10) the result is (40, 0), and a distance equal to the threshold is kept.
		/// </summary>
		public void GetMoveVectors(ref int vectorX, ref int vectorY)
		{
			vectorX = Math.Abs(m_firstMousePos.X - m_lastMousePos.X);
			vectorY = Math.Abs(m_firstMousePos.Y - m_lastMousePos.Y);
			if (vectorX < m_moveTreshold) vectorX = 0;
			if (vectorY < m_moveTreshold) vectorY = 0;
		}

		/// <summary>
		/// A direction stored through the setter wins; otherwise the getter uses strict
		/// greater-than on the distances. With a threshold of 15, distances (20, 5) give
		/// HorizontalTouch.
		/// </summary>
		public GestureDirection HasTouchMove
		{
			get
			{
				if ((m_flags & MouseFlags.TouchMove) != 0)
				{
					if ((m_flags & MouseFlags.TouchMove) == MouseFlags.TouchMove)
						return GestureDirection.TouchMove;
					else if ((m_flags & MouseFlags.HorizontalTouchMove) == MouseFlags.HorizontalTouchMove)
						return GestureDirection.HorizontalTouch;
					else return GestureDirection.VerticalTouch;
				}
				var difX = Math.Abs(m_lastMousePos.X - m_firstMousePos.X);
				var difY = Math.Abs(m_lastMousePos.Y - m_firstMousePos.Y);
				if ((difX > m_moveTreshold) && (difY > m_moveTreshold)) return GestureDirection.TouchMove;
				else if ((difX > m_moveTreshold)) return GestureDirection.HorizontalTouch;
				else if ((difY > m_moveTreshold)) return GestureDirection.VerticalTouch;
				else return GestureDirection.None;
			}
			internal set
			{
				// Clears both direction bits first, so any value other than HorizontalTouch or
				// VerticalTouch, TouchMove included, leaves the getter to recompute from
				// positions.
				m_flags &= ~MouseFlags.TouchMove;
				if (value == GestureDirection.HorizontalTouch)
					m_flags |= MouseFlags.HorizontalTouchMove;
				else if (value == GestureDirection.VerticalTouch)
					m_flags |= MouseFlags.VerticalTouchMove;
			}
		}

		/// <summary>
		/// A repeated position only updates IsMouseDown and keeps the old timestamp. New samples
		/// fill slots in order until the buffer is full, then overwrite the oldest at historyHead
		/// and advance it with wraparound.
		/// </summary>
		public void Add(int x, int y, bool bMouseDown)
		{
			IsMouseDown = bMouseDown;
			if (m_lastMousePos.X != x || m_lastMousePos.Y != y)
			{
				m_lastMousePos.Set(x, y, bMouseDown);
				int slot;
				if (historyCount < DEFAULT_CAPACITY)
				{
					slot = historyCount;
					historyCount++;
				}
				else
				{
					slot = historyHead;
					historyHead++;
					if (historyHead == DEFAULT_CAPACITY)
					{
						historyHead = 0;
					}
				}
				history[slot] = m_lastMousePos;
			}
		}

		public TouchInfo GetRecent()
		{
			return GetAtIndex(historyCount - 1);
		}

		/// <summary>
		/// Maps a logical index, counted from the oldest sample, to a slot. With capacity 8, head 3
		/// and index 6, slot 9 becomes 1.
		/// </summary>
		private TouchInfo GetAtIndex(int index)
		{
			var slot = historyHead + index;
			if (slot >= DEFAULT_CAPACITY)
				slot -= DEFAULT_CAPACITY;
			return history[slot];
		}

		/// <summary>
		/// Returns the sample at idx, then decrements idx and count, wrapping idx to
		/// DEFAULT_CAPACITY - 1 when it drops below zero.
		/// </summary>
		internal TouchInfo GetPrev(ref int idx, ref int count)
		{
			TouchInfo rval = GetAtIndex(idx);
			count--;
			idx--;
			if (idx < 0) idx = DEFAULT_CAPACITY - 1;
			return rval;
		}

		/// <summary>
		/// Each consecutive pair gives a velocity of delta*1000/ms, with a 0 ms gap treated as 1.
		/// The smoothing factor is 2/(period+1), 0.4 for period 4. For samples x=0,10,30 at
		/// t=0,10,20: 1000 px/s gives 400, then 2000 gives 1040, and the method returns -1040. The
		/// result is negated, so it matches MoveVector's sign.
		/// </summary>
		private double ExponencialMA(bool xDirection, int period)
		{
			var exp = 2d / (period + 1.0d);
			var emaReal = 0.0d;
			var emaOppos = 0.0d;
			// With 2 or 3 samples every pair is used; with more, the newest sample is left out of
			// the long average.
			int count = historyCount == 2 || historyCount == 3 ? historyCount : historyCount - 1;
			for(int i = 1; i < count; i++)
			{
				TouchInfo rv = GetAtIndex(i);
				TouchInfo rv_predchozi = GetAtIndex(i - 1);
				
				uint time = rv.time - rv_predchozi.time;			
				int val;
				
				if(xDirection) val = rv.X - rv_predchozi.X;
				else val = rv.Y - rv_predchozi.Y;

				if (time == 0) time = 1;
				double qs = (val * 1000.0) / time;

				emaReal = emaReal + exp * (qs - emaReal);
			}
			// The second average covers at most the last three pairs and is seeded with the first
			// of them instead of zero.
			int rs = count >= 4 ? count - 3 : 1;
			for (int i = rs; i < count; i++)
			{
				TouchInfo rv = GetAtIndex(i);
				TouchInfo rv_predchozi = GetAtIndex(i - 1);

				uint time = rv.time - rv_predchozi.time;
				double qs;
				int val;

				if (xDirection) val = rv.X - rv_predchozi.X;
				else val = rv.Y - rv_predchozi.Y;

				if (time == 0) time = 1;
				qs = (val * 1000.0) / time;
				emaOppos = i == rs ? qs : emaOppos + exp * (qs - emaOppos);
			}
			// With more than 6 samples, if 1.2 times the recent average is not larger than the
			// long average, a small fixed ±100 is returned instead.
			if (historyCount > 6)
				if (Math.Abs(emaOppos + emaOppos * 0.2) <= Math.Abs(emaReal))
				{//zmena smeru , obraceni pohonu
					return emaReal < 0 ? 100 : -100;
				}
			// Magnitudes below 500 are raised to 500 with their sign kept; zero becomes +500, so
			// the method returns -500.
			if (Math.Abs(emaReal) < 500) emaReal = emaReal < 0 ? -500.0 : 500.0;

			return (emaReal * -1.0); 
		}

		/// <summary>
		/// Returns 0 with fewer than two samples; otherwise it uses the moving average with a
		/// period of 4.
		/// </summary>
		public double CalcSpeed(bool xDirection)
		{
			int count = this.historyCount;
			if (count < 2)
				return 0;
			return ExponencialMA(xDirection,4);
		}

	}
	#endregion
}

/*
 * Tracks one pointer drag. MouseDown clears the state and stores the press point. Add then records
 * each point that differs from the last one into a fixed-size ring buffer, stamped with its tick
 * time. The getters compare the press, first and last points to tell a click from a drag and to
 * find its axis, and CalcSpeed turns the buffered samples into a signed speed in pixels per
 * second. MouseDown must come first, since it empties the buffer and sets the point that the click
 * and move checks measure from.
 */
using System;
using System.Drawing;
using Renvaren.Controls;

namespace Renvaren.UIElements.Internals
{
    internal struct TouchInfo
    {
        public int X;
        public int Y;
        public uint time;
        public bool bMouseDown;
		
		public TouchInfo(int _x, int _y)
		{
			X = _x;
			Y = _y;
			time = 0;
            bMouseDown = false;
		}

        public void Set(int x, int y, bool mouseDown)
        {
			X = x;
			Y = y;
            // Cast to uint, the tick count gives correct differences under unsigned subtraction
            // even across its wrap.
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

		public static readonly TouchInfo Empty = new TouchInfo(0, 0);

    }

	internal struct TouchScrollGesture
	{
        /// <summary>
        /// Scaled by display DPI once, when the type is first used; Reset copies it back into
        /// m_moveTreshold.
        /// </summary>
        private static int DefaultMoveTreshold = Constants.DPIScaleX(15);

        /// <summary>
        /// Ring buffer of DEFAULT_CAPACITY samples; historyCount grows until full, then historyHead
        /// marks the oldest sample and the next slot to overwrite.
        /// </summary>
        private TouchInfo[] history;
        int DEFAULT_CAPACITY;
        private int historyCount;
        private int historyHead;
		
		private TouchInfo m_mouseDown;

        private TouchInfo m_lastMousePos;
        private TouchInfo m_firstMousePos;
		private MouseFlags m_flags;

		public bool IsMouseDown;
        int m_moveTreshold;
        const int FLICK_TIME_BACK = 70;

		public TouchScrollGesture(int bufferSize)
		{
			historyCount = 0;
            historyHead = 0;
            IsMouseDown = false;
			DEFAULT_CAPACITY = bufferSize;
			m_flags = MouseFlags.None;

            history = new TouchInfo[DEFAULT_CAPACITY];
			m_mouseDown = new TouchInfo();
            m_lastMousePos = new TouchInfo();
            m_firstMousePos = new TouchInfo();
            m_moveTreshold = DefaultMoveTreshold;
		}

		public void MouseDown(int x, int y)
		{
			// Reset sets the last position to -1000,-1000, so this Add stores the point and the
			// press, first and last positions start equal.
			Reset();
			this.Add(x, y, true);
			m_mouseDown = m_lastMousePos;
            m_firstMousePos = m_lastMousePos;
		}

		private void Reset()
		{
			this.historyCount = 0;
			this.historyHead = 0;
			IsMouseDown = false;
			m_flags = MouseFlags.None;
			m_lastMousePos.X = m_lastMousePos.Y = -1000;
			// A threshold set through MoveTreshold lasts only until the next press.
			m_moveTreshold = DefaultMoveTreshold;
			for (int i = 0; i < DEFAULT_CAPACITY; ++i)
				history[i] = TouchInfo.Empty;
		}

	    public int MoveTreshold
	    {
		    get { return m_moveTreshold;  }
		    set { m_moveTreshold = value; }
	    }

        public Point DownPosition
        {
            get
            {
                return new Point(m_mouseDown.X, m_mouseDown.Y);
            }
        }

        public uint LastPositionTime
        {
            get
            {
                return m_lastMousePos.time;
            }
        }

        public Point LastPosition
        {
            get
            {
                return new Point(m_lastMousePos.X, m_lastMousePos.Y);
            }
        }

		public int ClickDuration
		{
			get
            {
                // Subtracting before the cast keeps the duration right across a wrap: press at
                // 4294967290, last at 10 gives 16.
                return (int)(m_lastMousePos.time - m_mouseDown.time);
            }
		}

		public bool IsClick()
        {
             Point pos = this.DownPosition;

			const int ClickTreshold = 10;
 
            int maxDelta = Constants.DPIScaleX(ClickTreshold);

            int deltaX = Math.Abs(m_mouseDown.X - m_lastMousePos.X);
            int deltaY = Math.Abs(m_mouseDown.Y - m_lastMousePos.Y);
            return (Math.Max(deltaX, deltaY) <= maxDelta );
        }

		public Point MoveVector
		{
			get
			{
				// First minus last, so a drag from x=100 to x=60 gives X=40, the opposite sign of
				// the motion.
				return new Point(m_firstMousePos.X - m_lastMousePos.X, m_firstMousePos.Y - m_lastMousePos.Y);
            }
		}

        public void GetMoveVectors( ref int vectorX, ref int vectorY )
        {
            vectorX = Math.Abs(m_firstMousePos.X - m_lastMousePos.X);
            vectorY = Math.Abs(m_firstMousePos.Y - m_lastMousePos.Y);
            // An axis under the threshold reads as zero, dropping small drift across the main
            // direction.
            if (vectorX < m_moveTreshold)
                vectorX = 0;
            
            if (vectorY < m_moveTreshold)
                vectorY = 0;
        }

        public GestureDirection HasTouchMove
        {
            get
            {
                // A direction stored through the setter is returned instead of the measured one
                // until cleared.
                if ((m_flags & MouseFlags.TouchMove) != 0)
                {
                    if ((m_flags & MouseFlags.TouchMove ) == (  MouseFlags.TouchMove) )
                        return GestureDirection.TouchMove;
                    else
                        if ((m_flags & MouseFlags.HorizontalTouchMove) == (MouseFlags.HorizontalTouchMove))
                            return GestureDirection.HorizontalTouch;
                        else
                            return GestureDirection.VerticalTouch;
                }

                // The checks are strictly greater-than: with threshold 15, dx=20 and dy=5 give
                // HorizontalTouch, and dx=dy=15 give None.
                int deltaX = Math.Abs(m_lastMousePos.X - m_firstMousePos.X);
                int deltaY = Math.Abs(m_lastMousePos.Y - m_firstMousePos.Y);
                if (deltaX > this.m_moveTreshold && deltaY > this.m_moveTreshold)
                    return GestureDirection.TouchMove;
                if (deltaX > this.m_moveTreshold)
                    return GestureDirection.HorizontalTouch;
                if (deltaY > this.m_moveTreshold)
                    return GestureDirection.VerticalTouch;
                return GestureDirection.None;
            }
            internal set
            {
                // Any stored direction is cleared first; values other than HorizontalTouch or
                // VerticalTouch store none, so the getter measures again.
                m_flags &= (~MouseFlags.TouchMove);
                if (value == GestureDirection.HorizontalTouch)
                    m_flags |= MouseFlags.HorizontalTouchMove;
                else
                if (value == GestureDirection.VerticalTouch)
                    m_flags |= MouseFlags.VerticalTouchMove;
            }
        }

        public void Add(int x, int y, bool bMouseDown)
        {
           
			IsMouseDown = bMouseDown;
            // A repeat at the same point changes neither the buffer nor the last time; only
            // IsMouseDown follows every call.
            if (m_lastMousePos.X != x || m_lastMousePos.Y != y)
            {
                m_lastMousePos.Set(x, y, bMouseDown);
                int idx;
                if (this.historyCount < DEFAULT_CAPACITY)
                {
                    idx = this.historyCount;
                    this.historyCount++;
                }
                else
                {
                    idx = this.historyHead;
                    this.historyHead++;
                    if (this.historyHead == DEFAULT_CAPACITY)
                    {
                        this.historyHead = 0;
                    }
                }

                history[idx] = m_lastMousePos;
            }
        }

        public TouchInfo GetRecent()
        {
            return this.GetAtIndex(this.historyCount - 1);
        }


        private TouchInfo GetAtIndex(int index)
        {
            // Logical index 0 is the oldest sample: capacity 8, head 5, index 4 maps to slot 1.
            int idx = this.historyHead + index;
            if (idx >= this.DEFAULT_CAPACITY)
            {
                idx -= this.DEFAULT_CAPACITY;
            }
            return this.history[idx];
        }

		/// <summary>
		/// Returns the sample at idx, steps idx back with a wrap below zero to the last slot, and
		/// counts count down so a caller can stop at zero.
		/// </summary>
		internal TouchInfo GetPrev(ref int idx, ref int count)
		{
            TouchInfo info = GetAtIndex(idx);
            count -= 1;
            idx -= 1;
            if (idx < 0)
                idx = this.DEFAULT_CAPACITY - 1;

            return info;
		}

		private double ExponencialMA(bool xDirection, int period)
		{
			double alpha = 2.0 / (period + 1);
			double EMAf = 0;
			double EMAs = 0;
            // With two or three samples every segment is used; with more, the newest sample is
            // left out of both averages.
            int k = this.historyCount == 2 || this.historyCount == 3 ? this.historyCount : this.historyCount - 1;

            // EMAf averages every segment's speed starting from zero, with alpha 0.4 for period 4:
            // 20 pixels in 10 ms is 2000, and the first step gives 800.
            for (int i = 1; i < k; ++i)
            { 
                TouchInfo pos1 = this.GetAtIndex(i);
                TouchInfo pos2 = this.GetAtIndex(i-1);
                uint timeOffset = pos1.time - pos2.time;
                int delta;
                if (xDirection)
                    delta = pos1.X - pos2.X;
                else
                    delta = pos1.Y - pos2.Y;
                if (timeOffset == 0)
                    timeOffset = 1;
                double V = delta * 1000.0 / timeOffset;

                EMAf = EMAf + alpha * (V - EMAf);
            }
			// EMAs covers only the last three segments, fewer when k is under 4, seeded with the
			// first of them.
			int l = k >= 4 ? k - 3 : 1;
			for (int i = l; i < k; ++i)
			{
				TouchInfo pos1 = this.GetAtIndex( i );
				TouchInfo pos2 = this.GetAtIndex(i-1);
				uint timeOffset = pos1.time - pos2.time;
				int delta;
				if (xDirection)
					delta = pos1.X - pos2.X;
				else
					delta = pos1.Y - pos2.Y;
                if (timeOffset == 0)
                    timeOffset = 1;
				double V = delta * 1000.0 / timeOffset;
				EMAs = i == l ? V : EMAs + alpha * (V - EMAs);
			}

            // With over six samples, if the recent average raised by 20% is no larger in size than
            // the overall one, the drag slowed at the end and a fixed 100 against the motion's
            // sign is returned.
            if (historyCount > 6 && Math.Abs(EMAs + EMAs * 0.2) <= Math.Abs(EMAf))
                return EMAf < 0 ? 100 : -100;

			// Otherwise the size is at least 500 and the sign is flipped to match MoveVector: EMAf
			// 200 gives -500.
			if (Math.Abs(EMAf) < 500 )
				EMAf = EMAf < 0 ? -500 : 500;
            return EMAf * -1;
		}

        public double CalcSpeed(bool xDirection )
        {		
            // Fewer than two samples give no segment to measure.
            if (this.historyCount < 2 )
                return 0;

            return this.ExponencialMA(xDirection, 4);
        }

	}
}

/*
 * Models a fling that slows down over time. StartAutoScroll takes a release velocity, caps it, and
 * turns it into a total travel distance and an end time. CalcPositionInTime then gives the
 * position at a given tick-count time, offset from StartPos by an exponential decay with base
 * Friction. Frames and LastFrameTime split the run into 25 ms steps. CorrectSpeed refits the
 * speeds once a caller has moved the final position. All times are uint Environment.TickCount
 * values, so unchecked subtraction still gives the right elapsed time across a wrap.
 */
using System;
using System.Drawing;
using System.Threading;

namespace Renvaren.UIElements.Internals
{
	internal struct Autoscroll
	{
		public Autoscroll(double speed)
		{
			this.AutoThread = null;
			this.StartPos = Point.Empty;
			this.SpeedX = (this.SpeedY = speed);
			this.EndTime = (this.StartTime = (this.NextTime = 0U));
			this.Friction = 10;
		}

		public void Reset()
		{
			this.SpeedX = (this.SpeedY = 0.0);
			this.StartPos = Point.Empty;
			this.EndTime = (this.StartTime = (this.NextTime = 0U));
		}

		public bool StartAutoScroll(Point startPos, double speedX, double speedY, uint recTime)
		{
			uint now = (uint)Environment.TickCount;
			this.SpeedX = speedX;
			this.SpeedY = speedY;
			this.ClampSpeed();
			double hypo = Math.Sqrt(this.SpeedX * this.SpeedX + this.SpeedY * this.SpeedY);
			// A fling is rejected if the last movement was recorded more than 300 ms ago, or if
			// the capped speed is 100 or less.
			if (now - recTime > 300U || hypo <= 100.0)
			{
				return false;
			}
			this.StartTime = now;
			this.StartPos = startPos;
			double logFriction = Math.Log((double)this.Friction);
			// CalcDistance multiplies the speed by a factor that tends to 1, so each speed becomes
			// its total travel; for example, speed 1000 with Friction 10 gives 1000*1.6/2.3026,
			// about 695 px.
			this.SpeedX = this.SpeedX * 1.6 / logFriction;
			this.SpeedY = this.SpeedY * 1.6 / logFriction;
			// This is the log in base Friction of hypo/30, in seconds; for example, hypo 3000 with
			// Friction 10 gives log10(100) = 2 s, so EndTime is StartTime+2000.
			double duration = Math.Log(hypo / 30.0) / logFriction;
			this.EndTime = this.StartTime + (uint)Math.Abs(this.RoundOff(duration * 1000.0));
			this.NextTime = this.StartTime;
			return true;
		}

		public Point CalcPositionInTime(uint uTime)
		{
			Point startPos = this.StartPos;
			int dx = 0;
			int dy = this.CalcDistance(this.SpeedY, uTime);
			if (Math.Abs(this.SpeedX) > 0.001)
			{
				dx = this.CalcDistance(this.SpeedX, uTime);
			}
			startPos.X += dx;
			startPos.Y += dy;
			return startPos;
		}

		public Point CalcLastPosition()
		{
			return this.CalcPositionInTime(this.LastFrameTime);
		}

		private int CalcDistance(double v0, uint now)
		{
			double seconds = (double)(now - this.StartTime) / 1000.0;
			// At t seconds the offset is v0*(1-Friction^-t); with Friction 10, 90% of v0 has been
			// covered after 1 s.
			double distance = v0 * (1.0 - Math.Pow((double)this.Friction, -seconds));
			return (int)distance;
		}

		public uint Frames
		{
			get
			{
				// Counts whole 25 ms steps; a 2000 ms run gives 80 frames.
				return (this.EndTime - this.StartTime) / 25U;
			}
		}

		public uint LastFrameTime
		{
			get
			{
				return this.StartTime + this.Frames * 25U;
			}
		}

		public uint NextFrameTime()
		{
			this.NextTime = (uint)Environment.TickCount;
			return this.NextTime;
		}

		/// <summary>
		/// Each axis whose end moved gets its speed refitted, so that
		/// CalcPositionInTime(LastFrameTime) lands on readEndPos.
		/// </summary>
		public void CorrectSpeed(Point readEndPos, Point oldEnd)
		{
			uint lastFrameTime = this.LastFrameTime;
			if (readEndPos.Y != oldEnd.Y)
			{
				this.SpeedY = this.CalcSpeed(readEndPos.Y - this.StartPos.Y, lastFrameTime);
			}
			if (readEndPos.X != oldEnd.X)
			{
				this.SpeedX = this.CalcSpeed(readEndPos.X - this.StartPos.X, lastFrameTime);
			}
		}

		private double CalcSpeed(int pos, uint time)
		{
			double seconds = (double)(time - this.StartTime) / 1000.0;
			// This reverses CalcDistance: it solves distance = v0*(1-Friction^-t) for v0.
			return (double)pos / (1.0 - Math.Pow((double)this.Friction, -seconds));
		}

		private double RoundOff(double fVal)
		{
			// Halves are rounded away from zero, so -2.5 gives -3 and 2.5 gives 3.
			if (fVal < 0.0)
			{
				return (int)(fVal - 0.5);
			}
			return (int)(fVal + 0.5);
		}

		private void ClampSpeed()
		{
			double absX = Math.Abs(this.SpeedX);
			double absY = Math.Abs(this.SpeedY);
			// Both parts are scaled by one factor so the direction is kept; (8000, 2000) becomes
			// (4000, 1000).
			if (absX >= 4000.0 && absX >= absY)
			{
				double scale = 4000.0 / absX;
				this.SpeedX *= scale;
				this.SpeedY *= scale;
				return;
			}
			if (absY >= 4000.0)
			{
				double scale = 4000.0 / absY;
				this.SpeedX *= scale;
				this.SpeedY *= scale;
			}
		}

		private const int MOTION_MAX = 4000;

		public Thread AutoThread;

		public double SpeedX;

		public double SpeedY;

		public Point StartPos;

		public uint EndTime;

		public uint StartTime;

		public uint NextTime;

		public int Friction;
	}
}

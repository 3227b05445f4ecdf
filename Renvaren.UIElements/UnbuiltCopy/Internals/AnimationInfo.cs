/*
 * Describes one scroll animation of a UIScrollView as a straight line between two positions. The
 * constructor adjusts the start point against the document size and derives per-axis step sizes.
 * GetPositionAtTime then turns elapsed time into a position clamped at the end point.
 */
using System.Drawing;

namespace Renvaren.UIElements.Internals
{
	internal struct AnimationInfo
	{
		public AnimationInfo(UIScrollView element, Point from, Point to, uint duration)
		{
			Size docSize = element.DocumentSize;
			bool bInLoop = element.CanScrollInLoop();
			int fromX = from.X;
			int fromY = from.Y;
			int toX = to.X;
			int toY = to.Y;

			// Only the start coordinate can change here; the target is never adjusted, and nothing
			// changes in looping mode.
			Validate(ref fromX, ref toX, docSize.Width, bInLoop);
			Validate(ref fromY, ref toY, docSize.Height, bInLoop);
			
			m_element = element;
			m_startPosition = new Point(fromX, fromY);
			m_endPosition = new Point(toX, toY);
			if (duration > 0)
			{
				int dx = m_endPosition.X - m_startPosition.X;
				int dy = m_endPosition.Y - m_startPosition.Y;
				// Example: from 0 to 100 with duration 200 gives a step of 0.5, so diff 50 yields
				// position 25.
				stepSizeX = (double) dx/duration;
				stepSizeY = (double) dy/duration;
				// A positive duration still gives no animation when start and end coincide.
				m_animate = m_startPosition != m_endPosition;
			}
			else
			{
				stepSizeX = stepSizeY = 0;
				m_animate = false;
			}
		}

		public Point GetPositionAtTime(int diff)
		{
			// Starting from the current scroll position means an axis already at its target keeps
			// the element's value untouched.
			Point time = m_element.ScrollPosition;
			if (time.X != m_endPosition.X)
			{
				time.X = m_startPosition.X + (int) (diff*stepSizeX);
				// Clamping in the direction of travel stops at the target once diff exceeds the
				// duration.
				if (stepSizeX > 0 && time.X > m_endPosition.X) time.X = m_endPosition.X;
				else if (stepSizeX < 0 && time.X < m_endPosition.X) time.X = m_endPosition.X;
			}
			if (time.Y != m_endPosition.Y)
			{
				time.Y = m_startPosition.Y + (int) (diff*stepSizeY);
				if (stepSizeY > 0 && time.Y > m_endPosition.Y) time.Y = m_endPosition.Y;
				else if (stepSizeY < 0 && time.Y < m_endPosition.Y) time.Y = m_endPosition.Y;
			}
			return time;
		}

		private static void Validate(ref int from, ref int to, int docSize, bool bInLoop)
		{
			if (from == to) return;
			if (bInLoop) return;
			if (from < 0)
			{
				from = 0;
			}
			else if (from > docSize)
			{
				// A start equal to docSize is left unchanged; only larger values become docSize -
				// 1.
				from = docSize - 1;
			}
		}

		public UIScrollView m_element;
		public Point m_startPosition;
		public Point m_endPosition;
		public bool m_animate;
		public double stepSizeX;
		public double stepSizeY;
	}
}

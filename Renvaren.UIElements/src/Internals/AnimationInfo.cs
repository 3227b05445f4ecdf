/*
 * Describes one scroll animation of a UIScrollView. The constructor clamps the start and end
 * points to the document size, unless the view scrolls in a loop, and derives a per-axis step in
 * pixels per time unit from the duration. GetPositionAtTime then turns elapsed time into a
 * position that never passes the end point.
 */
using System.Drawing;

namespace Renvaren.UIElements.Internals
{
	internal struct AnimationInfo
	{
		#region fields

		public UIScrollView m_element;
		public Point m_startPosition;
		public Point m_endPosition;
		public bool m_animate;
		public double stepSizeX;
		public double stepSizeY;

		#endregion

		#region Constructors and stuff

		/// <summary>
		/// A zero duration or equal points leave m_animate false. Example: (0,0) to (100,50) over
		/// 200 gives steps 0.5 and 0.25.
		/// </summary>
		public AnimationInfo(UIScrollView element, Point from, Point to, uint duration)
		{
			Size docSize = element.DocumentSize;

			bool bInLoop = element.CanScrollInLoop();
			int fromX = from.X;
			int fromY = from.Y;
			int toX = to.X;
			int toY = to.Y;

			Validate(ref fromX, ref toX, docSize.Width, bInLoop);
			Validate(ref fromY, ref toY, docSize.Height, bInLoop);

			m_element = element;
			m_startPosition = new Point(fromX, fromY);
			m_endPosition = new Point(toX, toY);

			if (duration > 0)
			{
				int dx = m_endPosition.X - m_startPosition.X;
				int dy = m_endPosition.Y - m_startPosition.Y;

				stepSizeX = ((double)dx / (double)duration);
				stepSizeY = ((double)dy / (double)duration);
				m_animate = (m_startPosition != m_endPosition);
			}
			else
			{
				stepSizeX = stepSizeY = 0;
				m_animate = false;
			}
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Axes already at their end keep the view's current coordinate. Others move linearly and
		/// clamp at the end: with step 0.5 from X=0 to 100, diff 300 gives 150, clamped to 100.
		/// </summary>
		public Point GetPositionAtTime(int diff)
		{
			Point pos = m_element.ScrollPosition;

			if (pos.X != m_endPosition.X)
			{
				pos.X = m_startPosition.X + (int)(diff * stepSizeX);

				if ((stepSizeX > 0) && (pos.X > m_endPosition.X))
					pos.X = m_endPosition.X;
				else if ((stepSizeX < 0) && (pos.X < m_endPosition.X))
					pos.X = m_endPosition.X;
			}

			if (pos.Y != m_endPosition.Y)
			{
				pos.Y = m_startPosition.Y + (int)(diff * stepSizeY);

				if ((stepSizeY > 0) && (pos.Y > m_endPosition.Y))
					pos.Y = m_endPosition.Y;
				else if ((stepSizeY < 0) && (pos.Y < m_endPosition.Y))
					pos.Y = m_endPosition.Y;
			}

			return pos;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Only from is adjusted. A negative value becomes 0 and one past docSize becomes docSize -
		/// 1.
		/// </summary>
		private static void Validate(ref int from, ref int to, int docSize, bool bInLoop)
		{
			if (from == to)
				return;
			if (bInLoop)
				return;

			if (from < 0)
			{
				from = 0;
				return;
			}

			if (from > docSize)
				from = docSize - 1;

		}
		#endregion
	}
}

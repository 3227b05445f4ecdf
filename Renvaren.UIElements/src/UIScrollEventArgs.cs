// Stand-in for UIScrollEventArgs, which neither copy of the library holds: written from its
// callers (UIScrollView raises it on every touch scroll step, reusing one instance).
using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Data of a touch scroll step: its phase and the scroll position before and after it.
	/// </summary>
	public class UIScrollEventArgs : EventArgs
	{
		private ScrollType m_type;
		private Point m_oldPosition;
		private Point m_newPosition;

		public UIScrollEventArgs(ScrollType type, Point oldPosition, Point newPosition)
		{
			Set(type, oldPosition, newPosition);
		}

		/// <summary>Refills the instance for the next step.</summary>
		internal void Set(ScrollType type, Point oldPosition, Point newPosition)
		{
			m_type = type;
			m_oldPosition = oldPosition;
			m_newPosition = newPosition;
		}

		/// <summary>Phase of the scroll: start, scroll or end.</summary>
		public ScrollType Type
		{
			get { return m_type; }
		}

		/// <summary>Scroll position before this step.</summary>
		public Point OldScrollPosition
		{
			get { return m_oldPosition; }
		}

		/// <summary>Scroll position after this step.</summary>
		public Point NewScrollPosition
		{
			get { return m_newPosition; }
		}
	}
}

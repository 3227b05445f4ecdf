using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Provides data for an invalidation of an area.
	/// </summary>
	public class UIInvalidateEventArgs : EventArgs
	{
        /// <summary>
        /// The rectangle is fixed at construction, so every handler of one event sees the same
        /// area.
        /// </summary>
        private readonly Rectangle m_invalidRect;

        /// <summary>
        /// Initializes a new instance of the UIInvalidateEventArgs class.
        /// </summary>
        public UIInvalidateEventArgs(Rectangle invalidRect)
        {
            m_invalidRect = invalidRect;
        }

        /// <summary>
        /// Gets the invalid rectangle.
        /// </summary>
        public Rectangle InvalidRect
        {
            get { return m_invalidRect; }
        }
	}
}

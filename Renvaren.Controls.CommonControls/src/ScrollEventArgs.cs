namespace Renvaren.Controls.CommonControls {
	using System;
	using System.Drawing;
	
    /// <summary>
	/// Contains data for a scroll event.
	/// </summary>
	/// 
	public class ScrollEventArgs : EventArgs {

		private ScrollOrientation m_scrollOrientation;
		private ScrollEventType m_type;
        /// <summary>
        /// For TouchPanel scroll events, these hold panel locations, which are the negated scroll
        /// offsets.
        /// </summary>
        private Point m_oldValue;
        private Point m_newValue;

		/// <summary>
		/// Initializes  new instance of the <see cref="ScrollEventArgs"/> class with the specified <see cref="ScrollOrientation"/>, 
		/// the <see cref="ScrollEventType"/>, and the old and the new scroll position values.
		/// </summary>
		/// <param name="scrollOrientation">One of the <see cref="ScrollOrientation"/> values.</param>
		/// <param name="type">One of the <see cref="ScrollEventType"/> values.</param>
		/// <param name="oldValue">The previous position of the scroll box.</param>
		/// <param name="newValue">The current position of the scroll box.</param>
		/// 
		public ScrollEventArgs(ScrollOrientation scrollOrientation, ScrollEventType type, Point oldValue, Point newValue) {
			m_scrollOrientation = scrollOrientation;
			m_type = type;
			m_oldValue = oldValue;
			m_newValue = newValue;
        }

		/// <summary>
		/// Gets one of the <see cref="ScrollOrientation"/> values.
		/// </summary>
		/// 
		public ScrollOrientation ScrollOrientation {
			get { 
				return m_scrollOrientation; 
			}
		}

		/// <summary>
		/// Gets one of the <see cref="ScrollEventType"/> values.
		/// </summary>
		/// 
		public ScrollEventType Type {
			get {
				return m_type;
			}		
		}

		/// <summary>
		///  Gets the scroll offset of the control before the event.
		/// </summary>
        public Point OldValue {
			get { 
				return m_oldValue; 
			}
        }

		/// <summary>
        /// Gets the current scroll offset of the control.
		/// </summary>
        public Point NewValue {
			get { 
				return m_newValue; 
			}
        }
	}    
}

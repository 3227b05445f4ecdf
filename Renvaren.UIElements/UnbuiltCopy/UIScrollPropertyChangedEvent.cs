using System;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internal;

namespace Renvaren.UIElements
{
	//---------------------------------------------------------------------
	/// <summary>
	/// Represents a property that has changed in UIScroller.
	/// </summary>
	public class UIScrollPropertyChangedEvent:EventArgs
	{
		/// <summary>
		/// Stores which scroller property changed, as the single value this event carries.
		/// </summary>
		private ScrollerPropery m_type;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIScrollPropertyChangedEvent"/> class.
		/// </summary>
		/// <param name="name">Name of the property that changed.</param>
		public UIScrollPropertyChangedEvent(ScrollerPropery name)
		{
			m_type = name;
		}

		/// <summary>
		/// Gets name of the property.
		/// </summary>
		public ScrollerPropery ScrollerPropery
		{
			// The property shares its name with its enum type, as it stands.
			get{return m_type;}
		}
	}
}

/*
 * Wraps one Rectangle, fixed at construction, as the data carried by an invalidate event.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>Provides data for the UIInvalidate event.</summary>
	/// <include file='Renvaren.UIElements/Renvaren.UIElements.xml' path='//member[@name="T:Renvaren.UIElements.UIInvalidateEventArgs"]/*'/>
	public class UIInvalidateEventArgs : EventArgs
	{
		/// <summary>
		/// Readonly and a Rectangle struct, so the stored value is a copy that the caller can't
		/// change after construction.
		/// </summary>
		readonly Rectangle m_invalidRect;


		/// <include file='Renvaren.UIElements/Renvaren.UIElements.xml' path='//member[@name="M:Renvaren.UIElements.UIInvalidateEventArgs.#ctor(System.Drawing.Rectangle)"]/*'/>
		public UIInvalidateEventArgs(Rectangle invalidRect)
		{
			m_invalidRect = invalidRect;
		}

		/// <include file='Renvaren.UIElements/Renvaren.UIElements.xml' path='//member[@name="P:Renvaren.UIElements.UIInvalidateEventArgs.InvalidRect"]/*'/>
		public Rectangle InvalidRect
		{
			get
			{
				// Returns a copy of the struct, so changing the returned rectangle leaves these
				// event args unchanged.
				return m_invalidRect;
			}
		}
	}
}

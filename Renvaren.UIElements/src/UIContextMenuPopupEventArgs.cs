using System.ComponentModel;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Contains context menu popup event data.
	/// </summary>
	public class UIContextMenuPopupEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Stays Point.Empty only if a caller passes it; the constructor always assigns it.
		/// </summary>
		Point m_location = Point.Empty;
		/// <summary>
		/// Creates a <see cref="UIContextMenuPopupEventArgs" /> event argument for a context menu to be popup on the specified location.
		/// </summary>
		/// <param name="p"><see cref="Point" /> screen coordinates of the requested context menu position.</param>
		public UIContextMenuPopupEventArgs(Point p)
		{
			// Cancel comes from CancelEventArgs, so a handler can stop the popup.
			this.m_location = p;
		}

		/// <summary>
		/// Screen position of the context menu to be popup.
		/// </summary>
		public Point Location{get{ return m_location;}}
	}
}

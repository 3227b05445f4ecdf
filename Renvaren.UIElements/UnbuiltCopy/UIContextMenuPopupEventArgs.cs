using System.ComponentModel;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Summary description for UIContextMenuPopupEventArgs.
	/// </summary>
	public class UIContextMenuPopupEventArgs : CancelEventArgs
	{
		private Point m_location = Point.Empty;
		
		/// <summary>
		/// UIContextMenuPopupEventArgs constructor
		/// </summary>
		/// <param name="p">Location point</param>
		public UIContextMenuPopupEventArgs(Point p)
		{
			// The location is fixed at construction; handlers can only read it or set Cancel to
			// stop the popup.
			this.m_location = p;
		}

		/// <summary>
		/// Gets location point
		/// </summary>
		public Point Location 
		{
			get { return m_location; }
		}
	}
}

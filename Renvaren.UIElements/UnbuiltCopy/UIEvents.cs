/*
 * Declares ink box content-change kinds and the delegate signatures for ink, paint, cell paint,
 * scroll and text events.
 */
using System.Drawing;

namespace Renvaren.UIElements
{
	public delegate void UIInkBoxContentsChangedEventHandler(object sender, UIInkBoxContentsChangedEventArgs args);

	public enum UIInkBoxContentsChangedType
	{
		ByClear,
		ByLoad,
		ByMouse,
		ByUndo,
		ByRedo,
	}

	/// <summary>
	/// Cell painting passes the row, column and cell rectangle beside the paint arguments.
	/// </summary>
	public delegate void UIPaintCellEventHandler(object sender, UIPaintEventArgs e, int row, int col, Rectangle rect);
	public delegate void UIPaintEventHandler(object sender, UIPaintEventArgs e, Rectangle rect);
	public delegate void UIScrollEventHandler(object sender, UIScrollEventArgs e);
	public delegate void UITextEventHandler(object sender, UITextEventArgs e);
}

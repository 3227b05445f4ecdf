/*
 * Declares mouse and touch state values as distinct bits.
 */
using Renvaren.Controls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.OutlookControls;

namespace Renvaren.UIElements
{
	internal enum MouseFlags
	{
		None = 0,
		HorizontalTouchMove = 2,
		VerticalTouchMove = 4,

		/// <summary>
		/// TouchMove is 2 + 4 = 6, the union of both direction bits.
		/// </summary>
		TouchMove = HorizontalTouchMove + VerticalTouchMove,
		UpEventCanceled = 0x80,
		ClickCanceled = 0x100,
		TouchCapture = 0x200,
	}
}

/*
 * Lists item navigation modes, from the default to centering one, three or several items.
 */
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;

namespace Renvaren.UIElements
{
	public enum NavigationMode
	{
		Default,
		CenteredOneItem,
		CenteredThreeItems,
		CenteredItems,
	}
}

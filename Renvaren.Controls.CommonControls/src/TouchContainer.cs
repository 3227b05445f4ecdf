// Stand-in: the inner content panel of TouchPanel, which no file held. TouchPanel puts the user's
// controls on it and scrolls them by moving it; the touch scrolling, background and focus
// handling are those of TouchControl.
namespace Renvaren.Controls.CommonControls
{
	using System.ComponentModel;

	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	internal class TouchContainer : TouchControl
	{
	}
}

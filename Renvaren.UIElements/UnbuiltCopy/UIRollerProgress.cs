/*
 * Lists progress bar styles (block, continuous or marquee) and the move or bounce motions a
 * marquee can use, each also with an inside variant.
 */
using Renvaren.Controls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;

namespace Renvaren.UIElements
{
	public enum ProgressBarBarStyle
	{
		Blocks,
		ContinuousBlocks,
		Continuous,
		MarqueeBlocks,
		MarqueeContinuous,
	}

	public enum ProgressBarMarqueeStyle
	{
		Move,
		MoveInside,
		Bounce,
		BounceInside,
	}
}

namespace Renvaren.UIElements.Controls
{
}

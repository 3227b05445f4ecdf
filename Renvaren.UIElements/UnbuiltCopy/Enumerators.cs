/*
 * Lists image sizing modes, layout behavior rules and vertical alignments.
 */
using Renvaren.Controls;
using Renvaren.Controls.Renderers;

namespace Renvaren.UIElements
{
	public enum ImageSizeMode
	{
		Normal,
		StretchImage,
		AutoSize,
		CenterImage,
		Zoom,
		Fit,
	}

	public enum LayoutBehaviorRules
	{
		None = 0,
		HorizontalSizeable = 1,
		VerticalSizeable = 2,
		/// <summary>
		/// The combined values are built from the single bits: Sizeable is 1|2, Moveable is 4|8,
		/// and MoveableAndSizeable is 15, which sets all four.
		/// </summary>
		Sizeable = 3,
		HorizontalMoveable = 4,
		VerticalMoveable = 8,
		Moveable = 12,
		MoveableAndSizeable = 15,
	}

	public enum VAlignment
	{
		Top,
		Center,
		Bottom,
		Stretch,
	}
}

/*
 * Lists scroll bar arrow placements, thumb grip looks, track click behaviors, display modes,
 * scroll phases and scroller property names.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Renvaren.Drawing;
using Renvaren.Controls.Renderers;
using Renvaren.Drawing.Layouts;

namespace Renvaren.UIElements
{
	public enum ScrollBarArrowButtonsLayout
	{
		Hidden,
		Beginning,
		End,
		Edges,
	}

	public enum ScrollBarThumbGripStyle
	{
		None,
		Lines,
		Dots,
	}

	public enum ScrollBarTrackClickBehavior
	{
		Scroll,
		Jump,
	}

	public enum ScrollBarsMode
	{
		Default,
		Autohide,
		OverContent,
		OutOfContent,
	}

	/// <summary>
	/// ScrollType values are distinct bits, 1, 2 and 4, though the enum is not marked [Flags].
	/// </summary>
	public enum ScrollType
	{
		None = 0,
		Start = 1,
		Scroll = 2,
		End = 4,
	}

	public enum ScrollerPropery
	{
		Orientation,
		Minimal,
		Maximal,
		SmallChange,
		LargeChange,
	}
}

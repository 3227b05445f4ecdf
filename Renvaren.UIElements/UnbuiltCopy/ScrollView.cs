using Renvaren.Drawing.Layouts;
using Renvaren.Drawing;
using Renvaren.Drawing.Converters;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Determines how the ScrollView scrolls.
	/// </summary>
	public enum ScrollDirection
	{
		/// <summary>
		/// Scrolling is disabled
		/// </summary>
		None = 0,
		/// <summary>
		/// ScrollView scrolls vertically.
		/// </summary>
		Vertical = 1,
		/// <summary>
		/// ScrollView scrolls horizontally.
		/// </summary>
		Horizontal = 2,
		/// <summary>
		/// ScrollView scrolls in both directions (vertical and horizontal).
		/// </summary>
		Both = 3,
		/// <summary>
		/// ScrollView scrolls in both directions (vertical and horizontal), but only one visible scrollbar.
		/// </summary>
		BothSingle = 7
	}

	/// <summary>
	/// Methods of snapping the content of the ScrollView after panning.
	/// </summary>
	public enum ScrollSnapMode
	{
		/// <summary>
		/// Turns off the snapping of the content of the ScrollView after panning.
		/// </summary>
		None,			
		/// <summary>
		/// Snaps to a given grid.
		/// </summary>
		SnapToGrid,
		/// <summary>
		/// Snaps to a page on a PocketPC device.
		/// </summary>
		SnapToPage,
	}
}

// Stand-in: enumerations of the SmartGrid library that no file of this part held, written from
// their uses in SmartGrid, Column, Cell, Style and Utility.
using System;

namespace Renvaren.Controls.SmartGrid
{
	/// <summary>
	/// Alignment of text and images in a cell. The values share their bit layout with
	/// Renvaren.Drawing.Alignment (horizontal: Center 0, Right 1, Left 2; vertical: Middle 0,
	/// Bottom 4, Top 8), so a value can be handed to the Renvaren drawing helpers by a cast.
	/// Default means "take the alignment of the column".
	/// </summary>
	public enum Alignment
	{
		Default = -1,
		MiddleCenter = 0,
		MiddleRight = 1,
		MiddleLeft = 2,
		BottomCenter = 4,
		BottomRight = 5,
		BottomLeft = 6,
		TopCenter = 8,
		TopRight = 9,
		TopLeft = 10,
		/// <summary>Right aligned, vertically centered.</summary>
		Right = MiddleRight,
		/// <summary>Left aligned, vertically centered.</summary>
		Left = MiddleLeft
	}

	/// <summary>
	/// How a single column is sized. The values match <see cref="AutoSizeColumnsMode"/>, so the
	/// grid-wide mode can be cast to a column mode; the ColumnHeader bit marks the modes that
	/// measure the header too. Default takes the grid-wide mode; NotSet keeps the width.
	/// </summary>
	public enum AutoSizeColumnMode
	{
		Default = 0,
		None = 1,
		ColumnHeader = 2,
		AllCellsExceptHeader = 4,
		AllCells = 6,
		DisplayedCellsExceptHeader = 8,
		DisplayedCells = 10,
		Fill = 16,
		NotSet = 32
	}

	/// <summary>
	/// How all columns of the grid are sized; the values are the matching
	/// <see cref="AutoSizeColumnMode"/> values.
	/// </summary>
	public enum AutoSizeColumnsMode
	{
		None = AutoSizeColumnMode.None,
		ColumnHeader = AutoSizeColumnMode.ColumnHeader,
		AllCellsExceptHeader = AutoSizeColumnMode.AllCellsExceptHeader,
		AllCells = AutoSizeColumnMode.AllCells,
		DisplayedCellsExceptHeader = AutoSizeColumnMode.DisplayedCellsExceptHeader,
		DisplayedCells = AutoSizeColumnMode.DisplayedCells,
		Fill = AutoSizeColumnMode.Fill
	}

	/// <summary>
	/// Which rows the grid sizes to their content; the flags combine.
	/// </summary>
	[Flags]
	public enum AutoSizeRowsMode
	{
		None = 0,
		HeaderRow = 1,
		AllCellsExceptHeaderRow = 2,
		DisplayedCellsExceptHeaderRow = 4
	}

	/// <summary>
	/// The editor used for the cells of a column.
	/// </summary>
	public enum CellEditType
	{
		None,
		TextBox,
		CheckBox,
		Custom
	}

	/// <summary>
	/// When editing of a cell starts: never, as soon as the cell is activated, or on a click or
	/// the Enter key.
	/// </summary>
	public enum EditMode
	{
		None,
		Auto,
		OnEnter
	}

	/// <summary>
	/// What produced a scroll: a scroll bar, or a touch gesture and its start and end.
	/// </summary>
	public enum ScrollMode
	{
		ScrollBar,
		TouchScroll,
		TouchScrollStart,
		TouchScrollEnd
	}

	/// <summary>
	/// Side of the vertical scroll bar. Default follows RightToLeft.
	/// </summary>
	public enum ScrollAlign
	{
		Default,
		Left,
		Right
	}

	/// <summary>
	/// Which scroll bar a scroll event comes from.
	/// </summary>
	[Flags]
	public enum ScrollType
	{
		None = 0,
		Vertical = 1,
		Horizontal = 2
	}

	/// <summary>
	/// The edges a scroll has reached.
	/// </summary>
	[Flags]
	public enum ScrollEdge
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		Left = 4,
		Right = 8
	}

	/// <summary>
	/// Kind of change of the row or column collection.
	/// </summary>
	public enum ChangeType
	{
		Insert,
		Remove,
		Clear,
		Change,
		Other
	}

	/// <summary>
	/// When the CustomizeCell event is raised for the cells of columns with CustomizeCells set:
	/// Change - when the cell is built and when its data or selection changes; Always - every
	/// time the cell is drawn; OnSelected - when the cell is built and when its selection
	/// changes.
	/// </summary>
	public enum CustomizeCellMode
	{
		Change,
		Always,
		OnSelected
	}

	/// <summary>
	/// Where the image of a cell is drawn relative to its text.
	/// </summary>
	public enum ImagePosition
	{
		None,
		Left,
		Right,
		Center,
		Background,
		Foreground
	}

	/// <summary>
	/// Relation between finger motion and scrolling: Inverse moves the content with the finger,
	/// Direct moves the scroll position with the finger.
	/// </summary>
	public enum TouchScrollDirection
	{
		Inverse,
		Direct
	}

	/// <summary>
	/// Direction of a gradient fill.
	/// </summary>
	public enum FillDirection
	{
		Horizontal = 0,
		Vertical = 1
	}
}

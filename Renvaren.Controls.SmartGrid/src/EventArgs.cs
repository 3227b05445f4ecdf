// Stand-in: event data and handler delegates of the SmartGrid library that no file of this part
// held, written from the places in SmartGrid, Column and RowCollection that create and read them.
using System;
using System.Windows.Forms;

namespace Renvaren.Controls.SmartGrid
{
	/// <summary>
	/// Data of a click on a cell or a header cell.
	/// </summary>
	public class CellEventArgs : EventArgs
	{
		internal Cell m_Cell;

		public CellEventArgs()
		{
		}

		public CellEventArgs(Cell cell)
		{
			m_Cell = cell;
		}

		public Cell Cell
		{
			get { return m_Cell; }
		}
	}

	public delegate void CellClickHandler(object sender, CellEventArgs e);

	/// <summary>
	/// Asks the handler for the row at RowIndex during manual loading. A null Row adds nothing;
	/// Cancel ends the loading.
	/// </summary>
	public class RowAddingEventArgs : EventArgs
	{
		private int m_rowIndex;
		private Row m_row;
		private bool m_cancel;

		public RowAddingEventArgs(int rowIndex)
		{
			m_rowIndex = rowIndex;
		}

		public int RowIndex
		{
			get { return m_rowIndex; }
		}

		public Row Row
		{
			get { return m_row; }
			set { m_row = value; }
		}

		public bool Cancel
		{
			get { return m_cancel; }
			set { m_cancel = value; }
		}
	}

	public delegate void RowAddingEventHandler(object sender, RowAddingEventArgs e);

	/// <summary>
	/// A column changed its width; OldWidth is the width before the change.
	/// </summary>
	public class ColumnResizeEventArgs : EventArgs
	{
		private Column m_column;
		private int m_oldWidth;

		public ColumnResizeEventArgs(Column column, int oldWidth)
		{
			m_column = column;
			m_oldWidth = oldWidth;
		}

		public Column Column
		{
			get { return m_column; }
		}

		public int OldWidth
		{
			get { return m_oldWidth; }
		}
	}

	public delegate void ColumnResizeHandler(object sender, ColumnResizeEventArgs e);

	/// <summary>
	/// A row changed its height; OldHeight is the height before the change.
	/// </summary>
	public class RowResizeEventArgs : EventArgs
	{
		private Row m_row;
		private int m_oldHeight;

		public RowResizeEventArgs(Row row, int oldHeight)
		{
			m_row = row;
			m_oldHeight = oldHeight;
		}

		public Row Row
		{
			get { return m_row; }
		}

		public int OldHeight
		{
			get { return m_oldHeight; }
		}
	}

	public delegate void RowResizeHandler(object sender, RowResizeEventArgs e);

	/// <summary>
	/// A column was dragged from one index to another.
	/// </summary>
	public class ColumnDragEventArgs : EventArgs
	{
		private Column m_column;
		private int m_oldIndex;
		private int m_newIndex;

		public ColumnDragEventArgs(Column column, int oldIndex, int newIndex)
		{
			m_column = column;
			m_oldIndex = oldIndex;
			m_newIndex = newIndex;
		}

		public Column Column
		{
			get { return m_column; }
		}

		public int OldIndex
		{
			get { return m_oldIndex; }
		}

		public int NewIndex
		{
			get { return m_newIndex; }
		}
	}

	public delegate void ColumnDragHandler(object sender, ColumnDragEventArgs e);

	/// <summary>
	/// Lets the handler change the cell (for example its Style) before it is drawn.
	/// </summary>
	public class CustomizeCellEventArgs : EventArgs
	{
		private Cell m_cell;

		public Cell Cell
		{
			get { return m_cell; }
			set { m_cell = value; }
		}
	}

	public delegate void CustomizeCellHandler(object sender, CustomizeCellEventArgs e);

	/// <summary>
	/// A text box edit is being committed. The handler may change NewText or cancel.
	/// </summary>
	public class TextBoxEditEventArgs : EventArgs
	{
		private string m_oldText;
		private string m_newText;
		private Cell m_cell;
		private bool m_cancel;

		public TextBoxEditEventArgs(string oldText, string newText, Cell cell)
		{
			m_oldText = oldText;
			m_newText = newText;
			m_cell = cell;
		}

		public string OldText
		{
			get { return m_oldText; }
		}

		public string NewText
		{
			get { return m_newText; }
			set { m_newText = value; }
		}

		public Cell Cell
		{
			get { return m_cell; }
		}

		public bool Cancel
		{
			get { return m_cancel; }
			set { m_cancel = value; }
		}
	}

	public delegate void TextBoxEditHandler(object sender, TextBoxEditEventArgs e);

	/// <summary>
	/// A check box is being toggled. The new state is the inverse of OldState, which the handler
	/// may change; Cancel keeps the value.
	/// </summary>
	public class CheckBoxEditEventArgs : EventArgs
	{
		private bool m_oldState;
		private bool m_cancel;

		public CheckBoxEditEventArgs(bool oldState)
		{
			m_oldState = oldState;
		}

		public bool OldState
		{
			get { return m_oldState; }
			set { m_oldState = value; }
		}

		public bool Cancel
		{
			get { return m_cancel; }
			set { m_cancel = value; }
		}
	}

	public delegate void CheckBoxEditHandler(object sender, CheckBoxEditEventArgs e);

	/// <summary>
	/// A custom editor (or the text box) is about to be shown or committed for Cell.
	/// </summary>
	public class CustomEditEventArgs : EventArgs
	{
		private Cell m_cell;
		private Control m_control;
		private bool m_cancel;

		public CustomEditEventArgs(Cell cell, Control control)
		{
			m_cell = cell;
			m_control = control;
		}

		public Cell Cell
		{
			get { return m_cell; }
		}

		public Control Control
		{
			get { return m_control; }
		}

		public bool Cancel
		{
			get { return m_cancel; }
			set { m_cancel = value; }
		}
	}

	public delegate void CustomEditHandler(object sender, CustomEditEventArgs e);

	/// <summary>
	/// The active cell is about to move; Cancel keeps the old one.
	/// </summary>
	public class SelectionChangingEventArgs : EventArgs
	{
		private int m_oldRowIndex;
		private int m_oldColumnIndex;
		private int m_newRowIndex;
		private int m_newColumnIndex;
		private bool m_cancel;

		public SelectionChangingEventArgs(int oldRowIndex, int oldColumnIndex, int newRowIndex, int newColumnIndex)
		{
			m_oldRowIndex = oldRowIndex;
			m_oldColumnIndex = oldColumnIndex;
			m_newRowIndex = newRowIndex;
			m_newColumnIndex = newColumnIndex;
		}

		public int OldRowIndex
		{
			get { return m_oldRowIndex; }
		}

		public int OldColumnIndex
		{
			get { return m_oldColumnIndex; }
		}

		public int NewRowIndex
		{
			get { return m_newRowIndex; }
		}

		public int NewColumnIndex
		{
			get { return m_newColumnIndex; }
		}

		public bool Cancel
		{
			get { return m_cancel; }
			set { m_cancel = value; }
		}
	}

	public delegate void SelectionChangingHandler(object sender, SelectionChangingEventArgs e);

	/// <summary>
	/// The column collection changed: a column was inserted, removed or replaced at Index, or the
	/// collection was cleared (Column null, Index -1).
	/// </summary>
	public class ColumnsChangedEventArgs : EventArgs
	{
		private Column m_column;
		private int m_index;
		private ChangeType m_type;

		public ColumnsChangedEventArgs(Column column, int index, ChangeType type)
		{
			m_column = column;
			m_index = index;
			m_type = type;
		}

		public Column Column
		{
			get { return m_column; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public ChangeType Type
		{
			get { return m_type; }
		}
	}

	/// <summary>
	/// A scroll of the grid: what produced it, which bar, and which edges it reached.
	/// </summary>
	public class ScrollEventArgs : EventArgs
	{
		private ScrollMode m_mode;
		private ScrollType m_type;
		private ScrollEdge m_edge;

		public ScrollMode Mode
		{
			get { return m_mode; }
			set { m_mode = value; }
		}

		public ScrollType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public ScrollEdge Edge
		{
			get { return m_edge; }
			set { m_edge = value; }
		}
	}

	public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

	/// <summary>
	/// A scroll bar of the grid was shown or hidden.
	/// </summary>
	public class ScrollVisibleEventArgs : EventArgs
	{
		private bool m_visible;

		public ScrollVisibleEventArgs(bool visible)
		{
			m_visible = visible;
		}

		public bool Visible
		{
			get { return m_visible; }
		}
	}

	public delegate void ScrollVisibleEventHandler(object sender, ScrollVisibleEventArgs e);
}

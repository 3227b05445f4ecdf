// Stand-in: the SmartGrid's on-screen cell layout, written from its uses in SmartGrid (Create,
// Draw, GetCellAtPoint, ChangeActiveCell, the resize and column drag helpers, the scroll code that
// reads m_Cells, GetCell, GetLength, RowToDisplay and the visible row range) and in Column.
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The cells the grid shows. Create lays them out for the current size and scroll position:
	/// display row 0 is the column header row when headers are shown, then come the docked rows
	/// and the scrolling rows from the topmost one down to the first row that is cut off at the
	/// bottom. Display column 0 is the row header column when row headers are shown, then every
	/// column in order; columns scrolled out of view keep their (off-screen) place.
	/// </summary>
	public class CellCollection
	{
		private const int NoResize = int.MinValue;

		private SmartGrid Parent;

		/// <summary>
		/// The laid-out cells, [display row, display column].
		/// </summary>
		internal Cell[,] m_Cells = new Cell[0, 0];

		/// <summary>
		/// Data row index of each display row; -1 is the column header row.
		/// </summary>
		private int[] m_rowIndexes = new int[0];

		/// <summary>
		/// Data column index of each display column; -1 is the row header column.
		/// </summary>
		private int[] m_columnIndexes = new int[0];

		/// <summary>
		/// Area the cells are drawn in: the client area inside the border, without the scroll bars.
		/// </summary>
		private Rectangle m_area = Rectangle.Empty;

		/// <summary>
		/// Part of m_area taken by the row header and the docked columns, which do not scroll
		/// horizontally.
		/// </summary>
		private Rectangle m_fixedBand = Rectangle.Empty;

		private int m_nDockedColumns;
		private int m_firstVisibleRowIndex = 0;
		private int m_lastVisibleRowIndex = -1;
		private int m_gridWidth;
		private int m_gridHeight;
		private bool m_documentFitsVertically = true;

		/// <summary>
		/// Cells whose CustomizeCell event is due when they are next drawn (used as a set).
		/// </summary>
		private Hashtable m_pendingCustomize = new Hashtable();

		private int m_resizeColumn = NoResize;
		private int m_resizeRow = NoResize;

		internal CellCollection(SmartGrid parent)
		{
			Parent = parent;
		}

		internal void SetParent(SmartGrid parent)
		{
			Parent = parent;
			if (parent == null)
			{
				m_Cells = new Cell[0, 0];
				m_pendingCustomize.Clear();
			}
		}

		#region Access

		/// <summary>
		/// The cell of a data row and column (-1 for the header row or the row header column). A
		/// cell on screen is returned as laid out; any other cell is built with position -1, -1.
		/// Null when the row or column does not exist.
		/// </summary>
		public Cell this[int rowIndex, int columnIndex]
		{
			get
			{
				SmartGrid g = Parent;
				if (g == null || g.Rows == null || g.Columns == null)
					return null;
				if (rowIndex < -1 || columnIndex < -1 || rowIndex >= g.Rows.Count || columnIndex >= g.Columns.Count)
					return null;

				int r = RowToDisplay(rowIndex);
				int c = ColumnToDisplay(columnIndex);
				if (r >= 0 && c >= 0)
				{
					Cell cell = m_Cells[r, c];
					// A cell laid out before the rows or columns changed is not handed out.
					if (cell != null && cell.Row == g.Rows[rowIndex] && cell.Column == g.Columns[columnIndex])
						return cell;
				}
				return CreateCell(rowIndex, columnIndex, -1, -1);
			}
		}

		/// <summary>
		/// Data index of the first scrolling row on screen.
		/// </summary>
		internal int FirstVisibleRowIndex
		{
			get { return m_firstVisibleRowIndex; }
		}

		/// <summary>
		/// Data index of the last scrolling row on screen (also when it is cut off); below
		/// FirstVisibleRowIndex when no scrolling row is shown.
		/// </summary>
		internal int LastVisibleRowIndex
		{
			get { return m_lastVisibleRowIndex; }
		}

		/// <summary>
		/// Width of all columns, the row header included.
		/// </summary>
		internal int GridWidth
		{
			get { return m_gridWidth; }
		}

		/// <summary>
		/// Height of the header row and all visible rows (under delay loading the expected rows
		/// not loaded yet count with the default row height).
		/// </summary>
		internal int GridHeight
		{
			get { return m_gridHeight; }
		}

		/// <summary>
		/// True when all rows fit in the client area without a horizontal scroll bar.
		/// </summary>
		internal bool DocumentFitsVertically
		{
			get { return m_documentFitsVertically; }
		}

		internal int GetLength(int dimension)
		{
			return m_Cells.GetLength(dimension);
		}

		/// <summary>
		/// The cell at a display row and column, or null outside the layout.
		/// </summary>
		internal Cell GetCell(int displayRow, int displayColumn)
		{
			if (displayRow < 0 || displayColumn < 0 || displayRow >= m_Cells.GetLength(0) || displayColumn >= m_Cells.GetLength(1))
				return null;
			return m_Cells[displayRow, displayColumn];
		}

		/// <summary>
		/// Display row of a data row (-1 for the header row), or -1 when it is not on screen.
		/// </summary>
		internal int RowToDisplay(int rowIndex)
		{
			return Array.IndexOf(m_rowIndexes, rowIndex);
		}

		private int ColumnToDisplay(int columnIndex)
		{
			return Array.IndexOf(m_columnIndexes, columnIndex);
		}

		private bool IsFixedColumn(int displayColumn)
		{
			int columnIndex = m_columnIndexes[displayColumn];
			return columnIndex < m_nDockedColumns;
		}

		/// <summary>
		/// A data cell is selected in the active row: the active cell, or every cell of the row
		/// under FullRowSelect.
		/// </summary>
		private bool IsSelected(int rowIndex, int columnIndex)
		{
			SmartGrid g = Parent;
			if (rowIndex < 0 || columnIndex < 0 || rowIndex != g.ActiveRowIndex)
				return false;
			return columnIndex == g.ActiveColumnIndex || g.FullRowSelect;
		}

		private Cell CreateCell(int rowIndex, int columnIndex, int x, int y)
		{
			SmartGrid g = Parent;
			bool selected = IsSelected(rowIndex, columnIndex);
			if (columnIndex < 0)
				return new RowHeaderCell(g, rowIndex, columnIndex, x, y, selected);
			if (rowIndex < 0)
				return new Cell(g, rowIndex, columnIndex, x, y, false);
			Column column = g.Columns[columnIndex];
			if (column.CellEdit == CellEditType.CheckBox)
				return new CheckBoxCell(g, rowIndex, columnIndex, x, y, selected);
			if (column.CustomizeCells)
				return new CustomCell(g, rowIndex, columnIndex, x, y, selected);
			return new Cell(g, rowIndex, columnIndex, x, y, selected);
		}

		private static bool IsCustomized(Cell cell)
		{
			return cell.RowIndex >= 0 && cell.ColumnIndex >= 0 && cell is CustomCell && cell.Column != null && cell.Column.CustomizeCells;
		}

		#endregion

		#region Create

		/// <summary>
		/// Lays out the cells for the current size and scroll position. Returns false when the rows
		/// ran out before the area was filled, so under delay loading more rows are needed.
		/// </summary>
		internal bool Create()
		{
			SmartGrid g = Parent;
			if (g == null)
				return true;

			Rectangle cr = g.CalculateClientRect();
			int vScroll = g.ScrollVVisible ? g.ScrollWidth - g.ScrollbarBorder : 0;
			int hScroll = g.ScrollHVisible ? g.ScrollHeight - g.ScrollbarBorder : 0;
			m_area = new Rectangle(cr.X + (g.RightToLeftVScroll ? vScroll : 0), cr.Y,
				Math.Max(0, cr.Width - vScroll), Math.Max(0, cr.Height - hScroll));
			bool rtl = g.RightToLeft;

			// Columns: left edges measured from the area's left side, scrolled columns moved by the
			// horizontal scroll position.
			ColumnCollection columns = g.Columns;
			bool rowHeaders = g.RowHeadersVisible;
			int nDataColumns = columns.Count;
			int nColumns = nDataColumns + (rowHeaders ? 1 : 0);
			int[] columnIndexes = new int[nColumns];
			int[] columnLefts = new int[nColumns];
			int nDocked = Math.Min(g.DockedColumns, nDataColumns);
			int scrollH = g.ScrollHPos;
			int x = 0;
			int c = 0;
			if (rowHeaders)
			{
				columnIndexes[0] = -1;
				columnLefts[0] = 0;
				x = columns.HeaderColumn.Width;
				c = 1;
			}
			int fixedWidth = x;
			for (int j = 0; j < nDataColumns; j++, c++)
			{
				columnIndexes[c] = j;
				columnLefts[c] = x - (j >= nDocked ? scrollH : 0);
				x += columns[j].Width;
				if (j < nDocked)
					fixedWidth = x;
			}
			m_gridWidth = x;
			for (c = 0; c < nColumns; c++)
			{
				int width = columns[columnIndexes[c]].Width;
				columnLefts[c] = rtl ? m_area.Right - columnLefts[c] - width : m_area.X + columnLefts[c];
			}
			fixedWidth = Math.Min(fixedWidth, m_area.Width);
			m_fixedBand = new Rectangle(rtl ? m_area.Right - fixedWidth : m_area.X, m_area.Y, fixedWidth, m_area.Height);
			m_nDockedColumns = nDocked;

			// Rows: header, docked rows, then the scrolling rows from the topmost one.
			RowCollection rows = g.Rows;
			List<int> rowIndexes = new List<int>();
			List<int> rowTops = new List<int>();
			int y = m_area.Y;
			int bottom = m_area.Bottom;
			if (g.ColumnHeadersVisible)
			{
				rowIndexes.Add(-1);
				rowTops.Add(y);
				y += rows.HeaderRow.Height;
			}
			int nDockedRows = g.DockedRows;
			int lastDocked = -1;
			for (int i = 0; i < rows.Count && nDockedRows > 0; i++)
			{
				lastDocked = i;
				if (rows[i].Height > 0)
				{
					rowIndexes.Add(i);
					rowTops.Add(y);
					y += rows[i].Height;
					nDockedRows--;
				}
			}
			int top = g.TopmostRowIndexInternal;
			if (top <= lastDocked)
				top = rows.GetNextVisibleRowIndex(lastDocked, -1);
			m_firstVisibleRowIndex = top >= 0 ? top : 0;
			m_lastVisibleRowIndex = m_firstVisibleRowIndex - 1;
			if (top >= 0)
			{
				for (int i = top; i < rows.Count && y < bottom; i++)
				{
					Row row = rows[i];
					if (row.Height <= 0)
						continue;
					rowIndexes.Add(i);
					rowTops.Add(y);
					y += row.Height;
					m_lastVisibleRowIndex = i;
				}
			}
			bool filled = y >= bottom;

			int gridHeight = g.ColumnHeadersVisible ? rows.HeaderRow.Height : 0;
			foreach (Row row in rows)
			{
				if (row.Height > 0)
					gridHeight += row.Height;
			}
			if (g.DelayLoad && g.ExpectedRows > rows.Count)
				gridHeight += (g.ExpectedRows - rows.Count) * g.RowHeight;
			m_gridHeight = gridHeight;
			m_documentFitsVertically = gridHeight <= cr.Height;

			// The cells themselves.
			int nRows = rowIndexes.Count;
			Cell[,] cells = new Cell[nRows, nColumns];
			m_Cells = new Cell[0, 0];
			m_rowIndexes = rowIndexes.ToArray();
			m_columnIndexes = columnIndexes;
			m_pendingCustomize.Clear();
			CustomizeCellMode mode = g.CustomizeCellMode;
			for (int r = 0; r < nRows; r++)
			{
				for (c = 0; c < nColumns; c++)
				{
					Cell cell = CreateCell(m_rowIndexes[r], columnIndexes[c], columnLefts[c], rowTops[r]);
					cells[r, c] = cell;
					// New cells are customized when first drawn; Always mode does so on every draw.
					if (IsCustomized(cell) && mode != CustomizeCellMode.Always)
						m_pendingCustomize[cell] = null;
				}
			}
			m_Cells = cells;
			return filled;
		}

		#endregion

		#region Draw

		/// <summary>
		/// Draws the cells. step 0 draws everything, or only the rows in rowsChanged when the
		/// state is Changed. After a blitted scroll, step tells which part is still valid: for a
		/// vertical scroll the display rows from step on (step &gt; 0) or before -step (step &lt; 0)
		/// are drawn; for a horizontal scroll the display columns from step on, or up to -step - 1.
		/// </summary>
		internal void Draw(Graphics gr, int step, bool vertical, SmartGrid.DrawState oldState, Hashtable rowsChanged)
		{
			SmartGrid g = Parent;
			if (g == null)
				return;

			Rectangle cr = g.CalculateClientRect();
			int nRows = m_Cells.GetLength(0);
			int nColumns = m_Cells.GetLength(1);
			List<Rectangle> dirty = new List<Rectangle>();

			if (step == 0)
			{
				if (oldState == SmartGrid.DrawState.Changed && rowsChanged != null && rowsChanged.Count > 0 && g.DoubleBuffered)
				{
					for (int r = 0; r < nRows; r++)
					{
						if (nColumns > 0 && rowsChanged.ContainsKey(m_rowIndexes[r]))
						{
							Cell cell = m_Cells[r, 0];
							dirty.Add(new Rectangle(m_area.X, cell.Y, m_area.Width, cell.Height));
						}
					}
				}
				else
					dirty.Add(cr);
			}
			else if (vertical)
			{
				if (step > 0)
				{
					int y0 = (step < nRows && nColumns > 0) ? m_Cells[step, 0].Y : m_area.Bottom;
					dirty.Add(new Rectangle(m_area.X, y0, m_area.Width, m_area.Bottom - y0));
				}
				else
				{
					int k = Math.Min(-step, nRows);
					int y1 = (k > 0 && nColumns > 0) ? m_Cells[k - 1, 0].Y + m_Cells[k - 1, 0].Height : m_area.Y;
					dirty.Add(new Rectangle(m_area.X, m_area.Y, m_area.Width, y1 - m_area.Y));
				}
			}
			else
			{
				if (step > 0)
				{
					int x0 = (step < nColumns && nRows > 0) ? m_Cells[0, step].X : m_area.Right;
					dirty.Add(new Rectangle(x0, m_area.Y, m_area.Right - x0, m_area.Height));
				}
				else
				{
					int k = Math.Min(-step, nColumns);
					int x1 = (k > 0 && nRows > 0) ? m_Cells[0, k - 1].X + m_Cells[0, k - 1].Width : m_area.X;
					dirty.Add(new Rectangle(m_area.X, m_area.Y, x1 - m_area.X, m_area.Height));
				}
			}

			foreach (Rectangle rect in dirty)
			{
				Rectangle area = Rectangle.Intersect(rect, cr);
				if (area.Width <= 0 || area.Height <= 0)
					continue;
				DrawArea(gr, area);
			}
			gr.ResetClip();

			DrawBorder(gr);
		}

		/// <summary>
		/// Paints the background of area and every cell that reaches into it. Scrolled columns are
		/// drawn first, clipped so they stay out of the row header and docked columns, which are
		/// drawn after them.
		/// </summary>
		private void DrawArea(Graphics gr, Rectangle area)
		{
			SmartGrid g = Parent;
			gr.SetClip(area);
			gr.FillRectangle(SmartGrid.GetBrush(g.BackgroundColor), area);

			int nRows = m_Cells.GetLength(0);
			int nColumns = m_Cells.GetLength(1);
			Rectangle cellsArea = Rectangle.Intersect(area, m_area);
			if (cellsArea.Width <= 0 || cellsArea.Height <= 0)
				return;

			for (int pass = 0; pass < 2; pass++)
			{
				bool fixedPass = pass == 1;
				using (Region clip = new Region(cellsArea))
				{
					if (fixedPass)
						clip.Intersect(m_fixedBand);
					else
						clip.Exclude(m_fixedBand);
					gr.Clip = clip;
				}

				for (int r = 0; r < nRows; r++)
				{
					for (int c = 0; c < nColumns; c++)
					{
						if (IsFixedColumn(c) != fixedPass)
							continue;
						Cell cell = m_Cells[r, c];
						if (cell == null || cell.Width <= 0 || cell.Height <= 0)
							continue;
						Rectangle rect = new Rectangle(cell.X, cell.Y, cell.Width, cell.Height);
						if (!rect.IntersectsWith(cellsArea))
							continue;
						DrawCell(gr, cell, rect);
					}
				}
			}
		}

		/// <summary>
		/// Raises CustomizeCell when it is due, lays the grid line colour under the cell (the cell
		/// leaves its right and bottom pixel for the line) and lets the cell paint itself.
		/// </summary>
		private void DrawCell(Graphics gr, Cell cell, Rectangle rect)
		{
			SmartGrid g = Parent;
			if (IsCustomized(cell))
			{
				bool raise = g.CustomizeCellMode == CustomizeCellMode.Always;
				if (m_pendingCustomize.ContainsKey(cell))
				{
					m_pendingCustomize.Remove(cell);
					raise = true;
				}
				if (raise)
				{
					CustomizeCellEventArgs args = new CustomizeCellEventArgs();
					args.Cell = cell;
					g.OnCustomizeCell(args);
				}
			}

			gr.FillRectangle(SmartGrid.GetBrush(cell.Header ? g.HeaderGridLineColor : g.GridLineColor), rect);
			cell.Draw(gr);
		}

		private void DrawBorder(Graphics gr)
		{
			SmartGrid g = Parent;
			if (g.BorderStyle == BorderStyle.None)
				return;
			int b = (int)g.m_borderPen.Width;
			Rectangle client = g.ClientRectangle;
			Brush brush = SmartGrid.GetBrush(g.BorderColor);
			gr.FillRectangle(brush, client.X, client.Y, client.Width, b);
			gr.FillRectangle(brush, client.X, client.Bottom - b, client.Width, b);
			gr.FillRectangle(brush, client.X, client.Y, b, client.Height);
			gr.FillRectangle(brush, client.Right - b, client.Y, b, client.Height);
		}

		#endregion

		#region Hit test and selection

		/// <summary>
		/// The cell shown at a client point; the row header and docked columns cover the scrolled
		/// columns beneath them. Null outside the cells.
		/// </summary>
		internal Cell GetCellAtPoint(int x, int y)
		{
			if (!m_area.Contains(x, y))
				return null;
			int nRows = m_Cells.GetLength(0);
			int nColumns = m_Cells.GetLength(1);
			bool inFixedBand = m_fixedBand.Contains(x, y);
			for (int r = 0; r < nRows; r++)
			{
				for (int c = 0; c < nColumns; c++)
				{
					Cell cell = m_Cells[r, c];
					if (cell == null || IsFixedColumn(c) != inFixedBand)
						continue;
					if (x >= cell.X && x < cell.X + cell.Width && y >= cell.Y && y < cell.Y + cell.Height)
						return cell;
				}
			}
			return null;
		}

		/// <summary>
		/// Makes (newRow, newColumn) the active cell and updates the selection of the cells on
		/// screen; each cell that changes is redrawn, and in OnSelected mode customized again.
		/// </summary>
		internal void ChangeActiveCell(int oldRow, int oldColumn, int newRow, int newColumn)
		{
			SmartGrid g = Parent;
			g.SetActiveCellInternal(newRow, newColumn);
			bool onSelected = g.CustomizeCellMode == CustomizeCellMode.OnSelected;
			int nRows = m_Cells.GetLength(0);
			int nColumns = m_Cells.GetLength(1);
			for (int r = 0; r < nRows; r++)
			{
				for (int c = 0; c < nColumns; c++)
				{
					Cell cell = m_Cells[r, c];
					if (cell == null)
						continue;
					if (cell is RowHeaderCell)
					{
						// The row header shows the active row by itself; it only needs redrawing.
						if (cell.RowIndex >= 0 && (cell.RowIndex == oldRow || cell.RowIndex == newRow))
							g.SetChangeLocal(cell, false);
						continue;
					}
					bool selected = IsSelected(cell.RowIndex, cell.ColumnIndex);
					if (cell.Selected != selected)
					{
						if (onSelected && IsCustomized(cell))
							m_pendingCustomize[cell] = null;
						cell.Selected = selected;
					}
				}
			}
		}

		#endregion

		#region Resize and column drag

		/// <summary>
		/// Starts a resize when the point is on the edge of a column in the header row, or on the
		/// bottom edge of a row in the row header column, within ColumnResizeSensitivity pixels.
		/// </summary>
		internal bool BeginResize(int x, int y)
		{
			m_resizeColumn = NoResize;
			m_resizeRow = NoResize;
			SmartGrid g = Parent;
			int nRows = m_Cells.GetLength(0);
			int nColumns = m_Cells.GetLength(1);
			if (nRows == 0 || nColumns == 0)
				return false;
			int sensitivity = g.ColumnResizeSensitivity;

			if (g.ColumnHeadersVisible)
			{
				Cell header = m_Cells[0, 0];
				if (y >= header.Y && y < header.Y + header.Height)
				{
					for (int c = 0; c < nColumns; c++)
					{
						Cell cell = m_Cells[0, c];
						int edge = g.RightToLeft ? cell.X : cell.X + cell.Width;
						if (Math.Abs(x - edge) <= sensitivity)
						{
							m_resizeColumn = cell.ColumnIndex;
							return true;
						}
					}
				}
			}
			if (g.RowHeadersVisible)
			{
				int hc = ColumnToDisplay(-1);
				Cell header = m_Cells[0, hc];
				if (x >= header.X && x < header.X + header.Width)
				{
					for (int r = 0; r < nRows; r++)
					{
						Cell cell = m_Cells[r, hc];
						int edge = cell.Y + cell.Height;
						if (Math.Abs(y - edge) <= sensitivity)
						{
							m_resizeRow = cell.RowIndex;
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Ends a resize; dx and dy are the press point minus the release point. Returns true when
		/// a width or height changed.
		/// </summary>
		internal bool FinishResize(int dx, int dy)
		{
			SmartGrid g = Parent;
			bool changed = false;
			if (m_resizeColumn != NoResize)
			{
				Column column = g.Columns[m_resizeColumn];
				int width = column.Width + (g.RightToLeft ? dx : -dx);
				if (width < column.MinimumWidth)
					width = column.MinimumWidth;
				if (width < 0)
					width = 0;
				if (width != column.Width)
				{
					column.Width = width;
					changed = true;
				}
			}
			else if (m_resizeRow != NoResize)
			{
				Row row = g.Rows[m_resizeRow];
				int height = row.Height - dy;
				if (height < 1)
					height = 1;
				if (height != row.Height)
				{
					g.Rows.SetHeight(m_resizeRow, height);
					changed = true;
				}
			}
			m_resizeColumn = NoResize;
			m_resizeRow = NoResize;
			return changed;
		}

		/// <summary>
		/// Draws the line where the resized column or row edge will be.
		/// </summary>
		internal void DrawDragDrop(Graphics gr, int dx, int dy)
		{
			SmartGrid g = Parent;
			Pen pen = SmartGrid.GetPen(g.ForeColor);
			if (m_resizeColumn != NoResize)
			{
				int c = ColumnToDisplay(m_resizeColumn);
				if (c < 0 || m_Cells.GetLength(0) == 0)
					return;
				Cell cell = m_Cells[0, c];
				int edge = g.RightToLeft ? cell.X + dx : cell.X + cell.Width - dx;
				gr.DrawLine(pen, edge, m_area.Top, edge, m_area.Bottom - 1);
			}
			else if (m_resizeRow != NoResize)
			{
				int r = RowToDisplay(m_resizeRow);
				if (r < 0 || m_Cells.GetLength(1) == 0)
					return;
				Cell cell = m_Cells[r, 0];
				int edge = cell.Y + cell.Height - dy;
				gr.DrawLine(pen, m_area.Left, edge, m_area.Right - 1, edge);
			}
		}

		/// <summary>
		/// Marks in the header row where a dragged column will be dropped: before column
		/// columnIndex, or after the last column when it equals the column count.
		/// </summary>
		internal void DrawDragDropColumn(Graphics gr, int columnIndex)
		{
			SmartGrid g = Parent;
			int nColumns = g.Columns.Count;
			if (!g.ColumnHeadersVisible || m_Cells.GetLength(0) == 0 || nColumns == 0)
				return;
			bool after = columnIndex >= nColumns;
			int c = ColumnToDisplay(after ? nColumns - 1 : columnIndex);
			if (c < 0)
				return;
			Cell cell = m_Cells[0, c];
			int x = (after != g.RightToLeft) ? cell.X + cell.Width - 1 : cell.X;
			gr.FillRectangle(SmartGrid.GetBrush(g.HeaderForeColor), x - 1, cell.Y, 2, cell.Height);
		}

		#endregion
	}
}

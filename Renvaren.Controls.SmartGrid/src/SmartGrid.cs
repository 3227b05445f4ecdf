/*
 * Implements a Windows Forms grid control that owns column, row, cell and style collections and
 * fills rows from a DataConnector, from a bound list through a CurrencyManager, or from a
 * RowAdding handler. Property setters and data changes mostly record state (m_drawState, the
 * scrollbar "needs updating" flags, m_rowsChanged) and call UpdateLayout or Invalidate. OnPaint
 * then runs RedrawBackBuffer, whose Validate rebuilds cells and scrollbars and whose FastScroll
 * reuses already drawn pixels after a scroll. Selection and editing go through ActivateCell,
 * EditSelectedCell and EndEdit, which place a shared TextBox or a column's custom control over the
 * edited cell. BeginInit and EndInit nest a counter that holds back layout until the outermost
 * EndInit, and LoadXml restores styles, columns and properties from XML with DPI rescaling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

namespace Renvaren.Controls.SmartGrid
{
	/// <summary>
	/// Mouse, keyboard, scrollbar and list events all feed the same shared fields (active and
	/// edited indices, draw state, scroll differences). Painting reads those fields later, so most
	/// handlers only update state and invalidate.
	/// </summary>
	public class SmartGrid : Control
	{
		#region Constructor, destructor

		/// <summary>
		/// Runs once before any grid exists. RightToLeftWordWrap is static, so this default and any
		/// later change apply to every grid in the process.
		/// </summary>
		static SmartGrid()
		{
			RightToLeftWordWrap = true;
		}

		public SmartGrid()
		{
			// Takes a reference on the shared back buffer. Dispose and the DoubleBuffered setter
			// call Release, and setting DoubleBuffered back to true adds another reference.
			Renvaren.Drawing.BackBufferManager.AddRef();

			// Empty makes the first Validate rebuild the cells and scrollbars from scratch.
			m_drawState = DrawState.Empty;

			m_scrollBars = ScrollBars.Both;
			m_scrollVAlign = ScrollAlign.Default;
			m_scrollVFullPage = false;
			m_scrollVLargeChange = 0;
			m_scrollDifV = 0;
			m_scrollDifH = 0;
			// -1 means there is no expected row count, so ScrollVUpdate sizes the vertical range
			// from the rows actually loaded.
			m_iExpectedRows = -1;

			// Scrollbar wrappers are created lazily by ShowScrollV and ShowScrollH the first time
			// a bar has to be shown.
			m_hScrollBar = null;
			m_vScrollBar = null;
			m_vScrollBarRenvaren = null;
			m_hScrollBarRenvaren = null;

			m_iScrollWidth = DefaultScrollWidth;
			m_iScrollHeight = DefaultScrollWidth;

			m_vScrollVisible = false;
			m_hScrollVisible = false;
			m_scrollMode = ScrollMode.ScrollBar;

			m_cDockedCols = 0;
			m_cDockedRows = 0;
			m_cxFreeSpaceWidth = 0;

			// Each collection receives the grid instance so it can refer back to its owner.
			m_colColumns = new ColumnCollection(this);
			m_colRows = new RowCollection(this);
			m_colCells = new CellCollection(this);
			m_colStyles = new StyleCollection(this);

			m_bGridLines = true;

			m_bAllowResize = true;
			m_bFullRowSelect = false;
			m_bAllowColumnDrag = false;
			m_bCanColumnDrag = true;

			m_columnResizeSensitivity = 2;

			m_autoSizeColumnsMode = AutoSizeColumnsMode.None;
			m_autoSizeColumnSet = false;
			m_autoSizeRowsMode = AutoSizeRowsMode.None;
			m_autoSizeRowSet = false;
			m_autoSizeRowCount = 0;
			m_autoRowsRecalculationNeeded = true;

			BorderStyle = BorderStyle.FixedSingle;

			m_dbConnector = new DataConnector();

			// Slots of m_Colors as read by the colour properties: 0 back, 1 alternating back, 2
			// selection back, 3 header back, 4 fore, 5 alternating fore, 6 selection fore, 7
			// header fore, 8 background, 9 grid lines, 10 disabled text, 11 header grid lines, 12
			// border. The CellType enum indexes the same array.
			m_Colors = new Color[13];

			m_Colors[0] = SystemColors.Window;
			m_Colors[1] = SystemColors.Window;
			m_Colors[2] = SystemColors.Highlight;
			m_Colors[3] = SystemColors.Control;
			m_Colors[4] = SystemColors.WindowText;
			m_Colors[5] = SystemColors.WindowText;
			m_Colors[7] = SystemColors.ControlText;
			m_Colors[6] = SystemColors.HighlightText;
			m_Colors[9] = Color.Gray;
			m_Colors[8] = SystemColors.AppWorkspace;
			m_Colors[10] = SystemColors.GrayText;
			m_Colors[11] = Color.Black;
			m_Colors[12] = Color.Black;

			// GetStyle falls back to these two styles when no named style matches. Their Changed
			// events lead to UpdateLayout, so editing them repaints the grid.
			m_DefaultStyle = new Style();
			m_DefaultHeaderStyle = new Style();

			m_DefaultHeaderStyle.Font = DefaultHeaderFont;

			m_DefaultStyle.Changed += new EventHandler(OnStyleChanged);
			m_DefaultHeaderStyle.Changed += new EventHandler(OnStyleChanged);

			m_bColumnHeadersVisible = true;
			m_bRowHeadersVisible = false;
			m_bRowHeaderAutoNumber = false;
			m_customizeCellMode = CustomizeCellMode.Change;

			imgChecked = null;
			imgUnchecked = null;
			m_htCheckBoxesChecked = new Hashtable();
			m_htCheckBoxesUnchecked = new Hashtable();
			// Default row height in pixels at 96 dpi. ScaleControl multiplies it by the vertical
			// scale factor.
			m_nRowHeight = 16;

			m_tb = null;
			m_bIsInEditMode = false;
			// -1 in both means no cell is being edited. EndEdit, IsInEditMode and OnRowsChanged
			// all test or reset these two together.
			m_nEditedRow = m_nEditedColumn = -1;

			m_nTopmostRowIndex = -1;

			// Long-press timer. OnMouseDown arms it, and after 500 ms OnTimerTick shows a tooltip
			// or the context menu at the stored point. Moving past the touch threshold or
			// releasing the mouse disarms it.
			m_Timer = new Timer();
			m_Timer.Enabled = false;
			m_Timer.Interval = 500;
			m_Timer.Tick += new EventHandler(OnTimerTick);

			m_bHScrollBarNeedsUpdating = true;
			m_bVScrollBarNeedsUpdating = true;
			m_bCountTopMostRowIndex = true;
			
			m_headerVistaStyle = false;
			m_selectionVistaStyle = false;
			m_bIsPainted = false;
			// OnResize compares the new size with these values to compute how far the invalidated
			// region must grow.
			m_nOldHeight = Height;
			m_nOldWidth = Width;
			m_iRepaintsNeeded = 0;
			m_bLayoutChanged = false;
			m_nRowsLoaded = 0;
			m_bManualDataLoading = false;

			m_ToolTipType = ToolTipType.FirstLineOnly;
			m_TooltipForeColor = SystemColors.InfoText;
			m_TooltipBackColor = SystemColors.Info;
			
			// Momentum timer. Every 50 ms after a touch release, OnTouchScrollingTimerTick moves
			// the scrollbar by the remaining momentum and decays it until it reaches zero.
			m_TouchScrollingTimer = new Timer();
			m_TouchScrollingTimer.Enabled = false;
			m_TouchScrollingTimer.Interval = 50;

			m_TouchScrollingTimer.Tick += new EventHandler(OnTouchScrollingTimerTick);

			m_bTouchScrolling = false;
			m_bEnableTouchScrolling = false;
			m_TouchScrollDiffX = 0;
			m_TouchScrollDiffY = 0;
			m_TouchAutoScrollDiffX = 0;
			m_TouchAutoScrollDiffY = 0;
			// Minimum drag in pixels, before ScaleFactor is applied, that OnMouseMove treats as a
			// scroll gesture.
			m_touchSensitivity = 15;
			m_touchScrollDirection = TouchScrollDirection.Inverse;

			// Loads the checkbox bitmaps at the 96 dpi baseline. ScaleControl later calls
			// ScaleSettings again with the real DPI of the device.
			ScaleSettings(96, 96);
		}

		/// <summary>
		/// Rebuilds the checkbox images for the given DPI. It disposes every cached blended variant
		/// and the current bitmaps, reloads the two embedded bitmaps, scales them by dpi/96 when
		/// the DPI is not 96, and then rescales the static defaults. Example: at 144 dpi both
		/// factors are 1.5, so a bitmap 10 pixels wide becomes 15. The caches must be cleared here
		/// because their entries were derived from the old bitmaps.
		/// </summary>
		private void ScaleSettings(float dpix, float dpiy)
		{
			// Clear the blend cache.
			foreach (Image img in m_htCheckBoxesChecked.Values)
				img.Dispose();
			m_htCheckBoxesChecked.Clear();
			foreach (Image img in m_htCheckBoxesUnchecked.Values)
				img.Dispose();
			m_htCheckBoxesUnchecked.Clear();

			if (imgChecked != null)
				imgChecked.Dispose();
			imgChecked = null;
			if (imgUnchecked != null)
				imgUnchecked.Dispose();
			imgUnchecked = null;
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				imgChecked = new Bitmap(assembly.GetManifestResourceStream("Renvaren.Controls.SmartGrid.Bitmaps.cb_check.bmp"));
				imgUnchecked = new Bitmap(assembly.GetManifestResourceStream("Renvaren.Controls.SmartGrid.Bitmaps.cb_uncheck.bmp"));
				if (dpix != 96 || dpiy != 96)
				{
					imgChecked = ScaleImage(imgChecked, dpix / 96, dpiy / 96);
					imgUnchecked = ScaleImage(imgUnchecked, dpix / 96, dpiy / 96);
				}
				ScaleDefaults(dpix, dpiy);
			};
		}

		#endregion

		#region Destructor

		/// <summary>
		/// Unhooks the list handlers first, so list events raised during teardown no longer reach
		/// this grid. Components are disposed only when disposing is true, but every field is
		/// nulled on both paths so later code finds nothing left to release.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			RemoveActiveHandlers();
			m_listManager = null;
			m_dataSource = null;
			// Release managed ressources.
			if (disposing)
			{
				// Release .NET components ressources.
				if (m_ToolTip != null)
					m_ToolTip.Dispose();
				if (m_dbConnector != null)
					m_dbConnector.Dispose();
				if (m_borderPen != null)
					m_borderPen.Dispose();
				if (m_TouchScrollingTimer != null)
					m_TouchScrollingTimer.Dispose();
			}

			m_TouchScrollingTimer = null;
			m_ToolTip = null;
			m_dbConnector = null;
			m_borderPen = null;

			if (m_Timer != null)
			{
				m_Timer.Dispose();
				m_Timer = null;
			}

			// Release unmanaged ressources.
			if (m_doubleBuffered)
				Renvaren.Drawing.BackBufferManager.Release();
			if (imgChecked != null)
			{
				imgChecked.Dispose();
				imgChecked = null;
			}
			if (imgUnchecked != null)
			{
				imgUnchecked.Dispose();
				imgUnchecked = null;
			}
			// ImageCache.GlobalCache is reached through a static member, so clearing it affects
			// the cache used by every grid, not only this one.
			ImageCache.GlobalCache.Clear();
			if (m_colRows != null)
			{
				// Detaches the rows from the grid before clearing them, so the clear does not call
				// back into a control that is being disposed.
				m_colRows.SetParent(null);
				m_colRows.Clear();
			}
			m_colRows = null;
			if (m_colColumns != null)
			{
				m_colColumns.Dispose();
				m_colColumns.Clear();
			}
			m_colColumns = null;
			if (m_colStyles != null)
			{
				m_colStyles.Dispose();
				m_colStyles.Clear();
			}
			m_colStyles = null;
			if (m_colCells != null)
				m_colCells.SetParent(null);
			m_colCells = null;
			// s_Brush, s_Pen and s_Pixel are static and shared by all grids. Disposing any one
			// grid drops them, and GetBrush, GetPen and DrawPixel recreate them on their next
			// call.
			if (s_Brush != null)
				s_Brush.Dispose();
			s_Brush = null;
			if (s_Pen != null)
				s_Pen.Dispose();
			s_Pen = null;
			if (s_Pixel != null)
				s_Pixel.Dispose();
			s_Pixel = null;
			base.Dispose(disposing);
		}

		#endregion

		#region Properties

		#region RowHeight

		/// <summary>
		/// Default height for new rows. Changing it also pushes the new height to every existing
		/// row through Rows.SetHeight.
		/// </summary>
		public int RowHeight
		{
			get { return m_nRowHeight; }
			set
			{
				if (m_nRowHeight != value)
				{
					m_nRowHeight = value;
					Rows.SetHeight(m_nRowHeight);
				}
			}
		}
		#endregion	// RowHeight

		#region AutoSizeRowsMode

		/// <summary>
		/// Changing the mode first recomputes whether any row auto-sizing is active (UpdateAutoRows
		/// with None/None resets the per-row counter) and then resizes the rows at once.
		/// </summary>
		public AutoSizeRowsMode AutoSizeRowsMode
		{
			get { return m_autoSizeRowsMode; }
			set
			{
				if (m_autoSizeRowsMode != value)
				{
					m_autoSizeRowsMode = value;
					UpdateAutoRows(AutoSizeRowMode.None, AutoSizeRowMode.None);
					AutoResizeRows();
				}
			}
		}

		/// <summary>
		/// Designer serialization hook: the mode is written only when it differs from None.
		/// </summary>
		protected virtual bool ShouldSerializeAutoSizeRowsMode()
		{
			return (m_autoSizeRowsMode != AutoSizeRowsMode.None);
		}
		#endregion

		#region KeyNavigation
		private bool m_bKeyNavigation;
		/// <summary>
		/// Turns arrow-key navigation on or off, both in OnKeyDown and inside the editing TextBox.
		/// Each assignment adds or removes the m_tb_KeyDown handler, and reading EditingTextBox
		/// here creates the TextBox if it does not exist yet.
		/// </summary>
		public bool KeyNavigation
		{
			get { return m_bKeyNavigation; }
			set
			{
				m_bKeyNavigation = value;
				if (m_bKeyNavigation)
					EditingTextBox.KeyDown += new KeyEventHandler(m_tb_KeyDown);
				else
					EditingTextBox.KeyDown -= new KeyEventHandler(m_tb_KeyDown);
			}
		}
		#endregion	// KeyNavigation

		#region AutoFocusOnClick

		private bool m_bAutoFocusOnClick;
		public bool AutoFocusOnClick
		{
			get { return m_bAutoFocusOnClick; }
			set { m_bAutoFocusOnClick = value; }
		}
		#endregion	// AutoFocusOnClick

		#region EditingTextBox

		/// <summary>
		/// Lazily creates the single TextBox shared by all TextBox-edited columns. It is added as a
		/// child control, moved left of the control by twice its own width and hidden.
		/// DeleteEditingTextBox nulls m_tb so that the next access builds a new one.
		/// </summary>
		public TextBox EditingTextBox
		{
			get
			{
				if (m_tb != null)
					return m_tb;
				else
				{
					m_tb = new TextBox();
					m_tb.Font = new Font("Tahoma", 8, FontStyle.Regular);
					base.Controls.Add(m_tb);
					m_tb.Left = -2 * m_tb.Width;
					m_tb.Hide();
					return m_tb;
				}
			}
		}

		/// <summary>
		/// Arrow keys typed in the editor move the active cell, but only when the current column is
		/// editable. Up and Down always move; Left moves only when the caret and selection end at
		/// the start of the text; Right moves only when they end at the text end. After a move, a
		/// TextBox or Custom column in Auto mode starts editing again. Enter ends the edit for
		/// OnEnter columns.
		/// </summary>
		void m_tb_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
				return;
			Cell cell = SelectedCell;
			if (cell.Column.EditMode != EditMode.None)
			{
				Column column;
				switch (e.KeyData)
				{
					case Keys.Up:
						if (ActiveRowIndex > 0)
						{
							ActiveRowIndex--;
							e.Handled = true;
							column = this.Columns[m_activeColumnIndex];
							if ((column.CellEdit == CellEditType.TextBox || column.CellEdit == CellEditType.Custom) &&
								column.EditMode == EditMode.Auto)
								EditSelectedCell(true, false);
						}
						break;
					case Keys.Down:
						// Down may go past the last loaded row while the connector is still open;
						// the ActiveRowIndex setter then delay-loads more rows.
						if (ActiveRowIndex < m_colRows.Count - 1 || m_dbConnector.IsOpen)
						{
							ActiveRowIndex++;
							e.Handled = true;
							column = this.Columns[m_activeColumnIndex];
							if ((column.CellEdit == CellEditType.TextBox || column.CellEdit == CellEditType.Custom) &&
								column.EditMode == EditMode.Auto)
								EditSelectedCell(true, false);
						}
						break;
					case Keys.Left:
						// Example: with the caret at 0 and nothing selected the sum is 0 and Left
						// leaves the cell; with text "abc" and the caret at 1 the key stays in the
						// text.
						if (EditingTextBox.SelectionStart + EditingTextBox.SelectionLength == 0)
						{
							if (ActiveColumnIndex > 0)
							{
								ActiveColumnIndex--;
								e.Handled = true;
								column = this.Columns[m_activeColumnIndex];
								if ((column.CellEdit == CellEditType.TextBox || column.CellEdit == CellEditType.Custom)
									&& column.EditMode == EditMode.Auto)
									EditSelectedCell(true, false);
							}
						}
						break;
					case Keys.Right:
						// Example: for "abc" with the caret at 3 the sum equals the length 3, so
						// Right moves to the next column.
						if (EditingTextBox.SelectionStart + EditingTextBox.SelectionLength == EditingTextBox.Text.Length)
						{
							if (ActiveColumnIndex < this.Columns.Count - 1)
							{
								ActiveColumnIndex++;
								e.Handled = true;
								column = this.Columns[m_activeColumnIndex];
								if (column.CellEdit == CellEditType.TextBox || column.CellEdit == CellEditType.Custom)
								{
									if (column.EditMode == EditMode.Auto)
										EditSelectedCell(true, false);
								}
							}
						}
						break;
				}
			}
			// Runs after the switch, so Enter is checked even when the column's EditMode is None;
			// only OnEnter columns end the edit here.
			if (cell.Column.EditMode == EditMode.OnEnter && e.KeyData == Keys.Enter)
				this.EndEdit();
		}

		#endregion	// EditingTextBox

		#region RowHeaderWidth

		/// <summary>
		/// Width of the row header column. Once the columns are released (after Dispose) the getter
		/// falls back to DefaultScrollWidth.
		/// </summary>
		public int RowHeaderWidth
		{
			get
			{
				if (m_colColumns != null)
					return m_colColumns.HeaderColumn.Width;
				else
					return DefaultScrollWidth;
			}
			set { m_colColumns.HeaderColumn.Width = value; }
		}

		#endregion	// RowHeaderWidth

		#region ColumnHeaderHeight

		/// <summary>
		/// Stored as the height of the header row. After Dispose the getter returns
		/// DefaultColumnHeaderHeight and the setter does nothing.
		/// </summary>
		public int ColumnHeaderHeight
		{
			get
			{
				if (m_colRows != null)
					return m_colRows.HeaderRow.Height;
				else
					return DefaultColumnHeaderHeight;
			}
			set
			{
				if (m_colRows == null)
					return;
				else
				{
					m_colRows.HeaderRow.Height = value;
					UpdateLayout();
				}
			}
		}

		#endregion	// ColumnHeaderHeight

		#region DbConnector
		private DataConnector m_dbConnector;

		public DataConnector DbConnector
		{
			get { return m_dbConnector; }
		}
		#endregion	// DbConnector

		#region DockedColumns

		/// <summary>
		/// Number of leading columns kept fixed during horizontal scrolling. Negative values become
		/// 0, and a change forces the horizontal scroll range to be recomputed.
		/// </summary>
		public int DockedColumns
		{
			get { return m_cDockedCols; }

			set
			{
				if (value < 0)
					value = 0;
				if (m_cDockedCols != value)
				{
					m_cDockedCols = value;
					m_bHScrollBarNeedsUpdating = true;
					UpdateLayout();
				}
			}
		}

		#endregion

		#region DockedRows

		/// <summary>
		/// Number of leading visible rows kept fixed at the top. The topmost scrolled row is
		/// shifted by the change before layout (RecalculateTopmostRowIndex), so the rows in view
		/// stay the same.
		/// </summary>
		public int DockedRows
		{
			get { return m_cDockedRows; }

			set
			{
				if (value < 0)
					value = 0;
				if (m_cDockedRows != value)
				{
					int nOldDockedRows = m_cDockedRows;
					m_cDockedRows = value;
					RecalculateTopmostRowIndex(nOldDockedRows, value);
					m_bVScrollBarNeedsUpdating = true;
					UpdateLayout();
				}
			}
		}

		#endregion

		#region Styles

		public StyleCollection Styles
		{
			get { return m_colStyles; }
		}
		#endregion

		#region Columns

		public ColumnCollection Columns
		{
			get { return m_colColumns; }
		}
		#endregion

		#region Rows

		public RowCollection Rows
		{
			get { return m_colRows; }
		}
		#endregion

		#region Cells

		public CellCollection Cells
		{
			get { return m_colCells; }
		}
		#endregion

		#region ExpectedRows

		private int m_iExpectedRows;

		/// <summary>
		/// Row count the vertical scrollbar assumes while DelayLoad is on, so the thumb reflects
		/// rows not yet loaded. DoDelayLoad sets it back to -1 once the loaded rows reach it or
		/// loading ends.
		/// </summary>
		public int ExpectedRows
		{
			get { return m_iExpectedRows; }

			set
			{
				if (m_iExpectedRows != value)
				{
					m_iExpectedRows = value;
					UpdateLayout();
				}
			}
		}

		#endregion

		#region ColumnHeadersVisible

		private bool m_bColumnHeadersVisible;

		/// <summary>
		/// Hiding the header frees its height for rows, so the vertical range is marked for
		/// recalculation as well.
		/// </summary>
		public bool ColumnHeadersVisible
		{
			get { return m_bColumnHeadersVisible; }
			set
			{
				if (m_bColumnHeadersVisible != value)
				{
					m_bColumnHeadersVisible = value;
					UpdateLayout();
					m_bVScrollBarNeedsUpdating = true;
				}
			}
		}
		#endregion	// ColumnHeadersVisible

		#region AutoSizeColumnsMode

		/// <summary>
		/// Changing the grid-level mode recomputes m_autoSizeColumnSet and resizes the columns at
		/// once.
		/// </summary>
		public AutoSizeColumnsMode AutoSizeColumnsMode
		{
			get { return m_autoSizeColumnsMode; }
			set
			{
				if (m_autoSizeColumnsMode != value)
				{
					m_autoSizeColumnsMode = value;
					UpdateAutoColumns();
					AutoResizeColumns();
				}
			}
		}

		protected virtual bool ShouldSerializeAutoSizeColumnsMode()
		{
			return (m_autoSizeColumnsMode != AutoSizeColumnsMode.None);
		}
		#endregion

		#region GridLines

		private bool m_bGridLines;

		/// <summary>
		/// Grid line changes only need a relayout; the cells read this flag when they draw.
		/// </summary>
		public bool GridLines
		{
			get { return m_bGridLines; }
			set
			{
				if (m_bGridLines != value)
				{
					m_bGridLines = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// GridLines

		#region AllowResize
		private bool m_bAllowResize;

		/// <summary>
		/// Read by OnMouseDown: when false, a press on a border never starts a resize.
		/// </summary>
		public bool AllowResize
		{
			get { return m_bAllowResize; }
			set { m_bAllowResize = value; }
		}
		#endregion	// AllowResize

		#region AllowColumnDrag
		private bool m_bAllowColumnDrag;

		/// <summary>
		/// Read by OnMouseMove: when true, a horizontal drag that starts on a column header moves
		/// that column.
		/// </summary>
		public bool AllowColumnDrag
		{
			get { return m_bAllowColumnDrag; }
			set { m_bAllowColumnDrag = value; }
		}
		#endregion	// AllowColumnDrag

		#region ColumnResizeSensitivity

		private int m_columnResizeSensitivity;

		/// <summary>
		/// Pixel tolerance for hitting a column border; ScaleControl multiplies it by the
		/// horizontal scale factor.
		/// </summary>
		public int ColumnResizeSensitivity
		{
			get { return m_columnResizeSensitivity; }
			set { m_columnResizeSensitivity = value; }
		}
		#endregion	// ColumnResizeSensitivity

		#region Font

		/// <summary>
		/// The grid font is the default style's font. Null restores DefaultFont, and only a
		/// different font causes a relayout.
		/// </summary>
		public override Font Font
		{
			get { return m_DefaultStyle.Font; }
			set
			{
				if (value == null)
					value = DefaultFont;
				if (!m_DefaultStyle.Font.Equals(value))
				{
					m_DefaultStyle.Font = value;
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Same rules as Font, applied to the default header style with DefaultHeaderFont as the
		/// fallback.
		/// </summary>
		public Font HeaderFont
		{
			get { return m_DefaultHeaderStyle.Font; }
			set
			{
				if (value == null)
					value = DefaultHeaderFont;
				if (!m_DefaultHeaderStyle.Font.Equals(value))
				{
					m_DefaultHeaderStyle.Font = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// Font

		#region RowHeadersVisible

		private bool m_bRowHeadersVisible;

		/// <summary>
		/// Showing or hiding the row header shifts every column's x offset, so the column distance
		/// table is rebuilt before layout.
		/// </summary>
		public bool RowHeadersVisible
		{
			get { return m_bRowHeadersVisible; }
			set
			{
				if (m_bRowHeadersVisible != value)
				{
					m_bRowHeadersVisible = value;
					Columns.UpdateColumnDistances();
					m_bHScrollBarNeedsUpdating = true;
					UpdateLayout();
				}
			}
		}
		#endregion	// RowHeadersVisible

		#region RowHeaderAutoNumber

		private bool m_bRowHeaderAutoNumber;

		/// <summary>
		/// Turning numbering on or off only needs a relayout; the header cells read this flag when
		/// they draw.
		/// </summary>
		public bool RowHeaderAutoNumber
		{
			get { return m_bRowHeaderAutoNumber; }
			set
			{
				if (m_bRowHeaderAutoNumber != value)
				{
					m_bRowHeaderAutoNumber = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// RowHeaderAutoNumber

		#region RowHeaderCustomizeCells

		/// <summary>
		/// Forwards to the header column's CustomizeCells flag and reads false once the columns are
		/// released.
		/// </summary>
		public bool RowHeaderCustomizeCells
		{
			get
			{
				if (this.Columns == null)
					return false;
				else
					return this.Columns.HeaderColumn.CustomizeCells;
			}

			set
			{
				if (this.Columns != null && this.Columns.HeaderColumn.CustomizeCells != value)
				{
					this.Columns.HeaderColumn.CustomizeCells = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// RowHeaderCustomizeCells

		#region BorderColor
		/// <summary>
		/// Slot 12 of m_Colors. The pen is recoloured too, so the next paint uses the new colour
		/// without creating a pen.
		/// </summary>
		public Color BorderColor
		{
			get { return m_Colors[12]; }
			set
			{
				if (m_Colors[12] != value)
				{
					m_Colors[12] = value;
					if (m_borderPen != null)
						m_borderPen.Color = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// BorderColor

		#region BorderSize
		/// <summary>
		/// Width of the border pen in whole pixels. A new value below 1 is raised to 1 after the
		/// comparison with the current width.
		/// </summary>
		public int BorderSize
		{
			get
			{
				return (int)(m_borderPen.Width);
			}
			set
			{
				if ((int)m_borderPen.Width != value)
				{
					if (value < 1)
						value = 1;
					m_borderPen.Width = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// BorderSize

		#region BorderStyle
		private BorderStyle m_borderStyle = BorderStyle.FixedSingle;

		/// <summary>
		/// BorderStyle.None removes the border from CalculateClientRect and makes ScrollbarBorder
		/// 0.
		/// </summary>
		public BorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			set
			{
				if (m_borderStyle != value)
				{
					m_borderStyle = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// BorderStyle

		#region BorderVisible
		/// <summary>
		/// Kept for compatibility: true maps to FixedSingle and false to None.
		/// </summary>
		[Obsolete("Use the BorderStyle property instead.")]
		public bool Border
		{
			get { return (BorderStyle != BorderStyle.None); }
			set { BorderStyle = (value ? BorderStyle.FixedSingle : BorderStyle.None); }
		}
		#endregion	// BorderVisible

		#region FullRowSelect
		private bool m_bFullRowSelect;

		/// <summary>
		/// Full-row selection only changes how cells draw, so a relayout is enough.
		/// </summary>
		public bool FullRowSelect
		{
			get { return m_bFullRowSelect; }
			set
			{
				if (value != m_bFullRowSelect)
				{
					m_bFullRowSelect = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// FullRowSelect

		#region FreeSpaceWidth
		private int m_cxFreeSpaceWidth;

		/// <summary>
		/// Extra blank width beyond the last column that the horizontal scroll range includes.
		/// Negative values become 0, and only scrollbar visibility is recomputed here, without a
		/// full relayout.
		/// </summary>
		public int FreeSpaceWidth
		{
			get { return m_cxFreeSpaceWidth; }
			set
			{
				if (value < 0)
					m_cxFreeSpaceWidth = 0;
				else
					m_cxFreeSpaceWidth = value;
				m_bHScrollBarNeedsUpdating = true;
				ComputeScrollVisibility();
			}
		}
		#endregion	// FreeSpaceWidth

		#region RightToLeft
		/// <summary>
		/// Static switch shared by all grids; the static constructor turns it on.
		/// </summary>
		public static bool RightToLeftWordWrap { get; set; }

		/// <summary>
		/// Returns the right-to-left drawing option only when both the given flag and the static
		/// RightToLeftWordWrap are on, and None otherwise.
		/// </summary>
		internal static Renvaren.Drawing.DrawStringOptions GetRtlWordWrap(bool rtl)
		{
			if (!rtl || !RightToLeftWordWrap)
				return Renvaren.Drawing.DrawStringOptions.None;
			else
				return Renvaren.Drawing.DrawStringOptions.RightToLeft;
		}

		private bool m_rightToLeft = false;

		/// <summary>
		/// Besides the relayout, a visible vertical scrollbar is moved at once, because its side
		/// may follow this flag (see RightToLeftVScroll), and both scroll ranges are marked for
		/// recalculation.
		/// </summary>
		public bool RightToLeft
		{
			get
			{
				return m_rightToLeft;
			}
			set
			{
				if (m_rightToLeft != value)
				{
					m_rightToLeft = value;
					if (ScrollVVisible)
					{
						ScrollVSetBounds();
						m_bVScrollBarNeedsUpdating = true;
						m_bHScrollBarNeedsUpdating = true;
					}
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Indicates whether right-to-left is on for the grid based on the vertical scrollbar's alignment and right-to-left settings. This property is read-only
		/// </summary>
		internal bool RightToLeftVScroll
		{
			get
			{
				// With ScrollAlign.Default the bar's side follows RightToLeft; otherwise only Left
				// puts it on the left.
				if (ScrollVAlign == ScrollAlign.Default)
					return RightToLeft;
				return (ScrollVAlign == ScrollAlign.Left);
			}
		}

		#endregion	// RightToLeft

		#region ShowToolTips
		[DefaultValue(false)]
		public bool ShowToolTips
		{
			get
			{
				return m_showToolTips;
			}
			set
			{
				if (value != m_showToolTips)
				{
					m_showToolTips = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// ShowToolTips

		#region ToolTipType
		[DefaultValue(ToolTipType.FirstLineOnly)]
		public ToolTipType ToolTipType
		{
			get
			{
				return m_ToolTipType;
			}
			set
			{
				if (value != m_ToolTipType)
				{
					m_ToolTipType = value;
					UpdateLayout();
				}
			}
		}

		protected virtual bool ShouldSerializeToolTipType()
		{
			return (m_ToolTipType != ToolTipType.FirstLineOnly);
		}
		#endregion	// ToolTipType

		#region TooltipForeColor
		[DefaultValue("InfoText")]
		public Color TooltipForeColor
		{
			get
			{
				return m_TooltipForeColor;
			}
			set
			{
				if (m_TooltipForeColor != value)
				{
					if (value.IsEmpty)
						value = SystemColors.InfoText;
					m_TooltipForeColor = value;
					if (m_ToolTip != null)
						m_ToolTip.ForeColor = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// TooltipForeColor

		#region TooltipBackColor
		[DefaultValue("Info")]
		public Color TooltipBackColor
		{
			get
			{
				return m_TooltipBackColor;
			}
			set
			{
				if (m_TooltipBackColor != value)
				{
					if (value.IsEmpty)
						value = SystemColors.Info;
					m_TooltipBackColor = value;
					if (m_ToolTip != null)
						m_ToolTip.BackColor = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// TooltipBackColor

		#region CustomizeCells

		/// <summary>
		/// In Change mode, SetChangeLocal raises CustomizeCell for each changed CustomCell whose
		/// column has CustomizeCells set.
		/// </summary>
		public CustomizeCellMode CustomizeCellMode
		{
			get { return m_customizeCellMode; }

			set
			{
				if (value != m_customizeCellMode)
				{
					m_customizeCellMode = value;
					UpdateLayout();
				}
			}
		}

		protected virtual bool ShouldSerializeCustomizeCellMode()
		{
			return (m_customizeCellMode != CustomizeCellMode.Change);
		}
		#endregion	// CustomizeCells

		#region AlternatingBackColor
		/// <summary>
		/// Each colour setter below stores one m_Colors slot (listed in the constructor) and relays
		/// out only when the value differs. This one is slot 1.
		/// </summary>
		public Color AlternatingBackColor
		{
			get { return m_Colors[1]; }
			set
			{
				if (m_Colors[1] != value)
				{
					m_Colors[1] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// AlternatingBackColor

		#region BackColor
		/// <summary>
		/// Slot 0, used for normal cell backgrounds (CellType.Normal).
		/// </summary>
		public Color BackColor
		{
			get { return m_Colors[0]; }
			set
			{
				if (m_Colors[0] != value)
				{
					m_Colors[0] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// BackColor

		#region HeaderBackColor
		/// <summary>
		/// Slot 3, CellType.Header.
		/// </summary>
		public Color HeaderBackColor
		{
			get { return m_Colors[3]; }
			set
			{
				if (m_Colors[3] != value)
				{
					m_Colors[3] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// HeaderBackColor

		#region SelectionBackColor
		/// <summary>
		/// Slot 2, CellType.Selected.
		/// </summary>
		public Color SelectionBackColor
		{
			get { return m_Colors[2]; }
			set
			{
				if (m_Colors[2] != value)
				{
					m_Colors[2] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// SelectionBackColor

		#region AlternatingForeColor
		/// <summary>
		/// Slot 5, which is NormalForeground plus Alternating.
		/// </summary>
		public Color AlternatingForeColor
		{
			get { return m_Colors[5]; }
			set
			{
				if (m_Colors[5] != value)
				{
					m_Colors[5] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// AlternatingForeColor

		#region ForeColor
		/// <summary>
		/// Slot 4, CellType.NormalForeground.
		/// </summary>
		public Color ForeColor
		{
			get { return m_Colors[4]; }
			set
			{
				if (m_Colors[4] != value)
				{
					m_Colors[4] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// ForeColor

		#region HeaderForeColor
		/// <summary>
		/// Slot 7, which is NormalForeground plus Header.
		/// </summary>
		public Color HeaderForeColor
		{
			get { return m_Colors[7]; }
			set
			{
				if (m_Colors[7] != value)
				{
					m_Colors[7] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// HeaderForeColor

		#region SelectionForeColor
		/// <summary>
		/// Slot 6, which is NormalForeground plus Selected.
		/// </summary>
		public Color SelectionForeColor
		{
			get { return m_Colors[6]; }
			set
			{
				if (m_Colors[6] != value)
				{
					m_Colors[6] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// SelectionForeColor

		#region BackgroundColor
		/// <summary>
		/// Slot 8; its default is SystemColors.AppWorkspace.
		/// </summary>
		public Color BackgroundColor
		{
			get { return m_Colors[8]; }
			set
			{
				if (m_Colors[8] != value)
				{
					m_Colors[8] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// BackgroundColor

		#region GridLineColor
		/// <summary>
		/// Slot 9; its default is Color.Gray.
		/// </summary>
		public Color GridLineColor
		{
			get { return m_Colors[9]; }
			set
			{
				if (m_Colors[9] != value)
				{
					m_Colors[9] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// GridLineColor

		#region HeaderGridLineColor
		/// <summary>
		/// Slot 11; its default is Color.Black.
		/// </summary>
		public Color HeaderGridLineColor
		{
			get { return m_Colors[11]; }
			set
			{
				if (m_Colors[11] != value)
				{
					m_Colors[11] = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// HeaderGridLineColor

		#region HeaderVistaStyle
		private bool m_headerVistaStyle;

		/// <summary>
		/// Only a relayout is needed; the header drawing code reads this flag.
		/// </summary>
		public bool HeaderVistaStyle
		{
			get { return m_headerVistaStyle; }
			set
			{
				if (m_headerVistaStyle != value)
				{
					m_headerVistaStyle = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// HeaderVistaStyle

		#region SelectionVistaStyle
		private bool m_selectionVistaStyle;

		/// <summary>
		/// Only a relayout is needed; the selection drawing code reads this flag.
		/// </summary>
		public bool SelectionVistaStyle
		{
			get { return m_selectionVistaStyle; }
			set
			{
				if (m_selectionVistaStyle != value)
				{
					m_selectionVistaStyle = value;
					UpdateLayout();
				}
			}
		}
		#endregion	// SelectionVistaStyle

		#region DoubleBuffered
		private bool m_doubleBuffered = true;

		/// <summary>
		/// When on, OnPaint draws into the shared back buffer and copies it to the screen, which is
		/// what allows FastScroll. When off, OnPaint draws straight into the paint Graphics.
		/// Toggling adds or releases a reference on BackBufferManager.
		/// </summary>
		public bool DoubleBuffered
		{
			get { return m_doubleBuffered; }
			set
			{
				if (m_doubleBuffered != value)
				{
					m_doubleBuffered = value;
					if (value)
						Renvaren.Drawing.BackBufferManager.AddRef();
					else
						Renvaren.Drawing.BackBufferManager.Release();
					Invalidate();
				}
			}
		}
		#endregion	// DoubleBuffered

		#endregion	// end of Properties region

		#region Methods

		#region CalculateClientRect
		/// <summary>
		/// Client rectangle shrunk by the border pen width on every side. Example: a 100x50 control
		/// with a 1-pixel border gives (1,1,98,48); with BorderStyle.None it is the full client
		/// rectangle.
		/// </summary>
		protected internal virtual Rectangle CalculateClientRect()
		{
			int borderWidth = BorderStyle == BorderStyle.None ? 0 : (int)m_borderPen.Width;
			Rectangle cr = ClientRectangle;
			cr.Inflate(-borderWidth, -borderWidth);
			return cr;
		}
		#endregion	// CalculateClientRect

		/// <summary>
		/// Reloads the rows from the connector and keeps the existing columns.
		/// </summary>
		public void Reload()
		{
			LoadData(false);
		}

		#region LoadData

		/// <summary>
		/// Clears the rows and loads records from the DataConnector inside BeginInit/EndInit, so
		/// layout runs once at the end. If Open fails it returns, and the outer finally still calls
		/// EndInit. With bCreateColumns, one column per mapped field is added, using the field name
		/// as both caption and field name.
		/// </summary>
		public void LoadData(bool bCreateColumns)
		{
			try
			{
				BeginInit();
				m_colRows.Clear();
				try
				{
					// Closes any connector left open by an earlier delay load before opening it
					// again.
					CloseConnector();
					if (!m_dbConnector.Open())
						return;

					m_mapLast = m_dbConnector.Mapping;

					// m_iInsertIndex is -1 here, so both chunk conditions reduce to DelayLoad.
					m_iInsertIndex = -1;
					// LoadDataChunk returns true when the connector runs out of records, and only
					// then is the connector closed. With DelayLoad on it stops after about one
					// control height of rows and leaves the connector open for DoDelayLoad and
					// LoadAdditionalRows. If the first chunk stops early a second one is loaded at
					// once, giving about two control heights of rows before the first paint.
					if (LoadDataChunk(DelayLoad && !(m_iInsertIndex > m_colRows.Count), -1))
					{
						CloseConnector();
					}
					else if (LoadDataChunk(DelayLoad && !(m_iInsertIndex > m_colRows.Count), -1))
					{
						CloseConnector();
					}
				}
				catch (Exception e)
				{
					CloseConnector();
					throw e;
				}
				finally
				{
					// Forces a garbage collection after every load attempt, whether it succeeded
					// or failed.
					GC.Collect();
				}

				if (bCreateColumns)
				{
					// Reached only when Open succeeded, so m_mapLast holds the current mapping.
					foreach (string fieldName in m_mapLast.Names)
						m_colColumns.Add(new Column(DefaultColumnWidth, fieldName, fieldName));
				}
			}
			finally
			{
				EndInit();
			}
		}

		/// <summary>
		/// Raises RowAdding for the next index (the current row count) and appends the row the
		/// handler supplies unless it cancels. Returns Cancel, so true means "stop loading". A
		/// handler that neither cancels nor supplies a row adds nothing, and loading continues.
		/// </summary>
		private bool AddRowManually()
		{
			int rowIndex = m_colRows.Count;
			RowAddingEventArgs args = new RowAddingEventArgs(rowIndex);
			OnRowAdding(args);
			if (args.Row != null && (!args.Cancel))
			{
				m_colRows.Add(args.Row);
			}
			return args.Cancel;
		}

		/// <summary>
		/// Loads rows from the RowAdding handler. Without DelayLoad it asks for rows until the
		/// handler cancels, all inside one BeginInit/EndInit. With DelayLoad it only sets
		/// m_bManualDataLoading, and DoDelayLoad and LoadAdditionalRows then ask for rows as they
		/// are needed. It throws if no handler is attached.
		/// </summary>
		public void LoadDataManually()
		{
			if (this.RowAdding == null)
				throw new InvalidOperationException("RowAdding event does not have a handler.");
			if (!DelayLoad)
			{
				try
				{
					BeginInit();
					while (!AddRowManually())
					{ }
				}
				finally
				{
					EndInit();
				}
			}
			else
			{
				m_bManualDataLoading = true;
				UpdateLayout();
			}
		}

		/// <summary>
		/// Closes the connector only if it is open, so it is safe to call repeatedly.
		/// </summary>
		public void CloseConnector()
		{
			if (m_dbConnector.IsOpen)
				m_dbConnector.Close();
		}

		#endregion	// end of LoadData

		#region DelayLoad

		private bool m_bDelayLoad;

		/// <summary>
		/// Turning delay loading off while the connector is still open loads all remaining records
		/// immediately (bDelay false never stops early). Errors during that load are swallowed, and
		/// the connector is closed either way.
		/// </summary>
		public bool DelayLoad
		{
			get { return m_bDelayLoad; }
			set
			{
				if (m_bDelayLoad != value)
				{
					m_bDelayLoad = value;
					if (!m_bDelayLoad && m_dbConnector.IsOpen)
					{
						try
						{
							LoadDataChunk(false, -1);
						}
						catch
						{ }
						finally
						{
							CloseConnector();
						}
					}
				}
			}
		}

		private int m_iInsertIndex = -1;

		/// <summary>
		/// Reads records into rows until the connector is exhausted (returns true). With bDelay it
		/// stops and returns false once the rows overflow the control height and there are more
		/// rows than untilRowIndex. Example: Height 200 with 16-pixel rows goes below zero after 13
		/// rows (200-208=-8), so with untilRowIndex -1 the chunk ends at 13 rows.
		/// </summary>
		private bool LoadDataChunk(bool bDelay, int untilRowIndex)
		{
			int iCellPosition = Height;
			while (m_dbConnector.MoveNext())
			{
				Row r = new Row(RowHeight, m_dbConnector.Current, m_mapLast);
				m_colRows.Add(r);
				iCellPosition -= r.Height;
				if (bDelay && iCellPosition < 0 && m_colRows.Count > untilRowIndex)
				{
					m_bVScrollBarNeedsUpdating = true;
					return false;
				}
			}
			return true;
		}
		#endregion	// end of DelayLoad

		/// <summary>
		/// Reused for every click event, so handlers must not keep it: DoOnClick overwrites its
		/// cell on the next click.
		/// </summary>
		CellEventArgs CellArgs = new CellEventArgs();

		#region InternalMethods

		/// <summary>
		/// Resolves a style by name, falling back to the default header or cell style when the name
		/// is null or not found. In design mode a named style at a DPI other than 96 is copied with
		/// its font scaled by DPIy/96; for example at 120 dpi an 8-point font becomes 10 points.
		/// The stored style itself is not changed.
		/// </summary>
		internal Style GetStyle(string name, bool header)
		{
			Style _resultStyle = null;
			if (name != null)
				_resultStyle = m_colStyles[name];
			if (_resultStyle == null)
			{
				if (header)
					_resultStyle = m_DefaultHeaderStyle;
				else
					_resultStyle = m_DefaultStyle;					
			}
			else if (this.Site != null && this.Site.DesignMode)
			{
				if (_DPIy != 96)
				{
					float factor = _DPIy / 96;
					_resultStyle = new Style(_resultStyle);
					_resultStyle.Font = new Font(_resultStyle.Font.Name, _resultStyle.Font.Size * factor, _resultStyle.Font.Style);
				}
			}
			return _resultStyle;
		}
		#endregion	// end of InternalMethods

		#region Events

		#region RowAdding
		public event RowAddingEventHandler RowAdding;

		/// <summary>
		/// Raised by AddRowManually for each row requested during manual loading.
		/// </summary>
		protected virtual void OnRowAdding(RowAddingEventArgs e)
		{
			if (RowAdding != null)
				RowAdding(this, e);
		}
		#endregion	// RowAdding

		#region ColumnResize
		public event ColumnResizeHandler ColumnResize;

		/// <summary>
		/// Rebuilds column offsets and clamps the horizontal scroll to the new width before
		/// notifying handlers. During a paint it only sets m_bLayoutChanged, which makes the
		/// Validate loop run again. Outside a paint, and unless an auto-resize is already running,
		/// it re-applies column and row auto-sizing; if neither is active it relays out directly.
		/// </summary>
		protected internal virtual void OnColumnResize(ColumnResizeEventArgs e)
		{
			Columns.UpdateColumnDistances();
			ScrollHUpdate(ScrollHPos);
			m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;

			if (ColumnResize != null)
				ColumnResize(this, e);
			if (m_bIsPainted)
				m_bLayoutChanged = true;
			else
			{
				if (!m_bIsAutoResizing)
				{
					AutoResizeColumns();
					RecalculateAutoRows();
					AutoResizeRows();
					if (!m_autoSizeColumnSet && !m_autoSizeRowSet)
						UpdateLayout();
				}
			}
		}
		#endregion	// ColumnResize

		#region RowResize
		public event RowResizeHandler RowResize;

		/// <summary>
		/// Row height changes alter the vertical range. During a paint they only flag the layout as
		/// changed for the Validate loop.
		/// </summary>
		protected internal virtual void OnRowResize(RowResizeEventArgs e)
		{
			m_bVScrollBarNeedsUpdating = true;
			if (RowResize != null)
				RowResize(this, e);
			if (m_bIsPainted)
				m_bLayoutChanged = true;
		}
		#endregion	// RowResize

		#region ColumnDrag
		public event ColumnDragHandler ColumnDrag;

		/// <summary>
		/// Raised by OnMouseUp after a drag has moved a column, with the start and end indices.
		/// </summary>
		protected internal virtual void OnColumnDrag(ColumnDragEventArgs e)
		{
			if (ColumnDrag != null)
				ColumnDrag(this, e);
		}
		#endregion	// ColumnDrag

		#region Scroll
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Raised by ScrollHandler after the draw state has been updated for the scroll.
		/// </summary>
		protected virtual void OnScroll(ScrollEventArgs e)
		{
			if (Scroll != null)
				Scroll(this, e);
		}
		#endregion	// Scroll

		#region ScrollVisible
		public event ScrollEventHandler ScrollVisibleChanged;

		/// <summary>
		/// Raised whenever a scrollbar wrapper reports a visibility change, after the columns have
		/// been auto-resized for the new width.
		/// </summary>
		protected virtual void OnScrollVisibleChanged(ScrollEventArgs e)
		{
			if (ScrollVisibleChanged != null)
				ScrollVisibleChanged(this, e);
		}
		#endregion	// ScrollVisible

		#region CustomizeCell
		public event CustomizeCellHandler CustomizeCell;

		/// <summary>
		/// Called by SetChangeLocal in Change mode; the drawing code may also call it.
		/// </summary>
		protected internal virtual void OnCustomizeCell(CustomizeCellEventArgs e)
		{
			if (CustomizeCell != null)
				CustomizeCell(this, e);
		}
		#endregion	// CustomizeCell

		#region CellClick
		public event CellClickHandler CellClick;

		public event CellClickHandler HeaderClick;

		/// <summary>
		/// Raised for clicks on data cells; header clicks go to OnHeaderClick instead.
		/// </summary>
		protected virtual void OnCellClick(CellEventArgs e)
		{
			if (CellClick != null)
				CellClick(this, e);
		}
		protected virtual void OnHeaderClick(CellEventArgs e)
		{
			if (HeaderClick != null)
				HeaderClick(this, e);
		}
		#endregion	// CellClick

		#region TextBoxEdit
		public event TextBoxEditHandler TextBoxEdit;

		protected virtual void OnTextBoxEdit(TextBoxEditEventArgs e)
		{
			if (TextBoxEdit != null)
				TextBoxEdit(this, e);
		}
		#endregion	// TextBoxEdit

		#region CheckBoxEdit
		public event CheckBoxEditHandler CheckBoxEdit;

		protected virtual void OnCheckBoxEdit(CheckBoxEditEventArgs e)
		{
			if (CheckBoxEdit != null)
				CheckBoxEdit(this, e);
		}
		#endregion	// CheckBoxEdit

		#region BeforeCustomEdit
		public event CustomEditHandler BeforeCustomEdit;

		protected virtual void OnBeforeCustomEdit(CustomEditEventArgs e)
		{
			if (BeforeCustomEdit != null)
				BeforeCustomEdit(this, e);
		}
		#endregion	// BeforeCustomEdit

		#region AfterCustomEdit
		public event CustomEditHandler AfterCustomEdit;

		protected virtual void OnAfterCustomEdit(CustomEditEventArgs e)
		{
			if (AfterCustomEdit != null)
				AfterCustomEdit(this, e);
		}
		#endregion // AfterCustomEdit

		#region InternalEvents

		/// <summary>
		/// Returns the m_Colors slot for an index; CellType values name the slots.
		/// </summary>
		internal Color GetColor(int colorIndex)
		{
			return m_Colors[colorIndex];
		}
		#endregion	// end of InternalEvents
		#endregion	// end of Events region

		#region Row, Column and Editing

		#region SelectedCell

		/// <summary>
		/// Cell at the active row and column. The indices are passed even when they are -1; the
		/// result for that case depends on CellCollection.
		/// </summary>
		public Cell SelectedCell
		{
			get
			{
				if (m_colCells != null)
					return m_colCells[m_activeRowIndex, m_activeColumnIndex];
				return null;
			}
		}
		#endregion

		#region ActiveRowIndex

		private int m_activeRowIndex = -1;

		/// <summary>
		/// Setting a row beyond the loaded rows first delay-loads until the row exists or no more
		/// data comes, then throws if it still does not exist. The move itself goes through
		/// ActivateCell, so SelectionChanging can cancel it.
		/// </summary>
		public int ActiveRowIndex
		{
			get { return m_activeRowIndex; }

			set
			{
				if (value != m_activeRowIndex)
				{
					if (DelayLoad)
					{
						while (value >= m_colRows.Count)
						{
							if (!DoDelayLoad(value))
								break;
						}
					}
					if (value >= m_colRows.Count)
						throw new ArgumentOutOfRangeException("value", "There are not so many rows in the collection.");

					ActivateCell(value, m_activeColumnIndex);
				}
			}
		}
		#endregion	// ActiveRowIndex

		#region ActiveColumnIndex

		private int m_activeColumnIndex = -1;


		/// <summary>
		/// No range check here; ActivateCell handles the move and its events.
		/// </summary>
		public int ActiveColumnIndex
		{
			get { return m_activeColumnIndex; }
			set
			{
				ActivateCell(m_activeRowIndex, value);
			}
		}
		#endregion	// ActiveColumnIndex
		#region SelectionChanged
		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}
		#endregion	// SelectionChanged
		#region SelectionChanging
		public event SelectionChangingHandler SelectionChanging; // Sender is being SmartGrid class.

		protected virtual void OnSelectionChanging(SelectionChangingEventArgs e)
		{
			if (SelectionChanging != null)
				SelectionChanging(this, e);
		}
		#endregion // SelectionChanging
		#region Methods

		#region ActivateCell
		/// <summary>
		/// Activates the given cell's position, or clears the selection to (-1, -1) when cell is
		/// null.
		/// </summary>
		private void ActivateCell(Cell cell)
		{
			if (cell != null)
				ActivateCell(cell.RowIndex, cell.ColumnIndex);
			else
				ActivateCell(-1, -1);
		}

		/// <summary>
		/// Flips a checkbox cell's value after a CheckBoxEdit handler had the chance to cancel.
		/// When the bound list's current item is an IEditableObject, the change is wrapped in
		/// BeginEdit/EndEdit. The new value keeps the type of the existing data where possible.
		/// </summary>
		void ToggleCheck(CheckBoxCell c)
		{
			Column column = c.Column;
			if (column.CellEdit == CellEditType.CheckBox)
			{
				IEditableObject ieo = null;
				if (this.DataSource != null && this.BindingContext.Contains(DataSource))
					ieo = BindingContext[DataSource].Current as IEditableObject;
				if (ieo != null)
					ieo.BeginEdit();

				bool oldState = CheckBoxCell.IsDataChecked(c.Data);

				CheckBoxEditEventArgs args = new CheckBoxEditEventArgs(oldState);
				OnCheckBoxEdit(args);

				if (args.Cancel == false)
				{
					try
					{
						if (c.Data != null)
						{
							Type type = c.Data.GetType();
							// Converts the inverted state to the current data type. Example: Int32
							// data 0 with OldState false gives Convert.ChangeType(true, Int32),
							// which is 1. If the conversion throws, a plain bool is stored
							// instead.
							c.Data = Convert.ChangeType(!args.OldState, type, System.Globalization.CultureInfo.CurrentCulture);
						}
						else
							c.Data = !args.OldState;
					}
					catch
					{
						c.Data = !args.OldState;
					}
				}

				if (ieo != null)
					ieo.EndEdit();
			}
		}

		/// <summary>
		/// Public entry point: starts editing the selected cell without the internal EditMode
		/// checks.
		/// </summary>
		public void EditSelectedCell()
		{
			EditSelectedCell(false, false);
		}
		/// <summary>
		/// isInternal marks calls from navigation and clicks, and activate marks calls from
		/// ActivateCell. Internal calls skip columns whose EditMode is None. Activation skips
		/// checkbox cells and OnEnter columns, which start editing from a click or Enter instead.
		/// Editing then starts only when a cell is active and both its row and column differ from
		/// the recorded edited ones (both -1 after EndEdit).
		/// </summary>
		internal void EditSelectedCell(bool isInternal, bool activate)
		{
			Cell cell = this.SelectedCell;
			if ((isInternal == true && cell.Column.EditMode == EditMode.None))
				return;

			if (isInternal == true && activate == true && cell is CheckBoxCell)
				return; // OnEnter bylo u checkboxu: podle msdn je toto chovani spravne
			if (isInternal == true && activate == true && cell.Column.EditMode == EditMode.OnEnter && !(cell is CheckBoxCell))
				return; // ak je OnEnter a nie je to CheckBoxCell, nerob nic: bude sa to spracovavat v OnEnter

			if (m_activeRowIndex >= 0 && m_activeColumnIndex >= 0 && m_nEditedColumn != m_activeColumnIndex && m_nEditedRow != m_activeRowIndex)
			{
				if (cell.Column.CellEdit != CellEditType.None ||
					cell is CheckBoxCell)
				{
					EnsureVisible(m_activeRowIndex, m_activeColumnIndex);
					if (cell is CheckBoxCell)
					{
						ToggleCheck((CheckBoxCell)cell);
					}
					else
					{
						// TextBox columns use the shared editor, cleared first; Custom columns use
						// their own control. If the editor is still empty after BeforeCustomEdit,
						// the cell's data is loaded into it and selected.
						Control editor = cell.Column.CellEdit == CellEditType.TextBox ? EditingTextBox : cell.Column.CellEditCustomControl;
						if (cell.Column.CellEdit == CellEditType.TextBox)
							editor.Text = "";
						CustomEditEventArgs args = new CustomEditEventArgs(cell, editor);
						OnBeforeCustomEdit(args);
						if (!args.Cancel)
						{
							// Recording the edited position lets RedrawBackBuffer place the editor
							// on later paints, through DrawTextBox or DrawControl.
							m_nEditedRow = m_activeRowIndex;
							m_nEditedColumn = m_activeColumnIndex;
							m_bIsInEditMode = true;

							if (cell.Column.CellEdit == CellEditType.TextBox)
							{
								if (editor.Text == "")
								{
									EditingTextBox.Text = Convert.ToString(cell.Data);
									EditingTextBox.SelectAll();
								}
							}
						}
						else
							m_bIsInEditMode = false;
						// Marks the row for redraw; the editor itself is positioned on the next
						// paint.
						this.SetChangeLocal(this.SelectedCell, false);
					}
				}
			}
		}

		bool m_bCancelingEdit = false;
		/// <summary>
		/// Commits the current edit and returns true, or returns false and refocuses the editor
		/// when an AfterCustomEdit handler cancels. For TextBox columns a TextBoxEdit handler may
		/// still cancel or change NewText, and the cell is written only when the text differs. A
		/// cancel sets m_bCancelingEdit, which ActivateCell reads to abort its move. An
		/// IEditableObject current item is wrapped in BeginEdit/EndEdit, or CancelEdit on cancel.
		/// </summary>
		public bool EndEdit()
		{
			if (m_nEditedColumn < 0 || m_nEditedRow < 0)
				return true;
			if (!m_bIsInEditMode)
				return true;

			Cell c = null;
			IEditableObject ieo = null;
			try
			{
				c = this.Cells[m_nEditedRow, m_nEditedColumn];
				Column column = this.Columns[m_nEditedColumn];

				if (this.DataSource != null && this.BindingContext.Contains(DataSource))
					ieo = BindingContext[DataSource].Current as IEditableObject;
				if (ieo != null)
					ieo.BeginEdit();

				if (column.CellEdit == CellEditType.TextBox)
				{
					CustomEditEventArgs args = new CustomEditEventArgs(c, this.EditingTextBox);
					OnAfterCustomEdit(args);
					if (!args.Cancel)
					{
						m_bIsInEditMode = false;
						TextBoxEditEventArgs tbargs = new TextBoxEditEventArgs(Convert.ToString(c.Data), this.EditingTextBox.Text, c);
						OnTextBoxEdit(tbargs);
						if (!tbargs.Cancel && tbargs.NewText != tbargs.OldText)
							c.Data = tbargs.NewText;
						EditingTextBox.Hide();
						if (AutoFocus)
							this.Focus();
					}
					else
					{
						if (ieo != null)
							ieo.CancelEdit();
						m_bCancelingEdit = true;
						this.EditingTextBox.Focus();
						return false;
					}
				}
				if (column.CellEdit == CellEditType.Custom)
				{
					Control cc = column.CellEditCustomControl;
					// The custom control is handled only while it is visible or editing is still
					// flagged.
					if (cc != null && (cc.Visible || m_bIsInEditMode))
					{
						CustomEditEventArgs args = new CustomEditEventArgs(c, cc);
						OnAfterCustomEdit(args);
						if (!args.Cancel)
						{
							m_bIsInEditMode = false;
							cc.Hide();
							if (AutoFocus)
								this.Focus();
						}
						else
						{
							if (ieo != null)
								ieo.CancelEdit();
							m_bCancelingEdit = true;
							cc.Focus();
							return false;
						}
					}
				}
			}
			catch (RowNotInTableException e)
			{
				throw e;
			}
			// Reached on success and for columns of other edit types; it clears the edit state for
			// all of them.
			m_bIsInEditMode = false;
			m_nEditedColumn = m_nEditedRow = -1;
			if (ieo != null)
				ieo.EndEdit();
			return true;
		}

		/// <summary>
		/// Moves the selection in a fixed order: SelectionChanging (cancelable), EndEdit (aborts
		/// the move if the edit is canceled), cell update, list position sync, auto-edit, scroll
		/// into view, and SelectionChanged. When the target equals the current cell, only the
		/// auto-edit step runs.
		/// </summary>
		public void ActivateCell(int rowIndex, int columnIndex)
		{
			int nOldRow = m_activeRowIndex;
			int nOldColumn = m_activeColumnIndex;
			// A checkbox column passes even when the cell is unchanged, so selecting the same
			// checkbox cell again runs the full sequence and raises both selection events.
			if (columnIndex != nOldColumn || rowIndex != nOldRow || this.Columns[columnIndex].CellEdit == CellEditType.CheckBox)
			{
				// fire OnSelectionChanging-------------------
				SelectionChangingEventArgs args = new SelectionChangingEventArgs(nOldRow, nOldColumn, rowIndex, columnIndex);
				OnSelectionChanging(args);
				if (args.Cancel)
					return;
				//---------------------------
				m_bCancelingEdit = false;
				EndEdit();
				if (m_bCancelingEdit)
				{
					m_bCancelingEdit = false;
					return;
				}
				// The lines after this call read m_activeRowIndex and m_activeColumnIndex as the
				// new position.
				m_colCells.ChangeActiveCell(nOldRow, nOldColumn, rowIndex, columnIndex);

				// Keeps the bound list's current position in step with the active row;
				// OnListCurrentChanged does the reverse.
				if (m_listManager != null && m_activeRowIndex != -1)
					m_listManager.Position = m_activeRowIndex;

				if (m_activeRowIndex != -1 && m_activeColumnIndex != -1)
					EditSelectedCell(true, true);

				EnsureVisible(rowIndex, columnIndex);

				OnSelectionChanged(EventArgs.Empty);
			}
			else
			{
				if (m_activeRowIndex != -1 && m_activeColumnIndex != -1)
					EditSelectedCell(true, true);
			}
		}

		/// <summary>
		/// Sets the indices directly, with no events, editing or scrolling.
		/// </summary>
		internal void SetActiveCellInternal(int rowIndex, int columnIndex)
		{
			m_activeRowIndex = rowIndex;
			m_activeColumnIndex = columnIndex;
		}
		#endregion	// ActivateCell

		#region GetDockedRowsHeight
		/// <summary>
		/// Sums the heights of the first DockedRows rows that have a height above zero. Zero-height
		/// rows are skipped and do not count toward the docked number. Example: DockedRows 2 with
		/// heights 16, 0, 20 gives 36.
		/// </summary>
		private int GetDockedRowsHeight()
		{
			int nDockedRows = DockedRows;
			if (nDockedRows <= 0)
				return 0;
			int nRowsHeight = 0;
			int nRowHeight = 0;
			for (int i = 0, c = Rows.Count; i < c && nDockedRows > 0; i++)
			{
				nRowHeight = Rows[i].Height;
				if (nRowHeight > 0)
				{
					nRowsHeight += nRowHeight;
					nDockedRows--;
				}
			}
			return nRowsHeight;
		}
		#endregion	// GetDockedRowsHeight

		#region GetDockedColumnsWidth
		/// <summary>
		/// Width of the fixed left band: the row header, if shown, plus the docked columns,
		/// stopping at the column count.
		/// </summary>
		private int GetDockedColumnsWidth()
		{
			int nColumnsWidth = RowHeadersVisible ? RowHeaderWidth : 0;
			int nDockedCols = DockedColumns;
			if (nDockedCols <= 0)
				return nColumnsWidth;
			if (m_colColumns != null)
				for (int i = 0; i < nDockedCols && i < m_colColumns.Count; i++)
					nColumnsWidth += m_colColumns[i].Width;
			return nColumnsWidth;
		}
		#endregion	// GetDockedColumnsWidth


		#region EnsureVisible

		/// <summary>
		/// Scrolls so the given cell is fully in view. Vertically, a row at or above the first
		/// displayed row is scrolled to the top. Otherwise the displayed rows are measured, and if
		/// the target does not end inside the free height the position moves down by the rows
		/// needed. Horizontally, docked columns need no scrolling; other columns are scrolled left
		/// or right into the area between the fixed band and the vertical scrollbar.
		/// </summary>
		public void EnsureVisible(int rowIndex, int columnIndex)
		{
			if (m_colCells == null || Rows == null)
				return;

			Row r = Rows[rowIndex];
			if (rowIndex >= 0 && r != null && r.Height > 0)
			{
				// If row is just above visible rows, tell as only to scroll up
				if (rowIndex <= m_colCells.FirstVisibleRowIndex && Rows.GetVisibleRowsUpTo(rowIndex + 1) > DockedRows)
				{
					// The scroll position counts visible rows, so GetVisibleRowsUpTo(rowIndex)
					// minus DockedRows puts the target at the top. Example: if it returns 10 with
					// 2 docked rows, the position becomes 8.
					int nVScrollValue = Rows.GetVisibleRowsUpTo(rowIndex) - DockedRows;
					ScrollVPos = nVScrollValue;
				}
				else
				{
					// Free height for scrolling rows: the client height minus the header, the
					// docked rows and a visible horizontal bar.
					int nClientHeight = CalculateClientRect().Height;
					if (ColumnHeadersVisible)
						nClientHeight -= ColumnHeaderHeight;
					if (DockedRows > 0)
						nClientHeight -= GetDockedRowsHeight();
					if (ScrollHVisible)
						nClientHeight -= ScrollHeight - ScrollbarBorder;

					// Walks the displayed cell rows below the header and the docked rows,
					// subtracting each height from the free height. bFound means the target row
					// ends inside it.
					int i = ColumnHeadersVisible ? DockedRows + 1 : 0;
					bool bFound = false;
					int nHeights = nClientHeight;

					for (int l = m_colCells.GetLength(0) - 1; i < l; i++)
					{
						Cell c = m_colCells.GetCell(i, 0);
						if (c != null)
						{
							nHeights -= c.Height;
							if (c.RowIndex == rowIndex && nHeights >= 0)
							{
								bFound = true;
								break;
							}
						}
					}

					// Not found: count the visible rows between the last displayed one and the
					// target, then add one more for each further row that no longer fits. The
					// scroll position moves by that count.
					if (!bFound && nClientHeight > 0)
					{
						int nExtraRows = 0;
						for (i = ScrollVPos + m_colCells.LastVisibleRowIndex; i < Rows.Count && i < rowIndex; i++)
						{
							r = Rows[i];
							if (r != null && r.Height > 0)
								nExtraRows += 1;
						}

						nHeights = nClientHeight;
						i = ScrollVPos + nExtraRows + DockedRows;
						if (i != rowIndex || (Rows != null && i < Rows.Count && Rows[i].Height < nClientHeight))
						{
							while (i <= rowIndex)
							{
								r = Rows[i];
								if (r != null)
									nClientHeight -= r.Height;

								i++;
								if (nClientHeight < 0)
									nExtraRows++;
							}
						}

						ScrollVPos += nExtraRows;
					}
				}
			}
			// Docked columns are always in view, so horizontal scrolling is skipped for them.
			if (columnIndex < DockedColumns)
				return;

			int scrollWidthVertical;
			if (m_vScrollBar != null && ScrollVVisible)
				scrollWidthVertical = m_vScrollBar.Width;
			else
				scrollWidthVertical = 0;

			// xLeft and xRight are the column's edges measured from the first non-docked column,
			// in the same units as ScrollHPos. Example: with 1 docked column and 80-pixel columns,
			// column 5 spans 320 to 400.
			int xLeft = 0;
			int j;
			for (j = DockedColumns; j < columnIndex; j++)
				xLeft += Columns[j].Width;
			int xRight = xLeft + Columns[columnIndex].Width;

			int nFixedColumnsWidth = RowHeadersVisible ? Columns.HeaderColumn.Width : 0;
			for (j = 0; j < DockedColumns; j++)
				nFixedColumnsWidth += Columns[j].Width;

			if (columnIndex >= DockedColumns)
			{
				// A left edge at or before the current offset, or a column wider than the control,
				// aligns the left edge. Otherwise, a right edge past the visible part (control
				// width minus vertical bar minus fixed band) aligns the right edge to it.
				if ((m_hScrollBar != null && xLeft <= ScrollHPos) || xRight - xLeft > Width)
					ScrollHPos = xLeft;
				else if (m_hScrollBar != null && xRight > (ScrollHPos + Width - scrollWidthVertical - nFixedColumnsWidth))
					ScrollHPos = xRight - Width + scrollWidthVertical + nFixedColumnsWidth;
			}
		}
		#endregion	// EnsureVisible

		#endregion	// Methods

		#endregion	// end of Row, Column and Editing region

		#region Timer

		public ContextMenu ContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		Timer m_Timer;
		ContextMenu m_ContextMenu;
		Point m_contextMenuDisplayPosition;

		/// <summary>
		/// Long-press action: a tooltip area under the stored point wins over the context menu. A
		/// control disposed in the meantime is ignored.
		/// </summary>
		void OnTimerTick(object sender, EventArgs e)
		{
			try
			{
				m_Timer.Enabled = false;
				SmartGrid.TooltipArea ta = CheckForTooltip(this.m_contextMenuDisplayPosition);
				if (ta != null)
					ShowToolTip(m_contextMenuDisplayPosition, ta.Text);
				else if (this.ContextMenu != null)
					this.ContextMenu.Show(this, m_contextMenuDisplayPosition);
			}
			catch (ObjectDisposedException)
			{ }
		}
		#endregion	// Timer

		#region Mouse and keyboard events

		Timer m_TouchScrollingTimer;
		/// <summary>
		/// One momentum step. Vertically, m_TouchAutoScrollDiffY is turned into whole rows (pixels
		/// / RowHeight) and moved in the configured direction; horizontally, the pixels are applied
		/// directly. The value is clamped to 0..Maximum-LargeChange+1, and hitting either end stops
		/// the momentum on that axis. Each step then decays both momenta toward zero, and when the
		/// active axis reaches zero the timer stops and a TouchScrollEnd scroll is reported.
		/// </summary>
		void OnTouchScrollingTimerTick(object sender, EventArgs e)
		{
			m_scrollMode = ScrollMode.TouchScroll;
			if (m_TouchScrollVertical)
			{
				int nCurrentScroll = m_TouchAutoScrollDiffY / RowHeight;
				// Less than one row of momentum left: it is zeroed so the decay below ends the
				// scroll.
				if (nCurrentScroll == 0)
					m_TouchAutoScrollDiffY = 0;
				if (m_vScrollBar != null)
				{
					int value = m_vScrollBar.Maximum - m_vScrollBar.LargeChange + 1;
					int newPos = m_vScrollBar.Value - (m_touchScrollDirection == TouchScrollDirection.Inverse ? nCurrentScroll : -nCurrentScroll);
					m_vScrollBar.Value = newPos > 0 ? (newPos < value ? newPos : value) : 0;
					if (m_vScrollBar.Value <= 0 || m_vScrollBar.Value >= value)
						m_TouchAutoScrollDiffY = 0;
				}
			}
			else
			{
				if (m_hScrollBar != null)
				{
					int value = m_hScrollBar.Maximum - m_hScrollBar.LargeChange + 1;
					int newPos = m_hScrollBar.Value - m_TouchAutoScrollDiffX;
					m_hScrollBar.Value = newPos > 0 ? (newPos < value ? newPos : value) : 0;
					if (m_hScrollBar.Value <= 0 || m_hScrollBar.Value >= value)
						m_TouchAutoScrollDiffX = 0;
				}
			}
			if (m_TouchAutoScrollDiffY < 0)
			{
				// Decay is |diff|/40 + 1 per tick, so it always reaches zero. Example: 100 becomes
				// 97, then 95; a value of 5 loses 1 per tick.
				m_TouchAutoScrollDiffY += Math.Abs(m_TouchAutoScrollDiffY) / TouchScrollDecelerate + 1;
				if (m_TouchAutoScrollDiffY > 0)
					m_TouchAutoScrollDiffY = 0;
			}
			else if (m_TouchAutoScrollDiffY > 0)
			{
				m_TouchAutoScrollDiffY -= Math.Abs(m_TouchAutoScrollDiffY) / TouchScrollDecelerate + 1;
				if (m_TouchAutoScrollDiffY < 0)
					m_TouchAutoScrollDiffY = 0;
			}
			else
				m_TouchAutoScrollDiffY = 0;

			if (m_TouchAutoScrollDiffX < 0)
			{
				m_TouchAutoScrollDiffX += Math.Abs(m_TouchAutoScrollDiffX) / TouchScrollDecelerate + 1;
				if (m_TouchAutoScrollDiffX > 0)
					m_TouchAutoScrollDiffX = 0;
			}
			else if (m_TouchAutoScrollDiffX > 0)
			{
				m_TouchAutoScrollDiffX -= Math.Abs(m_TouchAutoScrollDiffX) / TouchScrollDecelerate + 1;
				if (m_TouchAutoScrollDiffX < 0)
					m_TouchAutoScrollDiffX = 0;
			}
			else
				m_TouchAutoScrollDiffX = 0;

			if ((m_TouchScrollVertical && m_TouchAutoScrollDiffY == 0) || (!m_TouchScrollVertical && m_TouchAutoScrollDiffX == 0))
			{
				if (m_TouchScrollingTimer != null)
					m_TouchScrollingTimer.Enabled = false;

				m_scrollMode = ScrollMode.TouchScrollEnd;
				// ScrollHandler reads m_scrollMode, so TouchScrollEnd is set just before it and
				// ScrollBar just after.
				ScrollHandler(m_TouchScrollVertical ? m_vScrollBar : m_hScrollBar, EventArgs.Empty);
			}

			m_scrollMode = ScrollMode.ScrollBar;
		}

		#region OnClick, OnDoubleClick
		/// <summary>
		/// Clicks are suppressed while a tooltip is showing or a touch scroll is running, so a long
		/// press or a drag does not also click a cell.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			if (m_bShowingToolTip == true || m_bTouchScrolling == true)
				return;
			DoOnClick();
			base.OnClick(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			DoOnClick();
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Activates the cell under the mouse, unless a resize or column drag is in progress or the
		/// row is disabled. Data cells may start editing (OnEnter columns other than checkboxes,
		/// and editable checkbox cells) and raise CellClick; header cells raise HeaderClick.
		/// </summary>
		void DoOnClick()
		{
			if (AutoFocusOnClick)
				this.Focus();

			if (this.m_dragDrop == null && this.m_dragDropColumn == null)
			{
				Point p = PointToClient(MousePosition);
				Cell c = m_colCells.GetCellAtPoint(p.X, p.Y);
				if (c != null && c.Row.Enabled == true && c.RowIndex < Rows.Count)
				{
					this.ActivateCell(c);
					this.CellArgs.m_Cell = c;
					if (c.Header == false)
					{
						if (c.Column.EditMode == EditMode.OnEnter && !(c is CheckBoxCell ))
						{
							// EditMode = OnEnter
							EditSelectedCell(true, false);
						}
						if (c.Column.EditMode != EditMode.None && c is CheckBoxCell)
						{
							// EditMode = CheckBox
							EditSelectedCell(true, false);
						}
						OnCellClick(this.CellArgs);
					}
					else
						OnHeaderClick(CellArgs);
				}
			}
		}
		#endregion	// OnClick, OnDoubleClick

		#region DecrementCellIndex
		/// <summary>
		/// Moves left to the nearest column with a width above zero and returns true. Returns
		/// false, leaving the selection unchanged, when there is none.
		/// </summary>
		private bool DecrementCellIndex()
		{
			int newColumnIndex = m_activeColumnIndex;
			while ((--newColumnIndex) >= 0)
			{
				if (m_colColumns[newColumnIndex].Width > 0)
					break;
			}
			if (newColumnIndex >= 0)
			{
				this.ActiveColumnIndex = newColumnIndex;
				return true;
			}
			else
			{
				newColumnIndex = m_activeColumnIndex;
			}
			return false;
		}
		#endregion	// DecrementCellIndex

		#region IncrementCellIndex
		/// <summary>
		/// Moves right to the nearest column with a width above zero. Example: 5 columns, active 2,
		/// column 3 hidden: it selects 4. From column 4 the loop reaches 5, which equals the count,
		/// so it returns false.
		/// </summary>
		private bool IncrementCellIndex()
		{
			int columns = Columns.Count;
			int newColumnIndex = m_activeColumnIndex;
			while ((++newColumnIndex) < columns)
			{
				if (m_colColumns[newColumnIndex].Width > 0)
					break;
			}
			if (newColumnIndex != columns)
			{
				this.ActiveColumnIndex = newColumnIndex;
				return true;
			}
			else
			{
				newColumnIndex = m_activeColumnIndex;
			}
			return false;
		}
		#endregion	// IncrementCellIndex

		#region OnKeyDown
		/// <summary>
		/// Keyboard navigation when KeyNavigation is on and no edit is active. Enter raises
		/// CellClick and may start editing; arrows move the selection, Left and Right swapping
		/// under RightToLeft, and Up and Down skipping disabled and zero-height rows. After a move,
		/// TextBox and Custom columns in Auto mode start editing.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (!KeyNavigation || e.Handled || m_bIsInEditMode)
				return;

			int rowIndex;
			bool bHandled = false;

			// Fire click if possible
			Cell c = SelectedCell;
			if (c != null && (e.KeyData == Keys.Enter))
			{
				OnCellClick(new CellEventArgs(c));
				if (c.Column.EditMode != EditMode.None)
					EditSelectedCell(true, false);
			}

			switch (e.KeyData)
			{
				case Keys.Left:
					bHandled = RightToLeft ? IncrementCellIndex() : DecrementCellIndex();
					break;

				case Keys.Right:
					bHandled = RightToLeft ? DecrementCellIndex() : IncrementCellIndex();
					break;

				case Keys.Up:
					rowIndex = ActiveRowIndex;
					while (rowIndex > 0)
					{
						rowIndex--;
						if (Rows[rowIndex].Enabled && Rows[rowIndex].Height > 0)
						{
							ActiveRowIndex = rowIndex;
							bHandled = true;
							break;
						}
					}
					break;

				case Keys.Down:
					rowIndex = ActiveRowIndex;
					while (rowIndex < Rows.Count - 1)
					{
						rowIndex++;
						if (Rows[rowIndex].Enabled && Rows[rowIndex].Height > 0)
						{
							ActiveRowIndex = rowIndex;
							bHandled = true;
							break;
						}
					}
					break;
			}
			if (bHandled)
			{
				Cell cell = SelectedCell;
				if (cell.Column.CellEdit == CellEditType.Custom ||
					cell.Column.CellEdit == CellEditType.TextBox)
				{
					if (cell.Column.EditMode == EditMode.Auto)
						EditSelectedCell(true, false);
				}
			}
		}
		#endregion	// OnKeyDown

		#region OnMouseDown
		/// <summary>
		/// A press either starts a column or row resize (when AllowResize and the point is on a
		/// border) or records the press point for drags and touch scrolling. A new touch first
		/// stops any running momentum, reporting TouchScrollEnd. Tooltips and the context menu are
		/// then handled: default-weight areas show at once, and others appear on right click, on a
		/// recognized gesture, or on long press.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_bMouseDown = true;
			m_scrollMode = ScrollMode.ScrollBar;
			m_bCanColumnDrag = true;
			if (AllowResize && m_colCells.BeginResize(e.X, e.Y))
			{
				// m_dragDrop holds the start point; OnMouseMove and OnMouseUp update it, and
				// OnPaint draws the preview through DrawDragDrop.
				m_dragDrop = new clsDragDrop(e.X, e.Y);
				Invalidate();
				return;
			}
			else
			{
				m_MousePosition.X = e.X;
				m_MousePosition.Y = e.Y;
				if (m_bEnableTouchScrolling)
				{
					if (m_bTouchScrolling || (m_TouchScrollingTimer != null && m_TouchScrollingTimer.Enabled))
					{
						m_scrollMode = ScrollMode.TouchScrollEnd;
						ScrollHandler(m_TouchScrollVertical ? m_vScrollBar : m_hScrollBar, EventArgs.Empty);
					}
					if (m_TouchScrollingTimer != null)
						m_TouchScrollingTimer.Enabled = false;
					m_bTouchScrolling = false;
					m_TouchScrollDiffX = 0;
					m_TouchScrollDiffY = 0;
					m_TouchAutoScrollDiffX = 0;
					m_TouchAutoScrollDiffY = 0;
					// m_TouchTime0 marks the start of the current stroke and m_TouchTime1 the last
					// move; OnMouseMove and OnMouseUp use them for momentum.
					m_TouchTime0 = (UInt32)GetTickCount();
					m_TouchTime1 = m_TouchTime0;
				}
			}

			SmartGrid.TooltipArea ta = CheckForTooltip(m_MousePosition);
			if (ta != null && ta.DefaultWeight == true)
			{
				ShowToolTip(m_MousePosition, ta.Text);
				return;
			}
			if (m_ContextMenu != null || (ta != null && ta.DefaultWeight == false))
			{
				try
				{
					if (e.Button == MouseButtons.Right || ContextMenuSupport.RecognizeGesture(this.Handle, e.X, e.Y))
					{
						if (ta != null)
							ShowToolTip(m_MousePosition, ta.Text);
						else
							ContextMenu.Show(this, new Point(e.X, e.Y));
					}
					else
					{
						// On one specific platform id a left press arms the long-press timer
						// instead of showing the menu at once.
						if (Environment.OSVersion.Platform == SYMBIAN_OS)
						{
							m_contextMenuDisplayPosition.X = e.X;
							m_contextMenuDisplayPosition.Y = e.Y;
							m_Timer.Enabled = true;
						}
					}
				}
				catch
				{
					// If recognizing or showing fails, the long-press timer is armed at the same
					// point as a fallback.
					m_contextMenuDisplayPosition.X = e.X;
					m_contextMenuDisplayPosition.Y = e.Y;
					m_Timer.Enabled = true;
				}
			}
		}
		#endregion	// OnMouseDown

		#region OnMouseMove
		/// <summary>
		/// Raises the <see cref="MouseMove"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Handles a press-and-drag in one of three modes: an active resize updates its offset,
			// an active column drag tracks the header under the pointer, and otherwise a
			// left-button drag may become a column drag or a touch scroll. The gesture's axis is
			// fixed once the total movement passes the sensitivity threshold.
			base.OnMouseMove(e);
			if (!m_bMouseDown)
				return;

			// Resize
			if (m_dragDrop != null)
			{
				m_dragDrop.Update(e.X, e.Y);
				Invalidate();
			
			}
			else if (m_dragDropColumn != null)
			{
				Cell c = GetCellAtPoint(new Point(e.X, m_dragDropColumn.ys));
				if (c != null && c.Header == true)
				{
					// A header cell with a negative column index (the row header) counts as
					// position 0. Off the header, the drop goes to 0 left of the control and past
					// the last column otherwise.
					m_dragDropColumn.Update(c.ColumnIndex < 0 ? 0 : c.ColumnIndex);
					Invalidate();
				}
				else
				{
					if (e.X < 0)
						m_dragDropColumn.Update(0);
					else
						m_dragDropColumn.Update(m_colColumns.Count);
					Invalidate();
				}
			}
			else if (m_bEnableTouchScrolling || AllowColumnDrag)
			{
				if (e.Button == MouseButtons.Left)
				{
					#region Touch Screen
					int dy = e.Y - m_MousePosition.Y;
					int dx = e.X - m_MousePosition.X;
					m_MousePosition.X = e.X;
					m_MousePosition.Y = e.Y;

					// Counts whole rows crossed by this move. Example: RowHeight 16, accumulated
					// 10 gives 0; after +10 it is 20, giving 1, so nOldDif = 0 - 1 = -1.
					int nOldDif = m_TouchScrollDiffY / this.RowHeight;

					m_TouchScrollDiffX += dx;
					m_TouchScrollDiffY += dy;


					m_TouchAutoScrollDiffX += dx;
					m_TouchAutoScrollDiffY += dy;

					nOldDif -= m_TouchScrollDiffY / this.RowHeight;

					UInt32 nTime = (UInt32)GetTickCount();
					// A pause of more than 200 ms between moves discards the momentum gathered so
					// far and restarts the stroke timing.
					if (nTime - m_TouchTime1 > 200)
					{
						m_TouchAutoScrollDiffX = 0;
						m_TouchAutoScrollDiffY = 0;
						m_TouchTime0 = (UInt32)GetTickCount();
						m_TouchTime1 = m_TouchTime0;
					}
					else
						m_TouchTime1 = (UInt32)GetTickCount();
					if (!m_bTouchScrolling)
					{
						// Until the drag passes the threshold in either axis nothing happens.
						// Example: sensitivity 15 at ScaleFactor 1 needs 15 pixels. The dominant
						// axis then decides vertical or horizontal scrolling.
						if (Math.Abs(m_TouchScrollDiffX) < m_touchSensitivity * ScaleFactor.Width && Math.Abs(m_TouchScrollDiffY) < m_touchSensitivity * ScaleFactor.Height)
							return;
						if (Math.Abs(m_TouchScrollDiffX) > Math.Abs(m_TouchScrollDiffY))
							m_TouchScrollVertical = false;
						else
							m_TouchScrollVertical = true;
					}

					m_Timer.Enabled = false;
					// A horizontal first gesture that starts on a column header becomes a column
					// drag instead of a scroll, if column dragging is allowed.
					if (AllowColumnDrag && !m_bTouchScrolling && ColumnHeadersVisible && !m_TouchScrollVertical && m_bCanColumnDrag)
					{
						Cell c = GetCellAtPoint(new Point(e.X, e.Y));
						if (c != null && c.Header == true && c.ColumnIndex >= 0)
						{
							m_dragDropColumn = new clsDragDropColumn(c.ColumnIndex, e.Y);
							return;
						}
					}
					// Once a gesture has become a scroll, column dragging is off until the next
					// press.
					m_bCanColumnDrag = false;
					if (m_bEnableTouchScrolling)
					{
						if (!m_bTouchScrolling)
						{
							m_scrollMode = ScrollMode.TouchScrollStart;
							ScrollHandler((m_TouchScrollVertical ? m_vScrollBar : m_hScrollBar), EventArgs.Empty);
						}
						m_scrollMode = ScrollMode.TouchScroll;
						m_bTouchScrolling = true;
						if (m_TouchScrollVertical)
						{
							if (m_vScrollBar != null)
							{
								// Maximum - LargeChange + 1 is the highest value the bar can
								// reach; the new position is clamped to 0..that value. With
								// Inverse, the -1 from the example above moves the position up one
								// row while the finger moves down.
								int value = m_vScrollBar.Maximum - m_vScrollBar.LargeChange + 1;
								int newPos = m_vScrollBar.Value + (m_touchScrollDirection == TouchScrollDirection.Inverse ? nOldDif : -nOldDif);
								m_vScrollBar.Value = newPos > 0 ? (newPos < value ? newPos : value) : 0;
							}
						}
						else
						{
							if (m_hScrollBar != null)
							{
								int value = m_hScrollBar.Maximum - m_hScrollBar.LargeChange + 1;
								int newPos = m_hScrollBar.Value - dx;
								m_hScrollBar.Value = newPos > 0 ? (newPos < value ? newPos : value) : 0;
							}
						}
					}
					#endregion
				}
			}
		}
		#endregion	// OnMouseMove

		#region OnMouseUp
		/// <summary>
		/// Raises the <see cref="MouseUp"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Finishes whatever the press started. A resize is applied through FinishResize. A
			// column drag moves the column and keeps the active and edited column indices on the
			// same columns. A touch scroll hands any remaining momentum to the momentum timer. Any
			// long-press timer or tooltip is cancelled first.
			base.OnMouseUp(e);
			if (!m_bMouseDown)
				return;

			m_bCanColumnDrag = true;
			if (m_Timer != null)
				m_Timer.Enabled = false;
			if (m_bShowingToolTip)
			{
				if (m_ToolTip != null)
					m_ToolTip.Visible = false;
				m_bShowingToolTip = false;
			}

			// Resize
			if (m_dragDrop != null)
			{
				m_dragDrop.Update(e.X, e.Y);
				if (m_colCells.FinishResize(m_dragDrop.dx, m_dragDrop.dy))
				{
					UpdateLayout();
					m_bHScrollBarNeedsUpdating = true;
				}
				m_dragDrop = null;
			}
			else if (m_dragDropColumn != null)
			{
				Cell c = GetCellAtPoint(new Point(e.X, m_dragDropColumn.ys));
				if (c != null && c.Header == true)
				{
					m_dragDropColumn.Update(c.ColumnIndex < 0 ? 0 : c.ColumnIndex);
					Invalidate();
				}
				else
				{
					if (e.X < 0)
						m_dragDropColumn.Update(0);
					else
						m_dragDropColumn.Update(m_colColumns.Count);
					Invalidate();
				}

				// Drop positions are insertion points counted before the removal, so moving right
				// needs one less. Example: dragging column 1 to position 4 moves it to index 3.
				if (m_dragDropColumn.columnIndexStart < m_dragDropColumn.columnIndexEnd)
					m_dragDropColumn.columnIndexEnd -= 1;

				if (m_dragDropColumn.columnIndexStart != m_dragDropColumn.columnIndexEnd)
				{
					Column column = null;
					try
					{
						BeginInit();
						column = m_colColumns[m_dragDropColumn.columnIndexStart];
						m_colColumns.RemoveAt(m_dragDropColumn.columnIndexStart);
						m_colColumns.Insert(m_dragDropColumn.columnIndexEnd, column);

						// Keeps the active column on the same column. Example: start 1, end 3: the
						// active 1 becomes 3, and an active 2 or 3 shifts to 1 or 2. Moving left
						// from 3 to 1 shifts active 1 or 2 up by one.
						int nActiveCellIndex = m_activeColumnIndex;
						if (nActiveCellIndex == m_dragDropColumn.columnIndexStart)
							nActiveCellIndex = m_dragDropColumn.columnIndexEnd;
						else if (nActiveCellIndex < m_dragDropColumn.columnIndexStart && nActiveCellIndex >= m_dragDropColumn.columnIndexEnd)
							nActiveCellIndex++;
						else if (nActiveCellIndex > m_dragDropColumn.columnIndexStart && nActiveCellIndex <= m_dragDropColumn.columnIndexEnd)
							nActiveCellIndex--;
						m_activeColumnIndex = nActiveCellIndex;

						if (m_bIsInEditMode)
						{
							if (m_nEditedColumn == m_dragDropColumn.columnIndexStart)
								m_nEditedColumn = m_dragDropColumn.columnIndexEnd;
							else if (m_nEditedColumn < m_dragDropColumn.columnIndexStart && m_nEditedColumn >= m_dragDropColumn.columnIndexEnd)
								m_nEditedColumn++;
							else if (m_nEditedColumn > m_dragDropColumn.columnIndexStart && m_nEditedColumn <= m_dragDropColumn.columnIndexEnd)
								m_nEditedColumn--;
						}
					}
					finally
					{
						EndInit();
					}
					if (column != null)
						OnColumnDrag(new ColumnDragEventArgs(column, m_dragDropColumn.columnIndexStart, m_dragDropColumn.columnIndexEnd));
				}
				m_dragDropColumn = null;
			}
			else if (m_bEnableTouchScrolling && m_bTouchScrolling)
			{
				// A release more than 200 ms after the last move means the finger stopped, so no
				// momentum is kept.
				if ((UInt32)GetTickCount() - m_TouchTime1 > 200)
				{
					m_TouchAutoScrollDiffX = 0;
					m_TouchAutoScrollDiffY = 0;
				}
				else
				{
					UInt32 dt = (UInt32)GetTickCount() - m_TouchTime0;
					if (dt > 0)
					{
						// Momentum is divided by the stroke time in 50 ms units horizontally and
						// 100 ms units vertically, at least 1. Example: a 300 ms stroke divides X
						// by 6 and Y by 3.
						int divider = (int)dt / 50;
						m_TouchAutoScrollDiffX /= divider == 0 ? 1 : divider;
						divider = (int)dt / 100;
						m_TouchAutoScrollDiffY /= divider == 0 ? 1 : divider;
					}
				}
				if (m_TouchScrollingTimer != null)
					m_TouchScrollingTimer.Enabled = true;
				m_bTouchScrolling = false;
			}

			m_bMouseDown = false;
		}
		#endregion	// OnMouseUp

		#region OnGotFocus
		/// <summary>
		/// Passes focus to the first visible child control other than the scrollbars, such as an
		/// active editor.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			foreach (Control ctrl in Controls)
				if ((m_vScrollBar == null || m_vScrollBar.ScrollBar != ctrl) &&
					(m_hScrollBar == null || m_hScrollBar.ScrollBar != ctrl))
					if (ctrl.Visible)
					{
						ctrl.Focus();
						break;
					}
			base.OnGotFocus(e);
		}
		#endregion	// OnGotFocus

		#region OnLostFocus
		protected override void OnLostFocus(EventArgs e)
		{
			// Losing focus ends any press, so later moves are not taken as drags.
			m_bMouseDown = false;
			base.OnLostFocus(e);
		}
		#endregion	// OnLostFocus

		#endregion	// Mouse and keyboard events

		#region Draw

		#region Attributes

		/// <summary>
		/// Border pen; its width is the border size used by CalculateClientRect and is scaled in
		/// ScaleControl.
		/// </summary>
		internal Pen m_borderPen = new Pen(Color.Black);

		/// <summary>
		/// Used as a set of row indices (values are null) to redraw on the next paint;
		/// RedrawBackBuffer clears it after drawing.
		/// </summary>
		private Hashtable m_rowsChanged = new Hashtable();

		/// <summary>
		/// Empty: everything must be rebuilt. Scrolled: the scroll differences are pending and
		/// FastScroll may reuse pixels. Changed: only rows in m_rowsChanged need redrawing. Valid:
		/// the buffer is current.
		/// </summary>
		internal enum DrawState
		{
			Empty = -1,
			Valid = 0,
			Scrolled = 1,
			Changed = 2
		}

		/// <summary>
		/// Index into m_Colors: the background of a cell type, its text colour at NormalForeground
		/// plus the type, and the colour of disabled text.
		/// </summary>
		internal enum CellType
		{
			Normal = 0,
			Alternating = 1,
			Selected = 2,
			Header = 3,
			NormalForeground = 4,
			Disabled = 10
		}
		internal int TopmostRowIndexInternal
		{
			get { return m_nTopmostRowIndex; }
			set { m_nTopmostRowIndex = value; }
		}

		/// <summary>
		/// Used with BeginInvoke so focus moves to the editor after the current message has been
		/// handled.
		/// </summary>
		internal delegate bool FocusDelgate();
		#endregion	// Attributes

		/// <summary>
		/// Left empty so no background is erased before OnPaint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Appends up to iAmount rows from whichever source is active (open connector, bound list,
		/// or manual handler) and returns the loop counter. Does nothing without DelayLoad. When
		/// the connector runs out or throws, it is closed.
		/// </summary>
		public int LoadAdditionalRows(int iAmount)
		{
			if (!DelayLoad)
				return 0;
			int result = 0;
			if (m_dbConnector.IsOpen)
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					while ((iAmount - result) > 0)
					{
						result++;
						if (m_dbConnector.MoveNext() == false)
						{
							CloseConnector();
							Cursor.Current = Cursors.Default;
							return result;
						}
						else
						{
							Row r = new Row(this.RowHeight, m_dbConnector.Current, m_mapLast);
							this.m_colRows.Add(r);
						}
					}
				}
				catch
				{
					CloseConnector();
				}
				Cursor.Current = Cursors.Default;
				return result;
			}
			else if (this.DataSource != null && m_nRowsLoaded < m_listManager.List.Count)
			{
				Mapping map = new Mapping(m_listManager.GetItemProperties());
				while (m_nRowsLoaded < m_listManager.List.Count)
				{
					result++;
					if ((iAmount - result) <= 0)
						return result;
					Row r = new Row(this.RowHeight, m_listManager.List[m_nRowsLoaded], map);
					m_colRows.Add(r);
					m_nRowsLoaded++;
				}
				return result;
			}
			else if (m_bManualDataLoading)
			{
				while ((iAmount - result) > 0)
				{
					m_bManualDataLoading = !AddRowManually();
					if (!m_bManualDataLoading)
						break;
					result++;
				}
				return result;
			}
			return result;
		}

		#region DoDelayLoad

		/// <summary>
		/// Loads the next batch for delay loading and returns false when no more data can come. The
		/// connector loads a chunk; manual and list sources load rows until the client height is
		/// filled and at least untilRowIndex rows exist. Loading runs inside BeginInit/EndInit, so
		/// the final EndInit relays out. ExpectedRows is reset to -1 when loading ends or the
		/// loaded count reaches it.
		/// </summary>
		private bool DoDelayLoad(int untilRowIndex)
		{
			bool result = true;
			bool b_begininit = false;
			try
			{
				if (m_dbConnector.IsOpen)
				{
					BeginInit();
					b_begininit = true;
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						if (LoadDataChunk(true, untilRowIndex))
						{
							CloseConnector();
							result = false;
						}
					}
					catch
					{
						CloseConnector();
						result = false;
					}
					Cursor.Current = Cursors.Default;
				}
				else if (m_bManualDataLoading || (this.DataSource != null && m_nRowsLoaded < m_listManager.List.Count))
				{
					int nClientHeight = CalculateClientRect().Height;
					Row r;
					if (m_bManualDataLoading)
					{
						BeginInit();
						b_begininit = true;
						// Keeps asking the handler while the client height is not yet filled or
						// fewer than untilRowIndex rows exist; a cancel ends manual loading for
						// good.
						while (nClientHeight > 0 || m_colRows.Count < untilRowIndex)
						{
							m_bManualDataLoading = !AddRowManually();
							if (!m_bManualDataLoading)
								break;
							nClientHeight -= m_colRows[m_colRows.Count - 1].Height;
						}
					}
					else
					{
						BeginInit();
						b_begininit = true;
						while (m_nRowsLoaded < m_listManager.List.Count)
						{
							r = new Row(this.RowHeight, this.m_listManager, this.m_colRows, m_mapLast);
							m_colRows.Add(r);
							// Row heights count toward filling the client height only once
							// untilRowIndex rows exist, so the rows up to that index load before
							// the screen height is measured.
							if (m_colRows.Count >= untilRowIndex)
								nClientHeight -= r.Height;
							if (nClientHeight < 0)
							{
								m_nRowsLoaded++;
								break;
							}
							m_nRowsLoaded++;
						}
					}
				}
				else
					result = false;
				if (m_nRowsLoaded >= m_iExpectedRows)
					ExpectedRows = -1;
			}
			finally
			{
				if (b_begininit)
					EndInit();
			}
			if (!result)
				ExpectedRows = -1;
			return result;
		}
		#endregion	// DoDelayLoad

		#region OnPaint
		/// <summary>
		/// Paints the grid. When the back buffer was lost, the state becomes Empty. Unless
		/// BeginInit is active, the buffer (or the screen Graphics without double buffering) is
		/// redrawn. If the redraw reports missing rows during delay loading, more rows are loaded
		/// and the paint returns early; that load's EndInit invalidates again. Drag previews are
		/// drawn over the result.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			m_bIsPainted = true;
			Renvaren.Drawing.BackBuffer buffer = Renvaren.Drawing.BackBufferManager.GetBackBuffer("BackBuffer");

			if(m_doubleBuffered)
				m_drawState = buffer.IsValid(this) ? m_drawState : DrawState.Empty;

			if (IsInit == false)
			{
				if (m_drawState != DrawState.Valid || !m_doubleBuffered)
				{
					Graphics gr = m_doubleBuffered ? buffer.GetGraphics(this) : e.Graphics;
					bool bValid = RedrawBackBuffer(gr);
					if (!bValid && DelayLoad)
					{
						if ((m_dbConnector.IsOpen || this.DataSource != null || m_bManualDataLoading))
						{
							if (DoDelayLoad(this.TopmostRowIndexInternal))
								return;

						}
					}
					base.OnPaint(new PaintEventArgs(gr, e.ClipRectangle));
				}
			}
			if(m_doubleBuffered)
				e.Graphics.DrawImage(buffer.GetImage(this), 0, 0);

			// Resize and column drag previews are drawn on the screen Graphics, outside the back
			// buffer, so they disappear on the next copy.
			if (m_dragDrop != null)
				m_colCells.DrawDragDrop(e.Graphics, m_dragDrop.dx, m_dragDrop.dy);
			if (m_dragDropColumn != null)
				m_colCells.DrawDragDropColumn(e.Graphics, m_dragDropColumn.columnIndexEnd);
			m_bIsPainted = false;
		}
		#endregion	// OnPaint

		#region OnResize
		/// <summary>
		/// During a paint, the resize only invalidates an area grown by the size change and
		/// schedules one extra repaint, without storing the new size. Otherwise the scrollbars are
		/// repositioned, the vertical position is adjusted so no empty space is left below the last
		/// row, and the layout is validated at once before auto-sizing runs.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (m_bIsPainted)
			{
				Rectangle r = this.ClientRectangle;
				r.Width += Width - m_nOldWidth;
				r.Height += Height - m_nOldHeight;
				this.Invalidate(r);
				m_iRepaintsNeeded = 1;
				if (Height != m_nOldHeight && ScrollVVisible)
				{
					ScrollVSetBounds();
					m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;
				}
				return;
			}
			else
			{
				if (ScrollVVisible)
				{
					ScrollVSetBounds();
					AdjustVScrollBarAfterResize();
					m_bCountTopMostRowIndex = true;
				}
				if (ScrollHVisible)
					ScrollHSetBounds();
				m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;
				UpdateLayout();
				m_bIsPainted = true;
				// Validate() returns early while m_bIsPainted is false? No: the flag is set only
				// so that column resize events raised during this validation are deferred to the
				// Validate loop.
				this.Validate();

				m_bIsPainted = false;
			}
			m_nOldWidth = Width;
			m_nOldHeight = Height;
			AutoResizeColumns();
			AutoResizeRows();
			base.OnResize(e);
		}
		#endregion

		#region AdjustVScrollBarAfterResize

		/// <summary>
		/// If fewer rows now fit below the topmost row than before the resize, the position moves
		/// up by the difference. Example: 8 rows fit before and 5 after, so ScrollVPos decreases by
		/// 3.
		/// </summary>
		private void AdjustVScrollBarAfterResize()
		{
			int nOldLastVisibleRowsCount = GetLastVisibleRowsCount();
			int nNewLastVisibleRowsCount = 0;

			if (m_bCountTopMostRowIndex)
				CountTopmostRowIndex2();

			if (TopmostRowIndexInternal >= 0)
				nNewLastVisibleRowsCount = Rows.GetVisibleRowsUpFrom(TopmostRowIndexInternal);

			if (nOldLastVisibleRowsCount > nNewLastVisibleRowsCount)
				ScrollVPos -= nOldLastVisibleRowsCount - nNewLastVisibleRowsCount;
		}
		#endregion	// AdjustVScrollBarAfterResize

		#region IsInEditMode

		/// <summary>
		/// True only for the recorded edited cell; with no edit both recorded indices are -1 and
		/// this returns false.
		/// </summary>
		internal bool IsInEditMode(Cell c)
		{
			int col = c.ColumnIndex;
			int row = c.RowIndex;
			if (row == m_nEditedRow && col == m_nEditedColumn && row >= 0 && col >= 0)
				return true;
			else
				return false;
		}
		#endregion	// IsInEditMode

		#region GetCellAtPoint

		public Cell GetCellAtPoint(Point clientCoords)
		{
			return m_colCells.GetCellAtPoint(clientCoords.X, clientCoords.Y);
		}
		#endregion	// GetCellAtPoint

		#region DeleteEditingTextBox

		/// <summary>
		/// Disposes the shared editor and drops it; the next EditingTextBox access creates a new
		/// one.
		/// </summary>
		internal void DeleteEditingTextBox()
		{
			this.EditingTextBox.Dispose();
			m_tb = null;
		}
		#endregion	// DeleteEditingTextBox

		/// <summary>
		/// Forces a full rebuild before the base Refresh repaints.
		/// </summary>
		public override void Refresh()
		{
			m_drawState = DrawState.Empty;
			base.Refresh();
		}

		/// <summary>
		/// True when the next paint must rebuild cells, either fully (Empty) or after a scroll
		/// (Scrolled).
		/// </summary>
		protected internal bool Dirty
		{
			get { return (m_drawState == DrawState.Scrolled) || (m_drawState == DrawState.Empty); }
		}

		#region ComputeScrollVisibility

		/// <summary>
		/// Decides which scrollbars to show from the content size (grid width plus FreeSpaceWidth,
		/// grid height) and the client size. A horizontal bar takes height from the rows, and a
		/// vertical bar takes width from the columns. Each bar's visibility changes only while its
		/// own position is 0, so a scrolled bar is never hidden here.
		/// </summary>
		private void ComputeScrollVisibility()
		{
			Size clientSize = CalculateClientRect().Size;
			int h = clientSize.Height;
			int w = clientSize.Width;

			int yHscroll = h - (ScrollHeight - ScrollbarBorder);
			int xVscroll = w - (ScrollWidth - ScrollbarBorder);

			int xDiff = m_colCells.GridWidth + m_cxFreeSpaceWidth;
			int yDiff = m_colCells.GridHeight;

			// bSignificantW and bSignificantH mean the content fits even with the other bar shown.
			// The "whole" values test against the full client size while the relevant position is
			// 0.
			bool bSignificantW = (xVscroll > xDiff);
			bool bSignificantH = (yHscroll > yDiff);

			bool bSignificantWhole = ScrollVPos == 0 ? (w > xDiff) : bSignificantW;
			bool bSignificantWholeH = ScrollHPos == 0 ? m_colCells.DocumentFitsVertically : bSignificantH;

			if (ScrollVPos == 0)
			{
				bool bShow = !bSignificantH && (!bSignificantWholeH || !bSignificantWhole);
				ShowScrollV(bShow);
			}

			if (ScrollHPos == 0)
			{
				bool bShow = !bSignificantW && (!bSignificantWhole || !bSignificantWholeH);
				ShowScrollH(bShow);
			}
		}
		#endregion	// ComputeScrollVisibility

		#region Validate
		/// <summary>
		/// Runs Validate with m_bIsPainted temporarily set when called from painting, then restores
		/// the caller's flag and forces Empty, so the next paint redraws everything.
		/// </summary>
		internal bool Validate(bool inPaint)
		{
			bool bParentIsPainted = m_bIsPainted;
			if (inPaint)
				m_bIsPainted = true;

			bool bRes = Validate();

			m_bIsPainted = bParentIsPainted;

			m_drawState = DrawState.Empty;
			return bRes;
		}

		/// <summary>
		/// Rebuilds cells and scrollbars when the state is Empty or Scrolled, and does nothing
		/// during BeginInit. Updating a scrollbar can change what fits and scroll again, so the
		/// cycle repeats while m_bLayoutChanged is set, at most three times. The pending scroll
		/// differences are then cleared, and Scrolled becomes Changed.
		/// </summary>
		internal bool Validate()
		{
			if (IsInit)
				return true;

			bool bRes = true;

			if (m_drawState == DrawState.Empty || m_drawState == DrawState.Scrolled)
			{
				int nAttemptCount = 0;
				m_bLayoutChanged = true;
				while (m_bLayoutChanged && nAttemptCount++ < 3)
				{
					m_bLayoutChanged = false;
					bRes = m_colCells.Create();

					ComputeScrollVisibility();

					if (m_bVScrollBarNeedsUpdating)
					{
						ScrollVUpdate(ScrollVPos);
						m_bLayoutChanged |= (m_drawState == DrawState.Scrolled);
						if (m_bLayoutChanged)
						{
							CountTopmostRowIndex2();
						}
					}
					if (m_bHScrollBarNeedsUpdating)
					{
						ScrollHUpdate(ScrollHPos);
						m_bLayoutChanged |= (m_drawState == DrawState.Scrolled);
					}
				}
				m_scrollDifH = 0;
				m_scrollDifV = 0;
				m_nMyOwnScrollDifV = 0;

				if (m_drawState != DrawState.Empty)
					m_drawState = DrawState.Changed;
			}
			return bRes;
		}
		#endregion	// Validate

		#region SetControlBounds
		/// <summary>
		/// Places an editor control over a cell. When the control keeps its own height (a
		/// single-line TextBox, for example), it is aligned vertically using the cell style's
		/// alignment, falling back to the column's, or to bottom when there is no column. Example:
		/// a 20-pixel cell at Top 100 with a 17-pixel TextBox puts it at 101 for middle and 103 for
		/// bottom.
		/// </summary>
		private void SetControlBounds(Control control, Cell c, Rectangle destRect)
		{
			if(control != null)
			{
				control.Bounds = destRect;
				if (c != null && control.Height != destRect.Height)
				{
					Alignment align = c.Style != null ? c.Style.TextAlignment : Alignment.Default;
					if (align == Alignment.Default)
						align = c.Column != null ? c.Column.Alignment : Alignment.BottomLeft;
					switch (align)
					{
						case Alignment.TopLeft:
						case Alignment.TopCenter:
						case Alignment.TopRight:
							break;
						case Alignment.MiddleCenter:
						case Alignment.MiddleLeft:
						case Alignment.MiddleRight:
							control.Top = destRect.Top + (destRect.Height - control.Height)/2;
							break;
						case Alignment.BottomCenter:
						case Alignment.BottomRight:
						case Alignment.BottomLeft:
							control.Top = destRect.Bottom - control.Height;
							break;
					}
				}
			}
		}
		#endregion	// SetControlBounds

		#region DrawTextBox
		/// <summary>
		/// Positions and shows the shared TextBox over the selected cell while it is in edit mode.
		/// A row scrolled out of view moves the box above the control instead of hiding it. The
		/// left edge is clipped so the box never covers docked columns or the row header. On first
		/// show it loads the cell text when empty, selects it, and posts a focus request.
		/// </summary>
		private void DrawTextBox()
		{
			Cell cell = this.SelectedCell;
			if (cell == null)
				return;

			int nDockedCols = DockedColumns;

			if (cell.ColumnIndex >= 0 && cell.RowIndex >= 0 && cell.Column.CellEdit == CellEditType.TextBox)
			{
				Rectangle r;
				if (m_nEditedRow > m_colCells.LastVisibleRowIndex || (m_nEditedRow >= DockedRows && m_nEditedRow < m_colCells.FirstVisibleRowIndex) || (cell.Y < 0 && cell.X < 0))
				{
					r = new Rectangle(0, -cell.Height - 10, cell.Width, cell.Height);
				}
				else
				{
					r = new Rectangle(cell.X - 1, cell.Y - 1, cell.Width, cell.Height);
					if (nDockedCols > 0 && cell.ColumnIndex >= nDockedCols)
					{
						Cell dockCell = Cells[cell.RowIndex, nDockedCols - 1];
						if (dockCell.X + dockCell.Width > cell.X)
						{
							// Example: the docked band ends at x=120, the cell starts at 100 and
							// is 80 wide, so r starts at 99. Its width becomes 80-(120-99)=59 and
							// r.X becomes 120.
							r.Width -= dockCell.X + dockCell.Width - r.X;
							r.X = dockCell.X + dockCell.Width;
						}
					}
					else if (RowHeadersVisible)
					{
						Cell hdrCell = Cells[cell.RowIndex, -1];
						if (hdrCell.X + hdrCell.Width > cell.X)
						{
							r.Width -= hdrCell.X + hdrCell.Width - r.X;
							r.X = hdrCell.X + hdrCell.Width;
						}
					}
				}
				TextBox tb = this.EditingTextBox;
				SetControlBounds(tb, cell, r);
				if (tb.Visible == false)
				{
					tb.Show();
					if (cell.Data != null)
					{
						if (tb.Text == "")
						{
							tb.Text = Convert.ToString(cell.Data);
							tb.SelectAll();
						}
					}
					else
						tb.Text = "";
					tb.BeginInvoke(new FocusDelgate(tb.Focus));
				}
			}
			else if (cell.Column.CellEdit == CellEditType.TextBox)
				this.EditingTextBox.Hide();
		}
		#endregion	// DrawTextBox

		#region DrawControl
		/// <summary>
		/// Same placement as DrawTextBox for a Custom column's control, at the edited rather than
		/// the selected cell, with a rectangle one pixel larger in each direction.
		/// </summary>
		private void DrawControl(Control control)
		{
			if (control == null)
				return;

			Cell cell = Cells[m_nEditedRow, m_nEditedColumn];

			if (cell == null)
				return;

			int nDockedCols = DockedColumns;

			if (cell.ColumnIndex >= 0 && cell.RowIndex >= 0 && cell.Column.CellEdit == CellEditType.Custom)
			{
				Rectangle r;
				if (m_nEditedRow > m_colCells.LastVisibleRowIndex || (m_nEditedRow >= DockedRows && m_nEditedRow < m_colCells.FirstVisibleRowIndex) || (cell.Y < 0 && cell.X < 0))
					r = new Rectangle(0, -cell.Height - 10, cell.Width, cell.Height);
				else
				{
					r = new Rectangle(cell.X - 1, cell.Y - 1, cell.Width + 1, cell.Height + 1);
					if (nDockedCols > 0 && cell.ColumnIndex >= nDockedCols)
					{
						Cell dockCell = Cells[cell.RowIndex, nDockedCols - 1];
						if (dockCell.X + dockCell.Width > cell.X)
						{
							r.Width -= dockCell.X + dockCell.Width - r.X;
							r.X = dockCell.X + dockCell.Width;
						}
					}
					else if (RowHeadersVisible)
					{
						Cell hdrCell = Cells[cell.RowIndex, -1];
						if (hdrCell.X + hdrCell.Width > cell.X)
						{
							r.Width -= hdrCell.X + hdrCell.Width - r.X;
							r.X = hdrCell.X + hdrCell.Width;
						}
					}
				}

				SetControlBounds(control, cell, r);
				if (control.Visible == false)
				{
					control.Show();
					control.BeginInvoke(new FocusDelgate(control.Focus));
				}

			}
			else if (cell.Column.CellEdit == CellEditType.Custom && cell.Column.CellEditCustomControl != null)
			{
				cell.Column.CellEditCustomControl.Hide();
			}
		}
		#endregion	// DrawControl

		/// <summary>
		/// Reuses back-buffer pixels after a one-axis scroll by copying the unchanged part to its
		/// new place. It returns a step for CellCollection.Draw describing which display rows or
		/// columns still need drawing, or 0 when nothing could be reused. Off WinCE the buffer is
		/// first copied to a temporary buffer so the source and destination are separate images; on
		/// WinCE the copy is drawn from the buffer onto itself.
		/// </summary>
		private int FastScroll(int iScrollDifV, int iScrollDifH, int iPrevFirstVisibleRowIndex, int iPrevLastVisibleRowIndex)
		{
			if (m_colCells == null)
				return 0;

			Rectangle cr = CalculateClientRect();
			Renvaren.Drawing.BackBuffer buff = Renvaren.Drawing.BackBufferManager.GetBackBuffer("BackBuffer");
			Graphics grBF = buff.GetGraphics(this);
			Bitmap bfBF = buff.GetImage(this);

			Graphics grTE = null;
			Bitmap bfTE = null;

			if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				buff = Renvaren.Drawing.BackBufferManager.GetBackBuffer("TempBuffer");
				grTE = buff.GetGraphics(this);
				bfTE = buff.GetImage(this);
			}

			// Vertical scroll
			if (iScrollDifV != 0)
			{
				int nDockedRows = DockedRows;
				int nFirstVisibleRowIndex = m_colCells.FirstVisibleRowIndex;
				int nLastVisibleRowIndex = m_colCells.LastVisibleRowIndex;
				int nResult;
				int nDockedRowsHeight = 0;
				int nSpecialRowsCount = 0;

				// The previous range may extend past rows removed since, so it is clamped to the
				// last row.
				if (iPrevLastVisibleRowIndex >= Rows.Count)
					iPrevLastVisibleRowIndex = Rows.Count - 1;
				for (int i = iPrevFirstVisibleRowIndex; i <= iPrevLastVisibleRowIndex; i++)
				{
					if (Rows[i].Height > 0)
						nSpecialRowsCount++;
				}

				// Pixels can be reused only when more visible rows were on screen than rows
				// scrolled; otherwise 0 is returned, the same step the non-scrolled path passes to
				// Draw.
				if (nSpecialRowsCount > Math.Abs(iScrollDifV))
				{


					int nWidth = cr.Width;
					int nHeight = cr.Height;
					int nHeaderHeight = ColumnHeadersVisible ? ColumnHeaderHeight : 0;
					int nHScrollBarHeight = 0;

					// nDHeight is the fixed top band (header plus docked rows), which never moves
					// during vertical scrolling.
					int nDHeight = nHeaderHeight;
					int nDynamicDockedRowsHeight = 0;
					int nNextVisibleRow = ColumnHeadersVisible ? 1 : 0;
					for (int i = 0; i < nDockedRows; i++)
					{
						nDHeight += m_colCells.GetCell(nNextVisibleRow, 0).Height;
						nNextVisibleRow++;
					}

					if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
						grTE.DrawImage(bfBF, 0, 0);

					// Scrolling down: sum the heights of the rows that left the top, skipping
					// zero-height rows, then move the area below the fixed band up by that amount.
					if (iScrollDifV > 0)
					{
						nFirstVisibleRowIndex--;
						for (int i = 0; i < iScrollDifV; nFirstVisibleRowIndex--, i++)
						{
							while (Rows[nFirstVisibleRowIndex].Height <= 0)
								nFirstVisibleRowIndex--;
							nDynamicDockedRowsHeight += Rows[nFirstVisibleRowIndex].Height;
						}
						Rectangle destRect = new Rectangle(cr.X, cr.Y + nDHeight, nWidth, nHeight - nDHeight - nHScrollBarHeight - nDynamicDockedRowsHeight);
						Rectangle srcRect = new Rectangle(cr.X, cr.Y + nDHeight + nDynamicDockedRowsHeight, nWidth, destRect.Height);

						if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
							grBF.DrawImage(bfTE, destRect, srcRect, GraphicsUnit.Pixel);
						else
							grBF.DrawImage(bfBF, destRect, srcRect, GraphicsUnit.Pixel);
						// Display rows kept after the shift. Example: previous rows 10 to 29,
						// header shown, 2 docked, scrolled by 3: 19 + 1 + 2 - 3 = 19. Hidden rows
						// in the previous range are subtracted below.
						nResult = iPrevLastVisibleRowIndex - iPrevFirstVisibleRowIndex + (ColumnHeadersVisible ? 1 : 0) + nDockedRows - iScrollDifV;
					}
					else
					{
						// Scrolling up: sum the heights of the rows that entered above the
						// previous first row, then move the area down by that amount.
						int j = iPrevFirstVisibleRowIndex - 1;
						while (Rows[j].Height <= 0)
							j--;

						for (int i = 0; i < -iScrollDifV; i++)
						{
							nDynamicDockedRowsHeight += Rows[j].Height;
							j--;
							for (; (i < -iScrollDifV - 1 && Rows[j].Height <= 0); j--) ;
						}

						Rectangle destRect = new Rectangle(cr.X, cr.Y + nDHeight + nDynamicDockedRowsHeight, nWidth, nHeight - nDHeight - nHScrollBarHeight - nDynamicDockedRowsHeight);
						Rectangle srcRect = new Rectangle(cr.X, cr.Y + nDHeight, nWidth, destRect.Height);

						if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
							grBF.DrawImage(bfTE, destRect, srcRect, GraphicsUnit.Pixel);
						else
							grBF.DrawImage(bfBF, destRect, srcRect, GraphicsUnit.Pixel);

						// A negative step for upward scrolling. Example: -3 - 2 - 1 = -6 with 2
						// docked rows and a header.
						nResult = iScrollDifV - nDockedRows - (ColumnHeadersVisible ? 1 : 0);
					}


					for (int i = iPrevFirstVisibleRowIndex; i <= iPrevLastVisibleRowIndex; i++)
						if (Rows[i].Height <= 0)
							nResult--;

					return nResult;
				}
			}
			// Horizontal scroll
			else if (iScrollDifH != 0 && m_colCells.GetLength(0) > 0)
			{
				// Horizontal reuse is done only left to right, and only when the scroll is smaller
				// than the width right of the docked band.
				bool bRightToLeft = this.RightToLeft;
				int nDockedCols = DockedColumns;
				if (nDockedCols > this.Columns.Count)
					nDockedCols = this.Columns.Count;
				int nDockedColumnsWidth = this.Columns.m_ColumnDistances[nDockedCols];
				int nDynamicColumnsWidth = cr.Width - nDockedColumnsWidth;
				if (!bRightToLeft && nDynamicColumnsWidth > Math.Abs(iScrollDifH))
				{
					if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
						grTE.DrawImage(bfBF, 0, 0);

					int nVSHeaderW = ScrollVVisible && RightToLeftVScroll ? ScrollWidth - ScrollbarBorder : 0;
					int nX = cr.X + nVSHeaderW;
					if (iScrollDifH > 0)
					{
						Rectangle destRect = new Rectangle(nX + nDockedColumnsWidth, cr.Y, cr.Width - nDockedColumnsWidth - iScrollDifH, cr.Height);
						Rectangle srcRect = new Rectangle(nX + nDockedColumnsWidth + iScrollDifH, cr.Y, cr.Width - nDockedColumnsWidth - iScrollDifH, cr.Height);

						if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
							grBF.DrawImage(bfTE, destRect, srcRect, GraphicsUnit.Pixel);
						else
							grBF.DrawImage(bfBF, destRect, srcRect, GraphicsUnit.Pixel);

						// Returns the first display column whose right edge reaches into the strip
						// newly exposed on the right. It returns 0 when that column starts under
						// the docked band.
						int nXCompare = cr.X + cr.Width - iScrollDifH;
						int nColCount = m_colCells.m_Cells.GetLength(1);
						nDockedCols += RowHeadersVisible ? 1 : 0;
						for (int j = nDockedCols; j < nColCount; j++)
						{
							int nCellRightEdge = m_colCells.m_Cells[0, j].X + m_colCells.m_Cells[0, j].Width;
							if (nCellRightEdge > nXCompare)
							{
								if (nDockedCols > 0 && m_colCells.m_Cells[0, j].X < nX + nDockedColumnsWidth)
									return 0;
								return j;
							}
						}
					}
					else
					{
						Rectangle destRect = new Rectangle(nX + nDockedColumnsWidth - iScrollDifH, cr.Y, cr.Width - nDockedColumnsWidth, cr.Height);
						Rectangle srcRect = new Rectangle(nX + nDockedColumnsWidth, cr.Y, cr.Width - nDockedColumnsWidth, cr.Height);

						if (System.Environment.OSVersion.Platform != PlatformID.WinCE)
							grBF.DrawImage(bfTE, destRect, srcRect, GraphicsUnit.Pixel);
						else
							grBF.DrawImage(bfBF, destRect, srcRect, GraphicsUnit.Pixel);

						// kudy bude ist nova bunka po scrollbare
						int nXCompare = nX + nDockedColumnsWidth - iScrollDifH;

						int nColCount = m_colCells.m_Cells.GetLength(1);
						nDockedCols += RowHeadersVisible ? 1 : 0;
						for (int j = nDockedCols; j < nColCount; j++)
						{
							int nCellRightEdge = m_colCells.m_Cells[0, j].X + m_colCells.m_Cells[0, j].Width;
							if (nCellRightEdge > nXCompare)
							{
								return -(j + 1);
							}
						}
					}
				}
			}
			return 0;
		}

		#region RedrawBackBuffer

		/// <summary>
		/// Redraws the back buffer. It recounts the topmost row when needed, auto-sizes displayed
		/// rows, shifts or clears cached tooltip areas, validates, and then draws either with a
		/// FastScroll step or fully. Remaining repaints keep the state Scrolled for the next paint,
		/// and an active editor is placed last so it follows the new cell positions.
		/// </summary>
		private bool RedrawBackBuffer(Graphics gr)
		{
			int nFirstVisibleRowIndex = m_colCells.FirstVisibleRowIndex;
			int nLastVisibleRowIndex = m_colCells.LastVisibleRowIndex;

			int nScrollDifV = m_scrollDifV;
			int nScrollDifH = m_scrollDifH;

			if (m_bCountTopMostRowIndex)
				CountTopmostRowIndex2();
			if ((this.AutoSizeRowsMode & AutoSizeRowsMode.DisplayedCellsExceptHeaderRow) == AutoSizeRowsMode.DisplayedCellsExceptHeaderRow)
				AutoResizeRows();
			// The tooltip shift is estimated in pixels as scrolled rows times the topmost row's
			// height; with no topmost row the cache is cleared.
			if (TopmostRowIndexInternal < Rows.Count)
				ResetCache(nScrollDifV * Rows[TopmostRowIndexInternal].Height);
			else
				ResetCache(0);

			DrawState oldState = m_drawState;

			bool valid = Validate();

			if (m_doubleBuffered && oldState == DrawState.Scrolled)
			{
				// FastScroll handles one axis at a time; if both axes changed, both arguments are
				// 0 and it returns 0.
				int step = FastScroll(nScrollDifH == 0 ? nScrollDifV : 0, nScrollDifV == 0 ? nScrollDifH : 0, nFirstVisibleRowIndex, nLastVisibleRowIndex);
				
				m_colCells.Draw(gr, valid ? step : 0, nScrollDifH == 0,  oldState, m_rowsChanged);
			}
			else
				m_colCells.Draw(gr, 0, true, oldState, m_rowsChanged);

			m_rowsChanged.Clear();

			if (m_iRepaintsNeeded > 0)
			{
				m_iRepaintsNeeded--;
				m_drawState = DrawState.Scrolled;
			}
			else
				m_drawState = DrawState.Valid;

			if (m_bIsInEditMode)
			{
				Column c = Columns[m_nEditedColumn];
				if (c.CellEdit == CellEditType.TextBox)
					DrawTextBox();
				if (c.CellEdit == CellEditType.Custom)
					DrawControl(c.CellEditCustomControl);
			}
			return valid;
		}
		#endregion	// RedrawBackBuffer

		#endregion	// end of Draw region

		#endregion	// end of Methods region

		#region Optimalization

		#region CountTopmostRowIndex2
		/// <summary>
		/// Finds the first scrolled row below the docked rows. When some rows are hidden it steps
		/// through the visible rows ScrollVPos + DockedRows + 1 times from -1; otherwise it is
		/// simply ScrollVPos + DockedRows. Example: position 5 with 2 docked rows and no hidden
		/// rows gives 7. It stays -1 when there are no more visible rows than docked rows.
		/// </summary>
		private void CountTopmostRowIndex2()
		{
			int nDockedRows = DockedRows;
			TopmostRowIndexInternal = -1;
			int prevIndex = -1;
			int i = this.ScrollVPos + nDockedRows + 1;
			if (Rows.VisibleCount > nDockedRows)
			{
				if (Rows.VisibleCount < Rows.Count)
				{
					while (i > 0)
					{
						prevIndex = Rows.GetNextVisibleRowIndex(prevIndex, DelayLoad ? ExpectedRows : -1);
						--i;
					}
				}
				else
				{
					prevIndex = this.ScrollVPos + nDockedRows;
				}
				TopmostRowIndexInternal = prevIndex;
			}
			m_bCountTopMostRowIndex = false;
		}
		#endregion	// CountTopmostRowIndex2

		#region GetScrollableAreaHeight

		/// <summary>
		/// Client height left for scrolling rows after the header, a visible horizontal bar and the
		/// docked rows.
		/// </summary>
		private int GetScrollableAreaHeight()
		{
			int nClientHeight = CalculateClientRect().Height;
			if (ColumnHeadersVisible)
				nClientHeight -= ColumnHeaderHeight;
			if (ScrollHVisible)
				nClientHeight -= ScrollHeight - ScrollbarBorder;
			nClientHeight -= GetDockedRowsHeight();
			return nClientHeight;
		}
		#endregion	// GetScrollableAreaHeight

		#region RecalculateTopmostRowIndex

		/// <summary>
		/// Shifts the topmost row index by the change in docked rows, skipping zero-height rows.
		/// More docked rows move it down; it becomes -1 or the last row when it runs off the end.
		/// Fewer docked rows move it up, stopping at the first row after a docked one.
		/// </summary>
		private void RecalculateTopmostRowIndex(int nOldDockedRows, int nNewDockedRows)
		{
			if (nNewDockedRows >= Rows.VisibleCount)
			{
				TopmostRowIndexInternal = -1;
				return;
			}

			int nChange = Math.Abs(nNewDockedRows - nOldDockedRows);
			int k;
			if (nNewDockedRows > nOldDockedRows)
			{
				k = TopmostRowIndexInternal;
				for (; nChange > 0; nChange--)
				{
					k++;
					if (k == Rows.Count)
					{
						if (nNewDockedRows >= k)
						{
							TopmostRowIndexInternal = -1;
						}
						else
							TopmostRowIndexInternal = k - 1;
						return;
					}
					while (Rows[k].Height <= 0)
						k++;
				}
			}
			else
			{
				k = TopmostRowIndexInternal;
				if (k == -1)
					k = Rows.Count;
				if (Rows.IsDockedRow(k - 1))
					return;
				while (nChange > 0)
				{
					k--;
					while (Rows[k].Height <= 0)
						k--;
					if (Rows.IsDockedRow(k))
					{
						TopmostRowIndexInternal = Rows.GetNextVisibleRowIndex(k, -1);
						return;
					}
					nChange -= 1;
				}
			}
			TopmostRowIndexInternal = k;
		}
		#endregion	// RecalculateTopmostRowIndex

		#region SetChangeScroll

		/// <summary>
		/// Adds a scroll step to the pending differences and marks the state Scrolled, or Valid if
		/// they cancel out. While the state is Empty only the own-scroll counter and the topmost
		/// recount flag change, because a full rebuild follows anyway.
		/// </summary>
		private void SetChangeScroll(int difH, int difV)
		{
			m_nMyOwnScrollDifV += difV;
			m_bCountTopMostRowIndex = true;
			if (m_drawState == DrawState.Empty)
				return;
			m_scrollDifH += difH;
			m_scrollDifV += difV;

			if (m_scrollDifH == 0 && m_scrollDifV == 0)
				m_drawState = DrawState.Valid;
			else
				m_drawState = DrawState.Scrolled;
		}
		#endregion	// SetChangeScroll

		#region SetChangeLocal and SetChangeLocalRow

		/// <summary>
		/// Records that a cell's row must be redrawn; null marks all rows by clearing the set. A
		/// pending scroll is upgraded to a full rebuild, since partial redraws cannot be combined
		/// with FastScroll. In Change mode a CustomCell is customized first. When the data changed,
		/// the row height and the column and row auto-sizing are recomputed. Always invalidates.
		/// </summary>
		internal void SetChangeLocal(Cell cell, bool dataChanged)
		{
			if (m_drawState == DrawState.Empty)
				return;
			if (m_drawState == DrawState.Scrolled)
			{
				m_drawState = DrawState.Empty;
				return;
			}
			if (cell != null)
			{
				int rowIndex = cell.RowIndex;
				m_rowsChanged[rowIndex] = null;
			}
			else
				m_rowsChanged.Clear();

			if (m_customizeCellMode == CustomizeCellMode.Change)
			{
				if (cell != null && cell is CustomCell && cell.Column != null && cell.Column.CustomizeCells)
				{
					CustomizeCellEventArgs args = new CustomizeCellEventArgs();
					args.Cell = cell;
					OnCustomizeCell(args);
				}
			}
			m_drawState = DrawState.Changed;
			if (dataChanged && cell != null)
			{
				Row row = cell.Row;
				if (row == null)
					row = Rows[cell.RowIndex];
				if(row != null)
					row.OnRecalculateHeight();
				if(cell.Column != null)
					AutoResizeColumn(cell.ColumnIndex, cell.Column.AutoSizeColumnMode);
				if (row != null)
					AutoResizeRow(cell.RowIndex, row.AutoSizeRowMode);
			}
			Invalidate();
		}

		/// <summary>
		/// Marks every displayed cell of one row as changed when the row is on screen. When the
		/// data changed, the row height and all auto-sized columns and that row are recomputed.
		/// </summary>
		internal void SetChangeLocalRow(int index, bool dataChanged)
		{
			Row r = Rows[index];
			int rowindex = 0;
			if (m_colCells != null)
				rowindex = m_colCells.RowToDisplay(index);
			else
				rowindex = -1;
			int colcount = m_colCells.GetLength(1);
			if (rowindex >= 0)
			{
				for (int i = colcount - 1; i >= 0; i--)
					SetChangeLocal(m_colCells.GetCell(rowindex, i), false);
			}
			if (dataChanged)
			{
				if(r != null)
					r.OnRecalculateHeight();
				AutoResizeColumns();
				if (r != null)
					AutoResizeRow(index, r.AutoSizeRowMode);
			}
		}
		#endregion	// SetChangeLocal

		#region UpdateLayout

		/// <summary>
		/// Requests a full rebuild on the next paint. Outside design mode it first moves a visible
		/// or editing TextBox, hiding it when no valid cell is selected, and repositions the active
		/// column's custom editor.
		/// </summary>
		public void UpdateLayout()
		{
			if (this.Site == null || !this.Site.DesignMode)
			{
				if (this.EditingTextBox != null)
				{
					if (this.EditingTextBox.Visible || m_bIsInEditMode)
					{
						Cell cell = SelectedCell;
						if (cell != null && cell.RowIndex >= 0 && cell.ColumnIndex >= 0)
							SetControlBounds(EditingTextBox, cell, new Rectangle(cell.X, cell.Y, cell.Width, cell.Height));
						else
							EditingTextBox.Hide();
					}
				}
				if (Columns.Count > 0 && Rows.Count > 0)
				{
					Column c = Columns[m_activeColumnIndex];
					if (c.CellEditCustomControl != null && (c.CellEditCustomControl.Visible || m_bIsInEditMode))
						DrawControl(c.CellEditCustomControl);
				}
			}
			m_drawState = DrawState.Empty;
			Invalidate();
		}
		#endregion	// UpdateLayout

		#endregion	// end of Optimalization region


		#region Scroll Handling

		#region ScrollWidth, ScrollHeight

		/// <summary>
		/// Width of the vertical bar; a visible bar is repositioned at once. ScrollResize keeps
		/// this value in step when the bar resizes itself.
		/// </summary>
		public int ScrollWidth
		{
			get { return m_iScrollWidth; }
			set
			{
				if (m_iScrollWidth != value)
				{
					m_iScrollWidth = value;
					if (ScrollVVisible)
						ScrollVSetBounds();
				}
			}
		}

		public int ScrollHeight
		{
			get { return m_iScrollHeight; }
			set
			{
				if (m_iScrollHeight != value)
				{
					m_iScrollHeight = value;
					if (ScrollHVisible)
						ScrollHSetBounds();
				}
			}
		}
		#endregion	// ScrollWidth, ScrollHeight

		#region ScrollBars

		/// <summary>
		/// Sets which bars may appear. Visibility follows the flags at once, and both ranges are
		/// recomputed on the next layout.
		/// </summary>
		public ScrollBars ScrollBars
		{
			get { return m_scrollBars; }
			set
			{
				if (m_scrollBars != value)
				{
					m_scrollBars = value;
					ScrollHVisible = (m_scrollBars & ScrollBars.Horizontal) == ScrollBars.Horizontal;
					ScrollVVisible = (m_scrollBars & ScrollBars.Vertical) == ScrollBars.Vertical;
					m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;
					UpdateLayout();
				}
			}
		}
		#endregion	// ScrollBars

		#region ScrollVAlign, ScrollVFullPage, ScrollVLargeChange

		/// <summary>
		/// Which side the vertical bar sits on; see RightToLeftVScroll.
		/// </summary>
		public ScrollAlign ScrollVAlign
		{
			get { return m_scrollVAlign; }
			set
			{
				if (m_scrollVAlign != value)
				{
					m_scrollVAlign = value;
					m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Designer hooks: ShouldSerializeScrollVAlign writes the value only when it is not
		/// Default, and ResetScrollVAlign restores Default.
		/// </summary>
		protected virtual bool ShouldSerializeScrollVAlign()
		{
			return m_scrollVAlign != ScrollAlign.Default;
		}

		public virtual void ResetScrollVAlign()
		{
			ScrollVAlign = ScrollAlign.Default;
		}

		/// <summary>
		/// When on, ScrollVUpdate rounds the range up to whole pages.
		/// </summary>
		public bool ScrollVFullPage
		{
			get { return m_scrollVFullPage; }
			set
			{
				if (m_scrollVFullPage != value)
				{
					m_scrollVFullPage = value;
					m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;
					UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Rows moved per page; 0 lets ScrollVUpdate use the number of displayed scrolling rows.
		/// </summary>
		public int ScrollVLargeChange
		{
			get { return m_scrollVLargeChange; }
			set
			{
				if (m_scrollVLargeChange != value)
				{
					m_scrollVLargeChange = value;
					m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;
					UpdateLayout();
				}
			}
		}
		#endregion	// ScrollVAlign, ScrollVFullPage, ScrollVLargeChange

		#region OnColumnsChanged

		/// <summary>
		/// Keeps the active column on the same column after an insert or remove at or before it.
		/// Example: active 3, insert at 3 gives 4; remove at 1 gives 2; removing the last column
		/// leaves -1. Then it relays out and re-applies column and row auto-sizing. During
		/// BeginInit only the row recalculation flag runs.
		/// </summary>
		protected internal virtual void OnColumnsChanged(ColumnsChangedEventArgs e)
		{
			RecalculateAutoRows();
			if (IsInit)
				return;
			if (e.Type != ChangeType.Change && e.Index <= m_activeColumnIndex)
			{
				if (e.Type == ChangeType.Insert)
					m_activeColumnIndex++;
				else
				{
					if (e.Index < m_activeColumnIndex)
						m_activeColumnIndex--;
					if (m_activeColumnIndex >= m_colColumns.Count)
						m_activeColumnIndex = -1;
					ScrollHUpdate(ScrollHPos);
				}
			}
			UpdateLayout();
			m_bHScrollBarNeedsUpdating = true;
			UpdateAutoColumns();
			AutoResizeColumns();
			AutoResizeRows();
		}
		#endregion	// OnColumnsChanged

		#region OnRowsChanged

		/// <summary>
		/// Keeps the active and edited rows on the same rows after changes at or before them. An
		/// insert shifts them down and a removal shifts them up; an index past the end or an index
		/// of -1 clears them. Clear hides any editor and resets all four indices. Other changes
		/// after them need no index update. Finally the vertical range and layout are refreshed.
		/// </summary>
		internal void OnRowsChanged(int index, ChangeType change)
		{
			if (IsInit)
				return;
			if (change != ChangeType.Change && index <= m_activeRowIndex)
			{
				if (change == ChangeType.Insert)
				{
					if (index <= m_activeRowIndex)
						m_activeRowIndex++;
					if (m_activeRowIndex >= m_colRows.Count || index == -1)
						m_activeRowIndex = -1;
					if (index <= m_nEditedRow)
						m_nEditedRow++;
					if (m_nEditedRow >= m_colRows.Count || index == -1)
					{
						m_nEditedRow = m_nEditedColumn = -1;
						m_bIsInEditMode = false;
					}
				}
				else if (change == ChangeType.Clear)
				{
					if (this.EditingTextBox != null)
					{
						if (this.EditingTextBox.Visible || m_bIsInEditMode)
							EditingTextBox.Hide();
					}
					if (Columns.Count > 0)
					{
						Column c = Columns[m_activeColumnIndex];
						if (c.CellEditCustomControl != null && (c.CellEditCustomControl.Visible || m_bIsInEditMode))
							c.CellEditCustomControl.Hide();
					}
					m_bIsInEditMode = false;
					m_activeColumnIndex = m_activeRowIndex = m_nEditedColumn = m_nEditedRow = -1;
				}
				else
				{
					if (index < m_activeRowIndex)
						m_activeRowIndex--;
					if (m_activeRowIndex >= m_colRows.Count || index == -1)
						m_activeRowIndex = -1;
					if (index < m_nEditedRow)
						m_nEditedRow--;
					if (m_nEditedRow >= m_colRows.Count || index == -1)
					{
						m_nEditedRow = m_nEditedColumn = -1;
						m_bIsInEditMode = false;
					}
				}
			}
			ScrollVUpdate(ScrollVPos);
			UpdateLayout();
		}
		#endregion	// OnRowsChanged

		#region ScrollHVisible, ScrollVVisible, ScrollbarBorder

		/// <summary>
		/// Reports false whenever no wrapper exists, whatever the stored flag says. The setter
		/// updates both the wrapper and the flag.
		/// </summary>
		public bool ScrollHVisible
		{
			get
			{
				if (m_hScrollBar == null)
					return false;
				return m_hScrollVisible;
			}
			protected set
			{
				if (m_hScrollBar != null)
					m_hScrollBar.Visible = value;
				m_hScrollVisible = value;
			}
		}

		public bool ScrollVVisible
		{
			get
			{
				if (m_vScrollBar == null)
					return false;
				return m_vScrollVisible;
			}
			protected set
			{
				if (m_vScrollBar != null)
					m_vScrollBar.Visible = value;
				m_vScrollVisible = value;
			}
		}

		/// <summary>
		/// Overlap in pixels between a scrollbar and the border: 0 without a border, otherwise the
		/// integer part of DPIx/96. Example: 1 at 96 and 120 dpi, 2 at 192 dpi.
		/// </summary>
		internal int ScrollbarBorder
		{
			get { return (int)(BorderStyle == BorderStyle.None ? 0f : _DPIx / 96f); }
		}
		#endregion	// ScrollHVisible, ScrollVVisible, ScrollbarBorder

		#region ScrollVSetBounds, ScrollHSetBounds

		/// <summary>
		/// Spans the full client width plus one border width on each side and sits on the bottom
		/// edge.
		/// </summary>
		private void ScrollHSetBounds()
		{
			int borderWidth = ScrollbarBorder;
			Rectangle cr = CalculateClientRect();
			m_hScrollBar.Bounds = new Rectangle(cr.X - borderWidth, cr.Bottom - m_iScrollHeight + borderWidth, cr.Width + 2 * borderWidth, m_iScrollHeight);
		}

		/// <summary>
		/// Placed on the left or right edge according to RightToLeftVScroll, spanning the client
		/// height plus the borders, and shortened by the horizontal bar when that is visible.
		/// </summary>
		private void ScrollVSetBounds()
		{
			int borderWidth = ScrollbarBorder;
			Rectangle cr = CalculateClientRect();
			int height = cr.Height + 2 * borderWidth;
			if (m_hScrollBar != null && ScrollHVisible)
				height -= m_iScrollHeight;

			if (m_vScrollBar != null)
				m_vScrollBar.Bounds = new Rectangle(RightToLeftVScroll ? cr.X - borderWidth : cr.Right - m_iScrollWidth + borderWidth, cr.Y - borderWidth, m_iScrollWidth, height);
		}
		#endregion	// ScrollVSetBounds, ScrollHSetBounds

		#region GetLastVisibleRowsCount

		/// <summary>
		/// Counts visible rows from the bottom of the list that fit in the scrollable height,
		/// including the row that overflows, and then subtracts 2 with a floor of 0. ScrollVUpdate
		/// subtracts this from the maximum so the last rows can be scrolled into view, and
		/// AdjustVScrollBarAfterResize compares it before and after a resize.
		/// </summary>
		private int GetLastVisibleRowsCount()
		{
			int clientHeight = CalculateClientRect().Height;
			int nVisibleRowsCount = 0;
			int key;
			int rowHeight;
			int docks = DockedRows;
			if (ColumnHeadersVisible)
				clientHeight -= ColumnHeaderHeight;
			if (ScrollHVisible)
				clientHeight -= ScrollHeight - ScrollbarBorder;
			if (docks > 0)
				clientHeight -= GetDockedRowsHeight();
			if (clientHeight < 0)
				return 0;
			key = Rows.Count;
			rowHeight = 0;
			while (0 <= clientHeight && key > -1)
			{
				key--;
				rowHeight = Rows[key].Height;
				if (rowHeight > 0)
				{
					nVisibleRowsCount += 1;
					clientHeight -= rowHeight;
				}
			}
			nVisibleRowsCount -= 2;
			if (nVisibleRowsCount < 0)
				nVisibleRowsCount = 0;
			return nVisibleRowsCount;
		}
		#endregion	// GetLastVisibleRowsCount

		#region ScrollVUpdate, ShowScrollV

		/// <summary>
		/// Sets the vertical range from the row count (or ExpectedRows during delay loading) minus
		/// the docked rows and the rows that fit at the bottom. A range of 0 or less hides the bar
		/// and resets the position. Otherwise the value is clamped, a scroll is reported, and the
		/// bar is shown. Example: 100 rows, 2 docked, 10 fitting: scrollMax 87; with a page of 20
		/// the maximum is 106, or 119 with full pages.
		/// </summary>
		private void ScrollVUpdate(int value)
		{
			if (IsInit || m_vScrollBar == null)
				return;

			int maxBottom = (DelayLoad && ExpectedRows > -1) ? ExpectedRows : m_colRows.VisibleCount;
			int scrollMax = maxBottom - m_cDockedRows - 1 - GetLastVisibleRowsCount();
			int largeChange = m_scrollVLargeChange > 0 ? m_scrollVLargeChange : m_colCells.GetLength(0) - (ColumnHeadersVisible ? 1 : 0) - DockedRows - 1;
			if (largeChange < 1)
				largeChange = 1;

			m_vScrollBar.Minimum = 0;
			m_vScrollBar.LargeChange = largeChange;
			if (scrollMax <= 0)
			{
				ScrollVVisible = false;
				ScrollVPos = 0;
				m_bHScrollBarNeedsUpdating = true;
				m_vScrollBar.LargeChange = 0;
				m_vScrollBar.Maximum = 0;
				return;
			}

			// Windows Forms scrollbars reach Maximum - LargeChange + 1 at most, so adding
			// LargeChange - 1 makes scrollMax the last reachable value.
			int scrollMaximum = scrollMax + largeChange - 1;

			if (scrollMaximum <= 0)
				scrollMaximum = 0;
			else if (m_scrollVFullPage && ((scrollMaximum + 1) % largeChange != 0))
				scrollMaximum += largeChange - (scrollMaximum + 1) % largeChange;

			m_vScrollBar.Maximum = scrollMaximum;

			if (value > scrollMax)
				value = scrollMax;
			if (value < 0)
				value = 0;

			m_vScrollBar.Value = value;
			m_drawState = DrawState.Scrolled;

			ScrollHandler(m_vScrollBar, EventArgs.Empty);
			ShowScrollV(true);
			m_bVScrollBarNeedsUpdating = false;
		}

		/// <summary>
		/// Hides the bar and resets its position, or creates it on first need around either a
		/// standard VScrollBar or the control set through VScrollBar. A bar is shown only when
		/// ScrollBars includes Vertical. Showing or hiding it changes the width left for columns,
		/// so the horizontal range is marked for recalculation.
		/// </summary>
		private void ShowScrollV(bool bShow)
		{
			bool bVScrollEnable = ((m_scrollBars & ScrollBars.Vertical) == ScrollBars.Vertical);

			if (!bShow && ScrollVVisible)
			{
				ScrollVVisible = false;
				ScrollVPos = 0;
				if (m_hScrollBar != null && ScrollHVisible)
					m_bHScrollBarNeedsUpdating = true;
				return;
			}
			else if (bShow && !ScrollVVisible)
			{
				if (m_vScrollBar == null)
				{
					if(m_vScrollBarRenvaren == null)
						m_vScrollBar = new ScrollbarWrapper(new VScrollBar(), ScrollOrientation.VerticalScroll);
					else
						m_vScrollBar = new ScrollbarWrapper(m_vScrollBarRenvaren, ScrollOrientation.VerticalScroll);
					m_vScrollBar.TabStop = false;
					m_vScrollBar.Dock = DockStyle.None;
					ScrollVSetBounds();
					m_vScrollBar.SmallChange = 1;
					m_bVScrollBarNeedsUpdating = true;
					m_vScrollBar.Attach(this);

					m_vScrollBar.ValueChanged += new EventHandler(ScrollHandler);
					m_vScrollBar.Resize += new EventHandler(ScrollResize);
					m_vScrollBar.VisibleChanged += new ScrollVisibleEventHandler(ScrollVisible);
					m_vScrollBar.BringToFront();
				}
				else
				{
					ScrollVSetBounds();
				}
				ScrollVVisible = bVScrollEnable;
				if (bVScrollEnable)
				{
					m_bVScrollBarNeedsUpdating = true;
					if (m_hScrollBar != null)
						m_bHScrollBarNeedsUpdating = true;
				}
			}
		}
		#endregion	// ScrollVUpdate

		#region OnScrollVertical

		private int m_scrollLastV;
		private int m_nMyOwnScrollDifV = 0;

		/// <summary>
		/// Reports the vertical step since the last value to SetChangeScroll and flags the top or
		/// bottom edge. Example: going from 5 to 8 records +3.
		/// </summary>
		private void OnScrollVertical(ScrollEventArgs e)
		{
			int curValue = m_vScrollBar.Value;
			e.Type |= ScrollType.Vertical;
			if (curValue <= 0)
				e.Edge |= ScrollEdge.Top;
			else if (curValue > m_vScrollBar.Maximum - m_vScrollBar.LargeChange)
				e.Edge |= ScrollEdge.Bottom;

			SetChangeScroll(0, curValue - m_scrollLastV);
			m_scrollLastV = curValue;
		}
		#endregion	// OnScrollVertical

		#region OnScrollHorizontal

		/// <summary>
		/// Same as the vertical case for the horizontal bar, in pixels.
		/// </summary>
		private void OnScrollHorizontal(ScrollEventArgs e)
		{
			int curValue = m_hScrollBar.Value;
			e.Type |= ScrollType.Horizontal;
			if (curValue <= 0)
				e.Edge |= ScrollEdge.Left;
			else if (curValue > m_hScrollBar.Maximum - m_hScrollBar.LargeChange)
				e.Edge |= ScrollEdge.Right;

			SetChangeScroll(curValue - s_scrollLastH, 0);
			s_scrollLastH = curValue;
		}
		#endregion	// OnScrollHorizontal

		#region ScrollVPos

		/// <summary>
		/// Vertical position in visible rows below the docked rows; it reads 0 and ignores writes
		/// when there is no bar. Value changes reach ScrollHandler through the ValueChanged
		/// subscription.
		/// </summary>
		public int ScrollVPos
		{
			get
			{
				if (m_vScrollBar != null)
					return m_vScrollBar.Value;
				else
					return 0;
			}

			set
			{
				if (m_vScrollBar != null)
					m_vScrollBar.Value = value;
			}
		}
		#endregion	// ScrollVPos

		#region TopmostRowIndex

		private int m_nTopmostRowIndex = -1;

		/// <summary>
		/// Sets the first scrolled row by index. The index is clamped to the last one that can be
		/// at the top with the current free height, then converted to a scroll position (visible
		/// rows before it minus docked rows).
		/// </summary>
		public int TopmostRowIndex
		{
			get { return m_nTopmostRowIndex; }

			set
			{
				if (m_nTopmostRowIndex != value)
				{
					if (m_colRows != null)
					{
						int nClientHeight = CalculateClientRect().Height; ;
						if (ColumnHeadersVisible)
							nClientHeight -= ColumnHeaderHeight;
						if (this.DockedRows > 0)
							nClientHeight -= GetDockedRowsHeight();
						if (ScrollHVisible)
							nClientHeight -= ScrollHeight - ScrollbarBorder;
						int nLastRowIndex = m_colRows.GetLastAvailableVisibleRowIndex(nClientHeight);
						if (value > nLastRowIndex)
							value = nLastRowIndex;
					}
					m_nTopmostRowIndex = value;
					int vPos = Rows.GetVisibleRowsUpTo(m_nTopmostRowIndex) - DockedRows;
					ScrollVPos = vPos;
				}
			}
		}
		#endregion	// TopmostRowIndex

		#region TouchScrolling
		/// <summary>
		/// Touch state: DiffX and DiffY total the movement since the press; the AutoScroll pair
		/// holds the momentum gathered since the last pause; Time0 and Time1 mark the start of the
		/// stroke and the last move.
		/// </summary>
		private bool m_bTouchScrolling;
		private bool m_bEnableTouchScrolling;
		private int m_TouchScrollDiffX, m_TouchScrollDiffY;
		private int m_TouchAutoScrollDiffX, m_TouchAutoScrollDiffY;
		private UInt32 m_TouchTime0, m_TouchTime1;
		private bool m_TouchScrollVertical;
		private int m_touchSensitivity;
		private TouchScrollDirection m_touchScrollDirection;

		/// <summary>
		/// When enabled, <see cref="Renvaren.Controls.SmartGrid.SmartGrid">SmartGrid</see> will automatically detect touch screen scroll gestures and covert them to grid scrolling.
		/// </summary>
		public bool TouchScrolling
		{
			get { return m_bEnableTouchScrolling; }
			set { m_bEnableTouchScrolling = value; }
		}
		/// <summary>
		/// The minimum move distance in pixels that will be recognized as scroll gesture.
		/// </summary>
		public int TouchSensitivity
		{
			get { return m_touchSensitivity; }
			set { m_touchSensitivity = value; }
		}

		/// <summary>
		/// The <see cref="Renvaren.Controls.SmartGrid.TouchScrollDirection">TouchScrollDirection</see> enumeration determines, which
		/// scroll direction will be traslated from the touch screen.
		/// </summary>
		/// <remarks>
		/// Use the <c>TouchScrollDirection</c> to change the relationship between scrolling motion on the screen and
		/// scrolling direction (e.g. finger up — scroll up or down etc.). <see cref="Renvaren.Controls.SmartGrid.TouchScrollDirection">TouchScrollDirection</see> enumeration defines two possible scrolling modes.</remarks>
		public TouchScrollDirection TouchScrollDirection
		{
			get { return m_touchScrollDirection; }
			set { m_touchScrollDirection = value; }
		}

		/// <summary>
		/// Indicates whether to serialize the <see cref="Renvaren.Controls.SmartGrid.SmartGrid.TouchScrollDirection">TouchScrollDirection</see> property.
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeTouchScrollDirection()
		{
			return m_touchScrollDirection != TouchScrollDirection.Inverse;
		}
		#endregion	// TouchScrolling

		#region VScrollBar

		private Control m_vScrollBarRenvaren;

		/// <summary>
		/// Replaces the scrollbar control used for vertical scrolling. The old wrapper is detached
		/// and unsubscribed, and a new one is built around the given control, or a standard
		/// VScrollBar when null.
		/// </summary>
		public Control VScrollBar
		{
			get { return m_vScrollBarRenvaren; }

			set
			{
				if (m_vScrollBarRenvaren != value)
				{
					ScrollVPos = 0;
					m_vScrollBarRenvaren = value;
					if (m_vScrollBar != null)
					{
						m_vScrollBar.Detach();
						m_vScrollBar.ValueChanged -= new EventHandler(ScrollHandler);
						m_vScrollBar.Resize -= new EventHandler(ScrollResize);
						m_vScrollBar.VisibleChanged -= new ScrollVisibleEventHandler(ScrollVisible);
					}
					m_vScrollBar = null;
					m_bVScrollBarNeedsUpdating = true;
					ShowScrollV(true);
					UpdateLayout();
				}
			}
		}
		#endregion	// VScrollBar

		#region ScrollHPos

		private int m_lastHMaximum;
		/// <summary>
		/// Horizontal offset in pixels. Under RightToLeft the bar's value runs in reverse: logical
		/// = Maximum - LargeChange + 1 - Value. Example: Maximum 199 and LargeChange 50 map value 0
		/// to 150 and 150 to 0.
		/// </summary>
		public int ScrollHPos
		{
			get
			{
				if (m_hScrollBar != null)
				{
					if (RightToLeft)
						return m_hScrollBar.Maximum - m_hScrollBar.LargeChange + 1 - m_hScrollBar.Value; 
					return m_hScrollBar.Value;
				}
				return 0;
			}

			set
			{
				if (m_hScrollBar != null)
				{
					if (RightToLeft)
					{
						int nval = m_hScrollBar.Maximum - m_hScrollBar.LargeChange + 1 - value;
						// A logical offset past the reversed range while the bar already sits at 0
						// calls the scroll handler directly and forces Scrolled before the value
						// is clamped to 0.
						if (nval < 0 && m_hScrollBar.Value == 0)
						{
							ScrollHandler(m_hScrollBar, EventArgs.Empty);
							m_drawState = DrawState.Scrolled;
						}
						m_hScrollBar.Value = nval < 0 ? 0 : nval;
					}
					else
					{
						m_hScrollBar.Value = value;
					}
				}
			}
		}
		#endregion	// ScrollHPos

		#region ShowScrollH, ScrollHUpdate, ScrollHSetBounds

		/// <summary>
		/// Sets the horizontal range from the total column width, the docked band, a visible
		/// vertical bar and FreeSpaceWidth. Example: width 300, client 298, columns 500, no docked
		/// band, 12-pixel bar: page 278, maximum 491, and the last reachable value is 214, which is
		/// 500 + 12 - 298. When the maximum shrinks, the value moves back by the same amount.
		/// </summary>
		private void ScrollHUpdate(int value)
		{
			if (IsInit || m_hScrollBar == null) return;

			int nWidthAllColumns = Columns.m_ColumnDistances[Columns.Count];

			int nFixedColumnsWidth = 0;
			if (Columns.m_ColumnDistances.Length > DockedColumns)
				nFixedColumnsWidth = Columns.m_ColumnDistances[DockedColumns];

			int nScrollWidthVertical = ScrollVVisible ? ScrollWidth - ScrollbarBorder : 0;

			int largeChange = base.Width - nFixedColumnsWidth - nScrollWidthVertical - 10;
			if (largeChange < 1)
				largeChange = 1;

			m_hScrollBar.Minimum = 0;
			int nMaxPos = nWidthAllColumns + largeChange + nScrollWidthVertical + m_cxFreeSpaceWidth - CalculateClientRect().Width - 1;
			if (nMaxPos < 0)
				nMaxPos = 0;

			int nDiff = nMaxPos - m_lastHMaximum;
			if (nDiff < 0)
				value += nDiff;

			m_hScrollBar.Maximum = nMaxPos;
			m_lastHMaximum = nMaxPos;
			m_hScrollBar.LargeChange = largeChange;

			if (value > m_hScrollBar.Maximum)
				value = m_hScrollBar.Maximum;
			if (value < m_hScrollBar.Minimum)
				value = m_hScrollBar.Minimum;

			ScrollHPos = value;
			// Records the applied value so the next OnScrollHorizontal reports only the user's
			// step.
			s_scrollLastH =	m_hScrollBar.Value;

			m_bHScrollBarNeedsUpdating = false;
			ScrollVSetBounds();
		}

		/// <summary>
		/// Hides or lazily creates the horizontal bar, as ShowScrollV does. The vertical bar is
		/// brought to the front and refit, because its height depends on the horizontal one.
		/// </summary>
		private void ShowScrollH(bool bShow)
		{
			bool bHScrollEnable = ((m_scrollBars & ScrollBars.Horizontal) == ScrollBars.Horizontal);
			if (!bShow && ScrollHVisible)
			{
				ScrollHVisible = false;
				if (ScrollVVisible)
					ScrollVSetBounds();
				return;
			}
			// Horizontal
			else if (bShow && !ScrollHVisible)
			{
				if (m_hScrollBar == null)
				{
					if (m_hScrollBarRenvaren == null)
						m_hScrollBar = new ScrollbarWrapper(new HScrollBar(), ScrollOrientation.HorizontalScroll);
					else
						m_hScrollBar = new ScrollbarWrapper(m_hScrollBarRenvaren, ScrollOrientation.HorizontalScroll);
					m_hScrollBar.TabStop = false;
					m_hScrollBar.Dock = DockStyle.None;
					ScrollHSetBounds();
					m_hScrollBar.SmallChange = s_nScrollHSmallChange;
					ScrollHUpdate(0);
					m_hScrollBar.Attach(this);

					m_hScrollBar.ValueChanged += new EventHandler(ScrollHandler);
					m_hScrollBar.Resize += new EventHandler(ScrollResize);
					m_hScrollBar.VisibleChanged += new ScrollVisibleEventHandler(ScrollVisible);
					m_hScrollBar.BringToFront();
					if (m_vScrollBar != null)
						m_vScrollBar.BringToFront();
				}
				else
				{
					ScrollHSetBounds();
					if (bHScrollEnable)
						m_bVScrollBarNeedsUpdating = true;
				}
				ScrollHVisible = bHScrollEnable;
				if (ScrollVVisible)
					ScrollVSetBounds();
			}
		}
		#endregion	// ShowScrollH, ScrollHUpdate, ScrollHSetBounds

		#region HScrollBar

		private Control m_hScrollBarRenvaren;

		/// <summary>
		/// Replaces the horizontal scrollbar control in the same way as VScrollBar.
		/// </summary>
		public Control HScrollBar
		{
			get { return m_hScrollBarRenvaren; }

			set
			{
				if (m_hScrollBarRenvaren != value)
				{
					ScrollHPos = 0;
					m_hScrollBarRenvaren = value;
					if (m_hScrollBar != null)
					{
						m_hScrollBar.Detach();
						m_hScrollBar.ValueChanged -= new EventHandler(ScrollHandler);
						m_hScrollBar.Resize -= new EventHandler(ScrollResize);
						m_hScrollBar.VisibleChanged -= new ScrollVisibleEventHandler(ScrollVisible);
					}
					m_hScrollBar = null;
					m_bHScrollBarNeedsUpdating = true;
					ShowScrollH(true);
					UpdateLayout();
				}
			}
		}
		#endregion	// HScrollBar

		#endregion	// end of Scroll Handling region

		#region DataSource

		// Private bindings section

		private DrawState m_drawState;
		private ScrollBars m_scrollBars;

		private ScrollbarWrapper m_hScrollBar;
		private ScrollbarWrapper m_vScrollBar;

		private bool m_vScrollVisible;
		private bool m_hScrollVisible;

		private bool m_scrollVFullPage;

		private ScrollAlign m_scrollVAlign;

		private int m_scrollVLargeChange;

		private object m_dataSource;
		private CurrencyManager m_listManager;
		private Mapping m_mapLast;

		/// <summary>
		/// Scroll differences since the last Validate, in rows (V) and pixels (H); SetChangeScroll
		/// adds to them.
		/// </summary>
		private int m_scrollDifV;
		private int m_scrollDifH;

		private int m_iScrollWidth;
		private int m_iScrollHeight;

		private ScrollMode m_scrollMode;

		/// <summary>
		/// Binding a new source resets the delay-load counter and rebuilds rows (and columns, with
		/// AutoColumns) through BindTo.
		/// </summary>
		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				m_nRowsLoaded = 0;
				BindTo(value);
			}
		}

		/// <summary>
		/// Indicates whether to serialize the <see cref="Renvaren.Controls.SmartGrid.SmartGrid.DataSource">DataSource</see> property.
		/// </summary>
		/// <returns></returns>
		protected virtual bool ShouldSerializeDataSource()
		{
			return m_dataSource != null;
		}

		#region RemoveActiveHandlers, SetActiveHandlers, BindTo

		/// <summary>
		/// Detaches from the bound list's ListChanged (IBindingList only) and CurrentChanged.
		/// SetActiveHandlers attaches the same pair.
		/// </summary>
		private void RemoveActiveHandlers()
		{
			if (m_listManager != null)
			{
				if (m_listManager.List is IBindingList)
					((IBindingList)m_listManager.List).ListChanged -= new ListChangedEventHandler(this.OnListChanged);
				m_listManager.CurrentChanged -= new EventHandler(OnListCurrentChanged);
			}
		}

		private void SetActiveHandlers()
		{
			if (m_listManager != null)
			{
				if (m_listManager.List is IBindingList)
					((IBindingList)m_listManager.List).ListChanged += new ListChangedEventHandler(this.OnListChanged);
				m_listManager.CurrentChanged += new EventHandler(OnListCurrentChanged);
			}
		}

		/// <summary>
		/// Binds to an IList or IListSource through the BindingContext's CurrencyManager, reloads
		/// all rows, and subscribes to list changes; other types throw. Null unbinds and clears the
		/// rows. Without a BindingContext the source is only stored, and OnBindingContextChanged
		/// binds it later. All of this runs inside BeginInit/EndInit, and AutoColumns rebuilds
		/// columns from the item properties.
		/// </summary>
		private void BindTo(object dataSource)
		{
			try
			{
				OnRowsChanged(-1, ChangeType.Clear);
				BeginInit();
				if (AutoColumns)
				{
					ActivateCell(-1, -1);
					m_colColumns.Clear();
				}

				if (this.BindingContext != null)
				{
					if (dataSource == null)
					{
						RemoveActiveHandlers();
						m_listManager = null;
						m_dataSource = null;
						ReloadDataSource();
						return;
					}
					else
					{
						if (!(dataSource is IList) && !(dataSource is IListSource))
						{
							throw new ArgumentException("Not an IList or IListSource");
						}
						// Old handlers are removed before m_listManager is replaced, so the
						// previous list stops notifying this grid.
						RemoveActiveHandlers();
						m_dataSource = dataSource;

						m_listManager = (CurrencyManager)BindingContext[dataSource, null];

						m_listManager.Refresh();
						ReloadDataSource();
						SetActiveHandlers();

						int listSize = ((ICollection)BindingContext).Count;
					}
				}
				else
				{
					m_dataSource = dataSource;
				}

				if (AutoColumns)
				{
					PropertyDescriptorCollection itemProps = m_listManager.GetItemProperties();
					for (int i = 0; i < itemProps.Count; i++)
					{
						PropertyDescriptor prop = itemProps[i];
						string strCaption = prop.DisplayName;
						int nDefaultWidth = DefaultColumnWidth;
						if (AutoColumnWidth)
						{
							SizeF boundingSize = new SizeF(60, 8);
							using (Graphics gr = CreateGraphics())
							{
								boundingSize = gr.MeasureString(strCaption, HeaderFont);
							}
							// Column width is the measured header caption plus 8 pixels.
							nDefaultWidth = (int)boundingSize.Width + 8;
						}
						m_colColumns.Add(new Column(nDefaultWidth, itemProps[i].DisplayName, itemProps[i].Name));
					}
				}
			}
			finally
			{
				EndInit();
			}
		}
		#endregion	// RemoveActiveHandlers, SetActiveHandlers, BindTo

		//
		// Private section
		//

		#region ReloadDataSource

		bool m_bCountTopMostRowIndex = true;

		/// <summary>
		/// Rebuilds the rows from the bound list, either all at once or, with DelayLoad, only the
		/// first batch, and restores the previous topmost row. m_resetVScrollBar is off only during
		/// the Clear.
		/// </summary>
		private void ReloadDataSource()
		{
			int oldTopRowIndex = this.TopmostRowIndex;
			m_colRows.m_resetVScrollBar = false;
			m_colRows.Clear();
			m_colRows.m_resetVScrollBar = true;

			if (m_listManager != null)
			{
				m_mapLast = new Mapping(m_listManager.GetItemProperties());

				if (!DelayLoad)
				{
					for (int i = 0; i < m_listManager.List.Count; i++)
					{
						Row r = new Row(this.RowHeight, this.m_listManager, this.m_colRows, m_mapLast);
						m_colRows.Add(r);
					}
				}
				else
				{
					m_nRowsLoaded = 0;
					DoDelayLoad(oldTopRowIndex);
				}
			}
			TopmostRowIndex = oldTopRowIndex;
		}
		#endregion	// ReloadDataSource

		#region AddRow / DeleteRow/ onListchanged / Begin and EndInit

		/// <summary>
		/// Adds a row for an item added to the list only when the grid has fewer rows than the
		/// list; otherwise it is handled as a generic change. Without a list it reloads everything.
		/// </summary>
		private void AddRow(int index)
		{
			if (m_listManager != null && m_colRows != null)
			{
				if (m_colRows.Count < m_listManager.Count)
				{
					m_colRows.Reset();
					Row row = new Row(this.RowHeight, m_listManager, m_colRows, m_mapLast);
					m_colRows.Add(row);
					if (this.DataSource != null && this.DelayLoad)
						m_nRowsLoaded++;
				}
				else
					OnRowsChanged(index, ChangeType.Other);
			}
			else
				this.ReloadDataSource();
		}

		/// <summary>
		/// Removes the row only when the grid has more rows than the list; otherwise it is handled
		/// as a generic change.
		/// </summary>
		private void DeleteRow(int index)
		{
			if (m_listManager != null && m_colRows != null)
			{
				if (m_colRows.Count > m_listManager.Count)
				{
					m_colRows.Reset();
					m_colRows.RemoveAt(index);
				}
				else
					OnRowsChanged(index, ChangeType.Other);
			}
		}

		/// <summary>
		/// Maps list notifications to grid updates: Reset reloads inside BeginInit/EndInit, added
		/// and deleted items add or remove rows, a moved item swaps the two rows, a changed item
		/// redraws its row, and schema changes rebind the source.
		/// </summary>
		internal void OnListChanged(object sender, ListChangedEventArgs args)
		{
			switch (args.ListChangedType)
			{
				case ListChangedType.Reset:
					{
						try
						{
							this.BeginInit();
							ReloadDataSource();
						}
						finally
						{
							this.EndInit();
						}
					}
					break;
				case ListChangedType.ItemAdded:
					AddRow(args.NewIndex);
					break;
				case ListChangedType.ItemDeleted:
					DeleteRow(args.NewIndex);
					break;
				case ListChangedType.ItemMoved:
					{
						Row doc = m_colRows[args.NewIndex];
						m_colRows[args.NewIndex] = m_colRows[args.OldIndex];
						m_colRows[args.OldIndex] = doc;
					}
					break;
				case ListChangedType.ItemChanged:
					SetChangeLocalRow(args.NewIndex, true);
					break;
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorDeleted:
				case ListChangedType.PropertyDescriptorChanged:
					this.BindTo(m_dataSource);
					break;
			}
		}

		#region BeginInit, EndInit

		private int m_iIsInit;

		/// <summary>
		/// Nestable: each call must be matched by EndInit, and layout work waits until the count
		/// returns to zero.
		/// </summary>
		public void BeginInit()
		{
			m_iIsInit++;
		}

		/// <summary>
		/// Decrements the nesting count, never below zero. At zero it clamps active indices past
		/// the end to -1, relays out, and re-applies column and row auto-sizing.
		/// </summary>
		public void EndInit()
		{
			if (m_iIsInit > 0) m_iIsInit--;
			if (m_iIsInit <= 0)
			{
				m_iIsInit = 0;
				if (m_activeColumnIndex >= m_colColumns.Count)
					m_activeColumnIndex = -1;
				if (m_activeRowIndex >= m_colRows.Count)
					m_activeRowIndex = -1;
				UpdateLayout();
				m_bHScrollBarNeedsUpdating = m_bVScrollBarNeedsUpdating = true;
				UpdateAutoColumns();
				AutoResizeColumns();
				UpdateAutoRows(AutoSizeRowMode.None, AutoSizeRowMode.None);
				AutoResizeRows();
			}
		}

		private bool IsInit
		{
			get { return m_iIsInit > 0; }
		}
		#endregion	// BeginInit, EndInit
		#endregion	// AddRow / DeleteRow/ onListchanged / Begin and EndInit
		#region OnBindingContextChanged
		/// <summary>
		/// Rebinds the stored source, since a CurrencyManager belongs to a BindingContext.
		/// </summary>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			if (m_dataSource != null)
				BindTo(m_dataSource);
			base.OnBindingContextChanged(e);
		}
		#endregion	// OnBindingContextChanged
		#region OnParentChange
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// The connector is told it is at design time whenever the grid is sited.
			if (m_dbConnector != null)
				m_dbConnector.IsDesignTime = (this.Site != null);
		}
		#endregion	// OnParentChange
		#region OnListCurrentChanged
		/// <summary>
		/// Follows the bound list's current position while a row is active. A negative position
		/// ends any edit state before ActivateCell is called.
		/// </summary>
		private void OnListCurrentChanged(object sender, EventArgs e)
		{
			if (m_activeRowIndex == -1)
				return;
			if (m_activeRowIndex != this.m_listManager.Position)
			{
				if (m_listManager.Position < 0)
				{
					m_bIsInEditMode = false;
					m_nEditedColumn = m_nEditedRow = -1;
				}
				ActivateCell(m_listManager.Position, m_activeColumnIndex);
			}
		}
		#endregion	// OnListCurrentChanged

		#endregion	// end of DataSource region


		#region AutoSizeColumns

		bool m_bIsAutoResizing = false;
		bool m_autoSizeColumnSet = false;

		#region AutoResizeColumns
		/// <summary>
		/// Does nothing unless the grid mode or a column asks for auto-sizing (see
		/// UpdateAutoColumns).
		/// </summary>
		public void AutoResizeColumns()
		{
			if (m_autoSizeColumnSet)
				AutoResizeColumns(this.AutoSizeColumnsMode);
		}

		public void AutoResizeColumns(AutoSizeColumnsMode autoSizeColumnsMode)
		{
			AutoResizeColumnsInternal(autoSizeColumnsMode, -1, AutoSizeColumnMode.NotSet);
		}

		public void AutoResizeColumn(int columnIndex, AutoSizeColumnMode autoSizeColumnMode)
		{
			AutoResizeColumnsInternal(this.AutoSizeColumnsMode, columnIndex, autoSizeColumnMode);
		}
		#endregion	// AutoResizeColumns

		#region AutoResizeColumnsInternal
		/// <summary>
		/// Sizes all columns in two passes sharing one Graphics. Non-fill columns are sized first
		/// and adjust the remaining width and fill weight through the ref arguments; fill columns
		/// only add their FillWeight. Fill columns then share what is left. Default column modes
		/// take the grid mode, and the given column uses the given mode. The m_bIsAutoResizing flag
		/// stops re-entry from the resize events this causes.
		/// </summary>
		private void AutoResizeColumnsInternal(AutoSizeColumnsMode autoSizeColumnsMode, int columnIndex, AutoSizeColumnMode autoSizeColumnMode)
		{
			if (m_bIsAutoResizing)
				return;

			m_bIsAutoResizing = true;
			try
			{
				BeginInit();

				using (Graphics gr = CreateGraphics())
				{
					AutoSizeColumnMode colMode;

					float allFillWeight = 0;
					// Width available for the scrolling columns: client width minus the fixed band
					// and a visible vertical bar.
					int w = CalculateClientRect().Width - GetDockedColumnsWidth();
					if (ScrollVVisible)
						w -= ScrollWidth - ScrollbarBorder;

					int nColCount = Columns.Count;
					for (int i = 0; i < nColCount; i++)
					{
						colMode = columnIndex == i ? autoSizeColumnMode : Columns[i].AutoSizeColumnMode;
						colMode = (colMode == AutoSizeColumnMode.Default ? (AutoSizeColumnMode)autoSizeColumnsMode : colMode);
						if (colMode != AutoSizeColumnMode.Fill)
							AutoResizeColumnInternal(i, gr, colMode, ref w, ref allFillWeight);
						else
							allFillWeight += Columns[i].FillWeight;
					}
					for (int i = 0; i < nColCount; i++)
					{
						colMode = columnIndex == i ? autoSizeColumnMode : Columns[i].AutoSizeColumnMode;
						colMode = (colMode == AutoSizeColumnMode.Default ? (AutoSizeColumnMode)autoSizeColumnsMode : colMode);
						if (colMode == AutoSizeColumnMode.Fill)
							AutoResizeColumnInternal(i, gr, colMode, ref w, ref allFillWeight);
					}
				}
			}
			finally
			{
				EndInit();
			}
			m_bIsAutoResizing = false;
		}
		#endregion	// AutoResizeColumnsInternal

		#region AutoResizeColumnInternal
		/// <summary>
		/// Applies the column's preferred width for the mode; width and allFillWeight are passed on
		/// to GetPreferredWidth.
		/// </summary>
		private void AutoResizeColumnInternal(int columnIndex, Graphics gr, AutoSizeColumnMode autoSizeColumnMode, ref int width, ref float allFillWeight)
		{
			Column column = Columns[columnIndex];
			if (column != null)
			{
				int newWidth = column.GetPreferredWidth(gr, autoSizeColumnMode, ref width, ref allFillWeight);
				column.Width = newWidth;
			}
		}
		#endregion	// AutoResizeColumnInternal

		#region m_autoSizeColumnSet, UpdateAutoColumns

		/// <summary>
		/// Auto-sizing is active when the grid mode is not None or when any non-docked column
		/// resolves to a mode other than None.
		/// </summary>
		internal void UpdateAutoColumns()
		{
			m_autoSizeColumnSet = (AutoSizeColumnsMode != AutoSizeColumnsMode.None);
			if (m_autoSizeColumnSet)
				return;
			int nDockedCols = DockedColumns;
			for (int i = Columns.Count, j = nDockedCols; j < i; j++)
			{
				AutoSizeColumnMode colMode = Columns[j].AutoSizeColumnMode;
				colMode = (colMode == AutoSizeColumnMode.Default ? (AutoSizeColumnMode)AutoSizeColumnsMode : colMode);
				m_autoSizeColumnSet |= (colMode != AutoSizeColumnMode.None);
			}
		}
		#endregion	// m_autoSizeColumnSet, UpdateAutoColumns

		#endregion	// AutoSizeColumns

		#region AutoSizeRows

		bool m_autoSizeRowSet;
		int m_autoSizeRowCount;
		bool m_autoRowsRecalculationNeeded = true;

		#region AutoResizeRows

		/// <summary>
		/// Does nothing unless the grid mode or any row uses auto-sizing (see UpdateAutoRows).
		/// </summary>
		public void AutoResizeRows()
		{
			if (m_autoSizeRowSet)
				AutoResizeRows(this.AutoSizeRowsMode);
		}

		public void AutoResizeRows(AutoSizeRowsMode autoSizeRowsMode)
		{
			AutoResizeRowsInternal(autoSizeRowsMode, Int32.MinValue, AutoSizeRowMode.NotSet);
		}

		public void AutoResizeRow(int rowIndex, AutoSizeRowMode autoSizeRowMode)
		{
			AutoResizeRowsInternal(this.AutoSizeRowsMode, rowIndex, autoSizeRowMode);
		}
		#endregion	// AutoResizeRows

		#region AutoResizeRowsInternal
		/// <summary>
		/// Resizes rows with one Graphics. Int32.MinValue as rowIndex means all rows, starting at
		/// -1 (the header row); a single row uses its given mode. HeaderRow alone covers only index
		/// -1. In displayed mode it jumps from the docked rows to the topmost row and stops once
		/// the heights exceed the client height. Any change is reported as a row change.
		/// </summary>
		private void AutoResizeRowsInternal(AutoSizeRowsMode autoSizeRowsMode, int rowIndex, AutoSizeRowMode autoSizeRowMode)
		{
			if (m_bIsAutoResizing)
				return;

			m_bIsAutoResizing = true;
			bool bChanged = false;
			try
			{
				using (Graphics gr = CreateGraphics())
				{
					bool bHeaderRow = (autoSizeRowsMode & AutoSizeRowsMode.HeaderRow) == AutoSizeRowsMode.HeaderRow;
					bool bAllRows = (autoSizeRowsMode & AutoSizeRowsMode.AllCellsExceptHeaderRow) == AutoSizeRowsMode.AllCellsExceptHeaderRow;
					bool bDisplayedRows = (autoSizeRowsMode & AutoSizeRowsMode.DisplayedCellsExceptHeaderRow) == AutoSizeRowsMode.DisplayedCellsExceptHeaderRow;

					bool bUseRowMode = rowIndex != Int32.MinValue;

					if (!bUseRowMode)
						autoSizeRowMode = AutoSizeRowMode.NotSet;

					int topmost = TopmostRowIndexInternal < 0 ? 0 : TopmostRowIndexInternal;
					int nDockedRows = DockedRows;

					int startIndex = bUseRowMode ? rowIndex : -1;
					int endIndex = bUseRowMode || (bHeaderRow && !bAllRows && !bDisplayedRows) ? startIndex + 1 : Rows.Count;

					int nHeight = 0;
					int nClientHeight = CalculateClientRect().Height;
					int newHeight;
					while (startIndex < endIndex)
					{
						bChanged |= AutoResizeRowInternal(startIndex, gr, autoSizeRowMode, bHeaderRow, bAllRows, bDisplayedRows, !bUseRowMode, out newHeight);
						if (bDisplayedRows)
						{
							nHeight += newHeight;
							if (nHeight > nClientHeight)
								break;
						}
						startIndex++;
						if (bDisplayedRows && startIndex == nDockedRows && topmost > -1)
							startIndex = topmost;
					}
				}
			}
			finally
			{
				if (bChanged)
					OnRowsChanged(-1, ChangeType.Other);
				m_autoRowsRecalculationNeeded = true;
			}
			m_bIsAutoResizing = false;
		}
		#endregion	// AutoResizeRowsInternal

		#region AutoResizeRowInternal
		/// <summary>
		/// Computes and applies one row's preferred height, returning whether it changed. When the
		/// row's own mode applies, Default resolves to the row mode for the header when HeaderRow
		/// is set and for data rows when all or displayed rows are sized, and to DisplayedCells
		/// otherwise. Odd row indices are passed as alternating.
		/// </summary>
		private bool AutoResizeRowInternal(int rowIndex, Graphics gr, AutoSizeRowMode autoSizeRowMode, bool headerRow, bool allRows, bool displayedRows, bool useRowSizeMode, out int newHeight)
		{
			bool bRowHeightChange = false;
			Row row = Rows[rowIndex];
			if (row != null)
			{
				AutoSizeRowMode rowMode = AutoSizeRowMode.AllCells;
				if (useRowSizeMode)
				{
					autoSizeRowMode = row.AutoSizeRowMode;
					rowMode = AutoSizeRowMode.NotSet;
				}
				if (autoSizeRowMode == AutoSizeRowMode.Default)
				{
					if (rowIndex < 0)
						autoSizeRowMode = headerRow ? rowMode : AutoSizeRowMode.DisplayedCells;
					else
						autoSizeRowMode = (allRows || displayedRows) ? rowMode : AutoSizeRowMode.DisplayedCells;
				}

				newHeight = row.GetPreferredHeight(gr, autoSizeRowMode, Columns, RowHeight, (rowIndex & 0x1) == 0x1, RightToLeft);

				bRowHeightChange = row.Height != newHeight;
				row.Height = newHeight;
			}
			else
				newHeight = 0;
			return bRowHeightChange;
		}
		#endregion	// AutoResizeRowInternal

		#region RecalculateAutoRows
		/// <summary>
		/// Asks every row, the header row included, to recalculate its height, but only when
		/// auto-sizing is active and a recalculation is pending.
		/// </summary>
		internal void RecalculateAutoRows()
		{
			if (m_autoSizeRowSet && m_autoRowsRecalculationNeeded)
			{
				if (Rows.HeaderRow != null)
					Rows.HeaderRow.OnRecalculateHeight();
				foreach (Row row in Rows)
				{
					if (row != null)
						row.OnRecalculateHeight();
				}
			}
			m_autoRowsRecalculationNeeded = false;
		}
		#endregion	// RecalculateAutoRows

		#region m_autoSizeColumnSet, UpdateAutoRows
		/// <summary>
		/// Keeps a count of rows in AllCells mode while the grid mode is None. Example: two rows
		/// switched to AllCells give 2; one switched back gives 1, which still keeps
		/// m_autoSizeRowSet true. None to None resets the count.
		/// </summary>
		internal void UpdateAutoRows(AutoSizeRowMode oldMode, AutoSizeRowMode newMode)
		{
			if (oldMode == AutoSizeRowMode.None && newMode == AutoSizeRowMode.None)
				m_autoSizeRowCount = 0;

			m_autoSizeRowSet = (AutoSizeRowsMode != AutoSizeRowsMode.None);

			if (m_autoSizeRowSet)
				return;

			if (oldMode != AutoSizeRowMode.AllCells && newMode == AutoSizeRowMode.AllCells)
				m_autoSizeRowCount++;

			if (oldMode == AutoSizeRowMode.AllCells && newMode != AutoSizeRowMode.AllCells && m_autoSizeRowCount > 0)
				m_autoSizeRowCount--;

			m_autoSizeRowSet = (m_autoSizeRowCount != 0);
		}
		#endregion	// m_autoSizeColumnSet, UpdateAutoRows
		#endregion	// end of AutoSizeRows

		#region Scroll Events

		#region ScrollHandler
		/// <summary>
		/// Handles value changes from either bar: records the step, redraws, and raises Scroll with
		/// the current mode. Outside a paint the overridden Refresh forces a full rebuild; inside a
		/// paint it only invalidates, so the Scrolled state and FastScroll are kept.
		/// </summary>
		void ScrollHandler(object sender, EventArgs e)
		{
			if (sender == null)
				return;
			ScrollEventArgs args = new ScrollEventArgs();
			args.Mode = m_scrollMode;
			if (sender == m_vScrollBar)
				OnScrollVertical(args);
			else if (sender == m_hScrollBar)
				OnScrollHorizontal(args);
			if (!m_bIsPainted)
				Refresh();
			else
				Invalidate();
			OnScroll(args);
		}
		#endregion	// ScrollHandler

		#region ScrollResize
		/// <summary>
		/// Keeps ScrollWidth and ScrollHeight equal to the bars' actual size.
		/// </summary>
		void ScrollResize(object sender, EventArgs e)
		{
			if (sender == m_vScrollBar)
				ScrollWidth = m_vScrollBar.Width;
			else if (sender == m_hScrollBar)
				ScrollHeight = m_hScrollBar.Height;
		}
		#endregion	// ScrollResize

		#region ScrollVisible
		/// <summary>
		/// Records a bar's new visibility, re-fits auto-sized columns to the changed width, and
		/// raises ScrollVisibleChanged.
		/// </summary>
		void ScrollVisible(object sender, ScrollVisibleEventArgs e)
		{
			ScrollEventArgs args = new ScrollEventArgs();
			if (sender == m_vScrollBar)
			{
				args.Type = ScrollType.Vertical;
				m_vScrollVisible = e.Visible;
			}
			else if (sender == m_hScrollBar)
			{
				args.Type = ScrollType.Horizontal;
				m_hScrollVisible = e.Visible;
			}
			AutoResizeColumns();
			OnScrollVisibleChanged(args);
		}
		#endregion	// ScrollVisible

		#region OnStyleChanged
		void OnStyleChanged(object sender, EventArgs e)
		{
			UpdateLayout();
		}
		#endregion	// OnStyleChanged

		#endregion	// end of Scroll Events region

		#region InnerClass

		#region clsDragDrop, clsDragDropColumn classes

		/// <summary>
		/// Resize drag state: xs and ys are the press point, and dx and dy are the press point
		/// minus the current point. Example: a press at 100 dragged to 130 gives dx = -30.
		/// </summary>
		internal class clsDragDrop
		{
			public int xs;
			public int ys;
			public int dx;
			public int dy;

			public clsDragDrop(int x, int y)
			{
				xs = x;
				ys = y;
			}

			public void Update(int x, int y)
			{
				dx = xs - x;
				dy = ys - y;
			}
		}

		/// <summary>
		/// Column drag state: the dragged column, the insertion point under the pointer, and the
		/// header y used for hit testing.
		/// </summary>
		internal class clsDragDropColumn
		{
			public int ys;
			public int columnIndexStart;
			public int columnIndexEnd;

			public clsDragDropColumn(int ci, int y)
			{
				columnIndexStart = columnIndexEnd = ci;
				ys = y;
			}

			public void Update(int ci)
			{
				columnIndexEnd = ci;
			}
		}
		#endregion	// clsDragDrop, clsDragDropColumn classes

		#endregion	// end of InnerClass region

		#region Static atributtes

		public const int DefaultScrollWidth = 12;
		public const int DefaultColumnHeaderHeight = 20;
		public const int DefaultRowHeaderWidth = 12;
		internal const PlatformID SYMBIAN_OS = (PlatformID)192;

		private SmartGrid.clsDragDrop m_dragDrop;
		private SmartGrid.clsDragDropColumn m_dragDropColumn;

		/// <summary>
		/// Pixels moved per arrow click on the horizontal bar.
		/// </summary>
		private static int s_nScrollHSmallChange = 16;
		/// <summary>
		/// Divisor in the momentum decay; see OnTouchScrollingTimerTick.
		/// </summary>
		private const int TouchScrollDecelerate = 40;

		/// <summary>
		/// Static switches for every grid: AutoColumns builds columns from the bound items, and
		/// AutoColumnWidth sizes them to their captions.
		/// </summary>
		public static bool AutoColumns = false;
		public static bool AutoColumnWidth = false;

		/// <summary>
		/// The new default value is Tahoma 8.
		/// </summary>
		public static Font DefaultHeaderFont = new Font("Tahoma", 8, FontStyle.Bold);
		/// <summary>
		/// The new default value is EditMode.None.
		/// </summary>
		public static EditMode DefaultEditMode = EditMode.None; // auto, onenter, none

		/// <summary>
		/// The new default value is Tahoma 8.
		/// </summary>
		public static Font DefaultFont = new Font("Tahoma", 8, FontStyle.Regular);
		/// <summary>
		/// The new default value is SystemColors.WindowText.
		/// </summary>
		public static Color DefaultForeColor = SystemColors.WindowText;
		/// <summary>
		/// The new default value is SystemColors.Window.
		/// </summary>
		public static Color DefaultBackColor = SystemColors.Window;

		/// <summary>
		/// Last scale factor passed to ScaleControl; static, so shared by every grid, and used for
		/// the touch threshold.
		/// </summary>
		internal static SizeF ScaleFactor = new SizeF(1f, 1f);

		/// <summary>
		/// Static defaults shared by every grid and rescaled together by ScaleDefaults when the DPI
		/// changes.
		/// </summary>
		public static int DefaultRowHeight = 16;
		public static int DefaultColumnWidth = 75;
		/// <summary>
		/// The new default value is 5.
		/// </summary>
		public static int DefaultColumnMinimumWidth = 5;
		public static int DefaultTooltipWidth = 8;
		public static bool AutoFocus = true;
		private int m_nEditedRow, m_nEditedColumn;
		private bool m_bMouseDown;
		private Point m_MousePosition = new Point(0, 0);
		#endregion

		private int m_cDockedCols;
		private int m_cDockedRows;

		private ColumnCollection m_colColumns;
		private RowCollection m_colRows;
		private CellCollection m_colCells;

		private int m_nRowHeight;

		private static SolidBrush s_Brush;
		private static Pen s_Pen;
		private static Bitmap s_Pixel;

		#region GetBrush

		/// <summary>
		/// Returns one shared brush recoloured on each call, so a caller must use it before the
		/// next call. GetPen works the same way.
		/// </summary>
		internal static System.Drawing.Brush GetBrush(System.Drawing.Color c)
		{
			if (s_Brush == null)
				return (s_Brush = new System.Drawing.SolidBrush(c));
			else
			{
				s_Brush.Color = c;
				return s_Brush;
			}
		}
		#endregion	// GetBrush

		#region GetPen

		internal static System.Drawing.Pen GetPen(System.Drawing.Color c)
		{
			if (s_Pen == null)
				return (s_Pen = new System.Drawing.Pen(c));
			else
			{
				s_Pen.Color = c;
				return s_Pen;
			}
		}
		#endregion	// GetPen

		#region DrawPixel

		/// <summary>
		/// Draws one pixel by recolouring a shared 1x1 bitmap and drawing it at (x, y).
		/// </summary>
		internal static void DrawPixel(Graphics gr, Color c, int x, int y)
		{
			if (s_Pixel == null)
			{
				s_Pixel = new Bitmap(1, 1);
			}
			s_Pixel.SetPixel(0, 0, c);
			gr.DrawImage(s_Pixel, x, y);
		}
		#endregion	// DrawPixel

		#region GetTickCount

		/// <summary>
		/// Environment.TickCount wraps to negative values; callers cast to UInt32 so that
		/// subtracting two readings still gives the elapsed milliseconds across the wrap.
		/// </summary>
		private int GetTickCount()
		{
			return Environment.TickCount;
		}
		#endregion	// GetTickCount

		private StyleCollection m_colStyles;

		private bool m_bCanColumnDrag;

		private Style m_DefaultStyle;
		private Style m_DefaultHeaderStyle;

		#region AutoSizeColumnsMode

		private AutoSizeColumnsMode m_autoSizeColumnsMode;

		#endregion	// AutoSizeColumnsMode

		#region AutoSizeRowsMode

		private AutoSizeRowsMode m_autoSizeRowsMode;
		#endregion	// AutoSizeRowsMode

		#region Images

		internal Image imgChecked;
		internal Image imgUnchecked;

		/// <summary>
		/// Caches of blended checkbox images, disposed and cleared by ScaleSettings whenever the
		/// base bitmaps are rebuilt.
		/// </summary>
		internal Hashtable m_htCheckBoxesChecked;
		internal Hashtable m_htCheckBoxesUnchecked;

		#endregion	// end of Images region

		#region Editing

		private TextBox m_tb;	// Don't use this member; use EditingTextBox instead.
		private bool m_bIsInEditMode;
		private bool m_bHScrollBarNeedsUpdating;
		private bool m_bVScrollBarNeedsUpdating;

		#endregion	// end of Editing region

		private bool m_bIsPainted;
		private int m_nOldHeight;
		private int m_nOldWidth;

		private int m_iRepaintsNeeded;

		private bool m_bLayoutChanged;

		private Color[] m_Colors;

		#region ScrollHUpdate

		/// <summary>
		/// Horizontal value last seen by OnScrollHorizontal or set by ScrollHUpdate, used to
		/// compute the next step.
		/// </summary>
		private int s_scrollLastH;
		#endregion	// ScrollHUpdate

		#region Data

		private int m_nRowsLoaded;
		private bool m_bManualDataLoading;

		#endregion	// Data region

		#region CheckBoxes

		/// <summary>
		/// Set only while LoadXml runs, then released.
		/// </summary>
		private Conversion m_conversion;
		#endregion	// CheckBoxes

		public delegate object DesignTimeCallback(object o, object o2);
		/// <summary>
		/// Callback passed to LoadXml for design-time use; it receives created styles, columns and
		/// images, and is asked for the DPI.
		/// </summary>
		private DesignTimeCallback _designTimeCallback;

		/// <summary>
		/// Static DPI the defaults are currently scaled for; ScaleDefaults updates it and GetStyle
		/// and ScrollbarBorder read it.
		/// </summary>
		private static float _DPIx = 96f;
		private static float _DPIy = 96f;

		/// <summary>
		/// Scales pixel settings by the factor before the base scaling: resize sensitivity,
		/// scrollbar sizes (unless a custom bar is used), column widths, border width, row heights
		/// and the row height. Outside design mode it then reloads the checkbox images at the
		/// device DPI.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			ScaleFactor = factor;
			float difx = factor.Width;
			float dify = factor.Height;
			if (difx != 1d)
			{
				ColumnResizeSensitivity = (int)(ColumnResizeSensitivity * difx);
				if (m_vScrollBarRenvaren == null)
					ScrollWidth = (int)(ScrollWidth * difx);
				Columns.Scale(difx);
				m_borderPen.Width = m_borderPen.Width * difx;
			}
			if (dify != 1d)
			{
				if (m_hScrollBarRenvaren == null)
					ScrollHeight = (int)(ScrollHeight * dify);
				Rows.Scale(dify);
				m_nRowHeight = (int)(RowHeight * dify);
			}

			if (this.Site == null || !this.Site.DesignMode)
			{
				using (Graphics gr = this.CreateGraphics())
				{
					ScaleSettings(gr.DpiX, gr.DpiY);
				}
			}
			base.ScaleControl(factor, specified);
		}

		#region ScaleImage
		/// <summary>
		/// Returns a new 24-bit bitmap scaled by the factors, truncated to whole pixels. Example:
		/// 13x13 at 1.25 gives 16x16. The source image is not disposed here.
		/// </summary>
		private Image ScaleImage(Image imgPhoto, float factorx, float factory)
		{
			int sourceWidth = imgPhoto.Width;
			int sourceHeight = imgPhoto.Height;

			int sourceX = 0;
			int sourceY = 0;
			int destX = 0;
			int destY = 0;

			int destWidth = (int)(sourceWidth * factorx);
			int destHeight = (int)(sourceHeight * factory);
			Bitmap bmPhoto = new Bitmap(destWidth, destHeight, PixelFormat.Format24bppRgb);
			Graphics grPhoto = Graphics.FromImage(bmPhoto);

			grPhoto.DrawImage(imgPhoto, new Rectangle(destX, destY, destWidth, destHeight),
				new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
				GraphicsUnit.Pixel);
			grPhoto.Dispose();
			return bmPhoto;
		}
		#endregion	// ScaleImage

		/// <summary>
		/// Rescales the static defaults from the DPI they were last scaled for to the new one.
		/// Example: 96 to 120 turns DefaultColumnWidth 75 into 93. Calling it again with the same
		/// DPI does nothing.
		/// </summary>
		private void ScaleDefaults(float dpix, float dpiy)
		{
			if (dpix != _DPIx || dpiy != _DPIy)
			{
				float difx = dpix / _DPIx;
				float dify = dpiy / _DPIy;
				DefaultRowHeight = (int)(DefaultRowHeight * dify);
				DefaultColumnMinimumWidth = (int)(DefaultColumnMinimumWidth * difx);
				DefaultColumnWidth = (int)(DefaultColumnWidth * difx);
				DefaultTooltipWidth = (int)(DefaultTooltipWidth * difx);
				_DPIx = dpix;
				_DPIy = dpiy;
			}
		}

		#region ShowToolTips
		private bool m_showToolTips = false;
		#endregion	// ShowToolTips

		#region ToolTipType
		private ToolTipType m_ToolTipType;
		#endregion	// ToolTipType

		#region CheckBoxes

		#region TooltipForeColor
		private Color m_TooltipForeColor;
		#endregion	// TooltipForeColor

		#region TooltipBackColor
		private Color m_TooltipBackColor;
		#endregion	// TooltipBackColor

		#endregion	// CheckBoxes

		#region CustomizeCells

		private CustomizeCellMode m_customizeCellMode;
		#endregion	// CustomizeCells

		#region Cached tooltips
		// following fields are not synchronized,because access to this fields ( list ) is only from one thread
		/// <summary>
		/// Attribute used internally by <see cref="Renvaren.Controls.SmartGrid.SmartGrid">SmartGrid</see> control.
		/// </summary>
		internal class TooltipArea
		{
			/// <summary>
			/// DefaultWeight true makes OnMouseDown show the text at once; false shows it only on
			/// right click, a recognized gesture or a long press.
			/// </summary>
			public Rectangle Bounds;
			public string Text;
			public bool DefaultWeight;

			public TooltipArea(Rectangle bounds, string text, bool defaultWeight)
			{
				Text = text;
				Bounds = bounds;
				DefaultWeight = defaultWeight;
			}

		}
		List<TooltipArea> m_alTooltips = new List<TooltipArea>();
		ToolTip m_ToolTip;
		private bool m_bShowingToolTip = false;

		/// <summary>
		/// Attribute used internally by <see cref="Renvaren.Controls.SmartGrid.SmartGrid">SmartGrid</see> control.
		/// </summary>
		/// <param name="bounds"></param>
		/// <param name="text"></param>
		/// <param name="defaultWeight"></param>
		internal void AddTooltipArea(Rectangle bounds, string text, bool defaultWeight)
		{
			m_alTooltips.Add(new TooltipArea(bounds, text, defaultWeight));
		}
		/// <summary>
		/// Returns the first recorded area containing the point, or null.
		/// </summary>
		TooltipArea CheckForTooltip(Point p)
		{
			foreach (TooltipArea ta in m_alTooltips)
				if (ta.Bounds.Contains(p.X, p.Y))
					return ta;
			return null;
		}
		/// <summary>
		/// Creates the tooltip control on first use with the configured colours, then shows the
		/// text at the point. Null text shows nothing.
		/// </summary>
		private void ShowToolTip(Point p, string text)
		{
			if (text != null)
			{
				if (m_ToolTip == null)
				{
					m_ToolTip = new ToolTip();
					m_ToolTip.ForeColor = this.TooltipForeColor;
					m_ToolTip.BackColor = this.TooltipBackColor;
					base.Controls.Add(m_ToolTip);
				}
				m_ToolTip.Text = text;
				m_ToolTip.Show(p, this.RightToLeft);
				m_bShowingToolTip = true;
			}
		}
		#region ResetCache
		/// <summary>
		/// Keeps the tooltip areas in step with a vertical scroll of vScroll pixels. Zero clears
		/// them all. Areas in the header and docked band stay; others move up and are dropped once
		/// they pass above the band or below the control.
		/// </summary>
		internal void ResetCache(int vScroll)
		{
			if (vScroll == 0)
			{
				m_alTooltips.Clear();
				return;
			}
			int docline = ColumnHeadersVisible ? ColumnHeaderHeight : 0;
			for (int i = 0; i < DockedRows; i++)
				if (i < Rows.Count)
					docline += Rows[i].Height;
			for (int i = m_alTooltips.Count - 1; i >= 0; --i)
			{
				Rectangle r1 = m_alTooltips[i].Bounds;
				if (r1.Bottom > docline)
				{
					r1.Y -= vScroll;
					if (r1.Bottom < docline || r1.Top > base.Height)
						m_alTooltips.RemoveAt(i);
					else
						m_alTooltips[i].Bounds = r1;
				}
			}
		}
		#endregion	// ResetCache
		#endregion	// end of Cached tooltips region

		#region LoadXml
		/// <summary>
		/// Opens the file with external resolution disabled and whitespace skipped, and always
		/// closes it.
		/// </summary>
		public void LoadXml(string location)
		{
			System.Xml.XmlTextReader r = null;
			try
			{
				r = new System.Xml.XmlTextReader(location);
				r.XmlResolver = null;
				r.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
				LoadXml(r);
			}
			finally
			{
				if (r != null)
					r.Close();
				r = null;
			}
		}

		/// <summary>
		/// Same as LoadXml(string), with the callback available only for the duration of the load.
		/// </summary>
		public void LoadXml(string location, DesignTimeCallback dtc)
		{
			System.Xml.XmlTextReader r = null;
			this._designTimeCallback = dtc;
			try
			{
				r = new System.Xml.XmlTextReader(location);
				r.XmlResolver = null;
				r.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
				LoadXml(r);
			}
			finally
			{
				if (r != null)
					r.Close();
				r = null;
				this._designTimeCallback = null;
			}
		}

		/// <summary>
		/// Reads top-level ImageList and SmartGrid elements inside BeginInit/EndInit, so layout
		/// runs once at the end.
		/// </summary>
		public void LoadXml(System.Xml.XmlReader reader)
		{
			try
			{
				BeginInit();
				m_conversion = new Conversion(this.Site);
				Conversion.DesignTimeCallback = _designTimeCallback;
				while (reader.Read())
				{
					string name = reader.Name;
					switch (name)
					{
						case "ImageList":
							ReadImageList(reader);
							break;
						case "SmartGrid":
							this.ReadSmartGrid(reader);
							break;
					}
				}
				m_conversion = null;
			}
			finally
			{
				EndInit();
			}
		}

		/// <summary>
		/// Refills a named image list from base64 Data elements. A bad ImageSize falls back to
		/// 16x16, existing images are cleared, and each decoded bitmap goes to the callback if
		/// there is one, otherwise to the list. Errors while reading an image or the whole list are
		/// swallowed.
		/// </summary>
		private void ReadImageList(System.Xml.XmlReader reader)
		{
			try
			{
				string name = reader["Name"];
				string imagesize = reader["ImageSize"];
				ImageList il = m_conversion.GetImageList(name);
				if (il == null)
					return;
				try
				{
					Size sz = Conversion.SizeFromString(imagesize);
					il.ImageSize = sz;
				}
				catch
				{
					il.ImageSize = new Size(16, 16);
				}
				if (il.Images.Count > 0)
				{
					System.ComponentModel.PropertyDescriptor pd = System.ComponentModel.TypeDescriptor.GetProperties(il)["Images"];
					if (pd != null)
					{
						IList list = (IList)pd.GetValue(il);
						list.Clear();
					}
				}
				if (reader.IsEmptyElement)
					return;
				byte[] buffer = new byte[1000];
				while (reader.Read())
				{
					if (reader.Name == "Data")
					{
						try
						{
							System.IO.Stream stream;
							if (reader is System.Xml.XmlTextReader)
							{
								stream = new System.IO.MemoryStream();
								int size;
								while ((size = ((System.Xml.XmlTextReader)reader).ReadBase64(buffer, 0, 1000)) > 0)
									stream.Write(buffer, 0, size);
								stream.Position = 0;
							}
							else
								stream = new System.IO.MemoryStream(Convert.FromBase64String(reader.ReadString()));
							Bitmap bmp = new Bitmap(stream);
							if (this._designTimeCallback != null)
								_designTimeCallback(bmp, il);
							else
								il.Images.Add(bmp);
						}
						catch { }
						reader.ReadEndElement();
					}
					if (reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Name == "ImageList")
						break;
				}
			}
			catch { }
		}
		/// <summary>
		/// Clears styles and columns, then reads styles, columns and properties until the closing
		/// SmartGrid element. The grid is first scaled back to 96 dpi (96/dpi, ScaleDefaults to
		/// 96). The dpix and dpiy attributes give the DPI the file was written at. At the end it
		/// scales by screen DPI / file DPI. Example: a 120 dpi screen and a 96 dpi file: 0.8 first,
		/// then 1.25 after loading.
		/// </summary>
		private void ReadSmartGrid(System.Xml.XmlReader reader)
		{
			if (_designTimeCallback != null)
				_designTimeCallback(2, this);
			this.Styles.Clear();
			if (_designTimeCallback != null)
				_designTimeCallback(1, this);
			Columns.Clear();

			if (reader.IsEmptyElement)
				return;

			using (Graphics gr = CreateGraphics())
			{
				float dpix = gr.DpiX;
				float dpiy = gr.DpiY;

				if (this._designTimeCallback != null)
				{
					Size obut = (Size)this._designTimeCallback(null, "DPI");
					dpix = obut.Width;
					dpiy = obut.Height;
				}
				int dpix2 = (int)dpix;
				int dpiy2 = (int)dpiy;
				SizeF sResize1 = new SizeF(96 / dpix, 96 / dpiy);
				ScaleDefaults(96, 96);
				this.Scale(sResize1);
				if (reader.HasAttributes)
				{
					while (reader.MoveToNextAttribute())
					{
						try
						{
							if (reader.Name.ToLower() == "dpix")
								dpix2 = Convert.ToInt32(reader.Value);
							if (reader.Name.ToLower() == "dpiy")
								dpiy2 = Convert.ToInt32(reader.Value);
						}
						catch
						{ }
					}
					reader.MoveToElement();
				}
				while (reader.Read())
				{
					try
					{
						switch (reader.Name)
						{

							case "Style":
								Style style = this.ReadStyle(reader);
								if (style != null)
									this.Styles.Add(style);
								break;

							// must be after "Style" case
							case "SmartGrid":
								SizeF sResize2 = new SizeF(dpix / dpix2, dpiy / dpiy2);
								ScaleDefaults(dpix, dpiy);
								this.Scale(sResize2);
								if (ScrollHVisible)
									ScrollHSetBounds();
								if (ScrollVVisible)
									ScrollVSetBounds();
								UpdateLayout();
								return;
							case "Column":
								Column column = this.ReadColumn(reader);
								if (column != null)
									this.Columns.Add(column);
								break;
							case "Property":
								m_conversion.SetProperty(this, reader["Name"], reader["Value"]);
								break;
						}
					}
					catch
					{ }
				}
			}
		}

		/// <summary>
		/// Reads a style's properties up to the next Style node. An empty element yields null, so
		/// it is not added.
		/// </summary>
		private Style ReadStyle(System.Xml.XmlReader reader)
		{
			if (reader.IsEmptyElement)
				return null;
			string name = reader["Name"];
			Style result = new Style();
			if (_designTimeCallback != null)
				_designTimeCallback(result, null);
			result.Name = name;
			while (reader.Read())
			{
				try
				{
					switch (reader.Name)
					{

						case "Style":
							if (_designTimeCallback != null)
								_designTimeCallback(0, result);
							return result;
						case "Property":
							m_conversion.SetProperty(result, reader["Name"], reader["Value"]);
							break;
					}
				}
				catch
				{ }
			}
			return result;
		}

		/// <summary>
		/// Reads a column's properties up to the next Column node. An empty element yields a new
		/// default column.
		/// </summary>
		private Column ReadColumn(System.Xml.XmlReader reader)
		{
			if (reader.IsEmptyElement)
				return new Column();
			Column result = new Column();
			while (reader.Read())
			{
				try
				{
					switch (reader.Name)
					{

						case "Column":
							if (_designTimeCallback != null)
								_designTimeCallback(0, result);
							return result;
						case "Property":
							m_conversion.SetProperty(result, reader["Name"], reader["Value"]);
							break;
					}
				}
				catch
				{ }
			}
			return result;
		}
		#endregion	// end of LoadXml region
	}	// end of class
}

namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Globalization;
	using System.ComponentModel;

	/// <summary>
	/// Represents column in a <see cref="SmartGrid">SmartGrid control</see>.
	/// </summary>
	public class Column : Component
	{
		private int m_width;
		private int	m_minimumWidth;
		private float m_fillWeight;
		private string m_HeaderText;
		private string m_DataMember;
		private string m_ImageMember;
		private ImageList m_ImageList;
		private string m_Style;
		private string m_HeaderStyle;
		private string m_AlternatingStyle;
		private string m_SelectionStyle;
		private bool m_bGridLine = true;
		private bool m_bCustomizeCells;
		private string m_name;
		private Alignment m_Alignment = Alignment.TopLeft;
		private CellEditType m_cellEdit;
		private EditMode m_editMode = SmartGrid.DefaultEditMode;
		private Control m_EditingControl;
		public SmartGrid Parent;

		private AutoSizeColumnMode	m_autoSizeColumnMode;
		/// <summary>
		/// True until the header has been measured. OnColumnChanged sets it again.
		/// </summary>
		private bool	m_autoSizeHeaderRecalculate = true;
		/// <summary>
		/// Cached header width in pixels. It is valid only while m_autoSizeHeaderRecalculate is
		/// false.
		/// </summary>
		private int		m_autoSizeHeaderWidth;
		
		/// <summary>
		/// -1 is the default. The setter accepts values from -1 through 100 and throws outside that
		/// range.
		/// </summary>
		private float m_tooltipClickWeight = -1;

		/// <summary>
		/// Constructs a new <see cref="Column">Column</see> with default settings.
		/// </summary>
		public Column()
		{
			this.m_width = SmartGrid.DefaultColumnWidth;
			this.m_minimumWidth = SmartGrid.DefaultColumnMinimumWidth;
			// Columns left at the default weight of 100 share Fill space equally.
			this.m_fillWeight = 100;
			this.m_HeaderText = "";
			this.m_DataMember = "";
			this.m_ImageMember = "";
		}
		
		/// <summary>
		/// Constructs a new <see cref="Column">Column</see> with specified width, caption and data member.
		/// </summary>
		/// <param name="width">Width of the new <see cref="Column">Column.</see></param>
		/// <param name="headerText">Caption of the new <see cref="Column">Column.</see></param>
		/// <param name="dataMember">Specifies how to get data from the assigned data table for all cells of new <see cref="Column">Column.</see></param>
		public Column(int width, string headerText, string dataMember)
		{
			// Minimum width keeps its field default of 0 here. Fill weight takes the default of
			// 100 so that Fill sizing works.
			this.m_width = width;
			this.m_fillWeight = 100;
			this.m_HeaderText = headerText;
			this.m_DataMember = dataMember;
			this.m_ImageMember = "";
		}
		
		/// <summary>
		/// Copies the specified <see cref="Column">Column.</see>
		/// </summary>
		/// <param name="column">The column to copy.</param>
		public Column(Column column)
		{
			// Style properties go through their setters, but Parent is still null here, so no
			// layout update reaches a grid. Name and edit settings are not carried over from the
			// source column.
			this.m_width = column.m_width;
			this.m_HeaderText = column.m_HeaderText;
			this.m_DataMember = column.m_DataMember;
			this.m_ImageMember = column.m_ImageMember;
			this.m_ImageList = column.m_ImageList;
			this.Style = column.Style;
			this.HeaderStyle = column.HeaderStyle;
			this.AlternatingStyle = column.AlternatingStyle;
			this.SelectionStyle = column.SelectionStyle;
			this.m_bCustomizeCells = column.CustomizeCells;
			this.m_bGridLine = column.m_bGridLine;
			this.m_Alignment = column.m_Alignment;
			this.m_minimumWidth = column.m_minimumWidth;
			this.m_fillWeight = column.m_fillWeight;
			this.m_autoSizeColumnMode = column.AutoSizeColumnMode;
		}

		/// <summary>
		/// Releases all resources used by the <see cref="Column">Column</see> and removes the parent.
		/// </summary>
		/// <param name="disposing">Indicates if managed resources should be released.</param>
		protected override void Dispose(bool disposing)
		{
			this.Parent = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Determines the way how cell of the Column will be edited, default value is None.
		/// </summary>
		/// <remarks>For setting the custom control for cell editing use CellEditCustomControl property.</remarks>
		public CellEditType CellEdit
		{
			get { return this.m_cellEdit; }
			set
			{
				this.m_cellEdit = value;
			}
		}

		/// <summary>
		/// Gets or sets the mechanism for changing values.
		/// </summary>
		public EditMode EditMode
		{
			get
			{
				return this.m_editMode;
			}
			set
			{
				this.m_editMode = value;
				// The key handler is attached only in Auto mode and detached in every other mode.
				// Removing a handler that was never added has no effect. Reading
				// CellEditCustomControl here also adds the control to the grid's Controls when a
				// grid is set.
				if (value == EditMode.Auto)
				{
					if (this.CellEditCustomControl != null)
					{
						this.CellEditCustomControl.KeyDown -= new KeyEventHandler(CustomControl_KeyDown);
						this.CellEditCustomControl.KeyDown += new KeyEventHandler(CustomControl_KeyDown);
					}
				}				
				else
				{
					if (this.CellEditCustomControl != null)
						this.CellEditCustomControl.KeyDown -= new KeyEventHandler(CustomControl_KeyDown);
				}
			}
		}

		/// <summary>
		/// Indicates, whether the <see cref="CellEdit"/> property should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeCellEdit()
		{
			return this.m_cellEdit != CellEditType.None;
		}

		/// <summary>
		/// Indicates, whether the <see cref="EditMode"/> property should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeEditMode()
		{
			return this.m_editMode != SmartGrid.DefaultEditMode;
		}

		/// <summary>
		/// Gets or sets the custom control used for editing cells of the column.
		/// </summary>
		public Control CellEditCustomControl
		{
			get
			{
				// Reading this property has a side effect: when a grid is set, the control is
				// added to the grid's Controls if it is not there yet. The control is therefore
				// parented on first read, not on assignment.
				if (this.Parent != null)
					if (!Parent.Controls.Contains(this.m_EditingControl))
							this.Parent.Controls.Add(this.m_EditingControl);

				return this.m_EditingControl;
			}
			set
			{
				// Only an attached old control is taken off the grid. The new control is hidden
				// here and is added to the grid later, by the getter.
				Control oldControl = this.m_EditingControl;
				if (oldControl != value)
				{
					this.m_EditingControl = value;
					if (oldControl != null && this.Parent != null)
						this.Parent.Controls.Remove(oldControl);
					if (value != null)
					{
						value.Hide();
						if (this.EditMode == EditMode.Auto)
							value.KeyDown += new KeyEventHandler(CustomControl_KeyDown);
					}
				}
			}
		}

		/// <summary>
		/// Indicates, whether the <see cref="CellEditCustomControl"/> property should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeCellEditCustomControl()
		{
			return this.m_EditingControl != null;
		}
		
		/// <summary>
		/// Gets or sets style for cell items.
		/// </summary>
		public string Style
		{
			get
			{
				return m_Style != null ? m_Style : "";
			}
			
			set
			{
				// Comparing through the getter treats null and "" as equal, so clearing an unset
				// style triggers no relayout. The same holds for the other style setters.
				if (this.Style != value)
				{
					if (value == "") value = null;
					m_Style = value;
					OnColumnChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets style for header items.
		/// </summary>
		public string HeaderStyle
		{
			get
			{
				return m_HeaderStyle != null ? m_HeaderStyle : "";
			}
			
			set
			{
				if (this.HeaderStyle != value)
				{
					if (value == "") value = null;
					this.m_HeaderStyle = value;
					OnColumnChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets style for alternating row items.
		/// </summary>
		public string AlternatingStyle
		{
			get
			{
				return m_AlternatingStyle != null ? m_AlternatingStyle : "";
			}
			
			set
			{
				if (this.AlternatingStyle != value)
				{
					if (value == "") value = null;
					this.m_AlternatingStyle = value;
					OnColumnChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets style for selected items.
		/// </summary>
		public string SelectionStyle
		{
			get
			{
				return m_SelectionStyle != null ? m_SelectionStyle : "";
			}
			
			set
			{
				if (this.SelectionStyle != value)
				{
					if (value == "") value = null;
					this.m_SelectionStyle = value;
					OnColumnChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets width of the <see cref="Column">Column.</see>
		/// </summary>
		public int Width
		{
			get
			{
				return this.m_width;
			}
			set
			{
				if (this.m_width != value)
				{
					// Negative values are clamped to 0. The grid is notified with the previous
					// width, and only when a grid is attached.
					if (value < 0) value = 0;
					int oldWidth = this.m_width;
					this.m_width = value;
					if (this.Parent != null)
						this.Parent.OnColumnResize(new ColumnResizeEventArgs(this, oldWidth));
				}
			}
		}

		/// <summary>
		/// Gets or sets minimum width of the <see cref="Column">Column.</see>
		/// </summary>
		public int MinimumWidth
		{
			get
			{
				return this.m_minimumWidth;
			}
			set
			{
				// There is no validation and no notification. The new minimum takes effect the
				// next time GetPreferredWidth runs.
				if (this.m_minimumWidth != value)
				{
					this.m_minimumWidth = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets fill weight of the <see cref="Column"/> used with <see cref="AutoSizeColumnMode.Fill"/> mode.
		/// </summary>
		public float FillWeight
		{
			get
			{
				return this.m_fillWeight;
			}
			set
			{
				if (m_fillWeight != value)
				{
					// Fill sizing divides by the total weight, so every weight must be positive.
					if (value <= 0)
						throw new ArgumentOutOfRangeException("FillWeight", 
							String.Format(CultureInfo.CurrentCulture, "Value of '{1}' is not valid for '{0}'. '{0}' must be greater than {2}", new object[] { 
								"FillWeight", value.ToString(CultureInfo.CurrentCulture), (0).ToString(CultureInfo.CurrentCulture)}));

					m_fillWeight = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets auto size column mode. Valid values are defined in <see cref="AutoSizeColumnMode"/>.
		/// </summary>
		public AutoSizeColumnMode AutoSizeColumnMode
		{
			get
			{
				return m_autoSizeColumnMode;
			}
			set
			{
				if (m_autoSizeColumnMode != value)
				{
					m_autoSizeColumnMode = value;
					if (Parent != null)
					{
						Parent.UpdateAutoColumns();
						Parent.AutoResizeColumns();
					}
				}
			}
		}

		/// <summary>
		/// Indicates, whether the <see cref="AutoSizeColumnMode"/> property should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeAutoSizeColumnMode()
		{
			return this.m_autoSizeColumnMode != AutoSizeColumnMode.NotSet;
		}

		/// <summary>
		/// Gets or sets alignment of the <see cref="Column">Column.</see>
		/// </summary>
		public Alignment Alignment
		{
			get
			{
				return this.m_Alignment;
			}
			set
			{
				// Public callers can never store Default; it becomes TopLeft. Only SetAlignment
				// can store Default, and the header column uses it.
				if (value == Alignment.Default)
					value = Alignment.TopLeft;

				if (value != this.m_Alignment)
				{
					this.m_Alignment = value;
					this.OnColumnChanged();
				}
			}
		}

		/// <summary>
		/// Bypasses the Default-to-TopLeft mapping and raises no change notification.
		/// </summary>
		internal void SetAlignment(Alignment align)
		{
			this.m_Alignment = align;
		}
		
		/// <summary>
		/// Gets or sets header of the <see cref="Column">Column.</see>
		/// </summary>
		public string HeaderText
		{
			get
			{
				return this.m_HeaderText;
			}
			set
			{
				if (m_HeaderText != value)
				{
					this.m_HeaderText = value;
					// A new caption can change the header row height, so the header row is
					// remeasured before the layout update. This step is skipped until the grid has
					// a header row.
					if (Parent != null && Parent.Rows != null && Parent.Rows.HeaderRow != null)
					{
						Parent.Rows.HeaderRow.OnRecalculateHeight();
						Parent.SetChangeLocalRow(-1, true);
					}
					OnColumnChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets data member of the <see cref="Column">Column.</see>
		/// </summary>
		public string DataMember
		{
			get
			{
				return this.m_DataMember;
			}
			set
			{
				if (this.m_DataMember != value)
				{
					this.m_DataMember = value;
					this.OnColumnChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets image member of the <see cref="Column">Column.</see>
		/// </summary>
		public string ImageMember
		{
			get
			{
				return this.m_ImageMember;
			}
			set
			{
				if (this.m_ImageMember != value)
				{
					this.m_ImageMember = value;
					this.OnColumnChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets <see cref="ImageList">ImageList</see>.
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				return this.m_ImageList;
			}
			set
			{
				if (value != m_ImageList)
				{
					// Cached images of the outgoing list are cleared before the switch. The
					// Disposed subscription moves to the new list, so disposing the list resets
					// this property to null. OnColumnChanged runs even when the same list is
					// assigned again.
					if (m_ImageList != null)
						ImageCache.GlobalCache.Clear(m_ImageList);

					EventHandler OnDetachList = new EventHandler(this.OnDetachImageList);
					if (m_ImageList != null) m_ImageList.Disposed -= OnDetachList;
					m_ImageList = value;
					if (value != null) value.Disposed += OnDetachList;
				}
				OnColumnChanged();
			}
		}

		/// <summary>
		/// Resets image list to null.
		/// </summary>
		private void OnDetachImageList(object sender, EventArgs e)
		{
			// Goes through the setter, so the disposed list's cache entries are cleared and its
			// handler removed.
			this.ImageList = null;
		}

		/// <summary>
		/// Indicates, whether the <see cref="ImageList"/> property should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeImageList()
		{
			return this.m_ImageList != null;
		}
		
		/// <summary>
		/// Gets or sets value indicates, if cell events should be sent. 
		/// </summary>
		/// <remarks>
		/// CustomizeCell event is called after drawing the <see cref="Cell">Cell</see> of the <see cref="Column">Column</see>.
		/// Default value is false.
		/// </remarks>
		public bool CustomizeCells
		{
			get
			{
				return this.m_bCustomizeCells;
			}
			set
			{
				if (this.m_bCustomizeCells != value)
				{
					this.m_bCustomizeCells = value;
					OnColumnChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets index of <see cref="Column">Column.</see>
		/// </summary>
		public int Index
		{
			get
			{
				// Returns -1 without a grid. The grid's header column also yields -1, because it
				// is never in the list.
				if (this.Parent == null) return -1;
				return this.Parent.Columns.IndexOf(this);
			}
		}

		/// <summary>
		/// Determines if column is rendered with grid line.
		/// </summary>
		public bool GridLine
		{
			get
			{
				return m_bGridLine;
			}
			set
			{
				if (m_bGridLine != value)
				{
					m_bGridLine = value;
					OnColumnChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets name of <see cref="Column">Column</see>.
		/// </summary>
		public string Name
		{
			get
			{
				return m_name != null ? m_name : "";
			}
			set
			{
				// Null and empty are both stored as null and read back as "". Looking up "" by
				// name therefore returns the first unnamed column.
				m_name = (value == null || value.Length == 0) ? null : value;
			}
		}

		/// <summary>
		/// Gets or sets ToolTipClickWeight of <see cref="Column">Column</see>.
		/// </summary>
		public float ToolTipClickWeight
		{
			get
			{
				return m_tooltipClickWeight;
			}
			set
			{
				if (m_tooltipClickWeight != value)
				{
					if (value < -1 || value > 100)
						throw new ArgumentOutOfRangeException("ToolTipClickWeight",
							String.Format(CultureInfo.CurrentCulture, "Value of '{1}' is not valid for '{0}'. '{0}' must be between {2} and {3}.", new object[] { 
								"ToolTipClickWeight", value.ToString(CultureInfo.CurrentCulture), (-1).ToString(CultureInfo.CurrentCulture),100.ToString(CultureInfo.CurrentCulture) }));
						
					m_tooltipClickWeight = value;
				}
			}
		}

		/// <summary>
		/// Handles key down event.
		/// </summary>
		private void CustomControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Moves the active cell with the arrow keys when the key was not already handled. Up,
			// Left and Right stay inside the grid's bounds. Down may also move past the last
			// current row while the grid's DbConnector is open. If the column of the cell that was
			// selected before the move uses a custom Auto-edit control, the key is marked handled
			// and editing restarts at the new cell.
			if (!e.Handled && this.Parent != null)
			{
				Cell c = this.Parent.SelectedCell;
				if (this.EditMode == EditMode.Auto)
					switch (e.KeyData)
					{
						case Keys.Up:
							if (this.Parent.ActiveRowIndex > 0)
							{
								this.Parent.ActiveRowIndex--;
								if (c.Column.CellEdit == CellEditType.Custom)
									if (c.Column.EditMode == EditMode.Auto)
									{
										e.Handled = true;
										this.Parent.EditSelectedCell(true, false);
									}
							}
							break;
		
						case Keys.Down:
							if (this.Parent.ActiveRowIndex < this.Parent.Rows.Count - 1 || this.Parent.DbConnector.IsOpen)
							{
								this.Parent.ActiveRowIndex++;
								if (c.Column.CellEdit == CellEditType.Custom)
									if (c.Column.EditMode == EditMode.Auto)
									{
										e.Handled = true;
										this.Parent.EditSelectedCell(true, false);
									}
							}
							break;
		
						case Keys.Left:
							if (this.Parent.ActiveColumnIndex > 0)
							{
								this.Parent.ActiveColumnIndex--;
								if (c.Column.CellEdit == CellEditType.Custom)
									if (c.Column.EditMode == EditMode.Auto)
									{
										e.Handled = true;
										this.Parent.EditSelectedCell(true, false);
									}
							}
							break;
		
						case Keys.Right:
							if (this.Parent.ActiveColumnIndex < this.Parent.Columns.Count - 1)
							{
								this.Parent.ActiveColumnIndex++;
								if (c.Column.CellEdit == CellEditType.Custom)
									if (c.Column.EditMode == EditMode.Auto)
									{
										e.Handled = true;
										this.Parent.EditSelectedCell(true, false);
									}
							}
							break;
					}
			}
		}

		/// <summary>
		/// Indicates, whether the <see cref="Alignment"/> property should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeAlignment()
		{
			// In the designer, a localizable form always serializes alignment, even at TopLeft.
			// The designer type is reached through reflection by name, and any non-bool result
			// counts as not localizable.
			if (this.Site != null && this.Site.DesignMode)
			{
				object isLocalizable = ReflectionHelper.InvokeStaticMethod("Design.ColumnDesigner", "IsLocalizable", new object[] { this.Site });
				if (isLocalizable is bool && (bool)isLocalizable)
					return true;
			}

			return this.Alignment != Alignment.TopLeft;
		}

		/// <summary>
		/// String representation of the <see cref="Column">Column.</see>
		/// </summary>
		/// <returns>The string is <see cref="HeaderText"/> property.</returns>
		public override string ToString()
		{
			return this.m_HeaderText;
		}

		/// <summary>
		/// Copies the specified <see cref="Column">Column.</see>
		/// </summary>
		/// <returns>The new colum object.</returns>
		public virtual Column Clone()
		{
			return new Column(this);
		}

		/// <summary>
		/// The value comes from ImageMember when it is set, otherwise from this column's own
		/// binding, and is read as an index into ImageList. The result is null when there is no
		/// image list, when the value cannot be converted, or when the index is outside 0 to
		/// Count-1.
		/// </summary>
		internal Image GetImage(Cell cell)
		{
			Image img = null;
			object image = null;
			if (m_ImageMember != "")
			{
				image = cell.Row[m_ImageMember];
			}
			else
			{
				image = cell.Row[this];
			}

			if (m_ImageList != null)
			{
				try
				{
					int imageIndex = System.Convert.ToInt32(image);
					if (imageIndex >= 0 && imageIndex < m_ImageList.Images.Count)
						return ImageCache.GlobalCache[m_ImageList, imageIndex];
				}
				catch
				{
				}
			}

			return img;
		}

		/// <summary>
		/// Priority is header, then selection, then alternating, then normal, so a selected
		/// alternating row uses the selection style. An unset style passes null to the grid's
		/// lookup. Without a grid, a new default Style is returned.
		/// </summary>
		internal Style GetStyle(bool header, bool selected, bool alternating)
		{
			string style;
			if (header)
				style = this.m_HeaderStyle;
			else if (selected)
				style = this.m_SelectionStyle;
			else if (alternating)
				style = this.m_AlternatingStyle;
			else
				style = this.m_Style;

			if (this.Parent != null)
				return this.Parent.GetStyle(style, header);

			return new Style();
		}

		/// <summary>
		/// A null cell is treated as the header.
		/// </summary>
		internal Style GetStyle(Cell cell)
		{
			if (cell != null)
				return GetStyle(cell.Header, cell.Selected, cell.Alternating);

			return GetStyle(true, false, false);
		}

		/// <summary>
		/// Called once per column in turn; width and allFillWeight carry what is left for the
		/// columns still to be sized. For Fill with 300 pixels and weights 100, 50 and 50, the
		/// first column gets 100/200*300 = 150, leaving 150 pixels and weight 100. The next gets
		/// 50/100*150 = 75. The result is raised to MinimumWidth before it is subtracted, so later
		/// Fill columns share only what remains.
		/// </summary>
		internal int GetPreferredWidth(Graphics gr, AutoSizeColumnMode autoSizeColumnMode, ref int width, ref float allFillWeight)
		{
			int preferredWidth = 0;
			switch (autoSizeColumnMode)
			{
				case AutoSizeColumnMode.AllCellsExceptHeader:
				case AutoSizeColumnMode.AllCells:
					// The header is measured only when the mode includes the ColumnHeader flag.
					preferredWidth = AutoSizeCellsRecalculate(gr, true, preferredWidth, (autoSizeColumnMode & AutoSizeColumnMode.ColumnHeader) == AutoSizeColumnMode.ColumnHeader);
					break;

				case AutoSizeColumnMode.DisplayedCellsExceptHeader:
				case AutoSizeColumnMode.DisplayedCells:
					preferredWidth = AutoSizeCellsRecalculate(gr, false, preferredWidth, (autoSizeColumnMode & AutoSizeColumnMode.ColumnHeader) == AutoSizeColumnMode.ColumnHeader);
					break;

				case AutoSizeColumnMode.ColumnHeader:
					preferredWidth = AutoSizeHeaderRecalculate(gr);
					break;

				case AutoSizeColumnMode.Fill:
					// Truncation to int drops fractions, so weight 1 of 3 over 100 pixels gives
					// 33.
					preferredWidth = (int)((this.FillWeight / allFillWeight) * width);
					break;

				case AutoSizeColumnMode.NotSet:
				default:
					preferredWidth = this.Width;
					break;
			}

			preferredWidth = preferredWidth < MinimumWidth ? MinimumWidth : preferredWidth;

			width -= preferredWidth;
			if (autoSizeColumnMode == AutoSizeColumnMode.Fill)
				allFillWeight -= FillWeight;

			return preferredWidth;
		}

		private int AutoSizeHeaderRecalculate(Graphics gr)
		{
			if (m_autoSizeHeaderRecalculate)
			{
				// recalculate values (or first time recalculation)
				SizeF sizeF = gr.MeasureString(m_HeaderText, GetStyle(true, false, false).Font);
				// 8 pixels of padding are added to the measured text; cell text gets the same
				// padding.
				m_autoSizeHeaderWidth = (int)sizeF.Width + 8;

				m_autoSizeHeaderRecalculate = false;
			}

			return m_autoSizeHeaderWidth;
		}

		private int AutoSizeCellsRecalculate(Graphics gr, bool allCells, int width, bool withHeader)
		{
			int preferredWidth = width;
			if (Parent != null && Parent.Cells != null)
			{
				// All-cells modes scan every row. Displayed modes scan from the first to the last
				// visible row index. The end index is exclusive in both cases.
				int startIndex = allCells ? 0 : Parent.Cells.FirstVisibleRowIndex;
				int endIndex = allCells ? Parent.Rows.Count : Parent.Cells.LastVisibleRowIndex;

				Style normalStyle = GetStyle(false, false, false);
				Style alternatingStyle = GetStyle(false, false, true);

				// With no rows to scan, the header width is used even for the ExceptHeader modes,
				// so a column with no rows takes its header width rather than 0.
				if (withHeader || ((endIndex - startIndex) <= 0))
					preferredWidth = AutoSizeHeaderRecalculate(gr);

				for (int i = startIndex; i < endIndex; i++)
				{
					Row r = Parent.Rows[i];
					if (r != null)
					{
						// Odd row indexes are formatted and measured with the alternating style.
						Style s = (i % 2) == 1 ? alternatingStyle : normalStyle;
						string valueStr = s.Format(r[this]);
						SizeF sizeF = gr.MeasureString(valueStr, s.Font);
						preferredWidth = (int)sizeF.Width + 8 > preferredWidth ? (int)sizeF.Width + 8 : preferredWidth;
					}
				}
			}

			return preferredWidth;
		}

		private void OnColumnChanged()
		{
			// Any change that can affect text, font or caption invalidates the cached header
			// width, so it is remeasured on the next auto-size pass.
			m_autoSizeHeaderRecalculate = true;
			if (this.Parent != null)
				this.Parent.UpdateLayout();
		}
	}
}

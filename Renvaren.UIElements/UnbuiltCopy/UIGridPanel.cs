using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// A panel that arranges its child controls. The children are arranged inside grid cells.
	/// </summary>
	public class UIGridPanel : UIPanel
	{
		#region GridPositionCollection classes
		/// <summary>
		/// Collection of grid positions.
		/// </summary>
		public class GridPositionCollection : CollectionBase, IUISerializable
		{
			UIGridPanel m_owner;
			bool m_isColumn;
			/// <summary>
			/// Constructor.
			/// </summary>
			public GridPositionCollection(UIGridPanel owner, bool isColumn)
			{
				m_isColumn = isColumn;
				m_owner = owner;
			}
			/// <summary>
			/// Adds the <see cref="GridPosition"/> to the collection.
			/// </summary>
			/// <param name="value">The <see cref="GridPosition"/> to add.</param>
			/// <returns>The index of the new <see cref="GridPosition"/>.</returns>
			public int Add(GridLinePosition value)
			{
				return this.List.Add(value);
			}
			/// <summary>
			/// Inserts the <see cref="GridPosition"/> into the collection at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index where <paramref name="value"/> should be inserted.</param>
			/// <param name="value">The <see cref="GridPosition"/> to insert.</param>
			public void Insert(int index, GridLinePosition value)
			{
				List.Insert(index, value);
			}
            /// <summary>
            /// Removes the specified <see cref="GridPosition"/> from the collection.
            /// </summary>
            /// <param name="value">The <see cref="GridPosition"/> to remove.</param>
			public void Remove(GridLinePosition value)
			{
				List.Remove(value);
			}
			/// <summary>
			/// Determines whether the collection contains a specific <see cref="GridPosition"/>.
			/// </summary>
			/// <param name="value">The <see cref="GridPosition"/> to search for in the collection.</param>
			/// <returns>
			/// <b>true</b> if the collection contains the specified <see cref="GridPosition"/>; otherwise, <b>false</b>.
			/// </returns>
			public bool Contains(GridLinePosition value)
			{
				return List.Contains(value);
			}
			/// <summary>
			/// Returns the index of the <see cref="GridPosition"/> in the collection.
			/// </summary>
			/// <param name="value">The <see cref="GridPosition"/> whose index is retrieved.</param>
			/// <returns>The index of the specified <see cref="GridPosition"/> in the collection, if found; otherwise, -1.</returns>
			public int IndexOf(GridLinePosition value)
			{
				return List.IndexOf(value);
			}
			/// <summary>
			/// Returns or sets the <see cref="GridPosition"/> value at a specified index.
			/// </summary>
			[XmlIgnore]
			public GridLinePosition this[int index]
			{
				get 
				{ 
					// An out-of-range index returns null instead of throwing, and an out-of-range
					// set is ignored.
					if(index < 0 || index >= List.Count)
						return null;
					return (GridLinePosition)(InnerList[index]);
				}
                set
                {
                    if (index >= 0 && index < List.Count)
                        List[index] = value;
                }
			}
			/// <summary>
			/// Multiplies only absolute line values by the factor. For example, 20 becomes 40 at
			/// factor 2, while percentage values are left unchanged.
			/// </summary>
			internal  void Scale(float factor)
			{
				foreach(GridLinePosition pos in this)
				{
					if(pos.ValueType == GridLineValueType.Absolute)
						pos.Value *= factor;
				}
			}
			#region CollectionBase members
			/// <summary>
			/// Performs additional custom processes after inserting a new element into the <see cref="GridPositionCollection"/> instance.
			/// </summary>
			/// <param name="index">The zero-based index at which to insert <paramref name="value"/>.</param>
			/// <param name="value">The new value of the element at <paramref name="index"/>.</param>
			protected override void OnInsertComplete(int index, object value)
			{
				m_owner.OnPositionAdded(value as GridLinePosition, m_isColumn);
				base.OnInsertComplete (index, value);
			}
			/// <summary>
			/// Performs additional custom processes after removing an element from the <see cref="GridPositionCollection"/> instance.
			/// </summary>
			/// <param name="index">The zero-based index at which <paramref name="value"/> can be found.</param>
			/// <param name="value">The value of the element to remove from <paramref name="index"/>.</param>
			protected override void OnRemoveComplete (int index, object value)
			{
				m_owner.OnPositionRemoved(value as GridLinePosition, m_isColumn);
				base.OnRemoveComplete (index, value);
			}
			/// <summary>
			/// Performs additional custom processes when clearing the contents of the <see cref="GridPositionCollection"/> instance.
			/// </summary>
			protected override void OnClearComplete ()
			{
				m_owner.OnPositionReset(m_isColumn);
				base.OnClearComplete ();
			}
			#endregion CollectionBase members
			#region IUISerializable Members
			/// <summary>
			/// Reads object data (stored in XML format) into this collection.
			/// </summary>
			/// <param name="reader">The XML data store object for the serialized object.</param>
			public void ReadXml(Renvaren.UIElements.UIReader reader)
			{
				reader.ReadCollection(this, "Grid", typeof(GridLinePosition));
			}
			/// <summary>
			/// Writes the object data for this collection to the specified XML writer.
			/// </summary>
			/// <param name="writer">The <see cref="UIWriter"/> object where the data is written.</param>
			/// <param name="name">Attribute that identifies the serialized object data.</param>
			public void WriteXml(Renvaren.UIElements.UIWriter writer, string name)
			{
				writer.WriteCollection(this, name, "Grid", false);
			}
			#endregion IUISerializable Members
		}
		#endregion GridPositionCollection classes

		#region UIGridPanelElementCollection class
		/// <summary>
		/// A collection that stores <see cref="UIElement"/> objects in UIGridPanel.
		/// </summary>
		public class UIGridPanelElementCollection : UIElement.UIElementCollection
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="UIGridPanelElementCollection"/> in the specified element.
			/// </summary>
			/// <param name="parent">The <see cref="UIGridPanel"/> to contain this collection.</param>
			public UIGridPanelElementCollection(UIGridPanel parent) : base(parent)
			{
			}
			/// <summary>
			/// Adds a <see cref="UIElement"/> to the end of the collection in position (0,0)
			/// </summary>
			/// <param name="value">The <see cref="UIElement"/> to add.</param>
			/// <returns>The position into which the new element was inserted.</returns>
			public override int Add(UIElement value)
			{
				return Add(value, 0, 0);
			}
			/// <summary>
			/// Adds a <see cref="UIElement"/> to the end of the collection in specified position
			/// </summary>
			/// <param name="value">The <see cref="UIElement"/> to add.</param>
			/// <param name="col">Column index of the first <see cref="GridLocation"/>.</param>
			/// <param name="row">Row index of the first <see cref="GridLocation"/>.</param>
			/// <returns>The position into which the new element was inserted.</returns>
			public int Add(UIElement value, int col, int row)
			{
				return Add(value, col, row, 1, 1);
			}
			/// <summary>
			/// Adds a <see cref="UIElement"/> to the end of the collection.
			/// </summary>
			/// <param name="value">The <see cref="UIElement"/> to add.</param>
			/// <param name="col">Column index of the first <see cref="GridLocation"/>.</param>
			/// <param name="row">Row index of the first <see cref="GridLocation"/>.</param>
			/// <param name="colSpan">Specifies the number of columns a <see cref="GridLocation"/> should span.</param>
			/// <param name="rowSpan">Specifies the number of rows a <see cref="GridLocation"/> should span.</param>
			/// <returns>The position into which the new element was inserted.</returns>
			public int Add(UIElement value, int col, int row, int colSpan, int rowSpan)
			{
				return Add(value, new GridLocation(col, row, colSpan, rowSpan));
			}
			/// <summary>
			/// Adds a <see cref="UIElement"/> to the end of the collection.
			/// </summary>
			/// <param name="value">The <see cref="UIElement"/> to add.</param>
			/// <param name="location">The <see cref="GridLocation"/> value.</param>
			/// <returns>The position into which the new element was inserted.</returns>
			public int Add(UIElement value, GridLocation location)
			{
				// The element is added first, and its GridLocation is set after the add. A child
				// added with an empty location is therefore auto-placed in OnControlAdded, and the
				// explicit location then replaces that placement.
				int result = base.Add(value);
				value.GridLocation = location;
				return result;
			}
			#region Atached properties of children
			/// <summary>
			/// Gets the <see cref="GridLocation"/> of given <see cref="UIElement"/>.
			/// </summary>
			/// <param name="ctrl">The <see cref="UIElement"/> to probe for its <see cref="GridLocation"/>.</param>
			/// <returns>The <see cref="GridLocation"/> of given <see cref="UIElement"/>.</returns>
			public GridLocation GetGridPosition(UIElement ctrl)
			{
				if(ctrl== null)
					return GridLocation.Empty;
				return ctrl.GridLocation;
			}
			/// <summary>
            /// Sets the <see cref="GridLocation"/> for given <see cref="UIElement"/>.
			/// </summary>
			/// <param name="ctrl">The <see cref="UIElement"/> to probe for its <see cref="GridLocation"/>.</param>
			/// <param name="gridLocation">The value that specifies the <see cref="GridLocation"/> of the given <see cref="UIElement"/>.</param>
			public void SetGridPosition(UIElement ctrl, GridLocation gridLocation)
			{
				if(ctrl != null)
					ctrl.GridLocation = gridLocation;
			}
			#endregion
		}
		#endregion UIGridPanelElementCollection class

		private GridPositionCollection m_columns;
		private GridPositionCollection m_rows;
		private bool m_bRecalculateRowCol = true;
		private Thickness m_childPadding = Thickness.Empty;
		private int m_ctrlIndex;
		/// <summary>
		/// Constructor.
		/// </summary>
		public UIGridPanel() : base()
		{
			ResetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged);
			m_columns = new GridPositionCollection(this, true);
			m_rows = new GridPositionCollection(this, false);
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="src">Source control.</param>
		public UIGridPanel(UIScrollView src) : base(src)
		{
			ResetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged);
			m_columns = new GridPositionCollection(this, true);
			m_rows = new GridPositionCollection(this, false);
		}
		#region properties
		/// <summary>
		/// Gets a collection representing the columns of a <see cref="UIGridPanel"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridPositionCollection Columns
		{
			get{return m_columns;}
		}
		/// <summary>
		/// Gets a collection representing the rows of a <see cref="UIGridPanel"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridPositionCollection Rows
		{
			get{return m_rows;}
		}
		/// <summary>
		/// Adds a new row with default height of zero. To set the height use Rows.Add(GridLinePosition).
		/// </summary>
		public void AddRow()
		{
			Rows.Add(new GridLinePosition(0));
		}
		/// <summary>
		/// Adds a new row with given height. The height is either percentage or absolute value.
		/// </summary>
		/// <param name="height">The height.</param>
		/// <param name="percentage">If <b>true</b> the <paramref name="height"/> is in %.</param>
		public void AddRow(double height, bool percentage)
		{
			// A double is read as a percentage, and an int cast is read as an absolute value. The
			// cast truncates fractional pixels.
			if(percentage)
				Rows.Add(new GridLinePosition(height));
			else
				Rows.Add(new GridLinePosition((int)height));
		}
		/// <summary>
		/// Adds a new column with default height of zero. To set the width use Columns.Add(GridLinePosition).
		/// </summary>
		public void AddColumn()
		{
			Columns.Add(new GridLinePosition(0));
		}
		/// <summary>
		/// Adds a new column with given width. The width is either percentage or absolute value.
		/// </summary>
		/// <param name="width">The height.</param>
		/// <param name="percentage">If <b>true</b> the <paramref name="width"/> is in %.</param>
		public void AddColumn(double width, bool percentage)
		{
			if(percentage)
				Columns.Add(new GridLinePosition(width));
			else
				Columns.Add(new GridLinePosition((int)width));
		}
		/// <summary>
		/// Shows or hides a column in <see cref="UIGridPanel"/>.
		/// </summary>
		/// <param name="col">The column index.</param>
		/// <param name="bShow">If <b>true</b> the column is shown, otherwise hidden.</param>
		/// <returns>Returns <b>true</b> if value has been changed. Returns <b>false</b> otherwise.</returns>
		public bool ShowColumn(int col, bool bShow)
		{
			// Recalculates only when visibility actually changes. The flag is set first, because
			// RecalculateColumnRowValues does nothing while the flag is clear.
			if(col >= 0 && col < m_columns.Count && m_columns[col].Visible != bShow)
			{
				m_columns[col].Visible = bShow;
				m_bRecalculateRowCol = true;
				RecalculateColumnRowValues(true);
				Invalidate();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Shows or hides a row in <see cref="UIGridPanel"/>.
		/// </summary>
		/// <param name="row">The row index.</param>
		/// <param name="bShow">If <b>true</b> the row is shown, otherwise hidden.</param>
		/// <returns>Returns <b>true</b> if value has been changed. Returns <b>false</b> otherwise.</returns>
		public bool ShowRow(int row, bool bShow)
		{
			if(row >= 0 && row < m_rows.Count && m_rows[row].Visible != bShow)
			{
				m_rows[row].Visible = bShow;
				m_bRecalculateRowCol = true;
				RecalculateColumnRowValues(true);
				Invalidate();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Gets or sets the padding.
		/// </summary>
		/// <value>The padding of all children. Defaults to <see cref="Thickness.Empty"/>.</value>
		/// <remarks>The padding helps to separate cells by extending an empty space around the cell boundaries of each child.</remarks>
		[XmlAttribute]
		public Thickness CellPadding 
		{
			get{return m_childPadding;}
			set
			{
				if(m_childPadding != value)
				{
					m_childPadding = value;
					// While layout is suspended the children are not moved. The new padding takes
					// effect at the next layout pass.
					if(!IsLayoutSuspended)
						foreach(UIElement ctrl in Children)
							ChildPositionChanged(ctrl);
				}
			}
		}
		private bool ShouldSerializeCellPadding()
		{
			return !m_childPadding.IsEmpty;
		}
		#endregion properties

		#region Atached properties of children
		/// <summary>
		/// Gets the <see cref="GridLocation"/> of given <see cref="UIElement"/>.
		/// </summary>
		/// <param name="ctrl">The <see cref="UIElement"/> to probe for its <see cref="GridLocation"/>.</param>
		/// <returns>The <see cref="GridLocation"/> of given <see cref="UIElement"/>.</returns>
		public GridLocation GetGridPosition(UIElement ctrl)
		{
			if(ctrl== null)
				return GridLocation.Empty;
			return ctrl.GridLocation;
		}
		/// <summary>
		/// Sets the <see cref="GridLocation"/> for given <see cref="UIElement"/>.
		/// </summary>
		/// <param name="ctrl">The <see cref="UIElement"/> to probe for its <see cref="GridLocation"/>.</param>
		/// <param name="col">Column index of the first <see cref="GridLocation"/>.</param>
		/// <param name="row">Row index of the first <see cref="GridLocation"/>.</param>
		public void SetGridPosition(UIElement ctrl, int col, int row)
		{
			SetGridPosition(ctrl, col,row, 1, 1);
		}
		/// <summary>
		/// Sets the <see cref="GridLocation"/> for given <see cref="UIElement"/>.
		/// </summary>
		/// <param name="ctrl">The <see cref="UIElement"/> to probe for its <see cref="GridLocation"/>.</param>
		/// <param name="col">Column index of the first <see cref="GridLocation"/>.</param>
		/// <param name="row">Row index of the first <see cref="GridLocation"/>.</param>
		/// <param name="colSpan">Specifies the number of columns a <see cref="GridLocation"/> should span.</param>
		/// <param name="rowSpan">Specifies the number of rows a <see cref="GridLocation"/> should span.</param>
		public void SetGridPosition(UIElement ctrl, int col, int row, int colSpan, int rowSpan)
		{
			SetGridPosition(ctrl, new GridLocation(col, row, colSpan, rowSpan));
		}
		/// <summary>
		/// Sets the <see cref="GridLocation"/> for given <see cref="UIElement"/>.
		/// </summary>
		/// <param name="ctrl">The <see cref="UIElement"/> to probe for its <see cref="GridLocation"/>.</param>
		/// <param name="gridLocation">The value that specifies the <see cref="GridLocation"/> of the given <see cref="UIElement"/>.</param>
		public void SetGridPosition(UIElement ctrl, GridLocation gridLocation)
		{
			if(ctrl != null)
				ctrl.GridLocation = gridLocation;
		}
		/// <summary>
		/// Returns false and does nothing while layout is suspended. The full recalculation happens
		/// once layout resumes.
		/// </summary>
		internal bool UpdateGridPosition(UIElement ctrl)
		{
			if(!IsLayoutSuspended)
			{
				RecalculateColumnRowValues(false);
				if(!ctrl.IsTemplate)
					return ChildPositionChanged(ctrl);
			}
			return false;
		}
		#endregion Atached properties of children
		/// <summary>
		/// Scale element to new size.
		/// </summary>
		/// <param name="factor">Scale factor.</param>
		/// <param name="specified">Bounds.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Only absolute lines are scaled. Percentage and auto lines follow the panel size on
			// their own.
			m_bRecalculateRowCol = true;
			m_columns.Scale(factor.Width);
			m_rows.Scale(factor.Height);
			m_childPadding.Scale(factor.Width, factor.Height);
			base.ScaleElement (factor, specified);
		}
		/// <summary>
		/// Gets the area where given <see cref="UIElement"/> resides.
		/// </summary>
		/// <param name="ctrl">The child <see cref="UIElement"/> for which to return its area.</param>
		/// <returns>The area of the child <see cref="UIElement"/>.</returns>
		protected internal override Rectangle GetElementArea(UIElement ctrl)
		{
			if((IsScroller(ctrl)))
				return base.GetElementArea(ctrl);
			GridLocation loc = ctrl.GridLocation;

			Size area = ChildrenArea;

			int left = m_childPadding.Left;
			int top = m_childPadding.Top;
			int width = area.Width;
			int height = area.Height;
			int rowCount = Rows.Count;
			int colCount = Columns.Count;
			if( m_bRecalculateRowCol )
				RecalculateColumnRowValues(true);

			// With no columns or rows defined, the child fills the whole children area minus
			// CellPadding on that axis.
			if(colCount > 0)
			{
				int startCoulmn = loc.Column;
				if(startCoulmn < 0)
					startCoulmn = 0;
				if(startCoulmn >= colCount)
					return Rectangle.Empty;
				int stopColumn = startCoulmn + loc.ColumnSpan - 1;
				left += m_columns[startCoulmn].m_from;
				if(stopColumn < colCount)
					width = m_columns[stopColumn].m_to;
			}
			// Here width holds the right edge, so subtracting left turns it into a width. For
			// example, with padding 2, from = 10 and to = 50, left = 12 and width = 50 - 2 - 12 =
			// 36.
			width -= m_childPadding.Right;
			width -= left;

			if(rowCount > 0)
			{
				int startRow = loc.Row;
				if(startRow < 0)
					startRow = 0;
				if(startRow >= rowCount)
					return Rectangle.Empty;
				int stopRow = startRow + loc.RowSpan - 1;
				top += m_rows[startRow].m_from;
				if(stopRow < rowCount)
					height = m_rows[stopRow].m_to;
			}
			height -= m_childPadding.Bottom;
			height -= top;
			
			return new Rectangle(left, top, width, height);
		}
		/// <summary>
		/// Callback method called when child position changed.
		/// </summary>
		/// <param name="ctrl">The child.</param>
		/// <returns><b>true</b> if position has been changed. Otherwise <b>false</b>.</returns>
		internal override bool ChildPositionChanged(UIElement ctrl)
		{
			Rectangle area = GetElementArea(ctrl);
			ctrl.SetGridPanelPosition(area, true);
			return true;
		}
		/// <summary>
		/// Runs only when the dirty flag is set. If layout is suspended or the children area is
		/// still empty, the flag stays set and LayoutUpdated is flagged so that the work is retried
		/// later.
		/// </summary>
		private void RecalculateColumnRowValues(bool bRecalculateChildren)
		{
			if(m_bRecalculateRowCol)
			{
				if(!IsLayoutSuspended)
				{
					Size area = Size.Empty;
					Size childArea = ChildrenArea;
					Size contentSize = ContentSize;
					if(childArea.Width > 0 && childArea.Height > 0)
					{
						// The flag is cleared before recalculating, because SetPanelSize and
						// ChildPositionChanged can call back into GetElementArea, which checks
						// this flag.
						m_bRecalculateRowCol = false;
						area.Height = RecalculateValues(m_rows, childArea.Height);
						area.Width = RecalculateValues(m_columns, childArea.Width);
						// Touch scrolling is enabled only on the axes where the computed document
						// exceeds the visible content size.
						if(SetPanelSize(area))
						{
							ScrollDirection s = ScrollDirection.None;
							area = DocumentSizeInPixels;
							if(area.Width > contentSize.Width && area.Height > contentSize.Height)
								s = ScrollDirection.BothSingle;
							else if(area.Width > contentSize.Width)
								s = ScrollDirection.Horizontal;
							else if(area.Height > contentSize.Height)
								s = ScrollDirection.Vertical;
							TouchScrollDirection = s;
						}
						if( bRecalculateChildren)
							foreach(UIElement ctrl in Children)
								ChildPositionChanged(ctrl);
						return;
					}
				}
				SetFlags(ElementInternalFlags.LayoutUpdated);
			}
		}
		/// <summary>
		/// Lays out one axis: visible absolute lines keep their fixed size, percentage lines share
		/// what remains, and zero-valued absolute lines split what the percentages leave. Returns
		/// the total extent, which is the sum of visible line sizes, or the full size when there
		/// are no lines.
		/// </summary>
		private int RecalculateValues(GridPositionCollection values, int size)
		{
			if(values.Count == 0)
				return size;
			int zeroCount = 0;
			int valueSize = 0;
			double totalPercentage = 0;
			double normalization = 1;
			int i;
			GridLinePosition pos;
			for(i=0; i<values.Count; i++)
			{
				pos = values[i];
				if(pos.m_visible)
				{
					pos.m_to = 0;
					if(pos.ValueType == GridLineValueType.Percentage)
						totalPercentage += pos.Value;
					else
					{
						// An absolute value of zero marks an auto line that takes an equal share
						// of the leftover space rather than a fixed size.
						if(pos.Value == 0)
							zeroCount++;
						else
						{
							pos.m_to = ((int)pos.Value);
							valueSize += pos.m_to;
							values[i] = pos;
						}
					}
				}
			}
			// Space left after fixed lines. If the fixed lines overflow the size, percentage and
			// auto lines all get zero and the total exceeds the size, which leads to scrolling.
			int clientSize = size - valueSize;
			int singleSpace = 0, lastSingle = 0;
			if(clientSize < 0)
				clientSize = 0;
			else
			{
				int pSpace;
				// Percentages summing above 100 are scaled down proportionally. For example, 60% +
				// 90% = 150% gives a normalization of 100/150, so the lines get 40% and 60% of the
				// space.
				if(totalPercentage > 100)
					normalization = 100 / totalPercentage;
				if(zeroCount > 0)
				{
					// Auto lines share whatever the percentages leave. For example, with
					// clientSize 200, 50% in use and 3 auto lines, pSpace = 100, singleSpace = 33
					// and lastSingle = 34, so the rounding remainder goes to the last auto line.
					double dd = clientSize * (100 - totalPercentage * normalization);
					pSpace = (int)(dd / 100);
					singleSpace = pSpace / zeroCount;
					lastSingle = pSpace - (zeroCount-1)*singleSpace;
				}
			}
			int fromValue = 0;
			for(int j=0; j<values.Count; j++)
			{
				GridLinePosition pos2 = values[j];
				if(pos2.m_visible)
				{
					if(pos2.ValueType == GridLineValueType.Percentage)
					{
						double dd = (clientSize * pos2.Value) * normalization;
						pos2.m_to = (int)(dd/100);
					}
					else if(pos2.Value == 0)
					{
						// Counting down means the final auto line visited receives lastSingle,
						// which carries the rounding remainder.
						zeroCount--;
						pos2.m_to = zeroCount > 0 ? singleSpace : lastSingle;
					}
					// m_to was holding the line's size until now. It becomes the end offset, so
					// lines sit back to back from 0 and hidden lines take no space.
					pos2.m_from = fromValue;
					pos2.m_to += fromValue;
					fromValue = pos2.m_to;
					values[j] = pos2;
				}
				else
				{
					// A hidden line collapses to zero width at the current offset, so spans that
					// touch it still resolve to a valid from/to pair.
					pos2.m_from = fromValue;
					pos2.m_to = fromValue;
				}
			}
			return fromValue;
		}
		/// <summary>
		/// Creates a new instance of the <see cref="UIGridPanelElementCollection"/> class.
		/// </summary>
		/// <returns>A <see cref="UIGridPanelElementCollection"/> used to store child <see cref="UIElement"/> objects.</returns>
		protected override UIElementCollection CreateElementCollection()
		{
			return new UIGridPanelElementCollection(this);
		}
		/// <summary>
		/// A collection representing the <see cref="UIElement"/> objects contained by this <see cref="UIGridPanel"/>.
		/// </summary>
		/// <value>A <see cref="UIGridPanelElementCollection"/> that contains the collection of child <see cref="UIElement"/> objects. The default is an empty collection.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new UIGridPanelElementCollection Children
		{
			get{return (UIGridPanelElementCollection)base.Children;}
		}
		/// <summary>
		/// Implements desired resizing behavior for derived classes. 
		/// Implements desired resizing behavior for derived classes. 
		/// NOTE: base method have not to be called when inheriting this class.
		/// </summary>
		/// <param name="contentSize">Suggested size.</param>
		/// <returns>The calculated desired size.</returns>
		protected override Size OnRearrange(Size contentSize)
		{
			// A panel without both rows and columns reports no desired size.
			if(Columns == null || Columns.Count == 0 || Rows == null || Rows.Count == 0)
				return Size.Empty;
			RecalculateColumnRowValues(true);
			return DocumentSize;
		}
		/// <summary>
		/// Overload this method to control what is done when min size of document document changed.
		/// </summary>
		protected override void OnDocumentMinSizeChanged()
		{
			m_bRecalculateRowCol = true;
			base.OnDocumentMinSizeChanged ();
		}
		/// <summary>
		/// Adjusts child elements according to rearrange logic of this element
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
			base.OnLayoutUpdated();
		}
		/// <summary>
		/// Occures when size of <see cref="UIGridPanel"/> changes.
		/// </summary>
		/// <param name="newCtrlSize">The new size.</param>
		protected override void OnResize(Size newCtrlSize)
		{
			// The base resize runs first, so the recalculation below sees the new children area.
			m_bRecalculateRowCol = true;
			base.OnResize (newCtrlSize);
			RecalculateColumnRowValues(true);
		}
		internal override void SetDefaultChildBehavior(UIElement element)
		{
			element.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
		}
		internal override void InitChildLayout(UIElement element)
		{
			element.m_layout = ElementLayout.Empty;
		}
		/// <summary>
		/// Called when a new <see cref="UIElement"/> is added in <see cref="Children"/>.
		/// </summary>
		protected internal override void OnControlAdded(UIElementIndexEventArgs e)
		{
			// Children added without a location are placed row-major in order of addition, using
			// the column count. With no columns defined, each child goes on a new row in column 0.
			if(e.Element!= null && e.Element.GridLocation == GridLocation.Empty)
			{
				// This local holds the column count despite its name.
				int rowCount = m_columns.Count;
				if(rowCount > 0)
				{
					int col = m_ctrlIndex % rowCount;
					int row = m_ctrlIndex / rowCount;
					e.Element.GridLocation = new GridLocation(col, row);
				}
				else
					e.Element.GridLocation = new GridLocation(0, m_ctrlIndex);
			}
			// The counter counts additions and removals, not positions, so removing a child shifts
			// where later auto-placed children land.
			m_ctrlIndex++;
			base.OnControlAdded (e);
		}
		/// <summary>
		/// Called when a <see cref="UIElement"/> is removed from <see cref="Children"/>.
		/// </summary>
		protected internal override void OnControlRemoved(UIElementIndexEventArgs e)
		{
			m_ctrlIndex--;
			base.OnControlRemoved (e);
		}
		/// <summary>
		/// Called when a <see cref="GridLinePosition"/> is added to the Rows or Columns collection.
		/// </summary>
		/// <param name="pos"><see cref="GridLinePosition"/> that was added.</param>
		/// <param name="isColumn"><b>true</b> if <paramref name="pos"/> belongs to Columns collection; 
		/// <b>false</b> if <paramref name="pos"/> belongs to Rows collection.</param>
		protected virtual void OnPositionAdded(GridLinePosition pos, bool isColumn)
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
		}
		/// <summary>
		/// Called when a <see cref="GridLinePosition"/> is removed to the Rows or Columns collection.
		/// </summary>
		/// <param name="pos"><see cref="GridLinePosition"/> that was removed.</param>
		/// <param name="isColumn"><b>true</b> if <paramref name="pos"/> belongs to Columns collection; 
		/// <b>false</b> if <paramref name="pos"/> belongs to Rows collection.</param>
		protected virtual void OnPositionRemoved(GridLinePosition pos, bool isColumn)
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
		}
		private void OnPositionReset(bool m_isColumn)
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
		}
	}

	#region UIBaseForm base class
	/// <summary>
	/// The base class for the forms derived from <see cref="UIBaseForm"/>.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public abstract class UIBaseForm : UIGridPanel
	{
		#region UIFormButtons class
		/// <summary>
		/// Defined OK, Cancel, Yes and No buttons that can be shown on a form.
		/// </summary>
		public class UIFormButtons : UIUniformGrid
		{
			/// <summary>
			/// The size of the button slot array, indexed by the FormButtonsType value.
			/// </summary>
			private const int FormButtonCount = 4;
			/// <summary>
			/// Constructor.
			/// </summary>
			public UIFormButtons(UIBaseForm owner)
			{
				m_owner = owner;
				Rows = 1;
				Name = "FormButtons";
				SetFlags(ElementInternalFlags.TransparentMouse);
			}
			/// <summary>
			/// Scales the element to new size.
			/// </summary>
			/// <param name="factor">Scale factor.</param>
			/// <param name="specified">Bounds.</param>
			protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
			{
				base.ScaleElement (factor, specified);
			}
			/// <summary>
			/// Returns a button of given id.
			/// </summary>
			/// <param name="id">Button id.</param>
			/// <returns>The button with requested id.</returns>
			public UIButton Button(FormButtonsType id)
			{
				if (m_buttons[(int)id] == null)
				{
					UIButton btn = new UIButton();
					btn.Visible = false;
					btn.Name = id.ToString();
					if(m_buttonSize.Height == 0)
						btn.Layout = new ElementLayout(HAlignment.Center, VAlignment.Stretch, Thickness.Empty, m_buttonSize);
					else
						btn.Layout = new ElementLayout(HAlignment.Center, VAlignment.Bottom, Thickness.Empty, m_buttonSize);
					btn.Click += new UIMouseEventHandler(this.OnButtonPressed);
					m_buttons[(int)id] = btn;
				}
				return m_buttons[(int)id];
			}
			/// <summary>
			/// Adds given button to the form.
			/// </summary>
			/// <param name="id">Button id.</param>
			/// <param name="text">Button's text.</param>
			/// <param name="hAlignment">Horizontal alignment.</param>
			/// <returns>The button with requested id.</returns>
			public UIButton AddButton(FormButtonsType id, string text, HAlignment hAlignment)
			{
				UIButton btn = Button(id);
				Children.Add(btn);
				if(hAlignment != btn.HorizontalAlignment)
				{
					if(m_buttonSize.Height == 0)
						btn.Layout = new ElementLayout(hAlignment, VAlignment.Stretch, Thickness.Empty, m_buttonSize);
					else
						btn.Layout = new ElementLayout(hAlignment, VAlignment.Bottom, Thickness.Empty, m_buttonSize);
				}
				// Text that is already set is kept, so adding a button again does not overwrite
				// custom text.
				if(string.IsNullOrEmpty(btn.Text))
					btn.Text = text;
				btn.Visible = true;
				return btn;
			}
			/// <summary>
			/// Removes all buttons from the form.
			/// </summary>
			public void RemoveButtons()
			{
				Children.Clear();
			}

			#region properties
			/// <summary>
			/// Gets or sets the default width for all buttons.
			/// </summary>
			public int ButtonWidth
			{
				get{return m_buttonSize.Width;}
				set
				{
					if(m_buttonSize.Width != value)
					{
						m_buttonSize = new Size(value, m_buttonSize.Height);
						for (int i = 0; i < FormButtonCount; i++)
						{
							if (m_buttons[i] != null)
								m_buttons[i].Size = m_buttonSize;
						}
						m_owner.OnButtonBarChanged();
					}
				}
			}
			/// <summary>
			/// Gets or sets the default size for all buttons.
			/// </summary>
			public Size ButtonSize
			{
				get{return m_buttonSize;}
				set
				{
					if(m_buttonSize != value)
					{
						m_buttonSize = value;
						for (int i = 0; i < FormButtonCount; i++)
						{
							if (m_buttons[i] != null)
								m_buttons[i].Size = m_buttonSize;
						}
						m_owner.OnButtonBarChanged();
					}
				}
			}
			#endregion
			#region event handlers
			/// <summary>
			/// Maps the clicked button back to its id before raising the owner's event. Clicks from
			/// any other sender are ignored.
			/// </summary>
			private void OnButtonPressed(object sender, UIMouseEventArgs e)
			{
				if (sender == m_buttons[(int)FormButtonsType.ButtonCustom2])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonCustom2));
				}
				else if (sender == m_buttons[(int)FormButtonsType.ButtonCustom1])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonCustom1));
				}
				else if (sender == m_buttons[(int)FormButtonsType.ButtonOK])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonOK));
				}
				else if (sender == m_buttons[(int)FormButtonsType.ButtonCancel])
				{
					m_owner.OnButtonPressed(new FormButtonPressedEventArgs(FormButtonsType.ButtonCancel));
				}
			}
			#endregion event handlers
			#region variables
			private UIButton[] m_buttons = new UIButton[FormButtonCount];
			private UIBaseForm m_owner;
			/// <summary>
			/// Height 0 means the buttons stretch to the bar's row height, and the bar row is not
			/// resized to fit them.
			/// </summary>
			private Size m_buttonSize = new Size(65, 0);
			#endregion variables
		}
		#endregion UIFormButtons class

		#region variables
		private UILabel m_title;
		private UIFormButtons m_buttonBar;
		internal bool IsInitialized;
		private UIControl m_contentElement;
		#endregion variables
		/// <summary>
		/// Constructor.
		/// </summary>
		public UIBaseForm() : base()
		{
			// Row 0 holds the title, row 1 the content as an auto row taking the remaining space,
			// and row 2 the button bar. A single auto column spans the full width. The title and
			// bar heights are replaced in InitializeComponent.
			Rows.Add(new GridLinePosition(20));
			Rows.Add(new GridLinePosition(0));
			Rows.Add(new GridLinePosition(30));
			Columns.Add(new GridLinePosition(0));
		}
		#region properties
		/// <summary>
		/// Gets the element that represenst form's title.
		/// </summary>
		public UILabel Title
		{
			get
			{
				if(m_title == null)
					m_title = new UILabel()
					{
						Name = "Title",
						AutoSize = false,
						Layout = ElementLayout.Empty,
						Padding = new Thickness(5,5,5,0),
						Font = Themes.UIThemeManager.CurrentTheme.m_fonts.Title,
						ForeColor = Color.DarkGray,
						ForeShadow = Color.White,
						TextAlignment = Renvaren.Drawing.Alignment.TopLeft,
					};
				return m_title;
			}
		}
		#endregion properties
		/// <summary>
		/// Calculates the minimal size of the form from its content, title and button bar.
		/// </summary>
		/// <returns>The desired content size.</returns>
		protected override Size OnCalculateDesiredContentSize()
		{
			if(m_minFormSize.Width == 0 && IsInitialized)
			{
				int i = ButtonBar.Children.Count;
				// Minimum width to fit all buttons. For example, 3 buttons of width 65 at 5px
				// spacing need (65 + 5) * 3 = 210 before DPI scaling.
				int width = (ButtonBar.ButtonWidth + Constants.DPIScaleX(5)) * i;
				m_minFormSize = ContentElement.DesiredSize;
				m_minFormSize.Width += Constants.DPIScaleX(10);
				m_minFormSize.Height += Rows[0].Visible ? (int)(Rows[0].Value) : Title.Padding.Top;
				m_minFormSize.Height += Rows[2].Visible ? (int)Rows[2].Value : ButtonBar.Padding.Bottom;
				if(m_minFormSize.Width < width)
					m_minFormSize.Width = width;
			}
			return m_minFormSize;
		}
		/// <summary>
		/// Method is overridden to suppress scalling when form is displayed with <see cref="Screen"/>.
		/// </summary>
		/// <param name="factor">Scale factor.</param>
		/// <param name="specified">Bounds.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if(!IsScaled)
				base.ScaleElement (factor, specified);
		}
		/// <summary>
		/// Gets the object that represents the button bar of the form.
		/// </summary>
		public UIFormButtons ButtonBar
		{
			get
			{
				if(m_buttonBar == null)
					m_buttonBar = new UIFormButtons(this)
												{
													Layout = ElementLayout.Empty,
													Padding = new Thickness(5),
												};
				return m_buttonBar;
			}
		}
		/// <summary>
		/// Gets the element that represenst form's content.
		/// Derived class has to override <see cref="CreateContentElement"/> to return a value.
		/// </summary>
		public UIControl ContentElement
		{
			get
			{
				if(m_contentElement == null)
					m_contentElement = CreateContentElement();
				return m_contentElement;
			}
		}
		/// <summary>
		/// Hides the form.
		/// </summary>
		public void CloseForm()
		{
			if(IsContainersPanel)
				ElementContainer.Visible = false;
			else
				Visible = false;
		}
		/// <summary>
		/// Initializes the user interface of the form, and adds it into given parent control.
		/// </summary>
		/// <param name="parent">The parent control that contains the form.</param>
		/// <param name="desiredSize">If <b>empty</b> the form is resized to its desired size, otherwise the size is set to that size.</param>
		public void InitializeComponent(UIControl parent, Size desiredSize)
		{
			SetContainer(parent.ElementContainer, parent);
			InitializeComponent(desiredSize);
		}
		/// <summary>
		/// Creates the user interface of the form. The form must be already in UIManager's container.
		/// </summary>
		/// <param name="desiredSize">If <b>empty</b> the form is resized to its desired size, otherwise the size is set to that size.</param>
		public void InitializeComponent(Size desiredSize)
		{ 
			Controls.UIElementControl parent = ElementContainer;
			if(IsInitialized || parent == null)
				return;
            UIFormButtons btnPanel = ButtonBar;
			IsInitialized = true;
			parent.Hide();
			parent.m_bSuspendLayout++;
			Children.Add(Title);
			Title.GridLocation = new GridLocation(0, 0, 1 ,1);
			
			Children.Add(ContentElement);
			ContentElement.GridLocation = new GridLocation(0, 1, 1 ,1);
			OnInitializeComponent();

            if (btnPanel != null)
            {
                Children.Add(btnPanel);
                btnPanel.GridLocation = new GridLocation(0, 2, 1, 1);
                OnInitializeButtonBar(btnPanel);
                if (btnPanel.Children.Count > 0)
                {
                    btnPanel.Columns = btnPanel.Children.Count;
                    btnPanel.SetFlags(ElementInternalFlags.RearrangePanel);
                }
                OnButtonBarChanged();
            }

			Rows[0].Value = Title.FontHeight + Title.Padding.Vertical;
			Size area = ButtonBar.ButtonSize;
			if(area.Height > 0)
				Rows[2].Value = ButtonBar.ButtonSize.Height + ButtonBar.Padding.Vertical;
			parent.m_bSuspendLayout--;
			if(parent.m_bSuspendLayout == 0)
				UpdateLayout();
			Rearrange(false);
			Size = desiredSize.IsEmpty ? DesiredSize : desiredSize;
			parent.Show();
			if(ContentElement.IsFocusable)
				ContentElement.Focus();
		}
		/// <summary>
		/// Occurs when the value of the <see cref="UIElement.Visible"/> property changes.
		/// </summary>
		/// <param name="e">A
		/// <see cref="System.EventArgs"/> that contains the event data.
		/// </param>
		protected internal override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			if(Visible && ContentElement.IsFocusable)
				ContentElement.Focus();
		}
		/// <summary>
		/// Method is called after <see cref="ContentElement"/> is added to form collection.
		/// Override this method in derived class to initialize user interface. The created elements should be added to <see cref="Children"/> collection.
		/// </summary>
		protected virtual void OnInitializeComponent()
		{
		}
		/// <summary>
		/// Override this method in derived class to initialize button bar. The buttons should be added to <see cref="ButtonBar"/>.<see cref="UIFormButtons.Children"/> collection.
		/// </summary>
		protected virtual void OnInitializeButtonBar(UIFormButtons parent)
		{
		}
		/// <summary>
		/// Method is called when a button is added to form. Derived class can overload this method to control visibility of buttons bar.
		/// </summary>
		protected virtual void OnButtonBarChanged()
		{
			if(ButtonBar.Children.Count == 0)
				ShowRow(2, false);
			else
				ShowRow(2, true);
		}
		/// <summary>
		/// Shows or hides title bar.
		/// </summary>
		/// <param name="bShow"><b>true</b> to show the title bar, <b>false</b> to hide it.</param>
		public void ShowTitleBar(bool bShow)
		{
			ShowRow(0, bShow);
		}
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// A form that was never initialized explicitly builds itself at its current size on
			// first paint.
			if(Children.Count == 0)
				InitializeComponent(Size);
			base.DrawElement (e, pos);
		}
		/// <summary>
		/// Creates the element that represents form's content.
		/// </summary>
		protected abstract UIControl CreateContentElement();
		#region events handling
		/// <summary>
		/// The event raised when a button is pushed.
		/// </summary>
        public event FormButtonPressedHandler ButtonPressed;
		/// <summary>
		/// Raises the ButtonPressed event.
		/// </summary>
		protected virtual void OnButtonPressed(FormButtonPressedEventArgs e)
		{
			if(ButtonPressed != null)
				ButtonPressed(this, e);
			CloseForm();
		}
		#endregion events handling

		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			style.DefaultColors.DefaultWindowAppearance(p, 1, false);
			p.m_brush.BackColor = style.DefaultColors.Popup;
		}
		
		#region variables
		/// <summary>
		/// The cached minimal size of the form.
		/// </summary>
		protected Size m_minFormSize = Size.Empty;
		#endregion
	}
	#endregion UIBaseForm base class
}

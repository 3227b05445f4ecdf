using System;
using System.Collections.Generic;
namespace Renvaren.UIElements
{
	public class GridLinePosition : IUISerializable
	{
		private GridLineValueType m_valueType;
		private double m_size;
		internal int m_from;
		internal int m_to;
		internal bool	m_visible = true;
		#region Construction
		public GridLinePosition()
		{
			m_size = 100.0;
		}
		#region GridLinePosition(size)
		/// <summary>
		/// Initializes a new instance of <see cref="GridLinePosition"/> class.
		/// </summary>
		/// <param name="size">The absolute size of the position (in pixels).</param>
		#endregion
		public GridLinePosition(int size)
		{
			// Pixel sizes use the Absolute type.
			m_size = (double)size;
			m_valueType = GridLineValueType.Absolute;
		}

		#region GridLinePosition(size)
		/// <summary>
		/// Initializes a new instance of <see cref="GridLinePosition"/> class.
		/// </summary>
		/// <param name="size">The percentage size of the position.</param>
		#endregion
		public GridLinePosition(double size)
		{
			// The type is left at its default, Percentage.
			m_size = size;
		}

		#region GridLinePosition(size, valueType)
		/// <summary>
		/// Initializes a new instance of <see cref="GridLinePosition"/> class.
		/// </summary>
		/// <param name="size">The size of the position.</param>
		/// <param name="valueType">The meaning of the <see cref="Value"/> property.</param>
		#endregion
		public GridLinePosition(double size, GridLineValueType valueType)
		{
			m_size = size;
			m_valueType = valueType;
		}

		#region GridLinePosition(size, boolean)
		/// <summary>
		/// Initializes a new instance of <see cref="GridLinePosition"/> class.
		/// </summary>
		/// <param name="size">The size of the position.</param>
		/// <param name="valueType">The meaning of the <see cref="Value"/> property.</param>
		/// <param name="visible">Specifies if the position is visible or not.</param>
		#endregion
		public GridLinePosition(double size, GridLineValueType valueType, bool visible)
		{
			m_size = size;
			m_valueType = valueType;
			m_visible = visible;
		}
		#endregion Construction

		#region Properties
		#region Value
		/// <summary>
		/// Gets or sets the value of the position.
		/// </summary>
		/// <value>
		/// If <see cref="ValueType"/> equals <see cref="GridLineValueType.Absolute"/>
		/// this is the absolute number of pixels otherwise it is a percentage value.
		/// </value>
		#endregion
		public double Value
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}
		#region ValueType
		/// <summary>
		/// The meaning of the <see cref="Value"/> property.
		/// </summary>
		/// <remarks>The default value is <see cref="GridLineValueType.Percentage"/>.</remarks>
		#endregion
		public GridLineValueType ValueType
		{
			get { return m_valueType; }
			set { m_valueType = value; }
		}

		#region Visible
		/// <summary>
		/// Specifies if the position is visible or not.
		/// </summary>
		#endregion
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}

		#region Location
		public Int32 Location
		{
			get
			{
				return m_from;
			}
		}
		#endregion
		#endregion Properties
		#region IUISerializable
		public void ReadXml(UIReader reader)
		{			
			// Values that an element omits fall back to these defaults, which match what WriteXml
			// skips writing.
			this.m_valueType = GridLineValueType.Percentage;
			this.m_visible = true;
			this.m_size = 100.0;
			
			while(reader.MoveToNextAttribute())
			{
				switch(reader.Name)
				{
					case "Percentage":
						m_size = Convert.ToDouble(reader.Value);
						m_valueType = GridLineValueType.Percentage;
						break;

					case "Absolute":
						m_size = Convert.ToDouble(reader.Value);
						m_valueType = GridLineValueType.Absolute;
						break;

					case "Visible":
						m_visible = Convert.ToBoolean(reader.Value);
						break;
				}
			}
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// A Percentage size of 100 is not written, because ReadXml restores it as the default.
			// An Absolute size is always written, so its type is kept.
			if(m_size != 100 || this.m_valueType != GridLineValueType.Percentage)
			{
				if(this.m_valueType == GridLineValueType.Percentage)
				{
					writer.WriteAttributeString("Percentage", String.Format("{0}", m_size));
				}
				else
				{
					// Absolute sizes are truncated to whole pixels when written.
					writer.WriteAttributeString("Absolute", ((int)m_size).ToString());
				}
			}
			if(m_visible == false)
			{
				writer.WriteAttributeString("Visible", "false");
			}
			writer.WriteEndElement();
		}
		#endregion
	} // public class GridLinePosition


	#region class GridLocation
	/// <summary>
	/// <see cref="GridControl"/> - contents placement.
	/// </summary>
	#endregion
	public struct GridLocation
	{
		private int m_rowSpan;
		private int m_columnSpan;
		private int m_column;
		private int m_row;
		#region Construction /Destruction

		#region GridLocation(col, row)
		/// <summary>
		/// Initializes a new instance of <see cref="GridLocation"/> class.
		/// </summary>
		/// <param name="col"> Zero based index of column.</param>
		/// <param name="row"> Zero based index of row.</param>
		#endregion
		public GridLocation(int col, int row)
		{
			m_row = row;
			m_column = col;
			m_rowSpan = 1;
			m_columnSpan = 1;
		}

		#region GridLocation(col, row, colSpan, rowSpan)
		/// <summary>
		/// Initializes a new instance of <see cref="GridLocation"/> class.
		/// </summary>
		/// <param name="col">Zero based index of column.</param>
		/// <param name="row">Zero based index of row.</param>
		/// <param name="colSpan">Number of columns a the element occupy.</param>
		/// <param name="rowSpan">Number of columns a the element occupy.</param>
		#endregion
		public GridLocation(int col, int row, int colSpan, int rowSpan)
		{
			m_row = row;
			m_column = col;
			m_rowSpan = rowSpan;
			m_columnSpan = colSpan;

		}

		#region GridLocation(value)
		/// <summary>
		/// Initializes a new instance of <see cref="GridLocation"/> class.
		/// </summary>
		/// <param name="value">Comma delimited grid values. For example: "0,0", or "1,2,1,3".</param>
		#endregion
		public GridLocation(string value)
		{
			string[] valArry = value.Split(',');
			// A string with fewer than two values gives cell 0,0 with spans of 1. Three values are
			// read as column and row only.
			m_row = m_column = 0;
			m_rowSpan = m_columnSpan = 1;
			if (valArry.Length >= 2)
			{
				m_column = Convert.ToInt32(valArry[0]);
				m_row = Convert.ToInt32(valArry[1]);
				if (valArry.Length == 4)
				{
					m_columnSpan = Convert.ToInt32(valArry[2]);
					m_rowSpan = Convert.ToInt32(valArry[3]);
				}
			}
		}
		#endregion
		#region Properties
		#region Column
		/// <summary>
		/// Zero based index of column.
		/// </summary>
		#endregion
		public int Column
		{
			get { return m_column; }
			set { m_column = value; }
		}

		#region Row
		/// <summary>
		/// Zero based index of row.
		/// </summary>
		#endregion
		public int Row
		{
			get { return m_row; }
			set { m_row = value; }
		}

		#region RowSpan
		/// <summary>
		/// Number of rows the element occupy.
		/// </summary>
		#endregion
		public int RowSpan
		{
			get 
			{
				// Spans below 1 read as 1, so equality compares the spans as they are used, not as
				// stored.
				if(m_rowSpan < 1)
					return 1;
				return m_rowSpan;
			}
			set { m_rowSpan = value; }
		}

		#region ColumnSpan
		/// <summary>
		/// Number of columns the element occupy.
		/// </summary>
		#endregion
		public int ColumnSpan
		{
			get 
			{
				if(m_columnSpan < 1)
					return 1;
				return m_columnSpan; 
			}
			set { m_columnSpan = value; }
		}
		#endregion Properties
		#region Methods
		public override string ToString()
		{
			// This tests the stored spans, so stored spans of 0 still use the four-value form.
			if(m_columnSpan == 1 && m_rowSpan == 1)
			{
				// default values - compact form
				return string.Format("{0},{1}", m_column, m_row);
			}
			else
			{
				return string.Format("{0},{1},{2},{3}", m_column, m_row, m_columnSpan, m_rowSpan);
			}
		}
		#region Operators
		public static bool operator==(GridLocation p1, GridLocation p2)
		{
			return p1.Row == p2.Row && p1.Column == p2.Column && p1.RowSpan == p2.RowSpan && p1.ColumnSpan == p2.ColumnSpan;
		}

		public static bool operator!=(GridLocation p1, GridLocation p2)
		{
			return !(p1 == p2);
		}
		#endregion
		public override bool Equals(object other)
		{
			return other is GridLocation && ((GridLocation)other) == this;
		}

		public override int GetHashCode()
		{
			return m_row ^ RotateLeft(m_column, 8) ^ RotateLeft(m_rowSpan, 16) ^ RotateLeft(m_columnSpan, 24);
		}
		private int RotateLeft(int value, int nBits)
		{
			nBits %= 32;
			// This is an arithmetic shift, so a negative value fills with ones. With nBits 0 it
			// shifts by 32, which C# treats as 0.
			return (value << nBits) | (value >> (32-nBits));
		}
		#region static Empty
		/// <summary>
		/// Represents a <see cref="GridLocation"/> that has <see cref="Column"/> value 
		/// set to -1 and <see cref="Row"/> set to -1.
		/// This field is read-only.
		/// </summary>
		static public readonly GridLocation Empty = new GridLocation(-1, -1);
		#endregion
		#endregion Methods
	} // struct GridLocation

	#region struct ListRowInfo
	internal struct ListRowInfo
	{
		public int Index;
		public int Position;
		public int Height;
		#region public ListRowInfo(int c)
		/// <summary>
		/// Creates new instance
		/// </summary>
		/// <param name="c">Row index</param>
		#endregion
		public ListRowInfo(int c)
		{
			this.Index = c;
			this.Position = 0;
			this.Height = 0;
		}
		#region static Empty
		/// <summary>
		/// Represents a <see cref="ListRowInfo"/> that has <see cref="Index"/> value 
		/// set to -1.
		/// This field is read-only.
		/// </summary>
		static public readonly ListRowInfo Empty = new ListRowInfo(-1);
		#endregion
	}
	#endregion
	#region struct ListViewInfo
	internal struct ListViewInfo
	{
		public int StartIndex;
		public int EndIndex;
		public int StartLogPos;	//height
		public int StartViewPos;
		public int EndViewPos;
		#region public ListViewInfo(int i)
		/// <summary>
		/// Creates new instance
		/// </summary>
		/// <param name="i">Start index</param>
		#endregion
		public ListViewInfo(int i)
		{
			StartIndex = i;
			StartViewPos = StartLogPos = 0;
			EndIndex = 0;
			EndViewPos = 0;
		}
		public void Offset(int offset)
		{
			this.StartLogPos += offset;
			this.StartViewPos += offset;
			this.EndViewPos	+= offset;
		}
		public void OffsetView(int offset)
		{
			this.StartViewPos += offset;
			this.EndViewPos	+= offset;
		}

		#region static Empty
		/// <summary>
		/// Represents a <see cref="ListViewInfo"/> that has <see cref="StartIndex"/> value 
		/// set to 0 and EndIndex value set to 0.
		/// This field is read-only.
		/// </summary>
		static public readonly ListViewInfo Empty = new ListViewInfo(0);
		#endregion
	}
	#endregion
	#region struct ListViewDrawInfo
	internal struct ListViewDrawInfo
	{
		public int	StartDrawIndex;
		public int	StartDrawPos;
		public int	StartClipPos;
		public int	EndClipPos;
		public bool	CanScrollInLoop;
		#region public ListViewDrawInfo(int minPos, int maxPos)
		/// <summary>
		/// Creates new instance
		/// </summary>
		/// <param name="minPos">minPos</param>
		/// <param name="maxPos">maxPos</param>
		#endregion
		public ListViewDrawInfo(int minPos, int maxPos)
		{
			this.StartClipPos = minPos;
			this.EndClipPos = maxPos;
			this.StartDrawIndex = 0;
			this.StartDrawPos = 0;
			this.CanScrollInLoop = false;
		}
		public bool InClipHArea(UIControl template)
		{
			System.Drawing.Rectangle r = template.Bounds;
			// Only horizontal overlap is tested. A control that touches the clip edge counts as
			// outside.
			if (r.Right <= this.StartClipPos || template.Bounds.Left >= this.EndClipPos)
			{
				return false;
			}
			return true;
		}
	}
	#endregion
	#region internal class DynamicRowsList
	internal class DynamicRowsList
	{
		#region members
		UIBaseListView				m_listView;
		/// <summary>
		/// Bit 15 of a cached height marks a value measured from the row template; the low 14 bits
		/// hold the height in pixels.
		/// </summary>
		const ushort MeasuredHeight = 0x8000;
		/// <summary>
		/// Bit 14 marks a height set through SetCustomHeight. Reset and ResetAllRows keep such
		/// values, while measured values are cleared to zero.
		/// </summary>
		const ushort CustomHeight = 0x4000;
		ushort[]					m_height;
		int							m_contentWidth;
		bool						m_bHasCustomHeights = false;
		/// <summary>
		/// Both flag bits together. A value whose masked bits are zero has not been measured yet,
		/// so the next lookup measures it again.
		/// </summary>
		const ushort Mask = 0xc000;
		ListRowInfo					m_firstVisibleRow = ListRowInfo.Empty;
		ListRowInfo					m_lastVisibleRow = ListRowInfo.Empty;

		#endregion
		#region public DynamicRowsList(UIBaseListView listView)
		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicRowsList"/> class.
		/// </summary>
		/// <param name="listView">UIListView that uses this object.</param>
		#endregion
		public DynamicRowsList(UIBaseListView listView)
		{
			this.m_listView = listView;
			ResetAllRows();
		}

		#region public void Reset(int width, int row)
		/// <summary>
		/// Resets heights in the given row. If the given row is -1 then
		/// all heights will be recalculated. If the content width was changed,
		/// all rows are reset.
		/// </summary>
		/// <param name="width">The available width (width of the clip region).</param>
		/// <param name="row">The index of row to reset.</param>
		#endregion
		public void Reset(int width, int row)
		{
			// A reset above the first visible row makes both cached positions stale.
			if(row < this.m_firstVisibleRow.Index)
			{
				this.m_firstVisibleRow = ListRowInfo.Empty;
				this.m_lastVisibleRow = ListRowInfo.Empty;
			}
			m_lastVisibleRow.Index = -1;
			// A row of -1, or a change of width or row count, resets every measured height.
			if (row == -1 || this.m_contentWidth != width || this.m_height.Length != this.m_listView.DataObjectCount)
			{
				this.m_contentWidth = width;
				ResetAllRows();
			}
			else if (row >= 0 && row < this.m_height.Length &&
				(this.m_height[row] & DynamicRowsList.Mask) != DynamicRowsList.CustomHeight)
			{
				this.m_height[row] = 0;
			}
		}


		#region public void OnDataChanged(ListChangedEventArgs e)
		/// <summary>
		/// Called when the underlying data object is changed. After callinge this
		/// method the heights are invalid.
		/// </summary>
		/// <param name="e">List change event args</param>
		#endregion
		public void OnDataChanged(System.ComponentModel.ListChangedEventArgs e)
		{
			switch(e.ListChangedType)
			{
				case System.ComponentModel.ListChangedType.Reset:
					this.ResetAllRows();
					break;
				case System.ComponentModel.ListChangedType.ItemAdded:
					{
						this.m_lastVisibleRow = this.m_firstVisibleRow = ListRowInfo.Empty;
						int n = this.m_listView.DataObjectCount;
						int l = this.m_height.Length;
						int i;
						if (n - l == 1)
						{ // add value
							Array.Resize(ref this.m_height, n);
							// Heights move up one slot from the insert point, and the new row is
							// left unmeasured.
							for (i = n-1; i > e.NewIndex; i--)
							{
								this.m_height[i] = this.m_height[i-1];
							}
							this.m_height[e.NewIndex] = 0;
						}
						else
						{
							this.ResetAllRows();
						}
					}
					break;
				case System.ComponentModel.ListChangedType.ItemDeleted:
					{
						this.m_lastVisibleRow = this.m_firstVisibleRow = ListRowInfo.Empty;
						int n = this.m_listView.DataObjectCount;
						int l = this.m_height.Length;
						int i;
						if (n - l == -1)
						{ // remove value
							// Heights move down over the deleted slot, then the array shrinks. Any
							// other change in count rebuilds the array.
							for (i = e.NewIndex; i < n; i++)
							{
								this.m_height[i] = this.m_height[i+1];
							}
							Array.Resize(ref this.m_height, n);
						}
						else
						{
							this.ResetAllRows();
						}
					}
					break;
				case System.ComponentModel.ListChangedType.ItemMoved:
					if (this.m_height.Length == this.m_listView.DataObjectCount &&
						e.OldIndex >= 0 && e.OldIndex < this.m_height.Length &&
						e.NewIndex >= 0 && e.NewIndex < this.m_height.Length)
					{
						ushort moved = this.m_height[e.OldIndex];
						if (e.OldIndex < e.NewIndex)
							Array.Copy(this.m_height, e.OldIndex + 1, this.m_height, e.OldIndex, e.NewIndex - e.OldIndex);
						else
							Array.Copy(this.m_height, e.NewIndex, this.m_height, e.NewIndex + 1, e.OldIndex - e.NewIndex);
						this.m_height[e.NewIndex] = moved;
					}
					this.Reset(e.NewIndex);
					this.Reset(e.OldIndex);
					this.m_lastVisibleRow = this.m_firstVisibleRow = ListRowInfo.Empty;
					break;
				
				case System.ComponentModel.ListChangedType.ItemChanged:
					this.Reset(e.NewIndex);
					this.m_lastVisibleRow = this.m_firstVisibleRow = ListRowInfo.Empty;
					break;
				default:
					if (this.m_height.Length != this.m_listView.DataObjectCount)
					{
						this.ResetAllRows();
					}
					break;
			}
		}

		#region public void ResetAllRows()
		/// <summary>
		/// Called when all rows must be recalculated (default). In this time we need
		/// only invalidate the height to recalculate it.
		/// </summary>
		#endregion
		public void ResetAllRows()
		{
			int n = this.m_listView.DataObjectCount;
			this.m_lastVisibleRow = this.m_firstVisibleRow = ListRowInfo.Empty;
			// Without custom heights, a fresh zeroed array is cheaper than clearing each entry.
			if (!this.m_bHasCustomHeights || this.m_height == null)
			{
				this.m_height = new ushort[n];
				return;
			}
			int l = m_height.Length;
			if (n != l)
			{
				Array.Resize(ref m_height, n);
			}
			for (int i = 0; i < n;++i)
			{
				if ((this.m_height[i] & DynamicRowsList.Mask) != DynamicRowsList.CustomHeight)
				{
					this.m_height[i] = 0;
				}
			}
		}


		#region private void OnHeightChanged(int row, int newSize, int oldSize)
		/// <summary>
		/// Calls when a row height was changed.
		/// </summary>
		/// <param name="row">The index of changed row.</param>
		/// <param name="newSize">The new size of the measured or custom height.</param>
		/// <param name="oldSize">The old size of the measured or custom height.</param>
		#endregion
		void OnHeightChanged(int row, int newSize, int oldSize)
		{
			// This strips both flag bits, leaving the pixel heights. For example, 0x8000|40
			// becomes 40, and 0x4000|55 becomes 55.
			bool oldKnown = (oldSize & DynamicRowsList.Mask) != 0;
			newSize &= Int32.MaxValue & ~(int)DynamicRowsList.Mask;
			oldSize &= Int32.MaxValue & ~(int)DynamicRowsList.Mask;
			int vd = newSize - oldSize;
			int pad = this.m_listView.CellPadding.Vertical;
			// The flag bits of the old size are tested before stripping. When the old height was
			// known, the cached first and last visible rows are shifted by the difference; the
			// else branch drops them.
			if(oldKnown && vd != 0)
			{
				// A row above the first visible row moves every row after it, so both cached
				// positions shift by vd.
				if(row < this.m_firstVisibleRow.Index)
				{
					this.m_firstVisibleRow.Position += vd;
					this.m_lastVisibleRow.Position += vd;
				}
				else if(row == this.m_firstVisibleRow.Index)
				{
					m_firstVisibleRow.Height = newSize + pad;
					if(row == this.m_lastVisibleRow.Index)
						this.m_lastVisibleRow.Height = newSize + pad;
					else if(row < this.m_lastVisibleRow.Index)
						this.m_lastVisibleRow.Position += vd;
				}
				else if(row < this.m_lastVisibleRow.Index)
				{
					this.m_lastVisibleRow.Position += vd;
				}
				else if(row == this.m_lastVisibleRow.Index)
				{
					this.m_lastVisibleRow.Height = newSize + pad;
				}

				// When the last visible row is the last data row, its bottom edge is the document
				// height. For example, position 900 plus height 48 gives 948.
				if(this.m_lastVisibleRow.Index >= 0 && this.m_lastVisibleRow.Index == this.m_listView.DataObjectCount - 1)
				{
					this.m_listView.CorrectDocumentHeight(this.m_lastVisibleRow.Position + this.m_lastVisibleRow.Height);
				}
			}
			else
			{
				// The last visible row is always dropped here. The first is dropped only if it
				// lies below the changed row, because its position no longer holds.
				this.m_lastVisibleRow = ListRowInfo.Empty;
				if(this.m_firstVisibleRow.Index > row)
				{
					this.m_firstVisibleRow = ListRowInfo.Empty;
				}
			}

			this.m_listView.InvalidateContent();
		}


		#region internal void OnTemplateSelected(int row, UIControl template)
		/// <summary>
		/// Called when a template is selected. If the row height wasn't measured or
		/// set, this method calculates and stores it (height is optimized by custom height,
		/// if used by client code).
		/// </summary>
		/// <param name="row">The index of changed row.</param>
		/// <param name="template">The template of the row to calculate height.</param>
		#endregion
		internal void OnTemplateSelected(int row, UIControl template)
		{
			if (this.m_listView.DataObjectCount != this.m_height.Length)
			{
				ResetAllRows();
			}
			if (row >= 0 && row < this.m_height.Length && (this.m_height[row] & DynamicRowsList.Mask) == 0)
			{
				int newVal = this.m_listView.MeasureTemplateHeight(null, template);
				int oldVal = this.m_height[row];
				// The measured height is stored with the measured flag, so this row is not
				// measured again until it is reset.
				this.m_height[row] = (ushort)(newVal | DynamicRowsList.MeasuredHeight);
				// The cast compares against the raw ushort, so a first measurement (oldVal 0)
				// always fires OnHeightChanged.
				if (oldVal != (ushort)newVal)
				{
					this.OnHeightChanged(row, newVal, oldVal);
				}
			}
		}

		#region public void SetCustomHeight(int row, int height)
		/// <summary>
		/// Sets the height of the given row to a custom value. This value will
		///  be prefered during row height resolution.
		/// </summary>
		/// <param name="row">The row to set.</param>
		/// <param name="height">The height of the row. Value -1 means clear custom height.</param>
		#endregion
		public void SetCustomHeight(int row, int height)
		{
			if (this.m_listView.DataObjectCount != this.m_height.Length)
			{
				ResetAllRows();
			}
			if (row >= 0 && row < this.m_height.Length)
			{
				int oldVal = this.m_height[row];
				int newVal;
				if (height < 0)	// clear custom Height
				{
					newVal = 0;
				}
				else
				{
					m_bHasCustomHeights = true;
					// The custom flag is ORed onto the height, so heights must stay below 0x4000
					// (16384) pixels, or they run into the flag bits.
					newVal = height | DynamicRowsList.CustomHeight;
				}
				this.m_height[row] = (ushort)newVal;
				this.OnHeightChanged(row, newVal, oldVal);
			}
		}

		#region public void Reset(int row)
		/// <summary>
		/// Resets the size of the given row.
		/// </summary>
		/// <param name="row">The row to be reset.</param>
		#endregion
		public void Reset(int row)
		{
			if (this.m_height.Length != this.m_listView.DataObjectCount)
			{
				this.ResetAllRows();
			}
			if (row >= 0 && row < this.m_height.Length)
			{
				ushort n = this.m_height[row];
				// If the selected row or the cached last visible row is reset, the last row is
				// marked unknown, so the document end is recalculated in CalculateDraw.
				if(row == this.m_listView.SelectedIndex || row == this.m_lastVisibleRow.Index)
					this.m_lastVisibleRow.Index = -1;
				if ((n & DynamicRowsList.Mask) != DynamicRowsList.CustomHeight)
				{ // not custom height, can be resized during measuring the layout
					this.m_height[row] = 0;
				}
			}
		}


		#region public int Count
		/// <summary>
		/// Gets the number of rows.
		/// </summary>
		#endregion
		public int Count
		{
			get {return m_height.Length;}
		}

		#region public int this[int index]
		/// <summary>
		/// Returns the measured or custom row height in pixesls, or -1 if the
		/// index is out of range.
		/// </summary>
		/// <param name="index">The index of the row to find.</param>
		/// <returns>The row height in pixels.</returns>
		#endregion
		public int this[int index]
		{
			get
			{
				// The result has the flag bits removed. It is zero for a row not yet measured, and
				// -1 only outside the array.
				return (index >= 0 && index < m_height.Length) ? (m_height[index] & Int32.MaxValue & ~(int)DynamicRowsList.Mask) : -1;
			}
		}
		#region private int UnsafeRowHeight(Graphics gx, int iIndex)
		/// <summary>
		/// Returns the measured or custom row height in pixesls. If not valid value (assigned to 
		/// the template), the value will be calculated for the given row (template, valid for virtual mode).
		/// </summary>
		/// <param name="gx">Graphics used for measuring.</param>
		/// <param name="iIndex">The index of the row to find.</param>
		/// <returns>The row height in pixels.</returns>
		/// 
		/// <remarks>
		/// <p class="body">
		/// User should take care of valid row index. This is designed for looping.
		/// There is no check for an optimization purposes.
		/// </p>
		/// </remarks>
		#endregion
		private int UnsafeRowHeight(System.Drawing.Graphics gx, int iIndex)
		{
			// The index is not checked here. Callers clamp it to the array length first.
			ushort n = this.m_height[iIndex];
			if((n & DynamicRowsList.Mask) == 0)
			{
				UIControl ctrl = this.m_listView.SelectTemplate(iIndex);
				n = this.m_height[iIndex] = (ushort)(this.m_listView.MeasureTemplateHeight(gx, ctrl) | DynamicRowsList.MeasuredHeight);
			}
			return n & Int32.MaxValue & ~(int)DynamicRowsList.Mask;
		}
		public int CalculateRowHeight(System.Drawing.Graphics gx, UIControl tmp, int iIndex)
		{
			int n;
			if (iIndex >= 0 && iIndex < this.m_height.Length)
			{
				n = this.m_height[iIndex];
				// A cached value that equals the template's current height is returned at once,
				// skipping the measure step.
				if (tmp != null && (n & DynamicRowsList.Mask) != 0 && (n & (Int32.MaxValue & ~(int)DynamicRowsList.Mask)) == tmp.Height)
				{
					return n & Int32.MaxValue & ~(int)DynamicRowsList.Mask;
				}
				if (tmp == null)
				{
					tmp = this.m_listView.SelectTemplate(iIndex);
				}
				// The selected row with a non-stretched template is measured each time and is
				// never stored, so its expanded height does not replace the cached one.
				bool isSelectedUnstretched = iIndex == this.m_listView.SelectedIndex && tmp.VerticalAlignment != VAlignment.Stretch;
				if ((n & DynamicRowsList.CustomHeight) != DynamicRowsList.CustomHeight || isSelectedUnstretched)
				{
					n = (ushort)this.m_listView.MeasureTemplateHeight(gx, tmp);
					if (!isSelectedUnstretched)
					{
						this.m_height[iIndex] = (ushort)(n | DynamicRowsList.MeasuredHeight);
					}
				}
				return n & Int32.MaxValue & ~(int)DynamicRowsList.Mask;
			}
			return 0;
		}
		private int CalculateRowHeight(ref System.Drawing.Graphics gx, int iFirst, int last, int paddingH)
		{
			int h = 0;
			// If the array is out of step with the data count, it is rebuilt before indexing. The
			// range is then clamped to the array's bounds.
			if(this.m_listView.DataObjectCount != this.m_height.Length)
				this.ResetAllRows();
			if(iFirst < 0)
				iFirst = 0;
			if(last >= this.m_height.Length)
				last = this.m_height.Length - 1;
			while(iFirst <= last)
			{
				int n = this.UnsafeRowHeight(gx, iFirst);
				// Each row adds its height plus paddingH. For example, rows of 40 and 30 with
				// padding 4 give 78.
				h += n + paddingH;
				iFirst++;
			}
			return h;
		}

		#region public Rectangle GetCellBounds(int iIndex, ref ListViewInfo rowInfo)
		/// <summary>
		/// Returns the size and position of requested cell.
		/// </summary>
		/// <param name="iIndex">The index of the row to find.</param>
		/// <param name="rowInfo">Already processed rows. Some caller class distance</param>
		/// <returns>Bounds of requested row.</returns>
		#endregion
		public System.Drawing.Rectangle GetCellBounds(int iIndex, ref ListViewInfo rowInfo)
		{
			System.Drawing.Rectangle r;
			if(iIndex >=0 && iIndex < this.m_listView.DataObjectCount)
			{
				System.Drawing.Size cellSize = this.m_listView.CellSize;
				int ht;
				int pad = this.m_listView.CellPadding.Vertical;
				// Rows outside the processed range use the uniform CellSize as an estimate. For
				// example, index 10 with height 40 and padding 4 gives 440.
				if(iIndex < rowInfo.StartIndex || iIndex > rowInfo.EndIndex)
				{
					ht = iIndex * (cellSize.Height + pad);
				}
				else
				{
					System.Drawing.Graphics gx = null;
					ht = rowInfo.StartLogPos;
					// This sums the rows from StartIndex up to the row before iIndex, adding
					// padding to each, so the result is the top of the row.
					ht += this.CalculateRowHeight(ref gx, rowInfo.StartIndex, iIndex - 1, pad);
					cellSize.Height = this.CalculateRowHeight(ref gx, iIndex, iIndex, 0);
					if (gx != null)
					{
						gx.Dispose();
					}
				}
				r = new System.Drawing.Rectangle(this.m_listView.CellPadding.Left, this.m_listView.CellPadding.Top + ht,
					cellSize.Width, cellSize.Height);
			}
			else
			{
				r = System.Drawing.Rectangle.Empty;
			}
			return r;
		}

		#region private void CalculateToEnd(ref ListRowInfo rowInfo, int count)
		/// <summary>
		/// Calculates height from rowInfo.Index to the last item. count item will be calculated.
		/// </summary>
		/// <param name="rowInfo">Rows params</param>
		/// <param name="count">Number of items</param>
		#endregion
		private void CalculateToEnd(ref ListRowInfo rowInfo, int count)
		{
			int pad = this.m_listView.CellPadding.Vertical;
			int i = rowInfo.Index;
			if(i >= 0 && i < count)
			{
				System.Drawing.Graphics gx = this.m_listView.ElementContainer.CreateGraphics();
				try
				{
					// Height holds the row's height plus padding, so Position + Height is the
					// bottom of the row.
					rowInfo.Height = this.UnsafeRowHeight(gx, i) + pad;	// to prepare rows for scrolling
					while((++i) < count)
					{
						int n = this.UnsafeRowHeight(gx, i);
						rowInfo.Position += rowInfo.Height;
						rowInfo.Height = n + pad;
						rowInfo.Index = i;
					}
				}
				finally
				{
					if (gx != null)
					{
						gx.Dispose();
					}
				}
			}
		}

		#region bool IsVisible(int index, int posY, int ctrlHeight)
		/// <summary>
		/// Checks if the requested index is visible.
		/// </summary>
		/// <param name="index">The index of the row.</param>
		/// <param name="posY">The logical row position (top).</param>
		/// <param name="ctrlHeight">Client area count</param>
		/// <returns>True if the given row is visible.</returns>
		/// 
		/// <remarks>
		/// <p class="body">
		/// This method don't take care about row height. We suppose that all rows have
		/// the height of this.CellSize.Height. Is up to the client code to check if the
		/// returned index target rectangle is visible or not.
		/// </p>
		/// </remarks>
		#endregion
		public bool IsVisible(int index, int posY, int ctrlHeight)
		{
			// The index is compared with the cached first row index. A first row that starts above
			// posY is cut off, as is a last row that ends below the view, so either gives false.
			if(index < this.m_firstVisibleRow.Index || this.m_firstVisibleRow.Position < posY)
				return false;
			posY += ctrlHeight;
			int n = this.m_lastVisibleRow.Position + this.m_lastVisibleRow.Height;
			if(index > this.m_lastVisibleRow.Index || n > posY)
				return false;
			return true;
		}

		#region public ListRowInfo GetRowInfo(int index)
		/// <summary>
		/// Returns current position of the requested row index.
		/// </summary>
		/// <param name="index">The index of the row info to find.</param>
		/// <returns>The row position and size.</returns>
		/// 
		/// <remarks>
		/// <p class="body">
		/// This function will calculate all requied heightst to the requested index.
		/// </p>
		/// </remarks>
		#endregion
		public ListRowInfo GetRowInfo(int index)
		{
			ListRowInfo ri;
			int pad = this.m_listView.CellPadding.Vertical;
			// The walk starts from the nearest cached row at or before the index, so the heights
			// above it are not measured again.
			if(this.m_lastVisibleRow.Index >= 0 && index > this.m_lastVisibleRow.Index)
			{
				ri = this.m_lastVisibleRow;
			}
			else if(index > this.m_firstVisibleRow.Index)
			{
				ri = this.m_firstVisibleRow;
			}
			else
			{
				ri = ListRowInfo.Empty;
			}

			System.Drawing.Graphics gx = this.m_listView.ElementContainer.CreateGraphics();
			try
			{
				// With no cached start, the walk begins at row 0, position 0.
				if (ri.Index == -1)
				{
					ri.Index = 0;
					ri.Position = 0;
					ri.Height = this.UnsafeRowHeight(gx, 0) + pad;
				}
				for (int i = ri.Index + 1; i <= index; i++)
				{
					ri.Position += ri.Height;
					ri.Height = this.UnsafeRowHeight(gx, i) + pad;
				}
				ri.Index = index;
			}
			finally
			{
				if (gx != null)
				{
					gx.Dispose();
				}
			}
			return ri;
		}
		private int FindIndexOnPosition(System.Drawing.Graphics gx, int scrollPos, int count)
		{
			if(count == 0)
			{
				this.m_firstVisibleRow = ListRowInfo.Empty;
				return 0;
			}

			int p = 0;
			int iRow = 0;
			int pad = this.m_listView.CellPadding.Vertical;
			if(this.m_firstVisibleRow.Index >= 0)
			{
				// If the scroll position is unchanged, the cached first row is returned without
				// measuring.
				if(scrollPos == this.m_firstVisibleRow.Position)
					return this.m_firstVisibleRow.Index;
				iRow = this.m_firstVisibleRow.Index;
				p = this.m_firstVisibleRow.Position;
				if(scrollPos < this.m_firstVisibleRow.Position)
				{
					// Scrolling up walks backwards from the cached row, measuring each earlier
					// row, until it reaches the row that covers scrollPos or row 0.
					while(p + this.m_firstVisibleRow.Height >= scrollPos && iRow - 1 >= 0)
					{
						iRow--;
						int n = this.UnsafeRowHeight(gx, iRow);
						this.m_firstVisibleRow.Height = n + pad;
						p -= this.m_firstVisibleRow.Height;
					}
					this.m_firstVisibleRow.Index = iRow;
					this.m_firstVisibleRow.Position = p;
					return iRow;
				}
			}
			while(true)
			{
				int n = this.UnsafeRowHeight(gx, iRow);	// measure and store
				this.m_firstVisibleRow.Height = n + pad;
				// This stops at the first row whose bottom passes scrollPos, or at the last row
				// when scrollPos lies past the end.
				if(p + this.m_firstVisibleRow.Height > scrollPos)
				{ // out of scroll
					break;
				}
				else if(iRow + 1 >= count)
				{ // last row
					break;
				}
				p += this.m_firstVisibleRow.Height;
				iRow++;
			}
			this.m_firstVisibleRow.Index = iRow;
			this.m_firstVisibleRow.Position = p;
			return iRow;
		}
		private void CalculateToEnd(System.Drawing.Graphics gx, ref int startIndex,
			ref int startPos, ref int height, int endPos, int count)
		{
			int pad = this.m_listView.CellPadding.Vertical;
			// The count becomes the last valid index, so startIndex never moves past the final
			// row.
			count--;

			// The walk moves forward while the current row ends at or above endPos. On exit,
			// startIndex is the row that crosses endPos.
			while(startPos + height <= endPos && startIndex < count)
			{
				startIndex ++;
				startPos += height;
				int n = this.UnsafeRowHeight(gx, startIndex);
				height = n + pad;
			}
		}
		#region public int CalculateDraw(Graphics gx, ref ListViewInfo rowInfo, ref ListViewDrawInfo draw, int scrollPos, int viewOffset, int count, int minViewPos, int maxViewPos)
		/// <summary>
		/// Calculates and stores some row measures necessary to draw control. Different clip rectangle region
		///	is used during optimized drawing.
		/// </summary>
		/// <param name="gx">Graphics used for measuring.</param>
		/// <param name="rowInfo">Calculated values for painting</param>
		/// <param name="draw">Calculated values for painting</param>
		/// <param name="scrollPos">The scrollbar position.</param>
		/// <param name="viewOffset">The offset of first view row from logical zero (phantom item before first).</param>
		/// <param name="count">Item count.</param>
		/// <param name="minViewPos">Min vertical drawing position.</param>
		/// <param name="maxViewPos">Max vertical drawing position.</param>
		/// <returns>The vertical extent of the document, -1 if it wasn't changed.</returns>
		#endregion
		public int CalculateDraw(System.Drawing.Graphics gx, ref ListViewInfo rowInfo, ref ListViewDrawInfo draw,
			int scrollPos, int viewOffset, int count, int minViewPos, int maxViewPos)
		{
			int xWork = 0;
			int xNewHeight = -1;
			if(count > this.m_listView.DataObjectCount)
				count = this.m_listView.DataObjectCount;
			if(count != this.m_height.Length)
				this.ResetAllRows();

			// When scrolled above the view offset, the gap is drawn as empty space before the
			// first row. For example, viewOffset 20 with scrollPos 5 shifts the drawing down 15.
			if(scrollPos < viewOffset)
			{
				xWork += viewOffset - scrollPos;
				scrollPos = 0;
			}
			else
			{
				scrollPos -= viewOffset;
			}

			this.FindIndexOnPosition(gx, scrollPos, count);

			// A first row that is partly scrolled off starts above the view, so the drawing moves
			// up by the hidden part.
			if(this.m_firstVisibleRow.Position < scrollPos)
			{
				xWork -= scrollPos - this.m_firstVisibleRow.Position;
			}
			rowInfo.StartIndex = this.m_firstVisibleRow.Index;
			rowInfo.StartLogPos = this.m_firstVisibleRow.Position;
			rowInfo.StartViewPos = xWork + minViewPos;
			
			draw.StartDrawIndex = rowInfo.StartIndex;
			draw.StartDrawPos = rowInfo.StartViewPos;
			int height = this.m_firstVisibleRow.Height;
			// The first pass finds the first row that reaches the clip start. The second pass
			// continues from there to maxViewPos, reusing the current height.
			this.CalculateToEnd(gx, ref draw.StartDrawIndex, ref draw.StartDrawPos,
				ref height, draw.StartClipPos, count);

			rowInfo.EndIndex = draw.StartDrawIndex;
			rowInfo.EndViewPos = draw.StartDrawPos;
			this.CalculateToEnd(gx, ref rowInfo.EndIndex, ref rowInfo.EndViewPos,
				ref height, maxViewPos, count);

			if(this.m_lastVisibleRow.Index < 0)
			{ // need to find last one item
				// Full measuring of the tail runs only near the end of the data: fewer than 10
				// rows remain, or 1.5 times the start position already exceeds the document
				// height. For example, a start of 700 gives 1050.
				int n = rowInfo.StartLogPos* 3 /2;
				int m = this.m_listView.DocumentSize.Height;
				if(count - rowInfo.EndIndex < 10 || n > m)
				{ // near end of data
					ListRowInfo rif = new ListRowInfo(rowInfo.StartIndex);
					rif.Position = rowInfo.StartLogPos;
					this.CalculateToEnd(ref rif, count);
					this.m_lastVisibleRow = rif;
					this.m_listView.CorrectDocumentHeight(rif.Position + rif.Height);
					xNewHeight = this.m_listView.DocumentSize.Height;
				}
			}
			// EndViewPos becomes the bottom of the last row drawn.
			rowInfo.EndViewPos += height;
			return xNewHeight;
		}

		#region public int GetRowAtPosition(int y, ref ListViewInfo rowInfo)
		/// <summary>
		/// Returns row index from the given y coordinate. The return value is
		/// -1 in case no row at the given position.
		/// </summary>
		/// <param name="y">The logical position.</param>
		/// <param name="rowInfo">Rows are already processed</param>		
		/// <returns>The row index at the given position or -1 if no row at the
		/// position.</returns>
		/// 
		/// <remarks>
		/// <p class="body">
		/// In fact the given parameter 'y' is the scrollbar position. You must add the viewOffset
		/// before calling this if you want to post-process received value.
		/// </p>
		/// </remarks>
		#endregion
		public int GetRowAtPosition(int y, ref ListViewInfo rowInfo)
		{
			if (y >= rowInfo.StartLogPos)
			{
				System.Drawing.Graphics gx = null;
				int pad = this.m_listView.CellPadding.Vertical;
				int pos = rowInfo.StartLogPos;
				int start = rowInfo.StartIndex;
				int end = this.m_listView.DataObjectCount;
				int retIndex = start;
				// The walk goes forward from the first processed row until the row that contains
				// y. Passing the last row returns -1.
				while(y > pos)
				{
					// This measures a single row plus padding. gx stays null here and is disposed
					// only if set.
					int n = this.CalculateRowHeight(ref gx, start, start, pad);
					retIndex = start;
					if(y < pos + n)
						break;
					else if(++start >= end)
					{ // out of scroll
						retIndex = -1;
						break;
					}
					pos += n;
				}
				if (gx != null)
				{
					gx.Dispose();
				}
				return retIndex;
			}
			return -1;
		}
	}
	#endregion
}

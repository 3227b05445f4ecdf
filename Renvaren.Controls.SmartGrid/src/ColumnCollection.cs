namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	
	/// <summary>
	/// Collection of <see cref="Column">Columns.</see>
	/// </summary>
	public class ColumnCollection : CollectionBase, IDisposable
	{
		private SmartGrid Parent;
		private Column m_HeaderColumn;
		
		/// <summary>
		/// Left edge of each column in pixels. Entry 0 is the row-header width, or 0 when row
		/// headers are hidden, and entry i+1 is entry i plus the width of column i. The array has
		/// Count + 1 entries, the last being the total width. A header of 12 with widths 50 and 30
		/// gives 12, 62 and 92.
		/// </summary>
		internal int[] m_ColumnDistances;
		
		
		/// <summary>Metoda pro prepocitani vzdalenosti sloupcu.
		/// Method for computing columns distances.</summary>
		internal void UpdateColumnDistances()
		{
			// The array is sized from the grid's Columns and filled from this collection, so both
			// must be the same object.
			m_ColumnDistances = new int[Parent.Columns.Count + 1];
			// If data grid is shown header column can not be null
			if (Parent.RowHeadersVisible)
			{
				m_ColumnDistances[0] = m_HeaderColumn.Width;
			}
			else
			{
				m_ColumnDistances[0] = 0;
			}
			
			for (int i = 1; i <= this.Count; i++) m_ColumnDistances[i] = m_ColumnDistances[i - 1] + this[i - 1].Width;
		}
		
		internal ColumnCollection(SmartGrid parent)
		{
			Parent = parent;
			// The default width is 12. The three-argument constructor leaves minimum width at 0
			// and sets fill weight to 100. Default alignment is set directly because the public
			// setter would turn it into TopLeft.
			m_HeaderColumn = new Column(12, "", "");
			m_HeaderColumn.SetAlignment(Alignment.Default);
			// Construction of header column must be before column definition
			if (Parent.RowHeadersVisible)
			{
				// With no columns yet, the array holds only the row-header offset, the same as
				// UpdateColumnDistances gives for an empty collection.
				m_ColumnDistances = new int[] {m_HeaderColumn.Width};
			}
			else
			{
				m_ColumnDistances = new int[] {0};
			}
			
			// The header column gets the grid for style lookup but is never added to the list, so
			// it is not counted.
			m_HeaderColumn.Parent = parent;
		}

		/// <summary>
		/// Releases all the resources used by the collection of columns.
		/// </summary>
		public void Dispose()
		{
			// Disposing a column clears its Parent; the columns stay in the list.
			if (m_HeaderColumn != null)
				m_HeaderColumn.Dispose();
			m_HeaderColumn = null;
			foreach(Column c in this)
				c.Dispose();
			Parent = null;
		}
		
		/// <summary>
		/// Returns header column.
		/// </summary>
		public Column HeaderColumn
		{
			get
			{
				return this.m_HeaderColumn;
			}
		}

		/// <summary>
		/// Gets the index of the specified column.
		/// </summary>
		/// <param name="column">The column whose index is returned.</param>
		/// <returns>The index of the find column.</returns>
		public int IndexOf(Column column)
		{
			return this.InnerList.IndexOf(column);
		}
		
		/// <summary>
		/// Removes the specified column from the collection.
		/// </summary>
		/// <param name="column">The column to remove.</param>
		public void Remove(Column column)
		{
			this.List.Remove(column);
		}
		
		/// <summary>
		/// Adds the specified column to the collection.
		/// </summary>
		/// <param name="column">The column to add.</param>
		/// <returns>The index at which the column it added.</returns>
		public int Add(Column column)
		{
			return this.List.Add(column);
		}
		
		/// <summary>
		/// Puts the specified column into the collection at the specified indexed location.
		/// </summary>
		/// <param name="index">The indexed at which the column will be inserted.</param>
		/// <param name="column">The column to insert.</param>
		public void Insert(int index, Column column)
		{
			this.List.Insert(index, column);
		}
		
		/// <summary>
		/// Returns <see cref="Column">Column</see> at specified index.
		/// </summary>
		/// <param name="index">The index of wanted column.</param>
		public Column this[int index]
		{
			get
			{
				// Any negative index returns the header column. Indexes past the end throw as
				// InnerList does.
				if (index < 0) return HeaderColumn;
				return (Column)this.InnerList[index];
			}
		}
		
		/// <summary>
		/// Returns <see cref="Column">Column</see> with  specified name.
		/// </summary>
		/// <param name="name">Specified column's name.</param>
		public Column this[string name]
		{
			get
			{
				for (int i = 0; i < this.Count; i++)
				{
					Column c = (Column)this.InnerList[i];
					// The first match wins; null is returned when no name matches.
					if (c.Name == name) return c;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Performs additional custom processes after inserting a new column into the collection.
		/// </summary>
		/// <param name="index">The zero-based index at which value was inserted.</param>
		/// <param name="value">The column that was inserted.</param>
		protected override void OnInsertComplete(int index, object value)
		{
			// Parent is set before the distances are recomputed and before the grid is notified,
			// so handlers see a column that already belongs to the grid.
			base.OnInsertComplete(index, value);
			((Column)value).Parent = Parent;
			UpdateColumnDistances();
			Parent.OnColumnsChanged(new ColumnsChangedEventArgs((Column)value, index, ChangeType.Insert));
		}

		/// <summary>
		/// Performs additional custom processes after setting a value in the collection.
		/// </summary>
		/// <param name="index">The zero-based index at which oldValue can be found.</param>
		/// <param name="oldValue">The column value previously located at index.</param>
		/// <param name="newValue">The column value located at index.</param>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// The replaced column is detached and the new one attached before the grid is
			// notified.
			base.OnSetComplete(index, oldValue, newValue);
			((Column)oldValue).Parent = null;
			((Column)newValue).Parent = Parent;
			Parent.OnColumnsChanged(new ColumnsChangedEventArgs((Column)newValue, index, ChangeType.Other));
		}

		/// <summary>
		/// Hide custom control and remove it from the Parent SmartGrid.
		/// </summary>
		private void CancelControl(Column c)
		{
			// Reading CellEditCustomControl may add the control to the grid just before it is
			// removed here. A TextBox column also removes and deletes the grid's editing text box.
			// Parent is cleared even when no grid is set.
			if (c != null)
			{
				if (this.Parent != null)
				{
					SmartGrid grid = this.Parent;
					Control control = c.CellEditCustomControl;
					if (control != null)
					{
						control.Hide();
						grid.Controls.Remove(control);
					}

					if (c.CellEdit == CellEditType.TextBox && grid.EditingTextBox != null)
					{	
						grid.Controls.Remove(grid.EditingTextBox);
						grid.DeleteEditingTextBox();
					}
				}
				c.Parent = null;
            }
		}

		/// <summary>
		/// Performs additional custom processes before removing the element.
		/// </summary>
		/// <param name="index">The zero-based index at which it is removed from the collection.</param>
		/// <param name="value">The column that was removed.</param>
		protected override void OnRemove(int index, object value)
		{
			// Runs before the item leaves the list, while the grid link is still available.
			CancelControl(value as Column);

			base.OnRemove(index, value);
		}

		/// <summary>
		/// Performs additional custom processes after removing a column from the collection.
		/// </summary>
		/// <param name="index">The zero-based index at which value can be found.</param>
		/// <param name="value">The column that was removed.</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			// The grid is notified before the distances are recomputed, the reverse of the order
			// used on insertion.
			Parent.OnColumnsChanged(new ColumnsChangedEventArgs((Column)value, index, ChangeType.Remove));
			UpdateColumnDistances();
		}

		/// <summary>
		/// Performs additional custom processes before clearing the contents of the collection.
		/// </summary>
		protected override void OnClear()
		{
			// Each column is detached before the list is emptied.
			foreach (Column c in this.InnerList)
				CancelControl(c);
			base.OnClear();
		}
		
		/// <summary>
		/// Performs additional custom processes after clearing the collection.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			// A clear reports no column and index -1.
			if (Parent != null)
			{
				UpdateColumnDistances();
				Parent.OnColumnsChanged(new ColumnsChangedEventArgs(null, -1, ChangeType.Clear));
			}
		}
		
		/// <summary>Metoda pro zmenu meritka sloupcu podle meritka.
		/// Method for changing column scale according to scale factor.</summary>
		internal void Scale(float scaleFactor)
		{
			// Widths are truncated: width 75 at factor 1.5 gives 112. Each Width change notifies
			// the grid, then one layout update follows. The header column is scaled too.
			foreach (Column c in this.InnerList)
			{
				c.MinimumWidth = (int)(c.MinimumWidth * scaleFactor);
				c.Width = (int)(c.Width * scaleFactor);
			}
			m_HeaderColumn.Width = (int)(m_HeaderColumn.Width * scaleFactor);
			this.Parent.UpdateLayout();
		}
	}
}

namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Represents a series of values histogram by row
	/// </summary>
	public class SeriesByRow : Series
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByRow"/> class.
		/// </summary>
		public SeriesByRow()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByRow"/> class.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="name">The name.</param>
		/// <param name="rowIndex">Index of the row.</param>
		public SeriesByRow(Color color, string name, int rowIndex) : base(color, name)
		{
			// Goes through the property so negative rows are rejected.
			RowIndex = rowIndex;
		}
		private int _rowIndex;
		private string[] _columnNames;

		/// <summary>
		/// Gets or sets the index of the row.
		/// </summary>
		/// <value>The index of the row.</value>
		public int RowIndex
		{
			get
			{
				return _rowIndex;
			}
			set
			{
				if(value < 0)
				{
					throw new ArgumentOutOfRangeException("value", "Must be positive or zero.");
				}

				if(_rowIndex != value)
				{
					_rowIndex = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the names of columns.
		/// </summary>
		/// <value>The names of columns.</value>
		public string[] ColumnNames
		{
			get
			{
				return _columnNames;
			}
			set
			{
				// Setting column names does not raise Changed, so the chart is not invalidated by
				// it.
				_columnNames = value;
			}
		}

		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		[Browsable(false)]
		public override int Count
		{
			get
			{
				// Named columns take priority over all columns of the bound source.
				if(_columnNames != null)
				{
					return _columnNames.Length;
				}
				else if(Parent != null)
				{
					return Parent.ColumnCount;
				}
				return base.Count;
			}
		}

		/// <summary>
		/// Gets or sets the value at the specified index position. Cannot be used if BindingMember and ColumnName is specified.
		/// </summary>
		/// <value></value>
		public override object this[int index]
		{
			get
			{
				if(Parent == null)
				{
					return base[index];
				}

				// Negative indexes are clamped to the first column.
				if(index < 0)
				{
					index = 0;
				}

				PropertyDescriptor pd;
				if(_columnNames != null)
				{
					pd = Parent.GetDescriptor(_columnNames[index]);
				}
				else
				{
					pd = Parent.GetDescriptor(index);
				}
				// An unknown column, a missing row or no parent makes it fall back to the base
				// value.
				if(pd == null)
				{
					return base[index];
				}

				Object o = Parent.GetListItem(_rowIndex);
				if(o == null)
				{
					return base[index];
				}

				return pd.GetValue(o);
			}
			set
			{
				// Values come from the bound source and cannot be written through the series.
				throw new InvalidOperationException("Cannot change bound datasource");
			}
			
		}
	}
}

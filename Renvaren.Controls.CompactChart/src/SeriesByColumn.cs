namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Represents a series of values histogram by column
	/// </summary>
	public class SeriesByColumn : Series
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByColumn"/> class.
		/// </summary>
		public SeriesByColumn()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByColumn"/> class.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="name">The name.</param>
		/// <param name="columnName">Name of the column.</param>
		public SeriesByColumn(Color color, string name, string columnName) : base(color, name)
		{
			ColumnName = columnName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByColumn"/> class.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="name">The name.</param>
		/// <param name="columnIndex">Index of the column.</param>
		public SeriesByColumn(Color color, string name, int columnIndex) : base(color, name)
		{
			ColumnIndex = columnIndex;
		}
		/// <summary>
		/// An empty name together with index -1 means no column has been chosen.
		/// </summary>
		private string _columnName = "";
		private int _columnIndex = -1;

		/// <summary>
		/// Gets or sets the name of the column.
		/// </summary>
		/// <value>The name of the column.</value>
		public string ColumnName
		{
			get
			{
				return _columnName;
			}
			set
			{
				if(value == null)
				{
					// Null is stored as empty, so ShouldSerializeColumnName and comparisons never
					// see null.
					value = "";
				}

				if(_columnName != value)
				{
					_columnName = value;
					// Choosing a name clears the index, because the getter uses the index first
					// whenever it is 0 or more.
					_columnIndex = -1;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be serialized
		/// </summary>
		/// <returns>True if the property should be serialized</returns>
		[Browsable(false)]
		private bool ShouldSerializeColumnName()
		{
			return _columnName.Length > 0;
		}
		/// <summary>
		/// Gets or sets the index of the column.
		/// </summary>
		/// <value>The index of the column.</value>
		public int ColumnIndex
		{
			get
			{
				return _columnIndex;
			}
			set
			{
				if(_columnIndex != value)
				{
					_columnIndex = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be serialized
		/// </summary>
		/// <returns>True if the property should be serialized</returns>
		[Browsable(false)]
		private bool ShouldSerializeColumnIndex()
		{
			return _columnIndex >= 0;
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
				if(Parent != null)
				{
					// One value per row of the bound source.
					return Parent.DataCount;
				}
				return base.Count;
			}
		}

		/// <summary>
		/// Gets or sets the value at the specified index position. Cannot be used if BindingMember is specified.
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

				PropertyDescriptor pd;
				
				// An index of 0 or more takes priority over the name.
				if(_columnIndex >= 0)
				{
					pd = Parent.GetDescriptor(_columnIndex);
				}
				else
				{
					pd = Parent.GetDescriptor(_columnName);
				}
				if(pd == null)
				{
					return base[index];
				}

				// Here the index selects the row, while the column stays fixed.
				Object o = Parent.GetListItem(index);
				if(o == null)
				{
					return base[index];
				}

				return pd.GetValue(o);
			}
			set
			{
				// Bound data is read only.
				throw new InvalidOperationException("Cannot change bound datasource");
			}
			
		}
	}
}

namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Represents a series of double values
	/// </summary>
	public class SeriesByData : Series
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByData"/> class.
		/// </summary>
		public SeriesByData()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByData"/> class.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="name">The name.</param>
		/// <param name="values">The values.</param>
		public SeriesByData(Color color, string name, double[] values) : base(color, name)
		{
			Values = values;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesByData"/> class.
		/// </summary>
		/// <param name="color">The color.</param>
		/// <param name="name">The name.</param>
		/// <param name="capacity">The capacity.</param>
		public SeriesByData(Color color, string name, int capacity) : base(color, name)
		{
			// Ring buffer: _first is the oldest slot and _count the number of live slots, at most
			// _capacity.
			_count = 0;
			_first = 0;
			_capacity = capacity;
			_values = new double[capacity];
		}
		private int _count;
		private int _first;
		private int _capacity;
		private double[] _values = new double[0];

		/// <summary>
		/// Gets or sets the values.
		/// </summary>
		/// <value>The values.</value>
		public double[] Values
		{
			get
			{
				return _values;
			}
			set
			{
				_values = value;
				// A new array makes the buffer full and unrotated, with capacity equal to its
				// length.
				_count = value.Length;
				_capacity = value.Length;
				_first = 0;
				OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the capacity.
		/// </summary>
		/// <value>The capacity.</value>
		public int Capacity
		{
			get
			{
				return _capacity;
			}
			set
			{
				// Copies the live values in logical order, oldest first, and drops the newest when
				// shrinking, then resets the start to 0.
				int oldLength = _values.Length;
				double[] newVal = new double[value];
				if(_count > value)
				{
					_count = value;
				}
				for(int i = 0; i < _count; i++)
				{
					newVal[i] = _values[(_first + i) % oldLength];
				}
				_values = newVal;
				_first = 0;
				_capacity = value;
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
				// This is the array length, not _count, so a buffer that is not yet full reports
				// its unused slots too.
				return Values.Length;
			}
		}

		/// <summary>
		/// Adds the next value.
		/// </summary>
		/// <param name="value">The value.</param>
		public void AddNext(double value)
		{
			if(_count < _capacity)
			{
				_values[(_first + _count) % _capacity] = value;
				_count++;
			}
			else
			{
				// When full, the oldest value is overwritten and the start moves forward, e.g.
				// with capacity 3 and start 0, the next start is 1.
				_values[_first] = value;
				_first = (_first + 1) % _capacity;
			}
			OnChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Gets or sets the value at the specified index position. Cannot be used if BindingMember and ColumnName is specified.
		/// </summary>
		/// <value></value>
		public override object this[int index]
		{
			get
			{
				// Negative indexes are clamped to the first value.
				if(index < 0)
				{
					index = 0;
				}

				if(index >= _count)
				{
					return base[index];
				}

				return _values[(_first + index) % _capacity];
			}
			set
			{
				double d = Convert.ToDouble(value);
				// The index is not checked; an index at or past capacity wraps to another slot.
				int i = (_first + index) % _capacity;
				if(_values[i] != d)
				{
					_values[i] = d;
					OnChanged(EventArgs.Empty);
				}
			}
			
		}
	}
}

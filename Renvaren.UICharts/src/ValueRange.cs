using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// A range of values from m_min to m_max. A range whose minimum lies above its maximum is empty
	/// (NULL); a range with equal bounds is a zero-width window that the axis widens at layout.
	/// </summary>
	public struct ValueRange
	{
		internal double m_min;
		internal double m_max;

		/// <summary>The empty range.</summary>
		public static readonly ValueRange NULL = new ValueRange(double.MaxValue, double.MinValue);

		public ValueRange(double min, double max)
		{
			m_min = min;
			m_max = max;
		}

		/// <summary>
		/// The bounds are moved outwards onto whole measurement units, e.g. 3.2..47.5 with unit 1
		/// gives 3..48.
		/// </summary>
		public ValueRange(double min, double max, double unit)
		{
			if (unit > 0)
			{
				min = Math.Floor(min / unit) * unit;
				max = Math.Ceiling(max / unit) * unit;
			}
			m_min = min;
			m_max = max;
		}

		public double Min
		{
			get { return m_min; }
			set { m_min = value; }
		}

		public double Max
		{
			get { return m_max; }
			set { m_max = value; }
		}

		public double Range
		{
			get { return m_max - m_min; }
		}

		public bool IsNULL
		{
			get { return m_min > m_max; }
		}

		public bool Contains(double value)
		{
			return value >= m_min && value <= m_max;
		}

		/// <summary>
		/// Puts this window inside the total range on whole units from the total minimum, keeping
		/// its width; a window running past the end is moved back, e.g. 95..115 in 0..100 gives
		/// 80..100.
		/// </summary>
		public void Validate(ValueRange total, double unit)
		{
			if (IsNULL || total.IsNULL)
				return;
			double width = m_max - m_min;
			if (unit > 0)
				m_min = total.m_min + Math.Round((m_min - total.m_min) / unit) * unit;
			if (m_min < total.m_min)
				m_min = total.m_min;
			m_max = m_min + width;
			if (m_max > total.m_max)
			{
				m_max = total.m_max;
				m_min = Math.Max(total.m_min, m_max - width);
			}
		}

		/// <summary>
		/// Returns the value moved onto the nearest whole unit from this range's minimum and kept
		/// inside this range.
		/// </summary>
		public double Validate(double value, double unit)
		{
			if (unit > 0)
				value = m_min + Math.Round((value - m_min) / unit) * unit;
			if (value < m_min) value = m_min;
			if (value > m_max) value = m_max;
			return value;
		}

		public static bool operator ==(ValueRange a, ValueRange b)
		{
			return a.m_min == b.m_min && a.m_max == b.m_max;
		}

		public static bool operator !=(ValueRange a, ValueRange b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is ValueRange && this == (ValueRange)obj;
		}

		public override int GetHashCode()
		{
			return m_min.GetHashCode() ^ m_max.GetHashCode();
		}
	}
}

using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	/// <summary>
	/// A series of numeric values held in a double array.
	/// </summary>
	public class NumericSeries : Series
	{
		public NumericSeries()
			: base(null, ScaleType.Numeric)
		{
		}

		public NumericSeries(Color color, string name, double[] values)
			: base(name, ScaleType.Numeric)
		{
			if (color.A > 0)
				m_colors = new SeriesColor(color);
			Values = values;
		}

		/// <summary>The values; setting them makes the array the series' data source.</summary>
		public double[] Values
		{
			get { return m_dataSource as double[]; }
			set { SetDataSource(value, value != null ? value.Length : 0); }
		}
	}
}

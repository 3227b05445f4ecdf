namespace Renvaren.Controls.CompactChart
{
	using System;

	/// <summary>
	/// Represents an unit of data recognized by CompactChart control.
	/// </summary>
	internal class DataPoint
	{
		/// <summary>
		/// Links a tooltip hit area to one point of one series.
		/// </summary>
		public Series Series;
		public int Index;

		public DataPoint(Series series, int index)
		{
			Series = series;
			Index = index;
		}
	}

}

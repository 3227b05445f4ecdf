namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describe different chart types
	/// </summary>
	public enum ChartType
	{
		/// <summary>
		/// Pie chart.
		/// </summary>
		Pie,

		/// <summary>
		/// Doughnut chart.
		/// </summary>
		Doughnut,

		/// <summary>
		/// Bar chart.
		/// </summary>
		Bar,

		/// <summary>
		/// Line chart.
		/// </summary>
		Line,

		/// <summary>
		/// Area chart.
		/// </summary>
		Area,

		/// <summary>
		/// Candle stick chart.
		/// </summary>
		CandleStick,
	}
}

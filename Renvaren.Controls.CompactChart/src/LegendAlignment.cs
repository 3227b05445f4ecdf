namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describes the position of a legend
	/// </summary>
	public enum LegendAlignment
	{
		/// <summary>
		/// Above the chart
		/// </summary>
		Top,
		/// <summary>
		/// Left of the chart
		/// </summary>
		Left,
		/// <summary>
		/// Right of the chart
		/// </summary>
		Right,
		/// <summary>
		/// Bellow the chart
		/// </summary>
		Bottom,
		/// <summary>
		/// Default
		/// </summary>
		Default
	}
}

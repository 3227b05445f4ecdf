namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describes the rotate direction of the pie chart.
	/// </summary>
	public enum PieDirection
	{
		/// <summary>
		/// Pie segments are rendered by clockwise direction.
		/// </summary>
		Clockwise = -2,

		/// <summary>
		/// Pie segments are rendered by anticlockwise direction.
		/// </summary>
		Anticlockwise = +2,
	}
}

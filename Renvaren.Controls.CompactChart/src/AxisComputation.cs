namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describes the a method of determination of Axis range.
	/// </summary>
	public enum AxisComputation
	{
		/// <summary>
		/// The range is determined by minimum and maximum values of series.
		/// </summary>
		Automatic,

		/// <summary>
		/// The range is determined by MinimumValue and/or MaximumValue properties.
		/// </summary>
		Manual,
	}
}

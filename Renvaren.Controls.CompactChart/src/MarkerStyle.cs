namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describes the shape of the marker. This property has an effect only when DrawLines is true.
	/// </summary>
	public enum MarkerStyle
	{
		/// <summary>
		/// None
		/// </summary>
		None = -1,
		/// <summary>
		/// Default
		/// <seealso cref="LineChart.DefaultMarkerStyle"/>
		/// </summary>
		Default,
		/// <summary>
		/// X
		/// </summary>
		X,
		/// <summary>
		/// Plus
		/// </summary>
		Plus,
		/// <summary>
		/// Dot
		/// </summary>
		Dot,
		/// <summary>
		/// Square
		/// </summary>
		Square,
	}
}

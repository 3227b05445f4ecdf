namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describes if columns or rows of matrix will be series in XYChart
	/// </summary>
	public enum FillDirection
	{
		/// <summary>
		/// Columns of matrix will be series.
		/// </summary>
		Horizontal,
		/// <summary>
		/// Rows of matrix will be series.
		/// </summary>
		Vertical,
	}
}

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describes where is the series rendered
	/// </summary>
	public enum SeriesDisplay
	{
		/// <summary>
		/// Primary
		/// </summary>
		Primary,
		/// <summary>
		/// Secondary
		/// </summary>
		Secondary,
		/// <summary>
		/// Independent
		/// </summary>
		Independent,
		/// <summary>
		/// Hidden
		/// </summary>
		Hidden
	}
}

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Represents the method that will handle the Click event of a CompactChart.
	/// </summary>
	public delegate void ChartClickEventHandler(object sender, ChartClickEventArgs e);
}

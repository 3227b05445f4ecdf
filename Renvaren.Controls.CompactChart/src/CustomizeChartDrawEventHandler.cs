namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Represents the method that will handle the CustomizeChartDraw event of a CompactChart.
	/// </summary>
	public delegate void CustomizeChartDrawEventHandler(object sender, CustomizeChartDrawEventArgs e);
}

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Represents the method that will handle the TooltipPopup event of a CompactChart.
	/// </summary>
	public delegate void TooltipPopupEventHandler(object sender, TooltipPopupEventArgs e);
}

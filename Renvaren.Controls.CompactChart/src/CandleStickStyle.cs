namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Describes the style of candle stick chart items.
	/// </summary>
	public enum CandleStickStyle
	{
		/// <summary>
		/// Candles.
		/// </summary>
		Candles,
		/// <summary>
		/// Candles with open and close lines in fix color.
		/// </summary>
		CandlesOpenClose,
		/// <summary>
		/// Candles with open and close lines in fix color and filled candles.
		/// </summary>
		CandlesOpenCloseFill,
		/// <summary>
		/// Candles in two colors.
		/// </summary>
		CandlesAllColors,
	}
}

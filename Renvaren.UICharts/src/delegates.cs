/*
 * Delegate types used by the charts: range calculation over an index span, data and property
 * change notifications, candlestick drawing, custom paint hooks that return bool, series text and
 * value lookup, and internal font and brush getters.
 */
using System.Drawing;
using Renvaren.UIElements;
using System.Windows.Forms;

namespace Renvaren.UICharts
{
	public delegate ValueRange CalculateRangeDelegate(int startIdx, int count);

	public delegate void ChartDataChangedHandler(object sender, ChartDataChangedEventArgs e);
	public delegate void ChartPropertyChangedHandler(object sender, ChartPropertyChangedEventArgs e);

	/// <summary>
	/// Takes pixel Y positions for high, low, open and close, plus the bar's X and width.
	/// </summary>
	public delegate void DrawCandelstick(Graphics gx, int x, int yHigh, int yLow, int yOpen, int yClose, int barWidth);

	public delegate bool UIChartPaintEventArgsHandler(object sender, UIChartPaintEventArgs e, Rectangle r, int pointShift, int pointWidth);

	public delegate bool UIChartPanelSplitterPaintEventArgsHandler(object sender, UIPaintEventArgs e, Rectangle r, bool bSelected);
	public delegate string SeriesTextDelegate(double value, string format);
	public delegate double SeriesValueDelegate(int idx);
	internal delegate Font GetFontDelegate();
	internal delegate SolidBrush GetForeBrushDelegate();
}

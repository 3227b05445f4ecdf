using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a legend item of a chart Legend control.
	/// </summary>
	public class LegendItem
	{
		/// <summary>
		/// Label text, initially the series' LegendText.
		/// </summary>
		public string Name;
		public Color Color;
		internal Series Series;
		/// <summary>
		/// For internal use.
		/// </summary>
		internal Size Size = Size.Empty;
		/// <summary>
		/// For internal use.
		/// </summary>
		internal Point Location = Point.Empty;
		/// <summary>
		/// For internal use.
		/// </summary>
		internal int ColumnWidth = 0;

		public LegendItem(Series s)
		{
			Name =  s.LegendText;
			Color = s.Color;
			Series = s;
		}
		public LegendItem(Series s, string name, Color color)
		{
			Name = name;
			Color = color;
			Series = s;
		}
		/// <summary>
		/// Hit test against the last laid-out bounds; before layout Size is empty and nothing
		/// matches.
		/// </summary>
		internal bool Contains(Point p)
		{
			Rectangle _rect = new Rectangle(Location.X, Location.Y, Size.Width, Size.Height);
			return _rect.Contains(p);
		}
	}
}

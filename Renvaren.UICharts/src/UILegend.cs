using System;
using System.Collections.Generic;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Legend of a chart: one row per legend item of the parent chart (a colour swatch and the
	/// item text). It sizes itself to its items and is placed by its alignment and margin inside
	/// the area the chart gives it.
	/// </summary>
	public class UILegend : UIControl
	{
		private const int ItemSpacing = 4;
		private LegendAlign m_align = LegendAlign.OverTheChartArea;

		public UILegend()
		{
			AutoSize = true;
		}

		/// <summary>The chart owns and draws the legend; it keeps sizing itself to its items.</summary>
		internal override void OnRegisterAsTemplate(UIControl owner, bool bRegister)
		{
			base.OnRegisterAsTemplate(owner, bRegister);
			AutoSize = true;
		}

		private UIChartBase Chart
		{
			get { return Parent as UIChartBase; }
		}

		/// <summary>Whether the legend is drawn over the chart area or takes room beside it.</summary>
		public LegendAlign Align
		{
			get { return m_align; }
			set
			{
				if (m_align != value)
				{
					m_align = value;
					UIChartBase chart = Chart;
					if (chart != null)
						chart.OnLegendLayoutChanged();
				}
			}
		}

		/// <summary>
		/// Location of the legend inside the area, from its alignment and margin; e.g. right-aligned
		/// with margin 2 in a 200 wide area, a 50 wide legend starts at 148.
		/// </summary>
		internal Point CalculatePosition(Rectangle area)
		{
			Thickness margin = Margin;
			int width = Width, height = Height;
			int x, y;
			switch (HorizontalAlignment)
			{
				case HAlignment.Right:
					x = area.Right - margin.Right - width;
					break;
				case HAlignment.Center:
					x = area.X + (area.Width - width) / 2;
					break;
				default:
					x = area.X + margin.Left;
					break;
			}
			switch (VerticalAlignment)
			{
				case VAlignment.Bottom:
					y = area.Bottom - margin.Bottom - height;
					break;
				case VAlignment.Center:
					y = area.Y + (area.Height - height) / 2;
					break;
				default:
					y = area.Y + margin.Top;
					break;
			}
			return new Point(x, y);
		}

		private List<LegendItem> GetItems()
		{
			UIChartBase chart = Chart;
			return chart != null ? chart.GetLegentItems() : null;
		}

		/// <summary>Rows of swatch and text, as wide as the widest item.</summary>
		protected override Size OnCalculateDesiredContentSize()
		{
			List<LegendItem> items = GetItems();
			if (items == null || items.Count == 0)
				return Size.Empty;
			int rowHeight = FontHeight;
			int width = 0;
			for (int i = 0; i < items.Count; i++)
			{
				Size text = MeasureString(items[i].Name);
				int w = rowHeight + ItemSpacing + text.Width;
				if (w > width) width = w;
			}
			return new Size(width, items.Count * rowHeight + (items.Count - 1) * ItemSpacing);
		}

		/// <summary>The series of the legend row at the point (legend coordinates), or null.</summary>
		internal Series HitTest(Point p)
		{
			List<LegendItem> items = GetItems();
			if (items == null)
				return null;
			Rectangle content = ContentRectangle;
			if (p.X < content.X || p.X >= content.Right || p.Y < content.Y)
				return null;
			int row = (p.Y - content.Y) / (FontHeight + ItemSpacing);
			return row < items.Count ? items[row].Series : null;
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			base.OnPaint(e, rect);
			List<LegendItem> items = GetItems();
			if (items == null)
				return;
			Graphics g = e.Graphics;
			int rowHeight = FontHeight;
			int box = Math.Max(rowHeight - 4, 2);
			int y = rect.Y;
			for (int i = 0; i < items.Count; i++)
			{
				LegendItem item = items[i];
				using (SolidBrush swatch = new SolidBrush(item.Color))
				{
					g.FillRectangle(swatch, rect.X, y + (rowHeight - box) / 2, box, box);
				}
				g.DrawString(item.Name, DrawFont, DrawForeBrush, rect.X + rowHeight + ItemSpacing, y);
				y += rowHeight + ItemSpacing;
			}
		}
	}
}

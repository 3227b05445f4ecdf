// Stand-in: the small tooltip window the SmartGrid shows over a cell whose text does not fit,
// written from its uses in SmartGrid (ForeColor, BackColor, Text, Show(point, rightToLeft),
// Visible).
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	internal class ToolTip : Control
	{
		public ToolTip()
		{
			Visible = false;
			BackColor = SystemColors.Info;
			ForeColor = SystemColors.InfoText;
			Text = "";
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle rect = ClientRectangle;
			rect.Width -= 1;
			rect.Height -= 1;
			using (Pen pen = new Pen(ForeColor))
			{
				e.Graphics.DrawRectangle(pen, rect);
			}
			rect.Inflate(-2, -2);
			using (SolidBrush sb = new SolidBrush(ForeColor))
			using (StringFormat sf = new StringFormat())
			{
				if (m_rightToLeft)
					sf.Alignment = StringAlignment.Far;
				e.Graphics.DrawString(Text, Font, sb, rect, sf);
			}
		}

		private bool m_rightToLeft;

		/// <summary>
		/// Sizes the tip to its text (at most the parent's width) and shows it just above the
		/// point, to its right, or to its left in right-to-left layout, kept inside the parent.
		/// </summary>
		public void Show(Point pt, bool rightToLeft)
		{
			m_rightToLeft = rightToLeft;
			int maxWidth = Parent != null ? Parent.ClientSize.Width : 200;
			int maxHeight = Parent != null ? Parent.ClientSize.Height : 200;
			SizeF size;
			using (Graphics gr = CreateGraphics())
			{
				size = gr.MeasureString(Text, Font, maxWidth - 6);
			}
			int width = Math.Min(maxWidth, (int)Math.Ceiling(size.Width) + 6);
			int height = Math.Min(maxHeight, (int)Math.Ceiling(size.Height) + 6);

			int x = rightToLeft ? pt.X - width : pt.X;
			int y = pt.Y - height;
			if (x + width > maxWidth)
				x = maxWidth - width;
			if (x < 0)
				x = 0;
			if (y < 0)
				y = 0;

			Bounds = new Rectangle(x, y, width, height);
			Visible = true;
			BringToFront();
			Invalidate();
		}
	}
}

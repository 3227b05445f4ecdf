/*
 * Shows a small framed text box over its parent control. Show measures each newline-separated line
 * of Text with the parent's width as a limit, and adds the height of extra rows for lines that
 * would wrap. It then sets its own size, places its bottom edge at the given point centred on it
 * horizontally, and makes itself visible on top. OnPaint then draws a one-pixel frame and the text
 * inset inside it.
 */
namespace Renvaren.Controls.CompactChart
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
			base.OnPaint (e);
			Rectangle rect = ClientRectangle;
			// The frame shrinks by one pixel so its right and bottom edges stay inside the client
			// area.
			rect.Width -= 1;
			rect.Height -= 1;
			using(Pen pen = new Pen(ForeColor))
			{
				e.Graphics.DrawRectangle(pen, rect);
			}
			rect.X += 4;
			rect.Y += 2;
			rect.Width -= 4;
			rect.Height -= 2;
			using(SolidBrush sb = new SolidBrush(ForeColor))
			{
				e.Graphics.DrawString(Text, Font, sb, rect);
			}
		}

		public void Show(Point pt)
		{
			int maxWidth = Parent.Width - 20;   // don't know why it is necessary to decrease
			Graphics gr = CreateGraphics();
            string[] lines = Text.Split('\n');
			int height = 6;
			int width = 8;

			foreach(string line in lines)
			{
				SizeF ms = gr.MeasureString(line, Font);
				width = (int)Math.Min(maxWidth, Math.Max(ms.Width, width)) + 8;
				height += (int)ms.Height;

				// Can any line be multiline - as we looking for space - I don't think so
				int lenLine = line.Length;
				int start = 0;
				// This estimates wrapping. It finds the shortest prefix that reaches maxWidth,
				// backs up to the last whitespace, or moves forward to the next one if there is
				// none. It then measures the rest of the line and adds one more row of height.
				while(ms.Width > maxWidth && start < lenLine)
				{
			        int s = 0, end;
				    do
					{
						s++;
						ms = gr.MeasureString(line.Substring(start, s), Font);
					} while(ms.Width < maxWidth);

                    for (end = start + s - 1; end > (start + 1); end--)
                    {
                        if (char.IsWhiteSpace(line[end]))
						{
							break;
						}
                    }
					if(end == start + 1)  
					{
						end = start + s - 1;
						for (; end < lenLine; end++)
						{
							if (char.IsWhiteSpace(line[end]))
							{
								break;
							}
						}
					}
					if(end <= start)
						end = start + 1;
					start = end;
					ms = gr.MeasureString(line.Substring(start), Font);
					height += (int)ms.Height;
				}
			}
			
			pt.Y -= height;
			if(pt.Y < 0)
				pt.Y = 0;
			// Example: pt.X = 300, width = 100, maxWidth = 320 gives 250; since 350 > 320, it is
			// shifted to 220.
			pt.X -= width/2;
			if(pt.X + width > maxWidth)
				pt.X -= pt.X + width - maxWidth;
			if(pt.X <= 0)
				pt.X = 10;
			
			gr.Dispose();
			Height = height;
			Width = width;
			Location = pt;
			Visible = true;
			BringToFront();
		}
	}
}

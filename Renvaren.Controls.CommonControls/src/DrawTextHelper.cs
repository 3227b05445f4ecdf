// Stand-in: the text measuring, wrapping and drawing helper of the CommonControls library, which
// no file held (the one in Renvaren.dll is internal to it and has another form), written from
// its uses in TouchTextBox: MeasureString, DrawString, WrapText and the multi-line
// DrawAlignedString with a selection.
namespace Renvaren.Controls.CommonControls
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Renvaren.Drawing;

	internal static class DrawTextHelper
	{
		/// <summary>
		/// One line of wrapped text: Length characters from Index, Width pixels wide. Wrap is true
		/// when the line was broken because it was too wide (a soft wrap), false when it ends at a
		/// line break or at the end of the text.
		/// </summary>
		public class DrawLineData
		{
			public int Index;
			public int Length;
			public int Width;
			public bool Wrap;

			public DrawLineData(int index, int length, int width, bool wrap)
			{
				Index = index;
				Length = length;
				Width = width;
				Wrap = wrap;
			}
		}

		/// <summary>
		/// The lines of a wrapped text, the height of one line, and the size of the whole text.
		/// </summary>
		public class WrapTextData
		{
			public DrawLineData[] Lines;
			public int LineHeight;
			public int Width;
			public int Height;
		}

		/// <summary>
		/// Measurement and drawing share this format, so measured widths match what is drawn.
		/// </summary>
		private static StringFormat CreateFormat()
		{
			StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone();
			sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			return sf;
		}

		/// <summary>
		/// Size of the text on one line; an empty text has width 0 and the font's line height.
		/// </summary>
		public static Size MeasureString(Graphics gr, string text, Font font)
		{
			int height = font.Height;
			if (string.IsNullOrEmpty(text))
				return new Size(0, height);
			using (StringFormat sf = CreateFormat())
			{
				SizeF size = gr.MeasureString(text, font, int.MaxValue, sf);
				return new Size((int)Math.Ceiling(size.Width), Math.Max(height, (int)Math.Ceiling(size.Height)));
			}
		}

		/// <summary>
		/// Draws the text in rect with the alignment and flags of format.
		/// </summary>
		public static void DrawString(Graphics gr, string text, Font font, Brush brush, Rectangle rect, StringFormat format)
		{
			if (string.IsNullOrEmpty(text))
				return;
			using (StringFormat sf = CreateFormat())
			{
				if (format != null)
				{
					sf.FormatFlags |= format.FormatFlags;
					sf.Alignment = format.Alignment;
					sf.LineAlignment = format.LineAlignment;
				}
				gr.DrawString(text, font, brush, rect, sf);
			}
		}

		/// <summary>
		/// Breaks the text into lines at line breaks ("\n", "\r\n" or "\r", which belong to no
		/// line) and, when a line is wider than maxWidth, after the last space that fits, or
		/// inside a word that does not fit at all. The spaces at a soft wrap belong to no line
		/// unless wrapSpaces is set, then they end the line.
		/// </summary>
		public static WrapTextData WrapText(Graphics gr, string text, Font font, int maxWidth, bool wrapSpaces)
		{
			if (text == null)
				text = string.Empty;
			List<DrawLineData> lines = new List<DrawLineData>();
			// The height of a measured line, which can exceed Font.Height.
			int lineHeight = MeasureString(gr, "X", font).Height;
			int width = 0;
			int start = 0;
			int length = text.Length;

			while (true)
			{
				// End of this paragraph.
				int end = start;
				while (end < length && text[end] != '\n' && text[end] != '\r')
					end++;

				int pos = start;
				do
				{
					int lineEnd = end;
					int next = end;
					bool wrap = false;
					if (MeasureString(gr, text.Substring(pos, end - pos), font).Width > maxWidth)
					{
						// Longest prefix that fits, at least one character.
						int fit = pos + 1;
						while (fit < end && MeasureString(gr, text.Substring(pos, fit + 1 - pos), font).Width <= maxWidth)
							fit++;
						// Prefer to break after the last space before the overflow.
						int space = text.LastIndexOf(' ', fit < end ? fit : end - 1, fit - pos + (fit < end ? 1 : 0));
						if (space > pos)
						{
							lineEnd = space;
							next = space;
							while (next < end && text[next] == ' ')
								next++;
							if (wrapSpaces)
								lineEnd = next;
						}
						else
						{
							lineEnd = fit;
							next = fit;
						}
						wrap = next < end;
						if (!wrap)
							lineEnd = end;
					}
					int lineWidth = MeasureString(gr, text.Substring(pos, lineEnd - pos), font).Width;
					lines.Add(new DrawLineData(pos, lineEnd - pos, lineWidth, wrap));
					if (lineWidth > width)
						width = lineWidth;
					pos = next;
				} while (pos < end);

				if (end >= length)
					break;
				// Skip the line break.
				start = end + ((text[end] == '\r' && end + 1 < length && text[end + 1] == '\n') ? 2 : 1);
				if (start >= length)
				{
					// A break at the very end starts an empty last line.
					lines.Add(new DrawLineData(start, 0, 0, false));
					break;
				}
			}

			WrapTextData data = new WrapTextData();
			data.Lines = lines.ToArray();
			data.LineHeight = lineHeight;
			data.Width = width;
			data.Height = lineHeight * data.Lines.Length;
			return data;
		}

		/// <summary>
		/// Draws the text line by line in layoutRectangle, moved by scrollPosition and aligned by
		/// alignment, wrapped unless options holds NoWrap and clipped to layoutRectangle. The
		/// characters from selectionStart (-1: none) for selectionLength are drawn with
		/// selectedBrush on selectedBackBrush. textRect receives the bounds of the drawn text.
		/// Returns true when the whole text fits in layoutRectangle.
		/// </summary>
		public static bool DrawAlignedString(Graphics gr, string text, int selectionStart, int selectionLength, Font font,
			Brush brush, Brush selectedBrush, Brush selectedBackBrush, Rectangle layoutRectangle, HorizontalAlignment alignment,
			DrawStringOptions options, SizeF? scaleFactor, Point scrollPosition, out Rectangle textRect)
		{
			textRect = Rectangle.Empty;
			if (string.IsNullOrEmpty(text))
				return true;

			bool noWrap = (options & DrawStringOptions.NoWrap) == DrawStringOptions.NoWrap;
			WrapTextData wrap = WrapText(gr, text, font, noWrap ? int.MaxValue : layoutRectangle.Width, false);
			int selectionEnd = selectionStart + selectionLength;

			Region oldClip = gr.Clip;
			gr.SetClip(layoutRectangle, System.Drawing.Drawing2D.CombineMode.Intersect);
			try
			{
				int y = layoutRectangle.Y + scrollPosition.Y;
				foreach (DrawLineData line in wrap.Lines)
				{
					int x = layoutRectangle.X + scrollPosition.X;
					if (alignment == HorizontalAlignment.Right)
						x = layoutRectangle.Right - line.Width + scrollPosition.X;
					else if (alignment == HorizontalAlignment.Center)
						x = layoutRectangle.X + (layoutRectangle.Width - line.Width) / 2 + scrollPosition.X;

					Rectangle lineRect = new Rectangle(x, y, line.Width, wrap.LineHeight);
					textRect = textRect.IsEmpty ? lineRect : Rectangle.Union(textRect, lineRect);

					if (y + wrap.LineHeight >= layoutRectangle.Top && y < layoutRectangle.Bottom && line.Length > 0)
					{
						// The line in up to three parts: before, inside and after the selection.
						int lineStart = line.Index;
						int lineEnd = line.Index + line.Length;
						int selStart = selectionStart < 0 ? lineEnd : Math.Min(Math.Max(selectionStart, lineStart), lineEnd);
						int selEnd = selectionStart < 0 ? lineEnd : Math.Min(Math.Max(selectionEnd, lineStart), lineEnd);
						int partX = x;
						partX = DrawPart(gr, text, lineStart, selStart, font, brush, null, partX, y, wrap.LineHeight);
						partX = DrawPart(gr, text, selStart, selEnd, font, selectedBrush, selectedBackBrush, partX, y, wrap.LineHeight);
						DrawPart(gr, text, selEnd, lineEnd, font, brush, null, partX, y, wrap.LineHeight);
					}
					y += wrap.LineHeight;
				}
			}
			finally
			{
				gr.Clip = oldClip;
			}
			return wrap.Width <= layoutRectangle.Width && wrap.Height <= layoutRectangle.Height;
		}

		/// <summary>
		/// Draws text[from..to) at (x, y), on backBrush when given, and returns the x after it.
		/// </summary>
		private static int DrawPart(Graphics gr, string text, int from, int to, Font font, Brush brush, Brush backBrush, int x, int y, int lineHeight)
		{
			if (to <= from)
				return x;
			string part = text.Substring(from, to - from);
			int width = MeasureString(gr, part, font).Width;
			Rectangle rect = new Rectangle(x, y, width, lineHeight);
			if (backBrush != null)
				gr.FillRectangle(backBrush, rect);
			DrawString(gr, part, font, brush, rect, null);
			return x + width;
		}
	}
}

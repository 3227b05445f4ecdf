// Stand-in: the text measuring, wrapping and aligned drawing behind GraphicsEx's string methods,
// and the selection description they take; no file held them. Written from GraphicsEx's calls;
// wrap results are kept in WrapTextCache.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Renvaren.Drawing
{
    /// <summary>
    /// The part of a text drawn highlighted: StartIndex -1 with Length 0 means none.
    /// </summary>
    internal struct TextSelection
    {
        /// <summary>
        /// Marks no selection: a negative StartIndex or a zero Length makes DrawAlignedString skip
        /// the selection pass entirely.
        /// </summary>
        public static TextSelection Empty = new TextSelection(-1, 0, null, null);

        /// <summary>
        /// An index into the whole text, not into one wrapped line; DrawAlignedString subtracts
        /// each line's Index to find the selected part of that line.
        /// </summary>
        public int StartIndex;
        public int Length;
        /// <summary>
        /// When ForeBrush is null the selected text is drawn with the normal text brush; when
        /// BackBrush is null no background is filled behind it.
        /// </summary>
        public Brush ForeBrush;
        public Brush BackBrush;

        public TextSelection(int startIndex, int length, Brush foreBrush, Brush backBrush)
        {
            StartIndex = startIndex;
            Length = length;
            ForeBrush = foreBrush;
            BackBrush = backBrush;
        }

        /// <summary>Selects the first occurrence of selectedText in text, compared with compareOptions.</summary>
        public TextSelection(string text, string selectedText, CompareOptions compareOptions, Brush selectedBrush, Brush selectedBackBrush)
        {
            // The brushes are kept even when nothing is found, so a null or empty text, a null or
            // empty selectedText, or no match gives StartIndex -1 and Length 0. E.g. "Hello World"
            // searching "world" with IgnoreCase gives StartIndex 6, Length 5.
            StartIndex = -1;
            Length = 0;
            ForeBrush = selectedBrush;
            BackBrush = selectedBackBrush;
            if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(selectedText))
            {
                int index = CultureInfo.CurrentCulture.CompareInfo.IndexOf(text, selectedText, compareOptions);
                if (index >= 0)
                {
                    StartIndex = index;
                    Length = selectedText.Length;
                }
            }
        }
    }

    internal static class DrawTextHelper
    {
        /// <summary>Shadow offset in pixels, to the right and down.</summary>
        public static int ShadowOffset = 1;

        /// <summary>One line of a wrapped text: its first character and length in the text.</summary>
        public class DrawLineData
        {
            /// <summary>
            /// Index and Length locate the line in the original text, so the spaces where a line
            /// was broken belong to no line. Width is measured unscaled until WrapText multiplies
            /// it by the scale.
            /// </summary>
            public int Index;
            public int Length;
            public int Width;
        }

        /// <summary>A wrapped text: its lines and the size they take.</summary>
        public class WrapTextData
        {
            /// <summary>
            /// These five values identify a cached result; a cache lookup matches only when all
            /// five are equal.
            /// </summary>
            internal string Text;
            internal Font Font;
            internal int MaxWidth;
            internal bool RightToLeft;
            internal SizeF Scale;

            /// <summary>
            /// Height is LineHeight times the number of lines, and Width is the widest line after
            /// scaling.
            /// </summary>
            public DrawLineData[] Lines;
            public int LineHeight;
            public int Width;
            public int Height;
        }

        /// <summary>
        /// The typographic format leaves out GDI+ padding. NoWrap is set because wrapping is done
        /// here, and MeasureTrailingSpaces makes trailing spaces count in measured widths.
        /// </summary>
        private static StringFormat CreateFormat(bool rightToLeft)
        {
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip | StringFormatFlags.MeasureTrailingSpaces;
            if (rightToLeft)
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            return sf;
        }

        /// <summary>
        /// Widths are rounded up to whole pixels; a null or empty string gives 0 without measuring.
        /// </summary>
        private static int Width(Graphics gr, string s, Font font, StringFormat sf)
        {
            if (string.IsNullOrEmpty(s))
                return 0;
            return (int)Math.Ceiling(gr.MeasureString(s, font, PointF.Empty, sf).Width);
        }

        public static Size MeasureString(Graphics gr, string text, Font font)
        {
            // An empty text is measured as " ", so the result still has the font's line height
            // while its width stays 0.
            SizeF size = gr.MeasureString(string.IsNullOrEmpty(text) ? " " : text, font);
            return new Size(string.IsNullOrEmpty(text) ? 0 : (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
        }

        public static void DrawString(Graphics gr, string s, Font font, Brush brush, float x, float y)
        {
            gr.DrawString(s, font, brush, x, y);
        }

        /// <summary>
        /// Breaks the text into lines no wider than maxWidth: at line breaks, and between words
        /// where a line would be too wide (a single word wider than maxWidth is broken between
        /// characters). Sizes are multiplied by scaleFactor when one is given.
        /// </summary>
        public static WrapTextData WrapText(Graphics gr, string text, Font font, int maxWidth, bool rightToLeft, SizeF? scaleFactor)
        {
            // A null text is wrapped as the empty string, which gives one empty line.
            text = text ?? string.Empty;
            SizeF scale = scaleFactor ?? new SizeF(1, 1);

            // Results are grouped by the text's hash key; each group's list holds results for
            // different fonts, widths, directions or scales.
            object key = WrapTextCache.GetHashKey(text);
            List<WrapTextData> cached;
            // The cache is read and written under a lock, but wrapping runs outside it, so two
            // threads can compute the same text and both add their result.
            lock (WrapTextCache.Cache)
            {
                cached = WrapTextCache.Cache[key] as List<WrapTextData>;
                if (cached != null)
                {
                    foreach (WrapTextData d in cached)
                    {
                        if (d.Text == text && d.Font == font && d.MaxWidth == maxWidth && d.RightToLeft == rightToLeft && d.Scale == scale)
                            return d;
                    }
                }
            }

            WrapTextData data = new WrapTextData();
            data.Text = text;
            data.Font = font;
            data.MaxWidth = maxWidth;
            data.RightToLeft = rightToLeft;
            data.Scale = scale;

            List<DrawLineData> lines = new List<DrawLineData>();
            using (StringFormat sf = CreateFormat(rightToLeft))
            {
                // Widths are compared unscaled against maxWidth divided by the scale.
                int limit = (maxWidth == int.MaxValue || scale.Width <= 0) ? int.MaxValue : (int)(maxWidth / scale.Width);
                // Using <= lets a text that ends in '\n' get a final empty line, and lets an empty
                // text give one line. E.g. "a\nb" gives "a" then "b", while "a\n" gives "a" then
                // "".
                int start = 0;
                while (start <= text.Length)
                {
                    int end = text.IndexOf('\n', start);
                    if (end < 0)
                        end = text.Length;
                    // A '\r' before the '\n' is left out of the paragraph, so it is neither
                    // measured nor drawn.
                    int paraEnd = (end > start && text[end - 1] == '\r') ? end - 1 : end;
                    WrapParagraph(gr, text, start, paraEnd, font, limit, sf, lines);
                    start = end + 1;
                }
                // With maxWidth 200 and scale 2, the limit above is 100 unscaled pixels; the line
                // height is scaled and rounded up in the same way.
                data.LineHeight = (int)Math.Ceiling(font.GetHeight(gr) * scale.Height);
            }

            int width = 0;
            foreach (DrawLineData line in lines)
            {
                // Widths are scaled after wrapping, e.g. an unscaled width of 95 at scale 1.5
                // becomes 143.
                line.Width = (int)Math.Ceiling(line.Width * scale.Width);
                width = Math.Max(width, line.Width);
            }
            data.Lines = lines.ToArray();
            data.Width = width;
            data.Height = data.LineHeight * data.Lines.Length;

            lock (WrapTextCache.Cache)
            {
                // When full, the whole cache is emptied rather than single entries. The capacity
                // counts keys, not the results stored under them.
                if (WrapTextCache.Cache.Count >= WrapTextCache.CacheCapacity)
                    WrapTextCache.Cache.Clear();
                // The list is fetched again because the cache may have been cleared or filled
                // since the first lookup.
                cached = WrapTextCache.Cache[key] as List<WrapTextData>;
                if (cached == null)
                    WrapTextCache.Cache[key] = cached = new List<WrapTextData>();
                cached.Add(data);
            }
            return data;
        }

        private static void WrapParagraph(Graphics gr, string text, int start, int end, Font font, int limit, StringFormat sf, List<DrawLineData> lines)
        {
            // Each pass adds one line and moves start past it. It ends when the rest fits, or when
            // only one character or only spaces remain. An empty paragraph adds one line of Length
            // 0.
            while (true)
            {
                string rest = text.Substring(start, end - start);
                int restWidth = Width(gr, rest, font, sf);
                // A single character wider than the limit still forms a line on its own, so the
                // loop always advances.
                if (restWidth <= limit || rest.Length <= 1)
                {
                    lines.Add(new DrawLineData { Index = start, Length = end - start, Width = restWidth });
                    return;
                }
                // The longest prefix that fits, found by halving.
                int lo = 1, hi = rest.Length;
                // Binary search for the longest fitting prefix. Rounding mid up lets lo = mid make
                // progress, and lo starting at 1 always takes at least one character. E.g. with 10
                // characters where 6 fit but 7 do not: mid 6 fits, mid 8 fails, mid 7 fails, so
                // fit is 6.
                while (lo < hi)
                {
                    int mid = (lo + hi + 1) / 2;
                    if (Width(gr, rest.Substring(0, mid), font, sf) <= limit)
                        lo = mid;
                    else
                        hi = mid - 1;
                }
                int fit = lo;
                // Break after the last space inside the fitting part, if there is one.
                int space = rest.LastIndexOf(' ', Math.Min(fit, rest.Length - 1));
                int len = (space > 0) ? space : fit;
                // Trailing spaces are trimmed from Length and Width, but start still advances by
                // len and then skips the spaces that follow.
                string line = rest.Substring(0, len).TrimEnd(' ');
                lines.Add(new DrawLineData { Index = start, Length = line.Length, Width = Width(gr, line, font, sf) });
                start += len;
                while (start < end && text[start] == ' ')
                    start++;
                if (start >= end)
                    return;
            }
        }

        /// <summary>
        /// Draws the text aligned in layoutRectangle, wrapped unless NoWrap is set and clipped
        /// unless NoClip is set. With DrawEllipsis, text that does not fit ends in "..." on the
        /// last line that fits, and ellipsisArea is the rectangle of the "..."; the result tells
        /// whether that happened.
        /// </summary>
        public static bool DrawAlignedString(Graphics gr, string text, Font font, Brush brush, Brush shadowBrush, ref TextSelection selection,
            Rectangle layoutRectangle, Alignment textAlignment, DrawStringOptions options, SizeF? scaleFactor, out Rectangle ellipsisArea,
            GraphicsEx.DrawTextLine drawTextLineDelegate)
        {
            // ellipsisArea stays empty unless an ellipsis is drawn.
            ellipsisArea = Rectangle.Empty;
            if (string.IsNullOrEmpty(text) || font == null || brush == null)
                return false;

            bool rightToLeft = (options & DrawStringOptions.RightToLeft) != 0;
            bool noWrap = (options & DrawStringOptions.NoWrap) != 0;
            // With NoWrap the limit is int.MaxValue, so only line breaks split the text.
            WrapTextData wrap = WrapText(gr, text, font, noWrap ? int.MaxValue : layoutRectangle.Width, rightToLeft, scaleFactor);
            // Kept at least 1 because the line count that fits is found by dividing by it.
            int lineHeight = Math.Max(1, wrap.LineHeight);
            DrawLineData[] lines = wrap.Lines;

            int count = lines.Length;
            bool ellipsis = false;
            if ((options & DrawStringOptions.DrawEllipsis) != 0)
            {
                // At least one line is always drawn. E.g. a height of 50 with lineHeight 16 fits
                // 3, so 5 wrapped lines are cut to 3 with an ellipsis.
                int fitting = Math.Max(1, layoutRectangle.Height / lineHeight);
                if (count > fitting)
                {
                    count = fitting;
                    ellipsis = true;
                }
                else if (lines[count - 1].Width > layoutRectangle.Width)
                    ellipsis = true;
            }

            int totalHeight = count * lineHeight;
            // The low two bits select the horizontal placement (see AlignX); in bits 2-3, 0
            // centres vertically, 4 aligns to the bottom, and any other value keeps the top.
            int vertical = (int)textAlignment & 0xC;
            int horizontal = (int)textAlignment & 0x3;
            int y = layoutRectangle.Y;
            if (vertical == 0)
                y += (layoutRectangle.Height - totalHeight) / 2;
            else if (vertical == 4)
                y += layoutRectangle.Height - totalHeight;

            // The lines are drawn with the font scaled as WrapText measured them.
            Font drawFont = font;
            // A scaled font is created only for a height scale other than 1, and the finally block
            // disposes it.
            if (scaleFactor.HasValue && scaleFactor.Value.Height != 1)
                drawFont = new Font(font.FontFamily, font.Size * scaleFactor.Value.Height, font.Style, font.Unit);

            Region saveClip = null;
            if ((options & DrawStringOptions.NoClip) == 0)
            {
                // The current clip is saved, and the layout rectangle is intersected with it, so
                // text stays inside both.
                saveClip = gr.Clip;
                gr.SetClip(layoutRectangle, System.Drawing.Drawing2D.CombineMode.Intersect);
            }
            try
            {
                using (StringFormat sf = CreateFormat(rightToLeft))
                {
                    for (int i = 0; i < count; i++, y += lineHeight)
                    {
                        DrawLineData lineData = lines[i];
                        string line = text.Substring(lineData.Index, lineData.Length);
                        int lineWidth = lineData.Width;
                        if (ellipsis && i == count - 1)
                        {
                            // Characters are dropped from the end until the line and "..." fit.
                            const string dots = "...";
                            // Characters are measured with drawFont, the same font that draws
                            // them. If not even "..." fits, the line shrinks to nothing and the
                            // dots are drawn alone.
                            int dotsWidth = Width(gr, dots, drawFont, sf);
                            while (line.Length > 0 && Width(gr, line, drawFont, sf) + dotsWidth > layoutRectangle.Width)
                                line = line.Substring(0, line.Length - 1);
                            lineWidth = Width(gr, line, drawFont, sf);
                            // The line plus "..." is aligned as one unit, and the dots start right
                            // after the shortened line.
                            int dotsX = AlignX(layoutRectangle, lineWidth + dotsWidth, horizontal) + lineWidth;
                            ellipsisArea = new Rectangle(dotsX, y, dotsWidth, lineHeight);
                            line += dots;
                            lineWidth += dotsWidth;
                        }
                        int x = AlignX(layoutRectangle, lineWidth, horizontal);

                        // The shadow is drawn first so that the text covers it.
                        if (shadowBrush != null)
                            DrawLine(gr, line, drawFont, shadowBrush, x + ShadowOffset, y + ShadowOffset, lineWidth, lineHeight, lineData.Index, sf, drawTextLineDelegate);
                        DrawLine(gr, line, drawFont, brush, x, y, lineWidth, lineHeight, lineData.Index, sf, drawTextLineDelegate);

                        // The selected part of this line is drawn again over its background.
                        if (selection.StartIndex >= 0 && selection.Length > 0)
                        {
                            // With RestrictSelectedTextToStart, a selection is highlighted only
                            // when it begins at the text's first character.
                            bool restrictToStart = (options & DrawStringOptions.RestrictSelectedTextToStart) != 0;
                            if (!restrictToStart || selection.StartIndex == 0)
                            {
                                // The selection is clipped to this line and made relative to the
                                // line's start. E.g. a selection from 6 to 11 on a line with Index
                                // 4 and Length 10 gives selStart 2 and selEnd 7.
                                int selStart = Math.Max(selection.StartIndex, lineData.Index) - lineData.Index;
                                int selEnd = Math.Min(selection.StartIndex + selection.Length, lineData.Index + line.Length) - lineData.Index;
                                if (selEnd > selStart)
                                {
                                    string selected = line.Substring(selStart, selEnd - selStart);
                                    // The width of the preceding part is measured, so the selected
                                    // text is drawn exactly over the text already drawn.
                                    int selX = x + Width(gr, line.Substring(0, selStart), drawFont, sf);
                                    int selWidth = Width(gr, selected, drawFont, sf);
                                    if (selection.BackBrush != null)
                                        gr.FillRectangle(selection.BackBrush, selX, y, selWidth, lineHeight);
                                    DrawLine(gr, selected, drawFont, selection.ForeBrush ?? brush, selX, y, selWidth, lineHeight, lineData.Index + selStart, sf, drawTextLineDelegate);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The clip is restored and the scaled font is disposed even when drawing throws.
                if (drawFont != font)
                    drawFont.Dispose();
                if (saveClip != null)
                {
                    gr.Clip = saveClip;
                    saveClip.Dispose();
                }
            }
            return ellipsis;
        }

        /// <summary>
        /// Horizontal placement: 2 is left, 1 is right, and anything else centres. A width larger
        /// than the rectangle, when centred, starts left of rect.X.
        /// </summary>
        private static int AlignX(Rectangle rect, int width, int horizontal)
        {
            if (horizontal == 2)
                return rect.X;
            if (horizontal == 1)
                return rect.Right - width;
            return rect.X + (rect.Width - width) / 2;
        }

        private static void DrawLine(Graphics gr, string line, Font font, Brush brush, int x, int y, int width, int height, int textIndex,
            StringFormat sf, GraphicsEx.DrawTextLine drawTextLineDelegate)
        {
            // The delegate also gets textIndex, the position in the whole text where this string
            // starts; without a delegate the string is drawn with the same typographic format used
            // for measuring.
            if (drawTextLineDelegate != null)
                drawTextLineDelegate(gr, line, font, brush, x, y, width, height, textIndex);
            else
                gr.DrawString(line, font, brush, x, y, sf);
        }
    }
}

/*
 * Lays out and draws text for the UI elements: it wraps a string to a width, caches the result,
 * measures strings and paints aligned, clipped, optionally selected text with a drop shadow.
 * WrapText splits the text at line feeds and then at whitespace near the width limit. It stores
 * each result in a shared static table so later calls with the same text, width, font and
 * direction reuse it. DrawAlignedString calls WrapText, works out which lines fit and where they
 * scroll, and draws each line through an IDrawText drawer. The drawer is the Windows Forms
 * TextRenderer, found by reflection, or a GDI+ fallback.
 */
using System;
using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Text drawing helper class.
	/// </summary>
	internal static class DrawTextHelper
	{		
		/// <summary>
		/// The shadow offset (both in X and Y).
		/// </summary>
		public static int ShadowOffset = 1;

		#region Cache
		/// <summary>
		/// The text drawing cache capacity.
		/// </summary>
		public static int CacheCapacity = 16;

		/// <summary>
		/// Maps the hash key of a text to a List of WrapTextData for that key, with the newest
		/// entry at index 0. It is created lazily and set back to null by ClearCache.
		/// </summary>
		private static System.Collections.Hashtable m_WrapTextCache = null;
		private static System.Collections.Hashtable WrapTextCache
		{
			get
			{
				if (m_WrapTextCache == null)
					m_WrapTextCache = new System.Collections.Hashtable();
				return m_WrapTextCache;
			}
		}

		/// <summary>
		/// Empties the shared wrap cache and drops the table; the next access through WrapTextCache
		/// or Cache builds a new empty one.
		/// </summary>
		public static void ClearCache()
		{
			if (m_WrapTextCache != null)
				m_WrapTextCache.Clear();
			m_WrapTextCache = null;
		}
		#endregion

		#region DrawLineData
		/// <summary>
		/// The data for one line within a text.
		/// </summary>
		public class DrawLineData
		{
			/// <summary>
			/// The index of the first character.
			/// </summary>
			public int Index;

			/// <summary>
			/// The number of characters in the line.
			/// </summary>
			public int Length;

			/// <summary>
			/// The width of the line in pixels.
			/// </summary>
			public int Width;

			/// <summary>
			/// The length of the cuted line.
			/// </summary>
			public int CutLength;

			/// <summary>
			/// Dose the line wrap.
			/// </summary>
			public bool Wrap;

			/// <summary>
			/// Initializes a new instance of the <see cref="DrawTextHelper.DrawLineData"/> class.
			/// </summary>
			/// <param name="index">The index of the first character.</param>
			/// <param name="length">The number of characters in the line.</param>
			/// <param name="width">The width of the line in pixels.</param>
			public DrawLineData(int index, int length, int width)
			{
				Index = index;
				Length = length;
				Width = width;
				// CutLength starts equal to Length; only pieces split off by WrapText are given a
				// different value.
				CutLength = length;
				Wrap = false;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="DrawTextHelper.DrawLineData"/> class.
			/// </summary>
			/// <param name="index">The index of the first character.</param>
			/// <param name="length">The number of characters in the line.</param>
			/// <param name="width">The width of the line in pixels.</param>
			/// <param name="wrap">Dose the line wrap.</param>
			public DrawLineData(int index, int length, int width, bool wrap)
			{
				Index = index;
				Length = length;
				Width = width;
				CutLength = length;
				Wrap = wrap;
			}
		}
		#endregion

		#region VerticalAlignment
		/// <summary>
		/// Top is 0, Bottom 1 and Middle 2. DrawAlignedString sets the Bottom bit to push a line to
		/// the right edge and adds Middle to halve that shift for centring.
		/// </summary>
		internal enum VerticalAlignment
		{
			Top,
			Bottom,
			Middle
		}
		#endregion

		#region WrapTextData
		/// <summary>
		/// The cashed wrapped text data.
		/// </summary>
		public class WrapTextData
		{
			/// <summary>
			/// The length of the text.
			/// </summary>
			public int TextLength;

			/// <summary>
			/// Is the text is right to left.
			/// </summary>
			public bool RightToLeft;

			/// <summary>
			/// The font to measure the text.
			/// </summary>
			public Font Font;

			/// <summary>
			/// The max width for measuring.
			/// </summary>
			public int MaxWidth;

			/// <summary>
			/// The wrapped text width.
			/// </summary>
			public int Width;

			/// <summary>
			/// The wrapped text height.
			/// </summary>
			public int Height;

			/// <summary>
			/// The wrapped text line height.
			/// </summary>
			public int LineHeight;

			/// <summary>
			/// The measured data of the wrapped lines.
			/// </summary>
			public DrawLineData[] Lines = null;

			/// <summary>
			/// Initializes a new instance of the <see cref="DrawTextHelper.WrapTextData"/> class.
			/// </summary>
			/// <param name="textLength">The length of the text.</param>
			/// <param name="font">The font.</param>
			/// <param name="maxWidth">The max width of a line.</param>
			/// <param name="rtl">If set to <c>true</c> wrap right to left.</param>
			public WrapTextData(int textLength, Font font, int maxWidth, bool rtl)
			{
				TextLength = textLength;
				Font = font;
				RightToLeft = rtl;
				Width = 0;
				MaxWidth = maxWidth;
				Height = 0;
				LineHeight = 0;
				Lines = null;
			}
		}
		#endregion

		#region WrapText
		/// <summary>
		/// Gives the same lazily created table as WrapTextCache; WrapText reads the per-key list
		/// from it.
		/// </summary>
		internal static System.Collections.Hashtable Cache
		{
			get
			{
				if (m_WrapTextCache == null)
					m_WrapTextCache = new System.Collections.Hashtable();
				return WrapTextCache;
			}
		}

		/// <summary>
		/// A null text is treated as empty, and the key is just the string's int hash code. Entries
		/// under one key are then told apart by text length, width, font and direction.
		/// </summary>
		private static object GetHashKey(string text)
		{			
			text = text ?? string.Empty;

			return text.GetHashCode();
		}

		/// <summary>
		/// Wraps the text by the max width.
		/// </summary>
		/// <param name="gr">The graphics.</param>
		/// <param name="text">The text.</param>
		/// <param name="font">The font.</param>
		/// <param name="maxWidth">The max width of a wrapped line.</param>
		/// <param name="rtl">If true, right to left direction is used.</param>
		/// <param name="scaleFactor">The scale factor.</param>
		/// <returns><see cref="DrawTextHelper.WrapTextData"/></returns>
		public static WrapTextData WrapText(Graphics gr, string text, Font font, int maxWidth, bool rtl, SizeF? scaleFactor = null)
		{		
			// With no Graphics nothing can be measured, so the caller gets null; DrawAlignedString
			// treats null as nothing to draw.
			if (gr == null)
				return null;

			// A negative width is clamped to 0, which forces every non-empty text into the wrap
			// branch.
			if (maxWidth < 0)
				maxWidth = 0;

			bool isNewFont = false;
			Font scaledFont = font;
			object hashKey = GetHashKey(text);
			System.Collections.Generic.List<WrapTextData> cache = (System.Collections.Generic.List<WrapTextData>)Cache[hashKey];
			WrapTextData data;
			
			try
			{
				#region 1. Scale font if needed
				// The font size is multiplied by Height / 96. For example, a 9 pt font with Height
				// 120 becomes 11.25 pt. Such a font is created here and disposed in the finally
				// block.
				if (scaleFactor != null && scaleFactor.HasValue)
				{
					if (scaleFactor.Value.Height != 1)
					{
						scaledFont = new Font(font.Name, font.Size * scaleFactor.Value.Height / 96, font.Style);
						isNewFont = true;
					}
				}
				#endregion

				#region 2. Check if the text already exist in cache
				if (cache != null)
				{
					// Walks backward so RemoveAt does not shift the entries still to be checked.
					// The first entry with the same text length, width, font and direction is
					// returned without measuring.
					for (int c = cache.Count - 1; c >= 0; c--)
					{
						if (cache[c].Font.GetHashCode() == 0)
							cache.RemoveAt(c);
						else if (cache[c].TextLength == text.Length &&
							cache[c].MaxWidth == maxWidth &&
							cache[c].Font.Equals(scaledFont) &&
							cache[c].RightToLeft == rtl)
						{
							data = cache[c];
							return data;
						}
					}
				}
				#endregion

				#region 3. Create cache
				data = new WrapTextData(text.Length, scaledFont, maxWidth, rtl);

				// If the whole text measures no wider than maxWidth, no line needs wrapping and
				// only line feeds split it.
				Size size = MeasureString(gr, text, scaledFont);
				float w = size.Width;
				if (w <= maxWidth)
				{
					#region 3.1 No wrap text
					if (text.IndexOf('\n') == -1)
					{
						data.Width = (int)System.Math.Ceiling(w);
						// An empty string measures 0 high, so the height of "X" is used to give
						// the single line a real height.
						if (size.Height == 0)
							size = MeasureString(gr, "X", scaledFont);
						data.Height = size.Height;
						data.LineHeight = data.Height;
						data.Lines = new DrawLineData[] { new DrawLineData(0, text.Length, (int)System.Math.Ceiling(w)) };
					}
					#endregion
					#region 3.2 No wrap text with new lines
					else
					{
						// Each line-feed-separated line is measured on its own. Width ends up as
						// the widest line, and every line gets the height of "X".
						int length = text.Length;
						int n, j = 0;
						int curWidth;
						int h = MeasureString(gr, "X", scaledFont).Height;

						System.Collections.ArrayList lines = new System.Collections.ArrayList();
						do
						{
							n = text.IndexOf('\n', j);
							
							int ln = ((n == -1) ? length - j : n - j);
							// A '\r' just before the '\n' is left out of the line, so a CRLF
							// ending is not drawn or measured.
							if (ln > 0 && text[j + ln - 1] == '\r')
								ln--;

							string line = text.Substring(j, ln);
							size = MeasureString(gr, line, scaledFont);						
							curWidth = size.Width;

							lines.Add(new DrawLineData(j, ln, curWidth));
							data.Width = (curWidth > data.Width ? curWidth : data.Width);


							j = n + 1;
							// Text ending in a line feed gets one more empty line at the text's
							// end, so the caret line after it is counted in Height.
							if (j >= length)
							{
								lines.Add(new DrawLineData(length, 0, 0));
								break;
							}

							// A '\r' right after the '\n' is skipped as part of a "\n\r" pair,
							// unless the character before the '\n' was itself '\r'. For
							// "a\r\n\r\nb", the second '\r' begins the next CRLF and is kept.
							if (text[j] == '\r')
							{
								if (j - 2 < 0 || text[j - 2] != '\r')
								{
									j++;
									if (j >= length)
									{
										lines.Add(new DrawLineData(length, 0, 0));
										break;
									}
								}
							}
							
						} while (n > -1);

						data.Lines = (DrawLineData[])lines.ToArray(typeof(DrawLineData));
						// Height is the "X" height times the line count; for 3 lines of height 16
						// it is 48.
						data.Height = h * data.Lines.Length;
						data.LineHeight = h;
					}
					#endregion
				}
				else
				{
					#region 3.3 Wrap text

					#region 3.3.1 Row start pos measuring
					// First pass: split into rows at line feeds with the same '\r' rules as above,
					// keeping the tallest measured row height. Second pass: break each row that is
					// too wide.
					int length = text.Length;
					
					int n, j = 0;
					int pos = length;
					string subText;
					Size subSize = size;
					int row, rowHeight = 0;

					System.Collections.ArrayList rows = new System.Collections.ArrayList();
					// No line feed means the whole text is one row, already measured above.
					if ((n = text.IndexOf('\n', j)) == -1)
					{
						rowHeight = size.Height;
						rows.Add(new DrawLineData(0, length, size.Width));
					}
					else
					{
						do
						{
							pos = n - j;
							if (pos > 0 && text[j + pos - 1] == '\r')
								pos--;

							subText = text.Substring(j, pos);
							subSize = MeasureString(gr, subText, scaledFont);

							rowHeight = System.Math.Max(rowHeight, subSize.Height);
							rows.Add(new DrawLineData(j, pos, subSize.Width));


							j = n + 1;
							if (j >= length)
							{
								rows.Add(new DrawLineData(length, 0, 0));
								break;
							}

							if (text[j] == '\r')
							{
								if (j - 2 < 0 || text[j - 2] != '\r')
								{
									j++;
									if (j >= length)
									{
										rows.Add(new DrawLineData(length, 0, 0));
										break;
									}
								}
							}

							n = text.IndexOf('\n', j);
						} while (n > -1);
						 

						// The loop stops when no line feed is left; any text after the last one
						// becomes a final row.
						if (j < length)
						{
							pos = length - j;
							subText = text.Substring(j, pos);
							subSize = MeasureString(gr, subText, scaledFont);

							rowHeight = System.Math.Max(rowHeight, subSize.Height);
							rows.Add(new DrawLineData(j, pos, subSize.Width));
						}
					}
					#endregion

					// Rows split into pieces are fed back through the loop. Decrementing row
					// re-reads the same shortened DrawLineData, so lines grows beyond rows.Count.
					System.Collections.ArrayList lines = new System.Collections.ArrayList(2 * rows.Count);
					int rowCount = rows.Count;
					for (row = 0; row < rowCount; row++)
					{
						DrawLineData lineData = (DrawLineData)rows[row];

						int lineWidth = lineData.Width;
						// Rows that fit are copied unchanged, and the overall Width keeps the
						// widest line.
						if (lineWidth <= maxWidth)
						{
							lines.Add(lineData);
							data.Width = (lineWidth > data.Width ? lineWidth : data.Width);
							continue;
						}

						int lineLength = lineData.Length;
						// Estimates how many characters fit by proportion, with integer division
						// done before Ceiling. For 40 characters measuring 400 px and maxWidth
						// 150, 40*150/400 gives 15.
						int pointsPerPart = (int)System.Math.Ceiling((double)(lineLength * maxWidth / lineWidth));
						// When not even one character is estimated to fit, one character is put on
						// its own line. The rest of the row is re-measured and run through the
						// loop again.
						if (pointsPerPart < 1)
						{
							subSize = MeasureString(gr, text.Substring(lineData.Index, 1), scaledFont);
							lineWidth = subSize.Width;
							lines.Add(new DrawLineData(lineData.Index, 1, lineWidth));
							data.Width = (lineWidth > data.Width ? lineWidth : data.Width);
							if (lineLength > 1)
							{
								lineData.Index++;
								lineData.Length--;
								subSize = MeasureString(gr, text.Substring(lineData.Index, lineData.Length), scaledFont);
								lineData.Width = subSize.Width;
								row--;
							}
							continue;
						}

						int partStart;
						// Left to right, the piece is taken from the row's start; right to left,
						// it is taken from the row's end.
						if (rtl)
							partStart = lineData.Index + lineLength - pointsPerPart;
						else
							partStart = lineData.Index;

						subSize = MeasureString(gr, text.Substring(partStart, pointsPerPart), scaledFont);
						lineWidth = subSize.Width;

						// The estimate is corrected by measuring. A too-wide piece loses one
						// character at a time down to 1; a narrow one gains characters while it
						// still fits, up to one less than the row.
						if (lineWidth > maxWidth)
						{
							while (pointsPerPart > 1)
							{
								pointsPerPart--;
								if (rtl)
									partStart++;
								subSize = MeasureString(gr, text.Substring(partStart, pointsPerPart), scaledFont);
								lineWidth = subSize.Width;
								if (lineWidth <= maxWidth)
									break;
							}
						}
						else
						{
							while (pointsPerPart < lineLength - 1)
							{
								subSize = MeasureString(gr, text.Substring(partStart - (rtl ? 1 : 0), pointsPerPart + 1), scaledFont);
								if (subSize.Width > maxWidth)
									break;

								pointsPerPart++;
								if (rtl)
									partStart--;
								lineWidth = subSize.Width;
							}
						}

						// The break falls just after the piece (LTR) or at its start (RTL). Left
						// to right, a whitespace there is stepped over so the next line does not
						// start with it.
						int breakIndex = partStart + (rtl ? 0 : pointsPerPart);
						if (Char.IsWhiteSpace(text[breakIndex]))
						{
							if (!rtl)
								breakIndex++;
						}
						else
						{
							// Otherwise the nearest space or tab inside the piece is searched for,
							// so words are not cut. A match at index 0 is not used, and with no
							// match the break stays mid-word.
							int index = 0;
							if (!rtl)
								index = text.LastIndexOfAny(new char[] { ' ', '\t' }, breakIndex - 1, pointsPerPart - 1);
							else
								index = text.IndexOfAny(new char[] { ' ', '\t' }, breakIndex, pointsPerPart);

							if (index > 0)
								breakIndex = index + (rtl ? 0 : 1);
						}

						// Example, LTR: in "hello world foo" with an 8-character piece, the break
						// is at 8 ('r'). The search finds the space at 5, so the break moves to 6
						// and "hello " becomes a wrapped line of 6 characters.
						if (breakIndex < lineData.Index + lineLength)
						{
							int cutCount = (!rtl ? breakIndex - partStart : (lineData.Index + lineLength) - breakIndex);
							if (cutCount > pointsPerPart)
								cutCount = pointsPerPart;
							subSize = MeasureString(gr, text.Substring(!rtl ? partStart : breakIndex, cutCount), scaledFont);
							lineWidth = subSize.Width;
							DrawLineData lastLineData = new DrawLineData(!rtl ? partStart : breakIndex, cutCount, (int)System.Math.Ceiling((double)lineWidth), true);
							// CutLength records how many characters fitted by width before the
							// break was moved back to whitespace.
							lastLineData.CutLength = pointsPerPart;
							lines.Add(lastLineData);
							data.Width = (lastLineData.Width > data.Width ? lastLineData.Width : data.Width);

							lineData.Index = (!rtl ? breakIndex : lineData.Index);
							// LTR: the row now starts at the break and lineLength shrinks by
							// breakIndex - partStart, so 15 - 6 = 9 for "world foo". RTL: the
							// start stays and the length becomes breakIndex - Index.
							lineLength += (!rtl ? partStart - breakIndex : -lineData.Index - lineLength + breakIndex);
							lineData.Length = lineLength;
							subSize = MeasureString(gr, text.Substring(lineData.Index, lineLength), scaledFont);
							lineData.Width = subSize.Width;
							// Re-processes the shortened row on the next pass of the loop.
							row--;
						}
						else
						{
							// A break at or past the row end means nothing can be split off, so
							// the row is kept whole even if wider than maxWidth.
							lines.Add(lineData);
							data.Width = (lineData.Width > data.Width ? lineData.Width : data.Width);
						}
					}
					data.Lines = (DrawLineData[])lines.ToArray(typeof(DrawLineData));
					// All lines share the tallest row height, so Height is that height times the
					// line count.
					data.Height = rowHeight * data.Lines.Length;
					data.LineHeight = rowHeight;
				}
				#endregion
				#endregion

				#region 3.4 Insert into cache
				if (cache == null)
				{
					// A new key gets a list with room for CacheCapacity entries.
					cache = new System.Collections.Generic.List<WrapTextData>(CacheCapacity);
					cache.Add(data);
				}
				else
				{
					// A full per-key list is emptied before the new entry is put at the front,
					// where index 0 is the newest.
					if (cache.Count >= CacheCapacity)
						cache.Clear();
					cache.Insert(0, data);
				}

				// When the table holds CacheCapacity keys it is cleared entirely. The current list
				// is then written back, so the table is never left without the latest result.
				if (WrapTextCache.Count >= CacheCapacity)
					WrapTextCache.Clear();

				WrapTextCache[hashKey] = cache;
				#endregion
			}
			finally
			{
				// Only a font created here for scaling is disposed; a caller's font is left alone.
				if (isNewFont)
					scaledFont.Dispose();
				scaledFont = null;
			}

			return data;
		}
		#endregion

		#region MeasureString
		/// <summary>
		/// Measures the specified string when drawn with the specified <see cref="System.Drawing.Font"/>.
		/// </summary>
		/// <param name="gr">This <see cref="System.Drawing.Graphics"/>.</param>
		/// <param name="text">String to measure.</param>
		/// <param name="font"><see cref="System.Drawing.Font"/> that defines the text format of the string.</param>
		/// <returns>This method returns a <see cref="System.Drawing.Size"/> structure that represents the 
		/// size of the string specified by the text parameter when drawn with the font parameter.</returns>
		public static Size MeasureString(Graphics gr, string text, Font font)
		{
			// Returns a whole-pixel size. On Windows CE GDI+ measures; elsewhere
			// TextRenderer.MeasureText is used when it can be found, and GDI+ is the fallback.
			SizeF size = SizeF.Empty;
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				size = gr.MeasureString(text, font);
			else
			{
				// TextRenderer, TextFormatFlags and IDeviceContext are looked up by name in the
				// Windows Forms and System.Drawing assemblies instead of being referenced
				// directly.
				Type type = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextRenderer");
				Type tft = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextFormatFlags");
				Type idc = typeof(System.Drawing.Color).Assembly.GetType("System.Drawing.IDeviceContext");

				if (type != null && tft != null && idc != null)
				{
					object flags = Enum.Parse(tft, "NoPadding", true);
					if (flags == null)
						flags = 0x10000000;

					System.Reflection.MethodInfo measureText = type.GetMethod("MeasureText", 
						new Type[] { idc, typeof(string), typeof(Font), typeof(Size), tft });
					if (measureText != null)
					{
						// Calls MeasureText(IDeviceContext, string, Font, Size, TextFormatFlags)
						// with NoPadding; its Size result is already whole pixels and is returned
						// as is.
						return (Size)measureText.Invoke(null, new object[]{ gr, text, font, Size.Empty, flags });
					}
				}

				size = gr.MeasureString(text, font);
			}
			// Fractions round up, so 10.2 x 13.0 becomes 11 x 13 and measured text is never
			// narrower than drawn.
			return new Size((int)System.Math.Ceiling(size.Width), (int)System.Math.Ceiling(size.Height));
		}
		#endregion

		#region DrawAlignedString
		/// <summary>
		/// Draws the text with the specified properties.
		/// </summary>
		/// <param name="e">The event parameter.</param>
		/// <param name="text">The text to draw.</param>
		/// <param name="textFont">The font.</param>
		/// <param name="brush">The text brush.</param>
		/// <param name="shadowBrush">The shadow brush.</param>
		/// <param name="selection">The text selection.</param>
		/// <param name="layoutRectangle">The layout rectangle.</param>
		/// <param name="alignment">The text alignment.</param>
		/// <param name="options">The text options.</param>
		/// <param name="scaleFactor">The scale factor of the control.</param>
		/// <param name="scrollOffset">The scroll offset.</param>
		/// <param name="ellipsisArea">Out: The rectangle of the ellipsis.</param>
		/// <returns>Returns true if all text was drawn.</returns>
		public static bool DrawAlignedString(UIPaintEventArgs e, string text, Font textFont, SolidBrush brush, SolidBrush shadowBrush,
			ref TextSelection selection, Rectangle layoutRectangle, Alignment alignment, DrawStringOptions options, SizeF? scaleFactor,
			Point scrollOffset, out Rectangle ellipsisArea)
		{
			// Returns false when some text could not be shown: lines beyond the height, or an
			// unwrapped line wider than the rectangle. ellipsisArea is set only when an ellipsis
			// is drawn.
			Graphics gr = e.Graphics;
			ellipsisArea = Rectangle.Empty;

			#region 1. Check parameters
			int clipWidth = 0;
			int clipHeight = 0;
			// Empty text or a rectangle with no width or height counts as fully drawn, with
			// nothing painted.
			if (string.IsNullOrEmpty(text) || (clipWidth = layoutRectangle.Width) < 1 || (clipHeight = layoutRectangle.Height) < 1)
				return true;

			// Each option is a bit in DrawStringOptions; NoWrap and NoClip turn off behaviour that
			// is on by default.
			bool rightToLeft = (options & DrawStringOptions.RightToLeft) == DrawStringOptions.RightToLeft;
			bool useEllipsis = (options & DrawStringOptions.DrawEllipsis) == DrawStringOptions.DrawEllipsis;
			bool useWrapping = !((options & DrawStringOptions.NoWrap) == DrawStringOptions.NoWrap);
			bool useClip = !((options & DrawStringOptions.NoClip) == DrawStringOptions.NoClip);

			// A negative StartIndex means no selection. Otherwise StartIndex and Length are
			// character positions in the whole text.
			int selPos = selection.StartIndex;
			int selLen = selection.Length;
			bool drawAll = true;
			bool isNewFont = false;
			Font scaledFont = textFont;
			SizeF unitScale = new SizeF(1, 1);
			UIClip oldClip = e.Clip;
			UIClip clip = UIClip.Empty;
			IDrawText drawText = null;


			#region 3. Measure font scale
			// The font is scaled before the drawer below is made, so that the text is drawn with
			// the same font it is wrapped and measured with.
			if (scaleFactor != null && scaleFactor.HasValue)
			{
				if (scaleFactor.Value.Height != 1)
				{
					scaledFont = new Font(textFont.Name, textFont.Size * scaleFactor.Value.Height / 96, textFont.Style);
					isNewFont = true;
				}
			}
			#endregion

			// Prefers TextRenderer.DrawText found by reflection, called with NoPadding and
			// PreserveGraphicsClipping so it keeps to the clip set below.
			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				Type type = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextRenderer");
				Type tft = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextFormatFlags");
				Type idc = typeof(System.Drawing.Color).Assembly.GetType("System.Drawing.IDeviceContext");

				if (type != null && tft != null && idc != null)
				{
					object flags = Enum.Parse(tft, "NoPadding", true);
					if (flags == null)
						flags = 0x10000000;

					object flags2 = Enum.Parse(tft, "PreserveGraphicsClipping", true);
					if (flags2 == null)
						flags2 = 0x01000000;

					System.Reflection.MethodInfo drawString = type.GetMethod("DrawText",
						new Type[] { idc, typeof(string), typeof(Font), typeof(Point), typeof(System.Drawing.Color), tft });
					if (drawString != null)
						drawText = new DrawTextWithInvoke(gr, drawString, scaledFont, shadowBrush, (int)(flags ?? 0) | (int)(flags2 ?? 0));
				}
			}

			// Without TextRenderer, GDI+ DrawString is used with its default no-clip, no-wrap
			// format.
			if (drawText == null)
				drawText = new SimpleDrawText(gr, scaledFont, shadowBrush, null);
			#endregion

			try
			{
				#region 2. Set graphics clip
				// The layout rectangle is intersected with the existing clip. The old clip is put
				// back and the new region disposed in the finally block.
				if (useClip)
				{
					clip = new UIClip(layoutRectangle);
					clip.Region.Intersect(oldClip.Region);
					e.SetClip(clip);
				}
				#endregion

				#region 4. Measure text
				// The font is already scaled, so a unit scale stops WrapText from scaling it a
				// second time. Without wrapping, the width limit is int.MaxValue, so only line
				// feeds split lines.
				WrapTextData data = WrapText(gr, text, scaledFont, useWrapping ? layoutRectangle.Width : int.MaxValue, 
					rightToLeft, unitScale);
				if (data == null)
					return true;

				int linesCount = data.Lines.Length;
				int lineHeight = data.LineHeight;
				int lineStart = 0;
				// When the text is taller than the rectangle, only the lines that fit are drawn,
				// plus one partial line. With height 50 and line height 16, 50/16 is 3, and 3*16 =
				// 48 < 50 gives 4.
				if (clipHeight < data.Height)
				{
					linesCount = clipHeight / lineHeight;
					if (linesCount < 1)
					{
						linesCount = 1;
						drawAll = false;
					}

					drawAll = (drawAll && data.Lines.Length <= linesCount);
					if (linesCount * lineHeight < clipHeight)
						linesCount++;
				}
				// An unwrapped line wider than the rectangle means text is cut horizontally.
				if (!useWrapping && data.Width > layoutRectangle.Width)
					drawAll = false;

				int textOffsetY = layoutRectangle.Y + scrollOffset.Y;
				int textOffsetX = layoutRectangle.X + scrollOffset.X;
				int offsetX = 0;

				// Lines wholly scrolled above the top are skipped. For scroll -40 and line height
				// 16, two lines are skipped and drawing starts 8 px above the rectangle. The count
				// grows by 3: 2 skipped plus 1 partly visible.
				if (scrollOffset.Y < 0)
				{
					int linesStart = (-scrollOffset.Y) / lineHeight;
					textOffsetY += (linesStart * lineHeight);
					lineStart += linesStart;
					linesCount += (linesStart + ((-scrollOffset.Y % lineHeight) == 0 ? 0 : 1));
				}

				// The count is an end index into Lines and is kept within the array.
				if (linesCount > data.Lines.Length)
					linesCount = data.Lines.Length;
				#endregion

				#region 5. Draw text
				int bottom = layoutRectangle.Bottom;
				int prevPos = -1;

				// Right alignments set the Bottom bit and centre alignments set Bottom|Middle; all
				// others stay left aligned.
				VerticalAlignment va = VerticalAlignment.Top;
				if (	alignment == Alignment.BottomRight || 
					alignment == Alignment.TopRight || 
					alignment == Alignment.MiddleRight)
					va = VerticalAlignment.Bottom;
				else if (	alignment == Alignment.BottomCenter || 
					alignment == Alignment.TopCenter || 
					alignment == Alignment.MiddleCenter)
					va = VerticalAlignment.Bottom | VerticalAlignment.Middle;


				for (int l=lineStart; l<linesCount; l++)
				{
					DrawLineData row = data.Lines[l];
					int offsetCut = 0;

					int cutCount;
					string txt;
					int txtW;
					// Only the last drawn line, when not everything fits, can end in an ellipsis.
					// This happens when wrapping is on or that line is wider than the rectangle.
					if (!drawAll && l == linesCount - 1)
					{       					
						cutCount = row.Length;
						txt = text.Substring(row.Index, cutCount);
						txtW = (cutCount == row.Length ? row.Width : clipWidth);		
						if (useEllipsis && (useWrapping || row.Width > layoutRectangle.Width))
						{
							Size tsize = MeasureString(gr, "...", scaledFont);
							offsetCut = tsize.Width;
							int maxwidth = clipWidth - offsetCut;
							tsize = MeasureString(gr, txt, scaledFont);
							txtW = tsize.Width;
							// Characters are removed from the end until text plus "..." is
							// narrower than the clip width; this may leave an empty string.
							while (txt.Length > 0 && txtW >= maxwidth)
							{
								txt = txt.Remove(txt.Length - 1, 1);
								txtW = MeasureString(gr, txt, scaledFont).Width;
							}

							// Example: clip 100, "..." 12 px, trimmed text 70 px. Left aligned
							// LTR: the ellipsis is at X+70 and the area is 30 wide. Right aligned:
							// eX = 18, the ellipsis is at X+88 and the area is 12 wide. RTL puts
							// the ellipsis before the text.
							int eX = 0;
							int eW = (rightToLeft ? offsetCut : (clipWidth - txtW));

							if ((va & VerticalAlignment.Bottom) == VerticalAlignment.Bottom)
							{
								eX = clipWidth - (txtW + offsetCut);
								if (va == (VerticalAlignment.Bottom | VerticalAlignment.Middle))
									eX /= 2;

								eW += (rightToLeft ? eX : -eX);
							}

							int eStart = textOffsetX + eX + (rightToLeft ? 0 : txtW);

							drawText.DrawText(brush, "...", new Rectangle(eStart, textOffsetY, offsetCut, lineHeight));
							ellipsisArea = new Rectangle((rightToLeft ? textOffsetX : eStart), textOffsetY, eW, lineHeight);

							// The ellipsis width is added so the alignment offset below places
							// text and ellipsis as one block.
							txtW += offsetCut;
						}
					}
					else
					{
						txt = text.Substring(row.Index, row.Length);
						txtW = row.Width;
					}

					// The leftover width goes before the text: clip 100 and text 60 give 40 for
					// right and 20 for centre. offsetX is kept across lines and is only rewritten
					// here.
					if ((va & VerticalAlignment.Bottom) == VerticalAlignment.Bottom)
					{
						cutCount = clipWidth - txtW;
						offsetX = cutCount;
						if (va == (VerticalAlignment.Bottom | VerticalAlignment.Middle))
							offsetX /= 2;
					}
					// Right to left, the text moves right past the ellipsis drawn at the line's
					// start.
					if (rightToLeft)
						offsetX += offsetCut;

					if (selPos >= 0)
					{
						int end = (selPos + selLen);
						int start = row.Index;
						prevPos = start;
						// A selection that ends at or before the line's start leaves the line
						// drawn plainly.
						if (end > start)
						{
							// A selection starting at or after the line's end also leaves this
							// line plain.
							if (selPos >= prevPos + txt.Length)
							{
								drawText.DrawText(brush, txt, new Rectangle(textOffsetX + offsetX, textOffsetY, txtW, lineHeight));
							}
							else
							{
								// Example: line starts at 10 and reads "abcdefgh", selection 12 of
								// length 3, so relPos is 2. "ab" is drawn plainly, "cde" over the
								// selection back brush, then "fgh" plainly.
								int relPos = selPos-prevPos;
								if (relPos > 0)
								{
									string selText = txt.Substring(0, relPos);
									drawText.DrawText(brush, selText, new Rectangle(textOffsetX + offsetX, textOffsetY, txtW, lineHeight));
									Size selSize = MeasureString(gr, selText, scaledFont);
									int selTextW = selSize.Width;

									if (relPos + selLen < txt.Length)
									{
										selText = txt.Substring(relPos, selLen);
										selSize = MeasureString(gr, selText, scaledFont);
										int selW = selSize.Width;
										gr.FillRectangle(selection.BackBrush, textOffsetX + offsetX + selTextW, textOffsetY, selW, lineHeight);
										drawText.DrawText(selection.ForeBrush, selText, new Rectangle(textOffsetX + offsetX + selTextW, textOffsetY, txtW - selTextW, lineHeight));
										selTextW += selW;

										selText = txt.Substring(relPos + selLen, txt.Length - (relPos + selLen));
										drawText.DrawText(brush, selText, new Rectangle(textOffsetX + offsetX + selTextW, textOffsetY, txtW - selTextW, lineHeight));
									}
									else
									{
										// The selection runs past this line, so everything from
										// relPos to the line's end is highlighted.
										selText = txt.Substring(relPos, prevPos + txt.Length - selPos);
										gr.FillRectangle(selection.BackBrush, textOffsetX + offsetX + selTextW, textOffsetY, txtW - selTextW, lineHeight);
										drawText.DrawText(selection.ForeBrush, selText, new Rectangle(textOffsetX + offsetX + selTextW, textOffsetY, txtW - selTextW, lineHeight));
									}
								}
								else
								{
									// The selection began on an earlier line, so highlighting
									// starts at the line's start and runs to the selection end or
									// to the whole line.
									string selText;
									if (relPos + selLen < txt.Length)
										selText = txt.Substring(0, relPos + selLen);
									else
										selText = txt;

									Size selSize = MeasureString(gr, selText, scaledFont);
									int selW = selSize.Width;
									gr.FillRectangle(selection.BackBrush, textOffsetX + offsetX, textOffsetY, selW, lineHeight);
									drawText.DrawText(selection.ForeBrush, selText, new Rectangle(textOffsetX + offsetX, textOffsetY, txtW, lineHeight));

									if (relPos + selLen < txt.Length)
									{
										selText = txt.Substring(selLen + relPos, txt.Length - (selLen + relPos));
										drawText.DrawText(brush, selText, new Rectangle(textOffsetX + offsetX + selW, textOffsetY, txtW - selW, lineHeight));
									}
								}
							}
						}
						else
						{
							drawText.DrawText(brush, txt, new Rectangle(textOffsetX + offsetX, textOffsetY, txtW, lineHeight));
						}
					}
					else
					{
						drawText.DrawText(brush, txt, new Rectangle(textOffsetX + offsetX, textOffsetY, txtW, lineHeight));
					}

					// Moves down one line and stops once past the rectangle's bottom, even if more
					// lines were counted.
					textOffsetY += lineHeight;
					row = null;
					if (textOffsetY > bottom)
						break;
				}

				data = null;
				return drawAll;
				#endregion
			}
			finally
			{
				// Disposes only a font scaled here. The old clip is restored only when a clip
				// region was set up.
				if (isNewFont)
					scaledFont.Dispose();
				scaledFont = null;

				if (clip.Region != null)
				{
					e.SetClip(oldClip);
					clip.Region.Dispose();
				}
			}
		}
		#endregion

		#region DrawString
		/// <summary>
		/// Draws the text with the specified properties.
		/// </summary>
		/// <param name="e">The event parameter.</param>
		/// <param name="text">The text to draw.</param>
		/// <param name="font">The font.</param>
		/// <param name="brush">The text brush.</param>
		/// <param name="shadowBrush">The shadow brush.</param>
		/// <param name="rect">The rectangle.</param>
		/// <param name="sf">The string format.</param>		
		public static void DrawString(UIPaintEventArgs e, string text, Font font, SolidBrush brush, SolidBrush shadowBrush, Rectangle rect, StringFormat sf)
		{
			// Draws in one call with no wrapping, caching or selection. The caller's StringFormat
			// is used only by the GDI+ fallback.
			IDrawText drawText = null;

			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				Type type = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextRenderer");
				Type tft = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.TextFormatFlags");
				Type idc = typeof(System.Drawing.Color).Assembly.GetType("System.Drawing.IDeviceContext");

				if (type != null && tft != null && idc != null)
				{
					object flags = Enum.Parse(tft, "NoPadding", true);
					if (flags == null)
						flags = 0x10000000;

					object flags2 = Enum.Parse(tft, "PreserveGraphicsClipping", true);
					if (flags2 == null)
						flags2 = 0x01000000;

					System.Reflection.MethodInfo drawString = type.GetMethod("DrawText",
						new Type[] { idc, typeof(string), typeof(Font), typeof(Point), typeof(System.Drawing.Color), tft });
					if (drawString != null)
						drawText = new DrawTextWithInvoke(e.Graphics, drawString, font, shadowBrush, (int)(flags ?? 0) | (int)(flags2 ?? 0));
				}
			}

			if (drawText == null)
				drawText = new SimpleDrawText(e.Graphics, font, shadowBrush, sf);

			drawText.DrawText(brush, text, rect);
		}
		#endregion
	}

	#region SimpleDrawText
	/// <summary>
	/// Draws with GDI+ Graphics.DrawString, using the whole rectangle as the layout box.
	/// </summary>
	internal struct SimpleDrawText : IDrawText
	{
		private Font		font;
		private SolidBrush	shadowBrush;
		private StringFormat	stringFormat;
		private Graphics	graphics;

		public SimpleDrawText(Graphics gr, Font fnt, SolidBrush shadowBrsh, StringFormat sf)
		{
			font = fnt;
			graphics = gr;
			shadowBrush = shadowBrsh;
			stringFormat = sf;
			// With no format given, text is neither clipped nor wrapped to the rectangle.
			if (stringFormat == null)
				stringFormat = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap);
		}

		#region IDrawText Members
		public void DrawText(SolidBrush brush, string text, Rectangle rect)
		{
			// The shadow is drawn first, offset by ShadowOffset in X and Y, so the text is painted
			// over it.
			if (shadowBrush != null)
			{
				Rectangle txtRect = rect;
				txtRect.Offset(DrawTextHelper.ShadowOffset, DrawTextHelper.ShadowOffset);
				graphics.DrawString(text, font, shadowBrush, txtRect, stringFormat);
			}
			graphics.DrawString(text, font, brush, rect, stringFormat);

		}
		#endregion
	}
	#endregion

	#region DrawTextWithInvoke
	/// <summary>
	/// Draws through the TextRenderer.DrawText method passed in, using only the rectangle's
	/// top-left point and the brushes' colours.
	/// </summary>
	internal struct DrawTextWithInvoke : IDrawText
	{
		private Font		font;
		private SolidBrush	shadowBrush;
		private Graphics	graphics;

		int m_flags;
		System.Reflection.MethodInfo m_drawString;

		public DrawTextWithInvoke(Graphics gr, System.Reflection.MethodInfo drawString, Font fnt, SolidBrush shadowBrsh, int flags)
		{
			font = fnt;
			graphics = gr;
			m_flags = flags;
			m_drawString = drawString;
			shadowBrush = shadowBrsh;
		}

		#region IDrawText Members
		public void DrawText(SolidBrush brush, string text, Rectangle rect)
		{
			// The shadow is drawn first at an offset of ShadowOffset pixels in X and Y, then the
			// text at the rectangle's corner; rectangle width and height are not used.
			if (shadowBrush != null)
				m_drawString.Invoke(null, new object[] { graphics, text, font, 
						new Point(rect.X + DrawTextHelper.ShadowOffset, rect.Y + DrawTextHelper.ShadowOffset),
						shadowBrush.Color, m_flags });

			m_drawString.Invoke(null, new object[] { graphics, text, font, 
													new Point(rect.X, rect.Y),
													brush.Color, m_flags });
		}
		#endregion
	}
	#endregion
}

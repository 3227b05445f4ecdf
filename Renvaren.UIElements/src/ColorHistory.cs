/*
 * Keeps colors for a color picker in three forms: a fixed-capacity recent-colors buffer, a struct
 * that holds either one named color or a named set of colors, and a list of those structs with two
 * default palettes. ColorHistory stores colors oldest first in an array and drops the oldest one
 * when the array is full. ColorObject carries a current Color plus an optional list of shades, and
 * it counts as empty only when it has no usable color, no list and no name. ColorList extends
 * List<ColorObject>, and each of its two static defaults is built once on first read and then
 * shared by every caller.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Recent-colors buffer. Slots 0 to Count-1 hold colors from oldest to newest, and Count stops
	/// growing at the capacity given to the constructor.
	/// </summary>
	class ColorHistory
	{
		int m_historyCount;
		/// <summary>
		/// Number of filled slots. It is also the index where the next color is appended, until the
		/// buffer is full; after that it stays equal to m_historyCount.
		/// </summary>
		int m_lastIndex;
		System.Drawing.Color[] m_colors;

		/// <summary>
		/// The array length is fixed here. When the buffer is full, Add writes to index maxCount -
		/// 1, so Add relies on maxCount being at least one.
		/// </summary>
		public ColorHistory(int maxCount)
		{
			m_historyCount = maxCount;
			m_lastIndex = 0;
			m_colors = new System.Drawing.Color[m_historyCount];

		}

		/// <summary>
		/// Adds a color unless an equal one is already stored. System.Drawing equality compares
		/// names as well as ARGB values, so Color.Red and Color.FromArgb(255, 0, 0) count as two
		/// separate entries.
		/// </summary>
		public void Add(System.Drawing.Color col, bool bSetAsFirstIfExist)
		{
			int i;
			// Only the filled slots are searched, so unused default entries never match.
			for (i = 0; i < m_lastIndex; i++)
			{
				if (m_colors[i] == col)
				{
					// The found color swaps places with the newest slot; nothing is shifted. With
					// [A, B, C], Add(A, true) gives [C, B, A]: B keeps its place and C moves into
					// the old slot of A.
					if (bSetAsFirstIfExist)
					{

						// col is reused as the swap temporary. This is harmless because the method
						// returns right after.
						col = m_colors[m_lastIndex - 1]; ;
						m_colors[m_lastIndex - 1] = m_colors[i];
						m_colors[i] = col;

					}
					// A duplicate never grows the buffer, whether or not it was moved.
					return;
				}
			}
			//Add color and remove the oldest color
			if (m_lastIndex < m_historyCount)
			{
				// The buffer is not full yet, so the color is appended at the end and Count grows.
				m_colors[m_lastIndex++] = col;
			}
			else
			{
				// The buffer is full. Every entry shifts one slot toward index 0, the oldest entry
				// falls off, and the new color goes last. With capacity 3, adding D to [A, B, C]
				// gives [B, C, D], and Count stays 3.
				for (int j = 1; j < m_historyCount; j++) m_colors[j - 1] = m_colors[j];
				m_colors[m_historyCount - 1] = col;
			}
		}

		/// <summary>
		/// Returns the color at i, where 0 is the oldest. The bound is the capacity rather than
		/// Count. An index that points to an unfilled slot therefore returns the array's default
		/// Color, which equals Color.Empty, the same value returned for out-of-range indices.
		/// </summary>
		public System.Drawing.Color Get(int i)
		{
			if (i >= 0 && i < m_historyCount)
			{
				return m_colors[i];
			}
			else
			{
				return System.Drawing.Color.Empty;
			}
		}

		/// <summary>
		/// Number of stored colors, from 0 up to the capacity.
		/// </summary>
		public int Count => m_lastIndex;
	}

	/// <summary>
	/// Either a single named color (list is null) or a named set of colors (list is non-null, and
	/// Color starts as its first entry). Because this is a struct, assignment copies the name and
	/// the color, but both copies keep the same list instance.
	/// </summary>
	public struct ColorObject
	{
		/// <summary>
		/// Shared empty value, built from a null name and Color.Empty through the single-color
		/// constructor. Its list is therefore null and IsEmpty is true. ColorInterface returns it
		/// when no item matches or nothing is selected.
		/// </summary>
		public static readonly ColorObject Empty;

		static ColorObject()
		{
			Empty = new ColorObject(null, System.Drawing.Color.Empty);
		}

		System.Drawing.Color m_color;
		List<System.Drawing.Color> m_colorList;
		string m_colorName;

		/// <summary>
		/// Single-color form; the list is left null. A call with exactly one Color argument binds
		/// here rather than to the params overload, because C# prefers a match that doesn't need
		/// params expansion.
		/// </summary>
		public ColorObject(string name, System.Drawing.Color col)
		{
			m_colorName = name;
			m_color = col;
			m_colorList = null;
		}

		/// <summary>
		/// Set form. The list is always created, even for a null array, so IsEmpty is false for
		/// every object built here. Color starts as the first entry, so at least one color must be
		/// passed; an empty array makes cols[0] throw IndexOutOfRangeException.
		/// </summary>
		public ColorObject(string name, params System.Drawing.Color[] cols)
		{
			m_colorName = name;
			m_colorList = new List<System.Drawing.Color>();
			if (cols != null)
			{
				m_color = cols[0];
				foreach (System.Drawing.Color col in cols)
				{
					m_colorList.Add(col);
				}
			}
			else
			{
				m_color = System.Drawing.Color.Empty;
			}
		}

		/// <summary>
		/// The current color. In set form it can be changed to any entry of the list, as
		/// SetSelectionInColorSet in ColorInterface does, and nothing checks it against the list.
		/// </summary>
		public System.Drawing.Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		/// <summary>
		/// Returns the internal list itself, not a copy, so changes made through it affect every
		/// copy of this struct. It is null for single-color objects.
		/// </summary>
		public List<System.Drawing.Color> ColorList => m_colorList;

		public string ColorName
		{
			get
			{
				return m_colorName;
			}
			set
			{
				m_colorName = value;
			}
		}

		/// <summary>
		/// Display text: the name if one is set, "Undefined" for an empty or Transparent color
		/// without a name, and otherwise the color's own System.Drawing text form.
		/// </summary>
		public override string ToString()
		{
			if (!string.IsNullOrEmpty(m_colorName))
			{
				return m_colorName;
			}
			else if (m_color.IsEmpty || m_color == System.Drawing.Color.Transparent)
			{
				return "Undefined";
			}

			// The generated text is cached in m_colorName. Later calls return that text even after
			// Color changes, and setting Color to Empty afterwards no longer makes IsEmpty true.
			// Because this is a struct, the cache is stored only in the copy that ToString ran on.
			m_colorName = m_color.ToString();
			return m_colorName;
		}

		/// <summary>
		/// True only when there is no usable color, no list and no name. ColorObject.Empty
		/// qualifies, but an object named "Transparent" holding Color.Transparent does not, because
		/// its name is set.
		/// </summary>
		public bool IsEmpty => (m_color.IsEmpty || m_color == System.Drawing.Color.Transparent)
				&& (m_colorList == null && m_colorName == null);
	}

	/// <summary>
	/// List of ColorObject entries used as a list view data source. The insertion order fixes the
	/// indices that ColorInterface's lookups return.
	/// </summary>
	public class ColorList : List<ColorObject>
	{
		/// <summary>
		/// The two overloads take their arguments in opposite order: color then name here, and name
		/// then colors in the set overload.
		/// </summary>
		public void AddColor(System.Drawing.Color col, string name)
		{
			this.Add(new ColorObject(name, col));
		}

		public void AddColor(string name, params System.Drawing.Color[] cols)
		{
			this.Add(new ColorObject(name, cols));
		}

		/// <summary>
		/// Cache for DefaultColorSets. The property builds it on first read, without locking, and
		/// returns the same instance afterwards, so any change to it is seen by every user.
		/// </summary>
		private static ColorList m_colorSets;
		public static ColorList DefaultColorSets
		{
			get
			{
				if (m_colorSets == null)
				{
					m_colorSets = CreateDefaultColorSets();
				}
				return m_colorSets;
			}
		}

		/// <summary>
		/// Builds a fresh list on each call: nine sets of five shades each. FromArgb with three
		/// arguments gives opaque colors with no known-color name, so they don't compare equal to
		/// named colors such as Color.Black, even when the ARGB values match.
		/// </summary>
		public static ColorList CreateDefaultColorSets()
		{
			ColorList plist = new ColorList();
			plist.AddColor("Dark Gray Set",
				System.Drawing.Color.FromArgb(0x00, 0x00, 0x00), System.Drawing.Color.FromArgb(0x26, 0x26, 0x26), System.Drawing.Color.FromArgb(0x3F, 0x3F, 0x3F), System.Drawing.Color.FromArgb(0x59, 0x59, 0x59), System.Drawing.Color.FromArgb(0x7F, 0x7F, 0x7F));
			plist.AddColor("Light Gray Set",
				System.Drawing.Color.FromArgb(0xA5, 0xA5, 0xA5), System.Drawing.Color.FromArgb(0xBF, 0xBF, 0xBF), System.Drawing.Color.FromArgb(0xD8, 0xD8, 0xD8), System.Drawing.Color.FromArgb(0xF2, 0xF2, 0xF2), System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF));
			plist.AddColor("Light Blue Set",
				System.Drawing.Color.FromArgb(0xDB, 0xEE, 0xF3), System.Drawing.Color.FromArgb(0xB7, 0xDD, 0xE8), System.Drawing.Color.FromArgb(0x92, 0xCD, 0xDC), System.Drawing.Color.FromArgb(0x31, 0x85, 0x9B), System.Drawing.Color.FromArgb(0x20, 0x58, 0x67));
			plist.AddColor("Dark Blue Set",
				System.Drawing.Color.FromArgb(0xDB, 0xE5, 0xF1), System.Drawing.Color.FromArgb(0xb8, 0xCC, 0xE4), System.Drawing.Color.FromArgb(0x95, 0xB3, 0xD7), System.Drawing.Color.FromArgb(0x36, 0x60, 0x92), System.Drawing.Color.FromArgb(0x24, 0x40, 0x61));
			plist.AddColor("Red Set",
				System.Drawing.Color.FromArgb(0xF2, 0xDC, 0xDB), System.Drawing.Color.FromArgb(0xE5, 0xB9, 0xB7), System.Drawing.Color.FromArgb(0xD9, 0x96, 0x94), System.Drawing.Color.FromArgb(0x95, 0x37, 0x34), System.Drawing.Color.FromArgb(0x63, 0x24, 0x23));
			plist.AddColor("Green Set",
				System.Drawing.Color.FromArgb(0xEB, 0xF1, 0xDD), System.Drawing.Color.FromArgb(0xD7, 0xE3, 0xBC), System.Drawing.Color.FromArgb(0xC3, 0xD6, 0x9B), System.Drawing.Color.FromArgb(0x76, 0x92, 0x3C), System.Drawing.Color.FromArgb(0x4F, 0x61, 0x28));
			plist.AddColor("Purple Set",
				System.Drawing.Color.FromArgb(0xE5, 0xE0, 0xEC), System.Drawing.Color.FromArgb(0xCC, 0xC1, 0xD9), System.Drawing.Color.FromArgb(0xB2, 0xA2, 0xC7), System.Drawing.Color.FromArgb(0x5F, 0x49, 0x7A), System.Drawing.Color.FromArgb(0x3F, 0x31, 0x51));
			plist.AddColor("Orange Set",
				System.Drawing.Color.FromArgb(0xFD, 0xEA, 0xDA), System.Drawing.Color.FromArgb(0xFB, 0xD5, 0xB5), System.Drawing.Color.FromArgb(0xFA, 0xC0, 0x90), System.Drawing.Color.FromArgb(0xE3, 0x6C, 0x09), System.Drawing.Color.FromArgb(0x97, 0x48, 0x06));
			plist.AddColor("Brown Set",
				System.Drawing.Color.FromArgb(0xDD, 0xD9, 0xC3), System.Drawing.Color.FromArgb(0xC4, 0xBD, 0x97), System.Drawing.Color.FromArgb(0x93, 0x89, 0x53), System.Drawing.Color.FromArgb(0x49, 0x44, 0x29), System.Drawing.Color.FromArgb(0x1D, 0x1B, 0x10));
			return plist;
		}

		/// <summary>
		/// Cache for DefaultColors, filled on first read in the same way as m_colorSets.
		/// </summary>
		private static ColorList m_colorList;
		public static ColorList DefaultColors
		{
			get
			{
				if (m_colorList == null)
				{
					m_colorList = CreateDefaultColors();
				}
				return m_colorList;
			}
		}

		/// <summary>
		/// Builds a fresh list of named System.Drawing colors, one entry per color, each with a
		/// spaced display name that ToString returns instead of the color's own text. Entries are
		/// mostly alphabetical, but Chartreuse and Chocolate come after Hot Pink, and lookups by
		/// index follow this order.
		/// </summary>
		public static ColorList CreateDefaultColors()
		{
			ColorList plist = new ColorList();
			plist.AddColor(System.Drawing.Color.AliceBlue, "Alice Blue");
			plist.AddColor(System.Drawing.Color.AntiqueWhite, "Antique White");
			plist.AddColor(System.Drawing.Color.Aqua, "Aqua");
			plist.AddColor(System.Drawing.Color.Aquamarine, "Aquamarine");
			plist.AddColor(System.Drawing.Color.Azure, "Azure");
			plist.AddColor(System.Drawing.Color.Beige, "Beige");
			plist.AddColor(System.Drawing.Color.Bisque, "Bisque");
			plist.AddColor(System.Drawing.Color.Black, "Black");
			plist.AddColor(System.Drawing.Color.BlanchedAlmond, "Blanched Almond");
			plist.AddColor(System.Drawing.Color.Blue, "Blue");
			plist.AddColor(System.Drawing.Color.BlueViolet, "Blue Violet");
			plist.AddColor(System.Drawing.Color.Brown, "Brown");
			plist.AddColor(System.Drawing.Color.BurlyWood, "Burly Wood");
			plist.AddColor(System.Drawing.Color.CadetBlue, "Cadet Blue");
			plist.AddColor(System.Drawing.Color.Coral, "Coral");
			plist.AddColor(System.Drawing.Color.CornflowerBlue, "Cornflower Blue");
			plist.AddColor(System.Drawing.Color.Cornsilk, "Cornsilk");
			plist.AddColor(System.Drawing.Color.Crimson, "Crimson");
			plist.AddColor(System.Drawing.Color.Cyan, "Cyan");
			plist.AddColor(System.Drawing.Color.DarkBlue, "Dark Blue");
			plist.AddColor(System.Drawing.Color.DarkCyan, "Dark Cyan");
			plist.AddColor(System.Drawing.Color.DarkGoldenrod, "Dark Goldenrod");
			plist.AddColor(System.Drawing.Color.DarkGray, "Dark Gray");
			plist.AddColor(System.Drawing.Color.DarkGreen, "Dark Green");
			plist.AddColor(System.Drawing.Color.DarkKhaki, "Dark Khaki");
			plist.AddColor(System.Drawing.Color.DarkMagenta, "Dark Magenta");
			plist.AddColor(System.Drawing.Color.DarkOliveGreen, "Dark Olive Green");
			plist.AddColor(System.Drawing.Color.DarkOrange, "Dark Orange");
			plist.AddColor(System.Drawing.Color.DarkOrchid, "Dark Orchid");
			plist.AddColor(System.Drawing.Color.DarkRed, "Dark Red");
			plist.AddColor(System.Drawing.Color.DarkSalmon, "Dark Salmon");
			plist.AddColor(System.Drawing.Color.DarkSeaGreen, "Dark Sea Green");
			plist.AddColor(System.Drawing.Color.DarkSlateBlue, "Dark Slate Blue");
			plist.AddColor(System.Drawing.Color.DarkSlateGray, "Dark Slate Gray");
			plist.AddColor(System.Drawing.Color.DarkTurquoise, "Dark Turquoise");
			plist.AddColor(System.Drawing.Color.DarkViolet, "Dark Violet");
			plist.AddColor(System.Drawing.Color.DeepPink, "Deep Pink");
			plist.AddColor(System.Drawing.Color.DeepSkyBlue, "Deep Sky Blue");
			plist.AddColor(System.Drawing.Color.DimGray, "Dim Gray");
			plist.AddColor(System.Drawing.Color.DodgerBlue, "Dodger Blue");
			plist.AddColor(System.Drawing.Color.Firebrick, "Firebrick");
			plist.AddColor(System.Drawing.Color.FloralWhite, "Floral White");
			plist.AddColor(System.Drawing.Color.ForestGreen, "Forest Green");
			plist.AddColor(System.Drawing.Color.Fuchsia, "Fuchsia");
			plist.AddColor(System.Drawing.Color.Gainsboro, "Gainsboro");
			plist.AddColor(System.Drawing.Color.GhostWhite, "Ghost White");
			plist.AddColor(System.Drawing.Color.Gold, "Gold");
			plist.AddColor(System.Drawing.Color.Goldenrod, "Goldenrod");
			plist.AddColor(System.Drawing.Color.Gray, "Gray");
			plist.AddColor(System.Drawing.Color.Green, "Green");
			plist.AddColor(System.Drawing.Color.GreenYellow, "Green Yellow");
			plist.AddColor(System.Drawing.Color.Honeydew, "Honeydew");
			plist.AddColor(System.Drawing.Color.HotPink, "Hot Pink");
			plist.AddColor(System.Drawing.Color.Chartreuse, "Chartreuse");
			plist.AddColor(System.Drawing.Color.Chocolate, "Chocolate");
			plist.AddColor(System.Drawing.Color.IndianRed, "IndianRed");
			plist.AddColor(System.Drawing.Color.Indigo, "Indigo");
			plist.AddColor(System.Drawing.Color.Ivory, "Ivory");
			plist.AddColor(System.Drawing.Color.Khaki, "Khaki");
			plist.AddColor(System.Drawing.Color.Lavender, "Lavender");
			plist.AddColor(System.Drawing.Color.LavenderBlush, "Lavender Blush");
			plist.AddColor(System.Drawing.Color.LawnGreen, "Lawn Green");
			plist.AddColor(System.Drawing.Color.LemonChiffon, "Lemon Chiffon");
			plist.AddColor(System.Drawing.Color.LightBlue, "Light Blue");
			plist.AddColor(System.Drawing.Color.LightCoral, "Light Coral");
			plist.AddColor(System.Drawing.Color.LightCyan, "Light Cyan");
			plist.AddColor(System.Drawing.Color.LightGoldenrodYellow, "Light Goldenrod Yellow");
			plist.AddColor(System.Drawing.Color.LightGray, "Light Gray");
			plist.AddColor(System.Drawing.Color.LightGreen, "Light Green");
			plist.AddColor(System.Drawing.Color.LightPink, "Light Pink");
			plist.AddColor(System.Drawing.Color.LightSalmon, "Light Salmon");
			plist.AddColor(System.Drawing.Color.LightSeaGreen, "Light Sea Green");
			plist.AddColor(System.Drawing.Color.LightSkyBlue, "Light Sky Blue");
			plist.AddColor(System.Drawing.Color.LightSlateGray, "Light Slate Gray");
			plist.AddColor(System.Drawing.Color.LightSteelBlue, "Light Steel Blue");
			plist.AddColor(System.Drawing.Color.LightYellow, "Light Yellow");
			plist.AddColor(System.Drawing.Color.Lime, "Lime");
			plist.AddColor(System.Drawing.Color.LimeGreen, "LimeGreen");
			plist.AddColor(System.Drawing.Color.Linen, "Linen");
			plist.AddColor(System.Drawing.Color.Magenta, "Magenta");
			plist.AddColor(System.Drawing.Color.Maroon, "Maroon");
			plist.AddColor(System.Drawing.Color.MediumAquamarine, "Medium Aquamarine");
			plist.AddColor(System.Drawing.Color.MediumBlue, "Medium Blue");
			plist.AddColor(System.Drawing.Color.MediumOrchid, "Medium Orchid");
			plist.AddColor(System.Drawing.Color.MediumPurple, "Medium Purple");
			plist.AddColor(System.Drawing.Color.MediumSeaGreen, "Medium Sea Green");
			plist.AddColor(System.Drawing.Color.MediumSlateBlue, "Medium Slate Blue");
			plist.AddColor(System.Drawing.Color.MediumSpringGreen, "Medium Spring Green");
			plist.AddColor(System.Drawing.Color.MediumTurquoise, "Medium Turquoise");
			plist.AddColor(System.Drawing.Color.MediumVioletRed, "Medium Violet Red");
			plist.AddColor(System.Drawing.Color.MidnightBlue, "Midnight Blue");
			plist.AddColor(System.Drawing.Color.MintCream, "Mint Cream");
			plist.AddColor(System.Drawing.Color.MistyRose, "Misty Rose");
			plist.AddColor(System.Drawing.Color.Moccasin, "Moccasin");
			plist.AddColor(System.Drawing.Color.NavajoWhite, "Navajo White");
			plist.AddColor(System.Drawing.Color.Navy, "Navy");
			plist.AddColor(System.Drawing.Color.OldLace, "Old Lace");
			plist.AddColor(System.Drawing.Color.Olive, "Olive");
			plist.AddColor(System.Drawing.Color.OliveDrab, "Olive Drab");
			plist.AddColor(System.Drawing.Color.Orange, "Orange");
			plist.AddColor(System.Drawing.Color.OrangeRed, "Orange Red");
			plist.AddColor(System.Drawing.Color.Orchid, "Orchid");
			plist.AddColor(System.Drawing.Color.PaleGoldenrod, "Pale Goldenrod");
			plist.AddColor(System.Drawing.Color.PaleGreen, "Pale Green");
			plist.AddColor(System.Drawing.Color.PaleTurquoise, "Pale Turquoise");
			plist.AddColor(System.Drawing.Color.PaleVioletRed, "Pale Violet Red");
			plist.AddColor(System.Drawing.Color.PapayaWhip, "Papaya Whip");
			plist.AddColor(System.Drawing.Color.PeachPuff, "Peach Puff");
			plist.AddColor(System.Drawing.Color.Peru, "Peru");
			plist.AddColor(System.Drawing.Color.Pink, "Pink");
			plist.AddColor(System.Drawing.Color.Plum, "Plum");
			plist.AddColor(System.Drawing.Color.PowderBlue, "Powder Blue");
			plist.AddColor(System.Drawing.Color.Purple, "Purple");
			plist.AddColor(System.Drawing.Color.Red, "Red");
			plist.AddColor(System.Drawing.Color.RosyBrown, "Rosy Brown");
			plist.AddColor(System.Drawing.Color.RoyalBlue, "Royal Blue");
			plist.AddColor(System.Drawing.Color.SaddleBrown, "Saddle Brown");
			plist.AddColor(System.Drawing.Color.Salmon, "Salmon");
			plist.AddColor(System.Drawing.Color.SandyBrown, "Sandy Brown");
			plist.AddColor(System.Drawing.Color.SeaGreen, "Sea Green");
			plist.AddColor(System.Drawing.Color.SeaShell, "Sea Shell");
			plist.AddColor(System.Drawing.Color.Sienna, "Sienna");
			plist.AddColor(System.Drawing.Color.Silver, "Silver");
			plist.AddColor(System.Drawing.Color.SkyBlue, "Sky Blue");
			plist.AddColor(System.Drawing.Color.SlateBlue, "Slate Blue");
			plist.AddColor(System.Drawing.Color.SlateGray, "Slate Gray");
			plist.AddColor(System.Drawing.Color.Snow, "Snow");
			plist.AddColor(System.Drawing.Color.SpringGreen, "Spring Green");
			plist.AddColor(System.Drawing.Color.SteelBlue, "Steel Blue");
			plist.AddColor(System.Drawing.Color.Tan, "Tan");
			plist.AddColor(System.Drawing.Color.Teal, "Teal");
			plist.AddColor(System.Drawing.Color.Thistle, "Thistle");
			plist.AddColor(System.Drawing.Color.Tomato, "Tomato");
			// This entry has a name, so it is not empty by IsEmpty, and ToString shows
			// "Transparent" rather than "Undefined".
			plist.AddColor(System.Drawing.Color.Transparent, "Transparent");
			plist.AddColor(System.Drawing.Color.Turquoise, "Turquoise");
			plist.AddColor(System.Drawing.Color.Violet, "Violet");
			plist.AddColor(System.Drawing.Color.Wheat, "Wheat");
			plist.AddColor(System.Drawing.Color.White, "White");
			plist.AddColor(System.Drawing.Color.WhiteSmoke, "White Smoke");
			plist.AddColor(System.Drawing.Color.Yellow, "Yellow");
			plist.AddColor(System.Drawing.Color.YellowGreen, "Yellow Green");
			return plist;
		}
	}
}

/*
 * Converts between strings and values of drawing, date, array and other property types: each To*
 * method parses a string and each *ToString method formats a value. Parsing is mostly
 * culture-invariant, but several integer parsers and the date conversions use the current culture.
 * ConverterItem and the two delegate types describe one parse/format pair, and SerializeArray<T>
 * formats arrays with invariant culture so the array parsers can read them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Reflection;
using Renvaren.UIElements;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;


namespace System.ComponentModel
{
	#region TypeConverterEx

	internal class TypeConverterEx
	{
		//Colors
		static readonly string[] SystemColorNames = {
			"ScrollBar",
			"Desktop",
			"ActiveCaption",
			"InactiveCaption",
			"Menu",
			"Window",
			"WindowFrame",
			"MenuText",
			"WindowText",
			"ActiveCaptionText",
			"ActiveBorder",
			"InactiveBorder",
			"AppWorkspace",
			"Highlight",
			"HighlightText",
			"Control",
			"ControlDark",
			"GrayText",
			"ControlText",
			"InactiveCaptionText",
			"ControlLightLight",
			"ControlDarkDark",
			"ControlLight",
			"InfoText",
			"Info",
			"",
			"HotTrack",
		};

		/// <summary>
		/// Tries, in order, the name Transparent, a public static property of Color, one of
		/// SystemColors, '#'-prefixed hex ARGB, the name Empty and finally bare hex; for example
		/// "#FFFF0000" parses to the int 0xFFFF0000 and gives opaque red.
		/// </summary>
		public static object ToColor(string sColor)
		{
			if (sColor == "Transparent")
			{
				return Color.Transparent;
			}
			PropertyInfo p = typeof(Color).GetProperty(sColor);
			if (p != null)
			{
				return (Color)p.GetValue(null, null);
			}
			p = typeof(System.Drawing.SystemColors).GetProperty(sColor);
			if (p != null)
			{
				return (Color)p.GetValue(null, null);
			}
			if (sColor[0] == '#')
			{
				return Color.FromArgb(int.Parse(sColor.Substring(1), NumberStyles.HexNumber));
			}
			if (sColor == "Empty")
			{
				return Color.Empty;
			}
			return Color.FromArgb(int.Parse(sColor, NumberStyles.HexNumber));
		}

		public static string ColorToString(object obj)
		{
			Color c = (Color)obj;
			// Any color with alpha 0 is written as Transparent, so its RGB is not kept.
			if (c.A == 0)
			{
				return "Transparent";
			}
			if (c.IsSystemColor)
			{
				//Color is internally by integers
				try
				{
					// Reads private fields of Color by reflection to get an index into
					// SystemColorNames; any failure along the way is swallowed and the color falls
					// through to hex.
					FieldInfo f = c.GetType().GetField("m_clr", BindingFlags.NonPublic | BindingFlags.Instance);
					object sysVal = f.GetValue(c);
					f = sysVal.GetType().GetField("m_nVal", BindingFlags.NonPublic | BindingFlags.Instance);
					int index = (int)f.GetValue(sysVal);
					return SystemColorNames[index];
				}
				catch
				{
				}
			}
			// X formatting of ToArgb gives the two's-complement hex, e.g. opaque red becomes
			// "#FFFF0000", which ToColor reads back.
			return String.Format("#{0:X}", c.ToArgb());
		}


		//Fonts
		public static Font ToFont(string sFont)
		{
			// Expects "name, size, style": "Arial, 10pt, style=Bold, Italic" gives name "Arial",
			// size text "10pt" and style text "style=Bold, Italic".
			sFont = sFont.Trim();
			int length = sFont.Length;
			int index = sFont.IndexOf(',');
			if (index < 0)
			{
				index = length;
			}

			// The second comma is searched only when the first is not the last character; a
			// missing comma sets the index to length, so the size defaults to "8" and the style to
			// empty.
			int index2 = (index >= (length - 1)) ? -1 : sFont.IndexOf(',', index + 1);
			if (index2 < 0)
			{
				index2 = length;
			}

			string name = sFont.Substring(0, index);
			string emSize = (index < length) ? sFont.Substring(index + 1, index2 - (index + 1)).Trim() : "8";
			string value = (index2 < length) ? sFont.Substring(index2 + 1, length - (index2 + 1)).Trim() : "";
			int emSizeLen = emSize.Length;
			// Cuts the size at its first letter to drop a unit: "10pt" becomes "10", read
			// invariantly as 10f.
			for (index = 0; index < emSizeLen; index++)
			{
				if (char.IsLetter(emSize[index]))
				{
					break;
				}
			}
			float fontSize = Convert.ToSingle(emSize.Substring(0, index).Trim(), NumberFormatInfo.InvariantInfo);
			FontStyle fontStyle = FontStyle.Regular;
			if (value.Length > 0)
			{
				// A leading "style" is removed up to its '='; if no '=' follows, index is -1 and
				// the style stays Regular. Without the prefix the whole text is taken as style
				// names, so "Bold, Italic" gives Bold | Italic.
				if (value.StartsWith("style"))
				{
					if ((index = value.IndexOf('=', 5)) > 0)
					{
						value = value.Substring(index + 1);
					}
				}
				else
				{
					index = 0;
				}
				if (index >= 0)
				{
					string[] styleNames = value.Split(new char[] { ',' });
					foreach (string styleName in styleNames)
					{
						fontStyle |= (FontStyle)TypeConverterEx.EnumFromString(typeof(FontStyle), styleName);
					}
				}
			}
			return new Font(name, fontSize, fontStyle);
		}

		public static string FontToString(object value)
		{
			// Enum text for combined flags uses ", ", so "Arial,10,Bold, Italic" is written and
			// ToFont splits the styles back apart.
			Font font = value as Font;
			return string.Format(CultureInfo.InvariantCulture, 
				"{0},{1},{2}",
				new object[] { font.Name, font.Size, font.Style });
		}

		//Pen
		public static Object ToPen(string sPen)
		{
			return null;
		}
		
		//Date/time
		public static object ToDateTime(string value)
		{
			try
			{
				// Current culture first, then invariant; a string neither accepts is returned
				// unchanged rather than as a DateTime.
				return Convert.ChangeType(value, typeof(DateTime), CultureInfo.CurrentCulture);
			}
			catch
			{
				try
				{
					return Convert.ChangeType(value, typeof(DateTime), CultureInfo.InvariantCulture);
				}
				catch
				{
					return value;
				}
			}
		}

		public static string DateTimeToString(object obj)
		{
			return ((DateTime)obj).ToString();
		}

		//Unknown
		public static object ToUnknownType(PropertyDescriptor pi, string value)
		{
			Type t = pi.PropertyType;
			try
			{
				// Invariant culture is tried before the current one, then a public or non-public
				// constructor taking one string; null is returned when no such constructor exists,
				// and exceptions from it are not caught.
				return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
			}
			catch
			{
				try
				{
					return Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
				}
				catch
				{
					ConstructorInfo ci = pi.PropertyType.GetConstructor(
						BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
						null,
						new Type[1] { typeof(string) },
						null);
					if (ci == null)
					{
						return null;
					}
					object[] pars = new object[1] { value };
					return ci.Invoke(pars);
				}
			}
		}


		//Thickneses
		public static object ToThickness(string str)
		{
			return new Thickness(str);
		}

		public static string ThicknessToString(object obj)
		{
			return ((Thickness)obj).ToShortString(); 
		}

		//Rectangles
		public static object ToRectangle(string sRect)
		{
			// Expects "x,y,width,height", e.g. "0,0,100,20"; parts use int.Parse with the current
			// culture, and fewer than four parts throws.
			string[] rarray = sRect.Split(new char[] { ',' });
			return new Rectangle(
				int.Parse(rarray[0]),
				int.Parse(rarray[1]),
				int.Parse(rarray[2]),
				int.Parse(rarray[3]));		
		}

		public static string RectangleToString(object obj)
		{
			Rectangle rcValue = (Rectangle)obj;
			return string.Format(
				"{0},{1},{2},{3}",
				new object[] { rcValue.X, rcValue.Y, rcValue.Width, rcValue.Height });
		}

		//Sizes
		public static object ToSize(string sRect)
		{
			string[] rarray = sRect.Split(new char[] { ',' });
			return new Size(
				int.Parse(rarray[0]),
				int.Parse(rarray[1]));
		}

		public static string SizeToString(object obj)
		{
			Size c = (Size)obj;
			return string.Format("{0},{1}", c.Width, c.Height);
		}

		//Points
		public static object ToPoint(string sRect)
		{
			string[] rarray = sRect.Split(new char[] { ',' });
			return new Point(
				int.Parse(rarray[0]),
				int.Parse(rarray[1]));
		}

		public static string PointToString(object obj)
		{
			Point c = (Point)obj;
			return string.Format("{0},{1}", c.X, c.Y);
		}

		//Images
		public static object ToImage(string value)
		{
			// The text is Base64 of the image file bytes, decoded into a memory stream that the
			// new Bitmap reads from.
			byte[] data = Convert.FromBase64String(value);
			MemoryStream stream = new MemoryStream(data);
			return new Bitmap(stream);
		}

		//Arrays
		public static System.Collections.IEnumerable ToArray(Type type, string value)
		{
			// string[] is returned as split, without trimming; int and uint parts are parsed by
			// Convert and so follow the current culture; double parts use the invariant culture.
			string[] values = value.Split(new char[] { ',' });
			// Splitting "" yields one empty part, so len is forced to 0; the string[] branch
			// returns values itself and so gives a one-element array holding "".
			int len = value.Length == 0 ? 0 : values.Length;
			if (type == typeof(string[]))
			{
				return values;
			}
			if (type == typeof(double[]))
			{
				double[] arr = new double[len];
				for (int i = 0; i < len; i++)
				{
					arr[i] = Convert.ToDouble(values[i], CultureInfo.InvariantCulture);
				}
				return arr;
			}
			if (type == typeof(int[]))
			{
				int[] arr = new int[len];
				for (int i = 0; i < len; i++)
				{
					arr[i] = Convert.ToInt32(values[i]);
				}
				return arr;
			}
			if (type == typeof(uint[]))
			{
				uint[] arr = new uint[len];
				for (int i = 0; i < len; i++)
				{
					arr[i] = Convert.ToUInt32(values[i]);
				}
				return arr;
			}
			return null;
		}


		public static object ToStringArray(string value)
		{
			return value.Split(new char[] { ',' });
		}
		public static object ToDoubleArray(string value)
		{
			string[] values = value.Split(new char[] { ',' });
			int len = value.Length == 0 ? 0 : values.Length;
			double[] arr = new double[len];
			for (int i = 0; i < len; i++)
			{
				arr[i] = Convert.ToDouble(values[i], CultureInfo.InvariantCulture);
			}
			return arr;
		}
		public static object ToInt32Array(string value)
		{
			string[] values = value.Split(new char[] { ',' });
			int len = value.Length == 0 ? 0 : values.Length;
			int[] arr = new int[len];
			for (int i = 0; i < len; i++)
			{
				arr[i] = Convert.ToInt32(values[i]);
			}
			return arr;
		}
		public static object ToUInt32Array(string value)
		{
			string[] values = value.Split(new char[] { ',' });
			int len = value.Length == 0 ? 0 : values.Length;
			uint[] arr = new uint[len];
			for (int i = 0; i < len; i++)
			{
				arr[i] = Convert.ToUInt32(values[i]);
			}
			return arr;
		}

		public static string StringArrayToString(object value)
		{
			return string.Join(",", (string[])value);
		}
		/// <summary>
		/// Methods to serialize primitive types and convert them back to string
		/// </summary>
		public static class SerializeArray<T>
		{
			/// <summary>
			/// Joins items with ','; an empty array gives "", which reads back as an empty array.
			/// </summary>
			public static string ToString(object obj)
			{
				// The last item is appended after the loop, so there is no trailing comma: {1.5,
				// 2.0} gives "1.5,2".
				StringBuilder sb = new StringBuilder();
				T[] arr = (T[])obj;
				int len = arr.Length;
				if (len > 0)
				{
					int i = 0;
					for (; i < len - 1; i++)
					{
						sb.Append(Convert.ToString(arr[i], CultureInfo.InvariantCulture));
						sb.Append(',');
					}
					sb.Append(Convert.ToString(arr[i], CultureInfo.InvariantCulture));
					return sb.ToString();
				}
				return "";
			}
		}

		/// <summary>
		/// Pairs a type and a name with its parse and format delegates.
		/// </summary>
		internal class ConverterItem
		{
			public StringToObjectDelegate ToObject;
			public ObjectToStringDelegate ToString;
			public string Name;
			public Type Type;
			public ConverterItem(Type type, string name, StringToObjectDelegate toObject, ObjectToStringDelegate toString)
			{
				this.Type = type;
				this.Name = name;
				this.ToObject = toObject;
				this.ToString = toString;
			}

		}

		/// <summary>
		/// string[] items are joined without escaping, so an item containing ',' reads back as
		/// several items; other array types give null.
		/// </summary>
		public static string ArrayToString(object value)
		{
			if (value is string[])
			{
				return string.Join(",", (string[])value);
			}
			if (value is double[])
			{
				return SerializeArray<double>.ToString(value);
			}
			if (value is int[])
			{
				return SerializeArray<int>.ToString(value);
			}
			if (value is uint[])
			{
				return SerializeArray<uint>.ToString(value);
			}
			return null;
		}
		internal delegate string ObjectToStringDelegate(object obj);
		internal delegate object StringToObjectDelegate(string str);
		public static Enum EnumFromString(Type enumType, string sValue)
		{
			sValue = sValue.Trim();
			// Looks up a public static field by its exact trimmed name, so combined flags must be
			// split by the caller; an unknown name leaves prop null and the next line throws.
			FieldInfo prop = enumType.GetField(sValue);
			return (Enum)prop.GetValue(null);
		}
	}
	#endregion

}

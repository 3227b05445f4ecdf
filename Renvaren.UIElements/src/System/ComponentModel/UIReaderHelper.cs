/*
 * Maps a target type, or a short type name, to the function that parses a string into it, on
 * behalf of a UIReader. The constructor registers each converter under both keys, except Bitmap,
 * which gets only its Type. ToObject(Type) adds a string pass-through and enum lookup, while
 * ToObject(string) gives null for unknown names.
 */
using System;
using System.Collections.Generic;
using Renvaren.UIElements;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace System.ComponentModel
{
	internal class UIReaderHelper : Dictionary<Type, TypeConverterEx.StringToObjectDelegate>
	{
		/// <summary>
		/// Keyed by the constructor's short names; a repeated name, like a repeated Type, makes
		/// Dictionary.Add throw.
		/// </summary>
		internal Dictionary<string, TypeConverterEx.StringToObjectDelegate> m_backConvertors;
		UIReader m_reader;
		public UIReaderHelper(UIReader reader)
		{
			m_reader = reader;
			m_backConvertors = new Dictionary<string, TypeConverterEx.StringToObjectDelegate>();
			Add(typeof(Color), "Color", new TypeConverterEx.StringToObjectDelegate(ToColor));
			Add(typeof(Font), "Font", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToFont));
			Add(typeof(Rectangle), "Rectangle", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToRectangle));
			Add(typeof(Thickness), "Thickness", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToThickness));
			Add(typeof(Point), "Point", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToPoint));
			Add(typeof(Size), "Size", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToSize));
			Add(typeof(DateTime), "DateTime", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToDateTime));
			Add(typeof(string[]), "StringArray", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToStringArray));
			Add(typeof(double[]), "DoubleArray", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToDoubleArray));
			Add(typeof(int[]), "IntArray", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToInt32Array));
			Add(typeof(uint[]), "UIntArray", new TypeConverterEx.StringToObjectDelegate(TypeConverterEx.ToUInt32Array));
			Add(typeof(int), "Int", new TypeConverterEx.StringToObjectDelegate(ToInt));
			Add(typeof(Icon), "Icon", new TypeConverterEx.StringToObjectDelegate(ToImageRef));
			Add(typeof(Image), "Image", new TypeConverterEx.StringToObjectDelegate(ToImageRef));
			Add(typeof(Bitmap), new TypeConverterEx.StringToObjectDelegate(ToImageRef));
		}
		void Add(Type type, string name, TypeConverterEx.StringToObjectDelegate toObject)
		{
			// With two arguments this resolves to the base Dictionary.Add, filling the Type map
			// before the name map.
			Add(type, toObject);
			m_backConvertors.Add(name, toObject);
		}
		public object ToObject(string name, string value)
		{
			TypeConverterEx.StringToObjectDelegate prop;
			if (m_backConvertors.TryGetValue(name, out prop))
			{
				return prop(value);
			}
			return null;
		}

		public object ToObject(Type type, string value)
		{
			// Strings pass through first; registered types come next, then enums by exact trimmed
			// field name, where an unknown name leaves info null and throws; other types give
			// null.
			if (type == typeof(string))
			{
				return value;
			}
			TypeConverterEx.StringToObjectDelegate prop;
			if (TryGetValue(type, out prop))
			{
				return prop(value);
			}
			if (type.IsSubclassOf(typeof(Enum)))
			{
				value = value.Trim();
				FieldInfo info = type.GetField(value);
				return (Enum)info.GetValue(null);
			}
			return null;
		}

		private object ToColor(string value)
		{
			// Colors are parsed by the reader rather than by TypeConverterEx.ToColor directly.
			return m_reader.ToColor(value);
		}

		private object ToImageRef(string value)
		{
			// Icon, Image and Bitmap values stay as the given string; no image is loaded here.
			return value;
		}

		private object ToInt(string value)
		{
			// Uses the current culture's number format; NumberStyles.Integer allows surrounding
			// spaces and a leading sign.
			return int.Parse(value, NumberStyles.Integer);
		}
	}
}

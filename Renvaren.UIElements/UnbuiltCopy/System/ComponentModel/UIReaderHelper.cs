/*
 * Maps target types and short type names to delegates that parse xml text into property values.
 * The class itself is the type-keyed table, and m_backConvertors holds the same delegates keyed by
 * name. The private Add fills both at once, so a duplicate type or name throws ArgumentException
 * from the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Reflection;
using Renvaren.UIElements;

namespace System.ComponentModel
{
	internal class UIReaderHelper : Dictionary<Type, StringToObjectDelegate>
	{
		UIReader m_reader;
		internal Dictionary<string, StringToObjectDelegate> m_backConvertors;

		public UIReaderHelper(UIReader reader)
		{
			m_reader = reader;
			m_backConvertors = new Dictionary<string, StringToObjectDelegate>();
			Add(typeof(Color), "Color", new StringToObjectDelegate(ToColor));
			Add(typeof(Font), "Font", new StringToObjectDelegate(TypeConverterEx.ToFont));
			Add(typeof(Rectangle), "Rectangle", new StringToObjectDelegate(TypeConverterEx.ToRectangle));
			Add(typeof(Thickness), "Thickness", new StringToObjectDelegate(TypeConverterEx.ToThickness));

			Add(typeof(Point), "Point", new StringToObjectDelegate(TypeConverterEx.ToPoint));
			Add(typeof(Size), "Size", new StringToObjectDelegate(TypeConverterEx.ToSize));
			Add(typeof(DateTime), "DateTime", new StringToObjectDelegate(TypeConverterEx.ToDateTime));
			Add(typeof(string[]), "StringArray", new StringToObjectDelegate(TypeConverterEx.ToStringArray));
			Add(typeof(double[]), "DoubleArray", new StringToObjectDelegate(TypeConverterEx.ToDoubleArray));

			Add(typeof(int[]), "IntArray", new StringToObjectDelegate(TypeConverterEx.ToInt32Array));
			Add(typeof(uint[]), "UIntArray", new StringToObjectDelegate(TypeConverterEx.ToUInt32Array));
			Add(typeof(int), "Int", new StringToObjectDelegate(ToInt));
			Add(typeof(Icon), "Icon", new StringToObjectDelegate(ToImageRef));
			Add(typeof(Image), "Image", new StringToObjectDelegate(ToImageRef));
			// Bitmap is registered only by type, so ToObject("Bitmap", ...) returns null.
			// Image-like values stay as their raw strings.
			this.Add(typeof(Bitmap), new StringToObjectDelegate(this.ToImageRef));
		}

		private void Add(Type type, string name, StringToObjectDelegate toObject)
		{
			this.Add(type, toObject);
			m_backConvertors.Add(name, toObject);

		}

		/// <summary>
		/// An unknown name returns null rather than throwing.
		/// </summary>
		public object ToObject(string name, string value)
		{
			StringToObjectDelegate deleg;
			if (m_backConvertors.TryGetValue(name, out deleg))
				return deleg(value);
			return null;
		}

		public object ToObject(Type type, string value)
		{
			if (type == typeof(string))
				return value;

			StringToObjectDelegate deleg;
			if (TryGetValue(type, out deleg))
				return deleg(value);
			// Enum values are resolved by the exact, trimmed field name; for example, " Center "
			// gives HAlignment.Center. An unknown name leaves fieldInfo null, and GetValue then
			// throws NullReferenceException.
			if (type.IsSubclassOf(typeof(Enum)))
			{
				value = value.Trim();
				FieldInfo fieldInfo = type.GetField(value);
				return (Enum)fieldInfo.GetValue(null);
			}
			return null;
		}

		private object ToColor(string value)
		{
			// Color parsing is delegated to the reader, which is why this converter is an instance
			// method.
			return m_reader.ToColor(value);
		}

		private object ToImageRef(string value)
		{
			return value;
		}

		private object ToInt(string value)
		{
			// NumberStyles.Integer allows surrounding whitespace and a leading sign, parsed with
			// the current culture. Invalid text throws FormatException.
			return Int32.Parse(value, System.Globalization.NumberStyles.Integer);
		}

	}
}

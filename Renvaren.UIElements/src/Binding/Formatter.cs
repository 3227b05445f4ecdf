// Stand-in for the Formatter of ElementBinding, which neither copy of the library holds: written
// from its callers in ElementBinding (a copy of System.Windows.Forms.Binding, whose formatting and
// parsing rules it follows: null and DBNull handling, Nullable<T> targets, format strings, type
// converters and IConvertible).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace Renvaren.UIElements.Binding
{
	/// <summary>
	/// Converts values between a data source and a bound element property.
	/// </summary>
	internal static class Formatter
	{
		/// <summary>
		/// The value a data source stores for "no value": null for reference types, DBNull for
		/// value types (and for an unknown type).
		/// </summary>
		public static object GetDefaultDataSourceNullValue(Type type)
		{
			return (type != null && !type.IsValueType) ? null : DBNull.Value;
		}

		/// <summary>
		/// True for null, DBNull and the data source's own null value.
		/// </summary>
		public static bool IsNullData(object value, object dataSourceNullValue)
		{
			return value == null || value == DBNull.Value || object.Equals(value, NullData(value.GetType(), dataSourceNullValue));
		}

		/// <summary>
		/// True when the type is a Nullable&lt;T&gt;.
		/// </summary>
		public static bool IsNullable(Type type)
		{
			return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
		}

		/// <summary>
		/// T for a Nullable&lt;T&gt;, else the type itself.
		/// </summary>
		public static Type NullableUnwrap(Type type)
		{
			Type underlying = type == null ? null : Nullable.GetUnderlyingType(type);
			return underlying != null ? underlying : type;
		}

		/// <summary>
		/// Converts a value of the element property into the data source's type. A value that
		/// equals the formatted null value gives the data source's null value.
		/// </summary>
		public static object ParseObject(object value, Type targetType, Type sourceType, TypeConverter targetConverter, TypeConverter sourceConverter, IFormatProvider formatInfo, object formattedNullValue, object dataSourceNullValue)
		{
			Type oldTargetType = targetType;
			targetType = NullableUnwrap(targetType);
			sourceType = NullableUnwrap(sourceType);
			object result = ParseObjectInternal(value, targetType, sourceType, targetConverter, sourceConverter, formatInfo, formattedNullValue);
			if (result == DBNull.Value)
				return NullData(oldTargetType, dataSourceNullValue);
			return result;
		}

		/// <summary>
		/// Converts a data source value into the type of the element property, using the format
		/// string when the target is a string. Null data gives the formatted null value.
		/// </summary>
		public static object FormatObject(object value, Type targetType, string formatString, IFormatProvider formatInfo, object formattedNullValue, object dataSourceNullValue)
		{
			if (IsNullData(value, dataSourceNullValue))
				value = DBNull.Value;
			Type oldTargetType = targetType;
			targetType = NullableUnwrap(targetType);
			bool isNullableTargetType = targetType != oldTargetType;
			object result = FormatObjectInternal(value, targetType, formatString, formatInfo, formattedNullValue);
			if (oldTargetType.IsValueType && result == null && !isNullableTargetType)
				throw new FormatException(String.Format(CultureInfo.CurrentCulture, "Value of type {0} cannot be formatted as {1}.", value == null ? "null" : value.GetType().Name, oldTargetType.Name));
			return result;
		}

		private static object NullData(Type type, object dataSourceNullValue)
		{
			if (IsNullable(type) && (dataSourceNullValue == null || dataSourceNullValue == DBNull.Value))
				return null;
			return dataSourceNullValue;
		}

		private static CultureInfo GetCulture(IFormatProvider formatInfo)
		{
			CultureInfo culture = formatInfo as CultureInfo;
			return culture != null ? culture : CultureInfo.CurrentCulture;
		}

		private static object FormatObjectInternal(object value, Type targetType, string formatString, IFormatProvider formatInfo, object formattedNullValue)
		{
			if (value == DBNull.Value || value == null)
			{
				if (formattedNullValue != null)
					return formattedNullValue;
				if (targetType == typeof(string))
					return String.Empty;
				if (targetType == typeof(CheckState))
					return CheckState.Indeterminate;
				return null;
			}

			if (targetType == typeof(string) && value is IFormattable && !String.IsNullOrEmpty(formatString))
				return ((IFormattable)value).ToString(formatString, formatInfo);

			if (targetType.IsAssignableFrom(value.GetType()))
				return value;

			TypeConverter sourceTypeConverter = TypeDescriptor.GetConverter(value.GetType());
			if (sourceTypeConverter != null && sourceTypeConverter.CanConvertTo(targetType))
				return sourceTypeConverter.ConvertTo(null, GetCulture(formatInfo), value, targetType);

			TypeConverter targetTypeConverter = TypeDescriptor.GetConverter(targetType);
			if (targetTypeConverter != null && targetTypeConverter.CanConvertFrom(value.GetType()))
				return targetTypeConverter.ConvertFrom(null, GetCulture(formatInfo), value);

			if (targetType == typeof(CheckState))
			{
				if (value is bool)
					return ((bool)value) ? CheckState.Checked : CheckState.Unchecked;
			}

			if (value is IConvertible)
				return Convert.ChangeType(value, targetType, formatInfo);

			throw new FormatException(String.Format(CultureInfo.CurrentCulture, "Value of type {0} cannot be formatted as {1}.", value.GetType().Name, targetType.Name));
		}

		private static object ParseObjectInternal(object value, Type targetType, Type sourceType, TypeConverter targetConverter, TypeConverter sourceConverter, IFormatProvider formatInfo, object formattedNullValue)
		{
			if (value == DBNull.Value || EqualsFormattedNullValue(value, formattedNullValue, formatInfo))
				return DBNull.Value;

			if (value != null && targetType.IsAssignableFrom(value.GetType()))
				return value;

			if (targetConverter != null && targetConverter.CanConvertFrom(sourceType))
				return targetConverter.ConvertFrom(null, GetCulture(formatInfo), value);

			if (sourceConverter != null && sourceConverter.CanConvertTo(targetType))
				return sourceConverter.ConvertTo(null, GetCulture(formatInfo), value, targetType);

			if (value is string)
			{
				// A static Parse(string, NumberStyles, IFormatProvider) or Parse(string,
				// IFormatProvider) of the target type reads the text the culture's way.
				MethodInfo mi = targetType.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string), typeof(NumberStyles), typeof(IFormatProvider) }, null);
				if (mi != null)
					return mi.Invoke(null, new object[] { (string)value, NumberStyles.Any, formatInfo });
				mi = targetType.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string), typeof(IFormatProvider) }, null);
				if (mi != null)
					return mi.Invoke(null, new object[] { (string)value, formatInfo });
			}

			if (targetType == typeof(bool) && value is CheckState)
			{
				CheckState state = (CheckState)value;
				if (state == CheckState.Indeterminate)
					return DBNull.Value;
				return state == CheckState.Checked;
			}

			TypeConverter targetTypeConverter = TypeDescriptor.GetConverter(targetType);
			if (value != null && targetTypeConverter != null && targetTypeConverter.CanConvertFrom(value.GetType()))
				return targetTypeConverter.ConvertFrom(null, GetCulture(formatInfo), value);

			if (value != null)
			{
				TypeConverter sourceTypeConverter = TypeDescriptor.GetConverter(value.GetType());
				if (sourceTypeConverter != null && sourceTypeConverter.CanConvertTo(targetType))
					return sourceTypeConverter.ConvertTo(null, GetCulture(formatInfo), value, targetType);
			}

			if (value is IConvertible)
				return Convert.ChangeType(value, targetType, formatInfo);

			throw new FormatException(String.Format(CultureInfo.CurrentCulture, "Value of type {0} cannot be parsed as {1}.", value == null ? "null" : value.GetType().Name, targetType.Name));
		}

		private static bool EqualsFormattedNullValue(object value, object formattedNullValue, IFormatProvider formatInfo)
		{
			string formattedNullValueStr = formattedNullValue as string;
			string valueStr = value as string;
			if (formattedNullValueStr != null && valueStr != null)
				return formattedNullValueStr.Length == valueStr.Length && String.Compare(formattedNullValueStr, valueStr, true, GetCulture(formatInfo)) == 0;
			return object.Equals(value, formattedNullValue);
		}
	}
}

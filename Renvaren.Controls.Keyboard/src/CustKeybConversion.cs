// Stand-in: the property converter CustomKeyboard.LoadXml uses to apply XML attributes and
// elements to the control, its layouts and keys; written from CustomKeyboard.cs.
namespace Renvaren.Controls.Keyboard
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Reflection;

	/// <summary>
	/// Sets a named public property of an object from its XML text (or a ready value).
	/// </summary>
	public class CustKeybConversion
	{
		private ISite m_Site;
		private CustomKeyboard.DesignTimeCallback m_DesignTimeCallback;

		public CustKeybConversion(ISite aSite, CustomKeyboard.DesignTimeCallback aDesignTimeCallback)
		{
			m_Site = aSite;
			m_DesignTimeCallback = aDesignTimeCallback;
		}

		/// <summary>
		/// Sets the property; a text is converted to the property's type (with the type's
		/// TypeConverter, invariant culture). An unknown property throws.
		/// </summary>
		public void SetProperty(object aTarget, string aName, object aValue)
		{
			PropertyInfo pi = aTarget.GetType().GetProperty(aName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
			if (pi == null || !pi.CanWrite)
				throw new ArgumentException("Unknown property: " + aName);

			object value = aValue;
			string text = aValue as string;
			if (text != null && pi.PropertyType != typeof(string))
			{
				if (pi.PropertyType == typeof(uint[]))
					value = ValuesFromString(text);
				else if (pi.PropertyType == typeof(Bitmap) || pi.PropertyType == typeof(Image))
					value = ImageFromString(text);
				else
					value = TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromString(null, CultureInfo.InvariantCulture, text);
			}
			pi.SetValue(aTarget, value, null);
		}

		/// <summary>
		/// A list of codes such as "0x41 0x42" or "65,66".
		/// </summary>
		private static uint[] ValuesFromString(string aText)
		{
			string[] parts = aText.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
			uint[] codes = new uint[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				string p = parts[i];
				if (p.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
					codes[i] = uint.Parse(p.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				else
					codes[i] = uint.Parse(p, CultureInfo.InvariantCulture);
			}
			return codes;
		}

		/// <summary>
		/// Decodes an image stored in the XML as base64 text.
		/// </summary>
		public static Bitmap ImageFromString(string aData)
		{
			if (string.IsNullOrEmpty(aData))
				return null;
			byte[] bytes = Convert.FromBase64String(aData);
			using (MemoryStream ms = new MemoryStream(bytes))
			using (Bitmap bmp = new Bitmap(ms))
				return new Bitmap(bmp);
		}
	}
}

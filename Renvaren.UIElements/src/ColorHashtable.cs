/*
 * Maps color names to the Color values of every public static Color property on Color and
 * SystemColors. Names match without regard to case. The table is filled once by reflection into
 * one shared instance, and FromName returns Color.Transparent for names it does not know.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

namespace Renvaren.UIElements
{
	/// <include file='Doc/UIPresentation.doc.xml' path='//Class[@name="ColorHashtable"]/doc/*'/>
	internal class ColorHashtable : Hashtable
	{
		private static readonly ColorHashtable Default = new ColorHashtable();

		/// <include file='Doc/UIPresentation.doc.xml' path='//Method[@name="FromName(System.String)"]/doc/*'/>
		public static Color FromName(string name)
		{
			object color = Default[name];
			if (color != null)
				return (Color) color;
			return Color.Transparent;
		}

		private ColorHashtable() : base(StringComparer.OrdinalIgnoreCase)
		{
			FillConstants(this, typeof(Color));
			// SystemColors is filled second, so a name defined on both types keeps the
			// SystemColors value.
			FillConstants(this, typeof(SystemColors));
		}

		private static void FillConstants(Hashtable hash, Type enumType)
		{
			const MethodAttributes attr = MethodAttributes.Public | MethodAttributes.Static;

			foreach (PropertyInfo prop in enumType.GetProperties())
			{
				if (prop.PropertyType != typeof(Color)) continue;
				MethodInfo getmethod = prop.GetGetMethod();
				// Skips properties that have no public getter or are not static, because GetValue
				// is called with a null target.
				if (getmethod == null || ((getmethod.Attributes & attr) != attr)) continue;
				hash[prop.Name] = prop.GetValue(null, null);
			}
		}
	}
}

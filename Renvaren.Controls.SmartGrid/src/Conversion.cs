// Stand-in: the string-to-property conversion used by SmartGrid.LoadXml, written from its uses
// there (new Conversion(Site), DesignTimeCallback, GetImageList, SizeFromString, SetProperty).
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;

	/// <summary>
	/// Applies the Name/Value pairs of a grid layout file to the grid, its columns and styles.
	/// </summary>
	internal class Conversion
	{
		/// <summary>
		/// Set by LoadXml for the duration of a designer load.
		/// </summary>
		public static SmartGrid.DesignTimeCallback DesignTimeCallback;

		private ISite m_site;

		public Conversion(ISite site)
		{
			m_site = site;
		}

		/// <summary>
		/// The image list of that name in the container of the grid's site; null when there is
		/// none.
		/// </summary>
		public ImageList GetImageList(string name)
		{
			if (name == null)
				return null;
			if (m_site != null && m_site.Container != null)
			{
				IComponent component = m_site.Container.Components[name];
				if (component is ImageList)
					return (ImageList)component;
			}
			return null;
		}

		/// <summary>
		/// Reads "width, height" (invariant culture).
		/// </summary>
		public static Size SizeFromString(string value)
		{
			string[] parts = value.Split(',');
			return new Size(int.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
				int.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Sets the named property of target from its invariant string form, converted by the
		/// property's type converter. Unknown or read-only properties are ignored. An ImageList
		/// property is looked up by name.
		/// </summary>
		public void SetProperty(object target, string name, string value)
		{
			if (target == null || name == null)
				return;
			PropertyDescriptor pd = TypeDescriptor.GetProperties(target)[name];
			if (pd == null || pd.IsReadOnly)
				return;

			object converted;
			if (pd.PropertyType == typeof(ImageList))
				converted = GetImageList(value);
			else if (pd.PropertyType == typeof(string))
				converted = value;
			else if (value == null)
				converted = null;
			else
				converted = pd.Converter.ConvertFromInvariantString(value);
			pd.SetValue(target, converted);
		}
	}
}

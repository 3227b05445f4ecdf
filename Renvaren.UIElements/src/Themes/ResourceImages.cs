namespace Renvaren.UIElements.Themes
{
	using System;
	using System.Drawing;
	using System.Xml.Serialization;

	using Renvaren.UIElements;

	/// <summary>
	/// Provides UI element images from assembly resources.
	/// </summary>
	public class ResourceImages : IDisposable
	{
		private RollerBkgnd m_rollerBkgnd;

		/// <summary>
		/// Creates an instance of ResourceImages.
		/// </summary>
		public ResourceImages()
		{
		}

		/// <summary>
		/// Dispose all references to images from assembly resources.
		/// </summary>
		public virtual void Dispose()
		{
			// Safe to call repeatedly; the field is nulled after disposing.
			if (this.m_rollerBkgnd != null)
			{
				this.m_rollerBkgnd.Dispose();
				this.m_rollerBkgnd = null;
			}
		}

		/// <summary>
		/// Get roller background.
		/// </summary>
		internal RollerBkgnd GetRollerBkgnd(UIRollerStyle style)
		{
			// The roller background is created once and cached, so the style passed on later calls
			// is ignored until Dispose clears it.
			if (this.m_rollerBkgnd == null)
				this.m_rollerBkgnd = new RollerBkgnd(0, style);
			return this.m_rollerBkgnd;
		}

		/// <summary>
		/// Load image from assembly resources.
		/// </summary>
		/// <param name="name">Name of the resource image to load.</param>
		/// <returns>Bitmap with image.</returns>
		internal Bitmap LoadImage(ResourceImagesName name)
		{
			// Resource names are the enum member name prefixed with "Controls.".
			string resourceName = @"Controls." + name.ToString();
			return Resources.ElementImageManager.GetImage(resourceName);
		}
	}
}

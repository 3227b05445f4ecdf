/*
 * Supplies themed image resources: a roller background created on first request and cached until
 * Dispose, and bitmaps looked up through ElementImageManager under a "Controls." prefix.
 */
using System;
using System.Drawing;
using System.Resources;
using Renvaren.UIElements.Resources;
using Renvaren.UIElements.CompactFramework;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Provides access to image resources.
	/// </summary>
	public class ResourceImages : IDisposable
	{
		RollerBkgnd m_rollerBkgnd;

		/// <summary>
		/// Creates new instance.
		/// </summary>
		public ResourceImages()
		{
		}

		#region IDisposable Members

		public virtual void Dispose()
		{
			if (m_rollerBkgnd != null)
			{
				m_rollerBkgnd.Dispose();
				m_rollerBkgnd = null;
			}
		}

		#endregion

		internal RollerBkgnd GetRollerBkgnd(UIRollerStyle style)
		{
			// The style argument matters only on the first call; later calls return the cached
			// instance whatever style is passed, until Dispose clears it.
			if (m_rollerBkgnd == null)
				m_rollerBkgnd = new RollerBkgnd(0, style);
			return m_rollerBkgnd;
		}

		internal Bitmap LoadImage(ResourceImagesName name)
		{
			// The enum value's name is appended, so a value named X is looked up as "Controls.X".
			string findName = "Controls." + name.ToString();
			return ElementImageManager.GetImage(findName);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using Renvaren.Controls;
using System.Resources;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Container for objects that should be disposed when UI is disposed.
	/// </summary>
	/// <remarks>
	/// In case that Renvaren.UIElements.UIResources is not defined in UIElements, this class is added by the Mobile Designer application. 
	/// By default, the Mobile Designer encapsulates all objects of <see cref="System.Drawing.Image"/> type, <see cref="Renvaren.Controls.UIElements.GestureAlarming"/> with <see cref="Renvaren.Controls.UIElements.GestureAlarming.Sound"/> set to non-<b>null</b>, 
	/// and <see cref="System.Drawing.Icon"/> objects using the <see cref="Renvaren.UIElements.UIResources.Add"/> method for disposal. 
	/// All encapsulated objects are disposed in the <see cref="Renvaren.UIElements.UIResources.Dispose"/> method.
	/// </remarks>
	public class UIResources : IDisposable
	{
		/// <summary>
		/// Created on the first Add, so an unused container allocates nothing.
		/// </summary>
		List<object> m_imageLists = null;
		/// <summary>
		/// Creates an empty instance of a <see cref="Renvaren.UIElements.UIResources"/> class.
		/// </summary>
		public UIResources()
		{
		}
		/// <summary>
		/// Disposes all encapsulated objects.
		/// </summary>
        public void Dispose()
        {
            if (m_imageLists != null)
            {
                foreach (Object obj in m_imageLists)
                {
                    // Items that are not IDisposable are kept only until Dispose and are otherwise
                    // ignored.
                    IDisposable disp = obj as IDisposable;
                    if (disp != null)
                    {
                        disp.Dispose();
                    }
                }
                // Clearing and nulling makes a second Dispose call do nothing; a later Add starts
                // a new list.
                m_imageLists.Clear();
                m_imageLists = null;
            }
        }

		internal void Add(object img)
		{
			if (m_imageLists == null)
			{
				m_imageLists = new List<object>();
			}
			m_imageLists.Add(img);
		}
	}
}

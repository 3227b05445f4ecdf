/*
 * Collects objects handed in through Add and, on Dispose, disposes each one that implements
 * IDisposable, then drops the list; a later Add starts a fresh list.
 */
using System;
using System.Collections.Generic;

namespace Renvaren.UIElements
{
    public class UIResources : IDisposable
    {
        private List<object> m_imageLists;

        public UIResources()
        {
        }

        public void Dispose()
        {
			if(m_imageLists != null)
			{
				foreach(object o in m_imageLists)
				{
					if(o is IDisposable)
						((IDisposable)o).Dispose();
				}
                m_imageLists.Clear();

                m_imageLists = null;
			}
		}

        internal void Add(object img)
        {
            if (m_imageLists == null)
                m_imageLists = new List<object>();
            m_imageLists.Add(img);
        }
    }
}

/*
 * Caches images taken from ImageList objects in a two-level Hashtable, keyed first by the list and
 * then by image index, and the indexer fills it lazily. The Clear overloads dispose the cached
 * images and drop the entries for one list or for all lists.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Renvaren.Controls.SmartGrid
{
	internal class ImageCache
	{
		private Hashtable m_htIls;

		public ImageCache()
		{
			m_htIls = new Hashtable();
		}

		public void Clear()
		{
			foreach (Hashtable ht in m_htIls.Values)
			{
				foreach (Image img in ht.Values)
					img.Dispose();
				ht.Clear();
			}
			m_htIls.Clear();
		}

		public void Clear(ImageList il)
		{
			if (m_htIls.Contains(il))
			{
				Hashtable ht = (Hashtable)m_htIls[il];
				foreach (Image img in ht.Values)
					img.Dispose();
				ht.Clear();
				m_htIls.Remove(il);
			}
		}

		/// <summary>
		/// On a miss, the image is read once from il.Images[index] and stored, so later reads of
		/// the same list and index return that same Image object.
		/// </summary>
		public Image this[ImageList il, int index]
		{
			get
			{
				Hashtable ht = null;
				Image result = null;
				ht = m_htIls[il] as Hashtable;
				if (ht != null)
					result = ht[index] as Image;
				if (result == null)
				{
					result = il.Images[index];
					if (ht == null)
					{
						// The inner table is created on the first miss for a list and sized to
						// that list's image count at that moment.
						ht = new Hashtable(il.Images.Count);
						m_htIls.Add(il, ht);
					}
					ht.Add(index, result);
				}
				return result;
			}
		}

		static private ImageCache m_gc = new ImageCache();
		public static ImageCache GlobalCache { get { return m_gc; } }
	}
}

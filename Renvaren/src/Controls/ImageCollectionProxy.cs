// Stand-in: the image collection ImageListProxy (ImageList_CF.cs) hands out; no file held it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls
{
    /// <summary>
    /// Reads the images of either an ImageList or an ImageListEx through one indexer.
    /// </summary>
    public class ImageCollectionProxy : IDisposable
    {
        Component m_imageList;

        public ImageCollectionProxy(Component imageList)
        {
            m_imageList = imageList;
        }

        public void Dispose()
        {
            m_imageList = null;
        }

        public int Count
        {
            get
            {
                if (m_imageList is ImageList) return ((ImageList)m_imageList).Images.Count;
                if (m_imageList is ImageListEx) return ((ImageListEx)m_imageList).Images.Count;
                return 0;
            }
        }

        /// <summary>
        /// An index out of range gives null, as ImageCollection does.
        /// </summary>
        public Image this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) return null;
                if (m_imageList is ImageList) return ((ImageList)m_imageList).Images[index];
                return ((ImageListEx)m_imageList).Images[index];
            }
        }
    }
}

using System;
using System.Collections;

namespace Renvaren.Drawing
{
    /// <summary>
    /// Process-wide table created on first use of Cache; changing CacheCapacity or calling
    /// ClearCache drops it, and the next read starts an empty one.
    /// </summary>
    public static class WrapTextCache
    {
        private static int m_cacheCapacity = 256;

        public static int CacheCapacity
        {
            get { return m_cacheCapacity; }
            set
            {
                if (m_cacheCapacity != value)
                {
                    m_cacheCapacity = value;
                    ClearCache();
                }
            }
        }

        public static void ClearCache()
        {
            if(m_WrapTextCache != null) m_WrapTextCache.Clear();
            m_WrapTextCache = null;
        }

        internal static Hashtable Cache
        {
            get
            {
                if (m_WrapTextCache == null) m_WrapTextCache = new Hashtable();
                return m_WrapTextCache;
            }
        }

        /// <summary>
        /// Null counts as the empty string; the key is the texts hash code, not the text.
        /// </summary>
        internal static object GetHashKey(string text)
        {
            text = text ?? String.Empty;
            return text.GetHashCode();
        }

        private static Hashtable m_WrapTextCache = null;

    }
}

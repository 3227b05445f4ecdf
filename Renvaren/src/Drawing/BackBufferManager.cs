/*
 * Keeps a process-wide table of BackBuffer instances keyed by arbitrary objects. A buffer is
 * created on demand when a key is missing or its buffer was disposed. AddRef and Release keep a
 * count. When the count drops to zero and CollectOnLastRelease is set, Collect disposes every
 * buffer and drops the table.
 */
using System;
using System.Collections;

namespace Renvaren.Drawing
{
	public static class BackBufferManager
	{
		/// <summary>
		/// Created lazily by the BackBuffers getter and set back to null by Collect. The lock
		/// covers only that creation and the clearing, not reads or writes made through the
		/// returned table.
		/// </summary>
		static System.Collections.Hashtable m_backBuffers = null;

		static int m_refCount = 0;
		static object m_lockObject = new object();
		
		public static bool CollectOnLastRelease = true;
		public const string BackBufferKey = "BackBuffer";
		public const string TempBufferKey = "TempBuffer";


		public static void AddBackBuffer(object key, Renvaren.Drawing.BackBuffer backBuffer)
		{
			BackBuffers[key] = backBuffer;
		}
		public static void RemoveBackBuffer(object key)
		{
			BackBuffer bb = BackBuffers[key] as BackBuffer;
			if (bb != null)
				bb.Dispose();
			BackBuffers.Remove(key);
		}
		public static BackBuffer GetBackBuffer(object key)
		{
            BackBuffer backBuffer = BackBuffers[key] as BackBuffer;
            
            // A disposed buffer stored under the key is replaced by a fresh one rather than
            // returned.
            if(backBuffer == null || backBuffer.IsDisposed)
            {
                backBuffer = new BackBuffer();
                AddBackBuffer(key, backBuffer);
            }

			return backBuffer;
		}
		public static void Collect(bool forceCollection)
		{
			lock(m_lockObject)
			{
				if (m_backBuffers != null)
				{
					foreach(BackBuffer backBuffer in m_backBuffers.Values)
					{
						if (backBuffer != null) backBuffer.Dispose();
					}
					m_backBuffers.Clear();
				}
                m_backBuffers = null;
			}

			// Disposal of the buffers happens whether or not forceCollection is set; the flag only
			// adds a full garbage collection afterwards.
			if (forceCollection) GC.Collect();

		}
        public static Hashtable BackBuffers
		{
			get
			{
				lock(m_lockObject)
				{
					if (m_backBuffers == null)
						m_backBuffers = new Hashtable();

					return m_backBuffers;
				}
			}
		}

		public static void AddRef()
		{
			m_refCount++;
		}

		public static void Release()
		{
			// Release at a count of zero does nothing, so the count never goes negative and
			// Collect is not triggered again.
			if (m_refCount > 0)
			{
				m_refCount--;
				if (m_refCount <= 0)
					if (CollectOnLastRelease) Collect(false);
			}
		}

	}
}

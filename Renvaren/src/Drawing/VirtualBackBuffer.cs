/*
 * Keeps reusable off-screen bitmaps with matching Graphics objects, one per key in a static table.
 * A buffer only grows: each request for a control raises its size to the larger of the stored and
 * requested dimensions. When that size exceeds the current bitmap, the bitmap is reallocated and
 * its contents are lost. A weak reference records which control asked last, so IsValid can tell
 * whether another control has used the buffer since. The manager creates buffers on demand,
 * replaces disposed ones, and can dispose them all when its AddRef count falls back to zero.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

namespace Renvaren.Drawing
{
	public class VirtualBackBuffer : IDisposable
	{
		private bool m_bDisposed;
		private Size m_size;
		private WeakReference m_lastDrawControl;
		private VirtualBitmap m_bmpBackBuffer;
		private Graphics m_grBackBuffer;

		public VirtualBackBuffer()
		{
			// On Windows CE the buffer starts at screen size; elsewhere it starts at 1x1 and grows
			// on first use.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				Init(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size);
			}
			else
			{
				Init(new Size(1, 1));
			}
		}

		public VirtualBackBuffer(Size size)
		{
			Init(size);
		}

		/// <summary>
		/// The finalizer passes false, so the bitmap and graphics are not disposed here; only the
		/// references are cleared.
		/// </summary>
		~VirtualBackBuffer()
		{
			Dispose(false);
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		#endregion

		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.m_bDisposed)
			{
				// If disposing equals true, dispose all managed resources.
				if (disposing)
				{
					// Dispose managed resources.
					if (m_bmpBackBuffer != null)
					{
						m_bmpBackBuffer.Dispose();
					}
					if (m_grBackBuffer != null)
					{
						m_grBackBuffer.Dispose();
					}
				}

				// Note disposing has been done.
				m_bmpBackBuffer = null;
				m_grBackBuffer = null;
				m_lastDrawControl = null;

				m_bDisposed = true;

			}
		}

		/// <summary>
		/// Gets a value indicating whether object is disposed.
		/// </summary>
		public bool IsDisposed
		{
			get
			{
				return m_bDisposed;
			}
		}

		private void Init(Size size)
		{
			m_size = size;
			RealocateBackBuffer(size.Width, size.Height);
		}

		#region Private Functions
		private void SetCurrentControl(System.Windows.Forms.Control control)
		{
			if (m_lastDrawControl != null && m_lastDrawControl.IsAlive)
			{
				m_lastDrawControl.Target = control;
			}
			else
			{
				m_lastDrawControl = new WeakReference(control, false);
			}
		}

		private void RealocateBackBuffer(int width, int height)
		{
			// For example, a stored 320x240 and a 200x300 control give 320x300; the height then
			// exceeds the bitmap, so it is reallocated.
			m_size.Width = (width > m_size.Width) ? width : m_size.Width;
			m_size.Height = (height > m_size.Height) ? height : m_size.Height;
			if (m_grBackBuffer == null || m_bmpBackBuffer == null || m_size.Width > m_bmpBackBuffer.Width || m_size.Height > m_bmpBackBuffer.Height)
			{
				//dispose backbuffer
				if (m_bmpBackBuffer != null)
				{
					m_bmpBackBuffer.Dispose();
					m_bmpBackBuffer = null;
				}
				if (m_grBackBuffer != null)
				{
					m_grBackBuffer.Dispose();
					m_grBackBuffer = null;
				}

				//realocate backbuffer
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
				{
					m_bmpBackBuffer = new VirtualBitmap(m_size.Width, m_size.Height, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
				}
				else
				{
					m_bmpBackBuffer = new VirtualBitmap(m_size.Width, m_size.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				}

				m_grBackBuffer = GraphicsEx.FromVirtualImage(m_bmpBackBuffer);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The returned Graphics belongs to the buffer and is disposed when a later call grows the
		/// buffer, so a reference kept across calls may be stale.
		/// </summary>
		public Graphics GetGraphics(System.Windows.Forms.Control control)
		{
			SetCurrentControl(control);
			RealocateBackBuffer(control.Width, control.Height);
			return m_grBackBuffer;
		}

		public VirtualBitmap GetImage(System.Windows.Forms.Control control)
		{
			SetCurrentControl(control);
			RealocateBackBuffer(control.Width, control.Height);
			return m_bmpBackBuffer;
		}

		public VirtualBitmap GetImage(System.Drawing.Graphics gr)
		{
			// This is a reference comparison: only the current graphics maps to the bitmap, and
			// any other, including one replaced by growth, gives null.
			return (gr == m_grBackBuffer) ? m_bmpBackBuffer : null;
		}

		public bool IsValid(System.Windows.Forms.Control control)
		{
			if (m_lastDrawControl != null && m_lastDrawControl.IsAlive)
			{
				if (m_lastDrawControl.Target == control)
					return true;

				return false;
			}
			return false;
		}
		#endregion
	}

	public static class VirtualBackBufferManager
	{
		#region Members
		private static Hashtable m_backBuffers = null;
		#endregion

		#region constants
		public const string BackBufferKey = "BackBuffer";
		public const string TempBufferKey = "TempBuffer";
		#endregion

		#region Interface Methods
		public static void AddBackBuffer(object key, VirtualBackBuffer backBuffer)
		{
			// An existing entry for the key is overwritten without being disposed.
			BackBuffers[key] = backBuffer;
		}

		public static void RemoveBackBuffer(object key)
		{
			VirtualBackBuffer backBuffer = BackBuffers[key] as VirtualBackBuffer;
			if (backBuffer != null)
			{
				backBuffer.Dispose();
			}

			BackBuffers.Remove(key);
		}

		public static VirtualBackBuffer GetBackBuffer(object key)
		{
			// A missing key yields null from the Hashtable indexer, so a new buffer is created,
			// just as for a disposed one.
			VirtualBackBuffer backBuffer = BackBuffers[key] as VirtualBackBuffer;

			if (backBuffer == null || backBuffer.IsDisposed)
			{
				backBuffer = new VirtualBackBuffer();
				AddBackBuffer(key, backBuffer);
			}
			return backBuffer;
		}

		public static void Collect(bool forceCollection)
		{
			if (m_backBuffers != null)
			{
				foreach (VirtualBackBuffer backBuffer in m_backBuffers.Values)
				{
					if (backBuffer != null)
					{
						backBuffer.Dispose();
					}
				}
				m_backBuffers.Clear();
			}

			// The table is dropped, so the next BackBuffers access starts an empty one.
			m_backBuffers = null;

			if (forceCollection)
			{
				GC.Collect();
			}
		}

		public static bool CollectOnLastRelease = true;

		#endregion

		#region Properties
		public static Hashtable BackBuffers
		{
			get
			{
				if (m_backBuffers == null)
				{
					m_backBuffers = new Hashtable();
				}

				return m_backBuffers;
			}
		}

		#endregion

		#region AddRef/Release pattern
		private static int m_refCount = 0;
		public static void AddRef()
		{
			m_refCount++;
		}
		public static void Release()
		{
			// Release calls made at zero are ignored, and the drop to zero collects without
			// forcing a garbage collection.
			if (m_refCount > 0)
			{
				if (--m_refCount <= 0)
				{
					if (CollectOnLastRelease)
					{
						Collect(false);
					}
				}
			}
		}
		#endregion
	}
}

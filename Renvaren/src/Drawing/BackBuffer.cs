/*
 * Keeps one off-screen bitmap and its Graphics for drawing. The bitmap grows to the largest width
 * and height asked for so far and never shrinks. GetGraphics and GetImage first record the control
 * weakly and then reallocate if needed. IsValid tells whether the control last passed in is still
 * the recorded one. Disposal releases the bitmap and graphics once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Renvaren.Drawing
{
		

	public class BackBuffer : IDisposable
	{
		#region -- fields --

		bool m_bDisposed;

		Size m_size;
		WeakReference m_lastDrawControl;
		
		Bitmap m_bmpBackBuffer;
		Graphics m_grBackBuffer;
		#endregion


		#region -- Constructors, Destructor, Dispose --
		public BackBuffer()
		{
			// On Windows CE the buffer starts at full primary-screen size, so a control no larger
			// than the screen needs no reallocation. Elsewhere it starts at 1x1 and grows on
			// demand.
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				Init(Screen.PrimaryScreen.Bounds.Size);
            else
                Init(new Size(1, 1));
		}
		public BackBuffer(Size size)
		{
			Init(size);
		}
		~BackBuffer()
		{
			Dispose(false);
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// A second call returns at once. Bitmap and Graphics are disposed only on the Dispose
		/// path, not from the finalizer, but the fields are cleared in both cases.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (m_bDisposed) return;

			if (disposing)
			{
				if (m_bmpBackBuffer != null)
					m_bmpBackBuffer.Dispose();
				if (m_grBackBuffer != null)
					m_grBackBuffer.Dispose();
			}
					
			m_bmpBackBuffer = null;
			m_grBackBuffer = null;
			m_lastDrawControl = null;

			m_bDisposed = true;
		}
		public bool IsDisposed { get { return m_bDisposed; } }
		#endregion



		#region -- private implementation --
		void Init(Size size)
		{
			m_size = size;
			RealocateBackBuffer(size.Width, size.Height);
		}
		/// <summary>
		/// Reuses the WeakReference while its target is alive and creates one otherwise, so the
		/// buffer holds the control only weakly.
		/// </summary>
		void SetCurrentControl(Control control)
		{
			if (m_lastDrawControl != null && m_lastDrawControl.IsAlive)
				m_lastDrawControl.Target = control;
			else
				m_lastDrawControl = new WeakReference(control,false);

		}
		/// <summary>
		/// Grows m_size to the larger value on each axis. A 100x50 buffer asked for 80x120 becomes
		/// 100x120 and is reallocated. A request that fits the current bitmap reuses it along with
		/// its old contents.
		/// </summary>
		void RealocateBackBuffer(int width, int height)
		{
			m_size.Width  = (width  > m_size.Width  ? width  : m_size.Width);
			m_size.Height = (height > m_size.Height ? height : m_size.Height);

			if (m_grBackBuffer == null || m_bmpBackBuffer == null ||
				m_size.Width > m_bmpBackBuffer.Width || m_size.Height > m_bmpBackBuffer.Height)
			{
				if (m_bmpBackBuffer != null)
                    m_bmpBackBuffer.Dispose();
				if (m_grBackBuffer != null)
					m_grBackBuffer.Dispose();
			
				// On Windows CE a default-format bitmap is tried first, falling back to 16-bit 565
				// if that constructor throws. Other platforms get 32bpp RGB.
				if (System.Environment.OSVersion.Platform == PlatformID.WinCE){
					try{
					m_bmpBackBuffer = new Bitmap(m_size.Width,m_size.Height);
					}catch{
                        m_bmpBackBuffer = new Bitmap(m_size.Width, m_size.Height, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
				}
				}else{
                    m_bmpBackBuffer = new Bitmap(m_size.Width, m_size.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				}
				// A new Graphics comes with each new bitmap, so a Graphics returned earlier by
				// GetGraphics belongs to a disposed bitmap after a reallocation.
				m_grBackBuffer = Graphics.FromImage(m_bmpBackBuffer);
			}
		}

		#endregion

		#region -- public implementation --

		public System.Drawing.Graphics GetGraphics(Control control)
		{
			SetCurrentControl(control);
			RealocateBackBuffer(control.Width,control.Height);

			return m_grBackBuffer;
		}
		public System.Drawing.Bitmap GetImage(Control control)
		{
			SetCurrentControl(control);
			RealocateBackBuffer(control.Width,control.Height);

			return m_bmpBackBuffer;
		}
        /// <summary>
        /// Returns the bitmap only for this buffer's current Graphics. Any other Graphics gives
        /// null.
        /// </summary>
        public System.Drawing.Bitmap GetImage(System.Drawing.Graphics gr)
		{
			if (gr == m_grBackBuffer)
				return m_bmpBackBuffer;
            return null;
		}

		/// <summary>
		/// True only when the recorded control is alive and is the same instance as the argument. A
		/// collected or never-set reference gives false.
		/// </summary>
		public bool IsValid(Control control)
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
}

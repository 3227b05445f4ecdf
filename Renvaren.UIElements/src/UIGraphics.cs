using Renvaren.UIElements.Internals;
using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Architecture
	/// </summary>
	public class UIGraphics : IDisposable
	{
		/// <summary>
		/// Creates a graphics clipped to an element's area.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>		
		public static UIGraphics FromElement(UIRectangle element)
		{
			return new UIGraphics (element);
		}
		IntPtr		m_hDC = IntPtr.Zero;
		IntPtr		m_hWnd = IntPtr.Zero;
		private UIGraphics(UIRectangle element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.ElementContainer != null)
			{
				m_hWnd = element.ElementContainer.Handle;
				m_hDC = NativeMethods.GetDC(m_hWnd);

				if (m_hDC != IntPtr.Zero)
				{
					// A hidden element gets an empty rectangle, so drawing is clipped away
					// entirely.
					Rectangle rect = element.Visible ? element.ElementToContainer() : Rectangle.Empty;		
					NativeMethods.SetViewportOrgEx(m_hDC, rect.X, rect.Y, IntPtr.Zero);
					m_graphics = Graphics.FromHdc(m_hDC);
					// Under CE the clip stays in container coordinates despite the moved viewport
					// origin; otherwise it is relative to the new origin at the element's corner.
					if (NativeMethods.UnderCE)
						m_graphics.Clip = new Region(rect);
					else m_graphics.Clip = new Region(new Rectangle(0, 0, rect.Width, rect.Height));
				}
				else m_graphics = element.ElementContainer.CreateGraphics();
			}
			else
			{
				m_hWnd = IntPtr.Zero;
				// A zero window handle asks GetDC for the whole screen's device context.
				m_hDC = NativeMethods.GetDC(m_hWnd);
				if (m_hDC != IntPtr.Zero)
					m_graphics = System.Drawing.Graphics.FromHdc(m_hDC);
			}
		}

		~UIGraphics()
		{
			Dispose(false);
		}
		private Graphics m_graphics;
		
		/// <summary>
		/// Disposes the object
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Disposes the object.
		/// </summary>
		/// <param name="disposing">If true, the Dispose method has been called.</param>
		protected virtual void Dispose( bool disposing )
		{
			// The managed Graphics is disposed only from Dispose; the device context is released
			// on both paths, so it is still freed when only the finalizer runs.
			if(disposing && m_graphics != null)
			{
				m_graphics.Dispose();
			}
			m_graphics = null;
			if (m_hDC != IntPtr.Zero)
				NativeMethods.ReleaseDC(m_hWnd, m_hDC);
			m_hWnd = IntPtr.Zero;
			m_hDC = IntPtr.Zero;
		}
		/// <summary>
		/// Gets the graphics.
		/// </summary>
		public Graphics Graphics
		{
			get { return m_graphics; }
		}
	}
}

using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    internal sealed class GradientFill
    {
        #region GradientFill
        public static bool Fill(Graphics gr, Rectangle rc, GradientColor gradientColor)
        {
			// The native fill is only tried on Windows CE. Other platforms always draw in managed
			// code.
			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				return FillManaged(gr, rc, gradientColor.StartColor, gradientColor.EndColor, gradientColor.FillDirection);
			}

            // The top-left vertex carries the start colour and the bottom-right vertex the end
            // colour. GRADIENT_RECT(0, 1) refers to these two array indices.
            Win32Helper.TRIVERTEX[] trivertexes = new Win32Helper.TRIVERTEX[2];
			trivertexes[0] = new Win32Helper.TRIVERTEX(rc.X, rc.Y, gradientColor.StartColor);
			trivertexes[1] = new Win32Helper.TRIVERTEX(rc.Right, rc.Bottom, gradientColor.EndColor);
            Win32Helper.GRADIENT_RECT[] gradientRects = new Win32Helper.GRADIENT_RECT[]
                {new Win32Helper.GRADIENT_RECT(0, 1)};

            IntPtr hdc = gr.GetHdc();
			bool res = false;
            try 
            {
		
                // The FillDirection value is passed unchanged as the native mode.
                res = Win32Helper.GradientFill(hdc, trivertexes, (uint)trivertexes.Length, 
                    gradientRects, (uint)gradientRects.Length, (uint)gradientColor.FillDirection);
                gr.ReleaseHdc(hdc);
            } 
            catch (Exception) 
            {
                // The HDC is released before the fallback, which draws through the same Graphics.
                gr.ReleaseHdc(hdc);
				FillManaged(gr, rc, gradientColor.StartColor, gradientColor.EndColor, gradientColor.FillDirection);
				// When the native call throws, the managed fill is used and reported as success. A
				// false result from the native call is returned as it is.
				res = true;
            }
			return res;
        }
        #endregion
		
		#region Managed GradientFill
		/// <summary>
		/// Fills a rectangle using a gradient effect in managed code.
		/// </summary>
		/// <param name="gr">Graphics : the graphics into which to draw the rectangle</param>
		/// <param name="rc">Rectangle : the rectangle to fill</param>
		/// <param name="startColor">Color : the starting color of the gradient</param>
		/// <param name="endColor">Color : the end color of the gradient</param>
		/// <param name="fillDirection">FillDirection : the direction of the gradient</param>
		/// <returns>A boolean indicating the success of the fill</returns>
		public static bool FillManaged(Graphics gr, Rectangle rc, Color startColor, Color endColor, FillDirection fillDirection)
		{
			// Directions other than Horizontal and Vertical draw nothing and still return true.
			if (fillDirection == FillDirection.Horizontal)
			{
				// Create the gradient fill for the destination rectangle
				int nR  = endColor.R - startColor.R;
				int nG = endColor.G - startColor.G;
				int nB = endColor.B - startColor.B;

				// A width of 0 skips the loop, so the division below never runs with a zero
				// divisor.
				int nWidth = rc.Width;

				int top = rc.Top;
				int bottom = rc.Bottom-1;

				// A one-pixel-high rectangle is drawn pixel by pixel instead of with lines of zero
				// length.
				if (top == bottom)
				{
					int iOffset = 0;
					int left = rc.Left;

					// Loop through the Width of the rectangle
					for (; iOffset < nWidth; iOffset++)
					{
						// Integer interpolation never quite reaches the end colour. For R from 0
						// to 255 over width 4, the columns get 0, 63, 127, 191.
						int cR = startColor.R + (iOffset * nR) / nWidth;
						int cG =  startColor.G + (iOffset * nG) / nWidth;
						int cB =  startColor.B + (iOffset * nB) / nWidth;
						
						Color color = Color.FromArgb(cR, cG, cB);
						Utility.DrawPixel(gr, color, left, top);
						
						left = left + 1;
					}
				}
				else
				{
					int iOffset = 0;
					int left = rc.Left;
					
					// Loop through the Width of the rectangle
					for (; iOffset < nWidth; iOffset++)
					{
						int cR = startColor.R + (iOffset * nR) / nWidth;
						int cG =  startColor.G + (iOffset * nG) / nWidth;
						int cB =  startColor.B + (iOffset * nB) / nWidth;

						Color color = Color.FromArgb(cR, cG, cB);
						gr.DrawLine(Utility.GetPen(color), left, top, left, bottom);

						left = left + 1;
					}
				}
			}
			else if (fillDirection == FillDirection.Vertical)
			{
				// Create the gradient fill for the destination rectangle
				int nR  = endColor.R - startColor.R;
				int nG = endColor.G - startColor.G;
				int nB = endColor.B - startColor.B;

				int nHeight = rc.Height;

				int left = rc.Left;
				int right = rc.Right-1;

				// The single-column case uses pixels, mirroring the one-row horizontal case.
				if (left == right)
				{
					int iOffset = 0;
					int top = rc.Top;

					// Loop through the Height of the rectangle
					while (iOffset < nHeight)
					{
						int cR = startColor.R + (iOffset * nR) / nHeight;
						int cG =  startColor.G + (iOffset * nG) / nHeight;
						int cB =  startColor.B + (iOffset * nB) / nHeight;

						Color color = Color.FromArgb(cR, cG, cB);
						Utility.DrawPixel(gr, color, left, top);

						iOffset = iOffset + 1;
						top = top + 1;
					}
				}
				else
				{
					int iOffset = 0;
					int top = rc.Top;

					// Loop through the Height of the rectangle
					while (iOffset < nHeight)
					{
						int cR = startColor.R + (iOffset * nR) / nHeight;
						int cG =  startColor.G + (iOffset * nG) / nHeight;
						int cB =  startColor.B + (iOffset * nB) / nHeight;

						Color color = Color.FromArgb(cR, cG, cB);
						gr.DrawLine(Utility.GetPen(color), left, top, right, top);

						iOffset = iOffset + 1;
						top = top + 1;
					}
				}
			}
			return true;
		}
		#endregion

        #region Brushes
        /// <summary>
        /// Holds one brush per colour for the life of the process. Entries are never removed.
        /// </summary>
        private static System.Collections.Hashtable m_brushes = new System.Collections.Hashtable();

        private static Brush GetBrush(Color c)
        {
            if (m_brushes[c] == null)
                m_brushes[c] = new System.Drawing.SolidBrush(c);
            return m_brushes[c] as System.Drawing.SolidBrush;
        }
        #endregion
    }
}

/*
 * Holds one shared brush, one pen and one 1x1 bitmap, created on first use and recoloured on every
 * request. A returned brush or pen therefore only keeps its colour until the next Get call for the
 * same kind. Dispose releases all three, and the next request creates them again. The PlaceText
 * methods compute a padded label rectangle next to an anchor point, with the width capped at
 * maxWidth.
 */
namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	internal class Utility
	{
		private const int HorizontalSpace = 2;
		private const int VerticalSpace = 1;
		private static SolidBrush GlobalBrush;
		private static Pen GlobalPen;
		private static Bitmap GlobalPixel;

		internal static Brush GetBrush(Color color)
		{
			if(GlobalBrush == null)
			{
				return GlobalBrush = new SolidBrush(color);
			}
			// Callers must finish drawing with this brush before asking for another colour,
			// because every caller receives the same instance.
			GlobalBrush.Color = color;
			return GlobalBrush;
		}

		internal static Pen GetPen(Color color)
		{
			if(GlobalPen == null)
			{
				return GlobalPen = new Pen(color);
			}
			GlobalPen.Color = color;
			return GlobalPen;
		}

		/// <summary>
		/// Width and dash style stay on the shared pen until changed; LineChart sets them just
		/// before a DrawLine and resets them to 1 and Solid afterwards.
		/// </summary>
		internal static void SetPenSize(float width)
		{
			if(GlobalPen != null)
			{
				GlobalPen.Width = width;
			}
		}

		internal static void SetPenDashStyle(DashStyle dashStyle)
		{
			if(GlobalPen != null)
			{
				GlobalPen.DashStyle = dashStyle;
			}
		}

		/// <summary>
		/// Draws a single pixel by recolouring the shared 1x1 bitmap and drawing it at (x, y).
		/// </summary>
		internal static void DrawPixel(Graphics gr, Color c, int x, int y)
		{
			if(GlobalPixel == null)
			{
				GlobalPixel = new Bitmap(1, 1);
			}
			GlobalPixel.SetPixel(0, 0, c);
			gr.DrawImage(GlobalPixel, x, y);
		}

		internal static void Dispose()
		{
			if(GlobalBrush != null)
			{
				GlobalBrush.Dispose();
			}
			GlobalBrush = null;
			if(GlobalPen != null)
			{
				GlobalPen.Dispose();
			}
			GlobalPen = null;
			if(GlobalPixel != null)
			{
				GlobalPixel.Dispose();
			}
			GlobalPixel = null;
		}

		public Utility()
		{
		}
		internal delegate Rectangle PlaceTextDelegate(Graphics gr, string text, Font font, int x, int y, int maxWidth);

		internal static Rectangle PlaceTextBellow(Graphics gr, string text, Font font, int x, int y, int maxWidth)
		{
			SizeF ms = gr.MeasureString(text, font);
			int height = (int)ms.Height;
			int width = Math.Min((int)ms.Width, maxWidth);

			// Example: text measuring 40x12 at (100, 50) gives (80, 51, 44, 14), centred below the
			// point with two pixels of padding on each side.
			return new Rectangle(x - width/2, y + VerticalSpace, width + 2 * HorizontalSpace, height + 2 * VerticalSpace);
		}
	
		internal static Rectangle PlaceTextAbove(Graphics gr, string text, Font font, int x, int y, int maxWidth)
		{
			SizeF ms = gr.MeasureString(text, font);
			int height = (int)ms.Height;
			int width = Math.Min((int)ms.Width, maxWidth);

			return new Rectangle(x - width/2, y - height - VerticalSpace, width + 2 * HorizontalSpace, height + 2 * VerticalSpace);
		}

		internal static Rectangle PlaceTextLeft(Graphics gr, string text, Font font, int x, int y, int maxWidth)
		{
			SizeF ms = gr.MeasureString(text, font);
			int height = (int)ms.Height;
			int width = Math.Min((int)ms.Width, maxWidth);

			// The rectangle is vertically centred on y and extends left from x.
			return new Rectangle(x - width - HorizontalSpace, y - height/2, width + 2 * HorizontalSpace, height + 2 * VerticalSpace);
		}

		internal static Rectangle PlaceTextRight(Graphics gr, string text, Font font, int x, int y, int maxWidth)
		{
			SizeF ms = gr.MeasureString(text, font);
			int height = (int)ms.Height;
			int width = Math.Min((int)ms.Width, maxWidth);

			return new Rectangle(x + HorizontalSpace, y - height/2, width + 2 * HorizontalSpace, height + 2 * VerticalSpace);
		}
	}
}

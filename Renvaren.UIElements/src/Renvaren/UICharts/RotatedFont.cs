using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Helper class allowing rotation of displayed text.
	/// </summary>
	internal class RotatedFont : IDisposable
	{
		/// <summary>
		/// Describes alignment of a line of text according to different text metrics.
		/// </summary>
		StringFormat m_strFormat;
		/// <summary>
		/// Copy of the original font rotated into a new direction.
		/// </summary>
		Font m_font;
		/// <summary>
		/// Rotation matrix coefficient.
		/// </summary>
		double m_cos;
		/// <summary>
		/// Rotation matrix coefficient.
		/// </summary>
		double m_sin;
		/// <summary>
		/// Rotation angle.
		/// </summary>
		int m_angleInDegrees;

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="font">Font for rotation.</param>
		/// <param name="angleInDegrees">Rotation angle in degrees.</param>
		public RotatedFont(Graphics g, Font font, int angleInDegrees)
		{
			// Normalizes the angle into 0..359 when the input is at least -360, so -90 becomes
			// 270. Below -360 the result stays negative.
			angleInDegrees = (angleInDegrees + 360) % 360;
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				m_font = CreateRotatedCopyCE(g, font, angleInDegrees); 
			else
				m_font = CreateRotatedCopy(g, font, angleInDegrees);
			
			// If font creation fails, the angle stays 0 and an unrotated clone is used, so
			// measuring and drawing use horizontal metrics.
			if (m_font != null)
				m_angleInDegrees = angleInDegrees;
			else
				m_font = font.Clone() as Font;
			
			m_strFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
			
			double angle = m_angleInDegrees / 180.0d * Math.PI;
			m_cos = Math.Cos(angle);
			m_sin = Math.Sin(angle);
		}

		/// <summary>
		/// Free all resources.
		/// </summary>
		public void Dispose()
		{
			if (m_font != null)
				m_font.Dispose();
			if (m_strFormat != null)
				m_strFormat.Dispose();
		}

		/// <summary>
		/// Rotated font.
		/// </summary>
		public Font Font { get { return m_font; } }
		/// <summary>
		/// Rotation angle. 
		/// </summary>
		public int Angle { get { return m_angleInDegrees; } }
		/// <summary>
		/// Returns true if the text is not rotated at all or rotated 180 degrees. Returns false otherwise.
		/// </summary>
		public bool IsHorizontal
		{
			get
			{
				// Angles within 45 degrees of 0 or 180 count as horizontal; for example, 44 and
				// 200 do, while 45 and 300 do not.
				if (m_angleInDegrees < 45 || m_angleInDegrees >= 315)
					return true;
				if (m_angleInDegrees >= 135 && m_angleInDegrees < 225)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Measure how much space will string <paramref name="txt" /> need when rendered.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="txt">Measured string.</param>
		public Size MeasureString(Graphics g, string txt)
		{
			SizeF sizeF = g.MeasureString(txt, m_font);
			double width = sizeF.Width;
			double height = sizeF.Height;

			// Projects the unrotated width and height onto the axes, rounding up with +0.999. For
			// 90 degrees, cos is about 0 and sin is 1, so a 50x12 text gives a size of 12x50.
			int iw = (int)(height * m_cos + 0.999);
			int ih = (int)(width * m_cos + 0.999);
			int jw = (int)(height * m_sin + 0.999);
			int jh = (int)(width * m_sin + 0.999);
			if (m_angleInDegrees <= 90)
				return new Size(jw + ih, iw + jh);
			// Past 90 degrees, cos or sin turns negative, and the signs are flipped per quadrant
			// so that the size stays positive.
			if (m_angleInDegrees <= 180)
				return new Size(jw - ih, -iw + jh);
			if (m_angleInDegrees <= 270)
				return new Size(-jw - ih, -iw - jh);
			return new Size(-jw + ih, iw - jh);
		}

		/// <summary>
		/// Render a string at a specified place.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="str">String to be rendered.</param>
		/// <param name="b">Brush to use when drawing the string.</param>
		/// <param name="cX">X-coordinate at which the string will be rendered.</param>
		/// <param name="cY">Y-coordinate at which the string will be rendered.</param>
		public void Draw(Graphics g, string str, Brush b, int cX, int cY)
		{
			g.DrawString(str, m_font, b, cX, cY, m_strFormat);
		}

		/// <summary>
		/// Measure how much space will string <paramref name="txt" /> need when rendered and calculate its bounding rectangle.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="txt">String to be rendered.</param>
		/// <param name="r">This rectangle specifies bounding rectangle, into which the string will be fitted.</param>
		/// <param name="align">Horizontal text alignment.</param>
		/// <param name="lineAlign">Vertical text alignment.</param>
		/// <returns>Bounding rectangle of the rotated text.</returns>
		public Rectangle Bounding(Graphics g, string txt, Rectangle r, StringAlignment align, StringAlignment lineAlign)
		{
			SizeF sizeF = g.MeasureString(txt, m_font);
			double width = sizeF.Width;
			double height = sizeF.Height;
			int x = 0, y = 0;
			int w, h, cx, cy;
			int iw = (int)(height * m_cos + 0.999);
			int ih = (int)(width * m_cos + 0.999);
			int jw = (int)(height * m_sin + 0.999);
			int jh = (int)(width * m_sin + 0.999);
			// x and y are the offset from the drawing origin to the top-left corner of the rotated
			// text's box, per quadrant, so that the returned rectangle covers the visible glyphs.
			if (m_angleInDegrees <= 90)
			{
				y = -jh;
				w = ih + jw;
				h = iw + jh;
			}
			else if (m_angleInDegrees <= 180)
			{
				x = ih;
				y = iw - jh;
				w = jw - ih;
				h = jh - iw;
			}
			else if (m_angleInDegrees <= 270)
			{
				x = ih + jw;
				y = iw;
				w = -jw - ih;
				h = -iw - jh;
			}
			else
			{
				x = jw;
				w = ih - jw;
				h = iw - jh;
			}

			if (m_angleInDegrees < 45 || m_angleInDegrees >= 315)
			{
				if (align == StringAlignment.Near)
					cx = r.X - x;
				else if (align == StringAlignment.Center)
					cx = r.X - x + (r.Width - w) / 2;
				else
					cx = r.Right - x - w;
				if (lineAlign == StringAlignment.Near)
					cy = r.Y - y;
				else if (lineAlign == StringAlignment.Center)
					cy = r.Y - y + (r.Height - h) / 2;
				else
					cy = r.Bottom - y - h;
			}
			else if (m_angleInDegrees < 135)
			{
				// For steep angles the text runs vertically, so align positions along Y and
				// lineAlign positions along X.
				if (align == StringAlignment.Near)
					cy = r.Y - y;
				else if (align == StringAlignment.Center)
					cy = r.Y - y + (r.Height - h) / 2;
				else
					cy = r.Bottom - y - h;
				if (lineAlign == StringAlignment.Near)
					cx = r.X - x;
				else if (lineAlign == StringAlignment.Center)
					cx = r.X - x + (r.Width - w) / 2;
				else
					cx = r.Right - x - w;
			}
			else if (m_angleInDegrees < 225)
			{
				// Near 180 degrees the text runs right to left and upside down, so Far alignment
				// maps to the left or top edge.
				if (align == StringAlignment.Far)
					cx = r.X - x;
				else if (align == StringAlignment.Center)
					cx = r.X - x + (r.Width - w) / 2;
				else
					cx = r.Right - x - w;
				if (lineAlign == StringAlignment.Far)
					cy = r.Y - y;
				else if (lineAlign == StringAlignment.Center)
					cy = r.Y - y + (r.Height - h) / 2;
				else
					cy = r.Bottom - y - h;
			}
			else
			{
				if (align == StringAlignment.Near)
					cy = r.Y - y;
				else if (align == StringAlignment.Center)
					cy = r.Y - y + (r.Height - h) / 2;
				else
					cy = r.Bottom - y - h;
				if (lineAlign == StringAlignment.Near)
					cx = r.X - x;
				else if (lineAlign == StringAlignment.Center)
					cx = r.X - x + (r.Width - w) / 2;
				else
					cx = r.Right - x - w;
			}

			return new Rectangle(cx, cy, w, h);
		}

		/// <summary>
		/// Render a string into a specified rectangle.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="txt">String to be rendered.</param>
		/// <param name="b">Brush to use when drawin the string.</param>
		/// <param name="r">String will be fitted into this rectangle.</param>
		/// <param name="align">Horizontal text alignment.</param>
		/// <param name="lineAlign">Vertical text alignment.</param>
		public void Draw(Graphics g, string txt, Brush b, Rectangle r, StringAlignment align, StringAlignment lineAlign)
		{
			g.DrawString(txt, m_font, b, Bounding(g, txt, r, align, lineAlign), m_strFormat);
		}

		/// <summary>
		/// Render a string into a specified rectangle inside a text box.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="txt">String to be rendered.</param>
		/// <param name="b">Brush to use when drawin the string.</param>
		/// <param name="r">String will be fitted into this rectangle.</param>
		public void Draw(Graphics g, string txt, Brush b, Rectangle r)
		{
			g.DrawString(txt, m_font, b, Bounding(g, txt, r, StringAlignment.Near, StringAlignment.Near), m_strFormat);
		}

		public static Type m_logFontType = null;
		private static bool m_bLoadFailed = false;
		private static object LogFontClipPrecision_Default = null;
		private static object LogFontQuality_ClearType = null;
		private static object LogFontPitchAndFamily_Default = null;
		private static object LogFontCharSet_Default = null;
		private static object LogFontPrecision_Default = null;
		private static object LogFontWeight_Bold = null;

		/// <summary>
		/// The font size is scaled by DpiY/70. For example, a 9 point font on a 96 DPI device gives
		/// a height of -(int)(9*96/70) = -12. The negative height follows the LOGFONT convention of
		/// matching the character height.
		/// </summary>
		private static float curDPI = 70;
		
		/// <summary>
		/// Create a rotated copy of a font. Supports desktop Windows.
		/// </summary>
		/// <param name="g">Graphics device. Required for exact calculations.</param>
		/// <param name="font">Font to rotate.</param>
		/// <param name="angleInDegrees">Rotation angle in degrees.</param>
		/// <returns>Rotated copy of the font.</returns>
		private Font CreateRotatedCopy(Graphics g, Font font, int angleInDegrees)
		{
			if (angleInDegrees == 0)
				return font.Clone() as Font;
			// Escapement is given in tenths of a degree, so 90 becomes 900. Orientation is set the
			// same so that the glyphs turn with the baseline.
			int escapement = (angleInDegrees % 360) * 10;
			FontStyle fontStyle = font.Style;

			LOGFONT logfont = new LOGFONT
			{
				lfHeight = -(int)(font.Size * g.DpiY / curDPI),
				lfEscapement = escapement,
				lfOrientation = escapement,
				lfFaceName = font.Name,
				lfCharSet = 1, 
                    lfOutPrecision = 0, 
                    lfClipPrecision = 0, 
                    lfQuality = 5, 
                    lfPitchAndFamily = 0, 
                
				lfItalic = ((fontStyle & FontStyle.Italic) == 0) ? (byte)0 : (byte)1,
				lfStrikeOut = ((fontStyle & FontStyle.Strikeout) == 0) ? (byte)0 : (byte)1,
				lfUnderline = ((fontStyle & FontStyle.Underline) == 0) ? (byte)0 : (byte)1,
				lfWeight = ((fontStyle & FontStyle.Bold) == 0) ? 400 : 700 // FW_NORMAL : FW_BOLD
			};
			return Font.FromLogFont(logfont);
		}

		/// <summary>
		/// Create a rotated copy of a font. Supports Pocket PC Windows.
		/// </summary>
		/// <param name="g">Graphics device. Required for exact calculations.</param>
		/// <param name="font">Font to rotate.</param>
		/// <param name="angleInDegrees">Rotation angle in degrees.</param>
		/// <returns>Rotated copy of the font.</returns>
		private Font CreateRotatedCopyCE(Graphics g, Font font, int angleInDegrees)
		{
			if (angleInDegrees == 0)
				return font.Clone() as Font;
			int escapement = (angleInDegrees % 360) * 10;
			FontStyle fontStyle = font.Style;

			// The reflected LogFont type and its enum values are loaded once and shared by all
			// instances. After a failed load, every later call returns an unrotated clone.
			if (m_logFontType == null)
			{
				if (m_bLoadFailed)
					return font.Clone() as Font;
				try 
				{
					System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(
						string.Format("Microsoft.WindowsCE.Forms, Version={0}.{1}.0.0, Culture=neutral, PublicKeyToken=969DB8053D3322AC", Environment.Version.Major, Environment.Version.Minor));
					m_logFontType = assembly.GetType("Microsoft.WindowsCE.Forms.LogFont");
					LogFontPrecision_Default = Enum.Parse(assembly.GetType("Microsoft.WindowsCE.Forms.LogFontPrecision"), "Default", true);
					LogFontCharSet_Default = Enum.Parse(assembly.GetType("Microsoft.WindowsCE.Forms.LogFontCharSet"), "Default", true);
					LogFontClipPrecision_Default = Enum.Parse(assembly.GetType("Microsoft.WindowsCE.Forms.LogFontClipPrecision"), "Default", true);
					LogFontQuality_ClearType = Enum.Parse(assembly.GetType("Microsoft.WindowsCE.Forms.LogFontQuality"), "ClearType", true);
					LogFontCharSet_Default = Enum.Parse(assembly.GetType("Microsoft.WindowsCE.Forms.LogFontCharSet"), "Default", true);
					LogFontWeight_Bold  = Enum.Parse(assembly.GetType("Microsoft.WindowsCE.Forms.LogFontWeight"), "Bold", true);

					// A missing type is not marked as failed, so the load is tried again on the
					// next call.
					if (m_logFontType == null)
						return font.Clone() as Font;
				}
				catch (Exception)
				{
					m_bLoadFailed = true;
					// Returns null here, unlike the other fallbacks, so the constructor uses an
					// unrotated clone with an angle of 0.
					return null;
				}
			}
			
			try 
			{
				object logFont = Activator.CreateInstance(m_logFontType);
				int height = -(int)(font.Size * g.DpiY / curDPI);
				// Fields are addressed by position through LogFontIdx, which assumes GetFields
				// returns them in declaration order.
				System.Reflection.FieldInfo[] fields = m_logFontType.GetFields();
				fields[(int)LogFontIdx.Height].SetValue(logFont, height);
				fields[(int)LogFontIdx.Escapement].SetValue(logFont, escapement);
				fields[(int)LogFontIdx.Orientation].SetValue(logFont, escapement);
				fields[(int)LogFontIdx.FaceName].SetValue(logFont, font.Name);
				
				// Quality and other things
				fields[(int)LogFontIdx.OutPrecision].SetValue(logFont, LogFontPrecision_Default);
				fields[(int)LogFontIdx.ClipPrecision].SetValue(logFont, LogFontClipPrecision_Default);
				fields[(int)LogFontIdx.Quality].SetValue(logFont, LogFontQuality_ClearType);
				fields[(int)LogFontIdx.PitchAndFamily].SetValue(logFont, LogFontPitchAndFamily_Default);
				fields[(int)LogFontIdx.CharSet].SetValue(logFont, LogFontCharSet_Default);

				#region Style
				// Only exact single styles are applied; combined styles such as Bold|Italic match
				// no case and keep the default weight and flags.
				switch (fontStyle)
				{
					case FontStyle.Bold:
						fields[(int)LogFontIdx.Weight].SetValue(logFont, LogFontWeight_Bold);
						break;
					case FontStyle.Italic:
						fields[(int)LogFontIdx.Italic].SetValue(logFont, (byte)1);
						break;
					case FontStyle.Strikeout:
						fields[(int)LogFontIdx.StrikeOut].SetValue(logFont, (byte)1);
						break;
					case FontStyle.Underline:
						fields[(int)LogFontIdx.Underline].SetValue(logFont, (byte)1);
						break;
				}
				#endregion

				return Font.FromLogFont(logFont);
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// The layout and field order must match the native LOGFONT, because FromLogFont marshals
		/// it. The face name is limited to 32 characters, including the terminator.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public struct LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		/// <summary>
		/// Description of LogFont structure marshal fields.
		/// </summary>
		enum LogFontIdx
		{
			Height = 0,
			Width = 1,
			Escapement = 2,
			Orientation = 3,
			Weight = 4,
			Italic = 5,
			Underline = 6,
			StrikeOut = 7,
			CharSet = 8,
			OutPrecision = 9,
			ClipPrecision = 10,
			Quality = 11,
			PitchAndFamily = 12,
			FaceName = 13
		}


	#region Test
		/// <summary>
		/// Test method. Renders the string into a specified rectangle in all possible configurations.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="txt">String to be rendered.</param>
		/// <param name="font">Font for rendering.</param>
		/// <param name="b">Brush to use when drawin the string.</param>
		/// <param name="rect">String will be fitted into this rectangle multiple times.</param>
		/// <param name="a">Vertical test direction.</param>
		/// <param name="line">Horizontal test direction.</param>
		internal static void TestDraw(Graphics g, string txt, Font font, Brush b, Rectangle rect, StringAlignment a, StringAlignment line)
		{
			// Draws eight rotations, in 45 degree steps, into the same rectangle, so misplaced
			// bounding boxes show up by comparison.
			for (int angle = 0; angle < 360; angle += 45)
			{
				using (RotatedFont rf = new RotatedFont(g, font, angle))
				{
					rf.Draw(g, txt, b, rect, a, line);
				}
			}
		}

		/// <summary>
		/// Test method. Renders the string into a specified rectangle in all possible configurations.
		/// </summary>
		/// <param name="g">Graphics device.</param>
		/// <param name="font">Font for rendering.</param>
		/// <param name="b">Brush to use when drawin the string.</param>
		/// <param name="rect">String will be fitted into this rectangle multiple times.</param>
		internal static void TestDraw(Graphics g, Font font, Brush b, Rectangle rect)
		{
			int centerX = rect.Left + rect.Width / 2;
			int centerY = rect.Top + rect.Height / 2;
			// Marks the rectangle's centre with a 6x6 square for checking Center alignment.
			g.FillRectangle(new SolidBrush(Color.Coral), new Rectangle(centerX - 3, centerY - 3, 6, 6));

			TestDraw(g, "-----------", font, b, rect, StringAlignment.Near, StringAlignment.Near);
			TestDraw(g, "-----------", font, b, rect, StringAlignment.Center, StringAlignment.Near);
			TestDraw(g, "-----------", font, b, rect, StringAlignment.Far, StringAlignment.Near);

			TestDraw(g, "-----------", font, b, rect, StringAlignment.Near, StringAlignment.Center);
			TestDraw(g, "-----------", font, b, rect, StringAlignment.Center, StringAlignment.Center);
			TestDraw(g, "-----------", font, b, rect, StringAlignment.Far, StringAlignment.Center);

			TestDraw(g, "-----------", font, b, rect, StringAlignment.Near, StringAlignment.Far);
			TestDraw(g, "-----------", font, b, rect, StringAlignment.Center, StringAlignment.Far);
			TestDraw(g, "-----------", font, b, rect, StringAlignment.Far, StringAlignment.Far);
		}
	#endregion	
	}
}

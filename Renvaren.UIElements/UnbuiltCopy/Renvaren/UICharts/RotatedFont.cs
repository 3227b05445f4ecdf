/*
 * Builds a copy of a GDI+ font whose glyphs are rotated by a given angle, then measures, places
 * and draws text with it. The constructor normalizes the angle and builds the rotated copy from a
 * LOGFONT: by reflection on Windows CE, or from a marshaled struct elsewhere. If that returns null
 * it falls back to an unrotated clone, and it precomputes cosine and sine. MeasureString and
 * Bounding use those values to size the axis-aligned box around the rotated text, and Bounding
 * also turns an alignment inside a rectangle into the point the text origin must be drawn at. Each
 * instance owns its font and StringFormat and must be disposed; the reflected CE types and a
 * load-failure flag are static and shared by all instances.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Renvaren.UICharts
{
    internal class RotatedFont : IDisposable
    {
        private StringFormat m_strFormat;
        private Font m_font;
        /// <summary>
        /// Cosine and sine of the angle actually applied, computed once so MeasureString and
        /// Bounding need no trigonometry per call.
        /// </summary>
        private double m_cos;
        private double m_sin;
        /// <summary>
        /// Applied angle in 0..359; stays 0 when creating the rotated font returned null.
        /// </summary>
        private int m_angleInDegrees;

        public RotatedFont(Graphics g, Font font, int angleInDegrees)
        {
            // (angle + 360) % 360 maps inputs from -360 upward into 0..359, e.g. -90 becomes 270
            // and 450 becomes 90; C# % keeps the sign, so inputs below -360 stay negative.
            angleInDegrees = (angleInDegrees + 360) % 360;//must be positive
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                m_font = CreateRotatedCopyCE(g, font, angleInDegrees);
            else
                m_font = CreateRotatedCopy(g, font, angleInDegrees);
            // A null result means the CE path failed; the font is then an unrotated clone and the
            // angle keeps its default 0, so measuring and alignment treat the text as horizontal.
            if (m_font != null)
                m_angleInDegrees = angleInDegrees;
            else
                m_font = font.Clone() as Font;

            // NoWrap and NoClip stop DrawString from wrapping or clipping text to the layout
            // rectangle from Bounding, which is sized for the rotated box, not the unrotated
            // string.
            m_strFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);

            //pre-calculations
            double alpha = (double)m_angleInDegrees / 180 * Math.PI;
            // Uses the stored angle, not the parameter, so after a fallback cos is 1 and sin is 0.
            m_cos = Math.Cos(alpha);
            m_sin = Math.Sin(alpha);
        }
        public void Dispose()
        {
            if (m_font != null) m_font.Dispose();
            if (m_strFormat != null) m_strFormat.Dispose();
        }
        public Font Font
        {
            get { return m_font; }
        }
        public int Angle
        {
            get { return m_angleInDegrees; }
        }
        public bool IsHorizontal
        {
            get
            {
                // True for 0..44, 135..224 and 315..359, i.e. when the text runs closer to
                // left-right than up-down.
                if (m_angleInDegrees < 45 || m_angleInDegrees >= 315)
                    return true;
                if (m_angleInDegrees >= 135 && m_angleInDegrees < 225)
                    return true;

                return false;
            }
        }
        /// <summary>
        /// Returns the width and height of the axis-aligned box enclosing the rotated string, built
        /// from the unrotated size measured with this font.
        /// </summary>
        public Size MeasureString(Graphics g, string txt)
        {
            SizeF szf = g.MeasureString(txt, m_font);
            double fOrigWidth = szf.Width;
            double fOrigHeight = szf.Height;

            // Adding 0.999 before the int cast rounds positive products up, so the box is not a
            // pixel short.
            int iCosH = (int)(fOrigHeight * m_cos + 0.999);
            int iCosW = (int)(fOrigWidth * m_cos + 0.999);
            int iSinH = (int)(fOrigHeight * m_sin + 0.999);
            int iSinW = (int)(fOrigWidth * m_sin + 0.999);

            // Each quadrant picks signs so every term is non-negative: a 100x20 string at 30° (cos
            // .866, sin .5) gives iCosH 18, iCosW 87, iSinH 10, iSinW 50, so the size is 10+87 by
            // 18+50 = 97x68.
            if (m_angleInDegrees <= 90)
                return new Size(iSinH + iCosW, iCosH + iSinW);
            else if (m_angleInDegrees <= 180)
                return new Size(iSinH - iCosW, -iCosH + iSinW);
            else if (m_angleInDegrees <= 270)
                return new Size(-iSinH - iCosW, -iCosH - iSinW);
            else
                return new Size(-iSinH + iCosW, iCosH - iSinW);
        }
        public void Draw(Graphics g, string str, Brush b, int cX, int cY)
        {
            g.DrawString(str, m_font, b, cX, cY, m_strFormat);
        }
        /// <summary>
        /// Returns a rectangle with MeasureString's size but located at the text origin to hand to
        /// DrawString so the rotated box lands aligned inside r; iLeft and iTop are the box's
        /// top-left corner relative to that origin.
        /// </summary>
        public Rectangle Bounding(Graphics g, string txt, Rectangle r, StringAlignment align, StringAlignment lineAlign)
        {
            SizeF szf = g.MeasureString(txt, m_font);
            double fOrigWidth = szf.Width;
            double fOrigHeight = szf.Height;

            int iLeft = 0, iTop = 0;
            int iWidth, iHeight, iX, iY;

            int iCosH = (int)(fOrigHeight * m_cos + 0.999);
            int iCosW = (int)(fOrigWidth * m_cos + 0.999);
            int iSinH = (int)(fOrigHeight * m_sin + 0.999);
            int iSinW = (int)(fOrigWidth * m_sin + 0.999);

            if (m_angleInDegrees <= 90)
            {
                // Rotation is counterclockwise, so from 0 to 90 degrees the text rises from its
                // origin by iSinW and the origin lies that far below the box top.
                iTop = -iSinW;
                iWidth = iCosW + iSinH;
                iHeight = iCosH + iSinW;
            }
            else if (m_angleInDegrees <= 180)
            {
                iLeft = iCosW;
                iTop = iCosH - iSinW;
                iWidth = iSinH - iCosW;
                iHeight = iSinW - iCosH;
            }
            else if (m_angleInDegrees <= 270)
            {
                iLeft = iCosW + iSinH;
                iTop = iCosH;
                iWidth = -iSinH - iCosW;
                iHeight = -iCosH - iSinW;
            }
            else
            {
                iLeft = iSinH;
                iWidth = iCosW - iSinH;
                iHeight = iCosH - iSinW;
            }

            // For the 30° example with r = (0,0,200,100) and Near/Near: iX = 0 - 0 = 0, iY = 0 -
            // (-50) = 50, giving (0,50,97,68).
            if (m_angleInDegrees < 45 || m_angleInDegrees >= 315)
            {
                // Center uses integer division of the spare width; a box wider than r gives a
                // negative margin and overhangs on both sides.
                if (align == StringAlignment.Near) iX = r.X - iLeft;
                else if (align == StringAlignment.Center) iX = r.X - iLeft + (r.Width - iWidth) / 2;
                else iX = r.Right - iLeft - iWidth;

                if (lineAlign == StringAlignment.Near) iY = r.Y - iTop;
                else if (lineAlign == StringAlignment.Center) iY = r.Y - iTop + (r.Height - iHeight) / 2;
                else iY = r.Bottom - iTop - iHeight;
            }
            else if (m_angleInDegrees < 135)
            {
                // Text running mostly vertically: align positions along Y and lineAlign along X.
                if (align == StringAlignment.Near) iY = r.Y - iTop;
                else if (align == StringAlignment.Center) iY = r.Y - iTop + (r.Height - iHeight) / 2;
                else iY = r.Bottom - iTop - iHeight;

                if (lineAlign == StringAlignment.Near) iX = r.X - iLeft;
                else if (lineAlign == StringAlignment.Center) iX = r.X - iLeft + (r.Width - iWidth) / 2;
                else iX = r.Right - iLeft - iWidth;
            }
            else if (m_angleInDegrees < 225)
            {
                // Near 180° the text reads right to left, so Far puts the box at the left or top
                // and Near at the right or bottom.
                if (align == StringAlignment.Far) iX = r.X - iLeft;
                else if (align == StringAlignment.Center) iX = r.X - iLeft + (r.Width - iWidth) / 2;
                else iX = r.Right - iLeft - iWidth;

                if (lineAlign == StringAlignment.Far) iY = r.Y - iTop;
                else if (lineAlign == StringAlignment.Center) iY = r.Y - iTop + (r.Height - iHeight) / 2;
                else iY = r.Bottom - iTop - iHeight;
            }
            else
            {
                // Same pairing as the 45..134 range: align along Y, lineAlign along X.
                if (align == StringAlignment.Near) iY = r.Y - iTop;
                else if (align == StringAlignment.Center) iY = r.Y - iTop + (r.Height - iHeight) / 2;
                else iY = r.Bottom - iTop - iHeight;

                if (lineAlign == StringAlignment.Near) iX = r.X - iLeft;
                else if (lineAlign == StringAlignment.Center) iX = r.X - iLeft + (r.Width - iWidth) / 2;
                else iX = r.Right - iLeft - iWidth;
            }

            return new Rectangle(iX, iY, iWidth, iHeight);
        }

        public void Draw(Graphics g, string txt, Brush b, Rectangle r, StringAlignment align, StringAlignment lineAlign)
        {
            // The rectangle from Bounding sets where DrawString starts the text; the format flags
            // keep its size from cutting the text.
            g.DrawString(txt, m_font, b, Bounding(g, txt, r, align, lineAlign), m_strFormat);
        }
        public void Draw(Graphics g, string txt, Brush b, Rectangle r)
        {
            // Near/Near places the rotated box in r's top-left corner.
            g.DrawString(txt, m_font, b, Bounding(g, txt, r, StringAlignment.Near, StringAlignment.Near), m_strFormat);
        }

        /// <summary>
        /// LOGFONT weights written for plain and bold styles.
        /// </summary>
        private const int FW_NORMAL = 400;
        private const int FW_BOLD = 700;

        private Font CreateRotatedCopy(Graphics g, Font font, int angleInDegrees)
        {
            // Angle 0 needs no LOGFONT, so a plain clone is returned.
            if (angleInDegrees == 0) return font.Clone() as Font;

            // Escapement and orientation are given in tenths of a degree, so 30 becomes 300.
            int angleInDegreesTimes10 = ((angleInDegrees % 360) * 10);
            FontStyle fontStyle = font.Style;
            // A negative lfHeight asks GDI for a character height; with Size 10 and DpiY 96 it is
            // -(int)(10 * 96 / 70) = -13.
            LOGFONT logFont = new LOGFONT()
            {
                lfHeight = -(int)(font.Size * g.DpiY / curDPI),
                lfEscapement = angleInDegreesTimes10,
                lfOrientation = angleInDegreesTimes10,
                lfFaceName = font.Name,
                lfCharSet = 1,
                lfOutPrecision = 0,
                lfClipPrecision = 0,
                lfQuality = 5,
                lfPitchAndFamily = 0,
                lfItalic = (fontStyle & FontStyle.Italic) == 0 ? (byte)0 : (byte)1,
                lfStrikeOut = (fontStyle & FontStyle.Strikeout) == 0 ? (byte)0 : (byte)1,
                lfUnderline = (fontStyle & FontStyle.Underline) == 0 ? (byte)0 : (byte)1,
                lfWeight = (fontStyle & FontStyle.Bold) == 0 ? FW_NORMAL : FW_BOLD
            };
            return Font.FromLogFont(logFont);
        }

        /// <summary>
        /// Reflected CE LogFont type and enum values, loaded on the first CE call and reused by
        /// every later instance.
        /// </summary>
        public static Type m_logFontType = null;
        static object LogFontClipPrecision_Default = null;
        static object LogFontQuality_ClearType = null;
        static object LogFontPitchAndFamily_Default = null;
        static object LogFontCharSet_Default = null;
        static object LogFontPrecision_Default = null;
        static object LogFontWeight_Bold = null;
        /// <summary>
        /// Set once loading the CE assembly fails, so later calls skip the attempt.
        /// </summary>
        static bool m_bLoadFailed = false;

        /// <summary>
        /// Divisor turning font.Size and the graphics DpiY into a LOGFONT height, shared by both
        /// creation paths.
        /// </summary>
        private static float curDPI = 70;
        /// <summary>
        /// Each value indexes the array from GetFields on the reflected LogFont, so the order here
        /// must match that array's field order.
        /// </summary>
        private enum LogFontIdx
        {
            Height, Width, Escapement, Orientation, Weight,
            Italic, Underline, StrikeOut, CharSet, OutPrecision,
            ClipPrecision, Quality, PitchAndFamily, FaceName
        }
        private Font CreateRotatedCopyCE(Graphics g, Font font, int angleInDegrees)
        {
            if (angleInDegrees == 0)
                return font.Clone() as Font;// make a deep copy of the font
            angleInDegrees = ((angleInDegrees % 360) * 10);
            int iCurHeight;
            FontStyle fontStyle = font.Style;
            // Only the first call, or a call before any load has succeeded, pays for the
            // reflection below.
            if (m_logFontType == null)
            {
                if (m_bLoadFailed) return font.Clone() as Font;
                try
                {
                    // The assembly version is built from the running runtime's major and minor
                    // version.
                    System.Reflection.Assembly asm = System.Reflection.Assembly.Load(
                        string.Format("Microsoft.WindowsCE.Forms, Version={0}.{1}.0.0, Culture=neutral, PublicKeyToken=969DB8053D3322AC", System.Environment.Version.Major, System.Environment.Version.Minor));
                    m_logFontType = asm.GetType("Microsoft.WindowsCE.Forms.LogFont");
                    LogFontPrecision_Default = Enum.Parse(asm.GetType("Microsoft.WindowsCE.Forms.LogFontPrecision"), "Default", true);
                    LogFontCharSet_Default = Enum.Parse(asm.GetType("Microsoft.WindowsCE.Forms.LogFontCharSet"), "Default", true);
                    LogFontClipPrecision_Default = Enum.Parse(asm.GetType("Microsoft.WindowsCE.Forms.LogFontClipPrecision"), "Default", true);
                    LogFontQuality_ClearType = Enum.Parse(asm.GetType("Microsoft.WindowsCE.Forms.LogFontQuality"), "ClearType", true);
                    LogFontCharSet_Default = Enum.Parse(asm.GetType("Microsoft.WindowsCE.Forms.LogFontCharSet"), "Default", true);
                    LogFontWeight_Bold = Enum.Parse(asm.GetType("Microsoft.WindowsCE.Forms.LogFontWeight"), "Bold", true);
                    // A missing LogFont class yields an unrotated clone; missing enum types make
                    // Enum.Parse throw and land in the catch.
                    if (m_logFontType == null)
                        return font.Clone() as Font;
                }
                catch (Exception)
                {
                    // Returning null makes the constructor fall back to a clone with angle 0.
                    m_bLoadFailed = true;
                    return null;
                }
            }
            try
            {
                // A fresh LogFont per call; style fields are written only when the style has that
                // flag, otherwise they keep the type's defaults.
                Object logFont = Activator.CreateInstance(m_logFontType);
                iCurHeight = -(int)(font.Size * g.DpiY / curDPI);
                System.Reflection.FieldInfo[] flds = m_logFontType.GetFields();
                flds[(int)LogFontIdx.Height].SetValue(logFont, iCurHeight);
                flds[(int)LogFontIdx.Escapement].SetValue(logFont, angleInDegrees);
                flds[(int)LogFontIdx.Orientation].SetValue(logFont, angleInDegrees);
                flds[(int)LogFontIdx.FaceName].SetValue(logFont, font.Name);
                flds[(int)LogFontIdx.OutPrecision].SetValue(logFont, LogFontPrecision_Default);
                flds[(int)LogFontIdx.ClipPrecision].SetValue(logFont, LogFontClipPrecision_Default);
                flds[(int)LogFontIdx.Quality].SetValue(logFont, LogFontQuality_ClearType);
                flds[(int)LogFontIdx.PitchAndFamily].SetValue(logFont, LogFontPitchAndFamily_Default);
                flds[(int)LogFontIdx.CharSet].SetValue(logFont, LogFontCharSet_Default);
                if ((fontStyle & FontStyle.Bold) == FontStyle.Bold)
                    flds[(int)LogFontIdx.Weight].SetValue(logFont, LogFontWeight_Bold);
                if ((fontStyle & FontStyle.Italic) == FontStyle.Italic)
                    flds[(int)LogFontIdx.Italic].SetValue(logFont, (byte)1);
                if ((fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
                    flds[(int)LogFontIdx.StrikeOut].SetValue(logFont, (byte)1);
                if ((fontStyle & FontStyle.Underline) == FontStyle.Underline)
                    flds[(int)LogFontIdx.Underline].SetValue(logFont, (byte)1);
                return Font.FromLogFont(logFont);
            }
            catch (Exception)
            {
            }
            // Failures while filling fields return null without setting m_bLoadFailed, so later
            // instances try again.
            return null;
        }

        /// <summary>
        /// Draws txt at 0, 45, ..., 315 degrees with the same alignment, disposing each rotated
        /// font right after use.
        /// </summary>
        internal static void TestDraw(Graphics g, string txt, Font font, Brush b, Rectangle rect, StringAlignment a, StringAlignment line)
        {
            for (int i = 0; i < 360; i += 45)
            {
                using (RotatedFont rf = new RotatedFont(g, font, i))
                {
                    rf.Draw(g, txt, b, rect, a, line);
                }
            }
        }
        internal static void TestDraw(Graphics g, Font font, Brush b, Rectangle rect)
        {
            // A 6x6 marker at the rectangle's centre gives a reference point for the drawn
            // results.
            int iX = rect.Left + rect.Width / 2, iY = rect.Top + rect.Height / 2;
            g.FillRectangle(new SolidBrush(Color.Coral), new Rectangle(iX - 3, iY - 3, 6, 6));
            // Covers all nine combinations of align and lineAlign, each at eight angles.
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

        /// <summary>
        /// Mirrors the Win32 LOGFONT in sequential layout so Font.FromLogFont can marshal it;
        /// lfFaceName goes out as a fixed 32-character buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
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
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lfFaceName;
        }
    }
}

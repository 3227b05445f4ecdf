/*
 * Paints a scroll-bar thumb with an optional grip of lines or dots. It also carries selection,
 * text and element event arguments, converts property values to and from strings, and wraps a
 * window device context as a Graphics for drawing onto an element. UIScrollThumb recomputes the
 * grip area on every paint from its parent scroller's orientation. It draws lines with a cached
 * brush and dots with a static bitmap that it shares with DrawPixel. Several TypeConverterEx
 * formatters write text that their matching parser reads back, such as colors as hex ARGB and
 * fonts as "name,size,style". UIGraphics takes a DC in its constructor and holds it until it is
 * disposed.
 */
#pragma warning disable 0169
#pragma warning disable 1591

namespace Renvaren.UIElements
{
    public class UIScrollThumb : UIButton
	{
        /// <summary>
        /// Grip style passed to the constructor; GripStyle counts as unchanged, and is left out of
        /// serialization, while it equals this value.
        /// </summary>
        internal ScrollBarThumbGripStyle DefaultGripStyle;

		/// <summary>
		/// Parameterless construction gives a thumb with no grip, so OnPaint draws only the base
		/// button until GripStyle is set.
		/// </summary>
		public UIScrollThumb() : 
			this(ScrollBarThumbGripStyle.None)
		{
		}

        private ScrollBarThumbGripStyle _gripStyle;
        private int _gripLines = 3;
        /// <summary>
        /// Static bitmap shared by every thumb and by DrawPixel; DrawDotsGrip stamps it once per
        /// dot, and _fakePixelColor records the color it currently holds so it is refilled only
        /// when that differs.
        /// </summary>
        internal static System.Drawing.Bitmap _fakePixel = null;
        internal static System.Drawing.Color _fakePixelColor = System.Drawing.Color.Transparent;
        /// <summary>
        /// Created lazily in DrawLineGrip from _gripColor and disposed by the GripColor setter, so
        /// a color change yields a new brush on the next paint.
        /// </summary>
        private System.Drawing.SolidBrush _gripBrush;        
        /// <summary>
        /// Gap between grip lines and between dots; like the line thickness below it is scaled by
        /// DPIScaleX once, when the thumb is constructed.
        /// </summary>
        private int _gripSpacing = Constants.DPIScaleX(2);
        private int _gripLineThickness = Constants.DPIScaleX(1);
        private System.Drawing.Color _gripColor = System.Drawing.Color.Black;		

		public UIScrollThumb(ScrollBarThumbGripStyle gripStyle) 
		{
            DefaultGripStyle = gripStyle;
			_gripStyle = DefaultGripStyle;
		}
	
		[System.Xml.Serialization.XmlAttribute]
		public ScrollBarThumbGripStyle GripStyle 
		{ 
            get
			{
				return this._gripStyle;
			} 
            set
			{
                // Invalidate runs only on a real change, so assigning the same value causes no
                // repaint.
                if (this._gripStyle != value)
				{
                    this._gripStyle = value;
                    this.Invalidate();
				}
			} 
		}

        /// <summary>
        /// Follows the ShouldSerialize naming pattern that component-model and XML serializers look
        /// for: GripStyle is written only when it differs from the constructor's style.
        /// </summary>
        protected bool ShouldSerializeGripStyle()
        {
            return this._gripStyle != DefaultGripStyle;
        }

		/// <summary>
		/// ToColor parses the default text "FF000000" as hex without a '#', giving 0xFF000000,
		/// opaque black, the same as the field's initial value.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.DefaultValue("FF000000")]
        public System.Drawing.Color GripColor
		{ 
            get
			{
                return this._gripColor;
			} 
            set
			{
                if (this._gripColor != value)
				{
                    this._gripColor = value;
                    // The cached brush still holds the old color, so it is dropped here;
                    // DrawLineGrip builds a new one from _gripColor when it next paints.
                    if (this._gripBrush != null)
					{
                        this._gripBrush.Dispose();
                        this._gripBrush = null;
					}
                    this.Invalidate();
				}
			} 
		}

		[System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.DefaultValue(3)]
        public int GripLines
		{ 
            get
			{
                return this._gripLines;
			} 
            set
			{
                // Negative counts are clamped to zero, and zero lines makes OnPaint skip the grip
                // entirely.
                if (value < 0)
				{
                    value = 0;
				}
                if (this._gripLines != value)
				{
                    this._gripLines = value;
                    this.Invalidate();
				}
			} 
		}

        protected override void OnPaint(UIPaintEventArgs e, System.Drawing.Rectangle rect)
        {
            base.OnPaint(e, rect);
            // Nothing is drawn for style None, for no lines, or for a fully transparent color; the
            // alpha check also means DrawDotsGrip never receives a color equal to Transparent.
            if (this._gripStyle != ScrollBarThumbGripStyle.None && this._gripLines > 0 && this._gripColor.A > 0)
			{
                System.Drawing.Rectangle rc = rect;
                UIBaseScroller p = this.m_parent as UIBaseScroller;
                // Outside a UIBaseScroller the thumb assumes a vertical bar, with lines stacked
                // top to bottom.
                System.Windows.Forms.Orientation orient = (p == null) ? System.Windows.Forms.Orientation.Vertical : p.Orientation;
                int _pad = Constants.DPIScaleX(3);
				
                // Length of the grip measured across its lines: with 3 lines, thickness 1 and
                // spacing 2 it is 3*1 + 2*2 = 7.
                int gripSize = this._gripLines * this._gripLineThickness + (this._gripLines - 1) * this._gripSpacing;
                rc.Inflate(-_pad, -_pad);
                if (orient == System.Windows.Forms.Orientation.Vertical)
				{
                    // Centres the grip in the padded area. For a thumb 20 pixels high with padding
                    // 3, the inset height is 14, so the grip starts 3 + (14 - 7) / 2 = 6 pixels
                    // down and is 7 high. If the centred start falls above the thumb's top, it is
                    // pinned there and the inset height is kept instead.
                    rc.Y = rc.Y + (rc.Height - gripSize) / 2;
                    if (rc.Y < rect.Y)
					{
                        rc.Y = rect.Y;
					}
					else
					{ 
						rc.Height = gripSize; 
					}
				}
				else
				{
                    // Same centring along X for a horizontal bar, where the grip lines stand
                    // upright side by side.
                    rc.X = rc.X + (rc.Width - gripSize) / 2;
                    if (rc.X < rect.X)
					{
                        rc.X = rect.X;
					}
					else 
					{
						rc.Width = gripSize; 
					}
				}
                // Insetting takes twice the padding off each side length, so a thumb whose inset
                // width or height comes to zero or less gets no grip.
                if (rc.Width > 0 && rc.Height > 0) 
				{
                    // Any style other than None and Lines is drawn as dots.
                    if (this._gripStyle == ScrollBarThumbGripStyle.Lines)
					{
                        this.DrawLineGrip(e.Graphics, rc, orient);
					}
					else
					{
                        this.DrawDotsGrip(e.Graphics, rc, orient);
					}
				}
			}
		}

		/// <summary>
		/// Draws each line as a filled bar one thickness deep, spanning the full width for vertical
		/// or the full height for horizontal, and steps by thickness plus spacing.
		/// </summary>
		private void DrawLineGrip(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, System.Windows.Forms.Orientation _orientation) 
		{
			int i;
            if (this._gripBrush == null)
			{
                this._gripBrush = new System.Drawing.SolidBrush(this._gripColor);
			}
			if (_orientation == System.Windows.Forms.Orientation.Vertical)
			{
                int maxY = rect.Bottom;
                rect.Height = this._gripLineThickness;
                for (i = 0; i < this._gripLines; i++)
				{
                    gr.FillRectangle(this._gripBrush, rect);
                    rect.Y += this._gripLineThickness + this._gripSpacing;
                    // Stops once the next bar would pass the end of the area; in a 7-pixel area
                    // bars sit at 0, 3 and 6, which is also where the count of _gripLines ends the
                    // loop.
                    if (rect.Y + this._gripLineThickness > maxY)
					{
                        break;
					}
				}
			}
			else
			{
                int maxX = rect.Right;
                rect.Width = this._gripLineThickness;
                for (i = 0; i < this._gripLines; i++)
				{
                    gr.FillRectangle(this._gripBrush, rect);
                    rect.X += this._gripLineThickness + this._gripSpacing;
                    if (rect.X + this._gripLineThickness > maxX)
					{
                        break;
					}
				}
			}
		}

		/// <summary>
		/// Turns each grip line into a row (vertical) or column (horizontal) of square dots, each
		/// one thickness wide, drawn by stamping the shared bitmap.
		/// </summary>
		private void DrawDotsGrip(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, System.Windows.Forms.Orientation _orientation) 
		{
            int shift = this._gripLineThickness + this._gripSpacing;
			// A step of zero or less would stack every dot on the first and divide by zero in the
			// dot count, so drawing ends here.
			if (shift <= 0)
			{
				return;
			}
            // The bitmap is shared by all thumbs and is sized to the line thickness; it is
            // recreated when its size differs. It is recolored only when the shared color differs
            // from this grip's color.
            if (_fakePixel == null || _fakePixel.Width != this._gripLineThickness || _fakePixel.Height != this._gripLineThickness)
			{
                if (_fakePixel != null)
                    _fakePixel.Dispose();
                _fakePixel = new System.Drawing.Bitmap(this._gripLineThickness, this._gripLineThickness);
                // Marking the new bitmap Transparent forces the fill below, because the grip color
                // always has alpha above zero by the time this runs.
                _fakePixelColor = System.Drawing.Color.Transparent;
			}
			int i, j;
            // Another thumb or DrawPixel may have changed the shared pixels, so the recorded color
            // decides whether the bitmap is refilled.
            if (UIScrollThumb._fakePixelColor != this._gripColor)
			{ 
                _fakePixelColor = this._gripColor;
                for (i = 0; i < this._gripLineThickness; i++)
				{
                    for (j = 0; j < this._gripLineThickness; j++)
					{
                        _fakePixel.SetPixel(i, j, _fakePixelColor);
					}
				}
			}			
			if (_orientation == System.Windows.Forms.Orientation.Vertical)
			{
                int maxY = rect.Bottom;
                int currX = rect.X;
                // Dots that fit across the width, where each dot takes thickness plus spacing
                // except the last: width 15 with thickness 1 and spacing 2 gives (15 + 2) / 3 = 5
                // dots.
                int nDots = (rect.Width + this._gripSpacing) / shift;
                rect.Height = this._gripLineThickness;
                // Centres the row: those 5 dots span 5*1 + 4*2 = 13 pixels, leaving (15 - 13) / 2
                // = 1 pixel on the left.
                currX += (rect.Width - (nDots * this._gripLineThickness + (nDots - 1) * this._gripSpacing)) / 2;
                for (i = 0; i < this._gripLines; i++)
				{
                    int currY = rect.Y;
                    for (j = 0; j < nDots; j++)
					{
                        gr.DrawImage(_fakePixel, currX + j * shift, currY);
					}
					// Moves to the next row; currY is read again from rect.Y at the top of each
					// pass.
					rect.Y += shift; 
					if (rect.Y + this._gripLineThickness > maxY)
					{
						break;
					}
				}
			}
			else
			{
                int maxX = rect.Right;
                int currY = rect.Y;
                // Same count as in the vertical case, taken along the height because the columns
                // of dots run downward.
                int nDots = (rect.Height + this._gripSpacing) / shift;
                rect.Width = this._gripLineThickness;
                currY += (rect.Height - (nDots * this._gripLineThickness + (nDots - 1) * this._gripSpacing)) / 2;
                for (i = 0; i < this._gripLines; i++)
				{
                    int currX = rect.X;
                    for (j = 0; j < nDots; j++)
					{
                        gr.DrawImage(_fakePixel, currX, currY + j * shift);
					}
                    // Next column; the check below stops before a column would cross the right
                    // edge.
                    rect.X += shift;
                    if (rect.X + this._gripLineThickness > maxX)
					{
                        break;
					}
				}
			}
		}

        /// <summary>
        /// Draws one pixel as an image. This reuses the shared bitmap, overwrites its top-left
        /// pixel and resets _fakePixelColor so the dots are recoloured on their next paint.
        /// </summary>
        internal static void DrawPixel(System.Drawing.Graphics gr, System.Drawing.Color c, int x, int y)
		{
            if (_fakePixel == null)
			{
                // A 1x1 bitmap is enough when no grip has created a larger one.
                _fakePixel = new System.Drawing.Bitmap(1, 1);
			}
            _fakePixel.SetPixel(0, 0, c);
            _fakePixelColor = System.Drawing.Color.Transparent;
			// The source rectangle limits the draw to the top-left pixel, even when the shared
			// bitmap is larger than 1x1.
			gr.DrawImage(_fakePixel, x, y, new System.Drawing.Rectangle(0, 0, 1, 1), System.Drawing.GraphicsUnit.Pixel);
		}
	}
}

namespace Renvaren.UIElements
{
    /// <summary>
    /// Carries the current and proposed option for a selection change; as a CancelEventArgs it lets
    /// a handler set Cancel.
    /// </summary>
    public class UIOptionViewSelectionEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// Internal, unlike m_newItem, so code in this assembly can read or replace the old item
        /// directly.
        /// </summary>
        internal OptionLabel m_oldItem = null;
        private OptionLabel m_newItem = null;

        public UIOptionViewSelectionEventArgs(OptionLabel oldItem, OptionLabel newItem)
		{
            m_oldItem = oldItem;
            m_newItem = newItem;
		}

		/// <summary>
		/// Returns the item selected before the change, not the incoming one, which NewSelection
		/// gives.
		/// </summary>
		public OptionLabel SelectedItem
		{
			get
			{
                return this.m_oldItem;
			}
		}

		public OptionLabel NewSelection
		{
			get
			{
                return this.m_newItem;
			}
		}
	}
}

namespace Renvaren.UIElements
{
	using System;

    public class UITextEventArgs : System.EventArgs
	{
		private TextProperty m_property;

		public UITextEventArgs(TextProperty type) 
		{
			m_property = type;
		}

        /// <summary>
        /// Shared instance for a change that covers every text property, so callers can pass it
        /// instead of allocating a new one each time.
        /// </summary>
        public static readonly UITextEventArgs All = new UITextEventArgs(TextProperty.All);

        public TextProperty Property
        {
            get
            {
                return m_property;
            }
        }
	}
}

namespace Renvaren.UIElements
{
	using System;

	/// <summary>
	/// Wraps the element an event concerns; UIElementIndexEventArgs extends it with a position.
	/// </summary>
	public class UIElementEventArgs
	{
		private UIElement m_element;

		public UIElementEventArgs(UIElement element) 
		{
			m_element = element;
		}

		public UIElement Element
		{
			get
			{
				return m_element;
			}
		}
	}
}

namespace Renvaren.UIElements
{
	using System;

	public class UIElementIndexEventArgs : UIElementEventArgs
	{
		private int m_index;

		public UIElementIndexEventArgs(UIElement element, int index) : base(element)
		{
			m_index = index;
		}

		public int Index
		{
			get
			{
				return m_index;
			}
		}
	}
}

namespace System.ComponentModel
{
	#region TypeConverterEx
    using System.Drawing;
    using System.Reflection;
    using Renvaren.UIElements;

    /// <summary>
    /// Static string conversions for property values. Most parsers take a string and return object,
    /// so they fit StringToObjectDelegate, and the formatters take object and return a string, so
    /// they fit ObjectToStringDelegate.
    /// </summary>
    internal class TypeConverterEx 
    {
        internal delegate string ObjectToStringDelegate(object obj);
        internal delegate object StringToObjectDelegate(string str);

        /// <summary>
        /// Bundles a type and a name with their parse and format delegates; its ToString field
        /// hides object.ToString within this class.
        /// </summary>
        internal class ConverterItem 
        {
            public StringToObjectDelegate ToObject;
            public ObjectToStringDelegate ToString;
            public string Name;
            public Type Type;

            public ConverterItem(Type type, string name, StringToObjectDelegate toObject, ObjectToStringDelegate toString) 
            {
                Type = type;
                Name = name;
                ToObject = toObject;
                ToString = toString;
            }
        }

        /// <summary>
        /// Tries, in order, the literal "Transparent", a named Color property such as "Red", a
        /// SystemColors property such as "Control", "Empty", and then hex with or without '#'.
        /// "#FF000000" and "FF000000" both parse to opaque black, while a six-digit value such as
        /// "FF0000" leaves alpha 0 and comes out fully transparent.
        /// </summary>
        public static object ToColor(string sColor) 
        {
            if (sColor == "Transparent")
                return Color.Transparent;
            PropertyInfo pi = typeof(Color).GetProperty(sColor);
            if (pi != null) 
            {
                return (Color)pi.GetValue(null, null);
            }
            pi = typeof(SystemColors).GetProperty(sColor);
            if (pi != null) 
            {
                return (Color)pi.GetValue(null, null);
            }
            if (sColor[0] != '#') 
            {
                if (sColor == "Empty")
                    return Color.Empty;
                // HexNumber parsing into int accepts all eight digits, so the top byte becomes
                // alpha even when it is above 7F.
                return Color.FromArgb(int.Parse(sColor, System.Globalization.NumberStyles.HexNumber));
            }
            return Color.FromArgb(int.Parse(sColor.Substring(1), System.Globalization.NumberStyles.HexNumber));
        }

        /// <summary>
        /// ColorToString uses the number it reads from a Color as a position in this array, so the
        /// order of names is what maps numbers to names.
        /// </summary>
        static readonly string[] SystemColorNames = {
            "ScrollBar", "Desktop", "ActiveCaption", "InactiveCaption", "Menu", 
            "Window", "WindowFrame", "MenuText", "WindowText", "ActiveCaptionText",
            "ActiveBorder", "InactiveBorder", "AppWorkspace", "Highlight", "HighlightText",
            "Control", "ControlDark", "GrayText", "ControlText", "InactiveCaptionText",
            "ControlLightLight", "ControlDarkDark", "ControlLight", "InfoText", "Info", "", "HotTrack" };

        /// <summary>
        /// Any color with alpha 0 is written as "Transparent", whatever its RGB. System colors are
        /// named by reading private fields through reflection. If that throws, or the color is not
        /// a system color, the ARGB value is written as '#' plus hex, so opaque black becomes
        /// "#FF000000", which ToColor reads back.
        /// </summary>
        public static string ColorToString(object obj) 
        {
            Color c = (Color)obj;
            if (c.A == 0)
                return "Transparent";
            if (c.IsSystemColor) 
            {
                try 
                {
                    FieldInfo fi = c.GetType().GetField("m_clr", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    object cv = fi.GetValue(c);
                    fi = cv.GetType().GetField("m_nVal", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    int nSystemVal = (int)fi.GetValue(cv);
                    return SystemColorNames[nSystemVal];
                }
                catch 
                {
                }
            }
            return string.Format("#{0:X}", c.ToArgb());
		}

        /// <summary>
        /// Parses "name,size,style". For "Tahoma, 9pt, style=Bold,Italic" the first comma ends the
        /// name, the second ends the size, and everything after it is style text. The size is read
        /// up to its first letter, so "9pt" gives 9, and invariant culture makes the decimal mark a
        /// dot. Without a size field the size is 8, and without a style field the font is Regular.
        /// </summary>
        public static Font ToFont(string sFont) 
		{
			sFont = sFont.Trim();
            int nLen = sFont.Length;
            int nChar = sFont.IndexOf(',');
			if (nChar < 0)
                nChar = nLen;
            // Gives -1 when the first comma is missing or is the last character; it then becomes
            // nLen, meaning there is no style text.
            int nCore = (nChar >= nLen - 1) ? -1 : sFont.IndexOf(',', nChar + 1);
			if (nCore < 0)
                nCore = nLen;

            string sName = sFont.Substring(0, nChar);
            string sSize = nChar < nLen ? sFont.Substring(nChar + 1, nCore - (nChar + 1)).Trim() : "8";
            string sStyle = nCore < nLen ? sFont.Substring(nCore + 1, nLen - (nCore + 1)).Trim() : "";

            int nSizeLength = sSize.Length;
			int i;
            for (i = 0; i < nSizeLength; ++i)
			{
                if (char.IsLetter(sSize[i])) 
				{
					break;
				}
            }

            System.Single fSize = Convert.ToSingle(sSize.Substring(0, i).Trim(), System.Globalization.NumberFormatInfo.InvariantInfo);

			FontStyle fs = FontStyle.Regular;
            if (sStyle.Length > 0) 
			{
                // A "style=" prefix is cut off; if "style" has no '=' after it, IndexOf gives -1
                // and the style text is ignored.
                if (sStyle.StartsWith("style"))
				{
                    if ((i = sStyle.IndexOf('=', 5)) > 0) 
					{
                        sStyle = sStyle.Substring(i + 1);
					}
				}
				else
				{
					i = 0;
				}
                if (i >= 0) {
                    // Each comma-separated name is ORed in, so FontToString's "Bold, Italic" reads
                    // back as Bold | Italic because EnumFromString trims the spaces.
                    string[] files = sStyle.Split(',');
					foreach (string file in files) 
					{
						fs = fs | (FontStyle)EnumFromString(typeof(FontStyle), file);
					}
                }
            }
            return new Font(sName, fSize, fs);
		}

        public static object ToPen(string sPen) 
		{
			// Always returns null; the text is not read.
			return null;
		}

        /// <summary>
        /// Tries the current culture and then the invariant one; if both fail, the input string
        /// itself is returned, so callers may get a string rather than a DateTime.
        /// </summary>
        public static object ToDateTime(string value) 
        {
            try 
            {
                return Convert.ChangeType(value, typeof(DateTime), System.Globalization.CultureInfo.CurrentCulture);
            }
            catch 
            {
                try 
                {
                    return Convert.ChangeType(value, typeof(DateTime), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch 
                {
                    return value;
                }
            }
        }

        /// <summary>
        /// Falls back from invariant to current culture and then to a constructor of the property
        /// type that takes one string, public or not; with no such constructor the result is null.
        /// </summary>
        public static object ToUnknownType(PropertyDescriptor pi, string value)
        {
            Type t = pi.PropertyType;
            try
            {
                return Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                try
                {
                    return Convert.ChangeType(value, t, System.Globalization.CultureInfo.CurrentCulture);
                }
                catch
                {
                    ConstructorInfo c = pi.PropertyType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string) }, null);
                    if (c == null)
                        return null;
                    string[] arg = { value };
                    return c.Invoke(arg);
                }
            }
        }

        public static object ToThickness(string str)
        {
            return new Thickness(str);
        }

        /// <summary>
        /// Expects at least four comma-separated integers, x,y,width,height, in the form
        /// RectangleToString writes them; parts past the fourth are ignored.
        /// </summary>
        public static object ToRectangle(string sRect) 
        {
            string[] args = sRect.Split(',');
            return new Rectangle(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]));
        }

        public static object ToSize(string sRect) 
        {
            string[] args = sRect.Split(',');
            return new Size(int.Parse(args[0]), int.Parse(args[1]));
        }

        public static object ToPoint(string sRect) 
        {
            string[] args = sRect.Split(',');
            return new Point(int.Parse(args[0]), int.Parse(args[1]));
        }

        /// <summary>
        /// Decodes base64 image bytes and builds a Bitmap from them through a memory stream.
        /// </summary>
        public static object ToImage(string value) 
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(Convert.FromBase64String(value));
            return new Bitmap(ms);
        }

        /// <summary>
        /// An empty value still splits into one empty entry. String arrays get one empty string,
        /// and numeric arrays come back empty.
        /// </summary>
        public static System.Collections.IEnumerable ToArray(Type type, string value) 
        {
            string[] values = value.Split(',');
            int n = value.Length == 0 ? 0 : values.Length;
            if (type == typeof(string[])) 
            {
                return values;
            }
            if (type == typeof(double[])) 
            {
                double[] data = new double[n];
                for (int i = 0; i < n; ++i) 
                {
                    // Doubles are read in invariant culture, the culture SerializeArray writes
                    // them in.
                    data[i] = Convert.ToDouble(values[i], System.Globalization.CultureInfo.InvariantCulture);
                }
                return data;
            }
            if (type == typeof(int[])) 
            {
                int[] data = new int[n];
                for (int i = 0; i < n; ++i) 
                {
                    data[i] = Convert.ToInt32(values[i]);
                }
                return data;
            }
            if (type == typeof(uint[])) 
            {
                uint[] data = new uint[n];
                for (int i = 0; i < n; ++i) 
                {
                    data[i] = Convert.ToUInt32(values[i]);
                }
                return data;
            }
            // Array types other than string, double, int and uint give null.
            return null;
        }

        public static object ToStringArray(string value) 
        {
            return value.Split(',');
        }

        public static object ToDoubleArray(string value) 
        {
            string[] values = value.Split(',');
            // Same empty-input rule as ToArray: an empty string gives a zero-length array rather
            // than a failed parse of one empty element.
            int n = value.Length == 0 ? 0 : values.Length;

            double[] data = new double[n];
            for (int i = 0; i < n; ++i) 
            {
                data[i] = Convert.ToDouble(values[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return data;
        }

        public static object ToInt32Array(string value) 
        {
            string[] values = value.Split(',');
            int n = value.Length == 0 ? 0 : values.Length;

            int[] data = new int[n];
            for (int i = 0; i < n; ++i) 
            {
                data[i] = Convert.ToInt32(values[i]);
            }
            return data;
        }

        public static object ToUInt32Array(string value) 
        {
            string[] values = value.Split(',');
            int n = value.Length == 0 ? 0 : values.Length;

            uint[] data = new uint[n];
            for (int i = 0; i < n; ++i) 
            {
                data[i] = Convert.ToUInt32(values[i]);
            }
            return data;
        }

        /// <summary>
        /// Looks up the enum member by its exact, case-sensitive field name after trimming; an
        /// unknown name leaves info null and the next line throws.
        /// </summary>
        public static Enum EnumFromString(Type enumType, string sValue)
        {
			sValue = sValue.Trim();
            FieldInfo info = enumType.GetField(sValue);
            return (Enum)info.GetValue(null);
        }

        public static string FontToString(object value) 
        {
            Font fnt = value as Font;
            // Invariant formatting keeps the size's decimal mark a dot for ToFont, and the style
            // prints as flags such as "Bold, Italic".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", fnt.Name, fnt.Size, fnt.Style); 
        }

        public static string DateTimeToString(object obj) 
        {
            DateTime dt = (DateTime)obj;
            // Formats in the current culture, which is the first culture ToDateTime tries.
            return dt.ToString();
        }

        public static string ThicknessToString(object obj) 
        {
            Thickness t = (Thickness)obj;
            return t.ToShortString();
        }

        public static string RectangleToString(object obj) 
        {
            Rectangle rc = (Rectangle)obj;
            return string.Format("{0},{1},{2},{3}", rc.X, rc.Y, rc.Width, rc.Height);
        }

        public static string PointToString(object obj) 
        {
            Point p = (Point)obj;
            return string.Format("{0},{1}", p.X, p.Y);
        }

        public static string SizeToString(object obj) 
        {
            Size s = (Size)obj;
            return string.Format("{0},{1}", s.Width, s.Height);
        }

        public static string StringArrayToString(object value) 
        {
            string[] a = (string[])value;
            return string.Join(",", a);
        }

        /// <summary>
        /// Joins elements with commas and no trailing comma, formatting each in invariant culture:
        /// {1.5, 2} gives "1.5,2", and an empty array gives "".
        /// </summary>
        public static class SerializeArray<T> 
        {
            public static string ToString(object obj) 
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                T[] value = (T[])obj;
                int n = value.Length;
                if (n > 0) 
                {
                    int i;
                    for (i = 0; i < n - 1; ++i) 
                    {
                        sb.Append(Convert.ToString(value[i], System.Globalization.CultureInfo.InvariantCulture));
                        sb.Append(',');
                    }
                    sb.Append(Convert.ToString(value[i], System.Globalization.CultureInfo.InvariantCulture));
                    return sb.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// Chooses the writer from the array's runtime type; any other type, and null, returns
        /// null.
        /// </summary>
        public static string ArrayToString(object value) 
        {
            if (value is string[]) 
            {
                return string.Join(",", value as string[]);
            } 
            else if (value is double[]) 
            {
                return SerializeArray<double>.ToString(value);
            } 
            else if (value is int[]) 
            {
                return SerializeArray<int>.ToString(value);
            }
            else if (value is uint[]) 
            {
                return SerializeArray<uint>.ToString(value);
            }
            return null;
        }
    }
	#endregion
}

namespace Renvaren.UIElements
{
	using System;
    using Renvaren.UIElements.Internals;

    /// <summary>
    /// Contains methods for drawing with standard GDI
    /// </summary>
    public class UIGraphics : IDisposable
    {
        /// <summary>
        /// The returned object holds a device context until it is disposed, so callers dispose it
        /// after drawing.
        /// </summary>
        public static UIGraphics FromElement(UIRectangle element)
        {
            return new UIGraphics(element);
        }

        private IntPtr m_hDC = IntPtr.Zero;
        private IntPtr m_hWnd = IntPtr.Zero;
        /// <summary>
        /// Borrows the container window's DC and moves its origin to the element's position in the
        /// container, so drawing at (0,0) lands on the element's top-left.
        /// </summary>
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
                    // A hidden element uses an empty rectangle, which leaves the origin at 0,0 and
                    // gives a zero-size clip.
                    System.Drawing.Rectangle cr = element.Visible ? element.ElementToContainer() : System.Drawing.Rectangle.Empty;
                    NativeMethods.SetViewportOrgEx(m_hDC, cr.X, cr.Y, IntPtr.Zero);

                    m_graphics = System.Drawing.Graphics.FromHdc(m_hDC);
                    // Under CE the clip is set from the element's container rectangle; otherwise
                    // it is set from a rectangle of the element's size at 0,0, matching the moved
                    // origin.
                    if (NativeMethods.UnderCE)
                        m_graphics.Clip = new System.Drawing.Region(cr);
                    else
                        m_graphics.Clip = new System.Drawing.Region(new System.Drawing.Rectangle(0, 0, cr.Width, cr.Height));
                }
                else
                {
                    // If GetDC returns no DC, the container's own Graphics is used, without the
                    // origin shift or the clip.
                    m_graphics = element.ElementContainer.CreateGraphics();
                }
            }
            else
            {
                m_hWnd = IntPtr.Zero;
                // With no container, GetDC is called with a zero handle; if it returns no DC,
                // Graphics stays null.
                m_hDC = NativeMethods.GetDC(m_hWnd);
                if (m_hDC != IntPtr.Zero)
                    m_graphics = System.Drawing.Graphics.FromHdc(m_hDC);
            }
        }

        /// <summary>
        /// Releases the DC if Dispose was never called, leaving the managed Graphics alone.
        /// </summary>
        ~UIGraphics()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The Graphics is disposed only on an explicit Dispose, because during finalization it
            // may already have been finalized itself.
            if (disposing)
            {
                if (m_graphics != null)
                {
                    m_graphics.Dispose();
                }
            }
            m_graphics = null;

            // The DC is released against the same window handle it was obtained from, and zeroing
            // both afterwards makes a repeated Dispose do nothing more.
            if (m_hDC != IntPtr.Zero)
                NativeMethods.ReleaseDC(m_hWnd, m_hDC);
            m_hWnd = IntPtr.Zero;
            m_hDC = IntPtr.Zero;
        }

        System.Drawing.Graphics m_graphics;
        /// <summary>
        /// Null when there is no container and no DC could be obtained, and after disposal.
        /// </summary>
        public System.Drawing.Graphics Graphics
        {
            get { return m_graphics; }
        }
    }
}

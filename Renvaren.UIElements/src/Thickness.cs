// Stand-in for Renvaren.UIElements.Thickness, which neither copy of the library holds:
// written from its callers (margins and paddings of the elements, their XML form).
using System;
using System.Drawing;
using System.Globalization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Widths of the four sides of a frame (margin, padding, border), in pixels.
	/// </summary>
	public struct Thickness
	{
		/// <summary>All four sides zero.</summary>
		public static readonly Thickness Empty = new Thickness(0);

		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		/// <summary>The same width on all four sides.</summary>
		public Thickness(int all)
			: this(all, all, all, all)
		{
		}

		/// <summary>Horizontal width for the left and right sides, vertical for the top and bottom.</summary>
		public Thickness(int horizontal, int vertical)
			: this(horizontal, vertical, horizontal, vertical)
		{
		}

		public Thickness(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		/// <summary>
		/// Reads the form ToShortString writes: "all", "horizontal,vertical" or "left,top,right,bottom".
		/// </summary>
		public Thickness(string value)
			: this(0)
		{
			string[] parts = value.Split(',');
			int[] v = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				v[i] = int.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
			if (v.Length == 1)
				this = new Thickness(v[0]);
			else if (v.Length == 2)
				this = new Thickness(v[0], v[1]);
			else
				this = new Thickness(v[0], v[1], v[2], v[3]);
		}

		/// <summary>Reads the text form into this thickness (see the string constructor).</summary>
		public void FromShortString(string value)
		{
			this = new Thickness(value);
		}

		/// <summary>The width of every side when all four match, else -1.</summary>
		public int All
		{
			get { return (Left == Top && Left == Right && Left == Bottom) ? Left : -1; }
		}

		/// <summary>Scales the horizontal sides by dx and the vertical sides by dy (truncated to whole pixels).</summary>
		public void Scale(float dx, float dy)
		{
			Left = (int)(Left * dx);
			Right = (int)(Right * dx);
			Top = (int)(Top * dy);
			Bottom = (int)(Bottom * dy);
		}

		/// <summary>The area left inside a rectangle of the given size after this thickness and a border on every side.</summary>
		public Rectangle ToRectangle(Size size, int border)
		{
			return ToRectangle(new Rectangle(Point.Empty, size), border);
		}

		/// <summary>The area left inside the rectangle after this thickness.</summary>
		public Rectangle ToRectangle(Rectangle rect)
		{
			return ToRectangle(rect, 0);
		}

		/// <summary>The area left inside the rectangle after this thickness and a border on every side.</summary>
		public Rectangle ToRectangle(Rectangle rect, int border)
		{
			return new Rectangle(rect.X + Left + border, rect.Y + Top + border,
				rect.Width - Horizontal - 2 * border, rect.Height - Vertical - 2 * border);
		}

		/// <summary>Grows the size by this thickness and a border on every side.</summary>
		public void Inflate(ref Size size, int border)
		{
			size.Width += Horizontal + 2 * border;
			size.Height += Vertical + 2 * border;
		}

		/// <summary>Left plus right.</summary>
		public int Horizontal
		{
			get { return Left + Right; }
		}

		/// <summary>Top plus bottom.</summary>
		public int Vertical
		{
			get { return Top + Bottom; }
		}

		public bool IsEmpty
		{
			get { return Left == 0 && Top == 0 && Right == 0 && Bottom == 0; }
		}

		/// <summary>Shortest text form: one value when all sides match, two when the sides pair up, else four.</summary>
		public string ToShortString()
		{
			return ToShortString(Left, Top, Right, Bottom);
		}

		/// <summary>Text form of the thickness scaled by the given factors (used to write DPI-independent values).</summary>
		public string ToShortString(float xScale, float yScale)
		{
			return ToShortString((int)(Left * xScale), (int)(Top * yScale), (int)(Right * xScale), (int)(Bottom * yScale));
		}

		private static string ToShortString(int l, int t, int r, int b)
		{
			if (l == t && l == r && l == b)
				return l.ToString(CultureInfo.InvariantCulture);
			if (l == r && t == b)
				return String.Format(CultureInfo.InvariantCulture, "{0},{1}", l, t);
			return String.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", l, t, r, b);
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture, "{{Left={0},Top={1},Right={2},Bottom={3}}}", Left, Top, Right, Bottom);
		}

		public override bool Equals(object obj)
		{
			return obj is Thickness && this == (Thickness)obj;
		}

		public override int GetHashCode()
		{
			return Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24);
		}

		public static bool operator ==(Thickness a, Thickness b)
		{
			return a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
		}

		public static bool operator !=(Thickness a, Thickness b)
		{
			return !(a == b);
		}
	}
}

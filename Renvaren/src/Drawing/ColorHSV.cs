using System;
using System.Drawing;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Hue in degrees and saturation/value in 0..1 through the hue constructor, and the Color
	/// constructor scales the channel maximum into 0..1 as well.
	/// </summary>
	public struct ColorHSV
	{
		private double m_h;
		private double m_s;
		private double m_v;

		/// <summary>
		/// Hue constructor for ColorHSV.
		/// </summary>
		/// <param name="hue">Value of Hue must be between 0 and 360 degrees.</param>
		/// <param name="saturation">Value of Saturation must be in interval &lt;0,1&gt; </param>
		/// <param name="value">Value of Value must be in interval &lt;0,1&gt;</param>
		public ColorHSV(double hue, double saturation, double value)
		{
			if(saturation<0 || saturation>1)
				throw new ArgumentException("Property Saturation must be in interval<0,1>");
			if(value<0 || value>1)
				throw new ArgumentException("Property Value must be in interval<0,1>");

			m_h = hue;
			m_s = saturation;
			m_v = value;
		}

		/// <summary>
		/// ColorHSV constructor
		/// </summary>
		/// <param name="color"></param>
		public ColorHSV(Color color)
		{
			double min,max, delta;

			int r = color.R;
			int g = color.G;
			int b = color.B;

			min = (r < g ? r : g);
			min = (min < b ? min : b);

			max = (r > g ? r : g);
			max = (max > b ? max : b);

			// Value is scaled from 0..255 into 0..1, e.g. pure red gives 1, matching the range
			// the Value setter enforces.
			m_v = max / 255;
			delta = max - min;

			if(max>0)
				m_s = delta / max;
			else
			{
				// Black has no hue, so hue is set to -1.
				m_s = 0;
				m_h = -1;
				return;
			}

			if(delta==0)
			{
				// Gray has no hue either, so hue is set to -1.
				m_h = -1;
				return;
			}

			// The hue is first found as a sextant offset from 0 to 6, then scaled to degrees
			// below; e.g. pure green gives 2 * 60 = 120.
			if(r>= max)
					m_h = (g - b)/ delta;
			else if (g >= max)
					m_h = 2 + (b-r)/delta;
			else
					m_h = 4 + (r-g)/delta;

			m_h*=60;
			// Negative results from the red case wrap into 0..360, e.g. -0.5 * 60 = -30 becomes
			// 330.
			if(m_h<0)
				m_h +=360;
		}

		/// <summary>
		/// Hue
		/// </summary>
		public double Hue
		{
			get {return m_h;}
			set {m_h = value;}
		}

		/// <summary>
		/// Saturation
		/// </summary>
		public double Saturation
		{
			get {return m_s;}
			set 
			{
				if(value<0 || value>1)
					throw new ArgumentException("Property Saturation must be in interval<0,1>");
				m_s = value;
			}
		}

		/// <summary>
		/// Value
		/// </summary>
		public double Value
		{
			get {return m_v;}
			set 
			{
				if(value<0 || value>1)
					throw new ArgumentException("Property Value must be in interval<0,1>");
				m_v = value;
			}
		}

		/// <summary>
		///Return Argb Color
		/// </summary>
		/// <returns></returns>
		public Color ToColor()
		{
			return ToColor(m_h, m_s, m_v);
		}

		/// <summary>
		/// Static method ToColor
		/// </summary>
		/// <param name="hue">Value of Hue must be between 0 and 360 degrees.</param>
		/// <param name="saturation">Value of Saturation must be in interval &lt;0,1&gt; </param>
		/// <param name="value">Value of Value must be  in interval &lt;0,1&gt;</param>
		/// <returns></returns>
		public static Color ToColor(double hue, double saturation, double value)
		{
			// Any color with saturation at or below zero comes back as the gray of the given value.
			if(saturation<=0)
				return Color.FromArgb(Channel(value), Channel(value), Channel(value));

			// Hue 360 or above is treated as 0; hue is split into a whole sextant and a fraction,
			// e.g. 90 gives sextant 1 and fraction 0.5.
			double sector = (hue >=360 ? 0 : hue/60);
			
			double sextant;
			double low, falling,  rising; 
			double fraction;

			sextant = (long)sector;
			fraction = sector - sextant;

			low = value *( 1 - saturation );
			falling = value *( 1 - saturation * fraction );
			rising = value *( 1 - saturation * (1 - fraction) );

			// Each channel is scaled from the 0..1 range to 0..255 and rounded.
			switch( (long) sextant )
			{
				case 0:
					return Color.FromArgb(Channel(value), Channel(rising), Channel(low));

				case 1:
					return Color.FromArgb(Channel(falling), Channel(value), Channel(low));

				case 2:
					return Color.FromArgb(Channel(low), Channel(value), Channel(rising));

				case 3:
					return Color.FromArgb(Channel(low), Channel(falling), Channel(value));

				case 4:
					return Color.FromArgb(Channel(rising), Channel(low), Channel(value));

				case 5:
					return Color.FromArgb(Channel(value), Channel(low), Channel(falling));
			}
			return Color.Empty;
		}

		private static int Channel(double v)
		{
			return (int)Math.Round(v * 255);
		}

		/// <summary>
		/// Return ColorHSV from color
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static ColorHSV FromColor(Color color)
		{
			return new ColorHSV(color);
		}

		#region overrides
		/// <summary>
		/// Override Object.Equals(object)
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj is ColorHSV)
			{
				ColorHSV c = (ColorHSV)obj;

				return this==c;
			}
			return false;
		}

		/// <summary>
		/// Override Object.GetHashCode
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Hash comes from the converted color, so equal values always hash alike.
			return ToColor().ToArgb();
		}

		/// <summary>
		/// Override operator ==
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static bool operator==(ColorHSV left, ColorHSV right)
		{
			return (left.m_h == right.m_h) && (left.m_s == right.m_s) && (left.m_v == right.m_v);
		}

		/// <summary>
		/// OVerride operator !=
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static bool operator!=(ColorHSV left, ColorHSV right)
		{
			return !(left==right);
		}

		#endregion
	}
}

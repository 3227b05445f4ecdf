using System;
using System.Drawing;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Hue, saturation and lightness are all in 0..1; hue is a fraction of a full turn, not
	/// degrees.
	/// </summary>
	public struct ColorHSL
	{
		private double m_h;
		private double m_s;
		private double m_l;

		/// <summary>
		/// Hue constructor for ColorHSL
		/// </summary>
		/// <param name="hue">Value of Hue must be between 0 and 1 degrees.</param>
		/// <param name="saturation">Value of Saturation must be in interval &lt;0,1&gt; </param>
		/// <param name="lightness">Value of Lightness must be in interval &lt;0,1&gt;</param>
		public ColorHSL(double hue, double saturation, double lightness)
		{
			if(lightness<0 || lightness>1)
				throw new ArgumentException("Property Lightness must be in interval<0,1>");
			if(saturation<0 || saturation>1)
				throw new ArgumentException("Property Saturation must be in interval<0,1>");

			m_h = hue;
			m_s = saturation;
			m_l = lightness;
		}

		/// <summary>
		/// ColorHSL constructor
		/// </summary>
		/// <param name="color"></param>
		public ColorHSL(Color color)
		{
			double h,s,l;
			double r,g,b;
			double max,min,delta;

			r = color.R/255d;
			g = color.G/255d;
			b = color.B/255d;

			max = (r>g? (r>b? r :b) :(g>b? g:b)) ;
			min = (r<g? (r<b? r :b) :(g<b? g:b)) ;

			// Grays, including black and white, have zero hue and saturation; lightness is
			// the shared channel value.
			if(max==min)
			{
				m_h = m_s =0;
				m_l = max;
				return;
			}

			delta = max-min;
			l = (max+min)/2;
			s = delta;

			if(s>0)
				s /=(l<=0.5 ? (max+min): 2-(max+min));
			else
			{
				m_h=m_s=m_l=0;
				return;
			}

			// Each branch picks the sextant by which channel is highest and which lowest and
			// offsets within it; dividing by 6 maps 0..6 to 0..1.
			if(r==max)
				h = (g==min ? 5+(max-b)/delta : 1-(max-g)/delta);
			else if(g==max)
				h = (b==min ? 1+(max-r)/delta : 3-(max-b)/delta);
			else 
				h = (r==min? 3+(max-g)/delta : 5-(max-r)/delta);

			h/=6;

			m_h=h;
			m_s=s;
			m_l=l;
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
		/// Lightness
		/// </summary>
		public double Lightness
		{
			get {return m_l;}
			set 
			{
				if(value<0 || value>1)
					throw new ArgumentException("Property Lightness must be in interval<0,1>");
				m_l = value;
			}
		}

		/// <summary>
		/// Method ToColor
		/// </summary>
		/// <returns></returns>
		public Color ToColor()
		{
			return ToColor(m_h, m_s, m_l);
		}

		/// <summary>
		/// Static method ToColor
		/// </summary>
		/// <param name="hue">Value of Hue must be between 0 and 1 degrees.</param>
		/// <param name="saturation">Value of Saturation must be in interval &lt;0,1&gt; </param>
		/// <param name="lightness">Value of Lightness must be in interval &lt;0,1&gt;</param>
		/// <returns></returns>
		public static Color ToColor(double hue, double saturation, double lightness)
		{
			double v;

			double m,sv, fract, vsf, mid1, mid2;
			int sextant;

			// v is the highest channel; for l 0.5 and s 1 it is 1, and m below is the lowest
			// channel, 0.
			v = (lightness<=0.5) ? (lightness* (1.0 + saturation)) : (lightness + saturation - lightness*saturation);
			if(v>0)
			{
				m = lightness+lightness - v;
				sv = (v - m ) / v;

				// Hue times 6 gives the sextant and fraction, e.g. 0.25 gives sextant 1 and
				// fraction 0.5; modulo 6 folds hue 1.0 back to sextant 0.
				hue *= 6;
				sextant = (int)hue;
				fract = hue - sextant; 
				vsf = v * sv * fract;
				mid1 = m+vsf;
				mid2 =v-vsf;

				switch( sextant %6)
				{
					// Convert.ToByte rounds and throws on values outside 0..255, so out-of-range
					// input raises instead of wrapping.
					case 0: return Color.FromArgb( Convert.ToByte(v*255), Convert.ToByte(mid1*255), Convert.ToByte(m*255));
					case 1: return Color.FromArgb( Convert.ToByte(mid2*255), Convert.ToByte(v*255), Convert.ToByte(m*255));
					case 2: return Color.FromArgb( Convert.ToByte(m*255), Convert.ToByte(v*255), Convert.ToByte(mid1*255));
					case 3: return Color.FromArgb( Convert.ToByte(m*255), Convert.ToByte(mid2*255), Convert.ToByte(v*255));
					case 4: return Color.FromArgb( Convert.ToByte(mid1*255), Convert.ToByte(m*255), Convert.ToByte(v*255));
					case 5: return Color.FromArgb( Convert.ToByte(v*255), Convert.ToByte(m*255), Convert.ToByte(mid2*255));
				}
			}

			// Zero lightness returns Color.Empty rather than black.
			return Color.Empty;
		}

		/// <summary>
		/// Return ColorHSL from color
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static ColorHSL FormColor(Color color)
		{
			return new ColorHSL(color);
		}

		#region overrides
		/// <summary>
		/// Override Object.Equals(object)
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj is ColorHSL)
			{
				ColorHSL c = (ColorHSL)obj;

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
			return ToColor().ToArgb();
		}

		/// <summary>
		/// Override operator ==
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static bool operator==(ColorHSL left, ColorHSL right)
		{
			return (left.m_h == right.m_h) && (left.m_l == right.m_l) && (left.m_s == right.m_s);
		}

		/// <summary>
		/// OVerride operator !=
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static bool operator!=(ColorHSL left, ColorHSL right)
		{
			return !(left==right);
		}

		#endregion
	}
}

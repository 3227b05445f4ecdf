using System;
namespace Renvaren.UIElements.Effects
{
	#region common math functions
	/// <summary>
	/// y = a + b * t
	/// </summary>
	public struct LinearFunc: IEffectMath 
	{
		float a;
		float b;

		#region IMathFunc Members

		public float Function(float t)
		{
			return a + b*t;
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearFunc"/> class.
		/// </summary>
		/// <param name="b">The b.</param>
		public LinearFunc(float b)
		{
			a = 0;
			this.b = b;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearFunc"/> class.
		/// </summary>
		/// <param name="a">a.</param>
		/// <param name="b">The b.</param>
		public LinearFunc(float a, float b)
		{
			this.a = a;
			this.b = b;
		}
	}

	/// <summary>
	/// y = t^2
	/// </summary>
	public struct PositiveQuadraticFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			return t*t;
		}

		#endregion
	}
	/// <summary>
	/// y = -t*(t-2)
	/// </summary>
	public struct NegativeQuadraticFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			return -t * (t - 2);
		}

		#endregion
	}
	/// <summary>
	/// y = 
	///		0.5 * t^2  			t < 0.5
	///		-0.5 * ((t-2)*(t-1) - 1)    otherwise
	/// </summary>
	public struct QuadraticFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			// t is scaled to 0..2; each half is a half-size curve, so t = 0.5 gives 0.5.
			t *= 2;
			if (t < 1) 
				return 0.5f * t * t;
	
			t--;
			return -0.5f * (t * (t - 2) - 1);
		}

		#endregion
	}
	/// <summary>
	/// y = t^3
	/// </summary>
	public struct PositiveCubicFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			return t*t*t;
		}

		#endregion
	}
	/// <summary>
	/// y = (t-1)^3 + 1
	/// </summary>
	public struct NegativeCubicFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			t--;
			return t*t*t + 1;
		}

		#endregion
	}
	/// <summary>
	/// y = 
	///		0.5 * t^3			t < 0.5
	///		0.5 * ((t-2)^3-1)	otherwise
	/// </summary>
	public struct CubicFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			t *= 2;
			if (t < 1)
				return 0.5f * t*t*t;
	
			t -= 2;
			// For t = 1, the scaled t is 2, then shifted to 0, which gives 0.5*(0+2) = 1.
			return 0.5f * (t*t*t + 2);
		}

		#endregion
	}
	/// <summary>
	/// y = t^4
	/// </summary>
	public struct PositiveQuarticFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			return t*t*t*t;
		}

		#endregion
	}
	/// <summary>
	/// y = -(t-1)^4 + 1
	/// </summary>
	public struct NegativeQuarticFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			t--;
			return -(t*t*t*t - 1);
		}

		#endregion
	}
	/// <summary>
	/// y = -cos(t*PI/2) + 1
	/// </summary>
	public struct PositiveSinFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			return (float)(-Math.Cos(t * Math.PI / 2)) + 1;
		}

		#endregion
	}
	/// <summary>
	/// y = sin(t*PI/2)
	/// </summary>
	public struct NegativeSinFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			// Rises from 0 at t = 0; at t = 1 it gives 1.
			return (float)Math.Sin(t * Math.PI / 2);
		}

		#endregion
	}
	/// <summary>
	/// y = -0.5*(cos(PI*t)-1)
	/// </summary>
	public struct SinFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
		}

		#endregion
	}
	/// <summary>
	/// y = 
	///		0					t = 0
	///		2^(10*(t - 1))		otherwise
	/// </summary>
	public struct PositiveExponentialFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			// The short circuit below allows us to provide a constant function return value for a constant input
			if (t == 0) return 0;
			return (float)Math.Pow(2, 10*(t - 1));
		}

		#endregion
	}
	/// <summary>
	/// y = 
	///		0				t = 0
	///		-2^(-10*t)+1	otherwise
	/// </summary>
	public struct NegativeExponentialFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			if (t == 0) return 0;
			return (float)(-Math.Pow(2, -10 * t) + 1);
		}

		#endregion
	}
	/// <summary>
	/// y = 
	///		0					t = 0
	///		1					t = 1
	///		0.5 * 2^(10(2*t-1))	t < 0.5
	///		0.5 * (-(2^(-10*(2*t-2)))+2)
	/// </summary>
	public struct ExponentialFunc: IEffectMath 
	{
		#region IMathFunction Members

		public float Function(float t)
		{
			// The ends are pinned, because the formulas give about 0.0005 and 0.9995 at 0 and 1.
			if (t == 0) return 0;
			if (t == 1) return 1;
			t *= 2;
			if (t < 1) return 0.5f*(float)Math.Pow(2, 10 * (t - 1));
			return 0.5f * (-(float)Math.Pow(2, -10 * (t - 1)) + 2);
		}
		#endregion
	}
	#endregion
}

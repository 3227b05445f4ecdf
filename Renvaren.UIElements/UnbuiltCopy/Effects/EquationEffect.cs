/*
 * Easing curves: each struct implements IEffectMath.Function, which maps animation progress t to
 * an eased value. For t in 0..1 most of them map 0 to 0 and 1 to 1. Positive variants start slow
 * and speed up, Negative variants start fast and slow down, and the unprefixed variants do both,
 * switching halves at t = 0.5. LinearFunc returns t unchanged, and the structs hold no state, so
 * every instance gives the same results.
 */
using System;

namespace Renvaren.UIElements.Effects
{
    public struct LinearFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            return t;
        }

        #endregion

        public LinearFunc(float b) { }
        public LinearFunc(float a, float b) { }
    }
    public struct PositiveQuadraticFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            return t * t;
        }

        #endregion
    }
    public struct NegativeQuadraticFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            // Equals 1 - (1 - t)^2; for example t = 0.5 gives 0.75.
            return -t * (t - 2);
        }

        #endregion
    }
    public struct QuadraticFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            // Doubling t lets each half run on 0..2: t = 0.75 becomes 1.5 and then 0.5, giving
            // -0.5 * (0.5 * -1.5 - 1) = 0.875, while t = 0.5 gives exactly 0.5.
            t *= 2;
            if (t < 1)
                return 0.5f * t * t;
            t = t - 1.0f;
            return -0.5f * ((t) * (t - 2) - 1);
        }

        #endregion
    }
    public struct PositiveCubicFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            return t * t * t;
        }

        #endregion
    }
    public struct NegativeCubicFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            // Equals (t - 1)^3 + 1, the cubic mirrored so that it flattens out near 1.
            t = t - 1;
            return t * t * t + 1;
        }

        #endregion
    }
    public struct CubicFunc : IEffectMath
    {

        #region IEffectMath Members

        public float Function(float t)
        {
            t *= 2;
            if (t < 1) return 0.5f * t * t * t;
            // The second half shifts t into -1..0: t = 0.75 gives 0.5 * ((-0.5)^3 + 2) = 0.9375.
            t -= 2;
            return 0.5f * (t * t * t + 2);
        }

        #endregion
    }
    public struct PositiveQuarticFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            return t * t * t * t;
        }

        #endregion
    }
    public struct NegativeQuarticFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            // Equals 1 - (t - 1)^4.
            t = t - 1;
            return -(t * t * t * t - 1);
        }

        #endregion
    }
    public struct PositiveSinFunc : IEffectMath
    {
        #region IEffectMath Members
        public float Function(float t)
        {
            // Computes 1 - cos(t * pi / 2); t = 0.5 gives about 0.293.
            return (float)(-Math.Cos(t * Math.PI / 2)) + 1;
        }
        #endregion
    }
    public struct NegativeSinFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            return (float)(Math.Sin(t * Math.PI / 2));
        }

        #endregion
    }
    public struct SinFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            // Half of 1 - cos(pi * t), so t = 0.5 gives 0.5 and t = 1 gives 1.
            return -0.5f * (float)(Math.Cos(Math.PI * t) - 1.0);
        }

        #endregion
    }
    public struct PositiveExponentialFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            // 2^(10(t - 1)) is about 0.001 at t = 0 rather than 0, so zero is returned explicitly.
            if (t == 0) return 0;
            return (float)Math.Pow(2, 10.0f * (t - 1));
        }

        #endregion
    }
    public struct NegativeExponentialFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            if (t == 0) return 0;
            return (float)(-Math.Pow(2, -10.0f * t) + 1);
        }

        #endregion
    }
    public struct ExponentialFunc : IEffectMath
    {
        #region IEffectMath Members

        public float Function(float t)
        {
            // Both endpoints are pinned because neither exponential half reaches exactly 0 or 1.
            if (t == 0.0f)
                return 0;
            if (t == 1.0f)
                return 1;

            t *= 2;
            // t = 0.25 becomes 0.5, giving 0.5 * 2^-5 = 0.015625.
            if (t < 1)
                return 0.5f * (float)Math.Pow(2, 10.0f * (t - 1));
            return 0.5f * (-(float)Math.Pow(2, -10.0f * (t - 1)) + 2);
        }

        #endregion
    }
}

/*
 * Static helpers convert lengths between meters and feet, pick a unit label, widen float arrays to
 * double, and turn scaled decimals into integers.
 */
using System;
using Sigma.Model.Data;

namespace Sigma.Model.Utilities
{
    public class ConversionUtility
    {
        public static float ConvertMeterToFeet(float meter)
        {
            return meter * 3.28084f;
        }
        public static float ConvertFeetToMeter(float feet)
        {
            float meter = feet / 3.28084f;
            return meter;
        }
        public static float ConvertLenMeterToSpecificLen(float meter, LengthUnit lenUnit)
        {
            // Any unit other than METER is treated as feet.
            if (lenUnit == LengthUnit.METER)
                return meter;
            else
                return ConvertMeterToFeet(meter);
        }
        public static string GetUnitStringBasedFromLenUnit(LengthUnit lenUnit)
        {
            return lenUnit == LengthUnit.METER ? "m" : "ft";
        }
        public static double[] ConvertFloatArrayToDouble(float[] arrfloat)
        {
            int sz = arrfloat.Length;
            double[] ret = new double[sz];
            for (int i = 0; i < sz; i++)
            {
                ret[i] = arrfloat[i];
            }
            return ret;
        }
        public static int RoundFloatToInt(float val, int multiplier)
        {
            return RoundDecimalToInt((decimal)val, multiplier);
        }
        public static int RoundDecimalToInt(decimal val, int multiplier)
        {
            // The cast truncates toward zero, so 1.239 with multiplier 100 gives 123.9 and then
            // 123; a product outside int range throws OverflowException.
            return ((int)(val * multiplier));
        }
        public static bool CastFromDecimalToInt(decimal dec, out int outData)
        {
            outData = 0;
            // The range check comes first so out-of-range values return false with outData 0
            // instead of throwing; in-range values are truncated, e.g. -2.7 gives -2.
            if (dec > (decimal)Int32.MaxValue || dec < (decimal)Int32.MinValue)
                return false;
            outData = decimal.ToInt32(dec);
            return true;
        }
    }
}

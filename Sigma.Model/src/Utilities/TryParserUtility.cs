/*
 * Parses a trimmed string into one of eight numeric types chosen by T, reporting success as a bool
 * instead of throwing.
 */
using System;

namespace Sigma.Model.Utilities
{
    public class TryParserUtility
    {
        public static bool TryParse<T>(string strToBeTrimmed, out T f)
        {
            bool isSuccess = false;
            strToBeTrimmed = StringHelper.SafeTrimmer(strToBeTrimmed);
            f = default(T);
            // T must be a non-nullable value type: GetType is called on default(T), which for
            // other types is null and throws before the try.
            Type targetType = f.GetType();
            try
            {
                // Picks the Parse method matching T; other types reach the throw below and end as
                // false.
                if (Object.Equals(typeof(float), targetType))
                {
                    f = (T)(object)(float.Parse(strToBeTrimmed));
                }
                else if (Object.Equals(typeof(byte), targetType))
                {
                    f = (T)(object)(byte.Parse(strToBeTrimmed));
                }
                else if (Object.Equals(typeof(short), targetType))
                {
                    f = (T)(object)(short.Parse(strToBeTrimmed));
                }
                else if (Object.Equals(typeof(decimal), targetType))
                {
                    f = (T)(object)(decimal.Parse(strToBeTrimmed));
                }
                else if (Object.Equals(typeof(UInt32), targetType))
                {
                    f = (T)(object)(UInt32.Parse(strToBeTrimmed));
                }
                else if (Object.Equals(typeof(UInt64), targetType))
                {
                    f = (T)(object)(UInt64.Parse(strToBeTrimmed));
                }
                else if (Object.Equals(typeof(Int64), targetType))
                {
                    f = (T)(object)(Int64.Parse(strToBeTrimmed));
                }
                else if (Object.Equals(typeof(int), targetType))
                {
                    f = (T)(object)(int.Parse(strToBeTrimmed));
                }
                else
                {
                    throw new Exception();
                }

                isSuccess = true;
            }
            catch
            {
                // Any format, overflow or unsupported-type failure lands here; f keeps default(T)
                // since it is assigned only after a successful parse, e.g. "300" as byte gives
                // false and 0.
                isSuccess = false;
            }
            return isSuccess;
        }
    }
}

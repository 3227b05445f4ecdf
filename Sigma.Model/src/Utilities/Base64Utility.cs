namespace Sigma.Model.Utilities
{
    using System;

    public class Base64Utility
    {
        public Base64Utility() { }
        
        public static string Base64EncodeBytes(byte[] inputBytes)
        {
            return Convert.ToBase64String(inputBytes);
        }

        public static string Base64EncodeString(string strInput)
        {
            var inputBytes = StringHelper.ConvertStringToByte(strInput);
            return Convert.ToBase64String(inputBytes);
        }

        public static byte[] Base64DecodeStringToBytes(string str)
        {
            return Convert.FromBase64String(str);
        }

        public static String Base64DecodeStringToString(string str)
        {
            return StringHelper.ConvertByteToString(Base64DecodeStringToBytes(str));
        }

        /// <summary>
        /// enc_len = 4 * ceil(str_len / 3)
        /// To calculate the number of padding characters based on known string length do:
        /// num_pad = 4 * ceil(str_len / 3) & 3
        /// result = 4 * ceil(str_len / 3) & ~3
        /// https://stackoverflow.com/questions/24262700/need-to-get-base64-encoded-output-size-before-encoding
        /// </summary>
        /// <param name="origStringLen">Length of original string</param>
        /// <returns>Length of encoded string</returns>
        public static long PredictedBase64Length(long origStringLen)
        {
            // Precedence makes this (4n/3 + 3) & ~3, which rounds 4n/3 up to a multiple of 4: n =
            // 10 gives 13 + 3 = 16, then 16.
            return ((4 * origStringLen / 3) + 3 & ~3);
        }
    }
}

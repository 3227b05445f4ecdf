/*
 * Turns a string into a SHA-1 digest of its UTF-16 bytes, giving a 20-byte hash.
 */
using System.Text;
using Sigma.Model.Data;
using System.Security.Cryptography;

namespace Sigma.Model.Password
{
    public class PasswordManagerv1 : IPasswordManager
        {
        /// <summary>
        /// A new hash object is created for every call, so calls share no hashing state.
        /// </summary>
        private HashAlgorithm getDefaultHashAlgo()
            {
            return new SHA1CryptoServiceProvider();
            }

        public byte[] GetHashFromString(string myString)
            {
            // `Encoding.Unicode` is UTF-16 little-endian, so the same text always hashes to the
            // same bytes.
            byte[] bytesPassword = Encoding.Unicode.GetBytes(myString);
            HashAlgorithm defaultHashAlgo = getDefaultHashAlgo();
            return defaultHashAlgo.ComputeHash(bytesPassword);
            }
        }
}

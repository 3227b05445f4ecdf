/*
 * Hashes a string's UTF-8 bytes with an algorithm chosen by the subclass and returns the digest as
 * lowercase hex, two characters per byte. VerifyHash recomputes the hash and compares it without
 * regard to case, so uppercase hex input also matches.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Sigma.Model.Crypto
{
    public abstract class ABaseCryptoHashOps
    {
        protected abstract HashAlgorithm protGetDefaultHashAlgo();

        public string GetHash(string input)
        {
            byte[] hashBytes = null;
            using (HashAlgorithm hashAlgo = protGetDefaultHashAlgo())
            {
                hashBytes = hashAlgo.ComputeHash(Encoding.UTF8.GetBytes(input));
            }

            StringBuilder sb = new StringBuilder();
            foreach (byte b in hashBytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public bool VerifyHash(string input, string hash)
        {
            string hashOfInput = GetHash(input);
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            return comparer.Compare(hashOfInput, hash) == 0;
        }
    }
}

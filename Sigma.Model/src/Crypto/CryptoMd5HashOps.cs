/*
 * Supplies MD5 as the algorithm for the base class's hex hashing and verification.
 */
using System.Security.Cryptography;


namespace Sigma.Model.Crypto
{
    public class CryptoMd5HashOps :ABaseCryptoHashOps
    {
        protected override HashAlgorithm protGetDefaultHashAlgo()
        {
            return MD5.Create();
        }

    }
}

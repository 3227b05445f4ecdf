/*
 * Supplies SHA-1 as the algorithm for the base class's hex hashing and verification.
 */
using System.Security.Cryptography;

namespace Sigma.Model.Crypto
{
    public class CrytpoSha1HashOps :ABaseCryptoHashOps
    {
        protected override HashAlgorithm protGetDefaultHashAlgo()
        {
            return SHA1.Create();
        }
    }
}

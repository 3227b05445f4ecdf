namespace Sigma.Model.Crypto
{
	/// <summary>
	/// Factory class to get a symmetric encryption object
	/// </summary>
	public class SymmetricCryptoFactory
	{
        /// <summary>
        /// Every read creates a new RijndaelManagedEncryption, so no instance is shared between
        /// callers.
        /// </summary>
        public static ISymmetricEncryption DefaultSymmetricEncryption
        {
            get{return new RijndaelManagedEncryption();}
        }
	}
}

using Talrevio.APIs;

namespace Sigma.Model.Mediator
{
    /// <summary>
    /// Both operations report their outcome as a DatabaseModule.ErrorCodeDB value, so callers must
    /// check the returned code.
    /// </summary>
    public interface IDbFacadeOps
    {
        /// <summary>
        /// Creates DB/opens if exists based on Site Name
        /// </summary>
        /// <returns>Error Code</returns>
        Talrevio.APIs.DatabaseModule.ErrorCodeDB CreateOrOpenIfExistDbBasedFromSiteName();
        /// <summary>
        /// Also returns an ErrorCodeDB, so this setup step reports failure through its return value
        /// as well.
        /// </summary>
        Talrevio.APIs.DatabaseModule.ErrorCodeDB InitDps();
    }
}

/*
 * Implements IDbFacadeOps with methods that do no database work and return SUCCESSFUL at once, so
 * callers can run without touching any site database file.
 */
using Sigma.Model.Site;
using Sigma.Model.Data;
using Talrevio.APIs;
using Sigma.Model.Interfaces;

namespace Sigma.Model.Mediator
{
    public class DummyDbFacadeOps : IDbFacadeOps
    {

        public Talrevio.APIs.DatabaseModule.ErrorCodeDB CreateOrOpenIfExistDbBasedFromSiteName()
        {
            return Talrevio.APIs.DatabaseModule.ErrorCodeDB.SUCCESSFUL;
        }

        public Talrevio.APIs.DatabaseModule.ErrorCodeDB InitDps()
        {
            return Talrevio.APIs.DatabaseModule.ErrorCodeDB.SUCCESSFUL;
        }
    }
}

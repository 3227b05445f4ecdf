/*
 * Database setup, create-or-open by site name, and result saving, each returning an ErrorCodeDB
 * from the Talrevio database module.
 */
using Talrevio.APIs.DatabaseModule;
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IDatabaseControllerOps
	{
		ErrorCodeDB PerformDatabaseResultSaving(SigmaTestResult testResult);

		ErrorCodeDB InitDbs();
		
		ErrorCodeDB CreateOrOpenIfExistDbBasedFromSiteName();
	}
}

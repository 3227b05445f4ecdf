/*
 * List view hooks: forced reload, clearing for garbage collection, and row status refresh.
 */
namespace Sigma.Model.Interfaces
{
	public interface IDataViewList
	{
		void ForceReloadOfList();

		void ClearForGc();

		void RefreshCurrentRowChangeStatus();
	}
}

/*
 * Master view exit and forced refresh.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewMasterView
	{
		void Exit();
		void ForceRefresh();
	}
}

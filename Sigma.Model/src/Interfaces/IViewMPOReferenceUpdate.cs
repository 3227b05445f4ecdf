/*
 * Tells an MPO view to update its reference.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewMPOReferenceUpdate
	{
		void updateReference();
	}
}

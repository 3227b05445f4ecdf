/*
 * Hook that a view runs after it is shown.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewCommonProcessAfterShow
	{
		void IViewCommonProcessAfterShow_ProcessAfterShow();
	}
}

/*
 * Hook that a view runs after it is hidden.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewCommonProcessViewAfterHide
	{
		void ProcessViewAfterHide();
	}
}

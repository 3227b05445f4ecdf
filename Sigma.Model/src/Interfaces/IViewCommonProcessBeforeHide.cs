/*
 * Hook that a view runs before it is hidden.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewCommonProcessBeforeHide
	{
		void ProcessBeforeHide();
	}
}

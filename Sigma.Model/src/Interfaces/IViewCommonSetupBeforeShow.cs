/*
 * Setup hook that a view runs before it is shown.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewCommonSetupBeforeShow
	{
		void SetupBeforeShow();
	}
}

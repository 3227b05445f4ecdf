/*
 * Lets a controller set a view's save button flag to false.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewAutoTestButton
	{
		void SetButtonSaveToFalse();
	}
}

/*
 * Pre-hide hook specific to touch lens input.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewCommonProcessBeforeHideTouchLensInput
	{
		void ProcessBeforeHideTouchLenInput();
	}
}

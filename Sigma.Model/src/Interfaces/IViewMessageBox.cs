/*
 * Shows a message with a title in a view.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewMessageBox
	{
		void Show(string title, string content);
	}
}

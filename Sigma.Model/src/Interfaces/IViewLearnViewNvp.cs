/*
 * Pushes an NVP value, as a float, into a view.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewLearnViewNvp
	{
		void setNvpValue(float fNvp);
	}
}

/*
 * Sets a view's enabled flag.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewEnabler
	{
		void SetEnableFlag(bool b);
	}
}

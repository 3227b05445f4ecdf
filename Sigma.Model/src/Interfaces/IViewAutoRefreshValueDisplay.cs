/*
 * Single hook for a view that redisplays values automatically.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewAutoRefreshValueDisplay
	{
		void AutoRefreshDisplay();
	}
}

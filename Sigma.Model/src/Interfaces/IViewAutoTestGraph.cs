/*
 * Switches a graph view to a given AutotestMenuStrategyE.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IViewAutoTestGraph
	{
		void ChangeStrategy(AutotestMenuStrategyE s);
	}
}

/*
 * Updates a header from a plain label or from a save origin plus the autotest-or-data strategy.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IViewAutotestUpdateHeaders
	{
		void UpdateHeader(string label);

		void UpdateHeader(SaveFromE e, AutotestMenuStrategyE fromAutotestOrData);
	}
}

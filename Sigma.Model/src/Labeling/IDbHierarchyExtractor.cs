/*
 * Builds a CableHierarchy from a filter string and a label.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Labeling
{
	public interface IDbHierarchyExtractor
	{
		CableHierarchy GetCableHierarchy(string filterString, string label);
	}
}

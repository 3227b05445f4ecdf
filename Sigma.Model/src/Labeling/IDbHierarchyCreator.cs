/*
 * Turns a CableHierarchy into a string.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Labeling
{
	public interface IDbHierarchyCreator
	{
		string CreateStringHierarchy(CableHierarchy c);
	}
}

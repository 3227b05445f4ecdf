/*
 * Clears fiber limits, or loads them from a path with an active flag, returning an int.
 */
namespace Sigma.Model.FiberWare
{
	public interface IFiberWare
	{
		bool EraseFiberLimits();
		int LoadFiberLimit(string path, bool isLimitActive);
	}
}

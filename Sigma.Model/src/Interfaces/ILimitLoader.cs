using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface ILimitLoader
	{
		/// <summary>
		/// Returns SYNELOR_NO_ERROR (0) on success.
		/// </summary>
		SynelorError LoadLimitFile();
	}
}

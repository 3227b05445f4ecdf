/*
 * Single handler for an autotest timeout failure.
 */
namespace Sigma.Model.Interfaces
{
	public interface IAutotestTimeoutController
	{
		void TimeoutFailureHandler();
	}
}

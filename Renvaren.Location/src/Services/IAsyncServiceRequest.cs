/*
 * Handle for a pending service call: caller's state plus cancellation.
 */
namespace Renvaren.Location.Services
{
	public interface IAsyncServiceRequest
	{
		object AsyncState { get; }
		void Abort();
	}
}

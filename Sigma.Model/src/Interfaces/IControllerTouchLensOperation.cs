/*
 * Starts an autotest from an event, flagging whether a key was pressed manually.
 */
namespace Sigma.Model.Interfaces
{
	public interface IControllerTouchLensOperation
	{
		void InitiateAutoTestFromEvent(bool isKeyPressManually);
	}
}

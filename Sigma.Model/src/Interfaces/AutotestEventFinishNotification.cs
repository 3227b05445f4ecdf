/*
 * Callback for a finished autotest, plus a bool query named AutosaveProcessing.
 */
namespace Sigma.Model.Interfaces
{
	public interface AutotestEventFinishNotification
	{
		void NotifyAutotestFinished();
		bool AutosaveProcessing();
	}
}

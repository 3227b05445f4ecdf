/*
 * Control surface for the autotest cycle: starting a test with or without an AutoTestInitiator,
 * reacting to start and completion events, building a SigmaTestResult for a test type, marking
 * results saved, unsaved or discarded, and running set-reference, copper calibration, wiremap and
 * error aborts.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IAutoTestControllerOps
	{
		void ActOnAutotestStartedEvent();

		void PerformAutoTest();

		void PerformAutoTest(AutoTestInitiator a);

		AutoTestInitiator AutoTestInitiatorVar { get; set; }

		void PushManagedTestSettingsToTestSettingsUnmanaged();

		AutotestStatusData AutoTestOpsStatus { get; }

		SigmaTestResult PrepareAndGetSigmaTestResultFromTestResults(TestType test_type);

		void SetResultToAlreadySaved();

		void SetResultToUnSaved();

		void AutoTest_CompletedActOnEvent();

		void DiscardTestResult();

		void performSetReference(bool performCalib);

		void setReferenceCompleted(SetReferenceCompletedE s);

		void abortCurrentAutoTestDueToError(UIStates uiState, bool bStopAutotest);

		void performcoppercalibration();

		void performWiremapFromTools();
	}
}

/*
 * Turns each device event id into a call on the controller's autotest operations, on one of its
 * view interfaces, or on the model facade. ControllerOps_ActOnEvent is a single switch in which
 * several ids can share a branch, and any id it does not list has no effect. Views that may be
 * absent are null-checked, so an event that arrives while such a view is not set still updates the
 * model but skips that view. The probe branch keeps mpastprobe from one call to the next, and USB
 * insert or removal also runs handOnDonglePresence.
 */
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Controller
{
    /// <summary>
    /// The controller's handling of the device events that EventController passes on, written from
    /// the handlers and views the controller holds for them.
    /// </summary>
    public partial class AbstractGenericActionController
    {
        /// <summary>
        /// Runs one branch per event on the calling thread; the only work it hands off is the
        /// shutdown on a long power-key release.
        /// </summary>
        public void ControllerOps_ActOnEvent(DalrovoEventId id)
        {
            switch (id)
            {
                // Both a started autotest and an automatic start go through the same started
                // handler.
                case DalrovoEventId.SIG_PTOV_AUTOTEST_STARTED:
                case DalrovoEventId.SIG_PTOV_AUTO_START_AUTOTEST:
                    AutoTestOps.ActOnAutotestStartedEvent();
                    break;
                case DalrovoEventId.SIG_PTOV_AUTOTEST_COMPLETED:
                case DalrovoEventId.SIG_PTOV_MPO_AUTOTEST_COMPLETED:
                case DalrovoEventId.SIG_PTOV_OFDR_AUTOTEST_COMPLETED:
                    AutoTestOps.AutoTest_CompletedActOnEvent();
                    break;
                // An autotest timeout and a communication timeout are handled as the same failure.
                case DalrovoEventId.SIG_PTOV_AUTOTEST_TIMEOUT:
                case DalrovoEventId.SIG_PTOV_ERROR_COMM_TIMEOUT:
                    mIAutotestTimeout.TimeoutFailureHandler();
                    break;
                // A cancelled test uses the abort variant without stop, while MPO and OFDR errors
                // below use abortCurrentAutoTestDueToError.
                case DalrovoEventId.SIG_PTOV_AUTOTEST_CANCELLED:
                    abortCurrentAutoTestDueToErrorWithoutStop();
                    break;
                case DalrovoEventId.SIG_PTOV_MPO_AUTOTEST_ERROR:
                case DalrovoEventId.SIG_PTOV_OFDR_AUTOTEST_ERROR:
                    abortCurrentAutoTestDueToError();
                    break;
                case DalrovoEventId.SIG_PTOV_AUTOTEST_RESULT_SAVED:
                    setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse();
                    break;
                case DalrovoEventId.SIG_PTOV_CANCEL_SAVING_RESULT:
                    discardTestResult();
                    break;
                case DalrovoEventId.SIG_PTOV_PROBE_CONNECTED:
                case DalrovoEventId.SIG_PTOV_PROBE_DISCONNECTED:
                case DalrovoEventId.SIG_PTOV_FAREND_CONNECTED:
                case DalrovoEventId.SIG_PTOV_FAREND_DISCONNECTED:
                case DalrovoEventId.SIG_PTOV_FAREND_POWEROFF:
                    // A probe or far end lost during a test ends the test.
                    if (id != DalrovoEventId.SIG_PTOV_PROBE_CONNECTED && id != DalrovoEventId.SIG_PTOV_FAREND_CONNECTED
                        && mIControllerOps.ControllerBusyAtAutotest())
                    {
                        abortCurrentAutoTestDueToError();
                    }
                    // The probe is refreshed before its ID is read, so the ID read next matches
                    // the connect or disconnect just reported.
                    ModelMediatorFacade.DalrovoFacade.ProbeWrapper.RefreshProbe();
                    SYNELOR_ProbeType probe = ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID();
                    // mpastprobe holds the last probe type seen, so the calibration option is
                    // updated only when the type changes, not on every connect event.
                    if (probe != mpastprobe)
                    {
                        mpastprobe = probe;
                        if (mIViewToolsOps != null)
                        {
                            mIViewToolsOps.UpdateToolsCalibrationOption();
                        }
                    }
                    // The views are force-refreshed for every probe or far-end event, whether or
                    // not the probe type changed.
                    RefreshViews_ForceRefresh();
                    break;
                case DalrovoEventId.SIG_PTOV_SET_REF_COMPLETE:
                case DalrovoEventId.SIG_PTOV_SET_REF_COMPLETE_FIBER:
                case DalrovoEventId.SIG_PTOV_BIDISTEP2_DONE:
                    // A finished reference and bidirectional step 2 count as a near-end pass, and
                    // step 1 returns ProcedureContinue so the procedure goes on; for example,
                    // BIDISTEP1_DONE followed by BIDISTEP2_DONE gives ProcedureContinue and then
                    // NearEndPass.
                    AutoTestOps.setReferenceCompleted(SetReferenceCompletedE.NearEndPass);
                    break;
                case DalrovoEventId.SIG_PTOV_BIDISTEP1_DONE:
                    AutoTestOps.setReferenceCompleted(SetReferenceCompletedE.ProcedureContinue);
                    break;
                // Every set-reference error here, calibration plug included, ends as NearEndFail.
                case DalrovoEventId.SIG_PTOV_SET_REFERENCE_FAILED:
                case DalrovoEventId.SIG_PTOV_ERROR_SET_REF_MISMATCH:
                case DalrovoEventId.SIG_PTOV_ERROR_SET_REF_LONGCABLE:
                case DalrovoEventId.SIG_PTOV_ERROR_SET_REF_BADWIREMAP:
                case DalrovoEventId.SIG_PTOV_ERROR_SET_REF_PROBE_MISMATCH:
                case DalrovoEventId.SIG_PTOV_ERROR_CAL_PLUG:
                    AutoTestOps.setReferenceCompleted(SetReferenceCompletedE.NearEndFail);
                    break;
                case DalrovoEventId.SIG_PTOV_CAL_PLUG_COMPLETE:
                    completeProbeCalibration();
                    break;
                case DalrovoEventId.SIG_PTOV_MPO_SET_REF_COMPLETE:
                case DalrovoEventId.SIG_PTOV_MPO_SET_REF_FAILED:
                case DalrovoEventId.SIG_PTOV_MPO_SET_REF_HIGH_LOSS_ERROR:
                case DalrovoEventId.SIG_PTOV_MPO_SET_REF_PATTERN_ABSENCE_ERROR:
                case DalrovoEventId.SIG_PTOV_MPO_CONNECTIONMAP_ERROR:
                    {
                        // The reference (or the fiber map, its loopback form) ends on the MPO
                        // reference screen in the matching mode, with the progress box closed.
                        bool fiberMap = ModelMediatorFacade.DalrovoFacade.Common.DeviceState == DeviceState.MPOFiberMap;
                        // Only SIG_PTOV_MPO_SET_REF_COMPLETE is a pass; the other four MPO ids in
                        // this group all report NearEndFail.
                        AutoTestOps.setReferenceCompleted(id == DalrovoEventId.SIG_PTOV_MPO_SET_REF_COMPLETE ? SetReferenceCompletedE.NearEndPass : SetReferenceCompletedE.NearEndFail);
                        ModelMediatorFacade.SigmaMessageBox.CloseAsync();
                        // With DeviceState MPOFiberMap the screen goes to Tools_MPO_Fiber_Map;
                        // with any other device state it goes to Tools_MPO_Set_Reference.
                        ModelMediatorFacade.StateMachineController.SetCurrentState(fiberMap ? UIStates.Tools_MPO_Fiber_Map : UIStates.Tools_MPO_Set_Reference);
                        if (mIViewMPOReferenceUpdate != null)
                        {
                            mIViewMPOReferenceUpdate.updateReference();
                        }
                    }
                    break;
                case DalrovoEventId.SIG_PTOV_PWRMTR_READING_UPDATED:
                case DalrovoEventId.SIG_PTOV_POWERMETER_UPDATE:
                case DalrovoEventId.SIG_PTOV_POWERMETER_SETREF_DONE:
                case DalrovoEventId.SIG_PTOV_POWERMETER_GETABSPOW_DONE:
                case DalrovoEventId.SIG_PTOV_MPO_POWER_METER_TEST_COMPLETED:
                    // All five power-meter events only re-read the readings, and only when a
                    // power-meter view is set.
                    if (mIViewPowerMeter != null)
                    {
                        mIViewPowerMeter.updateReadings();
                    }
                    break;
                case DalrovoEventId.SIG_PTOV_NVPTEST_COMPLETED:
                    {
                        // The cast throws InvalidCastException if the full result is not a
                        // CopperTestResultFull.
                        CopperTestResultFull r = (CopperTestResultFull)ModelMediatorFacade.DalrovoFacade.Common.GetUnmanagedFullTestResults();
                        // The learned NVP is stored in the model even when no NVP view is set to
                        // show it.
                        ModelMediatorFacade.LearnNvpMind.setNvp(r.iLearnNVP);
                        if (mIViewLearnViewNvp != null)
                        {
                            mIViewLearnViewNvp.setNvpValue(r.iLearnNVP);
                        }
                    }
                    break;
                case DalrovoEventId.SIG_PTOV_DOLPHIN_PROBE_ATTACHED:
                case DalrovoEventId.SIG_PTOV_TIPSINFO_READY:
                    // Inspection-probe events are dropped for the view while mIViewInspectionProbe
                    // is null.
                    if (mIViewInspectionProbe != null) mIViewInspectionProbe.initSettings();
                    break;
                case DalrovoEventId.SIG_PTOV_LIVE_VIEW_INVOKED:
                    if (mIViewInspectionProbe != null) mIViewInspectionProbe.setState(InspectionProbeStateE.Live);
                    break;
                case DalrovoEventId.SIG_PTOV_TEST_VIEW_INVOKED:
                case DalrovoEventId.SIG_PTOV_START_TEST_VIEW:
                    if (mIViewInspectionProbe != null) mIViewInspectionProbe.setState(InspectionProbeStateE.Test);
                    break;
                case DalrovoEventId.SIG_PTOV_FROZEN_VIEW_INVOKED:
                case DalrovoEventId.SIG_PTOV_START_FREEZE_VIEW:
                    if (mIViewInspectionProbe != null) mIViewInspectionProbe.setState(InspectionProbeStateE.Freeze);
                    break;
                case DalrovoEventId.SIG_PTOV_MAGNIFICATION_HIGH:
                case DalrovoEventId.SIG_PTOV_MAGNIFICATION_LOW:
                    // One call covers both ids: true for SIG_PTOV_MAGNIFICATION_HIGH, false for
                    // SIG_PTOV_MAGNIFICATION_LOW.
                    if (mIViewInspectionProbe != null) mIViewInspectionProbe.magnificationChanged(id == DalrovoEventId.SIG_PTOV_MAGNIFICATION_HIGH);
                    break;
                case DalrovoEventId.SIG_PTOV_FOCUS_CHANGED:
                    if (mIViewInspectionProbe != null) mIViewInspectionProbe.focusChanged();
                    break;
                case DalrovoEventId.SIG_PTOV_TEST_RESULTS_RECEIVED:
                    if (mIViewInspectionProbe != null) mIViewInspectionProbe.onInspect();
                    break;
                case DalrovoEventId.SIG_PTOV_SYSINFO_BATTERY_CAPACITY:
                    ViewOps.SetViewBatteryReading();
                    break;
                case DalrovoEventId.SIG_PTOV_SYSINFO_DATETIME:
                    ViewOps.HeaderDateTimeRefresh();
                    break;
                case DalrovoEventId.SIG_PTOV_USB_INSERT:
                case DalrovoEventId.SIG_PTOV_USB_REMOVED:
                    // The USB icon is shown on insert and hidden on removal, and then the dongle
                    // buttons are worked out again.
                    mIViewTopBar.ToggleUsb(id == DalrovoEventId.SIG_PTOV_USB_INSERT);
                    handOnDonglePresence();
                    break;
                case DalrovoEventId.SIG_PTOV_TALKSET_CALL_STARTED:
                    mIViewTopBar.SetIconTalksetOnCall();
                    break;
                case DalrovoEventId.SIG_PTOV_TALKSET_CALL_STOPPED:
                    mIViewTopBar.SetIconTalksetStopped();
                    break;
                case DalrovoEventId.SIG_PTOV_TALKSET_CALL_DISABLED:
                    mIViewTopBar.SetIconTalksetDisabled();
                    break;
                case DalrovoEventId.SIG_PTOV_SIGMA_RECEIVEDMSG:
                    prvProcessReceivedSigmaMessage();
                    break;
                case DalrovoEventId.DALROVO_EVT_POWER_KEY_RELEASED_LONG:
                    // The shutdown runs on a pool thread, so this method returns without waiting
                    // for it.
                    ThreadPoolHelper.StaticStart(shutdownAfterDelay);
                    break;
            }
        }

        /// <summary>
        /// The wireless card and the Bluetooth radio are USB dongles: the Tools menu shows the
        /// button of the one that is present.
        /// </summary>
        private void handOnDonglePresence()
        {
            // Each button follows its own presence check, so both, one or neither can be visible.
            mIViewCloudButtonOps.SetWifiAdhocButtonVisibility(ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsWifiDonglePresent());
            mIViewCloudButtonOps.SetBluetoothButtonVisibility(ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsBluetoothDonglePresent());
        }
    }
}

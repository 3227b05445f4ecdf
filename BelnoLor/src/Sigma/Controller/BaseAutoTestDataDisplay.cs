/*
 * Picks and shows the screen for a finished autotest, with one subclass each for copper, fiber and
 * MPO results. ChangeBehaviorAndPrepareViewAndProcessTestResult is the shared entry point. It
 * switches the data-to-GUI strategy, stores the UI data on the controller's display results and,
 * in matching device states, calls the subclass's protProcessAutotestResultView. Each subclass
 * then reads the test result from the strategy, builds the margin key pairs and moves the state
 * machine to the screen it chooses. All state lives on the controller given to the constructor,
 * which each subclass stores in mAbstractController.
 */
using System;
using System.Text;

using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Rules;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;

namespace Sigma.Controller
{
    public abstract class ABaseAutoTestDataDisplay
    {
        /// <summary>
        /// Set by each subclass constructor, and every method reads the model, strategy manager and
        /// state machine through it, so it must not be null.
        /// </summary>
        protected AbstractGenericActionController mAbstractController;

        /// <summary>
        /// Maps a result to the state that should display it; only the copper subclass implements
        /// it, and the fiber and MPO versions throw.
        /// </summary>
        public abstract UIStates GetUiStateForData(SigmaTestResult sigmaTestRes);

        /// <summary>
        /// Runs after the strategy has been switched, so the result a subclass fetches from the
        /// strategy belongs to the current test type.
        /// </summary>
        protected abstract void protProcessAutotestResultView();

        /// <summary>
        /// Reads the unit info through the controller's model facade on every call.
        /// </summary>
        protected bool protIsUnitLocal()
        {
            return this.mAbstractController.ModelMediatorFacade.UnitInfo.IsLocal();
        }

        /// <summary>
        /// Beyond changing the strategy and storing uiMindData, does nothing unless the device
        /// state is Autotest, AtDataMenu or ToolsLengthAndDelay and processautotestresultview is
        /// true; with any other device state, even a true flag skips protProcessAutotestResultView.
        /// </summary>
        public void ChangeBehaviorAndPrepareViewAndProcessTestResult(AutoTestUiMindData uiMindData, bool processautotestresultview)
        {
            // Counter appended to each timing log line, so successive entries end in 0, 1, 2 and
            // so on.
            int i = 0;
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside ChangeBehaviorAndPrepareViewAndProcessTestResult " + i++);

            AutotestMenuStrategyE strategyToUse = uiMindData.strategy;
            DeviceState deviceState = this.mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState;

            // if not local means we are using remote ctp
            bool bIsUnitInfoLocal = protIsUnitLocal();

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside ChangeBehaviorAndPrepareViewAndProcessTestResult " + i++);

            bool bIsDeviceStateInReady = (deviceState == DeviceState.Autotest);
            bool bIsDeviceStateInLightSource = (deviceState == DeviceState.AtDataMenu || deviceState == DeviceState.ToolsLengthAndDelay);
            // Must come before protProcessAutotestResultView, because the subclasses read the test
            // result through StrategyAutotestDataToGuiManager.
            this.mAbstractController.StrategyAutotestDataToGuiManager.ChangeStrategy(strategyToUse);

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside ChangeBehaviorAndPrepareViewAndProcessTestResult " + i++);

            // Stored even when the view processing below is skipped.
            this.mAbstractController.AutotestDisplayResults.autoTestUiMindData = uiMindData;

            // through Ctp or if local through dalrovo
            if (bIsDeviceStateInLightSource || bIsDeviceStateInReady)
            {
                if (processautotestresultview)
                {
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside if processautotestresultview " + i++);
                    protProcessAutotestResultView();
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside if processautotestresultview " + i++);
                }
            }
        }

    }

    ///////////////////////////
    ///////////////////////////
    /// Copper Autotest Ops
    public class AutoTestDataDisplayCopperOpsV1: ABaseAutoTestDataDisplay
    {
        public AutoTestDataDisplayCopperOpsV1(AbstractGenericActionController a)
        {
            this.mAbstractController = a;
        }

        /// <summary>
        /// Reads the copper summary parameters of the result and lets CopperUtilities choose the
        /// state.
        /// </summary>
        public override UIStates GetUiStateForData(SigmaTestResult sigmaTestRes)
        {
            CopperTestResultParameter testresult = sigmaTestRes.cuTestResultFullManaged.SummaryResults.copperResultParameters;
            return CopperUtilities.GetUiStateForDataDisplay(testresult);
        }

        /// <summary>
        /// Builds the wiremap bitmap in the system's length unit and the margin key pairs with the
        /// result's rules, then chooses a state. In the Autotest device state the single-ended
        /// setting decides: off gives TouchLens_Autotest, on gives Autotest_Detail. In any other
        /// state the choice comes from the controller's AutoTestDataDisplayOps, which holds a
        /// copper instance of this class once the display switcher has installed copper.
        /// </summary>
        protected override void protProcessAutotestResultView()
        {
            int i = 0;
            ConsolidatedSettings cs = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            DeviceState deviceState = this.mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState;

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + i++);

            bool bIsUnitInfoLocal = protIsUnitLocal();
            bool bDeviceStateReady = deviceState == DeviceState.Autotest;
            // Length unit from the system settings, passed to the bitmap builder so wiremap
            // lengths use the chosen unit.
            LengthUnit siSetting = this.mAbstractController.ModelMediatorFacade.ManagedSystemSetting.FetchData().LengthMetricUnit;

            SigmaTestResult sigmaTestRes = this.mAbstractController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + i++);

            this.mAbstractController.StrategyAutotestDataToGuiManager.WiremapBitmapManager.CreateBitMapAndAssignToMembers(sigmaTestRes, siSetting);

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + i++);

            this.mAbstractController.AutotestDisplayResults.CreateKeyPairListMargins(sigmaTestRes, true, true, SigmaTestResultUtility.getRulesFromSigmaTestResult(sigmaTestRes));

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside UnmanagedTestResultToManagedTestResults" + i++);

            if (bDeviceStateReady)
            {
                if (cs.TestSettingsCu.SingleEndedTestEnabled == false)
                {
                    mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Autotest, false); // this ensures that states again triggered.
                    return;
                }
                else
                {
                    mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Detail, false); // this ensures that states again triggered.
                    return;
                }
            }
            else
            {
                UIStates a;

                a = this.mAbstractController.AutoTestDataDisplayOps.GetUiStateForData(sigmaTestRes);

                // Uses the three-argument overload, unlike the two calls in the Autotest branch.
                mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(a, false, false);
            }
        }

    }

    /// <summary>
    /// Shows Autotest results w fiber model
    /// </summary>
    public class AutoTestDataDisplayOpsFiberV1 : ABaseAutoTestDataDisplay
    {
        public AutoTestDataDisplayOpsFiberV1(AbstractGenericActionController a)
        {
            this.mAbstractController = a;
        }

        /// <summary>
        /// Builds margin key pairs without rules, then uses bit 0 of fiberTestParameters together
        /// with linkValidationActive to choose between a limit screen and TouchLens_Autotest.
        /// </summary>
        protected override void protProcessAutotestResultView()
        {
            SigmaTestResult sigmaTestRes = this.mAbstractController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
            bool isfileBasedLabel = this.mAbstractController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling();
            
            this.mAbstractController.AutotestDisplayResults.CreateKeyPairListMargins(sigmaTestRes, true, true, null);

            // Example: fiberTestParameters 3 has bit 0 set, so with linkValidationActive 0 this
            // branch runs; 2 has bit 0 clear and goes to TouchLens_Autotest, as does any value
            // when linkValidationActive is nonzero.
            if ((sigmaTestRes.fxTestResultFullManaged.fiber_test_result_summary.fiberTestParameters & 1) != 0 &&
                    sigmaTestRes.fxTestResultFullManaged.fiber_test_result_configuration.updatedFiberLimit.linkValidationActive == 0
                )
            {
				DebuggerFactory.DefaultDebugger.WriteLine("UIStates.Autotest_FiberNetworkLimit");
				// A local unit only moves to Autotest_FiberNetworkLimit; a remote unit moves to
				// Autotest_FiberLossResult and also shows a modal message.
				if (mAbstractController.ModelMediatorFacade.UnitInfo.IsLocal())
				{
                    mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_FiberNetworkLimit, false);

				}
				else
				{
                    mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_FiberLossResult, true);

					// The message text differs when labels come from a file.
					if (isfileBasedLabel)
					{
						this.mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(this.mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MSG_AUTOTEST_RESULT_EXCEED_LIMIT_LABELING));
					}
					else
					{
					this.mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(this.mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MSG_AUTOTEST_RESULT_EXCEED_LIMIT));
                            
					}
					this.mAbstractController.ModelMediatorFacade.SigmaMessageBox.CloseAsync(5000);
				}
            }
            else
            {
						DebuggerFactory.DefaultDebugger.WriteLine("UIStates.TouchLens_Autotest");

                mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Autotest, false);

            }
            DebuggerFactory.DefaultDebugger.WriteLine("fiberTestParameters " + sigmaTestRes.fxTestResultFullManaged.fiber_test_result_summary.fiberTestParameters);
        }

        /// <summary>
        /// Always throws, so no caller may ask a fiber instance for a state; the fiber path chooses
        /// its state inside protProcessAutotestResultView.
        /// </summary>
        public override UIStates GetUiStateForData(SigmaTestResult sigmaTestRes)
        {
            throw new Exception();
        }
    }

    ///////////////////////////
    ///////////////////////////
    /// MPO Autotest Ops
    public class AutoTestDataDisplayOpsMPOV1 : ABaseAutoTestDataDisplay
    {
        public AutoTestDataDisplayOpsMPOV1(AbstractGenericActionController a)
        {
            this.mAbstractController = a;
        }

        /// <summary>
        /// Builds margin key pairs without rules and moves to TouchLens_Autotest whatever the
        /// result.
        /// </summary>
        protected override void protProcessAutotestResultView()
        {
            SigmaTestResult sigmaTestRes = this.mAbstractController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
            this.mAbstractController.AutotestDisplayResults.CreateKeyPairListMargins(sigmaTestRes, true, true, null);

            mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Autotest, false); // this ensures that states again triggered.
        }

        /// <summary>
        /// Always throws; the MPO state is chosen in protProcessAutotestResultView instead.
        /// </summary>
        public override UIStates GetUiStateForData(SigmaTestResult sigmaTestRes)
        {
            throw new Exception();
        }
    }

}

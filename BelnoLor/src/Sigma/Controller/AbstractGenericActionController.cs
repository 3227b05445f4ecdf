/*
 * Runs autotests, set-reference runs and messages from the other unit for copper, fiber and MPO
 * test families; the family is fixed once from the unit type read at boot. The outer controller
 * holds the views and services that ControllerStrategyChanger fills in after construction. It owns
 * one ABaseControllerOps, used for start-up and for the ready and busy flags, and it is handed one
 * ABaseAutotestControllerOps for test runs. A run goes from PerformAutoTest, which clears the
 * ready flag, sets busy and turns the talkset off, to AutoTest_CompletedActOnEvent, which builds a
 * SigmaTestResult through the family's PrepareAndGet method, autosaves, picks a page and resets
 * the flags. Abort, timeout and reference completion reset the same flags.
 * prvProcessReceivedSigmaMessage applies settings, labels and view data from the far end under a
 * lock; the local unit saves, and the remote unit mostly only displays.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Sigma.Model.Utilities;
using Sigma.Model.Interfaces;

using Sigma.Model.Localization;
using BelnoLor;
using Sigma.Model.Mediator;

using Sigma.Model.Communications;
using Sigma.Model.Data;
using Sigma.Model.Driver;
using Talrevio.APIs.PostProcessingModule;
using Sigma.Model.FiberWare;

using Sigma.Model.Unmanaged;
using Sigma.Model.ViewMind;
using Sigma.Model.Labeling;
using System.Windows.Forms;
namespace Sigma.Controller
{
    public partial class AbstractGenericActionController : IViewAutoRefreshValueDisplay
    {
        #region definitions
        private const int CLOSE_ASYNC_DELAY = 5000;
        private const int AUTOTEST_TIMEOUT = 24;

        /// <summary>
        /// Created in the isLocal constructor and handed out through StrategyChanger. Views and ops
        /// reach the private fields below only through it, so each of those fields stays null until
        /// its Change, Set or Add call has run.
        /// </summary>
        private ControllerStrategyChanger mStrategyChanger;
        /// <summary>
        /// Buttons whose save state the save helper clears after a result is stored.
        /// AddIViewTestButton fills this list and skips nulls and duplicates.
        /// </summary>
        private List<IViewAutoTestButton> mListIViewAutoTestButton = new List<IViewAutoTestButton>();
        /// <summary>
        /// Views refreshed by RefreshViews_ForceRefresh. That covers AutoRefreshDisplay and the
        /// refresh that follows a settings push from the far end.
        /// </summary>
        private List<IViewAutoRefreshValueDisplay> mListIViewAutoRefreshDisplayValue = new List<IViewAutoRefreshValueDisplay>();
        /// <summary>
        /// Views refreshed by RefreshViews_ForceRefreshData. That refresh runs only after remote
        /// view data with overview fields has been applied.
        /// </summary>
        private List<IViewAutoRefreshValueDisplay> mListIViewAutoRefreshDisplayData = new List<IViewAutoRefreshValueDisplay>();
        /// <summary>
        /// Targets of setAutotestHeaders. AddAutotestUpdateHeaders fills this list, skipping nulls
        /// and duplicates.
        /// </summary>
        private List<IViewAutotestUpdateHeaders> mIViewAutotestUpdateHeaders = new List<IViewAutotestUpdateHeaders>();
        /// <summary>
        /// The mediator for every model service used here. It is created first in the isLocal
        /// constructor because the unit type, the limit loader and the labelling validation are all
        /// read or set through it.
        /// </summary>
        private SigmaModelMediatorFacade mSigmaModelMediatorFacade;
        private IViewMessageBox mIViewMessageBox;
        private IViewTopBar mIViewTopBar;
        private IViewMasterView mIViewMasterView;
        private IViewLearnViewNvp mIViewLearnViewNvp;
        private IViewInspectionProbe mIViewInspectionProbe;
        private IViewPowerMeterUpdate mIViewPowerMeter;
        private IViewMPOReferenceUpdate mIViewMPOReferenceUpdate;        
        private IViewSetReferenceUpdate mIViewSetReferenceUpdate;        
        private IControllerTouchLensOperation mIControllerTouchLensOperation;
        /// <summary>
        /// Gives the completion handler AutosaveProcessing and NotifyAutotestFinished. It must be
        /// set through ChangeAutotestEventFinishNotification before a test completes while the
        /// device is still in the Autotest state, and before completion takes the summary-page
        /// path.
        /// </summary>
        private AutotestEventFinishNotification mAutotestEventFinishNotification;

        private IViewCloudButtonOps mIViewCloudButtonOps;
        private IViewToneOps mIViewToneOps;
        private IViewToolsOps mIViewToolsOps;




        private ISigmaHelp mISigmaHelp;
        /// <summary>
        /// Protected so that derived code can reach it. The isLocal constructor sets it once, to
        /// the local or the remote variant.
        /// </summary>
        protected IDatabaseControllerOps mIDatabaseControllerOps;
        private IViewKeyboardInputBox mIViewKeyboardInputBox;

        private IDataViewList mIDataViewList;

        private ABaseAutotestDisplayResults mIAutotestDisplayResults;
        /// <summary>
        /// Supplies the current SigmaTestResult when a label arrives from the far end, and the
        /// wiremap bitmap manager after a copper test.
        /// </summary>
        private IStrategyAutotestDataToGuiManager mIStrategyAutotestDataToGuiManager;
        public ABaseLabelingValidation mILabelingValidation;
        /// <summary>
        /// The family autotest ops. It is assigned through AutoTestOps or through
        /// ChangeMPOAutotestOps and ChangeFiberAutotestOps. The abort helpers, label handling and
        /// test completion all go through it, so it must be set before any of them runs.
        /// </summary>
        private IAutoTestControllerOps mIAutoTestOps;
        private IAutotestTimeoutController mIAutotestTimeout;

        private ABaseAutoTestDataDisplay mIAutoTestDataDisplay;

        private bool mEvtflag_callsetDisabled = true;

        private InterfaceSwitchingManagerFacade mInterfaceSwitchingManagerFacade;
        private IViewUtilityController mIViewUtilityController;
        private IAutotestCommonSaving mIAutotestCommonSaving;
        public Facade mFacade;
        private SYNELOR_ProbeType mpastprobe;
        /// <summary>
        /// Lock object that lets only one call of prvProcessReceivedSigmaMessage run at a time.
        /// </summary>
        private readonly object objlockSigmaRxMsg = new object();
        /// <summary>
        /// Gate for ControllerOps_ShutdownActionController. The first CheckLockAndSetIfFree call
        /// takes it, and the shutdown steps run only for a caller that took it.
        /// </summary>
        private InterLocker interlockerShutdown = new InterLocker();
        #endregion
        #region Constructor
        /// <summary>
        /// Runs only the field initializers, so the mediator, both ops objects and the database ops
        /// stay null and mIsLocal stays false. The isLocal constructor chains here first.
        /// </summary>
        public AbstractGenericActionController()
        {
        }
        /// <summary>
        /// Order matters here. The mediator must exist before SetMediator is called, before the
        /// unit type is read through ModelMediatorFacade and before a limit loader is stored in it.
        /// Worked case: a Copper boot with isLocal true gets CopperLimitLoader,
        /// CopperControllerOps, copper labelling validation and DatabaseControllerOpsLocal.
        /// </summary>
        public AbstractGenericActionController(bool isLocal)
            : this()
        {
            mSigmaModelMediatorFacade = new SigmaModelMediatorFacade();
            ABaseLabelingValidation.SetMediator(mSigmaModelMediatorFacade);
            // The facade keeps a reference back to this controller. Its language hook stays null
            // until LanguageChange is set.
            mFacade = new Facade(this);

            ProbeWrapperFactory.GetDefaultWrapperFactory();

            // Built before the unit-type branches, so any later setup step can already reach the
            // private fields through StrategyChanger.
            mStrategyChanger = new ControllerStrategyChanger(this);
            // The unit type found at boot fixes the limit loader, the controller ops and the
            // labelling validation for the controller's lifetime. MPO sets no limit loader,
            // matching MPOControllerOps, which never loads a limit file. Any other unit type
            // throws NotSupportedException.
            if (this.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber)
            {
                mSigmaModelMediatorFacade.LimitLoader = new FiberLimitLoader(mSigmaModelMediatorFacade);
                mIControllerOps = new FiberControllerOps(this);
                LabelingValidation = LabelingValidationFactory.GetLabelingValidation(TestType.FIBER_MM);

            }            
            else if (this.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.MPO)
            {                
                mIControllerOps = new MPOControllerOps(this);                

                LabelingValidation = LabelingValidationFactory.GetLabelingValidation(TestType.MPO);
            }
            else if (this.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper)
            {
                mSigmaModelMediatorFacade.LimitLoader = new CopperLimitLoader(mSigmaModelMediatorFacade);
                mIControllerOps = new CopperControllerOps(this);

                LabelingValidation = LabelingValidationFactory.GetLabelingValidation(TestType.COPPER);
            }
            else
            {
                throw new NotSupportedException();
            }
            

            
            // A local unit gets database ops that work on this unit; any other unit gets the
            // remote variant.
            mIsLocal = isLocal;
            if (isLocal)
                mIDatabaseControllerOps = new DatabaseControllerOpsLocal(this);
            else
                mIDatabaseControllerOps = new DatabaseControllerOpsRemote();

        }
#endregion
        /// <summary>
        /// Returns the single mediator created in the isLocal constructor; after the parameterless
        /// constructor it is null.
        /// </summary>
        public Sigma.Model.Mediator.SigmaModelMediatorFacade ModelMediatorFacade
        {
            get
            {
                return mSigmaModelMediatorFacade;
            }
        }
        /// <summary>
        /// Returns the same changer object for the controller's whole lifetime.
        /// </summary>
        public ControllerStrategyChanger StrategyChanger
        {
            get
            {
                return mStrategyChanger;
            }
        }


        /// <summary>
        /// Reads through the mediator on every call, so it returns whichever message box the
        /// mediator holds at that moment.
        /// </summary>
        public ISigmaMessageBox SigmaMessageBox
        {
            get
            {
                return ModelMediatorFacade.SigmaMessageBox;
            }
        }

        /// <summary>
        /// Plain stored reference; this controller does not call it itself.
        /// </summary>
        public ISigmaHelp SigmaHelp
        {
            get
            {
                return mISigmaHelp;
            }
            set
            {
                mISigmaHelp = value;
            }
        }

        /// <summary>
        /// Views are refreshed in registration order.
        /// </summary>
        private void refreshViewsCommon_ForceRefresh(List<IViewAutoRefreshValueDisplay> lst)
        {
            // A foreach over a List throws InvalidOperationException if a view adds an entry to
            // this same list during its AutoRefreshDisplay call.
            foreach (IViewAutoRefreshValueDisplay i in lst)
            {
                i.AutoRefreshDisplay();
            }

        }
        /// <summary>
        /// The controller implements IViewAutoRefreshValueDisplay itself. A call here refreshes
        /// only the value list, never the data list.
        /// </summary>
        public void AutoRefreshDisplay()
        {
            RefreshViews_ForceRefresh();
        }
        public void RefreshViews_ForceRefresh()
        {
            refreshViewsCommon_ForceRefresh(mListIViewAutoRefreshDisplayValue);
        }
        public void RefreshViews_ForceRefreshData()
        {
            refreshViewsCommon_ForceRefresh(mListIViewAutoRefreshDisplayData);
        }
        /// <summary>
        /// Set once in the isLocal constructor. Both label-save paths in the message handler save
        /// through this object.
        /// </summary>
        public IDatabaseControllerOps DatabaseControllerOps
        {
            get
            {
                return mIDatabaseControllerOps;
            }
        }
        /// <summary>
        /// Same effect as the ViewKeyboardInputBox setter.
        /// </summary>
        public void ChangeKeyBoardViewInputBox(IViewKeyboardInputBox k)
        {
            mIViewKeyboardInputBox = k;
        }

        /// <summary>
        /// The label handling, the save helper, abort and the start handlers all call
        /// CloseKeyBoardInput on this view, so a keyboard view must be set before any of them runs.
        /// </summary>
        public IViewKeyboardInputBox ViewKeyboardInputBox
        {
            get
            {
                return mIViewKeyboardInputBox;
            }
            set
            {
                mIViewKeyboardInputBox = value;
            }
        }
        /// <summary>
        /// Plain stored reference with no logic of its own.
        /// </summary>
        public IDataViewList DataViewList
        {
            get
            {
                return mIDataViewList;
            }
            set
            {
                mIDataViewList = value;
            }
        }
        public ABaseAutotestDisplayResults AutotestDisplayResults
        {
            get { return mIAutotestDisplayResults; }
            set { mIAutotestDisplayResults= value; }
        }
        /// <summary>
        /// Its IStrategyAutotestDataToGui provides the result that labels are written to.
        /// Completion also switches its strategy before the wiremap bitmap is built.
        /// </summary>
        public IStrategyAutotestDataToGuiManager StrategyAutotestDataToGuiManager
        {
            get
            {
                return mIStrategyAutotestDataToGuiManager;
            }
            set
            {
                mIStrategyAutotestDataToGuiManager = value;
            }
        }
        /// <summary>
        /// The constructor sets the first value from the boot unit type. After every completed
        /// autotest it is replaced by one built for the test type that was just prepared.
        /// </summary>
        public ABaseLabelingValidation LabelingValidation
        {
            get
            {
                return mILabelingValidation;
            }
            set
            {
                mILabelingValidation = value;
            }
        }

        /// <summary>
        /// Needs a master view set through ChangeMasterView first.
        /// </summary>
        public void MasterView_ForceRefresh()
        {
            mIViewMasterView.ForceRefresh();
        }
        /// <summary>
        /// Each read builds a new ViewOpsV1, so no state is kept between calls.
        /// </summary>
        public IViewOps ViewOps
        {
            get
            {
                return new ViewOpsV1(this);
            }
        }
        /// <summary>
        /// Not set by the constructor. Until it is assigned here or through the strategy changer,
        /// every path that calls AutoTestOps throws NullReferenceException.
        /// </summary>
        public IAutoTestControllerOps AutoTestOps
        {
            get
            {
                return mIAutoTestOps;
            }
            set
            {
                mIAutoTestOps = value;
            }
        }
        public IAutotestTimeoutController AutotestTimeoutController
        {
            set
            {
                mIAutotestTimeout = value;
            }
        }

        /// <summary>
        /// Prepares the autotest view. PerformAutoTest calls it with false before the test starts,
        /// and completion calls it with true on the summary path.
        /// </summary>
        public ABaseAutoTestDataDisplay AutoTestDataDisplayOps
        {
            get { return mIAutoTestDataDisplay; }
            set { mIAutoTestDataDisplay = value; }
        }

        /// <summary>
        /// Supplies the DisplaySwitcher that each family's protInterfaceSwitch uses at the start of
        /// PerformAutoTest.
        /// </summary>
        public InterfaceSwitchingManagerFacade InterfaceSwitchingManager
        {
            get { return mInterfaceSwitchingManagerFacade; }
            set { mInterfaceSwitchingManagerFacade = value; }
        }
        /// <summary>
        /// Its ViewMethodAutoInvokeIfNeeded runs the header update and the duplicate-label prompt,
        /// so it must be set before either one is reached.
        /// </summary>
        public IViewUtilityController ViewUtilityController
        {
            get
            {
                return mIViewUtilityController;
            }
            set
            {
                mIViewUtilityController = value;
            }
        }
        /// <summary>
        /// Its UpdateCurrentlabelandheader runs before a label save, and its Initialize runs before
        /// the summary page is prepared.
        /// </summary>
        public IAutotestCommonSaving AutotestCommonSaving
        {
            get
            {
                return mIAutotestCommonSaving;
            }
            set
            {
                mIAutotestCommonSaving = value;
            }
        }
        /// <summary>
        /// Chosen in the constructor from the boot unit type and never replaced afterwards;
        /// ControllerOps exposes it read-only.
        /// </summary>
        private ABaseControllerOps mIControllerOps;
        public Facade ControllerFacade
        {
            get { return mFacade; }
        }

        #region abortcurrentAutotest
        /// <summary>
        /// Volatile, so each read sees the latest write from any thread. It only guards the abort
        /// against being entered again.
        /// </summary>
        private volatile bool inProgressabortCurrentAutoTestDueToError;
        /// <summary>
        /// Stops the hardware test and returns the UI to TouchLens_Setup.
        /// </summary>
        private void abortCurrentAutoTestDueToError()
        {
            abortCurrentAutoTestDueToError(UIStates.TouchLens_Setup, true);
        }
        /// <summary>
        /// Same as the helper above, but the hardware test keeps running; only the flags, the UI
        /// state, the talkset and cloud communication are reset.
        /// </summary>
        private void abortCurrentAutoTestDueToErrorWithoutStop()
        {
            abortCurrentAutoTestDueToError(UIStates.TouchLens_Setup, false);
        }

        /// <summary>
        /// The flag makes a nested abort, started while one is already running, a no-op. The flag
        /// is cleared once the abort returns.
        /// </summary>
        private void abortCurrentAutoTestDueToError(UIStates uiState, bool bStopAutotest)
        {
            if (inProgressabortCurrentAutoTestDueToError == false)
            {
                inProgressabortCurrentAutoTestDueToError = true;
                AutoTestOps.abortCurrentAutoTestDueToError(uiState, bStopAutotest);
                inProgressabortCurrentAutoTestDueToError = false;
            }
        }
        #endregion
        /// <summary>
        /// Discarding only marks the result as already saved. Nothing is deleted; the result just
        /// stops counting as unsaved.
        /// </summary>
        private void discardTestResult()
        {
            AutoTestOps.DiscardTestResult();
        }
        /// <summary>
        /// Set once in the isLocal constructor. It decides the database ops, the label handling,
        /// where the cable label comes from and whether the locator peak step runs.
        /// </summary>
        private readonly bool mIsLocal;


        /// <summary>
        /// Casts the hardware's full result to CopperTestResultFull, so it works only while a
        /// copper result is loaded; a result of another type makes the cast throw
        /// InvalidCastException. The three timing lines bracket the fetch and the conversion.
        /// </summary>
        private TestResultsFullManaged getCuTestResultsFullManagedFromUnmanagedTestResult(AutoTestInfoCommonManaged a)
        {
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside getCuTestResultsFullManagedFromUnmanagedTestResult 1");
   
            CopperTestResultFull unmanagedFullresults = (CopperTestResultFull)this.ModelMediatorFacade.DalrovoFacade.Common.GetUnmanagedFullTestResults();

        
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside getCuTestResultsFullManagedFromUnmanagedTestResult 2");
  
            
            TestResultsFullManaged managedResults = SigmaTestResultUtilityCopper.UnmanagedTestResultToManagedTestResults(unmanagedFullresults, a);

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside getCuTestResultsFullManagedFromUnmanagedTestResult 3");

            return managedResults;
        }
        /// <summary>
        /// Short form that also sets the saved flag on the autotest ops.
        /// </summary>
        private void setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse()
        {
            setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse(true);
        }
        /// <summary>
        /// The keyboard is closed first. The saved flag is set only when asked, and every
        /// registered autotest button has its save state cleared.
        /// </summary>
        private void setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse(bool setResultToAlreadySaved)
        {
            ViewKeyboardInputBox.CloseKeyBoardInput();
            if (setResultToAlreadySaved)
                mIAutoTestOps.SetResultToAlreadySaved();
            // The count is read once, before the loop; a button added while the loop runs is not
            // cleared.
            int count = mListIViewAutoTestButton.Count;
            for (int i = 0; i < count; i++)
            {
                mListIViewAutoTestButton[i].SetButtonSaveToFalse();
            }
        }

        /// <summary>
        /// The delegate captures label, so every header gets the value passed to this call,
        /// whichever thread the loop ends up running on.
        /// </summary>
        private void setAutotestHeaders(string label)
        { 

            // Headers may be updated from the communication thread, so the loop is handed to the
            // view auto-invoke and runs on the UI thread.
            DelegateVoidReturnVoidParam a = new DelegateVoidReturnVoidParam(() =>
              {
                  foreach(var i in this.mIViewAutotestUpdateHeaders)
                  {
                      i.UpdateHeader(label);
                  }
              });
            ViewUtilityController.ViewMethodAutoInvokeIfNeeded(a);  
        }

        private void prvProcessReceivedSigmaMessage()
        {
            // Only one received message is handled at a time. The finally block always re-enables
            // reception, including after the early return for an empty message and after any
            // exception.
            lock (objlockSigmaRxMsg)
            {
                try
                {

                    // Reads the pending message from the comms object that was last set through
                    // ChangeSigmaCommunication.
                    SigmaMsgData rxedSigmaMsgData = ModelMediatorFacade.SigmaComms.GetSigmaMessage();
                    // A null message or one with zero data bytes is dropped. Reception is still
                    // re-enabled by the finally block.
                    if (rxedSigmaMsgData == null || rxedSigmaMsgData.LenOfDataArray == 0)
                    {
                        return;
                    }
                    DebuggerFactory.DefaultDebugger.WriteLine("Sigma Msg Rx:" + rxedSigmaMsgData.MessageType.ToString());
                    // Only TestSettingsReset and RemoteViewData have cases. Any other type does
                    // nothing, and reception is then re-enabled by the finally block.
                    switch (rxedSigmaMsgData.MessageType)
                    {
                        case SigmaCommMsgType.TestSettingsReset:
                            // If deserialization gives null, the first field access below throws,
                            // the catch drops the exception, and the finally still re-enables
                            // reception. The blocks that follow are independent, so one message
                            // can push settings, apply a label, raise a duplicate prompt and ask
                            // for validation, in that order.
                            SigmaCommData toReadSigmaCommData = MemoryStreamHelper.GetObjectFromArrayByte<SigmaCommData>(rxedSigmaMsgData.DataBytes);


                            // The far end's settings are applied in this order: system clock, test
                            // settings, label settings, project settings, then system settings.
                            // Only the length unit and date format are copied into the local
                            // system settings; every other system setting keeps its current value.
                            if (toReadSigmaCommData.bPushSettingToRemote)
                            {
                                var remote = toReadSigmaCommData.DataRemote;
                                ModelMediatorFacade.SigmaDateTime.SetSystemUtcTime(remote.dateTime);
                                ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(remote.ConsolidatedData);
                                ModelMediatorFacade.LabelSettingData.PushDataToMemoryAndFile(remote.LabelData);
                                ModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(remote.ProjectSetting);

                                SystemSettingsData s = ModelMediatorFacade.ManagedSystemSetting.FetchData();
                                s.LengthMetricUnit = remote.LengthMetricUnit;
                                s.DateTimeFormat = remote.DateTimeFormat;
                                ModelMediatorFacade.ManagedSystemSetting.PushDataToMemoryAndFile(s);

                                // Views are refreshed only after all pushed settings are stored,
                                // so they never show a partial mix.
                                RefreshViews_ForceRefresh();

                            }

                            // Runs after any settings push in the same message, so the file-based
                            // check below reads label settings that may have just been replaced.
                            if (toReadSigmaCommData.bPushRemoteLabel)
                            {
                                var receivedLabel = toReadSigmaCommData.LabelToSend;
                                var currSigmaLabelVar = ModelMediatorFacade.LabelSettingData.FetchData();
                                // Read once here. Both the local choice of label and the branch
                                // for an already-saved result use this value.
                                var isFileBasedLabeling = currSigmaLabelVar.IsFileBasedLabeling();
                                // A received label is applied to the current result only while
                                // that result is unsaved. Once it is saved, only the file-based
                                // remote branch below still applies it.
                                if (receivedLabel != null && (AutoTestOps.AutoTestOpsStatus.ResultSaved == false))
                                {

                                    // The local unit saves the result to its database under the
                                    // label, then pushes its settings back. The remote unit only
                                    // takes the label for display and is marked saved only when
                                    // the sender says the result is saved.
                                    if (this.mIsLocal)
                                    {
                                        ViewKeyboardInputBox.CloseKeyBoardInput();
                                        string label = null;
                                        // With file-based labelling, the local unit's own current
                                        // label wins over the received one.
                                        if (isFileBasedLabeling)
                                        {
                                            var trimmedLabel=ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                                            label = trimmedLabel;
                                        }
                                        else
                                        {
                                          label = StringHelper.SafeTrimmer( receivedLabel.Label);
                                        }
                                        SigmaTestResult toSave =  StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
                                        toSave.autotestInfoCommonManaged.CableLabel = label;
                                        // The label must be set on the result before the headers
                                        // update and before the save, so the stored record and the
                                        // displayed header carry the same label.
                                        AutotestCommonSaving.UpdateCurrentlabelandheader();
                                        setAutotestHeaders(label);
                                        // The save runs before the saved flag is set. If saving
                                        // throws, the result stays unsaved, the remaining steps
                                        // are skipped and the catch drops the message.
                                        DatabaseControllerOps.PerformDatabaseResultSaving(toSave);

                                        setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse();
                                        ModelMediatorFacade.PushMessageController.PushSettingsToRemote();

                                    }
                                    else
                                    {
                                        ViewKeyboardInputBox.CloseKeyBoardInput();
                                        // The remote unit uses the received label whether or not
                                        // file-based labelling is on.
                                        string label = StringHelper.SafeTrimmer( receivedLabel.Label);
                                        SigmaTestResult toSet = StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
                                        toSet.autotestInfoCommonManaged.CableLabel = label;
                                        setAutotestHeaders(label);
                                        // Worked case: with isSaved false, this unit's result
                                        // stays unsaved and shows the new header, so it can still
                                        // be saved later; with isSaved true, it is marked saved
                                        // and the button save states are cleared.
                                        if (receivedLabel.isSaved)
                                        {
                                            setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse();
                                        }

                                    }
                                }
                                else if (receivedLabel != null)
                                {
                                    // When the result is already saved, only a remote unit using
                                    // file-based labelling still takes the label, so its header
                                    // follows the list position.
                                    if (isFileBasedLabeling && !mIsLocal)
                                    {
                                        ViewKeyboardInputBox.CloseKeyBoardInput();
                                        string label = StringHelper.SafeTrimmer( receivedLabel.Label);
                                        SigmaTestResult toSet = StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
                                        toSet.autotestInfoCommonManaged.CableLabel = label;
                                        setAutotestHeaders(label); 
                                        if (receivedLabel.isSaved)
                                        {
                                            setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse();
                                        }
                                    }
                                }
                            }
                            // The duplicate-label prompt is shown only on the remote unit. The
                            // message box runs through the view auto-invoke so it is built on the
                            // UI thread.
                            if (!mIsLocal)
                            {
                                // Only UserSelectionLabelDup has a case; any other value that is
                                // not None is ignored.
                                if (toReadSigmaCommData.labelDuplicateCommDataOp != LabelSigmaCommDataOpE.None)
                                {
                                    switch (toReadSigmaCommData.labelDuplicateCommDataOp)
                                    {

                                        case LabelSigmaCommDataOpE.UserSelectionLabelDup:
                                            // Read outside the delegate, so a null LabelToSend
                                            // throws here and the catch drops it. The delegate
                                            // captures this local.
                                            var label = toReadSigmaCommData.LabelToSend.Label;
                                            DelegateVoidReturnVoidParam confirmDuplicateLabel = new DelegateVoidReturnVoidParam(() =>
                                            {
                                                // The caption is empty; the text is the localized
                                                // string with the label filled in as its format
                                                // argument.
                                                var answer = ModelMediatorFacade.SigmaMessageBox.ShowMessageBox("",
                                                    string.Format(ModelMediatorFacade.LanguageMgrController.GetString
                                                    (LanguageKey.shot_label_exists_ignoring), label), MessageBoxIcon.Exclamation,
                                                    MessageBoxButtons.YesNo);
                                                // Only a yes answer marks the result saved and sends
                                                // the label back to the far end; a no answer leaves
                                                // the result unsaved.
                                                if (ViewUtilityCrossCut.IsDialogResultOkOrYes(answer))
                                                {
                                                    setAutotestHeaders(label);
                                                    setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse();

                                                    ModelMediatorFacade.PushMessageController.PushLabelToFarEnd(label, true,false);
                                                }
                                            });
                                            ViewUtilityController.ViewMethodAutoInvokeIfNeeded(confirmDuplicateLabel);
                                            break;
                                    }

                                }

                            }
                            // The local unit checks a label proposed by the remote against its
                            // database. If the label exists, the remote is told; otherwise the
                            // result is saved under that label and the label is echoed back.
                            if (mIsLocal && toReadSigmaCommData.bLabelFromRemoteForValidation)
                            {
                                var labelToValidate = toReadSigmaCommData.LabelToSendForValidation.Label;
                                // The lookup runs against this unit's database. The far end learns
                                // the outcome only through the push calls below.
                                var labelExists = ModelMediatorFacade.Db.CheckIfLabelIdExist(labelToValidate);
                                if (labelExists)
                                {
                                    ModelMediatorFacade.PushMessageController.InformRemoteThatLabelAlreadyExist(labelToValidate);
                                }
                                else
                                {
                                    // The open message box is closed before saving, so the save
                                    // and the header update are not hidden behind it.
                                    ModelMediatorFacade.SigmaMessageBox.CloseAsync();
                                    var toSave = StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
                                    toSave.autotestInfoCommonManaged.CableLabel = labelToValidate;
                                    AutotestCommonSaving.UpdateCurrentlabelandheader();
                                    setAutotestHeaders(labelToValidate);

                                    DatabaseControllerOps.PerformDatabaseResultSaving(toSave);
                                    setResultToSavedAndCloseKeyboardAndSetAllAutotestButtonSaveToFalse();
                                    ModelMediatorFacade.PushMessageController.PushLabelToFarEnd(labelToValidate, true,true);
                                }
                            }

                            break;
                        case SigmaCommMsgType.RemoteViewData:
                            // Uses the same DataBytes field as the settings message; only the
                            // message type decides how the bytes are read.
                            RemoteViewData deserializedRmData= MemoryStreamHelper.GetObjectFromArrayByte<RemoteViewData>(rxedSigmaMsgData.DataBytes);
                            // A view-data message with no overview fields is ignored, and the data
                            // views are not refreshed.
                            if (deserializedRmData != null && deserializedRmData.dataViewFieldsOverview != null)
                            {
                              // The data views are refreshed only after the update returns, so
                              // they read the new remote data.
                              this.ModelMediatorFacade.RemoteViewDataTransferController.UpdateRemoteViewData(deserializedRmData,false);
                                RefreshViews_ForceRefreshData();
                            }

                            break;
                    }

                }
#pragma warning disable
                catch(Exception e)
                {
                }
#pragma warning restore
                finally
                {
                    ModelMediatorFacade.SigmaComms.FlushMessagesAndEnableNewRxReception();
                }
            }
        }
        public ABaseControllerOps ControllerOps
        {
            get
            {
                return mIControllerOps;
            }
        }
        /// <summary>
        /// Shutdown runs once; the interlocker makes later calls no-ops. The database is closed
        /// first, then audio is disposed, then the event thread is stopped, then the test is
        /// exited, and last the master view is closed.
        /// </summary>
        public void ControllerOps_ShutdownActionController()
        {
            // Worked case: if two threads call at once, only the one whose CheckLockAndSetIfFree
            // returns true runs the steps, and the other returns at once.
            if (interlockerShutdown.CheckLockAndSetIfFree())
            {
                // Only the database is checked for null here; the audio controller, the hardware
                // facade and the master view must all exist.
                if (ModelMediatorFacade.Db != null)
                {
                    ModelMediatorFacade.Db.closeAndDiposeDbConnection();
                }
                ((IDisposable)ModelMediatorFacade.AudioController).Dispose();
                ModelMediatorFacade.DalrovoFacade.Common.StopEventThread();
                ModelMediatorFacade.DalrovoFacade.Common.ExitTest();
                mIViewMasterView.Exit();
            }
        }
        private void shutdownAfterDelay()
        {
            // Waits 10 ms, then runs the one-time shutdown.
            Thread.Sleep(10);
            ControllerOps_ShutdownActionController();
        }
     
        private void completeProbeCalibration()
        {
            // The calibration-done state is set first and given 300 ms before the near-end pass is
            // reported.
            ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Probe_Calibration);
            // The sleep blocks the calling thread for the full 300 ms.
            Thread.Sleep(300);
            AutoTestOps.setReferenceCompleted(SetReferenceCompletedE.NearEndPass);
        }
      
        private void startToning()
        {
            // Tone output is switched on only from the main menu; in any other state nothing
            // happens.
            if (ModelMediatorFacade.StateMachineController.GetCurrentState() == UIStates.ProgressUi)
            {
                ModelMediatorFacade.StateMachineController.SetCurrentState (UIStates.ToningUi);
                ModelMediatorFacade.ToneGeneratorOps.SetToneEnableStatus(true);        
            }
        }

        private void startToneWiremap()
        {
            // Wiremapping is enabled before the state changes to the tone wiremap screen.
            ModelMediatorFacade.ToneGeneratorOps.SetWiremappingStatus(true);
            ModelMediatorFacade.StateMachineController.SetCurrentState (UIStates.WiremapProgressUi);
       
        }
        private void showProgressUi()
        {
            ModelMediatorFacade.StateMachineController.SetCurrentState( UIStates.ProgressUi);
        }


        /// <summary>
        /// Setter object for the controller's private view and service fields, used after
        /// construction. Change and Set methods replace the held reference; Add methods append to a
        /// list once and ignore null.
        /// </summary>
        public class ControllerStrategyChanger
        {
            private AbstractGenericActionController mAbstractController;
            public ControllerStrategyChanger(AbstractGenericActionController abstractGenericActionController)
            {
                mAbstractController = abstractGenericActionController;
            }
            #region StratChanger

            /// <summary>
            /// Must be set before a test completes in the Autotest device state, because completion
            /// calls AutosaveProcessing on it.
            /// </summary>
            public void ChangeAutotestEventFinishNotification(AutotestEventFinishNotification a)
            {
                mAbstractController.mAutotestEventFinishNotification = a;
            }
            public void SetIViewCloudButtonOps(IViewCloudButtonOps i)
            {
                mAbstractController.mIViewCloudButtonOps = i;
            }
            public void SetIViewToneOps(IViewToneOps i)
            {
                mAbstractController.mIViewToneOps = i;
            }
            public void SetIViewToolOps(IViewToolsOps i)
            {
                mAbstractController.mIViewToolsOps = i;
            }
            /// <summary>
            /// Null entries and entries already in the list are ignored, so each view is notified
            /// at most once.
            /// </summary>
            public void AddAutotestUpdateHeaders(IViewAutotestUpdateHeaders v)
            {
                if (v != null)
                {
                    // Contains compares with Equals, so a view that overrides Equals can count as
                    // already present.
                    if (!mAbstractController.mIViewAutotestUpdateHeaders.Contains(v))
                    {
                        mAbstractController.mIViewAutotestUpdateHeaders.Add(v);
                    }
                }
            }
            public void ChangeMessageBoxView(IViewMessageBox v)
            {
                mAbstractController.mIViewMessageBox = v;
            }
            public void ChangeTopBarView(IViewTopBar v)
            {
                mAbstractController.mIViewTopBar = v;
            }
            /// <summary>
            /// The master view is used by MasterView_ForceRefresh and by the final Exit call during
            /// shutdown.
            /// </summary>
            public void ChangeMasterView(IViewMasterView v)
            {
                mAbstractController.mIViewMasterView = v;
            }
            public void ChangeViewLearnNvp(IViewLearnViewNvp v)
            {
                mAbstractController.mIViewLearnViewNvp = v;
            }
            public void ChangeViewInspectionProbe(IViewInspectionProbe v)
            {
                mAbstractController.mIViewInspectionProbe = v;
            }
            public void ChangeViewPowerMeter(IViewPowerMeterUpdate v)
            {
                mAbstractController.mIViewPowerMeter = v;
            }
            /// <summary>
            /// Switching autotest ops also replaces the common hardware facade, so the two always
            /// belong to the same test family.
            /// </summary>
            public void ChangeMPOAutotestOps()
            {
                mAbstractController.mIAutoTestOps = new MPOAutotestControllerOps(mAbstractController);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common = new FiberWareMPO();                

            }
            public void ChangeFiberAutotestOps()
            {
                mAbstractController.mIAutoTestOps = new FiberAutotestControllerOps(mAbstractController);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common = new FiberWareFx();
            }

            public void ChangeViewMPOReference(IViewMPOReferenceUpdate v)
            {
                mAbstractController.mIViewMPOReferenceUpdate = v;
            }
            /// <summary>
            /// The copper and fiber reference completions call AfterSetReference on this view, so
            /// it must be set before a reference completes.
            /// </summary>
            public void ChangeViewSetReferenceUpdate(IViewSetReferenceUpdate v)
            {
                mAbstractController.mIViewSetReferenceUpdate = v;
            }
            
            /// <summary>
            /// The start handlers begin autotests through InitiateAutoTestFromEvent on this object,
            /// so it must be set before a start event arrives.
            /// </summary>
            public void ChangeTouchLensOperation(IControllerTouchLensOperation c)
            {
                mAbstractController.mIControllerTouchLensOperation = c;
            }
            /// <summary>
            /// The new communication object is given to both the facade and the push controller so
            /// that sending and receiving use the same channel.
            /// </summary>
            public void ChangeSigmaCommunication(ISigmaComm c)
            {
                mAbstractController.ModelMediatorFacade.SigmaComms = c;
                mAbstractController.ModelMediatorFacade.PushMessageController.SetISigmaComm(c);
            }

            /// <summary>
            /// Same guard as the other Add methods: null entries and duplicates are skipped.
            /// </summary>
            public void AddIViewTestButton(IViewAutoTestButton t)
            {
                if (t != null)
                {
                    if (!mAbstractController.mListIViewAutoTestButton.Contains(t))
                    {
                        mAbstractController.mListIViewAutoTestButton.Add(t);
                    }

                }
            }
            /// <summary>
            /// Registers a view for value refreshes, at most once.
            /// </summary>
            public void AddAutoRefreshViews(IViewAutoRefreshValueDisplay v)
            {
                if (v != null)
                {
                    if (!mAbstractController.mListIViewAutoRefreshDisplayValue.Contains(v))
                    {
                        mAbstractController.mListIViewAutoRefreshDisplayValue.Add(v);
                    }

                }
            }
            /// <summary>
            /// Registers a view for data refreshes after remote view data arrives, at most once.
            /// </summary>
            public void AddAutoRefreshViewData(IViewAutoRefreshValueDisplay v)
            {
                if (v != null)
                {
                    if (!mAbstractController.mListIViewAutoRefreshDisplayData.Contains(v))
                    {
                        mAbstractController.mListIViewAutoRefreshDisplayData.Add(v);
                    }

                }
            }
            #endregion
        }
        #region IViewOps
        /// <summary>
        /// Thin adapter over the top bar. Each call reads the controller's current top bar at that
        /// moment.
        /// </summary>
        public class ViewOpsV1 : IViewOps
        {
            private AbstractGenericActionController controller;
            public ViewOpsV1(AbstractGenericActionController a)
            {
                controller = a;
            }
            public void SetViewBatteryReading()
            {
                // Reads fresh dual-device info from the hardware and passes on only the near
                // device's power status.
                DualDeviceInfoManaged r = controller.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                controller.mIViewTopBar.SetBatteryLevel(r.NearDeviceInfo.powerStatus);
            }
            public void SetBluetoothVisibility(bool a)
            {
                controller.mIViewTopBar.SetBluetoothVisibility(a);
            }
            public void HeaderDateTimeRefresh()
            {
                controller.mIViewTopBar.RefreshDateTime();
            }
        }
        #endregion

        /// <summary>
        /// Holds the language-change hook; LanguageChange starts out null.
        /// </summary>
        public class Facade
        {
            private AbstractGenericActionController mController;
            private IChangeLanguage mIChangeLanguage;
            public Facade(AbstractGenericActionController a)
            {
                mController = a;
            }
            public IChangeLanguage LanguageChange
            {
                get
                {
                    return mIChangeLanguage;
                }
                set
                {
                    mIChangeLanguage = value;
                }
            }
        }

        /// <summary>
        ///  CU & SH
        /// </summary>
        public abstract class ABaseControllerOps
        {
            private AbstractGenericActionController mGenericController;
            /// <summary>
            /// Plain bools with no lock, and both start false. PerformAutoTest therefore refuses to
            /// run until something calls SetControllerReadyState(true).
            /// </summary>
            private bool isBusyAtAutoTest;
            private bool isControllerReady;
            public ABaseControllerOps(AbstractGenericActionController a)
            {
                mGenericController = a;
            }

            /// <summary>
            /// Hooks used by Initialize. Copper builds its lookup tables, loads the limit file and
            /// sets autotest-on-connect. Fiber only loads the limit file. MPO does none of the
            /// three.
            /// </summary>
            protected abstract void protInitLookupTables();
            protected abstract bool protHasAutotestOnConnect();
            protected abstract bool protShouldLoadLimitFile();
            /// <summary>
            /// The limit file and the autotest-on-connect toggle are handled only on the local
            /// unit. This method always returns Sucess.
            /// </summary>
            public SynelorError Initialize()
            {
                // Locality here comes from UnitInfo, not from the flag passed to the controller
                // constructor.
                bool isLocal = mGenericController.ModelMediatorFacade.UnitInfo.IsLocal();
                // These four steps run on every unit, local or remote, in this order: power
                // settings, audio settings, lookup tables, then the battery reading.
                mGenericController.ModelMediatorFacade.SystemSettingsOps.SetSleepAndAutoPowerOff();
                mGenericController.ModelMediatorFacade.AudioController.SetAudioSettings();
                protInitLookupTables();
                mGenericController.ViewOps.SetViewBatteryReading();

                if (isLocal)
                {
                    // Fetched only for the autotest-on-connect toggle below.
                    ConsolidatedSettings consolidatedSettings = mGenericController.ModelMediatorFacade.ManagedTestSetting.FetchData();

                    if (protShouldLoadLimitFile() == true)
                    {
                        mGenericController.ModelMediatorFacade.LimitLoader.LoadLimitFile();
                    }
                    if (protHasAutotestOnConnect())
                    { 
                        // Worked case: a local copper unit with StartAutoTestOnConnect true passes
                        // true to the hardware, while a local fiber unit skips this call because
                        // its hook returns false.
                        mGenericController.ModelMediatorFacade.DalrovoFacade.Common.ToggleAutoTestOnConnection(consolidatedSettings.TestSettingsCu.StartAutoTestOnConnect);
                    }
                    // The Tools menu has registered its buttons by now: dongles there at start.
                    mGenericController.handOnDonglePresence();
                }

                return SynelorError.SYNELOR_NO_ERROR;

            }
            /// <summary>
            /// Always returns true, whatever the ready flag says.
            /// </summary>
            public bool IsControllerReadyToReceiveEvents()
            {
                return true;
            }
            public bool ControllerBusyAtAutotest()
            {
                return isBusyAtAutoTest;
            }
            /// <summary>
            /// Busy and ready are separate flags. PerformAutoTest clears ready and sets busy, and
            /// completion, abort, timeout and reference completion clear busy and set ready.
            /// </summary>
            public void SetBusyAtAutoTestFlag(bool s)
            {
                isBusyAtAutoTest = s;
            }
            public void SetControllerReadyState(bool state)
            {
                isControllerReady = state;
            }
            public bool IsControllerReady()
            {
                return isControllerReady;
            }


        }
        class CopperControllerOps : ABaseControllerOps
        {
            private AbstractGenericActionController mGenericController;
            public CopperControllerOps(AbstractGenericActionController a) : base(a)
            {
                mGenericController = a;
            }

            protected override void protInitLookupTables()
            {
                // Builds the copper post-processing lookup tables during Initialize.
                CopperPostProcessing.initLookupTables();
            }

            /// <summary>
            /// Copper is the only family that sets autotest-on-connect during Initialize.
            /// </summary>
            protected override bool protHasAutotestOnConnect()
            {
                return true;
            }

            protected override bool protShouldLoadLimitFile()
            {
                return true;
            }
        }

        class FiberControllerOps : ABaseControllerOps
        {
            private AbstractGenericActionController mGenericController;
            public FiberControllerOps(AbstractGenericActionController a) : base(a)
            {
                mGenericController = a;
            }

            protected override void protInitLookupTables()
            {
            }

            protected override bool protHasAutotestOnConnect()
            {
                return false;
            }

            protected override bool protShouldLoadLimitFile()
            {
                return true;
            }
        }
        class MPOControllerOps : ABaseControllerOps
        {
            private AbstractGenericActionController mGenericController;
            public MPOControllerOps(AbstractGenericActionController a) : base(a)
            {
                mGenericController = a;
            }

            protected override void protInitLookupTables()
            {
            }

            protected override bool protHasAutotestOnConnect()
            {
                return false;
            }

            protected override bool protShouldLoadLimitFile()
            {
                return false;
            }
        }
        /// <summary>
        /// Copper autotest family. protConstructorInit stores the controller and starts with the
        /// result marked as saved.
        /// </summary>
        public class CopperAutotestControllerOps : ABaseAutotestControllerOps
        {

            public CopperAutotestControllerOps(AbstractGenericActionController a)
            {
                protConstructorInit(a);
            }
            public override void ActOnAutotestStartedEvent()
            {
                ActOnAutotestStartedEventCopper(true);
            }


            /// <summary>
            /// Called from Tools. Settings are pushed first so the hardware uses the current cable
            /// data. The WiremapFromTools device state makes completion skip autosave, because only
            /// the Autotest state saves. The result is marked unsaved before the wiremap starts.
            /// </summary>
            public override void performWiremapFromTools()
            {
                mAbstractController.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.WiremapFromTools;
                mAbstractController.AutoTestOps.SetResultToUnSaved();
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Copperware.ToolsWiremap();
            }
            /// <summary>
            /// Every field is filled into the marshalled structure before Dispose is called at the
            /// end; keep Dispose last.
            /// </summary>
            public override void protPushManagedTestSettingsToTestSettingsUnmanaged()
            {
                ConsolidatedSettings consolidatedSettings = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                // GetStructure below returns the structure this marshaller manages, and its fields
                // are set before Dispose is called.
                UnmanagedDataMarshaller<CopperTestSettings> marshaller = new UnmanagedDataMarshaller<CopperTestSettings>(true, UnmanageDataMarshallerTypeE.CopperTestSettings);
                Byte cableImpedance = consolidatedSettings.TestSettingsCu.cableDbData.impedance;

                CopperTestSettings copperTestSettings = marshaller.GetStructure();
                // The test mode and the configuration are fixed defaults; only the options and the
                // cable and connector data come from settings.
                copperTestSettings.testMode = AutotestMode.Default;

                copperTestSettings.iNVP = consolidatedSettings.TestSettingsCu.cableDbData.NVP;
                copperTestSettings.testConfiguration = TestConfiguration.Default;
                // Each boolean setting becomes 1 or 0 in the native structure.
                copperTestSettings.testOption.bTERAWiremapEnabled = consolidatedSettings.TestSettingsCu.TERAWiremapEnabled ? 1 : 0;
                copperTestSettings.testOption.bMarginalPassEnabled = consolidatedSettings.TestSettingsCu.MarginalPassFailEnabled ? 1 : 0;
                copperTestSettings.testOption.b3dbRuleEnabled = consolidatedSettings.TestSettingsCu.ThreeDbRuleEnabled ? 1 : 0;
                copperTestSettings.testOption.bLocatorEnabled = consolidatedSettings.TestSettingsCu.LocatorEnabled ? 1 : 0;
                copperTestSettings.testOption.bACwiremapEnabled = consolidatedSettings.TestSettingsCu.ACWiremapEnabled ? 1 : 0;
                copperTestSettings.testOption.bSavePhaseData = consolidatedSettings.TestSettingsCu.SavePhaseDataEnabled ? 1 : 0;
                copperTestSettings.testOption.bWiremapTestEnabled = consolidatedSettings.TestSettingsCu.WiremapEnabled ? 1 : 0;
                copperTestSettings.testOption.bSingleEndedTestEnabled = consolidatedSettings.TestSettingsCu.SingleEndedTestEnabled ? 1 : 0;
                copperTestSettings.cableInfo.cableGrade = consolidatedSettings.TestSettingsCu.cableDbData.PerformanceGrade;
                copperTestSettings.cableInfo.cableImpedance = cableImpedance;
                copperTestSettings.cableInfo.cableType = consolidatedSettings.TestSettingsCu.cableDbData.CableType;
                copperTestSettings.testOption.bDirectAttachEnabled = consolidatedSettings.TestSettingsCu.DirectAttachEnabled ? 1 : 0;
                // The crossover test is turned on only when crossover is set to Manual.
                copperTestSettings.testOption.bCrossOverTestEnabled = consolidatedSettings.TestSettingsCu.Crossover == CrossOverE.ENABLED ? 1 : 0;
                // The crossover type is copied whether or not the crossover test is enabled on the
                // line above.
                copperTestSettings.testOption.nCrossOverType = consolidatedSettings.TestSettingsCu.Crossoveroptions;
                copperTestSettings.testOption.bShieldIntegrityTestEnabled = consolidatedSettings.TestSettingsCu.ShieldIntegrityTestEnabled ? 1 : 0;
                copperTestSettings.testOption.bDCRUP2PTestEnabled = consolidatedSettings.TestSettingsCu.DCRUP2PTestEnabled ? 1 : 0;
                // The helper writes the pair-combination string into the fixed cable-pairs byte
                // field.
                string pair_combination = consolidatedSettings.TestSettingsCu.cableDbData.PairComb;
                StringHelper.SendStringToByteArray(copperTestSettings.cableInfo.chCablePairs, pair_combination);
                copperTestSettings.connectorInfo.connectorGrade = consolidatedSettings.TestSettingsCu.connectorDbData.PerformanceGrade;
                copperTestSettings.connectorInfo.connectorType = consolidatedSettings.TestSettingsCu.connectorDbData.ConnectorType;

                marshaller.Dispose();

            }


            /// <summary>
            /// The log tags start at 100 and count up through the method, so each timing line can
            /// be told apart.
            /// </summary>
            public override SigmaTestResult PrepareAndGetSigmaTestResultFromTestResults(TestType test_type)
            {
                int counter = 100;

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside PrepareAndGetSigmaTestResultFromTestResults" + counter++);
           
                // One cloner is used for the final copy of the info container.
                IDeepClone deepClone = IDeepClonerFactory.GetDefaultDeepCloner();
                ConsolidatedSettings s = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                AutoTestInfoCommonManaged a = AutoTestInfoCommonManaged.GetEmptyContainer();
                ProjectSettingsData project = mAbstractController.ModelMediatorFacade.ProjectSettings.FetchData();

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside PrepareAndGetSigmaTestResultFromTestResults" + counter++);


                // The view mind gets the caller's test type. Completion later reads it back to
                // rebuild labelling validation.
                mAbstractController.ModelMediatorFacade.TestViewMind.TestType = test_type;
                var pair_combination = s.TestSettingsCu.cableDbData.PairComb;
                // The stored test type is always Cu, while the view mind receives the caller's
                // test type.
                a.testType = TestType.COPPER;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside PrepareAndGetSigmaTestResultFromTestResults" + counter++);
          
                // A local unit takes the label from the label manager and works out the cable
                // hierarchy. A remote unit takes the label stored in test settings and leaves the
                // hierarchy as the empty container has it.
                if (mAbstractController.mIsLocal)
                {
                    a.CableLabel = mAbstractController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();

                    var labelSettings = mAbstractController.ModelMediatorFacade.LabelSettingData.FetchData();
                    // With file-based labelling, the cable hierarchy is looked up from the
                    // done-list filter and the current label. Otherwise the default hierarchy is
                    // used.
                    if (labelSettings.IsFileBasedLabeling())
                    {
                        var filebasedListDoneData = mAbstractController.ModelMediatorFacade.LabelManagerController.GetFilebasedListDoneData();
                        IDbHierarchyExtractor dbHierarchyExtractor = Sigma.Model.Labeling.DbHierarchyExtractorFactory.GetDefaultDbHierarchyExtractor();
                        CableHierarchy cableHierarchy = dbHierarchyExtractor.GetCableHierarchy(filebasedListDoneData.HierarchyFilter,a.CableLabel);
                        a.cableHierarchy = cableHierarchy;
                    }
                    else
                    {
                        a.cableHierarchy = DefaultDataStorageProvider.Factory_GetCableHierarchy();
                    }
                }
                else
                {
                    a.CableLabel = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData().AutoTestInfoManaged.CableLabel;
                }
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside PrepareAndGetSigmaTestResultFromTestResults" + counter++);
              
                a.siteData = project.SiteData;
                a.chOperator = project.Operator;
                // Limit, cable and connector data are copied straight from the copper test
                // settings.
                a.limitDbData = s.TestSettingsCu.limitDbData;
                a.cableDbData = s.TestSettingsCu.cableDbData;
                a.connectorDbData = s.TestSettingsCu.connectorDbData;

                a.chLicenseName = "Lic";
                a.chRecertified = "N";
                a.cablePairing = s.TestSettingsCu.CablePairingType;

              
                // Empty copper container; only its copper full result and its info field are
                // filled here.
                SigmaTestResult resultSigmaManaged = SigmaTestResult.GetEmptyContainerCu();
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("getCuTestResultsFullManagedFromUnmanagedTestResult 1");

                // Runs the controller's cast-and-convert step, which needs a copper result loaded
                // on the hardware.
                resultSigmaManaged.cuTestResultFullManaged =  mAbstractController.getCuTestResultsFullManagedFromUnmanagedTestResult(a);

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("getCuTestResultsFullManagedFromUnmanagedTestResult 2");

                // Dual device info comes from the converted results, so it must be read after that
                // conversion.
                a.dualDeviceInfoManaged = resultSigmaManaged.cuTestResultFullManaged.Dual_Device_Info;
                // The info is deep-cloned into the result, so later changes to the working
                // container do not reach the stored result.
                resultSigmaManaged.autotestInfoCommonManaged = deepClone.DeepClone<AutoTestInfoCommonManaged>(a);
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside PrepareAndGetSigmaTestResultFromTestResults" + counter++);
              
                // Runs on the assembled result after the cloned info has been attached.
                SigmaTestResultUtilityCopper.UpdateCopperRulesFromAutoTest(resultSigmaManaged);

                // The locator peak is computed only on the local unit.
                if (mAbstractController.mIsLocal)
                    mAbstractController.ModelMediatorFacade.LocatorViewMind.LocatorPeakFromData(resultSigmaManaged);


                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside PrepareAndGetSigmaTestResultFromTestResults" + counter++);
              
                // The finished result is also stored in the results container as coming from the
                // autotest.
                mAbstractController.ModelMediatorFacade.TestResultsContainer.SetTestResult(TestResultContainerOriginE.Autotest, resultSigmaManaged);
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside PrepareAndGetSigmaTestResultFromTestResults" + counter++);
              
                return resultSigmaManaged;


            }


            protected override void protInterfaceSwitch()
            {
                // Switches the display to the copper group before the test starts.
                mAbstractController.InterfaceSwitchingManager.DisplaySwitcher.Switch(TestTypeGroup.COPPER);
            }

            /// <summary>
            /// The button, a remote event and start-on-connect each map to their own copper test.
            /// Any other initiator, including NullValue, throws.
            /// </summary>
            protected override AutoTestType protGetTestTypeOnPerformAutotest()
            {
                AutoTestType testType = AutoTestType.None;

                // Worked case: a RemoteEvent initiator gives the far-end-mode test type, while
                // NullValue, which the previous PerformAutoTest leaves behind, throws.
                switch (AutoTestInitiatorVar)
                {
                    case AutoTestInitiator.Button:
                        testType = AutoTestType.CopperAutotest;
                        break;
                    case AutoTestInitiator.RemoteEvent:
                        testType = AutoTestType.PerformRemoteCopperAutotestFarEndModeInitiatedByLocal;
                        break;
                    case AutoTestInitiator.StartOnConnectEvent:
                        testType = AutoTestType.PerformRemoteCopperAutotestFromNetworkEndInitiatedByRemote;
                        break;
                    default:
                        throw new Exception("Autotest must not happen");
                }

                return testType;
            }

            /// <summary>
            /// A copper reference runs only when the far end is in locator tone mode; otherwise the
            /// user is told to set it. The calibration is run only when performCalib is true;
            /// without it only the state and flags change.
            /// </summary>
            protected override void protPerformSetReferenceIfLocal(bool performCalib,DualDeviceInfoManaged d)
            {
                // Only a far end reported as FAREND_CONNECTED starts the reference. In any other
                // state the user gets an OK box, and no flag, talkset or device state changes.
                if (d.farEndDeviceState == FarEndDeviceState.FAREND_CONNECTED)
                {
                    // The progress box is shown before the flags change, so the user sees progress
                    // while the calibration starts.
                    mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.farendprogress));
                    // Sets busy, turns the talkset off and clears ready; the common completion
                    // step with true undoes all three.
                    protSetRefInProgressFlagSetting(true);
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.SetRef;
                    if (performCalib)
                    {
                        // Settings are pushed before the calibration so it runs with the current
                        // cable data.
                        PushManagedTestSettingsToTestSettingsUnmanaged();

                        // Copper calibrates in a single direction; the fiber reference uses both
                        // directions.
                        mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.PerformCalibration(CalDirection.SINGLE_DIRECTION);
                    }
                }
                else
                {
                    mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.test_on_locator_on_farend));
                }
            }
            /// <summary>
            /// A cross-pair mismatch shows a failure box. NearEndPassProceeding only closes the box
            /// and does not update the view. Values not listed still go through the common
            /// completion step.
            /// </summary>
            public override void setReferenceCompleted(SetReferenceCompletedE s)
            {
                // Worked case: Timedout closes the box and updates the view, while
                // NearEndPassProceeding only closes the box. Every value then resets the flags
                // through the common step.
                switch (s)
                {
                    case SetReferenceCompletedE.NearEndPassCrossPairNotMatching:
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.setref_near_fail));
                        mAbstractController.mIViewSetReferenceUpdate.AfterSetReference(s);

                        break;
                    case SetReferenceCompletedE.NearEndPass:
                    case SetReferenceCompletedE.NearEndFail:
                    case SetReferenceCompletedE.NearEndPassFarendFail:
                    case SetReferenceCompletedE.NearEndPassFarendLoopback:
                    case SetReferenceCompletedE.NearEndPassFarendNotStarted:
                    case SetReferenceCompletedE.Timedout:
                    case SetReferenceCompletedE.NearPassFarend_PairSpecific:
                    case SetReferenceCompletedE.NearEndMergedPassFarendMergedPass:
                    case SetReferenceCompletedE.CrossPairMatchingFailed:
                    case SetReferenceCompletedE.LossOne:
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.CloseAsync();
                        mAbstractController.mIViewSetReferenceUpdate.AfterSetReference(s);
                        break;
                    case SetReferenceCompletedE.NearEndPassProceeding:
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.CloseAsync();
                        break;
                }
                protCommonProcedureOnSetRefCompleted(true);
            }

            /// <summary>
            /// Copper is the only family here whose completion can go to the wiremap page.
            /// </summary>
            protected override bool protHasWiremap()
            {
                return true;
            }
        }


        /// <summary>
        /// Fiber autotest family. Its PrepareAndGet method also handles the power meter and
        /// inspection probe test types.
        /// </summary>
        public class FiberAutotestControllerOps : ABaseAutotestControllerOps
        {
            public FiberAutotestControllerOps(AbstractGenericActionController a)
            {
                protConstructorInit(a);
            }
            public override void ActOnAutotestStartedEvent()
            {
                ActOnAutotestStartedEventFiber(false);

            }
            /// <summary>
            /// Fiber has no Tools wiremap, so this call does nothing.
            /// </summary>
            public override void performWiremapFromTools()
            {
            }

            public override void protPushManagedTestSettingsToTestSettingsUnmanaged()
            {
                ConsolidatedSettings consolidatedSettings = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                UnmanagedDataMarshaller<FiberTestSettings> marsh = new UnmanagedDataMarshaller<FiberTestSettings>(true,
                    UnmanageDataMarshallerTypeE.FiberTestSettings);
                FiberTestSettings fiberTestSettings = marsh.GetStructure();

                // The NVP field receives the cable's refractive index.
                fiberTestSettings.fNVP = consolidatedSettings.TestSettingsFx.fiber_cable.RefractiveIndex;
                // Worked case: a BiDirection test method gives 1, and any other method gives 0.
                fiberTestSettings.fiberTestModeBiDirectional = consolidatedSettings.TestSettingsFx.testMethod == TestMethod.BiDirection ? 1 : 0;
                // One-fiber receive sends loopback 0; any other receive setup sends 1.
                fiberTestSettings.fiberTestModeLoopBack = consolidatedSettings.TestSettingsFx.rxConfig == RxMethod.OneFiber ? (byte)0 : (byte)1;
                fiberTestSettings.fiberTestParameters = consolidatedSettings.TestSettingsFx.fiberTestParameters;
                // The calibration method is stored in the jumper-number field.
                fiberTestSettings.jumperNumbers = consolidatedSettings.TestSettingsFx.calibMethod;
                fiberTestSettings.connectorSpliceData.nSplices = consolidatedSettings.TestSettingsFx.fiber_limit_data.NumSplices;
                // Loss values go through RoundFloatToInt with factor 100 and are then cast to
                // Int16 for the native structure.
                fiberTestSettings.connectorSpliceData.lossPerSplice = (Int16)ConversionUtility.RoundFloatToInt(consolidatedSettings.TestSettingsFx.fiber_limit_data.LossPerSplice, 100);
                fiberTestSettings.connectorSpliceData.nConnectors = consolidatedSettings.TestSettingsFx.fiber_limit_data.NumConnectors;
                fiberTestSettings.connectorSpliceData.lossPerConnector = (Int16)ConversionUtility.RoundFloatToInt(consolidatedSettings.TestSettingsFx.fiber_limit_data.LossPerConnector, 100);
                fiberTestSettings.fiberLimit.lengthLimit = consolidatedSettings.TestSettingsFx.length_limit;
                fiberTestSettings.fiberLimit.linkValidationActive = consolidatedSettings.TestSettingsFx.IsLinkValidation ? (byte)1 : (byte)0;
                // The same wavelength-1 limit is written to both the MM and the SM field, and the
                // wavelength-2 limit is handled the same way below.
                fiberTestSettings.fiberLimit.linkValidationLimitLambda1MM = (Int16)ConversionUtility.RoundFloatToInt(consolidatedSettings.TestSettingsFx.link_validation.loss_wavelength1, 100);
                fiberTestSettings.fiberLimit.linkValidationLimitLambda1SM = (Int16)ConversionUtility.RoundFloatToInt(consolidatedSettings.TestSettingsFx.link_validation.loss_wavelength1, 100);
                fiberTestSettings.fiberLimit.linkValidationLimitLambda2MM = (Int16)ConversionUtility.RoundFloatToInt(consolidatedSettings.TestSettingsFx.link_validation.loss_wavelength2, 100);
                fiberTestSettings.fiberLimit.linkValidationLimitLambda2SM = (Int16)ConversionUtility.RoundFloatToInt(consolidatedSettings.TestSettingsFx.link_validation.loss_wavelength2, 100);
                // Loss/length tests are active exactly when link validation is off, so only one of
                // the two is ever set.
                fiberTestSettings.fiberLimit.lossLengthTestsActive = consolidatedSettings.TestSettingsFx.IsLinkValidation ? (byte)0 : (byte)1;
                // Per-km limits use RoundDecimalToInt with factor 100. Loss1 and Loss2 are each
                // shared by the MM and SM fields.
                fiberTestSettings.fiberLimit.lossPerKmLimitLambda1MM = (Int16)ConversionUtility.RoundDecimalToInt(consolidatedSettings.TestSettingsFx.fiber_limit_data.Loss1, 100);
                fiberTestSettings.fiberLimit.lossPerKmLimitLambda2MM = (Int16)ConversionUtility.RoundDecimalToInt(consolidatedSettings.TestSettingsFx.fiber_limit_data.Loss2, 100);
                fiberTestSettings.fiberLimit.lossPerKmLimitLambda1SM = (Int16)ConversionUtility.RoundDecimalToInt(consolidatedSettings.TestSettingsFx.fiber_limit_data.Loss1, 100);
                fiberTestSettings.fiberLimit.lossPerKmLimitLambda2SM = (Int16)ConversionUtility.RoundDecimalToInt(consolidatedSettings.TestSettingsFx.fiber_limit_data.Loss2, 100);
                // GetBytes throws ArgumentNullException if Name is null, and CopyTo throws
                // ArgumentException if the name is longer than chLimitType.
                Encoding.ASCII.GetBytes(consolidatedSettings.TestSettingsFx.fiber_limit_data.Name).CopyTo(fiberTestSettings.GUIsettings.chLimitType, 0);
                // The limit is adjusted for the probe type currently reported by the near device.
                FiberLimitOpsFactory.DefaultFiberLimitOps.ChangeFiberTestLimit(ref fiberTestSettings.fiberLimit, mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo().NearDeviceInfo.probeInfo.probeType, consolidatedSettings.TestSettingsFx.fiber_limit_data.Name);
                marsh.Dispose();

            }
            public override SigmaTestResult PrepareAndGetSigmaTestResultFromTestResults(TestType test_type)
            {
                // The locals are declared as null and set right below.
                IDeepClone deepClone = null;
                ConsolidatedSettings s = null;
                AutoTestInfoCommonManaged a = null;
                DualDeviceInfoManaged dd = null;
                ProjectSettingsData projectData = null;
                bool isSmartProbe = false;
                deepClone = IDeepClonerFactory.GetDefaultDeepCloner();
                s = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                a = AutoTestInfoCommonManaged.GetEmptyContainer();
                // Device info is read twice in this method: here for the MM or SM choice, and
                // again below for the stored clone.
                dd = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                projectData = mAbstractController.ModelMediatorFacade.ProjectSettings.FetchData();
                // Decides which wavelength pair is recorded below.
                isSmartProbe = mAbstractController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberSMProbe();
                mAbstractController.ModelMediatorFacade.TestViewMind.TestType = test_type;
                // MM or SM comes from the near probe type. The power meter and inspection then
                // override it.
                a.testType = FiberDictionary.IsMMProbe(dd.NearDeviceInfo.probeInfo.probeType) ? TestType.FIBER_MM : TestType.FIBER_SM;
                // Worked case: POWER_METER with an MM probe gives POWER_METER, and FIBER_MM with
                // an SM probe gives FIBER_SM.
                a.testType = test_type == TestType.POWER_METER ? test_type : a.testType;
                a.testType = test_type == TestType.INSPECTION_PROBE ? test_type : a.testType;


                // A local unit takes the label from the label manager, and a remote unit takes the
                // one stored in test settings. Unlike copper, both then copy the hierarchy from
                // test settings.
                if (mAbstractController.mIsLocal)
                {
                    a.CableLabel = mAbstractController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                   
                }
                else
                {
                    a.CableLabel = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData().AutoTestInfoManaged.CableLabel;
                }
                a.siteData = projectData.SiteData;
                a.chOperator = projectData.Operator;
                a.chLicenseName = "Lic";
                a.chRecertified = "N";

                DualDeviceInfoManaged dual = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                // A deep clone, so later device-info reads do not change the stored result.
                a.dualDeviceInfoManaged = deepClone.DeepClone(dual);

                var fibersettings = s.TestSettingsFx;


                a.cableHierarchy = s.AutoTestInfoManaged.cableHierarchy;
                // The limit is named "Link Validation" only when link validation is on and the
                // standard's next-page check passes; otherwise the fiber limit's name is used.
                a.limitDbData = new LimitDbData(
                    fibersettings.IsLinkValidation && FiberLimitOpsFactory.DefaultFiberLimitOps.ShowNextFiberStandardPage(s.TestSettingsFx.fiber_limit_data.Name, s.TestSettingsFx.fiber_limit_data.StandardType)
                        ? "Link Validation" : fibersettings.fiber_limit_data.Name,
                    fibersettings.IsLinkValidation && FiberLimitOpsFactory.DefaultFiberLimitOps.ShowNextFiberStandardPage(s.TestSettingsFx.fiber_limit_data.Name, s.TestSettingsFx.fiber_limit_data.StandardType)
                        ? "Link Validation" : fibersettings.fiber_limit_data.Name,
                    false);

                a.cableDbData = CableDbData.GetContainer();
                a.cableDbData.Name = fibersettings.fiber_cable.Name;
                a.cableDbData.Manufacturer = fibersettings.fiber_cable.Manufacturer;
                // Worked case: an SMF cable maps to SMF, and every other fiber cable type maps to
                // MMF.
                a.cableDbData.CableType = fibersettings.fiber_cable.CableType == FiberCableType.SMF ? CableConnectorType.SMF : CableConnectorType.MMF;

                // A grade not listed keeps the CableMmM default. The connector grade is set equal
                // to the cable grade.
                TestLimitGrade g = TestLimitGrade.OM1_50;
                // Worked case: OM4 maps to OM4, Unspecified maps to OS2, and a grade missing from
                // the switch keeps the OM1_50 start value.
                switch (fibersettings.fiber_cable.PerformanceGrade)
                {
                    case FiberCableGradeType.OM1_50:
                        g = TestLimitGrade.OM1_50;
                        break;
                    case FiberCableGradeType.OM1_625:
                        g = TestLimitGrade.OM1_625;
                        break;
                    case FiberCableGradeType.OM2_50:
                        g = TestLimitGrade.OM2_50;
                        break;
                    case FiberCableGradeType.OM3:
                        g = TestLimitGrade.OM3;
                        break;
                    case FiberCableGradeType.OM4:
                        g = TestLimitGrade.OM4;
                        break;
                    case FiberCableGradeType.OM5:
                        g = TestLimitGrade.OM5;
                        break;
                    case FiberCableGradeType.OS1:
                        g = TestLimitGrade.OS1;
                        break;
                    case FiberCableGradeType.OS1a:
                        g = TestLimitGrade.OS1a;
                        break;
                    case FiberCableGradeType.OS2:
                        g = TestLimitGrade.OS2;
                        break;
                    case FiberCableGradeType.Unspecified:
                        g = TestLimitGrade.OS2;
                        break;
                }
                a.cableDbData.PerformanceGrade = g;

                a.connectorDbData = ConnectorDbData.GetContainer();
                // Fiber results store an empty connector name and manufacturer.
                a.connectorDbData.Name = "";
                a.connectorDbData.Manufacturer = "";
                a.connectorDbData.PerformanceGrade = g;

                // Empty fiber container; the test type below decides which full-result field gets
                // filled.
                SigmaTestResult resultSigmaManaged = SigmaTestResult.GetEmptyContainerFx();

                // FIBER_MM and POWER_METER read the fiber result from the hardware.
                // INSPECTION_PROBE reads the probe result and uses the inspection profile as its
                // limit name. Other types fill neither field here.
                if ((test_type == TestType.FIBER_MM) || (test_type == TestType.POWER_METER))
                {
                    resultSigmaManaged.fxTestResultFullManaged = getTestResultsFullManagedFromUnmanagedTestResult();
                }
                else if (mAbstractController.ModelMediatorFacade.TestViewMind.TestType == TestType.INSPECTION_PROBE)
                {

                    resultSigmaManaged.ipTestResultFullManaged = getInspectionProbeTestResultsFullManagedFromUnmanagedTestResult();
                    a.limitDbData.LimitName = s.TestSettingsFx.inspection_profile;
                    a.limitDbData.LimitStd = s.TestSettingsFx.inspection_profile;
                }
                // When bit 0 of the summary's test parameters is set, "Network Limits" replaces
                // any limit name chosen earlier, including an inspection profile.
                if ((resultSigmaManaged.fxTestResultFullManaged.fiber_test_result_summary.fiberTestParameters & 1) != 0)
                {
                    a.limitDbData.LimitName = "Network Limits";
                    a.limitDbData.LimitStd = "Network Limits";
                }
                FiberTestResultConfigurationManaged conf = resultSigmaManaged.fxTestResultFullManaged.fiber_test_result_configuration;
                conf.calibMethod = s.TestSettingsFx.calibMethod.ToString();
                conf.testMethod = s.TestSettingsFx.testMethod;
                conf.rxConfig = s.TestSettingsFx.rxConfig;
                conf.splice = s.TestSettingsFx.fiber_limit_data.NumSplices;
                conf.connectors = s.TestSettingsFx.fiber_limit_data.NumConnectors;
                // Connector and splice losses use the same rounding call as the native settings
                // push, so the stored and the sent values match.
                conf.connectorLoss = (Int16)ConversionUtility.RoundFloatToInt(s.TestSettingsFx.fiber_limit_data.LossPerConnector, 100);
                conf.splice = s.TestSettingsFx.fiber_limit_data.NumSplices;
                conf.spliceLoss = (Int16)ConversionUtility.RoundFloatToInt(s.TestSettingsFx.fiber_limit_data.LossPerSplice, 100);

                // A power meter result records only the wavelength that was measured and leaves the other
                // at 0. For example, an SM probe at Lambda2 gives wavelength1 0 and wavelength2
                // 1550, and an MM probe at Lambda1 gives 850 and 0.
                if (test_type == TestType.POWER_METER)
                {
                    WavelengthType wL = mAbstractController.ModelMediatorFacade.PowerMeterOps.getWavelengthType();
                    conf.wavelength1 = 0;
                    conf.wavelength2 = 0;
                    if (!isSmartProbe)
                    {
                        if (wL == WavelengthType.WvLow)
                        {
                            conf.wavelength1 = 850;
                        }
                        else
                        {
                            conf.wavelength2 = 1300;
                        }

                    }
                    else
                    {
                        if (wL == WavelengthType.WvLow)
                        {
                            conf.wavelength1 = 1310;
                        }
                        else
                        {
                            conf.wavelength2 = 1550;
                        }
                    }
                }
                else
                {
                    // Any other test type records both wavelengths of the probe: 850 and 1300 when
                    // the probe is not SM, 1310 and 1550 when it is.
                    if (!isSmartProbe)
                    {
                        conf.wavelength1 = 850;
                        conf.wavelength2 = 1300;
                    }
                    else
                    {
                        conf.wavelength1 = 1310;
                        conf.wavelength2 = 1550;
                    }
                }


                // Each result's limit index must equal the saved index at the same position, or an
                // exception is thrown. After the check, limitIdx is rewritten to 1 for an active
                // limit and 0 for an inactive one.
                int count = resultSigmaManaged.fxTestResultFullManaged.fiber_test_result_Detail.Results.Count;
                bool isnetworkEnabled = false;
                // Worked case: with saved indices [3,5], result indices [3,5] and active flags
                // [false,true], enableNetworkActive becomes 1, while result indices [3,6] throw at
                // i = 1. The saved lists need at least as many entries as Results, or indexing
                // them throws.
                for (int i = 0; i < count; i++)
                {
                    FiberNetworkResultsManaged item = resultSigmaManaged.fxTestResultFullManaged.fiber_test_result_Detail.Results[i];

                    if (s.TestSettingsFx.fiberLimitSaved.fiber_network_limit_idx[i] != item.limitIdx)
                    {
                        throw new Exception();
                    }
                    // The stored name comes from the saved limit list, trimmed, not from the
                    // hardware result.
                    item.limit_name = StringHelper.SafeTrimmer( s.TestSettingsFx.fiberLimitSaved.fiber_network_limit[i]);
                    if (s.TestSettingsFx.fiberLimitSaved.lstIsLimitActive[i])
                    {
                        item.limitIdx = 1;
                        isnetworkEnabled = true;
                    }
                    else
                    {
                        item.limitIdx = 0;
                    }
                }
                // set enable network 
                resultSigmaManaged.fxTestResultFullManaged.fiber_test_result_summary.enableNetworkActive = isnetworkEnabled ? 1 : 0;

                // Cloned after every change to a, so the stored copy carries the final limit name.
                resultSigmaManaged.autotestInfoCommonManaged = deepClone.DeepClone<AutoTestInfoCommonManaged>(a);


                // The result is also stored as coming from the autotest, as in the copper path.
                mAbstractController.ModelMediatorFacade.TestResultsContainer.SetTestResult(TestResultContainerOriginE.Autotest, resultSigmaManaged);

                return resultSigmaManaged;
            }
            private FiberTestResultManaged getTestResultsFullManagedFromUnmanagedTestResult()
            {
                // The cast needs the hardware to hold a fiber tier-1 result; any other type throws
                // InvalidCastException.
                FiberTier1TestResult unmanagedFullresults = (FiberTier1TestResult)mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetUnmanagedFullTestResults();
                FiberTestResultManaged managedResults = SigmaTestResultUtilityFiber.UnmanagedTestResultToManagedTestResults(unmanagedFullresults, mAbstractController.mIsLocal);

                return managedResults;
            }

            private InspectionProbeTestResultManaged getInspectionProbeTestResultsFullManagedFromUnmanagedTestResult()
            {
                // Inspection results come from the inspection probe ops, not from the hardware
                // facade's full result.
                InspectionProbeTestResult unmanagedFullresults = mAbstractController.ModelMediatorFacade.InspectionProbeOps.getInspectionProbeTestResult();
                InspectionProbeTestResultManaged managedResults = SigmaTestResultsUtilityIP.UnmanagedTestResultToManagedTestResults(unmanagedFullresults);
                return managedResults;
            }
            protected override void protInterfaceSwitch()
            {
                mAbstractController.InterfaceSwitchingManager.DisplaySwitcher.Switch(TestTypeGroup.FIBER);
            }

            /// <summary>
            /// Button, RemoteEvent and StartOnConnectEvent map to the same test types as in copper.
            /// The three Fx initiators add fiber start, end point and pass-through. Any other
            /// initiator throws.
            /// </summary>
            protected override AutoTestType protGetTestTypeOnPerformAutotest()
            {
                AutoTestType testType = AutoTestType.None;

                switch (AutoTestInitiatorVar)
                {
                    case AutoTestInitiator.Button:
                        testType = AutoTestType.CopperAutotest;
                        break;
                    case AutoTestInitiator.RemoteEvent:
                        testType = AutoTestType.PerformRemoteCopperAutotestFarEndModeInitiatedByLocal;
                        break;
                    case AutoTestInitiator.StartOnConnectEvent:
                        testType = AutoTestType.PerformRemoteCopperAutotestFromNetworkEndInitiatedByRemote;
                        break;
                    case AutoTestInitiator.FxStart:
                        testType = AutoTestType.PerformFxStart;
                        break;
                    case AutoTestInitiator.FxEndpoint:
                        testType = AutoTestType.PerformAutoTestFxEndPoint;
                        break;
                    case AutoTestInitiator.FxPassthrough:
                        testType = AutoTestType.PerformAutoTestFxPassThrough;
                        break;
                    default:
                        throw new Exception("Autotest must not happen");
                }

                return testType;
            }

            protected override void protPerformSetReferenceIfLocal(bool performCalib,DualDeviceInfoManaged d)
            {
           
                // The fiber reference always enters the in-progress state. The reference date is
                // stored to file before settings are pushed and the calibration starts.
                mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.farendprogress));
                protSetRefInProgressFlagSetting(true);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.SetRef;
                if (performCalib)
                {
                    ConsolidatedSettings s = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                    // DateTime.Now stores local time. The date reaches memory and file before the
                    // native settings are pushed.
                    s.TestSettingsFx.setRefDate = DateTime.Now;
                    mAbstractController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(s);
                    PushManagedTestSettingsToTestSettingsUnmanaged();

                    // Fiber calibrates in both directions, where copper and MPO use a single
                    // direction.
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.PerformCalibration(CalDirection.BI_DIRECTION);
                }

            }

            public override void setReferenceCompleted(SetReferenceCompletedE s)
            {
                DelegateVoidReturnVoidParam showNearEndPassModal = null;
                DelegateVoidReturnVoidParam showProcedureContinueModal = null;


                // Settings are pushed again before the completion is handled, so the next test
                // uses the current reference.
                this.PushManagedTestSettingsToTestSettingsUnmanaged();
             
                switch (s)
                {
                    // Worked case: NearEndPass starts a thread that shows the procedure box and
                    // asks for the box to close after 2000 ms. The view update and the flag reset
                    // below then run as for every value.
                    case SetReferenceCompletedE.NearEndPass:
                        if (showNearEndPassModal == null)
                        {
                            showNearEndPassModal = new DelegateVoidReturnVoidParam(() =>
                            {
                                this.mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(this.mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.setref_proc_2));
                            });
                        }
                        // The modal box is shown on its own thread so this call does not block.
                        // CloseAsync(2000) then closes it.
                        Thread thread = ThreadHelper.CreateThread(showNearEndPassModal,true);
                        thread.Start();
                        this.mAbstractController.ModelMediatorFacade.SigmaMessageBox.CloseAsync(2000);
                        
                        break;
                    // Failure values show an OK box. Unlike copper, fiber does not close the box
                    // for NearEndFail here.
                    case SetReferenceCompletedE.NearEndFail:
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.setref_fail));
                        break;
                    case SetReferenceCompletedE.LowCalibration:
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fiber_power_too_low_to_calibrate));
                        break;

                    case SetReferenceCompletedE.ProcedureContinue:
                        if (showProcedureContinueModal == null)
                        {
                            showProcedureContinueModal = new DelegateVoidReturnVoidParam(() =>
                            {
                                mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.setref_proc_2));
                            });
                        }
                        ThreadHelper.CreateThread(showProcedureContinueModal,true).Start();
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.CloseAsync(2000);
                        break;
                    case SetReferenceCompletedE.ManyCalibration:
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fiber_too_many_power_loss_to_calibrate));
                        break;
                }

                // Unlike copper, fiber updates the reference view for every completion value,
                // listed or not.
                mAbstractController.mIViewSetReferenceUpdate.AfterSetReference(s);
                protCommonProcedureOnSetRefCompleted(true);
            }

            protected override bool protHasWiremap()
            {
                return false;
            }
        }

        #region FiberControllerOpsMPO
        /// <summary>
        /// MPO autotest family. It shares the fiber start handler and has its own test type,
        /// settings push and reference steps.
        /// </summary>
        public class MPOAutotestControllerOps : ABaseAutotestControllerOps
        {
            public MPOAutotestControllerOps(AbstractGenericActionController a)
            {
                protConstructorInit(a);
            }
            public override void ActOnAutotestStartedEvent()
            {
                ActOnAutotestStartedEventFiber(false);
            }
       
            protected override void protInterfaceSwitch()
            {
                mAbstractController.InterfaceSwitchingManager.DisplaySwitcher.Switch(TestTypeGroup.MPO);
            }

            /// <summary>
            /// A multi-fiber autotest can only be started by the button; any other initiator
            /// throws.
            /// </summary>
            protected override AutoTestType protGetTestTypeOnPerformAutotest()
            {
                AutoTestType testType = AutoTestType.None;
                switch (AutoTestInitiatorVar)
                {
                    case AutoTestInitiator.Button:
                        testType = AutoTestType.AutotestPerformMultiFiberEndMode;
                        break;
                    default:
                        throw new Exception("Autotest must not happen");
                }
                return testType;
            }

            public override void protPushManagedTestSettingsToTestSettingsUnmanaged()
            {
                ConsolidatedSettings consolidatedSettings = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                UnmanagedDataMarshaller<MpoTestSettingsUnmanaged> mars = new UnmanagedDataMarshaller<MpoTestSettingsUnmanaged>(true, UnmanageDataMarshallerTypeE.MpoTestSettingsUnmanaged);
                MpoTestSettingsUnmanaged mpoTestSettings = mars.GetStructure();
                // Only the loss limit and the channel count go to the native structure; the
                // channel count is cast to Int16.
                mpoTestSettings.LossLimit = consolidatedSettings.TestSettingsMPO.loss_limit.Loss;
                mpoTestSettings.ChannelsUnderTest = (Int16)consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest;
                // The polarity setting is sent through the MPO ops on every push, and that call
                // runs inside the push lock.
                mAbstractController.ModelMediatorFacade.MPOOps.polarityCheck(consolidatedSettings.TestSettingsMPO.IsPolarityChecked);
                mars.Dispose();

            }
            public override SigmaTestResult PrepareAndGetSigmaTestResultFromTestResults(TestType test_type)
            {
                IDeepClone deepClone = null;
                ConsolidatedSettings s = null;
                AutoTestInfoCommonManaged a = null;
                DualDeviceInfoManaged dd = null;
                ProjectSettingsData projectData = null;
                deepClone = IDeepClonerFactory.GetDefaultDeepCloner();
                s = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                a = AutoTestInfoCommonManaged.GetEmptyContainer();
                dd = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                projectData = mAbstractController.ModelMediatorFacade.ProjectSettings.FetchData();
                // The view mind and the stored test type both take the caller's type unchanged.
                mAbstractController.ModelMediatorFacade.TestViewMind.TestType = test_type;
                a.testType = test_type;

                if (mAbstractController.mIsLocal)
                {
                    a.CableLabel = mAbstractController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                }
                else
                {
                    a.CableLabel = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData().AutoTestInfoManaged.CableLabel;
                }
                a.siteData = projectData.SiteData;
                a.chOperator = projectData.Operator;
                a.chLicenseName = "Lic";
                a.chRecertified = "N";

                DualDeviceInfoManaged dual = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                a.dualDeviceInfoManaged = deepClone.DeepClone(dual);

                TestSettingsDataMPO mpoTestSettingsManaged = s.TestSettingsMPO;

                a.cableHierarchy = s.AutoTestInfoManaged.cableHierarchy;
                // The loss-limit name is used as both the limit name and the standard.
                a.limitDbData = new LimitDbData(mpoTestSettingsManaged.loss_limit.Name, mpoTestSettingsManaged.loss_limit.Name, false);
                a.cableDbData = CableDbData.GetContainer();
                a.cableDbData.Name = mpoTestSettingsManaged.cable.Name;
                a.cableDbData.Manufacturer = mpoTestSettingsManaged.cable.Manufacturer;
                a.cableDbData.CableType = mpoTestSettingsManaged.cable.CableType == MPOCableType.MPO ? CableConnectorType.MPO : CableConnectorType.MPO;

                TestLimitGrade g = TestLimitGrade.OM1_50;
                switch (mpoTestSettingsManaged.cable.PerformanceGrade)
                {
                    case FiberCableGradeType.OM1_50:
                        g = TestLimitGrade.OM1_50;
                        break;
                    case FiberCableGradeType.OM1_625:
                        g = TestLimitGrade.OM1_625;
                        break;
                    case FiberCableGradeType.OM2_50:
                        g = TestLimitGrade.OM2_50;
                        break;
                    case FiberCableGradeType.OM3:
                        g = TestLimitGrade.OM3;
                        break;
                    case FiberCableGradeType.OM4:
                        g = TestLimitGrade.OM4;
                        break;
                    case FiberCableGradeType.OM5:
                        g = TestLimitGrade.OM5;
                        break;
                    case FiberCableGradeType.OS1:
                        g = TestLimitGrade.OS1;
                        break;
                    case FiberCableGradeType.OS1a:
                        g = TestLimitGrade.OS1a;
                        break;
                    case FiberCableGradeType.OS2:
                        g = TestLimitGrade.OS2;
                        break;
                    case FiberCableGradeType.Unspecified:
                        g = TestLimitGrade.OS2;
                        break;
                }
                a.cableDbData.PerformanceGrade = g;

                a.connectorDbData = ConnectorDbData.GetContainer();
                // Unlike fiber, MPO keeps the connector's name and manufacturer from settings.
                a.connectorDbData.Name = mpoTestSettingsManaged.connector.Name;
                a.connectorDbData.Manufacturer = mpoTestSettingsManaged.connector.Manufacturer;
                a.connectorDbData.PerformanceGrade = g;

                SigmaTestResult resultSigmaManaged = SigmaTestResult.GetEmptyContainerFx();

                // The MPO result and its settings are filled only when the view mind type is Mpo.
                // Inspection gets the probe result instead.
                if (mAbstractController.ModelMediatorFacade.TestViewMind.TestType == TestType.MPO)
                {
                    resultSigmaManaged.mpoTestResultFullManaged = getTestResultsFullManagedFromUnmanagedTestResult();
                    // A new settings container is attached to the converted result and filled from
                    // the MPO test settings.
                    resultSigmaManaged.mpoTestResultFullManaged.mpo_test_settings = MPOTestSettingsManaged.GetEmptyContainer();
                    resultSigmaManaged.mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest = s.TestSettingsMPO.loss_limit.channelUnderTest;
                    resultSigmaManaged.mpoTestResultFullManaged.mpo_test_settings.LossLimit = s.TestSettingsMPO.loss_limit.Loss;
                    resultSigmaManaged.mpoTestResultFullManaged.mpo_test_settings.ConnectionMethod = s.TestSettingsMPO.connection_method;
                }
                else if (mAbstractController.ModelMediatorFacade.TestViewMind.TestType == TestType.INSPECTION_PROBE)
                {
                    resultSigmaManaged.ipTestResultFullManaged = getInspectionProbeTestResultsFullManagedFromUnmanagedTestResult();

                }
             
                resultSigmaManaged.autotestInfoCommonManaged = deepClone.DeepClone<AutoTestInfoCommonManaged>(a);
                mAbstractController.ModelMediatorFacade.TestResultsContainer.SetTestResult(TestResultContainerOriginE.Autotest, resultSigmaManaged);
                return resultSigmaManaged;
            }
            private MPOTestResultManaged getTestResultsFullManagedFromUnmanagedTestResult()
            {

                // The cast needs an MPO result on the hardware; any other type throws
                // InvalidCastException.
                MpoTestResultUnmanaged unmanagedFullresults = (MpoTestResultUnmanaged)mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetUnmanagedFullTestResults();
                MPOTestResultManaged managedResults = SigmaTestResultUtilityMPO.UnmanagedTestResultToManagedTestResults(unmanagedFullresults);

                return managedResults;
            }
            private InspectionProbeTestResultManaged getInspectionProbeTestResultsFullManagedFromUnmanagedTestResult()
            {
                InspectionProbeTestResult unmanagedFullresults = mAbstractController.ModelMediatorFacade.InspectionProbeOps.getInspectionProbeTestResult();
                InspectionProbeTestResultManaged managedResults = SigmaTestResultsUtilityIP.UnmanagedTestResultToManagedTestResults(unmanagedFullresults);
                return managedResults;
            }
            /// <summary>
            /// MPO keeps the talkset as it is. With performCalib it runs a calibration; without it,
            /// it runs a loopback fiber map.
            /// </summary>
            protected override void protPerformSetReferenceIfLocal(bool performCalib,DualDeviceInfoManaged d)
            {
                protSetRefInProgressFlagSetting(false);
                if (performCalib)
                {
                    mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.farendprogress));
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.SetRef;
                    PushManagedTestSettingsToTestSettingsUnmanaged();
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.PerformCalibration(CalDirection.SINGLE_DIRECTION);
                }
                else
                {
                    
                    mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.mpofiber_connectionInstruction));
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.MPOFiberMap;
                    PushManagedTestSettingsToTestSettingsUnmanaged();
                    // Without calibration, the device enters MPOFiberMap and the fiber map starts
                    // only after the settings push.
                    mAbstractController.ModelMediatorFacade.MPOOps.performMPOFiberMap();
                }
                
            }

            public override void setReferenceCompleted(SetReferenceCompletedE s)
            {
                switch (s)
                {
                    case SetReferenceCompletedE.NearEndPass:
                        break;
                    case SetReferenceCompletedE.NearEndFail:
                        break;
                }

                // The common completion runs without touching the talkset, matching the
                // in-progress call above.
                protCommonProcedureOnSetRefCompleted(false);
            }

            public override void performWiremapFromTools()
            {
            }

            protected override bool protHasWiremap()
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Shared autotest logic: the status flags, the locked settings push, start, abort,
        /// timeout, completion and the reference steps. A subclass must call protConstructorInit
        /// from its constructor, because nothing else stores the controller or creates the status
        /// container.
        /// </summary>
        public abstract class ABaseAutotestControllerOps : IAutoTestControllerOps, IAutotestTimeoutController
        {
            /// <summary>
            /// Set only by protConstructorInit.
            /// </summary>
            protected AbstractGenericActionController mAbstractController;
            protected AutotestStatusData mAutoTestStatusData;
            /// <summary>
            /// A new ops object starts with the result marked saved and not timed out, so nothing
            /// counts as unsaved before the first test.
            /// </summary>
            protected void protConstructorInit(AbstractGenericActionController a)
            {
                mAbstractController = a;
                mAutoTestStatusData = AutotestStatusData.GetContainer();
                this.SetResultToAlreadySaved();
                mAutoTestStatusData.TimedOut = false;
            }

            private readonly object lockObj = new object();
            /// <summary>
            /// Returns a copy, so changing the returned object does not change the stored status.
            /// </summary>
            public AutotestStatusData AutoTestOpsStatus
            {
                get
                {
                    // Worked case: setting ResultSaved on the returned copy leaves this object's
                    // flag unchanged; use SetResultToAlreadySaved or SetResultToUnSaved instead.
                    AutotestStatusData s = AutotestStatusData.GetContainer();
                    s.ResultSaved = mAutoTestStatusData.ResultSaved;
                    s.TimedOut = mAutoTestStatusData.TimedOut;
                    return s;
                }
            }
            public void SetResultToAlreadySaved()
            {
                mAutoTestStatusData.ResultSaved = true;
            }
            /// <summary>
            /// Called by PerformAutoTest, by completion and by the Tools wiremap.
            /// </summary>
            public void SetResultToUnSaved()
            {
                mAutoTestStatusData.ResultSaved = false;
            }
            public void DiscardTestResult()
            {
                this.SetResultToAlreadySaved();
            }

            public abstract void ActOnAutotestStartedEvent();

            public abstract void protPushManagedTestSettingsToTestSettingsUnmanaged();
            public void PushManagedTestSettingsToTestSettingsUnmanaged()
            {

                // The push runs on a pool thread and StaticStartJoin waits for it. The lock keeps
                // pushes from different callers from overlapping on the marshalled structure.
                DelegateVoidReturnVoidParam dc = new DelegateVoidReturnVoidParam(() =>
                {


                    // Monitor.Enter sets lockTaken only once the lock is held, so the finally
                    // block exits only a lock that was actually taken.
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(lockObj, ref lockTaken);
                        TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PushManagedTestSettingsToTestSettingsUnmanaged before");
        
                        protPushManagedTestSettingsToTestSettingsUnmanaged();

                        TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PushManagedTestSettingsToTestSettingsUnmanaged after");

                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObj);
                        }
                    }
                   
                });
                ThreadPoolHelper.StaticStartJoin(dc);

            }




            public abstract SigmaTestResult PrepareAndGetSigmaTestResultFromTestResults(TestType test_type);


            private AutoTestInitiator mAutoTestInitiator;
            /// <summary>
            /// Read by protGetTestTypeOnPerformAutotest and reset to NullValue after each start.
            /// </summary>
            public AutoTestInitiator AutoTestInitiatorVar { get { return mAutoTestInitiator; } set { mAutoTestInitiator = value; } }

            /// <summary>
            /// Worked case: PerformAutoTest(AutoTestInitiator.Button) stores Button, and the
            /// parameterless overload then maps it to the family's button test type.
            /// </summary>
            public void PerformAutoTest(AutoTestInitiator a)
            {
                this.AutoTestInitiatorVar = a;
                this.PerformAutoTest();
            }
            /// <summary>
            /// Does nothing if the controller is not ready. The ready flag is cleared before any
            /// other work, so a second start is refused until completion, abort or timeout sets it
            /// again.
            /// </summary>
            public void PerformAutoTest()
            {
                AbstractGenericActionController.ABaseControllerOps iControllerOps = this.mAbstractController.ControllerOps;
                // A controller that is not ready returns before the initiator is reset, so the
                // stored initiator stays for the next call.
                if (!iControllerOps.IsControllerReady()) return;
                int ctr = 0;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformAutoTest " + (ctr++));
                iControllerOps.SetControllerReadyState(false);
                // The Autotest device state set here is what later lets completion run autosave.
                this.mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Autotest;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformAutoTest " + (ctr++));
                this.protInterfaceSwitch();

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformAutoTest " + (ctr++));
                var ui = AutoTestUiMindData.GetContainer();
                ui.strategy = AutotestMenuStrategyE.FromAutotest;
                // The view is prepared before the test starts; the second argument false means the
                // results are not yet processed.
                this.mAbstractController.AutoTestDataDisplayOps.ChangeBehaviorAndPrepareViewAndProcessTestResult(
                        ui, false);


                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformAutoTest " + (ctr++));
                // From here the result counts as unsaved, and the timeout flag from the last run
                // is cleared.
                SetResultToUnSaved();
                mAutoTestStatusData.TimedOut = false;

                SynelorError err = SynelorError.SYNELOR_NO_ERROR;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformAutoTest " + (ctr++));
        
                // The test type is read before the initiator is reset to NullValue below. A later
                // call without an initiator therefore hits the throwing default branch.
                AutoTestType testType = protGetTestTypeOnPerformAutotest();
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformAutoTest " + (ctr++));
                
                // Cloud communication is paused for the test; the abort path resumes it.
                mAbstractController.ModelMediatorFacade.ComplexCloudController.CommInterface.PauseComm();

                // The delegate captures testType and ctr. When it runs on a pool thread, its log
                // line can come after the steps below.
                DelegateVoidReturnVoidParam d = new DelegateVoidReturnVoidParam(() =>
                {
                    DebuggerFactory.DefaultDebugger.WriteLine("Perform Autotest: "+ testType.ToString());
                    err = this.mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.PerformTest(testType);

                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformAutoTest " + (ctr++));
                });
                // A multi-fiber test starts on a pool thread and its error value is not awaited.
                // Every other test runs on this thread.
                if (testType == AutoTestType.AutotestPerformMultiFiberEndMode)
                {
                    ThreadPoolHelper.StaticStart(d);
                }
                else
                {
                    // Every other test calls PerformTest on this thread, so the flags below are
                    // set only after it returns.
                    d();
                }

                AutoTestInitiatorVar = AutoTestInitiator.NullValue;
                // Busy is set after the start call. In the multi-fiber case this can happen before
                // the pool thread has called PerformTest.
                iControllerOps.SetBusyAtAutoTestFlag(true);
                this.mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.SetTalksetState(false);
                DebuggerFactory.DefaultDebugger.WriteLine("AutoTest Started");

                // The state change to the main menu happens only after the busy flag is set and
                // the talkset is off.
                this.mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.ProgressUi, true);
            }
        
            /// <summary>
            /// Abort drops the unsaved result and makes the controller ready and not busy. The
            /// hardware test is stopped only when asked. NullState leaves the UI state as it is.
            /// The talkset and cloud communication are restored.
            /// </summary>
            public void abortCurrentAutoTestDueToError(UIStates uiState,bool bStopAutotest)
            {
                mAbstractController.ViewKeyboardInputBox.CloseKeyBoardInput();
                // Discarding only marks the result as saved.
                DiscardTestResult();

                mAbstractController.ControllerOps.SetBusyAtAutoTestFlag(false);
                mAbstractController.ControllerOps.SetControllerReadyState(true);
       
                if (bStopAutotest)
                {
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.StopAutotest();
                }

                // Passing UIStates.Undefined skips the state change.
                if (uiState != UIStates.Undefined)
                {
                    mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(uiState, true);
                }
                // Idle device state and the talkset back on, matching the reset at the end of
                // completion.
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Idle;
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.SetTalksetState(true);

                mAbstractController.ModelMediatorFacade.ComplexCloudController.CommInterface.ResumeComm();
            }
            protected void setTimeoutFlag()
            {
                mAutoTestStatusData.TimedOut = true;
            }
            /// <summary>
            /// On timeout the autotest LED is lit, the UI moves to Timeout, the flags are reset,
            /// the device goes idle, and the timeout is recorded in the status.
            /// </summary>
            public void TimeoutFailureHandler()
            {
                // Unlike abort, timeout leaves the result's saved flag as it was and does not stop
                // the hardware test.
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);
                // Sets TouchLens_Setup, the same state the controller's private abort helpers
                // pass.
                mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Setup, true);
                mAbstractController.mIControllerOps.SetBusyAtAutoTestFlag(false);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.SetTalksetState(true);
                mAbstractController.ControllerOps.SetControllerReadyState(true);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Idle;
                // Set last. AutoTestOpsStatus then reports TimedOut as true until the next
                // PerformAutoTest clears it.
                setTimeoutFlag();
            }

            /// <summary>
            /// DoEvents and a 400 ms pause let the box close before the keyboard is closed.
            /// </summary>
            private void closeMessageBoxAndKeyboardWithDelay()
            {
                mAbstractController.ModelMediatorFacade.SigmaMessageBox.CloseAsync();
                Application.DoEvents();
                Thread.Sleep(400);
                mAbstractController.ViewKeyboardInputBox.CloseKeyBoardInput();
            }

            /// <summary>
            /// On the local unit a start while busy is ignored. On the remote unit a start while
            /// busy runs the far-end test directly instead.
            /// </summary>
            protected void ActOnAutotestStartedEventCopper(bool processRemote)
            {
                // Read from the copper test settings on every start event.
                bool bAutotestOnConnectInSettings = this.mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData().TestSettingsCu.StartAutoTestOnConnect;
                bool isLocal = mAbstractController.mIsLocal;
                DebuggerFactory.DefaultDebugger.WriteLine("inside ActOnAutotestStartedEventCopper");
                // Worked case: a local unit that is not busy discards the old result, lights the
                // LED and starts the test through the touch-lens operation with the on-connect
                // setting. A local unit that is busy does nothing.
                if (isLocal)
                {
                    DebuggerFactory.DefaultDebugger.WriteLine("inside isLocal");
                    if (mAbstractController.ControllerOps.ControllerBusyAtAutotest() == false)
                    {
                        DebuggerFactory.DefaultDebugger.WriteLine("mAbstractController.ControllerOps.ControllerBusyAtAutotest() == false");
                        mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Autotest;
                        mAbstractController.AutoTestOps.DiscardTestResult();
                        mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);
                        if (bAutotestOnConnectInSettings)
                        {
                            DebuggerFactory.DefaultDebugger.WriteLine("autotest on connect TRUE");
                            mAbstractController.mIControllerTouchLensOperation.InitiateAutoTestFromEvent(true);
                        }
                        else
                        {
                            DebuggerFactory.DefaultDebugger.WriteLine("autotest on connect FALSE");
                            mAbstractController.mIControllerTouchLensOperation.InitiateAutoTestFromEvent(false);
                        }
                        closeMessageBoxAndKeyboardWithDelay();
                    }
                }
                else
                {
                    DebuggerFactory.DefaultDebugger.WriteLine("Remote Autotest Started");
                    if (!mAbstractController.ControllerOps.ControllerBusyAtAutotest())
                    {
                        mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Autotest;
                        mAbstractController.AutoTestOps.DiscardTestResult();
                        mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);
                        mAbstractController.mIControllerTouchLensOperation.InitiateAutoTestFromEvent(false);
                        DebuggerFactory.DefaultDebugger.WriteLine("Remote: InitiateAutoTestFromEvent");

                        closeMessageBoxAndKeyboardWithDelay();
                    }
                    else
                    {
                        DebuggerFactory.DefaultDebugger.WriteLine("Remote: AutoTestType.PerformRemoteCopperAutotestFarEndModeInitiatedByLocal");
                        // A busy remote unit starts the far-end-mode test directly on the
                        // hardware, without changing any flag or the device state.
                        mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.PerformTest(AutoTestType.PerformRemoteCopperAutotestFarEndModeInitiatedByLocal);

                    }
                }
            }
            public void ActOnAutotestStartedEventFiber(bool processRemote)
            {
                ConsolidatedSettings s = mAbstractController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                // The autotest-on-connect flag is read from the copper settings, even on this
                // fiber path.
                bool bAutotestOnConnectInSettings = s.TestSettingsCu.StartAutoTestOnConnect;
                bool isFiberSetupValid = true;
                bool isLocal = mAbstractController.mIsLocal;

                // The local unit checks that the probe fits the selected cable grade and limit
                // type first. It shows a message and stops if they do not match.
                if (isLocal)
                {
                    // Checks the probe ID against the selected cable grade and the limit's cable
                    // type.
                    isFiberSetupValid = FiberDictionary.CheckAutotestFiberValidity(mAbstractController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID(), s.TestSettingsFx.fiber_cable.PerformanceGrade, s.TestSettingsFx.fiber_limit_data.CableType);
                    if (!isFiberSetupValid)
                    {
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.selecteddualsourse));
                        return;
                    }
                }

                // The test starts when autotest-on-connect is set or the controller is idle. The
                // far-end test path is used only when processRemote is true on a remote unit.
                if (bAutotestOnConnectInSettings || (!mAbstractController.ControllerOps.ControllerBusyAtAutotest()))
                {
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Autotest;
                    // Here the box and the keyboard are closed before the result is discarded; the
                    // copper handler closes them last.
                    closeMessageBoxAndKeyboardWithDelay();
                    mAbstractController.AutoTestOps.DiscardTestResult();
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);
                    // false is passed even when autotest-on-connect is set.
                    mAbstractController.mIControllerTouchLensOperation.InitiateAutoTestFromEvent(false);
                }
                else if (processRemote && (isLocal == false))
                {
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Autotest;
                    closeMessageBoxAndKeyboardWithDelay();
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.PerformTest(AutoTestType.PerformRemoteCopperAutotestFarEndModeInitiatedByLocal);
                }
            }

            /// <summary>
            /// Runs when the hardware reports that the test is done. It builds the result, marks it
            /// unsaved, rebuilds labelling validation, gets the UI mind, plays a tone, autosaves if
            /// the device is still in the Autotest state, picks a page, then resets the flags and
            /// closes the box after a delay.
            /// </summary>
            public void AutoTest_CompletedActOnEvent()
            {
                int logStep = 0;

                bool isLocal = mAbstractController.mIsLocal;
                SigmaTestResult resultSigmaManaged = null;
                // Copper is chosen from the boot unit type; on other units the connected probe
                // decides between fiber and MPO.
                bool isCopper = (mAbstractController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper);

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent start");

        
                // The unit type and then the probe type pick the result family. If none matches,
                // the result stays null.
                if (isCopper)
                {
                    resultSigmaManaged = mAbstractController.AutoTestOps.PrepareAndGetSigmaTestResultFromTestResults(TestType.COPPER);

                }
                else if (mAbstractController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe())
                {
                    // With the fiber ops this reads the full fiber result, and the stored MM or SM
                    // type comes from the probe.
                    resultSigmaManaged = mAbstractController.AutoTestOps.PrepareAndGetSigmaTestResultFromTestResults(TestType.FIBER_MM);
                }
                else if (mAbstractController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsMPOProbe())
                {
                    resultSigmaManaged = mAbstractController.AutoTestOps.PrepareAndGetSigmaTestResultFromTestResults(TestType.MPO);
                }


                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent end");

                // Marked unsaved before autosave runs.
                mAbstractController.AutoTestOps.SetResultToUnSaved();
                SigmaTestResult s = resultSigmaManaged;

   
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent " + (logStep++));


                // Labelling validation is rebuilt from the test type that the prepare call just
                // stored.
                mAbstractController.LabelingValidation = LabelingValidationFactory.GetLabelingValidation(mAbstractController.ModelMediatorFacade.TestViewMind.TestType);
   
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent " + (logStep++));


                DebuggerFactory.DefaultDebugger.WriteLine(mAbstractController.ModelMediatorFacade.TestViewMind.TestType.ToString());

                AutoTestUiMindData mind = mAbstractController.LabelingValidation.GetValidationAfterAutotest(s);
   
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent " + (logStep++));



                // Read after the result is prepared, so a state set by the Tools wiremap or by a
                // set-reference run keeps autosave from running.
                DeviceState deviceStateWhenResultsAreReady = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState;
                ResultType currentResultType = mind.overallResult;

                bool saved = false;

     
                // Pass plays the pass tone; every other overall result plays the fail tone.
                mAbstractController.ModelMediatorFacade.AudioController.PlayAudio(
              currentResultType == ResultType.Pass ? "\\ResidentFlash2\\Voice\\tone_autotest_pass.wav" : "\\ResidentFlash2\\Voice\\tone_autotest_fail.wav");

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PrepareAndGetSigmaTestResultFromTestResults " + (logStep++));

                // Autosave runs only when the device was still in the Autotest state when the
                // results arrived. The saved flag decides the fallback branch below.
                switch (deviceStateWhenResultsAreReady)
                {

                    case DeviceState.Autotest:
           
                        TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("DeviceState.Autotest " + (logStep++));


                        mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);
             

                        // saved is true only if autosave reports success; every other device state
                        // leaves it false.
                        saved = mAbstractController.mAutotestEventFinishNotification.AutosaveProcessing();


                        TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("DeviceState.Autotest" + (logStep++));


                        break;
                    case DeviceState.Idle:
                        break;
                    case DeviceState.SetRef:
              
                        break;
                    case DeviceState.WiremapFromTools:
                        break;
                    case DeviceState.AtDataMenu:
                        break;
                    case DeviceState.DEVICE_ERROR:
                        break;
                }

                // Wiremap wins over the summary page, and only for families that have a wiremap.
                // The bitmap is built in the current length unit before the state changes.
                if (this.protHasWiremap() && mind.subMindCopperData.shouldgoToWiremapPage)
                {
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("protHasWiremapLog" + (logStep++));
   
                    DebuggerFactory.DefaultDebugger.WriteLine("Show Wiremap");


                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("protHasWiremapLog" + (logStep++));

                    LengthUnit l = mAbstractController.ModelMediatorFacade.ManagedSystemSetting.FetchData().LengthMetricUnit;

                    // The strategy is switched to FromAutotest before the bitmap is built.
                    mAbstractController.StrategyAutotestDataToGuiManager.ChangeStrategy(AutotestMenuStrategyE.FromAutotest);
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("protHasWiremapLog" + (logStep++));

                    mAbstractController.StrategyAutotestDataToGuiManager.WiremapBitmapManager.CreateBitMapAndAssignToMembers(resultSigmaManaged, l);
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("protHasWiremapLog" + (logStep++));

                    mAbstractController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Wiremap);
                }
                else if (mind.shouldgoToSummaryResult)
                {
                    DebuggerFactory.DefaultDebugger.WriteLine("Go To Summary Result");

                    var ui = mind;
                    ui.strategy = AutotestMenuStrategyE.FromAutotest;


                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("mind.shouldgoToSummaryResultLog" + (logStep++));

                    // Saving state is reset before the summary view processes the result.
                    // Listeners are told the test finished only on this path.
                    mAbstractController.AutotestCommonSaving.Initialize();
                    mAbstractController.AutoTestDataDisplayOps.ChangeBehaviorAndPrepareViewAndProcessTestResult(
                        mind, true);


                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("mind.shouldgoToSummaryResultLog" + (logStep++));

                    mAbstractController.mAutotestEventFinishNotification.NotifyAutotestFinished();

                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("mind.shouldgoToSummaryResultLog" + (logStep++));
                }
                else
                {
                   
                    DebuggerFactory.DefaultDebugger.WriteLine("Ln414");
                    
                    // With neither page to show, the result must be file-based and already saved;
                    // otherwise an exception is thrown.
                    if ((mind.isFileBased && saved != false))
                    {
                        DebuggerFactory.DefaultDebugger.WriteLine("mind.isFileBased && saved");
                    }
                    else
                    {
                        // Worked case: a file-based result whose autosave returned true passes. A
                        // failed autosave, or a result that is not file-based, throws here, and
                        // the reset steps below then do not run.
                        throw new System.Exception();
                    }
                    
                }

                // The final reset re-enables the talkset, clears the busy flag, marks the
                // controller ready and makes the device idle.
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.SetTalksetState(true);



                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent" + (logStep++));

                mAbstractController.ControllerOps.SetBusyAtAutoTestFlag(false);

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent" + (logStep++));

                mAbstractController.ControllerOps.SetControllerReadyState(true);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Idle;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("AutoTest_CompletedActOnEvent" + (logStep++));

                // The box is closed after 2 s on a pool thread, so completion returns at once.
                ThreadPoolHelper.StaticStart(new DelegateVoidReturnVoidParam(closeMessageBoxWithDelay));
            }


            /// <summary>
            /// Sleeps 2000 ms on the pool thread, then asks the box to close.
            /// </summary>
            private void closeMessageBoxWithDelay()
            {
                Thread.Sleep(2000);
                mAbstractController.ModelMediatorFacade.SigmaMessageBox.CloseAsync();
            }
            /// <summary>
            /// This undoes protSetRefInProgressFlagSetting. Both must be given the same talkset
            /// flag so the talkset is restored only if it was turned off.
            /// </summary>
            protected void protCommonProcedureOnSetRefCompleted(bool runSetTalksetState)
            {
                // Clears busy, restores the talkset if asked, sets ready, marks the result as
                // saved and makes the device idle, in that order.
                mAbstractController.mIControllerOps.SetBusyAtAutoTestFlag(false);
                if (runSetTalksetState)
                {
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.SetTalksetState(true);
                }
                mAbstractController.ControllerOps.SetControllerReadyState(true);

                mAbstractController.AutoTestOps.DiscardTestResult();

                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Idle;
            }
            /// <summary>
            /// Sets busy, turns the talkset off if asked and clears ready, so PerformAutoTest is
            /// refused while the reference runs.
            /// </summary>
            protected void protSetRefInProgressFlagSetting(bool runSetTalksetState)
            {

                mAbstractController.mIControllerOps.SetBusyAtAutoTestFlag(true);
                if (runSetTalksetState)
                {
                    mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.SetTalksetState(false);
                }

                mAbstractController.ControllerOps.SetControllerReadyState(false);
            }
            /// <summary>
            /// Shows the calibration box and enters the in-progress state with the talkset off
            /// before the probe calibration starts. With copper ops active, the NearEndPass report
            /// from completeProbeCalibration runs the copper completion, which undoes this with the
            /// talkset flag set to true.
            /// </summary>
            public void performcoppercalibration()
            {
                mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.start_calibration));
                protSetRefInProgressFlagSetting(true);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Copperware.PerformToolsProbeCalibration();

            }
            /// <summary>
            /// Only the local unit starts a reference; a remote unit only shows the progress box.
            /// </summary>
            public void performSetReference(bool performCalib)
            {
                // Locality here comes from UnitInfo, not from mIsLocal.
                bool isLocal = mAbstractController.ModelMediatorFacade.UnitInfo.IsLocal();

                
                if (isLocal)
                {
                    // Fresh device info is read for the family hook. Copper checks its far-end
                    // state; the other families receive it but do not read it.
                    DualDeviceInfoManaged d = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                    protPerformSetReferenceIfLocal(performCalib,d);
                }
                else
                {
                    mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.farendprogress));
                }
            }
            /// <summary>
            /// Family hooks: the display switch, the mapping from initiator to test type, the local
            /// reference start, reference completion, the Tools wiremap and whether a wiremap page
            /// exists.
            /// </summary>
            protected abstract void protInterfaceSwitch();
            protected abstract AutoTestType protGetTestTypeOnPerformAutotest();
            protected abstract void protPerformSetReferenceIfLocal(bool performCalib, DualDeviceInfoManaged d);

            public abstract void setReferenceCompleted(SetReferenceCompletedE s);
            public abstract void performWiremapFromTools();
            protected abstract bool protHasWiremap();
        }

    }
}

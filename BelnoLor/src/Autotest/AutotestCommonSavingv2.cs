/*
 * Coordinates the saving of autotest results and the cable-label header on the autotest pages,
 * through one shared instance. Each page registers its Save button, label, limit, next-label and
 * header controls under an origin with Subscribe. SetupBeforeShow then makes one origin active,
 * sets its Save button from device state, local or remote unit role, the autosave setting and
 * label validation, and fills its header. A manual save runs PerformSaveResult and then
 * SaveResult, which may ask for a label, checks it against the database and pushes it to the far
 * end; on the local unit it writes the database on a new thread, and success there marks the
 * result saved. AutosaveProcessing, doSpecialAutoSave and NotifyAutotestFinished are the automatic
 * routes. The controller, skin and parent control sit in static fields that must be set before
 * these calls, and mInternalLabelData carries the current and next label text between the save
 * paths and the header writers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Renvaren.UIElements;
using Talrevio.APIs.DatabaseModule;
using Sigma.Controller;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using BelnoLor.Autotest;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Only the static instance from GetInstance exists, because the constructor is private. The
    /// controller, skin and parent control are dereferenced without null checks, so the three
    /// setters must have run before any setup, save or header method is called.
    /// </summary>
    public class AutotestCommonSavingv2 : IAutotestCommonSaving, IViewAutoTestButton, AutotestEventFinishNotification, IViewAutotestUpdateHeaders
    {
        /// <summary>
        /// Holds the label text the headers show. UpdateHeader(SaveFromE, ...) writes Current to
        /// the page label and Next to the next-label option, and the save paths fill both in.
        /// </summary>
        public class InternalLabelData
        {
            private string mCurrent;
            private string mNext;
            public string Current
            {
                get
                {
                    return mCurrent;
                }
                set
                {
                    mCurrent = value;
                }
            }

            public string Next
            {
                get
                {
                    return mNext;
                }
                set
                {
                    mNext = value;
                }
            }

            /// <summary>
            /// Both texts start as empty strings rather than null, so a freshly replaced container
            /// never hands null to the header writers.
            /// </summary>
            public static InternalLabelData GetContainer()
            {
                return new InternalLabelData { Current = string.Empty, Next = string.Empty };
            }
        }

        // the instance object
        private static AutotestCommonSavingv2 mAutotestCommonSaving
            = new AutotestCommonSavingv2();

        // skin
        private static AbstractSkinTemplate mmAbstractSkinTemplate;

        // state machine
        private static AbstractGenericActionController mAbstractGenericActionController;

        /// <summary>
        /// Its Visible flag gates autotestUpdateLabelHeader; while it is hidden, no header label
        /// text is written by that method.
        /// </summary>
        private static Control mParentForm;

        /// <summary>
        /// Set only by SetOrigin. SaveResult and UpdateCurrentlabelandheader pass it to
        /// UpdateHeader to refresh the page the user is on.
        /// </summary>
        private SaveFromE mCurrSaveFromE;
        /// <summary>
        /// At most one UI set per origin, because Subscribe rejects a second set with the same
        /// Origin.
        /// </summary>
        private List<AutotestSaveDataUi> mAutoTestSaveDataUi = new List<AutotestSaveDataUi>();
        /// <summary>
        /// Holds -1 when the active origin was never subscribed. getFromActiveOrigin indexes the
        /// list with it directly, so every origin that becomes active must be subscribed first.
        /// </summary>
        private int mCurrAutoSaveUiIndex;

        /// <summary>
        /// Some paths replace the whole container (updateInternalLabelData, and the data-view
        /// branch of the header setup), which clears Next. Other paths edit Current or Next in
        /// place.
        /// </summary>
        private InternalLabelData mInternalLabelData;
        /// <summary>
        /// Guards SaveResult. When CheckLockAndSetIfFree fails, the whole save is skipped and
        /// SaveResult returns false.
        /// </summary>
        private InterLocker mInterLockerBtnClicked = new InterLocker();

        /// <summary>
        /// Starts with empty label texts, so the header writers find strings before any save has
        /// run.
        /// </summary>
        private AutotestCommonSavingv2()
        {
            mInternalLabelData = InternalLabelData.GetContainer();
        }

        public static AutotestCommonSavingv2 GetInstance()
        {
            return mAutotestCommonSaving;
        }

        /// <summary>
        /// Stores into a static field, so the skin is shared by all code that reaches the class
        /// through GetInstance.
        /// </summary>
        public void SetAbstractSkinTemplate(AbstractSkinTemplate m)
        {
            mmAbstractSkinTemplate = m;
        }

        /// <summary>
        /// Every decision in this class (unit role, settings, strategy, database, messages) reads
        /// from this controller. It must be set before Subscribe'd pages call SetupBeforeShow.
        /// </summary>
        public void SetAbstractActionController(AbstractGenericActionController m)
        {
            mAbstractGenericActionController = m;
        }

        /// <summary>
        /// Stored statically; autotestUpdateLabelHeader reads its Visible flag on every header
        /// write.
        /// </summary>
        public void SetParentForm(Control c)
        {
            mParentForm = c;
        }

        /// <summary>
        /// A null set is ignored, and a set whose Origin is already registered is dropped. For
        /// example, subscribing two sets that both have Origin ftAutotestGuiPage keeps only the
        /// first, so a page that rebuilds its controls keeps the old references.
        /// </summary>
        public void Subscribe(AutotestSaveDataUi uiData)
        {
            if (uiData != null)
            {
                for (int idx = 0; idx < mAutoTestSaveDataUi.Count; idx++ )
                {
                    if (mAutoTestSaveDataUi[idx].Origin == uiData.Origin)
                    {
                        return;
                    }
                }
                mAutoTestSaveDataUi.Add(uiData);
            }
        }

        /// <summary>
        /// Must run before getFromActiveOrigin, which reads the index computed here; an
        /// unregistered origin leaves that index at -1.
        /// </summary>
        private void SetOrigin(SaveFromE e)
        {
            mCurrSaveFromE = e;
            mCurrAutoSaveUiIndex = findAutotestSaveDataUi(e);
        }

        /// <summary>
        /// A linear scan that returns the first matching index, which is the only match because
        /// Subscribe rejects duplicates.
        /// </summary>
        private int findAutotestSaveDataUi(SaveFromE e)
        {
            for (int idx = 0; idx < mAutoTestSaveDataUi.Count; idx++)
            {
                if (mAutoTestSaveDataUi[idx].Origin == e)
                {
                    return idx;
                }
            }

            return -1;
        }

        /// <summary>
        /// Unchecked lookup. With an index of -1 the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private AutotestSaveDataUi getFromActiveOrigin()
        {
            return mAutoTestSaveDataUi[mCurrAutoSaveUiIndex];
        }

        /// <summary>
        /// Null-returning lookup for callers that try origins which may not be registered, such as
        /// the fixed list in UpdateHeader(string).
        /// </summary>
        private AutotestSaveDataUi getAutotestSaveDataUi(SaveFromE e)
        {
            int idx = findAutotestSaveDataUi(e);
            if (idx == -1)
            {
                return null;
            }
            return mAutoTestSaveDataUi[idx];
        }

        /// <summary>
        /// Prepares a page before it appears. It makes the origin active, derives the Save button
        /// state from device state, unit role, the autosave setting and label validation, and may
        /// save at once. Every origin with a case below then refreshes its header; the default case
        /// changes nothing.
        /// </summary>
        public void SetupBeforeShow(SaveFromE origin)
        {
            DeviceState state;
            bool doUpdateHeader = false;
            ConsolidatedSettings consolidated;

            // Read once and reused by every branch, so a role change during this call is not seen.
            bool islocal = isUnitLocal();
            // Must precede getFromActiveOrigin, which depends on the index set here.
            SetOrigin(origin);
            AutotestSaveDataUi autoSaveData = getFromActiveOrigin();
            consolidated = mAbstractGenericActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // A local copy. The two-way copper case may turn it off for a failing result without
            // touching the stored setting.
            bool autoSaveSetting = consolidated.TestSettingsCu.IsAutoSaveEnabled;

            switch (mCurrSaveFromE)
            {
                // Fiber autotest page. In the Autotest or Idle state an enabled button is first
                // requested through the saved-state filter; Idle then sets the final state
                // directly.
                case SaveFromE.ftAutotestGuiPage:
                    state = mAbstractGenericActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceStateLastWorkingState;
                    if (state == DeviceState.Autotest || state == DeviceState.Idle)
                    {
                        // This can still end disabled, because the filter forces false for an
                        // already saved result in FromAutotest and for any FromDataView strategy.
                        SetSaveButtonOnAutosaveUiHandleDelegate(autoSaveData.UiButtonSave, true);
                    }

                    if (state == DeviceState.Idle)
                    {
                        Thread.Sleep(100);
                        mAbstractGenericActionController.StrategyAutotestDataToGuiManager.ChangeStrategy(AutotestMenuStrategyE.FromAutotest);
                        if (islocal)
                        {
                            // With autosave on, the local unit saves immediately and the button is
                            // disabled directly, without going through the saved-state filter.
                            if (autoSaveSetting)
                            {
                                doSpecialAutoSave();
                                setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, false);
                            }
                            else
                            {
                                if (islocal)
                                {
                                    // With autosave off, the header's current label becomes the
                                    // label manager's trimmed current label, and the button is
                                    // left enabled for a manual save.
                                    mInternalLabelData.Current = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                                }
                                setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, true);
                            }
                        }
                        else
                        {
                            // In the Idle state a remote unit always ends with a disabled button
                            // on this page.
                            setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, false);
                        }
                    }
                    // A device error disables the button; any other state keeps what was requested
                    // above.
                    if (state == DeviceState.DEVICE_ERROR)
                    {
                        setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, false);
                    }

                    doUpdateHeader = true;
                    break;

                case SaveFromE.cuAutotestGuiPage:
                case SaveFromE.ftTrace1SplitScreen:
                case SaveFromE.cuTrace1SplitScreen:
                case SaveFromE.olsFinishAutotestSumPage:
                case SaveFromE.mpoFinishAutotestSumPage:
                case SaveFromE.olsDetailPage:
                case SaveFromE.mpoDetailPage:
                case SaveFromE.hearderTopTestResSum:
                case SaveFromE.hearderTopOlsTestResSum:
                case SaveFromE.hearderTopMpoTestResSum:
                case SaveFromE.hearderMiscGuiInstrument:
                case SaveFromE.hearderAutotestUi:
                case SaveFromE.RESULT_VIEW:
                case SaveFromE.WireMap:
                case SaveFromE.DCResist:
                case SaveFromE.COPPER_DCAUTOTEST:
                case SaveFromE.AUTOTEST_LENGTH_DELAY:
                case SaveFromE.CopperLocatorView:
                case SaveFromE.AutoTestFiberLossResult:
                case SaveFromE.AutotestFiberNetworkLimit:
                case SaveFromE.FiberPowerMeterConfigPage:
                case SaveFromE.AUTOTEST_MPOMAP:
                case SaveFromE.Mpo:
                case SaveFromE.MpoPolarity:

                    // Result and detail screens. The button defaults to enabled. Only a remote
                    // unit turns it off: for the validated test types when autosave is on and the
                    // result passes, and for OTDR, INSPECTION_PROBE and MPO_POWER_METER when the
                    // autosave setting is on. For example, a remote COPPER result with
                    // isAutoSaveEnabled true and PassValue gives false, while FailValue gives
                    // true.
                    bool autoSaveEnabled = true;
                    if (mAbstractGenericActionController.ModelMediatorFacade.TestViewMind.TestType != TestType.OTDR &&
                        mAbstractGenericActionController.ModelMediatorFacade.TestViewMind.TestType != TestType.INSPECTION_PROBE &&
                        mAbstractGenericActionController.ModelMediatorFacade.TestViewMind.TestType != TestType.MPO_POWER_METER)
                    {
                        SigmaTestResult sigSigmaTestResult = getSigmaTestResult();
                        AutoTestUiMindData mind = mAbstractGenericActionController.LabelingValidation.GetValidationAfterAutotest(sigSigmaTestResult);
                        if (!islocal && mind.isAutoSaveEnabled == true)
                        {
                            if (mind.overallResult == ResultType.PassValue)
                            {
                                autoSaveEnabled = false;
                            }
                        }
                    }
                    else
                    {
                        // PatchMap and Inspect results, and the MPO power meter (its result is made
                        // only by its Save), skip label validation, so only the autosave setting
                        // decides for the remote unit.
                        if (!islocal && autoSaveSetting == true)
                        {
                            autoSaveEnabled = false;
                        }
                    }
                    // The saved-state filter can still force false, for example when the result is
                    // already saved in FromAutotest.
                    SetSaveButtonOnAutosaveUiHandleDelegate(autoSaveData.UiButtonSave, autoSaveEnabled);
                    doUpdateHeader = true;
                    break;

                // Two-way copper page. It follows the fiber page, except that autosave is also
                // gated by the copper overall result and the label is pushed to the far end.
                case SaveFromE.cuAutotest2WayGuiPage:
                    state = mAbstractGenericActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceStateLastWorkingState;
                    if (state == DeviceState.Autotest ||
                        state == DeviceState.Idle)
                    {
                        SetSaveButtonOnAutosaveUiHandleDelegate(autoSaveData.UiButtonSave, true);
                    }

                    if (state == DeviceState.Idle)
                    {
                        mAbstractGenericActionController.StrategyAutotestDataToGuiManager.ChangeStrategy(AutotestMenuStrategyE.FromAutotest);
                        SigmaTestResult sigSigmaTestResult = getSigmaTestResult();

                        // A failing overall copper result turns autosave off for this pass, so the
                        // branch below leaves the button enabled instead of saving.
                        if (sigSigmaTestResult.cuTestResultFullManaged.SummaryResults.ResultOverAll == ResultType.FailValue)
                        {
                            autoSaveSetting = false;
                        }

                        if (autoSaveSetting)
                        {
                            // doSpecialAutoSave does nothing on a remote unit, yet the button is
                            // still disabled here for both roles.
                            doSpecialAutoSave();
                            setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, false);
                        }
                        else
                        {
                            if (islocal)
                            {
                                // The local unit shows the label manager's label and pushes it to
                                // the far end with both flags false; the save path pushes with
                                // true.
                                mInternalLabelData.Current = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                                mAbstractGenericActionController.ModelMediatorFacade.PushMessageController.PushLabelToFarEnd(mInternalLabelData.Current, false, false);
                            }
                            setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, true);
                        }
                    }
                    if (state == DeviceState.DEVICE_ERROR)
                    {
                        setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, false);
                    }

                    doUpdateHeader = true;
                    break;

                // Any other origin changes neither the button nor the header.
                default:
                    break;
            }

            if (doUpdateHeader)
            {
                updateAutoTestHeaderOnSetupBeforeShow(autoSaveData);
            }
        }

        /// <summary>
        /// Fills the active page's label, limit and pass/fail image. overallResult starts as
        /// FailValue, so test types with no case here, such as OTDR, show the fail image.
        /// </summary>
        private void updateAutoTestHeaderOnSetupBeforeShow(AutotestSaveDataUi a)
        {
            UILabel uiCurrentLabel;
            UILabel uiLimitlabel;
            UIImage uiImage;

            AbstractGenericActionController theStateMachine = mAbstractGenericActionController;
            AbstractSkinTemplate theSkinTemplate = mmAbstractSkinTemplate;

            SigmaTestResult sigSigmaTestResult = getSigmaTestResult();
            // Fallback result for test types with no case below.
            ResultType overallResult = ResultType.FailValue;
            TestType testType = mAbstractGenericActionController.ModelMediatorFacade.TestViewMind.TestType;
            switch (testType)
            {
                case TestType.COPPER:
                    overallResult = sigSigmaTestResult.cuTestResultFullManaged.SummaryResults.ResultOverAll;
                    break;

                case TestType.FIBER_SM:
                case TestType.FIBER_MM:
                    overallResult
                        = sigSigmaTestResult.fxTestResultFullManaged.fiber_test_result_summary.overallResult;
                    break;

                case TestType.MPO:
                    overallResult
                        = sigSigmaTestResult.mpoTestResultFullManaged.overallResult;
                    break;

                case TestType.POWER_METER:
                    // The power meter result follows the selected wavelength: WvHigh reads
                    // Lambda2, and any other value reads Lambda1.
                    if (theStateMachine.ModelMediatorFacade.PowerMeterOps.getWavelengthType() == WavelengthType.WvHigh)
                    {
                        overallResult =
                            sigSigmaTestResult.fxTestResultFullManaged.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda2.resultPassFailType;
                    }
                    else
                    {
                        overallResult =
                            sigSigmaTestResult.fxTestResultFullManaged.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda1.resultPassFailType;
                    }
                    break;


                default:
                    break;
            }

            {
                // In data-view mode the container is replaced, which clears Next, and Current
                // comes from the strategy's cable label instead of the label manager.
                if (theStateMachine.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.CurrentStrategy == AutotestMenuStrategyE.FromDataView)
                {
                    mInternalLabelData = InternalLabelData.GetContainer();
                    mInternalLabelData.Current = theStateMachine.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetCurrentCableLabelTrimmed();
                }
            }

            // Each control is optional per page, and only the ones present are written.
            uiCurrentLabel = a.UiCurrentLabel;
            if (uiCurrentLabel != null)
            {
                uiCurrentLabel.Text = mInternalLabelData.Current;
            }

            uiLimitlabel = a.UiLabelLimit;
            if (uiLimitlabel != null)
            {
                // The limit name comes from the strategy's limit data and is passed through
                // SafeTrimmer.
                uiLimitlabel.Text = (theStateMachine.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetLimitDbData()).LimitName.SafeTrimmer();
            }

            uiImage = a.UiImagePassFail;
            if (uiImage != null)
            {
                uiImage.Image = AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(overallResult, theSkinTemplate);
            }
        }

        /// <summary>
        /// Manual save entry point, without forcing the keyboard. When SaveResult returns true, the
        /// result's cable label and limit are written to the active page, and the label to every
        /// registered header in UpdateHeader's fixed origin list.
        /// </summary>
        public void PerformSaveResult()
        {
            if (SaveResult(false))
            {
                SigmaTestResult cuResult = getSigmaTestResult();

                string label = cuResult.autotestInfoCommonManaged.CableLabel;
                SetCurrentCableLabelAndLimitText(label, cuResult.autotestInfoCommonManaged.limitDbData);
                UpdateHeader(label);
            }
        }

        /// <summary>
        /// Makes the label manager's current string the result's label. For simple or template
        /// labels it also loads the next label and refreshes the active page's header through the
        /// delegate.
        /// </summary>
        public void UpdateCurrentlabelandheader()
        {
            SigmaTestResult cuResult = getSigmaTestResult();
            string label = cuResult.autotestInfoCommonManaged.CableLabel;
            AutoTestUiMindData mind = mAbstractGenericActionController.LabelingValidation.GetValidationAfterAutotest(cuResult);
            mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.MemoryBasedLabelList.SetCurrentString(label);

            // if there is a next label, update GUI
            if (mind.isSimpleLabel || mind.isTemplateBasedLabel)
            {
                // Next is taken from PeekNext's Label, so the header shows the label that follows
                // the one just set.
                mInternalLabelData.Next = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.PeekNext().Label;

                DelegateVoidReturnVoidParam d
                    = new DelegateVoidReturnVoidParam(
                            delegate
                            {
                                UpdateHeader(mCurrSaveFromE, AutotestMenuStrategyE.FromAutotest);
                            }
                        );

                mAbstractGenericActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(d);
            }
        }

        /// <summary>
        /// Public setter that also records the saved state. Enabled marks the result unsaved and
        /// disabled marks it already saved. It writes the button directly, skipping the saved-state
        /// filter.
        /// </summary>
        public void SetSaveButton(bool enabled)
        {
            AutotestSaveDataUi autoSaveData = getFromActiveOrigin();
            if ((autoSaveData != null) && (autoSaveData.UiButtonSave != null))
            {
                // A remote unit always takes the disabled path, so SetSaveButton(true) there marks
                // the result already saved.
                if (!isUnitLocal())
                {
                    enabled = false;
                }

                if (enabled)
                {
                    mAbstractGenericActionController.AutoTestOps.SetResultToUnSaved();
                }
                else
                {
                    mAbstractGenericActionController.AutoTestOps.SetResultToAlreadySaved();
                }

                setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, enabled);
            }
        }

        /// <summary>
        /// Lowest-level writer for the Save button. Enabled shows the skin's Save footer image, and
        /// disabled clears the image as well as disabling the button. The image is fetched on the
        /// calling thread, and the control change runs inside the delegate.
        /// </summary>
        private void setSaveButtonOnAutosaveUi(UIButton btn, bool saveEnabled)
        {
            AbstractSkinTemplate theSkinTemplate = mmAbstractSkinTemplate;
            Image imgSave = theSkinTemplate.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Save);

            DelegateVoidReturnVoidParam d
                = new DelegateVoidReturnVoidParam(
                        delegate
                        {
                            if (saveEnabled)
                            {
                                // the save image is always displayed
                                btn.Enabled = true;
                                btn.Image = imgSave;
                            }
                            else
                            {
                                // the save image is never displayed
                                btn.Enabled = false;
                                btn.Image = null;
                            }
                        }
                    );

            mAbstractGenericActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(d);
        }

        /// <summary>
        /// Local or remote role of this unit. Most branches in the class split on it, and only the
        /// local side writes the database.
        /// </summary>
        private bool isUnitLocal()
        {
            return mAbstractGenericActionController.ModelMediatorFacade.UnitInfo.IsLocal();
        }

        /// <summary>
        /// Saved-state filter in front of setSaveButtonOnAutosaveUi. In FromAutotest an already
        /// saved result forces false, and FromDataView always forces false; otherwise the caller's
        /// value is kept. For example, FromAutotest with ResultSaved false and saveEnabled true
        /// gives an enabled button.
        /// </summary>
        private void SetSaveButtonOnAutosaveUiHandleDelegate(UIButton btn, bool saveEnabled)
        {
            AbstractGenericActionController gActionController = mAbstractGenericActionController;
            LabelSettingsData lblSettData = gActionController.ModelMediatorFacade.LabelSettingData.FetchData();

            ABaseStrategyAutotestDataToGui currentStrategy = gActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui;

            if (currentStrategy.CurrentStrategy == AutotestMenuStrategyE.FromAutotest)
            {
                if (gActionController.AutoTestOps.AutoTestOpsStatus.ResultSaved)
                {
                    // Read only when the result is already saved in FromAutotest.
                    bool localFileBased = lblSettData.IsFileBasedLabeling();
                    bool islocal = isUnitLocal();
                    if (!islocal)
                    {
                        if (localFileBased)
                        {
                            saveEnabled = false;
                            // Only a remote unit with file-based labeling discards the saved test
                            // result. Through SetButtonSaveToFalse this runs once per registered
                            // page.
                            gActionController.AutoTestOps.DiscardTestResult();
                        }
                    }
                    // Every already saved result in FromAutotest ends disabled, whichever branch
                    // ran above.
                    saveEnabled = false;
                }
            }

            // Checked after the FromAutotest block; the two strategies exclude each other, so at
            // most one block changes the value.
            if (currentStrategy.CurrentStrategy == AutotestMenuStrategyE.FromDataView)
            {
                saveEnabled = false;
            }

            // The write is wrapped twice, here and again inside setSaveButtonOnAutosaveUi; both go
            // through ViewMethodAutoInvokeIfNeeded.
            DelegateVoidReturnVoidParam d
                = new DelegateVoidReturnVoidParam(
                        delegate
                        {
                            setSaveButtonOnAutosaveUi(btn, saveEnabled);
                        }
                    );

            mAbstractGenericActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(d);
        }

        /// <summary>
        /// Every SigmaTestResult this class reads comes from the current strategy object, not from
        /// a stored field.
        /// </summary>
        private SigmaTestResult getSigmaTestResult()
        {
            return mAbstractGenericActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        }

        /// <summary>
        /// Writes only when the active set has all three controls; a page that lacks any of them is
        /// left unchanged.
        /// </summary>
        private void SetCurrentCableLabelAndLimitText(string cablelabel, LimitDbData limitdbData)
        {
            AutotestSaveDataUi autoSaveData = getFromActiveOrigin();

            Control theParentForm = mParentForm;
            UILabel uiLabelCurrentCableLabel = autoSaveData.UiCurrentLabel;
            UILabel uiLabelLimit = autoSaveData.UiLabelLimit;
            UIPanel uiPanelSummaryHeader = autoSaveData.UiPanelHeader;

            if ((uiLabelCurrentCableLabel != null)
                && (uiLabelLimit != null)
                && (uiPanelSummaryHeader != null))
            {
                SetCurrentCableLabelAndLimitText(cablelabel, limitdbData,
                        theParentForm,
                        uiLabelCurrentCableLabel,
                        uiLabelLimit,
                        uiPanelSummaryHeader);
            }
        }

        /// <summary>
        /// Null limit data gives an empty limit text. Both labels and the panel are refreshed after
        /// the text changes, inside the delegate.
        /// </summary>
        private void SetCurrentCableLabelAndLimitText(string cablelabel, LimitDbData limitdbData,
                Control parentform,
                UILabel uiLabelCurrentCableLabel,
                UILabel uiLabelLimit,
                UIPanel uiPanelSummaryHeader)
        {
            DelegateVoidReturnVoidParam d
                = new DelegateVoidReturnVoidParam(
                        delegate
                        {
                            uiLabelCurrentCableLabel.Text = cablelabel.SafeTrimmer();

                            if (limitdbData == null)
                            {
                                uiLabelLimit.Text = string.Empty;
                            }
                            else
                            {
                                uiLabelLimit.Text = (limitdbData.LimitName).SafeTrimmer();
                            }

                            uiLabelCurrentCableLabel.Refresh();

                            uiLabelLimit.Refresh();

                            uiPanelSummaryHeader.Refresh();
                        }
                    );

            mAbstractGenericActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(d);
        }

        /// <summary>
        /// Interactive save, run under the button lock and only for an unsaved result. It asks for
        /// a label when autosave is off, the label is none, the prompt is forced, or labeling is
        /// memory-based; otherwise it saves directly. The local unit writes the database on a new
        /// thread and returns without waiting for it.
        /// </summary>
        private bool SaveResult(bool forceManualInput)
        {
            AbstractGenericActionController theStateMachine = mAbstractGenericActionController;

            SigmaTestResult cuResult = getSigmaTestResult();
            AutoTestUiMindData mind = theStateMachine.LabelingValidation.GetValidationAfterAutotest(cuResult);
            AutotestSaveDataUi autoSaveData = getFromActiveOrigin();

            bool retVal = false;
            bool cancelled = false;
            string label = null;
            // A second save while the lock is held does nothing and returns false.
            if (mInterLockerBtnClicked.CheckLockAndSetIfFree())
            {
                try
                {
                    // An already saved result skips to the end, where it still returns true.
                    if (theStateMachine.AutoTestOps.AutoTestOpsStatus.ResultSaved == false)
                    {
                        SigmaTestResult saveResult = cuResult;
                        bool proceedWithSave = false;
                        bool isNone = mind.isNoneLabel;

                        // Any one of these conditions sends the save through the keyboard prompt.
                        if (mind.isAutoSaveEnabled == false ||
                            isNone || 
                            forceManualInput ||
                            mind.isMemoryBased)
                        {
                            // The starting text is the label list's previous label on the local
                            // unit with a none label, and the result's own cable label otherwise.
                            // && binds tighter than ?:, so both checks form the condition.
                            var starterString = isNone && isUnitLocal() ? theStateMachine.ModelMediatorFacade.LabelManagerController.MemoryBasedLabelList.GetPrviousLabel() : saveResult.autotestInfoCommonManaged.CableLabel;

                            KeyboardInputOutputData kioOut
                                = theStateMachine.ViewKeyboardInputBox.ShowMultilineKeyboard(
                                        theStateMachine.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Qarf_EnterCableLabel),
                                        starterString, 
                                        false,
                                        KeyboardMode.Full, 70);

                            // A dismissed keyboard leaves proceedWithSave and cancelled false, so
                            // nothing is saved and the method still returns true.
                            if (kioOut.IsDataAccepted)
                            {
                                label = kioOut.DataStringTrimmed;

                                if (!string.IsNullOrEmpty(label))
                                {
                                    // The text is already trimmed by the keyboard and then passed
                                    // through TrimCableLabel before any database check.
                                    label = Talrevio.APIs.DatabaseModule.DbUtilities.TrimCableLabel(label);

                                    bool isLocal = isUnitLocal();
                                    if (isLocal)
                                    {
                                        // Only the local unit checks its database for stored
                                        // results under this label.
                                        if (mAbstractGenericActionController.ModelMediatorFacade.Db.CheckIfLabelIdExist(label) == true)
                                        {
                                        var dr = mAbstractGenericActionController.SigmaMessageBox.ShowMessageBox("", string.Format(mAbstractGenericActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AlreadyExistsResultForLabel),label),MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
                                        if (ViewUtilityCrossCut.IsDialogResultOkOrYes(dr))
                                        {
                                            // Yes deletes the stored results for the label before
                                            // the new save, and No cancels. Only OK or Yes counts
                                            // as consent.
                                            mAbstractGenericActionController.ModelMediatorFacade.Db.removeTestResultsBasedFromLabel(label);
                                        }
                                        else
                                        {
                                            cancelled = true;
                                        }
                                       
                                        }
                                    }
                                    else
                                    {
                                        // A remote unit sends the label to the local unit for
                                        // validation and cancels its own save, so it returns
                                        // false.
                                        mAbstractGenericActionController.ModelMediatorFacade.PushMessageController.PushLabelFromRemoteToLocalForValidation(label);
                                        cancelled = true;

                                    }

                                    if (!cancelled)
                                    {
                                        saveResult.autotestInfoCommonManaged.CableLabel = label;
                                        // Set here for an accepted label and below for the autosave path.
                                        proceedWithSave = true;

                                        // On the local unit with a none, simple or template label,
                                        // the typed label becomes the label list's current string.
                                        // Simple and template labels also load the next label and
                                        // refresh the active header, except on olsDetailPage.
                                        if (isLocal && (isNone || mind.isSimpleLabel || mind.isTemplateBasedLabel))
                                        {
                                            theStateMachine.ModelMediatorFacade.LabelManagerController.MemoryBasedLabelList.SetCurrentString(label);

                                            if (mind.isSimpleLabel || mind.isTemplateBasedLabel)
                                            {
                                                mInternalLabelData.Next = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.PeekNext().Label;

                                                if (mCurrSaveFromE != SaveFromE.olsDetailPage)
                                                {
                                                    UpdateHeader(mCurrSaveFromE, AutotestMenuStrategyE.FromAutotest);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty accepted label saves nothing; cancelled stays
                                    // false, so the return is still true.
                                    theStateMachine.SigmaMessageBox.ShowMessageBoxOk("Result not saved!");
                                }
                            }
                        }
                        else
                        {
                            // Autosave path without a prompt, reached only when autosave is
                            // enabled and the label is neither none nor memory-based and no prompt
                            // was forced.
                            proceedWithSave = true;
                        }

                        if (proceedWithSave)
                        {

                            retVal = false;
                            // Disables every registered Save button through the saved-state filter
                            // before saving, so a second press cannot start another save.
                            SetButtonSaveToFalse();

                            bool islocal = isUnitLocal();
                            if (islocal)
                            {
                                // The modal message appears only on the local unit. The worker
                                // thread closes it with CloseAsync after the database write.
                                mAbstractGenericActionController.SigmaMessageBox.ShowModalMode(mAbstractGenericActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Autotest_Msg_SaveResultToDB));
                            }

                            if (islocal)
                            {
                                if (mind.isFileBased)
                                {
                                    // File-based labeling replaces the label with the label
                                    // manager's current one. On the autosave path without
                                    // file-based labeling, label is still null when it is pushed.
                                    label = theStateMachine.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                                }
                            }

                            theStateMachine.ModelMediatorFacade.PushMessageController.PushLabelToFarEnd(
                                    label, true, false);

                            Thread.Sleep(30);

                            // A remote unit does no database work. It sets retVal so
                            // commonSaveSetResultAndPushSetting runs here, disabling its button
                            // and marking the result saved.
                            if (islocal == false)
                            {
                                retVal = true;
                            }
                            else
                            {
                                DelegateVoidReturnVoidParam d
                                    = new DelegateVoidReturnVoidParam(
                                                delegate
                                            {
                                                databaseSavingOnOtherThread();
                                                mAbstractGenericActionController.SigmaMessageBox.CloseAsync();
                                            }
                                        );
                                DelegateVoidReturnVoidParam delMethod = d;

                                // The local path leaves retVal false. Marking the result saved
                                // happens in databaseSavingOnOtherThread, and only on success.
                                Thread theThread = ThreadHelper.CreateThread(delMethod, true);

                                theThread.Start();
                            }

                            if (retVal)
                            {
                                commonSaveSetResultAndPushSetting();
                            }
                        }
                    }

                    // Whatever happened above, the return is true unless the label was refused or
                    // sent for remote validation.
                    if (!cancelled)
                    {
                        retVal = true;
                    }

                    Thread.Sleep(1);
                }
                finally
                {
                    // Releases the lock even when a step throws, so a failed save does not block
                    // later saves.
                    mInterLockerBtnClicked.ReleaseLock();
                    Thread.Sleep(5);
                }
            }

            return retVal;
        }

        //(#ReliabilityPoint! serializedsavingonotherthread)
        //(#ReliabilityPoint! savingfeedback)
        private void databaseSavingOnOtherThread()
        {
            // Worker-thread half of SaveResult on the local unit. It saves the result and any
            // workflow entry. Only a SUCCESSFUL code marks the result saved, pushes settings,
            // tells the other end and disables all buttons; on failure the result stays unsaved
            // and the buttons stay as SaveResult left them.
            SigmaTestResult saveResult = getSigmaTestResult();
            AbstractGenericActionController theStateMachine = mAbstractGenericActionController;

            LabelSettingsData lblSetting = mAbstractGenericActionController.ModelMediatorFacade.LabelSettingData.FetchData();
            // The database code decides success; the workflow add inside does not affect it.
            ErrorCodeDB retVal = dataBaseResultSaveAndWorkFlowSave(saveResult, mAbstractGenericActionController.ModelMediatorFacade.LabelSettingData.FetchData());
            if (retVal == ErrorCodeDB.SUCCESSFUL)
            {
                commonSaveSetResultAndPushSetting();

                theStateMachine.ModelMediatorFacade.DalrovoFacade.Common
                    .InformOtherEndResultIsAlreadySaved();

                SetButtonSaveToFalse();

                // Only file-based labeling refreshes the data view's current row after saving.
                if (lblSetting.IsFileBasedLabeling())
                {
                    // update the highlight in the database
                    mAbstractGenericActionController.DataViewList.RefreshCurrentRowChangeStatus();
                }
            }
        }

        /// <summary>
        /// Finishes a save: it disables the active page's button directly, sets the saved flag, and
        /// on the local unit pushes the settings to the remote unit.
        /// </summary>
        private void commonSaveSetResultAndPushSetting()
        {
            AbstractGenericActionController theStateMachine = mAbstractGenericActionController;
            AutotestSaveDataUi autoSaveData = getFromActiveOrigin();
            bool islocal = isUnitLocal();

            setSaveButtonOnAutosaveUi(autoSaveData.UiButtonSave, false);
            theStateMachine.AutoTestOps.SetResultToAlreadySaved();

            if (islocal)
            {
                mAbstractGenericActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            }
        }


        /// <summary>
        /// Disables the button on every registered page through the saved-state filter, not only on
        /// the active page.
        /// </summary>
        public void SetButtonSaveToFalse()
        {
            for (int idx = 0; idx < mAutoTestSaveDataUi.Count; idx++)
            {
                AutotestSaveDataUi a = mAutoTestSaveDataUi[idx];
                SetSaveButtonOnAutosaveUiHandleDelegate(a.UiButtonSave, false);
            }
        }

        /// <summary>
        /// Runs when an autotest ends, only in FromAutotest on the local unit and only when
        /// validation asks for a manual save. A thread-pool job passes work to
        /// ViewMethodAutoInvokeIfNeeded that shows the result's label and limit.
        /// </summary>
        public void NotifyAutotestFinished()
        {
            if ((mAbstractGenericActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.CurrentStrategy == AutotestMenuStrategyE.FromAutotest)
                    && isUnitLocal())
            {
                AutoTestUiMindData mind = mAbstractGenericActionController.LabelingValidation.GetValidationAfterAutotest(getSigmaTestResult());
                bool doManualSave = mind.doManualSave;
                if (doManualSave)
                {
                    DelegateVoidReturnVoidParam d
                        = new DelegateVoidReturnVoidParam(delegate
                        {
                            AbstractGenericActionController theSM = mAbstractGenericActionController;
                            theSM.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(
                                new DelegateVoidReturnVoidParam(
                                    delegate
                                    {
                                        // The active origin becomes cuAutotestGuiPage whatever
                                        // page was active before. That origin must be subscribed,
                                        // because the next call indexes the active entry.
                                        SetOrigin(SaveFromE.cuAutotestGuiPage);

                                        SigmaTestResult cuResult = getSigmaTestResult();

                                        string label = cuResult.autotestInfoCommonManaged.CableLabel;
                                        SetCurrentCableLabelAndLimitText(label, cuResult.autotestInfoCommonManaged.limitDbData);
                                        UpdateHeader(label);
                                    })
                            );
                        });

                    // Queued on the thread pool, so this method returns before the header is
                    // written.
                    ThreadPoolHelper.StaticStart(d);
                }
            }
        }

        /// <summary>
        /// Rebuilds the label texts from scratch. The local unit takes Current from the label
        /// manager and, unless labeling is file-based, Next from PeekNext. The remote unit takes
        /// only the result's trimmed cable label and leaves Next empty.
        /// </summary>
        private void updateInternalLabelData(AutoTestUiMindData mind, SigmaTestResult s)
        {
            bool islocal = isUnitLocal();
            mInternalLabelData = InternalLabelData.GetContainer();

            if (islocal)
            {
                mInternalLabelData.Current = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                if (!mind.isFileBased)
                {
                    mInternalLabelData.Next = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.PeekNext().Label;
                }
            }
            else
            {
                mInternalLabelData.Current = s.autotestInfoCommonManaged.CableLabel.SafeTrimmer();
            }
        }

        /// <summary>
        /// Brackets the database save and the workflow add with PauseComm and ResumeComm. It
        /// returns the database code, so a workflow add never changes the outcome.
        /// </summary>
        private ErrorCodeDB dataBaseResultSaveAndWorkFlowSave(SigmaTestResult s, LabelSettingsData lblSetting)
        {
            mAbstractGenericActionController.ModelMediatorFacade.ComplexCloudController.CommInterface.PauseComm();
            ErrorCodeDB retVal = mAbstractGenericActionController.DatabaseControllerOps.PerformDatabaseResultSaving(s);
            // In workflow mode the result is also added under the label file name without its
            // extension, together with its cable label.
            if (lblSetting.IsWorkflowMode())
            {
                mAbstractGenericActionController.ModelMediatorFacade.OrioleFacade
                    .AddToList(lblSetting.GetFilenameOnlyWithoutExt(false),
                    s.autotestInfoCommonManaged.CableLabel, s);
            }
            mAbstractGenericActionController.ModelMediatorFacade.ComplexCloudController.CommInterface.ResumeComm();

            return retVal;
        }

        /// <summary>
        /// Automatic save after an autotest. It returns true when a save branch was entered, even
        /// if the user declined the overwrite or the database reported failure. A remote unit never
        /// saves, but marks a passing file-based result as already saved.
        /// </summary>
        public bool AutosaveProcessing()
        {
            SigmaTestResult s = getSigmaTestResult();
            AutoTestUiMindData mind = mAbstractGenericActionController.LabelingValidation.GetValidationAfterAutotest(s);

            bool islocal = isUnitLocal();
            updateInternalLabelData(mind, s);

            bool doSave = false;

            if (islocal)
            {
                //(#ReliabilityPoint! savenowenter)
                if (mind.isFileBased)
                {
                    // File-based labeling saves only passing results. It then refreshes the
                    // current data row and sets the Autotest_Lbt state.
                    if (mind.overallResult == ResultType.PassValue)
                    {
                        LabelSettingsData lblSetting = 
                            mAbstractGenericActionController.ModelMediatorFacade.LabelSettingData.FetchData();
                        
                        doSave = true;
                        // The returned code is ignored; the row refresh and state change run
                        // either way.
                        dataBaseResultSaveAndWorkFlowSave(s, lblSetting);
                        mAbstractGenericActionController.DataViewList.RefreshCurrentRowChangeStatus();
                        mAbstractGenericActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Lbt, true);
                      
                    }
                    

                    // The label is pushed to the far end for passing and failing results alike.
                    mAbstractGenericActionController.ModelMediatorFacade.PushMessageController.PushLabelToFarEnd(s.autotestInfoCommonManaged.CableLabel, true, true);
                }
                else
                {
                    // Other labeling saves only when validation sets shouldsave, under the label
                    // manager's current trimmed label.
                    if (mind.shouldsave)
                    {
                        doSave = true;
                        string label = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();

                        bool doit = false;
                        // simple based labels
                        if (mAbstractGenericActionController.ModelMediatorFacade.Db.CheckIfLabelIdExist(label) == true)
                        {
                            // The question runs in a delegate given to
                            // ViewMethodAutoInvokeIfNeeded, and this thread waits on the event
                            // until that delegate has stored the answer. If the delegate runs
                            // inline, the event is already set and WaitOne returns at once.
                            using (var m = new ManualResetEvent(false))
                            {
                                // Ignore is only the starting value. Any answer other than OK or
                                // Yes, including this one, skips the save.
                                DialogResult dr = DialogResult.Ignore;
                                var d = new DelegateVoidReturnVoidParam(
                                    delegate
                                    {
                                        System.Threading.Thread.Sleep(200);
                                        dr = mAbstractGenericActionController.SigmaMessageBox.ShowMessageBox("",string.Format(mAbstractGenericActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AlreadyExistsResultForLabel),label),MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo);
                                        m.Set();
                                    }
                                );

                                mAbstractGenericActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(d);

                                m.WaitOne();
                                m.Close();

                                // Yes deletes the stored results for the label so the new save
                                // replaces them; No leaves doit false and nothing is saved.
                                if (ViewUtilityCrossCut.IsDialogResultOkOrYes(dr))
                                {
                                    mAbstractGenericActionController.ModelMediatorFacade.Db.removeTestResultsBasedFromLabel(label);
                                    doit = true;
                                }
                            }
                        }
                        else
                        {
                            doit = true;
                        }

                        if (doit)
                        {
                            ErrorCodeDB retVal = mAbstractGenericActionController.DatabaseControllerOps.PerformDatabaseResultSaving(s);
                            if (retVal == ErrorCodeDB.SUCCESSFUL)
                            {
                                // The label goes to the far end only after a SUCCESSFUL save.
                                mAbstractGenericActionController.ModelMediatorFacade.PushMessageController.PushLabelToFarEnd(label, true, true);
                            }
                        }
                    }
                }
            }
            else
            {
                // A remote unit only records the saved state, for passing file-based results.
                if (mind.isFileBased && mind.overallResult == ResultType.PassValue)
                {
                    mAbstractGenericActionController.AutoTestOps.SetResultToAlreadySaved();
                }
            }

            return doSave;
        }

        /// <summary>
        /// Immediate local save used by SetupBeforeShow when autosave is on. On SUCCESSFUL it shows
        /// the label manager's label as current and pushes it to the far end. It neither checks for
        /// stored results under that label nor sets the saved flag.
        /// </summary>
        private void doSpecialAutoSave()
        {
            if (mAbstractGenericActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                SigmaTestResult cuResult = getSigmaTestResult();
                string label = mAbstractGenericActionController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();

                ErrorCodeDB retVal = mAbstractGenericActionController.DatabaseControllerOps.PerformDatabaseResultSaving(cuResult);
                if (retVal == ErrorCodeDB.SUCCESSFUL)
                {
                    mInternalLabelData.Current = label;
                    mAbstractGenericActionController.ModelMediatorFacade.PushMessageController.PushLabelToFarEnd(label, true, true);
                }
            }
        }

        /// <summary>
        /// Sets the current label and writes it into the header of each listed origin that is
        /// subscribed; unregistered origins are skipped.
        /// </summary>
        public void UpdateHeader(string label)
        {
            SaveFromE[] arrSaveFromE = new SaveFromE[]
            {
                SaveFromE.cuAutotestGuiPage,
                SaveFromE.olsFinishAutotestSumPage,
                SaveFromE.cuAutotest2WayGuiPage,
                SaveFromE.ftAutotestGuiPage,
                SaveFromE.mpoFinishAutotestSumPage
            };

            // Recreates the container if it is missing, so Current can always be written.
            if (mInternalLabelData == null)
            {
                mInternalLabelData = InternalLabelData.GetContainer();
            }
            mInternalLabelData.Current = label;

            DelegateVoidReturnVoidParam d
                = new DelegateVoidReturnVoidParam(
                    delegate
                    {
                        for (int idx = 0; idx < arrSaveFromE.Length; idx++)
                        {
                            updateHeader(label, arrSaveFromE[idx]);
                        }
                    }
                );

            mAbstractGenericActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(d);
        }

        /// <summary>
        /// Quietly does nothing for an origin that was never subscribed.
        /// </summary>
        private void updateHeader(string label, SaveFromE e)
        {
            AutotestSaveDataUi a = getAutotestSaveDataUi(e);
            if (a != null)
            {
                autotestUpdateLabelHeader(a.UiCurrentLabel, label, a.UiPanelHeader);
            }
        }

        /// <summary>
        /// Writes only while the parent control is visible. A set that has a label must also have a
        /// panel, because the panel is refreshed without a null check.
        /// </summary>
        private void autotestUpdateLabelHeader(UILabel uilblLabel, string label, UIPanel panel)
        {
            Control theCtlForm = mParentForm;

            // Hidden forms are skipped, so their header keeps its old text until the next call.
            if (theCtlForm.Visible)
            {
                if (uilblLabel != null)
                {
                    uilblLabel.Text = (label.SafeTrimmer());
                    uilblLabel.Refresh();
                    panel.Refresh();
                }
            }
        }

        /// <summary>
        /// Only FromAutotest updates anything. It writes the stored current label and the next
        /// label to the page, reading validation again to decide whether Next is shown.
        /// </summary>
        public void UpdateHeader(SaveFromE e, AutotestMenuStrategyE fromAutotestOrData)
        {
            if (fromAutotestOrData == AutotestMenuStrategyE.FromAutotest)
            {
                AutotestSaveDataUi a = getAutotestSaveDataUi(e);
                if (a != null)
                {
                    autotestUpdateLabelHeader(a.UiCurrentLabel, mInternalLabelData.Current, a.UiPanelHeader);

                    AutoTestUiMindData mind = mAbstractGenericActionController.LabelingValidation.GetValidationAfterAutotest(getSigmaTestResult());
                    OptionLabel uiNextLabel = a.UiOptionNextLabel;
                    if (uiNextLabel != null)
                    {
                        // Next is passed through ShortenerMid(19). File-based labeling then blanks
                        // both the text and the label of the option.
                        uiNextLabel.Label = mInternalLabelData.Next.ShortenerMid(19);
                        if (mind.isFileBased)
                        {
                            uiNextLabel.Text = string.Empty;
                            uiNextLabel.Label = string.Empty;
                        }
                    }
                }
            }
        }

        public void Initialize()
        {
            // do nothing
        }
    }
}

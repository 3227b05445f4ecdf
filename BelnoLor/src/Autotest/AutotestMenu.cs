/*
 * Shows the summary screen for a just-run autotest or a stored result. The screen has a header
 * panel, a device-and-cable panel with length and wiremap, a worst-margin list with a locator or
 * network-limits row, a next-label row and three footer buttons. The constructor builds the
 * designer controls, themes them, wires the buttons and hands this view, the action controller and
 * the theme manager to static fields of the nested ABaseAutotestMenu. SetupBeforeShow creates a
 * copper, fiber or MPO subclass for the current test group, which fills the rows and colours the
 * panel by pass or fail. Detail clicks and worst-margin selections go to that subclass, so
 * SetupBeforeShow must have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using BelnoLor.Base;
using BelnoLor.Common;
using BelnoLor.Skins;
using Talrevio.APIs.DatabaseModule;
using Sigma.Model.Interfaces;
using System.Windows.Forms;
using Renvaren.Controls;

namespace BelnoLor.Autotest
{
    public class AutotestMenu : BelnoLor.Common.CommonView,
        IViewCommonProcessBeforeHideTouchLensInput,
        IViewCommonSetupBeforeShow,
        IChangeThemeDynamic
    {
        #region general

        /// <summary>
        /// Gate for the Autotest button handler: its body runs only when CheckLockAndSetIfFree
        /// returns true, and the finally block releases the lock, so a click arriving while an
        /// earlier one is still inside the body is skipped instead of starting a second autotest.
        /// </summary>
        private InterLocker mInterLocker = new InterLocker();
        /// <summary>
        /// Number of worst-margin rows the subclasses fill; it matches the two option pages
        /// optionBasePageWorstMargin1 and optionBasePageWorstMargin2, and the fill loops stop as
        /// soon as this many shown entries have been placed.
        /// </summary>
        private const int NUM_WORST_MARGINS = 2;
        /// <summary>
        /// Per-test-group strategy object, replaced with a new instance on every SetupBeforeShow.
        /// It is null until the first SetupBeforeShow, so the Detail and selection handlers that
        /// dereference it need that call first.
        /// </summary>
        private ABaseAutotestMenu mABaseAutotestMenu;
        /// <summary>
        /// Header panel seen through its interface; set at the start of initThemesLocal and read by
        /// setAutotestDisplay and by the save container for its label, limit, panel and pass/fail
        /// image.
        /// </summary>
        private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;
        
        #endregion

        #region ctor
        /// <summary>
        /// Call order matters: initThemesLocal and initEvents use controls that InitializeComponent
        /// creates, and the static setters come last so the strategy classes see this fully built
        /// view.
        /// </summary>
        public AutotestMenu()
        {
            InitializeComponent();

            initThemesLocal();
            initEvents();
            // These three setters write static fields shared by every ABaseAutotestMenu subclass
            // instance, so the most recently constructed AutotestMenu is the one all strategies
            // draw on.
            ABaseAutotestMenu.SetAutotestMenu(this);
            ABaseAutotestMenu.SetAbstractGenericActionController(CommonView.mAbstractActionController);
            ABaseAutotestMenu.SetThemeManager(this.ThemeManager);
            
        }
        #endregion

        #region Other

        /// <summary>
        /// Applies theme styling to the designer controls, loads the device images, adjusts the
        /// worst-margin rows for a remote unit, registers the wiremap image and subscribes the save
        /// container. Called once from the constructor, after InitializeComponent.
        /// </summary>
        public void initThemesLocal()
        {
            // Set first because InitThemes below and the save container fields further down read
            // the header controls through this interface.
            this.mIAutotestHeaderPanelCommon = this.autoTestHeaderPanelCommon;

            // Read once here and used only for the remote branch further down; a unit that changes
            // role later is not reflected until another AutotestMenu is built.
            bool isLocal = CommonView.mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            {
                IAutotestImageHandler imageHandler = AutotestImageHandlerFactory.GetDefaultIAutotestImageHandler();
                // Fills imageListExPassFail, which the designer assigns as the ImageList of
                // uiOptionViewWorstMargin, so the ImageIndex values the subclasses put on each row
                // pick their icon from this list.
                imageHandler.ProcessImageList(imageListExPassFail, ThemeManager);

                ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
                ThemeManager.applyUIPanelTheme(uiPanelDeviceProgress);

                mIAutotestHeaderPanelCommon.InitThemes(ThemeManager);

                ThemeManager.applyUIButtonThemeFooterButton(uiButtonAutotest);
                ThemeManager.applyUIButtonThemeFooterButton(uiButtonDetail);
                ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);

                // UILabel
                ThemeManager.applyUILabelRegularTheme(uiLabelCableLength, FontTypeSizeE.Pt10Bold);

                // uiImages
                ThemeManager.applyUIImageTheme(uiImageDeviceLeft);
                ThemeManager.applyUIImageTheme(uiImageDeviceRight);
                ThemeManager.applyUIImageTheme(uiImageWiremap);


                // optionBasePage
                ThemeManager.applyOptionBasePageTheme(optionBasePageWorstMargin1);
                ThemeManager.applyOptionBasePageTheme(optionBasePageWorstMargin2);
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageLocatorOrNetworkLimits);
                this.ThemeManager.applyUIImageTheme(this.uiImageLengthPassFail);

                // Locator Test
                UnitInfoOnBootUp type = CommonView.mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;
                // On a remote unit the locator or network-limits row is emptied (blank label and
                // text, transparent arrow) so it shows as an empty line. The two margin rows also
                // get the transparent arrow, but only when the boot unit type is known.
                if (!isLocal)
                {
                    if (type != UnitInfoOnBootUp.Undefined)
                    {
                        optionBasePageWorstMargin1.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                        optionBasePageWorstMargin2.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                    }
                    // Hide Locator OptionBasePage
                    optionBasePageLocatorOrNetworkLimits.Label = "";
                    optionBasePageLocatorOrNetworkLimits.Text = "";
                    optionBasePageLocatorOrNetworkLimits.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                }

                // images
                uiImageDeviceLeft.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Device_Local);

                // The left image is the local device and the right one the remote device, matching
                // their left and right alignment in the designer layout.
                uiImageDeviceRight.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Device_Remote);

                // Initial Detail button image; protSetDetailedButtonStatus replaces it per test
                // group each time a result is shown.
                this.uiButtonDetail.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail);

                // Wiremap & SaveDlg
                CommonView.mAbstractActionController.StrategyAutotestDataToGuiManager.WiremapBitmapManager.Register(this.uiImageWiremap);

                {
                    // One container is filled with this view's save-related controls and
                    // subscribed to AutotestCommonSaving. PerformSaveResult and the FromAutotest
                    // setup calls then work on these same controls without a reference to the
                    // view.
                    AutotestSaveDataUi container = AutotestSaveDataUi.GetContainer();
                    container.Origin = SaveFromE.FromAutotest;
                    container.UiButtonSave = uiButtonSave;
                    container.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
                    container.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
                    container.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
                    container.UiOptionNextLabel = this.optionLabelNextLabel;
                    container.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;
                    CommonView.mAbstractActionController.AutotestCommonSaving.Subscribe(container);
                }
            }
        }

        /// <summary>
        /// Subscribes the footer buttons and the worst-margin option view to the handlers in this
        /// class; called once from the constructor.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonDetail.Click += new UIMouseEventHandler(this.uiButtonDetail_Click);
            this.uiOptionViewWorstMargin.SelectionChanged += new EventHandler(this.uiOptionViewWorstMargin_SelectionChanged);
            this.uiButtonSave.Click += new UIMouseEventHandler(this.uiButtonSave_Click);
            this.uiButtonAutotest.Click += new UIMouseEventHandler(this.uiButtonAutotest_Click);
        }

        /// <summary>
        /// Retest behaviour depends on what is shown. For a live autotest, or a link test at the
        /// autotest step, a new autotest starts only when labelling is file based and this is the
        /// local unit, and otherwise nothing happens. For a stored result the button returns to the
        /// previous UI state.
        /// </summary>
        private void uiButtonAutotest_Click(object sender, UIMouseEventArgs e)
        {
            if (this.mInterLocker.CheckLockAndSetIfFree())
            {
                try
                {
                    // Evaluated before the strategy check so that a link test at the autotest step
                    // is treated like a live autotest even when the current strategy is not
                    // FromAutotest.
                    bool IsLbtAndAtAutotest = AutoTestUiStaticUtility.IsLbtAndAtAutotest(mAbstractActionController);

                    bool isOnAutotest = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.CurrentStrategy ==
                      AutotestMenuStrategyE.FromAutotest;

                    if (isOnAutotest || IsLbtAndAtAutotest)
                    {
                        bool isLabelModeFileBased = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling();
                        if (isLabelModeFileBased && mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
                        {
                            // The initiator passed in comes from AutoTestUiStaticUtility, which
                            // may change it when only the local fiber side is involved.
                            mAbstractActionController.AutoTestOps.PerformAutoTest(AutoTestUiStaticUtility.TransformAutotestInitiatorIfFiberLocalOnly( mAbstractActionController));
                        }
                    }
                    else
                    {
                        mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
                    }
                }
                finally
                {
                    this.mInterLocker.ReleaseLock();
                }
            }
        }

        /// <summary>
        /// Forwarded to the current test-group strategy: copper opens the detail state, fiber the
        /// reference state, and MPO does nothing.
        /// </summary>
        private void uiButtonDetail_Click(object sender, UIMouseEventArgs e)
        {
            mABaseAutotestMenu.uiButtonDetail_Click();
        }

        /// <summary>
        /// Returns the result held by the current data-to-GUI strategy. Private, yet the nested
        /// strategy classes reach it through mAutotestMenu, since nested types can use private
        /// members of their enclosing type.
        /// </summary>
        private SigmaTestResult getSigmaTestResult()
        {
            return mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        }

        #endregion

        #region IViewCommonProcessBeforeHideTouchLensInput Members

        /// <summary>
        /// The interface requires this hook; nothing needs processing before the touch-lens input
        /// is hidden.
        /// </summary>
        public void ProcessBeforeHideTouchLenInput()
        {
        }

        #endregion

        /// <summary>
        /// Decides whether a worst-margin selection is passed to the strategy. It is blocked only
        /// when the boot unit type is Undefined, the screen shows a live autotest and the copper
        /// result is not yet saved. For example, an undefined unit with an unsaved fresh result
        /// ignores taps, but after saving, or when showing a stored result, taps go through.
        /// </summary>
        private void uiOptionViewWorstMargin_SelectionChanged(object sender, EventArgs e)
        {
            bool process = false;
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Undefined)
            {
                ABaseStrategyAutotestDataToGui s = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui;
                if (s.CurrentStrategy == AutotestMenuStrategyE.FromAutotest)
                {
                    if (s.GetSigmaTestResult().cuTestResultFullManaged.AlreadySaved)
                    {
                        process = true;
                    }
                }
                else
                {
                    process = true;
                }
            }
            else
            {
                process = true;
            }

            if (process)
            {
                mABaseAutotestMenu.uiOptionViewWorstMargin_SelectionChanged();
            }
        }

        /// <summary>
        /// Saving is done by AutotestCommonSaving, which works on the controls subscribed from
        /// initThemesLocal.
        /// </summary>
        private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        /// <summary>
        /// Builds a fresh strategy for the current test group and lets it fill the screen. The
        /// three performance log lines carry sequence numbers 0, 1 and 2 so the timings between
        /// them can be told apart.
        /// </summary>
        public void SetupBeforeShow()
        {
            int seqNo = 0;
            // Cleared first, so a test group outside COPPER, FIBER and MPO leaves no strategy
            // behind when the default case throws.
            this.mABaseAutotestMenu = null;
            TestTypeGroup type = mAbstractActionController.InterfaceSwitchingManager.DisplaySwitcher.GetCurrentTestTypeGroup();
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside AutotestMenu SetupBeforeShow " + seqNo++);

            switch (type)
            {
                case TestTypeGroup.COPPER:
                    this.mABaseAutotestMenu = new AutotestMenuCopper();
                    break;
                case TestTypeGroup.FIBER:
                    this.mABaseAutotestMenu = new AutoTestMenuFiber();
                    break;
                case TestTypeGroup.MPO:
                    this.mABaseAutotestMenu = new AutoTestMenuMPO();
                    break;
                default:
                    throw new Exception();
            }

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside AutotestMenu SetupBeforeShow " + seqNo++);

            // Hidden before the strategy runs because only the copper strategy shows it again, and
            // only when the result's AC wiremap rule is set; fiber and MPO screens therefore never
            // keep it from an earlier copper result.
            this.uiLabelAcWiremap.Visible = false;
            this.mABaseAutotestMenu.SetupBeforeShow();

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside AutotestMenu SetupBeforeShow " + seqNo++);
        }

        /// <summary>
        /// Reapplies fonts to the option view and AC wiremap label and retranslates the next-label
        /// row with the given language manager when the language or theme changes.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUIOptionViewTheme_LabelDef(uiOptionViewWorstMargin, false, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelAcWiremap, FontTypeSizeE.Pt9Bold);

            this.optionLabelNextLabel.Text = langMgr.GetString( LanguageKey.SummaryViewNextLabel );
        }

        #region inner classes
        /// <summary>
        /// Template for the per-group screen logic. SetupBeforeShow calls
        /// protPrepareViewAndProcessAutoTestResult, which calls the subclass's
        /// insertTestResultToSummaryView to fill the rows. That method ends with
        /// protAutoTestViewTransition and setAutotestDisplay. State lives in static fields set by
        /// the AutotestMenu constructor, so subclasses hold no data of their own.
        /// </summary>
        public abstract class ABaseAutotestMenu
        {
            /// <summary>
            /// Shared by all subclasses and set only through the static setters below; every member
            /// that touches the view goes through it.
            /// </summary>
            protected static AutotestMenu mAutotestMenu;
            protected static AbstractGenericActionController mAbstractActionController;
            protected static AbstractSkinTemplate mthemeManager;

            public abstract void uiOptionViewWorstMargin_SelectionChanged();
            public abstract void uiButtonDetail_Click();
            protected abstract void protSetOptionBasePageLocatorOrNetworkLimitsIfRemoteAndAutotest();
            protected abstract void protSetCableLengthUiOnResultFail();
            protected abstract void insertTestResultToSummaryView(SigmaTestResult s);
            protected abstract ResultType protOverallResult(SigmaTestResult s);

            public static void SetAutotestMenu(AutotestMenu m)
            {
                mAutotestMenu = m;
            }

            public static void SetAbstractGenericActionController(AbstractGenericActionController a)
            {
                mAbstractActionController = a;
            }

            public static void SetThemeManager(AbstractSkinTemplate a)
            {
                mthemeManager = a;
            }

            /// <summary>
            /// Puts back the designer's rows of the worst margin section (two margins, then the
            /// locator or network limits row), which the copper summary may have left out.
            /// </summary>
            protected static void protRestoreWorstMarginRows()
            {
                mAutotestMenu.optionSectionWorstMargin.Items.Clear();
                mAutotestMenu.optionSectionWorstMargin.Items.Add(mAutotestMenu.optionBasePageWorstMargin1);
                mAutotestMenu.optionSectionWorstMargin.Items.Add(mAutotestMenu.optionBasePageWorstMargin2);
                mAutotestMenu.optionSectionWorstMargin.Items.Add(mAutotestMenu.optionBasePageLocatorOrNetworkLimits);
            }

            /// <summary>
            /// Lets subclasses read the current result through the view's private accessor.
            /// </summary>
            protected SigmaTestResult getSigmaTestResult()
			{
				return mAutotestMenu.getSigmaTestResult();
            }

            /// <summary>
            /// Entry point from AutotestMenu.SetupBeforeShow; it passes the UI mind data along,
            /// though the preparation step reads the result through getSigmaTestResult.
            /// </summary>
            public void SetupBeforeShow()
            {
                AutoTestUiMindData uiMindData = mAbstractActionController.AutotestDisplayResults.autoTestUiMindData;

                this.protPrepareViewAndProcessAutoTestResult(uiMindData);
            }

            /// <summary>
            /// Reduces a result type to the two display states: PASS and INFO count as pass, every
            /// other value, NONE included, as fail. For example a copper overall result of INFO
            /// gives a green border and full green bar.
            /// </summary>
            protected void protAutoTestViewTransition(ResultType r)
            {
                AutotestStatus status = (r == ResultType.PASS || r == ResultType.INFO)
                    ? AutotestStatus.Pass : AutotestStatus.Fail;
                this.setAutotestDisplay(status, r);
            }

            /// <summary>
            /// Fills the screen in a fixed order: next-label text, subclass rows, then
            /// role-specific header or blanking, retest button image and save button setup. The
            /// role step comes after the subclass rows so its blanking of the next label and the
            /// remote hook override what the subclass wrote.
            /// </summary>
            protected void protPrepareViewAndProcessAutoTestResult(AutoTestUiMindData uiMindData)
            {
                int seqNo = 0;
                
                SigmaTestResult s = this.getSigmaTestResult();
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside protPrepareViewAndProcessAutoTestResult " + seqNo++);

                LabelSettingsData labSetting = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();
                bool isLabelModeFileBased = labSetting.IsFileBasedLabeling();

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside protPrepareViewAndProcessAutoTestResult " + seqNo++);

                string strNextLabelStr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SummaryViewNextLabel);
                // Written before the subclass runs so that the remote branch below can blank it
                // again afterwards.
                mAutotestMenu.optionLabelNextLabel.Text = strNextLabelStr;

                this.insertTestResultToSummaryView(s);

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside protPrepareViewAndProcessAutoTestResult " + seqNo++);

                mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling();
                bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside protPrepareViewAndProcessAutoTestResult " + seqNo++);       

                AutotestMenuStrategyE type = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.CurrentStrategy;
                bool IsLbtAndAtAutotest = AutoTestUiStaticUtility.IsLbtAndAtAutotest(mAbstractActionController);

                // A live autotest on the local unit updates the header through the saving
                // component cast to IViewAutotestUpdateHeaders; the cast throws
                // InvalidCastException if that component does not implement it. On a remote unit
                // the next-label row is emptied and the subclass remote hook runs. For a stored
                // result only the row's label is cleared.
                if (type == AutotestMenuStrategyE.FromAutotest || IsLbtAndAtAutotest)
                {
                    if (isLocal)
                    {
                        // local performed autotest
                        ((IViewAutotestUpdateHeaders)mAbstractActionController.AutotestCommonSaving).UpdateHeader(SaveFromE.FromAutotest, type);
                    }
                    else
                    {
                        // remote performed autotest
                        mAutotestMenu.optionLabelNextLabel.Text = string.Empty;
                        mAutotestMenu.optionLabelNextLabel.Label = string.Empty;
                        this.protSetOptionBasePageLocatorOrNetworkLimitsIfRemoteAndAutotest();
                    }
                }
                else
                {
                    mAutotestMenu.optionLabelNextLabel.Label = string.Empty;
                }

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside protPrepareViewAndProcessAutoTestResult " + seqNo++);

                // Works out the retest button image from the controller and theme; the image is
                // read from the same utility object just after.
                IAutotestUiRetestButtonUtility getData = new AutotestUiRetestButtonUtility();
                getData.GetAutotestUiRetestData(mAbstractActionController,  mAutotestMenu.ThemeManager);

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside protPrepareViewAndProcessAutoTestResult " + seqNo++);

                mAutotestMenu.uiButtonAutotest.Image = getData.GetImageAutotestRetest();
                // init buttonSave
                mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SaveFromE.FromAutotest);
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside protPrepareViewAndProcessAutoTestResult " + seqNo++);
            }

            /// <summary>
            /// Chooses the Detail button image by test group: copper shows the detail icon, fiber
            /// the set-reference icon (its click opens the reference state), and any other group,
            /// MPO here, shows no image.
            /// </summary>
            protected void protSetDetailedButtonStatus(TestTypeGroup enable)
            {
                if (enable == TestTypeGroup.COPPER)
                {
                    mAutotestMenu.uiButtonDetail.Image = mthemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail);
                }
                else if (enable == TestTypeGroup.FIBER)
                {
                    mAutotestMenu.uiButtonDetail.Image = mthemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.SetRef);
                }
                else
                {
                    mAutotestMenu.uiButtonDetail.Image = null;
                }
            }

            /// <summary>
            /// Resets the cable panel to a neutral state, then colours it by status. The reset is a
            /// gray, empty, continuous progress bar with the option view, cable length and wiremap
            /// hidden. Pass or fail gives a green or red border and full bar and shows the wiremap
            /// and big result image. On DEVICE_ERROR the option view stays hidden and the footer,
            /// header labels and cable length are hidden.
            /// </summary>
            private void setAutotestDisplay(AutotestStatus status, ResultType resType)
            {
                DeviceState deviceState = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState;
                bool showSmallOnly = false;

                Color redColor = Color.Red;
                Color greenColor = Color.LimeGreen;
                mAutotestMenu.mIAutotestHeaderPanelCommon.UiLabelCurrentLabel.Visible = true;

                // Clean up
                mAutotestMenu.uiProgressBarCable.ProgressBackground.Gradient.Reset();
                mAutotestMenu.uiProgressBarCable.BackColor = Color.Gray;
                mAutotestMenu.uiProgressBarCable.StopMarquee();
                mAutotestMenu.uiProgressBarCable.BarStyle = ProgressBarBarStyle.Continuous;
                mAutotestMenu.uiProgressBarCable.Value = 0;

                mAutotestMenu.uiOptionViewWorstMargin.Visible = false;
                mAutotestMenu.uiLabelCableLength.Visible = false;

                mAutotestMenu.uiGridPanelButtonFooter.Visible = true;
                mAutotestMenu.mIAutotestHeaderPanelCommon.UiLabelLimit.Visible = true;
                mAutotestMenu.uiImageWiremap.Visible = false;
                mAutotestMenu.uiPanelDeviceProgress.BorderThickness = 2;

                // Only Pass and Fail are handled; any other status keeps the reset state from
                // above.
                switch (status)
                {
                    case AutotestStatus.Pass:
                        mAutotestMenu.uiPanelDeviceProgress.BorderColor = greenColor;
                        mAutotestMenu.uiProgressBarCable.ProgressFill.BackColor = greenColor;
                        mAutotestMenu.uiProgressBarCable.Value = mAutotestMenu.uiProgressBarCable.Maximum;
                        if (deviceState == DeviceState.DEVICE_ERROR)
                        {
                            showSmallOnly = true;
                        }
                        else
                        {
                            mAutotestMenu.uiOptionViewWorstMargin.Visible = true;
                        }
                        mAutotestMenu.uiLabelCableLength.Visible = true;
                        mAutotestMenu.uiImageWiremap.Visible = true;
                        mAutotestMenu.mIAutotestHeaderPanelCommon.UiImagePassFail.Image =
                            AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(resType, mAutotestMenu.ThemeManager);
                        break;
                    case AutotestStatus.Fail:
                        mAutotestMenu.uiPanelDeviceProgress.BorderColor = redColor;
                        mAutotestMenu.uiProgressBarCable.ProgressFill.BackColor = redColor;
                        mAutotestMenu.uiProgressBarCable.Value = mAutotestMenu.uiProgressBarCable.Maximum;
                        // On fail the subclass decides whether the cable length label appears; all
                        // three subclasses show it.
                        this.protSetCableLengthUiOnResultFail();

                        if (deviceState == DeviceState.DEVICE_ERROR)
                        {
                            showSmallOnly = true;
                        }
                        else
                        {
                            mAutotestMenu.uiOptionViewWorstMargin.Visible = true;
                        }
                        mAutotestMenu.uiImageWiremap.Visible = true;
                        mAutotestMenu.mIAutotestHeaderPanelCommon.UiImagePassFail.Image =
                            AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(resType, mAutotestMenu.ThemeManager);
                        break;
                }

                // Runs after the switch so the device-error case hides the cable length even
                // though the pass branch has just made it visible.
                if (showSmallOnly)
                {
                    mAutotestMenu.uiGridPanelButtonFooter.Visible = false; // >> hide ui buttons
                    mAutotestMenu.mIAutotestHeaderPanelCommon.UiLabelCurrentLabel.Visible = false;
                    mAutotestMenu.mIAutotestHeaderPanelCommon.UiLabelLimit.Visible = false;
                    mAutotestMenu.uiLabelCableLength.Visible = false;


                    // Keep visible optionLabelNextLabel since it could involve long label when long labeling is used which is not handle yet.
                }

                if (mAbstractActionController != null)
                {
                    // Forces the master view to repaint so the visibility and colour changes
                    // appear at once.
                    mAbstractActionController.MasterView_ForceRefresh();
                }
            }

     
            /// <summary>
            /// Converts a length in metres to the unit chosen in system settings, rounds it to one
            /// decimal and writes it with the unit string. A rounded value of 9000 or more leaves
            /// the label empty. For example 123.46 m with metres selected rounds to 123.5 and shows
            /// as 123.5 with the unit text. The flag decides whether the small pass/fail image for
            /// length is shown or cleared.
            /// </summary>
            protected void protSetOverallLen(float fltOverallLen, ResultType lengthResultType, bool showImageLengthPassFail)
            {
                SystemSettingsData systemSettings = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
                string strUnit = ConversionUtility.GetUnitStringBasedFromLenUnit(systemSettings.LengthMetricUnit);
                fltOverallLen = ConversionUtility.ConvertLenMeterToSpecificLen(fltOverallLen, systemSettings.LengthMetricUnit);
                fltOverallLen = (float)DataConversion.roundOneDecimal(fltOverallLen);

                // The 9000 check is made after conversion and rounding, so it applies to the
                // number in the user's unit, not to metres.
                if (fltOverallLen < 9000f)
                {
                    mAutotestMenu.uiLabelCableLength.Text = String.Format("{0:F1} {1}", fltOverallLen, strUnit);
                }
                else
                {
                    mAutotestMenu.uiLabelCableLength.Text = string.Empty;
                }
                

                if (showImageLengthPassFail)
                {
                    mAutotestMenu.uiImageLengthPassFail.Image = AutoTestUiStaticUtility.GetSmallImageBasedFromResultsType(lengthResultType, CommonView.theme_manager);
                }
                else
                {
                    mAutotestMenu.uiImageLengthPassFail.Image = null;
                }
                
            }
        }

        /// <summary>
        /// Copper strategy: rebuilds the worst-margin section from the shown margins, uses the raw
        /// margin value in dB, offers the locator row and opens the detail state from the Detail
        /// button.
        /// </summary>
        public class AutotestMenuCopper : ABaseAutotestMenu
        {
            /// <summary>
            /// A failed copper result still shows the measured length.
            /// </summary>
            protected override void protSetCableLengthUiOnResultFail()
            {
                mAutotestMenu.uiLabelCableLength.Visible = true;
            }

            /// <summary>
            /// The copper overall result comes from the summary results of the copper part of the
            /// test result.
            /// </summary>
            protected override ResultType protOverallResult(SigmaTestResult s)
            {
                return s.cuTestResultFullManaged.SummaryResults.ResultOverAll;
            }

            /// <summary>
            /// Sets the Detail image, the optional AC wiremap label, the locator row and the length
            /// without a pass/fail image. The margin section is cleared, up to two shown margins
            /// are added, and the locator row is appended last, so it holds one to three rows. For
            /// example with entries hidden, A, B, C, rows become A, B, locator and C is skipped.
            /// </summary>
            protected override void insertTestResultToSummaryView(SigmaTestResult s)
            {
                int seqNo = 0;
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside insertTestResultToSummaryView " + seqNo++);
                
                protSetDetailedButtonStatus(TestTypeGroup.COPPER);
                SigmaTestResult p = s;

                // AC-WireMap
                if (s.cuTestResultFullManaged.postCopperRules.AcWiremap)
                {
                    mAutotestMenu.uiLabelAcWiremap.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AC_Wiremap);
                    mAutotestMenu.uiLabelAcWiremap.Visible = true;
                }

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside insertTestResultToSummaryView " + seqNo++);

                // Locator Test
                bool enableLocator = LocatorUtility.isLocatorEnabled(p);
                // init icons
                mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Text =
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                    LanguageKey.LOCATOR2);
                // The locator row stays in the list but is disabled when the result has no locator
                // data.
                mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Enabled = enableLocator;

                float fltOverallLen = p.cuTestResultFullManaged.SummaryResults.Length.fOverallLength;
                // Passes false so copper shows no small pass/fail image next to the length.
                this.protSetOverallLen(fltOverallLen, p.cuTestResultFullManaged.SummaryResults.ResultLength.OverallLength,false);
              

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside insertTestResultToSummaryView " + seqNo++);

                bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

                OptionBasePage[] optionPages = new OptionBasePage []
                {
                    mAutotestMenu.optionBasePageWorstMargin1,
                    mAutotestMenu.optionBasePageWorstMargin2
                };

                List<WorstMarginDataAutoTestDisplay> resDisplay =
                    mAbstractActionController.AutotestDisplayResults.GetListMargin();

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside insertTestResultToSummaryView " + seqNo++ );

                // Clearing here drops the designer rows; protRestoreWorstMarginRows in the other
                // strategies puts them back when the group changes.
                mAutotestMenu.optionSectionWorstMargin.Items.Clear();
                int pageCounter = 0;
             
                foreach (WorstMarginDataAutoTestDisplay res in resDisplay)
                {
                    MarginType k = res.marginType;
                    bool show = res.show;
                    float? value = res.value;
                    string strTemp = AutoTestUiStaticUtility.GetStringFromMarginType(k, mAbstractActionController.ModelMediatorFacade.LanguageMgrController);
                    int iImageIndex = (int)res.imageindex;

                    if (show)
                    {
                        optionPages[pageCounter].Text = strTemp;
                        optionPages[pageCounter].ImageIndex = iImageIndex;

                        // Copper values are shown unscaled with two decimals, e.g. 3.456 becomes
                        // "3.46 dB"; an entry without a value gets an empty label.
                        optionPages[pageCounter].Label = (value.HasValue) ? String.Format("{0:F2} dB", value) : "";
                        // The margin type is stored on the row so the selection handler can open
                        // the chart for it.
                        optionPages[pageCounter].Tag = k;

                        mAutotestMenu.optionSectionWorstMargin.Items.Add(optionPages[pageCounter]);
                        pageCounter++;
                    }

                    if (pageCounter == NUM_WORST_MARGINS)
                    {
                        break;
                    }
                }

                // Locator Test
                mAutotestMenu.optionSectionWorstMargin.Items.Add(mAutotestMenu.optionBasePageLocatorOrNetworkLimits);

                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside insertTestResultToSummaryView " + seqNo++);

                this.protAutoTestViewTransition(this.protOverallResult(s));
                TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("inside insertTestResultToSummaryView " + seqNo++);

            }

            /// <summary>
            /// Reacts only on the local unit. The locator row runs locator processing; any other
            /// row with non-empty text and a MarginType tag opens the chart state for that margin.
            /// On a remote unit the option view gets the not-selected behaviour.
            /// </summary>
            public override void uiOptionViewWorstMargin_SelectionChanged()
            {
				{
					if( mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal() )
					{
						OptionLabel selectedOption = mAutotestMenu.uiOptionViewWorstMargin.SelectedItem;
						SigmaTestResult sigmaTestResult = this.getSigmaTestResult();

						if(selectedOption != null)
						{
							// Locator Test
							if (selectedOption.Equals(mAutotestMenu.optionBasePageLocatorOrNetworkLimits))
							{
								AutoTestUiStaticUtility.AutoTestLocatorProcessing(sigmaTestResult, mAbstractActionController);
							}
							else
							{

                                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, mAutotestMenu.uiOptionViewWorstMargin);

								// Iterate marginAndMarginTypePair, see if there is a certain pair equals selectedOption
								if (selectedOption.Text != "" && selectedOption.Tag.GetType().Equals(typeof(MarginType)))
								{
									MarginType t = (MarginType)selectedOption.Tag;
									// Sets the margin type, resets the graph display and moves to
									// the autotest chart state in one call.
									AutoTestUiStaticUtility.SetMarginResetDisplayGraphSetNextState(mAbstractActionController, t, UIStates.Autotest_Chart);
								}
							}
						}
					}
					else
					{
						ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, mAutotestMenu.uiOptionViewWorstMargin);
					}
				}
            }


            /// <summary>
            /// Opens the copper detail state; the Detail button carries the detail icon set by
            /// protSetDetailedButtonStatus.
            /// </summary>
            public override void uiButtonDetail_Click()
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Detail);
            }

         

            /// <summary>
            /// Runs after insertTestResultToSummaryView on a remote unit during a live autotest, so
            /// it blanks the locator text written there.
            /// </summary>
            protected override void protSetOptionBasePageLocatorOrNetworkLimitsIfRemoteAndAutotest()
            {
                // Locator Test
                mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Text = string.Empty;
            }

           
        }

        /// <summary>
        /// Fiber strategy: restores the three designer rows and overwrites the two margin rows.
        /// Margin values are scaled by 1/100. The third row is used for network limits and the
        /// Detail button for the reference state.
        /// </summary>
        public class AutoTestMenuFiber : ABaseAutotestMenu
        {
            protected override void protSetCableLengthUiOnResultFail()
            {
                mAutotestMenu.uiLabelCableLength.Visible = true;
            }

            /// <summary>
            /// The fiber overall result comes from the fiber result summary.
            /// </summary>
            protected override ResultType protOverallResult(SigmaTestResult s)
            {
                return s.fxTestResultFullManaged.fiber_test_result_summary.overallResult;
            }

            /// <summary>
            /// Shows the network-limits row enabled only when the summary flag enableNetworkActive
            /// is 1 and the unit is local, then sets the length with its pass/fail image. Next the
            /// three rows are restored and the first two shown margins are written into the two
            /// pages. The loop has no end condition other than finding two shown entries, so
            /// resDisplay must contain at least two entries with show set, or indexing past its end
            /// throws ArgumentOutOfRangeException.
            /// </summary>
            protected override void insertTestResultToSummaryView(SigmaTestResult s)
            {
                SigmaTestResult p = s;
                bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();


                protSetDetailedButtonStatus(TestTypeGroup.FIBER);


                bool enableNetworkLimits = (p.fxTestResultFullManaged.fiber_test_result_summary.enableNetworkActive == 1) ? true : false;

                // init icons
                mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Text =
                     mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                     LanguageKey.SETTINGS_TEST_NETWORK_LIMIT);

                // A remote unit never offers network limits: the text is cleared and the flag
                // forced off, which also gives the row no icon below.
                if (!isLocal)
                {
                    mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Text = "";
                    enableNetworkLimits = false;
                }
                mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Enabled = enableNetworkLimits;

                if (enableNetworkLimits)
                {
                    mAutotestMenu.optionBasePageLocatorOrNetworkLimits.ImageIndex = (int)
                       mAbstractActionController.AutotestDisplayResults.
                            GetIndexImg(s.fxTestResultFullManaged.fiber_test_result_summary.resultPassFail_networklimits);
                }
                else
                {
                    // Image index -1 leaves the disabled row without an icon.
                    mAutotestMenu.optionBasePageLocatorOrNetworkLimits.ImageIndex = -1;
                }

                float fltOverallLen = p.fxTestResultFullManaged.fiber_test_result_summary.FiberLengthInFloat;
                this.protSetOverallLen(fltOverallLen,
                    p.fxTestResultFullManaged.fiber_test_result_summary.resultPassFail_fiberLength,
                    true);

                
                // worst margin section.min

                OptionBasePage[] optionPages = new OptionBasePage[NUM_WORST_MARGINS]
                {
                     mAutotestMenu.optionBasePageWorstMargin1,
                     mAutotestMenu.optionBasePageWorstMargin2
                };

                List<WorstMarginDataAutoTestDisplay> resDisplay =
                   mAbstractActionController.AutotestDisplayResults.GetListMargin();

                int pageCounter = 0;

                protRestoreWorstMarginRows();

                for (int i = 0; ; i++)
                {
                    WorstMarginDataAutoTestDisplay elem = resDisplay[i];
                    MarginType k = elem.marginType;
                    bool show = elem.show;

                    float? value = elem.value;
                    string strTemp = elem.marginStringEquivalent;
                    int iImageIndex = (int)elem.imageindex;

                    if (show)
                    {
                        optionPages[pageCounter].Text = strTemp;
                        optionPages[pageCounter].ImageIndex = iImageIndex;

                        // Fiber values are stored in hundredths of a dB: 345 becomes 3.45 and
                        // shows as "3.45 dB".
                        optionPages[pageCounter].Label = (value.HasValue) ? String.Format("{0:F2} dB", value / 100f) : "";
                        optionPages[pageCounter].Tag = k;

                        pageCounter++;
                    }
                    if (pageCounter == NUM_WORST_MARGINS) // row size
                    {
                        break;
                    }
                }

                

                this.protAutoTestViewTransition(this.protOverallResult(s));

            }

            /// <summary>
            /// Unlike copper and MPO, no local check: the network-limits row opens its state, and
            /// each margin row sets the matching display type before opening the loss result state.
            /// Rows are matched by position: page 1 gives FiberWL_Lo and page 2 FiberWL_Hi, so the
            /// two arrays must stay in the same order.
            /// </summary>
            public override void uiOptionViewWorstMargin_SelectionChanged()
            {
                OptionLabel selectedOption = mAutotestMenu.uiOptionViewWorstMargin.SelectedItem;
                SigmaTestResult sigmaTestResult = this.getSigmaTestResult();

                if (selectedOption != null)
                {
                    // Applied to every non-null selection, before deciding which state to open.
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, mAutotestMenu.uiOptionViewWorstMargin);

                    if (selectedOption.Equals(mAutotestMenu.optionBasePageLocatorOrNetworkLimits))
                    {
                        // 18APR2011 - Network Limit Test
                        mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_FiberNetworkLimit);
                    }
                    else
                    {
                        // Iterate marginAndMarginTypePair,
                        // see if there is a certain pair equals selectedOption
                        OptionBasePage[] optionPages = new OptionBasePage[]
                                        {
                                            mAutotestMenu.optionBasePageWorstMargin1,
                                            mAutotestMenu.optionBasePageWorstMargin2
                                        };

                        AutotestDisplayType[] autotestDisplayArray = new AutotestDisplayType[]
                                        {
                                            AutotestDisplayType.FiberWL_Lo,
                                            AutotestDisplayType.FiberWL_Hi
                                        };
                        for (int i = 0; i < optionPages.Length; i++)
                        {
                            if (selectedOption.Equals(optionPages[i]))
                            {
                                mAbstractActionController.AutotestDisplayResults.DisplayType = autotestDisplayArray[i];
                                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_FiberLossResult);
                                break;
                            }
                        }

                    }
                }
            }

            /// <summary>
            /// Opens the fiber reference state; the Detail button carries the set-reference icon
            /// for fiber.
            /// </summary>
            public override void uiButtonDetail_Click()
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_FiberReference);
            }

            /// <summary>
            /// Nothing to do here, since insertTestResultToSummaryView already clears and disables
            /// the network-limits row on a remote unit.
            /// </summary>
            protected override void protSetOptionBasePageLocatorOrNetworkLimitsIfRemoteAndAutotest()
            {
            }

            
        }

        /// <summary>
        /// MPO strategy: no locator or network-limits row, the connection method in place of a
        /// length, two margin rows scaled like fiber, and a Detail button with no image or action.
        /// </summary>
        public class AutoTestMenuMPO : ABaseAutotestMenu
        {
            protected override void protSetCableLengthUiOnResultFail()
            {
                mAutotestMenu.uiLabelCableLength.Visible = true;
            }

            /// <summary>
            /// Returns NONE whatever the result holds; protAutoTestViewTransition maps NONE to the
            /// fail display.
            /// </summary>
            protected override ResultType protOverallResult(SigmaTestResult s)
            {
                return ResultType.NONE;
            }

            /// <summary>
            /// Empties and disables the third row, writes the connection method into the cable
            /// length label, restores the three rows and fills the two margin pages from the first
            /// two shown entries, then shows the overall result stored in the MPO part of the
            /// result. As with fiber, the loop needs at least two shown entries in resDisplay.
            /// </summary>
            protected override void insertTestResultToSummaryView(SigmaTestResult s)
            {
                SigmaTestResult p = s;
                protSetDetailedButtonStatus(TestTypeGroup.MPO);

                // init icons
                mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Text = string.Empty;
                mAutotestMenu.optionBasePageLocatorOrNetworkLimits.Enabled = false;

                char connMethodId = s.mpoTestResultFullManaged.ConnectionMethod;

                // A connection method of '0' is shown as "Custom"; any other character is shown as
                // itself, e.g. '2' shows as 2.
                mAutotestMenu.uiLabelCableLength.Text = (connMethodId != '0') ? connMethodId.ToString() : "Custom";
                
                bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

                // worst margin section.min

                OptionBasePage[] optionPages = new OptionBasePage[NUM_WORST_MARGINS]
                {
                     mAutotestMenu.optionBasePageWorstMargin1,
                     mAutotestMenu.optionBasePageWorstMargin2
                };

                List<WorstMarginDataAutoTestDisplay> resDisplay =
                   mAbstractActionController.AutotestDisplayResults.GetListMargin();

                protRestoreWorstMarginRows();

                for (int i = 0, pageCounter = 0; ; i++)
                {
                    WorstMarginDataAutoTestDisplay elem = resDisplay[i];
                    MarginType k = elem.marginType;
                    bool show = elem.show;

                    float? value = elem.value;
                    string strTemp = elem.marginStringEquivalent;
                    int iImageIndex = (int)elem.imageindex;

                    if (show)
                    {
                        optionPages[pageCounter].Text = strTemp;
                        optionPages[pageCounter].ImageIndex = iImageIndex;

                        // Same hundredths scaling as fiber: 120 becomes "1.20 dB".
                        optionPages[pageCounter].Label = (value.HasValue) ? String.Format("{0:F2} dB", value / 100f) : "";
                        optionPages[pageCounter].Tag = k;

                        pageCounter++;
                    }
                    if (pageCounter == NUM_WORST_MARGINS) // row size
                    {
                        break;
                    }
                }

               
                // The MPO result type goes straight to the view transition, so PASS or INFO shows
                // the pass display and anything else the fail display.
                this.protAutoTestViewTransition(s.mpoTestResultFullManaged.overallResult);
            }


            /// <summary>
            /// Local unit only. The selected page's MarginType tag, set by
            /// insertTestResultToSummaryView, picks the next state: Insertion_Loss opens the MPO
            /// loss state, Return_Loss_1 the MPO map state, and any other type stays on this
            /// screen. A remote unit gets the not-selected behaviour.
            /// </summary>
            public override void uiOptionViewWorstMargin_SelectionChanged()
            {
				// Local Only
				if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
				{
                    OptionLabel selectedOption = mAutotestMenu.uiOptionViewWorstMargin.SelectedItem;
                    SigmaTestResult sigmaTestResult = this.getSigmaTestResult();
                    
					if(selectedOption != null)
					{
                        // Iterate marginAndMarginTypePair,
                        // see if there is a certain pair equals selectedOption

                        OptionBasePage[] optionPages = new OptionBasePage[]
                                        {
                                            mAutotestMenu.optionBasePageWorstMargin1,
                                            mAutotestMenu.optionBasePageWorstMargin2
                                        };

                        ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, mAutotestMenu.uiOptionViewWorstMargin);

                        for (int i = 0; i < optionPages.Length; i++)
                        {
                            if (selectedOption.Equals(optionPages[i]))
                            {
                                // Unboxes the tag written by insertTestResultToSummaryView, so
                                // this cast relies on that method having filled the page.
                                MarginType t = (MarginType)(optionPages[i].Tag);
                                switch (t)
                                {
                                    case MarginType.Insertion_Loss:
                                        // Uses the state machine controller held statically on
                                        // CommonView rather than the one reached through the model
                                        // mediator facade.
                                        CommonView.mIStateMachineController.SetCurrentState(UIStates.Autotest_MPO_Loss );
                                        break;

                                    case MarginType.Return_Loss_1:
                                        CommonView.mIStateMachineController.SetCurrentState(UIStates.Autotest_MPO_Map );
                                        break;

                                    default: break;

                                }


                                break;
                            }
                        }
                    }
				}
				else
				{
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, mAutotestMenu.uiOptionViewWorstMargin);
				}
            }

            /// <summary>
            /// MPO has no detail screen; protSetDetailedButtonStatus also leaves this button
            /// without an image.
            /// </summary>
            public override void uiButtonDetail_Click()
            {
                
            }

            /// <summary>
            /// MPO needs no remote adjustment; its third row is already empty and disabled.
            /// </summary>
            protected override void protSetOptionBasePageLocatorOrNetworkLimitsIfRemoteAndAutotest()
            {
            }
        }
        #endregion

        #region autogen

        // NOTE: The following procedure is required by the Windows Forms Designer
        // It can be modified using the Windows Forms Designer.  
        // Do not modify it using the code editor.

        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: owned components are disposed only on an explicit
            // Dispose, not during finalisation.
            if (disposing && (components != null))
            {
                components.Dispose();

            }
            base.Dispose(disposing);
        }

        IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanelAutotest;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonSave;
        private Renvaren.UIElements.UIButton uiButtonDetail;
        private Renvaren.UIElements.UIButton uiButtonAutotest;
        private Renvaren.UIElements.UIOptionView uiOptionViewWorstMargin;
        /// <summary>
        /// Holds the two margin rows and the third locator or network-limits row; the copper
        /// strategy clears and rebuilds it, the others restore it through
        /// protRestoreWorstMarginRows.
        /// </summary>
        private Renvaren.UIElements.OptionSection optionSectionWorstMargin;
        private Renvaren.UIElements.OptionSwitchButton optionSwitchButton1;
        private Renvaren.UIElements.OptionCheckBox optionCheckBox1;
        private Renvaren.UIElements.OptionBasePage optionBasePageWorstMargin1;
        private Renvaren.UIElements.OptionBasePage optionBasePageWorstMargin2;
        private Renvaren.UIElements.OptionBasePage optionBasePageLocatorOrNetworkLimits;
        private Renvaren.UIElements.UIPanel uiPanelDeviceProgress;
        private Renvaren.UIElements.UIImage uiImageDeviceLeft;
        private Renvaren.UIElements.UIImage uiImageDeviceRight;
        private Renvaren.UIElements.UIProgressBar uiProgressBarCable;
        /// <summary>
        /// Pass/fail icons loaded in initThemesLocal; it is the option view's ImageList, so row
        /// ImageIndex values index into it.
        /// </summary>
        private Renvaren.Controls.ImageListEx imageListExPassFail;
        private Renvaren.UIElements.UIImage uiImageWiremap;
        private System.Windows.Forms.Timer timerToBeREMOVE;
        private Renvaren.UIElements.OptionSection optionSectionNextLabel;
        private Renvaren.UIElements.OptionLabel optionLabelNextLabel;
        private Renvaren.UIElements.UILabel uiLabelCableLength;
        private Renvaren.UIElements.UIImage uiImageLengthPassFail;
        private BelnoLor.Autotest.AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;
        private Renvaren.UIElements.UILabel uiLabelAcWiremap;

        /// <summary>
        /// Designer layout: a four-row grid holding, top to bottom, the header panel, the device
        /// and cable panel, the worst-margin option view and the footer with Autotest, Detail and
        /// Save buttons, with the cable panel's images, progress bar and labels placed at fixed
        /// positions.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutotestMenu));
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanelAutotest = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiButtonDetail = new Renvaren.UIElements.UIButton();
            this.uiButtonAutotest = new Renvaren.UIElements.UIButton();
            this.uiOptionViewWorstMargin = new Renvaren.UIElements.UIOptionView();
            this.imageListExPassFail = new Renvaren.Controls.ImageListEx();
            this.optionSectionWorstMargin = new Renvaren.UIElements.OptionSection();
            this.optionBasePageWorstMargin1 = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageWorstMargin2 = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageLocatorOrNetworkLimits = new Renvaren.UIElements.OptionBasePage();
            this.optionSectionNextLabel = new Renvaren.UIElements.OptionSection();
            this.optionLabelNextLabel = new Renvaren.UIElements.OptionLabel();
            this.uiPanelDeviceProgress = new Renvaren.UIElements.UIPanel();
            this.uiImageDeviceLeft = new Renvaren.UIElements.UIImage();
            this.uiImageDeviceRight = new Renvaren.UIElements.UIImage();
            this.uiProgressBarCable = new Renvaren.UIElements.UIProgressBar();
            this.uiLabelCableLength = new Renvaren.UIElements.UILabel();
            this.uiImageWiremap = new Renvaren.UIElements.UIImage();
            this.uiImageLengthPassFail = new Renvaren.UIElements.UIImage();
            this.uiLabelAcWiremap = new Renvaren.UIElements.UILabel();
            this.autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();
            this.optionSwitchButton1 = new Renvaren.UIElements.OptionSwitchButton();
            this.optionCheckBox1 = new Renvaren.UIElements.OptionCheckBox();
            this.timerToBeREMOVE = new System.Windows.Forms.Timer();
            this.uiElementPanelControl.SuspendElementLayout();
            this.autoTestHeaderPanelCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanelAutotest);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanelAutotest
            // 
            this.uiGridPanelAutotest.Children.Add(this.uiGridPanelButtonFooter, 0, 3);
            this.uiGridPanelAutotest.Children.Add(this.uiOptionViewWorstMargin, 0, 2);
            this.uiGridPanelAutotest.Children.Add(this.uiPanelDeviceProgress, 0, 1);
            this.uiGridPanelAutotest.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelAutotest.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAutotest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanelAutotest.Name = "uiGridPanelAutotest";
            this.uiGridPanelAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(90D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(160D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonDetail, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonAutotest, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonSave.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiButtonSave.ForeColor = System.Drawing.Color.White;
            this.uiButtonSave.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiButtonDetail
            // 
            this.uiButtonDetail.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonDetail.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiButtonDetail.ForeColor = System.Drawing.Color.White;
            this.uiButtonDetail.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonDetail.IsFocusable = false;
            this.uiButtonDetail.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonDetail.Name = "uiButtonDetail";
            this.uiButtonDetail.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonDetail.TabIndex = 1;
            this.uiButtonDetail.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonDetail_Click);
            // 
            // uiButtonAutotest
            // 
            this.uiButtonAutotest.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonAutotest.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiButtonAutotest.ForeColor = System.Drawing.Color.White;
            this.uiButtonAutotest.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonAutotest.IsFocusable = false;
            this.uiButtonAutotest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonAutotest.Name = "uiButtonAutotest";
            this.uiButtonAutotest.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonAutotest.TabIndex = 2;
            // 
            // uiOptionViewWorstMargin
            // 
            this.uiOptionViewWorstMargin.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewWorstMargin.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.uiOptionViewWorstMargin.ImageList = this.imageListExPassFail;
            this.uiOptionViewWorstMargin.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiOptionViewWorstMargin.LabelFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.uiOptionViewWorstMargin.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 160);
            this.uiOptionViewWorstMargin.Name = "uiOptionViewWorstMargin";
            this.uiOptionViewWorstMargin.PageAnimationDelay = 0;
            this.uiOptionViewWorstMargin.RowColor = System.Drawing.Color.Transparent;
            this.uiOptionViewWorstMargin.RowHeight = 40;
            this.uiOptionViewWorstMargin.Sections.Add(this.optionSectionWorstMargin);
            this.uiOptionViewWorstMargin.Sections.Add(this.optionSectionNextLabel);
            this.uiOptionViewWorstMargin.TabIndex = 2;
            // 
            // imageListExPassFail
            // 
            this.imageListExPassFail.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            // 
            // optionSectionWorstMargin
            // 
            this.optionSectionWorstMargin.Items.Add(this.optionBasePageWorstMargin1);
            this.optionSectionWorstMargin.Items.Add(this.optionBasePageWorstMargin2);
            this.optionSectionWorstMargin.Items.Add(this.optionBasePageLocatorOrNetworkLimits);
            this.optionSectionWorstMargin.Name = "optionSectionWorstMargin";
            this.optionSectionWorstMargin.Spacing = 1;
            // 
            // optionBasePageWorstMargin1
            // 
            this.optionBasePageWorstMargin1.ImageIndex = 0;
            this.optionBasePageWorstMargin1.Label = "4.0 dB";
            this.optionBasePageWorstMargin1.Name = "optionBasePageWorstMargin1";
            this.optionBasePageWorstMargin1.OptionLabelType = Renvaren.UIElements.OptionLabelType.LabelAndText;
            this.optionBasePageWorstMargin1.Text = "Insertion Loss";
            // 
            // optionBasePageWorstMargin2
            // 
            this.optionBasePageWorstMargin2.ImageIndex = 0;
            this.optionBasePageWorstMargin2.Label = "4.0 dB";
            this.optionBasePageWorstMargin2.Name = "optionBasePageWorstMargin2";
            this.optionBasePageWorstMargin2.OptionLabelType = Renvaren.UIElements.OptionLabelType.LabelAndText;
            this.optionBasePageWorstMargin2.Text = "Return Loss";
            // 
            // optionBasePageLocatorOrNetworkLimits
            // 
            this.optionBasePageLocatorOrNetworkLimits.Name = "optionBasePageLocatorOrNetworkLimits";
            this.optionBasePageLocatorOrNetworkLimits.OptionLabelType = Renvaren.UIElements.OptionLabelType.LabelAndText;
            this.optionBasePageLocatorOrNetworkLimits.Text = "Locator";
            // 
            // optionSectionNextLabel
            // 
            this.optionSectionNextLabel.Enabled = false;
            this.optionSectionNextLabel.Items.Add(this.optionLabelNextLabel);
            this.optionSectionNextLabel.Name = "optionSectionNextLabel";
            // 
            // optionLabelNextLabel
            // 
            this.optionLabelNextLabel.Enabled = false;
            this.optionLabelNextLabel.Label = "A-2";
            this.optionLabelNextLabel.Name = "optionLabelNextLabel";
            this.optionLabelNextLabel.OptionLabelType = Renvaren.UIElements.OptionLabelType.LabelAndText;
            this.optionLabelNextLabel.Text = "Next Label";
            // 
            // uiPanelDeviceProgress
            // 
            this.uiPanelDeviceProgress.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelDeviceProgress.BorderThickness = 1;
            this.uiPanelDeviceProgress.Children.Add(this.uiImageDeviceLeft);
            this.uiPanelDeviceProgress.Children.Add(this.uiImageDeviceRight);
            this.uiPanelDeviceProgress.Children.Add(this.uiProgressBarCable);
            this.uiPanelDeviceProgress.Children.Add(this.uiLabelCableLength);
            this.uiPanelDeviceProgress.Children.Add(this.uiImageWiremap);
            this.uiPanelDeviceProgress.Children.Add(this.uiImageLengthPassFail);
            this.uiPanelDeviceProgress.Children.Add(this.uiLabelAcWiremap);
            this.uiPanelDeviceProgress.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 140);
            this.uiPanelDeviceProgress.Name = "uiPanelDeviceProgress";
            this.uiPanelDeviceProgress.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelDeviceProgress.RoundedCornerRadius = 10;
            this.uiPanelDeviceProgress.TabIndex = 3;
            // 
            // uiImageDeviceLeft
            // 
            this.uiImageDeviceLeft.BorderColor = System.Drawing.Color.Silver;
            this.uiImageDeviceLeft.BorderThickness = 1;
            this.uiImageDeviceLeft.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
            this.uiImageDeviceLeft.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDeviceLeft.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 16, 0, 0, 36, 90);
            this.uiImageDeviceLeft.Name = "uiImageDeviceLeft";
            // 
            // uiImageDeviceRight
            // 
            this.uiImageDeviceRight.BorderColor = System.Drawing.Color.Silver;
            this.uiImageDeviceRight.BorderThickness = 1;
            this.uiImageDeviceRight.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
            this.uiImageDeviceRight.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDeviceRight.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Top, 225, 16, 0, 0, 36, 90);
            this.uiImageDeviceRight.Name = "uiImageDeviceRight";
            this.uiImageDeviceRight.TabIndex = 1;
            // 
            // uiProgressBarCable
            // 
            this.uiProgressBarCable.BackColor = System.Drawing.Color.Gray;
            this.uiProgressBarCable.BarStyle = Renvaren.UIElements.ProgressBarBarStyle.Blocks;
            this.uiProgressBarCable.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.uiProgressBarCable.BorderThickness = -1;
            this.uiProgressBarCable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 32, 20, 0, 0, 200, 8);
            this.uiProgressBarCable.MarqueeAnimationSpeed = 200;
            this.uiProgressBarCable.MarqueeBlockCount = 40;
            this.uiProgressBarCable.MarqueeStyle = Renvaren.UIElements.ProgressBarMarqueeStyle.Move;
            this.uiProgressBarCable.MarqueeWidth = 100;
            this.uiProgressBarCable.Name = "uiProgressBarCable";
            this.uiProgressBarCable.ProgressFill.BackColor = System.Drawing.Color.Lime;
            this.uiProgressBarCable.ShowText = false;
            this.uiProgressBarCable.TabIndex = 2;
            // 
            // uiLabelCableLength
            // 
            this.uiLabelCableLength.AutoSize = false;
            this.uiLabelCableLength.BorderThickness = 1;
            this.uiLabelCableLength.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelCableLength.ForeColor = System.Drawing.Color.White;
            this.uiLabelCableLength.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 100, 2, 0, 0, 117, 26);
            this.uiLabelCableLength.Name = "uiLabelCableLength";
            this.uiLabelCableLength.TabIndex = 4;
            this.uiLabelCableLength.Text = "100.0 m";
            // 
            // uiImageWiremap
            // 
            this.uiImageWiremap.BorderColor = System.Drawing.Color.Silver;
            this.uiImageWiremap.BorderThickness = 1;
            this.uiImageWiremap.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
            this.uiImageWiremap.ImageTransparentColor = System.Drawing.Color.White;
            this.uiImageWiremap.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 47, 34, 0, 0, 170, 90);
            this.uiImageWiremap.Name = "uiImageWiremap";
            this.uiImageWiremap.TabIndex = 6;
            // 
            // uiImageLengthPassFail
            // 
            this.uiImageLengthPassFail.BorderThickness = 1;
            this.uiImageLengthPassFail.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Fit;
            this.uiImageLengthPassFail.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 68, -5, 0, 0, 30, 30);
            this.uiImageLengthPassFail.Name = "uiImageLengthPassFail";
            this.uiImageLengthPassFail.TabIndex = 7;
            // 
            // uiLabelAcWiremap
            // 
            this.uiLabelAcWiremap.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 6, 115, 0, 0, 55, 19);
            this.uiLabelAcWiremap.Name = "uiLabelAcWiremap";
            this.uiLabelAcWiremap.TabIndex = 8;
            this.uiLabelAcWiremap.Text = "uiLabel1";
            // 
            // autoTestHeaderPanelCommon
            // 
            this.autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            this.autoTestHeaderPanelCommon.TabIndex = 4;
            // 
            // optionSwitchButton1
            // 
            this.optionSwitchButton1.Name = "optionSwitchButton1";
            this.optionSwitchButton1.Text = "optionSwitchButton1";
            // 
            // optionCheckBox1
            // 
            this.optionCheckBox1.Name = "optionCheckBox1";
            this.optionCheckBox1.Text = "optionCheckBox1";
            // 
            // timerToBeREMOVE
            // 
            this.timerToBeREMOVE.Enabled = true;
            this.timerToBeREMOVE.Interval = 1000;
            // 
            // AutotestMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.autoTestHeaderPanelCommon.ResumeLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Shows one wavelength of a fiber loss autotest result as a small table under a shared header
 * panel and a fiber diagram. The constructor builds the designer layout, applies themes and hands
 * the Save button and header elements to the shared autotest saving object. It then wires the Back
 * and Save clicks. Before each show, SetupBeforeShow reads the current result and settings, picks
 * the low or high wavelength, fills the diagram and the grid cells, and hides the Fiber 2 column
 * for loopback tests. ChangeFontAndDisplayText later re-themes the heading cells and re-localizes
 * the fiber titles.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Renvaren.UIElements;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.ViewMind;
using Sigma.Model.Utilities;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Autotest fiber loss result view
    /// </summary>
    [CLSCompliant(false)]
    public partial class AutotestFiberLossResult : Common.CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Same value as the Origin set in initThemesLocal. It is passed to the shared saving
        /// object at the end of SetupBeforeShow so that setup is tied to this view.
        /// </summary>
        private const SaveFromE SAVEFROME_FIBERLOSSRESULT = SaveFromE.AutoTestFiberLossResult;

        #region Autotest Header panel common
        /// <summary>
        /// Header panel seen through its interface; it is assigned in initThemesLocal and is null
        /// until then.
        /// </summary>
        IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;
        #endregion

        public AutotestFiberLossResult()
        {
            // Must run first: initThemesLocal and initEvents read the designer fields, which
            // InitializeComponent creates.
            this.InitializeComponent();
            this.initThemesLocal();
            this.initEvents();
        }

        /// <summary>
        /// Initialize theme
        /// </summary>
        public void initThemesLocal()
        {
            // Assigned here rather than in a field initializer, so it holds the designer-created
            // header panel before its themes are applied.
            mIAutotestHeaderPanelCommon = this.autoTestHeaderPanelCommon;
            this.mIAutotestHeaderPanelCommon.InitThemes(base.ThemeManager);

            // Only the value cells (columns X1 and X2) get the regular label theme here. The
            // heading cells are themed in ChangeFontAndDisplayText.
            base.ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUILabelRegularTheme(uiLabelX1Y0, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelX1Y1, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelX1Y2, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelX1Y3, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelX2Y0, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelX2Y1, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelX2Y2, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelX2Y3, false);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);

            // The Back button's icon comes from the skin's footer image list, so it follows the
            // active skin.
            uiButtonBack.Image = this.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);

            // Origin marks these elements as belonging to this view. The button and header labels
            // are handed over so the common saving code can update them on screen.
            AutotestSaveDataUi saveAttribute = AutotestSaveDataUi.GetContainer();
            saveAttribute.Origin = SaveFromE.AutoTestFiberLossResult;

            // Draw on screen
            saveAttribute.UiButtonSave = uiButtonSave;
            saveAttribute.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
            saveAttribute.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
            saveAttribute.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
            saveAttribute.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;

            // Registration happens once per constructed view, since initThemesLocal is called only
            // from the constructor here.
            mAbstractActionController.AutotestCommonSaving.Subscribe(saveAttribute);
        }

        /// <summary>
        /// Initialize events
        /// </summary>
        public void initEvents()
        {
            // Back and Save are the only buttons with handlers here; uiButton2 is themed but gets
            // no click handler.
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            this.uiButtonSave.Click+=new UIMouseEventHandler(uiButtonSave_Click);
        }

        void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            // Saving is done entirely by the shared saving object registered in initThemesLocal.
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        /// <summary>
        /// Force refresh the view to view up state : fixing abnormal scolling
        /// </summary>
        void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
        {
            mAbstractActionController.MasterView_ForceRefresh();
        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Returns to the previous UI state through the state machine rather than closing this
            // control.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Setup the view before the UI switching
        /// </summary>
        public void SetupBeforeShow()
        {
            // Fetch the file & setting data
            var tempSysSett = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            // Every value shown below comes from this single result object, read again on each
            // show.
            var strategyData = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();

            FiberTestResultConfigurationManaged mFxTestConfig = strategyData.fxTestResultFullManaged.fiber_test_result_configuration;
            string mLimitName = strategyData.autotestInfoCommonManaged.limitDbData.LimitName;
            short noOfSplices = mFxTestConfig.splice;
            short noOfConnections = mFxTestConfig.connectors;

            var fibLength = strategyData.fxTestResultFullManaged.fiber_test_result_summary.FiberLengthInFloat ;
            // A nonzero flag counts as link validation mode; it chooses both the diagram mode and
            // which limit set is shown.
            bool isLinkVal = (mFxTestConfig.updatedFiberLimit.linkValidationActive != 0);
            // The trimmed text must name a CalibMethod member, with case ignored, or Enum.Parse
            // throws and the view is not filled.
            CalibMethod calibmethod = (CalibMethod)Enum.Parse(typeof(CalibMethod), StringHelper.SafeTrimmer(mFxTestConfig.calibMethod), true);
            TestMethod testmethod = mFxTestConfig.testMethod;
            RxMethod rxMethod = mFxTestConfig.rxConfig;
            // Get the display type
            AutotestDisplayType displayType = mAbstractActionController.AutotestDisplayResults.DisplayType;

            // The near device's probe type chooses the wavelength strings and whether single-mode
            // (SM) or multimode (MM) limits apply.
            SYNELOR_ProbeType probeType = strategyData.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;
            FiberWLCombinationData fiberCombData = FiberDictionary.GetFiberCombinationData(probeType);

            bool isSMProbe = FiberDictionary.IsSMProbe(probeType);

            // Only FiberWL_Hi selects the high wavelength; every other display type shows the low
            // one.
            bool showHighWL = (displayType == AutotestDisplayType.FiberWL_Hi);

            bool isSignleDirection = strategyData.fxTestResultFullManaged.IsSingleDirection();
            bool isLoopback = strategyData.fxTestResultFullManaged.IsLoopBack();

            string strWL = null;
            if (showHighWL)
                strWL = fiberCombData.StrWaveLenHi;
            else
                strWL = fiberCombData.StrWaveLenLo;
            
            // For example, a wavelength string of "1310" becomes the column heading "1310nm".
            uiLabelWavelengthTitle.Text = strWL + "nm";

            // Bundles the test configuration for the diagram panel, which receives it all in one
            // SetProperty call.
            UiImagePanelFiberData uiImagePanelFiberData = UiImagePanelFiberData.GetContainer();
            uiImagePanelFiberData.calibmethod = calibmethod;
            uiImagePanelFiberData.isLinkVal = isLinkVal;
            uiImagePanelFiberData.langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            uiImagePanelFiberData.length = fibLength;
            uiImagePanelFiberData.lengthUnit = tempSysSett.LengthMetricUnit;
            uiImagePanelFiberData.numConnection = noOfConnections;
            uiImagePanelFiberData.numSplices = noOfSplices;
            uiImagePanelFiberData.strLimitSettingValue = mLimitName;
            uiImagePanelFiberData.testmethod = testmethod;
            uiImagePanelFiberData.themeManager = this.ThemeManager;
            uiImagePanelFiberData.probeType = probeType;
            uiImagePanelFiberData.rxMethod = rxMethod;

            this.uiImagePanelFiber1.SetProperty(uiImagePanelFiberData);

            FiberTestLimitManaged updatedLimit = mFxTestConfig.updatedFiberLimit;
            FiberTestResultDetailManaged fxResultsDetail = strategyData.fxTestResultFullManaged.fiber_test_result_Detail;

            // Fiber 1 fills the middle column and Fiber 2 the right column of the grid.
            FiberResultManaged fiber1Res = fxResultsDetail.fiber1;
            FiberResultManaged fiber2Res = fxResultsDetail.fiber2;

            LossTestResultManaged lossNearRes;
            LossTestResultManaged lossFarRes;
            LossTestResultManaged lossNearRev;
            LossTestResultManaged lossFarRev;

            // Wavelength2 results pair with the high wavelength and Wavelength1 with the low one.
            // The Res names hold local-to-remote results; the Rev names hold remote-to-local
            // results.
            if (showHighWL)
            {
                lossNearRes = fiber1Res.Wavelength2_LocalToRemote;
                lossFarRes = fiber2Res.Wavelength2_LocalToRemote;
                lossNearRev = fiber1Res.Wavelength2_RemoteToLocal;
                lossFarRev = fiber2Res.Wavelength2_RemoteToLocal;
            }
            else
            {
                lossNearRes = fiber1Res.Wavelength1_LocalToRemote;
                lossFarRes = fiber2Res.Wavelength1_LocalToRemote;
                lossNearRev = fiber1Res.Wavelength1_RemoteToLocal;
                lossFarRev = fiber2Res.Wavelength1_RemoteToLocal;
            }

            // Every branch below assigns this, so the initial -999 never reaches the screen.
            Int16 limitData = -999;
            // Link validation shows the link limit; otherwise the per-km limit field is shown.
            // Each is picked by probe mode and wavelength, and the stored value is formatted as it
            // is, without scaling.
            if (isLinkVal) // Link validation
            {
                if (isSMProbe)
                {
                    Int16 valShow = showHighWL ? updatedLimit.linkValidationLimitLambda2SM : updatedLimit.linkValidationLimitLambda1SM;
                    limitData = valShow;
                }
                else
                {
                    Int16 valShow = showHighWL ? updatedLimit.linkValidationLimitLambda2MM : updatedLimit.linkValidationLimitLambda1MM;
                    limitData = valShow;
                }
            }
            else
            {
                if (isSMProbe)
                {
                    Int16 valShow = showHighWL ? updatedLimit.lossPerKmLimitLambda2SM : updatedLimit.lossPerKmLimitLambda1SM;
                    limitData = valShow;
                }
                else
                {
                    Int16 valShow = showHighWL ? updatedLimit.lossPerKmLimitLambda2MM : updatedLimit.lossPerKmLimitLambda1MM;
                    limitData = valShow;
                }
            }

            // One-direction layout: the rows are Loss, Limit and Margin, and the fourth row is
            // hidden. Fiber 1 shows local-to-remote data, while Fiber 2 shows its remote-to-local
            // data.
            if (isSignleDirection)
            {
                this.uiLabelX0Y0.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FiberTestLoss);
                this.uiLabelX0Y1.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FiberTestLimit);
                this.uiLabelX0Y2.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FiberTestMargin);

                this.uiLabelX1Y0.Text = this.getFormatFromShort(lossNearRes.resultData);
                this.uiLabelX1Y1.Text = this.getFormatFromShort(limitData);
                this.uiLabelX1Y2.Text = this.getFormatFromShort(lossNearRes.margin);

                

                // Visibility is set both ways because the same view can be shown again after a
                // loopback result hid the column.
                if (isLoopback)
                {
                    this.uiLabelX2Y0.Visible = false;
                    this.uiLabelX2Y1.Visible = false;
                    this.uiLabelX2Y2.Visible = false;
                    this.uiLabelFiber2Title.Visible = false;
                }
                else
                {
                    this.uiLabelX2Y0.Visible = true;
                    this.uiLabelX2Y1.Visible = true;
                    this.uiLabelX2Y2.Visible = true;
                    this.uiLabelFiber2Title.Visible = true;

                    this.uiLabelX2Y0.Text = this.getFormatFromShort(lossFarRev.resultData);
                    this.uiLabelX2Y1.Text = this.getFormatFromShort(limitData);
                    this.uiLabelX2Y2.Text = this.getFormatFromShort(lossFarRev.margin);
                }

                // The fourth row is not used in one-direction mode, so all three of its cells are
                // hidden.
                this.uiLabelX0Y3.Visible = false;
                this.uiLabelX1Y3.Visible = false;
                this.uiLabelX2Y3.Visible = false;

            }
            else
            {
                // Two-direction layout: uphill uses local-to-remote loss, downhill uses
                // remote-to-local loss, then come the limit and the margin.
                this.uiLabelX0Y0.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FiberTestUphillLoss);
                this.uiLabelX0Y1.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FiberTestDownhillLoss);
                this.uiLabelX0Y2.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FiberTestLimit);
                this.uiLabelX0Y3.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FiberTestMargin);

                this.uiLabelX1Y0.Text = this.getFormatFromShort(lossNearRes.resultData);
                this.uiLabelX1Y1.Text = this.getFormatFromShort(lossNearRev.resultData);
                this.uiLabelX1Y2.Text = this.getFormatFromShort(limitData);
                // The smaller of the two direction margins is shown. For example, margins of 120
                // and 85 give 85, displayed as "0.85 dB".
                this.uiLabelX1Y3.Text = this.getFormatFromShort(Math.Min(lossNearRes.margin,lossNearRev.margin));

                if (isLoopback)
                {
                    // Unlike the one-direction branch, this also hides the fourth-row cell of the
                    // Fiber 2 column.
                    this.uiLabelX2Y0.Visible = false;
                    this.uiLabelX2Y1.Visible = false;
                    this.uiLabelX2Y2.Visible = false;
                    this.uiLabelX2Y3.Visible = false;
                    this.uiLabelFiber2Title.Visible = false;
                }
                else
                {

                    this.uiLabelX2Y0.Text = this.getFormatFromShort(lossFarRes.resultData);
                    this.uiLabelX2Y1.Text = this.getFormatFromShort(lossFarRev.resultData);
                    this.uiLabelX2Y2.Text = this.getFormatFromShort(limitData);
                    this.uiLabelX2Y3.Text = this.getFormatFromShort(Math.Min(lossFarRes.margin, lossFarRev.margin));

                    this.uiLabelX2Y3.Visible = true;
                    this.uiLabelX2Y0.Visible = true;
                    this.uiLabelX2Y1.Visible = true;
                    this.uiLabelX2Y2.Visible = true;
                    this.uiLabelFiber2Title.Visible = true;
                }

                // Restores the fourth row's heading and Fiber 1 cells after a one-direction result
                // hid them. The Fiber 2 cell is handled in the branch above.
                this.uiLabelX0Y3.Visible = true;
                this.uiLabelX1Y3.Visible = true;
            }

            // Runs after all labels are filled, using this view's save origin.
            mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SAVEFROME_FIBERLOSSRESULT);
        }

        private String getFormatFromShort(Int16 val)
        {
            // Values are in hundredths of a dB. For example, 150 becomes 1.50, shown as "1.50 dB",
            // and -25 shows as "-0.25 dB". The decimal separator follows the current culture.
            return String.Format("{0:F2} dB", val / 100.0);
        }
        #region IChangeThemeDynamic Members

        /// <summary>
        /// Do the font changes dynamically: font size, font type
        /// </summary>
        /// <param name="langMgr"></param>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Applies the regular theme to the heading cells; the value cells were themed in
            // initThemesLocal. The row heading texts are reset on each show by SetupBeforeShow, so
            // only the fiber titles are re-localized here.
            base.ThemeManager.applyUILabelRegularTheme(uiLabelWavelengthTitle, false);
            base.ThemeManager.applyUILabelRegularTheme(uiLabelFiber1Title, false);
            base.ThemeManager.applyUILabelRegularTheme(uiLabelFiber2Title, false);
            base.ThemeManager.applyUILabelRegularTheme(uiLabelX0Y0, false);
            base.ThemeManager.applyUILabelRegularTheme(uiLabelX0Y1, false);
            base.ThemeManager.applyUILabelRegularTheme(uiLabelX0Y2, false);
            base.ThemeManager.applyUILabelRegularTheme(uiLabelX0Y3, false);
            
            this.uiLabelFiber1Title.Text = langMgr.GetString(LanguageKey.FiberTestSummaryTestFiber1);
            this.uiLabelFiber2Title.Text = langMgr.GetString(LanguageKey.FiberTestSummaryTestFiber2);
        }
        #endregion
    }
}

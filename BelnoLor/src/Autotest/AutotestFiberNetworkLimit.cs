/*
 * Shows one list row per fiber network limit from the current autotest result, with wavelength
 * margins and pass/fail icons for length and loss. The constructor themes the controls, wires the
 * footer buttons and hands the save button and header widgets to the shared AutotestCommonSaving
 * component. SetupBeforeShow runs before each display: it reads the result from the active data
 * strategy, sets the Back button and wavelength headers, and rebuilds the DataTable bound to the
 * list view. ChangeFontAndDisplayText applies header fonts and localized titles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using BelnoLor.Common;
using BelnoLor.Skins;
using Sigma.Model.Interfaces;
using Renvaren.UIElements;
using System.Data;

namespace BelnoLor.Autotest
{
    public partial class AutotestFiberNetworkLimit : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Identifies this view to the saving component; SetupBeforeShow passes the same enum value
        /// directly.
        /// </summary>
        private const SaveFromE SAVEFROME = SaveFromE.AutotestFiberNetworkLimit;

        private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;
        /// <summary>
        /// Backing table for uiListViewNetworkLimit, replaced on every SetupBeforeShow.
        /// </summary>
        private DataTable dt;
        public AutotestFiberNetworkLimit()
        {
            // Controls must exist before theming and handler wiring touch them.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }
        public void initThemesLocal()
        {
            // The header panel is also kept through its interface so its labels, limit and
            // pass/fail image can be handed to the save container.
            mIAutotestHeaderPanelCommon = autoTestHeaderPanelCommon;
            mIAutotestHeaderPanelCommon.InitThemes(ThemeManager);
            this.ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            this.ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
            this.ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            this.ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            this.ThemeManager.applyUIScrollBarTheme2(uiScrollBar1);
            // Collects the widgets that AutotestCommonSaving receives through Subscribe, tagged
            // with this view's origin.
            AutotestSaveDataUi autotestSaveDataUi = AutotestSaveDataUi.GetContainer();
            autotestSaveDataUi.Origin = SAVEFROME;
            autotestSaveDataUi.UiButtonSave = uiButtonSave;
            autotestSaveDataUi.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
            autotestSaveDataUi.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
            autotestSaveDataUi.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
            autotestSaveDataUi.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;


            mAbstractActionController.AutotestCommonSaving.Subscribe(autotestSaveDataUi);
        }
        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);
            this.uiButtonSave.Click += new UIMouseEventHandler(this.uiButtonSave_Click);
        }

        private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            // Delegates to the shared saving component this view subscribed to in initThemesLocal.
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        private void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
        {
            mAbstractActionController.MasterView_ForceRefresh();
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Returns to whichever UI state the state machine recorded before this one.
            mIStateMachineController.BackPrevUIState();
        }
        
        public void SetupBeforeShow()
        {
            // The data strategy picked by StrategyAutotestDataToGuiManager decides which test
            // result this view shows.
            ABaseStrategyAutotestDataToGui strategyForData = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui;
            SigmaTestResult data = strategyForData.GetSigmaTestResult();

            List<FiberNetworkResultsManaged> networkResultsManageds = data.fxTestResultFullManaged.fiber_test_result_Detail.Results;
            SYNELOR_ProbeType testType = data.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;

            uiNetworkLimitTemplate.ForeColor = ThemeManager.getTextColor();

            // Back is disabled only when the B_DEVICE_AUTO_RUN bit is set and the view was reached
            // from autotest; the else branch restores it, which matters because the same instance
            // is set up again on each show.
            if ((data.fxTestResultFullManaged.fiber_test_result_summary.fiberTestParameters & GeneralParamsFlags.B_DEVICE_AUTO_RUN) != 0 &&
              strategyForData.CurrentStrategy == AutotestMenuStrategyE.FromAutotest)
            {
                uiButtonBack.Image = null;
                uiButtonBack.Enabled = false;
            }
            else
            {
                uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
                uiButtonBack.Enabled = true;
            }

            // Single-mode probes get the 1300/1625 header keys, others the 1310/1550 keys,
            // replacing the designer's default texts.
            if (FiberDictionary.IsSMProbe(testType))
            {
                uiLabelWavelength1.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CommonLengthWavelength1300);
                uiLabelWavelength2.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CommonLengthWavelength1625);
            }
            else
            {
                uiLabelWavelength1.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CommonLossWavelength1310);
                uiLabelWavelength2.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CommonLossWavelength1550);
            }
            // The previous table is disposed before a new one replaces it as the data source.
            if (dt != null)
                dt.Dispose();
            dt = new DataTable();
            dt.Columns.Add("LabelLimit", typeof(string));
            dt.Columns.Add("Lambda1", typeof(string));
            dt.Columns.Add("Lambda2", typeof(string));
            dt.Columns.Add("LengthResultImage", typeof(Image));
            dt.Columns.Add("MarginResultImage", typeof(Image));

            // Entries with limitIdx 0 are skipped, so the list can end up empty even when Results
            // has items.
            for (int a = 0; a < networkResultsManageds.Count; a++)
            {
                FiberNetworkResultsManaged aRes = networkResultsManageds[a];
                if (aRes.limitIdx == 0)
                    continue;

                dt.NewRow();
                string labelLimit = StringHelper.SafeTrimmer(aRes.limit_name);
                string lambda_1 = getLambdaString(aRes.margin_lambda1);
                string lambda_2 = getLambdaString(aRes.margin_lambda2);
                // Values are positional and must follow the five column order declared above.
                dt.Rows.Add(labelLimit, lambda_1, lambda_2, this.getImageResultType(aRes.resultPassFail_fiberLength), getImageResultType(aRes.resultPassFailLoss));
            }
            this.uiListViewNetworkLimit.DataSource = dt;

            // Tells the saving component that the view registered as SAVEFROME is about to show.
            mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SaveFromE.AutotestFiberNetworkLimit);
        }
        /// <summary>
        /// Margins arrive as hundredths in a short; only values strictly between -9999 and 9999 are
        /// formatted, e.g. 1234 gives "12.34" and -50 gives "-0.50" (decimal separator per current
        /// culture), while 9999 or -9999 and beyond give "--".
        /// </summary>
        private string getLambdaString(short lambda)
        {
            string result = "--";
            if (lambda > -9999 && lambda < 9999)
            {
                result = ((float)lambda / 100.0f).ToString("F2");
            }
            return result;
        }
        /// <summary>
        /// Picks the small result icon for the given result type from the current theme.
        /// </summary>
        private Image getImageResultType(ResultType resType)
        {
            return AutoTestUiStaticUtility.GetSmallImageBasedFromResultsType(resType, ThemeManager);
        }
        /// <summary>
        /// Styles all six header labels in bold 9 pt and localizes three titles; the wavelength
        /// texts come from SetupBeforeShow, and the P/F title keeps its designer text.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            
            this.ThemeManager.applyUILabelRegularTheme(uiLabelLimitTitle, FontTypeSizeE.Pt9Bold);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelMarginTitle, FontTypeSizeE.Pt9Bold);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelLengthResultTitle, FontTypeSizeE.Pt9Bold);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelMarginResultTitle, FontTypeSizeE.Pt9Bold);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelWavelength1, FontTypeSizeE.Pt9Bold);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelWavelength2, FontTypeSizeE.Pt9Bold);

            uiLabelMarginTitle.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AutotestMargin);
            uiLabelLengthResultTitle.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AutotestLengthtitle);
            uiLabelLimitTitle.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CommonLimit);
        }
    }
}

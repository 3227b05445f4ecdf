/*
 * Backs a settings view for a fiber inspection probe. The constructor builds the designer
 * elements, then applies themes and hooks events; this order matters because both later steps use
 * the designer-created fields. SetupBeforeShow fills the option rows from the test, project and
 * label settings and from the probe itself. Row selections are turned into UI states and passed to
 * the state machine. The auto-center switch updates the probe on every toggle and is written into
 * the stored test settings by ProcessBeforeHide.
 */
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Base;
using BelnoLor.Common;
using System;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class InspectionProbeTestSettings : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic
    {
        private object lock_objViewTestSettings = new object();

        #region Public Methods

        public InspectionProbeTestSettings()
        {
            // Must run first, since initThemesLocal and initEvents dereference fields that are
            // only assigned here.
            InitializeComponent();

            initThemesLocal();
            initEvents();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(uiPanelNVP);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonAutoCenter);

            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);

            // On a unit that is not local, the Label Source, Site and Operator rows get the bitmap
            // from GetBitmapForTransparentArrowBmp. This matches the selection callback, where
            // those three rows only navigate when IsLocal() is true.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal() == false)
            {
                optionBasePageLabelSource.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageSite.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageOperator.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
            }
        }


        public void initEvents()
        {
            // Handlers are attached once, from the constructor; calling initEvents again would
            // subscribe each handler a second time, so each event would run twice.
            uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonBack_Click);

            uiOptionViewInspectionProbeSettings.SelectionChanged += new EventHandler(uiOptionViewInspectionProbeSettings_SelectionChanged);
            uiSwitchButtonAutoCenter.CheckedChanged += new EventHandler(uiSwitchButtonAutoCenter_CheckedChanged);
        }

        #endregion Public Methods



        #region Local Methods


        private void uiSwitchButtonAutoCenter_CheckedChanged(object sender, EventArgs e)
        {
            // Sends each toggle straight to the probe. The stored IsAutoCenter value is only
            // updated later, in ProcessBeforeHide.
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setAutoCenter(uiSwitchButtonAutoCenter.Checked);

        }


        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Returns to whichever UI state the state machine recorded as previous.
            mIStateMachineController.BackPrevUIState();
        }


        private void uiOptionViewInspectionProbeSettings_SelectionChanged(object sender, EventArgs e)
        {
            // The handling is not done here; it is passed as a callback to
            // ViewUtility.SelectionChangedDoubleTriggerSoln.
            ViewUtility.SelectionChangedDoubleTriggerSoln(uiOptionViewInspectionProbeSettings_SelectionChangedCallback);
        }

        private void uiOptionViewInspectionProbeSettings_SelectionChangedCallback()
        {
            // get selected option item
            Renvaren.UIElements.OptionLabel selectedItem = uiOptionViewInspectionProbeSettings.SelectedItem;
            // Read once per selection and used to gate the three rows that depend on the unit
            // being local.
            bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            // With no selection, the method returns without calling
            // UiOptionViewBehaviorAfterItemSelected.
            if (selectedItem == null)
                return;

            // case enum setup
            Sigma.Model.Data.UIStates caseFound = Sigma.Model.Data.UIStates.Undefined;


            // event trigger to change state
            if (selectedItem.Equals(optionBasePageProfile))
            {
                // Profile and Tip each map directly to their own setup page state.
                caseFound = Sigma.Model.Data.UIStates.Setup_Inspection_Profile;
            }

            else if (selectedItem.Equals(optionBasePageTip))
            {
                caseFound = Sigma.Model.Data.UIStates.Setup_Inspection_Tip;
            }

            else if (selectedItem.Equals(optionBasePageTestFunction))
            {
                // Test Function opens no page; it toggles the mode in place. Example: with
                // IsTestMode false, it becomes true, the row label becomes "Test", the probe
                // receives setCaptureButtonMode(true), and the settings are saved. The state is
                // then set to Setup_Fiber_Inspection_Settings.
                ConsolidatedSettings LocalCopy = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                LocalCopy.TestSettingsFx.IsTestMode = !(LocalCopy.TestSettingsFx.IsTestMode);
                optionBasePageTestFunction.Label = LocalCopy.TestSettingsFx.IsTestMode ? "Test" : "Freeze";

                mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setCaptureButtonMode(LocalCopy.TestSettingsFx.IsTestMode);
                mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(LocalCopy);
                caseFound = Sigma.Model.Data.UIStates.Setup_Fiber_Inspection_Settings;
            }

            else if (selectedItem.Equals(optionBasePageLabelSource) && isLocal == true)
            {
                // On a unit that is not local, this row and the next two leave caseFound as
                // Undefined. Selecting AutoCenter or the probe info row also leaves it Undefined.
                caseFound = Sigma.Model.Data.UIStates.Setup_LabelSourceMainMenu;
            }

            else if (selectedItem.Equals(optionBasePageSite) && isLocal == true)
            {
                caseFound = Sigma.Model.Data.UIStates.Setup_ProjectSettings_Site;
            }

            else if (selectedItem.Equals(optionBasePageOperator) && isLocal == true)
            {
                caseFound = Sigma.Model.Data.UIStates.Setup_ProjectSettings_Operator;
            }

            // common logic statement to setup state change
            if (caseFound != Sigma.Model.Data.UIStates.Undefined)
            {
                // A matched row passes true before the state change. An unmatched row passes
                // false, and the state stays as it is.
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, uiOptionViewInspectionProbeSettings);
                mIStateMachineController.SetCurrentState(caseFound);
            }
            else
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, uiOptionViewInspectionProbeSettings);
            }
        }

        #endregion Local Methods

        public void SetupBeforeShow()
        {
            // Runs before each showing, so the labels always reflect the stored data rather than
            // the placeholder strings set in the designer.
            ConsolidatedSettings TestData = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            ProjectSettingsData ProjectSettings = mAbstractActionController.ModelMediatorFacade.ProjectSettings.FetchData();

            optionBasePageTestFunction.Label = TestData.TestSettingsFx.IsTestMode ? "Test" : "Freeze";
            uiSwitchButtonAutoCenter.Checked = TestData.TestSettingsFx.IsAutoCenter;
            optionBasePageProfile.Label = TestData.TestSettingsFx.inspection_profile;
            optionBasePageTip.Label = TestData.TestSettingsFx.inspection_tip;

            LabelSettingsData LabelSettings = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();
            // Site and operator names are shortened with ShortenerMid to 18; the label dictionary
            // text further down uses Shortener with 32.
            optionBasePageSite.Label = StringHelper.ShortenerMid(ProjectSettings.SiteData.Name, 18);
            optionBasePageOperator.Label = StringHelper.ShortenerMid(ProjectSettings.Operator, 18);

            //Label Source
            if (LabelSettings.LabelingType == Sigma.Model.Labeling.LabelingTypeE.ZalronexTasks)
                optionBasePageLabelSource.Label = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.External);
            else
                optionBasePageLabelSource.Label = StringHelper.Shortener(Sigma.Model.Labeling.LabelCommon.LabelDictionary(LabelSettings), 32);

            // The model number replaces the row text and the firmware version replaces its
            // right-hand label; both are read from the probe each time the view is shown.
            optionLabelProbeInfo.Text = mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.getModelNumber();
            optionLabelProbeInfo.Label = mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.getFirmwareVersion();
        }


        public void ProcessBeforeHide()
        {
            // Fetches fresh settings and overwrites only IsAutoCenter before saving, so every
            // other field keeps the value that FetchData returned.
            ConsolidatedSettings TestData = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            TestData.TestSettingsFx.IsAutoCenter = uiSwitchButtonAutoCenter.Checked;
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(TestData);
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // optionLabelAutoCenter is an OptionLabel rather than an OptionBasePage, so it gets no
            // applyOptionBasePageTheme call. Only its text is localized below.
            ThemeManager.applyUIOptionViewTheme(uiOptionViewInspectionProbeSettings);
            ThemeManager.applyOptionBasePageTheme(optionBasePageProfile);
            ThemeManager.applyOptionBasePageTheme(optionBasePageTip);
            ThemeManager.applyOptionBasePageTheme(optionBasePageTestFunction);
            ThemeManager.applyOptionBasePageTheme(optionBasePageLabelSource);
            ThemeManager.applyOptionBasePageTheme(optionBasePageSite);
            ThemeManager.applyOptionBasePageTheme(optionBasePageOperator);

            // General Info
            optionSectionInspectionProbeSettings.Text = langMgr.GetString(LanguageKey.OLM_InspectionProbe);
            optionBasePageProfile.Text = langMgr.GetString(LanguageKey.Profile);
            optionBasePageTip.Text = langMgr.GetString(LanguageKey.Tip);
            optionBasePageTestFunction.Text = langMgr.GetString(LanguageKey.TestFunction);
            optionLabelAutoCenter.Text = langMgr.GetString(LanguageKey.AutoCenter);

            // InspectionProbe Info
            optionSectionInspectionProbeInfo.Text = langMgr.GetString(LanguageKey.OLM_InspectionProbeInfo);
            optionBasePageLabelSource.Text = langMgr.GetString(LanguageKey.LabelSource);
            optionBasePageSite.Text = langMgr.GetString(LanguageKey.Site);
            optionBasePageOperator.Text = langMgr.GetString(LanguageKey.Operator);
        }
    }
}

/*
 * A setup screen where the user picks a calibration reference from six image buttons (single- or
 * dual-ended, one to three jumpers) and a test direction, then saves them into the test settings.
 * The constructor builds the controls, applies theme colours and footer images, and wires the
 * clicks. SetupBeforeShow is expected to run before each display: it loads the saved calibration
 * method, receiver configuration and direction, picks button images by probe fiber type, and
 * enables or disables the two-jumper pair according to the fiber limit name. Reference clicks only
 * change two fields; Confirm writes them together with the radio state and saves, while Back
 * leaves without saving.
 */
using System;
using System.Drawing;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using BelnoLor.Skins;

namespace BelnoLor.Setup.Profile
{
    public partial class ConfigurationMenu : Common.CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Loaded from the saved settings before the screen is shown, then set by the six reference
        /// buttons. If the user confirms without pressing one, the saved value is kept.
        /// </summary>
        private CalibMethod calibMethod;
        /// <summary>
        /// Set in pairs with calibMethod: the three dual-ended buttons always choose RM_E2E and the
        /// three single-ended buttons always choose RM_R2E, so a single click defines both values
        /// at once.
        /// </summary>
        private RxMethod rxMethod;

        public ConfigurationMenu()
        {
            // InitializeComponent must run first, because theming and event wiring both use the
            // control fields it creates; calling them earlier would hit null fields.
            this.InitializeComponent();
            this.initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// Themes the container, footer buttons, panels and reference buttons, then gives Back and
        /// Confirm their footer images. The six reference buttons get no image here;
        /// SetupBeforeShow assigns those, since they depend on the probe and the settings.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uibtnMiddle);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(this.uiPanelBody);
            ThemeManager.applyUIPanelTheme(this.uiPanelDirection);
            ThemeManager.applyUIImageButtonTheme(this.uiButtonDual1Jumper);
            ThemeManager.applyUIImageButtonTheme(this.uiButtonDual2Jumper);
            ThemeManager.applyUIImageButtonTheme(this.uiButtonDual3Jumper);
            ThemeManager.applyUIImageButtonTheme(this.uiButtonSingle1Jumper);
            ThemeManager.applyUIImageButtonTheme(this.uiButtonSingle2Jumper);
            ThemeManager.applyUIImageButtonTheme(this.uiButtonSingle3Jumper);

            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);

            
        }

        /// <summary>
        /// Called once from the constructor; calling it again would subscribe each handler twice,
        /// which the setters tolerate but Confirm would then save and navigate twice.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += uiButtonBack_Click;
            this.uiButtonConfirm.Click += uiButtonConfirm_Click;
            this.uiButtonSingle1Jumper.Click += uiButtonSingle1Jumper_Click;
            this.uiButtonSingle2Jumper.Click += uiButtonSingle2Jumper_Click;
            this.uiButtonSingle3Jumper.Click += uiButtonSingle3Jumper_Click;
            this.uiButtonDual1Jumper.Click += uiButtonDual1Jumper_Click;
            this.uiButtonDual2Jumper.Click += uiButtonDual2Jumper_Click;
            this.uiButtonDual3Jumper.Click += uiButtonDual3Jumper_Click;
        }

        private void uiButtonDual3Jumper_Click(System.Object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            calibMethod = CalibMethod.ThreeJumper;
            rxMethod = RxMethod.RM_E2E;
        }

        private void uiButtonDual2Jumper_Click(System.Object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            calibMethod = CalibMethod.TwoJumper;
            rxMethod = RxMethod.RM_E2E;
        }

        private void uiButtonDual1Jumper_Click(System.Object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            calibMethod = CalibMethod.OneJumper;
            rxMethod = RxMethod.RM_E2E;
        }

        private void uiButtonSingle3Jumper_Click(System.Object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            calibMethod = CalibMethod.ThreeJumper;
            rxMethod = RxMethod.RM_R2E;
        }

        private void uiButtonSingle2Jumper_Click(System.Object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            calibMethod = CalibMethod.TwoJumper;
            rxMethod = RxMethod.RM_R2E;
        }

        private void uiButtonSingle1Jumper_Click(System.Object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            calibMethod = CalibMethod.OneJumper;
            rxMethod = RxMethod.RM_R2E;
        }

        /// <summary>
        /// Fetches the stored settings, overwrites only calibration method, direction and receiver
        /// configuration, and keeps every other field as fetched.
        /// </summary>
        private void uiButtonConfirm_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            ConsolidatedSettings CData = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            CData.TestSettingsFx.calibMethod = calibMethod;
            // Direction is read from the radio button at confirm time rather than kept in a field,
            // so it reflects whatever the user left checked.
            CData.TestSettingsFx.testMethod = this.uiRadioButtonSingleDirection.Checked ? TestMethod.SingleDirection : TestMethod.BiDirection;
            CData.TestSettingsFx.rxConfig = rxMethod;

            // Saving happens before navigation and the remote push, so both of those follow a
            // settings object already stored in memory and in the file.
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(CData);
            mIStateMachineController.BackPrevUIState();            
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
        }

        /// <summary>
        /// Returns without writing anything; choices from the reference buttons stay only in the
        /// fields, and the next SetupBeforeShow reloads them from the saved settings.
        /// </summary>
        private void uiButtonBack_Click(System.Object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Resets the screen from the saved settings each time it is shown, so earlier unsaved
        /// clicks do not carry over.
        /// </summary>
        public void SetupBeforeShow()
        {
            // The probe type decides which image set is used; the chain below tests MMEF first,
            // then MM, then SM, and the first match wins.
            SYNELOR_ProbeType fiber_type = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID();
            bool isMMLF = fiber_type == SYNELOR_ProbeType.PROBE_FIBER_MM;
            bool isMMEF = fiber_type == SYNELOR_ProbeType.PROBE_FIBER_EF_MM;
            bool isSM = fiber_type == SYNELOR_ProbeType.PROBE_FIBER_SM;


            if (!isMMLF || !isMMEF || !isSM)
            {
                isSM = true;
            }
						//set ui
						ConsolidatedSettings CData = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // Loaded before any click so that Confirm without choosing a reference writes back the
            // same method and receiver configuration.
            calibMethod = CData.TestSettingsFx.calibMethod;
            rxMethod = CData.TestSettingsFx.rxConfig;
            // Values other than the two cases leave both radio buttons as they were, which on
            // first display is the designer default of Single Direction checked.
            switch (CData.TestSettingsFx.testMethod)
            {
                case TestMethod.SingleDirection:
                    this.uiRadioButtonSingleDirection.Checked = true;
                    break;
                case TestMethod.BiDirection:
                    this.uiRadioButtonBiDirection.Checked = true;
                    break;
            }
            //set image
						if (isMMEF)
            {
                // Only the one- and three-jumper buttons are set here; the two-jumper pair is
                // handled below because its image also depends on whether it is enabled.
                uiButtonSingle1Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Single_1_Jumper);
                uiButtonSingle3Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Single_3_Jumper);
                uiButtonDual1Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Dual_1_Jumper);
                uiButtonDual3Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Dual_3_Jumper);
            }
            else if (isMMLF)
            {
                uiButtonSingle1Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Single_1_Jumper);
                uiButtonSingle3Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Single_3_Jumper);
                uiButtonDual1Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Dual_1_Jumper);
                uiButtonDual3Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Dual_3_Jumper);
            }
            else if (isSM)
            {
                uiButtonSingle1Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Single_1_Jumper);
                uiButtonSingle3Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Single_3_Jumper);
                uiButtonDual1Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Dual_1_Jumper);
                uiButtonDual3Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Dual_3_Jumper);
            }

            // An exact, case-sensitive comparison of the limit name: with "ISO 11801" or "ISO
            // 14763-3" the two-jumper buttons are disabled and show their disabled images; any
            // other name, including a different spelling, takes the else branch.
            if (CData.TestSettingsFx.fiber_limit_data.Name == "ISO 11801" ||
                CData.TestSettingsFx.fiber_limit_data.Name == "ISO 14763-3")
            {
                uiButtonSingle2Jumper.Enabled = false;
                uiButtonDual2Jumper.Enabled = false;

							  if (isMMEF)
                {
                    uiButtonSingle2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Single_2_Jumper_Disable);
                    uiButtonDual2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Dual_2_Jumper_Disable);
                }
                else if (isMMLF)
                {
                    uiButtonSingle2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Single_2_Jumper_Disable);
                    uiButtonDual2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Dual_2_Jumper_Disable);
                }
                else if (isSM)
                {
                    uiButtonSingle2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Single_2_Jumper_Disable);
                    uiButtonDual2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Dual_2_Jumper_Disable);
                }
            }
            else
            {
                // Enabled is set explicitly in both branches, so a disable from an earlier display
                // under one of those limits is undone when the limit changes.
                uiButtonSingle2Jumper.Enabled = true;
                uiButtonDual2Jumper.Enabled = true;

							  if (isMMEF)
                {
                    uiButtonSingle2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Single_2_Jumper);
                    uiButtonDual2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MMEF_Dual_2_Jumper);
                }
                else if (isMMLF)
                {
                    uiButtonSingle2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Single_2_Jumper);
                    uiButtonDual2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_MM_Dual_2_Jumper);
                }
                else if (isSM)
                {
                    uiButtonSingle2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Single_2_Jumper);
                    uiButtonDual2Jumper.Image = ThemeManager.GetImageFromFiberImgList(FiberImgIDX.Fiber_SM_Dual_2_Jumper);
                }
            }
        }


        /// <summary>
        /// Applies the header, radio button and regular label themes, then replaces the designer
        /// texts with strings from the given language manager, so the English texts in the layout
        /// are only shown until this runs.
        /// </summary>
        public void ChangeFontAndDisplayText(Sigma.Model.Localization.ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelConfiguration);
            ThemeManager.applyUIRadioButtonTheme(this.uiRadioButtonSingleDirection);
            ThemeManager.applyUIRadioButtonTheme(this.uiRadioButtonBiDirection);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelSingleEnded);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelDualEnded);

            this.uiLabelConfiguration.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.KEY_CONFIGURATION);
            this.uiRadioButtonSingleDirection.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.KEY_SINGLE_DIRECTION);
            this.uiRadioButtonBiDirection.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.KEY_BI_DIRECTION);
            this.uiLabelDualEnded.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.KEY_DUAL_ENDED);
            this.uiLabelSingleEnded.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.KEY_SINGLE_ENDED);
        }
    }
}

/*
 * Drives a tone generator on and off from two footer buttons. Confirm calls SetToneGen(true) and
 * Back calls SetToneGen(false). On TONEGEN_OK the buttons and label swap state, on
 * TONEGEN_TONETEST_CONT nothing changes, and any other status shows its error string in a message
 * box. SetupBeforeShow registers the view as IViewToneOps with the strategy changer so other code
 * can drive UpdateToolsToneGenGui, resets to the off state and shows a start prompt. Hiding the
 * view switches the tone off unless the controller is busy with an autotest.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;


using Sigma.Model;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using BelnoLor.Common;
using BelnoLor.Skins;
using Sigma.Controller;

namespace BelnoLor.Tools
{
    public partial class ToolsToneGenerator : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic, IViewCommonProcessViewAfterHide, IViewToneOps
    {
        public ToolsToneGenerator()
            : base()
        {
            // InitializeComponent must run before theming and event wiring, since both use the
            // controls it creates.
            InitializeComponent();
            this.initThemesLocal();
            this.initEvents();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonInfo);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(this.uiPanel);

            /*
             * set footer button icons
             */
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
            // The Info button is themed but gets no image and no click handler here.
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initEvents()
        {
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonBack_Click);
            this.uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonConfirm_Click);
        }

        /// <summary>
        /// true means the tone is running: Confirm is disabled without an icon and Back is enabled
        /// with the Cancel icon; false is the reverse, so exactly one of Back and Confirm is
        /// usable. The Info button is never changed.
        /// </summary>
        private void ChangeuiButtonConfirmState(bool enable)
        {
            if (!enable)
            {
                this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
                this.uiLabelToneGenTxt.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SET_TONE_GENERATOR);
                this.uiButtonConfirm.Enabled = true;

                this.uiButtonBack.Image = null;
                this.uiButtonBack.Enabled = false;
            }
            else
            {
                this.uiLabelToneGenTxt.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TEST_TONE_GENERATOR);
                this.uiButtonConfirm.Enabled = false;
                this.uiButtonConfirm.Image = null;

                this.uiButtonBack.Enabled = true;
                this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
            }
        }

        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Switches the tone off; the GUI only returns to the off state if the call reports
            // TONEGEN_OK.
            Sigma.Model.Data.Status_Tonegen retstatus = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.SetToneGen(false);

            if (retstatus == Sigma.Model.Data.Status_Tonegen.TONEGEN_OK)
            {
                ChangeuiButtonConfirmState(false);
            }
            else if (retstatus == Sigma.Model.Data.Status_Tonegen.TONEGEN_TONETEST_CONT)
            {
                // A tone test still in progress leaves buttons and label as they are, with no
                // message.
                return;
            }
            else
            {
                mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.GetToneErrorString(retstatus));
            }
          
        }

        private void uiButtonConfirm_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            Sigma.Model.Data.Status_Tonegen retstatus = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.SetToneGen(true);
            // Stays empty unless the error branch runs.
            String textshow = string.Empty;

            if (retstatus == Sigma.Model.Data.Status_Tonegen.TONEGEN_OK)
            {
                ChangeuiButtonConfirmState(true);
            }
            else if (retstatus == Sigma.Model.Data.Status_Tonegen.TONEGEN_TONETEST_CONT)
            {
                return;
            }
            else
            {
               textshow = mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.GetToneErrorString(retstatus);

               mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(textshow);
            }
        }

        public void SetupBeforeShow()
        {
            mAbstractActionController.StrategyChanger.SetIViewToneOps(this);
            // This sets the SET_TONE_GENERATOR text, which the next step then replaces; reversing
            // the two calls would lose the start prompt.
            ChangeuiButtonConfirmState(false);

            this.uiLabelToneGenTxt.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PRESS_TO_BEGIN_TONE_TEST);
        }

        /// <summary>
        /// Lets code holding the IViewToneOps reference registered in SetupBeforeShow sync the
        /// buttons with the tone state, where true shows the running state.
        /// </summary>
        public void UpdateToolsToneGenGui(Boolean tonestatus)
        {
            ChangeuiButtonConfirmState(tonestatus);
        }

        public void ProcessViewAfterHide()
        {
            // While an autotest keeps the controller busy, the tone is left as it is.
            if (!mAbstractActionController.ControllerOps.ControllerBusyAtAutotest())
            {
                Sigma.Model.Data.Status_Tonegen retstatus = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.SetToneGen(false);

                // OK and TONETEST_CONT are both treated as success when hiding, so neither shows a
                // message.
                if (retstatus != Sigma.Model.Data.Status_Tonegen.TONEGEN_OK && retstatus != Sigma.Model.Data.Status_Tonegen.TONEGEN_TONETEST_CONT)
                {
                    mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.GetToneErrorString(retstatus));
                }
            }
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Only the label font is reapplied here; its text is set by ChangeuiButtonConfirmState
            // and SetupBeforeShow.
            ThemeManager.applyUILabelRegularTheme(this.uiLabelToneGenTxt, FontTypeSizeE.Pt20Bold);
        }
    }
}

/*
 * Shows a network file-transfer screen with two modes: a main mode with Download LBT and Upload
 * Results panels, and a logout-confirmation mode reached through the Info footer button. In the
 * main mode, each panel click moves the state machine to its own transfer state. SwitchUI is the
 * one place that flips between the modes: it shows one set of controls, hides the other, and swaps
 * which footer buttons are enabled and which images they carry. Confirming logout reads the stored
 * network credential record, updates it, writes it back, and moves to the cloud login state.
 * SetupBeforeShow prepares the main mode before each showing.
 */
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.SmartGrid;
using Renvaren.UIElements;

using Sigma.Model;
using Sigma.Model.Interfaces;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using BelnoLor.Common;
using BelnoLor.Skins;

namespace BelnoLor.Tools
{
    public partial class ToolsNtwFileTransferSelect : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        public ToolsNtwFileTransferSelect()
            : base()
        {
            // InitializeComponent must run first, because initThemesLocal and initEvents both use
            // controls that it creates.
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
            ThemeManager.applyUIPanelTheme(this.uiPanelButtonDwnldlbt);
            ThemeManager.applyUIPanelTheme(this.uiPanelUploadRes);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLogoutMsg, true);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelUsername, true);
            ThemeManager.applyUITextBoxTheme(this.uitxtboxUsername);
            ThemeManager.applyUIImageTheme(this.uiImageDwldlbts);
            ThemeManager.applyUIImageTheme(this.uiImageUploadResarrow);
            ThemeManager.applyUICheckBoxTheme(this.uiCheckBoxSavePwd);
            // Starts checked, so a logout keeps the stored password unless the user unchecks the
            // box. It is set only here at construction, and SetupBeforeShow does not reset it, so
            // an unchecked state carries over to later showings.
            this.uiCheckBoxSavePwd.Checked = true;
            this.uiImageDwldlbts.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Arrow_Right);
            this.uiImageUploadResarrow.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Arrow_Right);

        }

        public void initEvents()
        {
            // Handlers are attached once in the constructor. Calling initEvents again would
            // subscribe them twice, so each click would run its handler twice.
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonBack_Click);
            this.uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonConfirm_Click);
            this.uiButtonInfo.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonInfo_Click);
            this.uiPanelButtonDwnldlbt.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiPanelButtonDwnldlbt_Click);
            this.uiPanelUploadRes.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiPanelUploadRes_Click);

        }

        #region Common
        public struct licfeature
        {
            public int featureoption;
            public int featuretype;
        }
        public List<licfeature> licFeatures = new List<licfeature>();


        /// <summary>
        /// Switches to logout-confirmation mode. Info is the only footer button enabled in the main
        /// mode.
        /// </summary>
        private void uiButtonInfo_Click(object sender, UIMouseEventArgs e)
        {
            SwitchUI(false);
        }

        /// <summary>
        /// Back cancels the logout prompt and returns to the main mode.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            SwitchUI(true);
        }

        /// <summary>
        /// With showMain true, the login name and both action panels are visible, only Info is
        /// enabled and it shows the CloudLogout image. With false, the save-password box and logout
        /// message show instead, Back and Confirm are enabled with Cancel and Okay images, and Info
        /// is disabled with no image.
        /// </summary>
        private void SwitchUI(bool showMain)
        {
            uiLabelUsername.Visible = showMain;
            uitxtboxUsername.Visible = showMain;
            uiPanelButtonDwnldlbt.Visible = showMain;
            uiPanelUploadRes.Visible = showMain;
            uiLabelDwldlbt.Visible = showMain;
            uiLabelUploadRes.Visible = showMain;
            uiCheckBoxSavePwd.Visible = !showMain;
            uiLabelLogoutMsg.Visible = !showMain;
            uiButtonBack.Enabled = !showMain;
            uiButtonConfirm.Enabled = !showMain;
            uiButtonInfo.Enabled = showMain;
            if (!showMain)
            {
                uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
                uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
                uiButtonInfo.Image = null;
            }
            else
            {
                uiButtonBack.Image = null;
                uiButtonConfirm.Image = null;
                uiButtonInfo.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.CloudLogout);
            }
        }

        /*For Logout. Status confirm button*/
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            NetworkCredentialData credentialData = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();
            // Only the password is cleared, and only when the box is unchecked. The login name
            // stays stored either way.
            if (!this.uiCheckBoxSavePwd.Checked)
                credentialData.Password = null;
            credentialData.loggedin = false;
            // Saves the record to memory and file before the state change, so the logged-out flag
            // and any cleared password persist.
            mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(credentialData);
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Network_Cloudlogin);
        }

        #region Upload Results
        private void uiPanelUploadRes_Click(object sender, UIMouseEventArgs e)
        {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Network_httpTestResultsCopy);
        }
        #endregion

        #region Download LBT
        private void uiPanelButtonDwnldlbt_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Network_httpLbtCopy);
        }
        #endregion

        #region Implementation of IViewCommonSetupBeforeShow

        public void SetupBeforeShow()
        {

            // Always reopens in the main mode, even if the view was left during the logout prompt.
            this.SwitchUI(true);
            NetworkCredentialData model = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();
            // Replaces the designer placeholder text with the stored login name.
            this.uitxtboxUsername.Text = model.Login;
        }
        #endregion
        #endregion

        /// <summary>
        /// Reapplies the label and checkbox themes, then swaps the designer's English text for
        /// localized strings. The two panel labels get the header theme only here, because
        /// initThemesLocal does not theme them.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {

            ThemeManager.applyUILabelHeaderTheme(this.uiLabelDwldlbt);
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelUploadRes);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLogoutMsg, true);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelUsername, true);
            ThemeManager.applyUICheckBoxTheme(this.uiCheckBoxSavePwd);
            this.uiLabelDwldlbt.Text = langMgr.GetString(LanguageKey.UseNTWConnectionTransferTitle);
            this.uiLabelUploadRes.Text = langMgr.GetString(LanguageKey.UseNTWConnectionUpload);
            this.uiLabelLogoutMsg.Text = langMgr.GetString(LanguageKey.UseNTWConnectionLogoutMessage);
            this.uiLabelUsername.Text = langMgr.GetString(LanguageKey.UseNTWConnectionUserLabel);
            this.uiCheckBoxSavePwd.Text = langMgr.GetString(LanguageKey.SharedSaveLoginCredentials);

        }
    }
}

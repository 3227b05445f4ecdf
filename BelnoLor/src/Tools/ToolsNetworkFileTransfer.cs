using System;
using Renvaren.UIElements;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;
using BelnoLor.Skins;

namespace BelnoLor.Tools
{
    /// <summary>
    /// Cloud configuration user control class.
    /// </summary>
    public partial class ToolsNetworkFileTransfer : Common.CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ToolsNetworkFileTransfer()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// Method initializes all theme settings of elements used in this form.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtoncentre);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonlogin);

            ThemeManager.applyUIPanelTheme(uiPanelNVP);

            // Only the login button gets an image. The other footer buttons get the footer theme
            // without an icon.
            this.uiButtonlogin.Image = ThemeManager.GetImageFromFooterButtonImgList(
                AbstractSkinTemplate.FooterButtonImgIDX.Okay);

            // Saving the password is on by default, and this is reapplied only when the control is
            // constructed, not on each show.
            this.uiCheckBoxSavePwd.Checked = true; //Default ON.
        }

        /// <summary>
        /// Specific method to setup the events this user control uses.
        /// </summary>
        public void initEvents()
        {
            // The back button returns to the previous UI state.
            this.uiButtonBack.Click += uiButtonBack_Click;
            this.uiButtonlogin.Click += uiButtonConfirm_Click;
            this.uitxtboxHostName.Click += uitxtboxHostName_Click;
            this.uiTextBoxPortNo.Click += uiTextBoxPortNo_Click;
            this.uitxtboxPassword.Click += uitxtboxPassword_Click;
            this.uitxtboxUsername.Click += uitxtboxUsername_Click;
        }        

        private void showKeyboard(UITextBox txtbox, Boolean showBlankOnTextBox)
        {
            // The box text is replaced only when the operator accepts the input; cancelling leaves
            // it as it was. Accepted text is stored trimmed.
            var keyboardData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("", 
                                showBlankOnTextBox? "" : txtbox.Text, false, KeyboardMode.Full, 300);

            if (keyboardData.IsDataAccepted)
            {
                txtbox.Text = keyboardData.DataStringTrimmed;
            }
        }

        #region Event Handlers
        void uitxtboxUsername_Click(Object sender, UIMouseEventArgs e)
        {
            showKeyboard(this.uitxtboxUsername, false);
        }

        void uitxtboxPassword_Click(Object sender, UIMouseEventArgs e)
        {
            // The password keyboard starts empty, so the masked value is never shown in plain
            // text. Accepting an empty entry clears the password.
            showKeyboard(this.uitxtboxPassword, true); // Show blank text
        }

        void uitxtboxHostName_Click(Object sender, UIMouseEventArgs e)
        {
            showKeyboard(this.uitxtboxHostName, false);
        }

        void uiTextBoxPortNo_Click(Object sender, UIMouseEventArgs e)
        {
            showKeyboard(this.uiTextBoxPortNo, false);
        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }
        #endregion

        #region NÃO USADO -- mas deixar, pode ser util depois.
        /// <summary>
        /// Dummy NETmf network async callback.
        /// Need to hookup callback to see result.
        /// </summary>
        private void DefaultAsyncCallback(Renvaren.Net.NetAsyncResult ar)
        {
            if (ar.Succeeded)
            {
            }
            else
            {
            }
        }
        #endregion

        /// <summary>
        /// Encapsulation of getting and setting network credential.
        /// </summary>
        /// <returns> True if authentication succeeded </returns>
        private Boolean setAndPushNetworkCredentialV2()
        {
            // SafeTrimmer is applied to every field, so the values sent for authentication and
            // compared with storage are trimmed. The port stays a string and is never parsed or
            // range-checked here.
            String hostName = StringHelper.SafeTrimmer(this.uitxtboxHostName.Text);
            String username = StringHelper.SafeTrimmer(this.uitxtboxUsername.Text);
            String password = StringHelper.SafeTrimmer(this.uitxtboxPassword.Text);
            String port = StringHelper.SafeTrimmer(this.uiTextBoxPortNo.Text);

            HttpFileTransferError success = HttpFileTransferError.NO_ERROR;

            // The stored credentials are fetched before authenticating so the new values can be
            // compared against them. The comparison only runs once authentication succeeds.
            NetworkCredentialData fetchedCredData =
            mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();
            
            // Create a container for credential data
            var networkCreds = NetworkCredentialData.GetContainer(hostName, username, password, port);

            //Call the authentication synpoints.
            success = mAbstractActionController.ModelMediatorFacade.NetworkHttpFileTransfer.AuthenticateCloudCred(networkCreds);

            //Success preliminary login.
            if (success == HttpFileTransferError.NO_ERROR)
            {
                // The logged-in flag is set only on this container. Together with the loggedin
                // check below, it makes the first successful login always push the record, even
                // when every field already matches.
                networkCreds.loggedin = true;
            }

            // Flag not checked
            if (!uiCheckBoxSavePwd.Checked)
            {
                // This runs after authentication, so an unsaved password is still used for the
                // login check and only dropped from what gets stored.
                networkCreds.Password = null;
            }

            //If authencation successful and credential change push into Store service.
            if (success == HttpFileTransferError.NO_ERROR)
            {
                // The stored copy is rewritten only after a successful login and only when a field
                // differs or the stored record was not marked logged in. The comparison uses
                // networkCreds.Password, so with the box unchecked a stored password is cleared.
                if(fetchedCredData.Password != networkCreds.Password ||
                    fetchedCredData.Login != username ||
                    fetchedCredData.Server != hostName ||
                    fetchedCredData.Portno != port ||
                    fetchedCredData.loggedin != true)
                {
                    mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(networkCreds);
                }
                
                return true;
            }
            else
            {
                mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(
                           mAbstractActionController.ModelMediatorFacade.NetworkHttpFileTransfer.GetErrorMsg(success, HttpFTOp.Auth_Cred));
                
                return false;
            }
        }

        void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // The modal box is shown before the blocking authentication call, so the operator sees
            // progress while the UI thread waits.
            mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowModalMode(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TryingToConnect));

            //Blocking method on model to try authenticate the network cred.
            if (setAndPushNetworkCredentialV2())
            {
                //Go to touch test or go into file manager.
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Network_TestResultEnterCredentialCopy);
                // The "trying to connect" box is closed only on success. On failure, the OK
                // message box raised inside setAndPushNetworkCredentialV2 takes its place.
                mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.CloseAsync();
            }
        }

        public void SetupBeforeShow()
        {
            // The fields are refilled from storage each time the page is shown, which overwrites
            // anything typed during a previous visit.
            NetworkCredentialData credData =
            mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();

            this.uitxtboxHostName.Text = credData.Server;
            this.uiTextBoxPortNo.Text = credData.Portno;
            this.uitxtboxUsername.Text = credData.Login;
            // A password that was not saved comes back from storage as whatever FetchData holds
            // for it, and is shown in the masked box as is.
            this.uitxtboxPassword.Text = credData.Password;
        }

        /// <summary>
        /// A class that contains temporary data during execution of
        /// constructing / configuring cloud request.
        /// </summary>
        public class CachedData
        {
            public String Password = String.Empty;

            public CachedData()
            { }
        }

        #region Language Text
        /// <summary>
        /// Reapplies themes before setting localized text, so a theme change also refreshes fonts
        /// on the labels and text boxes.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUITextBoxTheme(this.uitxtboxHostName);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxPortNo);
            ThemeManager.applyUITextBoxTheme(this.uitxtboxPassword);
            ThemeManager.applyUITextBoxTheme(this.uitxtboxUsername);
            ThemeManager.applyUICheckBoxTheme(this.uiCheckBoxSavePwd);

            ThemeManager.applyUILabelRegularTheme(this.uiLabelHostName, true);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelUsername, true);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelPassword, true);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelPortNo, true);

            this.uiCheckBoxSavePwd.Text = langMgr.GetString(LanguageKey.SavePassword);
            this.uiLabelHostName.Text = langMgr.GetString(LanguageKey.Host);
            this.uiLabelPassword.Text = langMgr.GetString(LanguageKey.Password);
            this.uiLabelPortNo.Text = langMgr.GetString(LanguageKey.Port);
            this.uiLabelUsername.Text = langMgr.GetString(LanguageKey.Login);

        }
        #endregion
    }
}

/*
 * Shows a touch screen that lists nearby wireless networks. From it the user can pick a network,
 * type a key on an on-screen keyboard and connect, or disconnect from the network in use.
 * SetupBeforeShow reloads the stored credential record and resets every control. The after-show
 * handler puts up a modal searching message, waits for the wireless adapter and fills the list.
 * Selecting an entry switches the screen between connect mode and current-network mode. Both
 * buttons copy the checkbox into the shared credential record and save it. With no adapter, the
 * buttons and the search show a message and move the state machine to the tools state.
 */
using BelnoLor.Skins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using BelnoLor.Common;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using System.Threading;

namespace BelnoLor.Tools
{
    public class ToolsWirelessNetwork : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic, IViewCommonProcessAfterShow
    {
        /// <summary>
        /// Wrapper for network cred
        /// </summary>
        private NetworkCredentialData networkCredentialData;

        #region designer stuffs

        private System.ComponentModel.IContainer components;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButton2;
        private UIButton uiButtonConfirm;
        private UIPanel uiPanel;
        private UIListView uiListViewNetworks;
        private UIScrollBar uiScrollBar1;
        private UITextBox uiTextBoxWifiKey;
        private UILabel uiLabelPassword;
        private UIButton uiBtnForgetNtw;
        private UICheckBox uiCheckBoxRmbrnetwork;

        #endregion designer stuffs

        #region constructor

        public ToolsWirelessNetwork()
        {
            // Must run first, because the theming and event wiring below reach into the controls
            // it creates.
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // Fetched here too, so the field is already set before any handler can read it.
            networkCredentialData = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIListViewTheme2(this.uiListViewNetworks);
            ThemeManager.applyUIScrollBarTheme2(this.uiScrollBar1);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxWifiKey);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(this.uiPanel);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelPassword);
            // Masks the typed key on screen; the real text stays in Text and is what gets passed
            // on to ConnectToNetwork.
            this.uiTextBoxWifiKey.PasswordChar = '*';
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
        }

        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            this.uiTextBoxWifiKey.Click += new UIMouseEventHandler(uiTextBoxWifiKey_Click);
            this.uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
            this.uiBtnForgetNtw.Click += new UIMouseEventHandler(uiBtnForgetNtw_Click);
            this.uiListViewNetworks.SelectedItemChanged += new EventHandler(uiListViewNetworks_SelectedItemChanged);
        }

        private void uiListViewNetworks_SelectedItemChanged(object sender, EventArgs e)
        {
            if (this.uiListViewNetworks.SelectedItem != null)
            {
                // For the entry marked by FillNetworkList, this string includes the appended
                // "(Connected)" suffix, and both lookups below receive that full text.
                string ssid = this.uiListViewNetworks.SelectedItem.ToString();
                bool isopen = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsSsidOpenNetwork(ssid);
                bool isconnectedto = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsConnectedto(ssid);
                // Any network but the current one can be confirmed, with the checkbox in its
                // remember-network meaning; the passkey is asked for only on a secured one. For the
                // current network the confirm button is disabled and the checkbox switches to its
                // auto-connect meaning.
                setUserPasskeyVisibility(!isconnectedto);
                if (isopen) this.uiLabelPassword.Visible = this.uiTextBoxWifiKey.Visible = false;
                // Disconnect is offered only for the current network, and the passkey fields are
                // hidden in that case, so the overlapping label and button never show together.
                this.uiBtnForgetNtw.Visible = isconnectedto;
            }
        }

        /// <summary>
        /// The checkbox value is stored inverted between the two modes. With RemAssocNetw true,
        /// connect mode shows it ticked and current-network mode shows it unticked. The forget
        /// handler inverts it back, so leaving it untouched keeps the stored value.
        /// </summary>
        private void setUserPasskeyVisibility(bool isVisible)
        {
            this.uiLabelPassword.Visible = isVisible;
            this.uiTextBoxWifiKey.Visible = isVisible;
            if (isVisible)
            {
                this.uiCheckBoxRmbrnetwork.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_uiCheckBoxRememberNetwork_Text);
                this.uiCheckBoxRmbrnetwork.Checked = networkCredentialData.RemAssocNetw;
                this.uiButtonConfirm.Enabled = true;
                this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            }
            else
            {
                this.uiCheckBoxRmbrnetwork.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_uiCheckBoxConnAutomatic_Text);
                this.uiCheckBoxRmbrnetwork.Checked = !networkCredentialData.RemAssocNetw;
                this.uiButtonConfirm.Image = null;
                this.uiButtonConfirm.Enabled = false;
            }
        }

        private void setforgetbuttonVisibilty(bool isVisible)
        {
            this.uiBtnForgetNtw.Visible = isVisible;
        }

        #endregion constructor

        #region event

        private void uiTextBoxWifiKey_Click(object sender, UIMouseEventArgs e)
        {
            // The keyboard opens empty, so an accepted entry replaces any earlier key, while
            // cancelling leaves the previous key in place.
            KeyboardInputOutputData dataKeyb = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("", "", false, KeyboardMode.Full);
            if (dataKeyb.IsDataAccepted)
            {
                uiTextBoxWifiKey.Text = dataKeyb.DataStringTrimmed;
            }
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            //this event operates inside the "wireless network page"

            mIStateMachineController.BackPrevUIState();
        }

        private void uiBtnForgetNtw_Click(object sender, UIMouseEventArgs e)
        {
            if (mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsWifiDonglePresent())
            {
                // In current-network mode the box shows !RemAssocNetw, so it is inverted again
                // here. Untouched with a stored true, it yields true and saved networks are kept;
                // ticked, it yields false and they are removed before disconnecting.
                networkCredentialData.RemAssocNetw = !uiCheckBoxRmbrnetwork.Checked;
                // The flag is written to memory and file before the networks are removed and the
                // connection dropped.
                mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(networkCredentialData);
                if (!networkCredentialData.RemAssocNetw) mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.removeNetworks();
                mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.DisconnectfromNetwork();
            }
            else
            {
                //popup window about no wifi dongle plugged in.
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_NoWifiDongle_Text));
                // Leaves this screen for the tools screen once the user dismisses the message.
                mIStateMachineController.SetCurrentState(UIStates.TouchLens_Tools);
            }
        }

        /// <summary>
        /// Confirm to connect to network.
        /// When successfully connected, pushes data to file/memory.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // With nothing selected the button does nothing at all; SetupBeforeShow also leaves it
            // disabled until an entry is picked.
            if (this.uiListViewNetworks.SelectedItem != null)
            {
                if (mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsWifiDonglePresent())
                {
                    string ssid = this.uiListViewNetworks.SelectedItem.ToString();
                    // In connect mode the checkbox means "remember network" directly, so it is
                    // copied without inversion.
                    networkCredentialData.RemAssocNetw = this.uiCheckBoxRmbrnetwork.Checked;
                    // The progress status is set to connecting before the attempt starts.
                    mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.SetConnectToNetworkProgress(wificonnstatus.Connecting);
                    // The typed key is passed even when the passkey box is hidden (an open
                    // network), in which case it is the empty string set in SetupBeforeShow or a
                    // key typed before for a secured network.
                    bool success = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.ConnectToNetwork(ssid, this.uiTextBoxWifiKey.Text, networkCredentialData.RemAssocNetw);
                    if (success)
                    {
                        // The record is saved only on success. After a failure the file is
                        // unchanged, but the in-memory field keeps the new flag until the next
                        // fetch.
                        mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(networkCredentialData);
                    }
                    else
                    {
                        mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_IssueAccessingResource_Text));
                    }
                }
                else
                {
                    //popup window about no wifi dongle plugged in.
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_NoWifiDongle_Text));
                    mIStateMachineController.SetCurrentState(UIStates.TouchLens_Tools);
                }
            }
        }

        #endregion event

        #region implementation of IViewCommonSetupBeforeShow

        /// <summary>
        /// Runs before each showing. Its resulting state is: empty list, hidden key fields and
        /// forget button, the checkbox in its remember meaning with the stored value, and confirm
        /// disabled.
        /// </summary>
        public void SetupBeforeShow()
        {
            networkCredentialData = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();

            // Clears the last search so stale entries are not shown while the new search runs.
            this.uiListViewNetworks.StringData = null;
            uiTextBoxWifiKey.Text = string.Empty;
            // Hides the key fields, but it also sets the auto-connect text and the inverted value,
            // which the lines below override.
            setUserPasskeyVisibility(false);

            this.uiBtnForgetNtw.Visible = false;

            this.uiCheckBoxRmbrnetwork.Checked = networkCredentialData.RemAssocNetw;
            this.uiCheckBoxRmbrnetwork.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_uiCheckBoxRememberNetwork_Text);

            this.uiButtonConfirm.Enabled = false;
            this.uiButtonConfirm.Image = null;
        }

        /// <summary>
        /// Only restyles the checkbox and the forget button; their texts are set from the language
        /// manager in the methods above.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUICheckBoxTheme(this.uiCheckBoxRmbrnetwork);
            ThemeManager.applyUIButtonTheme(this.uiBtnForgetNtw, FontTypeSizeE.Pt10);
        }

        #endregion implementation of IViewCommonSetupBeforeShow

        #region network

        /// <summary>
        /// quick search - blocking call
        /// </summary>
        public void FillNetworkList()
        {
            // The connected entry is marked by editing this list in place. For example,
            // {"Home","Lab"} with "Lab" connected becomes {"Home","Lab\n\r(Connected)"}.
            List<string> strlst = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.GetNetworkList();
            // Only one retry is made, so a list still empty after two seconds leaves the view
            // empty.
            if (strlst.Count == 0)
            {
                //Sometimes after plugging in the wifi dongle, it does not immediately populate the list of SSIDs.
                //trying once more after 2 secs.
                Thread.Sleep(2000);
                strlst = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.GetNetworkList();
            }
            List<string> connlist = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.GetConnectedNetworkList();
            if (connlist != null && connlist.Count > 0)
            {
                // Only the first connected name is looked at, and it must exactly match a scanned
                // name; no match means no entry is marked.
                int connectedIndex = strlst.IndexOf(connlist[0]);
                if (connectedIndex >= 0)
                {
                    strlst[connectedIndex] += "\n\r(Connected)";
                }
            }
            // Replaces the designer placeholder entries or the null left by SetupBeforeShow.
            this.uiListViewNetworks.StringData = strlst.ToArray();

            //close the popup running
            mAbstractActionController.SigmaMessageBox.CloseAsync();
        }

        /// <summary>
        /// Show dialog while searching for networks.
        /// </summary>
        public void IViewCommonProcessAfterShow_ProcessAfterShow()
        {
            // The modal message stays up during the search; FillNetworkList closes it once the
            // list is set.
            mAbstractActionController.SigmaMessageBox.ShowModalMode(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_SearchingNtw_Text));
            if (mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsWifiDonglePresent())
            {
                FillNetworkList();
            }
            else
            {
                // Polls up to eight times with a one-second sleep after each miss, so the wait is
                // at most about eight seconds, and it stops as soon as the adapter appears.
                for (int i = 0; i < 8; i++)
                {
                    if (!mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsWifiDonglePresent())
                        Thread.Sleep(1000);
                    else
                        break;
                }
                // Checked again because the adapter may appear during the last sleep, after which
                // the loop simply ends.
                if (mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsWifiDonglePresent())
                {
                    FillNetworkList();
                }
                else
                {
                    //popup window about no wifi dongle plugged in.
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ToolsWView_NoWifiDongle_Text));
                    mIStateMachineController.SetCurrentState(UIStates.TouchLens_Tools);
                }
            }
        }

        #endregion network

        #region generated by VisualStudio

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when it is set, then lets the base control release
            // its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 272x450 view: a grid whose content row fills the space above a 60-pixel
        /// footer of three equal button columns. The placeholder list entries and text box text are
        /// replaced in SetupBeforeShow.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanel = new Renvaren.UIElements.UIPanel();
            this.uiListViewNetworks = new Renvaren.UIElements.UIListView();
            this.uiScrollBar1 = new Renvaren.UIElements.UIScrollBar();
            this.uiTextBoxWifiKey = new Renvaren.UIElements.UITextBox();
            this.uiLabelPassword = new Renvaren.UIElements.UILabel();
            this.uiBtnForgetNtw = new Renvaren.UIElements.UIButton();
            this.uiCheckBoxRmbrnetwork = new Renvaren.UIElements.UICheckBox();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanel, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanel
            // 
            this.uiPanel.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanel.BorderColor = System.Drawing.Color.Silver;
            this.uiPanel.BorderThickness = 2;
            this.uiPanel.Children.Add(this.uiListViewNetworks);
            this.uiPanel.Children.Add(this.uiTextBoxWifiKey);
            this.uiPanel.Children.Add(this.uiLabelPassword);
            this.uiPanel.Children.Add(this.uiBtnForgetNtw);
            this.uiPanel.Children.Add(this.uiCheckBoxRmbrnetwork);
            this.uiPanel.EnableScroll = false;
            this.uiPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanel.Name = "uiPanel";
            this.uiPanel.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanel.RoundedCornerRadius = 10;
            this.uiPanel.TabIndex = 1;
            // 
            // uiListViewNetworks
            // 
            this.uiListViewNetworks.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 8, 10, 0, 0, 243, 277);
            this.uiListViewNetworks.Name = "uiListViewNetworks";
            this.uiListViewNetworks.StringData = new string[] {
        "a",
        "b"};
            this.uiListViewNetworks.VerticalScroller = this.uiScrollBar1;
            // 
            // uiScrollBar1
            // 
            this.uiScrollBar1.Name = "uiScrollBar1";
            this.uiScrollBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // uiTextBoxWifiKey
            // 
            this.uiTextBoxWifiKey.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 8, 316, 0, 0, 243, 26);
            this.uiTextBoxWifiKey.Name = "uiTextBoxWifiKey";
            this.uiTextBoxWifiKey.TabIndex = 1;
            this.uiTextBoxWifiKey.Text = "U";
            // 
            // uiLabelPassword
            // 
            this.uiLabelPassword.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 8, 292, 0, 0, 108, 19);
            this.uiLabelPassword.Name = "uiLabelPassword";
            this.uiLabelPassword.TabIndex = 2;
            this.uiLabelPassword.Text = "Enter Password:";
            // 
            // uiBtnForgetNtw
            // 
            this.uiBtnForgetNtw.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 8, 297, 0, 0, 245, 38);
            this.uiBtnForgetNtw.Name = "uiBtnForgetNtw";
            this.uiBtnForgetNtw.RoundedCornerRadius = 10;
            this.uiBtnForgetNtw.TabIndex = 2;
            this.uiBtnForgetNtw.Text = "Disconnect";
            // 
            // uiCheckBoxRmbrnetwork
            // 
            this.uiCheckBoxRmbrnetwork.IsFocusable = false;
            this.uiCheckBoxRmbrnetwork.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 26, 345, 0, 0, 182, 35);
            this.uiCheckBoxRmbrnetwork.Name = "uiCheckBoxRmbrnetwork";
            this.uiCheckBoxRmbrnetwork.TabIndex = 2;
            this.uiCheckBoxRmbrnetwork.Text = "Connect Automatically";
            // 
            // ToolsWirelessNetwork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsWirelessNetwork";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }//end class

}//end namespace

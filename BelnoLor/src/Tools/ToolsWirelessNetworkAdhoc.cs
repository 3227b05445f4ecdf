/*
 * Builds a tools screen that creates an ad hoc network and then serves remote connections from it.
 * The constructor styles and wires the controls and seeds two fields, labeltext and adhoccreated.
 * The host calls SetupBeforeShow before each display: it derives the network name from the near
 * device's serial number and restores the last status and button state from those fields. The
 * confirm handler does the work in order: create the network, make sure a DHCPFacade exists, put a
 * TCP server on the cloud controller if the controller is idle, and start the controller. It then
 * records the outcome in both fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sigma.Model.Communications;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Interfaces;

namespace BelnoLor.Tools {
    /// <summary>
    /// Tools screen that creates an ad hoc network named from the near device's serial number, then
    /// runs DHCP and a TCP server on port 8000 for remote connection.
    /// </summary>
    public class ToolsWirelessNetworkAdhoc : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic {
        /// <summary>
        /// Written only by the constructor and setuiLabelAdhocNameText, and read back by
        /// SetupBeforeShow.
        /// </summary>
        private string labeltext;
        /// <summary>
        /// Set to true only on a successful create, and passed to ChangeuiButtonConfirmState on
        /// each show.
        /// </summary>
        private bool adhoccreated;

        private IContainer components;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButtonInfo;
        private UIButton uiButtonConfirm;
        private UIPanel uiPanel;
        private UILabel uiLabelAdhocName;
        private UITextBox uiTextBoxAdhocName;
        private UILabel uiStatusLabel;

        public ToolsWirelessNetworkAdhoc() {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // Must follow InitializeComponent, because it themes controls that InitializeComponent
            // creates; before that call those fields are still null.
            initThemesLocal();
            // Also needs the controls created first, since it attaches handlers to uiButtonBack
            // and uiButtonConfirm.
            initEvents();
            // Starts as the prompt; once a create attempt finishes it holds that result, so
            // SetupBeforeShow shows the last outcome again instead of the prompt.
            labeltext = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ADHOC_PROMPT);
            // Never reset after success, so the confirm button stays disabled every time the
            // screen is shown again.
            adhoccreated = false;
        }

        #region Setup UI Components

        /// <summary>
        /// Only Back and Confirm get footer images here; ChangeuiButtonConfirmState can later clear
        /// Confirm's image and then set it again.
        /// </summary>
        public void initThemesLocal() {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUITextBoxTheme(uiTextBoxAdhocName);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonInfo);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(uiPanel);
            ThemeManager.applyUILabelRegularTheme(uiLabelAdhocName);
            ThemeManager.applyUILabelRegularTheme(uiStatusLabel);

            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        /// <summary>
        /// Only Back and Confirm get Click handlers; uiButtonInfo is themed but has none attached.
        /// </summary>
        public void initEvents() {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
        }

        private void setUserPasskeyVisibility(bool isVisible) {
            //since you are setting the server up you arent care.
        }

        /// <summary>
        /// Keeps labeltext in step with the label so the text survives a re-show.
        /// </summary>
        private void setuiLabelAdhocNameText(string text) {
            uiStatusLabel.Text = text;
            labeltext = text;
        }

        #endregion

        /// <summary>
        /// The argument means "network already created": true disables the button and clears its
        /// image, false enables it with the Okay image.
        /// </summary>
        private void ChangeuiButtonConfirmState(bool enable) {
            if(!enable) {
                uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
                uiButtonConfirm.Enabled = true;
            } else {
                uiButtonConfirm.Enabled = false;
                uiButtonConfirm.Image = null;
            }
        }

        #region Control Events

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e) {
            // Only asks the state machine to go back; nothing created by the confirm handler is
            // stopped or undone.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Shows a modal wait box, and both the success and failure paths close it.
        /// </summary>
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e) {
            // Stays false if CreateAdhocNetwork throws, so the exception path and a false return
            // both reach the failure branch.
            bool wasSuccessful = false;
            // The wait box stays up through both sleeps and is closed by CloseAsync in whichever
            // branch runs.
            mAbstractActionController.SigmaMessageBox.ShowModalMode(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PLEASE_WAIT));
            try {
                // Any exception from network creation is treated as a failed attempt.
                wasSuccessful = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.CreateAdhocNetwork(uiTextBoxAdhocName.Text, false, "");

                // Blocks the calling thread, so a successful attempt waits at least 100 + 1000 =
                // 1100 ms before the status changes.
                System.Threading.Thread.Sleep(100);
            } catch(Exception) {
                wasSuccessful = false;
            }

            if(wasSuccessful) {
                // The DHCP facade is created only once and reused on later attempts.
                if(mAbstractActionController.ModelMediatorFacade.DHCPFacade == null) {
                    mAbstractActionController.ModelMediatorFacade.DHCPFacade = new DHCPFacade();

                }
                //Waiting for dhcp to finish creating adhoc.
                System.Threading.Thread.Sleep(1000);

                // The server interface is replaced only when the cloud controller is idle and not
                // already on TCP, so a running session is left alone. Start is called in either
                // case.
                ABaseComplexCloudController cloudController = mAbstractActionController.ModelMediatorFacade.ComplexCloudController;

                if(!cloudController.IsInProgress() && cloudController.GetCommInterface() != CommInterfaceType.Tcp) {
                    cloudController.Stop();

                    // The port data is attached before the server is assigned, so the Start call
                    // below uses port 8000 when this branch runs.
                    CommTcpServer commInterface = new CommTcpServer();
                    CommInterfaceData interfaceData = new CommInterfaceData();
                    // Remote clients connect to this port.
                    interfaceData.Port = 8000;
                    commInterface.SetCommInterfaceData(interfaceData);
                    cloudController.CommInterface = commInterface;
                }

                // Runs even when the interface was kept, for example when the controller is
                // already in progress or already on TCP.
                cloudController.Start();
                // Goes through the setter so labeltext keeps the success text for later shows.
                setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ADHOC_CREATION_SUCCESS));

                adhoccreated = true;
                // Passing true disables the button, which blocks a second create.
                ChangeuiButtonConfirmState(adhoccreated);

                // DialogResult.None is cast to int because CloseAsync takes an int result code.
                mAbstractActionController.SigmaMessageBox.CloseAsync((int) DialogResult.None);

            } else {
                // adhoccreated stays false here, so the next SetupBeforeShow leaves Confirm
                // enabled for another try.
                setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ADHOC_CREATION_FAILED));
                mAbstractActionController.SigmaMessageBox.CloseAsync((int) DialogResult.None);
            }

        }
        #endregion

        /// <summary>
        /// Builds the network name from the serial number. The serial must have at least 10
        /// characters, or Substring throws. Example: "AB1234CDEF" gives "AB" + "CDEF", so the name
        /// is "Certifier-ABCDEF".
        /// </summary>
        public void SetupBeforeShow() {

            // Fetched on every show, so the name follows whichever near device is reported at that
            // moment.
            DualDeviceInfoManaged deviceInfo = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            // SafeTrimmer and ToUpper apply only to the six joined serial characters, not to the
            // prefix. For example, "ab1234cdef" gives "abcdef", which becomes "ABCDEF", so the
            // name is "Certifier-ABCDEF".
            string adhocName = "Certifier-" + StringHelper.SafeTrimmer((deviceInfo.NearDeviceInfo.SerialNumber.Substring(0, 2) + deviceInfo.NearDeviceInfo.SerialNumber.Substring(6, 4))).ToUpper();

            // The text box is read-only, so this derived name is exactly what the confirm handler
            // passes to CreateAdhocNetwork.
            uiTextBoxAdhocName.Text = adhocName;
            // Replaces the designer text "uiLabel1" with the prompt or the last result.
            uiStatusLabel.Text = labeltext;
            // Shows the button state that matches whether a network was already created.
            ChangeuiButtonConfirmState(adhoccreated);
            setUserPasskeyVisibility(false);

        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr) {
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 272x450 root grid. Its first row fills the remaining space with the bordered
        /// panel, and its second row is a fixed 60-pixel footer. The footer holds three equal
        /// percentage columns with Back, Info and Confirm at columns 0, 1 and 2. The placeholder
        /// texts "U" and "uiLabel1" are overwritten in SetupBeforeShow.
        /// </summary>
        private void InitializeComponent() {
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonBack = new UIButton();
            this.uiButtonInfo = new UIButton();
            this.uiButtonConfirm = new UIButton();
            this.uiPanel = new UIPanel();
            this.uiLabelAdhocName = new UILabel();
            this.uiTextBoxAdhocName = new UITextBox();
            this.uiStatusLabel = new UILabel();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanel, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonInfo, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButtonInfo
            // 
            this.uiButtonInfo.BorderColor = Color.DarkSlateGray;
            this.uiButtonInfo.IsFocusable = false;
            this.uiButtonInfo.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonInfo.Name = "uiButtonInfo";
            this.uiButtonInfo.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonInfo.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanel
            // 
            this.uiPanel.AllowedScrollDirection = ScrollDirection.None;
            this.uiPanel.BorderColor = Color.Silver;
            this.uiPanel.BorderThickness = 2;
            this.uiPanel.Children.Add(this.uiLabelAdhocName);
            this.uiPanel.Children.Add(this.uiTextBoxAdhocName);
            this.uiPanel.Children.Add(this.uiStatusLabel);
            this.uiPanel.EnableScroll = false;
            this.uiPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanel.Name = "uiPanel";
            this.uiPanel.Padding = new Thickness(2);
            this.uiPanel.RoundedCornerRadius = 10;
            this.uiPanel.TabIndex = 1;
            // 
            // uiLabelAdhocName
            // 
            this.uiLabelAdhocName.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 9, 0, 0, 151, 15);
            this.uiLabelAdhocName.Name = "uiLabelAdhocName";
            this.uiLabelAdhocName.TabIndex = 2;
            this.uiLabelAdhocName.Text = "Enter Adhoc Network Name:";
            // 
            // uiTextBoxAdhocName
            // 
            this.uiTextBoxAdhocName.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 31, 0, 0, 243, 26);
            this.uiTextBoxAdhocName.Name = "uiTextBoxAdhocName";
            this.uiTextBoxAdhocName.ReadOnly = true;
            this.uiTextBoxAdhocName.TabIndex = 1;
            this.uiTextBoxAdhocName.Text = "U";
            // 
            // uiStatusLabel
            // 
            this.uiStatusLabel.AutoSize = false;
            this.uiStatusLabel.Layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, 39, 102, 0, 154, 196, 126);
            this.uiStatusLabel.Name = "uiStatusLabel";
            this.uiStatusLabel.TabIndex = 3;
            this.uiStatusLabel.Text = "uiLabel1";
            // 
            // ToolsWirelessNetworkAdhoc
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsWirelessNetworkAdhoc";
            this.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }


    }
}

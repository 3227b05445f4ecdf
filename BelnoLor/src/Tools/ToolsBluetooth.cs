/*
 * Drives a Bluetooth settings view. Before the view is shown, it fills a read-only text box with a
 * device name built from the near device's serial number and shows whether Bluetooth mode is on.
 * The confirm button then switches Bluetooth on or off. The status text is mirrored in the
 * labeltext field, and the confirm image tracks the mode: Cancel while it is on, Okay while it is
 * off. Network setup, the cloud controller and localized strings are all reached through the model
 * mediator facade.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BelnoLor;
using BelnoLor.Common;
using Sigma.Model.Interfaces;
using Sigma.Model.Communications;
using Sigma.Model.Utilities;
using Sigma.Model.Data;


using System.Drawing;

// Resco
using Renvaren.UIElements;
using Sigma.Model.Mediator;
using Sigma.Model.Localization;


namespace BelnoLor.Tools
{
    public partial class ToolsBluetooth : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {

        private string labeltext;
        /// <summary>
        /// Static, so the last toggled mode is shared by every instance of this view; only the
        /// confirm handler writes it.
        /// </summary>
        private static bool state;

        public ToolsBluetooth() : base()
        {
            // The designer-created controls must exist before the theming and event wiring below
            // touch them, so this call runs first.
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // Starts with the generic localized status string; SetupBeforeShow replaces it with
            // the on or off text.
            labeltext = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_BLUETOOTH_STATUS);
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxAdhocName);            
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonInfo);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(this.uiPanel);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAdhocName);
            ThemeManager.applyUILabelRegularTheme(this.uiStatusLabel);            
            // The confirm image set here is replaced by ChangeuiButtonConfirmState once
            // SetupBeforeShow reads the current mode.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }


        public void initEvents()
        {
            #region UIButton
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonBack_Click);
            this.uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonConfirm_Click);
            #endregion
        }


        private void setUserPasskeyVisibility(bool isVisible)
        {
        
        }
            
        
        private void setuiLabelAdhocNameText(string text)
        {
            // Writes the status label, not the device name label, and keeps the text in labeltext
            // so it can be reapplied when the view is set up again.
            this.uiStatusLabel.Text = text;
            labeltext = text;
        }


        private void ChangeuiButtonConfirmState(bool enable)
        {
            // A false value (Bluetooth off) shows Okay and a true value shows Cancel, so the image
            // names the opposite of the current mode.
            if (enable == false)
            {
                this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            }
            else
            {
                this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
            }
        }


        #region Event Handlers

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // The modal processing box opens first, and every branch below, the catch included,
            // closes it with CloseAsync(0).
            mAbstractActionController.SigmaMessageBox.ShowModalMode(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MSG_BOX_PROCESSING));

            try
            {
                ABaseComplexCloudController complCloud = mAbstractActionController.ModelMediatorFacade.ComplexCloudController;
                if (mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsBluetoothDonglePresent())
                {
                    // If the cloud controller is not on the RFCOMM interface, it is stopped, given
                    // a new BluetoothRfCommSpp and restarted. Bluetooth is then reported as on
                    // without reading or writing the stored mode.
                    if (complCloud.GetCommInterface() != CommInterfaceType.RFCOMMBTH)
                    {
                        complCloud.Stop();
                        complCloud.CommInterface = new BluetoothRfCommSpp();
                        complCloud.Start();
                        mAbstractActionController.ViewOps.SetBluetoothVisibility(true);
                        setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_BLUETOOTH_STATUS_ON));
                        ChangeuiButtonConfirmState(true);
                        mAbstractActionController.SigmaMessageBox.CloseAsync(0);
                    }
                    else
                    {
                        // When the interface is already RFCOMM, the stored mode is inverted. For
                        // example, GetBTHMode returning false gives state true, which is written
                        // back, made visible and shown as ON with the Cancel image.
                        state = !mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.GetBTHMode();
                        mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.SetBTHMode(state);
                        mAbstractActionController.ViewOps.SetBluetoothVisibility(state);
                        if (state)
                        {
                            setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_BLUETOOTH_STATUS_ON));
                        }
                        else
                        {
                            setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_BLUETOOTH_STATUS_OFF));
                        }
                        ChangeuiButtonConfirmState(state);
                        mAbstractActionController.SigmaMessageBox.CloseAsync(0);
                    }
                }
                else
                {
                    // With no dongle, only the not-found message is shown and nothing is switched.
                    setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ERROR_DEVICE_NOT_FOUND));
                    mAbstractActionController.SigmaMessageBox.CloseAsync(0);
                }
            }
            catch (Exception)
            {
                // An exception from any step above ends with the same not-found message as a
                // missing dongle.
                setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ERROR_DEVICE_NOT_FOUND));
                mAbstractActionController.SigmaMessageBox.CloseAsync(0);
            }
        }

        #endregion

        public void SetupBeforeShow()
        {
            DualDeviceInfoManaged deviceInfo = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            // Uses characters 0-1 and 6-9 of the serial number, so the serial must have at least
            // 10 characters or Substring throws. For example, "xy01234567" gives "xy" + "4567",
            // shown as "Certifier-XY4567" after ToUpper.
            string deviceName = "Certifier-" + StringHelper.SafeTrimmer(deviceInfo.NearDeviceInfo.SerialNumber.Substring(0, 2) + deviceInfo.NearDeviceInfo.SerialNumber.Substring(6, 4)).ToUpper(); 
            this.uiTextBoxAdhocName.Text = deviceName;
            this.uiStatusLabel.Text = labeltext;

            // Each time the view is shown, the button image and status text are set from the
            // stored mode, which replaces the labeltext value applied just above.
            bool btStatus = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.GetBTHMode();
            ChangeuiButtonConfirmState(btStatus);
            if (btStatus)
            {
                setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_BLUETOOTH_STATUS_ON));
            }
            else
            {
                setuiLabelAdhocNameText(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_BLUETOOTH_STATUS_OFF));
            }
            setUserPasskeyVisibility(false);
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {

        }
    }
}

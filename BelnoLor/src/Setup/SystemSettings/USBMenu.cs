/*
 * Runs the USB setup menu screen. SetupBeforeShow reads the USB storage info and, on the UI
 * thread, enables, disables or relabels the option items; an InterLocker makes overlapping calls
 * skip. Selecting an item maps it to a UIStates value and switches the state machine. The
 * firmware-upgrade item instead runs a downgrade check with dialogs, guarded by
 * LicensingOps.Isprocessing. Back returns to the previous UI state, and ChangeFontAndDisplayText
 * reloads every option text from a language manager.
 */
namespace BelnoLor.Setup.SystemSettings
{
    using System;
    using System.Windows.Forms;
    using Sigma.Controller;
    using Sigma.Model;
    using Sigma.Model.Data;
    using Sigma.Model.Interfaces;
    using Renvaren.UIElements;
    using Sigma.Model.Localization;
    using Sigma.Model.Utilities;
    using BelnoLor.Base;
    using Renvaren.UIElements.Controls;
    using BelnoLor.Common;

    public partial class USBMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Held while prepareUsbUiView runs, so a SetupBeforeShow call that overlaps it returns
        /// without refreshing anything.
        /// </summary>
        InterLocker minterlockUsbInProgress = new InterLocker(); 

        public USBMenu()
        {
            // Controls must exist before themes are applied and events are attached, so this call
            // comes first.
            this.InitializeComponent();
            this.initThemesLocal();
            this.initEvents();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton3);
            ThemeManager.applyUIPanelTheme(this.uiPanelUSB);

            // Beyond the footer theme, the Back button gets its icon from the footer image list.
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
        }

        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);

            this.uiOptionViewUSB.SelectionChanged += new EventHandler(this.uiOptionViewUSB_SelectionChanged);
        }

        void uiOptionViewUSB_SelectionChanged(object sender, EventArgs e)
        {
            OptionLabel selectedItem = this.uiOptionViewUSB.SelectedItem;

            // A null selection, such as the one left by clearing SelectedItem, does nothing.
            if (selectedItem != null)
            {
                // Stays Undefined unless one of the checks below matches.
                UIStates st = UIStates.Undefined;

                if (selectedItem.Equals(this.optionBasePageLabelList))
                {
                    st = UIStates.Setup_Lbt_Copy;
                }

                if (selectedItem.Equals(this.optionBasePageCustomLimit))
                {
                    st = UIStates.Setup_CustomLimitFilesCopy;
                }

                if (selectedItem.Equals(this.optionBasePageTestResults))
                {
                    st = UIStates.Usb_TestResultsCopy;
                }

                if (selectedItem.Equals(this.optionBasePageUpgradeFirmware))
                {
                    // When a check is already in progress, the code falls through with st still
                    // Undefined, so the selection is only cleared. Otherwise the flag is set for
                    // the duration of this check.
                    if (!mAbstractActionController.ModelMediatorFacade.LicensingOps.Isprocessing)
                    {
                        mAbstractActionController.ModelMediatorFacade.LicensingOps.Isprocessing = true;
                        // A value of 1 leads to a yes/no downgrade confirmation, 0 to the
                        // RecentFirmware message, and 2 to the FirmwareProblem message; any other
                        // value shows nothing.
                        int downgradecheckval = mAbstractActionController.ModelMediatorFacade.LicensingOps.Getdowngradecheckflag();
                        if (downgradecheckval == 1)
                        {
                            DialogResult downgradeprocedureresult = mAbstractActionController.SigmaMessageBox.ShowMessageBox(String.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DowngradeConfirmation), MessageBoxIcon.Question, MessageBoxButtons.YesNo);
                            if (ViewUtilityCrossCut.IsDialogResultOkOrYes(downgradeprocedureresult))
                            {
                                // The DowngradeTime message is shown in modal mode before
                                // StartUpgrade is called.
                                mAbstractActionController.SigmaMessageBox.ShowModalMode(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DowngradeTime));
                                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.StartUpgrade(); //set flag in usb storage to start late phase of upgrade process
                            }
                        }
                        else if (downgradecheckval == 0)
                        {
                            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.RecentFirmware));
                        }
                        else if (downgradecheckval == 2)
                        {
                            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FirmwareProblem));
                        }
                        // The processing flag is reset before the early return, so the next
                        // selection can run the check again.
                        mAbstractActionController.ModelMediatorFacade.LicensingOps.Isprocessing = false;
                        // Returning here skips both the state change and the clearing of
                        // SelectedItem below.
                        return;
                    }
                }

                if (selectedItem.Equals(this.optionBasePageLicensing))
                {
                    st = UIStates.Setup_LicenseCopy;
                }

                // An Undefined state leaves the state machine untouched, but the selection is
                // still cleared below.
                if (st != UIStates.Undefined)
                {
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, this.uiOptionViewUSB);
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(st);
                }

                // Clearing the selection lets the same item trigger SelectionChanged when it is
                // chosen again.
                this.uiOptionViewUSB.SelectedItem = null;
            }
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The option-view theme is reapplied before the texts are set.
            ThemeManager.applyUIOptionViewTheme(this.uiOptionViewUSB);

            this.optionSectionFirmware.Text = langMgr.GetString(LanguageKey.Firmware);
            this.optionBasePageUpgradeFirmware.Text = langMgr.GetString(LanguageKey.UpgradeFirmware);

            this.optionSectionExport.Text = langMgr.GetString(LanguageKey.Export);
            this.optionBasePageTestResults.Text = langMgr.GetString(LanguageKey.TestResults);

            this.optionSectionImport.Text = langMgr.GetString(LanguageKey.Import);
            this.optionBasePageCustomLimit.Text = langMgr.GetString(LanguageKey.CustomLimit);
            this.optionBasePageLabelList.Text = langMgr.GetString(LanguageKey.LabelList);

            this.optionSectionLicensing.Text = langMgr.GetString(LanguageKey.Licensing);
            this.optionBasePageLicensing.Text = langMgr.GetString(LanguageKey.LicensingActivateLicenseOption);
        }

        void prepareUsbUiView()
        {
            // Both values are read on the calling thread; only the control changes below are
            // marshalled to the UI thread.
            UsbStorageDataInfo usbstoreinfodata = mAbstractActionController.ModelMediatorFacade.UsbStorage.GetUsbDataStorageInfo(true);
            bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            DelegateVoidReturnVoidParam delegateusbconcernedbehavior = () => {

                if (usbstoreinfodata.firmwarefileFound)
                {
                    this.optionBasePageUpgradeFirmware.Label = usbstoreinfodata.VersionTrimmedString;
                    this.optionBasePageUpgradeFirmware.Enabled = true; //!<Important! even if values are equal, this will activate upgrade.
                }
                else
                {
                    // This literal is not taken from the language manager, unlike the other option
                    // texts.
                    this.optionBasePageUpgradeFirmware.Label = "None";
                    this.optionBasePageUpgradeFirmware.Enabled = false;
                }

                this.optionBasePageLicensing.Enabled = usbstoreinfodata.LicenseFilesFound;

                // The local branch leaves optionBasePageTestResults.Enabled at its current value;
                // only the non-local branch disables it.
                if (isLocal) 
                {
                    this.optionBasePageLabelList.Enabled = usbstoreinfodata.lbtFilesFound;
                    this.optionBasePageCustomLimit.Enabled = usbstoreinfodata.customLimitsFilesFound;
                }
                else
                {
                    this.optionBasePageTestResults.Enabled = false;
                    this.optionBasePageLabelList.Enabled = false;
                    this.optionBasePageCustomLimit.Enabled = false;
                }

                // On Evtara units, the licensing item and its section are removed and disposed;
                // the non-zero Count check skips this once the section holds no items.
                if (mAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsEvtara() && this.optionSectionLicensing.Items.Count!=0)
                {
                    this.optionSectionLicensing.Items.Remove(this.optionBasePageLicensing);
                    this.optionBasePageLicensing.Dispose();

                    this.optionSectionLicensing.Text = "";
                    this.optionSectionLicensing.Dispose();
                }
            };

            // All control changes run through the controller's invoke, so SetupBeforeShow can be
            // called from a non-UI thread.
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, delegateusbconcernedbehavior);
        }

        #region IViewCommonSetupBeforeShow 成员

        public void SetupBeforeShow()
        {
            // If the lock is already taken, the refresh is skipped rather than waited for.
            if (this.minterlockUsbInProgress.CheckLockAndSetIfFree())
            {
                this.prepareUsbUiView();
                this.minterlockUsbInProgress.ReleaseLock();
            }
        }
        #endregion
    }
}

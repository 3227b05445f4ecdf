/*
 * Runs the system settings screen, a two-tab view of option rows, footer buttons and three on/off
 * switches. Construction builds the controls, themes them, removes rows that do not apply to the
 * unit's local or remote status and boot type, and then wires the handlers. SetupBeforeShow loads
 * the stored SystemSettingsData into row labels and switches. On local units, ProcessBeforeHide
 * writes the length unit and plot direction back and pushes them to the remote. Choosing a row
 * maps it to a UIStates value for the state machine controller, and ChangeFontAndDisplayText
 * re-applies theme and localized text.
 */
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class SystemSettingMenu : Common.CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IViewAutoRefreshValueDisplay, IChangeThemeDynamic
    {
        /// <summary>
        /// Designer container. Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Themes are applied before events are wired, and initThemesLocal may remove rows that the
        /// constructor built.
        /// </summary>
        public SystemSettingMenu()
        {
            // Must run first, because initThemesLocal reads, moves and removes the controls
            // created here.
            InitializeComponent();
            initThemesLocal();
            // Handlers are attached only after the rows have been pruned and the switches moved.
            initEvents();
        }
        public void initThemesLocal()
        {
            // Themes the hosting panel, the three footer buttons and the battery row. The
            // remaining rows are themed in ChangeFontAndDisplayText.
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            
            ThemeManager.applyUIButtonThemeFooterButton(uiButton1);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            
            ThemeManager.applyOptionBasePageTheme(optionBasePageBattery);
            // The back button's picture comes from the skin's footer image list, not from the
            // designer.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            // Each switch gets one image per state. The pairs match the meaning the properties
            // below give to Checked.
            uiSwitchLengthUnit.CheckedBoxImage = (Bitmap)ThemeManager.GetImageFromSwitchImgList(Skins.SwitchImgIDX.Feet);
            uiSwitchLengthUnit.UncheckedBoxImage = (Bitmap)ThemeManager.GetImageFromSwitchImgList(Skins.SwitchImgIDX.Meter);
            uiSwitchButtonPlotDir.CheckedBoxImage = (Bitmap)ThemeManager.GetImageFromSwitchImgList(Skins.SwitchImgIDX.DownPlot);
            uiSwitchButtonPlotDir.UncheckedBoxImage = (Bitmap)ThemeManager.GetImageFromSwitchImgList(Skins.SwitchImgIDX.UpPlot);
            uiSwitchButtonDeviceType.CheckedBoxImage = (Bitmap)ThemeManager.GetImageFromSwitchImgList(Skins.SwitchImgIDX.DeviceLocal);
            uiSwitchButtonDeviceType.UncheckedBoxImage = (Bitmap)ThemeManager.GetImageFromSwitchImgList(Skins.SwitchImgIDX.DeviceRemote);
            // Both values are read once here, at construction. Rows removed below are never put
            // back, so the layout follows the unit type at that moment.
            bool isLocalUnit = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            // Only the Fiber and MPO boot types are compared below. Any other value leaves the
            // plot direction row in place on a local unit.
            UnitInfoOnBootUp bootUp = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;

            // On remote units the date and time page and the storage page are removed and disposed
            // for the life of this view. Any later code that touches them must be guarded by
            // IsLocal(), as ChangeFontAndDisplayText is.
            if (!isLocalUnit)
            {
                // Each row is taken out of its section before it is disposed, so the option view
                // no longer lists or draws it.
                optionSectionClockLanguages.Items.Remove(this.optionBasePageDateTime);
                this.optionBasePageDateTime.Dispose();
                optionSectionOthers.Items.Remove(this.optionBasePageStorage);
                this.optionBasePageStorage.Dispose();
            }
            // The plot direction row is dropped on remote units and on units that boot as
            // FOUNDATION or CLIENT. Its switch is hidden rather than removed, so code that reads
            // or writes uiSwitchButtonPlotDir still works.
            if (bootUp == UnitInfoOnBootUp.Fiber ||
                bootUp == UnitInfoOnBootUp.MPO ||
                !isLocalUnit)
            {
                // Runs when the boot type is Fiber or MPO, or when the unit is remote. Only a
                // local unit with another boot type keeps this row.
                optionSectionDeviceSettings.Items.Remove(this.optionLabelPlotDirection);
                this.optionLabelPlotDirection.Dispose();
                // The designer places the three switches at y 33, 72 and 111, one 39-pixel step
                // apart. After this block the device type switch sits at y 72, next to the device
                // type row that has moved up.
                uiSwitchButtonPlotDir.Visible = false;
                // Moves the device type switch up into the slot the plot direction switch held, so
                // that it stays level with the device type row once the plot direction row is
                // removed.
                uiSwitchButtonDeviceType.Location = uiSwitchButtonPlotDir.Location;
            }
        }
        /// <summary>
        /// The three switches share one MouseUp behaviour. The two option lists and the tab panel
        /// each get their own handler.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiOptionViewSystemSetting1.SelectionChanged += new EventHandler(uiOptionViewSystemSetting1_SelectionChanged);
            uiOptionViewSystemSetting2.SelectionChanged += new EventHandler(uiOptionViewSystemSetting2_SelectionChanged);
            uiTabPanelSystemSetting.SelectedIndexChanged += new EventHandler(uiTabPanelSystemSetting_SelectedIndexChanged);
            uiSwitchLengthUnit.MouseUp += new UIMouseEventHandler(uiSwitchLengthUnit_MouseUp);
            uiSwitchButtonPlotDir.MouseUp += new UIMouseEventHandler(uiSwitchButtonPlotDir_MouseUp);
            uiSwitchButtonDeviceType.MouseUp += new UIMouseEventHandler(uiSwitchButtonDeviceType_MouseUp);
        }

        /// <summary>
        /// Deletes both stored settings files, and DeleteUnconditional is used for each one.
        /// </summary>
        private void deleteSettingsFile()
        {
            FileHelper.DeleteUnconditional("\\ResidentFlash2\\Sigma\\testSettingCu.bin");
            FileHelper.DeleteUnconditional("\\ResidentFlash2\\Sigma\\sysSettingGlobal.bin");
        }


        private void uiSwitchButtonPlotDir_MouseUp(object sender, UIMouseEventArgs e)
        {
            // Moves focus back to the first option list after a switch is tapped.
            setDefaultFocus();
        }
        /// <summary>
        /// Shared by all three switch MouseUp handlers, so a tap on a switch never leaves focus on
        /// the switch.
        /// </summary>
        private void setDefaultFocus()
        {
            uiOptionViewSystemSetting1.Focus();
        }


        private void uiSwitchLengthUnit_MouseUp(object sender, UIMouseEventArgs e)
        {
            setDefaultFocus();
        }
        private void uiSwitchButtonDeviceType_MouseUp(object sender, UIMouseEventArgs e)
        {
            setDefaultFocus();
        }
        /// <summary>
        /// Tab index 0 selects Setup_System_Settings_Menu1. Any other index selects
        /// Setup_System_Settings_Menu2.
        /// </summary>
        private void uiTabPanelSystemSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab 0 maps to UI_SETUP_SYSTEMSETTINGS and every other index maps to
            // UI_SETUP_SYSTEMSETTINGS2. This keeps the state machine's level in step with the tab
            // on show.
            if (this.uiTabPanelSystemSetting.SelectedIndex == 0)
            {
                mIStateMachineController.UpdateCurrentLevel(UIStates.Setup_System_Settings_Menu1);
            }
            else
            {
                mIStateMachineController.UpdateCurrentLevel(UIStates.Setup_System_Settings_Menu2);
            }
        }

        /// <summary>
        /// Checked means feet and unchecked means meters, which matches the switch images set in
        /// initThemesLocal.
        /// </summary>
        private LengthUnit mMetricUnit
        {
            get
            {
                // The switch is the only store for this value. There is no backing field, so
                // ProcessBeforeHide saves whatever state the user left the switch in.
                if (uiSwitchLengthUnit.Checked == true)
                {
                    return LengthUnit.LENGTH_UNIT_FEET;
                }
                else
                {
                    return LengthUnit.LENGTH_UNIT_METER;
                }
            }
            set
            {
                // Any value other than LENGTH_UNIT_FEET, not only meters, leaves the switch
                // unchecked.
                uiSwitchLengthUnit.Checked = (value == LengthUnit.LENGTH_UNIT_FEET) ? true : false;
            }
        }


        /// <summary>
        /// Checked means a local device and unchecked means a remote one.
        /// </summary>
        private SYNELOR_DeviceType uiDeviceType
        {
            get
            {
                if (uiSwitchButtonDeviceType.Checked == true)
                {
                    return SYNELOR_DeviceType.DEVICE_LOCAL;
                }
                else
                {
                    return SYNELOR_DeviceType.DEVICE_REMOTE;
                }
            }
            set
            {
                // Any value other than DEVICE_LOCAL leaves the switch unchecked.
                uiSwitchButtonDeviceType.Checked = (value == SYNELOR_DeviceType.DEVICE_LOCAL) ? true : false;
            }
        }
        /// <summary>
        /// Checked means plot down and unchecked means plot up.
        /// </summary>
        private PlotDirection mPlotDirection
        {
            get
            {
                // The switch is still read when its row has been removed. On a local Fiber or MPO
                // unit, SetupBeforeShow loads the stored direction into the hidden switch, so
                // ProcessBeforeHide writes the same direction back unchanged.
                if ((this.uiSwitchButtonPlotDir.Checked) == false)
                    return PlotDirection.PLOT_DIRECTION_UP;
                else
                    return PlotDirection.PLOT_DIRECTION_DOWN;
            }
            set
            {
                this.uiSwitchButtonPlotDir.Checked = (value == PlotDirection.PLOT_DIRECTION_DOWN) ? true : false;
            }
        }
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Leaves without saving directly. The save happens in ProcessBeforeHide when the view
            // is hidden.
            mIStateMachineController.BackPrevUIState();
        }

        private void uiOptionViewSystemSetting1_SelectionChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, and then the handler does nothing.
            OptionLabel tmpOptionLabel = uiOptionViewSystemSetting1.SelectedItem;
            UIStates stNew = UIStates.Undefined;

            if (tmpOptionLabel != null)
            {
                // Sleep interval and auto power off both open the same timing page.
                if (tmpOptionLabel.Equals(this.optionBasePageSleepInterval) ||
                    tmpOptionLabel.Equals(this.optionBasePageAutoPowerOff))
                {
                    stNew = UIStates.Setup_Timing_Menu;
                }
                else if (tmpOptionLabel.Equals(this.optionBasePageAudio))
                {
                    stNew = UIStates.Setup_Audio_Menu;
                }

                if (stNew != UIStates.Undefined)
                {
                    // Passing true tells the list that a page is being opened. The state change
                    // follows straight after.
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, uiOptionViewSystemSetting1);
                    mIStateMachineController.SetCurrentState(stNew);
                }
                else
                {
                    // A row with no page of its own, such as length unit, is handed back to the
                    // list so that it does not stay selected.
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, uiOptionViewSystemSetting1);
                }
            }
        }
        private void uiOptionViewSystemSetting2_SelectionChanged(object sender, EventArgs e)
        {
            // Compares the selected item against each row field in turn. Rows removed on remote
            // units can never be selected, so their branches are not reached there.
            OptionLabel tmpOptionLabel = uiOptionViewSystemSetting2.SelectedItem;
            UIStates stNew = UIStates.Undefined;

            if (tmpOptionLabel != null)
            {
                if (tmpOptionLabel.Equals(this.optionBasePageDateTime))
                {
                    stNew = UIStates.Setup_Date_Time_Menu;
                }
                else if (tmpOptionLabel.Equals(this.optionBasePageDeviceInfo))
                {
                    stNew = UIStates.Setup_Device_Info_Menu;
                }
                else if (tmpOptionLabel.Equals(this.optionBasePageRestoreFactorySettings))
                {
                    stNew = UIStates.Setup_Restore_Factory_Menu;
                }
                else if (tmpOptionLabel.Equals(this.optionBasePageTouchScreenCalibration))
                {
                    // Touch screen calibration opens no page and leaves stNew at NONE. Calibration
                    // starts only if the user answers Yes or OK to the warning.
                    DialogResult res = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.STR_TOUCH_SCREEN_CALIBRATION_WARNING), MessageBoxIcon.None, MessageBoxButtons.YesNo);
                    // The dialog's result alone decides the step. Any answer other than OK or Yes
                    // skips calibration, and no page is opened either way.
                    if (ViewUtilityCrossCut.IsDialogResultOkOrYes(res) == true)
                    {
                        // Calibration is started through the facade while this view stays current,
                        // because stNew is still Undefined.
                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TouchScreenCalibration();
                    }
                }
                else if (tmpOptionLabel.Equals(this.optionBasePageStorage))
                {
                    stNew = UIStates.Setup_Storage_Menu;
                }
                else if (tmpOptionLabel.Equals(this.optionBasePageLanguages))
                {
                    stNew = UIStates.Setup_Languages_Menu;
                }
                else if (tmpOptionLabel.Equals(this.optionBasePageBattery))
                {
                    stNew = UIStates.Setup_Battery_Menu;
                }
                // Unlike the first tab, a selection that leads to no page does not reset the list
                // here.
                if (stNew != UIStates.Undefined)
                {
                    ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, uiOptionViewSystemSetting2);
                    mIStateMachineController.SetCurrentState(stNew);
                }
            }
        }
        /// <summary>
        /// Refresh redraws the panel straight away after the tab is changed from code.
        /// </summary>
        public void SetTabSelectedIndex(int idx)
        {
            // Lets callers open a chosen tab from code. Index 0 is the first tab and 1 the second,
            // in the order added in InitializeComponent.
            uiTabPanelSystemSetting.SelectedIndex = idx;
            uiTabPanelSystemSetting.Refresh();
        }
        public void SetupBeforeShow()
        {
            // The same lock guards against AutoRefreshDisplay calling this while it is already
            // running. Reading the settings and filling the labels then happen as one step.
            lock (lockobj)
            {
                // One fetch supplies every value shown, so all labels and switches come from the
                // same record.
                SystemSettingsData ssd = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
                int Sleep = ssd.SleepInterval;
                int PowerOff = ssd.AutoPowerOffInterval;

                String tmpSleep = null;
                String tmpPowerOff = null;

                // One localized string serves both labels, each with its own sentinel value.
                String none = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.STR_NONE);

                // A stored sleep interval of 100 and an auto power off interval of 0 show the
                // localized "none" text. Any other value shows as a plain integer, so 15 gives
                // "15".
                tmpSleep = (Sleep == 100) ? none : string.Format("{0:d}", Sleep);
                // The two sentinels differ. A sleep interval of 0 shows "0", and only 100 shows
                // the none text. An auto power off interval of 100 shows "100".
                tmpPowerOff = (PowerOff == 0) ? none : string.Format("{0:d}", PowerOff);

                this.optionBasePageAutoPowerOff.Label = tmpPowerOff;
                this.optionBasePageSleepInterval.Label = tmpSleep;
                // The language row's right-hand label shows the current language's name, not an
                // interval.
                this.optionBasePageLanguages.Label = LanguageDictionary.GetCurrentStringLanguageFromLanguageIdEnum(ssd.currentLanguage);

                bool isLocalUnit = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
                // The length unit switch is loaded on every unit, including remote units, where it
                // cannot be changed.
                this.mMetricUnit = ssd.LengthMetricUnit;
                // The device type switch only reflects IsLocal(). ProcessBeforeHide never reads it
                // back, so toggling it changes nothing that is saved.
                this.uiDeviceType = (isLocalUnit == true) ? SYNELOR_DeviceType.DEVICE_LOCAL : SYNELOR_DeviceType.DEVICE_REMOTE;
                // On remote units the length unit row is greyed out and the switch stops toggling.
                // It still shows the stored unit.
                if (isLocalUnit == false)
                {
                    optionLabelLengthUnit.Enabled = false;
                    // Nothing in this class sets these back to true, so they stay disabled for the
                    // life of this view.
                    uiSwitchLengthUnit.AutoCheck = false;
                }
                // Plot direction is loaded only on local units. On remote units the hidden switch
                // keeps whatever state it already had.
                if (isLocalUnit == true)
                {
                    // Stays outside the lock-free paths: this assignment only runs together with
                    // the label updates above, as part of the locked block.
                    this.mPlotDirection = ssd.plotDirection;
                }
            }
        }

        public void ProcessBeforeHide()
        {
            // Settings are saved only on local units. The length unit and plot direction are
            // written onto a fresh fetch, so other fields in the record keep their stored values.
            // The record is saved to memory and file before it is pushed to the remote.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                // A fresh fetch, not the record read in SetupBeforeShow, so changes made elsewhere
                // while this view was shown are kept.
                SystemSettingsData ssd = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();

                ssd.LengthMetricUnit = this.mMetricUnit;
                ssd.plotDirection = this.mPlotDirection;

                // Saves the edited record locally. The push to the remote comes only after this
                // call.
                mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.PushDataToMemoryAndFile(ssd);
                // This runs after the local save, so the remote receives the values that were just
                // stored.
                mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            }
        }

        /// <summary>
        /// Each refresh reruns the full SetupBeforeShow, so the length unit and plot direction
        /// switches are reloaded from the stored settings. Saving happens only in
        /// ProcessBeforeHide.
        /// </summary>
        public void AutoRefreshDisplay()
        {
            // Reloads the settings only while this view is visible.
            ViewUtility.AutoRefreshDisplayIfVisible(this.SetupBeforeShow, this);
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // IsLocal() guards the rows that are removed on remote units, so their text is set
            // only when they are still in use.
            bool isLocalUnit = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            // Themes the tab panel, both pages and both lists first, then sets each section and
            // row text from langMgr.
            ThemeManager.applyUITabPanelTheme(uiTabPanelSystemSetting);
            ThemeManager.applyUITabPageTheme(uiTabPageSystemSetting1);
            ThemeManager.applyUITabPageTheme(uiTabPageSystemSetting2);
            ThemeManager.applyUIOptionViewTheme(uiOptionViewSystemSetting1);
            ThemeManager.applyUIOptionViewTheme(uiOptionViewSystemSetting2);
            ThemeManager.applyOptionBasePageTheme(optionBasePageAudio);
            ThemeManager.applyOptionBasePageTheme(optionBasePageAutoPowerOff);
            ThemeManager.applyOptionBasePageTheme(optionBasePageSleepInterval);
            this.optionSectionDeviceSettings.Text = langMgr.GetString(LanguageKey.STR_DEVICE_SETTINGS);
            this.optionLabelLengthUnit.Text = langMgr.GetString(LanguageKey.STR_LENGTH_UNIT);
            // Some GetString calls pass a second argument of 32 and others pass none. The calls
            // are kept as they are.
            this.optionSectionTimingSettings.Text = langMgr.GetString(LanguageKey.STR_TIMING_SETTINGS, 32);
            this.optionBasePageSleepInterval.Text = langMgr.GetString(LanguageKey.STR_SLEEP_INTERVAL, 32);
            this.optionBasePageAutoPowerOff.Text = langMgr.GetString(LanguageKey.STR_AUTO_POWER_OFF_INTERVAL);
            this.optionSectionSound.Text = langMgr.GetString(LanguageKey.STR_SOUND_SETTINGS);
            this.optionBasePageAudio.Text = langMgr.GetString(LanguageKey.STR_AUDIO);
            if (isLocalUnit == true)
            {
                this.optionLabelPlotDirection.Text = langMgr.GetString(LanguageKey.STR_PLOT_DIRECTION);
            }
            this.optionSectionClockLanguages.Text = langMgr.GetString(LanguageKey.STR_CLOCK_LANGUAGES);
            ThemeManager.applyOptionBasePageTheme(optionBasePageLanguages);
            this.optionBasePageLanguages.Text = langMgr.GetString(LanguageKey.STR_LANGUAGE);
            ThemeManager.applyOptionBasePageTheme(optionBasePageRestoreFactorySettings);
            this.optionBasePageRestoreFactorySettings.Text = langMgr.GetString(LanguageKey.STR_RESTORE_FACTORY_SETTINGS, 32);
            this.optionSectionOthers.Text = langMgr.GetString(LanguageKey.STR_OTHERS);
            this.optionBasePageRestoreFactorySettings.Text = langMgr.GetString(LanguageKey.STR_RESTORE_FACTORY_SETTINGS, 32);
            ThemeManager.applyOptionBasePageTheme(optionBasePageTouchScreenCalibration);
            this.optionBasePageTouchScreenCalibration.Text = langMgr.GetString(LanguageKey.STR_TOUCH_SCREEN_CALIBRATION, 32);
            ThemeManager.applyOptionBasePageTheme(optionBasePageBattery);
            this.optionBasePageBattery.Text = langMgr.GetString(LanguageKey.STR_BATTERY);
            ThemeManager.applyOptionBasePageTheme(optionBasePageDeviceInfo);
            this.optionBasePageDeviceInfo.Text = langMgr.GetString(LanguageKey.STR_DEVICE_INFO);
            // Storage and date and time get both their theme and their text only on local units,
            // where the rows still exist.
            if (isLocalUnit == true)
            {
                ThemeManager.applyOptionBasePageTheme(optionBasePageDateTime);
                this.optionBasePageDateTime.Text = langMgr.GetString(LanguageKey.STR_DATE_TIME);
                ThemeManager.applyOptionBasePageTheme(optionBasePageStorage);
                this.optionBasePageStorage.Text = langMgr.GetString(LanguageKey.STR_STORAGE);
            }
            this.uiTabPageSystemSetting1.Text = langMgr.GetString(LanguageKey.STR_SETTINGS_1);
            this.uiTabPageSystemSetting2.Text = langMgr.GetString(LanguageKey.STR_SETTINGS_2);
            // Set on every unit, because the device type row is never removed.
            optionLabelDeviceType.Text = langMgr.GetString(LanguageKey.STR_DEVICE_TYPE);
        }
        /// <summary>
        /// Disposes the designer container before the base view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the managed container is released here. The base view is disposed in every
            // case.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Builds a 272 by 450 view. A grid has a body row and a fixed 60-pixel footer row holding
        /// three 90-pixel buttons. The body holds a 272 by 390 tab panel, and 450 minus 60 gives
        /// 390. The first tab's list does not scroll, and its three switches are laid over its rows
        /// at x 190.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButton1 = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiTabPanelSystemSetting = new Renvaren.UIElements.UITabPanel();
            this.uiTabPageSystemSetting1 = new Renvaren.UIElements.UITabPage();
            this.uiOptionViewSystemSetting1 = new Renvaren.UIElements.UIOptionView();
            this.optionSectionDeviceSettings = new Renvaren.UIElements.OptionSection();
            this.optionLabelLengthUnit = new Renvaren.UIElements.OptionLabel();
            this.optionLabelPlotDirection = new Renvaren.UIElements.OptionLabel();
            this.optionLabelDeviceType = new Renvaren.UIElements.OptionLabel();
            this.optionSectionTimingSettings = new Renvaren.UIElements.OptionSection();
            this.optionSectionSound = new Renvaren.UIElements.OptionSection();
            this.uiTabPageSystemSetting2 = new Renvaren.UIElements.UITabPage();
            this.uiOptionViewSystemSetting2 = new Renvaren.UIElements.UIOptionView();
            this.optionSectionClockLanguages = new Renvaren.UIElements.OptionSection();
            this.optionSectionOthers = new Renvaren.UIElements.OptionSection();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.optionBasePageSleepInterval = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageAutoPowerOff = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageAudio = new Renvaren.UIElements.OptionBasePage();
            this.uiSwitchLengthUnit = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonPlotDir = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonDeviceType = new Renvaren.UIElements.UISwitchButton();
            this.optionBasePageDateTime = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageLanguages = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageStorage = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageBattery = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageRestoreFactorySettings = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageTouchScreenCalibration = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageDeviceInfo = new Renvaren.UIElements.OptionBasePage();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiTabPanelSystemSetting, 0, 0);
            this.uiGridPanel.Columns.AddRange(new Renvaren.UIElements.GridLinePosition[] {
            new Renvaren.UIElements.GridLinePosition(100D)});
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.AddRange(new Renvaren.UIElements.GridLinePosition[] {
            new Renvaren.UIElements.GridLinePosition(100D),
            new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute)});
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton1, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.AddRange(new Renvaren.UIElements.GridLinePosition[] {
            new Renvaren.UIElements.GridLinePosition(100D),
            new Renvaren.UIElements.GridLinePosition(100D),
            new Renvaren.UIElements.GridLinePosition(100D)});
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.AddRange(new Renvaren.UIElements.GridLinePosition[] {
            new Renvaren.UIElements.GridLinePosition(100D)});
            // 
            // uiButton1
            // 
            this.uiButton1.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton1.IsFocusable = false;
            this.uiButton1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiTabPanelSystemSetting
            // 
            this.uiTabPanelSystemSetting.BackColor = System.Drawing.Color.Transparent;
            this.uiTabPanelSystemSetting.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiTabPanelSystemSetting.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 390);
            this.uiTabPanelSystemSetting.Name = "uiTabPanelSystemSetting";
            this.uiTabPanelSystemSetting.TabIndex = 1;
            this.uiTabPanelSystemSetting.TabPages.AddRange(new Renvaren.UIElements.UITabPage[] {
            this.uiTabPageSystemSetting1,
            this.uiTabPageSystemSetting2});
            this.uiTabPanelSystemSetting.TabPagesAnimationDuration = 0;
            this.uiTabPanelSystemSetting.TabPagesSize = 40;
            // 
            // uiTabPageSystemSetting1
            // 
            this.uiTabPageSystemSetting1.Children.AddRange(new Renvaren.UIElements.UIElement[] {
            this.uiOptionViewSystemSetting1,
            this.uiSwitchLengthUnit,
            this.uiSwitchButtonPlotDir,
            this.uiSwitchButtonDeviceType});
            this.uiTabPageSystemSetting1.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiTabPageSystemSetting1.Name = "uiTabPageSystemSetting1";
            this.uiTabPageSystemSetting1.Text = "Settings 1";
            // 
            // uiOptionViewSystemSetting1
            // 
            this.uiOptionViewSystemSetting1.EnableScroll = false;
            this.uiOptionViewSystemSetting1.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewSystemSetting1.HeaderFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiOptionViewSystemSetting1.HeaderForeColor = System.Drawing.Color.Cyan;
            this.uiOptionViewSystemSetting1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 19, 272, 331);
            this.uiOptionViewSystemSetting1.Name = "uiOptionViewSystemSetting1";
            this.uiOptionViewSystemSetting1.PageAnimationDelay = 0;
            this.uiOptionViewSystemSetting1.RowColor = System.Drawing.Color.Transparent;
            this.uiOptionViewSystemSetting1.RowHeight = 40;
            this.uiOptionViewSystemSetting1.Sections.AddRange(new Renvaren.UIElements.OptionSection[] {
            this.optionSectionDeviceSettings,
            this.optionSectionTimingSettings,
            this.optionSectionSound});
            // 
            // optionSectionDeviceSettings
            // 
            this.optionSectionDeviceSettings.Items.AddRange(new Renvaren.UIElements.OptionLabel[] {
            this.optionLabelLengthUnit,
            this.optionLabelPlotDirection,
            this.optionLabelDeviceType});
            this.optionSectionDeviceSettings.Name = "optionSectionDeviceSettings";
            this.optionSectionDeviceSettings.Spacing = 5;
            this.optionSectionDeviceSettings.Text = "Device Settings";
            // 
            // optionLabelLengthUnit
            // 
            this.optionLabelLengthUnit.Name = "optionLabelLengthUnit";
            this.optionLabelLengthUnit.Text = "Length Unit";
            // 
            // optionLabelPlotDirection
            // 
            this.optionLabelPlotDirection.Name = "optionLabelPlotDirection";
            this.optionLabelPlotDirection.Text = "Plot Direction";
            // 
            // optionLabelDeviceType
            // 
            this.optionLabelDeviceType.Name = "optionLabelDeviceType";
            this.optionLabelDeviceType.Text = "Device Type";
            // 
            // optionSectionTimingSettings
            // 
            this.optionSectionTimingSettings.Items.AddRange(new Renvaren.UIElements.OptionLabel[] {
            this.optionBasePageSleepInterval,
            this.optionBasePageAutoPowerOff});
            this.optionSectionTimingSettings.Name = "optionSectionTimingSettings";
            this.optionSectionTimingSettings.Spacing = 5;
            this.optionSectionTimingSettings.Text = "Timing Settings";
            // 
            // optionSectionSound
            // 
            this.optionSectionSound.Items.AddRange(new Renvaren.UIElements.OptionLabel[] {
            this.optionBasePageAudio});
            this.optionSectionSound.Name = "optionSectionSound";
            this.optionSectionSound.Spacing = 5;
            this.optionSectionSound.Text = "Sound Settings";
            // 
            // uiTabPageSystemSetting2
            // 
            this.uiTabPageSystemSetting2.Children.AddRange(new Renvaren.UIElements.UIElement[] {
            this.uiOptionViewSystemSetting2});
            this.uiTabPageSystemSetting2.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiTabPageSystemSetting2.Name = "uiTabPageSystemSetting2";
            this.uiTabPageSystemSetting2.Text = "Settings 2";
            // 
            // uiOptionViewSystemSetting2
            // 
            this.uiOptionViewSystemSetting2.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewSystemSetting2.HeaderFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiOptionViewSystemSetting2.HeaderForeColor = System.Drawing.Color.Cyan;
            this.uiOptionViewSystemSetting2.LabelFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewSystemSetting2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 350);
            this.uiOptionViewSystemSetting2.Name = "uiOptionViewSystemSetting2";
            this.uiOptionViewSystemSetting2.PageAnimationDelay = 0;
            this.uiOptionViewSystemSetting2.RowColor = System.Drawing.Color.Transparent;
            this.uiOptionViewSystemSetting2.RowHeight = 40;
            this.uiOptionViewSystemSetting2.Sections.AddRange(new Renvaren.UIElements.OptionSection[] {
            this.optionSectionClockLanguages,
            this.optionSectionOthers});
            // 
            // optionSectionClockLanguages
            // 
            this.optionSectionClockLanguages.Items.AddRange(new Renvaren.UIElements.OptionLabel[] {
            this.optionBasePageDateTime,
            this.optionBasePageLanguages});
            this.optionSectionClockLanguages.Name = "optionSectionClockLanguages";
            this.optionSectionClockLanguages.Spacing = 5;
            this.optionSectionClockLanguages.Text = "Clock & Languages";
            // 
            // optionSectionOthers
            // 
            this.optionSectionOthers.Items.AddRange(new Renvaren.UIElements.OptionLabel[] {
            this.optionBasePageStorage,
            this.optionBasePageBattery,
            this.optionBasePageRestoreFactorySettings,
            this.optionBasePageTouchScreenCalibration,
            this.optionBasePageDeviceInfo});
            this.optionSectionOthers.Name = "optionSectionOthers";
            this.optionSectionOthers.Spacing = 5;
            this.optionSectionOthers.Text = "Others";
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.AddRange(new Renvaren.UIElements.UIElement[] {
            this.uiGridPanel});
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // optionBasePageSleepInterval
            // 
            this.optionBasePageSleepInterval.Label = "10 Mins";
            this.optionBasePageSleepInterval.Name = "optionBasePageSleepInterval";
            this.optionBasePageSleepInterval.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageSleepInterval.Text = "Sleep Interval";
            // 
            // optionBasePageAutoPowerOff
            // 
            this.optionBasePageAutoPowerOff.Label = "30 Mins";
            this.optionBasePageAutoPowerOff.Name = "optionBasePageAutoPowerOff";
            this.optionBasePageAutoPowerOff.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageAutoPowerOff.Text = "Auto Power Off";
            // 
            // optionBasePageAudio
            // 
            this.optionBasePageAudio.Name = "optionBasePageAudio";
            this.optionBasePageAudio.Text = "Audio";
            // 
            // uiSwitchLengthUnit
            // 
            this.uiSwitchLengthUnit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 190, 33, 0, 0, 75, 24);
            this.uiSwitchLengthUnit.Name = "uiSwitchLengthUnit";
            this.uiSwitchLengthUnit.TabIndex = 1;
            // 
            // uiSwitchButtonPlotDir
            // 
            this.uiSwitchButtonPlotDir.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 190, 72, 0, 0, 75, 24);
            this.uiSwitchButtonPlotDir.Name = "uiSwitchButtonPlotDir";
            this.uiSwitchButtonPlotDir.TabIndex = 2;
            // 
            // uiSwitchButtonDeviceType
            // 
            this.uiSwitchButtonDeviceType.IsFocusable = false;
            this.uiSwitchButtonDeviceType.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 190, 111, 0, 0, 75, 24);
            this.uiSwitchButtonDeviceType.Name = "uiSwitchButtonDeviceType";
            this.uiSwitchButtonDeviceType.TabIndex = 3;
            // 
            // optionBasePageDateTime
            // 
            this.optionBasePageDateTime.Name = "optionBasePageDateTime";
            this.optionBasePageDateTime.Text = "Date & Time";
            // 
            // optionBasePageLanguages
            // 
            this.optionBasePageLanguages.Label = "English";
            this.optionBasePageLanguages.Name = "optionBasePageLanguages";
            this.optionBasePageLanguages.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageLanguages.Text = "Languages";
            // 
            // optionBasePageStorage
            // 
            this.optionBasePageStorage.Name = "optionBasePageStorage";
            this.optionBasePageStorage.Text = "Storage";
            // 
            // optionBasePageBattery
            // 
            this.optionBasePageBattery.Name = "optionBasePageBattery";
            this.optionBasePageBattery.Text = "Battery";
            // 
            // optionBasePageRestoreFactorySettings
            // 
            this.optionBasePageRestoreFactorySettings.Name = "optionBasePageRestoreFactorySettings";
            this.optionBasePageRestoreFactorySettings.Text = "Restore Factory Settings";
            // 
            // optionBasePageTouchScreenCalibration
            // 
            this.optionBasePageTouchScreenCalibration.Name = "optionBasePageTouchScreenCalibration";
            this.optionBasePageTouchScreenCalibration.Text = "Touch Screen Calibration";
            // 
            // optionBasePageDeviceInfo
            // 
            this.optionBasePageDeviceInfo.Name = "optionBasePageDeviceInfo";
            this.optionBasePageDeviceInfo.Text = "Device Info";
            // 
            // SystemSettingMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "SystemSettingMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// The lock object used by SetupBeforeShow.
        /// </summary>
        Object lockobj = new object();



        /// <summary>
        /// All are created in InitializeComponent. Rows disposed on remote units stay non-null, so
        /// a null check cannot show that a row was removed. IsLocal() must be used instead.
        /// </summary>
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.OptionBasePage optionBasePageAutoPowerOff;
        private Renvaren.UIElements.OptionSection optionSectionDeviceSettings;
        private Renvaren.UIElements.OptionSection optionSectionTimingSettings;
        private Renvaren.UIElements.OptionBasePage optionBasePageSleepInterval;

        private Renvaren.UIElements.OptionSection optionSectionSound;
        private Renvaren.UIElements.OptionBasePage optionBasePageAudio;
        private Renvaren.UIElements.OptionSection optionSectionClockLanguages;
        private Renvaren.UIElements.OptionBasePage optionBasePageDateTime;
        private Renvaren.UIElements.OptionBasePage optionBasePageLanguages;
        private Renvaren.UIElements.OptionSection optionSectionOthers;
        private Renvaren.UIElements.OptionBasePage optionBasePageStorage;
        private Renvaren.UIElements.OptionBasePage optionBasePageBattery;
        private Renvaren.UIElements.OptionBasePage optionBasePageRestoreFactorySettings;
        private Renvaren.UIElements.OptionBasePage optionBasePageTouchScreenCalibration;
        private Renvaren.UIElements.OptionBasePage optionBasePageDeviceInfo;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButton1;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UITabPanel uiTabPanelSystemSetting;
        private Renvaren.UIElements.UITabPage uiTabPageSystemSetting1;
        private Renvaren.UIElements.UITabPage uiTabPageSystemSetting2;
        private Renvaren.UIElements.OptionLabel optionLabelLengthUnit;
        private Renvaren.UIElements.UIOptionView uiOptionViewSystemSetting1;
        private Renvaren.UIElements.UIOptionView uiOptionViewSystemSetting2;
        /// <summary>
        /// The three switches are children of the first tab page, not items of any option section.
        /// That is why hiding a row does not hide its switch.
        /// </summary>
        private UISwitchButton uiSwitchLengthUnit;
        private OptionLabel optionLabelPlotDirection;
        private UISwitchButton uiSwitchButtonPlotDir;
        private Renvaren.UIElements.OptionLabel optionLabelDeviceType;
        /// <summary>
        /// Not focusable, unlike the other two switches. The designer puts it at y 111, and
        /// initThemesLocal may move it.
        /// </summary>
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonDeviceType;
    }
}

/*
 * Runs a tabbed settings screen with one test tab and one project tab. The constructor keeps a
 * single test tab (copper, fiber or MPO, chosen from the probe type) plus the project tab, then
 * applies themes and wires handlers according to the unit type recorded at boot. A row selection
 * passes through selectionChangedCommon into a per-view callback. That callback maps the chosen
 * item to a UIStates value for the state machine, or edits the fiber length limit in place.
 * SetupBeforeShow reads the test, project, system and label settings under lock_obj and refreshes
 * row text and enabled states; the network-limits-only switch and AutoRefreshDisplay both rerun
 * it. Every edit is written with ManagedTestSetting.PushDataToMemoryAndFile and then
 * PushSettingsToRemote, and whether the unit is local decides which rows can be changed.
 */
#pragma warning disable 108, 114

namespace BelnoLor.Setup.TestSettings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using Sigma.Model.Data;
    using Sigma.Model.Interfaces;
    using Sigma.Model.Labeling;
    using Sigma.Model.Localization;
    using Sigma.Model.Utilities;
    using BelnoLor.Base;
    using BelnoLor.Common;
    using BelnoLor.Skins;

    using global::Renvaren.Controls.OutlookControls;
    using global::Renvaren.UIElements;

    using ListViewItem = global::Renvaren.UIElements.OptionLabel;

    /// <summary>
    /// Constructors testing settings menu
    /// </summary>
    public class TestSettingsMenu : CommonView, IViewCommonSetupBeforeShow, IViewAutoRefreshValueDisplay, IViewCommonProcessBeforeHide, IChangeThemeDynamic
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestSettingsMenu" /> class.
        /// </summary>
        public TestSettingsMenu()
        {
            // InitializeComponent must run first, because initThemesLocal, initEvents and the tab
            // pruning below all dereference the controls it creates.
            this.InitializeComponent();
            this.initThemesLocal();
            this.initEvents();  // perform on the parent tab control based on which tab is selected

            // InitializeComponent adds the pages in the order Fiber, Copper, MPO, Project, and
            // each branch below removes two of the three test tabs. Exactly two pages remain: the
            // kept test tab at index 0 and Project at index 1. For example, with an MPO probe
            // Copper is removed and then Fiber, leaving MPO and Project. A probe that reports both
            // fiber and MPO takes the MPO path.
            if (!mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe() &&
                !mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsMPOProbe())
            {
                // Neither a fiber nor an MPO probe is present, so only the copper test tab is
                // kept.
                this.uiTabPanelTestSettings.TabPages.Remove(this.uiTabPageFiberTest);
                this.uiTabPanelTestSettings.TabPages.Remove(this.uiTabPageMPOTest);
            }
            else
            {
                this.uiTabPanelTestSettings.TabPages.Remove(this.uiTabPageCopperTest);
                if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsMPOProbe())
                {
                    this.uiTabPanelTestSettings.TabPages.Remove(this.uiTabPageFiberTest);
                }
                else
                {
                    this.uiTabPanelTestSettings.TabPages.Remove(this.uiTabPageMPOTest);
                }
            }
        }

        /* Handling Settings */
        #region THEMES

        /// <summary>
        /// Initializes the themes local.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

            // All three footer buttons get the footer theme, but only Back gets an image here and
            // a click handler in initEvents.
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton1);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyOptionBasePageTheme(this.optionBasePageLimit);
            ThemeManager.applyOptionBasePageTheme(this.optionBasePageTestOption);
            ((UILabel)this.uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            ThemeManager.applyUISwitchOnOffImages(this.uiSwitchButtonAutoSave);
            ListControlCommon.SetDefaultArrowBitmap(this.optionBasePageSite.ArrowBitmap);

            // On a remote unit the project and copper option views are disabled outright, and
            // every navigable row is given the transparent arrow bitmap. The network-limits-only
            // switch has AutoCheck turned off so touching it does not flip it, which matches
            // initEvents wiring its handler only on a local unit.
            if (!mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                this.uiOptionViewProjectSettings.Enabled = false;
                this.uiOptionViewCopperTestSettings.Enabled = false;
                var arrBmp = ThemeManager.GetBitmapForTransparentArrowBmp();
                this.optionBasePageLimit.ArrowBitmap = arrBmp;
                this.optionBasePageCable.ArrowBitmap = arrBmp;
                this.optionBasePageCable.ArrowBitmap = arrBmp;
                this.optionBasePageCableNVP.ArrowBitmap = arrBmp;
                this.optionBasePageConnector.ArrowBitmap = arrBmp;
                this.optionBasePageSite.ArrowBitmap = arrBmp;
                this.optionBasePageOperator.ArrowBitmap = arrBmp;
                this.optionBasePageLabelSource.ArrowBitmap = arrBmp;
                this.optionBasePageStandardLimit.ArrowBitmap = arrBmp;
                this.optionBasePageNetworkLimit.ArrowBitmap = arrBmp;
                this.optionBasePageLengthLimit.ArrowBitmap = arrBmp;
                this.uiSwitchButtonNetworkLimitsOnly.AutoCheck = false;
                this.optionBasePageFiberCable.ArrowBitmap = arrBmp;
                this.optionBasePageRefractiveIndex.ArrowBitmap = arrBmp;
                this.optionBasePageModalBandwidth.ArrowBitmap = arrBmp;

                // Remove Next Label Row for Remote
                this.optionSectionProjectSettings.Items.Remove(this.optionLabelNextLabel);
                // The row is removed from the section before it is disposed, so the section no
                // longer lists a disposed item. The title and value labels are separate children
                // of uiPanelGeneralSettings, so they are hidden rather than removed.
                this.optionLabelNextLabel.Dispose();
                this.uiLabelNextLabelTitle.Visible = false;
                this.uiLabelNextLabelValue.Visible = false;
            }
        }

        /// <summary>
        /// Initializes the events.
        /// </summary>
        public void initEvents()
        {
            // Handlers are chosen by the unit type recorded at boot, not by the probe checks the
            // constructor uses to prune tabs.
            var unitInfoOnBootUp = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;
            bool deviceIsLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            this.uiButtonBack.Click += this.uiButtonBack_Click;
            // The two unit-type conditions below are complementary. A copper boot wires only the
            // copper view, and any other boot wires both the MPO and the fiber views.
            if (unitInfoOnBootUp != UnitInfoOnBootUp.Copper)
            {
                this.uiOptionViewMPOTestSettings.SelectionChanged += this.uiOptionViewMPOTestSettings_SelectionChanged;
                this.uiOptionViewFiberTestSettings.SelectionChanged += this.uiOptionViewFiberTestSettings_SelectionChanged;
                if (deviceIsLocal)
                {
                    // Only a local unit reacts to the network-limits-only switch; on a remote unit
                    // initThemesLocal has also turned its AutoCheck off.
                    this.uiSwitchButtonNetworkLimitsOnly.CheckStateChanged += this.uiSwitchButtonNetworkLimitsOnly_CheckStateChanged;
                }
            }

            if (unitInfoOnBootUp == UnitInfoOnBootUp.Copper)
            {
                this.uiOptionViewCopperTestSettings.SelectionChanged += this.uiOptionViewTestSettings_SelectionChanged;
            }

            // The project view, the Back button and tab changes are wired for every unit type.
            this.uiOptionViewProjectSettings.SelectionChanged += this.uiOptionViewProjectSettings_SelectionChanged;
            this.uiTabPanelTestSettings.SelectedIndexChanged += this.uiTabPanelTestSettings_SelectedIndexChanged;
        }

        /// <summary>
        /// Handles the CheckStateChanged event of the uiSwitchButtonNetworkLimitsOnly control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void uiSwitchButtonNetworkLimitsOnly_CheckStateChanged(object sender, EventArgs e)
        {
            // This is a read-modify-write of the stored test settings. The fiber parameter flags
            // are wrapped, bNetworkLimitOnly is set or cleared to match the switch, and GetValue
            // writes the result back.
            var setting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            var param = new BitOperations<FiberTestParameters>(setting.TestSettingsFx.fiberTestParameters);

            if (this.uiSwitchButtonNetworkLimitsOnly.Checked)
            {
                // Network-limits-only and link validation are kept opposite: turning the switch on
                // clears IsLinkValidation, and turning it off sets it.
                param.SetBit(FiberTestParameters.bNetworkLimitOnly);
                setting.TestSettingsFx.IsLinkValidation = false;
            }
            else
            {
                param.ClearBit(FiberTestParameters.bNetworkLimitOnly);
                setting.TestSettingsFx.IsLinkValidation = true;
            }

            setting.TestSettingsFx.fiberTestParameters = param.GetValue();
            // The setting is saved to memory and file first, then pushed to the remote side.
            // SetupBeforeShow then reruns so the Standard Limit and Length Limit rows pick up
            // their enabled state from the flag just saved.
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(setting);
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            this.SetupBeforeShow();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the uiTabPanelTestSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void uiTabPanelTestSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // After the constructor prunes the tabs, index 0 is whichever test tab was kept and
            // index 1 is Project, so any nonzero index reports the project level.
            if (this.uiTabPanelTestSettings.SelectedIndex == 0)
            {
                mIStateMachineController.UpdateCurrentLevel(UIStates.Setup_Test_Settings_Menu); 
            }
            else
            {
                mIStateMachineController.UpdateCurrentLevel(UIStates.Setup_Project_Settings_Menu);
            }
        }

        #endregion THEMES

        /* Selection Behavior */
        #region SELECTION

        /// <summary>
        /// Handles the SelectionChanged event of the uiOptionViewProjectSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void uiOptionViewProjectSettings_SelectionChanged(object sender, EventArgs e)
        {
            selectionChangedCommon(this.uiOptionViewProjectSettings_SelectionChangedCallback);
        }

        /// <summary>
        /// Maps a project row to a state: Site, Operator or Label Source. Any other row, such as
        /// the auto save or next label rows, yields Undefined, and only the post-selection behavior
        /// runs, with false. There is no local-unit check here because initThemesLocal disables
        /// this whole view on remote units.
        /// </summary>
        private void uiOptionViewProjectSettings_SelectionChangedCallback()
        {
            var selItem = this.uiOptionViewProjectSettings.SelectedItem;
            // A cleared selection arrives with no item; returning early leaves the state machine
            // untouched.
            if (selItem == null)
            {
                return;
            }

            var nextUiState = UIStates.Undefined;
            if (selItem.Equals(this.optionBasePageSite))
            {
                nextUiState = UIStates.Setup_ProjectSettings_Site;
            }
            else if (selItem.Equals(this.optionBasePageOperator))
            {
                nextUiState = UIStates.Setup_ProjectSettings_Operator;
            }
            else if (selItem.Equals(this.optionBasePageLabelSource))
            {
                nextUiState = UIStates.Setup_LabelSourceMainMenu;
            }

            if (nextUiState != UIStates.Undefined)
            {
                // The flag passed to UiOptionViewBehaviorAfterItemSelected records whether the row
                // led to a new state. It is called before SetCurrentState.
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, this.uiOptionViewProjectSettings);
                mIStateMachineController.SetCurrentState(nextUiState);
            }
            else
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, this.uiOptionViewProjectSettings);
            }
        }

        /// <summary>
        /// Handles the Click event of the uiButtonBack control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="UIMouseEventArgs" /> instance containing the event data.</param>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Back returns the state machine to whatever state preceded this screen.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Tests the settings option view selection changed callback.
        /// </summary>
        private void uiOptionViewMPOTestSetting_SelectionChangedCallback()
        {
            var selItem = this.uiOptionViewMPOTestSettings.SelectedItem;
            if (selItem == null)
            {
                return;
            }

            // MPO rows navigate only on a local unit; on a remote unit every row falls through as
            // Undefined.
            bool deviceIsLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            var nextUiState = UIStates.Undefined;
            if (deviceIsLocal)
            {
                if (selItem.Equals(this.optionBasePageMPONetworkLimit))
                {
                    nextUiState = UIStates.Setup_MPO_Network_Limit_Menu;
                }
                else  if (selItem.Equals(this.optionBasePageMPOCustomLimit))
                {
                    nextUiState = UIStates.Setup_MPO_Custom_Limit_Menu;
                }
                else if (selItem.Equals(this.optionBasePageChannelSelector))
                {
                    nextUiState = UIStates.Setup_MPO_Channel_Selector_Menu;
                }
                else if (selItem.Equals(this.optionBasePageMPOCable))
                {
                    nextUiState = UIStates.Setup_MPO_Cable_Menu;
                }
                else if (selItem.Equals(this.optionBasePageMPOConnector))
                {
                    nextUiState = UIStates.Setup_MPO_Connector_Menu;
                }
            }

            if (nextUiState != UIStates.Undefined)
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, this.uiOptionViewMPOTestSettings);
                mIStateMachineController.SetCurrentState(nextUiState);
            }
            else
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, this.uiOptionViewMPOTestSettings);
            }
        }

        /// <summary>
        /// Tests the settings option view selection changed callback.
        /// </summary>
        private void uiOptionViewFiberTestSetting_SelectionChangedCallback()
        {
            var selItem = this.uiOptionViewFiberTestSettings.SelectedItem;
            if (selItem == null)
            {
                return;
            }

            bool deviceIsLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            // contSelectionProcessing is cleared for rows handled in place (an error message or
            // keyboard entry), so the final call with false is skipped for them. Rows that simply
            // lead nowhere, such as Refractive Index or any row on a remote unit, keep it true.
            bool contSelectionProcessing = true;

            var nextUiState = UIStates.Undefined;
            if (deviceIsLocal)
            {
                if (selItem.Equals(this.optionBasePageStandardLimit))
                {
                    // Standard limits need a fiber probe; without one the not-applicable message
                    // is shown and the screen stays as it is.
                    if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe())
                    {
                        nextUiState = UIStates.Setup_Fiber_Standard_Limit_Parent;
                    }
                    else
                    {
                        contSelectionProcessing = false;

                        // provide error feedback
                        mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MsgWorkflowSetupNotApplicableForChosenFuncSelection), MessageBoxIcon.None, MessageBoxButtons.OK);
                    }
                }
                else if (selItem.Equals(this.optionBasePageNetworkLimit))
                {
                    nextUiState = UIStates.Setup_Fiber_Network_Limit_Menu;
                }
                else if (selItem.Equals(this.optionBasePageLengthLimit))
                {
                    // Length Limit is edited inline through the keyboard instead of opening a sub
                    // page.
                    contSelectionProcessing = false;
                    var setting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                    // The numeric keyboard opens prefilled with the current length_limit. A null
                    // parsedNumericData leaves both the setting and the label unchanged and shows
                    // no message.
                    var numInputWithoutEnter = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LengthLimit), setting.TestSettingsFx.length_limit.ToString(), false, KeyboardMode.Numeric);
                    if (numInputWithoutEnter.parsedNumericData != null)
                    {
                        try 
                        {
                            // The unbox requires a boxed decimal. The conversion to short
                            // truncates toward zero and throws OverflowException outside
                            // -32768..32767, and both failures land in the catch. For example,
                            // 150.7 stores 150, while 40000 shows the invalid-input message and
                            // saves nothing.
                            var decNum = (decimal)numInputWithoutEnter.parsedNumericData;
                            var shortNum = (short)decNum;
                            ((ListViewItem)this.optionBasePageLengthLimit).Label = shortNum.ToString();
                            // The label is updated before saving. The setting is then written to
                            // memory and file and pushed to the remote side, in the same order as
                            // the switch handler.
                            setting.TestSettingsFx.length_limit = shortNum;
                            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(setting);
                            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
                        }
                        catch 
                        {
                            mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MsgSysSettingInvalidInput), MessageBoxIcon.None, MessageBoxButtons.OK);
                        }
                    }
                }
                else if (selItem.Equals(this.optionBasePageFiberCable))
                {
                    nextUiState = UIStates.Setup_Fiber_Cable_Menu;
                }
                else if (selItem.Equals(this.optionBasePageRefractiveIndex))
                {
                    // refractive index has no sub page
                }
                else if (selItem.Equals(this.optionBasePageModalBandwidth))
                {
                    // When IsFiberSMProbe is true this row only shows a message. SetupBeforeShow
                    // also blanks its label and disables it in that case.
                    if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberSMProbe())
                    {
                        contSelectionProcessing = false;
                        // provide error feedback, this step is not available in FiberSM probe
                        mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MsgWorkflowSetupNotApplicableForChosenFiberProbeFunc), MessageBoxIcon.None, MessageBoxButtons.OK);
                    }
                    else
                    {
                        nextUiState = UIStates.Setup_Fiber_Modal_Bandwidth_Menu; 
                    }
                }
            }

            if (nextUiState != UIStates.Undefined)
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, this.uiOptionViewFiberTestSettings);
                mIStateMachineController.SetCurrentState(nextUiState);
            }
            else if (contSelectionProcessing)
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, this.uiOptionViewFiberTestSettings);
            }
        }

        /// <summary>
        /// Tests the settings option view selection changed callback.
        /// </summary>
        private void uiOptionViewCopperTestSetting_SelectionChangedCallback()
        {
            // set the state here
            var selItem = this.uiOptionViewCopperTestSettings.SelectedItem;
            if (selItem == null)
            {
                return;
            }

            bool deviceIsLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            var nextUiState = UIStates.Undefined;
            // Test Option is matched before, and independently of, the local check. The item
            // comparisons are mutually exclusive, so the local block below cannot override a Test
            // Option match.
            if (selItem.Equals(this.optionBasePageTestOption))
            {
                nextUiState = UIStates.Setup_Test_Option_Menu;
            }

            if (deviceIsLocal)
            {
                if (selItem.Equals(this.optionBasePageLimit))
                {
                    nextUiState = UIStates.Setup_Limit_Menu;
                }
                else if (selItem.Equals(this.optionBasePageCable))
                {
                    nextUiState = UIStates.Setup_Cable_Menu;
                }
                else if (selItem.Equals(this.optionBasePageCableNVP))
                {
                    nextUiState = UIStates.Setup_NVP_Menu;
                }
                else if (selItem.Equals(this.optionBasePageConnector))
                {
                    nextUiState = UIStates.Setup_Connector_Menu;
                }
            }

            if (nextUiState != UIStates.Undefined)
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, this.uiOptionViewCopperTestSettings);
                mIStateMachineController.SetCurrentState(nextUiState);
            }
            else
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, this.uiOptionViewCopperTestSettings);
            }
        }

        /// <summary>
        /// Selections the changed common.
        /// </summary>
        private void selectionChangedCommon(DelegateVoidReturnVoidParam d)
        {
            // Every selection handler funnels through here and passes its callback to
            // ViewUtility.SelectionChangedDoubleTriggerSoln instead of running it directly.
            ViewUtility.SelectionChangedDoubleTriggerSoln(d);
        }

        /// <summary>
        /// Handles the SelectionChanged event of the optionViewWorkflowSetting control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void uiOptionViewMPOTestSettings_SelectionChanged(object sender, EventArgs e)
        {
            this.selectionChangedCommon(this.uiOptionViewMPOTestSetting_SelectionChangedCallback);
        }

        private void uiOptionViewFiberTestSettings_SelectionChanged(object sender, EventArgs e)
        {
            this.selectionChangedCommon(this.uiOptionViewFiberTestSetting_SelectionChangedCallback);
        }

        /// <summary>
        /// Handles the SelectionChanged event of the optionViewWorkflowSetting control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void uiOptionViewTestSettings_SelectionChanged(object sender, EventArgs e)
        {
            this.selectionChangedCommon(this.uiOptionViewCopperTestSetting_SelectionChangedCallback);
        }
        #endregion SELECTION

        /* Refreshing Behaviors */
        #region REFRESHING BEHAVIOR

        /// <summary>
        /// Changes the tab index.
        /// </summary>
        /// <param name="idx">The idx.</param>
        public void ChangeTabIndex(int idx)
        {
            // idx indexes the pruned page list, which holds two pages, so 0 (test) and 1 (project)
            // are the meaningful values. These match the Page enum.
            this.uiTabPanelTestSettings.TabPages[idx].Visible = true;
            this.uiTabPanelTestSettings.Select(idx, false);
        }

        /// <summary>
        /// Copper the base pages toggle.
        /// </summary>
        /// <param name="enableFlag">if set to <c>true</c> [enable flag].</param>
        private void copperBasePagesToggle(bool enableFlag)
        {
            // Enables or disables the copper rows as a group. SetupBeforeShow calls this with
            // deviceIsLocal, and again with false when workflow mode locks settings.
            this.optionBasePageEnableOrDisable(this.optionBasePageLimit, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageCable, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionLabelCableManufacturer, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageCableNVP, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageConnector, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionLabelConnectorManufacturer, enableFlag);
        }

        /// <summary>
        /// Fibers the base pages toggle.
        /// </summary>
        /// <param name="enableFlag">if set to <c>true</c> [enable flag].</param>
        private void fiberBasePagesToggle(bool enableFlag)
        {
            // The fiber group includes the network-limits-only row. MPO boots use this toggle too,
            // and for local units SetupBeforeShow then refines Standard Limit, Length Limit,
            // Refractive Index and Modal Bandwidth individually.
            this.optionBasePageEnableOrDisable(this.optionBasePageStandardLimit, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageNetworkLimit, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageNetworkLimitsOnly, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageLengthLimit, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageFiberCable, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionLabelFiberCableManufacturer, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageRefractiveIndex, enableFlag);
            this.optionBasePageEnableOrDisable(this.optionBasePageModalBandwidth, enableFlag);
        }

        /// <summary>
        /// Sets up before show.
        /// </summary>
        public void SetupBeforeShow()
        {
            // Refreshes are serialized on lock_obj. The switch handler and AutoRefreshDisplay both
            // call this method, and the C# lock is reentrant on the same thread.
            lock (this.lock_obj)
            {
                /* Fetch the data */
                bool deviceIsLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
                var unitInfoOnBootUp = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;
                // At most one of these flags is true. If none matches, only the project section
                // below is refreshed.
                var bFxCleanPlexDalrovoWorkflow = unitInfoOnBootUp == UnitInfoOnBootUp.Fiber;
                var bFxWorkflow = unitInfoOnBootUp == UnitInfoOnBootUp.MPO;
                var bCopperWorkflow = unitInfoOnBootUp == UnitInfoOnBootUp.Copper;

                // All four settings stores are read fresh on every call, and nothing is cached
                // between refreshes.
                var testSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                var projectSetting = mAbstractActionController.ModelMediatorFacade.ProjectSettings.FetchData();
                var deviceSetting = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
                var lableinfo = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();

                /* shortening variables for readibility, be careful with the write operation*/
                var connDbData = testSetting.TestSettingsCu.connectorDbData;
                var cableDbData = testSetting.TestSettingsCu.cableDbData;
                var limitDbData = testSetting.TestSettingsCu.limitDbData;
            
                /* Update the UI */
                if (bCopperWorkflow)
                {
                    // Copper rows are editable only on a local unit, then filled from the stored
                    // limit, cable and connector data.
                    this.copperBasePagesToggle(deviceIsLocal);

                    this.optionBasePageLimit.Text = limitDbData.LimitName;

                    this.optionBasePageCable.Text = cableDbData.Name;
                    this.optionLabelCableManufacturer.Label = cableDbData.Manufacturer.Shortener(32);

                    // NVP is shown with one decimal, so for example 69 displays as "69.0".
                    this.optionBasePageCableNVP.Label = cableDbData.NVP.ToString("F1");

                    this.optionBasePageConnector.Text = connDbData.Name;
                    this.optionLabelConnectorManufacturer.Label = connDbData.Manufacturer.Shortener(32);
                }

                if (bFxCleanPlexDalrovoWorkflow)
                {
                    bool isFxSm = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberSMProbe();

                    this.fiberBasePagesToggle(deviceIsLocal);
                    this.optionBasePageStandardLimit.Label = testSetting.TestSettingsFx.fiber_limit_data.Name.Shortener(20);
                    this.optionBasePageLengthLimit.Label = testSetting.TestSettingsFx.length_limit.ToString().Shortener(32);

                    this.optionBasePageFiberCable.Text = testSetting.TestSettingsFx.fiber_cable.Name;
                    this.optionLabelFiberCableManufacturer.Label = testSetting.TestSettingsFx.fiber_cable.Manufacturer.Shortener(32);
                    this.optionBasePageRefractiveIndex.Label = testSetting.TestSettingsFx.fiber_cable.RefractiveIndex.ToString().Shortener(32);
                    // For an IsFiberSMProbe probe the modal bandwidth label is blank; otherwise
                    // CustomFiberUiDictionary maps the stored modal_bandwidth to display text.
                    this.optionBasePageModalBandwidth.Label = isFxSm ? string.Empty : CustomFiberUiDictionary.getStringFromModalBandWidth(testSetting.TestSettingsFx.modal_bandwidth);

                    var networkLimitSwContent = testSetting.TestSettingsFx.FiberTestParam_IsNetworkLimitOnlyEnabled;
                    // The switch mirrors the stored bNetworkLimitOnly state, read through
                    // FiberTestParam_IsNetworkLimitOnlyEnabled.
                    this.uiSwitchButtonNetworkLimitsOnly.Check = networkLimitSwContent;
                    if (deviceIsLocal)
                    {
                        this.optionBasePageEnableOrDisable(this.optionBasePageNetworkLimitsOnly, deviceIsLocal);

                        // Refractive Index will always be enabled
                        this.optionBasePageRefractiveIndex.Enabled = true;
                        // Refractive Index stays enabled but gets the transparent arrow, because
                        // selecting it opens no page.
                        this.optionBasePageRefractiveIndex.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();

                        // Modal Bandwidth might be disabled if a FiberSM probe is configured
                        this.optionBasePageModalBandwidth.Enabled = !isFxSm;

                        // handle the link validation always case
                        // standard limit setting only enabled if network limit switch is off
                        this.optionBasePageStandardLimit.Enabled = !networkLimitSwContent;
                        // Length Limit is enabled only when Standard Limit is enabled and
                        // EnableLengthLimitUi accepts the chosen limit name. For example, with the
                        // switch on, Standard Limit is off, so Length Limit is off whatever limit
                        // is selected.
                        var contLengthLimitPageEnabling = this.optionBasePageStandardLimit.Enabled;
                        var lengthLimitEnable = FiberLimitOpsFactory.DefaultFiberLimitOps.EnableLengthLimitUi(testSetting.TestSettingsFx.fiber_limit_data.Name);
                        ListControlCommon.OptionBasePageEnableOrDisable(this.optionBasePageLengthLimit, this.ThemeManager, contLengthLimitPageEnabling && lengthLimitEnable);
                    }

                    // Text holds the localized title, while the chosen limit name sits in Label,
                    // which was set above.
                    this.optionBasePageStandardLimit.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.StandardLimit, 27);
                }

                if (bFxWorkflow)
                {
                    // An MPO boot reuses the fiber toggle before filling the MPO rows from
                    // TestSettingsMPO.
                    this.fiberBasePagesToggle(deviceIsLocal);
                    this.optionBasePageMPONetworkLimit.Label = testSetting.TestSettingsMPO.loss_limit.Name.Shortener(32);
                    // The loss limit is formatted with one decimal, so 1.46 shows as "1.5".
                    this.optionLabelMPOLossLimit.Label = string.Format("{0:0.0}", testSetting.TestSettingsMPO.loss_limit.LossInfFloatRep);
                    this.optionBasePageMPOCable.Label = testSetting.TestSettingsMPO.cable.Name.Shortener(32);
                    this.optionLabelMPOCableManufacturer.Label = testSetting.TestSettingsMPO.cable.Manufacturer;
                    this.optionBasePageMPOConnector.Label = testSetting.TestSettingsMPO.connector.Name;
                }
                
                // Site and Operator are re-enabled on every refresh, so a workflow-mode lock
                // applied by a previous refresh is undone once it no longer applies.
                this.optionBasePageEnableOrDisable(this.optionBasePageSite, true);
                this.optionBasePageEnableOrDisable(this.optionBasePageOperator, true);
                this.optionBasePageSite.Label = projectSetting.SiteData.Name.ShortenerMid(18);
                this.optionBasePageOperator.Label = projectSetting.Operator.ShortenerMid(18);
                // none based labeling shows its own default text
                if (lableinfo.LabelingType == LabelingTypeE.None )
                {
                    this.optionBasePageLabelSource.Label = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.default_NoneBasedLabel);
                }
                else
                {
                    // Any labeling type other than None shows the LabelDictionary text passed
                    // through Shortener(27).
                    this.optionBasePageLabelSource.Label = LabelCommon.LabelDictionary(lableinfo).Shortener(27);
                }

                // With AutoCheck off, the auto save switch still shows its stored value but cannot
                // be flipped by touch. This happens on remote units and for file-based or
                // none-based labeling.
                if (!mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal() || lableinfo.IsFileBasedLabeling() || lableinfo.IsNoneBasedLabeling())
                {
                    // Auto save disables if remote, or file based labeling being selected 
                    this.uiLabelAutoSave.Enabled = false;
                    this.uiSwitchButtonAutoSave.AutoCheck = false;
                }
                else
                {
                    this.uiLabelAutoSave.Enabled = true;
                    this.uiSwitchButtonAutoSave.AutoCheck = true;
                }

                // display the next label on the local unit unless file based labeling is used
                if (deviceIsLocal && !lableinfo.IsFileBasedLabeling())
                {
                    // The next label is trimmed by LabelManagerController and shown with a middle
                    // ellipsis when it does not fit the fixed-width value label.
                    ViewUtility.AutoEllipsisAtTheMiddleIfNeeded(
                        this.uiLabelNextLabelValue,
                        mAbstractActionController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel());
                }
                else
                {
                    // display empty string in the remote unit or file based labeling mode
                    this.uiLabelNextLabelValue.Text = string.Empty;
                }

                // Checked is set from the stored value. ProcessBeforeHide later compares the
                // switch against this same stored value.
                this.uiSwitchButtonAutoSave.Checked = testSetting.TestSettingsCu.IsAutoSaveEnabled;

                /* clear selected item */
                this.uiOptionViewProjectSettings.SelectedItem = OptionLabel.Empty;

                // in workflow mode the settings are locked
                if (mAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsEvtara())
                {
                    // The workflow-mode lock runs last so it overrides the enabling done above,
                    // and it applies only when the unit info reports IsEvtara. Copper and fiber
                    // boots lock their test rows, and Site and Operator are locked for every boot
                    // type.
                    if (lableinfo.IsWorkflowMode())
                    {
                        bool enableFlag = false;
                        if (bCopperWorkflow)
                        {
                            this.copperBasePagesToggle(enableFlag);
                        }
                        else if (bFxCleanPlexDalrovoWorkflow)
                        {
                            this.fiberBasePagesToggle(enableFlag);
                        }

                        this.optionBasePageEnableOrDisable(this.optionBasePageSite, enableFlag);
                        this.optionBasePageEnableOrDisable(this.optionBasePageOperator, enableFlag);
                    }
                }
            }
        }

        /// <summary>
        /// Backs the page clean options.
        /// </summary>
        /// <param name="basepage">The basepage.</param>
        private void optionBasePageEnableOrDisable(object basepage, bool enabled)
        {
            // This is the single place that passes this view's ThemeManager along with the enable
            // flag to ListControlCommon.
            ListControlCommon.OptionBasePageEnableOrDisable(basepage, ThemeManager, enabled);
        }

        /// <summary>
        /// Autoes the refresh display.
        /// </summary>
        public void AutoRefreshDisplay()
        {
            // Hands SetupBeforeShow to ViewUtility as the refresh action, together with this view
            // so its visibility can be checked.
            ViewUtility.AutoRefreshDisplayIfVisible(this.SetupBeforeShow, this);
        }

        /// <summary>
        /// processing before hide
        /// </summary>
        public void ProcessBeforeHide()
        {
            // auto save config storage if changed only from local unit
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                // Only a local unit saves here, and only when the switch differs from the stored
                // flag, so an unchanged hide writes nothing. For example, if the stored value is
                // true and the switch is off, false is saved and pushed to the remote side.
                bool testSettingAutoSave = this.uiSwitchButtonAutoSave.Checked;

                // pull the latest copy from the memory tier
                var testSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

                // Save data only if changed detected
                if (testSetting.TestSettingsCu.IsAutoSaveEnabled != testSettingAutoSave)
                {
                    // update the auto save status, push to memory, non-volatile memory storage and remote side
                    testSetting.TestSettingsCu.IsAutoSaveEnabled = testSettingAutoSave;
                    mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(testSetting);
                    mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
                }
            }
        }
        #endregion REFRESHING BEHAVIOR

        #region IChangeTheme By Language

        /// <summary>
        /// Changes the font and display text.
        /// </summary>
        /// <param name="langMgr">The language MGR.</param>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            /* Init Variables */
            var unitInfoOnBootUp = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;
            // These are the same boot-type flags SetupBeforeShow uses, so only the active test
            // tab's rows are themed and relabeled.
            var bFxCleanPlexDalrovoWorkflow = unitInfoOnBootUp == UnitInfoOnBootUp.Fiber;
            var bFxWorkflow = unitInfoOnBootUp == UnitInfoOnBootUp.MPO;
            var bCopperWorkflow = unitInfoOnBootUp == UnitInfoOnBootUp.Copper;

            /* Update the UI and display font by language */
            if (bCopperWorkflow)
            {
                // The four leading spaces indent both manufacturer rows under their cable and
                // connector rows; the text is built once and reused for both.
                var arrowChild = "    " + langMgr.GetString(LanguageKey.Manufacturer) + ":";

                this.ThemeManager.applyUIOptionViewTheme(this.uiOptionViewCopperTestSettings);
                this.optionSectionCertificationSettings.Text = langMgr.GetString(LanguageKey.TestLimit);
                this.optionSectionCableConnectorSettings.Text = langMgr.GetString(LanguageKey.CableConnector);                
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageCable);
                this.optionBasePageCable.Label = langMgr.GetString(LanguageKey.DbCableType)+":";
                this.optionLabelCableManufacturer.Text = arrowChild;
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageCableNVP);
                // NVP uses the same four-space indent as the manufacturer rows.
                this.optionBasePageCableNVP.Text = "    " + langMgr.GetString(LanguageKey.CableNvp) + ":";
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageConnector);
                this.optionBasePageConnector.Label = langMgr.GetString(LanguageKey.DbConnectorType) + ":";
                this.optionLabelConnectorManufacturer.Text = arrowChild;
                this.ThemeManager.applyUITabPageTheme(this.uiTabPageCopperTest);
                this.optionSectionAdvance.Text = langMgr.GetString(LanguageKey.AdvancedSetting);
                this.optionBasePageTestOption.Text = langMgr.GetString(LanguageKey.AutoIdentifyCableTerminations);
                this.ThemeManager.applyUITabPageTheme(this.uiTabPageCopperTest);
                this.uiTabPageCopperTest.Text = langMgr.GetString(LanguageKey.Test);
            }

            if (bFxCleanPlexDalrovoWorkflow)
            {
                this.ThemeManager.applyUIOptionViewTheme(this.uiOptionViewFiberTestSettings);
                this.optionSectionFiberCertification.Text = langMgr.GetString(LanguageKey.TestLimit);
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageStandardLimit);
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageNetworkLimit);
                this.optionBasePageNetworkLimit.Text = langMgr.GetString(LanguageKey.NetworksLimit, 27);

                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageLengthLimit);
                // The unit is appended to the localized title because the value label holds only
                // the number.
                this.optionBasePageLengthLimit.Text = langMgr.GetString(LanguageKey.LengthLimit) + " (m) ";
                this.optionSectionFiberCable.Text = langMgr.GetString(LanguageKey.DbCableType);

                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageFiberCable);
                this.optionBasePageFiberCable.Label = langMgr.GetString(LanguageKey.DbCableType) + ":";
                this.optionLabelFiberCableManufacturer.Text = langMgr.GetString(LanguageKey.Manufacturer);
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageRefractiveIndex);
                this.optionBasePageRefractiveIndex.Text = langMgr.GetString(LanguageKey.RefractiveIndex);
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageModalBandwidth);
                this.optionBasePageModalBandwidth.Text = langMgr.GetString(LanguageKey.ModalBandWidth);
                this.ThemeManager.applyUITabPageTheme(this.uiTabPageFiberTest);
                this.uiTabPageFiberTest.Text = langMgr.GetString(LanguageKey.Test);
                this.ThemeManager.applyUISwitchOnOffImages(this.uiSwitchButtonNetworkLimitsOnly);
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageNetworkLimitsOnly);
                this.optionBasePageNetworkLimitsOnly.Text = langMgr.GetString(LanguageKey.NetworkLimitOnly);
                }

            if (bFxWorkflow)
            {
                this.ThemeManager.applyUIOptionViewTheme(this.uiOptionViewMPOTestSettings);
                this.optionSectionMPOCertification.Text = langMgr.GetString(LanguageKey.TestLimit);
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageMPONetworkLimit);
                this.optionBasePageMPONetworkLimit.Text = langMgr.GetString(LanguageKey.NetworksLimit);

                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageMPOCustomLimit);
                this.optionBasePageMPOCustomLimit.Text = langMgr.GetString(LanguageKey.CustomLimit);

                this.optionLabelMPOLossLimit.Text = langMgr.GetString(LanguageKey.LossLimit);

                this.optionBasePageChannelSelector.Text = langMgr.GetString(LanguageKey.ChannelSelector, 27);
                this.optionSectionMPOCableConnector.Text = langMgr.GetString(LanguageKey.CableConnector);
                
                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageMPOCable);
                this.optionBasePageMPOCable.Text = langMgr.GetString(LanguageKey.DbCableType);
                this.optionLabelMPOCableManufacturer.Text = langMgr.GetString(LanguageKey.Manufacturer);

                this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageMPOConnector);
                this.optionBasePageMPOConnector.Text = langMgr.GetString(LanguageKey.DbConnectorType);

                this.uiTabPageMPOTest.Text = langMgr.GetString(LanguageKey.Test);
            }

            // The project tab, tab panel and next-label and auto save labels are themed and
            // relabeled for every boot type.
            this.ThemeManager.applyUIOptionViewTheme(this.uiOptionViewProjectSettings);
            this.ThemeManager.applyUITabPanelTheme(this.uiTabPanelTestSettings);
            this.ThemeManager.applyUITabPageTheme(this.uiTabPageProject);
            this.uiTabPageProject.Text = langMgr.GetString(LanguageKey.project_Info_Title);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelNextLabelValue, Color.Black, true, FontTypeSizeE.Pt9Bold);
            this.optionSectionProjectSettings.Text = langMgr.GetString(LanguageKey.ProjectSettings);
            this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageSite);
            this.optionBasePageSite.Text = langMgr.GetString(LanguageKey.SetupSite);
            this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageOperator);
            this.optionBasePageOperator.Text = langMgr.GetString(LanguageKey.SetupOperator);
            this.ThemeManager.applyOptionBasePageTheme(this.optionBasePageLabelSource);
            this.optionBasePageLabelSource.Text = langMgr.GetString(LanguageKey.LabelingSource);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAutoSave, Color.Black, true, FontTypeSizeE.Pt9Bold);
            this.uiLabelAutoSave.Text = langMgr.GetString(LanguageKey.default_projectSettingAutoSave);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelNextLabelTitle, Color.Black, true, FontTypeSizeE.Pt9Bold);
            this.uiLabelNextLabelTitle.Text = langMgr.GetString(LanguageKey.NextLabel);
        }

        #endregion IChangeTheme By Language

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the designer container is disposed only on the managed
            // path, when disposing is true, before deferring to the base class.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new global::Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelFooterButton = new UIGridPanel();
            this.uiButton1 = new UIButton();
            this.uiButton2 = new UIButton();
            this.uiButtonBack = new UIButton();
            this.uiTabPanelTestSettings = new UITabPanel();
            this.uiTabPageFiberTest = new UITabPage();
            this.uiOptionViewFiberTestSettings = new UIOptionView();
            this.optionSectionFiberCertification = new OptionSection();
            this.optionBasePageStandardLimit = new OptionBasePage();
            this.optionBasePageNetworkLimit = new OptionBasePage();
            this.optionBasePageNetworkLimitsOnly = new OptionBasePage();
            this.optionBasePageLengthLimit = new OptionBasePage();
            this.optionSectionFiberCable = new OptionSection();
            this.optionBasePageFiberCable = new OptionBasePage();
            this.optionLabelFiberCableManufacturer = new OptionLabel();
            this.optionBasePageRefractiveIndex = new OptionBasePage();
            this.optionBasePageModalBandwidth = new OptionBasePage();
            this.uiSwitchButtonNetworkLimitsOnly = new UISwitchButton();
            this.uiTabPageCopperTest = new UITabPage();
            this.uiPanelTestSettings = new UIPanel();
            this.uiOptionViewCopperTestSettings = new UIOptionView();
            this.optionSectionCertificationSettings = new OptionSection();
            this.optionBasePageLimit = new OptionBasePage();
            this.optionSectionCableConnectorSettings = new OptionSection();
            this.optionBasePageCable = new OptionBasePage();
            this.optionLabelCableManufacturer = new OptionLabel();
            this.optionBasePageCableNVP = new OptionBasePage();
            this.optionBasePageConnector = new OptionBasePage();
            this.optionLabelConnectorManufacturer = new OptionLabel();
            this.optionSectionAdvance = new OptionSection();
            this.optionBasePageTestOption = new OptionBasePage();
            this.uiTabPageMPOTest = new UITabPage();
            this.uiOptionViewMPOTestSettings = new UIOptionView();
            this.optionSectionMPOCertification = new OptionSection();
            this.optionBasePageMPONetworkLimit = new OptionBasePage();
            this.optionBasePageMPOCustomLimit = new OptionBasePage();
            this.optionLabelMPOLossLimit = new OptionLabel();
            this.optionBasePageChannelSelector = new OptionBasePage();
            this.optionSectionMPOCableConnector = new OptionSection();
            this.optionBasePageMPOCable = new OptionBasePage();
            this.optionLabelMPOCableManufacturer = new OptionLabel();
            this.optionBasePageMPOConnector = new OptionBasePage();
            this.uiTabPageProject = new UITabPage();
            this.uiPanelGeneralSettings = new UIPanel();
            this.uiOptionViewProjectSettings = new UIOptionView();
            this.optionSectionProjectSettings = new OptionSection();
            this.optionBasePageSite = new OptionBasePage();
            this.optionBasePageOperator = new OptionBasePage();
            this.optionBasePageLabelSource = new OptionBasePage();
            this.optionLabelAutoSave = new OptionLabel();
            this.optionLabelNextLabel = new OptionLabel();
            this.uiLabelAutoSave = new UILabel();
            this.uiSwitchButtonAutoSave = new UISwitchButton();
            this.uiLabelNextLabelTitle = new UILabel();
            this.uiLabelNextLabelValue = new UILabel();
            this.optionBasePageCustomLimit = new OptionBasePage();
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
            this.uiGridPanel.Children.Add(this.uiGridPanelFooterButton, 0, 1);
            this.uiGridPanel.Children.Add(this.uiTabPanelTestSettings, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            // 
            // uiGridPanelFooterButton
            // 
            this.uiGridPanelFooterButton.Children.Add(this.uiButton1, 2, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
            this.uiGridPanelFooterButton.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButton1
            // 
            this.uiButton1.BorderColor = Color.DarkSlateGray;
            this.uiButton1.IsFocusable = false;
            this.uiButton1.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton1.Name = "uiButton1";
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ForeColor = Color.White;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            this.uiButtonBack.TextImageRelation = global::Renvaren.UIElements.TextImageRelation.Overlay;
            // 
            // uiTabPanelTestSettings
            // 
            this.uiTabPanelTestSettings.BackColor = Color.Transparent;
            this.uiTabPanelTestSettings.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiTabPanelTestSettings.Name = "uiTabPanelTestSettings";
            this.uiTabPanelTestSettings.TabIndex = 1;
            this.uiTabPanelTestSettings.TabPages.Add(this.uiTabPageFiberTest);
            this.uiTabPanelTestSettings.TabPages.Add(this.uiTabPageCopperTest);
            this.uiTabPanelTestSettings.TabPages.Add(this.uiTabPageMPOTest);
            this.uiTabPanelTestSettings.TabPages.Add(this.uiTabPageProject);
            this.uiTabPanelTestSettings.TabPagesAnimationDuration = 0;
            this.uiTabPanelTestSettings.TabPagesSize = 38;
            this.uiTabPanelTestSettings.Toolbar.Font = new Font("Verdana", 10F, FontStyle.Regular);
            // 
            // uiTabPageFiberTest
            // 
            this.uiTabPageFiberTest.Children.Add(this.uiOptionViewFiberTestSettings);
            this.uiTabPageFiberTest.Children.Add(this.uiSwitchButtonNetworkLimitsOnly);
            this.uiTabPageFiberTest.Name = "uiTabPageFiberTest";
            this.uiTabPageFiberTest.Text = "Test";
            // 
            // uiOptionViewFiberTestSettings
            // 
            this.uiOptionViewFiberTestSettings.AllowedScrollDirection = ScrollDirection.Vertical;
            this.uiOptionViewFiberTestSettings.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiOptionViewFiberTestSettings.HeaderFont = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiOptionViewFiberTestSettings.HeaderForeColor = Color.Cyan;
            this.uiOptionViewFiberTestSettings.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 352);
            this.uiOptionViewFiberTestSettings.Name = "uiOptionViewFiberTestSettings";
            this.uiOptionViewFiberTestSettings.PageAnimationDelay = 0;
            this.uiOptionViewFiberTestSettings.RowColor = Color.Transparent;
            this.uiOptionViewFiberTestSettings.RowHeight = 38;
            this.uiOptionViewFiberTestSettings.ScrollBarsVisibility = ScrollBars.None;
            this.uiOptionViewFiberTestSettings.Sections.Add(this.optionSectionFiberCertification);
            this.uiOptionViewFiberTestSettings.Sections.Add(this.optionSectionFiberCable);
            // 
            // optionSectionFiberCertification
            // 
            this.optionSectionFiberCertification.Items.Add(this.optionBasePageStandardLimit);
            this.optionSectionFiberCertification.Items.Add(this.optionBasePageNetworkLimit);
            this.optionSectionFiberCertification.Items.Add(this.optionBasePageNetworkLimitsOnly);
            this.optionSectionFiberCertification.Items.Add(this.optionBasePageLengthLimit);
            this.optionSectionFiberCertification.Name = "optionSectionFiberCertification";
            this.optionSectionFiberCertification.Text = "Test Limit";
            // 
            // optionBasePageStandardLimit
            // 
            this.optionBasePageStandardLimit.Label = "TIA-568.B";
            this.optionBasePageStandardLimit.Name = "optionBasePageStandardLimit";
            this.optionBasePageStandardLimit.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageStandardLimit.Text = "Standard Limits";
            // 
            // optionBasePageNetworkLimit
            // 
            this.optionBasePageNetworkLimit.Name = "optionBasePageNetworkLimit";
            this.optionBasePageNetworkLimit.Text = "Network Limits";
            // 
            // optionBasePageNetworkLimitsOnly
            // 
            this.optionBasePageNetworkLimitsOnly.Name = "optionBasePageNetworkLimitsOnly";
            this.optionBasePageNetworkLimitsOnly.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageNetworkLimitsOnly.Text = "Network Limits Only";
            // 
            // optionBasePageLengthLimit
            // 
            this.optionBasePageLengthLimit.Label = "100 m";
            this.optionBasePageLengthLimit.Name = "optionBasePageLengthLimit";
            this.optionBasePageLengthLimit.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageLengthLimit.Text = "Length Limit";
            // 
            // optionSectionFiberCable
            // 
            this.optionSectionFiberCable.Items.Add(this.optionBasePageFiberCable);
            this.optionSectionFiberCable.Items.Add(this.optionLabelFiberCableManufacturer);
            this.optionSectionFiberCable.Items.Add(this.optionBasePageRefractiveIndex);
            this.optionSectionFiberCable.Items.Add(this.optionBasePageModalBandwidth);
            this.optionSectionFiberCable.Name = "optionSectionFiberCable";
            this.optionSectionFiberCable.Text = "Cable";
            // 
            // optionBasePageFiberCable
            // 
            this.optionBasePageFiberCable.Label = "Cable:";
            this.optionBasePageFiberCable.Name = "optionBasePageFiberCable";
            this.optionBasePageFiberCable.OptionLabelType = OptionLabelType.LeftLabelAndRightText;
            this.optionBasePageFiberCable.Text = "OM1";
            this.optionBasePageFiberCable.WrapText = true;
            // 
            // optionLabelFiberCableManufacturer
            // 
            this.optionLabelFiberCableManufacturer.Label = "Generic MMF";
            this.optionLabelFiberCableManufacturer.Name = "optionLabelFiberCableManufacturer";
            this.optionLabelFiberCableManufacturer.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionLabelFiberCableManufacturer.Text = "    Manufacturer";
            // 
            // optionBasePageRefractiveIndex
            // 
            this.optionBasePageRefractiveIndex.Label = "1.493";
            this.optionBasePageRefractiveIndex.Name = "optionBasePageRefractiveIndex";
            this.optionBasePageRefractiveIndex.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageRefractiveIndex.Text = "Refractive Index";
            // 
            // optionBasePageModalBandwidth
            // 
            this.optionBasePageModalBandwidth.Name = "optionBasePageModalBandwidth";
            this.optionBasePageModalBandwidth.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageModalBandwidth.Text = "Modal Bandwidth";
            // 
            // uiSwitchButtonNetworkLimitsOnly
            // 
            this.uiSwitchButtonNetworkLimitsOnly.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 189, 106, 0, 0, 75, 24);
            this.uiSwitchButtonNetworkLimitsOnly.Name = "uiSwitchButtonNetworkLimitsOnly";
            this.uiSwitchButtonNetworkLimitsOnly.TabIndex = 1;
            // 
            // uiTabPageCopperTest
            // 
            this.uiTabPageCopperTest.Children.Add(this.uiPanelTestSettings);
            this.uiTabPageCopperTest.Name = "uiTabPageCopperTest";
            this.uiTabPageCopperTest.Text = "Test";
            // 
            // uiPanelTestSettings
            // 
            this.uiPanelTestSettings.Children.Add(this.uiOptionViewCopperTestSettings);
            this.uiPanelTestSettings.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 352);
            this.uiPanelTestSettings.Name = "uiPanelTestSettings";
            // 
            // uiOptionViewCopperTestSettings
            // 
            this.uiOptionViewCopperTestSettings.EnableScroll = false;
            this.uiOptionViewCopperTestSettings.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiOptionViewCopperTestSettings.HeaderFont = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiOptionViewCopperTestSettings.HeaderForeColor = Color.Cyan;
            this.uiOptionViewCopperTestSettings.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 352);
            this.uiOptionViewCopperTestSettings.Name = "uiOptionViewCopperTestSettings";
            this.uiOptionViewCopperTestSettings.PageAnimationDelay = 0;
            this.uiOptionViewCopperTestSettings.RowColor = Color.Transparent;
            this.uiOptionViewCopperTestSettings.RowHeight = 40;
            this.uiOptionViewCopperTestSettings.Sections.Add(this.optionSectionCertificationSettings);
            this.uiOptionViewCopperTestSettings.Sections.Add(this.optionSectionCableConnectorSettings);
            this.uiOptionViewCopperTestSettings.Sections.Add(this.optionSectionAdvance);
            // 
            // optionSectionCertificationSettings
            // 
            this.optionSectionCertificationSettings.Items.Add(this.optionBasePageLimit);
            this.optionSectionCertificationSettings.Name = "optionSectionCertificationSettings";
            this.optionSectionCertificationSettings.Text = "Test Limit";
            // 
            // optionBasePageLimit
            // 
            this.optionBasePageLimit.Name = "optionBasePageLimit";
            this.optionBasePageLimit.OptionLabelType = OptionLabelType.LeftLabelAndRightText;
            this.optionBasePageLimit.Text = "TIA Cat 6A";
            // 
            // optionSectionCableConnectorSettings
            // 
            this.optionSectionCableConnectorSettings.Items.Add(this.optionBasePageCable);
            this.optionSectionCableConnectorSettings.Items.Add(this.optionLabelCableManufacturer);
            this.optionSectionCableConnectorSettings.Items.Add(this.optionBasePageCableNVP);
            this.optionSectionCableConnectorSettings.Items.Add(this.optionBasePageConnector);
            this.optionSectionCableConnectorSettings.Items.Add(this.optionLabelConnectorManufacturer);
            this.optionSectionCableConnectorSettings.Name = "optionSectionCableConnectorSettings";
            this.optionSectionCableConnectorSettings.Text = "Cable & Connector";
            // 
            // optionBasePageCable
            // 
            this.optionBasePageCable.Label = "Cable:";
            this.optionBasePageCable.Name = "optionBasePageCable";
            this.optionBasePageCable.OptionLabelType = OptionLabelType.LeftLabelAndRightText;
            this.optionBasePageCable.Text = "Generic Cat 6A UTP";
            this.optionBasePageCable.WrapLabel = true;
            this.optionBasePageCable.WrapText = true;
            // 
            // optionLabelCableManufacturer
            // 
            this.optionLabelCableManufacturer.Label = "Generic";
            this.optionLabelCableManufacturer.Name = "optionLabelCableManufacturer";
            this.optionLabelCableManufacturer.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionLabelCableManufacturer.Text = "    Manufacturer:";
            this.optionLabelCableManufacturer.WrapLabel = true;
            // 
            // optionBasePageCableNVP
            // 
            this.optionBasePageCableNVP.Label = "69 %";
            this.optionBasePageCableNVP.Name = "optionBasePageCableNVP";
            this.optionBasePageCableNVP.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageCableNVP.Text = "    NVP:";
            // 
            // optionBasePageConnector
            // 
            this.optionBasePageConnector.Label = "Connector:";
            this.optionBasePageConnector.Name = "optionBasePageConnector";
            this.optionBasePageConnector.OptionLabelType = OptionLabelType.LeftLabelAndRightText;
            this.optionBasePageConnector.Text = "Generic Connector";
            this.optionBasePageConnector.WrapLabel = true;
            this.optionBasePageConnector.WrapText = true;
            // 
            // optionLabelConnectorManufacturer
            // 
            this.optionLabelConnectorManufacturer.Label = "Generic";
            this.optionLabelConnectorManufacturer.Name = "optionLabelConnectorManufacturer";
            this.optionLabelConnectorManufacturer.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionLabelConnectorManufacturer.Text = "    Manufacturer:";
            this.optionLabelConnectorManufacturer.WrapLabel = true;
            // 
            // optionSectionAdvance
            // 
            this.optionSectionAdvance.Items.Add(this.optionBasePageTestOption);
            this.optionSectionAdvance.Name = "optionSectionAdvance";
            this.optionSectionAdvance.Text = "Advanced";
            // 
            // optionBasePageTestOption
            // 
            this.optionBasePageTestOption.Name = "optionBasePageTestOption";
            this.optionBasePageTestOption.Text = "Test Option";
            // 
            // uiTabPageMPOTest
            // 
            this.uiTabPageMPOTest.Children.Add(this.uiOptionViewMPOTestSettings);
            this.uiTabPageMPOTest.Name = "uiTabPageMPOTest";
            this.uiTabPageMPOTest.Text = "Test";
            // 
            // uiOptionViewMPOTestSettings
            // 
            this.uiOptionViewMPOTestSettings.EnableScroll = false;
            this.uiOptionViewMPOTestSettings.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiOptionViewMPOTestSettings.HeaderFont = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiOptionViewMPOTestSettings.HeaderForeColor = Color.Cyan;
            this.uiOptionViewMPOTestSettings.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 352);
            this.uiOptionViewMPOTestSettings.Name = "uiOptionViewMPOTestSettings";
            this.uiOptionViewMPOTestSettings.PageAnimationDelay = 0;
            this.uiOptionViewMPOTestSettings.RowColor = Color.Transparent;
            this.uiOptionViewMPOTestSettings.RowHeight = 40;
            this.uiOptionViewMPOTestSettings.Sections.Add(this.optionSectionMPOCertification);
            this.uiOptionViewMPOTestSettings.Sections.Add(this.optionSectionMPOCableConnector);
            // 
            // optionSectionMPOCertification
            // 
            this.optionSectionMPOCertification.Items.Add(this.optionBasePageMPONetworkLimit);
            this.optionSectionMPOCertification.Items.Add(this.optionBasePageMPOCustomLimit);
            this.optionSectionMPOCertification.Items.Add(this.optionLabelMPOLossLimit);
            this.optionSectionMPOCertification.Items.Add(this.optionBasePageChannelSelector);
            this.optionSectionMPOCertification.Name = "optionSectionMPOCertification";
            this.optionSectionMPOCertification.Text = "Test Limit";
            // 
            // optionBasePageMPONetworkLimit
            // 
            this.optionBasePageMPONetworkLimit.Label = "40GBASE-SR4";
            this.optionBasePageMPONetworkLimit.Name = "optionBasePageMPONetworkLimit";
            this.optionBasePageMPONetworkLimit.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageMPONetworkLimit.Text = "Network Limit";
            // 
            // optionBasePageMPOCustomLimit
            // 
            this.optionBasePageMPOCustomLimit.Name = "optionBasePageMPOCustomLimit";
            this.optionBasePageMPOCustomLimit.Text = "Custom Limit";
            // 
            // optionLabelMPOLossLimit
            // 
            this.optionLabelMPOLossLimit.Label = "1.50";
            this.optionLabelMPOLossLimit.Name = "optionLabelMPOLossLimit";
            this.optionLabelMPOLossLimit.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionLabelMPOLossLimit.Text = "Loss Limit";
            // 
            // optionBasePageChannelSelector
            // 
            this.optionBasePageChannelSelector.Name = "optionBasePageChannelSelector";
            this.optionBasePageChannelSelector.Text = "Channel Selector";
            // 
            // optionSectionMPOCableConnector
            // 
            this.optionSectionMPOCableConnector.Items.Add(this.optionBasePageMPOCable);
            this.optionSectionMPOCableConnector.Items.Add(this.optionLabelMPOCableManufacturer);
            this.optionSectionMPOCableConnector.Items.Add(this.optionBasePageMPOConnector);
            this.optionSectionMPOCableConnector.Name = "optionSectionMPOCableConnector";
            this.optionSectionMPOCableConnector.Text = "Cable & Connector";
            // 
            // optionBasePageMPOCable
            // 
            this.optionBasePageMPOCable.Label = "MPO-OM2";
            this.optionBasePageMPOCable.Name = "optionBasePageMPOCable";
            this.optionBasePageMPOCable.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageMPOCable.Text = "Cable";
            // 
            // optionLabelMPOCableManufacturer
            // 
            this.optionLabelMPOCableManufacturer.Label = "Generic MMF";
            this.optionLabelMPOCableManufacturer.Name = "optionLabelMPOCableManufacturer";
            this.optionLabelMPOCableManufacturer.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionLabelMPOCableManufacturer.Text = "    Manufacturer";
            // 
            // optionBasePageMPOConnector
            // 
            this.optionBasePageMPOConnector.Label = "Generic MPO";
            this.optionBasePageMPOConnector.Name = "optionBasePageMPOConnector";
            this.optionBasePageMPOConnector.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageMPOConnector.Text = "Connector";
            // 
            // uiTabPageProject
            // 
            this.uiTabPageProject.Children.Add(this.uiPanelGeneralSettings);
            this.uiTabPageProject.Name = "uiTabPageProject";
            this.uiTabPageProject.Text = "Project";
            // 
            // uiPanelGeneralSettings
            // 
            this.uiPanelGeneralSettings.Children.Add(this.uiOptionViewProjectSettings);
            this.uiPanelGeneralSettings.Children.Add(this.uiLabelAutoSave);
            this.uiPanelGeneralSettings.Children.Add(this.uiSwitchButtonAutoSave);
            this.uiPanelGeneralSettings.Children.Add(this.uiLabelNextLabelTitle);
            this.uiPanelGeneralSettings.Children.Add(this.uiLabelNextLabelValue);
            this.uiPanelGeneralSettings.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 352);
            this.uiPanelGeneralSettings.Name = "uiPanelGeneralSettings";
            // 
            // uiOptionViewProjectSettings
            // 
            this.uiOptionViewProjectSettings.AllowedScrollDirection = ScrollDirection.Vertical;
            this.uiOptionViewProjectSettings.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiOptionViewProjectSettings.HeaderFont = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiOptionViewProjectSettings.HeaderForeColor = Color.Cyan;
            this.uiOptionViewProjectSettings.LabelFont = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiOptionViewProjectSettings.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, 0, 0, 0, 0, 272, 282);
            this.uiOptionViewProjectSettings.Name = "uiOptionViewProjectSettings";
            this.uiOptionViewProjectSettings.PageAnimationDelay = 0;
            this.uiOptionViewProjectSettings.RowColor = Color.Transparent;
            this.uiOptionViewProjectSettings.RowHeight = 40;
            this.uiOptionViewProjectSettings.Sections.Add(this.optionSectionProjectSettings);
            // 
            // optionSectionProjectSettings
            // 
            this.optionSectionProjectSettings.Items.Add(this.optionBasePageSite);
            this.optionSectionProjectSettings.Items.Add(this.optionBasePageOperator);
            this.optionSectionProjectSettings.Items.Add(this.optionBasePageLabelSource);
            this.optionSectionProjectSettings.Items.Add(this.optionLabelAutoSave);
            this.optionSectionProjectSettings.Items.Add(this.optionLabelNextLabel);
            this.optionSectionProjectSettings.Name = "optionSectionProjectSettings";
            this.optionSectionProjectSettings.Spacing = 5;
            this.optionSectionProjectSettings.Text = "Project Settings";
            // 
            // optionBasePageSite
            // 
            this.optionBasePageSite.Label = "Main Site";
            this.optionBasePageSite.Name = "optionBasePageSite";
            this.optionBasePageSite.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageSite.Text = "Site";
            // 
            // optionBasePageOperator
            // 
            this.optionBasePageOperator.Label = "New Operator";
            this.optionBasePageOperator.Name = "optionBasePageOperator";
            this.optionBasePageOperator.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageOperator.Text = "Operator";
            // 
            // optionBasePageLabelSource
            // 
            this.optionBasePageLabelSource.Label = "Simple Label";
            this.optionBasePageLabelSource.Name = "optionBasePageLabelSource";
            this.optionBasePageLabelSource.OptionLabelType = OptionLabelType.LeftTextAndRightLabel;
            this.optionBasePageLabelSource.Text = "Label Source";
            // 
            // optionLabelAutoSave
            // 
            this.optionLabelAutoSave.Name = "optionLabelAutoSave";
            // 
            // optionLabelNextLabel
            // 
            this.optionLabelNextLabel.Name = "optionLabelNextLabel";
            // 
            // uiLabelAutoSave
            // 
            this.uiLabelAutoSave.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 8, 155, 0, 0, 54, 15);
            this.uiLabelAutoSave.Name = "uiLabelAutoSave";
            this.uiLabelAutoSave.TabIndex = 2;
            this.uiLabelAutoSave.Text = "Auto Save";
            // 
            // uiSwitchButtonAutoSave
            // 
            this.uiSwitchButtonAutoSave.IsFocusable = false;
            this.uiSwitchButtonAutoSave.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 176, 151, 0, 0, 75, 24);
            this.uiSwitchButtonAutoSave.Name = "uiSwitchButtonAutoSave";
            this.uiSwitchButtonAutoSave.TabIndex = 1;
            // 
            // uiLabelNextLabelTitle
            // 
            this.uiLabelNextLabelTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 8, 194, 0, 0, 56, 15);
            this.uiLabelNextLabelTitle.Name = "uiLabelNextLabelTitle";
            this.uiLabelNextLabelTitle.TabIndex = 2;
            this.uiLabelNextLabelTitle.Text = "Next Label";
            // 
            // uiLabelNextLabelValue
            // 
            this.uiLabelNextLabelValue.AutoSize = false;
            this.uiLabelNextLabelValue.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 112, 194, 0, 0, 139, 15);
            this.uiLabelNextLabelValue.Name = "uiLabelNextLabelValue";
            this.uiLabelNextLabelValue.TabIndex = 2;
            this.uiLabelNextLabelValue.Text = "Next Label Value Here";
            this.uiLabelNextLabelValue.TextAlignment = global::Renvaren.Drawing.Alignment.TopCenter;
            // 
            // optionBasePageCustomLimit
            // 
            this.optionBasePageCustomLimit.Name = "optionBasePageCustomLimit";
            this.optionBasePageCustomLimit.Text = "Custom Limit";
            // 
            // TestSettingsMenu
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "TestSettingsMenu";
            this.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// This is the container Dispose releases when disposing is true.
        /// </summary>
        private IContainer components;
        private global::Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelFooterButton;
        private UIButton uiButton1;
        private UIButton uiButton2;
        private UIButton uiButtonBack;
        /// <summary>
        /// Holds four tab pages after InitializeComponent and two after the constructor prunes
        /// them.
        /// </summary>
        private UITabPanel uiTabPanelTestSettings;
        private UITabPage uiTabPageCopperTest;
        private UITabPage uiTabPageProject;
        private UIPanel uiPanelTestSettings;
        private UIOptionView uiOptionViewCopperTestSettings;
        private OptionSection optionSectionCertificationSettings;
        private OptionSection optionSectionCableConnectorSettings;
        private OptionBasePage optionBasePageLimit;
        private OptionBasePage optionBasePageCable;
        private OptionLabel optionLabelCableManufacturer;
        private OptionBasePage optionBasePageConnector;
        private OptionLabel optionLabelConnectorManufacturer;
        private UIPanel uiPanelGeneralSettings;
        private UIOptionView uiOptionViewProjectSettings;
        private OptionSection optionSectionProjectSettings;
        private OptionBasePage optionBasePageSite;
        private OptionBasePage optionBasePageOperator;
        private OptionBasePage optionBasePageLabelSource;
        private OptionSection optionSectionAdvance;
        private OptionBasePage optionBasePageTestOption;
        private OptionBasePage optionBasePageCableNVP;
        private UISwitchButton uiSwitchButtonAutoSave;
        private UILabel uiLabelAutoSave;
        /// <summary>
        /// On remote units this row is removed from the project section and disposed in
        /// initThemesLocal.
        /// </summary>
        private OptionLabel optionLabelNextLabel;
        private UITabPage uiTabPageFiberTest;
        private UIOptionView uiOptionViewFiberTestSettings;
        private OptionSection optionSectionFiberCertification;
        private OptionBasePage optionBasePageStandardLimit;
        private OptionBasePage optionBasePageNetworkLimit;
        private OptionBasePage optionBasePageLengthLimit;
        private OptionSection optionSectionFiberCable;
        private OptionBasePage optionBasePageFiberCable;
        private OptionBasePage optionBasePageRefractiveIndex;
        private OptionBasePage optionBasePageModalBandwidth;
        private OptionLabel optionLabelFiberCableManufacturer;
        private UITabPage uiTabPageMPOTest;
        private UIOptionView uiOptionViewMPOTestSettings;
        private OptionSection optionSectionMPOCertification;
        private OptionBasePage optionBasePageMPONetworkLimit;
        private OptionBasePage optionBasePageMPOCustomLimit;
        private OptionLabel optionLabelMPOLossLimit;
        private OptionBasePage optionBasePageChannelSelector;
        private OptionSection optionSectionMPOCableConnector;
        private OptionBasePage optionBasePageMPOCable;
        private OptionLabel optionLabelMPOCableManufacturer;
        private OptionBasePage optionBasePageMPOConnector;
        private OptionBasePage optionBasePageCustomLimit;
        private OptionLabel optionLabelAutoSave;
        private UILabel uiLabelNextLabelTitle;
        private UILabel uiLabelNextLabelValue;
        private OptionBasePage optionBasePageNetworkLimitsOnly;
        /// <summary>
        /// The switch is laid out at a fixed position over the network-limits-only row rather than
        /// being an item of the option view.
        /// </summary>
        private UISwitchButton uiSwitchButtonNetworkLimitsOnly;

        private readonly object lock_objViewTestSettings = new object();
        /// <summary>
        /// Guards SetupBeforeShow so overlapping refreshes from the switch handler and auto refresh
        /// do not interleave.
        /// </summary>
        private Object lock_obj = new object();

        /// <summary>
        /// The values match the two tab indices left after the constructor prunes the pages: the
        /// kept test tab at 0 and Project at 1.
        /// </summary>
        public enum Page
        {
            Test_Settings = 0,
            Project_Settings = 1
        }
    }
}

/*
 * Shows copper test settings as switch rows on a General tab and a password-gated Lab tab, loading
 * them from the managed test settings and writing them back. SetupBeforeShow resets the tab and
 * selection, decides whether OK is usable, and then calls ReflectManagedTestSettingsToView, which
 * fetches the consolidated settings, dual device info and probe type and sets each switch's
 * checked, visible and enabled state from the testing rules; AutoRefreshDisplay reruns that same
 * reflection through ViewUtility. SendGuiTestSettingsToManagedSettings reads the switches back
 * into a freshly fetched settings object, stores it, pushes it to remote and optionally returns to
 * the previous UI state. When the unit is not local, the option views are disabled and the OK,
 * selection and crossover handlers are never attached. Switch handlers keep related options
 * consistent: PoE and shield test exclude each other, and TERA hides the T568 pairing switch.
 */
using System;
using Renvaren.UIElements;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Base;
using BelnoLor.Skins;
using BelnoLor.Common;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

namespace BelnoLor.Setup.TestSettings
{
    public partial class TestOptionMenu : CommonView, IViewCommonSetupBeforeShow, IViewAutoRefreshValueDisplay, IChangeThemeDynamic
    {
        /// <summary>
        /// Becomes true once the lab password verifies; nothing in this class sets it back to
        /// false, so later visits to the Lab tab on the same instance skip the prompt.
        /// </summary>
        private bool IsValidated = false;
        
        /// <summary>
        /// Guards ReflectManagedTestSettingsToView, which is entered from both SetupBeforeShow and
        /// AutoRefreshDisplay, so two passes cannot interleave their writes to the same switches.
        /// </summary>
        object lock_obj = new object();
        public TestOptionMenu()
        {
            // InitializeComponent must run first because theming and event wiring dereference the
            // designer-created fields; both later steps also read mAbstractActionController, so it
            // must already be set when this constructor body runs.
            InitializeComponent();
            initThemesLocal();
            initEvents();
          
        }

        #region init stuff
        /// <summary>
        /// Applies themes to the panel, the three footer buttons and the switch images; only Back
        /// gets its image here, while OK's image is decided per showing in SetupBeforeShow.
        /// </summary>
        public void initThemesLocal()
        {
            #region UI Elements

            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            #endregion

            #region Buttons

            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonOk);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton3);
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);

            #endregion

            #region Switches
            
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonAutotestOnConnection);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtondBRule);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonDirectAttach);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonDisableWiremap);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonLocator);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonMarginalPassFail);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonTERAWiremap);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonPoE);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonSavePhaseData);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonSaveTestResult);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonCrossOver);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonDCRUP2P);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonShieldTest);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonSEtest);
            // The pairing switch uses T568B/T568A pictures instead of on/off, so checked means
            // T568B, which is the same mapping the save and reflect paths use.
            uiSwitchButtonCablePairType.CheckedBoxImage = (System.Drawing.Bitmap)ThemeManager.GetImageFromSwitchImgList(SwitchImgIDX.T568B);
            uiSwitchButtonCablePairType.UncheckedBoxImage = (System.Drawing.Bitmap)ThemeManager.GetImageFromSwitchImgList(SwitchImgIDX.T568A);

            // On a remote unit both option views are disabled as a whole, in addition to the
            // per-switch AutoCheck lock applied during reflection.
            if (!mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                uiOptionViewTestOptionGeneral.Enabled = false;
                uiOptionViewTestOptionLab.Enabled = false;
            }


            #endregion

            #region Labels

            ThemeManager.applyUiLabelFontOnly(uiLabelT568, FontTypeSizeE.Pt9Bold);
            #endregion

        }

        /// <summary>
        /// Back and tab changes are always handled, but OK, row selection and the crossover switch
        /// are wired only on a local unit, so on a remote unit pressing OK or turning crossover on
        /// does nothing.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += uiButtonBack_Click;
            uiTabPanelTestOption.SelectedIndexChanged += uiTabPanelTestOption_SelectedIndexChanged;
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                uiButtonOk.Click +=uiButtonOk_Click;
                uiOptionViewTestOptionGeneral.SelectionChanged += uiOptionViewTestOption1_SelectionChanged;
                uiOptionViewTestOptionLab.SelectionChanged += uiOptionViewTestOption2_SelectionChanged;
                uiSwitchButtonCrossOver.CheckStateChanged += uiSwitchButtonCrossOver_CheckedChanged;
            }
       
        }

        /// <summary>
        /// Acts only when the switch becomes checked; turning it off is stored only when OK is
        /// pressed. The current switch values are saved first, without going back, so edits made on
        /// this page are not lost when the view is later reloaded from the managed settings after
        /// the crossover menu.
        /// </summary>
        private void uiSwitchButtonCrossOver_CheckedChanged(object sender, EventArgs e)
        {
            if (uiSwitchButtonCrossOver.Checked)
            {
                SendGuiTestSettingsToManagedSettings(false);
                mIStateMachineController.SetCurrentState(UIStates.Setup_Test_Option_Crossover_Menu);
            }
        }
        
        /// <summary>
        /// Gates the Lab tab: the typed text, trimmed and joined with the salt constant, is checked
        /// against the stored hash constant. If the keyboard is cancelled or the check fails, the
        /// selection is forced back to General; that change re-enters this handler but does nothing
        /// because General is not the Lab page.
        /// </summary>
        private void uiTabPanelTestOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiTabPanelTestOption.SelectedPage == uiTabPageTestOptionLab)
            {
                if (!IsValidated)
                {
                    KeyboardInputOutputData dataOut = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("Enter Password", "", false, KeyboardMode.Full);

                    if (dataOut.IsDataAccepted)
                    {
                        string passwordHash = dataOut.DataStringTrimmed + GlobalConstants.LAB_PASSWORD_HASH_SALT;
                        IsValidated = mAbstractActionController.ModelMediatorFacade.CryptoHashOps.VerifyHash(passwordHash,GlobalConstants.LAB_PASSWORD_SHA1HASH);
                    }
                    if (!IsValidated)
                    {                   
                        uiTabPanelTestOption.SelectedPage = uiTabPageTestOptionGeneral;  
                        this.Refresh();
                    }
                      
                }
            }

        }
        /// <summary>
        /// Lab rows only forward to the shared option-view behavior; selecting a row does not
        /// change any setting.
        /// </summary>
        private void uiOptionViewTestOption2_SelectionChanged(object sender, EventArgs e)
        {
            ViewUtility.UiOptionViewBehaviorAfterItemSelected(false,uiOptionViewTestOptionLab);
          
        }

        /// <summary>
        /// General rows forward to the same shared behavior as the Lab rows.
        /// </summary>
        private void uiOptionViewTestOption1_SelectionChanged(object sender, EventArgs e)
        {
            OptionLabel selected = uiOptionViewTestOptionGeneral.SelectedItem;
            ViewUtility.UiOptionViewBehaviorAfterItemSelected(false,uiOptionViewTestOptionGeneral);
        }

        /// <summary>
        /// Reads every switch into the current managed settings and pushes them to memory, file and
        /// remote; gobackUIState is true from OK and false from the crossover switch, which
        /// navigates on its own.
        /// </summary>
        private void SendGuiTestSettingsToManagedSettings(bool gobackUIState)
        {
            // Fields not set below keep whatever values FetchData returned, so only the options
            // shown on this page are overwritten.
            ConsolidatedSettings newTestSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            TestSettingsDataCu newTestSettingCU = newTestSetting.TestSettingsCu;

            newTestSettingCU.LocatorEnabled = uiSwitchButtonLocator.Checked;
            newTestSettingCU.TERAWiremapEnabled = uiSwitchButtonTERAWiremap.Checked;

            // TERA wins over the T568 switch: with TERA on, the pairing is TERA whatever the
            // pairing switch shows; otherwise unchecked gives T568A and checked gives T568B.
            if (newTestSettingCU.TERAWiremapEnabled)
            {
                newTestSettingCU.CablePairingType = CablePairingTypeE.TERA;
            }
            else
            {
                newTestSettingCU.CablePairingType = (!uiSwitchButtonCablePairType.Checked) ? CablePairingTypeE.T568A : CablePairingTypeE.T568B;
            }
            
            newTestSettingCU.MarginalPassFailEnabled = uiSwitchButtonMarginalPassFail.Checked;
            newTestSettingCU.ThreeDbRuleEnabled = uiSwitchButtondBRule.Checked;
            // Inverted on purpose: the switch reads as disabling the wiremap test, so a checked
            // switch stores WiremapEnabled = false.
            newTestSettingCU.WiremapEnabled = !uiSwitchButtonDisableWiremap.Checked;
            newTestSettingCU.StartAutoTestOnConnect = uiSwitchButtonAutotestOnConnection.Checked;
            newTestSettingCU.DirectAttachEnabled = uiSwitchButtonDirectAttach.Checked;
            newTestSettingCU.SingleEndedTestEnabled = uiSwitchButtonSEtest.Checked;
            newTestSettingCU.DCRUP2PTestEnabled = uiSwitchButtonDCRUP2P.Checked;
            newTestSettingCU.ACWiremapEnabled = uiSwitchButtonPoE.Checked;
            newTestSettingCU.ShieldIntegrityTestEnabled = uiSwitchButtonShieldTest.Checked;
            newTestSettingCU.SavePhaseDataEnabled = uiSwitchButtonSavePhaseData.Checked;
            newTestSettingCU.CuTestOptionSaveResult = uiSwitchButtonSaveTestResult.Checked;
            // A grayed-out crossover stays grayed out regardless of the switch; DISABLED and
            // ENABLED follow the switch. For example, stored DISABLED with the switch checked
            // becomes ENABLED. Any other enum value is left unchanged.
            switch (newTestSettingCU.Crossover)
            {
                case CrossOverE.GRAYED_OUT_AND_DISABLED:
                    break;
                case CrossOverE.DISABLED:
                    newTestSettingCU.Crossover = uiSwitchButtonCrossOver.Checked ? CrossOverE.ENABLED : CrossOverE.DISABLED;
                    break;
                case CrossOverE.ENABLED:
                    newTestSettingCU.Crossover = uiSwitchButtonCrossOver.Checked ? CrossOverE.ENABLED : CrossOverE.DISABLED;
                    break;
            }
            
            // The device's auto-test-on-connect is toggled directly before the settings are
            // stored, so it takes effect even though the same value is also persisted.
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ToggleAutoTestOnConnection(newTestSettingCU.StartAutoTestOnConnect);
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(newTestSetting);
            // The remote push runs after the local store, so remote peers receive the settings
            // just written.
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            if (gobackUIState)
            {
                mIStateMachineController.BackPrevUIState();

            }
        }
        /// <summary>
        /// Rebuilds every switch from stored settings and device rules; it is re-run on refresh, so
        /// each branch sets both states explicitly rather than relying on what an earlier pass
        /// left.
        /// </summary>
        private void ReflectManagedTestSettingsToView()
        {
            lock (lock_obj)
            {
                #region Fetch Data

                ConsolidatedSettings consolidatedSetting =
                    mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

                TestSettingsDataCu testSettingCopperUnit = consolidatedSetting.TestSettingsCu;

                DualDeviceInfoManaged dualDeviceInfo = mAbstractActionController.ModelMediatorFacade
                    .DalrovoFacade
                    .Common
                    .GetManagedDualDeviceInfo();

                SYNELOR_ProbeType probeType = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID();
                
                #endregion


                // Re-enabled first because a previous pass may have disabled it; the rule below
                // disables it again when needed.
                uiSwitchButtonLocator.Enabled = true;

                // When the locator is disallowed for this device and limit standard, the switch is
                // shown unchecked and disabled, so a later OK stores LocatorEnabled = false even
                // if it was true.
                if (mAbstractActionController.ModelMediatorFacade.TestingRules.Copper_IsLocatorShouldBeDisabled(dualDeviceInfo, testSettingCopperUnit.limitDbData.LimitStd))
                {
                    uiSwitchButtonLocator.Checked = false;
                    optionLabelLocator.Enabled = false;
                    uiSwitchButtonLocator.Enabled = false;
                }
                else
                {
                    optionLabelLocator.Enabled = true;
                    uiSwitchButtonLocator.Checked = testSettingCopperUnit.LocatorEnabled;
                }




                // If the 3/4 dB rule cannot be assigned, the switch is hidden and unchecked, so
                // saving stores ThreeDbRuleEnabled = false.
                if (mAbstractActionController.ModelMediatorFacade.TestingRules.Copper_Is3db4dbCanBeAssigned(dualDeviceInfo))
                {
                    uiSwitchButtondBRule.Checked = testSettingCopperUnit.ThreeDbRuleEnabled;
                    optionLabeldBRule.Enabled = true;
                    uiSwitchButtondBRule.Visible = true;

                }
                else
                {
                    uiSwitchButtondBRule.Checked = false;
                    optionLabeldBRule.Enabled = false;
                    uiSwitchButtondBRule.Visible = false;
                }

                
                // When this rule returns false the DCRU and shield rows are shown and enabled, and
                // when true they are hidden and unchecked.
                if (!mAbstractActionController.ModelMediatorFacade.TestingRules.Copper_IsDCRUP2PShieldTesting_ShouldBeDisabled(dualDeviceInfo))
                {
                    optionLabelDCRUP2P.Enabled = true;
                    optionLabelShieldTest.Enabled = true;
                    uiSwitchButtonDCRUP2P.Visible = true;
                    uiSwitchButtonShieldTest.Visible = true;
                    uiSwitchButtonDCRUP2P.Checked = testSettingCopperUnit.DCRUP2PTestEnabled;
                    // With AC wiremap (PoE) on, shield test is shown off regardless of its stored
                    // value, matching the PoE/shield exclusion enforced by the switch handlers.
                    if(testSettingCopperUnit.ACWiremapEnabled)
                    {
                        uiSwitchButtonShieldTest.Checked = false;
                    }
                    else
                    {
                        uiSwitchButtonShieldTest.Checked = testSettingCopperUnit.ShieldIntegrityTestEnabled;
                    }
                    
                }
                else
                {
                    optionLabelDCRUP2P.Enabled = false;
                    optionLabelShieldTest.Enabled = false;
                    uiSwitchButtonDCRUP2P.Visible = false;
                    uiSwitchButtonShieldTest.Visible = false;
                    uiSwitchButtonShieldTest.Checked = false;
                    uiSwitchButtonDCRUP2P.Checked = false;
                }

                

                // These three probe types hide both the T568 pairing switch and the TERA switch,
                // along with the T568 prefix label.
                if (probeType == SYNELOR_ProbeType.PROBE_M12 ||
                    probeType == SYNELOR_ProbeType.PROBE_INDUSTRIAL ||
                    probeType == SYNELOR_ProbeType.PROBE_TERA_CHANNEL)
                {
                    uiSwitchButtonCablePairType.Visible = false;
                    uiSwitchButtonTERAWiremap.Visible = false;
                    uiLabelT568.Visible = false;
                    optionLabelTERAWiremap.Enabled = false;
                    optionLabelCablePairingType.Enabled = false;
                }
                else
                {
                    uiSwitchButtonCablePairType.Visible = true;
                    uiSwitchButtonTERAWiremap.Visible = true;
                    uiLabelT568.Visible = true;
                    optionLabelTERAWiremap.Enabled = true;
                    optionLabelCablePairingType.Enabled = true;
                }
                
                // The pairing row's Label is cleared on every pass.
                optionLabelCablePairingType.Label = "";
                // Checked states are set even when the switches are hidden, so a save with those
                // probes writes back the stored TERA and pairing values. Any pairing type other
                // than T568B shows as unchecked, the T568A picture.
                uiSwitchButtonTERAWiremap.Checked = testSettingCopperUnit.TERAWiremapEnabled;
                if (testSettingCopperUnit.CablePairingType == CablePairingTypeE.T568B)
                {
                    uiSwitchButtonCablePairType.Checked = true;
                }
                else
                {
                    uiSwitchButtonCablePairType.Checked = false;
                }

                // Skipped for the three probes above because handleTERAEnableevent would make the
                // pairing switch and label visible again whenever TERA is off.
                if (probeType != SYNELOR_ProbeType.PROBE_M12 &&
                    probeType != SYNELOR_ProbeType.PROBE_INDUSTRIAL &&
                    probeType != SYNELOR_ProbeType.PROBE_TERA_CHANNEL)
                {
                    handleTERAEnableevent();
                }
                
                uiSwitchButtonMarginalPassFail.Checked = testSettingCopperUnit.MarginalPassFailEnabled;
                uiSwitchButtonDisableWiremap.Checked = !testSettingCopperUnit.WiremapEnabled;
                uiSwitchButtonAutotestOnConnection.Checked = testSettingCopperUnit.StartAutoTestOnConnect;
                uiSwitchButtonPoE.Checked = testSettingCopperUnit.ACWiremapEnabled;
                uiSwitchButtonDirectAttach.Checked = testSettingCopperUnit.DirectAttachEnabled;
                uiSwitchButtonSavePhaseData.Checked = testSettingCopperUnit.SavePhaseDataEnabled;
                uiSwitchButtonSEtest.Checked = testSettingCopperUnit.SingleEndedTestEnabled;
                uiSwitchButtonSaveTestResult.Checked = testSettingCopperUnit.CuTestOptionSaveResult;
                // GRAYED_OUT_AND_DISABLED also turns off AutoCheck, so tapping the switch cannot
                // turn it on and cannot reach the crossover handler.
                switch (testSettingCopperUnit.Crossover)
                {
                    case CrossOverE.GRAYED_OUT_AND_DISABLED:
                        optionLabelCrossOver.Enabled = false;
                        uiSwitchButtonCrossOver.Checked = false;
                        uiSwitchButtonCrossOver.AutoCheck = false;
                        break;
                    case CrossOverE.DISABLED:
                        uiSwitchButtonCrossOver.Checked = false;
                        optionLabelCrossOver.Enabled = true;
                        uiSwitchButtonCrossOver.AutoCheck = true;
                        break;
                    case CrossOverE.ENABLED:
                        uiSwitchButtonCrossOver.Checked = true;
                        optionLabelCrossOver.Enabled = true;
                        uiSwitchButtonCrossOver.AutoCheck = true;
                        break;
                }
                

                // On a remote unit these switches stop toggling on tap while keeping their
                // displayed state; this runs after all Checked assignments above, so it does not
                // interfere with them.
                if (!mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
                {
                    var switches = new UISwitchButton[]
                    {
                        this.uiSwitchButtonAutotestOnConnection, this.uiSwitchButtondBRule,
                        this.uiSwitchButtonDirectAttach, uiSwitchButtonDisableWiremap, uiSwitchButtonTERAWiremap, uiSwitchButtonLocator,
                        this.uiSwitchButtonMarginalPassFail, this.uiSwitchButtonPoE, this.uiSwitchButtonSavePhaseData,
                        this.uiSwitchButtonSaveTestResult, this.uiSwitchButtonCablePairType, this.uiSwitchButtonCrossOver, this.uiSwitchButtonDCRUP2P, this.uiSwitchButtonShieldTest
                    };

                    foreach (var uiSwitchButton in switches)
                    {
                        uiSwitchButton.AutoCheck = false;
                    }

                }

                // On Evtara units in workflow mode every listed switch is disabled.
                // isSwitchEnabled is always false inside this branch, and the disabled image is
                // set to the current on or off picture so the locked switch still shows its value.
                if (mAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsEvtara())
                {
                    bool currentUserIsWorkflow = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData()
                        .IsWorkflowMode();
                    if (currentUserIsWorkflow)
                    {
                        bool isSwitchEnabled = !currentUserIsWorkflow;
                        var switches = new UISwitchButton[]
                        {
                            this.uiSwitchButtonLocator, this.uiSwitchButtonCablePairType,
                            this.uiSwitchButtonAutotestOnConnection, this.uiSwitchButtonDirectAttach,
                            this.uiSwitchButtonPoE, this.uiSwitchButtonCrossOver, this.uiSwitchButtonDCRUP2P, this.uiSwitchButtonShieldTest, uiSwitchButtonTERAWiremap, 
                            this.uiSwitchButtonDisableWiremap, this.uiSwitchButtonMarginalPassFail, this.uiSwitchButtonSavePhaseData,
                            this.uiSwitchButtondBRule, this.uiSwitchButtonSaveTestResult
                        };
                        foreach (var uiSwitchButton in switches)
                        {
                            uiSwitchButton.DisabledCheckBoxImage = uiSwitchButton.Checked ? uiSwitchButton.CheckedBoxImage : uiSwitchButton.UncheckedBoxImage;
                            uiSwitchButton.Enabled = isSwitchEnabled;
                        }
                    }
                }
                else
                {

                    // On other units the TERA switch is hidden again even though the probe branch
                    // above may have made it visible, and its row is removed from the section. The
                    // Contains check keeps repeated passes from failing, but the row is never
                    // added back for this instance.
                    uiSwitchButtonTERAWiremap.Visible = false;

                    if (optionSectionTestOptionGeneral.Items.Contains(optionLabelTERAWiremap))
                        optionSectionTestOptionGeneral.Items.Remove(optionLabelTERAWiremap);
                }
            }
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Saves and returns to the previous UI state; attached only on a local unit.
        /// </summary>
        private void uiButtonOk_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            SendGuiTestSettingsToManagedSettings(true);

        }

        /// <summary>
        /// Only the General option view's home-page state is checked. At home it leaves the view
        /// and clears the General selection; otherwise it returns that view to its home page and
        /// stays.
        /// </summary>
        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            if (uiOptionViewTestOptionGeneral.HomePageSelected)
            {
                mIStateMachineController.BackPrevUIState();
                uiOptionViewTestOptionGeneral.SelectedItem = OptionLabel.Empty;

            }
            else
            {
                uiOptionViewTestOptionGeneral.BackToHomePage();
            }
        }
        #endregion

        #region Control Interface Implementation

        /// <summary>
        /// Called before each showing: OK is disabled and its image removed when the unit is remote
        /// or in workflow mode. The view is then reset to the General tab and empty selections
        /// before the stored settings are reflected, so a previous visit's state does not carry
        /// over.
        /// </summary>
        public void SetupBeforeShow()
        {
            bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            LabelSettingsData labelSettings = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();
            if (!isLocal || (isLocal && labelSettings.IsWorkflowMode()))
            {
                uiButtonOk.Image = null;
                uiButtonOk.Enabled = false;
            }
            else
            {
                uiButtonOk.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
                uiButtonOk.Enabled = true;
            }
            uiOptionViewTestOptionGeneral.BackToHomePage();
            // Selecting index 0, the General page, does not trigger the Lab password prompt.
            uiTabPanelTestOption.SelectedIndex = 0;
            uiOptionViewTestOptionGeneral.Select(OptionLabel.Empty);
            uiOptionViewTestOptionLab.Select(OptionLabel.Empty);

            ReflectManagedTestSettingsToView();
        }

        /// <summary>
        /// Delegates to ViewUtility with the same reflection used in SetupBeforeShow, so both paths
        /// share the lock and rules.
        /// </summary>
        public void AutoRefreshDisplay()
        {

            ViewUtility.AutoRefreshDisplayIfVisible(ReflectManagedTestSettingsToView,this);

        }

        /// <summary>
        /// Re-themes the tab panel, option views and tab pages, then reloads the localized texts;
        /// both sections share one title string.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {

            
            #region UI Elements Change Font


            ThemeManager.applyUITabPanelTheme(uiTabPanelTestOption);

            ThemeManager.applyUIOptionViewTheme(uiOptionViewTestOptionGeneral);
            ThemeManager.applyUIOptionViewTheme(uiOptionViewTestOptionLab);

            #endregion



            
            #region UI Elements Change Text

            string commonTestOptionText = langMgr.GetString(LanguageKey.CU_TestOptionSectionTitle);
            optionSectionTestOptionGeneral.Text = commonTestOptionText;
            optionSectionTestOptionLab.Text = commonTestOptionText;
            optionLabelLocator.Text = langMgr.GetString(LanguageKey.CU_LocatorEnabled);
            // The extra numeric argument is passed to GetString for this key and for the auto-test
            // key below.
            optionLabelCablePairingType.Text = langMgr.GetString(LanguageKey.CU_CablePairType, 27);
            optionLabelMarginalPassFail.Text = langMgr.GetString(LanguageKey.CU_MarginalPassFail);
            this.optionLabeldBRule.Text = langMgr.GetString(LanguageKey.CU_3Db4dbRule);
            optionLabelDisableWiremapTest.Text = langMgr.GetString(LanguageKey.CU_WiremapTestDisable);
            optionLabelAutotestOnConnection.Text = langMgr.GetString(LanguageKey.CU_AutoTestOnConnect, 32);
            optionLabelPoE.Text = langMgr.GetString(LanguageKey.CU_AcWireMap);
            optionLabelDirectAttach.Text = langMgr.GetString(LanguageKey.CU_DirectAttach);
            optionLabelCrossOver.Text = langMgr.GetString(LanguageKey.CU_CrossOver);
            optionLabelDCRUP2P.Text = langMgr.GetString(LanguageKey.CU_DCRUP2P);
            optionLabelShieldTest.Text = langMgr.GetString(LanguageKey.CU_ShieldTest);
            optionLabelSavePhaseData.Text = langMgr.GetString(LanguageKey.CU_SavePhaseData);

            ThemeManager.applyUITabPageTheme(this.uiTabPageTestOptionGeneral);
            ThemeManager.applyUITabPageTheme(this.uiTabPageTestOptionLab);

            this.uiTabPageTestOptionGeneral.Text = langMgr.GetString(LanguageKey.CU_TestOption);
            this.uiTabPageTestOptionLab.Text = langMgr.GetString(LanguageKey.CU_Lab);
            optionLabelSEtest.Text = langMgr.GetString(LanguageKey.CU_SingleEndedTest);


            #endregion

        }

        #endregion

        /// <summary>
        /// With TERA checked, the pairing switch is hidden, made non-toggling and its label
        /// disabled, because saving ignores it and stores TERA; unchecking TERA restores all four.
        /// </summary>
        private void handleTERAEnableevent()
        {
            if(uiSwitchButtonTERAWiremap.Checked == true)
            {

                uiSwitchButtonCablePairType.AutoCheck = false;
                optionLabelCablePairingType.Enabled = false;
                uiSwitchButtonCablePairType.Visible = false;
                uiLabelT568.Visible = false;
            }
            else
            {
               
                uiSwitchButtonCablePairType.AutoCheck = true;
                optionLabelCablePairingType.Enabled = true;
                uiSwitchButtonCablePairType.Visible = true;
                uiLabelT568.Visible = true;

            }
        }
        /// <summary>
        /// Wired in the designer, so it runs on every platform, local or remote.
        /// </summary>
        private void uiSwitchButtonTERAWiremap_CheckedChanged(object sender, EventArgs e)
        {
            handleTERAEnableevent();
        }

        /// <summary>
        /// PoE and shield test exclude each other. Each handler acts only when its own switch
        /// becomes checked and only ever unchecks the other, so the pair cannot keep toggling each
        /// other.
        /// </summary>
        private void uiSwitchButtonPoE_CheckedChanged(object sender, EventArgs e)
        {
            if (uiSwitchButtonPoE.Checked)
            {
                uiSwitchButtonShieldTest.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the PoE handler: turning shield test on clears PoE.
        /// </summary>
        private void uiSwitchButtonShieldTest_CheckedChanged(object sender, EventArgs e)
        {
            if (uiSwitchButtonShieldTest.Checked)
            {
                uiSwitchButtonPoE.Checked = false;
            }
        }

    }//end class
}//end namespace

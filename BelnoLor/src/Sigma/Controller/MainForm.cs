/*
 * Builds and runs the unit's single full-screen form and drives its start-up and screen switching.
 * The constructor works in a fixed order: files and directories, unit info, then the controller
 * and state machine. The LED animation thread runs while every view is built through a strategy
 * and the hardware and events are set up. The first screen comes last. After that, screens change
 * only through OnUIStateChanged, which the state machine reaches on the UI thread. It hides the
 * old view, configures and shows the new one, and moves after-hide and after-show work to the
 * thread pool. Key releases and remote autotest requests go to the touch-lens handler chosen in
 * the constructor.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.State;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using BelnoLor;
using BelnoLor.Autotest;
using BelnoLor.Base;
using BelnoLor.Common;
using BelnoLor.Data;
using BelnoLor.Setup;
using BelnoLor.Setup.Profile;
using BelnoLor.Setup.SystemSettings;
using BelnoLor.Setup.TestSettings;
using BelnoLor.Skins;
using BelnoLor.Tools;
using Renvaren.Controls.Keyboard;

#endregion


namespace Sigma.Controller
{
    public partial class MainForm : Form, IViewMasterView, IControllerTouchLensOperation, IChangeLanguage, ITouchlensRestriction
    {
        #region "constructor"

        /// <summary>
        /// Order matters. InterfacesSetup must come before the running-light thread, which drives
        /// LEDs through the controller, and before initCopperUIControls, which hands the controller
        /// to the views. PostInterfaceSetup marks the controller ready, after which keys are
        /// accepted. The touch-lens statics are set before the handler is created, and the first
        /// screen is chosen last: the EULA if required, otherwise Autotest_MPO for a remote unit
        /// with an MPO probe and TouchLens_Setup for every other unit.
        /// </summary>
        public MainForm()
        {
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(272, 480);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            // The unit's screen starts at the screen's origin, where the boxes and keyboards place
            // themselves; Mono would put the form at its own default spot.
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;
            TopMost = false;
            ResumeLayout(false);
            // The empty form is shown and the message queue pumped once before the splash screen
            // appears over it for the long set-up.
            Show();
            Refresh();
            Application.DoEvents();

            var splashScreen = new SplashScreen();
            splashScreen.Refresh();
            splashScreen.Show();
            Application.DoEvents();
            splashScreen.Refresh();
            MemoryHelper.SetMemory(84);
            Application.DoEvents();
            InitializeComponent();

            IFileInitializer initializer = null;

            // Missing data files and directories are created, and first-upgrade deletions applied,
            // before unit info is read from file.
            initializer = new FileInitializerv1();
            initializer.GenerateInitializedFilesIfNeeded();
            new DirectoryInitializerv1().InitDirectories();
            Factory_RestoreFactorySettings.DefaultFactorySetting.DeletionsIfFirstUpgrade();
            int count = 0;

            // Each LogTime call labels a step with the next counter value, 0, 1, 2 and so on, so
            // the gaps between entries time each phase.
            itimeperflogger = TimePerfLoggerFactory.DefaultPerformanceLogger;
            itimeperflogger.LogTime((count ++).ToString());
            var unitInfo = new UnitInformation();
            var unitInfodata = unitInfo.GetUnitInfoFromFile();
            itimeperflogger.LogTime((count ++).ToString());

            // The unit info read from file decides whether the controller treats this unit as
            // local.
            InterfacesSetup(unitInfodata);
            itimeperflogger.LogTime((count ++).ToString());

            initEvents();
            itimeperflogger.LogTime((count ++).ToString());

            //turn on the running light thread
            StartRunningLightThread();
            itimeperflogger.LogTime((count ++).ToString());

            // Views are built while the LEDs animate. The strategy chosen inside decides which
            // view fields exist for the rest of the run.
            initCopperUIControls(unitInfodata);
            itimeperflogger.LogTime((count ++).ToString());

            // Initializes the hardware layer and marks the controller ready.
            // StopRunningLightThread then blocks until the LED thread ends and leaves the setup
            // LED on.
            PostInterfaceSetup();
            itimeperflogger.LogTime((count ++).ToString());
            //turn off the running lights
            StopRunningLightThread();

            itimeperflogger.LogTime((count ++).ToString());

            // The LCD stays off while the splash screen is removed and the first screen is
            // prepared. It is turned back on only after the initial state is set.
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOffLcd();

            splashScreen.Close();
            splashScreen.Dispose();

            Show();
            Refresh();
            // to keep DateTime Step past through Loading Splash Screen
            Application.DoEvents();
            Refresh();
            
            itimeperflogger.LogTime((count ++).ToString());
            // Runs after the splash is gone, so the pagination view is painted once on the real
            // form.
            PreloadToggleVisibleForm();
            itimeperflogger.LogTime((count ++).ToString());

            // Applies the stored language to the language manager and to every dynamic control.
            // The lower level is not told again, because PostInterfaceSetup already sent it the
            // same stored language.
            mAbstractActionController.ControllerFacade.LanguageChange.ChangeLanguage(mAbstractActionController.ModelMediatorFacade.
                ManagedSystemSetting.FetchData().currentLanguage, true, false);
            mAbstractActionController.ViewOps.SetViewBatteryReading();

            // Static fields shared by every touch-lens handler; they must be set before either
            // handler below is created.
            ABaseTouchlensInput.GetAbstractGenericActionController(mAbstractActionController);
            ABaseTouchlensInput.SetMainForm(this);

            // When the EULA must be shown it appears first and the normal first screen is skipped,
            // but the handler is still chosen.
            bool shouldShowEulaRightAway = mAbstractActionController.ModelMediatorFacade.EulaViewMind.IsShowEula();

            if (shouldShowEulaRightAway)
            {
                mIStateMachineController.SetCurrentState(UIStates.EulaUiWOBackButton, true);
            }

            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsMPOProbe() && !mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                mAbstractTouchLensInput = new MPOTouchLensInput();
                if (!shouldShowEulaRightAway)
                {
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(
                        WireXpertLedEnum.LED_AUTOTEST);
                    mIStateMachineController.SetCurrentState(UIStates.Autotest_MPO);
                }
            }
            else
            {
                mAbstractTouchLensInput = new StandardTouchLensInput();
                if (!shouldShowEulaRightAway)
                {
                    mIStateMachineController.SetCurrentState(UIStates.TouchLens_Setup);
                }
            }

            // Handlers are attached only after the first screen is set.
            Closing += MainForm_Closing;
            LostFocus += MainForm_LostFocus;
            Focus();

            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnLcd();
            DebuggerFactory.DefaultDebugger.WriteLine("Now App Is Ready!");
            // Tells the lower layer the application is ready, once the LCD is on and the first
            // screen is chosen.
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.AppIsReady();


            // The calibration due date is checked on a pool thread after a 500 ms sleep, started
            // through ThreadPoolHelper.StaticStartJoin.
            DelegateVoidReturnVoidParam delegateVarCheckCalibrationDueDate = () =>
            {
                Thread.Sleep(500);
            
                mAbstractActionController.ModelMediatorFacade.CalibrationOps.VerifyCalibrationDueDate();

            };
            ThreadPoolHelper.StaticStartJoin(delegateVarCheckCalibrationDueDate);

            // The set-reference page gets COPPER or FIBER mode from the boot type; any other boot
            // type leaves it as it is.
            if (
                mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp ==
                UnitInfoOnBootUp.Copper)
            {
                uiToolsSetReferencePage.setStrategy(SetRefState.COPPER);
            }
            else if (
                mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp ==
                UnitInfoOnBootUp.Fiber)
            {
                uiToolsSetReferencePage.setStrategy(SetRefState.FIBER);
            }
        }

        #endregion

        /// <summary>
        /// Re-shows the form whenever it loses focus while hidden.
        /// </summary>
        void MainForm_LostFocus(object sender, EventArgs e)
        {
            if (!(Visible))
            {
                Show();
                Refresh();
            }

        }


        /// <summary>
        /// Called with changeAllDynamicControls false from initCopperUIControls, before the views
        /// exist, and with true from the constructor once they do. callLowerLevelLanguageChange
        /// decides whether the hardware layer also gets the language. The theme font is recomputed
        /// before the controls are updated, so they use the new font.
        /// </summary>
        public void ChangeLanguage(LanguageID lang, bool changeAllDynamicControls, bool callLowerLevelLanguageChange)
        {
            if (callLowerLevelLanguageChange)
            {
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ChangeLanguage(lang);
            }
            mAbstractActionController.ModelMediatorFacade.LanguageMgrController.ChangeLanguage(lang);

            CommonView.SetThemeManagerFontBasedFromCurrentFontString();
            if (changeAllDynamicControls)
            {
                ThemeChangeDynamicAllControls();
            }
            if (mAbstractActionController.ViewKeyboardInputBox != null)
            {
                mAbstractActionController.ViewKeyboardInputBox.ChangeLanguage(lang);
            }
        }


        void MainForm_Closing(object sender, CancelEventArgs e)
        {
        }

        #region "Events"

        /// <summary>
        /// @LaunchEvent
        /// </summary>
        private void initEvents()
        {
            // MainForm_KeyDown is attached to KeyUp, so each key acts on release. KeyPreview, set
            // in InitializeComponent, lets the form receive keys before its child controls.
            KeyUp += MainForm_KeyDown;
        }

        /// <summary>
        /// when the autotest button is pressed by the user manually or remotely
        /// </summary>
        /// <param name="isKeyPressManually">indicate if pressed manually or remotely</param>
        public void InitiateAutoTestFromEvent(bool isKeyPressManually)
        {
            // Builds an F2 event carrying the caller's manual flag, so a remote request goes
            // through the same checks as the autotest key. The handlers tell the two apart by that
            // flag.
            if (!btouchlenEnableFlag)
            {
                //We do not want to process the event.
                return;
            }
            var keyDownEvt = new KeyEventData(Keys.F2, isKeyPressManually);
            mAbstractTouchLensInput.ProcessTouchLensInputWithLock(keyDownEvt);
        }

        /// <summary>
        /// @LaunchEvent
        /// handling buttons
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">param</param>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (!btouchlenEnableFlag)
            {
                //We do not want to process the event.
                return;
            }

            // The handler is null until late in the constructor, and keys that arrive before then
            // are dropped. Keys from the keyboard are always marked manual.
            if (mAbstractTouchLensInput != null)
            {
                var keyDownEvt = new KeyEventData(e.KeyCode, true);
                mAbstractTouchLensInput.ProcessTouchLensInputWithLock(keyDownEvt);
            }
        }

        /// <summary>
        /// for a file to disable touchlens fuction while hardware debugging/
        /// </summary>
        /// <param name="b"></param>
        public void SetTouchlensEnableFlag(bool b)
        {
            // Affects both entry points above; the handler and the lower layer are not told.
            btouchlenEnableFlag = b;
        }


        #endregion

        #region "Initialization"
        /// <summary>
        /// Creates the controller and the state machine for this unit and hands them to the parts
        /// that use them; the views get them in initCopperUIControls.
        /// </summary>
        private void InterfacesSetup(UnitInfoData unitinfodata)
        {
            // The controller is told whether this unit is local, judged from the device type in
            // the unit info file.
            mAbstractActionController = new AbstractGenericActionController(unitinfodata.deviceInfoType == SYNELOR_DeviceType.DEVICE_LOCAL);
            mAbstractActionController.ViewUtilityController = new ViewUtilityController(this);
            mAbstractActionController.ControllerFacade.LanguageChange = this;
            mAbstractActionController.StrategyAutotestDataToGuiManager = new StrategyAutotestDataToGuiManagerV1(mAbstractActionController.ModelMediatorFacade.TestResultsContainer);
            mAbstractActionController.StrategyAutotestDataToGuiManager.WiremapBitmapManager = new WiremapBmpManager(this);
            mAbstractActionController.InterfaceSwitchingManager = new InterfaceSwitchingManagerFacade(mAbstractActionController);
            // The communication device and the display switcher are both set from the boot type
            // before the state machine exists.
            mAbstractActionController.StrategyChanger.ChangeSigmaCommunication(
                new Sigma.Model.Communications.SigmaCommDevice(mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp));
            // Copper, Fiber and MPO have the same values in UnitInfoOnBootUp and TestTypeGroup.
            mAbstractActionController.InterfaceSwitchingManager.DisplaySwitcher.Switch(
                (TestTypeGroup)mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp);

            // Every state change goes through OnUIStateChangedWithBeginInvoke, so views are
            // switched on the UI thread whatever thread sets the state.
            mIStateMachineController = new StateMachineV1(OnUIStateChangedWithBeginInvoke);
            mAbstractActionController.ModelMediatorFacade.StateMachineController = mIStateMachineController;
            mAbstractActionController.SigmaHelp = new SigmaHelp(mIStateMachineController);

            // Registering the shared event controller as observer routes lower-layer events to the
            // controller.
            mEventController = EventController.getUniqueInstance();
            mEventController.SetActionController(mAbstractActionController);
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.RegisterObserver(mEventController);
            BelnoLorProgram.SetDalrovoDllCommon(mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common);
            // Databases are initialized here, before any view is built.
            mAbstractActionController.DatabaseControllerOps.InitDbs();
            mAbstractActionController.ModelMediatorFacade.ComplexCloudController = new Sigma.Model.Mediator.OrioleCloudController(
                mAbstractActionController.ModelMediatorFacade, mAbstractActionController.ModelMediatorFacade.LimitLoader, mAbstractActionController);
        }

        /// <summary>
        /// later to implement for other 
        /// 
        /// </summary>
        /// <param name="unitinfodata"></param>
        private void initCopperUIControls(UnitInfoData unitinfodata)
        {
            // isCopper holds UnitInfo.IsLocal(). Local units get LightGrayTheme and remote units
            // BlackTheme, and that theme goes to the message box, text boxes, saving helper and
            // CommonView. CommonView's controller, state machine and theme are set before InitUIs
            // creates the views, and the views are wired into the controller afterwards.
            bool isCopper = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            int count = 0;
            itimeperflogger.LogTime("initCopperUIControls " + (count ++));

            itimeperflogger.LogTime("initCopperUIControls " + (count ++));

            // UPDATE: Theme Selection: This line is moved from InterfacesSetup due 
            // to Initialise issues. I think theme selection should have been initialised
            // somewhere else but unfortunately had to be initialised here.
            AbstractSkinTemplate themes;
            if (!isCopper)
            {
                themes = new BlackTheme();
            }
            else
            {
                themes = new LightGrayTheme();
            }
            UINetworkLimitTemplate.SetAbstractSkinTemplate(
                themes);

            // The message box is built with the form and the theme, so it matches the chosen skin.
            ISigmaMessageBox lSigmaMessageBox = new SigmaMessageBoxV2(new WXMessageBoxV2(this, themes), this, themes);
            mAbstractActionController.ModelMediatorFacade.SigmaMessageBox = lSigmaMessageBox;

            //Get state Changer so we can register a change in success
            mAbstractActionController.StrategyChanger.ChangeMasterView(this);
            #region general definition, preloading all UserControls

            InputMultiLineTextBox.SetAbstractSkinTemplate(themes);
            // The saving helper is one shared instance. It serves as test button, finish
            // notification and header updater in the wiring below.
            AutotestCommonSavingv2 lAutotestCommonSavingv2 = AutotestCommonSavingv2.GetInstance();
            lAutotestCommonSavingv2.SetAbstractSkinTemplate(themes);
            lAutotestCommonSavingv2.SetAbstractActionController(mAbstractActionController);
            IAutotestCommonSaving lAutotestCommonSaving = lAutotestCommonSavingv2;
            lAutotestCommonSaving.SetParentForm(this);
            mAbstractActionController.AutotestCommonSaving = lAutotestCommonSaving;

            // Plot colors are set only for a local unit whose boot type is copper.
            if (isCopper &&
                mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper)
            {
                mAbstractActionController.ModelMediatorFacade.GraphViewMind.SetPlotColorArray(themes.getPlotChartColor());
            }

            itimeperflogger.LogTime("initCopperUIControls " + (count ++));

            itimeperflogger.LogTime("initCopperUIControls " + (count ++));

            // Set default background/Font/color theme
            CommonView.SetAbstractActionController(mAbstractActionController);
            CommonView.SetStateMachineController(mIStateMachineController);
            CommonView.SetAbstractThemeManager(themes);
            // English is applied first without touching controls or the lower level. The stored
            // language replaces it later in the constructor.
            mAbstractActionController.ControllerFacade.LanguageChange.ChangeLanguage(LanguageID.English, false, false);

            // 
            // Factory methods and flow control templates supports copper and fiber and mpo 
            //

            ABaseMainFormStrategy ui_initAllViewStrategy = getIMainFormStrategy();
            // InitUIs creates every view field used below; a field its strategy skips is passed on
            // as null.
            ui_initAllViewStrategy.InitUIs();

            #endregion

            #region "view hookup"

            itimeperflogger.LogTime("initCopperUIControls Hookup" + (count ++));
            mAbstractActionController.StrategyChanger.ChangeTopBarView(uiHeaderStatusBar);
            // Views refreshed automatically: the storage menu for local units; the test settings,
            // test options, header, system settings and data menu for remote units; and the four
            // after this branch for both.
            if (isCopper)
            {
                mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiStorageMenu);

            }
            else
            {

                mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiTestSettingsMenu);
                mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiTestOptionMenu);
                mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiHeaderStatusBar);
                mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiSystemSettingMenu);
                mAbstractActionController.StrategyChanger.AddAutoRefreshViewData(uiDataMenuMain);
            }

            mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiMainSetupMenu);
            mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiBatteryMenu);
            mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiToolsInspectionProbe);
            mAbstractActionController.StrategyChanger.AddAutoRefreshViews(uiDeviceInfoMenu);

            mAbstractActionController.StrategyChanger.AddIViewTestButton(lAutotestCommonSaving);
            mAbstractActionController.StrategyChanger.ChangeAutotestEventFinishNotification(lAutotestCommonSaving);
            mAbstractActionController.StrategyChanger.AddAutotestUpdateHeaders(lAutotestCommonSaving);
            mAbstractActionController.StrategyChanger.ChangeTouchLensOperation(this);

            // Both keyboard modes wrap the same rescoCustomKeyb control.
            ABaseViewKeyboard.SetParentForm(this);
            IViewKeyboardInputBox lViewKeyboardInputBox = new ViewKeyboardInputBox(mAbstractActionController, this);
          
            lViewKeyboardInputBox.AddKeyBoard(KeyboardMode.Full, new RescoFullKb(rescoCustomKeyb));
            lViewKeyboardInputBox.AddKeyBoard(KeyboardMode.Numeric, new RescoNumericKb(rescoCustomKeyb));
          
            mAbstractActionController.ChangeKeyBoardViewInputBox(lViewKeyboardInputBox);
            // The pagination view also serves as the data list that touch-lens handling clears and
            // reloads.
            mAbstractActionController.DataViewList = uiDataMenuResultsPagination;
            // Tool views are registered with the controller, some of which this strategy may not
            // have built.
            mAbstractActionController.StrategyChanger.ChangeViewLearnNvp(uiToolsLearnNVP);
            mAbstractActionController.StrategyChanger.ChangeViewInspectionProbe(uiToolsInspectionProbe);
            mAbstractActionController.StrategyChanger.ChangeViewPowerMeter(uiToolsFiberPowerMeter);
            mAbstractActionController.StrategyChanger.ChangeViewMPOReference(uiToolsMPOReference);
            mAbstractActionController.StrategyChanger.ChangeViewSetReferenceUpdate(uiToolsSetReferencePage);
            #endregion

            itimeperflogger.LogTime("initCopperUIControls Datatablepreload" + (count ++));

            // Local units preload the setup menu's data tables during start-up, through the
            // PreloadDataTables menu type.
            if (isCopper)
            {
                uiTestMenuSetupTypeA.resetSetupMenu(SetupMenuType.PreloadDataTables);

                itimeperflogger.LogTime("initCopperUIControls Datatablepreload" + (count ++));

            }

            // @003I - Add more detailed logging.
            itimeperflogger.LogTime("initCopperUIControls Datatablepreload done" + (count ++));
        }

        /// <summary>
        /// Makes each listed view visible, pumps the message queue so it paints, then hides it
        /// again, so it has been painted once before the user opens it.
        /// </summary>
        private void PreloadToggleVisibleForm()
        {
            CommonView[] mControlsToToggleVisibility = new CommonView[] { 
            
                uiDataMenuResultsPagination,

            };

            foreach (CommonView commonView in mControlsToToggleVisibility)
            {
                commonView.Visible = true;
                Refresh();
                Application.DoEvents();
                commonView.Visible = false;
            }
        }

        /// <summary>
        /// Order: lower-level initialize and its event thread, controller ops, the lower-level
        /// language, event monitoring, then the ready state that ProcessTouchLensInput waits for.
        /// Local units then load data views, push the test settings down, subscribe to later
        /// changes and set up Wi-Fi. Autotest restrictions are created for every unit.
        /// </summary>
        private void PostInterfaceSetup()
        {
            IEventController lEventController = mEventController;
            int count = 0;
            itimeperflogger.LogTime("PostInterfaceSetup " + (count ++));
            itimeperflogger.LogTime("PostInterfaceSetup " + (count ++));

            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.Initialize();
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.InitializeEventThread();
            itimeperflogger.LogTime("PostInterfaceSetup " + (count ++));

            mAbstractActionController.ControllerOps.Initialize();
            SystemSettingsData lSystemSettingsData = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ChangeLanguage(lSystemSettingsData.currentLanguage);
            itimeperflogger.LogTime("PostInterfaceSetup " + (count ++));

            lEventController.StartEventMonitoring();
            // From here on ProcessTouchLensInput accepts keys.
            mAbstractActionController.ControllerOps.SetControllerReadyState(true);
            itimeperflogger.LogTime("PostInterfaceSetup " + (count ++));

            mAbstractActionController.ControllerOps.SetControllerReadyState(true);
            itimeperflogger.LogTime("PostInterfaceSetup " + (count ++));

            // Only a local unit loads data views, pushes test settings to the lower layer and
            // connects to a stored Wi-Fi profile.
            bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            if (isLocal)
            {
                mAbstractActionController.ModelMediatorFacade.DataViewDataManager.Invalidate();
                mAbstractActionController.ModelMediatorFacade.DataViewDataManager.Update();
                mAbstractActionController.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                // Each later change of the stored test settings reaches the lower layer at once,
                // through the autotest ops in use then.
                mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.AddDelegateVoidReturnVoidParam(() => mAbstractActionController.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged());
                mAbstractActionController.ModelMediatorFacade.NetworkViewMind.TopBar = uiHeaderStatusBar;
                mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.initWifiEventhandler();
                mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.ConnectToNetworkIfProfileExist();
            }

            mAbstractActionController.ModelMediatorFacade.AutotestRestrictions =
                new AutotestRestrictionsV1(this, mEventController, uiHeaderStatusBar, uiCheckBoxList);
            itimeperflogger.LogTime("PostInterfaceSetup " + (count ++));

            ISettingsOverride lSettingsOverride = null;
            // Only a Fiber boot type has an override, and only a local unit applies it. Otherwise
            // lSettingsOverride stays null and nothing changes.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber)
            {
                lSettingsOverride = new FiberSettingsOverride();
            }

            if (lSettingsOverride != null && isLocal)
            {
                DualDeviceInfoManaged lDualDeviceInfoManaged = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                lSettingsOverride.ChangeConsolidatedSettings(mAbstractActionController.ModelMediatorFacade.ManagedTestSetting, lDualDeviceInfoManaged);
            }
        }

        #endregion

        #region "LEDs for Indication"

        /// <summary>
        /// Lights the LEDs in the order autotest, setup, data, tools, data, setup, 500 ms each, so
        /// one pass takes 3 s and the light sweeps back and forth. The abort flag is checked after
        /// each step, so a stop takes effect within about 500 ms. The setup LED is left on at the
        /// end.
        /// </summary>
        private void RunningLightThread()
        {
            var ledToOn = new[]
            {
                WireXpertLedEnum.LED_AUTOTEST,
                WireXpertLedEnum.LED_SETUP,
                WireXpertLedEnum.LED_DATA,
                WireXpertLedEnum.LED_TOOLS,
                WireXpertLedEnum.LED_DATA,
                WireXpertLedEnum.LED_SETUP
            };
            while (!mboolRunningLightsAbort)
            {
                for (int i = 0; i < ledToOn.Length; i ++)
                {
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(ledToOn[i]);
                    Thread.Sleep(500);

                    if (mboolRunningLightsAbort)
                    {
                        break;
                    }
                }
            }
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(
                WireXpertLedEnum.LED_SETUP);
        }

        /// <summary>
        /// Sets the abort flag and blocks the caller until the thread exits. It must follow
        /// StartRunningLightThread, because thrdRunningLights is null before that.
        /// </summary>
        private void StopRunningLightThread()
        {
            mboolRunningLightsAbort = true;
            thrdRunningLights.Join();
        }

        private void StartRunningLightThread()
        {
            mboolRunningLightsAbort = false;
            thrdRunningLights = new Thread(RunningLightThread);
            // A foreground thread, so the process cannot end while it runs; StopRunningLightThread
            // must be called.
            thrdRunningLights.IsBackground = false;
            thrdRunningLights.Start();
        }

        #endregion

        /// <summary>
        /// To execute in main thread, via BeginInvoke, some of the following controls will produce unpredictable results when called programatically
        /// </summary>
        /// <param name="state">The next Appropriate state of the UI</param>
        private void OnUIStateChangedWithBeginInvoke(UIStates state)
        {
            // TryEnter does not wait: if another thread holds uiStateChangeLock, the requested
            // state is skipped. Monitor is re-entrant, so a state change started from inside
            // OnUIStateChanged on the same thread still runs.
            DelegateVoidReturnVoidParam lMethodDelegate = () =>
            {
                if (Monitor.TryEnter(uiStateChangeLock))
                {
                    try
                    {
                        OnUIStateChanged(state);
                    }
                    finally
                    {
                        Monitor.Exit(uiStateChangeLock);
                    }
                }

            };

            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(lMethodDelegate);

        }

        /// <summary>
        /// Runs on the UI thread. It calls ProcessBeforeHide on the current view, picks and
        /// configures the view for the state, calls SetupBeforeShow, then shows it and hides the
        /// previous view if different. After a refresh and focus, it hands the after-hide and
        /// after-show work to the pool.
        /// </summary>
        private void OnUIStateChanged(UIStates state)
        {
            // ProcessBeforeHide is called even when the new state reuses the same view.
            if (mCurrentCustomUserControl is IViewCommonProcessBeforeHide)
            {
                IViewCommonProcessBeforeHide viewBeforeHide = (IViewCommonProcessBeforeHide)mCurrentCustomUserControl;
                viewBeforeHide.ProcessBeforeHide();
            }

            // The previous view is kept in a local for hiding and for the after-hide work.
            CommonView pastCustomUserControl = mCurrentCustomUserControl;
            // Many states share one view and differ only in the set-up call before it. For
            // example, Setup_System_Settings_Menu1 and Menu2 both show uiSystemSettingMenu, with
            // tab 0 and tab 1.
            switch (state)
            {
                case UIStates.EulaUiWOBackButton:
                    uiEulaUi.ShowBackButton(false);
                    mCurrentCustomUserControl = uiEulaUi;
                    break;
                case UIStates.EulaUiWithBackButton:
                    uiEulaUi.ShowBackButton(true);
                    mCurrentCustomUserControl = uiEulaUi;
                    break;
                case UIStates.Event_Usb_Attached:
                    mCurrentCustomUserControl = uiUsbMenu;
                    break;
                case UIStates.ToningUi:
                    mCurrentCustomUserControl = uiToningUi;
                    break;
                case UIStates.WiremapProgressUi:
                    mCurrentCustomUserControl = uiWiremapProgessUI;
                    break;
                case UIStates.ProgressUi:
                    mCurrentCustomUserControl = uiProgressUi;
                    break;
                case UIStates.Usb_TestResultsCopy:
                    {
                        uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.SiteResultsToUsbCopy);
                        mCurrentCustomUserControl = uiCheckBoxList;

                    }
                    break;
                case UIStates.TouchLens_Autotest:
                    mCurrentCustomUserControl = uiAutoTestMenu;
                    break;
                case UIStates.Autotest_Detail:
                    mCurrentCustomUserControl = uiAutoTestDetail;
                    break;
                case UIStates.Autotest_Chart:
                    mCurrentCustomUserControl = uiAutoTestCharting;
                    break;
                case UIStates.Autotest_Lbt:
                    uiDataMenuResultsPagination.SetDataPaginationOperationType(TestDataMenuPaginationOperationTypeT.AutotestLbt);
                    mCurrentCustomUserControl = uiDataMenuResultsPagination;
                    break;
                case UIStates.Autotest_ChartOptionsMenu:
                    mCurrentCustomUserControl = uiAutotestChartingOptionsMenu;
                    break;
                case UIStates.Autotest_Wiremap:
                    mCurrentCustomUserControl = uiAutoTestWiremap;
                    break;
                case UIStates.Autotest_LengthAndDelay:
                    mCurrentCustomUserControl = uiAutoTestLengthAndDelay;
                    break;
                case UIStates.Autotest_Resistance:
                    mCurrentCustomUserControl = uiAutotestResistance;
                    break;
                case UIStates.Autotest_ResistanceV2:
                    uiAutotestResDCRU.resettab(ResistanceMenuType.LoopResistance);
                    mCurrentCustomUserControl = uiAutotestResDCRU;
                    break;
                case UIStates.Autotest_DCRUInPair:
                    uiAutotestResDCRU.resettab(ResistanceMenuType.DCRU_InPair);
                    mCurrentCustomUserControl = uiAutotestResDCRU;
                    break;
                case UIStates.Autotest_DCRUP2P:
                    uiAutotestResDCRU.resettab(ResistanceMenuType.DCRU_P2P);
                    mCurrentCustomUserControl = uiAutotestResDCRU;
                    break;
                case UIStates.Locator_Charting:
                    mCurrentCustomUserControl = uiLocatorCharting;
                    break;
                case UIStates.Autotest_FiberLossResult:
                    mCurrentCustomUserControl = uiAutotestFiberLossResult;
                    break;
                case UIStates.Autotest_FiberPowerMeterLossResult:
                    mCurrentCustomUserControl = uiAutotestFiberPowerMeterLossResult;
                    break;
                case UIStates.Autotest_FiberNetworkLimit:
                    mCurrentCustomUserControl = uiAutotestFiberNetworkLimit;
                    break;
                case UIStates.Autotest_FiberReference:
                    uiAutoTestFiberReference.setStrategy();
                    mCurrentCustomUserControl = uiAutoTestFiberReference;
                    break;
                case UIStates.Autotest_MPO:
                    mCurrentCustomUserControl = uiAutotestMPO;
                    break;
                case UIStates.Autotest_MPO_Loss:
                    mCurrentCustomUserControl = uiAutotestMPOLoss;
                    break;
                case UIStates.Autotest_MPO_Map:
                    mCurrentCustomUserControl = uiAutotestMPOMap;
                    break;
                // TouchLens_Setup, TouchLens_Data and TouchLens_Tools set their key LED here too,
                // so reaching them by any path lights the matching key.
                case UIStates.TouchLens_Setup:
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_SETUP);
                    mCurrentCustomUserControl = uiMainSetupMenu;
                    break;
                case UIStates.Setup_Profile_Menu:
                    mCurrentCustomUserControl = uiProfileMenu;
                    break;
                case UIStates.Setup_Fiber_Standard_Limit_Menu:
                    mCurrentCustomUserControl = uiFiberStandardLimitMenu;
                    break;
                case UIStates.Setup_Fiber_Standard_Limit_Configure:
                    uiListControlTypeB.SetStrategy(new FiberLimitList());
                    mCurrentCustomUserControl = uiListControlTypeB;
                    break;
                case UIStates.Setup_Fiber_Standard_Limit_Parent:
                    uiListControlTypeB.SetStrategy(new FiberStandardLimitParent());
                    mCurrentCustomUserControl = uiListControlTypeB;
                    break;
                case UIStates.Setup_Fiber_Network_Limit_Menu:
                    mCurrentCustomUserControl = uiFiberNetworkLimitMenu;
                    break;
                case UIStates.Setup_Fiber_Link_Validation_Menu:
                    mCurrentCustomUserControl = uiLinkValidationMenu;
                    break;
                case UIStates.Setup_Fiber_Ethernet_Standard_Menu:
                    uiListControlTypeC.setStrategy(new FiberEthernetStandard());
                    mCurrentCustomUserControl = uiListControlTypeC;
                    break;
                case UIStates.Setup_Fiber_Channel_Menu:
                    uiListControlTypeC.setStrategy(new FiberChannelStandard());
                    mCurrentCustomUserControl = uiListControlTypeC;
                    break;
                case UIStates.Setup_Fiber_Custom_Limits_Menu:
                    uiListControlTypeC.setStrategy(new FiberCustomLimit());
                    mCurrentCustomUserControl = uiListControlTypeC;
                    break;
                case UIStates.Setup_Fiber_Cable_Menu:
                    uiTestMenuSetupTypeA.resetSetupMenu(SetupMenuType.Fiber_Cable);
                    mCurrentCustomUserControl = uiTestMenuSetupTypeA;
                    break;
                case UIStates.Setup_Fiber_Modal_Bandwidth_Menu:
                    uiListControlTypeB.SetStrategy(new ModalBandwidthList());
                    mCurrentCustomUserControl = uiListControlTypeB;
                    break;
                case UIStates.Setup_Configuration_Menu:
                    mCurrentCustomUserControl = uiConfigurationMenu;
                    break;
                case UIStates.Setup_Limit_Menu:
                    uiTestMenuSetupTypeA.resetSetupMenu(SetupMenuType.Limit);
                    mCurrentCustomUserControl = uiTestMenuSetupTypeA;
                    break;
                case UIStates.Setup_Fiber_Inspection_Settings:
                    mCurrentCustomUserControl = uiInspectionProbeTestSettings;
                    break;
                case UIStates.Setup_Inspection_Profile:
                    uiListControlTypeB.SetStrategy(new InspectionProbeProfileList());
                    mCurrentCustomUserControl = uiListControlTypeB;
                    break;
                case UIStates.Setup_Inspection_Tip:
                    uiListControlTypeB.SetStrategy(new InspectionProbeTipList());
                    mCurrentCustomUserControl = uiListControlTypeB;
                    break;
                case UIStates.Setup_MPO_Network_Limit_Menu:
                    uiListControlTypeB.SetStrategy(new MPONetworkLimitList());
                    mCurrentCustomUserControl = uiListControlTypeB;
                    break;
                case UIStates.Setup_MPO_Custom_Limit_Menu:
                    mCurrentCustomUserControl = uiMPOCustomLimitMenu;
                    break;
                case UIStates.Setup_MPO_Channel_Selector_Menu:
                    uiToolsMPOLightSource.setStrategy(new ToolsMPOLightSource.ChannelSelector());
                    mCurrentCustomUserControl = uiToolsMPOLightSource;
                    break;
                case UIStates.Setup_MPO_Cable_Menu:
                    uiTestMenuSetupTypeA.resetSetupMenu(SetupMenuType.MPO_Cable);
                    mCurrentCustomUserControl = uiTestMenuSetupTypeA;
                    break;
                case UIStates.Setup_MPO_Connector_Menu:
                    uiTestMenuSetupTypeA.resetSetupMenu(SetupMenuType.MPO_Connector);
                    mCurrentCustomUserControl = uiTestMenuSetupTypeA;
                    break;
                case UIStates.Setup_Test_Option_Menu:
                    mCurrentCustomUserControl = uiTestOptionMenu;
                    break;
                case UIStates.Setup_Cable_Menu:
                    uiTestMenuSetupTypeA.resetSetupMenu(SetupMenuType.Cable);
                    mCurrentCustomUserControl = uiTestMenuSetupTypeA;
                    break;
                case UIStates.Setup_Connector_Menu:
                    uiTestMenuSetupTypeA.resetSetupMenu(SetupMenuType.Connector);
                    mCurrentCustomUserControl = uiTestMenuSetupTypeA;
                    break;
                case UIStates.Setup_System_Settings_Menu1:
                    mCurrentCustomUserControl = uiSystemSettingMenu;
                    uiSystemSettingMenu.SetTabSelectedIndex(0);
                    break;
                case UIStates.Setup_System_Settings_Menu2:
                    mCurrentCustomUserControl = uiSystemSettingMenu;
                    uiSystemSettingMenu.SetTabSelectedIndex(1);
                    break;
                case UIStates.Setup_Timing_Menu:
                    mCurrentCustomUserControl = uiTimingSetupMenu;
                    break;
                case UIStates.Setup_Audio_Menu:
                    mCurrentCustomUserControl = uiAudioSetupMenu;
                    break;
                case UIStates.Setup_Date_Time_Menu:
                    mCurrentCustomUserControl = uiDateTimeSetupMenu;
                    break;
                case UIStates.Setup_NVP_Menu:
                    mCurrentCustomUserControl = uiNvpMenu;
                    break;
                case UIStates.Setup_Custom_Copper_AddCable_Menu:
                    mCurrentCustomUserControl = uiCustomCopperCable;
                    break;
                case UIStates.Setup_Test_Option_Crossover_Menu:
                    mCurrentCustomUserControl = uiCrossOverConfigMenu;
                    break;
                case UIStates.Setup_Custom_Fiber_AddCable_Menu:
                    mCurrentCustomUserControl = uiCustomFiberCable;
                    break;
                case UIStates.Setup_Custom_Copper_AddConnector_Menu:
                    mCurrentCustomUserControl = uiCustomCopperConnector;
                    break;
                case UIStates.Setup_Test_Settings_Menu:
                    {
                        uiTestSettingsMenu.ChangeTabIndex(0);
                        mCurrentCustomUserControl = uiTestSettingsMenu;
                    }
                    break;
                case UIStates.Setup_Project_Settings_Menu:
                    {
                        uiTestSettingsMenu.ChangeTabIndex(1);
                        mCurrentCustomUserControl = uiTestSettingsMenu;
                    }
                    break;
                case UIStates.Setup_Device_Info_Menu:
                    mCurrentCustomUserControl = uiDeviceInfoMenu;
                    break;
                case UIStates.Setup_Restore_Factory_Menu:
                    mCurrentCustomUserControl = uiRestoreFactoryMenu;
                    break;
                case UIStates.Setup_Storage_Menu:
                    mCurrentCustomUserControl = uiStorageMenu;
                    break;
                case UIStates.PCconnect:
                    mCurrentCustomUserControl = uiPCConnectUi;
                    break;
                case UIStates.Setup_LabelSourceMainMenu:
                    mCurrentCustomUserControl = uiLabelSourceMainMenu;
                    break;
                case UIStates.Setup_LabelSourceSimpleLabel:
                    mCurrentCustomUserControl = uiLabelSourceSimpleLabel;
                    break;
                case UIStates.Setup_LabelSourceFreeformLabel:
                    mCurrentCustomUserControl = uiLabelSourceFreeformLabel;
                    break;
                case UIStates.Setup_LabelSourceTemplateLabel:
                    mCurrentCustomUserControl = uiLabelSourceTemplateLabel;
                    break;
                case UIStates.Setup_LabelSourceLbt:
                    // The ListControlTypeA states pair a list type with a behavior. For example,
                    // Setup_ProjectSettings_Site uses SelectionAddManage and
                    // Setup_ProjectSettings_Site_Management uses InsideManage on the same list.
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.Lbt, ListControlTypeBehavior.SelectionManageWithNoAdd);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_DeleteLic:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.DeleteLic, ListControlTypeBehavior.SelectionManageWithNoAdd);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_DeleteLicManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.DeleteLic, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_LabelSourceLbtManagement:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.Lbt, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.setup_LabelSourceZalronexTasksManagement:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.ZalronexTasks, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_CustomCableInsideManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomCopperCable, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_CustomConnectorInsideManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomCopperConnector, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_ZalronexTasks:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.ZalronexTasks, ListControlTypeBehavior.SelectionManageWithNoAdd);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_ProjectSettings_Operator:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.Operator, ListControlTypeBehavior.SelectionAddManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_ProjectSettings_Site:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.Site, ListControlTypeBehavior.SelectionAddManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_ProjectSettings_Site_SelectAndExit:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.Site, ListControlTypeBehavior.SelectAndExit);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_ProjectSettings_Site_Management:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.Site, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_ProjectSettings_Operator_Management:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.Operator, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_ProjectSettings_SiteEdit:
                    uiEditableControlTypeA.resetControl(EditableControlTypeEnum.SiteEdit);
                    mCurrentCustomUserControl = uiEditableControlTypeA;
                    break;
                case UIStates.Setup_Languages_Menu:
                    mCurrentCustomUserControl = uiLanguageMenu;
                    break;
                case UIStates.Setup_ProjectSettings_SiteEditCreateNew:
                    uiEditableControlTypeA.resetControl(EditableControlTypeEnum.SiteCreate);
                    mCurrentCustomUserControl = uiEditableControlTypeA;
                    break;
                case UIStates.Setup_Battery_Menu:
                    mCurrentCustomUserControl = uiBatteryMenu;
                    break;
                case UIStates.Setup_Lbt_Copy:
                    {
                        uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.LbtCopy);
                        mCurrentCustomUserControl = uiCheckBoxList;

                    }
                    break;
                case UIStates.Setup_CustomLimitFilesCopy:
                    {
                        uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.CustomLimitCopy);
                        mCurrentCustomUserControl = uiCheckBoxList;

                    }
                    break;
                case UIStates.Setup_LicenseCopy:
                    {
                        uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.CopyLicense);
                        mCurrentCustomUserControl = uiCheckBoxList;
                    }
                    break;
                case UIStates.Setup_CustomLimitSelectManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomLimit, ListControlTypeBehavior.SelectionManageWithNoAdd);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_CustomLimitInsideManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomLimit, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_CustomCableSelectManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomCopperCable, ListControlTypeBehavior.SelectionAddManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_CustomConnectorSelectManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomCopperConnector, ListControlTypeBehavior.SelectionAddManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_Custom_Copper_Cable_Manage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomCopperCable, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_Custom_Copper_Connector_Manage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomCopperConnector, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_CustomFiberCableSelectManage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomFiberCable, ListControlTypeBehavior.SelectionAddManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.Setup_CustomFiberCableInsideManage:
                case UIStates.Setup_Custom_Fiber_Cable_Manage:
                    uiListControlTypeA.ResetListType(ListControlTypeEnum.CustomFiberCable, ListControlTypeBehavior.InsideManage);
                    mCurrentCustomUserControl = uiListControlTypeA;
                    break;
                case UIStates.TouchLens_Data:
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_DATA);
                    mCurrentCustomUserControl = uiDataMenuMain;
                    break;
                case UIStates.Data_DetailedResults:
                    uiDataMenuResultsPagination.SetDataPaginationOperationType(TestDataMenuPaginationOperationTypeT.DataMenuViewTestResults);
                    mCurrentCustomUserControl = uiDataMenuResultsPagination;
                    break;
                case UIStates.TouchLens_Tools:
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_TOOLS);
                    mCurrentCustomUserControl = uiToolsMainPage;
                    break;
                // Tools_Set_Reference and Tools_Fiber_Set_Reference both set FIBER mode.
                case UIStates.Tools_Set_Reference:
                    uiToolsSetReferencePage.setStrategy(SetRefState.FIBER);
                    mCurrentCustomUserControl = uiToolsSetReferencePage;
                    break;
                case UIStates.Tools_Fiber_Set_Reference:
                    uiToolsSetReferencePage.setStrategy(SetRefState.FIBER);
                    mCurrentCustomUserControl = uiToolsSetReferencePage;
                    break;
                case UIStates.Tools_Copper_Set_Reference:
                    uiToolsSetReferencePage.setStrategy(SetRefState.COPPER);
                    mCurrentCustomUserControl = uiToolsSetReferencePage;
                    break;
                case UIStates.Tools_Probe_Calibration:
                    uiToolsSetReferencePage.setStrategy(SetRefState.COPPER_CALIBRATION);
                    mCurrentCustomUserControl = uiToolsSetReferencePage;
                    break;
                case UIStates.Tools_Developers_Page:
                    mCurrentCustomUserControl = uiToolsDeveloperPage;
                    break;
                case UIStates.Tools_Wiremap:
                    mCurrentCustomUserControl = uiAutoTestWiremap;
                    break;
                case UIStates.Tools_Fiber_Power_Meter:
                    mCurrentCustomUserControl = uiToolsFiberPowerMeter;
                    break;
                case UIStates.Tools_Fiber_Power_Meter_Readings:
                    mCurrentCustomUserControl = uiToolsFiberPowerMeterReading;
                    break;
                case UIStates.Tools_Fiber_Light_Source:
                    mCurrentCustomUserControl = uiToolsFiberLightSource;
                    break;
                case UIStates.Tools_Fiber_Inspection_Probe:
                    uiToolsInspectionProbe.setState(InspectionProbeStateE.Live);
                    mCurrentCustomUserControl = uiToolsInspectionProbe;
                    break;
                case UIStates.Tools_Fiber_Inspection_Probe_Read_Freeze_Data:
                    uiToolsInspectionProbe.setState(InspectionProbeStateE.FreezeData);
                    mCurrentCustomUserControl = uiToolsInspectionProbe;
                    break;
                case UIStates.Tools_Fiber_Inspection_Probe_Read_Test_Data:
                    uiToolsInspectionProbe.setState(InspectionProbeStateE.TestData);
                    mCurrentCustomUserControl = uiToolsInspectionProbe;
                    break;
                case UIStates.Tools_Learn_NVP:
                    mCurrentCustomUserControl = uiToolsLearnNVP;
                    break;
                case UIStates.Tools_MPO_Light_Source:
                    uiToolsMPOLightSource.setStrategy(new ToolsMPOLightSource.LightSourceSelector());
                    mCurrentCustomUserControl = uiToolsMPOLightSource;
                    break;
                case UIStates.Tools_MPO_Set_Reference:
                    uiToolsMPOReference.setStrategy(new ToolsMPOReference.MPOSetReferenceMode());
                    mCurrentCustomUserControl = uiToolsMPOReference;
                    break;
                case UIStates.Tools_MPO_Fiber_Map:
                    uiToolsMPOReference.setStrategy(new ToolsMPOReference.MPOFiberMapMode());
                    mCurrentCustomUserControl = uiToolsMPOReference;
                    break;
                case UIStates.Tools_MPO_Power_Meter:
                case UIStates.Tools_MPO_Single_Power_Meter:
                    mCurrentCustomUserControl = uiToolsMPOPowermeter;
                    break;
                case UIStates.Tools_About_Us:
                    mCurrentCustomUserControl = uiAboutUs;
                    break;
                case UIStates.Tools_Network_TestResultsCopy:
                    uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.SiteResultsCopyToNetwork);
                    mCurrentCustomUserControl = uiCheckBoxList;
                    break;
                case UIStates.Tools_Network_httpTestResultsCopy:
                    uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.SiteResultsCopyToHttpNetwork);
                    mCurrentCustomUserControl = uiCheckBoxList;
                    break;
                case UIStates.Tools_Network_Cloudlogin:
                    mCurrentCustomUserControl = uiToolsNetworkFileTransfer;
                    break;
                case UIStates.Tools_Network_TestResultEnterCredentialCopy:
                    mCurrentCustomUserControl = uiToolsNtwFileTransferSelect;
                    break;
                case UIStates.Tools_Network_LbtCopy:
                    uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.CopyLbtNetwork);
                    mCurrentCustomUserControl = uiCheckBoxList;
                    break;
                case UIStates.Tools_Network_httpLbtCopy:
                    uiCheckBoxList.SetCheckBoxOp(CheckBoxListOpE.CopyLbtHttpNetwork);
                    mCurrentCustomUserControl = uiCheckBoxList;
                    break;
                case UIStates.Tools_WirelessNetworkSetup:
                    mCurrentCustomUserControl = uiToolsWirelessNetworkSetup;
                    break;
                case UIStates.Tools_WirelessAdhocNetworkSetup:
                    mCurrentCustomUserControl = uiToolsWirelessNetworkAdhoc;
                    break;
                case UIStates.Tools_ToneGenerator:
                    mCurrentCustomUserControl = uiToolsToneGenerator;
                    break;
                case UIStates.Tools_BluetoothSetup:
                    mCurrentCustomUserControl = uiToolsBluetooth;
                    break;
                case UIStates.Tools_Upgrade:
                    {
                        mCurrentCustomUserControl = uiToolsUpgrade;
                    }
                    break;
                // Any state not listed is logged and thrown as an exception. By then the current
                // view has run ProcessBeforeHide, and it stays visible.
                default:
                    TraceLoggerFactory.GetITraceLogger().WriteString("In Mainform:Undefined State");
                    throw new Exception("Undefined State");

            }

            // SetupBeforeShow runs while the new view is still hidden, after its state-specific
            // configuration above.
            if (mCurrentCustomUserControl is IViewCommonSetupBeforeShow)
            {
                IViewCommonSetupBeforeShow viewBeforeShow = (IViewCommonSetupBeforeShow)mCurrentCustomUserControl;
                viewBeforeShow.SetupBeforeShow();

            }

            // The new view is shown before the old one is hidden, so a body view is always
            // visible. A view reused by the new state is only shown again.
            mCurrentCustomUserControl.Visible = true;
            if (pastCustomUserControl != null &&
                !(mCurrentCustomUserControl.Equals(pastCustomUserControl)))
            {
                pastCustomUserControl.Visible = false;
            }
            Refresh();
            mCurrentCustomUserControl.Focus();

            // Runs on a pool thread, one batch at a time under lockPostProcUi. It marshals
            // after-hide work for the previous view and after-show work for the current one to the
            // UI thread, then forces a collection. pastCustomUserControl is captured as a local,
            // while mCurrentCustomUserControl is read from the field when the delegate runs.
            DelegateVoidReturnVoidParam delegateVarPostProcessUI = () =>
            {

                bool lockTaken = false;

                try
                {
                    // lockTaken reports whether Enter succeeded, so finally releases only a lock
                    // that was actually taken.
                    System.Threading.Monitor.Enter(lockPostProcUi, ref lockTaken);
     
                    DelegateVoidReturnVoidParam ControlProcessBeforeHideAndCleanUp = () =>
                    {
                        // A view that stays shown (the new state reuses it) is not cleaned up.
                        if (pastCustomUserControl is IViewCommonProcessViewAfterHide &&
                            !mCurrentCustomUserControl.Equals(pastCustomUserControl))
                        {
                            IViewCommonProcessViewAfterHide lIViewCommonProcessViewAfterHide = 
                                (IViewCommonProcessViewAfterHide)pastCustomUserControl;
                            lIViewCommonProcessViewAfterHide.ProcessViewAfterHide();
                        }

                        if (mCurrentCustomUserControl is IViewCommonProcessAfterShow)
                        {

                            IViewCommonProcessAfterShow lIViewCommonProcessAfterShow = 
                                (IViewCommonProcessAfterShow)mCurrentCustomUserControl;
                            lIViewCommonProcessAfterShow.IViewCommonProcessAfterShow_ProcessAfterShow();
                        }

                    };

                    mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(ControlProcessBeforeHideAndCleanUp);

                    GCHelper.GCCollect();

                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit(lockPostProcUi);
                    }
                }


            };

            // Started without waiting, so OnUIStateChanged returns before the after-hide and
            // after-show work runs.
            ThreadPoolHelper.StaticStart(delegateVarPostProcessUI);
        }

        /// <summary>
        /// Background painting is skipped; OnPaint clears the whole surface to black instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Prevent Flicker
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
        }


        /// <summary>
        /// Walks only the form's direct children and updates those that implement
        /// IChangeThemeDynamic; the strategies add every view directly to the form. The language
        /// manager's string arrays are released after all controls have read them.
        /// </summary>
        public void ThemeChangeDynamicAllControls()
        {
            ABaseLanguageManager lLanguageMgrController = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            foreach (Control cntrl in Controls)
            {
                var lIChangeThemeDynamic = cntrl as IChangeThemeDynamic;
                if (lIChangeThemeDynamic != null)
                {
                    lIChangeThemeDynamic.ChangeFontAndDisplayText(lLanguageMgrController);
                }
            }
            lLanguageMgrController.StringArrayCleanUp();
        }

        /// <summary>
        /// Closes the form on the UI thread, whatever thread calls it.
        /// </summary>
        public void Exit()
        {
            DelegateVoidReturnVoidParam lDelegate = () =>
            {
                base.Close();
            };

            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(lDelegate);
        }

        /// <summary>
        /// Repaints on the UI thread, whatever thread calls it.
        /// </summary>
        public void ForceRefresh()
        {
            DelegateVoidReturnVoidParam lDelegate = () =>
            {
                this.Refresh();
            };

            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(lDelegate);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the numeric keypad docked at the bottom: 272 by 200 at y 280, filling the lower
        /// part of the 272 by 480 client area. Digits sit in a three-column grid 70 wide with rows
        /// at y 0, 50 and 100. Zero and the period sit on the row at y 150, and Back (labeled C)
        /// and Enter sit in a 60-wide column at x 212. KeyPreview lets the form receive keys first.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var rescoLayout1 = new Renvaren.Controls.Keyboard.Layout();
            keyDescriptor1 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor2 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor3 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor4 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor5 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor6 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor7 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor8 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor9 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor10 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyNumKpPeriod = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor11 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            keyDescriptor12 = new Renvaren.Controls.Keyboard.KeyDescriptor();
            timerDoneInit = new System.Windows.Forms.Timer();
            rescoCustomKeyb = new Renvaren.Controls.Keyboard.CustomKeyboard();
            SuspendLayout();
            // 
            // keyDescriptor1
            // 
            keyDescriptor1.Bounds = new Rectangle(0, 0, 70, 48);
            keyDescriptor1.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor1.ForeColor = Color.White;
            keyDescriptor1.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor1.Keys = System.Windows.Forms.Keys.D7;
            keyDescriptor1.KeyText = "D7";
            keyDescriptor1.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor1.Name = null;
            keyDescriptor1.SelectedForeColor = Color.White;
            keyDescriptor1.Text = "7";
            keyDescriptor1.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor2
            // 
            keyDescriptor2.Bounds = new Rectangle(70, 0, 70, 48);
            keyDescriptor2.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor2.ForeColor = Color.White;
            keyDescriptor2.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor2.Keys = System.Windows.Forms.Keys.D8;
            keyDescriptor2.KeyText = "D8";
            keyDescriptor2.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor2.Name = null;
            keyDescriptor2.SelectedForeColor = Color.White;
            keyDescriptor2.Text = "8";
            keyDescriptor2.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor3
            // 
            keyDescriptor3.Bounds = new Rectangle(141, 0, 70, 48);
            keyDescriptor3.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor3.ForeColor = Color.White;
            keyDescriptor3.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor3.Keys = System.Windows.Forms.Keys.D9;
            keyDescriptor3.KeyText = "D9";
            keyDescriptor3.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor3.Name = null;
            keyDescriptor3.SelectedForeColor = Color.White;
            keyDescriptor3.Text = "9";
            keyDescriptor3.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor4
            // 
            keyDescriptor4.Bounds = new Rectangle(212, 0, 60, 98);
            keyDescriptor4.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor4.ForeColor = Color.White;
            keyDescriptor4.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor4.Keys = System.Windows.Forms.Keys.Back;
            keyDescriptor4.KeyText = "Back";
            keyDescriptor4.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor4.Name = null;
            keyDescriptor4.SelectedForeColor = Color.White;
            keyDescriptor4.Text = "C";
            keyDescriptor4.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor5
            // 
            keyDescriptor5.Bounds = new Rectangle(0, 50, 70, 48);
            keyDescriptor5.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor5.ForeColor = Color.White;
            keyDescriptor5.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor5.Keys = System.Windows.Forms.Keys.D4;
            keyDescriptor5.KeyText = "D4";
            keyDescriptor5.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor5.Name = null;
            keyDescriptor5.SelectedForeColor = Color.White;
            keyDescriptor5.Text = "4";
            keyDescriptor5.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor6
            // 
            keyDescriptor6.Bounds = new Rectangle(70, 50, 70, 48);
            keyDescriptor6.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor6.ForeColor = Color.White;
            keyDescriptor6.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor6.Keys = System.Windows.Forms.Keys.D5;
            keyDescriptor6.KeyText = "D5";
            keyDescriptor6.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor6.Name = null;
            keyDescriptor6.SelectedForeColor = Color.White;
            keyDescriptor6.Text = "5";
            keyDescriptor6.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor7
            // 
            keyDescriptor7.Bounds = new Rectangle(141, 50, 70, 48);
            keyDescriptor7.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor7.ForeColor = Color.White;
            keyDescriptor7.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor7.Keys = System.Windows.Forms.Keys.D6;
            keyDescriptor7.KeyText = "D6";
            keyDescriptor7.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor7.Name = null;
            keyDescriptor7.SelectedForeColor = Color.White;
            keyDescriptor7.Text = "6";
            keyDescriptor7.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor8
            // 
            keyDescriptor8.Bounds = new Rectangle(0, 100, 70, 48);
            keyDescriptor8.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor8.ForeColor = Color.White;
            keyDescriptor8.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor8.Keys = System.Windows.Forms.Keys.D1;
            keyDescriptor8.KeyText = "D1";
            keyDescriptor8.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor8.Name = null;
            keyDescriptor8.SelectedForeColor = Color.White;
            keyDescriptor8.Text = "1";
            keyDescriptor8.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor9
            // 
            keyDescriptor9.Bounds = new Rectangle(70, 100, 70, 48);
            keyDescriptor9.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor9.ForeColor = Color.White;
            keyDescriptor9.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor9.Keys = System.Windows.Forms.Keys.D2;
            keyDescriptor9.KeyText = "D2";
            keyDescriptor9.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor9.SelectedForeColor = Color.White;
            keyDescriptor9.Text = "2";
            keyDescriptor9.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor10
            // 
            keyDescriptor10.Bounds = new Rectangle(141, 100, 70, 48);
            keyDescriptor10.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor10.ForeColor = Color.White;
            keyDescriptor10.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor10.Keys = System.Windows.Forms.Keys.D3;
            keyDescriptor10.KeyText = "D3";
            keyDescriptor10.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor10.Name = null;
            keyDescriptor10.SelectedForeColor = Color.White;
            keyDescriptor10.Text = "3";
            keyDescriptor10.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyNumKpPeriod
            // 
            keyNumKpPeriod.Bounds = new Rectangle(153, 150, 58, 50);
            keyNumKpPeriod.Font = new Font("Tahoma", 16F, FontStyle.Bold);
            keyNumKpPeriod.ForeColor = Color.White;
            keyNumKpPeriod.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyNumKpPeriod.KeyText = ".";
            keyNumKpPeriod.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.KeyCodeTitle;
            keyNumKpPeriod.Name = null;
            keyNumKpPeriod.SelectedForeColor = Color.White;
            keyNumKpPeriod.Text = ".";
            keyNumKpPeriod.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor11
            // 
            keyDescriptor11.Bounds = new Rectangle(0, 150, 152, 50);
            keyDescriptor11.Font = new Font("Tahoma", 24F, FontStyle.Bold);
            keyDescriptor11.ForeColor = Color.White;
            keyDescriptor11.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor11.Keys = System.Windows.Forms.Keys.D0;
            keyDescriptor11.KeyText = "D0";
            keyDescriptor11.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor11.Name = null;
            keyDescriptor11.SelectedForeColor = Color.White;
            keyDescriptor11.Text = "0";
            keyDescriptor11.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // keyDescriptor12
            // 
            keyDescriptor12.Bounds = new Rectangle(212, 100, 60, 100);
            keyDescriptor12.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            keyDescriptor12.ForeColor = Color.White;
            keyDescriptor12.GradientBackColor = new Renvaren.Controls.Keyboard.GradientColor(Color.Gray, Color.Black, Renvaren.Controls.Keyboard.FillDirection.Horizontal);
            keyDescriptor12.Keys = System.Windows.Forms.Keys.Return;
            keyDescriptor12.KeyText = "Return";
            keyDescriptor12.KeyValueSource = Renvaren.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            keyDescriptor12.SelectedForeColor = Color.White;
            keyDescriptor12.Text = "Enter";
            keyDescriptor12.TextAlignment = Renvaren.Controls.Keyboard.Alignment.MiddleCenter;
            // 
            // timerDoneInit
            // 
            timerDoneInit.Enabled = true;
            timerDoneInit.Interval = 2000;
            // 
            // rescoCustomKeyb
            // 
            rescoCustomKeyb.BackColor = Color.Gray;
            rescoCustomKeyb.Dock = DockStyle.Bottom;
            rescoLayout1.Height = 200;
            rescoLayout1.KeyDescriptors.Add(keyDescriptor1);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor2);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor3);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor4);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor5);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor6);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor7);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor8);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor9);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor10);
            rescoLayout1.KeyDescriptors.Add(keyNumKpPeriod);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor11);
            rescoLayout1.KeyDescriptors.Add(keyDescriptor12);
            rescoLayout1.Name = "Numeric";
            rescoLayout1.UseSkin = Renvaren.Controls.Keyboard.SkinType.TabletPC;
            rescoLayout1.Width = 272;
            rescoCustomKeyb.KeyboardLayouts.Add(rescoLayout1);
            rescoCustomKeyb.Location = new Point(0, 280);
            rescoCustomKeyb.Name = "rescoCustomKeyb";
            rescoCustomKeyb.Size = new Size(272, 200);
            rescoCustomKeyb.Visible = true;
            //
            // MainForm
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Black;
            ClientSize = new Size(272, 480);
            ControlBox = false;
            Controls.Add(rescoCustomKeyb);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "MainForm";
            Text = "MainForm";
            ResumeLayout(false);
        }

        #endregion

        #region Touchlens operation

        /// <summary>
        /// Shuts the controller down once; the flag stops a second call from repeating it.
        /// </summary>
        private void ExitCleanUp()
        {
            if (!mExitCleanUpPerformed)
            {
                mExitCleanUpPerformed = true;
                if (mAbstractActionController != null)
                {
                    mAbstractActionController.ControllerOps_ShutdownActionController();
                }
            }
        }

        /// <summary>
        /// The finalizer runs ExitCleanUp on the finalizer thread when the form is collected.
        /// </summary>
        ~MainForm()
        {
            ExitCleanUp();
        }

        #endregion

    }
}

/*
 * Builds the main form's screen views and routes the unit's front-panel keys to screens. At
 * start-up a strategy is chosen: copper, fiber or MPO. It creates the views, places them on the
 * form below the header and keeps them hidden until the state machine shows one. The base class
 * builds the views all unit types share and calls a hook that each strategy fills with its own.
 * Key presses and remote autotest requests pass through a touch-lens input object. It takes them
 * one at a time under a lock, checks readiness, unsaved results and limits, then hands the key to
 * the handler for autotest, setup, data or tools.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Renvaren.Controls.Keyboard;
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

namespace Sigma.Controller
{
    partial class MainForm : IViewMasterView
    {
        /// <summary>
        /// Receives every key and remote autotest request. The constructor sets it to
        /// MPOTouchLensInput for a remote unit with an MPO probe and to StandardTouchLensInput
        /// otherwise. It is null until then, and MainForm_KeyDown skips keys while it is null.
        /// </summary>
        private ABaseTouchlensInput mAbstractTouchLensInput;
        /// <summary>
        /// Start-up timing log taken from TimePerfLoggerFactory in the constructor. It is handed to
        /// the view strategy, so the form and the strategy both log through the same logger.
        /// </summary>
        private ITimePerfLogger itimeperflogger;

        #region "views"
        #region HeaderStatusBar

         /// <summary>
         /// Top bar above every screen. It is the one view created visible, and after set-up it is
         /// also handed to the network view mind and to the autotest restrictions.
         /// </summary>
         HeaderStatusBar uiHeaderStatusBar;

        #endregion

        #region Setup

        /// <summary>
        /// Each view field below is filled by the strategy's InitUIs. A view that the chosen
        /// strategy, the unit's local flag or the build does not create stays null.
        /// </summary>
        USBMenu uiUsbMenu;
        CheckBoxList uiCheckBoxList;
        MainSetupMenu uiMainSetupMenu;
        ProfileMenu uiProfileMenu;
        ConfigurationMenu uiConfigurationMenu;
        TestSettingsMenu uiTestSettingsMenu;
        /// <summary>
        /// Shared by many setup states. OnUIStateChanged calls resetSetupMenu with the menu type
        /// each state needs, so one instance serves the cable, connector, limit, fiber and MPO
        /// menus. Each strategy constructs it with its own starting type.
        /// </summary>
        TestSetupMenuTypeA uiTestMenuSetupTypeA;
        TestOptionMenu uiTestOptionMenu;
        SystemSettingMenu uiSystemSettingMenu;
        TimingSetupMenu uiTimingSetupMenu;
         AudioSetupMenu uiAudioSetupMenu;
        DateTimeSetupMenu uiDateTimeSetupMenu;
        DeviceInfoMenu uiDeviceInfoMenu;
        LanguagesMenu uiLanguageMenu;
        StorageMenu uiStorageMenu;
        BatteryMenu uiBatteryMenu;
        FiberStandardLimitMenu uiFiberStandardLimitMenu;
        CustomFiberCableUi uiCustomFiberCable;
        FiberNetworkLimitMenu uiFiberNetworkLimitMenu;
        LinkValidationMenu uiLinkValidationMenu;
        InspectionProbeTestSettings uiInspectionProbeTestSettings;
        MPOCustomLimitMenu uiMPOCustomLimitMenu;
        CrossOverConfigMenu uiCrossOverConfigMenu;
        CustomCopperCableUi uiCustomCopperCable;
        CustomCopperConnectorUi uiCustomCopperConnector;
        NVPMenu uiNvpMenu;
        RestoreFactoryMenu uiRestoreFactoryMenu;
        PCConnectUi uiPCConnectUi;
        LabelSourceMainMenu uiLabelSourceMainMenu;
        LabelSourceSimpleLabel uiLabelSourceSimpleLabel;
        LabelSourceTemplateLabelUi uiLabelSourceTemplateLabel;
        LabelSourceFreeformLabel uiLabelSourceFreeformLabel;

        #endregion

        #region Autotest

        AutotestMenu uiAutoTestMenu;
        AutotestDetail uiAutoTestDetail;
        AutotestWiremap uiAutoTestWiremap;
        AutotestCharting uiAutoTestCharting;
        AutotestFiberReference uiAutoTestFiberReference;
        AutotestChartingOptionsMenu uiAutotestChartingOptionsMenu;
        AutotestResistance uiAutotestResistance;
        AutotestResDCRU uiAutotestResDCRU;
        AutotestLengthDelay uiAutoTestLengthAndDelay;
        LocatorCharting uiLocatorCharting;
        AutotestFiberNetworkLimit uiAutotestFiberNetworkLimit;
        AutotestFiberLossResult uiAutotestFiberLossResult;
        AutotestFiberPowerMeterLossResult uiAutotestFiberPowerMeterLossResult;
        AutotestMPOLoss uiAutotestMPOLoss;
        AutotestMPOMap uiAutotestMPOMap;
        AutotestMPO uiAutotestMPO;
        #endregion

        #region Data

        MainDataMenu uiDataMenuMain;
        TestDataMenuPagination uiDataMenuResultsPagination;

        #endregion

        #region Tools

        ToolsMenu uiToolsMainPage;
        ToolsSetReferencePage uiToolsSetReferencePage;
        ToolsDeveloperPage uiToolsDeveloperPage;
        ToolsLearnNVP uiToolsLearnNVP;
        ToolsFiberPowerMeter uiToolsFiberPowerMeter;
        ToolsFiberPowerMeterReading uiToolsFiberPowerMeterReading;
        ToolsFiberLightSource uiToolsFiberLightSource;
        ToolsInspectionProbe uiToolsInspectionProbe;
        ToolsMPOLightSource uiToolsMPOLightSource;
        ToolsMPOReference uiToolsMPOReference;
        ToolsMPOPowerMeter uiToolsMPOPowermeter;
        /// <summary>
        /// One list view serves sites, operators, label lists, licenses and custom items. Before
        /// showing it, OnUIStateChanged sets its content and its behavior with ResetListType.
        /// </summary>
        ListControlTypeA uiListControlTypeA;
        ListControlTypeB uiListControlTypeB;
        ListControlTypeC uiListControlTypeC;


        ToolsNetworkFileTransfer uiToolsNetworkFileTransfer;
        ToolsNtwFileTransferSelect uiToolsNtwFileTransferSelect;
        ToolsWirelessNetwork uiToolsWirelessNetworkSetup;
        ToolsWirelessNetworkAdhoc uiToolsWirelessNetworkAdhoc;
        ToolsToneGenerator uiToolsToneGenerator;
        ToolsBluetooth uiToolsBluetooth;
        ToolsUpgrade uiToolsUpgrade;
        #endregion

        #region keyboard

        /// <summary>
        /// Editor shared by the site-edit and site-create states, configured with resetControl
        /// before each display; only local units build it.
        /// </summary>
        EditableControlTypeA uiEditableControlTypeA;

        #endregion

        #region Other/Common

        AboutUsUi uiAboutUs;
        EulaUi uiEulaUi;
        ProgressUi uiProgressUi;
        ToningUi uiToningUi;
        WiremapProgessUI uiWiremapProgessUI;
        #endregion
        #endregion

        #region "ui positioning and misc variables"
        /// <summary>
        /// Checked by both MainForm_KeyDown and InitiateAutoTestFromEvent.
        /// SetTouchlensEnableFlag(false) makes both drop every key until the flag is set back.
        /// </summary>
        bool btouchlenEnableFlag = true;

        /// <summary>
        /// LED animation thread that runs while the form is being built. Setting
        /// mboolRunningLightsAbort is the only way to end it, and StopRunningLightThread waits for
        /// it.
        /// </summary>
        Thread thrdRunningLights;
        bool mboolRunningLightsAbort;
        /// <summary>
        /// Held while OnUIStateChanged runs. A state change requested from another thread during
        /// that time is skipped rather than run alongside the one in progress.
        /// </summary>
        private readonly object uiStateChangeLock = new object();
        /// <summary>
        /// Post-processing of state changes runs on the thread pool. This lock makes the after-hide
        /// and after-show work of consecutive changes run one batch at a time.
        /// </summary>
        private readonly object lockPostProcUi = new object();


        /// <summary>
        /// View now on screen. OnUIStateChanged calls ProcessBeforeHide on it, replaces it with the
        /// view for the new state and hides it when the new view differs. It is null before the
        /// first state change.
        /// </summary>
        CommonView mCurrentCustomUserControl;
        System.ComponentModel.IContainer components;
        #endregion

        private System.Windows.Forms.Timer timerDoneInit;
        /// <summary>
        /// Numeric keypad built in InitializeComponent. It backs both the full and the numeric
        /// keyboard that are registered with the keyboard input box.
        /// </summary>
        private CustomKeyboard rescoCustomKeyb;
        private KeyDescriptor keyDescriptor1;
        private KeyDescriptor keyDescriptor2;
        private KeyDescriptor keyDescriptor3;
        private KeyDescriptor keyDescriptor4;
        private KeyDescriptor keyDescriptor5;
        private KeyDescriptor keyDescriptor6;
        private KeyDescriptor keyDescriptor7;
        private KeyDescriptor keyDescriptor8;
        private KeyDescriptor keyDescriptor9;
        private KeyDescriptor keyDescriptor10;
        private KeyDescriptor keyNumKpPeriod;
        private KeyDescriptor keyDescriptor11;
        private KeyDescriptor keyDescriptor12;
        private CustomKeyboard kbPro;

        /// <summary>
        /// Shared event controller instance. It is registered as observer of the lower layer in
        /// InterfacesSetup, and PostInterfaceSetup starts its monitoring.
        /// </summary>
        private EventController mEventController;
        /// <summary>
        /// Central controller created in InterfacesSetup. The running-light thread, the strategies,
        /// the views and the touch-lens inputs all read it, so it must exist before any of them
        /// runs.
        /// </summary>
        private AbstractGenericActionController mAbstractActionController;
        /// <summary>
        /// State machine whose callback is OnUIStateChangedWithBeginInvoke. Setting its state is
        /// how the form switches screens.
        /// </summary>
        private IStateMachine mIStateMachineController;

        #region strategy
        /// <summary>
        /// Set by ExitCleanUp so that the controller shutdown runs at most once, however often
        /// cleanup is reached.
        /// </summary>
        private bool mExitCleanUpPerformed;

        /// <summary>
        /// Template for building the views. InitUIs creates the views every unit type shares and
        /// calls protInitUIs for the type-specific ones. SetMainForm,
        /// SetAbstractGenericActionController and SetITimePerfLogger must all be called before
        /// InitUIs, because it reads all three.
        /// </summary>
        public abstract class ABaseMainFormStrategy
        {
            protected MainForm mMainForm;
            protected AbstractGenericActionController mAbstractGenericActionController;

            protected Point HEADER_COORDINATES = new Point(0, 0);
            /// <summary>
            /// Body views start 30 pixels below the form's top edge, so they sit under the header.
            /// </summary>
            protected Point BODY_COORDINATES = new Point(0, 30);

            /// <summary>
            /// Position that delegateInitControls gives the next view. It still holds the Point
            /// default (0,0) when the header is added, and InitUIs then switches it to
            /// BODY_COORDINATES for all later views.
            /// </summary>
            protected Point delegateVarPointCoordinate;

            protected ITimePerfLogger itimeperflogger;

            public void SetMainForm(MainForm m)
            {
                this.mMainForm = m;
            }

            public void SetAbstractGenericActionController(AbstractGenericActionController m)
            {
                this.mAbstractGenericActionController = m;
            }

            public void SetITimePerfLogger(ITimePerfLogger m)
            {
                this.itimeperflogger = m;
            }


            /// <summary>
            /// Visibility applied by delegateInitControls. It is true only while the header is
            /// added and false for every body view, so body views stay hidden until a state shows
            /// them.
            /// </summary>
            protected bool bControlVisibility;

            /// <summary>
            /// Hook for the views that only one unit type has. isLocal is the value InitUIs read
            /// from UnitInfo.IsLocal().
            /// </summary>
            protected abstract void protInitUIs(bool isLocal);

            /// <summary>
            /// Places a view at delegateVarPointCoordinate, adds it to the form's Controls and
            /// applies bControlVisibility. The caller sets both fields beforehand, so the order of
            /// steps in InitUIs decides where a view appears and whether it is visible.
            /// </summary>
            protected void delegateInitControls(CommonView c)
            {
                c.Location = delegateVarPointCoordinate;
                mMainForm.Controls.Add(c);
                c.Visible = bControlVisibility;
            }

            /// <summary>
            /// Runs once during start-up. The order is: the visible header, then the USB menu and
            /// EULA, the strategy's own views, then the shared progress, autotest, setup, data,
            /// about and tools views. All views after the header are added hidden at
            /// BODY_COORDINATES.
            /// </summary>
            public void InitUIs()
            {

                // Holds UnitInfo.IsLocal(), so the views gated on it depend on the unit being
                // local, not on its test type.
                bool isCopper = mAbstractGenericActionController.ModelMediatorFacade.UnitInfo.IsLocal();
                // Used only in log labels. Each LogTime call appends the next value, so in call
                // order the labels read "initCopperUIControls Setup0", "Setup1" and so on.
                int count = 0;

                // Only the header is added while this flag is true.
                bControlVisibility = true;

                mMainForm.uiHeaderStatusBar = new HeaderStatusBar();
                delegateInitControls(mMainForm.uiHeaderStatusBar);

                bControlVisibility = false;

                // From here on every view goes to the body position and is hidden.
                delegateVarPointCoordinate = BODY_COORDINATES;
                mMainForm.uiUsbMenu = new USBMenu();
                delegateInitControls(mMainForm.uiUsbMenu);

                mMainForm.uiEulaUi = new EulaUi();
                this.delegateInitControls(mMainForm.uiEulaUi);


                // Type-specific views are added after the EULA and before the progress views.
                protInitUIs(isCopper);

                mMainForm.uiProgressUi = new ProgressUi();
                this.delegateInitControls(mMainForm.uiProgressUi);

                mMainForm.uiToningUi = new ToningUi();
                this.delegateInitControls(mMainForm.uiToningUi);

                mMainForm.uiWiremapProgessUI = new WiremapProgessUI();
                this.delegateInitControls(mMainForm.uiWiremapProgessUI);

                mMainForm.uiAutoTestMenu = new AutotestMenu();
                this.delegateInitControls(mMainForm.uiAutoTestMenu);

                //setup related

                mMainForm.uiMainSetupMenu = new MainSetupMenu();
                this.delegateInitControls(mMainForm.uiMainSetupMenu);

                // The counter is shared by every Setup and Data label below, so the numbers keep
                // rising across both groups.
                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiTestSettingsMenu = new TestSettingsMenu();
                this.delegateInitControls(mMainForm.uiTestSettingsMenu);

                // Only local units get the keyboard editor, the storage menu and the label-source
                // views.
                if (isCopper)
                {
                    this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                    this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                    this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                    this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                    mMainForm.uiEditableControlTypeA = new EditableControlTypeA();
                    delegateInitControls(mMainForm.uiEditableControlTypeA);

                    mMainForm.uiStorageMenu = new StorageMenu();
                    delegateInitControls(mMainForm.uiStorageMenu);

                    mMainForm.uiLabelSourceMainMenu = new LabelSourceMainMenu();
                    delegateInitControls(mMainForm.uiLabelSourceMainMenu);

                    mMainForm.uiLabelSourceSimpleLabel = new LabelSourceSimpleLabel();
                    delegateInitControls(mMainForm.uiLabelSourceSimpleLabel);

                    mMainForm.uiLabelSourceFreeformLabel = new LabelSourceFreeformLabel();
                    delegateInitControls(mMainForm.uiLabelSourceFreeformLabel);

                    mMainForm.uiLabelSourceTemplateLabel = new LabelSourceTemplateLabelUi();
                    delegateInitControls(mMainForm.uiLabelSourceTemplateLabel);
                }

                // List A and the checkbox list are built for every unit, because many setup and
                // copy states reuse them with different contents.
                mMainForm.uiListControlTypeA = new ListControlTypeA();
                delegateInitControls(mMainForm.uiListControlTypeA);

                mMainForm.uiCheckBoxList = new CheckBoxList();
                delegateInitControls(mMainForm.uiCheckBoxList);

                mMainForm.uiTestOptionMenu = new TestOptionMenu();
                this.delegateInitControls(mMainForm.uiTestOptionMenu);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiSystemSettingMenu = new SystemSettingMenu();
                this.delegateInitControls(mMainForm.uiSystemSettingMenu);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiTimingSetupMenu = new TimingSetupMenu();
                this.delegateInitControls(mMainForm.uiTimingSetupMenu);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiAudioSetupMenu = new AudioSetupMenu();
                this.delegateInitControls(mMainForm.uiAudioSetupMenu);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiDateTimeSetupMenu = new DateTimeSetupMenu();
                this.delegateInitControls(mMainForm.uiDateTimeSetupMenu);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiDeviceInfoMenu = new DeviceInfoMenu();
                this.delegateInitControls(mMainForm.uiDeviceInfoMenu);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiRestoreFactoryMenu = new RestoreFactoryMenu();
                this.delegateInitControls(mMainForm.uiRestoreFactoryMenu);

                mMainForm.uiPCConnectUi = new PCConnectUi();
                this.delegateInitControls(mMainForm.uiPCConnectUi);

                mMainForm.uiLanguageMenu = new LanguagesMenu();
                this.delegateInitControls(mMainForm.uiLanguageMenu);

                mMainForm.uiBatteryMenu = new BatteryMenu();
                this.delegateInitControls(mMainForm.uiBatteryMenu);

                //Data related
                this.itimeperflogger.LogTime("initCopperUIControls Data" + (count++));

                // The pagination view built here also becomes the controller's data list in
                // initCopperUIControls.
                mMainForm.uiDataMenuMain = new MainDataMenu();
                this.delegateInitControls(mMainForm.uiDataMenuMain);

                mMainForm.uiDataMenuResultsPagination = new TestDataMenuPagination();
                this.delegateInitControls(mMainForm.uiDataMenuResultsPagination);



                mMainForm.uiToolsMainPage = new ToolsMenu();
                this.delegateInitControls(mMainForm.uiToolsMainPage);

                // The developer page exists only in a developer build; otherwise
                // uiToolsDeveloperPage stays null.
                if (GlobalConstants.BOOL_DEVELOPER_VERSION)
                {
                    mMainForm.uiToolsDeveloperPage = new ToolsDeveloperPage();
                    delegateInitControls(mMainForm.uiToolsDeveloperPage);
                }

                mMainForm.uiAboutUs = new AboutUsUi();
                delegateInitControls(mMainForm.uiAboutUs);

                // Only copper units get wireless and Bluetooth tools. Network file transfer or ad
                // hoc setup is chosen by IsDalrovo, so the views for the other choice stay null.
                if (isCopper)
                {

                    mMainForm.uiToolsWirelessNetworkSetup = new ToolsWirelessNetwork();
                    delegateInitControls(mMainForm.uiToolsWirelessNetworkSetup);

                    // Checked only for local units. When IsDalrovo is true, the network file
                    // transfer views are built and the ad hoc view stays null; otherwise the
                    // reverse.
                    if (mAbstractGenericActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo())
                    {
                        mMainForm.uiToolsNetworkFileTransfer = new ToolsNetworkFileTransfer();
                        delegateInitControls(mMainForm.uiToolsNetworkFileTransfer);

                        mMainForm.uiToolsNtwFileTransferSelect = new ToolsNtwFileTransferSelect();
                        delegateInitControls(mMainForm.uiToolsNtwFileTransferSelect);
                    }
                    else
                    {
                        mMainForm.uiToolsWirelessNetworkAdhoc = new ToolsWirelessNetworkAdhoc();
                        delegateInitControls(mMainForm.uiToolsWirelessNetworkAdhoc);
                    }

                    mMainForm.uiToolsBluetooth = new ToolsBluetooth();
                    delegateInitControls(mMainForm.uiToolsBluetooth);
                }

                // The tone generator and upgrade views are built for every unit.
                mMainForm.uiToolsToneGenerator = new ToolsToneGenerator();
                delegateInitControls(mMainForm.uiToolsToneGenerator);

                mMainForm.uiToolsUpgrade = new ToolsUpgrade();
                delegateInitControls(mMainForm.uiToolsUpgrade);

            }

        }

        /// <summary>
        /// Copper set. Length and delay, detail and wiremap views are always built. Charting,
        /// resistance, locator, profile and copper cable and connector menus are built only for a
        /// local unit. Its setup menu is constructed as a Limit menu, and the set-reference and
        /// learn-NVP tools are always added.
        /// </summary>
        public class MainFormCopperStrategy: ABaseMainFormStrategy
        {
            protected override void protInitUIs(bool isLocal)
            {
                // Counter for log labels only, separate from the one in InitUIs.
                int count = 0;

                mMainForm.uiUsbMenu = new USBMenu();
                delegateInitControls(mMainForm.uiUsbMenu);

                // Only a local unit gets the charting, resistance and locator views.
                if (isLocal)
                {

                    mMainForm.uiAutoTestCharting = new AutotestCharting();
                    delegateInitControls(mMainForm.uiAutoTestCharting);

                    mMainForm.uiAutotestChartingOptionsMenu = new AutotestChartingOptionsMenu();
                    delegateInitControls(mMainForm.uiAutotestChartingOptionsMenu);

                    mMainForm.uiAutotestResistance = new AutotestResistance();
                    delegateInitControls(mMainForm.uiAutotestResistance);

                    mMainForm.uiAutotestResDCRU = new AutotestResDCRU();
                    delegateInitControls(mMainForm.uiAutotestResDCRU);

                    mMainForm.uiLocatorCharting = new LocatorCharting();
                    delegateInitControls(mMainForm.uiLocatorCharting);
                }

                mMainForm.uiAutoTestLengthAndDelay = new AutotestLengthDelay();
                delegateInitControls(mMainForm.uiAutoTestLengthAndDelay);

                this.itimeperflogger.LogTime("initCopperUIControls Autotest" + (count++));

                mMainForm.uiAutoTestDetail = new AutotestDetail();
                delegateInitControls(mMainForm.uiAutoTestDetail);

                mMainForm.uiAutoTestWiremap = new AutotestWiremap();
                delegateInitControls(mMainForm.uiAutoTestWiremap);

                // Only a local unit gets the profile, limit, NVP and custom copper menus.
                if (isLocal)
                {
                    mMainForm.uiProfileMenu = new ProfileMenu();
                    delegateInitControls(mMainForm.uiProfileMenu);

                    mMainForm.uiTestMenuSetupTypeA = new TestSetupMenuTypeA(SetupMenuType.Limit);
                    delegateInitControls(mMainForm.uiTestMenuSetupTypeA);

                    mMainForm.uiNvpMenu = new NVPMenu();
                    delegateInitControls(mMainForm.uiNvpMenu);

                    mMainForm.uiCustomCopperCable = new CustomCopperCableUi();
                    delegateInitControls(mMainForm.uiCustomCopperCable);

                    mMainForm.uiCrossOverConfigMenu = new CrossOverConfigMenu();
                    delegateInitControls(mMainForm.uiCrossOverConfigMenu);

                    mMainForm.uiCustomCopperConnector = new CustomCopperConnectorUi();
                    delegateInitControls(mMainForm.uiCustomCopperConnector);

                }



                this.itimeperflogger.LogTime("initCopperUIControls Tools" + (count++));

                mMainForm.uiToolsSetReferencePage = new ToolsSetReferencePage();
                delegateInitControls(mMainForm.uiToolsSetReferencePage);

                mMainForm.uiToolsLearnNVP = new ToolsLearnNVP();
                delegateInitControls(mMainForm.uiToolsLearnNVP);

            }
        }


        /// <summary>
        /// Fiber set. The fiber reference, loss result, inspection settings, list B and the fiber,
        /// set-reference and learn-NVP tools are always built. Power-meter loss, MPO loss and map,
        /// network-limit results and the limit and configuration menus are built only for a local
        /// unit. The setup menu is constructed as Fiber_Cable. The MPO power meter view is built
        /// here too, but not the MPO light source or reference.
        /// </summary>
        public class MainFormFiberStrategy : ABaseMainFormStrategy
        {


            protected override void protInitUIs(bool isLocal)
            {
                int count = 0;


                // The log labels here repeat the copper names, so they cannot tell the strategies
                // apart.
                this.itimeperflogger.LogTime("initCopperUIControls Autotest" + (count++));


                // Only a local fiber unit gets the power-meter loss, MPO loss and map, and
                // network-limit result views.
                if (isLocal)
                {
                    mMainForm.uiAutotestFiberPowerMeterLossResult = new AutotestFiberPowerMeterLossResult();
                    delegateInitControls(mMainForm.uiAutotestFiberPowerMeterLossResult);

                    mMainForm.uiAutotestMPOLoss = new AutotestMPOLoss();
                    delegateInitControls(mMainForm.uiAutotestMPOLoss);

                    mMainForm.uiAutotestMPOMap = new AutotestMPOMap();
                    delegateInitControls(mMainForm.uiAutotestMPOMap);

                    mMainForm.uiAutotestFiberNetworkLimit = new AutotestFiberNetworkLimit();
                    delegateInitControls(mMainForm.uiAutotestFiberNetworkLimit);

                }

                mMainForm.uiAutoTestFiberReference = new AutotestFiberReference();
                delegateInitControls(mMainForm.uiAutoTestFiberReference);

                mMainForm.uiAutotestFiberLossResult = new AutotestFiberLossResult();
                delegateInitControls(mMainForm.uiAutotestFiberLossResult);

                this.itimeperflogger.LogTime("initCopperUIControls Autotest" + (count++));


                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiInspectionProbeTestSettings = new InspectionProbeTestSettings();
                delegateInitControls(mMainForm.uiInspectionProbeTestSettings);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiListControlTypeB = new ListControlTypeB();
                delegateInitControls(mMainForm.uiListControlTypeB);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                // Only a local unit gets the configuration, limit, link validation, cable and list
                // C menus.
                if (isLocal)
                {

                    mMainForm.uiConfigurationMenu = new ConfigurationMenu();
                    delegateInitControls(mMainForm.uiConfigurationMenu);

                    mMainForm.uiFiberStandardLimitMenu = new FiberStandardLimitMenu();
                    delegateInitControls(mMainForm.uiFiberStandardLimitMenu);

                    mMainForm.uiFiberNetworkLimitMenu = new FiberNetworkLimitMenu();
                    delegateInitControls(mMainForm.uiFiberNetworkLimitMenu);

                    mMainForm.uiLinkValidationMenu = new LinkValidationMenu();
                    delegateInitControls(mMainForm.uiLinkValidationMenu);

                    // Constructed as Fiber_Cable; OnUIStateChanged later resets it to whichever
                    // menu type a state needs.
                    mMainForm.uiTestMenuSetupTypeA = new TestSetupMenuTypeA(SetupMenuType.Fiber_Cable);
                    delegateInitControls(mMainForm.uiTestMenuSetupTypeA);

                    mMainForm.uiCustomFiberCable = new CustomFiberCableUi();
                    delegateInitControls(mMainForm.uiCustomFiberCable);

                    mMainForm.uiListControlTypeC = new ListControlTypeC();
                    delegateInitControls(mMainForm.uiListControlTypeC);
                }


                this.itimeperflogger.LogTime("initCopperUIControls Tools" + (count++));

                mMainForm.uiToolsSetReferencePage = new ToolsSetReferencePage();
                delegateInitControls(mMainForm.uiToolsSetReferencePage);

                mMainForm.uiToolsLearnNVP = new ToolsLearnNVP();
                delegateInitControls(mMainForm.uiToolsLearnNVP);

                mMainForm.uiToolsFiberPowerMeter = new ToolsFiberPowerMeter();
                delegateInitControls(mMainForm.uiToolsFiberPowerMeter);

                mMainForm.uiToolsFiberPowerMeterReading = new ToolsFiberPowerMeterReading();
                delegateInitControls(mMainForm.uiToolsFiberPowerMeterReading);

                mMainForm.uiToolsFiberLightSource = new ToolsFiberLightSource();
                delegateInitControls(mMainForm.uiToolsFiberLightSource);

                mMainForm.uiToolsInspectionProbe = new ToolsInspectionProbe();
                delegateInitControls(mMainForm.uiToolsInspectionProbe);

                mMainForm.uiToolsMPOPowermeter = new ToolsMPOPowerMeter();
                delegateInitControls(mMainForm.uiToolsMPOPowermeter);
            }
        
        }

        /// <summary>
        /// MPO set. The MPO autotest, list B and the MPO light source, reference, power meter and
        /// inspection probe tools are always built. Loss and map results and the limit,
        /// configuration and cable menus are built only for a local unit. The setup menu is
        /// constructed as MPO_Cable. No set-reference, learn-NVP or fiber power-meter view is
        /// built, so those fields stay null with this strategy.
        /// </summary>
        public class MainFormMPOStrategy : ABaseMainFormStrategy
        {
            protected override void protInitUIs(bool isLocal)
            {
                int count = 0;

                this.itimeperflogger.LogTime("initCopperUIControls Autotest" + (count++));

                // Only a local MPO unit gets the loss, map, network-limit and power-meter result
                // views.
                if (isLocal)
                {


                    mMainForm.uiAutotestFiberNetworkLimit = new AutotestFiberNetworkLimit();
                    delegateInitControls(mMainForm.uiAutotestFiberNetworkLimit);

                    mMainForm.uiAutotestFiberLossResult = new AutotestFiberLossResult();
                    delegateInitControls(mMainForm.uiAutotestFiberLossResult);


                    mMainForm.uiAutotestMPOLoss = new AutotestMPOLoss();
                    delegateInitControls(mMainForm.uiAutotestMPOLoss);

                    mMainForm.uiAutotestMPOMap = new AutotestMPOMap();
                    delegateInitControls(mMainForm.uiAutotestMPOMap);


                    mMainForm.uiAutotestFiberPowerMeterLossResult = new AutotestFiberPowerMeterLossResult();
                    delegateInitControls(mMainForm.uiAutotestFiberPowerMeterLossResult);
                }

                // Built for every MPO unit, including the remote one that the constructor sends
                // straight to Autotest_MPO.
                mMainForm.uiAutotestMPO = new AutotestMPO();
                delegateInitControls(mMainForm.uiAutotestMPO);

                this.itimeperflogger.LogTime("initCopperUIControls Autotest" + (count++));

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                mMainForm.uiListControlTypeB = new ListControlTypeB();
                delegateInitControls(mMainForm.uiListControlTypeB);

                this.itimeperflogger.LogTime("initCopperUIControls Setup" + (count++));

                // Only a local MPO unit gets the configuration, limit, inspection settings, custom
                // MPO limit and cable menus.
                if (isLocal)
                {

                    mMainForm.uiConfigurationMenu = new ConfigurationMenu();
                    delegateInitControls(mMainForm.uiConfigurationMenu);

                    mMainForm.uiFiberStandardLimitMenu = new FiberStandardLimitMenu();
                    delegateInitControls(mMainForm.uiFiberStandardLimitMenu);

                    mMainForm.uiFiberNetworkLimitMenu = new FiberNetworkLimitMenu();
                    delegateInitControls(mMainForm.uiFiberNetworkLimitMenu);

                    mMainForm.uiLinkValidationMenu = new LinkValidationMenu();
                    delegateInitControls(mMainForm.uiLinkValidationMenu);

                    mMainForm.uiInspectionProbeTestSettings = new InspectionProbeTestSettings();
                    delegateInitControls(mMainForm.uiInspectionProbeTestSettings);



                    mMainForm.uiMPOCustomLimitMenu = new MPOCustomLimitMenu();
                    delegateInitControls(mMainForm.uiMPOCustomLimitMenu);

                    // Constructed as MPO_Cable and reset per state later.
                    mMainForm.uiTestMenuSetupTypeA = new TestSetupMenuTypeA(SetupMenuType.MPO_Cable);
                    delegateInitControls(mMainForm.uiTestMenuSetupTypeA);

                    mMainForm.uiCustomFiberCable = new CustomFiberCableUi();
                    delegateInitControls(mMainForm.uiCustomFiberCable);

                    mMainForm.uiListControlTypeC = new ListControlTypeC();
                    delegateInitControls(mMainForm.uiListControlTypeC);
                }

                this.itimeperflogger.LogTime("initCopperUIControls Tools" + (count++));

                mMainForm.uiToolsMPOLightSource = new ToolsMPOLightSource();
                delegateInitControls(mMainForm.uiToolsMPOLightSource);

                mMainForm.uiToolsMPOReference = new ToolsMPOReference();
                delegateInitControls(mMainForm.uiToolsMPOReference);

                mMainForm.uiToolsMPOPowermeter = new ToolsMPOPowerMeter();
                delegateInitControls(mMainForm.uiToolsMPOPowermeter);

                mMainForm.uiToolsInspectionProbe = new ToolsInspectionProbe();
                delegateInitControls(mMainForm.uiToolsInspectionProbe);
            }

        }

        /// <summary>
        /// Copper comes from UnitTypeOnBootUp, but fiber and MPO are told apart by the probe. Fiber
        /// is checked first, so a probe that reports both gets the fiber strategy. If neither is
        /// reported the fiber strategy is used.
        /// </summary>
        private ABaseMainFormStrategy getIMainFormStrategy()
        {

            bool isCopper = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper;

            ABaseMainFormStrategy lMainFormStretgy = null;

            if (isCopper)
            {
                lMainFormStretgy = new MainFormCopperStrategy();
            }
            else
            {
                // The probe is queried only when the boot type is not copper.
                bool isFiber = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe();
                bool isMPO = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsMPOProbe();
                if (isFiber || !isMPO)
                {
                    lMainFormStretgy = new MainFormFiberStrategy();
                }
                else if (isMPO)
                {
                    lMainFormStretgy = new MainFormMPOStrategy();
                }
            }

            // The setters run before the strategy is returned, because InitUIs reads the
            // controller, the form and the logger as soon as it starts.
            lMainFormStretgy.SetAbstractGenericActionController(mAbstractActionController);
            lMainFormStretgy.SetMainForm(this);
            lMainFormStretgy.SetITimePerfLogger(this.itimeperflogger);

            return lMainFormStretgy;
        }


        #endregion


        #region touchleninput

        /// <summary>
        /// Snapshot handed to the per-key handlers. ProcessTouchLensInput reads everything once per
        /// key press, so currstate is the state before the press changes anything.
        /// </summary>
        public class TouchLensInputData
        {
            public bool isManualInput;
            public bool isFiber;
            public bool isLocal;
            public bool isFarEndConnected;
            public UIStates currstate;

            /// <summary>
            /// Returns a new, all-default instance on each call; the caller fills every field.
            /// </summary>
            public static TouchLensInputData GetContainer()
            {
                return new TouchLensInputData();
            }
        }

        private delegate void InitCustomUserControls(CommonView c);

        /// <summary>
        /// Base for the key handlers. ProcessTouchLensInput runs the checks common to all units and
        /// then calls one of the four abstract methods, chosen by key. The controller and form are
        /// static: the constructor sets them once through GetAbstractGenericActionController and
        /// SetMainForm, and every instance shares them.
        /// </summary>
        public abstract class ABaseTouchlensInput
        {

            protected static AbstractGenericActionController mAbstractActionController;
            protected static MainForm mMainForm;
            /// <summary>
            /// Per-instance guard, so only one key is processed at a time.
            /// </summary>
            private InterLocker interlockTouchLens = new InterLocker();

            /// <summary>
            /// Views waiting for ProcessBeforeHideTouchLenInput. The autotest handlers enqueue the
            /// autotest detail and menu views, and FlushQueuedAutoTestProcesses drains the queue on
            /// later key presses. A Contains check before each Enqueue keeps every view in the
            /// queue at most once.
            /// </summary>
            protected Queue<IViewCommonProcessBeforeHideTouchLensInput> mListIViewCommonProcessBeforeHideOnTouchLensPress = new Queue<IViewCommonProcessBeforeHideTouchLensInput>();
            protected abstract void protProcessAutotestKey(TouchLensInputData touchlensData);
            protected abstract void protProcessSetupKey(TouchLensInputData touchlensData);
            protected abstract void protProcessDataKey(TouchLensInputData touchlensData);
            protected abstract void protProcessToolsKey(TouchLensInputData touchlensData);

            /// <summary>
            /// Sets the static controller that every handler instance reads; the constructor calls
            /// it before creating the handler.
            /// </summary>
            public static void GetAbstractGenericActionController(AbstractGenericActionController a)
            {
                mAbstractActionController = a;
            }

            public static void SetMainForm(MainForm m)
            {
                mMainForm = m;
            }

            /// <summary>
            /// Returns false for keys to be ignored. F6 is accepted first. A key is then rejected
            /// if its code contains every bit of Left, Right, Down or Up, and Keys.None is
            /// rejected. Example: F1 is 0x70 and Left is 0x25; 0x70 AND 0x25 gives 0x20, which is
            /// not 0x25, and F1 passes the other three tests the same way, so it is accepted.
            /// Keys.Left itself fails the first test.
            /// </summary>
            protected bool protCheckKey(Keys k)
            {
                // ignore F6, is used for my dev
                if (k == Keys.F6)
                {
                    return true;
                }

                Keys lKeys = Keys.Left;

                if ((k & lKeys) == lKeys)
                {
                    // F19
                    return false;
                }

                lKeys = Keys.Right;

                if ((k & lKeys) == lKeys)
                {
                    // F20
                    return false;
                }

                lKeys = Keys.Down;

                if ((k & lKeys) == lKeys)
                {
                    // F21
                    return false;
                }

                lKeys = Keys.Up;

                if ((k & lKeys) == lKeys)
                {
                    // F22
                    return false;
                }

                // Reached only by codes that passed all four bit tests.
                if (k == Keys.None)
                {
                    //when local unit is executing autotest, remote is sending out garbage
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Retry taken by the thread-pool path. If the lock is still busy the key is dropped
            /// and not retried again.
            /// </summary>
            public void prvProcessTouchLensInputWithLock(KeyEventData k)
            {
                if (interlockTouchLens.CheckLockAndSetIfFree())
                {
                    try
                    {
                        this.ProcessTouchLensInput(k);
                    }
                    finally
                    {
                        interlockTouchLens.ReleaseLock();
                    }
                }
            }

            /// <summary>
            /// Entry point from the form. If the lock is free, the key is handled on the calling
            /// thread. Otherwise a pool thread sleeps 500 ms and makes one more attempt through
            /// prvProcessTouchLensInputWithLock. A key that arrives during a long handler therefore
            /// gets one delayed retry and is discarded if the lock is still held.
            /// </summary>
            public void ProcessTouchLensInputWithLock(KeyEventData k)
            {
                bool addDelay = false;
                DelegateVoidReturnVoidParam lMethodDelegate = () =>
                {
                    if (addDelay)
                    {
                        Thread.Sleep(500);
                    }

                    this.prvProcessTouchLensInputWithLock(k);
                };


                // The lock is always released in finally, even if the handler throws.
                if (interlockTouchLens.CheckLockAndSetIfFree())
                {
                    try
                    {
                        this.ProcessTouchLensInput(k);
                    }
                    finally
                    {
                        this.interlockTouchLens.ReleaseLock();
                    }
                }
                else
                {
                    // Set before the pool start, so the captured flag is true when the delegate
                    // runs; the direct path above never reads it.
                    addDelay = true;
                    ThreadPoolHelper.StaticStart(lMethodDelegate);
                }
            }

            /// <summary>
            /// Additional layer that will do some processing specific to BelnoLor that must be executed immediately after the touchlens is pressed but before any Autotest state executes stuffs.
            /// </summary>
            protected void FlushQueuedAutoTestProcesses()
            {


                // Drains the whole queue in order. Null entries are dequeued and skipped, so a
                // view that was never built does not stop the ones after it.
                while (this.mListIViewCommonProcessBeforeHideOnTouchLensPress.Count != 0)
                {
                    IViewCommonProcessBeforeHideTouchLensInput queuedView = mListIViewCommonProcessBeforeHideOnTouchLensPress.Dequeue();

                    if (queuedView != null)
                    {
                        queuedView.ProcessBeforeHideTouchLenInput();
                    }

                }

            }

            /// <summary>
            /// Returns false when the key is ignored or refused and true once it has been
            /// dispatched. The steps are: refuse until the controller is ready, filter the key, and
            /// read the unit and UI state once. Then it applies brightness, asks about unsaved
            /// results for main keys, checks limits before an autotest, clears cached results and
            /// lists, and calls the matching handler. Last, it drains the queue after non-autotest
            /// main keys.
            /// </summary>
            protected bool ProcessTouchLensInput(KeyEventData keyevtdata)
            {
                Keys softKeys = keyevtdata.keys;
                bool isManualInput = keyevtdata.manualInput;
                // Compares the boot type with Fiber only, so an MPO boot type counts as not fiber
                // here and skips the fiber checks below.
                bool bFiber = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber;
                bool isReadyToProcessTouchLens = mAbstractActionController.ControllerOps.IsControllerReady();

                // Before the controller is ready, the only action is this: if the tone generator
                // is on, the current autotest is aborted to TouchLens_Setup. The key itself is
                // never processed.
                if (!isReadyToProcessTouchLens)
                {

                    if (mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.GetToneEnableStatus())
                    {
                        mAbstractActionController.AutoTestOps.abortCurrentAutoTestDueToError(UIStates.TouchLens_Setup, true);
                    }

                    return false;
                }
                DebuggerFactory.DefaultDebugger.WriteLine("isReadyToProcessTouchLens:" + softKeys.ToString());


                // Once this check passes, isKeyAccepted is always true, so the later checks on it
                // only depend on their other terms.
                bool isKeyAccepted = protCheckKey(softKeys);

                if (!isKeyAccepted)
                {
                    return false;
                }

                // Only exact matches count: F1 setup, F2 autotest, F3 data, F4 tools, F5
                // brightness, F6 about page. Any other accepted key still goes through the
                // clearing steps below but reaches no handler.
                bool isAutoTestKey = softKeys == Keys.F2;
                bool isDataKey = softKeys == Keys.F3;
                bool isSetupKey = softKeys == Keys.F1;

                bool isToolsKey = softKeys == Keys.F4;
                bool isLightupLcd = softKeys == Keys.F6;
                bool isBrightnessKey = softKeys == Keys.F5;

                // F5 and F6 are not main keys, so they skip the unsaved-results prompt and the
                // final queue drain.
                bool isMainScreenKey = isSetupKey || isAutoTestKey || isDataKey || isToolsKey;

                // The current state, local flag, label settings and far-end link are read before
                // any change is made, and the handlers get exactly these values.
                UIStates currentstate = mAbstractActionController.ModelMediatorFacade.StateMachineController.GetCurrentState();
                bool islocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

                LabelSettingsData lLabelSettingsData = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();

                DualDeviceInfoManaged lDualDeviceInfoManaged = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                bool isFarEndConnected = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.IsFarEndConnected(lDualDeviceInfoManaged);

                // The brightness step does not return, so F5 still reaches the clearing steps
                // below.
                if (isBrightnessKey)
                {
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.IncreaseBrightness();
                }

                //If the user has pressed any menu key, we need to check if the results have been saved.  If not, ask if they want to discard,
                //if they select yes, mark the results as saved so that they don't get saved when exiting.
                if (isMainScreenKey)
                {
                    // The prompt appears only when the last result is neither saved nor timed out.
                    // Yes discards the result and, on a local unit, tells the other end it is
                    // already saved. No refuses the key and leaves the screen as it is.
                    var status = mAbstractActionController.AutoTestOps.AutoTestOpsStatus;
                    if (!status.ResultSaved && !status.TimedOut)
                    {
                        DialogResult lDialogResult = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade
                            .LanguageMgrController.GetString(LanguageKey.DISCARD_TEST_RESULT), MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo);
                        if (
                            ViewUtilityCrossCut.IsDialogResultOkOrYes(lDialogResult))
                        {
                            mAbstractActionController.AutoTestOps.DiscardTestResult();
                            if (islocal)
                            {
                                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common
                                    .InformOtherEndResultIsAlreadySaved();
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }


                if (isAutoTestKey)
                {

                    //don't perform autotest if limit checking is on, but no limit is enabled in that limit list
                    if (islocal)
                    {

                        // On a local fiber unit that tests network limits only, the autotest is
                        // refused if lstIsLimitActive holds no true entry. The user is told, and
                        // for a request that did not come from the unit's own keys, StopAutotest
                        // is sent.
                        if (bFiber)
                        {
                            ConsolidatedSettings canAutoTest = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                            if (canAutoTest.TestSettingsFx.fiberTestParameters == FiberTestParameters.bNetworkLimitOnly)
                            {
                                if (!canAutoTest.TestSettingsFx.fiberLimitSaved.lstIsLimitActive.Contains(true))
                                {
                                    //no limits selected
                                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade
                                        .LanguageMgrController.GetString(LanguageKey.LIMIT_CHECK_ON_NO_LIMIT));

                                    if (!isManualInput)
                                    {
                                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common
                                    .StopAutotest();
                                    }

                                    return false;
                                }
                            }
                        }
                    }

                    //check if user on data page when initiating autotest
                    if (currentstate != UIStates.TouchLens_Data)
                    {
                        if (!lLabelSettingsData.IsFileBasedLabeling())
                        {
                            FlushQueuedAutoTestProcesses();
                        }

                    }
                }

                // Every accepted key except autotest drops the results held in
                // TestResultsContainer.
                if (isKeyAccepted && !isAutoTestKey)
                {
                    mAbstractActionController.ModelMediatorFacade.TestResultsContainer.ClearAllTestResults();
                }

                // Every accepted key except data clears the data list, unless labeling is file
                // based. A remote unit also invalidates its data view manager here.
                if (isKeyAccepted && !isDataKey && !lLabelSettingsData.IsFileBasedLabeling())
                {
                    mAbstractActionController.DataViewList.ClearForGc();
                    if (!islocal)
                    {
                        mAbstractActionController.ModelMediatorFacade.DataViewDataManager.Invalidate();
                    }
                }

                // A new container per key, filled from the values read above.
                TouchLensInputData lTouchLensInputData = TouchLensInputData.GetContainer();

                lTouchLensInputData.isFiber = bFiber;
                lTouchLensInputData.isLocal = islocal;
                lTouchLensInputData.isFarEndConnected = isFarEndConnected;
                lTouchLensInputData.isManualInput = isManualInput;
                lTouchLensInputData.currstate = currentstate;

                // Exactly one branch runs, tested in this order. The F6 branch asks
                // UiStateRestrictions to show the about page, limited to setup or tools.
                if (isAutoTestKey)
                {
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("ProcessTouchLensInput : Autotest Before");
                    protProcessAutotestKey(lTouchLensInputData);
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("ProcessTouchLensInput : Autotest After");
                }
                else if (isSetupKey)
                {
                    protProcessSetupKey(lTouchLensInputData);
                }
                else if (isDataKey)
                {
                    protProcessDataKey(lTouchLensInputData);
                }
                else if (isToolsKey)
                {
                    protProcessToolsKey(lTouchLensInputData);
                }
                else if (isLightupLcd)
                {
                    UiStateRestrictions.ShowUiIfAllowedOnSetupOrToolsOnly(mAbstractActionController.ModelMediatorFacade.StateMachineController,
                        UIStates.Tools_About_Us);
                }

                // Drained after the setup, data and tools handlers. Views queued by an earlier
                // autotest therefore get ProcessBeforeHideTouchLenInput when the user moves to
                // another main screen.
                if (isMainScreenKey && !isAutoTestKey)
                {
                    FlushQueuedAutoTestProcesses();
                }

                return true;
            }

        }

        /// <summary>
        /// Handlers used for every unit except a remote one with an MPO probe.
        /// </summary>
        public class StandardTouchLensInput : ABaseTouchlensInput
        {
            /// <summary>
            /// Decides whether an autotest runs and what initiated it. A local file-labeled unit
            /// goes to the label list instead of testing. Otherwise the initiator is Button for
            /// local copper, a fiber-specific value for local fiber, RemoteEvent for a remote
            /// request that is not manual, and StartOnConnectEvent for a manual press on a remote
            /// unit without file labeling. A remote file-labeled unit refuses a manual press and
            /// asks for a barcode. The detail and menu views are queued whatever the outcome.
            /// </summary>
            protected override void protProcessAutotestKey(TouchLensInputData touchlensData)
            {
                // The previous main-UI state is kept before it is overwritten, so the check below
                // knows whether a secondary screen was already on.
                var cmState = mAbstractActionController.ModelMediatorFacade.StateMachineController.MainUiStates;
                mAbstractActionController.ModelMediatorFacade.StateMachineController.MainUiStates = MainUIStates.SecondaryUiOn;

                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);

                bool execautotest = false;

                LabelSettingsData lLabelSettingsData = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();

                ConsolidatedSettings lTestSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                bool isFiberSetupGood = true;

                // Only a local fiber unit checks that the probe suits the configured cable grade
                // and cable type; all other units pass.
                if (touchlensData.isLocal && touchlensData.isFiber)
                {
                    isFiberSetupGood = FiberDictionary.CheckAutotestFiberValidity(
                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID(),
                        lTestSettings.TestSettingsFx.fiber_cable.PerformanceGrade,
                        lTestSettings.TestSettingsFx.fiber_limit_data.CableType);
                }

                if (isFiberSetupGood)
                {


                    if (touchlensData.isLocal)
                    {
                        if (lLabelSettingsData.IsFileBasedLabeling())
                        {
                            // With file-based labeling the test is not started here; the unit is
                            // set idle and the label list is shown instead.
                            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Idle;
                            //load data when a secondary screen was not already shown
                            if (cmState != MainUIStates.SecondaryUiOn)
                            {
                                mAbstractActionController.DataViewList.ForceReloadOfList();
                            }

                            // The queue is flushed right after the switch, because
                            // ProcessTouchLensInput skips its own flush when labeling is file
                            // based.
                            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Lbt, true);
                            FlushQueuedAutoTestProcesses();
                        }
                        else
                        {
                            if (touchlensData.isFiber)
                            {
                                //for fiber local
                                mAbstractActionController.AutoTestOps.AutoTestInitiatorVar = AutoTestUiStaticUtility.TransformAutotestInitiatorIfFiberLocalOnly(mAbstractActionController);
                            }
                            else
                            {
                                //for copper
                                mAbstractActionController.AutoTestOps.AutoTestInitiatorVar = AutoTestInitiator.Button;
                            }

                            execautotest = true;
                        }

                    }
                    else
                    {
                        if (lLabelSettingsData.IsFileBasedLabeling())
                        {
                            // A manual press on a remote file-labeled unit is refused with a
                            // message to read a barcode; only a remote-triggered request runs.
                            if (touchlensData.isManualInput)
                            {
                                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade
                                    .LanguageMgrController.GetString(LanguageKey.READ_BARCODE_TO_RUN_AUTOTEST));
                                execautotest = false;
                            }
                            else
                            {
                                mAbstractActionController.AutoTestOps.AutoTestInitiatorVar = AutoTestInitiator.RemoteEvent;
                                execautotest = true;
                            }

                        }
                        else
                        {
                            if (touchlensData.isManualInput)
                            {
                                //if remote switch on own touchlens
                                mAbstractActionController.AutoTestOps.AutoTestInitiatorVar = AutoTestInitiator.StartOnConnectEvent;
                                execautotest = true;
                            }
                            else
                            {
                                //it's data sent from autotestinitiator, remote-initiate
                                mAbstractActionController.AutoTestOps.AutoTestInitiatorVar = AutoTestInitiator.RemoteEvent;
                                execautotest = true;
                            }

                        }
                    }
                }
                else
                {
                    // When the probe does not suit the cable setup, the user is told and no
                    // autotest starts, but the views below are still queued.
                    mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CABLE_CANT_SUPPORT_THIS_PROBE));
                    execautotest = false;
                }

                // These views are enqueued after any flush in ProcessTouchLensInput, so they are
                // processed on the next main key, not this one.
                if (!mListIViewCommonProcessBeforeHideOnTouchLensPress.Contains(mMainForm.uiAutoTestDetail))
                {
                    mListIViewCommonProcessBeforeHideOnTouchLensPress.Enqueue(mMainForm.uiAutoTestDetail);
                }

                if (!mListIViewCommonProcessBeforeHideOnTouchLensPress.Contains(mMainForm.uiAutoTestMenu))
                {
                    mListIViewCommonProcessBeforeHideOnTouchLensPress.Enqueue(mMainForm.uiAutoTestMenu);
                }

                // PerformAutoTest is called last, after the LED, initiator and queue are set.
                if (execautotest)
                {
                    mAbstractActionController.AutoTestOps.PerformAutoTest();
                }
            }

            protected override void protProcessSetupKey(TouchLensInputData touchlensData)
            {
                // Closes any open on-screen keyboard before switching to the setup menu.
                mAbstractActionController.ViewKeyboardInputBox.CloseKeyBoardInput();
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_SETUP);
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Setup, true);
            }

            /// <summary>
            /// DeviceState becomes AtDataMenu in every case, even when a remote unit stays put
            /// because the far end is not connected.
            /// </summary>
            protected override void protProcessDataKey(TouchLensInputData touchlensData)
            {
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_DATA);
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.AtDataMenu;

                if (touchlensData.isLocal)
                {
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Data, false);
                }
                else
                {
                    // A remote unit with no connected far end only shows a message; the state does
                    // not change.
                    if (!touchlensData.isFarEndConnected)
                    {
                        mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade
                            .LanguageMgrController.GetString(LanguageKey.CONN_CHK_REMOTE));
                    }
                    else
                    {
                        mAbstractActionController.ModelMediatorFacade.StateMachineController
                            .SetCurrentState(UIStates.TouchLens_Data, false);
                        // Uses the state captured before the press, so data is requested from the
                        // local unit only when the data page is entered from another screen.
                        if (touchlensData.currstate != UIStates.TouchLens_Data)
                        {
                            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common
                                .RemoteRequestDataFromLocal();
                        }

                    }
                }
            }

            protected override void protProcessToolsKey(TouchLensInputData touchlensData)
            {
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_TOOLS);
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Tools, true);
            }
        }

        /// <summary>
        /// Handlers for a remote unit with an MPO probe. Its screens are replaced by MPO screens,
        /// and the data key does nothing.
        /// </summary>
        public class MPOTouchLensInput : ABaseTouchlensInput
        {

            /// <summary>
            /// A remote unit goes straight to Autotest_MPO and starts no test. A local unit behaves
            /// like the standard handler without the fiber checks, uses Button as initiator, and
            /// with file labeling always reloads the label list.
            /// </summary>
            protected override void protProcessAutotestKey(TouchLensInputData touchlensData)
            {
                if (touchlensData.isLocal)
                {
                    bool execautotest = false;

                    LabelSettingsData lLabelSettingsData = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.MainUiStates = MainUIStates.SecondaryUiOn;
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);

                    if (lLabelSettingsData.IsFileBasedLabeling())
                    {
                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Idle;
                        mAbstractActionController.DataViewList.ForceReloadOfList();
                        mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Lbt);
                        FlushQueuedAutoTestProcesses();
                    }
                    else
                    {
                        mAbstractActionController.AutoTestOps.AutoTestInitiatorVar = AutoTestInitiator.Button;
                        execautotest = true;
                    }


                    if (!mListIViewCommonProcessBeforeHideOnTouchLensPress.Contains(mMainForm.uiAutoTestDetail))
                    {
                        mListIViewCommonProcessBeforeHideOnTouchLensPress.Enqueue(mMainForm.uiAutoTestDetail);
                    }

                    if (!mListIViewCommonProcessBeforeHideOnTouchLensPress.Contains(mMainForm.uiAutoTestMenu))
                    {
                        mListIViewCommonProcessBeforeHideOnTouchLensPress.Enqueue(mMainForm.uiAutoTestMenu);
                    }

                    if (execautotest)
                    {
                        mAbstractActionController.AutoTestOps.PerformAutoTest();
                    }
                }
                else
                {
                    // The state is set before the LED here, the reverse of the local path.
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_MPO);
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_AUTOTEST);
                }

            }

            protected override void protProcessSetupKey(TouchLensInputData touchlensData)
            {
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_SETUP);
                if (touchlensData.isLocal)
                {
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Setup);
                }
                else
                {
                    // A remote unit opens system settings page 1 instead of the setup menu.
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_System_Settings_Menu1);
                }
            }
            /// <summary>
            /// A remote unit ignores the data key entirely: no LED and no state change, although
            /// ProcessTouchLensInput has already cleared cached results.
            /// </summary>
            protected override void protProcessDataKey(TouchLensInputData touchlensData)
            {

                if (touchlensData.isLocal)
                {
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_DATA);
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Data);
                }
            }

            protected override void protProcessToolsKey(TouchLensInputData touchlensData)
            {

                if (touchlensData.isLocal)
                {
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_TOOLS);
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Tools);
                }
                else
                {
                    mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_TOOLS);
                    // A remote unit opens the MPO light source instead of the tools menu.
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_MPO_Light_Source);
                }
            }
        }

        #endregion
    }
}

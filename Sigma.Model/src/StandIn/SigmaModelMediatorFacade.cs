// Stand-in for the model's mediator facade that no file of the project holds, written from its
// callers (Sigma.Model, BelnoLor): it builds the model's parts for the unit type found at boot and hands
// them to the screens and controllers. Parts that the user interface or the controller provide
// (message boxes, state machine, restrictions, communication links, limit loader, cloud
// controller) are set from outside.
using System;
using Sigma.Model.Calibration;
using Sigma.Model.Communications;
using Sigma.Model.Crypto;
using Sigma.Model.CustomUnits;
using Sigma.Model.Data;
using Sigma.Model.Data.Cloud;
using Sigma.Model.Driver;
using Sigma.Model.FiberWare;
using Sigma.Model.Interfaces;
using Sigma.Model.Labeling;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using Sigma.Model.Operator;
using Sigma.Model.Profile;
using Sigma.Model.Rules;
using Sigma.Model.SigmaDateTime;
using Sigma.Model.Site;
using Sigma.Model.State;
using Sigma.Model.ToneGenerator;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using Talrevio.APIs.DatabaseModule;

namespace Sigma.Model.Mediator
{
    /// <summary>
    /// The constructor builds every part once, in an order where each step finds in place what it
    /// reads. Settings storages come before the language manager, the profile preset and the label
    /// setup. The database comes before its facade. Parts that are handed this facade come last,
    /// after the storages, lists, labels and database they could reach through it. Most properties
    /// have private setters, so the constructor is the only place that assigns them; only the last
    /// region is left for outside code to fill.
    /// </summary>
    public class SigmaModelMediatorFacade
    {
        /// <summary>
        /// The settings, list and custom-item files all sit in this one directory on the device's
        /// flash. Each path here is handed to its storage or creator in the constructor.
        /// </summary>
        private const string SIGMA_DIR = "\\ResidentFlash2\\Sigma\\";
        private const string FILE_TEST_SETTING = SIGMA_DIR + "testSettingCu.bin";
        private const string FILE_SYSTEM_SETTING = SIGMA_DIR + "sysSettingGlobal.bin";
        private const string FILE_PROJECT_SETTING = SIGMA_DIR + "projectSetting.bin";
        private const string FILE_LABEL_SETTING = SIGMA_DIR + "labelSetting.bin";
        private const string FILE_SITE_LIST = SIGMA_DIR + "siteList.bin";
        private const string FILE_OPERATOR_LIST = SIGMA_DIR + "operatorList.bin";
        private const string FILE_CUSTOM_COPPER_CABLE = SIGMA_DIR + "customCopperCable.bin";
        private const string FILE_CUSTOM_COPPER_CONNECTOR = SIGMA_DIR + "customCopperConnector.bin";
        private const string FILE_CUSTOM_FIBER_CABLE = SIGMA_DIR + "customFiberCable.bin";
        private const string FILE_DATABASE_DIR = "\\ResidentFlash\\Test Data\\";

        /// <summary>
        /// Assigned only in the constructor and exposed through Db. It is also handed to the local
        /// data list when that list is first built.
        /// </summary>
        private IDatabase mDb;
        /// <summary>
        /// Stays null until DataViewDataManager is first read; the getter then caches it.
        /// </summary>
        private ABaseDataViewDataManager mDataViewDataManager;

        public SigmaModelMediatorFacade()
        {
            // The unit info comes first because the boot unit type decides the ware, the data
            // params, the EULA view, the USB storage and the custom limits built below.
            UnitInfo = IUnitInfoFactory.GetDefaultIUnitInfo();
            // Only the UnitIsReady value is replaced from the probe; any other boot value is kept
            // as reported.
            if (UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.UnitIsReady)
            {
                // At boot the unit's kind follows the probe the device reports on the near end.
                UnitInfo.UnitTypeOnBootUp = unitTypeFromProbe(ProbeWrapperFactory.GetDefaultWrapperFactory());
            }
            // Captured once, after any replacement. The parts below take this local copy, so a
            // later change to UnitInfo.UnitTypeOnBootUp does not reach them.
            UnitInfoOnBootUp unitType = UnitInfo.UnitTypeOnBootUp;
            // True only for Copper. Fiber and MPO units both count as not copper for the EULA
            // view, the profile preset, the custom limits and push messages.
            bool isCopper = unitType == UnitInfoOnBootUp.Copper;
            // Decides between the real and the dummy database. It is also passed to the push
            // messages and MPOOps.
            bool isLocal = UnitInfo.IsLocal();

            // The storages are made before anything reads them. The language manager, the profile
            // preset and the label setup below all fetch from them.
            ManagedTestSetting = new ManagedTestSetting(FILE_TEST_SETTING);
            ManagedSystemSetting = new DataStorage<SystemSettingsData>(FILE_SYSTEM_SETTING);
            ProjectSettings = new DataStorage<ProjectSettingsData>(FILE_PROJECT_SETTING);
            LabelSettingData = new DataStorage<LabelSettingsData>(FILE_LABEL_SETTING);

            DalrovoFacade = new DalrovoFacadev1();
            // The Copper and Fiber values get their own ware; MPO and any other value fall to the
            // default and take the MPO ware.
            switch (unitType)
            {
                case UnitInfoOnBootUp.Copper:
                    DalrovoFacade.Common = new DalrovoWareCu();
                    break;
                case UnitInfoOnBootUp.Fiber:
                    DalrovoFacade.Common = new FiberWareFx();
                    break;
                default:
                    DalrovoFacade.Common = new FiberWareMPO();
                    break;
            }

            // The starting language is read from the saved system settings, so the system settings
            // storage must already exist here.
            LanguageMgrController = new LanguageManagerV1(ManagedSystemSetting.FetchData().currentLanguage);
            SigmaDateTime = new SigmaDateTimev1();
            Messaging = new DefaultMessaging<MailboxMessageE, object>();
            CryptoHashOps = new CrytpoSha1HashOps();

            TestResultsContainer = new TestResultContainerV1();
            TestingRules = new TestingRulesV1();
            GraphViewMind = GraphViewMindFactory.GetDefaultGraphViewMind();
            LocatorViewMind = new LocatorViewMindV1();
            FiberLimitsViewMind = new FiberLimitsViewMindV1();
            TestViewMind = new TestViewMindV1();
            LearnNvpMind = new LearnNvpMindV1();
            EulaViewMind = new EulaViewMindv1(isCopper);

            // The data params are built before the profile controller, which is constructed on top
            // of them.
            DataParamsFacade = new DataParamsFacadeV1(unitType);
            ProfileControllerOps = new ProfileControllerV1(DataParamsFacade);
            // The file check runs after the test settings storage is made. An existing file keeps
            // its saved profile; only a copper unit without one gets the preset.
            if (isCopper && !System.IO.File.Exists(FILE_TEST_SETTING))
            {
                // A new device starts on the CAT 5e UTP profile, the one the limit loader falls back to.
                ProfileData cat5e = ProfileControllerOps.GetProfileDataBasedFromString("CAT 5e", CableType.UTP, SYNELOR_ProbeType.PROBE_NO_PROBE);
                // If the lookup returns null, the test settings are left exactly as fetched.
                if (cat5e != null)
                {
                    // The fields are set on the object that FetchData returns. Nothing in this
                    // constructor writes it back to the file.
                    TestSettingsDataCu cu = ManagedTestSetting.FetchData().TestSettingsCu;
                    cu.ProfileName = cat5e.Name;
                    cu.limitDbData = cat5e.limitDbData;
                    cu.cableDbData = cat5e.cableDbData;
                    cu.connectorDbData = cat5e.connectorDbData;
                    // The crossover status is worked out from cu itself, so it must come after the
                    // profile name and the limit, cable and connector data are set.
                    cu.Crossover = CopperCrossoverViewMindFactory.DefaultCopperCrossover.GetCrossOverStatus(cu);
                }
            }
            CustomCopperCableManager = new CustomCableCreator(FILE_CUSTOM_COPPER_CABLE);
            CustomCopperConnectorManager = new CustomConnectorCreator(FILE_CUSTOM_COPPER_CONNECTOR);
            CustomFiberCableManager = new CustomFiberCableCreator(FILE_CUSTOM_FIBER_CABLE);
            // Only copper units get working custom limits; every other unit type gets
            // DummyCustomLimit.
            CustomLimits = isCopper ? (ABaseCustomLimits)new CustomLimitCopper() : new DummyCustomLimit();
            OperatorManager = new OperatorCreator(FILE_OPERATOR_LIST);
            SiteFacade = new SiteFacade();
            // SiteOps is given the SiteFacade, so the site manager is set on that facade first.
            SiteFacade.SiteManager = new SiteCreator(FILE_SITE_LIST);
            SiteFacade.SiteOps = new SiteOpsV1(SiteFacade);

            LabelManagerController = new LabelManager();
            LabelUiOps = new LabelUiOpsV1(this);
            // At boot the label manager takes the labeling type saved in the label settings, with
            // its list as stored.
            LabelSettingsData labelSetting = LabelSettingData.FetchData();
            LabelManagerPrepData labelPrep = LabelManagerPrepData.GetEmptyContainer();
            labelPrep.labelType = labelSetting.LabelingType;
            labelPrep.behavior = LabelPreparationBehaviorE.GetStoredMemoryDataSettings;
            labelPrep.StandardLabelTemplateType = labelSetting.StandardLabelTemplateType;
            labelPrep.LbtFileName = labelSetting.LbtFilename;
            // The site name comes from the project settings, which is why ProjectSettings is
            // created earlier in the constructor.
            labelPrep.SiteName = ProjectSettings.FetchData().SiteData.Name;
            // Runs after the label UI ops exist. It uses the stored label data, so the labeling
            // type and template saved last time are restored at boot.
            LabelManagerController.SetAndPrepareLabelingType(labelPrep);
            UsbStorage = new UsbStorageV1(unitType);
            RemoteViewDataTransferController = new RemoteViewDataTransfer();

            // A local unit keeps test data in Database_1_0. A remote unit gets DummyDatabase
            // instead, and its data list comes from the remote transfer.
            if (isLocal)
            {
                mDb = new Database_1_0();
            }
            else
            {
                mDb = new DummyDatabase();
            }
            // Built after mDb is assigned, since it receives this facade and the Db property is
            // already set.
            DbFacadeOps = new DbFacadeOps(this);

            // From here on each operation receives the facade itself. It is therefore made only
            // after every part above is in place.
            PushMessageController = new PushSettingMessages(this, isCopper, isLocal);
            TestSettingOps = new TestSettingOpsV1(this);
            SystemSettingsOps = new SystemSettingsOpsV1(this);
            AudioController = new AudioControllerV1(this);
            ToneGeneratorOps = new ToneGeneratorOprs(this);
            CalibrationOps = new CalibrationOps(this);
            NetworkViewMind = new NetworkViewMindv1(this);
            NetworkHttpFileTransfer = new NetworkHttpFileTransfer(this);
            OrioleFacade = new OrioleFacadev1(this);
            LicensingOps = new LicensingOps(this);
            PCConnectOps = new PCConnectOps();
            PowerMeterOps = new PowerMeterOps();
            MPOOps = new MPOOps(isLocal);
        }

        /// <summary>
        /// The probe checks run in order: MPO first, then fiber. A probe that answers neither is
        /// taken as copper.
        /// </summary>
        private static UnitInfoOnBootUp unitTypeFromProbe(Sigma.Model.Driver.IProbeWrapper probe)
        {
            if (probe.IsMPOProbe()) return UnitInfoOnBootUp.MPO;
            if (probe.IsFiberProbe()) return UnitInfoOnBootUp.Fiber;
            return UnitInfoOnBootUp.Copper;
        }

        #region device and unit
        public IUnitInfo UnitInfo { get; private set; }
        public DalrovoFacadev1 DalrovoFacade { get; private set; }
        public PowerMeterOps PowerMeterOps { get; private set; }
        private InspectionProbeOps mInspectionProbeOps;

        /// <summary>
        /// Made on first use: making it starts the inspection probe's native application.
        /// </summary>
        public InspectionProbeOps InspectionProbeOps
        {
            get
            {
                // Built on first read and kept afterward, so the probe's native application starts
                // only when something first asks for these ops.
                if (mInspectionProbeOps == null)
                {
                    mInspectionProbeOps = new InspectionProbeOps();
                }
                return mInspectionProbeOps;
            }
        }
        public MPOOps MPOOps { get; private set; }
        public CalibrationOps CalibrationOps { get; private set; }
        public ToneGeneratorOprs ToneGeneratorOps { get; private set; }
        public IUsbStorage UsbStorage { get; private set; }
        public LicensingOps LicensingOps { get; private set; }
        public PCConnectOps PCConnectOps { get; private set; }
        #endregion

        #region settings storages
        public ManagedTestSetting ManagedTestSetting { get; private set; }
        public DataStorage<SystemSettingsData> ManagedSystemSetting { get; private set; }
        public DataStorage<ProjectSettingsData> ProjectSettings { get; private set; }
        public DataStorage<LabelSettingsData> LabelSettingData { get; private set; }
        #endregion

        #region lists, limits, cables
        public IDataParamsFacade DataParamsFacade { get; private set; }
        public IProfile ProfileControllerOps { get; private set; }
        public CustomCableCreator CustomCopperCableManager { get; private set; }
        public CustomConnectorCreator CustomCopperConnectorManager { get; private set; }
        public CustomFiberCableCreator CustomFiberCableManager { get; private set; }
        public ABaseCustomLimits CustomLimits { get; private set; }
        public OperatorCreator OperatorManager { get; private set; }
        public SiteFacade SiteFacade { get; private set; }
        /// <summary>
        /// Null until the controller sets it; nothing in the constructor assigns it.
        /// </summary>
        public ILimitLoader LimitLoader { get; set; }
        #endregion

        #region labels
        public LabelManager LabelManagerController { get; private set; }
        public ILabelUiOps LabelUiOps { get; private set; }
        #endregion

        #region results and data
        public ITestResultContainer TestResultsContainer { get; private set; }

        /// <summary>
        /// Read-only; the constructor's choice between the real and the dummy database stays fixed
        /// for the facade's life.
        /// </summary>
        public IDatabase Db
        {
            get { return mDb; }
        }

        public IDbFacadeOps DbFacadeOps { get; private set; }

        /// <summary>
        /// The data list of this unit: the local database, or on a remote unit the data the local
        /// unit sent. Built on first use, when the project settings and database are in place.
        /// </summary>
        public ABaseDataViewDataManager DataViewDataManager
        {
            get
            {
                if (mDataViewDataManager == null)
                {
                    // Chooses local or remote at the first read and caches the result. A later
                    // change in IsLocal does not swap the data list.
                    if (UnitInfo.IsLocal())
                        mDataViewDataManager = new LocalDataViewManager(mDb, ProjectSettings);
                    else
                        mDataViewDataManager = new RemoteDataViewManager(RemoteViewDataTransferController);
                }
                return mDataViewDataManager;
            }
        }

        public IRemoteViewDataTransfer RemoteViewDataTransferController { get; private set; }
        public IOrioleFacade OrioleFacade { get; private set; }
        #endregion

        #region operations and view minds
        public IPushMessages PushMessageController { get; private set; }
        public ITestSettingOps TestSettingOps { get; private set; }
        public ISystemSettingsOps SystemSettingsOps { get; private set; }
        public IAudioControllerOps AudioController { get; private set; }
        public ITestingRules TestingRules { get; private set; }
        public IGraphViewMind GraphViewMind { get; private set; }
        public ILocatorViewMind LocatorViewMind { get; private set; }
        public IFiberLimitsViewMind FiberLimitsViewMind { get; private set; }
        public ITestViewMind TestViewMind { get; private set; }
        public ILearnNvpMind LearnNvpMind { get; private set; }
        public IEulaViewMind EulaViewMind { get; private set; }
        public NetworkViewMindv1 NetworkViewMind { get; private set; }
        public NetworkHttpFileTransfer NetworkHttpFileTransfer { get; private set; }
        #endregion

        #region common services
        public LanguageManagerV1 LanguageMgrController { get; private set; }
        public ISigmaDateTime SigmaDateTime { get; private set; }
        public IMessaging<MailboxMessageE, object> Messaging { get; private set; }
        public ABaseCryptoHashOps CryptoHashOps { get; private set; }
        #endregion

        #region set by the user interface and the controller
        /// <summary>
        /// This property and the others in this region are null until the user interface or the
        /// controller assigns them.
        /// </summary>
        public IStateMachine StateMachineController { get; set; }
        public ISigmaMessageBox SigmaMessageBox { get; set; }
        /// <summary>
        /// A second name for SigmaMessageBox with no field of its own, so setting either one sets
        /// both.
        /// </summary>
        public ISigmaMessageBox DortanexMessageBox
        {
            get { return SigmaMessageBox; }
            set { SigmaMessageBox = value; }
        }
        public IAutotestRestriction AutotestRestrictions { get; set; }
        public ISigmaComm SigmaComms { get; set; }
        public ABaseComplexCloudController ComplexCloudController { get; set; }
        public DHCPFacade DHCPFacade { get; set; }
        #endregion
    }
}

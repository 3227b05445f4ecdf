// Stand-in for the model's enums that no file of the project holds; written from their callers
// (Sigma.Model, BelnoLor). Several callers name one value in more than one way: those names are aliases of
// one value here. Numbering follows the callers' casts, lists and dictionaries where they show one.
using System;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Pass/fail verdict of a measurement, written by the device libraries into the result
    /// structures and stored as a number in the databases.
    /// </summary>
    public enum ResultType
    {
        PASS = 0,
        FAIL = 1,
        MPAS = 2,
        MFAI = 3,
        INFO = 4,
        UNTESTED = 5,
        NA = 6,
        NONE = 7,
        Warn = 8,
        Error = 9,
        Unk = 10,

        Pass = PASS,
        PASSED = PASS,
        PassValue = PASS,
        Good = PASS,
        Fail = FAIL,
        FAILED = FAIL,
        FailValue = FAIL,
        MarginalPass = MPAS,
        MarginalFail = MFAI,
        Info = INFO,
        NOT_TESTED = UNTESTED,
        // an LBT list row not yet tested: tapping it runs the autotest for its label
        AUTOTEST = UNTESTED,
        eNoLimit = NA,
    }

    /// <summary>
    /// The measured parameter a margin belongs to. The copper RF parameters come first, in the
    /// order of the summary structure (IL, RL, NEXT, PSNEXT, ACRF, PSACRF, ACRN, PSACRN).
    /// </summary>
    public enum MarginType
    {
        IL = 0,
        RL,
        NEXT,
        PSNEXT,
        ACRF,
        PSACRF,
        ACRN,
        PSACRN,
        FiberWL_Low,
        FiberWL_Hi,
        Positive_3dB_RULE,
        Positive_4dB_RULE,
        Negative_4dB_RULE,
        Symmetric_4dB_RULE,
        Symmetric_4dB_RULE_INVERTED,
        LossMarginType,
        XTKMarginType,
        NT3LossMarginType,
        NT3XtkMarginType,
        LocatorLossMarginType,
        LocatorXtkMasterMarginType,
        NotSet,

        Insertion_Loss = IL,
        Return_Loss = RL,
        Return_Loss_1 = RL,
        // The MPO summary's loss and polarity rows are read as the insertion loss and the first
        // return loss rows (AutotestMenu's MPO strategy opens the MPO loss and map screens).
        MPO_Loss = Insertion_Loss,
        MPO_Polarity = Return_Loss_1,
        // The locator charts are the RL and NEXT locators (LocatorCharting switches on RL and NEXT).
        LocatorRLMarginType = RL,
        LocatorNextMarginType = NEXT,
    }

    /// <summary>
    /// Unit the lengths are shown in; lengths are kept in meters.
    /// </summary>
    public enum LengthUnit
    {
        METER = 0,
        FEET = 1,

        LENGTH_METER = METER,
        LENGTH_UNIT_METER = METER,
        Metric = METER,
        LENGTH_UNIT_FEET = FEET,
        Feet = FEET,
        Ft = FEET,
    }

    /// <summary>
    /// User interface languages, in the order of the language menu.
    /// </summary>
    public enum LanguageID
    {
        ID_English = 0,
        ID_Chinese,
        ID_TraditionalChinese,
        ID_Portuguese,
        ID_Czech,
        ID_Finnish,
        ID_Russian,
        ID_French,
        ID_Spanish,
        ID_German,
        ID_Svenska,
        ID_Italian,
        ID_Turkish,
        ID_Japanese,
        ID_Korean,
        ID_Polska,
        ID_Hungarian,

        English = ID_English,
        LANGUAGE_ID_ENGLISH = ID_English,
        LANGUAGE_ID_CHINESE_SIMPLIFIED = ID_Chinese,
        LANGUAGE_ID_CHINESE_TRADITIONAL = ID_TraditionalChinese,
        LANGUAGE_ID_PORTUGUESE = ID_Portuguese,
        LANGUAGE_ID_CZECH = ID_Czech,
        LANGUAGE_ID_FINNISH = ID_Finnish,
        LANGUAGE_ID_RUSSIAN = ID_Russian,
        LANGUAGE_ID_FRENCH = ID_French,
        LANGUAGE_ID_SPANISH = ID_Spanish,
        LANGUAGE_ID_GERMAN = ID_German,
        LANGUAGE_ID_SWEDISH = ID_Svenska,
        LANGUAGE_ID_ITALIAN = ID_Italian,
        LANGUAGE_ID_TURKISH = ID_Turkish,
        LANGUAGE_ID_JAPANESE = ID_Japanese,
        LANGUAGE_ID_KOREAN = ID_Korean,
        LANGUAGE_ID_POLISH = ID_Polska,
        LANGUAGE_ID_HUNGARIAN = ID_Hungarian,
    }

    /// <summary>
    /// The four copper pairs; callers cast the indices 0 to 3 to this type.
    /// </summary>
    public enum PairwiseRF
    {
        PAIR_12 = 0,
        PAIR_36 = 1,
        PAIR_45 = 2,
        PAIR_78 = 3,

        Pair12 = PAIR_12,
        Pair36 = PAIR_36,
        Pair45 = PAIR_45,
        Pair78 = PAIR_78,
        Pair_12 = PAIR_12,
        Pair_36 = PAIR_36,
        Pair_45 = PAIR_45,
        Pair_78 = PAIR_78,
        PairwiseRF12 = PAIR_12,
        PairwiseRF36 = PAIR_36,
        PairwiseRF45 = PAIR_45,
        PairwiseRF78 = PAIR_78,
    }

    /// <summary>
    /// The six pair combinations, in the block order of the unmanaged combination arrays.
    /// </summary>
    public enum PairComboRF
    {
        PAIR_1236 = 0,
        PAIR_1245 = 1,
        PAIR_1278 = 2,
        PAIR_3645 = 3,
        PAIR_3678 = 4,
        PAIR_4578 = 5,
    }

    /// <summary>
    /// Fiber receive set-up: one fiber looped back (single ended) or a remote unit at the far end.
    /// </summary>
    public enum RxMethod
    {
        SingleEnded = 0,
        DualEnded = 1,

        Fixed = SingleEnded,
        OneFiber = SingleEnded,
        RM_R2E = SingleEnded,
        Method_12 = SingleEnded,
        OTDR = SingleEnded,
        Remote = DualEnded,
        RM_E2E = DualEnded,
        Method_3 = DualEnded,
        OLTS = DualEnded,
    }

    /// <summary>
    /// Multimode modal bandwidth. The setup list saves the row index as the value, so the order is
    /// the order of that list.
    /// </summary>
    public enum ModalBandwidth
    {
        MM_200MHZ = 0,
        MM_400MHZ = 1,
        MM_500MHZ = 2,
        MM_2000MHZ = 3,
        MM_4700MHZ = 4,

        ML_33 = MM_200MHZ,
        ML_50 = MM_400MHZ,
        ML_80 = MM_500MHZ,
        ML_90 = MM_2000MHZ,
        ML_100 = MM_4700MHZ,
    }

    /// <summary>
    /// The test the device facade is asked to run.
    /// </summary>
    public enum AutoTestType
    {
        None = 0,
        PerformLocalCopperAutotest,
        PerformRemoteCopperAutotest,
        PerformRemoteCopperAutotestFarEndModeInitiatedByLocal,
        PerformRemoteCopperAutotestFromNetworkEndInitiatedByRemote,
        PerformFxStart,
        PerformAutoTestFxEndPoint,
        PerformAutoTestFxPassThrough,
        PerformLocalMPOAutotest,

        CopperAutotest = PerformLocalCopperAutotest,
        AutotestPerformMultiFiberEndMode = PerformLocalMPOAutotest,
    }

    /// <summary>
    /// What started an autotest.
    /// </summary>
    public enum AutoTestInitiator
    {
        NullValue = 0,
        Button,
        RemoteEvent,
        StartOnConnectEvent,
        FxStart,
        FxEndpoint,
        FxPassthrough,
        Local,
        RemoteOnLocal,
        RemoteOnRemote,
        AutotestStatusOK,
        AutotestStatusInfo,
    }

    /// <summary>
    /// Top-level area the user interface is in.
    /// </summary>
    public enum MainUIStates
    {
        Autotest = 0,
        Setup,
        Data,
        Tools,
        SecondaryUiOn,
        LbtWorkFlowState,
    }

    /// <summary>
    /// Outcome of a set reference or probe calibration run.
    /// </summary>
    public enum SetReferenceCompletedE
    {
        Start = 0,
        ProcedureContinue,
        NearEndPass,
        NearEndFail,
        NearEndPassProceeding,
        NearEndPassFarendFail,
        NearEndPassFarendLoopback,
        NearEndPassFarendNotStarted,
        NearEndPassCrossPairNotMatching,
        NearPassFarend_PairSpecific,
        NearEndMergedPassFarendMergedPass,
        CrossPairMatchingFailed,
        LossOne,
        LowCalibration,
        ManyCalibration,
        Timedout,
        ABORT,
        COMPLETE,
        CALIBRATION_COMPLETE,
        COPPER_T1_WARNING,
        COPPER_INCONSISTENT_REF,
        FIBER_INCONSISTENT_REF,
        FIBER_PHANTOM,
        PROBE_CALIBRATION_COMPLETE_CHARGING_REQUIRED,
        PROBE_CALIBRATION_COMPLETE_CHARGE_FULLY,
        PROBE_CALIBRATION_COMPLETE_CHARGE_OFF,
        PROBE_CALIBRATION_COMPLETE_CHARGE_BACKLIGHT_ON,
    }

    /// <summary>
    /// The screen a save (and its header update) comes from.
    /// </summary>
    public enum SaveFromE
    {
        FromAutotest = 0,
        RESULT_VIEW,
        SetReference,
        WireMap,
        DCResist,
        COPPER_DCAUTOTEST,
        AUTOTEST_LENGTH_DELAY,
        AUTOTEST_MPOMAP,
        CopperLocatorView,
        AutoTestFiberLossResult,
        AutotestFiberNetworkLimit,
        FiberPowerMeterConfigPage,
        Mpo,
        MpoPolarity,
        cuAutotest2WayGuiPage,
        cuTrace1SplitScreen,
        ftAutotestGuiPage,
        ftTrace1SplitScreen,
        hearderAutotestUi,
        hearderMiscGuiInstrument,
        hearderTopTestResSum,
        hearderTopOlsTestResSum,
        hearderTopMpoTestResSum,
        olsDetailPage,
        olsFinishAutotestSumPage,
        mpoDetailPage,
        mpoFinishAutotestSumPage,

        // The copper autotest summary page subscribes as FromAutotest.
        cuAutotestGuiPage = FromAutotest,
    }

    /// <summary>
    /// Commands of the remote control (SCPI) protocol.
    /// </summary>
    public enum ScpiCommandE
    {
        InstrumentInfo = 0,
        StorList,
        StorListwsd,
        StorageReadQuery_RD,
        StorageReadQuery_READ,
        StorageAck,
        TaskListQuery,
        TaskActiveQuery,
        TaskActiveCommand,
        TaskResultAutosync,
        WriteJson,
    }

    /// <summary>
    /// Kind of message exchanged between the two units.
    /// </summary>
    public enum SigmaCommMsgType
    {
        DATA_WITH_LABEL = 0,
        DATA_VIEW,
        TestSettingsReset,
        RemoteViewData,
    }

    /// <summary>
    /// What the far end has to do about the label it received.
    /// </summary>
    public enum LabelSigmaCommDataOpE
    {
        None = 0,
        DUPLICATE_LABEL_EXISTS,
        UserSelectionLabelDup,
    }

    /// <summary>
    /// Status the device library returns for the tone generator.
    /// </summary>
    public enum Status_Tonegen
    {
        STATUS_TONEGEN_SUCCESS = 0,
        STATUS_TONEGEN_FAREND_CONNECTED = 1,
        STATUS_TONEGEN_WRONG_PROBE = 2,
        TONEGEN_TONETEST_CONT = 3,

        TONEGEN_OK = STATUS_TONEGEN_SUCCESS,
    }

    /// <summary>
    /// Each state is a separate bit, so values can be combined and must be tested with a bitwise
    /// AND; for example, ON with OPERATION_OK is 0x04 | 0x08 = 0x0C.
    /// </summary>
    [Flags]
    public enum TalksetStates
    {
        TALKSET_DISABLED = 0x00000001,
        TALKSET_OFF = 0x00000002,
        TALKSET_ON = 0x00000004,
        TALKSET_OPERATION_OK = 0x00000008,
        TALKSET_ON_FAIL = 0x00000010
    }

    /// <summary>
    /// Events the device libraries raise; the event thread reads the number and casts it to this
    /// type. The SIG_PTOV_ numbers are those of the same native library as the calibration part
    /// (VELTELIX.Calibration) numbers them, counted by position from 0. The DALROVO_EVT_ front-panel key events
    /// have no number in the code; they stand after NUM_EVENTS_TYPES.
    /// </summary>
    public enum DalrovoEventId
    {
        SIG_PTOV_AUTOTEST_STARTED = 0,
        SIG_PTOV_CONTINUE_AUTOTEST = 1,
        SIG_PTOV_AUTOTEST_CANCELLED = 2,
        SIG_PTOV_PROBE_DISCONNECTED = 3,
        SIG_PTOV_PROBE_CONNECTED = 4,
        SIG_PTOV_FAREND_DISCONNECTED = 5,
        SIG_PTOV_FAREND_POWEROFF = 6,
        SIG_PTOV_FAREND_CONNECTED = 7,
        SIG_PTOV_BOTH_LOCALWX = 8,
        SIG_PTOV_BOTH_REMOTEWX = 9,
        SIG_PTOV_ERROR_LOCAL_CALI_EXPRIRED = 10,
        SIG_PTOV_ERROR_REMOTE_CALI_EXPRIRED = 11,
        SIG_PTOV_ERROR_LOCAL_PROBE_WORN = 12,
        SIG_PTOV_ERROR_REMOTE_PROBE_WORN = 13,
        SIG_PTOV_ERROR_LOCAL_PROBE_MISMATCH = 14,
        SIG_PTOV_ERROR_REMOTE_PROBE_MISMATCH = 15,
        SIG_PTOV_ERROR_SW_REV_MISMATCH = 16,
        SIG_PTOV_ERROR_SET_REF_MISMATCH = 17,
        SIG_PTOV_LINK_CHANNEL_PROBES = 18,
        SIG_PTOV_AUTOTEST_STATUS_WIREMAP_COMPLETED = 19,
        SIG_PTOV_AUTOTEST_STATUS_LENGTH_COMPLETED = 20,
        SIG_PTOV_AUTOTEST_STATUS_SWEEP_COMPLETED = 21,
        SIG_PTOV_AUTOTEST_COMPLETED = 22,
        SIG_PTOV_AUTOTEST_RESULT_SAVED = 23,
        SIG_PTOV_ERROR_UNSAVED = 24,
        SIG_PTOV_SAVE_TO_TEST = 25,
        SIG_PTOV_NOT_SAVE_TO_TEST = 26,
        SIG_PTOV_LOCAL_NO_MEMORY = 27,
        SIG_PTOV_AUTOTEST_TIMEOUT = 28,
        SIG_PTOV_TEST_SETTING_READY = 29,
        SIG_PTOV_GOT_TESTCOMMAND = 30,
        SIG_PTOV_WRONG_TESTCOMMAND = 31,
        SIG_PTOV_FAIL_POWERON_FAREND = 32,
        SIG_PTOV_ERROR_CAL_PLUG = 33,
        SIG_PTOV_CAL_PLUG_COMPLETE = 34,
        SIG_PTOV_ERROR_SAVE_CAL_DATA = 35,
        SIG_PTOV_SAVE_CAL_DATA_COMPLETE = 36,
        SIG_PTOV_ERROR_LEVEL4_VERIFY = 37,
        SIG_PTOV_LEVEL4_VERIFY_PASS = 38,
        SIG_PTOV_LEVEL4_VERIFY_FAIL = 39,
        SIG_PTOV_ERROR_SAVE_LEVEL4_DATA = 40,
        SIG_PTOV_SAVE_LEVEL4_DATA_COMPLETE = 41,
        SIG_PTOV_SET_REF_START = 42,
        SIG_PTOV_SET_REF_COMPLETE = 43,
        SIG_PTOV_ERROR_SET_REF_LONGCABLE = 44,
        SIG_PTOV_ERROR_SET_REF_BADWIREMAP = 45,
        SIG_PTOV_ERROR_SET_REF_PROBE_MISMATCH = 46,
        SIG_PTOV_HEADSET_ATTACHED = 47,
        SIG_PTOV_TALKSET_CALL_STARTED = 48,
        SIG_PTOV_ERROR_DEVICE_DETECT = 49,
        SIG_PTOV_ERROR_CREATE_TIMER_THREAD = 50,
        SIG_PTOV_ERROR_CREATE_TIMER_EVENT = 51,
        SIG_PTOV_SYSINFO_BATTERY_CAPACITY = 52,
        SIG_PTOV_SYSINFO_DATETIME = 53,
        SIG_PTOV_ERROR_COMM_SETUP = 54,
        SIG_PTOV_SEND_TESTSETUP_TO_REMOTEWX = 55,
        SIG_PTOV_ERROR_COMM_TIMEOUT = 56,
        SIG_PTOV_USB_INSERT = 57,
        SIG_PTOV_USB_REMOVED = 58,
        SIG_PTOV_UPGRADE_SUCCESS = 59,
        SIG_PTOV_UPGRADE_FAILED = 60,
        SIG_PTOV_AUTO_START_AUTOTEST = 61,
        SIG_PTOV_GUI_DATA_READY = 62,
        SIG_PTOV_ERROR_PROBE_OPERATION = 63,
        SIG_PTOV_ERROR_COMM_DATA = 64,
        SIG_PTOV_EXCHANGE_DEVICE_DATA_DONE = 65,
        SIG_PTOV_CANCEL_SAVING_RESULT = 66,
        SIG_PTOV_REQUIRED_SUMMARY_DATA_READY = 67,
        SIG_PTOV_REQUIRE_SUMMARY_DATA_FAIL = 68,
        SIG_PTOV_REQUIRE_SUMMARY_DATA = 69,
        SIG_PTOV_FAR_END_USB_ATTACHED = 70,
        SIG_PTOV_FAR_END_USB_DETACHED = 71,
        SIG_PTOV_SET_REF_MEAS_DONE = 72,
        SIG_PTOV_REQUIRED_DATA_RECORD_LIST_READY = 73,
        SIG_PTOV_REQUIRE_DATA_RECORD_LIST_FAIL = 74,
        SIG_PTOV_REQUIRE_DATA_RECORD_LIST = 75,
        SIG_PTOV_CALI_KIT_EXPIRED = 76,
        SIG_PTOV_PWRMTR_READING_UPDATED = 77,
        SIG_PTOV_BIDISTEP1_DONE = 78,
        SIG_PTOV_BIDISTEP2_DONE = 79,
        SIG_PTOV_DO_SET_REFERENCE = 80,
        SIG_PTOV_SET_REFERENCE_FAILED = 81,
        SIG_PTOV_CONFIG_MISMATCH = 82,
        SIG_PTOV_SET_REF_START_FIBER = 83,
        SIG_PTOV_SET_REF_COMPLETE_FIBER = 84,
        SIG_PTOV_DIFFERENT_FIBER_PROBES = 85,
        SIG_PTOV_PROBE_COPPER_TO_FIBER = 86,
        SIG_PTOV_PROBE_FIBER_TO_COPPER = 87,
        SIG_PTOV_START_BIDISTEP2 = 88,
        SIG_PTOV_CONFIG_MISMATCH_1 = 89,
        SIG_PTOV_POWER_BUTTON_PRESSED = 90,
        SIG_PTOV_TOOLS_WIREMAP_SINGLE_START = 91,
        SIG_PTOV_TOOLS_WIREMAP_CONTINUOUS_START = 92,
        SIG_PTOV_TOOLS_WIREMAP_CONTINUOUS_STOP = 93,
        SIG_PTOV_LOCATOR_CONTINUOUS_START = 94,
        SIG_PTOV_LOCATOR_CONTINUOUS_STOP = 95,
        SIG_PTOV_VALIDATE_REMOTE_CURRENT_LABEL = 96,
        SIG_PTOV_REMOTE_LABEL_VALID = 97,
        SIG_PTOV_REMOTE_LABEL_INVALID = 98,
        SIG_PTOV_TALKSET_CALL_STOPPED = 99,
        SIG_PTOV_TALKSET_CALL_DISABLED = 100,
        SIG_PTOV_POWERMETER_UPDATE = 101,
        SIG_PTOV_POWERMETER_SETREF_DONE = 102,
        SIG_PTOV_POWERMETER_GETABSPOW_DONE = 103,
        SIG_PTOV_NEGATIVE_LOSS_MEASURED = 104,
        SIG_PTOV_MPO_TX_PROBE_MISMATCH = 105,
        SIG_PTOV_MPO_RX_PROBE_MISMATCH = 106,
        SIG_PTOV_PROBE_MPO_TO_COPPER = 107,
        SIG_PTOV_PROBE_MPO_TO_FIBER_LOCAL = 108,
        SIG_PTOV_PROBE_MPO_TO_FIBER_REMOTE = 109,
        SIG_PTOV_PROBE_FIBER_TO_MPO_TRANSMITTER = 110,
        SIG_PTOV_PROBE_FIBER_TO_MPO_RECEIVER = 111,
        SIG_PTOV_MPO_AUTOTEST_COMPLETED = 112,
        SIG_PTOV_MPO_POWER_METER_TEST_COMPLETED = 113,
        SIG_PTOV_MPO_TX_CH_STATE_CHANGED = 114,
        SIG_PTOV_MPO_AUTOTEST_ERROR = 115,
        SIG_PTOV_MPO_SET_REF_COMPLETE = 116,
        SIG_PTOV_MPO_SET_REF_FAILED = 117,
        SIG_PTOV_MPO_TX_CONNECTED = 118,
        SIG_PTOV_MPO_CONNECTIONMAP_ERROR = 119,
        SIG_PTOV_MPO_SET_REF_HIGH_LOSS_ERROR = 120,
        SIG_PTOV_MPO_TX_DISCONNECTED = 121,
        SIG_PTOV_MPO_PATTERN_ABSENCE_ERROR = 122,
        SIG_PTOV_MPO_PATTERN_PRESENCE_ERROR = 123,
        SIG_PTOV_MPO_SET_REF_PATTERN_ABSENCE_ERROR = 124,
        SIG_PTOV_DOLPHIN_PROBE_ATTACHED = 125,
        SIG_PTOV_DOLPHIN_PROBE_DETACHED = 126,
        SIG_PTOV_LIVE_VIEW_INVOKED = 127,
        SIG_PTOV_TEST_VIEW_INVOKED = 128,
        SIG_PTOV_FROZEN_VIEW_INVOKED = 129,
        SIG_PTOV_MAGNIFICATION_HIGH = 130,
        SIG_PTOV_MAGNIFICATION_LOW = 131,
        SIG_PTOV_AUTOCENTER_ON = 132,
        SIG_PTOV_AUTOCENTER_OFF = 133,
        SIG_PTOV_FOCUS_CHANGED = 134,
        SIG_PTOV_TIPSINFO_READY = 135,
        SIG_PTOV_WX350 = 136,
        SIG_PTOV_WX500 = 137,
        SIG_PTOV_WX500_TO_FIBER = 138,
        SIG_PTOV_DB_OPERATION_PASS = 139,
        SIG_PTOV_DB_OPERATION_FAIL = 140,
        SIG_PTOV_OFDR_AUTOTEST_COMPLETED = 141,
        SIG_PTOV_OFDR_AUTOTEST_ERROR = 142,
        SIG_PTOV_START_FREEZE_VIEW = 143,
        SIG_PTOV_START_TEST_VIEW = 144,
        SIG_PTOV_TEST_RESULTS_RECEIVED = 145,
        SIG_PTOV_SIGMA_RECEIVEDMSG = 146,
        SIG_PTOV_SIGMA_RXMSGBUFFEROVERFLOW = 147,
        SIG_PTOV_SIGMA_RXMSGNOTYEREAD = 148,
        SIG_PTOV_LENGTHTEST_COMPLETED = 149,
        SIG_PTOV_NVPTEST_COMPLETED = 150,
        NUM_EVENTS_TYPES = 151,
        DALROVO_EVT_KEYBOARD_UP = 0x100,
        DALROVO_EVT_KEYBOARD_DOWN = 0x101,
        DALROVO_EVT_POWER_KEY_RELEASED_SHORT = 0x102,
        DALROVO_EVT_POWER_KEY_RELEASED_LONG = 0x103,
    }

    /// <summary>
    /// Layout of this struct matches the native side field by field, so do not reorder or retype
    /// the fields.
    /// </summary>
    public struct PowerStatus
    {
        /// <summary>
        /// Nonzero means AC is connected.
        /// </summary>
        public int bIsAC_Connected;
        public float fBatteryCapacity;
    }
}

namespace Sigma.Model.Communications
{
    /// <summary>
    /// Link the cloud / remote communication runs over. The cloud controller names the TCP server
    /// (over the wireless network) Wifi and the Bluetooth RFCOMM link Bluetooth; the Tools screens
    /// ask for them as Tcp and RFCOMMBTH.
    /// </summary>
    public enum CommInterfaceType
    {
        Unknown = 0,
        Tcp,
        Wifi = Tcp,
        Bluetooth,
        RFCOMMBTH = Bluetooth,
    }
}

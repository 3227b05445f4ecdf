// Stand-in for the model's settings and database-record types (test settings, cable, connector,
// limit, site, project, label and network data) that no file of the project holds, written from
// their callers in Sigma.Model and BelnoLor. They are stored with protobuf by DataStorage<T>.
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using Sigma.Model.Labeling;
using ZALRONEX.MPO;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Copper cable of the cable list: NVP in percent, impedance in ohm, pair combination like "12 36 45 78".
    /// </summary>
    [ProtoContract]
    public class CableDbData
    {
        /// <summary>
        /// The ProtoMember numbers are the keys in saved data. Renumbering or reusing one breaks
        /// reading settings saved earlier, while a newly added number reads back as its default
        /// from older data.
        /// </summary>
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public string Manufacturer;
        [ProtoMember(3)]
        public CableConnectorType CableType;
        [ProtoMember(4)]
        public float NVP;
        [ProtoMember(5)]
        public byte impedance;
        [ProtoMember(6)]
        public TestLimitGrade PerformanceGrade;
        [ProtoMember(7)]
        public byte numPairs;
        [ProtoMember(8)]
        public string PairComb;

        /// <summary>
        /// Strings start empty rather than null; numbers and enums keep their zero defaults.
        /// </summary>
        public static CableDbData GetContainer()
        {
            CableDbData c = new CableDbData();
            c.Name = string.Empty;
            c.Manufacturer = string.Empty;
            c.PairComb = string.Empty;
            return c;
        }
    }

    [ProtoContract]
    public class ConnectorDbData
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public string Manufacturer;
        [ProtoMember(3)]
        public CableConnectorType ConnectorType;
        [ProtoMember(4)]
        public TestLimitGrade PerformanceGrade;

        public static ConnectorDbData GetContainer()
        {
            ConnectorDbData c = new ConnectorDbData();
            c.Name = string.Empty;
            c.Manufacturer = string.Empty;
            return c;
        }
    }

    /// <summary>
    /// Copper limit: its standard (group) and name.
    /// </summary>
    [ProtoContract]
    public class LimitDbData
    {
        [ProtoMember(1)]
        public string LimitStd;
        [ProtoMember(2)]
        public string LimitName;
        [ProtoMember(3)]
        public bool IsCustomLimit;

        public static LimitDbData GetContainer()
        {
            LimitDbData c = new LimitDbData();
            c.LimitStd = string.Empty;
            c.LimitName = string.Empty;
            return c;
        }
         
        /// <summary>
        /// Declaring the three-argument constructor removes the implicit parameterless one, so this
        /// one is kept for GetContainer and for any code that creates the object without arguments.
        /// </summary>
        public LimitDbData()
        {
        }
         
        /// <summary>
        /// Stores the values as given, nulls included.
        /// </summary>
        public LimitDbData(string limitStd, string limitName, bool isCustomLimit)
        {
            LimitStd = limitStd;
            LimitName = limitName;
            IsCustomLimit = isCustomLimit;
        }
    }

    [ProtoContract]
    public class FiberCableDbData
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public string Manufacturer;
        [ProtoMember(3)]
        public FiberCableType CableType;
        [ProtoMember(4)]
        public float RefractiveIndex;
        [ProtoMember(5)]
        public FiberCableGradeType PerformanceGrade;

        public static FiberCableDbData GetContainer()
        {
            FiberCableDbData c = new FiberCableDbData();
            c.Name = string.Empty;
            c.Manufacturer = string.Empty;
            return c;
        }
    }

    /// <summary>
    /// Fiber limit of the fiber limit lists: losses in dB, wavelengths in nm.
    /// </summary>
    [ProtoContract]
    public class FiberLimitData
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public byte NumConnectors;
        [ProtoMember(3)]
        public byte NumSplices;
        [ProtoMember(4)]
        public float LossPerConnector;
        [ProtoMember(5)]
        public float LossPerSplice;
        [ProtoMember(6)]
        public ushort WaveLength1;
        /// <summary>
        /// Losses here are decimal, while the per-connector and per-splice losses are float.
        /// </summary>
        [ProtoMember(7)]
        public decimal Loss1;
        [ProtoMember(8)]
        public ushort WaveLength2;
        [ProtoMember(9)]
        public decimal Loss2;
        [ProtoMember(10)]
        public SYNELOR_ProbeType ProbeType;
        [ProtoMember(11)]
        public FiberCableGradeType CableType;
        [ProtoMember(12)]
        public FiberStandardType StandardType;

        public static FiberLimitData GetContainer()
        {
            // Only Name and CableType are set; counts, losses, wavelengths and the probe and
            // standard types start at zero.
            FiberLimitData c = new FiberLimitData();
            c.Name = string.Empty;
            // a limit that names no grade takes any cable, as a chosen standard's Unspecified does
            c.CableType = FiberCableGradeType.Unspecified;
            return c;
        }
    }

    [ProtoContract]
    public class MPOCableDbData
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public string Manufacturer;
        [ProtoMember(3)]
        public float RefractiveIndex;
        [ProtoMember(4)]
        public MPOCableType CableType;
        [ProtoMember(5)]
        public FiberCableGradeType PerformanceGrade;

        public static MPOCableDbData GetContainer()
        {
            MPOCableDbData c = new MPOCableDbData();
            c.Name = string.Empty;
            c.Manufacturer = string.Empty;
            return c;
        }
    }

    [ProtoContract]
    public class MPOConnectorDbData
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public string Manufacturer;
        [ProtoMember(3)]
        public MPOCableType ConnectorType;
        [ProtoMember(4)]
        public MPOConnectorType PerformanceGrade;

        public static MPOConnectorDbData GetContainer()
        {
            MPOConnectorDbData c = new MPOConnectorDbData();
            c.Name = string.Empty;
            c.Manufacturer = string.Empty;
            return c;
        }
    }

    /// <summary>
    /// MPO loss limit: Loss in 0.01 dB and the channels under test.
    /// </summary>
    [ProtoContract]
    public class MPOLimitData
    {
        [ProtoMember(1)]
        public string Name;
        /// <summary>
        /// The loss the test takes; a loss set here (a chosen custom value) is also the limit's own loss.
        /// </summary>
        [ProtoMember(2)]
        public short Loss
        {
            get { return mLoss; }
            // Writing Loss also sets mLossForGrade, so any value set here becomes the base that
            // SetLoss later reduces or restores.
            set { mLoss = value; mLossForGrade = value; }
        }
        /// <summary>
        /// The loss in effect, which may be reduced for OM4.
        /// </summary>
        private short mLoss;
        [ProtoMember(3)]
        public MPOChannel channelUnderTest;

        public static MPOLimitData GetContainer()
        {
            MPOLimitData c = new MPOLimitData();
            c.Name = string.Empty;
            return c;
        }
         
        /// <summary>
        /// OM4 cable gets 0.5 dB less loss budget than the limit names.
        /// </summary>
        private const short OM4_LOSS_REDUCTION = 50;
         
        public float LossInfFloatRep
        {
            // Converts hundredths of a dB: 350 gives 3.5.
            get { return Loss / 100f; }
        }
         
        /// <summary>
        /// Takes the limit's loss, kept for later cable choices, reduced when the cable is OM4.
        /// </summary>
        public void ChangeLossIfPerformanceGradeIsOM4(short loss, FiberCableGradeType grade)
        {
            // Assigning through Loss first stores loss as the base; only mLoss is then reduced, so
            // the base stays intact. For example, 350 with OM4 gives Loss 300 (3.0 dB) over a base
            // of 350, and a later SetLoss with OM3 restores 350.
            Loss = loss;
            if (grade == FiberCableGradeType.OM4) mLoss = (short)(loss - OM4_LOSS_REDUCTION);
        }
         
        /// <summary>
        /// Applies the cable grade to the loss kept for the limit.
        /// </summary>
        public void SetLoss(FiberCableGradeType grade)
        {
            // Can be called for every cable change without the reduction adding up, since it
            // always starts from the base.
            ChangeLossIfPerformanceGradeIsOM4(mLossForGrade, grade);
        }
         
        /// <summary>
        /// Has its own number, so the unreduced base is saved along with the reduced Loss.
        /// </summary>
        [ProtoMember(100)]
        private short mLossForGrade;
    }

    [ProtoContract]
    public class LinkValidationData
    {
        [ProtoMember(1)]
        public float loss_wavelength1;
        [ProtoMember(2)]
        public float loss_wavelength2;
    }

    /// <summary>
    /// Fiber network limits of the fiber settings; the lists run in parallel, one entry per limit.
    /// They start empty, so a list saved empty reads back empty, not null.
    /// </summary>
    [ProtoContract]
    public class FiberLimitSaved
    {
        [ProtoMember(1)]
        public List<string> fiber_network_limit = new List<string>();
        [ProtoMember(2)]
        public List<int> fiber_network_limit_idx = new List<int>();
        [ProtoMember(3)]
        public List<FiberLimitTypeE> fiber_network_limit_type = new List<FiberLimitTypeE>();
        [ProtoMember(4)]
        public List<bool> lstIsLimitActive = new List<bool>();
        [ProtoMember(5)]
        public List<bool> lstIsSMProbe = new List<bool>();
        [ProtoMember(6)]
        public List<bool> lstIsEditable = new List<bool>();

        public static FiberLimitSaved GetContainer()
        {
            // Replaces the lists the field initializers already made; the result is the same empty
            // state.
            FiberLimitSaved c = new FiberLimitSaved();
            c.fiber_network_limit = new List<string>();
            c.fiber_network_limit_idx = new List<int>();
            c.fiber_network_limit_type = new List<FiberLimitTypeE>();
            c.lstIsLimitActive = new List<bool>();
            c.lstIsSMProbe = new List<bool>();
            c.lstIsEditable = new List<bool>();
            return c;
        }
         
        /// <summary>
        /// The fourth list holds, per limit, whether it is for the single mode probe; a limit the
        /// user chose (editable, loaded as active) is active.
        /// </summary>
        public static FiberLimitSaved CreateFiberLimitSaved(List<string> names, List<int> idx, List<FiberLimitTypeE> types, List<bool> isSMProbe, List<bool> isEditable)
        {
            FiberLimitSaved f = GetContainer();
            f.fiber_network_limit = names;
            f.fiber_network_limit_idx = idx;
            f.fiber_network_limit_type = types;
            // A copy, so a later change to one limit's active flag does not touch lstIsEditable.
            // The other lists are the caller's own list objects, not copies.
            f.lstIsLimitActive = new List<bool>(isEditable);
            f.lstIsSMProbe = isSMProbe;
            f.lstIsEditable = isEditable;
            return f;
        }
    }

    [ProtoContract]
    public class TestSettingsDataCu
    {
        [ProtoMember(1)]
        public string ProfileName;
        [ProtoMember(2)]
        public LimitDbData limitDbData;
        [ProtoMember(3)]
        public CableDbData cableDbData;
        [ProtoMember(4)]
        public ConnectorDbData connectorDbData;
        [ProtoMember(5)]
        public List<LimitDbData> RecentListLimit = new List<LimitDbData>();
        [ProtoMember(6)]
        public List<CableDbData> RecentListCable = new List<CableDbData>();
        [ProtoMember(7)]
        public List<ConnectorDbData> RecentListLimitConnector = new List<ConnectorDbData>();
        [ProtoMember(8)]
        public CrossOverE Crossover;
        [ProtoMember(9)]
        public CrossOverOptions Crossoveroptions;
        [ProtoMember(10)]
        public CablePairingTypeE CablePairingType;
        [ProtoMember(11)]
        public bool IsAutoSaveEnabled;
        [ProtoMember(12)]
        public bool LocatorEnabled;
        [ProtoMember(13)]
        public bool StartAutoTestOnConnect;
        [ProtoMember(14)]
        public bool WiremapEnabled;
        [ProtoMember(15)]
        public bool ACWiremapEnabled;
        [ProtoMember(16)]
        public bool TERAWiremapEnabled;
        [ProtoMember(17)]
        public bool DirectAttachEnabled;
        [ProtoMember(18)]
        public bool MarginalPassFailEnabled;
        [ProtoMember(19)]
        public bool SavePhaseDataEnabled;
        [ProtoMember(20)]
        public bool ThreeDbRuleEnabled;
        [ProtoMember(21)]
        public bool SingleEndedTestEnabled;
        [ProtoMember(22)]
        public bool DCRUP2PTestEnabled;
        [ProtoMember(23)]
        public bool ShieldIntegrityTestEnabled;
        [ProtoMember(24)]
        public bool CuTestOptionSaveResult;

        public static TestSettingsDataCu GetContainer()
        {
            // All nested records are created, so IsSame can compare them. WiremapEnabled is the
            // only option that starts on; every other flag is off, and Crossover takes its zero
            // value.
            TestSettingsDataCu c = new TestSettingsDataCu();
            c.ProfileName = string.Empty;
            c.limitDbData = LimitDbData.GetContainer();
            c.cableDbData = CableDbData.GetContainer();
            c.connectorDbData = ConnectorDbData.GetContainer();
            c.RecentListLimit = new List<LimitDbData>();
            c.RecentListCable = new List<CableDbData>();
            c.RecentListLimitConnector = new List<ConnectorDbData>();
            c.WiremapEnabled = true;
            return c;
        }
    }

    [ProtoContract]
    public class TestSettingsDataFx
    {
        [ProtoMember(1)]
        public FiberCableDbData fiber_cable;
        [ProtoMember(2)]
        public FiberLimitData fiber_limit_data;
        [ProtoMember(3)]
        public FiberLimitSaved fiberLimitSaved;
        [ProtoMember(4)]
        public LinkValidationData link_validation;
        [ProtoMember(5)]
        public short length_limit;
        [ProtoMember(6)]
        public ModalBandwidth modal_bandwidth;
        [ProtoMember(7)]
        public RxMethod rxConfig;
        [ProtoMember(8)]
        public TestMethod testMethod;
        [ProtoMember(9)]
        public CalibMethod calibMethod;
        [ProtoMember(10)]
        public FiberTestParameters fiberTestParameters;
        [ProtoMember(11)]
        public bool IsLinkValidation;
        /// <summary>The network-limit-only bit of fiberTestParameters, which the test settings' switch writes.</summary>
        public bool FiberTestParam_IsNetworkLimitOnlyEnabled
        {
            // Not stored itself: it is read from fiberTestParameters each time, so it has no
            // number of its own.
            get { return (fiberTestParameters & FiberTestParameters.bNetworkLimitOnly) != 0; }
        }
        [ProtoMember(13)]
        public bool IsAutoCenter;
        [ProtoMember(14)]
        public bool IsTestMode;
        [ProtoMember(15)]
        public string inspection_profile;
        [ProtoMember(16)]
        public string inspection_tip;
        /// <summary>When the fiber reference was last set.</summary>
        [ProtoMember(17)]
        public DateTime setRefDate;

        public static TestSettingsDataFx GetContainer()
        {
            // Nested records are created so callers can write into them at once. Numbers and enums
            // keep their defaults, and setRefDate stays DateTime.MinValue until set.
            TestSettingsDataFx c = new TestSettingsDataFx();
            c.fiber_cable = FiberCableDbData.GetContainer();
            c.fiber_limit_data = FiberLimitData.GetContainer();
            c.fiberLimitSaved = FiberLimitSaved.GetContainer();
            c.link_validation = new LinkValidationData();
            c.inspection_profile = string.Empty;
            c.inspection_tip = string.Empty;
            return c;
        }
    }

    [ProtoContract]
    public class TestSettingsDataMPO
    {
        [ProtoMember(1)]
        public MPOCableDbData cable;
        [ProtoMember(2)]
        public MPOConnectorDbData connector;
        [ProtoMember(3)]
        public MPOLimitData loss_limit;
        /// <summary>
        /// Starts as the zero character, since GetContainer does not set it.
        /// </summary>
        [ProtoMember(4)]
        public char connection_method;
        [ProtoMember(5)]
        public bool IsPolarityChecked;

        public static TestSettingsDataMPO GetContainer()
        {
            // loss_limit starts with a Loss of 0 and so a base of 0 as well.
            TestSettingsDataMPO c = new TestSettingsDataMPO();
            c.cable = MPOCableDbData.GetContainer();
            c.connector = MPOConnectorDbData.GetContainer();
            c.loss_limit = MPOLimitData.GetContainer();
            return c;
        }
    }

    [ProtoContract]
    public class SiteDbData
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public string Address;
        [ProtoMember(3)]
        public string Contact;
        [ProtoMember(4)]
        public string Notes;

        public static SiteDbData GetContainer()
        {
            SiteDbData c = new SiteDbData();
            c.Name = string.Empty;
            c.Address = string.Empty;
            c.Contact = string.Empty;
            c.Notes = string.Empty;
            return c;
        }
    }

    [ProtoContract]
    public class ListSiteDbData
    {
        /// <summary>
        /// Has no initializer: GetContainer creates it, and RefreshList needs it non-null.
        /// </summary>
        [ProtoMember(1)]
        public List<SiteDbData> SiteList;

        public static ListSiteDbData GetContainer()
        {
            ListSiteDbData c = new ListSiteDbData();
            c.SiteList = new List<SiteDbData>();
            return c;
        }

        /// <summary>
        /// Adds the sites whose database file (.wsd) lies in the test data folder but which the
        /// list does not name yet, so that every site on the unit can be picked.
        /// </summary>
        public void RefreshList()
        {
            // Only adds. Sites already listed stay even when their file is gone, and a name
            // already listed (compared after trimming) is not added twice. New entries carry only
            // a name.
            foreach (string name in Sigma.Model.Utilities.FileHelper.GetFileList("\\ResidentFlash\\Test Data\\", "*.wsd", false, true))
            {
                bool listed = false;
                foreach (SiteDbData site in SiteList)
                {
                    if (Sigma.Model.Utilities.StringHelper.IsEqualTrimBothStrings(site.Name, name)) { listed = true; break; }
                }
                if (!listed)
                {
                    SiteDbData site = SiteDbData.GetContainer();
                    site.Name = name;
                    SiteList.Add(site);
                }
            }
        }
    }

    [ProtoContract]
    public class ProjectSettingsData
    {
        [ProtoMember(1)]
        public SiteDbData SiteData;
        [ProtoMember(2)]
        public string Operator;

        public static ProjectSettingsData GetContainer()
        {
            ProjectSettingsData c = new ProjectSettingsData();
            c.SiteData = SiteDbData.GetContainer();
            c.Operator = string.Empty;
            return c;
        }
    }

    /// <summary>
    /// A copper test profile: the limit, cable and connector it sets.
    /// </summary>
    [ProtoContract]
    public class ProfileData
    {
        [ProtoMember(1)]
        public string Name;
        [ProtoMember(2)]
        public LimitDbData limitDbData;
        [ProtoMember(3)]
        public CableDbData cableDbData;
        [ProtoMember(4)]
        public ConnectorDbData connectorDbData;

        public static ProfileData GetContainer()
        {
            ProfileData c = new ProfileData();
            c.Name = string.Empty;
            c.limitDbData = LimitDbData.GetContainer();
            c.cableDbData = CableDbData.GetContainer();
            c.connectorDbData = ConnectorDbData.GetContainer();
            return c;
        }
    }

    [ProtoContract]
    public class LabelSettingsData
    {
        [ProtoMember(1)]
        public LabelingTypeE LabelingType;
        [ProtoMember(2)]
        public StandardLabelTemplateE StandardLabelTemplateType;
        [ProtoMember(3)]
        public string LbtFilename;
        [ProtoMember(4)]
        public long ProjectOrioleId;

        public static LabelSettingsData GetContainer()
        {
            LabelSettingsData c = new LabelSettingsData();
            c.LbtFilename = string.Empty;
            // Starts at -1 rather than 0.
            c.ProjectOrioleId = -1;
            return c;
        }
         
        /// <summary>
        /// Covers list-based testing and the workflow type that IsWorkflowMode checks.
        /// </summary>
        public bool IsFileBasedLabeling()
        {
            return LabelingType == LabelingTypeE.ListBasedTesting || LabelingType == LabelingTypeE.ZalronexTasks;
        }
         
        public bool IsWorkflowMode()
        {
            return LabelingType == LabelingTypeE.ZalronexTasks;
        }
         
        public bool IsMemoryBasedLabeling()
        {
            // The freeform type counts here and also in IsTemplateBasedLabeling, so both can be
            // true at once.
            return LabelingType == LabelingTypeE.SimpleLabel || LabelingType == LabelingTypeE.TemplateBasedLabel || LabelingType == LabelingTypeE.FreeformBasedLabel;
        }
         
        public bool IsNoneBasedLabeling()
        {
            return LabelingType == LabelingTypeE.None;
        }
         
        public bool IsSimpleLabel()
        {
            return LabelingType == LabelingTypeE.SimpleLabel;
        }
         
        public bool IsTemplateBasedLabeling()
        {
            return LabelingType == LabelingTypeE.TemplateBasedLabel || LabelingType == LabelingTypeE.FreeformBasedLabel;
        }
         
        /// <summary>
        /// Name of the label list file without its folder and extension, upper-cased when asked.
        /// </summary>
        public string GetFilenameOnlyWithoutExt(bool toUpper)
        {
            // A null file name is treated as empty.
            return Sigma.Model.Utilities.FileHelper.GetOnlyTheNameOnTheFileName(LbtFilename ?? string.Empty, false, toUpper);
        }
    }

    /// <summary>
    /// One row of the test data list.
    /// </summary>
    [ProtoContract]
    public class SingleDataPreviewOnList
    {
        [ProtoMember(1)]
        public string cableId;
        [ProtoMember(2)]
        public DateTime? dateTime;
        [ProtoMember(3)]
        public ResultType passfailtype;
        [ProtoMember(4)]
        public TestLimitGrade testLimitGrade;
        [ProtoMember(5)]
        public TestType testType;
    }

    [ProtoContract]
    public class LabelData
    {
        [ProtoMember(1)]
        public string Label;
    }

    /// <summary>
    /// State of a label list (lbt) file: its labels and, per label, the test state and the workflow it belongs to.
    /// </summary>
    [ProtoContract]
    public class FileBasedLabelListDoneData
    {
        /// <summary>
        /// These lists are indexed together, one entry per label.
        /// </summary>
        [ProtoMember(1)]
        public List<string> LabelNameList;
        [ProtoMember(2)]
        public List<string> WorkFlowId;
        [ProtoMember(3)]
        public List<LbtAttribFlagE> AttribFlag;
        [ProtoMember(4)]
        public List<TestType> TestTypes;
        [ProtoMember(5)]
        public List<TestLimitGrade> TestLimitGrades;
        [ProtoMember(6)]
        public int CurrentIndex;
        /// <summary>The list's header line: the hierarchy filter ("field,length,start" triples) its labels are cut by.</summary>
        [ProtoMember(7)]
        public string HierarchyFilter = string.Empty;

        public static FileBasedLabelListDoneData GetContainer()
        {
            // HierarchyFilter is already empty from its initializer; CurrentIndex starts at 0.
            FileBasedLabelListDoneData c = new FileBasedLabelListDoneData();
            c.LabelNameList = new List<string>();
            c.WorkFlowId = new List<string>();
            c.AttribFlag = new List<LbtAttribFlagE>();
            c.TestTypes = new List<TestType>();
            c.TestLimitGrades = new List<TestLimitGrade>();
            return c;
        }
    }

    /// <summary>
    /// User settings of the unit (language, units, date format, power saving, plot direction).
    /// </summary>
    [ProtoContract]
    public class SystemSettingsData
    {
        [ProtoMember(1)]
        public LanguageID currentLanguage;
        [ProtoMember(2)]
        public LengthUnit LengthMetricUnit;
        [ProtoMember(3)]
        public Sigma.Model.SigmaDateTime.SigmaDateTimeFormatE DateTimeFormat;
        [ProtoMember(4)]
        public int SleepInterval;
        [ProtoMember(5)]
        public int AutoPowerOffInterval;
        [ProtoMember(6)]
        public PlotDirection plotDirection;
        [ProtoMember(7)]
        public bool TouchClickEnabled;
        [ProtoMember(8)]
        public bool SpeakerEnabled;
        [ProtoMember(9)]
        public bool VoicePromtpEnabled;
        [ProtoMember(10)]
        public byte VolumeLevel;

        public static SystemSettingsData GetContainer()
        {
            // The sound options start on, the volume at 3, the sleep interval at 10 and auto power
            // off at 30. Language, units, date format and plot direction take their zero values,
            // e.g. PLOT_DIRECTION_UP.
            SystemSettingsData c = new SystemSettingsData();
            c.TouchClickEnabled = true;
            c.SpeakerEnabled = true;
            c.VoicePromtpEnabled = true;
            c.VolumeLevel = 3;
            c.SleepInterval = 10;
            c.AutoPowerOffInterval = 30;
            return c;
        }
    }

}

namespace Sigma.Model.Labeling
{
    /// <summary>
    /// Settings of the simple (incrementing) label: a string part and a number between Min and Max.
    /// </summary>
    [ProtoContract]
    public class MemoryBasedLabelListDataSettings
    {
        [ProtoMember(1)]
        public string StartingString;
        [ProtoMember(2)]
        public string CurrentString;
        [ProtoMember(3)]
        public int Min;
        [ProtoMember(4)]
        public int Max;
        [ProtoMember(5)]
        public int CurrentDigit;
        [ProtoMember(6)]
        public string EndString;

        public static MemoryBasedLabelListDataSettings GetContainer()
        {
            // Min, Max and CurrentDigit start at 0.
            MemoryBasedLabelListDataSettings c = new MemoryBasedLabelListDataSettings();
            c.StartingString = string.Empty;
            c.CurrentString = string.Empty;
            c.EndString = string.Empty;
            return c;
        }
    }

}

namespace Sigma.Model.Network
{
    /// <summary>
    /// Login of the cloud / file server.
    /// </summary>
    [ProtoContract]
    public class NetworkCredentialData
    {
        [ProtoMember(1)]
        public string Server;
        [ProtoMember(2)]
        public string Login;
        [ProtoMember(3)]
        public string Password;
        [ProtoMember(4)]
        public string Portno;
        [ProtoMember(5)]
        public bool loggedin;
        [ProtoMember(6)]
        public bool RemAssocNetw;
         
        public static NetworkCredentialData GetContainer()
        {
            // Every field is left unset: the strings are null and the flags false.
            return new NetworkCredentialData();
        }
         
        /// <summary>
        /// loggedin and RemAssocNetw stay false.
        /// </summary>
        public static NetworkCredentialData GetContainer(string server, string login, string password, string portno)
        {
            NetworkCredentialData n = new NetworkCredentialData();
            n.Server = server;
            n.Login = login;
            n.Password = password;
            n.Portno = portno;
            return n;
        }
    }

}

namespace Talrevio.APIs.DatabaseModule
{
    [ProtoContract]
    public class DbVersion
    {
        [ProtoMember(1)]
        public byte Major;
        [ProtoMember(2)]
        public byte Minor;
        [ProtoMember(3)]
        public bool Compatible;
    }

}

namespace Sigma.Model.Data
{
    public enum MPOCableType
    {
        MPO = 0,
    }

    /// <summary>
    /// Performance grade of an MPO connector.
    /// </summary>
    public enum MPOConnectorType
    {
        Standard = 0,
        LowLoss = 1,
    }

    /// <summary>
    /// Direction the chart plots grow in.
    /// </summary>
    public enum PlotDirection
    {
        PLOT_DIRECTION_UP = 0,
        PLOT_DIRECTION_DOWN = 1,
        LR = 2,
        /// <summary>
        /// An alias of PLOT_DIRECTION_DOWN with the same value 1, so the two compare equal, and
        /// ToString of that value may give either name.
        /// </summary>
        Negative = PLOT_DIRECTION_DOWN,
    }
}

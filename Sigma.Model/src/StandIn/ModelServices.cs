// Stand-in for model parts that no file of the project holds, written from their callers (Sigma.Model,
// BelnoLor): the interfaces the files name, the settings storage type, the language manager, the
// profile list, the locator and fiber limit view minds, the custom connector / fiber cable lists,
// the site list, licensing, PC connect, audio and system settings operations, and the fiber unit's
// device class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ProtoBuf;
using Sigma.Model.Communications;
using Sigma.Model.CustomUnits;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;
using Sigma.Model.Profile;
using Sigma.Model.Site;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;

namespace Sigma.Model.Communications
{
    /// <summary>
    /// Message link to the unit at the other end of the cable.
    /// </summary>
    public interface ISigmaComm
    {
        void SendSigmaMessage(SigmaMsgData msg);
        SigmaMsgData GetSigmaMessage();
        void SetReceiveStatus(bool enabled);
        void FlushMessagesAndEnableNewRxReception();
    }

    /// <summary>
    /// Receives the text a communication link got.
    /// </summary>
    public interface INetworkNotification
    {
        void NotifyString(string data);
    }

    /// <summary>
    /// Keeps the data view the remote unit received from the local one.
    /// </summary>
    public interface IRemoteViewDataTransfer
    {
        void UpdateRemoteViewData(RemoteViewData r, bool deepClone);
        void InvalidateCachedData();
        RemoteViewData GetRemoteViewData();
    }

    public interface IWLanRegistrySetting
    {
        void SetRegistry();
    }

    /// <summary>
    /// The DHCP service of the ad-hoc wireless network, created once by the ad-hoc set-up screen:
    /// it writes the ad-hoc WLAN registry setting (static address, DHCP allocator for the clients).
    /// The address service itself belongs to the unit's operating system.
    /// </summary>
    public class DHCPFacade
    {
        public DHCPFacade()
        {
            new WifiZalronexAdhocRegistrySetting().SetRegistry();
        }
    }
}

namespace Sigma.Model.Data
{
    /// <summary>
    /// One message between the two units: its type and its serialized data.
    /// </summary>
    [ProtoContract]
    public class SigmaMsgData
    {
        [ProtoMember(1)]
        public SigmaCommMsgType MessageType;
        [ProtoMember(2)]
        public byte[] DataBytes;
        [ProtoMember(3)]
        public uint LenOfDataArray;
    }

    /// <summary>
    /// The stored test settings of the unit.
    /// </summary>
    public class ManagedTestSetting : DataStorage<ConsolidatedSettings>
    {
        public ManagedTestSetting(string filename)
            : base(filename)
        {
        }
    }

    /// <summary>
    /// The limit, cable and connector lists of the unit's kind.
    /// </summary>
    public class DataParamsFacadeV1 : IDataParamsFacade
    {
        private readonly LimitConnectCableListCsv mCuLimitConnectorCable;
        private readonly FiberLimitsDataTable mFiberLimits;
        private readonly MPOLimitsDataTable mMPOLimits;

        public DataParamsFacadeV1(UnitInfoOnBootUp unitType)
        {
            mCuLimitConnectorCable = new LimitConnectCableListCsv(unitType);
            mFiberLimits = new FiberLimitsDataTable();
            mMPOLimits = new MPOLimitsDataTable();
        }

        public IDataTableLimitConnectorCable CuLimitConnectorCable
        {
            get { return mCuLimitConnectorCable; }
        }

        public IDataTableFiberData FiberLimitsConnectorCable
        {
            get { return mFiberLimits; }
        }

        public IDataTableMPOData MPOLimitsConnectorCable
        {
            get { return mMPOLimits; }
        }
    }
}

namespace Sigma.Model.Password
{
    public interface IPasswordManager
    {
        byte[] GetHashFromString(string myString);
    }
}

namespace Sigma.Model.Mediator
{
    public interface IRestoreFactorySetting
    {
        void RestoreFactorySettings(SigmaModelMediatorFacade aFacade);
        bool DeletionsIfFirstUpgrade();
    }

    /// <summary>
    /// Sleep and auto power off from the system settings, handed to the device.
    /// </summary>
    public class SystemSettingsOpsV1 : ISystemSettingsOps
    {
        private readonly SigmaModelMediatorFacade mFacade;

        public SystemSettingsOpsV1(SigmaModelMediatorFacade facade)
        {
            mFacade = facade;
        }

        public void SetSleepAndAutoPowerOff()
        {
            SystemSettingsData s = mFacade.ManagedSystemSetting.FetchData();
            mFacade.DalrovoFacade.Common.SetSleepInterval(s.SleepInterval);
            mFacade.DalrovoFacade.Common.AutoPowerOffIntervalMinutes(s.AutoPowerOffInterval);
        }
    }

    /// <summary>
    /// Plays the unit's sound files.
    /// </summary>
    public class AudioControllerV1 : IAudioControllerOps
    {
        [DllImport("coredll.dll", EntryPoint = "PlaySoundW", CharSet = CharSet.Unicode)]
        private static extern bool PlaySound(string pszSound, IntPtr hmod, int fdwSound);

        private const int SND_ASYNC = 0x0001;
        private const int SND_FILENAME = 0x00020000;

        private readonly SigmaModelMediatorFacade mFacade;

        public AudioControllerV1(SigmaModelMediatorFacade facade)
        {
            mFacade = facade;
        }

        /// <summary>
        /// Hands the audio choices of the system settings to the device.
        /// </summary>
        public void SetAudioSettings()
        {
            SystemSettingsData s = mFacade.ManagedSystemSetting.FetchData();
            Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon dev = mFacade.DalrovoFacade.Common;
            dev.SetSpeaker(s.SpeakerEnabled);
            dev.SetTouchClickTone(s.TouchClickEnabled);
            dev.SetVoicePrompt(s.VoicePromtpEnabled);
            dev.SetVolumeLevel(s.VolumeLevel);
        }

        public void PlayAudio(string filename)
        {
            if (File.Exists(filename))
            {
                PlaySound(filename, IntPtr.Zero, SND_ASYNC | SND_FILENAME);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Licence (feature) files: read and checked by the device library.
    /// </summary>
    public class LicensingOps
    {
        private const string LIC_EXTENSION = "*.lic";
        private readonly SigmaModelMediatorFacade mFacade;

        public LicensingOps(SigmaModelMediatorFacade facade)
        {
            mFacade = facade;
        }

        /// <summary>
        /// Set while a licence copy or delete runs.
        /// </summary>
        public bool Isprocessing { get; set; }

        /// <summary>
        /// Set while the unit is locked for a licence or upgrade operation.
        /// </summary>
        public bool Isunitlocked { get; set; }

        private List<LicenseDetails> readDetails(string folder)
        {
            List<LicenseDetails> ret = new List<LicenseDetails>();
            LicenseDetails[] arr = mFacade.DalrovoFacade.Common.GetLicdetails(folder);
            if (arr != null)
            {
                foreach (LicenseDetails d in arr)
                {
                    if (!string.IsNullOrEmpty(d.filename))
                    {
                        ret.Add(d);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Licence files of the folder that the device library accepts for this unit.
        /// </summary>
        public List<string> GetValidLicfiles(string folder)
        {
            List<string> ret = new List<string>();
            if (!Directory.Exists(folder)) return ret;
            foreach (LicenseDetails d in readDetails(folder))
            {
                if (d.validforthisdev)
                {
                    ret.Add(d.filename);
                }
            }
            return ret;
        }

        public bool Checkifvalidlicexists(string folder)
        {
            return GetValidLicfiles(folder).Count > 0;
        }

        /// <summary>
        /// Feature text of the named licence file in the folder, or an empty string.
        /// </summary>
        public string GetLicFileDetails(string fileName, string folder)
        {
            foreach (LicenseDetails d in readDetails(folder))
            {
                if (StringHelper.IsEqualTrimBothStrings(d.filename, fileName))
                {
                    return GetLicText(d.featureoption, d.featuretype);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Name of a licensed feature: type 1 is a copper option (CUFeatureOption), type 2 a fiber
        /// option (FIBFeatureOption).
        /// </summary>
        public string GetLicText(int featureoption, int featuretype)
        {
            if (featuretype == 1 && Enum.IsDefined(typeof(CUFeatureOption), featureoption))
                return ((CUFeatureOption)featureoption).ToString();
            if (featuretype == 2 && Enum.IsDefined(typeof(FIBFeatureOption), featureoption))
                return ((FIBFeatureOption)featureoption).ToString();
            return string.Format("Feature {0} option 0x{1:X}", featuretype, featureoption);
        }

        private const string FILE_USB_VERSION_LOG = "\\Hard Disk\\RXPert\\Upgrade\\version_log.txt";
        private const string FILE_UNIT_VERSION_LOG = "\\ResidentFlash2\\version_log.txt";

        /// <summary>
        /// Checks the upgrade package on the USB stick against the unit's firmware, by the version
        /// (second '_' part of the first line) of their version logs: 1 when the package is older
        /// (a downgrade, to be confirmed), 0 when it is not, 2 when the package's version log is
        /// missing or unreadable.
        /// </summary>
        public int Getdowngradecheckflag()
        {
            string usbVersion = readVersion(FILE_USB_VERSION_LOG);
            if (usbVersion == null) return 2;
            string unitVersion = readVersion(FILE_UNIT_VERSION_LOG);
            if (unitVersion == null) return 0;
            Version usb, unit;
            int cmp;
            if (Version.TryParse(usbVersion, out usb) && Version.TryParse(unitVersion, out unit))
                cmp = usb.CompareTo(unit);
            else
                cmp = string.CompareOrdinal(usbVersion, unitVersion);
            return cmp < 0 ? 1 : 0;
        }

        private static string readVersion(string versionLog)
        {
            if (!File.Exists(versionLog)) return null;
            try
            {
                using (StreamReader sr = File.OpenText(versionLog))
                {
                    string[] parts = StringHelper.SafeSplitter(StringHelper.SafeTrimmer(sr.ReadLine()), new char[] { '_' });
                    return parts.Length >= 3 ? StringHelper.SafeTrimmer(parts[1]) : null;
                }
            }
            catch (IOException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// USB mass storage mode of the PC connection (a flag file the unit's start-up reads).
    /// </summary>
    public class PCConnectOps
    {
        private const string FILE_MASS_STORAGE = "\\ResidentFlash2\\Sigma\\PCConnectLocaltxt.bin";

        public bool GetMassStorageEnableStatus()
        {
            return File.Exists(FILE_MASS_STORAGE);
        }

        public void SetMassStorageEnable(bool enable)
        {
            if (enable)
                FileHelper.CreateDummyFile(FILE_MASS_STORAGE);
            else
                FileHelper.DeleteUnconditional(FILE_MASS_STORAGE);
        }
    }
}

namespace Sigma.Model.Data
{
    /// <summary>
    /// One licence key as the device library lists it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct LicenseDetails
    {
        /// <summary>The key file's name, in the native 64-byte zero-terminated buffer.</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string filename;
        public int featuretype;
        public int featureoption;
        /// <summary>The native 4-byte flag: the key is valid for this unit.</summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool validforthisdev;
    }
}

namespace Sigma.Model.Localization
{
    /// <summary>
    /// Screen texts of the chosen language, read from the language file
    /// \ResidentFlash2\Sigma\Language\&lt;language&gt;.bin (protobuf LanguageStringData, one string per
    /// LanguageKey number). A key the file lacks, or a missing file, shows the key's name.
    /// </summary>
    public class LanguageManagerV1 : ABaseLanguageManager
    {
        private const string LANGUAGE_DIR = "\\ResidentFlash2\\Sigma\\Language\\";
        private string[] mStrings = new string[0];
        private LanguageID mLanguage;

        public LanguageManagerV1(LanguageID id)
        {
            ChangeLanguage(id);
        }

        public override bool ChangeLanguage(LanguageID id)
        {
            mLanguage = id;
            mStrings = null;
            return Strings().Length > 0;
        }

        /// <summary>
        /// The texts of the current language, read again from its file after StringArrayCleanUp.
        /// </summary>
        private string[] Strings()
        {
            if (mStrings != null)
            {
                return mStrings;
            }
            string file = LANGUAGE_DIR + LanguageDictionary.GetCurrentStringLanguageFromLanguageIdEnum(mLanguage) + ".bin";
            string[] strings = new string[0];
            if (File.Exists(file))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        LanguageStringData d = Serializer.Deserialize<LanguageStringData>(fs);
                        if (d != null && d.StringList != null)
                        {
                            strings = d.StringList;
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceLoggerFactory.GetITraceLogger().WriteString("Language file " + file + ": " + ex.Message);
                }
            }
            mStrings = strings;
            return strings;
        }

        public override string GetString(LanguageKey key)
        {
            int idx = (int)key;
            string[] strings = Strings();
            if (idx < strings.Length && !string.IsNullOrEmpty(strings[idx]))
            {
                return strings[idx];
            }
            return key.ToString();
        }

        public override string GetString(LanguageKey key, int len)
        {
            return StringHelper.Substring(GetString(key), len);
        }

        public override string GetString(LanguageKey key, bool doTrim)
        {
            string s = GetString(key);
            return doTrim ? StringHelper.SafeTrimmer(s) : s;
        }

        public override string GetString(LanguageKey key, bool doTrim, bool enableLenTrimming)
        {
            return GetString(key, doTrim);
        }

        public override string GetCurrentFontString()
        {
            switch (mLanguage)
            {
                case LanguageID.ID_Korean: return GetCurrentFontString(FontTypeE.GULIM);
                case LanguageID.ID_Chinese: return GetCurrentFontString(FontTypeE.SIMSUN);
                case LanguageID.ID_TraditionalChinese: return GetCurrentFontString(FontTypeE.MINGLIU);
                case LanguageID.ID_Japanese: return GetCurrentFontString(FontTypeE.MSGOTHIC);
            }
            return GetCurrentFontString(FontTypeE.ARIAL);
        }

        public override void StringArrayCleanUp()
        {
            mStrings = null;
        }

        /// <summary>
        /// The fonts are the system's; nothing is held to unload.
        /// </summary>
        public void UnloadFont()
        {
        }
    }
}

namespace Sigma.Model.Profile
{
    /// <summary>
    /// Copper test profiles (a limit, a cable and a connector under one name), read from
    /// \ResidentFlash2\Sigma\Profile\Profiles.csv: two header lines, then
    /// Name|UTP or FTP|limit standard|limit name|cable manufacturer|cable name|connector manufacturer|connector name.
    /// </summary>
    public class ProfileControllerV1 : IProfile
    {
        private const string PROFILE_FILE = "\\ResidentFlash2\\Sigma\\Profile\\Profiles.csv";
        private readonly IDataParamsFacade mData;
        private List<string[]> mRows;

        public ProfileControllerV1(IDataParamsFacade data)
        {
            mData = data;
        }

        private List<string[]> rows()
        {
            if (mRows == null)
            {
                mRows = new List<string[]>();
                if (File.Exists(PROFILE_FILE))
                {
                    List<string[]> lines = IGenericCsvProcessorFactory.GetDefaultGenericCsvProcessor().CsvProcessingGetSplittedString(PROFILE_FILE, new char[] { '|' });
                    for (int i = 2; i < lines.Count; i++)
                    {
                        if (lines[i].Length >= 8)
                        {
                            mRows.Add(StringHelper.SafeTrimmerArrayString(lines[i]));
                        }
                    }
                }
            }
            return mRows;
        }

        public string[] GetStringArrayDescription(CableType stringArrayType)
        {
            List<string> ret = new List<string>();
            foreach (string[] r in rows())
            {
                if (StringHelper.IsEqualIgnoreCase(r[1], stringArrayType.ToString()))
                {
                    ret.Add(r[0]);
                }
            }
            return ret.ToArray();
        }

        private ProfileData fromRow(string[] r)
        {
            ProfileData p = ProfileData.GetContainer();
            p.Name = r[0];
            p.limitDbData = new LimitDbData(r[2], r[3], false);
            mData.CuLimitConnectorCable.SetTestSettingDbType(TestSettingDbType.CableLevelFull);
            CableDbData cable = mData.CuLimitConnectorCable.GetCableDbData(r[4], r[5]);
            if (cable != null) p.cableDbData = cable;
            ConnectorDbData connector = mData.CuLimitConnectorCable.GetConnectorDbData(r[6], r[7]);
            if (connector != null) p.connectorDbData = connector;
            return p;
        }

        /// <summary>
        /// The profile of that name and cable type; the probe type does not narrow the profiles.
        /// </summary>
        public ProfileData GetProfileDataBasedFromString(string profileNameToBeTrimmed, CableType cableType, SYNELOR_ProbeType probeType)
        {
            string name = StringHelper.SafeTrimmer(profileNameToBeTrimmed);
            foreach (string[] r in rows())
            {
                if (r[0] == name && StringHelper.IsEqualIgnoreCase(r[1], cableType.ToString()))
                {
                    return fromRow(r);
                }
            }
            return null;
        }

        public ProfileData GetProfileDataCached(string profileNameToBeTrimmed)
        {
            string name = StringHelper.SafeTrimmer(profileNameToBeTrimmed);
            foreach (string[] r in rows())
            {
                if (r[0] == name)
                {
                    return fromRow(r);
                }
            }
            return null;
        }
    }
}

namespace Sigma.Model.ViewMind
{
    /// <summary>
    /// Locator screen logic: the parameter shown, its series and the walk through its peaks.
    /// </summary>
    public class LocatorViewMindV1 : ILocatorViewMind
    {
        private const int MAX_PEAKS = 5;
        private MarginType mMarginType = MarginType.NEXT;
        private int mPeakCtr;
        private int mPeakCtrMax;

        public void SetMarginType(MarginType m)
        {
            mMarginType = m;
        }

        public MarginType GetMarginType()
        {
            return mMarginType;
        }

        public ResultType GetResultType(float worstmarginFloat)
        {
            return worstmarginFloat >= 0 ? ResultType.PASS : ResultType.FAIL;
        }

        public void ResetPeakCtr()
        {
            mPeakCtr = 0;
        }

        public void SetPeakCtrMax(int p)
        {
            mPeakCtrMax = p;
        }

        /// <summary>
        /// Steps to the next peak, back to the first after the last.
        /// </summary>
        public void IncreamentPeakCtr()
        {
            mPeakCtr++;
            if (mPeakCtr >= mPeakCtrMax)
            {
                mPeakCtr = 0;
            }
        }

        public int GetPeakCtr()
        {
            return mPeakCtr;
        }

        /// <summary>
        /// The series with the highest value at the index, or -1 when no series reaches it.
        /// </summary>
        public int FindPeakIndex(List<float[]> floatData, int idx)
        {
            int best = -1;
            for (int i = 0; i < floatData.Count; i++)
            {
                float[] arr = floatData[i];
                if (arr == null || idx < 0 || idx >= arr.Length) continue;
                if (best == -1 || arr[idx] > floatData[best][idx])
                {
                    best = i;
                }
            }
            return best;
        }

        /// <summary>
        /// Builds the peak lists of the NEXT and RL locator curves: the peaks the device library
        /// found (their point indices), or when it gave none, the highest local maxima (up to
        /// five); each with its value and distance.
        /// </summary>
        public void LocatorPeakFromData(SigmaTestResult s)
        {
            if (s == null || s.cuTestResultFullManaged == null) return;
            CopperLocatorManaged c = s.cuTestResultFullManaged.CopperLocatorData;

            List<float[]> nextData = GetArrayFloatListLocatorData(c, MarginType.NEXT);
            List<float[]> nextPos = new List<float[]> { c.NEXTlocatorPosition_pair1236, c.NEXTlocatorPosition_pair1245, c.NEXTlocatorPosition_pair1278,
                c.NEXTlocatorPosition_pair3645, c.NEXTlocatorPosition_pair3678, c.NEXTlocatorPosition_pair4578 };
            int[] nextPeaks = peaksOf(c.iNEXTlocator_Peak, c.iNEXTlocator_Peak_Number, nextData, c.iNEXTlocator_PtNumber);
            c.iNEXTlocator_Peak = padPeaks(nextPeaks);
            c.iNEXTlocator_Peak_Number = nextPeaks.Length;
            c.LocatorPeakDataListNEXT = peakData(nextPeaks, nextData, nextPos);

            List<float[]> rlData = GetArrayFloatListLocatorData(c, MarginType.RL);
            List<float[]> rlPos = new List<float[]> { c.RLlocatorPosition_pair12, c.RLlocatorPosition_pair36, c.RLlocatorPosition_pair45, c.RLlocatorPosition_pair78 };
            int[] rlPeaks = peaksOf(c.iRLlocator_Peak, c.iRLlocator_Peak_Number, rlData, c.iRLlocator_PtNumber);
            c.iRLlocator_Peak = padPeaks(rlPeaks);
            c.iRLlocator_Peak_Number = rlPeaks.Length;
            c.LocatorPeakDataListRL = peakData(rlPeaks, rlData, rlPos);
        }

        private static int[] peaksOf(int[] given, int givenCount, List<float[]> series, int points)
        {
            if (given != null && givenCount > 0)
            {
                int n = Math.Min(givenCount, given.Length);
                int[] ret = new int[n];
                Array.Copy(given, ret, n);
                return ret;
            }
            return findPeaks(series, points);
        }

        private List<LocatorPeakData> peakData(int[] peaks, List<float[]> data, List<float[]> positions)
        {
            List<LocatorPeakData> ret = new List<LocatorPeakData>();
            foreach (int idx in peaks)
            {
                int series = FindPeakIndex(data, idx);
                if (series < 0) continue;
                LocatorPeakData p = new LocatorPeakData();
                p.PeakPositionIdx = idx;
                p.PeakData = data[series][idx];
                float[] pos = positions[series];
                p.PeakPosition = (pos != null && idx < pos.Length) ? pos[idx] : idx;
                ret.Add(p);
            }
            return ret;
        }

        private static int[] padPeaks(int[] peaks)
        {
            int[] ret = new int[MAX_PEAKS];
            Array.Copy(peaks, ret, Math.Min(peaks.Length, MAX_PEAKS));
            return ret;
        }

        private static int[] findPeaks(List<float[]> series, int points)
        {
            List<KeyValuePair<int, float>> candidates = new List<KeyValuePair<int, float>>();
            for (int i = 0; i < points; i++)
            {
                float v = maxAt(series, i);
                if (v == float.MinValue) continue;
                float prev = maxAt(series, i - 1);
                float next = maxAt(series, i + 1);
                if (v >= prev && v > next)
                {
                    candidates.Add(new KeyValuePair<int, float>(i, v));
                }
            }
            candidates.Sort((a, b) => b.Value.CompareTo(a.Value));
            List<int> ret = new List<int>();
            for (int i = 0; i < candidates.Count && i < MAX_PEAKS; i++)
            {
                ret.Add(candidates[i].Key);
            }
            return ret.ToArray();
        }

        private static float maxAt(List<float[]> series, int i)
        {
            float v = float.MinValue;
            foreach (float[] arr in series)
            {
                if (i >= 0 && i < arr.Length && arr[i] > v) v = arr[i];
            }
            return v;
        }

        /// <summary>
        /// The locator curves of the parameter: the four pairs for RL, the six pair combinations
        /// for the crosstalk parameters.
        /// </summary>
        public List<float[]> GetArrayFloatListLocatorData(CopperLocatorManaged c, MarginType t)
        {
            List<float[]> ret = new List<float[]>();
            float[][] arrs;
            if (t == MarginType.RL || t == MarginType.LocatorRLMarginType)
            {
                arrs = new float[][] { c.RLlocatorData_pair12, c.RLlocatorData_pair36, c.RLlocatorData_pair45, c.RLlocatorData_pair78 };
            }
            else
            {
                arrs = new float[][] { c.NEXTlocatorData_pair1236, c.NEXTlocatorData_pair1245, c.NEXTlocatorData_pair1278,
                    c.NEXTlocatorData_pair3645, c.NEXTlocatorData_pair3678, c.NEXTlocatorData_pair4578 };
            }
            foreach (float[] a in arrs)
            {
                ret.Add(a ?? new float[0]);
            }
            return ret;
        }
    }

    /// <summary>
    /// Fiber network limits chosen on the fiber limit screens, kept until saved.
    /// </summary>
    public class FiberLimitsViewMindV1 : IFiberLimitsViewMind
    {
        private readonly List<string> mNames = new List<string>();
        private readonly List<FiberLimitTypeE> mTypes = new List<FiberLimitTypeE>();
        private readonly List<bool> mIsSm = new List<bool>();

        public void Clear()
        {
            mNames.Clear();
            mTypes.Clear();
            mIsSm.Clear();
        }

        public void Add(FiberLimitTypeE limitType, string str, bool isSmProbe)
        {
            for (int i = 0; i < mNames.Count; i++)
            {
                if (mTypes[i] == limitType && mNames[i] == str) return;
            }
            mNames.Add(str);
            mTypes.Add(limitType);
            mIsSm.Add(isSmProbe);
        }

        public void Remove(FiberLimitTypeE limitType, string str)
        {
            for (int i = mNames.Count - 1; i >= 0; i--)
            {
                if (mTypes[i] == limitType && mNames[i] == str)
                {
                    mNames.RemoveAt(i);
                    mTypes.RemoveAt(i);
                    mIsSm.RemoveAt(i);
                }
            }
        }

        public FiberLimitSaved GetListLimit()
        {
            FiberLimitSaved f = FiberLimitSaved.GetContainer();
            f.fiber_network_limit = new List<string>(mNames);
            f.fiber_network_limit_type = new List<FiberLimitTypeE>(mTypes);
            f.lstIsSMProbe = new List<bool>(mIsSm);
            foreach (string n in mNames)
            {
                f.lstIsLimitActive.Add(true);
                f.lstIsEditable.Add(true);
                f.fiber_network_limit_idx.Add(-1);
            }
            return f;
        }

        public string StandardLimitParent { get; set; }

        public string TemporaryFiberLimitStandardNameString { get; set; }
    }
}

namespace Sigma.Model.CustomUnits
{
    [ProtoContract]
    public class CustomCopperConnectorDbData
    {
        [ProtoMember(1)]
        public List<ConnectorDbData> CustomConnectors;

        public static CustomCopperConnectorDbData GetContainer()
        {
            return new CustomCopperConnectorDbData() { CustomConnectors = new List<ConnectorDbData>() };
        }
    }

    [ProtoContract]
    public class CustomFiberCableDbData
    {
        [ProtoMember(1)]
        public List<FiberCableDbData> CustomCables;

        public static CustomFiberCableDbData GetContainer()
        {
            return new CustomFiberCableDbData() { CustomCables = new List<FiberCableDbData>() };
        }
    }

    /// <summary>
    /// The user's copper connectors, kept like the custom copper cables.
    /// </summary>
    public class CustomConnectorCreator : ABaseCustomCreator<CustomCopperConnectorDbData, ConnectorDbData>
    {
        public CustomConnectorCreator(string filename)
            : base(filename)
        {
        }

        public override CustomCopperConnectorDbData GetDataList()
        {
            CustomCopperConnectorDbData container = base.GetDataList();
            if (container == null || container.CustomConnectors == null)
            {
                container = CustomCopperConnectorDbData.GetContainer();
            }
            return container;
        }

        protected override CustomCopperConnectorDbData protGetNewContainer()
        {
            return CustomCopperConnectorDbData.GetContainer();
        }

        protected override bool protDoesDbContainsData(CustomCopperConnectorDbData db, ConnectorDbData data)
        {
            return db.CustomConnectors.Contains(data);
        }

        protected override void protAddDataToDb(CustomCopperConnectorDbData db, ConnectorDbData data)
        {
            db.CustomConnectors.Add(data);
        }

        protected override int protGetDataListCount(CustomCopperConnectorDbData db)
        {
            return db.CustomConnectors.Count;
        }

        protected override void protResetDbDefaultList(CustomCopperConnectorDbData db)
        {
            db.CustomConnectors = new List<ConnectorDbData>();
        }

        protected override ConnectorDbData protGetElementFromList(CustomCopperConnectorDbData db, string key)
        {
            foreach (ConnectorDbData c in db.CustomConnectors)
            {
                if (c.Name.Equals(key))
                {
                    return c;
                }
            }
            return null;
        }

        protected override string protGetNameElementFromDb(CustomCopperConnectorDbData db, int idx)
        {
            return db.CustomConnectors[idx].Name;
        }

        protected override void protRemoveNameElementFromDb(CustomCopperConnectorDbData db, int idx)
        {
            db.CustomConnectors.RemoveAt(idx);
        }
    }

    /// <summary>
    /// The user's fiber cables, kept like the custom copper cables.
    /// </summary>
    public class CustomFiberCableCreator : ABaseCustomCreator<CustomFiberCableDbData, FiberCableDbData>
    {
        public CustomFiberCableCreator(string filename)
            : base(filename)
        {
        }

        public override CustomFiberCableDbData GetDataList()
        {
            CustomFiberCableDbData container = base.GetDataList();
            if (container == null || container.CustomCables == null)
            {
                container = CustomFiberCableDbData.GetContainer();
            }
            return container;
        }

        protected override CustomFiberCableDbData protGetNewContainer()
        {
            return CustomFiberCableDbData.GetContainer();
        }

        protected override bool protDoesDbContainsData(CustomFiberCableDbData db, FiberCableDbData data)
        {
            return db.CustomCables.Contains(data);
        }

        protected override void protAddDataToDb(CustomFiberCableDbData db, FiberCableDbData data)
        {
            db.CustomCables.Add(data);
        }

        protected override int protGetDataListCount(CustomFiberCableDbData db)
        {
            return db.CustomCables.Count;
        }

        protected override void protResetDbDefaultList(CustomFiberCableDbData db)
        {
            db.CustomCables = new List<FiberCableDbData>();
        }

        protected override FiberCableDbData protGetElementFromList(CustomFiberCableDbData db, string key)
        {
            foreach (FiberCableDbData c in db.CustomCables)
            {
                if (c.Name.Equals(key))
                {
                    return c;
                }
            }
            return null;
        }

        protected override string protGetNameElementFromDb(CustomFiberCableDbData db, int idx)
        {
            return db.CustomCables[idx].Name;
        }

        protected override void protRemoveNameElementFromDb(CustomFiberCableDbData db, int idx)
        {
            db.CustomCables.RemoveAt(idx);
        }
    }
}

namespace Sigma.Model.Site
{
    /// <summary>
    /// The sites of the project settings, kept in one file; "Unspecified" is always there.
    /// </summary>
    public class SiteCreator : AbstractListManager<ListSiteDbData, SiteDbData>
    {
        public SiteCreator(string filename)
            : base(filename, false)
        {
        }

        public override ListSiteDbData GetDataList()
        {
            ListSiteDbData l = base.GetDataList();
            if (l == null || l.SiteList == null)
            {
                l = ListSiteDbData.GetContainer();
            }
            if (GetElement(l, DefaultDataStorageProvider.STR_UNSPECIFIED) == null)
            {
                l.SiteList.Insert(0, DefaultDataStorageProvider.Factory_SiteDataDefault());
            }
            return l;
        }

        private static SiteDbData GetElement(ListSiteDbData l, string name)
        {
            foreach (SiteDbData s in l.SiteList)
            {
                if (StringHelper.IsEqualTrimBothStrings(s.Name, name)) return s;
            }
            return null;
        }

        public override void AddDataToListThenVerifyAndPushToFile(SiteDbData data, bool addEvenifExist)
        {
            ListSiteDbData l = GetDataList();
            SiteDbData old = GetElement(l, data.Name);
            if (old != null)
            {
                if (!addEvenifExist) return;
                l.SiteList.Remove(old);
            }
            if (!FileHelper.Isvalidfilename(data.Name)) return;
            l.SiteList.Add(data);
            PushDataToListToFile(l);
        }

        /// <summary>
        /// The site name as a site can hold it: a site is a database file, so the characters a file
        /// name cannot hold are left out (as the site entry screen does).
        /// </summary>
        public override string VerifyName(SiteDbData data)
        {
            return FileHelper.RemoveInvalidCharsFromFileName(data.Name);
        }

        public override void DeleteAllDataAndResetDefaultList()
        {
            ListSiteDbData l = ListSiteDbData.GetContainer();
            l.SiteList.Add(DefaultDataStorageProvider.Factory_SiteDataDefault());
            PushDataToListToFile(l);
        }

        public override SiteDbData GetElementFromList(string key)
        {
            return GetElement(GetDataList(), key);
        }

        public override void DeleteElementsAndPushToFile(string[] key)
        {
            if (key == null) return;
            ListSiteDbData l = GetDataList();
            foreach (string k in key)
            {
                SiteDbData s = GetElement(l, k);
                if (s != null && !StringHelper.IsEqualIgnoreCase(s.Name, DefaultDataStorageProvider.STR_UNSPECIFIED))
                {
                    l.SiteList.Remove(s);
                }
            }
            PushDataToListToFile(l);
        }
    }

    public class SiteOpsV1 : ISiteOps
    {
        private readonly SiteFacade mSiteFacade;

        public SiteOpsV1(SiteFacade siteFacade)
        {
            mSiteFacade = siteFacade;
        }

        public int GetTotalCount()
        {
            return mSiteFacade.SiteManager.GetDataList().SiteList.Count;
        }
    }
}

namespace Sigma.Model.FiberWare
{
    using Sigma.Model.Unmanaged;

    /// <summary>
    /// Device operations of a fiber (loss) unit: the fiber library's common operations, its fiber
    /// limits, and the fiber autotests. The autotest buttons ask for the copper autotest types,
    /// which map to the fiber tests here.
    /// </summary>
    public class FiberWareFx : FiberWareMPO, IFiberWare
    {
        private const int DIRECTION_DEFAULT = 0;

        public override SynelorError PerformTest(AutoTestType t)
        {
            SynelorError er = SynelorError.SYNELOR_NO_ERROR;
            DeviceState = DeviceState.Autotest;
            switch (t)
            {
                case AutoTestType.PerformLocalCopperAutotest:
                case AutoTestType.PerformFxStart:
                    er = FiberWarePinvoke.performFiberAutotest(DIRECTION_DEFAULT);
                    break;
                case AutoTestType.PerformRemoteCopperAutotestFarEndModeInitiatedByLocal:
                case AutoTestType.PerformAutoTestFxEndPoint:
                    er = FiberWarePinvoke.performFiberAutotest_FarEndMode(DIRECTION_DEFAULT);
                    break;
                case AutoTestType.PerformRemoteCopperAutotest:
                case AutoTestType.PerformRemoteCopperAutotestFromNetworkEndInitiatedByRemote:
                case AutoTestType.PerformAutoTestFxPassThrough:
                    er = FiberWarePinvoke.performRemoteFiberAutotest();
                    break;
                default:
                    er = base.PerformTest(t);
                    break;
            }
            return er;
        }

        /// <summary>
        /// The fiber reference: both directions or one, as the controller asks.
        /// </summary>
        public override SynelorError PerformCalibration(CalDirection direction)
        {
            return FiberWarePinvoke.PerformFiberSetReference(direction);
        }

        /// <summary>
        /// The fiber unit's results and settings are the fiber library's, not the MPO blocks.
        /// </summary>
        public override object GetUnmanagedFullTestResults()
        {
            using (UnmanagedDataMarshaller<FiberTier1TestResult> mm = new UnmanagedDataMarshaller<FiberTier1TestResult>(false, UnmanageDataMarshallerTypeE.FiberTier1TestResult))
            {
                return mm.GetStructure();
            }
        }

        public override object GetUnmanagedFullTestSettings()
        {
            using (UnmanagedDataMarshaller<FiberTestSettings> mm = new UnmanagedDataMarshaller<FiberTestSettings>(false, UnmanageDataMarshallerTypeE.FiberTestSettings))
            {
                return mm.GetStructure();
            }
        }

        public bool EraseFiberLimits()
        {
            return FiberWarePinvoke.EraseFiberLimits();
        }

        public int LoadFiberLimit(string path, bool isLimitActive)
        {
            return FiberWarePinvoke.loadFiberLimit(StringHelper.ConvertStringToUnAllocByteArray(path), isLimitActive ? 1 : 0);
        }
    }
}

// Stand-in for the device library's settings and GUI structures that no file of the project
// holds, written from their callers (DalrovoWareCu, FiberWareMPO, InspectionProbeOps, the program's
// controller). The structs are filled and read through UnmanagedDataMarshaller, so their layout is
// what the native side shares. The copper, fiber and MPO settings are classes: their callers change
// the object the marshaller holds and write it back on Dispose.
using System;
using System.Runtime.InteropServices;
using ProtoBuf;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MinPassMargin
    {
        public float fMinPassMargin;
    }

    /// <summary>
    /// Copper autotest settings the copper device library tests with.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CopperTestSettings
    {
        public AutotestMode testMode;
        public TestConfiguration testConfiguration;
        public float iNVP;
        public LanguageID currentLanguage;
        public CopperCableInfo cableInfo;
        public CopperConnectorInfo connectorInfo;
        public CopperTestOption testOption;
    }

    /// <summary>
    /// MPO autotest settings: loss limit in 0.01 dB and the channels under test (bit mask).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MpoTestSettingsUnmanaged
    {
        public short LossLimit;
        public short ChannelsUnderTest;
        public LanguageID languageId;
    }

    /// <summary>
    /// Fiber autotest settings the fiber device library tests with: NVP (refractive index), test
    /// direction and loopback, the jumper method, the connector/splice losses (0.01 dB), the limit
    /// and the GUI texts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FiberTestSettings
    {
        public float fNVP;
        public int fiberTestModeBiDirectional;
        public byte fiberTestModeLoopBack;
        public FiberTestParameters fiberTestParameters;
        public CalibMethod jumperNumbers;
        public FiberConnectorSplice connectorSpliceData;
        public FiberTestLimit fiberLimit;
        public AutotestGUIsettings GUIsettings;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DolphinSettings
    {
        public int viewHPos;
        public int viewVPos;
        public int bCentered;
        public int bMagnified;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TipNameList
    {
        public int totalTipData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
        public byte[] _tipdata;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ProbeInfo
    {
        public SYNELOR_ProbeType probeType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chSerialNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] chCalData;
        public int uTestCount;
        public int uiRevNo;
    }

    /// <summary>
    /// Wiremap picture and verdicts the copper library prepares for the wiremap screens.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperWiremapGUIdata
    {
        public WiremapResultPairwise wiremapPairwiseDescription;
        public WiremapBmp bmpDetails;
        public WiremapPairResultType WireMapResultPerPair;
    }

    [ProtoContract]
    public class PowerStatusManaged
    {
        [ProtoMember(1)]
        public float BatteryCapacity;
        [ProtoMember(2)]
        public bool IsAC_Connected;
    }

}

namespace Sigma.Model.Data
{
    public enum TestConfiguration
    {
        Default = 0,
    }

    /// <summary>
    /// Inspection profile names, in 100-character slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ProfileNameList
    {
        public int totalProfiles;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2000, ArraySubType = UnmanagedType.U2)]
        public char[] _profile;
    }

    /// <summary>
    /// Managed copy of the wiremap GUI data.
    /// </summary>
    public class CopperWiremapGUIdataManaged
    {
        public WiremapResultPairwise wiremapPairwiseDescription;
        public WiremapBmp bmpDetails;
        public WiremapPairResultType WireMapResultPerPair;

        public static CopperWiremapGUIdataManaged GetEmptyContainer()
        {
            return new CopperWiremapGUIdataManaged();
        }
    }
}

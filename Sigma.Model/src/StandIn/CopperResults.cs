// Stand-in for the copper test result structures that no file of the project holds, written from
// their callers (SigmaTestResultUtilityCopper, the databases, the view minds, the program's screens).
// The unmanaged structs are what the device library fills (read through UnmanagedDataMarshaller);
// the *Managed classes are their protobuf-serialized copies.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ProtoBuf;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Sweep frequency points of the RF measurement, in Hz.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SweepFreq
    {
        /// <summary>
        /// Sequential layout places the fields in declaration order, so the native side sees the
        /// two counts first and the frequency table right after them. Adding, removing or
        /// reordering a field shifts every later offset, and that includes the offsets in every
        /// struct that embeds this one.
        /// </summary>
        public int nTotalFreqPts;
        public int nTotalFreqPtsDisplay;
        /// <summary>
        /// ByValArray with SizeConst embeds exactly 2300 ints inline instead of a pointer. The
        /// marshalled size is therefore fixed whatever the two counts report, and reading from
        /// native memory always yields a 2300-element array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public int[] nSweepFreq;
    }

    /// <summary>
    /// Round trip delay per pair and the delay skew, in ns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RoundtripDelay
    {
        /// <summary>
        /// The four pair delays and the skew are unsigned, so no negative delay can be held here.
        /// RoundtripDelayManaged keeps the same uint type, so a value carries over without
        /// conversion.
        /// </summary>
        public uint uPair12;
        public uint uPair36;
        public uint uPair45;
        public uint uPair78;
        public uint uDelaySkew;
    }

    /// <summary>
    /// Holds one verdict per field of RoundtripDelay, with the same names in the same order, so
    /// every delay value has a matching ResultType.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RoundtripDelayResultType
    {
        public ResultType Pair12;
        public ResultType Pair36;
        public ResultType Pair45;
        public ResultType Pair78;
        public ResultType DelaySkew;
    }

    /// <summary>
    /// Measurements that are not RF sweeps: resistance, unbalance and delay.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MisCopperTestResults
    {
        /// <summary>
        /// Members come in value/verdict pairs, such as DC_Resistance followed by
        /// ResultDC_Resistance. Everything is laid out inline, so the size of each embedded struct,
        /// including the 2300-entry sweep table, moves the offsets of all members after it.
        /// </summary>
        public SweepFreq RFSweepFreq;
        public DC_resistanceResult DC_Resistance;
        public DC_resistanceResultType ResultDC_Resistance;
        public DC_resistancePairResult PAIR_Unbalance;
        public DC_resistancePairResultType ResultPAIR_Unbalance;
        public DC_resistancePairResult PAIR_Unbalance_Ratio;
        public DC_resistancePairResultType ResultPAIR_Unbalance_Ratio;
        public DC_resistanceComboResult P2P_Unbalance;
        public DC_resistanceComboResultType ResultP2P_Unbalance;
        public DC_resistanceComboResult P2P_Unbalance_Ratio;
        /// <summary>
        /// The member of MisCopperTestResultsManaged at tag 11 uses the same spelling.
        /// </summary>
        public DC_resistanceComboResultType ResultP2P_Unbalnce_Ratio;
        public RoundtripDelay RoundtripDelay;
        public RoundtripDelayResultType ResultRoundtripDelay;
    }

    /// <summary>
    /// RF sweeps measured from one end; the order follows the [a0]..[a5], [b0], [b1] marks of the converter.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RFCopperTestResults
    {
        /// <summary>
        /// This declaration order is the native layout. It differs from the tag order of
        /// RFCopperTestResultsManaged, which starts with IL, so a member's position in one says
        /// nothing about its position in the other.
        /// </summary>
        public TestPairwiseRF PSNEXT;
        public TestPairwiseRF RL;
        public TestPairwiseRF PSACRF;
        public TestPairwiseRF PSACRN;
        public TestPairwiseRF RLphase;
        public TestPairwiseRF IL;
        public TestPairComboRF NEXT;
        public TestPairComboRF ACRN;
        public TestPairComboRF NEXTphase;
        /// <summary>
        /// ACRF is the only parameter with its own wider type. Its managed copy holds twelve
        /// directional pair arrays, against six for the other combo parameters.
        /// </summary>
        public TestPairComboACRF ACRF;
    }

    /// <summary>
    /// Y_axis_max comes before Y_axis_min in memory, so swapping the two declarations would
    /// silently exchange the plot bounds when the struct is read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PlotYaxisScale
    {
        public float Y_axis_max;
        public float Y_axis_min;
    }

    /// <summary>
    /// The three verdicts come before the two measured floats. ShieldIntegrityManaged keeps this
    /// order with tags 1 to 5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShieldIntegrity
    {
        public ResultType ResultShieldOverall;
        public ResultType ResultShieldLocal;
        public ResultType ResultShieldRemote;
        public float ShieldMeasLocal;
        public float ShieldMeasRemote;
    }

    /// <summary>
    /// Holds one verdict per field of LengthResult in the same order: OverallLength judges
    /// fOverallLength, and each Pair verdict judges the length of the pair with the same name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LengthResultType
    {
        public ResultType OverallLength;
        public ResultType Pair12;
        public ResultType Pair36;
        public ResultType Pair45;
        public ResultType Pair78;
    }

    /// <summary>
    /// Lengths in meters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LengthResult
    {
        public float fOverallLength;
        public float fPair12;
        public float fPair36;
        public float fPair45;
        public float fPair78;
    }

    /// <summary>
    /// The whole copper autotest result as the device library holds it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperTestResultFull
    {
        /// <summary>
        /// Every result block is embedded inline, so the native size of this struct is the sum of
        /// all of them. Any change to a nested struct moves the offsets of iLearnNVP and
        /// setRefTime.
        /// </summary>
        public CopperTestResultsSummary SummaryResults;
        public CopperTestResults MeasData;
        public TestLimits UpdatedLimits;
        public TestLimits_LDI limitLDI;
        public CopperLocator CopperLocatorData;
        public DualDeviceInfo Dual_Device_Info;
        public int iLearnNVP;
        /// <summary>
        /// This is a fixed 32-byte inline buffer. TestResultsFullManaged keeps setRefTime as a
        /// string, so the two members differ in type and a value has to be converted between them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] setRefTime;
    }

    /// <summary>
    /// On the wire each value is identified by its ProtoMember number, not by the field name or the
    /// order. Changing or reusing a number makes earlier serialized results land in the wrong
    /// member or be dropped.
    /// </summary>
    [ProtoContract]
    public class SweepFreqManaged
    {
        [ProtoMember(1)]
        public int nTotalFreqPts;
        [ProtoMember(2)]
        public int nTotalFreqPtsDisplay;
        [ProtoMember(3)]
        public int[] nSweepFreq;

        /// <summary>
        /// nSweepFreq is set to a zero-length array instead of null, so a reader can take Length
        /// without a check, and both counts stay 0. protobuf-net writes nothing for an empty array,
        /// so after a round trip nSweepFreq comes back null, not empty.
        /// </summary>
        public static SweepFreqManaged GetEmptyContainer()
        {
            SweepFreqManaged c = new SweepFreqManaged();
            c.nSweepFreq = new int[0];
            return c;
        }
    }

    /// <summary>
    /// Managed copy of RoundtripDelay with the same field names and types, tagged 1 to 5 in
    /// declaration order.
    /// </summary>
    [ProtoContract]
    public class RoundtripDelayManaged
    {
        [ProtoMember(1)]
        public uint uPair12;
        [ProtoMember(2)]
        public uint uPair36;
        [ProtoMember(3)]
        public uint uPair45;
        [ProtoMember(4)]
        public uint uPair78;
        [ProtoMember(5)]
        public uint uDelaySkew;
    }

    /// <summary>
    /// Matches RoundtripDelayManaged tag for tag: tag n here holds the verdict for tag n there.
    /// </summary>
    [ProtoContract]
    public class RoundtripDelayResultTypeManaged
    {
        [ProtoMember(1)]
        public ResultType Pair12;
        [ProtoMember(2)]
        public ResultType Pair36;
        [ProtoMember(3)]
        public ResultType Pair45;
        [ProtoMember(4)]
        public ResultType Pair78;
        [ProtoMember(5)]
        public ResultType DelaySkew;
    }

    [ProtoContract]
    public class DC_resistanceResultManaged
    {
        [ProtoMember(1)]
        public float fPair12;
        [ProtoMember(2)]
        public float fPair36;
        [ProtoMember(3)]
        public float fPair45;
        [ProtoMember(4)]
        public float fPair78;
        [ProtoMember(5)]
        public float fDelta;
    }

    /// <summary>
    /// Tags 1 to 4 judge the pair values of DC_resistanceResultManaged that share their names, and
    /// Resistance_Delta at tag 5 judges fDelta.
    /// </summary>
    [ProtoContract]
    public class DC_resistanceResultTypeManaged
    {
        [ProtoMember(1)]
        public ResultType Pair12;
        [ProtoMember(2)]
        public ResultType Pair36;
        [ProtoMember(3)]
        public ResultType Pair45;
        [ProtoMember(4)]
        public ResultType Pair78;
        [ProtoMember(5)]
        public ResultType Resistance_Delta;
    }

    /// <summary>
    /// This class has no tag 5. Its verdict class DC_resistancePairResultTypeManaged does have an
    /// Overall verdict at tag 5, which matches no value here.
    /// </summary>
    [ProtoContract]
    public class DC_resistancePairResultManaged
    {
        [ProtoMember(1)]
        public float fPair12;
        [ProtoMember(2)]
        public float fPair36;
        [ProtoMember(3)]
        public float fPair45;
        [ProtoMember(4)]
        public float fPair78;
    }

    [ProtoContract]
    public class DC_resistancePairResultTypeManaged
    {
        [ProtoMember(1)]
        public ResultType Pair12;
        [ProtoMember(2)]
        public ResultType Pair36;
        [ProtoMember(3)]
        public ResultType Pair45;
        [ProtoMember(4)]
        public ResultType Pair78;
        [ProtoMember(5)]
        public ResultType Overall;
    }

    /// <summary>
    /// Tags follow the declaration order of MisCopperTestResults one for one, so tag n holds the
    /// managed copy of the n-th native field.
    /// </summary>
    [ProtoContract]
    public class MisCopperTestResultsManaged
    {
        [ProtoMember(1)]
        public SweepFreqManaged RFSweepFreq;
        [ProtoMember(2)]
        public DC_resistanceResultManaged DC_Resistance;
        [ProtoMember(3)]
        public DC_resistanceResultTypeManaged ResultDC_Resistance;
        [ProtoMember(4)]
        public DC_resistancePairResultManaged PAIR_Unbalance;
        [ProtoMember(5)]
        public DC_resistancePairResultTypeManaged ResultPAIR_Unbalance;
        [ProtoMember(6)]
        public DC_resistancePairResultManaged PAIR_Unbalance_Ratio;
        [ProtoMember(7)]
        public DC_resistancePairResultTypeManaged ResultPAIR_Unbalance_Ratio;
        [ProtoMember(8)]
        public DC_resistanceComboResultManaged P2P_Unbalance;
        [ProtoMember(9)]
        public DC_resistanceComboResultTypeManaged ResultP2P_Unbalance;
        [ProtoMember(10)]
        public DC_resistanceComboResultManaged P2P_Unbalance_Ratio;
        [ProtoMember(11)]
        public DC_resistanceComboResultTypeManaged ResultP2P_Unbalnce_Ratio;
        [ProtoMember(12)]
        public RoundtripDelayManaged RoundtripDelay;
        [ProtoMember(13)]
        public RoundtripDelayResultTypeManaged ResultRoundtripDelay;

        /// <summary>
        /// Creates every nested object except the four P2P members at tags 8 to 11, which this
        /// method leaves null. Code that reads P2P_Unbalance or its verdicts from an empty
        /// container therefore sees null.
        /// </summary>
        public static MisCopperTestResultsManaged GetEmptyContainer()
        {
            MisCopperTestResultsManaged c = new MisCopperTestResultsManaged();
            c.RFSweepFreq = SweepFreqManaged.GetEmptyContainer();
            c.DC_Resistance = new DC_resistanceResultManaged();
            c.ResultDC_Resistance = new DC_resistanceResultTypeManaged();
            c.PAIR_Unbalance = new DC_resistancePairResultManaged();
            c.ResultPAIR_Unbalance = new DC_resistancePairResultTypeManaged();
            c.PAIR_Unbalance_Ratio = new DC_resistancePairResultManaged();
            c.ResultPAIR_Unbalance_Ratio = new DC_resistancePairResultTypeManaged();
            c.RoundtripDelay = new RoundtripDelayManaged();
            c.ResultRoundtripDelay = new RoundtripDelayResultTypeManaged();
            return c;
        }
    }

    /// <summary>
    /// Nothing in this class ties the lengths of the four arrays to each other or to a sweep count.
    /// </summary>
    [ProtoContract]
    public class TestPairwiseRFManaged
    {
        [ProtoMember(1)]
        public float[] fpair_12;
        [ProtoMember(2)]
        public float[] fpair_36;
        [ProtoMember(3)]
        public float[] fpair_45;
        [ProtoMember(4)]
        public float[] fpair_78;

        /// <summary>
        /// Unlike most factories in this file, this one leaves all four arrays null. The empty RF
        /// holders built from it therefore have no arrays to index.
        /// </summary>
        public static TestPairwiseRFManaged GetEmptyContainer()
        {
            return new TestPairwiseRFManaged();
        }
    }

    /// <summary>
    /// Each of the six pair combinations is named once (1236 but not 3612), so one array stands for
    /// both directions of a combination.
    /// </summary>
    [ProtoContract]
    public class TestPairComboRFManaged
    {
        [ProtoMember(1)]
        public float[] fpair_1236;
        [ProtoMember(2)]
        public float[] fpair_1245;
        [ProtoMember(3)]
        public float[] fpair_1278;
        [ProtoMember(4)]
        public float[] fpair_3645;
        [ProtoMember(5)]
        public float[] fpair_3678;
        [ProtoMember(6)]
        public float[] fpair_4578;

        public static TestPairComboRFManaged GetEmptyContainer()
        {
            return new TestPairComboRFManaged();
        }
    }

    /// <summary>
    /// Holds twelve arrays, against six in TestPairComboRFManaged. Combinations appear in both
    /// orders, such as fpair_1278 and fpair_7812, so each direction is kept in its own array.
    /// </summary>
    [ProtoContract]
    public class TestPairComboACRFManaged
    {
        [ProtoMember(1)]
        public float[] fpair_1278;
        [ProtoMember(2)]
        public float[] fpair_3612;
        [ProtoMember(3)]
        public float[] fpair_4512;
        [ProtoMember(4)]
        public float[] fpair_4536;
        [ProtoMember(5)]
        public float[] fpair_7836;
        [ProtoMember(6)]
        public float[] fpair_7845;
        [ProtoMember(7)]
        public float[] fpair_7812;
        [ProtoMember(8)]
        public float[] fpair_1236;
        [ProtoMember(9)]
        public float[] fpair_1245;
        [ProtoMember(10)]
        public float[] fpair_3645;
        [ProtoMember(11)]
        public float[] fpair_3678;
        [ProtoMember(12)]
        public float[] fpair_4578;

        /// <summary>
        /// Named GetContainer instead of GetEmptyContainer. Like TestPairwiseRFManaged's factory,
        /// it leaves every array null.
        /// </summary>
        public static TestPairComboACRFManaged GetContainer()
        {
            return new TestPairComboACRFManaged();
        }
    }

    /// <summary>
    /// Worst value of each plot of one parameter: the frequency index and the value there.
    /// </summary>
    [ProtoContract]
    public class TestResultWorstValueManaged
    {
        /// <summary>
        /// Indices are stored as floats, so a caller must convert one to an integer before using it
        /// to index an array.
        /// </summary>
        [ProtoMember(1)]
        public float[] arrIdx;
        [ProtoMember(2)]
        public float[] value;
        /// <summary>
        /// Both arrays get length cnt, so one index addresses both the position and the value. A
        /// cnt of 0 gives two empty arrays, and a negative cnt throws OverflowException when the
        /// arrays are allocated.
        /// </summary>
        public static TestResultWorstValueManaged GetEmptyContainer(int cnt)
        {
            TestResultWorstValueManaged c = new TestResultWorstValueManaged();
            c.arrIdx = new float[cnt];
            c.value = new float[cnt];
            return c;
        }
    }

    /// <summary>
    /// Tags 1 to 10 hold the curves and tags 11 to 18 the worst values. The worst values run IL,
    /// RL, NEXT, PSNEXT, ACRF, PSACRF, ACRN, PSACRN, which is not the curve order.
    /// </summary>
    [ProtoContract]
    public class RFCopperTestResultsManaged
    {
        /// <summary>
        /// The six single-pair members use four arrays each, the three combo members six, and ACRF
        /// twelve.
        /// </summary>
        [ProtoMember(1)]
        public TestPairwiseRFManaged IL_SweepFreq;
        [ProtoMember(2)]
        public TestPairwiseRFManaged RL_SweepFreq;
        [ProtoMember(3)]
        public TestPairwiseRFManaged PSNEXT_SweepFreq;
        [ProtoMember(4)]
        public TestPairwiseRFManaged PSACRF_SweepFreq;
        [ProtoMember(5)]
        public TestPairwiseRFManaged PSACRN_SweepFreq;
        [ProtoMember(6)]
        public TestPairwiseRFManaged RLphase_SweepFreq;
        [ProtoMember(7)]
        public TestPairComboRFManaged NEXT_PairCombo;
        [ProtoMember(8)]
        public TestPairComboRFManaged ACRN_PairCombo;
        [ProtoMember(9)]
        public TestPairComboRFManaged NEXTphase_PairCombo;
        [ProtoMember(10)]
        public TestPairComboACRFManaged ACRF_PairComboAcrf;
        [ProtoMember(11)]
        public TestResultWorstValueManaged WorstVal_IL;
        [ProtoMember(12)]
        public TestResultWorstValueManaged WorstVal_RL;
        [ProtoMember(13)]
        public TestResultWorstValueManaged WorstVal_NEXT;
        [ProtoMember(14)]
        public TestResultWorstValueManaged WorstVal_PSNEXT;
        [ProtoMember(15)]
        public TestResultWorstValueManaged WorstVal_ACRF;
        [ProtoMember(16)]
        public TestResultWorstValueManaged WorstVal_PSACRF;
        [ProtoMember(17)]
        public TestResultWorstValueManaged WorstVal_ACRN;
        [ProtoMember(18)]
        public TestResultWorstValueManaged WorstVal_PSACRN;

        /// <summary>
        /// Fills all ten curve holders but leaves WorstVal_IL through WorstVal_PSACRN null. An
        /// empty container therefore has no worst-value holder until one is assigned.
        /// </summary>
        public static RFCopperTestResultsManaged GetEmptyContainer()
        {
            RFCopperTestResultsManaged c = new RFCopperTestResultsManaged();
            c.IL_SweepFreq = TestPairwiseRFManaged.GetEmptyContainer();
            c.RL_SweepFreq = TestPairwiseRFManaged.GetEmptyContainer();
            c.PSNEXT_SweepFreq = TestPairwiseRFManaged.GetEmptyContainer();
            c.PSACRF_SweepFreq = TestPairwiseRFManaged.GetEmptyContainer();
            c.PSACRN_SweepFreq = TestPairwiseRFManaged.GetEmptyContainer();
            c.RLphase_SweepFreq = TestPairwiseRFManaged.GetEmptyContainer();
            c.NEXT_PairCombo = TestPairComboRFManaged.GetEmptyContainer();
            c.ACRN_PairCombo = TestPairComboRFManaged.GetEmptyContainer();
            c.NEXTphase_PairCombo = TestPairComboRFManaged.GetEmptyContainer();
            c.ACRF_PairComboAcrf = TestPairComboACRFManaged.GetContainer();
            return c;
        }
    }

    /// <summary>
    /// Holds one shared block of non-RF results, plus the same RF layout twice, once for each end.
    /// </summary>
    [ProtoContract]
    public class CopperTestResultsManaged
    {
        [ProtoMember(1)]
        public MisCopperTestResultsManaged misMeasData;
        [ProtoMember(2)]
        public RFCopperTestResultsManaged LocalMeasData;
        [ProtoMember(3)]
        public RFCopperTestResultsManaged RemoteMeasData;

        /// <summary>
        /// All three members are created, and the two RF holders are separate instances, so a write
        /// to LocalMeasData never affects RemoteMeasData.
        /// </summary>
        public static CopperTestResultsManaged GetEmptyContainer()
        {
            CopperTestResultsManaged c = new CopperTestResultsManaged();
            c.misMeasData = MisCopperTestResultsManaged.GetEmptyContainer();
            c.LocalMeasData = RFCopperTestResultsManaged.GetEmptyContainer();
            c.RemoteMeasData = RFCopperTestResultsManaged.GetEmptyContainer();
            return c;
        }
    }

    [ProtoContract]
    public class WorstPlotManaged
    {
        [ProtoMember(1)]
        public SYNELOR_DeviceType worstPlotDevice;
        [ProtoMember(2)]
        public int plotPairID;
        [ProtoMember(3)]
        public float fWorstMargin;
        [ProtoMember(4)]
        public int nWorstMarginFreq;
    }

    [ProtoContract]
    public class WorstMarginPerPlotManaged
    {
        [ProtoMember(1)]
        public float[] fWorstMarginPerPlot;
        [ProtoMember(2)]
        public int[] nWorstMarginFreqPerPlot;

        /// <summary>
        /// Both arrays get 12 entries, so one index reaches a plot's margin and its frequency
        /// together. Any index of 12 or more throws IndexOutOfRangeException.
        /// </summary>
        public static WorstMarginPerPlotManaged GetEmptyContainer()
        {
            WorstMarginPerPlotManaged c = new WorstMarginPerPlotManaged();
            c.fWorstMarginPerPlot = new float[12];
            c.nWorstMarginFreqPerPlot = new int[12];
            return c;
        }
    }

    /// <summary>
    /// GetResultTypeFromMarginType returns testResultType for the matching parameter. Local and
    /// Remote each hold a separate per-plot margin set.
    /// </summary>
    [ProtoContract]
    public class TestResultWorstMarginManaged
    {
        [ProtoMember(1)]
        public ResultType testResultType;
        [ProtoMember(2)]
        public float fWorstMargin;
        [ProtoMember(3)]
        public WorstPlotManaged worstPlot;
        [ProtoMember(4)]
        public WorstMarginPerPlotManaged Local;
        [ProtoMember(5)]
        public WorstMarginPerPlotManaged Remote;

        /// <summary>
        /// Creates worstPlot and both per-plot holders. testResultType stays at the zero value of
        /// ResultType and fWorstMargin at 0 until a result is copied in.
        /// </summary>
        public static TestResultWorstMarginManaged GetEmptyContainer()
        {
            TestResultWorstMarginManaged c = new TestResultWorstMarginManaged();
            c.worstPlot = new WorstPlotManaged();
            c.Local = WorstMarginPerPlotManaged.GetEmptyContainer();
            c.Remote = WorstMarginPerPlotManaged.GetEmptyContainer();
            return c;
        }
    }

    [ProtoContract]
    public class WorstValuePerPlotManaged
    {
        [ProtoMember(1)]
        public float[] fMarginAtWorstValuePerPlot;
        [ProtoMember(2)]
        public float[] fWorstValuePerPlot;
        [ProtoMember(3)]
        public float fValueAtWorstMargin;

        /// <summary>
        /// The two arrays have different lengths, 4 and 8, so an index that is valid for
        /// fWorstValuePerPlot can run past the end of fMarginAtWorstValuePerPlot.
        /// fValueAtWorstMargin stays 0.
        /// </summary>
        public static WorstValuePerPlotManaged GetEmptyContainer()
        {
            WorstValuePerPlotManaged c = new WorstValuePerPlotManaged();
            c.fMarginAtWorstValuePerPlot = new float[4];
            c.fWorstValuePerPlot = new float[8];
            return c;
        }
    }

    [ProtoContract]
    public class PlotYaxisScaleManaged
    {
        [ProtoMember(1)]
        public float Y_axis_max;
        [ProtoMember(2)]
        public float Y_axis_min;
    }

    /// <summary>
    /// Holds nine strings without a suffix and nine with the R suffix, each set in the same order:
    /// shield first, then pins 1 to 8.
    /// </summary>
    [ProtoContract]
    public class WireMapResultManaged
    {
        [ProtoMember(1)]
        public WiremapCode wiremapCode;
        [ProtoMember(2)]
        public string wmap_shield;
        [ProtoMember(3)]
        public string wmap_pin1;
        [ProtoMember(4)]
        public string wmap_pin2;
        [ProtoMember(5)]
        public string wmap_pin3;
        [ProtoMember(6)]
        public string wmap_pin4;
        [ProtoMember(7)]
        public string wmap_pin5;
        [ProtoMember(8)]
        public string wmap_pin6;
        [ProtoMember(9)]
        public string wmap_pin7;
        [ProtoMember(10)]
        public string wmap_pin8;
        [ProtoMember(11)]
        public string wmap_shieldR;
        [ProtoMember(12)]
        public string wmap_pin1R;
        [ProtoMember(13)]
        public string wmap_pin2R;
        [ProtoMember(14)]
        public string wmap_pin3R;
        [ProtoMember(15)]
        public string wmap_pin4R;
        [ProtoMember(16)]
        public string wmap_pin5R;
        [ProtoMember(17)]
        public string wmap_pin6R;
        [ProtoMember(18)]
        public string wmap_pin7R;
        [ProtoMember(19)]
        public string wmap_pin8R;

        /// <summary>
        /// Sets all eighteen strings to string.Empty so readers can use them without null checks.
        /// wiremapCode stays at the zero value of WiremapCode.
        /// </summary>
        public static WireMapResultManaged GetEmptyContainer()
        {
            WireMapResultManaged c = new WireMapResultManaged();
            c.wmap_shield = string.Empty;
            c.wmap_pin1 = string.Empty;
            c.wmap_pin2 = string.Empty;
            c.wmap_pin3 = string.Empty;
            c.wmap_pin4 = string.Empty;
            c.wmap_pin5 = string.Empty;
            c.wmap_pin6 = string.Empty;
            c.wmap_pin7 = string.Empty;
            c.wmap_pin8 = string.Empty;
            c.wmap_shieldR = string.Empty;
            c.wmap_pin1R = string.Empty;
            c.wmap_pin2R = string.Empty;
            c.wmap_pin3R = string.Empty;
            c.wmap_pin4R = string.Empty;
            c.wmap_pin5R = string.Empty;
            c.wmap_pin6R = string.Empty;
            c.wmap_pin7R = string.Empty;
            c.wmap_pin8R = string.Empty;
            return c;
        }
    }

    /// <summary>
    /// Managed copy of ShieldIntegrity, field for field, tagged in declaration order.
    /// </summary>
    [ProtoContract]
    public class ShieldIntegrityManaged
    {
        [ProtoMember(1)]
        public ResultType ResultShieldOverall;
        [ProtoMember(2)]
        public ResultType ResultShieldLocal;
        [ProtoMember(3)]
        public ResultType ResultShieldRemote;
        [ProtoMember(4)]
        public float ShieldMeasLocal;
        [ProtoMember(5)]
        public float ShieldMeasRemote;
    }

    [ProtoContract]
    public class LengthResultTypeManaged
    {
        [ProtoMember(1)]
        public ResultType OverallLength;
        [ProtoMember(2)]
        public ResultType Pair12;
        [ProtoMember(3)]
        public ResultType Pair36;
        [ProtoMember(4)]
        public ResultType Pair45;
        [ProtoMember(5)]
        public ResultType Pair78;
    }

    /// <summary>
    /// Lengths in meters.
    /// </summary>
    [ProtoContract]
    public class LengthResultManaged
    {
        [ProtoMember(1)]
        public float fOverallLength;
        [ProtoMember(2)]
        public float fPair12;
        [ProtoMember(3)]
        public float fPair36;
        [ProtoMember(4)]
        public float fPair45;
        [ProtoMember(5)]
        public float fPair78;
    }

    /// <summary>
    /// For each RF parameter it keeps a verdict and worst-margin holder (tags 7 to 14) and a plot
    /// axis range (tags 15 to 22), in the same parameter order. It also holds the wire map, length
    /// and resistance verdicts and values, and the option members.
    /// </summary>
    [ProtoContract]
    public class CopperTestResultsSummaryManaged
    {
        [ProtoMember(1)]
        public ResultType ResultOverAll;
        [ProtoMember(2)]
        public ResultType ResultWireMap;
        [ProtoMember(3)]
        public WireMapResultManaged Wiremap;
        [ProtoMember(4)]
        public ShieldIntegrityManaged shieldIntegrity;
        [ProtoMember(5)]
        public LengthResultTypeManaged ResultLength;
        [ProtoMember(6)]
        public LengthResultManaged Length;
        [ProtoMember(7)]
        public TestResultWorstMarginManaged IL;
        [ProtoMember(8)]
        public TestResultWorstMarginManaged RL;
        [ProtoMember(9)]
        public TestResultWorstMarginManaged NEXT;
        [ProtoMember(10)]
        public TestResultWorstMarginManaged PSNEXT;
        [ProtoMember(11)]
        public TestResultWorstMarginManaged ACRF;
        [ProtoMember(12)]
        public TestResultWorstMarginManaged PSACRF;
        [ProtoMember(13)]
        public TestResultWorstMarginManaged ACRN;
        [ProtoMember(14)]
        public TestResultWorstMarginManaged PSACRN;
        [ProtoMember(15)]
        public PlotYaxisScaleManaged plot_IL;
        [ProtoMember(16)]
        public PlotYaxisScaleManaged plot_RL;
        [ProtoMember(17)]
        public PlotYaxisScaleManaged plot_NEXT;
        [ProtoMember(18)]
        public PlotYaxisScaleManaged plot_PSNEXT;
        [ProtoMember(19)]
        public PlotYaxisScaleManaged plot_ACRF;
        [ProtoMember(20)]
        public PlotYaxisScaleManaged plot_PSACRF;
        [ProtoMember(21)]
        public PlotYaxisScaleManaged plot_ACRN;
        [ProtoMember(22)]
        public PlotYaxisScaleManaged plot_PSACRN;
        [ProtoMember(23)]
        public ResultType Resistance_Overall;
        [ProtoMember(24)]
        public ResultType Result_Res_Unbal_PAIR;
        [ProtoMember(25)]
        public ResultType Result_Res_Unbal_P2P;
        /// <summary>
        /// GetEmptyContainer gives this array four entries, and each keeps the default of
        /// CopperCableTestID until it is assigned.
        /// </summary>
        [ProtoMember(26)]
        public CopperCableTestID[] FourWorstMeasResults;
        [ProtoMember(27)]
        public float ResistanceValue_Overall;
        [ProtoMember(28)]
        public float Res_Unbal_PAIR_Val_Overall;
        [ProtoMember(29)]
        public float Res_Unbal_P2P_Val_Overall;
        [ProtoMember(30)]
        public float Res_Unbal_PAIR_Per_Overall;
        [ProtoMember(31)]
        public float Res_Unbal_P2P_Per_Overall;
        [ProtoMember(32)]
        public ResultType LengthAndDelay_Overall;
        [ProtoMember(33)]
        public CopperTestResultParameter copperResultParameters;
        [ProtoMember(34)]
        public CopperTestResultOption copperTestResultOptions;
        [ProtoMember(35)]
        public CrossOverOptions crossOverOptions;
        [ProtoMember(36)]
        public WorstValuePerPlotManaged WorstValue_IL;

        /// <summary>
        /// Creates every nested holder and the four-entry FourWorstMeasResults. Every top-level
        /// verdict keeps the zero value of ResultType, every float stays 0, and
        /// copperResultParameters, copperTestResultOptions and crossOverOptions keep their
        /// defaults.
        /// </summary>
        public static CopperTestResultsSummaryManaged GetEmptyContainer()
        {
            CopperTestResultsSummaryManaged c = new CopperTestResultsSummaryManaged();
            c.Wiremap = WireMapResultManaged.GetEmptyContainer();
            c.shieldIntegrity = new ShieldIntegrityManaged();
            c.ResultLength = new LengthResultTypeManaged();
            c.Length = new LengthResultManaged();
            c.IL = TestResultWorstMarginManaged.GetEmptyContainer();
            c.RL = TestResultWorstMarginManaged.GetEmptyContainer();
            c.NEXT = TestResultWorstMarginManaged.GetEmptyContainer();
            c.PSNEXT = TestResultWorstMarginManaged.GetEmptyContainer();
            c.ACRF = TestResultWorstMarginManaged.GetEmptyContainer();
            c.PSACRF = TestResultWorstMarginManaged.GetEmptyContainer();
            c.ACRN = TestResultWorstMarginManaged.GetEmptyContainer();
            c.PSACRN = TestResultWorstMarginManaged.GetEmptyContainer();
            c.plot_IL = new PlotYaxisScaleManaged();
            c.plot_RL = new PlotYaxisScaleManaged();
            c.plot_NEXT = new PlotYaxisScaleManaged();
            c.plot_PSNEXT = new PlotYaxisScaleManaged();
            c.plot_ACRF = new PlotYaxisScaleManaged();
            c.plot_PSACRF = new PlotYaxisScaleManaged();
            c.plot_ACRN = new PlotYaxisScaleManaged();
            c.plot_PSACRN = new PlotYaxisScaleManaged();
            c.FourWorstMeasResults = new CopperCableTestID[4];
            c.WorstValue_IL = WorstValuePerPlotManaged.GetEmptyContainer();
            return c;
        }
         
        /// <summary>
        /// Verdict of the parameter that the margin type names; other margin types give INFO.
        /// </summary>
        public ResultType GetResultTypeFromMarginType(MarginType m)
        {
            // Reads through the holder of the chosen parameter, so it throws
            // NullReferenceException when that holder is null. That happens after deserializing a
            // message that lacks it, but never for a container built by GetEmptyContainer. For
            // example, MarginType.NEXT returns NEXT.testResultType.
            switch (m)
            {
                case MarginType.IL: return IL.testResultType;
                case MarginType.RL: return RL.testResultType;
                case MarginType.NEXT: return NEXT.testResultType;
                case MarginType.PSNEXT: return PSNEXT.testResultType;
                case MarginType.ACRF: return ACRF.testResultType;
                case MarginType.PSACRF: return PSACRF.testResultType;
                case MarginType.ACRN: return ACRN.testResultType;
                case MarginType.PSACRN: return PSACRN.testResultType;
            }
            return ResultType.INFO;
        }
    }

    /// <summary>
    /// Holds the limit curves for the eight RF parameters. nMaxLimitFreq is a separate count, and
    /// nothing in this class checks it against the array lengths.
    /// </summary>
    [ProtoContract]
    public class TestLimitsManaged
    {
        [ProtoMember(1)]
        public string chlimitVersion;
        [ProtoMember(2)]
        public string chlimitDescription;
        [ProtoMember(3)]
        public TestLimitGrade LimitGrade;
        [ProtoMember(4)]
        public TestLimitInterface LimitInterface;
        [ProtoMember(5)]
        public string chLimitName;
        [ProtoMember(6)]
        public string chStandardName;
        [ProtoMember(7)]
        public int nMaxLimitFreq;
        [ProtoMember(8)]
        public float[] fLimits_InsertionLoss;
        [ProtoMember(9)]
        public float[] fLimits_Next;
        [ProtoMember(10)]
        public float[] fLimits_PsNext;
        [ProtoMember(11)]
        public float[] fLimits_ReturnLoss;
        [ProtoMember(12)]
        public float[] fLimits_Acrf;
        [ProtoMember(13)]
        public float[] fLimits_PsAcrf;
        [ProtoMember(14)]
        public float[] fLimits_AcrN;
        [ProtoMember(15)]
        public float[] fLimits_PsAcrN;

        /// <summary>
        /// Gives empty strings and zero-length limit arrays instead of null. protobuf-net writes
        /// nothing for an empty array, so these arrays come back null after a round trip.
        /// </summary>
        public static TestLimitsManaged GetEmptyContainer()
        {
            TestLimitsManaged c = new TestLimitsManaged();
            c.chlimitVersion = string.Empty;
            c.chlimitDescription = string.Empty;
            c.chLimitName = string.Empty;
            c.chStandardName = string.Empty;
            c.fLimits_InsertionLoss = new float[0];
            c.fLimits_Next = new float[0];
            c.fLimits_PsNext = new float[0];
            c.fLimits_ReturnLoss = new float[0];
            c.fLimits_Acrf = new float[0];
            c.fLimits_PsAcrf = new float[0];
            c.fLimits_AcrN = new float[0];
            c.fLimits_PsAcrN = new float[0];
            return c;
        }
         
        /// <summary>
        /// The limit line of a copper parameter.
        /// </summary>
        public float[] GetLimits(MarginType m)
        {
            // Returns the stored array itself, not a copy, so writing into the result changes the
            // limits held here. The result is null if that member was never set.
            switch (m)
            {
                case MarginType.IL: return fLimits_InsertionLoss;
                case MarginType.RL: return fLimits_ReturnLoss;
                case MarginType.NEXT: return fLimits_Next;
                case MarginType.PSNEXT: return fLimits_PsNext;
                case MarginType.ACRF: return fLimits_Acrf;
                case MarginType.PSACRF: return fLimits_PsAcrf;
                case MarginType.ACRN: return fLimits_AcrN;
                case MarginType.PSACRN: return fLimits_PsAcrN;
            }
            // A margin type with no limit array gets a new empty array on every call. Callers can
            // take Length and loop over it without a null check, and a write into it changes
            // nothing here.
            return new float[0];
        }
    }

    /// <summary>
    /// Holds scalar limits for length, delay, skew, loop resistance and the unbalance values. All
    /// start at 0 in a container from TestResultsFullManaged.GetEmptyContainer, which creates this
    /// object with new.
    /// </summary>
    [ProtoContract]
    public class TestLimits_LDIManaged
    {
        [ProtoMember(1)]
        public float Limit_length;
        [ProtoMember(2)]
        public float Limit_delay;
        [ProtoMember(3)]
        public float Limit_delay_skew;
        [ProtoMember(4)]
        public float Limit_loop_resistance;
        [ProtoMember(5)]
        public float Limit_pair_unbalance;
        [ProtoMember(6)]
        public float Limit_pair_unbalance_ratio;
        [ProtoMember(7)]
        public float Limit_p2p_unbalance;
        [ProtoMember(8)]
        public float Limit_p2p_unbalance_ratio;
    }

    [ProtoContract]
    public class Type3dBruleManaged
    {
        [ProtoMember(1)]
        public bool b3dB_Rule_Applied;
        [ProtoMember(2)]
        public int IL_3dB_freqPts;
        [ProtoMember(3)]
        public int IL_4dB_freqPts;

        /// <summary>
        /// Returns b3dB_Rule_Applied false and both point counts at 0.
        /// </summary>
        public static Type3dBruleManaged GetContainer()
        {
            return new Type3dBruleManaged();
        }
    }

    /// <summary>
    /// NEXT data is kept per pair combination and RL data per single pair, using the same pair
    /// naming as the combo and pairwise RF holders. Each Peak_Number count sits beside a peak index
    /// array of fixed length.
    /// </summary>
    [ProtoContract]
    public class CopperLocatorManaged
    {
        [ProtoMember(1)]
        public int iNEXTlocator_PtNumber;
        [ProtoMember(2)]
        public int iNEXTlocator_Peak_Number;
        [ProtoMember(3)]
        public int[] iNEXTlocator_Peak;
        [ProtoMember(4)]
        public float[] NEXTlocatorData_pair1236;
        [ProtoMember(5)]
        public float[] NEXTlocatorData_pair1245;
        [ProtoMember(6)]
        public float[] NEXTlocatorData_pair1278;
        [ProtoMember(7)]
        public float[] NEXTlocatorData_pair3645;
        [ProtoMember(8)]
        public float[] NEXTlocatorData_pair3678;
        [ProtoMember(9)]
        public float[] NEXTlocatorData_pair4578;
        [ProtoMember(10)]
        public float[] NEXTlocatorPosition_pair1236;
        [ProtoMember(11)]
        public float[] NEXTlocatorPosition_pair1245;
        [ProtoMember(12)]
        public float[] NEXTlocatorPosition_pair1278;
        [ProtoMember(13)]
        public float[] NEXTlocatorPosition_pair3645;
        [ProtoMember(14)]
        public float[] NEXTlocatorPosition_pair3678;
        [ProtoMember(15)]
        public float[] NEXTlocatorPosition_pair4578;
        [ProtoMember(16)]
        public int iRLlocator_PtNumber;
        [ProtoMember(17)]
        public int iRLlocator_Peak_Number;
        [ProtoMember(18)]
        public int[] iRLlocator_Peak;
        [ProtoMember(19)]
        public float[] RLlocatorData_pair12;
        [ProtoMember(20)]
        public float[] RLlocatorData_pair36;
        [ProtoMember(21)]
        public float[] RLlocatorData_pair45;
        [ProtoMember(22)]
        public float[] RLlocatorData_pair78;
        [ProtoMember(23)]
        public float[] RLlocatorPosition_pair12;
        [ProtoMember(24)]
        public float[] RLlocatorPosition_pair36;
        [ProtoMember(25)]
        public float[] RLlocatorPosition_pair45;
        [ProtoMember(26)]
        public float[] RLlocatorPosition_pair78;
        [ProtoMember(27)]
        public List<LocatorPeakData> LocatorPeakDataListNEXT;
        [ProtoMember(28)]
        public List<LocatorPeakData> LocatorPeakDataListRL;

        /// <summary>
        /// Creates only the two five-slot peak index arrays and the two empty peak lists. Every
        /// data and position array stays null until it is filled, and the empty lists, like empty
        /// arrays, are not written by protobuf-net, so they come back null after a round trip.
        /// </summary>
        public static CopperLocatorManaged GetEmptyContainer()
        {
            CopperLocatorManaged c = new CopperLocatorManaged();
            c.iNEXTlocator_Peak = new int[5];
            c.iRLlocator_Peak = new int[5];
            c.LocatorPeakDataListNEXT = new List<LocatorPeakData>();
            c.LocatorPeakDataListRL = new List<LocatorPeakData>();
            return c;
        }
    }

    /// <summary>
    /// One peak of a locator curve: its value, its distance and its point index.
    /// </summary>
    [ProtoContract]
    public class LocatorPeakData
    {
        [ProtoMember(1)]
        public float PeakData;
        [ProtoMember(2)]
        public float PeakPosition;
        [ProtoMember(3)]
        public int PeakPositionIdx;
    }

    /// <summary>
    /// Managed copy of the whole copper autotest result.
    /// </summary>
    [ProtoContract]
    public class TestResultsFullManaged
    {
        /// <summary>
        /// Tags 1 to 6, 8 and 9 carry the members of CopperTestResultFull in their native order.
        /// Info_3dB_rule, AlreadySaved and postCopperRules have no native counterpart, and
        /// setRefTime changes from a 32-byte buffer to a string.
        /// </summary>
        [ProtoMember(1)]
        public CopperTestResultsSummaryManaged SummaryResults;
        [ProtoMember(2)]
        public CopperTestResultsManaged MeasData;
        [ProtoMember(3)]
        public TestLimitsManaged UpdatedLimits;
        [ProtoMember(4)]
        public TestLimits_LDIManaged limitLDI;
        [ProtoMember(5)]
        public CopperLocatorManaged CopperLocatorData;
        [ProtoMember(6)]
        public DualDeviceInfoManaged Dual_Device_Info;
        [ProtoMember(7)]
        public Type3dBruleManaged Info_3dB_rule;
        [ProtoMember(8)]
        public int iLearnNVP;
        [ProtoMember(9)]
        public string setRefTime;
        /// <summary>
        /// Starts as false both from the constructor and from GetEmptyContainer, and is serialized
        /// at tag 10 together with the result.
        /// </summary>
        [ProtoMember(10)]
        public bool AlreadySaved;
        [ProtoMember(11)]
        public Sigma.Model.Rules.RulesCopperShowDetailsonGuiData postCopperRules;

        /// <summary>
        /// Builds each nested holder through its own factory, so each factory's empty-container
        /// behaviour applies, including the null P2P members and worst-value holders.
        /// postCopperRules stays null and iLearnNVP stays 0.
        /// </summary>
        public static TestResultsFullManaged GetEmptyContainer()
        {
            TestResultsFullManaged c = new TestResultsFullManaged();
            c.SummaryResults = CopperTestResultsSummaryManaged.GetEmptyContainer();
            c.MeasData = CopperTestResultsManaged.GetEmptyContainer();
            c.UpdatedLimits = TestLimitsManaged.GetEmptyContainer();
            c.limitLDI = new TestLimits_LDIManaged();
            c.CopperLocatorData = CopperLocatorManaged.GetEmptyContainer();
            c.Dual_Device_Info = DualDeviceInfoManaged.GetEmptyContainer();
            c.Info_3dB_rule = Type3dBruleManaged.GetContainer();
            c.setRefTime = string.Empty;
            return c;
        }
    }

}

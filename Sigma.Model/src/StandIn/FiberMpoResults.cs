// Stand-in for the fiber, MPO and inspection result structures and the SigmaTestResult container
// that no file of the project holds, written from their callers (SigmaTestResultUtilityFiber/MPO/IP,
// the databases, the view minds, the program's screens). Unmanaged structs are filled by the fiber
// device library; *Managed classes are their protobuf-serialized copies.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ProtoBuf;
using ZALRONEX.MPO;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Loss of one direction and wavelength: value and margin in 0.01 dB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LossTestResult
    {
        /// <summary>
        /// The value and margin are whole hundredths of a dB, so a stored 350 reads as 3.50 dB and
        /// a margin of -25 reads as -0.25 dB.
        /// </summary>
        public short resultData;
        public short margin;
        /// <summary>
        /// The managed copy of this verdict is what FiberTestResultManaged.passed reads, and it
        /// counts FAIL and MFAI as failing.
        /// </summary>
        public ResultType resultPassFailType;
    }

    /// <summary>
    /// Reference (set reference) power of each direction and wavelength, in 0.01 dB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FiberCaliData
    {
        /// <summary>
        /// Sequential layout makes field order part of the native layout, so reordering these four
        /// shorts changes which native value lands in which field. The managed copy keeps the same
        /// order under tags 1 to 4.
        /// </summary>
        public short dbm_Wavelength1_LocalToRemote;
        public short dbm_Wavelength1_RemoteToLocal;
        public short dbm_Wavelength2_LocalToRemote;
        public short dbm_Wavelength2_RemoteToLocal;
    }

    /// <summary>
    /// Five floats in a fixed order form one calibration block. PowerMeter embeds one such block
    /// per wavelength.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PowerMeterCalData
    {
        public float AbsPowdBm;
        public float RelPowdB;
        public float refPowdBm;
        public float m_gradient;
        public float C_constant;
    }

    /// <summary>
    /// Two calibration blocks are followed by two loss results, one of each per wavelength. The
    /// order is part of the native layout the library fills.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PowerMeter
    {
        public PowerMeterCalData PowerMeterCalDatalamda1;
        public PowerMeterCalData PowerMeterCalDatalamda2;
        public LossTestResult PowerMeterResultLambda1;
        public LossTestResult PowerMeterResultLambda2;
    }

    /// <summary>
    /// Tier 1 fiber result as the fiber device library holds it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FiberTier1TestResult
    {
        /// <summary>
        /// The first seven fields share names and types with FiberTestResultSummaryManaged fields 1
        /// to 7, so a summary can be filled from them field by field.
        /// </summary>
        public ResultType overallResult;
        public int fiberLength;
        public ResultType resultPassFail_fiberLength;
        public int propDelay;
        public ResultType resultPassFail_networklimits;
        public short wavelength1_WorstMargin;
        public short wavelength2_WorstMargin;
        public float fRefractiveIndex;
        /// <summary>
        /// ByValArray embeds exactly 32 bytes inline, so a struct marshalled from native memory
        /// always carries a 32-byte array here. A default-constructed struct holds null instead.
        /// The managed configuration keeps its reference date as a string, setRefDate.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] setRefTime;
        public FiberCaliData caliData;
        public FiberResult fiber1;
        public FiberResult fiber2;
        public PowerMeter powerMeter;
        public FiberTestParameters fiberTestParameters;
        public FiberTestLimit updatedFiberLimit;
        /// <summary>
        /// One hundred separately named fields make the sequential layout hold 100 consecutive
        /// FiberNetworkResults slots. The managed detail keeps network results in a List with no
        /// fixed count instead.
        /// </summary>
        public FiberNetworkResults Results0;
        public FiberNetworkResults Results1;
        public FiberNetworkResults Results2;
        public FiberNetworkResults Results3;
        public FiberNetworkResults Results4;
        public FiberNetworkResults Results5;
        public FiberNetworkResults Results6;
        public FiberNetworkResults Results7;
        public FiberNetworkResults Results8;
        public FiberNetworkResults Results9;
        public FiberNetworkResults Results10;
        public FiberNetworkResults Results11;
        public FiberNetworkResults Results12;
        public FiberNetworkResults Results13;
        public FiberNetworkResults Results14;
        public FiberNetworkResults Results15;
        public FiberNetworkResults Results16;
        public FiberNetworkResults Results17;
        public FiberNetworkResults Results18;
        public FiberNetworkResults Results19;
        public FiberNetworkResults Results20;
        public FiberNetworkResults Results21;
        public FiberNetworkResults Results22;
        public FiberNetworkResults Results23;
        public FiberNetworkResults Results24;
        public FiberNetworkResults Results25;
        public FiberNetworkResults Results26;
        public FiberNetworkResults Results27;
        public FiberNetworkResults Results28;
        public FiberNetworkResults Results29;
        public FiberNetworkResults Results30;
        public FiberNetworkResults Results31;
        public FiberNetworkResults Results32;
        public FiberNetworkResults Results33;
        public FiberNetworkResults Results34;
        public FiberNetworkResults Results35;
        public FiberNetworkResults Results36;
        public FiberNetworkResults Results37;
        public FiberNetworkResults Results38;
        public FiberNetworkResults Results39;
        public FiberNetworkResults Results40;
        public FiberNetworkResults Results41;
        public FiberNetworkResults Results42;
        public FiberNetworkResults Results43;
        public FiberNetworkResults Results44;
        public FiberNetworkResults Results45;
        public FiberNetworkResults Results46;
        public FiberNetworkResults Results47;
        public FiberNetworkResults Results48;
        public FiberNetworkResults Results49;
        public FiberNetworkResults Results50;
        public FiberNetworkResults Results51;
        public FiberNetworkResults Results52;
        public FiberNetworkResults Results53;
        public FiberNetworkResults Results54;
        public FiberNetworkResults Results55;
        public FiberNetworkResults Results56;
        public FiberNetworkResults Results57;
        public FiberNetworkResults Results58;
        public FiberNetworkResults Results59;
        public FiberNetworkResults Results60;
        public FiberNetworkResults Results61;
        public FiberNetworkResults Results62;
        public FiberNetworkResults Results63;
        public FiberNetworkResults Results64;
        public FiberNetworkResults Results65;
        public FiberNetworkResults Results66;
        public FiberNetworkResults Results67;
        public FiberNetworkResults Results68;
        public FiberNetworkResults Results69;
        public FiberNetworkResults Results70;
        public FiberNetworkResults Results71;
        public FiberNetworkResults Results72;
        public FiberNetworkResults Results73;
        public FiberNetworkResults Results74;
        public FiberNetworkResults Results75;
        public FiberNetworkResults Results76;
        public FiberNetworkResults Results77;
        public FiberNetworkResults Results78;
        public FiberNetworkResults Results79;
        public FiberNetworkResults Results80;
        public FiberNetworkResults Results81;
        public FiberNetworkResults Results82;
        public FiberNetworkResults Results83;
        public FiberNetworkResults Results84;
        public FiberNetworkResults Results85;
        public FiberNetworkResults Results86;
        public FiberNetworkResults Results87;
        public FiberNetworkResults Results88;
        public FiberNetworkResults Results89;
        public FiberNetworkResults Results90;
        public FiberNetworkResults Results91;
        public FiberNetworkResults Results92;
        public FiberNetworkResults Results93;
        public FiberNetworkResults Results94;
        public FiberNetworkResults Results95;
        public FiberNetworkResults Results96;
        public FiberNetworkResults Results97;
        public FiberNetworkResults Results98;
        public FiberNetworkResults Results99;
    }

    /// <summary>
    /// MPO result of the 12 channels as the fiber device library holds it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MpoTestResultUnmanaged
    {
        /// <summary>
        /// Every per-channel array below is declared with 12 inline elements, indexed by channel.
        /// MPOTestResultManaged.GetEmptyContainer allocates the same 12-element shape.
        /// </summary>
        public ResultType overallResult;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public short[] power;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public short[] loss;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public short[] margin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public ResultType[] result;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public short[] ConnectionMap;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public short[] ReferenceMap;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public ResultType[] connectMapResult;
        /// <summary>
        /// Both methods are 32-bit ints here, while MPOTestResultManaged and MPOTestSettingsManaged
        /// keep them as char, so any copy between the two needs an explicit cast.
        /// </summary>
        public int ConnectionMethod;
        public int ReferenceMethod;
        /// <summary>
        /// These are 32 inline bytes here, while the managed copy holds setRefTime as a string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] setRefTime;
    }

    /// <summary>
    /// A single inline buffer of 60000 bytes, so Marshal.SizeOf of this struct is at least that
    /// large.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ReportX
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60000)]
        public byte[] data;
    }

    /// <summary>
    /// Autotest information block of the native result structures (not read by the model).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AutoTestInfoCommon
    {
        /// <summary>
        /// An inline 100-byte buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] chCableLabel;
    }

    /// <summary>
    /// The ProtoMember numbers, not the field names, identify each value in saved data. Renumbering
    /// or reusing a tag makes stored results read into the wrong fields.
    /// </summary>
    [ProtoContract]
    public class LossTestResultManaged
    {
        [ProtoMember(1)]
        public short resultData;
        [ProtoMember(2)]
        public short margin;
        [ProtoMember(3)]
        public ResultType resultPassFailType;

        /// <summary>
        /// Returns a fresh instance with both numbers at zero and the verdict at the enum's default
        /// value.
        /// </summary>
        public static LossTestResultManaged GetContainer()
        {
            return new LossTestResultManaged();
        }
    }

    [ProtoContract]
    public class FiberResultManaged
    {
        [ProtoMember(1)]
        public LossTestResultManaged Wavelength1_LocalToRemote;
        [ProtoMember(2)]
        public LossTestResultManaged Wavelength2_LocalToRemote;
        [ProtoMember(3)]
        public LossTestResultManaged Wavelength1_RemoteToLocal;
        [ProtoMember(4)]
        public LossTestResultManaged Wavelength2_RemoteToLocal;

        /// <summary>
        /// All four loss results are filled, so IsWavelength1ResultPassed and
        /// IsWavelength2ResultPassed can dereference them without null checks. The tag order here
        /// (wavelength 1 and 2 local-to-remote, then remote-to-local) differs from FiberCaliData's
        /// field order, and only the tags matter on the wire.
        /// </summary>
        public static FiberResultManaged GetContainer()
        {
            FiberResultManaged c = new FiberResultManaged();
            c.Wavelength1_LocalToRemote = LossTestResultManaged.GetContainer();
            c.Wavelength2_LocalToRemote = LossTestResultManaged.GetContainer();
            c.Wavelength1_RemoteToLocal = LossTestResultManaged.GetContainer();
            c.Wavelength2_RemoteToLocal = LossTestResultManaged.GetContainer();
            return c;
        }
    }

    /// <summary>
    /// This type has no factory of its own; FiberTestResultConfigurationManaged.GetContainer
    /// creates it with new.
    /// </summary>
    [ProtoContract]
    public class FiberCaliDataManaged
    {
        [ProtoMember(1)]
        public short dbm_Wavelength1_LocalToRemote;
        [ProtoMember(2)]
        public short dbm_Wavelength1_RemoteToLocal;
        [ProtoMember(3)]
        public short dbm_Wavelength2_LocalToRemote;
        [ProtoMember(4)]
        public short dbm_Wavelength2_RemoteToLocal;
    }

    [ProtoContract]
    public class PowerMeterCalDataManaged
    {
        [ProtoMember(1)]
        public float AbsPowdBm;
        [ProtoMember(2)]
        public float RelPowdB;
        [ProtoMember(3)]
        public float refPowdBm;
        [ProtoMember(4)]
        public float m_gradient;
        [ProtoMember(5)]
        public float C_constant;
    }

    /// <summary>
    /// These are the managed counterparts of PowerMeter's four blocks, in the same order under tags
    /// 1 to 4.
    /// </summary>
    [ProtoContract]
    public class PowerMeterManaged
    {
        [ProtoMember(1)]
        public PowerMeterCalDataManaged PowerMeterCalDatalamda1;
        [ProtoMember(2)]
        public PowerMeterCalDataManaged PowerMeterCalDatalamda2;
        [ProtoMember(3)]
        public LossTestResultManaged PowerMeterResultLambda1;
        [ProtoMember(4)]
        public LossTestResultManaged PowerMeterResultLambda2;

        /// <summary>
        /// Both calibration blocks and both loss results are created, so no member of a fresh
        /// container is null.
        /// </summary>
        public static PowerMeterManaged GetContainer()
        {
            PowerMeterManaged c = new PowerMeterManaged();
            c.PowerMeterCalDatalamda1 = new PowerMeterCalDataManaged();
            c.PowerMeterCalDatalamda2 = new PowerMeterCalDataManaged();
            c.PowerMeterResultLambda1 = LossTestResultManaged.GetContainer();
            c.PowerMeterResultLambda2 = LossTestResultManaged.GetContainer();
            return c;
        }
    }

    [ProtoContract]
    public class FiberNetworkResultsManaged
    {
        /// <summary>
        /// A single network-limit entry; the detail's Results list holds any number of these.
        /// </summary>
        [ProtoMember(1)]
        public int limitIdx;
        [ProtoMember(2)]
        public string limit_name;
        [ProtoMember(3)]
        public short margin_lambda1;
        [ProtoMember(4)]
        public short margin_lambda2;
        [ProtoMember(5)]
        public ResultType resultPassFailLoss;
        [ProtoMember(6)]
        public ResultType resultPassFail_fiberLength;

        /// <summary>
        /// limit_name starts as an empty string, so code reading a fresh container gets text rather
        /// than null.
        /// </summary>
        public static FiberNetworkResultsManaged GetContainer()
        {
            FiberNetworkResultsManaged c = new FiberNetworkResultsManaged();
            c.limit_name = string.Empty;
            return c;
        }
    }

    [ProtoContract]
    public class FiberTestLimitManaged
    {
        /// <summary>
        /// linkValidationActive and lossLengthTestsActive are int switches for the two limit groups
        /// that follow. Each group holds one short per wavelength for both the SM and the MM
        /// variants.
        /// </summary>
        [ProtoMember(1)]
        public int linkValidationActive;
        [ProtoMember(2)]
        public short linkValidationLimitLambda1SM;
        [ProtoMember(3)]
        public short linkValidationLimitLambda2SM;
        [ProtoMember(4)]
        public short linkValidationLimitLambda1MM;
        [ProtoMember(5)]
        public short linkValidationLimitLambda2MM;
        [ProtoMember(6)]
        public int lossLengthTestsActive;
        [ProtoMember(7)]
        public short lossPerKmLimitLambda1SM;
        [ProtoMember(8)]
        public short lossPerKmLimitLambda2SM;
        [ProtoMember(9)]
        public short lossPerKmLimitLambda1MM;
        [ProtoMember(10)]
        public short lossPerKmLimitLambda2MM;
        [ProtoMember(11)]
        public int lengthLimit;

        /// <summary>
        /// Returns a fresh instance with all switches, limits and lengthLimit at zero.
        /// </summary>
        public static FiberTestLimitManaged GetContainer()
        {
            return new FiberTestLimitManaged();
        }
    }

    [ProtoContract]
    public class FiberTestResultSummaryManaged
    {
        /// <summary>
        /// Fields 1 to 7 copy the native tier 1 header; fields 8 to 10 exist only in the managed
        /// copy.
        /// </summary>
        [ProtoMember(1)]
        public ResultType overallResult;
        [ProtoMember(2)]
        public int fiberLength;
        [ProtoMember(3)]
        public ResultType resultPassFail_fiberLength;
        [ProtoMember(4)]
        public int propDelay;
        [ProtoMember(5)]
        public ResultType resultPassFail_networklimits;
        [ProtoMember(6)]
        public short wavelength1_WorstMargin;
        [ProtoMember(7)]
        public short wavelength2_WorstMargin;
        /// <summary>Bits of the test parameters (FiberTestParameters, GeneralParamsFlags) the result was taken with.</summary>
        [ProtoMember(8)]
        public uint fiberTestParameters;
        [ProtoMember(9)]
        public short IsPowerMeter;
        [ProtoMember(10)]
        public int enableNetworkActive;

        /// <summary>
        /// Every field of the returned container is zero or the enum default; the type holds no
        /// references to create.
        /// </summary>
        public static FiberTestResultSummaryManaged GetContainer()
        {
            return new FiberTestResultSummaryManaged();
        }
         
        /// <summary>
        /// Fiber length in meters (fiberLength is kept in hundredths).
        /// </summary>
        public float FiberLengthInFloat
        {
            // fiberLength is divided as a float, for example 12345 giving 123.45, with no rounding
            // and with the sign kept. The property has no ProtoMember, so it is computed on read
            // and never saved.
            get { return fiberLength / 100f; }
        }
    }

    [ProtoContract]
    public class FiberTestResultConfigurationManaged
    {
        /// <summary>
        /// Tag 1 is a string, while the native result keeps its reference time as 32 raw bytes.
        /// </summary>
        [ProtoMember(1)]
        public string setRefDate;
        [ProtoMember(2)]
        public float fRefractiveIndex;
        [ProtoMember(3)]
        public FiberCaliDataManaged caliData;
        [ProtoMember(4)]
        public FiberTestLimitManaged updatedFiberLimit;
        [ProtoMember(5)]
        public short connectors;
        [ProtoMember(6)]
        public short connectorLoss;
        [ProtoMember(7)]
        public short splice;
        [ProtoMember(8)]
        public short spliceLoss;
        [ProtoMember(9)]
        public string calibMethod;
        /// <summary>
        /// This is the only field IsSingleDirection reads.
        /// </summary>
        [ProtoMember(10)]
        public TestMethod testMethod;
        /// <summary>
        /// This is the only field IsLoopBack reads.
        /// </summary>
        [ProtoMember(11)]
        public RxMethod rxConfig;
        [ProtoMember(12)]
        public short wavelength1;
        [ProtoMember(13)]
        public short wavelength2;

        /// <summary>
        /// Both strings become empty and both nested objects are created, so a fresh container has
        /// no null references. Numeric and enum fields stay at zero or default.
        /// </summary>
        public static FiberTestResultConfigurationManaged GetContainer()
        {
            FiberTestResultConfigurationManaged c = new FiberTestResultConfigurationManaged();
            c.setRefDate = string.Empty;
            c.caliData = new FiberCaliDataManaged();
            c.updatedFiberLimit = FiberTestLimitManaged.GetContainer();
            c.calibMethod = string.Empty;
            return c;
        }
    }

    [ProtoContract]
    public class FiberTestResultDetailManaged
    {
        [ProtoMember(1)]
        public FiberResultManaged fiber1;
        [ProtoMember(2)]
        public FiberResultManaged fiber2;
        [ProtoMember(3)]
        public PowerMeterManaged powerMeter;
        /// <summary>
        /// A List with no fixed count, in contrast to the 100 fixed native slots.
        /// </summary>
        [ProtoMember(4)]
        public List<FiberNetworkResultsManaged> Results;

        /// <summary>
        /// Results starts as an empty list, not null, so callers can add to it or loop over it
        /// straight away.
        /// </summary>
        public static FiberTestResultDetailManaged GetContainer()
        {
            FiberTestResultDetailManaged c = new FiberTestResultDetailManaged();
            c.fiber1 = FiberResultManaged.GetContainer();
            c.fiber2 = FiberResultManaged.GetContainer();
            c.powerMeter = PowerMeterManaged.GetContainer();
            c.Results = new List<FiberNetworkResultsManaged>();
            return c;
        }
    }

    /// <summary>
    /// Managed copy of a fiber (tier 1 or power meter) result.
    /// </summary>
    [ProtoContract]
    public class FiberTestResultManaged
    {
        /// <summary>
        /// Each of the three parts has its own tag. Every method below dereferences configuration
        /// or detail, so an instance whose parts are null throws NullReferenceException there.
        /// </summary>
        [ProtoMember(1)]
        public FiberTestResultSummaryManaged fiber_test_result_summary;
        [ProtoMember(2)]
        public FiberTestResultConfigurationManaged fiber_test_result_configuration;
        [ProtoMember(3)]
        public FiberTestResultDetailManaged fiber_test_result_Detail;

        /// <summary>
        /// The summary, the configuration and the detail are all filled, and each is built by its
        /// own GetContainer. That makes every method of this class usable on the returned object.
        /// </summary>
        public static FiberTestResultManaged GetEmptyContainer()
        {
            FiberTestResultManaged c = new FiberTestResultManaged();
            c.fiber_test_result_summary = FiberTestResultSummaryManaged.GetContainer();
            c.fiber_test_result_configuration = FiberTestResultConfigurationManaged.GetContainer();
            c.fiber_test_result_Detail = FiberTestResultDetailManaged.GetContainer();
            return c;
        }
         
        /// <summary>
        /// The result was taken in one direction only (the test method of its configuration).
        /// </summary>
        public bool IsSingleDirection()
        {
            // This compares only the stored test method; no loss data is consulted.
            return fiber_test_result_configuration.testMethod == TestMethod.SingleDirection;
        }

        /// <summary>
        /// The result was taken over one fiber looped back (single-ended receive, stored as
        /// "Loopback"): there is no second fiber.
        /// </summary>
        public bool IsLoopBack()
        {
            // This looks only at rxConfig and does not inspect whether fiber2 holds data.
            return fiber_test_result_configuration.rxConfig == RxMethod.SingleEnded;
        }

        /// <summary>
        /// The method returns false at the first entry whose verdict is FAIL or MFAI; every other
        /// value, including the enum default, counts as passing. For example, PASS, MFAI, PASS,
        /// FAIL stops at the second entry with false. An empty argument list returns true, and a
        /// null entry throws.
        /// </summary>
        private static bool passed(params LossTestResultManaged[] l)
        {
            foreach (LossTestResultManaged r in l)
            {
                if (r.resultPassFailType == ResultType.FAIL || r.resultPassFailType == ResultType.MFAI) return false;
            }
            return true;
        }
         
        /// <summary>
        /// No loss of the first wavelength failed, on either fiber or direction.
        /// </summary>
        public bool IsWavelength1ResultPassed()
        {
            // Both directions of both fibers are checked even when IsLoopBack is true. A fresh
            // fiber2 from GetContainer still carries default verdicts, which fail the check only
            // if that default is FAIL or MFAI.
            FiberTestResultDetailManaged d = fiber_test_result_Detail;
            return passed(d.fiber1.Wavelength1_LocalToRemote, d.fiber1.Wavelength1_RemoteToLocal, d.fiber2.Wavelength1_LocalToRemote, d.fiber2.Wavelength1_RemoteToLocal);
        }
         
        /// <summary>
        /// This is the same check over the four second-wavelength losses. It is independent of
        /// IsWavelength1ResultPassed, so one wavelength can pass while the other fails.
        /// </summary>
        public bool IsWavelength2ResultPassed()
        {
            FiberTestResultDetailManaged d = fiber_test_result_Detail;
            return passed(d.fiber1.Wavelength2_LocalToRemote, d.fiber1.Wavelength2_RemoteToLocal, d.fiber2.Wavelength2_LocalToRemote, d.fiber2.Wavelength2_RemoteToLocal);
        }
    }

    [ProtoContract]
    public class MPOTestSettingsManaged
    {
        /// <summary>
        /// The type is from the ZALRONEX.MPO namespace; LossLimit is a short, like the per-channel
        /// values of the result.
        /// </summary>
        [ProtoMember(1)]
        public MPOChannel ChannelsUnderTest;
        [ProtoMember(2)]
        public short LossLimit;
        [ProtoMember(3)]
        public char ConnectionMethod;

        /// <summary>
        /// Returns an instance whose channel set, limit and method are all at their defaults.
        /// </summary>
        public static MPOTestSettingsManaged GetEmptyContainer()
        {
            return new MPOTestSettingsManaged();
        }
    }

    /// <summary>
    /// Managed copy of an MPO result.
    /// </summary>
    [ProtoContract]
    public class MPOTestResultManaged
    {
        /// <summary>
        /// This overall verdict is stored on its own and is not computed here from the per-channel
        /// result array.
        /// </summary>
        [ProtoMember(1)]
        public ResultType overallResult;
        /// <summary>
        /// The contract fixes no length for these arrays; GetEmptyContainer gives each 12 elements
        /// to match the native SizeConst of 12.
        /// </summary>
        [ProtoMember(2)]
        public short[] power;
        [ProtoMember(3)]
        public short[] loss;
        [ProtoMember(4)]
        public short[] margin;
        [ProtoMember(5)]
        public ResultType[] result;
        [ProtoMember(6)]
        public short[] ConnectionMap;
        [ProtoMember(7)]
        public short[] ReferenceMap;
        [ProtoMember(8)]
        public ResultType[] connectMapResult;
        [ProtoMember(9)]
        public char ConnectionMethod;
        [ProtoMember(10)]
        public char ReferenceMethod;
        [ProtoMember(11)]
        public string setRefTime;
        [ProtoMember(12)]
        public MPOTestSettingsManaged mpo_test_settings;

        /// <summary>
        /// All seven per-channel arrays get 12 zeroed slots, setRefTime becomes empty, and the
        /// settings are created, so index 0 to 11 is valid on every array of a fresh container.
        /// </summary>
        public static MPOTestResultManaged GetEmptyContainer()
        {
            MPOTestResultManaged c = new MPOTestResultManaged();
            c.power = new short[12];
            c.loss = new short[12];
            c.margin = new short[12];
            c.result = new ResultType[12];
            c.ConnectionMap = new short[12];
            c.ReferenceMap = new short[12];
            c.connectMapResult = new ResultType[12];
            c.setRefTime = string.Empty;
            c.mpo_test_settings = MPOTestSettingsManaged.GetEmptyContainer();
            return c;
        }
    }

    /// <summary>
    /// Managed copy of an end-face inspection result.
    /// </summary>
    [ProtoContract]
    public class InspectionProbeTestResultManaged
    {
        /// <summary>
        /// The fields form two parallel sets suffixed H and L, each holding a center, a width, a
        /// height, an NMPerPixel value and an image. Each size field is paired with its byte
        /// buffer, and numZone is paired with zone, the count setBytesZoneDetailStr reads.
        /// </summary>
        [ProtoMember(1)]
        public ResultType overallResult;
        [ProtoMember(2)]
        public int centerXH;
        [ProtoMember(3)]
        public int centerYH;
        [ProtoMember(4)]
        public int widthH;
        [ProtoMember(5)]
        public int heightH;
        [ProtoMember(6)]
        public int NMPerPixelH;
        [ProtoMember(7)]
        public byte[] imageH;
        [ProtoMember(8)]
        public int centerXL;
        [ProtoMember(9)]
        public int centerYL;
        [ProtoMember(10)]
        public int widthL;
        [ProtoMember(11)]
        public int heightL;
        [ProtoMember(12)]
        public int NMPerPixelL;
        [ProtoMember(13)]
        public byte[] imageL;
        [ProtoMember(14)]
        public int sizeFeatureH;
        [ProtoMember(15)]
        public byte[] featuremaphigh;
        [ProtoMember(16)]
        public int sizeFeatureL;
        [ProtoMember(17)]
        public byte[] featuremaplow;
        [ProtoMember(18)]
        public int sizeReport;
        [ProtoMember(19)]
        public byte[] report;
        [ProtoMember(20)]
        public double claddingDiam;
        [ProtoMember(21)]
        public double coreDiam;
        [ProtoMember(22)]
        public int numZone;
        [ProtoMember(23)]
        public byte[] zone;

        /// <summary>
        /// Every byte buffer becomes an empty array rather than null, and every size and count is
        /// zero. Passing this zone and numZone to setBytesZoneDetailStr therefore yields no zones.
        /// </summary>
        public static InspectionProbeTestResultManaged GetEmptyContainer()
        {
            InspectionProbeTestResultManaged c = new InspectionProbeTestResultManaged();
            c.imageH = new byte[0];
            c.imageL = new byte[0];
            c.featuremaphigh = new byte[0];
            c.featuremaplow = new byte[0];
            c.report = new byte[0];
            c.zone = new byte[0];
            return c;
        }
    }

    /// <summary>
    /// One test result of any kind, as saved, shown and sent: the common autotest information and the result of its kind.
    /// </summary>
    [ProtoContract]
    public class SigmaTestResult
    {
        /// <summary>
        /// Exactly one of the four kind-specific fields is set by the matching GetEmptyContainer
        /// factory, and the other three stay null. Which field is non-null tells a reader the kind
        /// of the result.
        /// </summary>
        [ProtoMember(1)]
        public AutoTestInfoCommonManaged autotestInfoCommonManaged;
        [ProtoMember(2)]
        public TestResultsFullManaged cuTestResultFullManaged;
        [ProtoMember(3)]
        public FiberTestResultManaged fxTestResultFullManaged;
        [ProtoMember(4)]
        public MPOTestResultManaged mpoTestResultFullManaged;
        [ProtoMember(5)]
        public InspectionProbeTestResultManaged ipTestResultFullManaged;
         
        /// <summary>
        /// Overall result values the data view counts as failed.
        /// </summary>
        public const ResultType CommStructureFail = ResultType.FAIL;
        /// <summary>
        /// This is the same pair of values that FiberTestResultManaged.passed treats as failing.
        /// </summary>
        public const ResultType CommStructureMFail = ResultType.MFAI;
         
        /// <summary>
        /// It builds only the common autotest part; every public factory below starts here and then
        /// adds exactly one result of its kind.
        /// </summary>
        private static SigmaTestResult getEmptyContainer()
        {
            SigmaTestResult s = new SigmaTestResult();
            s.autotestInfoCommonManaged = AutoTestInfoCommonManaged.GetEmptyContainer();
            return s;
        }
         
        /// <summary>
        /// The container holds the common part plus an empty TestResultsFullManaged; the fiber, MPO
        /// and inspection fields stay null.
        /// </summary>
        public static SigmaTestResult GetEmptyContainerCu()
        {
            SigmaTestResult s = getEmptyContainer();
            s.cuTestResultFullManaged = TestResultsFullManaged.GetEmptyContainer();
            return s;
        }
         
        /// <summary>
        /// The fiber result gets a summary, a configuration and a detail, so the pass checks on
        /// FiberTestResultManaged can run on it at once.
        /// </summary>
        public static SigmaTestResult GetEmptyContainerFx()
        {
            SigmaTestResult s = getEmptyContainer();
            s.fxTestResultFullManaged = FiberTestResultManaged.GetEmptyContainer();
            return s;
        }
         
        /// <summary>
        /// The MPO result has 12 zeroed slots in each per-channel array and empty settings.
        /// </summary>
        public static SigmaTestResult GetEmptyContainerMPO()
        {
            SigmaTestResult s = getEmptyContainer();
            s.mpoTestResultFullManaged = MPOTestResultManaged.GetEmptyContainer();
            return s;
        }
         
        /// <summary>
        /// The inspection result has empty byte buffers, so its zone list reads as having no zones.
        /// </summary>
        public static SigmaTestResult GetEmptyContainerIP()
        {
            SigmaTestResult s = getEmptyContainer();
            s.ipTestResultFullManaged = InspectionProbeTestResultManaged.GetEmptyContainer();
            return s;
        }
    }

}

namespace Sigma.Model.Data
{
    /// <summary>
    /// Marshalling helpers of the inspection result: the zone bytes hold ZoneDetail records one
    /// after the other.
    /// </summary>
    public static class InspectionProbeTestResultUnmanaged
    {
        /// <summary>
        /// The loop stops at numZones, at a null array, or when the next whole record would run
        /// past the end of zone. For example, with numZones 3 and an array 2.5 records long, i=0
        /// and i=1 fit but i=2 needs three full records, so two zones are returned. A zero or
        /// negative numZones gives none.
        /// </summary>
        public static Talrevio.SslUtilities.SSLInfo setBytesZoneDetailStr(byte[] zone, int numZones)
        {
            Talrevio.SslUtilities.SSLInfo info = new Talrevio.SslUtilities.SSLInfo();
            int size = Marshal.SizeOf(typeof(ZoneDetail));
            List<ZoneDetail> zones = new List<ZoneDetail>();
            for (int i = 0; i < numZones && zone != null && (i + 1) * size <= zone.Length; i++)
            {
                // Each record is copied into its own unmanaged block, because PtrToStructure reads
                // a struct from a pointer rather than from a managed array. The finally block
                // frees the block even if the conversion throws.
                IntPtr p = Marshal.AllocHGlobal(size);
                try
                {
                    Marshal.Copy(zone, i * size, p, size);
                    zones.Add((ZoneDetail)Marshal.PtrToStructure(p, typeof(ZoneDetail)));
                }
                finally
                {
                    Marshal.FreeHGlobal(p);
                }
            }
            // zones is never null here; when no record qualifies it is an empty array.
            info.zones = zones.ToArray();
            return info;
        }

        /// <summary>
        /// A result struct with all its fixed buffers allocated.
        /// </summary>
        public static InspectionProbeTestResult initStructure()
        {
            // The method zero-fills an unmanaged block of the struct's size and marshals it back.
            // ByValArray fields then come out as arrays of their declared length, full of zeros,
            // whereas default(InspectionProbeTestResult) would leave them null.
            int size = Marshal.SizeOf(typeof(InspectionProbeTestResult));
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                // AllocHGlobal does not clear the memory it returns, so without this copy the
                // struct would be read from whatever bytes the block already held.
                byte[] zeros = new byte[size];
                Marshal.Copy(zeros, 0, p, size);
                return (InspectionProbeTestResult)Marshal.PtrToStructure(p, typeof(InspectionProbeTestResult));
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }
    }
}

namespace Talrevio.SslUtilities
{
    /// <summary>
    /// Zones of an end-face inspection with their verdict texts.
    /// </summary>
    public class SSLInfo
    {
        /// <summary>
        /// A new SSLInfo starts with an empty array, so getIPOverallPassFail on it loops over
        /// nothing and returns INFO.
        /// </summary>
        public Sigma.Model.Data.ZoneDetail[] zones = new Sigma.Model.Data.ZoneDetail[0];
    }
}

namespace Talrevio.APIs.PostProcessingModule
{
    using Sigma.Model.Data;
    using Sigma.Model.Utilities;

    /// <summary>
    /// The class turns the zones from setBytesZoneDetailStr into a single overall verdict.
    /// </summary>
    public static class IPPostProcessing
    {
        /// <summary>
        /// FAIL when a named zone's verdict reads FAIL, PASS when at least one named zone was
        /// judged and none failed, INFO when no zone was judged.
        /// </summary>
        public static ResultType getIPOverallPassFail(Talrevio.SslUtilities.SSLInfo info)
        {
            // judged becomes true only for a zone that has both a non-empty name and a non-empty
            // verdict; it chooses between PASS and INFO at the end.
            bool judged = false;
            foreach (ZoneDetail z in info.zones)
            {
                // A zone whose trimmed name is empty is skipped entirely, even if its verdict text
                // reads FAIL.
                if (StringHelper.SafeTrimmer(StringHelper.ConvertByteToString(z.name)).Length == 0) continue;
                // Upper-casing lets "fail", "Fail" and "FAIL" all match the search below. For
                // example, named zones with the verdicts "pass" and "fail" return FAIL at the
                // second zone.
                string verdict = StringHelper.SafeTrimmer(StringHelper.ConvertByteToString(z.result)).ToUpper();
                if (verdict.Length == 0) continue;
                judged = true;
                // The method returns at the first named zone whose verdict contains FAIL, so later
                // zones are not examined.
                if (StringHelper.StringContains(verdict, "FAIL")) return ResultType.FAIL;
            }
            // For example, named zones that all read PASS give PASS, while zones with empty names
            // or empty verdicts only give INFO.
            return judged ? ResultType.PASS : ResultType.INFO;
        }
    }
}

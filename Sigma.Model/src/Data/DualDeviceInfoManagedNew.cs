/*
 * Converts device information read from unmanaged structures into managed classes that protobuf
 * can serialize. GetDualDeviceInfoManagedFromUnmanagedDualDeviceInfo starts from an empty
 * container, copies the near-end device and copies the far-end device only when it is connected.
 * Each device copy turns byte buffers into strings, converts the calibration due date, copies
 * probe and power data and appends ten dual-set reference calibration entries. The empty
 * containers matter, because the copy writes into their probeInfo and list without creating them.
 */
using System;

using ProtoBuf;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Probe details for one device, filled field by field from the unmanaged probe structure.
    /// </summary>
    [ProtoContract]
    public class ProbeInfoManaged
    {
        [ProtoMember(1)]
        public SYNELOR_ProbeType probeType;

        [ProtoMember(2)]
        public string SerialNumber;

        [ProtoMember(3)]
        public Int32 uTestCount;

        [ProtoMember(4)]
        public Int32 uiRevNo;

        [ProtoMember(5)]
        public string CalData;
    }

    /// <summary>
    /// One dual-set reference calibration entry: the far-end unit's serial number and the link
    /// probe type.
    /// </summary>
    [ProtoContract]
    public class DualSetRefCaliManaged
    {
        [ProtoMember(1)]
        public string SerialNumber_DualFarEndUnit;

        [ProtoMember(2)]
        public SYNELOR_ProbeType LinkProbeType;

        /// <summary>
        /// Copies the probe type directly and turns the fixed serial-number byte buffer into a
        /// string through StringHelper.
        /// </summary>
        public static DualSetRefCaliManaged ConvertUnmanagedToManaged(ref DualSetRefCali du)
        {
            DualSetRefCaliManaged d = GetEmptyContainer();
            d.LinkProbeType = du.LinkProbeType;
            d.SerialNumber_DualFarEndUnit = Utilities.StringHelper.ConvertByteToString(du.chSerialNumber_DualFarEndUnit);
            return d;
        }

        public static DualSetRefCaliManaged GetEmptyContainer()
        {
            return new DualSetRefCaliManaged();
        }
    }

    /// <summary>
    /// Describes one unit; the unmanaged copy expects an object from GetEmptyContainer, because it
    /// adds to ListDualSetRefCali and writes into probeInfo.
    /// </summary>
    [ProtoContract]
    public class SingleDeviceInfoManaged
    {
        [ProtoMember(1)]
        public SYNELOR_DeviceType deviceType;

        [ProtoMember(2)]
        public string SerialNumber;

        [ProtoMember(3)]
        public Boolean IsCommercialUnit;

        [ProtoMember(4)]
        public System.Collections.Generic.List<DualSetRefCaliManaged> ListDualSetRefCali;

        [ProtoMember(5)]
        public BrandType brandType;

        [ProtoMember(6)]
        public string HardwareRev;

        [ProtoMember(7)]
        public DateTime? CalibrationDueDate;

        [ProtoMember(8)]
        public string SoftwareRev;

        [ProtoMember(9)]
        public string BootloaderRev;

        [ProtoMember(10)]
        public ProbeInfoManaged probeInfo;

        [ProtoMember(11)]
        public PowerStatusManaged powerStatus;

        /// <summary>
        /// Strings start empty, the list starts empty with room for the ten calibration entries,
        /// and probeInfo exists; powerStatus, CalibrationDueDate and the enum fields keep their
        /// defaults.
        /// </summary>
        public static SingleDeviceInfoManaged GetEmptyContainer()
        {
            SingleDeviceInfoManaged singleManaged = new SingleDeviceInfoManaged();
            singleManaged.SerialNumber = string.Empty;
            singleManaged.ListDualSetRefCali = new System.Collections.Generic.List<DualSetRefCaliManaged>(10);
            singleManaged.HardwareRev = string.Empty;
            singleManaged.SoftwareRev = string.Empty;
            singleManaged.BootloaderRev = string.Empty;
            singleManaged.probeInfo = new ProbeInfoManaged();
            return singleManaged;
        }
    }

    [ProtoContract]
    public class DualDeviceInfoManaged
    {
        [ProtoMember(1)]
        public SingleDeviceInfoManaged NearDeviceInfo;

        [ProtoMember(2)]
        public FarEndDeviceState farEndDeviceState;

        [ProtoMember(3)]
        public SingleDeviceInfoManaged FarDeviceInfo;

        public static DualDeviceInfoManaged GetEmptyContainer()
        {
            DualDeviceInfoManaged unit = new DualDeviceInfoManaged();
            unit.NearDeviceInfo = SingleDeviceInfoManaged.GetEmptyContainer();
            unit.FarDeviceInfo = SingleDeviceInfoManaged.GetEmptyContainer();
            return unit;
        }

        /// <summary>
        /// Builds a date from year, month and day only. An impossible date such as month 0 makes
        /// the constructor throw, and the catch then returns DateTime's default value, so the
        /// result is never null.
        /// </summary>
        private static DateTime? GetDateTimeFromSystemTimeNative(ref SystemTimeNative s)
        {
            DateTime? CalDate = null;
            try
            {
                CalDate = new DateTime(s.wYear, s.wMonth, s.wDay);
            }
            catch
            {
                CalDate = new DateTime();
            }
            return CalDate;
        }

        /// <summary>
        /// Fills singledev in place; BootloaderRev is not copied and keeps its earlier value.
        /// </summary>
        private static void TransferDataFromUnmanagedToManagedSingleDeviceInfo(SingleDeviceInfoManaged singledev, ref DeviceInfo devinfoUnManged)
        {
            singledev.deviceType = devinfoUnManged.deviceType;
            singledev.brandType = devinfoUnManged.deviceBrand;


            singledev.SerialNumber = StringHelper.ConvertByteToString(devinfoUnManged.chSerialNumber);
            singledev.HardwareRev = StringHelper.ConvertByteToString(devinfoUnManged.chHardwareRev);
            singledev.SoftwareRev = StringHelper.ConvertByteToString(devinfoUnManged.chSoftwareRev);

            singledev.CalibrationDueDate = GetDateTimeFromSystemTimeNative(ref devinfoUnManged.calDueDate);

            singledev.probeInfo.probeType = devinfoUnManged.probeInfo.probeType;
            singledev.probeInfo.SerialNumber = StringHelper.ConvertByteToString(devinfoUnManged.probeInfo.chSerialNumber);
            singledev.probeInfo.CalData = StringHelper.ConvertByteToString(devinfoUnManged.probeInfo.chCalData);
            singledev.probeInfo.uTestCount = devinfoUnManged.probeInfo.uTestCount;
            singledev.probeInfo.uiRevNo = devinfoUnManged.probeInfo.uiRevNo;

            // Commercial is true only for the value 1, while the AC flag below is true for any
            // nonzero value.
            singledev.IsCommercialUnit = (devinfoUnManged.bCommercialUnit == 1) ? true : false;

            //-- Dual Set Reference Calibration
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d0));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d1));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d2));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d3));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d4));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d5));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d6));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d7));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d8));
            singledev.ListDualSetRefCali.Add(DualSetRefCaliManaged.ConvertUnmanagedToManaged(ref devinfoUnManged.d9));
            // A new power status object is created here because the empty container leaves it
            // null.
            singledev.powerStatus = new PowerStatusManaged();
            singledev.powerStatus.BatteryCapacity = devinfoUnManged.powerStatus.fBatteryCapacity;
            singledev.powerStatus.IsAC_Connected = (devinfoUnManged.powerStatus.bIsAC_Connected == 0) ? false : true;
        }

        /// <summary>
        /// Returns a new object on each call; the near end is always copied.
        /// </summary>
        public static DualDeviceInfoManaged GetDualDeviceInfoManagedFromUnmanagedDualDeviceInfo(ref DualDeviceInfo d)
        {
            DualDeviceInfoManaged unit = DualDeviceInfoManaged.GetEmptyContainer();
            TransferDataFromUnmanagedToManagedSingleDeviceInfo(unit.NearDeviceInfo, ref d.nearEndDeviceInfo);
            unit.farEndDeviceState = d.farEndDeviceState;
            // When the far end is not connected, FarDeviceInfo keeps its empty-container values:
            // empty strings, an empty list and a null powerStatus.
            if (unit.farEndDeviceState == FarEndDeviceState.FAREND_CONNECTED)
            {
                TransferDataFromUnmanagedToManagedSingleDeviceInfo(unit.FarDeviceInfo, ref d.farEndDeviceInfo);
            }
            return unit;
        }
    }

}

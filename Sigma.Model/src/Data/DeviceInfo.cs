/*
 * Sequential-layout identity and status record for one unit: type, serial number, commercial flag,
 * ten DualSetRefCali slots, brand, revision byte fields, calibration due date, probe information
 * and power status.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceInfo
    {
        /// <summary>
        /// U4 forces the device type into four marshalled bytes, whatever the enum's declared type.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]                           //[MarshalAs] replaces [fieldoffset] that is used in C++
        public SYNELOR_DeviceType deviceType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chSerialNumber;
        public Int32 bCommercialUnit;

        /// <summary>
        /// The ten slots d0 to d9 are separate fields, each with its own 16-byte serial array;
        /// there is no indexer, so selecting a slot by number means naming its field.
        /// </summary>
        public DualSetRefCali d0;
        public DualSetRefCali d1;
        public DualSetRefCali d2;
        public DualSetRefCali d3;
        public DualSetRefCali d4;
        public DualSetRefCali d5;
        public DualSetRefCali d6;
        public DualSetRefCali d7;
        public DualSetRefCali d8;
        public DualSetRefCali d9;


        public BrandType deviceBrand;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chHardwareRev;
        public Unmanaged.SystemTimeNative calDueDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chSoftwareRev;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chVaakyaSoftwareRev;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] chBootloaderRev;
        public ProbeInfo probeInfo;
        public PowerStatus powerStatus;
    }
}

/*
 * Sequential-layout struct mirroring a native block of autotest screen settings: four fixed-size
 * byte text fields, a length-unit flag, two storage counters and an auto-save flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct AutotestGUIsettings
    {
        /// <summary>
        /// Marshalled as exactly 40 bytes; an array of any other length makes marshalling to native
        /// memory fail, so allocate new byte[40].
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] chSitelName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] chMeasType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] chLimitType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] chCableName ;

        public Int32 bLength_Unit_Meter;                        // 1 for Meter else 0 for Feet

        public UInt32 uStorage_SavedResults;
        public UInt32 uStorage_AvailableSpace;

        public Int32 bAutoSaving;
    }
}

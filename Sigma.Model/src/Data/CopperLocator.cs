/*
 * Sequential-layout buffer of locator traces for NEXT and RL; each section holds a point count, a
 * peak count, five peak slots, and paired position and data float arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperLocator
    {
        public Int32 iNEXTlocator_PtNumber;


        public Int32 iNEXTlocator_Peak_Number;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public Int32[] iNEXTlocator_Peak;
        /// <summary>
        /// The counters and peak slots bring the marshalled size to 184056 bytes: 110428 for the
        /// NEXT section (13800 floats per array) and 73628 for the RL section (9200 per array).
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=13800)]
        public float[] fNEXTlocatorPosition;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=13800)]
        public float[] fNEXTlocatorData;

        public Int32 iRLlocator_PtNumber;
        public Int32 iRLlocator_Peak_Number;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public Int32[] iRLlocator_Peak;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=9200)]
        public float[] fRLlocatorPosition;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=9200)]
        public float[] fRLlocatorData;
    }
}

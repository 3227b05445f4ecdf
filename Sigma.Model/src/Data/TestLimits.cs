/*
 * Native-layout record of one limit set: identifying byte strings, grade and interface, then eight
 * float curves of 2300 points each. Field order is the marshalled layout, so reordering or
 * resizing any field shifts every later offset.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct TestLimits
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] chlimitVersion;
        
        /// <summary>
        /// The two leading arrays total 170 bytes, so two padding bytes put LimitGrade at offset
        /// 172, on a four-byte boundary.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 150)]
        public byte[] chlimitDescription;
        
        public TestLimitGrade LimitGrade;
        
        public TestLimitInterface LimitInterface;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] chLimitName;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] chStandardName;
        
        public int nMaxLimitFreq;
        
        /// <summary>
        /// Each curve takes 2300 × 4 = 9200 bytes; the eight curves together take 73600.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_InsertionLoss;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_Next;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_PsNext;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_ReturnLoss;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_Acrf;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_PsAcrf;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_AcrN;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2300)]
        public float[] fLimits_PsAcrN;
    }
}

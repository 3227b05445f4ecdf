/*
 * Sequential-layout copper cable description for interop: a type, a fixed 20-byte pairs field, an
 * impedance and a grade.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperCableInfo
    {
        public CableConnectorType cableType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] chCablePairs;
        public int cableImpedance;
        public TestLimitGrade cableGrade;
    }
}

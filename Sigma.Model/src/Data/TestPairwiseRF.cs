/*
 * Wraps a single array of 9200 floats, four times the 2300-point curve length in TestLimits.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct TestPairwiseRF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9200)]
        public float[] nSweepFreq;
    }
}

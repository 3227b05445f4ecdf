/*
 * Wraps 27600 floats, twelve times the 2300-point curve length in TestLimits.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct TestPairComboACRF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27600)]
        public float[] fPairComboACRF;
    }
}

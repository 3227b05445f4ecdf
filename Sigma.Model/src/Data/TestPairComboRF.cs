/*
 * Wraps 13800 floats, six times the 2300-point curve length in TestLimits.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct TestPairComboRF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13800)]
        public float[] fPairCombo;
    }
}

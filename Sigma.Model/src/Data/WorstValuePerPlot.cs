/*
 * Three float arrays of unequal lengths, 4, 8 and 12, so an index valid in one can overrun
 * another; the frequency array holds floats, not ints.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct WorstValuePerPlot
    {
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] fMarginAtWorstValuePerPlot;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public float[] fWorstValuePerPlot;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public float[] nWorstValueFreqPerPlot;
    }
}

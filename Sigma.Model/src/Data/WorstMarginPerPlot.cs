/*
 * Two 12-element arrays of the same length: float worst margins and int worst-margin frequencies.
 */
using System.Runtime.InteropServices;
namespace Sigma.Model.Data
{
    public struct WorstMarginPerPlot
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public float[] fWorstMarginPerPlot;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public int[] nWorstMarginFreqPerPlot;
    }
}

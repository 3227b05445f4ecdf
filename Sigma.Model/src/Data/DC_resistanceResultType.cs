/*
 * ResultType counterpart of DC_resistanceResult, with one verdict per float field in the same
 * order and Resistance_Delta in fDelta's place.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DC_resistanceResultType
    {
        public ResultType Pair12;
        public ResultType Pair36;
        public ResultType Pair45;
        public ResultType Pair78;
        public ResultType Resistance_Delta;
    }
}

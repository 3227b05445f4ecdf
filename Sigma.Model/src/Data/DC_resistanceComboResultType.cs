/*
 * Sequential-layout verdicts for the six pair combinations plus an Overall verdict, in the same
 * field order as the floats of DC_resistanceComboResult.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DC_resistanceComboResultType
    {
        public ResultType Pair12_36;
        public ResultType Pair12_45;
        public ResultType Pair12_78;
        public ResultType Pair36_45;
        public ResultType Pair36_78;
        public ResultType Pair45_78;
        public ResultType Overall;
    }
}

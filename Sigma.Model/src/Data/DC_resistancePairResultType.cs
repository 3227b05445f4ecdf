/*
 * Sequential-layout verdicts for the pairs 12, 36, 45 and 78, plus an Overall verdict.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DC_resistancePairResultType
    {
        public ResultType Pair12;
        public ResultType Pair36;
        public ResultType Pair45;
        public ResultType Pair78;
        public ResultType Overall;
    }
}

/*
 * Fixed-layout struct for marshalling fiber limit results: fields are laid out in declaration
 * order, and the limit name is embedded inline.
 */
using System.Runtime.InteropServices;
using Sigma.Model.Data;

namespace Talrevio.Structure
{
    // XSAVE .. alias .XPS..
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FiberNetworkResultsXsave
    {
        public int LimitActive;
        /// <summary>
        /// Marshalled inline as 64 one-byte elements rather than as a pointer to an array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.U1)]
        public byte[] limit_name;
        public short margin_lambda1;
        public short margin_lambda2;
        public ResultType resultPassFailLoss;
        public ResultType resultPassFail_fiberLength;
    }
}

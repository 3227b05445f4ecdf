/*
 * Sequential-layout result holding a MisCopperTestResults block, then local and remote
 * RFCopperTestResults blocks, in native order.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperTestResults
    {
        public MisCopperTestResults misMeasData;
        public RFCopperTestResults LocalMeasData;
        public RFCopperTestResults RemoteMeasData;

    }
}

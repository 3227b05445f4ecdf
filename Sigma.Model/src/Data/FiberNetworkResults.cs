/*
 * Sequential-layout outcome against one network limit: a limit index, an active flag, two Int16
 * wavelength margins, and loss and length verdicts.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct FiberNetworkResults
    {
        public Int16 limitIdx;
        public Int16 isLimitActive;
        public Int16 margin_lambda1;
        public Int16 margin_lambda2;
        public ResultType resultPassFailLoss;
        public ResultType resultPassFail_fiberLength;
    }
}

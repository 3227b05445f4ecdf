/*
 * Sequential-layout network limit entry holding per-wavelength loss limits, connector and splice
 * maxima, and a length limit; the fields fall on natural boundaries with no padding, giving 24
 * bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct FiberNetworkLimit
    {
        public Int32 limit_index;

        public Int32 IsStandard;
        public Int16 Limit_850nm;
        public Int16 Limit_1300nm;
        public Int16 Limit_1310nm;
        public Int16 Limit_1550nm;
        public Int16 Max_connector_loss;
        public Int16 Max_splice_loss;

        public Int32 LengthLimit;
    }
}

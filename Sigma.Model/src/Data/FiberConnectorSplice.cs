/*
 * Connector and splice counts with per-item loss; two padding bytes follow each Int16, so the
 * struct marshals to 16 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct FiberConnectorSplice
    {
        public Int32 nConnectors;
        public Int16 lossPerConnector;

        public Int32 nSplices;
        public Int16 lossPerSplice;
    }
}

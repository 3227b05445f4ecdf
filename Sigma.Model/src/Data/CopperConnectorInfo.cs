/*
 * Sequential-layout pairing of a connector type with its limit grade, for interop.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout (LayoutKind.Sequential)]
    public struct CopperConnectorInfo
    {
        public CableConnectorType connectorType;
        public TestLimitGrade connectorGrade;
    }
}

/*
 * Sequential-layout floats for the pairs 12, 36, 45 and 78; this is DC_resistanceResult without
 * fDelta, 16 bytes.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DC_resistancePairResult
    {
        public float fPair12;
        public float fPair36;
        public float fPair45;
        public float fPair78;
    }
}

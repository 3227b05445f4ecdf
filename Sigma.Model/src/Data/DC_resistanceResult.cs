/*
 * Sequential-layout float values for the four pairs followed by fDelta, twenty bytes in all.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DC_resistanceResult
    {
        public float fPair12;
        public float fPair36;
        public float fPair45;
        public float fPair78;
        public float fDelta;
    }
}

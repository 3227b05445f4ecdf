/*
 * Bit flags recording which copper parameters a result contains; each member is a distinct single
 * bit, from bit 0 up to bit 27, so values combine with | and are tested with & or HasFlag.
 */
using System;

namespace Sigma.Model.Data
{
    [Flags]
    public enum CopperTestResultParameter : int
    {
        bDualEndTest = 0x00000001,
        bWiremap = 0x00000002,
        bLength = 0x00000004,
        bDealy = 0x00000008,
        bDelayskew = 0x00000010,
        bLoopResistance = 0x00000020,
        bIL = 0x00000040,
        bRL = 0x00000080,
        bNEXT = 0x00000100,
        bPSNEXT = 0x00000200,
        bACRF = 0x00000400,
        bPSACRF = 0x00000800,
        bACRN = 0x00001000,
        bPSACRN = 0x00002000,
        bTCL = 0x00004000,
        bELTCTL = 0x00008000,
        bNEXTLocator = 0x00010000,
        bRLLocator = 0x00020000,
        b3dBrule = 0x00040000,
        bPhaseData = 0x00080000,
        bACWiremap = 0x00100000,
        bSingleEndAutoTest = 0x00200000,
        bPairResistUnbal = 0x00400000,
        bP2PResistUnbal = 0x00800000,
        bCrossover = 0x01000000,
        bShieldtest = 0x02000000,
        MPassFail = 0x04000000,
        /// <summary>
        /// Bit 27 is the highest bit used in this int-backed set; as an example of combining flags,
        /// bWiremap | bLength gives 0x6.
        /// </summary>
        COPPER_NEW_LENGTH_UNKNOWN = 0x08000000
    }
}

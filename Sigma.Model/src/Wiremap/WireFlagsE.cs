/*
 * One bit per wire label, so several can be OR-ed into one uint. L1-L9 sit in bits 0-8, R1-R9 in
 * bits 9-17, NC in bit 18 and S1-S9 in bits 19-27.
 */
using System;

namespace Sigma.Model.Wiremap
{
    [Flags]
    public enum WireFlagsE : uint
    {
        L1	    = 0x00000001,
        L2	    = 0x00000002,
        L3	    = 0x00000004,
        L4	    = 0x00000008,
        L5	    = 0x00000010,
        L6	    = 0x00000020,
        L7	    = 0x00000040,
        L8	    = 0x00000080,
        L9	    = 0x00000100,
        /// <summary>
        /// Each R flag is the matching L flag shifted left by 9, e.g. R3 = 0x4 &lt;&lt; 9 = 0x800.
        /// </summary>
        R1	    = 0x00000200,
        R2	    = 0x00000400,
        R3	    = 0x00000800,
        R4	    = 0x00001000,
        R5	    = 0x00002000,
        R6	    = 0x00004000,
        R7	    = 0x00008000,
        R8	    = 0x00010000,
        R9	    = 0x00020000,
        NC	    = 0x00040000,
        /// <summary>
        /// Each S flag is the matching L flag shifted left by 19, e.g. S1 = 1 &lt;&lt; 19 =
        /// 0x80000.
        /// </summary>
        S1	    = 0x00080000,
        S2	    = 0x00100000,
        S3	    = 0x00200000,
        S4	    = 0x00400000,
        S5 	    = 0x00800000,
        S6	    = 0x01000000,
        S7	    = 0x02000000,
        S8	    = 0x04000000,
        S9 	    = 0x08000000,
    }
}

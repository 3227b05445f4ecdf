/*
 * Bit flags for twelve transmit channels, with TXn at bit n-1, so channels combine by OR.
 */
using System;

namespace ZALRONEX.MPO
    {
    [Flags]
    public enum MPOChannel
        {
        TX1 = 1,
        TX2 = 2,
        TX3 = 4,
        TX4 = 8,
        TX5 = 16,
        TX6 = 32,
        TX7 = 64,
        TX8 = 128,
        TX9 = 256,
        TX10 = 512,
        TX11 = 1024,
        TX12 = 2048
        };
    }

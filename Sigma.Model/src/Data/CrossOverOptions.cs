/*
 * Int-backed bit set of six crossover types, one bit each from 0x01 to 0x20, so several can be
 * combined.
 */
using System;

namespace Sigma.Model.Data
{
    [Flags]
    public enum CrossOverOptions : int
    {
        CrossOverType0 = 0x00000001,
        CrossOverType1 = 0x00000002,
        CrossOverType2 = 0x00000004,
        CrossOverType3 = 0x00000008,
        CrossOverType4 = 0x00000010,
        CrossOverType5 = 0x00000020
    }
}

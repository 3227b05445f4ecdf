using System;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Bit flags; combine with OR, for example direct attach plus TERA gives 0x0005.
    /// </summary>
    [Flags]
    public enum CopperTestResultOption : int
    {
        bDirectattach = 0x0001,           // 1 for direct attach
        bAutotestonconnection = 0x0002,   // 1 for autotest on connection,
        bTERAEnabled = 0x0004             // 1 for TERA test
    }
}

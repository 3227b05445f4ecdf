/*
 * Uint-backed bit set with one flag, bit 0, for network-limit-only testing.
 */
using System;

namespace Sigma.Model.Data
{
    [Flags]
    public enum FiberTestParameters : uint
    {
        bNetworkLimitOnly = 0x00000001
    }
}

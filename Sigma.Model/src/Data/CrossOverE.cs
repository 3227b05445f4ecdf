/*
 * Crossover setting state with the values 0 to 3, declared with the Flags attribute.
 */
using System;

namespace Sigma.Model.Data
{
    [Flags]
    public enum CrossOverE
    {
        UNDEFINED = 0,
        GRAYED_OUT_AND_DISABLED = 1,
        DISABLED = 2,
        ENABLED = 3
    }
}

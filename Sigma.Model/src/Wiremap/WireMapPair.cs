/*
 * Pairs one wire with its connection flags; connections starts out null.
 */
namespace Sigma.Model.Wiremap
{
    public class WireMapPair
    {
        public WireE parent;
        public WireFlagsE[] connections;

    }
}

/*
 * Holds the per-wire connection flags; the array stays null until it is assigned.
 */
namespace Sigma.Model.Wiremap
{
    public class WireMapConnections
    {
        public WireFlagsE[] connections;
    }
}

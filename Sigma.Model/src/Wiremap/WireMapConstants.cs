/*
 * Wire-count limits; NUM_WIRE_MAX sizes the pair array in WireMapBinaryResult.
 */
namespace Sigma.Model.Wiremap
{
    public class WireMapConstants
    {
        public const int NUM_WIRE_MAX = 9;
        public const int NUM_WIRE_OVERALL_MAX = 29;
    }
}

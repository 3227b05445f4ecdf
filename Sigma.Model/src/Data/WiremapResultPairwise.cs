/*
 * Holds one WiremapFaultT, a fault type and a length, for each of pairs 12, 36, 45 and 78 and for
 * the shield.
 */
namespace Sigma.Model.Data
{
    public struct WiremapResultPairwise
    {
        
        public WiremapFaultT wmapFaultPair12;
        
        public WiremapFaultT wmapFaultPair36;
        
        public WiremapFaultT wmapFaultPair45;
        
        public WiremapFaultT wmapFaultPair78;
        
        public WiremapFaultT wmapFaultShield;
    }
}

/*
 * Pairs a fault type with the length of that fault.
 */
namespace Sigma.Model.Data
{
    public struct WiremapFaultT
    {
        
        public FaultTypeE WiremapFaultType;
        
        public float LengthOfFault;
    }
}

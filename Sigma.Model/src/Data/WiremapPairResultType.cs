/*
 * Holds one ResultType each for the shield and for pairs 12, 36, 45 and 78.
 */
namespace Sigma.Model.Data
{
    public struct WiremapPairResultType
    {
        
        public ResultType PairShield;
        
        public ResultType Pair12;
        
        public ResultType Pair36;
        
        public ResultType Pair45;
        
        public ResultType Pair78;
    }
}

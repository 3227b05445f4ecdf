/*
 * Eight float limits for length, delay, skew, loop resistance and unbalance figures; with no
 * arrays the struct is blittable and 32 bytes long.
 */
namespace Sigma.Model.Data
{
    public struct TestLimits_LDI
    {
        
        public float Limit_length;
        
        public float Limit_delay;
        
        public float Limit_delay_skew;
        
        public float Limit_loop_resistance;
        
        public float Limit_pair_unbalance;
        
        public float Limit_pair_unbalance_ratio;
        
        public float Limit_p2p_unbalance;
        
        public float Limit_p2p_unbalance_ratio;
    }
}

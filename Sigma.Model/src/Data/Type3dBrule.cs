/*
 * Three ints: a 3 dB rule-applied flag and two insertion-loss frequency-point values.
 */
namespace Sigma.Model.Data
{
    public struct Type3dBrule
    {
        
        public int b3dB_Rule_Applied;
        
        public int IL_3dB_freqPts;
        
        public int IL_4dB_freqPts;
    }
}

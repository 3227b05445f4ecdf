/*
 * Computes margin against a limit for each loss value in an MPO result array.
 */
using Talrevio.Structure;

namespace Talrevio.APIs.PostProcessingModule
{
    class MPOPostProcessing
    {
        // calculate margin 
        public static short[] getMPOMargin(short[] loss, short limit)
        {
            short[] margin = new short[loss.Length];
            // Each margin is limit minus loss; limit 75 and loss 60 give 15, and a loss above the
            // limit gives a negative margin.
            for (int i = 0; i < loss.Length; i++)
                margin[i] = (short)(limit - loss[i]);

            return margin;
        }
    }
}

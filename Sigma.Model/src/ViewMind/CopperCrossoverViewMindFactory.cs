/*
 * Hands out a new CopperCrossover on every read of DefaultCopperCrossover.
 */
namespace Sigma.Model.ViewMind
{
    public class CopperCrossoverViewMindFactory
    {
        public static ICopperCrossover DefaultCopperCrossover
        {
            get
            {
                return new CopperCrossover();
            }
        }

    }
}

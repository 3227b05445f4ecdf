/*
 * Returns a new CopperGraphViewMind as the default IGraphViewMind on every call.
 */
namespace Sigma.Model.ViewMind
{
    public class GraphViewMindFactory
    {
        public static IGraphViewMind GetDefaultGraphViewMind()
        {
            return new CopperGraphViewMind();
        }
    }
}

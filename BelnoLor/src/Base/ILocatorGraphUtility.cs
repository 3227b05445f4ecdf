namespace BelnoLor.Base
{
    /// <summary>
    /// Implemented by screens that can draw a locator graph from a GraphInfo.
    /// </summary>
    public interface ILocatorGraphUtility
    {
        /// <summary>
        /// Loads the graph.
        /// </summary>
        /// <param name="g">The g.</param>
        void LoadGraph(GraphInfo g);
    }
}

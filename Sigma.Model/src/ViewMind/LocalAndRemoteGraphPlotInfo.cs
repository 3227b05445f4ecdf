/*
 * Holds the series to draw for local and remote results. Each series is kept as three parallel
 * lists of color, state and float array, created empty by GetEmptyContainer. Merge appends one
 * holder's lists onto another's.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Sigma.Model.ViewMind
{
    public class LocalAndRemoteGraphPlotInfo
    {
        public GraphPlotInfo Local;
        public GraphPlotInfo Remote;
        public List<float[]> CombinedListOfFloat;

        public static LocalAndRemoteGraphPlotInfo GetEmptyContainer()
        {
            return new LocalAndRemoteGraphPlotInfo
            {
                Local = GraphPlotInfo.GetEmptyContainer(),
                Remote = GraphPlotInfo.GetEmptyContainer(),
                CombinedListOfFloat = new List<float[]>()
            };
        }
    }

    public class GraphPlotInfo
    {
        public List<Color> color;
        public List<GraphViewMindState> graphViewMindState;
        public List<float[]> arrayOfFloat;
        /// <summary>
        /// Private, so instances come only from GetEmptyContainer, which never leaves a list null.
        /// </summary>
        private GraphPlotInfo()
        {
        }
        public static GraphPlotInfo GetEmptyContainer()
        {
            return new GraphPlotInfo
            {
                color = new List<Color>(),
                graphViewMindState = new List<GraphViewMindState>(),
                arrayOfFloat = new List<float[]>()
            };
        }

        /// <summary>
        /// Counts colors only, which matches the series count while the three lists grow together,
        /// as GetEmptyContainer and Merge keep them.
        /// </summary>
        public int Count
        {
            get { return this.color.Count; }
        }
        /// <summary>
        /// A null argument returns false and changes nothing; otherwise all three lists of g are
        /// appended in order, and true is returned.
        /// </summary>
        public bool Merge(GraphPlotInfo g)
        {
            if (null == g)
            {
                return false;
            }

            this.color.AddRange(g.color);
            this.graphViewMindState.AddRange(g.graphViewMindState);
            this.arrayOfFloat.AddRange(g.arrayOfFloat);
            return true;
        }
    }
}

/*
 * Pairs the local and remote lists of graph states; neither list is created here.
 */
using System.Collections.Generic;

namespace Sigma.Model.ViewMind
{
    public class PlotCombinationData
    {
        public List<GraphViewMindState> Local;
        public List<GraphViewMindState> Remote;
    }
}

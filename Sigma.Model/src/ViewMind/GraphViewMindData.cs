/*
 * Bundles a graph view's display settings. These are the local and remote visibility flags, the
 * current, next and worst-plot states, the worst-parameter and margin modes, the included pairs
 * and a list of further plot states.
 */
using System.Collections.Generic;
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    public class GraphViewMindData
    {
        public bool isShowRemote;
        public bool isShowLocal;
        public GraphViewMindState graphState;
        public GraphViewMindState graphNextState;
        public GraphViewMindState worstPlotState;
        public GraphViewMindWorstParamMode worstmarginorworstvalue;
        public GraphMindSetting graphSetting;
        public MarginType marginType;
        public List<PairwiseRF> PairsIncluded;
        public List<GraphViewMindState> LstGraphViewMindStateNextPlots;

        /// <summary>A copy of these settings; the two lists stay shared.</summary>
        public GraphViewMindData Clone()
        {
            return (GraphViewMindData)MemberwiseClone();
        }
    }
}

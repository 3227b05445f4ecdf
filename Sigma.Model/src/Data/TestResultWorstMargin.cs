/*
 * Combines the overall result, worst margin and worst plot with per-plot margins for the local and
 * remote sides.
 */
namespace Sigma.Model.Data
{
    public struct TestResultWorstMargin
    {
        public ResultType testResultType;
        
        public float fWorstMargin;
        
        public WorstPlot worstPlot;
        
        public WorstMarginPerPlot Local;
        
        public WorstMarginPerPlot Remote;
    }
}

/*
 * Identifies the worst plot by device side, pair ID, margin and int frequency.
 */
namespace Sigma.Model.Data
{
    public struct WorstPlot
    {
        
        public SYNELOR_DeviceType worstPlotDevice;
        
        public int plotPairID;
        
        public float fWorstMargin;
        
        public int nWorstMarginFreq;
    }
}

/*
 * Holds one plot point's state, value, margin, sweep index and frequency in kHz. GetEmptyContainer
 * leaves every field at its default.
 */
namespace Sigma.Model.ViewMind
{
    public class PlotDataMarginData
    {
        public GraphViewMindState graphState;
        public float data;
        public float margin;
        public int idxFreqFromSweepFreq;
        public int freqInKhz;

        public static PlotDataMarginData GetEmptyContainer()
        {
            return new PlotDataMarginData();
        }
    }
}

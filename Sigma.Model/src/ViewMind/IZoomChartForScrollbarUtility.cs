/*
 * Maps a scrollbar position to zoom chart scroll data and resets the scrollbar value.
 */
namespace Sigma.Model.ViewMind
{
    public interface IZoomChartForScrollbarUtility
    {
        ZoomChartScrollbarData ScrollPositionChanged(int scrollbarValue);
        void ResetScrollBarValue();
    }
}

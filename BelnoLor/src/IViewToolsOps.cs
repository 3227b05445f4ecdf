/*
 * Declares the view call that refreshes the tools calibration option.
 */
namespace BelnoLor
{
    public interface IViewToolsOps
    {
        void UpdateToolsCalibrationOption();
    }
}

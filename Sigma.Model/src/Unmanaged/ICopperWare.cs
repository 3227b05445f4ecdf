using Sigma.Model.Data;

namespace Sigma.Model.Unmanaged
{
    /// <summary>
    /// Copper measurement operations that run calibration, length and delay, and wiremap tests.
    /// </summary>
    public interface ICopperWare
    {
        /// <summary>
        /// Perform/Execute primary / secondary factory calibration
        /// </summary>
        bool PerformToolsProbeCalibration();

        bool resetCat6aLinkProbeCount();

        /// <summary>
        /// Shortcut function / abstraction
        /// </summary>
        /// <param name="nvp">Indicate NVP, else indicate 0</param>
        SynelorError PerformToolsLengthAndDelay(float nvp);

        SynelorError ToolsWiremap();

        /// <summary>
        /// Returns wiremap results that have been converted into a form the GUI can draw.
        /// </summary>
        CopperWiremapGUIdataManaged GetWiremapGuiDataManaged();
    }
}

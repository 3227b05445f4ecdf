/*
 * Names the autotest run modes.
 */
namespace Sigma.Model.Data
{
    public enum AutotestMode 
    {
        AUTOTEST,
        DEMO_PC,
        DEMO_DEVICE,
        /// <summary>
        /// Aliases AUTOTEST, so both share value 0.
        /// </summary>
        Default = AUTOTEST,
    }
}

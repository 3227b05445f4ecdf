/*
 * Holds the active strategy that maps autotest data to the GUI, changes it by menu strategy, and
 * accepts a test result with an option to change strategy. It also carries a wiremap bitmap
 * manager.
 */
using Sigma.Model.Data;
using Sigma.Model.Interfaces;

namespace Sigma.Model.ViewMind
{
    public interface IStrategyAutotestDataToGuiManager
    {
        ABaseStrategyAutotestDataToGui IStrategyAutotestDataToGui
        {
            get;
        }

        void ChangeStrategy(AutotestMenuStrategyE e);

        void SetTestResult(TestResultContainerOriginE e, SigmaTestResult s, bool bchangeStrategy);

        IWiremapBmpManager WiremapBitmapManager
        {
            get; set;
        }
    }
}

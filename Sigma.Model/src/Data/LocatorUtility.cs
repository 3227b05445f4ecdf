/*
 * Decides whether the locator buttons are enabled for a copper test result. Each check requires
 * the rules derived from the result to allow a locator and the result's locator data to hold a
 * nonzero point number.
 */
namespace Sigma.Model.Data
{
    using Rules;

    public class LocatorUtility
    {
        private static RulesCopperShowDetailsonGuiData getRulesFromSigmaTestResult(SigmaTestResult sigmaTestRes)
        {
            return SigmaTestResultUtility.getRulesFromSigmaTestResult(sigmaTestRes);
        }

        /// <summary>
        /// The two conditions are tested independently, so they can be satisfied by different
        /// locators. For example, NextLocator true, RLLocator false, RL points 5 and NEXT points 0
        /// gives true here, while both single checks below return false.
        /// </summary>
        public static bool isLocatorEnabled(SigmaTestResult sigmaTestRes)
        {
            RulesCopperShowDetailsonGuiData rule = getRulesFromSigmaTestResult(sigmaTestRes);
            bool btnEnable = (rule.NextLocator || rule.RLLocator) &&
                ((sigmaTestRes.cuTestResultFullManaged.CopperLocatorData.iRLlocator_PtNumber != 0) ||
                (sigmaTestRes.cuTestResultFullManaged.CopperLocatorData.iNEXTlocator_PtNumber != 0));
            return btnEnable;
        }

        public static bool isRLLocatorEnabled(SigmaTestResult sigmaTestRes)
        {
            RulesCopperShowDetailsonGuiData rule = getRulesFromSigmaTestResult(sigmaTestRes);
            bool btnEnable = rule.RLLocator &&
                sigmaTestRes.cuTestResultFullManaged.CopperLocatorData.iRLlocator_PtNumber != 0;
            return btnEnable;
        }

        public static bool isNextLocatorEnabled(SigmaTestResult sigmaTestRes)
        {
            RulesCopperShowDetailsonGuiData rule = getRulesFromSigmaTestResult(sigmaTestRes);
            bool btnEnable = rule.NextLocator &&
            sigmaTestRes.cuTestResultFullManaged.CopperLocatorData.iNEXTlocator_PtNumber != 0;
            return btnEnable;
        }
    }
}

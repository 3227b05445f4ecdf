/*
 * Chooses the footer image for the autotest retest button and caches it for later reads. The
 * choice depends on the controller's current autotest strategy, whether labeling is file-based and
 * whether the unit is local. GetAutotestUiRetestData must run before GetImageAutotestRetest, which
 * otherwise returns null.
 */
using System.Drawing;
using Sigma.Controller;
using BelnoLor.Skins;
using Sigma.Model.Data;
using Sigma.Model.Localization;

namespace BelnoLor.Autotest
{
    public class AutotestUiRetestButtonUtility : IAutotestUiRetestButtonUtility
    {
        private Image mimgButtonAutotestRetest;

        #region Implementation of IAutotestUiRetestButtonUtility
        public void GetAutotestUiRetestData(AbstractGenericActionController mAbstractActionController, AbstractSkinTemplate themeManager)
        {
            Image imgButtonAutotestRetest = null;

            AutotestMenuStrategyE autoTestStrategy = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.CurrentStrategy;
            bool isLbtAndAtAutotestStrategy = AutoTestUiStaticUtility.IsLbtAndAtAutotest(mAbstractActionController);
            bool isFileBasedLabeled = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling();
            bool isLocalUnit = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            // Coming from autotest, or LBT-and-AT, the Autotest image is used only for file-based
            // labeling on a local unit; otherwise the image stays null. Every other strategy gets
            // the Back image.
            if (autoTestStrategy == AutotestMenuStrategyE.FromAutotest || isLbtAndAtAutotestStrategy)
            {
                if (isFileBasedLabeled && isLocalUnit)
                {
                    imgButtonAutotestRetest = themeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Autotest);
                }
            }
            else
            {
                imgButtonAutotestRetest = themeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            }


            // Each call replaces the cached image, also with null.
            mimgButtonAutotestRetest = imgButtonAutotestRetest;
        }

        public Image GetImageAutotestRetest()
        {
            return mimgButtonAutotestRetest;
        }

        #endregion
    }
}

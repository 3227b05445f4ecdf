/*
 * A loading view that shows a bouncing marquee progress bar between images of the local and remote
 * devices. The constructor builds the controls, then applies theme colours and loads both device
 * images. SetupBeforeShow starts the marquee and hides the remote image during single-ended copper
 * testing. ProcessViewAfterHide stops the marquee and shows the remote image again, so each later
 * show starts from a visible image.
 */
using System.Windows.Forms;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Controller;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;

using BelnoLor.Skins;

namespace BelnoLor.Common
{
    /// <summary>
    /// This displays a marquee progress bar between the local and remote device images. 
    /// </summary>
    public partial class ProgressUi : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessViewAfterHide
    {
        public ProgressUi()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it themes and fills the controls that
            // method creates.
            initThemesLocal();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIImageTheme(this.uiImageDeviceLeft);
            ThemeManager.applyUIImageTheme(this.uiImageDeviceRight);

            this.uiImageDeviceLeft.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Device_Local);
            this.uiImageDeviceRight.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Device_Remote);
        }

        public void SetupBeforeShow()
        {
            uiProgressBarLoading.ProgressFill.BackColor = Color.LightBlue;
            uiProgressBarLoading.BarStyle = ProgressBarBarStyle.MarqueeContinuous;
            uiProgressBarLoading.StartMarquee();

            // Settings are fetched on every show, so a change to single-ended mode takes effect
            // the next time the view appears.
            var ConsolidatedSettings = CommonView.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            // The remote image is hidden only when both hold: single-ended testing is on and the
            // unit booted as copper.
            if (ConsolidatedSettings.TestSettingsCu.SingleEndedTestEnabled && (CommonView.mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper))
            {
                this.uiImageDeviceRight.Visible = false;  //This variable seems only active after the 1st round of animation, which contradicts to the remote unit type properties.
            }


        }
                

        public void ProcessViewAfterHide()
        {
            //------------------------ ProgressBar Footer -----------------------
            uiProgressBarLoading.ProgressBackground.Gradient.Reset();
            //------------------------ ProgressBar Header -----------------------
            uiProgressBarLoading.BackColor = Color.Gray;
            uiProgressBarLoading.StopMarquee();
            // Undoes the hiding that SetupBeforeShow may have done.
            this.uiImageDeviceRight.Visible = true;  // This case is different from splashpage loading.

        }
    }
}

/*
 * Runs a wiremapping progress screen with local and remote device images and a block-style bar.
 * SetupBeforeShow empties the bar, raises the wiremapping status in ToneGeneratorOps and starts
 * AnimateProgressbar on a pool thread. That loop polls the status and posts each new bar value to
 * the UI thread. ProcessBeforeHide and ProcessViewAfterHide both lower the same status, which ends
 * the loop, and the second one also resets the bar's look.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sigma.Model;
using Renvaren.UIElements;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using BelnoLor.Skins;
using Sigma.Model.Interfaces;

namespace BelnoLor.Common
{
    /// <summary>
    /// Progress screen shown while wiremapping runs. The wiremapping status flag in
    /// ToneGeneratorOps drives the animation, so it has to be set when the screen is shown and
    /// cleared when it is hidden.
    /// </summary>
    public class WiremapProgessUI : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessViewAfterHide, IChangeThemeDynamic, IViewCommonProcessBeforeHide
    {
        public WiremapProgessUI()
        {
            // Must run before initThemesLocal, because the theme calls there need the controls
            // this creates.
            InitializeComponent();
            this.initThemesLocal();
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

            this.uiProgressBarLoading.ProgressFill.BackColor = System.Drawing.Color.Orange;
            this.uiProgressBarLoading.BarStyle = ProgressBarBarStyle.Blocks;
            // Each show starts from an empty bar, and the loop's first step then moves it to 1.
            this.uiProgressBarLoading.Value = 0;

            // The flag must be set before the animation starts, or the loop below exits at once.
            mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.SetWiremappingStatus(true);

            // Animate the progressbar to indicate there is a background operation
            DelegateVoidReturnVoidParam dvrv = delegate 
            {
                // The inner delegate only forwards to AnimateProgressbar, so the pool thread stays
                // inside that loop until the status turns false.
                DelegateVoidReturnVoidParam animate = delegate
                {
                    AnimateProgressbar();
                };
                animate();
            };
            // The loop runs on the pool; each step of the bar goes through
            // ViewMethodAutoInvokeIfNeeded so the control is only touched on the UI thread.
            ThreadPoolHelper.StaticStart(dvrv);
        }

        /// <summary>
        /// Blocks until the wiremapping status turns false, stepping the bar by one every 15 ms and
        /// wrapping after 71, which is about one second per sweep.
        /// </summary>
        public void AnimateProgressbar()
        {
            int count = 0;
            while (mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.GetWiremappingStatus())
            {
                count++;
                // value copies count for this pass, so the queued step shows the number from when
                // it was posted, even if count has moved on or wrapped to 0 before the UI thread
                // runs it.
                int value = count;
                DelegateVoidReturnVoidParam step = delegate
                {
                    this.uiProgressBarLoading.Value = value;
                    this.uiProgressBarLoading.Update();
                };
                mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(step);
                // Trace: count rises 1, 2, … 71, and at 71 this check passes and count resets to
                // 0. The next pass therefore shows 1 again, and the bar never gets a value above
                // 71.
                if (count > 70)
                {
                    count = 0;
                }
                // Once the status is cleared, the loop can still post one more step and sleep up
                // to 15 ms before it checks again and exits.
                System.Threading.Thread.Sleep(15);
            }
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelRegularTheme(this.uiStatusLabel);
            // The label is blanked on every call, so its designer text never shows; only its theme
            // is applied.
            this.uiStatusLabel.Text = string.Empty;
        }

        public void ProcessBeforeHide()
        {
            // Clears the flag before hiding so the animation loop stops; ProcessViewAfterHide
            // clears it again in case this step did not run.
            mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.SetWiremappingStatus(false);
        }

        public void ProcessViewAfterHide()
        {
            mAbstractActionController.ModelMediatorFacade.ToneGeneratorOps.SetWiremappingStatus(false);
            // Restores the bar's idle look. The orange fill from SetupBeforeShow is not undone
            // here, and it is set again on the next show.
            this.uiProgressBarLoading.ProgressBackground.Gradient.Reset();
            this.uiProgressBarLoading.BackColor = System.Drawing.Color.Gray;
            this.uiProgressBarLoading.StopMarquee();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiStatusLabel = new Renvaren.UIElements.UILabel();
            this.uiImageDeviceLeft = new Renvaren.UIElements.UIImage();
            this.uiProgressBarLoading = new Renvaren.UIElements.UIProgressBar();
            this.uiImageDeviceRight = new Renvaren.UIElements.UIImage();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Silver;
            this.uiElementPanelControl.Children.Add(this.uiImageDeviceRight);
            this.uiElementPanelControl.Children.Add(this.uiStatusLabel);
            this.uiElementPanelControl.Children.Add(this.uiImageDeviceLeft);
            this.uiElementPanelControl.Children.Add(this.uiProgressBarLoading);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiStatusLabel
            // 
            this.uiStatusLabel.AutoSize = false;
            this.uiStatusLabel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Bottom, 35, 89, 0, 286, 203, 75);
            this.uiStatusLabel.Name = "uiStatusLabel";
            this.uiStatusLabel.TabIndex = 3;
            this.uiStatusLabel.Text = "uiLabel1";
            this.uiStatusLabel.TextAlignment = (Renvaren.Drawing.Alignment)0;
            // 
            // uiImageDeviceLeft
            // 
            this.uiImageDeviceLeft.BorderColor = System.Drawing.Color.DimGray;
            this.uiImageDeviceLeft.BorderThickness = 1;
            this.uiImageDeviceLeft.ImageSizeMode = (Renvaren.UIElements.ImageSizeMode)0;
            this.uiImageDeviceLeft.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDeviceLeft.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 22, 180, 0, 0, 36, 90);
            this.uiImageDeviceLeft.Name = "uiImageDeviceLeft";
            this.uiImageDeviceLeft.TabIndex = 4;
            // 
            // uiProgressBarLoading
            // 
            this.uiProgressBarLoading.BarStyle = (Renvaren.UIElements.ProgressBarBarStyle)4;
            this.uiProgressBarLoading.BorderThickness = -1;
            this.uiProgressBarLoading.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 47, 185, 0, 0, 178, 9);
            this.uiProgressBarLoading.MarqueeAnimationSpeed = 1200;
            this.uiProgressBarLoading.MarqueeBlockCount = 50;
            this.uiProgressBarLoading.MarqueeStyle = (Renvaren.UIElements.ProgressBarMarqueeStyle)3;
            this.uiProgressBarLoading.MarqueeWidth = 50;
            this.uiProgressBarLoading.Name = "uiProgressBarLoading";
            this.uiProgressBarLoading.TabIndex = 2;
            this.uiProgressBarLoading.TextFormat = "";
            this.uiProgressBarLoading.Value = 50;
            // 
            // uiImageDeviceRight
            // 
            this.uiImageDeviceRight.BorderColor = System.Drawing.Color.DimGray;
            this.uiImageDeviceRight.BorderThickness = 1;
            this.uiImageDeviceRight.ImageSizeMode = (Renvaren.UIElements.ImageSizeMode)0;
            this.uiImageDeviceRight.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDeviceRight.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 213, 180, 0, 0, 36, 90);
            this.uiImageDeviceRight.Name = "uiImageDeviceRight";
            this.uiImageDeviceRight.TabIndex = 1;
            // 
            // WiremapProgessUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "WiremapProgessUI";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIImage uiImageDeviceLeft;
        private Renvaren.UIElements.UIProgressBar uiProgressBarLoading;
        private Renvaren.UIElements.UILabel uiStatusLabel;
        private Renvaren.UIElements.UIImage uiImageDeviceRight;

        #endregion
    }
}

/*
 * Shows a themed panel with a status label, one device image and a progress bar. The constructor
 * lays out the controls and then themes them. SetupBeforeShow restyles the bar and starts its
 * marquee, and ChangeFontAndDisplayText fills the label from the language manager.
 * ProcessViewAfterHide greys the bar and stops the marquee, so the show and hide calls are
 * expected to come in pairs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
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
    /// Screen shown while a tone is being sent, with a red marquee bar and only the local device
    /// image.
    /// </summary>
    public class ToningUi : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessViewAfterHide, IChangeThemeDynamic
    {
        public ToningUi()
        {
            // Must run before initThemesLocal, because the theme calls there use the controls
            // created here and would find them null otherwise.
            InitializeComponent();
            this.initThemesLocal();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIImageTheme(this.uiImageDeviceLeft);
            this.uiImageDeviceLeft.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Device_Local);
        }

        public void SetupBeforeShow()
        {
            this.uiProgressBarLoading.ProgressFill.BackColor = System.Drawing.Color.Red;
            this.uiProgressBarLoading.BarStyle = ProgressBarBarStyle.MarqueeContinuous;
            // The marquee runs until ProcessViewAfterHide calls StopMarquee; nothing here stops it
            // sooner.
            this.uiProgressBarLoading.StartMarquee();
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelRegularTheme(this.uiStatusLabel);
            // The text is read from the language manager on each call, so a language change
            // appears only once this runs again.
            this.uiStatusLabel.Text = langMgr.GetString(LanguageKey.AUTO_SENDING_TONE);
        }

        public void ProcessViewAfterHide()
        {
            // The gradient and background colour are reset before the marquee stops, which leaves
            // a grey idle bar for the next show.
            this.uiProgressBarLoading.ProgressBackground.Gradient.Reset();
            this.uiProgressBarLoading.BackColor = System.Drawing.Color.Gray;
            this.uiProgressBarLoading.StopMarquee();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal does any work.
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
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Silver;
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
            this.uiImageDeviceLeft.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 35, 180, 0, 0, 36, 90);
            this.uiImageDeviceLeft.Name = "uiImageDeviceLeft";
            this.uiImageDeviceLeft.TabIndex = 4;
            // 
            // uiProgressBarLoading
            // 
            this.uiProgressBarLoading.BarStyle = (Renvaren.UIElements.ProgressBarBarStyle)4;
            this.uiProgressBarLoading.BorderThickness = -1;
            this.uiProgressBarLoading.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 60, 185, 0, 0, 178, 9);
            this.uiProgressBarLoading.MarqueeAnimationSpeed = 1200;
            this.uiProgressBarLoading.MarqueeBlockCount = 50;
            this.uiProgressBarLoading.MarqueeStyle = (Renvaren.UIElements.ProgressBarMarqueeStyle)3;
            this.uiProgressBarLoading.MarqueeWidth = 50;
            this.uiProgressBarLoading.Name = "uiProgressBarLoading";
            this.uiProgressBarLoading.TabIndex = 2;
            this.uiProgressBarLoading.TextFormat = "";
            this.uiProgressBarLoading.Value = 50;
            // 
            // ToningUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToningUi";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIImage uiImageDeviceLeft;
        private Renvaren.UIElements.UIProgressBar uiProgressBarLoading;
        private Renvaren.UIElements.UILabel uiStatusLabel;

        #endregion
    }
}

using System.Windows.Forms;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Controller;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;

namespace BelnoLor.Common
{
    partial class ProgressUi
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UIElementPanelControl uiElementPanelControl;
        private UIProgressBar uiProgressBarLoading;
        private UIImage uiImageDeviceLeft;
        private UIImage uiImageDeviceRight;
     
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiProgressBarLoading = new Renvaren.UIElements.UIProgressBar();
            this.uiImageDeviceLeft = new Renvaren.UIElements.UIImage();
            this.uiImageDeviceRight = new Renvaren.UIElements.UIImage();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Silver;
            this.uiElementPanelControl.Children.Add(this.uiImageDeviceLeft);
            this.uiElementPanelControl.Children.Add(this.uiImageDeviceRight);
            this.uiElementPanelControl.Children.Add(this.uiProgressBarLoading);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);

            // 
            // uiProgressBarLoading
            // 
            this.uiProgressBarLoading.BarStyle = Renvaren.UIElements.ProgressBarBarStyle.MarqueeContinuous;
            this.uiProgressBarLoading.BorderThickness = -1;
            this.uiProgressBarLoading.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 47, 166, 0, 0, 178, 9);
            this.uiProgressBarLoading.MarqueeAnimationSpeed = 1200;
            this.uiProgressBarLoading.MarqueeBlockCount = 50;
            this.uiProgressBarLoading.MarqueeStyle = Renvaren.UIElements.ProgressBarMarqueeStyle.Bounce;
            this.uiProgressBarLoading.MarqueeWidth = 50;
            this.uiProgressBarLoading.Name = "uiProgressBarLoading";
            this.uiProgressBarLoading.TextFormat = "";
            this.uiProgressBarLoading.Value = 50;
            // 
            // uiImageDeviceLeft
            // 
            this.uiImageDeviceLeft.BorderColor = System.Drawing.Color.DimGray;
            this.uiImageDeviceLeft.BorderThickness = 1;
            this.uiImageDeviceLeft.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
            this.uiImageDeviceLeft.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDeviceLeft.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 22, 161, 0, 0, 36, 90);
            this.uiImageDeviceLeft.Name = "uiImageDeviceLeft";
            // 
            // uiImageDeviceRight
            // 
            this.uiImageDeviceRight.BorderColor = System.Drawing.Color.DimGray;
            this.uiImageDeviceRight.BorderThickness = 1;
            this.uiImageDeviceRight.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
            this.uiImageDeviceRight.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDeviceRight.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 213, 161, 0, 0, 36, 90);
            this.uiImageDeviceRight.Name = "uiImageDeviceRight";
            // 
            // ProgressUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ProgressUi";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
    }
}

using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace BelnoLor.Autotest
{
    partial class AutoTestHeaderPanelCommon
    {
        private System.ComponentModel.IContainer components = null;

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
            this.uiImagePassFail = new UIImage();
            this.uiLabelCurrentCableLabel = new UILabel();
            this.uiLabelLimit = new UILabel();
            ((UIElement)this).SuspendLayout();
            // 
            // uiImagePassFail
            // 
            this.uiImagePassFail.BorderThickness = 1;
            this.uiImagePassFail.ImageSizeMode = ImageSizeMode.StretchImage;
            this.uiImagePassFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 3, 0, 0, 0, 80, 80);
            this.uiImagePassFail.Name = "uiImagePassFail";
            // 
            // uiLabelCurrentCableLabel
            // 
            this.uiLabelCurrentCableLabel.AutoSize = false;
            this.uiLabelCurrentCableLabel.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.uiLabelCurrentCableLabel.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 93, -1, 0, 0, 155, 46);
            this.uiLabelCurrentCableLabel.Name = "uiLabelCurrentCableLabel";
            this.uiLabelCurrentCableLabel.TabIndex = 1;
            this.uiLabelCurrentCableLabel.Text = "aaaaaaaaaaaaaaaaaaaaaaaaabbbbbbbbbbbbbbbbbbbbbbbbb";
            this.uiLabelCurrentCableLabel.TextAlignment = Renvaren.Drawing.Alignment.TopRight;
            // 
            // uiLabelLimit
            // 
            this.uiLabelLimit.AutoSize = false;
            this.uiLabelLimit.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.uiLabelLimit.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 93, 47, 0, 0, 163, 33);
            this.uiLabelLimit.Name = "uiLabelLimit";
            this.uiLabelLimit.TabIndex = 2;
            this.uiLabelLimit.Text = "uiLabel2twertgwergwergwergewrgwergwergwergwer";
            this.uiLabelLimit.TextAlignment = Renvaren.Drawing.Alignment.TopRight;
            // 
            // AutoTestHeaderPanelCommon
            // 
            this.AllowedScrollDirection = ScrollDirection.None;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BorderThickness = 2;
            this.Children.Add(this.uiImagePassFail);
            this.Children.Add(this.uiLabelCurrentCableLabel);
            this.Children.Add(this.uiLabelLimit);
            this.Padding = new Thickness(3);
            this.RoundedCornerRadius = 10;
            this.ScrollBarsVisibility = ScrollBars.None;
            this.Size = new Size(272, 90);
            ((UIElement)this).ResumeLayout();
        }

        private UIImage uiImagePassFail;
        private UILabel uiLabelCurrentCableLabel;
        private UILabel uiLabelLimit;
    }
}

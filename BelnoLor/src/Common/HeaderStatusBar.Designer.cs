namespace BelnoLor.Common
{
    partial class HeaderStatusBar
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiLabelDateTime = new Renvaren.UIElements.UILabel();
            this.uiImageBattery = new Renvaren.UIElements.UIImage();
            this.uiImageLoading = new Renvaren.UIElements.UIImage();
            this.uiLabelBatteryPercentage = new Renvaren.UIElements.UILabel();
            this.uiBtnTalkset = new Renvaren.UIElements.UIButton();
            this.uiImageBattChargeOnly = new Renvaren.UIElements.UIImage();
            this.uiImgUsb = new Renvaren.UIElements.UIImage();
            this.uiImageWifi = new Renvaren.UIElements.UIImage();
            this.uiImagePCConnect = new Renvaren.UIElements.UIImage();
            this.timerDateTimeUpdate = new System.Windows.Forms.Timer();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Black;
            this.uiElementPanelControl.Children.Add(this.uiLabelDateTime);
            this.uiElementPanelControl.Children.Add(this.uiImageBattery);
            this.uiElementPanelControl.Children.Add(this.uiImageLoading);
            this.uiElementPanelControl.Children.Add(this.uiLabelBatteryPercentage);
            this.uiElementPanelControl.Children.Add(this.uiBtnTalkset);
            this.uiElementPanelControl.Children.Add(this.uiImageBattChargeOnly);
            this.uiElementPanelControl.Children.Add(this.uiImgUsb);
            this.uiElementPanelControl.Children.Add(this.uiImageWifi);
            this.uiElementPanelControl.Children.Add(this.uiImagePCConnect);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 30);
            // 
            // uiLabelDateTime
            // 
            this.uiLabelDateTime.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelDateTime.ForeColor = System.Drawing.Color.White;
            this.uiLabelDateTime.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 2, 6, 0, 0, 65, 17);
            this.uiLabelDateTime.Name = "uiLabelDateTime";
            this.uiLabelDateTime.TabIndex = 1;
            this.uiLabelDateTime.Text = "DateTime";
            // 
            // uiImageBattery
            // 
            this.uiImageBattery.BorderColor = System.Drawing.Color.White;
            this.uiImageBattery.BorderThickness = 1;
            this.uiImageBattery.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.StretchImage;
            this.uiImageBattery.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageBattery.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 224, 0, 0, 0, 48, 30);
            this.uiImageBattery.Name = "uiImageBattery";
            this.uiImageBattery.TabIndex = 2;
            // 
            // uiImageLoading
            // 
            this.uiImageLoading.BorderColor = System.Drawing.Color.White;
            this.uiImageLoading.BorderThickness = 1;
            this.uiImageLoading.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageLoading.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 32, 0, 0, 0, 30, 30);
            this.uiImageLoading.Name = "uiImageLoading";
            this.uiImageLoading.TabIndex = 5;
            // 
            // uiLabelBatteryPercentage
            // 
            this.uiLabelBatteryPercentage.AutoSize = false;
            this.uiLabelBatteryPercentage.BorderColor = System.Drawing.Color.White;
            this.uiLabelBatteryPercentage.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.uiLabelBatteryPercentage.ForeColor = System.Drawing.Color.White;
            this.uiLabelBatteryPercentage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 230, 10, 0, 0, 40, 12);
            this.uiLabelBatteryPercentage.Name = "uiLabelBatteryPercentage";
            this.uiLabelBatteryPercentage.TabIndex = 6;
            this.uiLabelBatteryPercentage.Text = "100%";
            this.uiLabelBatteryPercentage.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            // 
            // uiBtnTalkset
            // 
            this.uiBtnTalkset.BackColor = System.Drawing.Color.Transparent;
            this.uiBtnTalkset.BorderColor = System.Drawing.Color.White;
            this.uiBtnTalkset.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 188, 0, 0, 0, 30, 30);
            this.uiBtnTalkset.Name = "uiBtnTalkset";
            this.uiBtnTalkset.TabIndex = 7;
            // 
            // uiImageBattChargeOnly
            // 
            this.uiImageBattChargeOnly.BorderColor = System.Drawing.Color.White;
            this.uiImageBattChargeOnly.BorderThickness = 1;
            this.uiImageBattChargeOnly.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 238, 11, 0, 0, 22, 9);
            this.uiImageBattChargeOnly.Name = "uiImageBattChargeOnly";
            this.uiImageBattChargeOnly.TabIndex = 8;
            // 
            // uiImgUsb
            // 
            this.uiImgUsb.BorderColor = System.Drawing.Color.White;
            this.uiImgUsb.BorderThickness = 1;
            this.uiImgUsb.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImgUsb.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 152, 0, 0, 0, 30, 30);
            this.uiImgUsb.Name = "uiImgUsb";
            this.uiImgUsb.TabIndex = 5;
            // 
            // uiImageWifi
            // 
            this.uiImageWifi.BorderColor = System.Drawing.Color.White;
            this.uiImageWifi.BorderThickness = 1;
            this.uiImageWifi.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageWifi.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 76, 0, 0, 0, 30, 30);
            this.uiImageWifi.Name = "uiImageWifi";
            this.uiImageWifi.TabIndex = 5;
            // 
            // uiImagePCConnect
            // 
            this.uiImagePCConnect.BorderColor = System.Drawing.Color.White;
            this.uiImagePCConnect.BorderThickness = 1;
            this.uiImagePCConnect.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImagePCConnect.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 114, 0, 0, 0, 30, 30);
            this.uiImagePCConnect.Name = "uiImagePCConnect";
            this.uiImagePCConnect.TabIndex = 5;
            // 
            // HeaderStatusBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "HeaderStatusBar";
            this.Size = new System.Drawing.Size(272, 30);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private System.Windows.Forms.Timer timerDateTimeUpdate;
        private Renvaren.UIElements.UILabel uiLabelDateTime;
        private Renvaren.UIElements.UIImage uiImageBattery;
        private Renvaren.UIElements.UIImage uiImageLoading;
        private Renvaren.UIElements.UILabel uiLabelBatteryPercentage;
        private Renvaren.UIElements.UIButton uiBtnTalkset;
        private Renvaren.UIElements.UIImage uiImageBattChargeOnly;
        private Renvaren.UIElements.UIImage uiImgUsb;
        private Renvaren.UIElements.UIImage uiImageWifi;
        private Renvaren.UIElements.UIImage uiImagePCConnect;
    }
}

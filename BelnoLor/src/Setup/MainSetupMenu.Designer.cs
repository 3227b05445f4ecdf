namespace BelnoLor.Setup
{
    partial class MainSetupMenu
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
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelButtonProfile = new Renvaren.UIElements.UIPanel();
            this.uiLabelProfileTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelCurrentProfile = new Renvaren.UIElements.UILabel();
            this.uiImageProfileArrow = new Renvaren.UIElements.UIImage();
            this.uiImageDivider1 = new Renvaren.UIElements.UIImage();
            this.uiPanelButtonTestSettings = new Renvaren.UIElements.UIPanel();
            this.uiLabelTestSettingsTitle = new Renvaren.UIElements.UILabel();
            this.uiImageDivider2 = new Renvaren.UIElements.UIImage();
            this.uiImageTestSettingsArrow = new Renvaren.UIElements.UIImage();
            this.uiLabelLimitTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelCableTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelNVPTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelConnectorTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelLimit = new Renvaren.UIElements.UILabel();
            this.uiLabelCable = new Renvaren.UIElements.UILabel();
            this.uiLabelNVP = new Renvaren.UIElements.UILabel();
            this.uiLabelConnector = new Renvaren.UIElements.UILabel();
            this.uiPanelButtonProjectSettings = new Renvaren.UIElements.UIPanel();
            this.uiLabelProjectSettings = new Renvaren.UIElements.UILabel();
            this.uiImageProjectSettingsArrow = new Renvaren.UIElements.UIImage();
            this.uiImageDivider3 = new Renvaren.UIElements.UIImage();
            this.uiLabelSiteTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelSite = new Renvaren.UIElements.UILabel();
            this.uiLabelLabelSourceTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelLabelSource = new Renvaren.UIElements.UILabel();
            this.uiPanelButtonSystemSettings = new Renvaren.UIElements.UIPanel();
            this.uiLabelSystemSettings = new Renvaren.UIElements.UILabel();
            this.uiImageSystemSettingsArrow = new Renvaren.UIElements.UIImage();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiPanelButtonProfile, 0, 0);
            this.uiGridPanel.Children.Add(this.uiPanelButtonTestSettings, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelButtonProjectSettings, 0, 2);
            this.uiGridPanel.Children.Add(this.uiPanelButtonSystemSettings, 0, 3);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(20, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(40, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(25, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(15, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiPanelButtonProfile
            // 
            this.uiPanelButtonProfile.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelButtonProfile.BorderThickness = 2;
            this.uiPanelButtonProfile.Children.Add(this.uiLabelProfileTitle);
            this.uiPanelButtonProfile.Children.Add(this.uiLabelCurrentProfile);
            this.uiPanelButtonProfile.Children.Add(this.uiImageProfileArrow);
            this.uiPanelButtonProfile.Children.Add(this.uiImageDivider1);
            this.uiPanelButtonProfile.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
            this.uiPanelButtonProfile.Name = "uiPanelButtonProfile";
            this.uiPanelButtonProfile.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelButtonProfile.RoundedCornerRadius = 10;
            // 
            // uiLabelProfileTitle
            // 
            this.uiLabelProfileTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelProfileTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelProfileTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 8, 0, 0, 59, 20);
            this.uiLabelProfileTitle.Name = "uiLabelProfileTitle";
            this.uiLabelProfileTitle.Text = "Profile";
            // 
            // uiLabelCurrentProfile
            // 
            this.uiLabelCurrentProfile.AutoSize = false;
            this.uiLabelCurrentProfile.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelCurrentProfile.ForeColor = System.Drawing.Color.White;
            this.uiLabelCurrentProfile.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 39, 0, 0, 200, 36);
            this.uiLabelCurrentProfile.Name = "uiLabelCurrentProfile";
            this.uiLabelCurrentProfile.TabIndex = 1;
            this.uiLabelCurrentProfile.Text = "Standard Cat 6A";
            // 
            // uiImageProfileArrow
            // 
            this.uiImageProfileArrow.BorderColor = System.Drawing.Color.Black;
            this.uiImageProfileArrow.BorderThickness = 1;
            this.uiImageProfileArrow.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageProfileArrow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 228, 21, 0, 0, 30, 30);
            this.uiImageProfileArrow.Name = "uiImageProfileArrow";
            this.uiImageProfileArrow.TabIndex = 2;
            // 
            // uiImageDivider1
            // 
            this.uiImageDivider1.BorderColor = System.Drawing.Color.Black;
            this.uiImageDivider1.BorderThickness = 1;
            this.uiImageDivider1.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDivider1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 30, 0, 0, 200, 5);
            this.uiImageDivider1.Name = "uiImageDivider1";
            this.uiImageDivider1.TabIndex = 3;
            // 
            // uiPanelButtonTestSettings
            // 
            this.uiPanelButtonTestSettings.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelButtonTestSettings.BorderThickness = 2;
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelTestSettingsTitle);
            this.uiPanelButtonTestSettings.Children.Add(this.uiImageDivider2);
            this.uiPanelButtonTestSettings.Children.Add(this.uiImageTestSettingsArrow);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelLimitTitle);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelCableTitle);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelNVPTitle);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelConnectorTitle);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelLimit);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelCable);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelNVP);
            this.uiPanelButtonTestSettings.Children.Add(this.uiLabelConnector);
            this.uiPanelButtonTestSettings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, -6, 272, 186);
            this.uiPanelButtonTestSettings.Name = "uiPanelButtonTestSettings";
            this.uiPanelButtonTestSettings.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelButtonTestSettings.RoundedCornerRadius = 10;
            this.uiPanelButtonTestSettings.TabIndex = 1;
            // 
            // uiLabelTestSettingsTitle
            // 
            this.uiLabelTestSettingsTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelTestSettingsTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelTestSettingsTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 8, 0, 0, 118, 20);
            this.uiLabelTestSettingsTitle.Name = "uiLabelTestSettingsTitle";
            this.uiLabelTestSettingsTitle.TabIndex = 1;
            this.uiLabelTestSettingsTitle.Text = "Test Settings";
            // 
            // uiImageDivider2
            // 
            this.uiImageDivider2.BorderColor = System.Drawing.Color.Black;
            this.uiImageDivider2.BorderThickness = 1;
            this.uiImageDivider2.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDivider2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 30, 0, 0, 200, 5);
            this.uiImageDivider2.Name = "uiImageDivider2";
            this.uiImageDivider2.TabIndex = 10;
            // 
            // uiImageTestSettingsArrow
            // 
            this.uiImageTestSettingsArrow.BorderColor = System.Drawing.Color.Black;
            this.uiImageTestSettingsArrow.BorderThickness = 1;
            this.uiImageTestSettingsArrow.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageTestSettingsArrow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 229, 69, 0, 0, 30, 30);
            this.uiImageTestSettingsArrow.Name = "uiImageTestSettingsArrow";
            this.uiImageTestSettingsArrow.TabIndex = 7;
            // 
            // uiLabelLimitTitle
            // 
            this.uiLabelLimitTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.uiLabelLimitTitle.ForeColor = System.Drawing.Color.FromArgb(128, 192, 255);
            this.uiLabelLimitTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 37, 0, 0, 29, 14);
            this.uiLabelLimitTitle.Name = "uiLabelLimitTitle";
            this.uiLabelLimitTitle.TabIndex = 11;
            this.uiLabelLimitTitle.Text = "Limit:";
            // 
            // uiLabelCableTitle
            // 
            this.uiLabelCableTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.uiLabelCableTitle.ForeColor = System.Drawing.Color.FromArgb(128, 192, 255);
            this.uiLabelCableTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 14, 77, 0, 0, 35, 14);
            this.uiLabelCableTitle.Name = "uiLabelCableTitle";
            this.uiLabelCableTitle.TabIndex = 7;
            this.uiLabelCableTitle.Text = "Cable:";
            // 
            // uiLabelNVPTitle
            // 
            this.uiLabelNVPTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.uiLabelNVPTitle.ForeColor = System.Drawing.Color.FromArgb(128, 192, 255);
            this.uiLabelNVPTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 118, 0, 0, 29, 14);
            this.uiLabelNVPTitle.Name = "uiLabelNVPTitle";
            this.uiLabelNVPTitle.TabIndex = 8;
            this.uiLabelNVPTitle.Text = "NVP:";
            // 
            // uiLabelConnectorTitle
            // 
            this.uiLabelConnectorTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.uiLabelConnectorTitle.ForeColor = System.Drawing.Color.FromArgb(128, 192, 255);
            this.uiLabelConnectorTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 141, 0, 0, 59, 14);
            this.uiLabelConnectorTitle.Name = "uiLabelConnectorTitle";
            this.uiLabelConnectorTitle.TabIndex = 9;
            this.uiLabelConnectorTitle.Text = "Connector:";
            // 
            // uiLabelLimit
            // 
            this.uiLabelLimit.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelLimit.ForeColor = System.Drawing.Color.White;
            this.uiLabelLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 29, 55, 0, 0, 127, 15);
            this.uiLabelLimit.Name = "uiLabelLimit";
            this.uiLabelLimit.TabIndex = 1;
            this.uiLabelLimit.Text = "TIA - Cat 6A Channel";
            // 
            // uiLabelCable
            // 
            this.uiLabelCable.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelCable.ForeColor = System.Drawing.Color.White;
            this.uiLabelCable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 29, 93, 0, 0, 92, 15);
            this.uiLabelCable.Name = "uiLabelCable";
            this.uiLabelCable.TabIndex = 2;
            this.uiLabelCable.Text = "Generic Cat 6A";
            // 
            // uiLabelNVP
            // 
            this.uiLabelNVP.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelNVP.ForeColor = System.Drawing.Color.White;
            this.uiLabelNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 56, 117, 0, 0, 31, 15);
            this.uiLabelNVP.Name = "uiLabelNVP";
            this.uiLabelNVP.TabIndex = 3;
            this.uiLabelNVP.Text = "69 %";
            // 
            // uiLabelConnector
            // 
            this.uiLabelConnector.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelConnector.ForeColor = System.Drawing.Color.White;
            this.uiLabelConnector.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 29, 157, 0, 0, 71, 15);
            this.uiLabelConnector.Name = "uiLabelConnector";
            this.uiLabelConnector.TabIndex = 4;
            this.uiLabelConnector.Text = "Generic 6A ";
            // 
            // uiPanelButtonProjectSettings
            // 
            this.uiPanelButtonProjectSettings.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelButtonProjectSettings.BorderThickness = 2;
            this.uiPanelButtonProjectSettings.Children.Add(this.uiLabelProjectSettings);
            this.uiPanelButtonProjectSettings.Children.Add(this.uiImageProjectSettingsArrow);
            this.uiPanelButtonProjectSettings.Children.Add(this.uiImageDivider3);
            this.uiPanelButtonProjectSettings.Children.Add(this.uiLabelSiteTitle);
            this.uiPanelButtonProjectSettings.Children.Add(this.uiLabelSite);
            this.uiPanelButtonProjectSettings.Children.Add(this.uiLabelLabelSourceTitle);
            this.uiPanelButtonProjectSettings.Children.Add(this.uiLabelLabelSource);
            this.uiPanelButtonProjectSettings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 6, 0, -14, 272, 120);
            this.uiPanelButtonProjectSettings.Name = "uiPanelButtonProjectSettings";
            this.uiPanelButtonProjectSettings.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelButtonProjectSettings.RoundedCornerRadius = 10;
            this.uiPanelButtonProjectSettings.TabIndex = 2;
            // 
            // uiLabelProjectSettings
            // 
            this.uiLabelProjectSettings.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelProjectSettings.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelProjectSettings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 8, 0, 0, 145, 20);
            this.uiLabelProjectSettings.Name = "uiLabelProjectSettings";
            this.uiLabelProjectSettings.Text = "Project Settings";
            // 
            // uiImageProjectSettingsArrow
            // 
            this.uiImageProjectSettingsArrow.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageProjectSettingsArrow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 230, 32, 0, 0, 30, 30);
            this.uiImageProjectSettingsArrow.Name = "uiImageProjectSettingsArrow";
            this.uiImageProjectSettingsArrow.TabIndex = 1;
            // 
            // uiImageDivider3
            // 
            this.uiImageDivider3.BorderColor = System.Drawing.Color.Black;
            this.uiImageDivider3.BorderThickness = 1;
            this.uiImageDivider3.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDivider3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 30, 0, 0, 200, 5);
            this.uiImageDivider3.Name = "uiImageDivider3";
            this.uiImageDivider3.TabIndex = 2;
            // 
            // uiLabelSiteTitle
            // 
            this.uiLabelSiteTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.uiLabelSiteTitle.ForeColor = System.Drawing.Color.FromArgb(128, 192, 255);
            this.uiLabelSiteTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 37, 0, 0, 25, 14);
            this.uiLabelSiteTitle.Name = "uiLabelSiteTitle";
            this.uiLabelSiteTitle.TabIndex = 2;
            this.uiLabelSiteTitle.Text = "Site:";
            // 
            // uiLabelSite
            // 
            this.uiLabelSite.AutoSize = false;
            this.uiLabelSite.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelSite.ForeColor = System.Drawing.Color.White;
            this.uiLabelSite.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 29, 52, 0, 0, 216, 24);
            this.uiLabelSite.Name = "uiLabelSite";
            this.uiLabelSite.TabIndex = 3;
            this.uiLabelSite.Text = "Lakeside";
            this.uiLabelSite.WordWrap = false;
            // 
            // uiLabelLabelSourceTitle
            // 
            this.uiLabelLabelSourceTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.uiLabelLabelSourceTitle.ForeColor = System.Drawing.Color.FromArgb(128, 192, 255);
            this.uiLabelLabelSourceTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 76, 0, 0, 75, 14);
            this.uiLabelLabelSourceTitle.Name = "uiLabelLabelSourceTitle";
            this.uiLabelLabelSourceTitle.TabIndex = 3;
            this.uiLabelLabelSourceTitle.Text = "Label Source:";
            // 
            // uiLabelLabelSource
            // 
            this.uiLabelLabelSource.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelLabelSource.ForeColor = System.Drawing.Color.White;
            this.uiLabelLabelSource.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 29, 90, 0, 0, 86, 17);
            this.uiLabelLabelSource.Name = "uiLabelLabelSource";
            this.uiLabelLabelSource.TabIndex = 1;
            this.uiLabelLabelSource.Text = "Simple Label";
            // 
            // uiPanelButtonSystemSettings
            // 
            this.uiPanelButtonSystemSettings.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelButtonSystemSettings.BorderThickness = 2;
            this.uiPanelButtonSystemSettings.Children.Add(this.uiLabelSystemSettings);
            this.uiPanelButtonSystemSettings.Children.Add(this.uiImageSystemSettingsArrow);
            this.uiPanelButtonSystemSettings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 14, 0, 0, 272, 53);
            this.uiPanelButtonSystemSettings.Name = "uiPanelButtonSystemSettings";
            this.uiPanelButtonSystemSettings.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelButtonSystemSettings.RoundedCornerRadius = 10;
            this.uiPanelButtonSystemSettings.TabIndex = 3;
            // 
            // uiLabelSystemSettings
            // 
            this.uiLabelSystemSettings.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelSystemSettings.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelSystemSettings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 16, 12, 0, 0, 146, 20);
            this.uiLabelSystemSettings.Name = "uiLabelSystemSettings";
            this.uiLabelSystemSettings.Text = "System Settings";
            // 
            // uiImageSystemSettingsArrow
            // 
            this.uiImageSystemSettingsArrow.BorderColor = System.Drawing.Color.Black;
            this.uiImageSystemSettingsArrow.BorderThickness = 1;
            this.uiImageSystemSettingsArrow.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageSystemSettingsArrow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 229, 9, 0, 0, 30, 30);
            this.uiImageSystemSettingsArrow.Name = "uiImageSystemSettingsArrow";
            this.uiImageSystemSettingsArrow.TabIndex = 1;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // MainSetupMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "MainSetupMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIPanel uiPanelButtonProfile;
        private Renvaren.UIElements.UILabel uiLabelProfileTitle;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UILabel uiLabelCurrentProfile;
        private Renvaren.UIElements.UIPanel uiPanelButtonTestSettings;
        private Renvaren.UIElements.UILabel uiLabelTestSettingsTitle;
        private Renvaren.UIElements.UIPanel uiPanelButtonProjectSettings;
        private Renvaren.UIElements.UILabel uiLabelProjectSettings;
        private Renvaren.UIElements.UIImage uiImageProfileArrow;
        private Renvaren.UIElements.UIImage uiImageTestSettingsArrow;
        private Renvaren.UIElements.UIImage uiImageProjectSettingsArrow;
        private Renvaren.UIElements.UIImage uiImageDivider1;
        private Renvaren.UIElements.UIImage uiImageDivider2;
        private Renvaren.UIElements.UILabel uiLabelLimitTitle;
        private Renvaren.UIElements.UILabel uiLabelLimit;
        private Renvaren.UIElements.UILabel uiLabelCable;
        private Renvaren.UIElements.UILabel uiLabelNVP;
        private Renvaren.UIElements.UILabel uiLabelConnector;
        private Renvaren.UIElements.UILabel uiLabelCableTitle;
        private Renvaren.UIElements.UILabel uiLabelNVPTitle;
        private Renvaren.UIElements.UILabel uiLabelConnectorTitle;
        private Renvaren.UIElements.UIPanel uiPanelButtonSystemSettings;
        private Renvaren.UIElements.UILabel uiLabelSystemSettings;
        private Renvaren.UIElements.UIImage uiImageSystemSettingsArrow;
        private Renvaren.UIElements.UIImage uiImageDivider3;
        private Renvaren.UIElements.UILabel uiLabelSite;
        private Renvaren.UIElements.UILabel uiLabelLabelSource;
        private Renvaren.UIElements.UILabel uiLabelSiteTitle;
        private Renvaren.UIElements.UILabel uiLabelLabelSourceTitle;
    }
}

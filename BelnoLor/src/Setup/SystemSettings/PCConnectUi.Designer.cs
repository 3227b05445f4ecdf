using System.Windows.Forms;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Controller;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// PCConnectUi class
    /// </summary>
    partial class PCConnectUi 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;

        private UIGridPanel uiGridPanelButtonFooter;

        private UIButton uiButtonBack;
        private UIButton uiButton2;
        private UIButton uiButtonConfirm;

        private UIPanel uiPanelRestoreFactorySettings;

        private UILabel uiLabelRestoreFactoryTitle;
        private UILabel uiLabelRestoreWarningRemarks;
        private UIImage uiImageWarningIcon;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreFactoryMenu));
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonBack = new UIButton();
            this.uiButton2 = new UIButton();
            this.uiButtonConfirm = new UIButton();
            this.uiPanelRestoreFactorySettings = new UIPanel();
            this.uiLabelRestoreFactoryTitle = new UILabel();
            this.uiLabelRestoreWarningRemarks = new UILabel();
            this.uiImageWarningIcon = new UIImage();

            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();

            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelRestoreFactorySettings, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelRestoreFactorySettings
            // 
            this.uiPanelRestoreFactorySettings.BorderColor = Color.Silver;
            this.uiPanelRestoreFactorySettings.BorderThickness = 2;
            this.uiPanelRestoreFactorySettings.Children.Add(this.uiLabelRestoreFactoryTitle);
            this.uiPanelRestoreFactorySettings.Children.Add(this.uiLabelRestoreWarningRemarks);
            this.uiPanelRestoreFactorySettings.Children.Add(this.uiImageWarningIcon);
            this.uiPanelRestoreFactorySettings.Layout = new ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelRestoreFactorySettings.Name = "uiPanelRestoreFactorySettings";
            this.uiPanelRestoreFactorySettings.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelRestoreFactorySettings.RoundedCornerRadius = 10;
            this.uiPanelRestoreFactorySettings.TabIndex = 1;
            // 
            // uiLabelRestoreFactoryTitle
            // 
            this.uiLabelRestoreFactoryTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelRestoreFactoryTitle.ForeColor = Color.Cyan;
            this.uiLabelRestoreFactoryTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 222, 20);
            this.uiLabelRestoreFactoryTitle.Name = "uiLabelRestoreFactoryTitle";
            this.uiLabelRestoreFactoryTitle.Text = "Restore Factory Settings";
            // 
            // uiLabelRestoreWarningRemarks
            // 
            this.uiLabelRestoreWarningRemarks.AutoSize = false;
            this.uiLabelRestoreWarningRemarks.ForeColor = Color.White;
            this.uiLabelRestoreWarningRemarks.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 205, 0, 0, 240, 156);
            this.uiLabelRestoreWarningRemarks.Name = "uiLabelRestoreWarningRemarks";
            this.uiLabelRestoreWarningRemarks.TabIndex = 4;
            // 
            // uiImageWarningIcon
            // 
            this.uiImageWarningIcon.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.uiImageWarningIcon.BorderThickness = 1;
            this.uiImageWarningIcon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 71, 57, 0, 0, 120, 120);
            this.uiImageWarningIcon.Name = "uiImageWarningIcon";
            this.uiImageWarningIcon.TabIndex = 5;
            // 
            // RestoreFactoryMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "RestoreFactoryMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }



        #endregion
    }
}

using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class EulaUi : BelnoLor.Common.CommonView, Sigma.Model.Interfaces.IViewCommonSetupBeforeShow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.IContainer components;
        private bool bBackButton;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonOk = new Renvaren.UIElements.UIButton();
            this.uiPanelAboutUs = new Renvaren.UIElements.UIPanel();
            this.EulaTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxAboutUs = new Renvaren.UIElements.UITextBox();
            this.uiScrollBar1 = new Renvaren.UIElements.UIScrollBar();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelAboutUs, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonOk, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonOk
            // 
            this.uiButtonOk.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonOk.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonOk.IsFocusable = false;
            this.uiButtonOk.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            this.uiButtonOk.Name = "uiButtonOk";
            this.uiButtonOk.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonOk.TabIndex = 2;
            // 
            // uiPanelAboutUs
            // 
            this.uiPanelAboutUs.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelAboutUs.BorderThickness = 2;
            this.uiPanelAboutUs.Children.Add(this.EulaTitle);
            this.uiPanelAboutUs.Children.Add(this.uiTextBoxAboutUs);
            this.uiPanelAboutUs.EnableScroll = false;
            this.uiPanelAboutUs.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 390);
            this.uiPanelAboutUs.Name = "uiPanelAboutUs";
            this.uiPanelAboutUs.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelAboutUs.RoundedCornerRadius = 10;
            this.uiPanelAboutUs.TabIndex = 1;
            // 
            // EulaTitle
            // 
            this.EulaTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.EulaTitle.ForeColor = System.Drawing.Color.Cyan;
            this.EulaTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 172, 39);
            this.EulaTitle.Name = "EulaTitle";
            this.EulaTitle.Text = "End User \r\nLicense Agreement";
            // 
            // uiTextBoxAboutUs
            // 
            this.uiTextBoxAboutUs.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiTextBoxAboutUs.IsFocusable = false;
            this.uiTextBoxAboutUs.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 58, 0, 0, 268, 313);
            this.uiTextBoxAboutUs.Multiline = true;
            this.uiTextBoxAboutUs.Name = "uiTextBoxAboutUs";
            this.uiTextBoxAboutUs.ReadOnly = true;
            this.uiTextBoxAboutUs.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
            this.uiTextBoxAboutUs.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiTextBoxAboutUs.TabIndex = 1;
            this.uiTextBoxAboutUs.Text = "EULA Here!";
            this.uiTextBoxAboutUs.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            this.uiTextBoxAboutUs.TextSelectionMode = Renvaren.UIElements.UITextBoxSelectionMode.DoubleClick;
            this.uiTextBoxAboutUs.TouchScrollFriction = 60;
            this.uiTextBoxAboutUs.TouchScrollSensitivity = 60;
            this.uiTextBoxAboutUs.VerticalScrollBarSize = 35;
            this.uiTextBoxAboutUs.VerticalScroller = this.uiScrollBar1;
            // 
            // uiScrollBar1
            // 
            this.uiScrollBar1.LargeChange = 80;
            this.uiScrollBar1.MaximalThumbSize = 80;
            this.uiScrollBar1.MinimalThumbSize = 80;
            this.uiScrollBar1.Name = "uiScrollBar1";
            this.uiScrollBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // EulaUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "EulaUi";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButton2;
        private UIButton uiButtonOk;
        private UIPanel uiPanelAboutUs;
        private UILabel EulaTitle;
        private UITextBox uiTextBoxAboutUs;
        private UIScrollBar uiScrollBar1;      
        
    }
}

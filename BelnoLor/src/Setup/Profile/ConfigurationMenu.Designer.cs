namespace BelnoLor.Setup.Profile
{
    partial class ConfigurationMenu
    {
        private System.ComponentModel.IContainer components;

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
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uibtnMiddle = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelBody = new Renvaren.UIElements.UIPanel();
            this.uiLabelConfiguration = new Renvaren.UIElements.UILabel();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelDirection = new Renvaren.UIElements.UIPanel();
            this.uiRadioButtonSingleDirection = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonBiDirection = new Renvaren.UIElements.UIRadioButton();
            this.uiGridPanelReferences = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelDualEnded = new Renvaren.UIElements.UILabel();
            this.uiLabelSingleEnded = new Renvaren.UIElements.UILabel();
            this.uiButtonDual1Jumper = new Renvaren.UIElements.UIButton();
            this.uiButtonDual2Jumper = new Renvaren.UIElements.UIButton();
            this.uiButtonDual3Jumper = new Renvaren.UIElements.UIButton();
            this.uiButtonSingle3Jumper = new Renvaren.UIElements.UIButton();
            this.uiButtonSingle2Jumper = new Renvaren.UIElements.UIButton();
            this.uiButtonSingle1Jumper = new Renvaren.UIElements.UIButton();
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
            this.uiGridPanel.Children.Add(this.uiPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uibtnMiddle, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BackColor = System.Drawing.Color.DimGray;
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uibtnMiddle
            // 
            this.uibtnMiddle.BackColor = System.Drawing.Color.DimGray;
            this.uibtnMiddle.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uibtnMiddle.ForeColor = System.Drawing.Color.White;
            this.uibtnMiddle.IsFocusable = false;
            this.uibtnMiddle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uibtnMiddle.Name = "uibtnMiddle";
            this.uibtnMiddle.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uibtnMiddle.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BackColor = System.Drawing.Color.DimGray;
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ForeColor = System.Drawing.Color.White;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelBody
            // 
            this.uiPanelBody.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelBody.BorderThickness = 2;
            this.uiPanelBody.Children.Add(this.uiLabelConfiguration);
            this.uiPanelBody.Children.Add(this.uiGridPanelBody);
            this.uiPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelBody.Name = "uiPanelBody";
            this.uiPanelBody.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelBody.RoundedCornerRadius = 10;
            this.uiPanelBody.TabIndex = 1;
            // 
            // uiLabelConfiguration
            // 
            this.uiLabelConfiguration.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelConfiguration.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelConfiguration.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 123, 20);
            this.uiLabelConfiguration.Name = "uiLabelConfiguration";
            this.uiLabelConfiguration.Text = "Configuration";
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiPanelDirection, 0, 1);
            this.uiGridPanelBody.Children.Add(this.uiGridPanelReferences, 0, 0);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 29, 0, 0, 243, 341);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(80D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiPanelDirection
            // 
            this.uiPanelDirection.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelDirection.BorderThickness = 1;
            this.uiPanelDirection.Children.Add(this.uiRadioButtonSingleDirection);
            this.uiPanelDirection.Children.Add(this.uiRadioButtonBiDirection);
            this.uiPanelDirection.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 243, 80);
            this.uiPanelDirection.Name = "uiPanelDirection";
            this.uiPanelDirection.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelDirection.RoundedCornerRadius = 10;
            // 
            // uiRadioButtonSingleDirection
            // 
            this.uiRadioButtonSingleDirection.Checked = true;
            this.uiRadioButtonSingleDirection.IsFocusable = false;
            this.uiRadioButtonSingleDirection.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 5, 0, 0, 111, 28);
            this.uiRadioButtonSingleDirection.Name = "uiRadioButtonSingleDirection";
            this.uiRadioButtonSingleDirection.Text = "Single Direction";
            // 
            // uiRadioButtonBiDirection
            // 
            this.uiRadioButtonBiDirection.IsFocusable = false;
            this.uiRadioButtonBiDirection.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 38, 0, 0, 90, 28);
            this.uiRadioButtonBiDirection.Name = "uiRadioButtonBiDirection";
            this.uiRadioButtonBiDirection.TabIndex = 1;
            this.uiRadioButtonBiDirection.Text = "Bi-Direction";
            // 
            // uiGridPanelReferences
            // 
            this.uiGridPanelReferences.Children.Add(this.uiLabelDualEnded, 1, 0);
            this.uiGridPanelReferences.Children.Add(this.uiLabelSingleEnded, 0, 0);
            this.uiGridPanelReferences.Children.Add(this.uiButtonDual1Jumper, 1, 1);
            this.uiGridPanelReferences.Children.Add(this.uiButtonDual2Jumper, 1, 2);
            this.uiGridPanelReferences.Children.Add(this.uiButtonDual3Jumper, 1, 3);
            this.uiGridPanelReferences.Children.Add(this.uiButtonSingle3Jumper, 0, 3);
            this.uiGridPanelReferences.Children.Add(this.uiButtonSingle2Jumper, 0, 2);
            this.uiGridPanelReferences.Children.Add(this.uiButtonSingle1Jumper, 0, 1);
            this.uiGridPanelReferences.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelReferences.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelReferences.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 243, 261);
            this.uiGridPanelReferences.Name = "uiGridPanelReferences";
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(20D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelReferences.TabIndex = 1;
            // 
            // uiLabelDualEnded
            // 
            this.uiLabelDualEnded.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 61, 15);
            this.uiLabelDualEnded.Name = "uiLabelDualEnded";
            this.uiLabelDualEnded.Text = "Dual Ended";
            // 
            // uiLabelSingleEnded
            // 
            this.uiLabelSingleEnded.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 69, 15);
            this.uiLabelSingleEnded.Name = "uiLabelSingleEnded";
            this.uiLabelSingleEnded.TabIndex = 1;
            this.uiLabelSingleEnded.Text = "Single Ended";
            // 
            // uiButtonDual1Jumper
            // 
            this.uiButtonDual1Jumper.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonDual1Jumper.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 121, 80);
            this.uiButtonDual1Jumper.Name = "uiButtonDual1Jumper";
            this.uiButtonDual1Jumper.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonDual1Jumper.TabIndex = 2;
            // 
            // uiButtonDual2Jumper
            // 
            this.uiButtonDual2Jumper.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonDual2Jumper.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 121, 80);
            this.uiButtonDual2Jumper.Name = "uiButtonDual2Jumper";
            this.uiButtonDual2Jumper.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonDual2Jumper.TabIndex = 3;
            // 
            // uiButtonDual3Jumper
            // 
            this.uiButtonDual3Jumper.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonDual3Jumper.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 121, 80);
            this.uiButtonDual3Jumper.Name = "uiButtonDual3Jumper";
            this.uiButtonDual3Jumper.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonDual3Jumper.TabIndex = 4;
            // 
            // uiButtonSingle3Jumper
            // 
            this.uiButtonSingle3Jumper.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSingle3Jumper.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 121, 80);
            this.uiButtonSingle3Jumper.Name = "uiButtonSingle3Jumper";
            this.uiButtonSingle3Jumper.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSingle3Jumper.TabIndex = 5;
            // 
            // uiButtonSingle2Jumper
            // 
            this.uiButtonSingle2Jumper.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSingle2Jumper.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 121, 80);
            this.uiButtonSingle2Jumper.Name = "uiButtonSingle2Jumper";
            this.uiButtonSingle2Jumper.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSingle2Jumper.TabIndex = 6;
            // 
            // uiButtonSingle1Jumper
            // 
            this.uiButtonSingle1Jumper.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSingle1Jumper.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 121, 80);
            this.uiButtonSingle1Jumper.Name = "uiButtonSingle1Jumper";
            this.uiButtonSingle1Jumper.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSingle1Jumper.TabIndex = 7;
            // 
            // ConfigurationMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ConfigurationMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uibtnMiddle;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelBody;
        private Renvaren.UIElements.UILabel uiLabelConfiguration;
        private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
        private Renvaren.UIElements.UIPanel uiPanelDirection;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonSingleDirection;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonBiDirection;
        private Renvaren.UIElements.UIGridPanel uiGridPanelReferences;
        private Renvaren.UIElements.UILabel uiLabelDualEnded;
        private Renvaren.UIElements.UILabel uiLabelSingleEnded;
        private Renvaren.UIElements.UIButton uiButtonDual1Jumper;
        private Renvaren.UIElements.UIButton uiButtonDual2Jumper;
        private Renvaren.UIElements.UIButton uiButtonDual3Jumper;
        private Renvaren.UIElements.UIButton uiButtonSingle3Jumper;
        private Renvaren.UIElements.UIButton uiButtonSingle2Jumper;
        private Renvaren.UIElements.UIButton uiButtonSingle1Jumper;
    }
}

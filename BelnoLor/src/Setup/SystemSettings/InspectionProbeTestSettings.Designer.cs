namespace BelnoLor.Setup.SystemSettings
{
    partial class InspectionProbeTestSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            uiButtonBack = new Renvaren.UIElements.UIButton();
            uiButton2 = new Renvaren.UIElements.UIButton();
            uiButtonConfirm = new Renvaren.UIElements.UIButton();
            uiPanelNVP = new Renvaren.UIElements.UIPanel();
            uiOptionViewInspectionProbeSettings = new Renvaren.UIElements.UIOptionView();
            optionSectionInspectionProbeSettings = new Renvaren.UIElements.OptionSection();
            optionBasePageProfile = new Renvaren.UIElements.OptionBasePage();
            optionBasePageTip = new Renvaren.UIElements.OptionBasePage();
            optionBasePageTestFunction = new Renvaren.UIElements.OptionBasePage();
            optionLabelAutoCenter = new Renvaren.UIElements.OptionLabel();
            optionBasePageLabelSource = new Renvaren.UIElements.OptionBasePage();
            optionBasePageSite = new Renvaren.UIElements.OptionBasePage();
            optionBasePageOperator = new Renvaren.UIElements.OptionBasePage();
            optionSectionInspectionProbeInfo = new Renvaren.UIElements.OptionSection();
            optionLabelProbeInfo = new Renvaren.UIElements.OptionLabel();
            uiSwitchButtonAutoCenter = new Renvaren.UIElements.UISwitchButton();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            uiElementPanelControl.Children.Add(uiGridPanel);
            uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            uiGridPanel.Children.Add(uiGridPanelButtonFooter, 0, 1);
            uiGridPanel.Children.Add(uiPanelNVP);
            uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100F, Renvaren.UIElements.GridLineValueType.Percentage));
            uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 450);
            uiGridPanel.Name = "uiGridPanel";
            uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100F, Renvaren.UIElements.GridLineValueType.Percentage));
            uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60F, Renvaren.UIElements.GridLineValueType.Absolute));
            // 
            // uiGridPanelButtonFooter
            // 
            uiGridPanelButtonFooter.Children.Add(uiButtonBack, 0, 0);
            uiGridPanelButtonFooter.Children.Add(uiButton2, 1, 0);
            uiGridPanelButtonFooter.Children.Add(uiButtonConfirm, 2, 0);
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100F, Renvaren.UIElements.GridLineValueType.Percentage));
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100F, Renvaren.UIElements.GridLineValueType.Percentage));
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100F, Renvaren.UIElements.GridLineValueType.Percentage));
            uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 60);
            uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100F, Renvaren.UIElements.GridLineValueType.Percentage));
            // 
            // uiButtonBack
            // 
            uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            uiButtonBack.IsFocusable = false;
            uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            uiButtonBack.Name = "uiButtonBack";
            uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButton2.IsFocusable = false;
            uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            uiButton2.Name = "uiButton2";
            uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            uiButtonConfirm.IsFocusable = false;
            uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            uiButtonConfirm.Name = "uiButtonConfirm";
            uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelNVP
            // 
            uiPanelNVP.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            uiPanelNVP.BorderColor = System.Drawing.Color.Silver;
            uiPanelNVP.BorderThickness = 2;
            uiPanelNVP.Children.Add(uiOptionViewInspectionProbeSettings);
            uiPanelNVP.Children.Add(uiSwitchButtonAutoCenter);
            uiPanelNVP.EnableScroll = false;
            uiPanelNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 390);
            uiPanelNVP.Name = "uiPanelNVP";
            uiPanelNVP.Padding = new Renvaren.UIElements.Thickness(2);
            uiPanelNVP.RoundedCornerRadius = 10;
            uiPanelNVP.TabIndex = 1;
            // 
            // uiOptionViewInspectionProbeSettings
            // 
            uiOptionViewInspectionProbeSettings.HeaderFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            uiOptionViewInspectionProbeSettings.HeaderForeColor = System.Drawing.Color.Cyan;
            uiOptionViewInspectionProbeSettings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 264, 382);
            uiOptionViewInspectionProbeSettings.Name = "uiOptionViewInspectionProbeSettings";
            uiOptionViewInspectionProbeSettings.PageAnimationDelay = 0;
            uiOptionViewInspectionProbeSettings.RowHeight = 40;
            uiOptionViewInspectionProbeSettings.Sections.AddRange(new Renvaren.UIElements.OptionSection[] { optionSectionInspectionProbeSettings, optionSectionInspectionProbeInfo });
            // 
            // optionSectionInspectionProbeSettings
            // 
            optionSectionInspectionProbeSettings.Items.AddRange(new Renvaren.UIElements.OptionLabel[] { optionBasePageProfile, optionBasePageTip, optionBasePageTestFunction, optionLabelAutoCenter, optionBasePageLabelSource, optionBasePageSite, optionBasePageOperator });
            optionSectionInspectionProbeSettings.Name = "optionSectionInspectionProbeSettings";
            optionSectionInspectionProbeSettings.Text = "Fiber Inspection Options";
            // 
            // optionBasePageProfile
            // 
            optionBasePageProfile.Label = "MM (IEC-61300-3-35)";
            optionBasePageProfile.Name = "optionBasePageProfile";
            optionBasePageProfile.OptionLabelType = Renvaren.UIElements.OptionLabelType.LeftTextAndRightLabel;
            optionBasePageProfile.Text = "Profile";
            // 
            // optionBasePageTip
            // 
            optionBasePageTip.Label = "Standard Tips (with BAP1)";
            optionBasePageTip.Name = "optionBasePageTip";
            optionBasePageTip.OptionLabelType = Renvaren.UIElements.OptionLabelType.LeftTextAndRightLabel;
            optionBasePageTip.Text = "Tip";
            // 
            // optionBasePageTestFunction
            // 
            optionBasePageTestFunction.Label = "Freeze";
            optionBasePageTestFunction.Name = "optionBasePageTestFunction";
            optionBasePageTestFunction.OptionLabelType = Renvaren.UIElements.OptionLabelType.LeftTextAndRightLabel;
            optionBasePageTestFunction.Text = "Test Function";
            // 
            // optionLabelAutoCenter
            // 
            optionLabelAutoCenter.Name = "optionLabelAutoCenter";
            optionLabelAutoCenter.Text = "AutoCenter";
            // 
            // optionBasePageLabelSource
            // 
            optionBasePageLabelSource.Label = "Simple Labels";
            optionBasePageLabelSource.Name = "optionBasePageLabelSource";
            optionBasePageLabelSource.OptionLabelType = Renvaren.UIElements.OptionLabelType.LeftTextAndRightLabel;
            optionBasePageLabelSource.Text = "Label Source";
            // 
            // optionBasePageSite
            // 
            optionBasePageSite.Label = "UNSPECIFIED-FX";
            optionBasePageSite.Name = "optionBasePageSite";
            optionBasePageSite.OptionLabelType = Renvaren.UIElements.OptionLabelType.LeftTextAndRightLabel;
            optionBasePageSite.Text = "Site";
            // 
            // optionBasePageOperator
            // 
            optionBasePageOperator.Label = "Unspecified";
            optionBasePageOperator.Name = "optionBasePageOperator";
            optionBasePageOperator.OptionLabelType = Renvaren.UIElements.OptionLabelType.LeftTextAndRightLabel;
            optionBasePageOperator.Text = "Operator";
            // 
            // optionSectionInspectionProbeInfo
            // 
            optionSectionInspectionProbeInfo.Items.Add(optionLabelProbeInfo);
            optionSectionInspectionProbeInfo.Name = "optionSectionInspectionProbeInfo";
            optionSectionInspectionProbeInfo.Text = "Inspection Probe Info";
            // 
            // optionLabelProbeInfo
            // 
            optionLabelProbeInfo.Label = "1.1.0.544";
            optionLabelProbeInfo.Name = "optionLabelProbeInfo";
            optionLabelProbeInfo.OptionLabelType = Renvaren.UIElements.OptionLabelType.LeftTextAndRightLabel;
            optionLabelProbeInfo.Text = "P5000i";
            // 
            // uiSwitchButtonAutoCenter
            // 
            uiSwitchButtonAutoCenter.IsFocusable = false;
            uiSwitchButtonAutoCenter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 183, 151, 0, 0, 75, 24);
            uiSwitchButtonAutoCenter.Name = "uiSwitchButtonAutoCenter";
            uiSwitchButtonAutoCenter.TabIndex = 1;
            // 
            // InspectionProbeTestSettings
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(uiElementPanelControl);
            Name = "InspectionProbeTestSettings";
            Size = new System.Drawing.Size(272, 450);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelNVP;
        private Renvaren.UIElements.UIOptionView uiOptionViewInspectionProbeSettings;
        private Renvaren.UIElements.OptionSection optionSectionInspectionProbeSettings;
        private Renvaren.UIElements.OptionBasePage optionBasePageProfile;
        private Renvaren.UIElements.OptionBasePage optionBasePageTip;
        private Renvaren.UIElements.OptionLabel optionLabelAutoCenter;
        private Renvaren.UIElements.OptionBasePage optionBasePageLabelSource;
        private Renvaren.UIElements.OptionBasePage optionBasePageSite;
        private Renvaren.UIElements.OptionBasePage optionBasePageOperator;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonAutoCenter;
        private Renvaren.UIElements.OptionBasePage optionBasePageTestFunction;
        private Renvaren.UIElements.OptionSection optionSectionInspectionProbeInfo;
        private Renvaren.UIElements.OptionLabel optionLabelProbeInfo;
    }
}

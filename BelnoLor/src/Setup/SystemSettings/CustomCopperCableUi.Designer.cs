namespace BelnoLor.Setup.SystemSettings
{
    partial class CustomCopperCableUi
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
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelCustomCable = new Renvaren.UIElements.UIPanel();
            this.uiLabelCustomCableTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelNameTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxName = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton1 = new Renvaren.UIElements.UITextBoxButton();
            this.uiLabelPairCountTitle = new Renvaren.UIElements.UILabel();
            this.uiGridPanel1 = new Renvaren.UIElements.UIGridPanel();
            this.uiCheckBoxPair45 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxPair78 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxPair12 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxPair36 = new Renvaren.UIElements.UICheckBox();
            this.uiLabelConstructionTypeTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelPerformanceGradeTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelNVPTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxNVP = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton2 = new Renvaren.UIElements.UITextBoxButton();
            this.uiLinkLabelLearnNVP = new Renvaren.UIElements.UILinkLabel();
            this.uiComboBoxPerformanceGrade = new Renvaren.UIElements.UIComboBox();
            this.uiComboBoxConstructionType = new Renvaren.UIElements.UIComboBox();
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
            this.uiGridPanel.Children.Add(this.uiPanelCustomCable, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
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
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelCustomCable
            // 
            this.uiPanelCustomCable.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelCustomCable.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelCustomCable.BorderThickness = 2;
            this.uiPanelCustomCable.Children.Add(this.uiLabelCustomCableTitle);
            this.uiPanelCustomCable.Children.Add(this.uiLabelNameTitle);
            this.uiPanelCustomCable.Children.Add(this.uiTextBoxName);
            this.uiPanelCustomCable.Children.Add(this.uiLabelPairCountTitle);
            this.uiPanelCustomCable.Children.Add(this.uiGridPanel1);
            this.uiPanelCustomCable.Children.Add(this.uiLabelConstructionTypeTitle);
            this.uiPanelCustomCable.Children.Add(this.uiLabelPerformanceGradeTitle);
            this.uiPanelCustomCable.Children.Add(this.uiLabelNVPTitle);
            this.uiPanelCustomCable.Children.Add(this.uiTextBoxNVP);
            this.uiPanelCustomCable.Children.Add(this.uiLinkLabelLearnNVP);
            this.uiPanelCustomCable.Children.Add(this.uiComboBoxPerformanceGrade);
            this.uiPanelCustomCable.Children.Add(this.uiComboBoxConstructionType);
            this.uiPanelCustomCable.EnableScroll = false;
            this.uiPanelCustomCable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelCustomCable.Name = "uiPanelCustomCable";
            this.uiPanelCustomCable.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelCustomCable.RoundedCornerRadius = 10;
            this.uiPanelCustomCable.TabIndex = 1;
            // 
            // uiLabelCustomCableTitle
            // 
            this.uiLabelCustomCableTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelCustomCableTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelCustomCableTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 160, 20);
            this.uiLabelCustomCableTitle.Name = "uiLabelCustomCableTitle";
            this.uiLabelCustomCableTitle.Text = "Customised Cable";
            // 
            // uiLabelNameTitle
            // 
            this.uiLabelNameTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 38, 0, 0, 31, 15);
            this.uiLabelNameTitle.Name = "uiLabelNameTitle";
            this.uiLabelNameTitle.TabIndex = 1;
            this.uiLabelNameTitle.Text = "Name";
            // 
            // uiTextBoxName
            // 
            this.uiTextBoxName.Buttons.Add(this.uiTextBoxButton1);
            this.uiTextBoxName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 53, 0, 0, 244, 40);
            this.uiTextBoxName.Name = "uiTextBoxName";
            this.uiTextBoxName.TabIndex = 2;
            this.uiTextBoxName.Text = "Custom";
            // 
            // uiTextBoxButton1
            // 
            this.uiTextBoxButton1.Action = Renvaren.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton1.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = Renvaren.UIElements.HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton1.StateIcon = Renvaren.UIElements.StateIcon.CheckBoxDisabled;
            this.uiTextBoxButton1.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiLabelPairCountTitle
            // 
            this.uiLabelPairCountTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 109, 0, 0, 55, 15);
            this.uiLabelPairCountTitle.Name = "uiLabelPairCountTitle";
            this.uiLabelPairCountTitle.TabIndex = 3;
            this.uiLabelPairCountTitle.Text = "Pair Count";
            // 
            // uiGridPanel1
            // 
            this.uiGridPanel1.Children.Add(this.uiCheckBoxPair45, 1, 0);
            this.uiGridPanel1.Children.Add(this.uiCheckBoxPair78, 1, 1);
            this.uiGridPanel1.Children.Add(this.uiCheckBoxPair12, 0, 0);
            this.uiGridPanel1.Children.Add(this.uiCheckBoxPair36, 0, 1);
            this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 124, 0, 0, 244, 63);
            this.uiGridPanel1.Name = "uiGridPanel1";
            this.uiGridPanel1.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel1.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel1.TabIndex = 4;
            // 
            // uiCheckBoxPair45
            // 
            this.uiCheckBoxPair45.AutoSize = false;
            this.uiCheckBoxPair45.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxPair45.ForeColor = System.Drawing.SystemColors.WindowText;
            this.uiCheckBoxPair45.IsFocusable = false;
            this.uiCheckBoxPair45.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 31);
            this.uiCheckBoxPair45.Name = "uiCheckBoxPair45";
            this.uiCheckBoxPair45.TabIndex = 4;
            this.uiCheckBoxPair45.Text = "Pair 45";
            // 
            // uiCheckBoxPair78
            // 
            this.uiCheckBoxPair78.AutoSize = false;
            this.uiCheckBoxPair78.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxPair78.IsFocusable = false;
            this.uiCheckBoxPair78.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 31);
            this.uiCheckBoxPair78.Name = "uiCheckBoxPair78";
            this.uiCheckBoxPair78.TabIndex = 1;
            this.uiCheckBoxPair78.Text = "Pair 78";
            // 
            // uiCheckBoxPair12
            // 
            this.uiCheckBoxPair12.AutoSize = false;
            this.uiCheckBoxPair12.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxPair12.IsFocusable = false;
            this.uiCheckBoxPair12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 31);
            this.uiCheckBoxPair12.Name = "uiCheckBoxPair12";
            this.uiCheckBoxPair12.TabIndex = 2;
            this.uiCheckBoxPair12.Text = "Pair 12";
            // 
            // uiCheckBoxPair36
            // 
            this.uiCheckBoxPair36.AutoSize = false;
            this.uiCheckBoxPair36.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxPair36.IsFocusable = false;
            this.uiCheckBoxPair36.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 31);
            this.uiCheckBoxPair36.Name = "uiCheckBoxPair36";
            this.uiCheckBoxPair36.TabIndex = 3;
            this.uiCheckBoxPair36.Text = "Pair 36";
            // 
            // uiLabelConstructionTypeTitle
            // 
            this.uiLabelConstructionTypeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 203, 0, 0, 96, 15);
            this.uiLabelConstructionTypeTitle.Name = "uiLabelConstructionTypeTitle";
            this.uiLabelConstructionTypeTitle.TabIndex = 5;
            this.uiLabelConstructionTypeTitle.Text = "Construction Type";
            // 
            // uiLabelPerformanceGradeTitle
            // 
            this.uiLabelPerformanceGradeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 273, 0, 0, 103, 15);
            this.uiLabelPerformanceGradeTitle.Name = "uiLabelPerformanceGradeTitle";
            this.uiLabelPerformanceGradeTitle.TabIndex = 7;
            this.uiLabelPerformanceGradeTitle.Text = "Performance Grade";
            // 
            // uiLabelNVPTitle
            // 
            this.uiLabelNVPTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 349, 0, 0, 30, 15);
            this.uiLabelNVPTitle.Name = "uiLabelNVPTitle";
            this.uiLabelNVPTitle.TabIndex = 9;
            this.uiLabelNVPTitle.Text = "NVP: ";
            // 
            // uiTextBoxNVP
            // 
            this.uiTextBoxNVP.Buttons.Add(this.uiTextBoxButton2);
            this.uiTextBoxNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 40, 336, 0, 0, 72, 40);
            this.uiTextBoxNVP.Name = "uiTextBoxNVP";
            this.uiTextBoxNVP.TabIndex = 10;
            this.uiTextBoxNVP.Text = "59";
            // 
            // uiTextBoxButton2
            // 
            this.uiTextBoxButton2.Action = Renvaren.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton2.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton2.BorderThickness = 0;
            this.uiTextBoxButton2.HorizontalAlignment = Renvaren.UIElements.HAlignment.Right;
            this.uiTextBoxButton2.Name = "uiTextBoxButton2";
            this.uiTextBoxButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton2.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton2.StateIcon = Renvaren.UIElements.StateIcon.CheckBoxDisabled;
            this.uiTextBoxButton2.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiLinkLabelLearnNVP
            // 
            this.uiLinkLabelLearnNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 148, 349, 0, 0, 74, 15);
            this.uiLinkLabelLearnNVP.Name = "uiLinkLabelLearnNVP";
            this.uiLinkLabelLearnNVP.TabIndex = 11;
            this.uiLinkLabelLearnNVP.Text = "Go Learn NVP";
            // 
            // uiComboBoxPerformanceGrade
            // 
            this.uiComboBoxPerformanceGrade.DropDownHeight = 300;
            this.uiComboBoxPerformanceGrade.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.uiComboBoxPerformanceGrade.IsFocusable = false;
            this.uiComboBoxPerformanceGrade.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 289, 0, 0, 244, 40);
            this.uiComboBoxPerformanceGrade.Name = "uiComboBoxPerformanceGrade";
            this.uiComboBoxPerformanceGrade.TabIndex = 12;
            // 
            // uiComboBoxConstructionType
            // 
            this.uiComboBoxConstructionType.DropDownHeight = 100;
            this.uiComboBoxConstructionType.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.uiComboBoxConstructionType.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 218, 0, 0, 244, 40);
            this.uiComboBoxConstructionType.Name = "uiComboBoxConstructionType";
            this.uiComboBoxConstructionType.StringData = new string[] {
        "aa",
        "bb"};
            this.uiComboBoxConstructionType.TabIndex = 13;
            this.uiComboBoxConstructionType.Text = "aa";
            // 
            // CustomCopperCableUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "CustomCopperCableUi";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelCustomCable;
        private Renvaren.UIElements.UILabel uiLabelCustomCableTitle;
        private Renvaren.UIElements.UILabel uiLabelNameTitle;
        private Renvaren.UIElements.UITextBox uiTextBoxName;
        private Renvaren.UIElements.UITextBoxButton uiTextBoxButton1;
        private Renvaren.UIElements.UILabel uiLabelPairCountTitle;
        private Renvaren.UIElements.UIGridPanel uiGridPanel1;
        private Renvaren.UIElements.UICheckBox uiCheckBoxPair45;
        private Renvaren.UIElements.UICheckBox uiCheckBoxPair78;
        private Renvaren.UIElements.UICheckBox uiCheckBoxPair12;
        private Renvaren.UIElements.UICheckBox uiCheckBoxPair36;
        private Renvaren.UIElements.UILabel uiLabelConstructionTypeTitle;
        private Renvaren.UIElements.UILabel uiLabelPerformanceGradeTitle;
        private Renvaren.UIElements.UILabel uiLabelNVPTitle;
        private Renvaren.UIElements.UITextBox uiTextBoxNVP;
        private Renvaren.UIElements.UITextBoxButton uiTextBoxButton2;
        private Renvaren.UIElements.UILinkLabel uiLinkLabelLearnNVP;
        private Renvaren.UIElements.UIComboBox uiComboBoxPerformanceGrade;
        private Renvaren.UIElements.UIComboBox uiComboBoxConstructionType;
    }
}

namespace BelnoLor.Setup.SystemSettings
{
    partial class CustomFiberCableUi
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
            this.uiLabelCableTypeTitle = new Renvaren.UIElements.UILabel();
            this.uiGridPanel1 = new Renvaren.UIElements.UIGridPanel();
            this.uiRadioButtonMultiMode = new Renvaren.UIElements.UIRadioButton();
            this.uiRadioButtonSingleMode = new Renvaren.UIElements.UIRadioButton();
            this.uiLabelModalBandwidthTitle = new Renvaren.UIElements.UILabel();
            this.uiRollerPickerModalBandwidth = new Renvaren.UIElements.UIRollerPicker();
            this.uiLabelPerformanceGradeTitle = new Renvaren.UIElements.UILabel();
            this.uiRollerPickerPerformanceGrade = new Renvaren.UIElements.UIRollerPicker();
            this.uiLabelRefractiveIndexTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxRefractiveIndex = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton2 = new Renvaren.UIElements.UITextBoxButton();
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
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            this.uiPanelCustomCable.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiPanelCustomCable.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelCustomCable.BorderThickness = 2;
            this.uiPanelCustomCable.Children.Add(this.uiLabelCustomCableTitle);
            this.uiPanelCustomCable.Children.Add(this.uiLabelNameTitle);
            this.uiPanelCustomCable.Children.Add(this.uiTextBoxName);
            this.uiPanelCustomCable.Children.Add(this.uiLabelCableTypeTitle);
            this.uiPanelCustomCable.Children.Add(this.uiGridPanel1);
            this.uiPanelCustomCable.Children.Add(this.uiLabelModalBandwidthTitle);
            this.uiPanelCustomCable.Children.Add(this.uiRollerPickerModalBandwidth);
            this.uiPanelCustomCable.Children.Add(this.uiLabelPerformanceGradeTitle);
            this.uiPanelCustomCable.Children.Add(this.uiRollerPickerPerformanceGrade);
            this.uiPanelCustomCable.Children.Add(this.uiLabelRefractiveIndexTitle);
            this.uiPanelCustomCable.Children.Add(this.uiTextBoxRefractiveIndex);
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
            this.uiTextBoxButton1.StateIcon = Renvaren.UIElements.StateIcon.Delete;
            this.uiTextBoxButton1.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiLabelCableTypeTitle
            // 
            this.uiLabelCableTypeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 109, 0, 0, 59, 15);
            this.uiLabelCableTypeTitle.Name = "uiLabelCableTypeTitle";
            this.uiLabelCableTypeTitle.TabIndex = 3;
            this.uiLabelCableTypeTitle.Text = "Cable Type";
            // 
            // uiGridPanel1
            // 
            this.uiGridPanel1.Children.Add(this.uiRadioButtonMultiMode, 1, 0);
            this.uiGridPanel1.Children.Add(this.uiRadioButtonSingleMode, 0, 0);
            this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 124, 0, 0, 244, 36);
            this.uiGridPanel1.Name = "uiGridPanel1";
            this.uiGridPanel1.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel1.TabIndex = 4;
            // 
            // uiRadioButtonMultiMode
            // 
            this.uiRadioButtonMultiMode.AutoSize = false;
            this.uiRadioButtonMultiMode.IsFocusable = false;
            this.uiRadioButtonMultiMode.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 36);
            this.uiRadioButtonMultiMode.Name = "uiRadioButtonMultiMode";
            this.uiRadioButtonMultiMode.Text = "Multi Mode";
            // 
            // uiRadioButtonSingleMode
            // 
            this.uiRadioButtonSingleMode.AutoSize = false;
            this.uiRadioButtonSingleMode.Checked = true;
            this.uiRadioButtonSingleMode.IsFocusable = false;
            this.uiRadioButtonSingleMode.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 36);
            this.uiRadioButtonSingleMode.Name = "uiRadioButtonSingleMode";
            this.uiRadioButtonSingleMode.TabIndex = 1;
            this.uiRadioButtonSingleMode.Text = "Single Mode";
            // 
            // uiLabelModalBandwidthTitle
            // 
            this.uiLabelModalBandwidthTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 177, 0, 0, 157, 15);
            this.uiLabelModalBandwidthTitle.Name = "uiLabelModalBandwidthTitle";
            this.uiLabelModalBandwidthTitle.TabIndex = 5;
            this.uiLabelModalBandwidthTitle.Text = "Modal Bandwidth (Only MMF)";
            // 
            // uiRollerPickerModalBandwidth
            // 
            this.uiRollerPickerModalBandwidth.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 192, 0, 0, 244, 40);
            this.uiRollerPickerModalBandwidth.Name = "uiRollerPickerModalBandwidth";
            this.uiRollerPickerModalBandwidth.StringData = new string[] {
        "400MHz*km",
        "500MHz*km",
        "2000MHz*km",
        "4700MHz*km"};
            this.uiRollerPickerModalBandwidth.TabIndex = 6;
            this.uiRollerPickerModalBandwidth.Text = "400MHz*km";
            // 
            // uiLabelPerformanceGradeTitle
            // 
            this.uiLabelPerformanceGradeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 251, 0, 0, 103, 15);
            this.uiLabelPerformanceGradeTitle.Name = "uiLabelPerformanceGradeTitle";
            this.uiLabelPerformanceGradeTitle.TabIndex = 7;
            this.uiLabelPerformanceGradeTitle.Text = "Performance Grade";
            // 
            // uiRollerPickerPerformanceGrade
            // 
            this.uiRollerPickerPerformanceGrade.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 266, 0, 0, 244, 40);
            this.uiRollerPickerPerformanceGrade.Name = "uiRollerPickerPerformanceGrade";
            this.uiRollerPickerPerformanceGrade.StringData = new string[] {
        "OM1",
        "OM2",
        "OM3",
        "OM4",
        "OM5",
        "OS1",
        "OS2"};
            this.uiRollerPickerPerformanceGrade.TabIndex = 8;
            this.uiRollerPickerPerformanceGrade.Text = "OM1";
            // 
            // uiLabelRefractiveIndexTitle
            // 
            this.uiLabelRefractiveIndexTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 349, 0, 0, 91, 15);
            this.uiLabelRefractiveIndexTitle.Name = "uiLabelRefractiveIndexTitle";
            this.uiLabelRefractiveIndexTitle.TabIndex = 9;
            this.uiLabelRefractiveIndexTitle.Text = "Refractive Index:";
            // 
            // uiTextBoxRefractiveIndex
            // 
            this.uiTextBoxRefractiveIndex.Buttons.Add(this.uiTextBoxButton2);
            this.uiTextBoxRefractiveIndex.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 131, 336, 0, 0, 122, 40);
            this.uiTextBoxRefractiveIndex.Name = "uiTextBoxRefractiveIndex";
            this.uiTextBoxRefractiveIndex.TabIndex = 10;
            this.uiTextBoxRefractiveIndex.Text = "1.493";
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
            this.uiTextBoxButton2.StateIcon = Renvaren.UIElements.StateIcon.Delete;
            this.uiTextBoxButton2.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // CustomFiberCableUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "CustomFiberCableUi";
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
        private Renvaren.UIElements.UILabel uiLabelCableTypeTitle;
        private Renvaren.UIElements.UIGridPanel uiGridPanel1;
        private Renvaren.UIElements.UILabel uiLabelModalBandwidthTitle;
        private Renvaren.UIElements.UIRollerPicker uiRollerPickerModalBandwidth;
        private Renvaren.UIElements.UILabel uiLabelPerformanceGradeTitle;
        private Renvaren.UIElements.UIRollerPicker uiRollerPickerPerformanceGrade;
        private Renvaren.UIElements.UILabel uiLabelRefractiveIndexTitle;
        private Renvaren.UIElements.UITextBox uiTextBoxRefractiveIndex;
        private Renvaren.UIElements.UITextBoxButton uiTextBoxButton2;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonMultiMode;
        private Renvaren.UIElements.UIRadioButton uiRadioButtonSingleMode;
    }
}

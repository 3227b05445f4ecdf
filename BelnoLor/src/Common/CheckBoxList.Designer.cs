namespace BelnoLor.Common {
    partial class CheckBoxList {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
	
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uibtnMiddle = new Renvaren.UIElements.UIButton();
            this.uiButtonRight = new Renvaren.UIElements.UIButton();
            this.uiPanelParent = new Renvaren.UIElements.UIPanel();
            this.uiLabelTop = new Renvaren.UIElements.UILabel();
            this.uiOptionViewLbtFiles = new Renvaren.UIElements.UIOptionView();
            this.optionSectionLbtFiles = new Renvaren.UIElements.OptionSection();
            this.optionLabel1 = new Renvaren.UIElements.OptionLabel();
            this.optionCheckBox1 = new Renvaren.UIElements.OptionCheckBox();
            this.optionSwitchButton1 = new Renvaren.UIElements.OptionSwitchButton();
            this.uiScrollIndicator = new Renvaren.UIElements.UIScrollIndicator();
            this.uiBtnCopyItemsToDevice = new Renvaren.UIElements.UIButton();
            this.uiBtnSelectUnselectItems = new Renvaren.UIElements.UIButton();
            this.uiProgressBar = new Renvaren.UIElements.UIProgressBar();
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
            this.uiGridPanel.Children.Add(this.uiPanelParent, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uibtnMiddle, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonRight, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            // uiButtonRight
            // 
            this.uiButtonRight.BackColor = System.Drawing.Color.DimGray;
            this.uiButtonRight.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonRight.ForeColor = System.Drawing.Color.White;
            this.uiButtonRight.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonRight.IsFocusable = false;
            this.uiButtonRight.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonRight.Name = "uiButtonRight";
            this.uiButtonRight.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonRight.TabIndex = 2;
            // 
            // uiPanelParent
            // 
            this.uiPanelParent.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelParent.BorderThickness = 2;
            this.uiPanelParent.Children.Add(this.uiLabelTop);
            this.uiPanelParent.Children.Add(this.uiOptionViewLbtFiles);
            this.uiPanelParent.Children.Add(this.uiBtnCopyItemsToDevice);
            this.uiPanelParent.Children.Add(this.uiBtnSelectUnselectItems);
            this.uiPanelParent.Children.Add(this.uiProgressBar);
            this.uiPanelParent.EnableScroll = false;
            this.uiPanelParent.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelParent.Name = "uiPanelParent";
            this.uiPanelParent.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelParent.RoundedCornerRadius = 10;
            this.uiPanelParent.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
            this.uiPanelParent.TabIndex = 1;
            // 
            // uiLabelTop
            // 
            this.uiLabelTop.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 10, 0, 0, 85, 15);
            this.uiLabelTop.Name = "uiLabelTop";
            this.uiLabelTop.TabIndex = 1;
            this.uiLabelTop.Text = "Choose LBT File";
            // 
            // uiOptionViewLbtFiles
            // 
            this.uiOptionViewLbtFiles.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiOptionViewLbtFiles.BorderThickness = 1;
            this.uiOptionViewLbtFiles.ForeColor = System.Drawing.Color.White;
            this.uiOptionViewLbtFiles.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 7, 31, 0, 0, 251, 222);
            this.uiOptionViewLbtFiles.Name = "uiOptionViewLbtFiles";
            this.uiOptionViewLbtFiles.PageAnimationDelay = 0;
            this.uiOptionViewLbtFiles.RowColor = System.Drawing.Color.Transparent;
            this.uiOptionViewLbtFiles.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.Permanent;
            this.uiOptionViewLbtFiles.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiOptionViewLbtFiles.Sections.Add(this.optionSectionLbtFiles);
            this.uiOptionViewLbtFiles.TabIndex = 2;
            this.uiOptionViewLbtFiles.VerticalScroller = this.uiScrollIndicator;
            // 
            // optionSectionLbtFiles
            // 
            this.optionSectionLbtFiles.Items.Add(this.optionLabel1);
            this.optionSectionLbtFiles.Items.Add(this.optionCheckBox1);
            this.optionSectionLbtFiles.Items.Add(this.optionSwitchButton1);
            this.optionSectionLbtFiles.Name = "optionSectionLbtFiles";
            // 
            // optionLabel1
            // 
            this.optionLabel1.Name = "optionLabel1";
            this.optionLabel1.Text = "optionLabel1";
            // 
            // optionCheckBox1
            // 
            this.optionCheckBox1.Name = "optionCheckBox1";
            this.optionCheckBox1.Text = "optionCheckBox1";
            // 
            // optionSwitchButton1
            // 
            this.optionSwitchButton1.Name = "optionSwitchButton1";
            this.optionSwitchButton1.Text = "optionSwitchButton1";
            // 
            // uiScrollIndicator
            // 
            this.uiScrollIndicator.Name = "uiScrollIndicator";
            this.uiScrollIndicator.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // uiBtnCopyItemsToDevice
            // 
            this.uiBtnCopyItemsToDevice.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 288, 0, 0, 245, 38);
            this.uiBtnCopyItemsToDevice.Name = "uiBtnCopyItemsToDevice";
            this.uiBtnCopyItemsToDevice.RoundedCornerRadius = 10;
            this.uiBtnCopyItemsToDevice.TabIndex = 2;
            this.uiBtnCopyItemsToDevice.Text = "Copy LBT Files";
            // 
            // uiBtnSelectUnselectItems
            // 
            this.uiBtnSelectUnselectItems.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 333, 0, 0, 245, 38);
            this.uiBtnSelectUnselectItems.Name = "uiBtnSelectUnselectItems";
            this.uiBtnSelectUnselectItems.RoundedCornerRadius = 10;
            this.uiBtnSelectUnselectItems.TabIndex = 2;
            this.uiBtnSelectUnselectItems.Text = "Select/Unselect All LBT Files";
            // 
            // uiProgressBar
            // 
            this.uiProgressBar.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 260, 0, 0, 245, 20);
            this.uiProgressBar.Name = "uiProgressBar";
            // 
            // CheckBoxList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "CheckBoxList";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uibtnMiddle;
        private Renvaren.UIElements.UIButton uiButtonRight;
        private Renvaren.UIElements.UIPanel uiPanelParent;
        private Renvaren.UIElements.UILabel uiLabelTop;
        private Renvaren.UIElements.UIOptionView uiOptionViewLbtFiles;
        private Renvaren.UIElements.OptionSection optionSectionLbtFiles;
        private Renvaren.UIElements.OptionLabel optionLabel1;
        private Renvaren.UIElements.OptionCheckBox optionCheckBox1;
        private Renvaren.UIElements.OptionSwitchButton optionSwitchButton1;
        private Renvaren.UIElements.UIButton uiBtnCopyItemsToDevice;
        private Renvaren.UIElements.UIButton uiBtnSelectUnselectItems;
        private Renvaren.UIElements.UIScrollIndicator uiScrollIndicator;
        private Renvaren.UIElements.UIProgressBar uiProgressBar;
	}
}

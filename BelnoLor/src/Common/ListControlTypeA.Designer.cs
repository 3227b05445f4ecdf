namespace BelnoLor.Common
{
    partial class ListControlTypeA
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
            this.uibtnMiddle = new Renvaren.UIElements.UIButton();
            this.uiButtonRight = new Renvaren.UIElements.UIButton();
            this.uiPanelNVP = new Renvaren.UIElements.UIPanel();
            this.uilblTitle = new Renvaren.UIElements.UILabel();
            this.muiOptionView = new Renvaren.UIElements.UIOptionView();
            this.optionSection1 = new Renvaren.UIElements.OptionSection();
            this.optionLabel1 = new Renvaren.UIElements.OptionLabel();
            this.optionCheckBox1 = new Renvaren.UIElements.OptionCheckBox();
            this.optionSwitchButton1 = new Renvaren.UIElements.OptionSwitchButton();
            this.uiScrollIndicator = new Renvaren.UIElements.UIScrollIndicator();
            this.uiLabelSite = new Renvaren.UIElements.UILabel();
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
            this.uiGridPanel.Children.Add(this.uiPanelNVP, 0, 0);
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
            // uiPanelNVP
            // 
            this.uiPanelNVP.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelNVP.BorderThickness = 2;
            this.uiPanelNVP.Children.Add(this.uilblTitle);
            this.uiPanelNVP.Children.Add(this.muiOptionView);
            this.uiPanelNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelNVP.Name = "uiPanelNVP";
            this.uiPanelNVP.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelNVP.RoundedCornerRadius = 10;
            this.uiPanelNVP.TabIndex = 1;
            // 
            // uilblTitle
            // 
            this.uilblTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uilblTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uilblTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 189, 25);
            this.uilblTitle.Name = "uilblTitle";
            this.uilblTitle.Text = "Sites - Title Here";
            // 
            // muiOptionView
            // 
            this.muiOptionView.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.muiOptionView.BorderColor = System.Drawing.Color.Silver;
            this.muiOptionView.BorderThickness = 1;
            this.muiOptionView.BounceMode = Renvaren.UIElements.BounceMode.None;
            this.muiOptionView.ForeColor = System.Drawing.Color.White;
            this.muiOptionView.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 40, 0, 0, 245, 327);
            this.muiOptionView.Name = "muiOptionView";
            this.muiOptionView.Padding = new Renvaren.UIElements.Thickness(1);
            this.muiOptionView.PageAnimationDelay = 0;
            this.muiOptionView.RoundedCornerRadius = 5;
            this.muiOptionView.RowColor = System.Drawing.Color.Transparent;
            this.muiOptionView.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.Autohide;
            this.muiOptionView.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.muiOptionView.Sections.Add(this.optionSection1);
            this.muiOptionView.TabIndex = 4;
            this.muiOptionView.VerticalScrollBarSize = 11;
            this.muiOptionView.VerticalScroller = this.uiScrollIndicator;
            // 
            // optionSection1
            // 
            this.optionSection1.Items.Add(this.optionLabel1);
            this.optionSection1.Items.Add(this.optionCheckBox1);
            this.optionSection1.Items.Add(this.optionSwitchButton1);
            this.optionSection1.Name = "optionSection1";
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
            this.uiScrollIndicator.Padding = new Renvaren.UIElements.Thickness(-1, 0, 0, 0);
            // 
            // uiLabelSite
            // 
            this.uiLabelSite.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelSite.BorderThickness = 1;
            this.uiLabelSite.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.uiLabelSite.ForeColor = System.Drawing.Color.White;
            this.uiLabelSite.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 100, 20);
            this.uiLabelSite.Name = "uiLabelSite";
            // 
            // ListControlTypeA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ListControlTypeA";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uibtnMiddle;
        private Renvaren.UIElements.UIButton uiButtonRight;
        private Renvaren.UIElements.UIPanel uiPanelNVP;
        private Renvaren.UIElements.UILabel uilblTitle;
        private Renvaren.UIElements.UILabel uiLabelSite;
        private Renvaren.UIElements.UIOptionView muiOptionView;
        private Renvaren.UIElements.OptionSection optionSection1;
        private Renvaren.UIElements.OptionLabel optionLabel1;
        private Renvaren.UIElements.OptionCheckBox optionCheckBox1;
        private Renvaren.UIElements.OptionSwitchButton optionSwitchButton1;
        private Renvaren.UIElements.UIScrollIndicator uiScrollIndicator;
    }
}

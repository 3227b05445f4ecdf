using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;


namespace BelnoLor.Autotest
{
    public partial class AutotestWiremap
    {
        private System.ComponentModel.IContainer components;
        private UIGridPanel uiGridPanel;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonSave;
        private UIButton uiButton2;
        private UIButton uiButtonBack;
        private UIGridPanel uiGridPanelBody;
        private UIOptionView uiOptionViewDetailWiremap;
        private OptionSection optionSectionDetail;
        private UIImage uiImageWiremap;
        private OptionLabel optionLabelP12;
        private OptionLabel optionLabelP36;
        private OptionLabel optionLabelP45;
        private OptionLabel optionLabelP78;
        private OptionLabel optionLabelShield;
        private UIPanel uiPanelWireMap;
        private AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;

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
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonSave = new UIButton();
            this.uiButton2 = new UIButton();
            this.uiButtonBack = new UIButton();
            this.uiGridPanelBody = new UIGridPanel();
            this.uiOptionViewDetailWiremap = new UIOptionView();
            this.optionSectionDetail = new OptionSection();
            this.optionLabelP12 = new OptionLabel();
            this.optionLabelP36 = new OptionLabel();
            this.optionLabelP45 = new OptionLabel();
            this.optionLabelP78 = new OptionLabel();
            this.optionLabelShield = new OptionLabel();
            this.uiPanelWireMap = new UIPanel();
            this.uiImageWiremap = new UIImage();
            this.autoTestHeaderPanelCommon = new AutoTestHeaderPanelCommon();
            this.uiElementPanelControl = new UIElementPanelControl();
            this.autoTestHeaderPanelCommon.SuspendLayout();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60d, GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = Color.DarkSlateGray;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = Color.Transparent;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiOptionViewDetailWiremap, 0, 2);
            this.uiGridPanelBody.Children.Add(this.uiPanelWireMap, 0, 1);
            this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelBody.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new GridLinePosition(90d, GridLineValueType.Absolute, true));
            this.uiGridPanelBody.Rows.Add(new GridLinePosition(40d, GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new GridLinePosition(60d, GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiOptionViewDetailWiremap
            // 
            this.uiOptionViewDetailWiremap.Font = new Font("Arial", 11f, FontStyle.Regular);
            this.uiOptionViewDetailWiremap.ImageTransparentColor = Color.Black;
            this.uiOptionViewDetailWiremap.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 180);
            this.uiOptionViewDetailWiremap.Name = "uiOptionViewDetailWiremap";
            this.uiOptionViewDetailWiremap.PageAnimationDelay = 0;
            this.uiOptionViewDetailWiremap.RowColor = Color.Transparent;
            this.uiOptionViewDetailWiremap.RowHeight = 36;
            this.uiOptionViewDetailWiremap.Sections.Add(this.optionSectionDetail);
            this.uiOptionViewDetailWiremap.TabIndex = 5;
            this.uiOptionViewDetailWiremap.VerticalScrollBarSize = 11;
            // 
            // optionSectionDetail
            // 
            this.optionSectionDetail.Items.Add(this.optionLabelP12);
            this.optionSectionDetail.Items.Add(this.optionLabelP36);
            this.optionSectionDetail.Items.Add(this.optionLabelP45);
            this.optionSectionDetail.Items.Add(this.optionLabelP78);
            this.optionSectionDetail.Items.Add(this.optionLabelShield);
            this.optionSectionDetail.Name = "optionSectionDetail";
            // 
            // optionLabelP12
            // 
            this.optionLabelP12.Label = "Good";
            this.optionLabelP12.Name = "optionLabelP12";
            this.optionLabelP12.OptionLabelType = OptionLabelType.Default;
            this.optionLabelP12.Text = "Pair 12";
            // 
            // optionLabelP36
            // 
            this.optionLabelP36.Label = "Good";
            this.optionLabelP36.Name = "optionLabelP36";
            this.optionLabelP36.OptionLabelType = OptionLabelType.Default;
            this.optionLabelP36.Text = "Pair 36";
            // 
            // optionLabelP45
            // 
            this.optionLabelP45.Label = "Good";
            this.optionLabelP45.Name = "optionLabelP45";
            this.optionLabelP45.OptionLabelType = OptionLabelType.Default;
            this.optionLabelP45.Text = "Pair 45";
            // 
            // optionLabelP78
            // 
            this.optionLabelP78.Label = "Good";
            this.optionLabelP78.Name = "optionLabelP78";
            this.optionLabelP78.OptionLabelType = OptionLabelType.Default;
            this.optionLabelP78.Text = "Pair 78";
            // 
            // optionLabelShield
            // 
            this.optionLabelShield.Label = "Good";
            this.optionLabelShield.Name = "optionLabelShield";
            this.optionLabelShield.OptionLabelType = OptionLabelType.Default;
            this.optionLabelShield.Text = "Shield";
            // 
            // uiPanelWireMap
            // 
            this.uiPanelWireMap.AllowedScrollDirection = ScrollDirection.None;
            this.uiPanelWireMap.BackColor = Color.White;
            this.uiPanelWireMap.Children.Add(this.uiImageWiremap);
            this.uiPanelWireMap.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 37, 19, 39, 12, 196, 89);
            this.uiPanelWireMap.Name = "uiPanelWireMap";
            this.uiPanelWireMap.Padding = new Thickness(3);
            this.uiPanelWireMap.RoundedCornerRadius = 10;
            this.uiPanelWireMap.ScrollBarsVisibility = ScrollBars.None;
            this.uiPanelWireMap.TabIndex = 6;
            // 
            // uiImageWiremap
            // 
            this.uiImageWiremap.BorderColor = Color.FromArgb(128, 128, 255);
            this.uiImageWiremap.BorderThickness = 1;
            this.uiImageWiremap.ImageSizeMode = ImageSizeMode.Zoom;
            this.uiImageWiremap.Layout = new ElementLayout(HAlignment.Center, VAlignment.Center, 0, 0, 0, 0, 170, 80);
            this.uiImageWiremap.Name = "uiImageWiremap";
            this.uiImageWiremap.TabIndex = 6;
            // 
            // autoTestHeaderPanelCommon
            // 
            this.autoTestHeaderPanelCommon.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            this.autoTestHeaderPanelCommon.TabIndex = 7;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            // 
            // AutotestWiremap
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestWiremap";
            this.Size = new Size(272, 450);
            this.autoTestHeaderPanelCommon.ResumeLayout();
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
    }
}

namespace BelnoLor.Autotest
{
    partial class AutotestDetail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutotestDetail));
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiOptionViewDetail = new Renvaren.UIElements.UIOptionView();
            this.imageListExPassFail = new Renvaren.Controls.ImageListEx();
            this.optionSectionDetail = new Renvaren.UIElements.OptionSection();
            this.optionBasePageWiremap = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageInsertionLoss = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageReturnLoss = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageNEXT = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePagePSNEXT = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageACRF = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePagePSACRF = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageACRN = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePagePSACRN = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageLengthDelay = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageResistance = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageDCRUP2P = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageDCRUInPair = new Renvaren.UIElements.OptionBasePage();
            this.optionBasePageLocaltor = new Renvaren.UIElements.OptionBasePage();
            this.uiScrollBarDetailOptionView = new Renvaren.UIElements.UIScrollBar();
            this.autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.autoTestHeaderPanelCommon.SuspendLayout();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));

            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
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
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;

            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiOptionViewDetail, 0, 1);
            this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(90D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiOptionViewDetail
            // 
            this.uiOptionViewDetail.BounceMode = Renvaren.UIElements.BounceMode.None;
            this.uiOptionViewDetail.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewDetail.ImageList = this.imageListExPassFail;
            this.uiOptionViewDetail.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiOptionViewDetail.LabelFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.uiOptionViewDetail.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 300);
            this.uiOptionViewDetail.Name = "uiOptionViewDetail";
            this.uiOptionViewDetail.Padding = new Renvaren.UIElements.Thickness(0, 0, 30, 0);
            this.uiOptionViewDetail.PageAnimationDelay = 0;
            this.uiOptionViewDetail.RowColor = System.Drawing.Color.Transparent;
            this.uiOptionViewDetail.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OutOfContent;
            this.uiOptionViewDetail.Sections.Add(this.optionSectionDetail);
            this.uiOptionViewDetail.TabIndex = 5;
            this.uiOptionViewDetail.VerticalScrollBarSize = 30;
            this.uiOptionViewDetail.VerticalScroller = this.uiScrollBarDetailOptionView;
            // 
            // imageListExPassFail
            // 
            this.imageListExPassFail.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            // 
            // optionSectionDetail
            // 
            this.optionSectionDetail.Items.Add(this.optionBasePageWiremap);
            this.optionSectionDetail.Items.Add(this.optionBasePageInsertionLoss);
            this.optionSectionDetail.Items.Add(this.optionBasePageReturnLoss);
            this.optionSectionDetail.Items.Add(this.optionBasePageNEXT);
            this.optionSectionDetail.Items.Add(this.optionBasePagePSNEXT);
            this.optionSectionDetail.Items.Add(this.optionBasePageACRF);
            this.optionSectionDetail.Items.Add(this.optionBasePagePSACRF);
            this.optionSectionDetail.Items.Add(this.optionBasePageACRN);
            this.optionSectionDetail.Items.Add(this.optionBasePagePSACRN);
            this.optionSectionDetail.Items.Add(this.optionBasePageLengthDelay);
            this.optionSectionDetail.Items.Add(this.optionBasePageResistance);
            this.optionSectionDetail.Items.Add(this.optionBasePageDCRUP2P);
            this.optionSectionDetail.Items.Add(this.optionBasePageDCRUInPair);
            this.optionSectionDetail.Items.Add(this.optionBasePageLocaltor);
            this.optionSectionDetail.Name = "optionSectionDetail";
            // 
            // optionBasePageWiremap
            // 
            this.optionBasePageWiremap.ImageIndex = 0;
            this.optionBasePageWiremap.Name = "optionBasePageWiremap";
            this.optionBasePageWiremap.Text = "Wiremap";
            // 
            // optionBasePageInsertionLoss
            // 
            this.optionBasePageInsertionLoss.ImageIndex = 0;
            this.optionBasePageInsertionLoss.Label = "4.0 dB";
            this.optionBasePageInsertionLoss.Name = "optionBasePageInsertionLoss";
            this.optionBasePageInsertionLoss.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageInsertionLoss.Text = "Insertion Loss";
            // 
            // optionBasePageReturnLoss
            // 
            this.optionBasePageReturnLoss.ImageIndex = 0;
            this.optionBasePageReturnLoss.Label = "4.0 dB";
            this.optionBasePageReturnLoss.Name = "optionBasePageReturnLoss";
            this.optionBasePageReturnLoss.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageReturnLoss.Text = "Return Loss";
            // 
            // optionBasePageNEXT
            // 
            this.optionBasePageNEXT.ImageIndex = 0;
            this.optionBasePageNEXT.Label = "4.0 dB";
            this.optionBasePageNEXT.Name = "optionBasePageNEXT";
            this.optionBasePageNEXT.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageNEXT.Text = "NEXT";
            // 
            // optionBasePagePSNEXT
            // 
            this.optionBasePagePSNEXT.ImageIndex = 0;
            this.optionBasePagePSNEXT.Label = "4.0 dB";
            this.optionBasePagePSNEXT.Name = "optionBasePagePSNEXT";
            this.optionBasePagePSNEXT.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePagePSNEXT.Text = "PSNEXT";
            // 
            // optionBasePageACRF
            // 
            this.optionBasePageACRF.ImageIndex = 0;
            this.optionBasePageACRF.Label = "4.0 dB";
            this.optionBasePageACRF.Name = "optionBasePageACRF";
            this.optionBasePageACRF.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageACRF.Text = "ACRF";
            // 
            // optionBasePagePSACRF
            // 
            this.optionBasePagePSACRF.ImageIndex = 0;
            this.optionBasePagePSACRF.Label = "4.0 dB";
            this.optionBasePagePSACRF.Name = "optionBasePagePSACRF";
            this.optionBasePagePSACRF.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePagePSACRF.Text = "PSACRF";
            // 
            // optionBasePageACRN
            // 
            this.optionBasePageACRN.ImageIndex = 0;
            this.optionBasePageACRN.Label = "4.0 dB";
            this.optionBasePageACRN.Name = "optionBasePageACRN";
            this.optionBasePageACRN.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageACRN.Text = "ACRN";
            // 
            // optionBasePagePSACRN
            // 
            this.optionBasePagePSACRN.ImageIndex = 0;
            this.optionBasePagePSACRN.Label = "4.0 dB";
            this.optionBasePagePSACRN.Name = "optionBasePagePSACRN";
            this.optionBasePagePSACRN.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePagePSACRN.Text = "PSACRN";
            // 
            // optionBasePageLengthDelay
            // 
            this.optionBasePageLengthDelay.ImageIndex = 0;
            this.optionBasePageLengthDelay.Label = "4.0 m";
            this.optionBasePageLengthDelay.Name = "optionBasePageLengthDelay";
            this.optionBasePageLengthDelay.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageLengthDelay.Text = "Length & Delay";
            // 
            // optionBasePageResistance
            // 
            this.optionBasePageResistance.ImageIndex = 0;
            this.optionBasePageResistance.Label = "20.1 Ohms";
            this.optionBasePageResistance.Name = "optionBasePageResistance";
            this.optionBasePageResistance.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageResistance.Text = "Resistance";
            // 
            // optionBasePageDCRUP2P
            // 
            this.optionBasePageDCRUP2P.ImageIndex = 0;
            this.optionBasePageDCRUP2P.Label = "20.1";
            this.optionBasePageDCRUP2P.Name = "optionBasePageDCRUP2P";
            this.optionBasePageDCRUP2P.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageDCRUP2P.Text = "DCRU P2P";
            // 
            // optionBasePageDCRUInPair
            // 
            this.optionBasePageDCRUInPair.ImageIndex = 0;
            this.optionBasePageDCRUInPair.Label = "20.1";
            this.optionBasePageDCRUInPair.Name = "optionBasePageDCRUInPair";
            this.optionBasePageDCRUInPair.OptionLabelType = Renvaren.UIElements.OptionLabelType.Default;
            this.optionBasePageDCRUInPair.Text = "DCRU In Pair";
            // 
            // optionBasePageLocaltor
            // 
            this.optionBasePageLocaltor.Name = "optionBasePageLocaltor";
            this.optionBasePageLocaltor.Text = "Locator";
            // 
            // uiScrollBarDetailOptionView
            // 
            this.uiScrollBarDetailOptionView.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.None;
            this.uiScrollBarDetailOptionView.DownButton.Visible = false;
            this.uiScrollBarDetailOptionView.LargeChange = 300;
            this.uiScrollBarDetailOptionView.MinimalThumbSize = 40;
            this.uiScrollBarDetailOptionView.Name = "uiScrollBarDetailOptionView";
            this.uiScrollBarDetailOptionView.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.uiScrollBarDetailOptionView.SmallChange = 300;
            this.uiScrollBarDetailOptionView.UpButton.Visible = false;
            // 
            // autoTestHeaderPanelCommon
            // 
            this.autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            this.autoTestHeaderPanelCommon.TabIndex = 6;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // AutotestDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestDetail";
            this.Size = new System.Drawing.Size(272, 450);
            this.autoTestHeaderPanelCommon.ResumeLayout();
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonSave;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
        private Renvaren.UIElements.UIOptionView uiOptionViewDetail;
        private Renvaren.UIElements.OptionSection optionSectionDetail;
        private Renvaren.UIElements.UIScrollBar uiScrollBarDetailOptionView;
        private Renvaren.UIElements.OptionBasePage optionBasePageWiremap;
        private Renvaren.UIElements.OptionBasePage optionBasePageInsertionLoss;
        private Renvaren.UIElements.OptionBasePage optionBasePageReturnLoss;
        private Renvaren.UIElements.OptionBasePage optionBasePageNEXT;
        private Renvaren.UIElements.OptionBasePage optionBasePagePSNEXT;
        private Renvaren.UIElements.OptionBasePage optionBasePageACRF;
        private Renvaren.UIElements.OptionBasePage optionBasePagePSACRF;
        private Renvaren.UIElements.OptionBasePage optionBasePageACRN;
        private Renvaren.UIElements.OptionBasePage optionBasePagePSACRN;
        private Renvaren.UIElements.OptionBasePage optionBasePageLengthDelay;
        private Renvaren.UIElements.OptionBasePage optionBasePageResistance;
        private Renvaren.UIElements.OptionBasePage optionBasePageLocaltor;
        private Renvaren.Controls.ImageListEx imageListExPassFail;
        private BelnoLor.Autotest.AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;
        private Renvaren.UIElements.OptionBasePage optionBasePageDCRUP2P;
        private Renvaren.UIElements.OptionBasePage optionBasePageDCRUInPair;
    }
}

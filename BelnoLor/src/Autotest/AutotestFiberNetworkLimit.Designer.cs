using BelnoLor.Skins;
using System.Drawing;
using System.Windows.Forms;
namespace BelnoLor.Autotest
{
    using global::Renvaren.UIElements;
    using Renvaren.UIElements.Controls;

    partial class AutotestFiberNetworkLimit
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
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiListViewNetworkLimit = new Renvaren.UIElements.UIListView();
            this.uiNetworkLimitTemplate = new BelnoLor.Autotest.UINetworkLimitTemplate();
            this.uiScrollBar1 = new Renvaren.UIElements.UIScrollBar();
            this.uiGridPanelNetworkLimitHeader = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelLimitTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelMarginResultTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelLengthResultTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelMarginTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelWavelength2 = new Renvaren.UIElements.UILabel();
            this.uiLabelWavelength1 = new Renvaren.UIElements.UILabel();
            this.autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiNetworkLimitTemplate.SuspendLayout();
            this.autoTestHeaderPanelCommon.SuspendLayout();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60d, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            this.uiGridPanelBody.Children.Add(this.uiListViewNetworkLimit, 0, 2);
            this.uiGridPanelBody.Children.Add(this.uiGridPanelNetworkLimitHeader, 0, 1);
            this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(90d, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(40d, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(60d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiListViewNetworkLimit
            // 
            this.uiListViewNetworkLimit.AlternateDataTemplate = this.uiNetworkLimitTemplate;
            this.uiListViewNetworkLimit.BackColor = System.Drawing.Color.Transparent;
            this.uiListViewNetworkLimit.BounceMode = Renvaren.UIElements.BounceMode.BothSides;
            this.uiListViewNetworkLimit.DataTemplate = this.uiNetworkLimitTemplate;
            this.uiListViewNetworkLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, -104, 272, 260);
            this.uiListViewNetworkLimit.Name = "uiListViewNetworkLimit";
            this.uiListViewNetworkLimit.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.Autohide;
            this.uiListViewNetworkLimit.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiListViewNetworkLimit.SelectedDataTemplate = this.uiNetworkLimitTemplate;
            this.uiListViewNetworkLimit.TabIndex = 5;
            this.uiListViewNetworkLimit.VerticalScroller = this.uiScrollBar1;
            // 
            // uiNetworkLimitTemplate
            // 
            this.uiNetworkLimitTemplate.ForeColor = System.Drawing.SystemColors.Window;
            this.uiNetworkLimitTemplate.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -1, 0, -1, 0, 251, 40);
            this.uiNetworkLimitTemplate.Name = "uiNetworkLimitTemplate";
            // 
            // uiScrollBar1
            // 
            this.uiScrollBar1.Name = "uiScrollBar1";
            this.uiScrollBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // uiGridPanelNetworkLimitHeader
            // 
            this.uiGridPanelNetworkLimitHeader.Children.Add(this.uiLabelLimitTitle, 0, 0);
            this.uiGridPanelNetworkLimitHeader.Children.Add(this.uiLabelMarginResultTitle, 4, 0);
            this.uiGridPanelNetworkLimitHeader.Children.Add(this.uiLabelLengthResultTitle, 3, 0);
            this.uiGridPanelNetworkLimitHeader.Children.Add(this.uiLabelMarginTitle, 1, 0);
            this.uiGridPanelNetworkLimitHeader.Children.Add(this.uiLabelWavelength2, 2, 1);
            this.uiGridPanelNetworkLimitHeader.Children.Add(this.uiLabelWavelength1, 1, 1);
            this.uiGridPanelNetworkLimitHeader.Columns.Add(new Renvaren.UIElements.GridLinePosition(90d, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelNetworkLimitHeader.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimitHeader.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimitHeader.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimitHeader.Columns.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimitHeader.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 19, 0, 253, 40);
            this.uiGridPanelNetworkLimitHeader.Name = "uiGridPanelNetworkLimitHeader";
            this.uiGridPanelNetworkLimitHeader.Rows.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimitHeader.Rows.Add(new Renvaren.UIElements.GridLinePosition(100d, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelNetworkLimitHeader.TabIndex = 6;
            // 
            // uiLabelLimitTitle
            // 
            this.uiLabelLimitTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 26, 15);
            this.uiLabelLimitTitle.Name = "uiLabelLimitTitle";
            this.uiLabelLimitTitle.Text = "Limit";
            // 
            // uiLabelMarginResultTitle
            // 
            this.uiLabelMarginResultTitle.AutoSize = false;
            this.uiLabelMarginResultTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 40, 20);
            this.uiLabelMarginResultTitle.Name = "uiLabelMarginResultTitle";
            this.uiLabelMarginResultTitle.TabIndex = 1;
            this.uiLabelMarginResultTitle.Text = "P/F";
            this.uiLabelMarginResultTitle.TextAlignment = Renvaren.Drawing.Alignment.Left;
            // 
            // uiLabelLengthResultTitle
            // 
            this.uiLabelLengthResultTitle.AutoSize = false;
            this.uiLabelLengthResultTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 40, 20);
            this.uiLabelLengthResultTitle.Name = "uiLabelLengthResultTitle";
            this.uiLabelLengthResultTitle.TabIndex = 2;
            this.uiLabelLengthResultTitle.Text = "Length";
            this.uiLabelLengthResultTitle.TextAlignment = Renvaren.Drawing.Alignment.Left;
            // 
            // uiLabelMarginTitle
            // 
            this.uiLabelMarginTitle.AutoSize = false;
            this.uiLabelMarginTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 40, 20);
            this.uiLabelMarginTitle.Name = "uiLabelMarginTitle";
            this.uiLabelMarginTitle.TabIndex = 3;
            this.uiLabelMarginTitle.Text = "Margin (dB)";
            this.uiLabelMarginTitle.TextAlignment = Renvaren.Drawing.Alignment.Right;
            // 
            // uiLabelWavelength2
            // 
            this.uiLabelWavelength2.AutoSize = false;
            this.uiLabelWavelength2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 40, 20);
            this.uiLabelWavelength2.Name = "uiLabelWavelength2";
            this.uiLabelWavelength2.TabIndex = 4;
            this.uiLabelWavelength2.Text = "1550";
            this.uiLabelWavelength2.TextAlignment = Renvaren.Drawing.Alignment.Left;
            // 
            // uiLabelWavelength1
            // 
            this.uiLabelWavelength1.AutoSize = false;
            this.uiLabelWavelength1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 40, 20);
            this.uiLabelWavelength1.Name = "uiLabelWavelength1";
            this.uiLabelWavelength1.TabIndex = 5;
            this.uiLabelWavelength1.Text = "1310";
            this.uiLabelWavelength1.TextAlignment = Renvaren.Drawing.Alignment.Left;
            // 
            // autoTestHeaderPanelCommon
            // 
            this.autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            this.autoTestHeaderPanelCommon.TabIndex = 7;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // AutotestFiberNetworkLimit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestFiberNetworkLimit";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiNetworkLimitTemplate.ResumeLayout();
            this.autoTestHeaderPanelCommon.ResumeLayout();
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private UIGridPanel uiGridPanel;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonSave;
        private UIButton uiButton2;
        private UIButton uiButtonBack;
        private UIGridPanel uiGridPanelBody;
        private UIListView uiListViewNetworkLimit;
        private UINetworkLimitTemplate uiNetworkLimitTemplate;
        private UIGridPanel uiGridPanelNetworkLimitHeader;
        private UILabel uiLabelLimitTitle;
        private UILabel uiLabelMarginResultTitle;
        private UILabel uiLabelLengthResultTitle;
        private UILabel uiLabelMarginTitle;
        private UILabel uiLabelWavelength2;
        private UILabel uiLabelWavelength1;
        private AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;
        private UIScrollBar uiScrollBar1;
    }
}

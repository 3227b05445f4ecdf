using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace BelnoLor.Autotest
{
    partial class AutotestFiberReference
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

        private void InitializeComponent()
        {
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonBack = new UIButton();
            this.uiButton2 = new UIButton();
            this.uiButtonSave = new UIButton();
            this.uiPanelSetReference = new UIPanel();
            this.uiLabelSetReferenceTitle = new UILabel();
            this.uiGridPanelSetReference = new UIGridPanel();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelSetReference, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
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
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = Color.DarkSlateGray;
            this.uiButtonSave.ImageTransparentColor = Color.Black;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonSave.TabIndex = 2;
            // 
            // uiPanelSetReference
            // 
            this.uiPanelSetReference.AllowedScrollDirection = ScrollDirection.None;
            this.uiPanelSetReference.BorderColor = Color.Silver;
            this.uiPanelSetReference.BorderThickness = 2;
            this.uiPanelSetReference.Children.Add(this.uiLabelSetReferenceTitle);
            this.uiPanelSetReference.Children.Add(this.uiGridPanelSetReference);
            this.uiPanelSetReference.EnableScroll = false;
            this.uiPanelSetReference.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelSetReference.Name = "uiPanelSetReference";
            this.uiPanelSetReference.Padding = new Thickness(2);
            this.uiPanelSetReference.RoundedCornerRadius = 10;
            this.uiPanelSetReference.TabIndex = 1;
            // 
            // uiLabelSetReferenceTitle
            // 
            this.uiLabelSetReferenceTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiLabelSetReferenceTitle.ForeColor = Color.Cyan;
            this.uiLabelSetReferenceTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 9, 0, 0, 147, 20);
            this.uiLabelSetReferenceTitle.Name = "uiLabelSetReferenceTitle";
            this.uiLabelSetReferenceTitle.Text = "Reference Value";
            // 
            // uiGridPanelSetReference
            // 
            this.uiGridPanelSetReference.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelSetReference.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 4, 29, 0, 0, 255, 341);
            this.uiGridPanelSetReference.Name = "uiGridPanelSetReference";
            this.uiGridPanelSetReference.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelSetReference.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelSetReference.TabIndex = 1;
            // 
            // AutotestFiberReference
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestFiberReference";
            this.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButton2;
        private UIButton uiButtonSave;
        private UIPanel uiPanelSetReference;
        private UILabel uiLabelSetReferenceTitle;
        private UIGridPanel uiGridPanelSetReference;
    }
}

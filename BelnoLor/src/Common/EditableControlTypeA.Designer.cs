using System.Windows.Forms;
using System.Drawing;

namespace BelnoLor.Common
{
    partial class EditableControlTypeA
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
            this.uiGridPanelSiteEditable = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelSitename = new Renvaren.UIElements.UIPanel();
            this.uiLbl1 = new Renvaren.UIElements.UILabel();
            this.uiTextBox1 = new Renvaren.UIElements.UITextBox();
            this.uiPanelSiteAddress = new Renvaren.UIElements.UIPanel();
            this.uiLbl2 = new Renvaren.UIElements.UILabel();
            this.uiTextBox2 = new Renvaren.UIElements.UITextBox();
            this.uiPanelSiteNote = new Renvaren.UIElements.UIPanel();
            this.uiLbl3 = new Renvaren.UIElements.UILabel();
            this.uiTextBox3 = new Renvaren.UIElements.UITextBox();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Silver;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelSiteEditable, 0, 0);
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
            // uiGridPanelSiteEditable
            // 
            this.uiGridPanelSiteEditable.Children.Add(this.uiPanelSitename, 0, 0);
            this.uiGridPanelSiteEditable.Children.Add(this.uiPanelSiteAddress, 0, 1);
            this.uiGridPanelSiteEditable.Children.Add(this.uiPanelSiteNote, 0, 2);
            this.uiGridPanelSiteEditable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelSiteEditable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelSiteEditable.Name = "uiGridPanelSiteEditable";
            this.uiGridPanelSiteEditable.Rows.Add(new Renvaren.UIElements.GridLinePosition(20, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelSiteEditable.Rows.Add(new Renvaren.UIElements.GridLinePosition(30, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelSiteEditable.Rows.Add(new Renvaren.UIElements.GridLinePosition(50, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelSiteEditable.TabIndex = 1;
            // 
            // uiPanelSitename
            // 
            this.uiPanelSitename.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelSitename.BorderThickness = 1;
            this.uiPanelSitename.Children.Add(this.uiLbl1);
            this.uiPanelSitename.Children.Add(this.uiTextBox1);
            this.uiPanelSitename.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 78);
            this.uiPanelSitename.Name = "uiPanelSitename";
            this.uiPanelSitename.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelSitename.RoundedCornerRadius = 10;
            // 
            // uiLbl1
            // 
            this.uiLbl1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.uiLbl1.ForeColor = System.Drawing.Color.Cyan;
            this.uiLbl1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 5, 0, 0, 84, 20);
            this.uiLbl1.Name = "uiLbl1";
            this.uiLbl1.Text = "Site Name";
            // 
            // uiTextBox1
            // 
            this.uiTextBox1.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiTextBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBox1.BorderColor = System.Drawing.Color.White;
            this.uiTextBox1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.uiTextBox1.ForeColor = System.Drawing.Color.White;
            this.uiTextBox1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 30, 0, 0, 242, 36);
            this.uiTextBox1.Name = "uiTextBox1";
            this.uiTextBox1.ReadOnly = true;
            this.uiTextBox1.RoundedCornerRadius = 5;
            this.uiTextBox1.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
            this.uiTextBox1.SelectedBackColor = System.Drawing.Color.White;
            this.uiTextBox1.TabIndex = 2;
            this.uiTextBox1.TabStop = false;
            this.uiTextBox1.Text = "uiTextBox1";
            this.uiTextBox1.TextSelectionMode = Renvaren.UIElements.UITextBoxSelectionMode.None;
            // 
            // uiPanelSiteAddress
            // 
            this.uiPanelSiteAddress.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelSiteAddress.BorderThickness = 1;
            this.uiPanelSiteAddress.Children.Add(this.uiLbl2);
            this.uiPanelSiteAddress.Children.Add(this.uiTextBox2);
            this.uiPanelSiteAddress.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 117);
            this.uiPanelSiteAddress.Name = "uiPanelSiteAddress";
            this.uiPanelSiteAddress.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelSiteAddress.RoundedCornerRadius = 10;
            this.uiPanelSiteAddress.TabIndex = 1;
            // 
            // uiLbl2
            // 
            this.uiLbl2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.uiLbl2.ForeColor = System.Drawing.Color.Cyan;
            this.uiLbl2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 5, 0, 0, 106, 20);
            this.uiLbl2.Name = "uiLbl2";
            this.uiLbl2.Text = "Site Address";
            // 
            // uiTextBox2
            // 
            this.uiTextBox2.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiTextBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBox2.BorderColor = System.Drawing.Color.White;
            this.uiTextBox2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.uiTextBox2.ForeColor = System.Drawing.Color.White;
            this.uiTextBox2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 36, 0, 0, 246, 68);
            this.uiTextBox2.Multiline = true;
            this.uiTextBox2.Name = "uiTextBox2";
            this.uiTextBox2.ReadOnly = true;
            this.uiTextBox2.RoundedCornerRadius = 5;
            this.uiTextBox2.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiTextBox2.SelectedBackColor = System.Drawing.Color.White;
            this.uiTextBox2.TabIndex = 2;
            this.uiTextBox2.TabStop = false;
            this.uiTextBox2.Text = "uiTextBox2";
            this.uiTextBox2.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            this.uiTextBox2.TextSelectionMode = Renvaren.UIElements.UITextBoxSelectionMode.None;
            this.uiTextBox2.VerticalScrollBarSize = 14;
            // 
            // uiPanelSiteNote
            // 
            this.uiPanelSiteNote.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelSiteNote.BorderThickness = 1;
            this.uiPanelSiteNote.Children.Add(this.uiLbl3);
            this.uiPanelSiteNote.Children.Add(this.uiTextBox3);
            this.uiPanelSiteNote.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 195);
            this.uiPanelSiteNote.Name = "uiPanelSiteNote";
            this.uiPanelSiteNote.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanelSiteNote.RoundedCornerRadius = 10;
            this.uiPanelSiteNote.TabIndex = 2;
            // 
            // uiLbl3
            // 
            this.uiLbl3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.uiLbl3.ForeColor = System.Drawing.Color.Cyan;
            this.uiLbl3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 5, 0, 0, 76, 20);
            this.uiLbl3.Name = "uiLbl3";
            this.uiLbl3.Text = "Site Note";
            // 
            // uiTextBox3
            // 
            this.uiTextBox3.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiTextBox3.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBox3.BorderColor = System.Drawing.Color.White;
            this.uiTextBox3.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.uiTextBox3.ForeColor = System.Drawing.Color.White;
            this.uiTextBox3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 29, 0, 0, 246, 147);
            this.uiTextBox3.Multiline = true;
            this.uiTextBox3.Name = "uiTextBox3";
            this.uiTextBox3.ReadOnly = true;
            this.uiTextBox3.RoundedCornerRadius = 5;
            this.uiTextBox3.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiTextBox3.SelectedBackColor = System.Drawing.Color.White;
            this.uiTextBox3.TabIndex = 2;
            this.uiTextBox3.TabStop = false;
            this.uiTextBox3.Text = "uiTextBox3";
            this.uiTextBox3.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            this.uiTextBox3.TextSelectionMode = Renvaren.UIElements.UITextBoxSelectionMode.None;
            this.uiTextBox3.VerticalScrollBarSize = 14;
            // 
            // EditableControlTypeA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "EditableControlTypeA";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Members
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIGridPanel uiGridPanelSiteEditable;
        private Renvaren.UIElements.UIPanel uiPanelSitename;
        private Renvaren.UIElements.UILabel uiLbl1;
        private Renvaren.UIElements.UIPanel uiPanelSiteAddress;
        private Renvaren.UIElements.UILabel uiLbl2;
        private Renvaren.UIElements.UIPanel uiPanelSiteNote;
        private Renvaren.UIElements.UILabel uiLbl3;
        private Renvaren.UIElements.UITextBox uiTextBox1;
        private Renvaren.UIElements.UITextBox uiTextBox2;
        private Renvaren.UIElements.UITextBox uiTextBox3;
        #endregion
    }
}

namespace BelnoLor.Tools
{
    partial class ToolsNtwFileTransferSelect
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
        /// Required method for designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButtonInfo = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanel = new Renvaren.UIElements.UIPanel();
            this.uiPanelButtonDwnldlbt = new Renvaren.UIElements.UIPanel();
            this.uiLabelDwldlbt = new Renvaren.UIElements.UILabel();
            this.uiImageDwldlbts = new Renvaren.UIElements.UIImage();
            this.uiPanelUploadRes = new Renvaren.UIElements.UIPanel();
            this.uiLabelUploadRes = new Renvaren.UIElements.UILabel();
            this.uiImageUploadResarrow = new Renvaren.UIElements.UIImage();
            this.uiCheckBoxSavePwd = new Renvaren.UIElements.UICheckBox();
            this.uiLabelLogoutMsg = new Renvaren.UIElements.UILabel();
            this.uitxtboxUsername = new Renvaren.UIElements.UITextBox();
            this.uiLabelUsername = new Renvaren.UIElements.UILabel();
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
            this.uiGridPanel.Children.Add(this.uiPanel, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonInfo, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButtonInfo
            // 
            this.uiButtonInfo.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonInfo.IsFocusable = false;
            this.uiButtonInfo.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonInfo.Name = "uiButtonInfo";
            this.uiButtonInfo.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonInfo.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanel
            // 
            this.uiPanel.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanel.BorderColor = System.Drawing.Color.Silver;
            this.uiPanel.BorderThickness = 2;
            this.uiPanel.Children.Add(this.uiPanelButtonDwnldlbt);
            this.uiPanel.Children.Add(this.uiPanelUploadRes);
            this.uiPanel.Children.Add(this.uiCheckBoxSavePwd);
            this.uiPanel.Children.Add(this.uiLabelLogoutMsg);
            this.uiPanel.Children.Add(this.uitxtboxUsername);
            this.uiPanel.Children.Add(this.uiLabelUsername);
            this.uiPanel.EnableScroll = false;
            this.uiPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 390);
            this.uiPanel.Name = "uiPanel";
            this.uiPanel.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanel.RoundedCornerRadius = 10;
            this.uiPanel.TabIndex = 1;
            // 
            // uiPanelButtonDwnldlbt
            // 
            this.uiPanelButtonDwnldlbt.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelButtonDwnldlbt.BorderThickness = 2;
            this.uiPanelButtonDwnldlbt.Children.Add(this.uiLabelDwldlbt);
            this.uiPanelButtonDwnldlbt.Children.Add(this.uiImageDwldlbts);
            this.uiPanelButtonDwnldlbt.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 275, 12, 51, 243, 56);
            this.uiPanelButtonDwnldlbt.Name = "uiPanelButtonDwnldlbt";
            this.uiPanelButtonDwnldlbt.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelButtonDwnldlbt.RoundedCornerRadius = 10;
            this.uiPanelButtonDwnldlbt.TabIndex = 3;
            // 
            // uiLabelDwldlbt
            // 
            this.uiLabelDwldlbt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelDwldlbt.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelDwldlbt.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 17, 0, 0, 105, 17);
            this.uiLabelDwldlbt.Name = "uiLabelDwldlbt";
            this.uiLabelDwldlbt.Text = "Download LBT";
            // 
            // uiImageDwldlbts
            // 
            this.uiImageDwldlbts.BorderColor = System.Drawing.Color.Black;
            this.uiImageDwldlbts.BorderThickness = 1;
            this.uiImageDwldlbts.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDwldlbts.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 197, 12, 0, 0, 30, 30);
            this.uiImageDwldlbts.Name = "uiImageDwldlbts";
            this.uiImageDwldlbts.TabIndex = 1;
            // 
            // uiPanelUploadRes
            // 
            this.uiPanelUploadRes.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelUploadRes.BorderThickness = 2;
            this.uiPanelUploadRes.Children.Add(this.uiLabelUploadRes);
            this.uiPanelUploadRes.Children.Add(this.uiImageUploadResarrow);
            this.uiPanelUploadRes.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 152, 12, 174, 243, 56);
            this.uiPanelUploadRes.Name = "uiPanelUploadRes";
            this.uiPanelUploadRes.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelUploadRes.RoundedCornerRadius = 10;
            this.uiPanelUploadRes.TabIndex = 3;
            // 
            // uiLabelUploadRes
            // 
            this.uiLabelUploadRes.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelUploadRes.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelUploadRes.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 10, 16, 0, 0, 110, 17);
            this.uiLabelUploadRes.Name = "uiLabelUploadRes";
            this.uiLabelUploadRes.Text = "Upload Results";
            // 
            // uiImageUploadResarrow
            // 
            this.uiImageUploadResarrow.BorderColor = System.Drawing.Color.Black;
            this.uiImageUploadResarrow.BorderThickness = 1;
            this.uiImageUploadResarrow.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageUploadResarrow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 197, 12, 0, 0, 30, 30);
            this.uiImageUploadResarrow.Name = "uiImageUploadResarrow";
            this.uiImageUploadResarrow.TabIndex = 1;
            // 
            // uiCheckBoxSavePwd
            // 
            this.uiCheckBoxSavePwd.IsFocusable = false;
            this.uiCheckBoxSavePwd.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 233, 0, 0, 134, 35);
            this.uiCheckBoxSavePwd.Name = "uiCheckBoxSavePwd";
            this.uiCheckBoxSavePwd.TabIndex = 2;
            this.uiCheckBoxSavePwd.Text = "Save Password";
            // 
            // uiLabelLogoutMsg
            // 
            this.uiLabelLogoutMsg.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 93, 0, 0, 169, 19);
            this.uiLabelLogoutMsg.Name = "uiLabelLogoutMsg";
            this.uiLabelLogoutMsg.TabIndex = 2;
            this.uiLabelLogoutMsg.Text = "Would you like to logout?";
            // 
            // uitxtboxUsername
            // 
            this.uitxtboxUsername.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 59, 0, 0, 243, 26);
            this.uitxtboxUsername.Name = "uitxtboxUsername";
            this.uitxtboxUsername.TabIndex = 4;
            this.uitxtboxUsername.Text = "user";
            // 
            // uiLabelUsername
            // 
            this.uiLabelUsername.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 40, 0, 0, 85, 19);
            this.uiLabelUsername.Name = "uiLabelUsername";
            this.uiLabelUsername.TabIndex = 2;
            this.uiLabelUsername.Text = "Login Name:";
            // 
            // ToolsNtwFileTransferSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsNtwFileTransferSelect";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButtonInfo;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanel;
        private Renvaren.UIElements.UIPanel uiPanelButtonDwnldlbt;
        private Renvaren.UIElements.UILabel uiLabelDwldlbt;
        private Renvaren.UIElements.UIImage uiImageDwldlbts;
        private Renvaren.UIElements.UIPanel uiPanelUploadRes;
        private Renvaren.UIElements.UILabel uiLabelUploadRes;
        private Renvaren.UIElements.UIImage uiImageUploadResarrow;
        private Renvaren.UIElements.UICheckBox uiCheckBoxSavePwd;
        private Renvaren.UIElements.UILabel uiLabelLogoutMsg;
        private Renvaren.UIElements.UITextBox uitxtboxUsername;
        private Renvaren.UIElements.UILabel uiLabelUsername;
    }
}

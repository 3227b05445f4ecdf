namespace BelnoLor.Tools {
    partial class ToolsNetworkFileTransfer {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButtoncentre = new Renvaren.UIElements.UIButton();
            this.uiButtonlogin = new Renvaren.UIElements.UIButton();
            this.uiPanelNVP = new Renvaren.UIElements.UIPanel();
            this.uiLabelHostName = new Renvaren.UIElements.UILabel();
            this.uitxtboxHostName = new Renvaren.UIElements.UITextBox();
            this.uiLabelUsername = new Renvaren.UIElements.UILabel();
            this.uiLabelPassword = new Renvaren.UIElements.UILabel();
            this.uitxtboxUsername = new Renvaren.UIElements.UITextBox();
            this.uitxtboxPassword = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxPortNo = new Renvaren.UIElements.UITextBox();
            this.uiLabelPortNo = new Renvaren.UIElements.UILabel();
            this.uiCheckBoxSavePwd = new Renvaren.UIElements.UICheckBox();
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
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtoncentre, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonlogin, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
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
            // uiButtoncentre
            // 
            this.uiButtoncentre.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtoncentre.IsFocusable = false;
            this.uiButtoncentre.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtoncentre.Name = "uiButtoncentre";
            this.uiButtoncentre.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtoncentre.TabIndex = 1;
            // 
            // uiButtonlogin
            // 
            this.uiButtonlogin.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonlogin.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonlogin.IsFocusable = false;
            this.uiButtonlogin.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonlogin.Name = "uiButtonlogin";
            this.uiButtonlogin.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonlogin.TabIndex = 2;
            // 
            // uiPanelNVP
            // 
            this.uiPanelNVP.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelNVP.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelNVP.BorderThickness = 2;
            this.uiPanelNVP.Children.Add(this.uiLabelHostName);
            this.uiPanelNVP.Children.Add(this.uitxtboxHostName);
            this.uiPanelNVP.Children.Add(this.uiLabelUsername);
            this.uiPanelNVP.Children.Add(this.uiLabelPassword);
            this.uiPanelNVP.Children.Add(this.uitxtboxUsername);
            this.uiPanelNVP.Children.Add(this.uitxtboxPassword);
            this.uiPanelNVP.Children.Add(this.uiTextBoxPortNo);
            this.uiPanelNVP.Children.Add(this.uiLabelPortNo);
            this.uiPanelNVP.Children.Add(this.uiCheckBoxSavePwd);
            this.uiPanelNVP.EnableScroll = false;
            this.uiPanelNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelNVP.Name = "uiPanelNVP";
            this.uiPanelNVP.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelNVP.RoundedCornerRadius = 10;
            this.uiPanelNVP.TabIndex = 1;
            // 
            // uiLabelHostName
            // 
            this.uiLabelHostName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 49, 0, 0, 67, 19);
            this.uiLabelHostName.Name = "uiLabelHostName";
            this.uiLabelHostName.Text = "Server IP:";
            // 
            // uitxtboxHostName
            // 
            this.uitxtboxHostName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 66, 0, 0, 243, 26);
            this.uitxtboxHostName.Name = "uitxtboxHostName";
            this.uitxtboxHostName.TabIndex = 1;
            this.uitxtboxHostName.Text = "192.168.0.56";
            // 
            // uiLabelUsername
            // 
            this.uiLabelUsername.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 171, 0, 0, 85, 19);
            this.uiLabelUsername.Name = "uiLabelUsername";
            this.uiLabelUsername.TabIndex = 2;
            this.uiLabelUsername.Text = "Login Name:";
            // 
            // uiLabelPassword
            // 
            this.uiLabelPassword.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 15, 237, 0, 0, 68, 19);
            this.uiLabelPassword.Name = "uiLabelPassword";
            this.uiLabelPassword.TabIndex = 3;
            this.uiLabelPassword.Text = "Password:";
            // 
            // uitxtboxUsername
            // 
            this.uitxtboxUsername.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 186, 0, 0, 243, 26);
            this.uitxtboxUsername.Name = "uitxtboxUsername";
            this.uitxtboxUsername.TabIndex = 4;
            this.uitxtboxUsername.Text = "demo";
            // 
            // uitxtboxPassword
            // 
            this.uitxtboxPassword.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 253, 0, 0, 243, 26);
            this.uitxtboxPassword.Name = "uitxtboxPassword";
            this.uitxtboxPassword.PasswordChar = '*';
            this.uitxtboxPassword.TabIndex = 5;
            this.uitxtboxPassword.Text = "demo";
            // 
            // uiTextBoxPortNo
            // 
            this.uiTextBoxPortNo.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 127, 0, 0, 75, 24);
            this.uiTextBoxPortNo.Name = "uiTextBoxPortNo";
            this.uiTextBoxPortNo.TabIndex = 1;
            this.uiTextBoxPortNo.Text = "8081";
            // 
            // uiLabelPortNo
            // 
            this.uiLabelPortNo.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 112, 0, 0, 60, 19);
            this.uiLabelPortNo.Name = "uiLabelPortNo";
            this.uiLabelPortNo.TabIndex = 6;
            this.uiLabelPortNo.Text = "Port No.:";
            // 
            // uiCheckBoxSavePwd
            // 
            this.uiCheckBoxSavePwd.IsFocusable = false;
            this.uiCheckBoxSavePwd.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 308, 0, 0, 134, 35);
            this.uiCheckBoxSavePwd.Name = "uiCheckBoxSavePwd";
            this.uiCheckBoxSavePwd.TabIndex = 2;
            this.uiCheckBoxSavePwd.Text = "Save Password";
            // 
            // ToolsNetworkFileTransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsNetworkFileTransfer";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
    private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
    private Renvaren.UIElements.UIButton uiButtonBack;
    private Renvaren.UIElements.UIButton uiButtoncentre;
    private Renvaren.UIElements.UIButton uiButtonlogin;
        private Renvaren.UIElements.UIPanel uiPanelNVP;
        private Renvaren.UIElements.UILabel uiLabelHostName;
        private Renvaren.UIElements.UITextBox uitxtboxHostName;
        private Renvaren.UIElements.UILabel uiLabelUsername;
        private Renvaren.UIElements.UILabel uiLabelPassword;
        private Renvaren.UIElements.UITextBox uitxtboxUsername;
        private Renvaren.UIElements.UITextBox uitxtboxPassword;
        private Renvaren.UIElements.UITextBox uiTextBoxPortNo;
        private Renvaren.UIElements.UILabel uiLabelPortNo;
        private Renvaren.UIElements.UICheckBox uiCheckBoxSavePwd;
    }
}

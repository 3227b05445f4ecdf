namespace BelnoLor.Setup.Profile
{
    partial class CrossOverConfigMenu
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
            this.uibtnMiddle = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelBody = new Renvaren.UIElements.UIPanel();
            this.uiLabelCrossOverConfig = new Renvaren.UIElements.UILabel();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelReferences = new Renvaren.UIElements.UIGridPanel();
            this.uiCheckBoxCrossover0 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxCrossover1 = new Renvaren.UIElements.UICheckBox();
            this.uiButtonCrossover0 = new Renvaren.UIElements.UIButton();
            this.uiButtonCrossover1 = new Renvaren.UIElements.UIButton();
            this.uiCheckBoxCrossover2 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBoxcrossover3 = new Renvaren.UIElements.UICheckBox();
            this.uiButtonCrossover2 = new Renvaren.UIElements.UIButton();
            this.uiButtonCrossover3 = new Renvaren.UIElements.UIButton();
            this.uiCheckBoxCrossover4 = new Renvaren.UIElements.UICheckBox();
            this.uiButtonCrossover4 = new Renvaren.UIElements.UIButton();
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
            this.uiGridPanel.Children.Add(this.uiPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uibtnMiddle, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BackColor = System.Drawing.Color.DimGray;
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ForeColor = System.Drawing.Color.White;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelBody
            // 
            this.uiPanelBody.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelBody.BorderThickness = 2;
            this.uiPanelBody.Children.Add(this.uiLabelCrossOverConfig);
            this.uiPanelBody.Children.Add(this.uiGridPanelBody);

            this.uiPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelBody.Name = "uiPanelBody";
            this.uiPanelBody.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelBody.RoundedCornerRadius = 10;
            this.uiPanelBody.TabIndex = 1;
            // 
            // uiLabelCrossOverConfig
            // 
          
            this.uiLabelCrossOverConfig.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelCrossOverConfig.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelCrossOverConfig.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 184, 30);
            this.uiLabelCrossOverConfig.Name = "uiLabelCrossOverConfig";
            this.uiLabelCrossOverConfig.Text = "Configuration";
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiGridPanelReferences, 0, 0);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 14, 51, 0, 0, 244, 313);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiGridPanelReferences
            // 
            this.uiGridPanelReferences.Children.Add(this.uiCheckBoxCrossover0, 0, 0);
            this.uiGridPanelReferences.Children.Add(this.uiCheckBoxCrossover1, 1, 0);
            this.uiGridPanelReferences.Children.Add(this.uiButtonCrossover0, 0, 1);
            this.uiGridPanelReferences.Children.Add(this.uiButtonCrossover1, 1, 1);
            this.uiGridPanelReferences.Children.Add(this.uiCheckBoxCrossover2, 0, 2);
            this.uiGridPanelReferences.Children.Add(this.uiCheckBoxcrossover3, 1, 2);
            this.uiGridPanelReferences.Children.Add(this.uiButtonCrossover2, 0, 3);
            this.uiGridPanelReferences.Children.Add(this.uiButtonCrossover3, 1, 3);
            this.uiGridPanelReferences.Children.Add(this.uiCheckBoxCrossover4, 0, 4);
            this.uiGridPanelReferences.Children.Add(this.uiButtonCrossover4, 0, 5);

            this.uiGridPanelReferences.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelReferences.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelReferences.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 244, 313);
            this.uiGridPanelReferences.Name = "uiGridPanelReferences";
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(25D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(75D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(25D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(75D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(25D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelReferences.Rows.Add(new Renvaren.UIElements.GridLinePosition(75D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelReferences.TabIndex = 1;
            // 
            // uiCheckBoxCrossover0
            // 
            this.uiCheckBoxCrossover0.AutoSize = false;
            this.uiCheckBoxCrossover0.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxCrossover0.IsFocusable = false;
            this.uiCheckBoxCrossover0.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 25);
            this.uiCheckBoxCrossover0.Name = "uiCheckBoxCrossover0";
            this.uiCheckBoxCrossover0.TabIndex = 2;
            // 
            // uiCheckBoxCrossover1
            // 
            this.uiCheckBoxCrossover1.AutoSize = false;
            this.uiCheckBoxCrossover1.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxCrossover1.IsFocusable = false;
            this.uiCheckBoxCrossover1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 25);
            this.uiCheckBoxCrossover1.Name = "uiCheckBoxCrossover1";
            this.uiCheckBoxCrossover1.TabIndex = 2;
            // 
            // uiButtonCrossover0
            // 
            this.uiButtonCrossover0.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover0.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 75);
            this.uiButtonCrossover0.Name = "uiButtonCrossover0";
            this.uiButtonCrossover0.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover0.TabIndex = 7;
            // 
            // uiButtonCrossover1
            // 
            this.uiButtonCrossover1.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 75);
            this.uiButtonCrossover1.Name = "uiButtonCrossover1";
            this.uiButtonCrossover1.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover1.TabIndex = 7;
            // 
            // uiCheckBoxCrossover2
            // 
            this.uiCheckBoxCrossover2.AutoSize = false;
            this.uiCheckBoxCrossover2.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxCrossover2.IsFocusable = false;
            this.uiCheckBoxCrossover2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 25);
            this.uiCheckBoxCrossover2.Name = "uiCheckBoxCrossover2";
            this.uiCheckBoxCrossover2.TabIndex = 2;
            // 
            // uiCheckBoxcrossover3
            // 
            this.uiCheckBoxcrossover3.AutoSize = false;
            this.uiCheckBoxcrossover3.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxcrossover3.IsFocusable = false;
            this.uiCheckBoxcrossover3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 25);
            this.uiCheckBoxcrossover3.Name = "uiCheckBoxcrossover3";
            this.uiCheckBoxcrossover3.TabIndex = 2;
            // 
            // uiButtonCrossover2
            // 
            this.uiButtonCrossover2.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 75);
            this.uiButtonCrossover2.Name = "uiButtonCrossover2";
            this.uiButtonCrossover2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover2.TabIndex = 7;
            // 
            // uiButtonCrossover3
            // 
            this.uiButtonCrossover3.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 75);
            this.uiButtonCrossover3.Name = "uiButtonCrossover3";
            this.uiButtonCrossover3.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover3.TabIndex = 7;
            // 
            // uiCheckBoxCrossover4
            // 
            this.uiCheckBoxCrossover4.AutoSize = false;
            this.uiCheckBoxCrossover4.CheckState = Renvaren.UIElements.CheckState.Checked;
            this.uiCheckBoxCrossover4.IsFocusable = false;
            this.uiCheckBoxCrossover4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 25);
            this.uiCheckBoxCrossover4.Name = "uiCheckBoxCrossover4";
            this.uiCheckBoxCrossover4.TabIndex = 2;
            // 
            // uiButtonCrossover4
            // 
            this.uiButtonCrossover4.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 75);
            this.uiButtonCrossover4.Name = "uiButtonCrossover4";
            this.uiButtonCrossover4.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCrossover4.TabIndex = 7;
            //
            // CrossOverConfigMenu
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "CrossOverConfigMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIPanel uiPanelBody;
        private Renvaren.UIElements.UILabel uiLabelCrossOverConfig;
        private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
        private Renvaren.UIElements.UIGridPanel uiGridPanelReferences;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIButton uibtnMiddle;
        private Renvaren.UIElements.UICheckBox uiCheckBoxCrossover0;
        private Renvaren.UIElements.UICheckBox uiCheckBoxCrossover1;
        private Renvaren.UIElements.UIButton uiButtonCrossover0;
        private Renvaren.UIElements.UIButton uiButtonCrossover1;
        private Renvaren.UIElements.UICheckBox uiCheckBoxCrossover2;
        private Renvaren.UIElements.UICheckBox uiCheckBoxcrossover3;
        private Renvaren.UIElements.UIButton uiButtonCrossover2;
        private Renvaren.UIElements.UIButton uiButtonCrossover3;
        private Renvaren.UIElements.UICheckBox uiCheckBoxCrossover4;
        private Renvaren.UIElements.UIButton uiButtonCrossover4;
    }
}

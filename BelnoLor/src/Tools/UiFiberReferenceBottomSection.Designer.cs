namespace BelnoLor.Tools
{
    partial class UIFiberReferenceBottomSection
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

        private void InitializeComponent()
        {
            this.uiGridPanelAbsolutePower = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelAbsoluteRL = new Renvaren.UIElements.UILabel();
            this.uiLabelRLLow = new Renvaren.UIElements.UILabel();
            this.uiLabelRLHigh = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsoluteLR = new Renvaren.UIElements.UILabel();
            this.uiLabelLRLow = new Renvaren.UIElements.UILabel();
            this.uiLabelLRHigh = new Renvaren.UIElements.UILabel();
            this.uiLabelWavelengthLow = new Renvaren.UIElements.UILabel();
            this.uiLabelWavelengthHigh = new Renvaren.UIElements.UILabel();
            this.uiLabelRemarks = new Renvaren.UIElements.UILabel();
            this.SuspendLayout();
            // 
            // uiGridPanelAbsolutePower
            // 
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelAbsoluteRL, 2, 0);
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelRLLow, 2, 1);
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelRLHigh, 2, 2);
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelAbsoluteLR, 1, 0);
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelLRLow, 1, 1);
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelLRHigh, 1, 2);
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelWavelengthLow, 0, 1);
            this.uiGridPanelAbsolutePower.Children.Add(this.uiLabelWavelengthHigh, 0, 2);
            this.uiGridPanelAbsolutePower.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAbsolutePower.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAbsolutePower.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAbsolutePower.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 52, 0, 0, 255, 118);
            this.uiGridPanelAbsolutePower.Name = "uiGridPanelAbsolutePower";
            this.uiGridPanelAbsolutePower.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAbsolutePower.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelAbsolutePower.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiLabelAbsoluteRL
            // 
            this.uiLabelAbsoluteRL.AutoSize = false;
            this.uiLabelAbsoluteRL.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelAbsoluteRL.BorderThickness = 1;
            this.uiLabelAbsoluteRL.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelAbsoluteRL.Name = "uiLabelAbsoluteRL";
            this.uiLabelAbsoluteRL.Text = "Absolute\r\nR-L";
            this.uiLabelAbsoluteRL.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelRLLow
            // 
            this.uiLabelRLLow.AutoSize = false;
            this.uiLabelRLLow.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelRLLow.BorderThickness = 1;
            this.uiLabelRLLow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelRLLow.Name = "uiLabelRLLow";
            this.uiLabelRLLow.TabIndex = 1;
            this.uiLabelRLLow.Text = "0.00 dBm";
            this.uiLabelRLLow.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelRLHigh
            // 
            this.uiLabelRLHigh.AutoSize = false;
            this.uiLabelRLHigh.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelRLHigh.BorderThickness = 1;
            this.uiLabelRLHigh.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelRLHigh.Name = "uiLabelRLHigh";
            this.uiLabelRLHigh.TabIndex = 2;
            this.uiLabelRLHigh.Text = "0.00 dBm";
            this.uiLabelRLHigh.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelAbsoluteLR
            // 
            this.uiLabelAbsoluteLR.AutoSize = false;
            this.uiLabelAbsoluteLR.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelAbsoluteLR.BorderThickness = 1;
            this.uiLabelAbsoluteLR.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelAbsoluteLR.Name = "uiLabelAbsoluteLR";
            this.uiLabelAbsoluteLR.TabIndex = 3;
            this.uiLabelAbsoluteLR.Text = "Absolute\r\nL-R";
            this.uiLabelAbsoluteLR.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelLRLow
            // 
            this.uiLabelLRLow.AutoSize = false;
            this.uiLabelLRLow.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelLRLow.BorderThickness = 1;
            this.uiLabelLRLow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelLRLow.Name = "uiLabelLRLow";
            this.uiLabelLRLow.TabIndex = 4;
            this.uiLabelLRLow.Text = "0.00 dBm";
            this.uiLabelLRLow.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelLRHigh
            // 
            this.uiLabelLRHigh.AutoSize = false;
            this.uiLabelLRHigh.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelLRHigh.BorderThickness = 1;
            this.uiLabelLRHigh.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelLRHigh.Name = "uiLabelLRHigh";
            this.uiLabelLRHigh.TabIndex = 5;
            this.uiLabelLRHigh.Text = "0.00 dBm";
            this.uiLabelLRHigh.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelWavelengthLow
            // 
            this.uiLabelWavelengthLow.AutoSize = false;
            this.uiLabelWavelengthLow.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelWavelengthLow.BorderThickness = 1;
            this.uiLabelWavelengthLow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelWavelengthLow.Name = "uiLabelWavelengthLow";
            this.uiLabelWavelengthLow.TabIndex = 6;
            this.uiLabelWavelengthLow.Text = "850nm";
            this.uiLabelWavelengthLow.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelWavelengthHigh
            // 
            this.uiLabelWavelengthHigh.AutoSize = false;
            this.uiLabelWavelengthHigh.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelWavelengthHigh.BorderThickness = 1;
            this.uiLabelWavelengthHigh.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 85, 39);
            this.uiLabelWavelengthHigh.Name = "uiLabelWavelengthHigh";
            this.uiLabelWavelengthHigh.TabIndex = 7;
            this.uiLabelWavelengthHigh.Text = "1300nm";
            this.uiLabelWavelengthHigh.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelRemarks
            // 
            this.uiLabelRemarks.AutoSize = false;
            this.uiLabelRemarks.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 255, 52);
            this.uiLabelRemarks.Name = "uiLabelRemarks";
            this.uiLabelRemarks.TabIndex = 1;
            this.uiLabelRemarks.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelRemarks.TextPadding = new Renvaren.UIElements.Thickness(10, 0, 0, 0);
            // 
            // UIFiberReferenceBottomSection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Children.Add(this.uiGridPanelAbsolutePower);
            this.Children.Add(this.uiLabelRemarks);
            this.Size = new System.Drawing.Size(255, 170);
            this.ResumeLayout();
        }

        private Renvaren.UIElements.UIGridPanel uiGridPanelAbsolutePower;
        private Renvaren.UIElements.UILabel uiLabelAbsoluteRL;
        private Renvaren.UIElements.UILabel uiLabelRLLow;
        private Renvaren.UIElements.UILabel uiLabelRLHigh;
        private Renvaren.UIElements.UILabel uiLabelAbsoluteLR;
        private Renvaren.UIElements.UILabel uiLabelLRLow;
        private Renvaren.UIElements.UILabel uiLabelLRHigh;
        private Renvaren.UIElements.UILabel uiLabelWavelengthLow;
        private Renvaren.UIElements.UILabel uiLabelWavelengthHigh;
        private Renvaren.UIElements.UILabel uiLabelRemarks;
    }
}

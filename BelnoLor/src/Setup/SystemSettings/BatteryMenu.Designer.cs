namespace BelnoLor.Setup.SystemSettings
{
    partial class BatteryMenu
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
            this.uiButtonRefresh = new Renvaren.UIElements.UIButton();
            this.uiPanelBattery = new Renvaren.UIElements.UIPanel();
            this.uiLabelBatteryTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelNear = new Renvaren.UIElements.UILabel();
            this.uiProgressBarNearEndBattery = new Renvaren.UIElements.UIProgressBar();
            this.uiLabelFar = new Renvaren.UIElements.UILabel();
            this.uiProgressBarFarEndBattery = new Renvaren.UIElements.UIProgressBar();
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
            this.uiGridPanel.Children.Add(this.uiPanelBattery, 0, 0);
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
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonRefresh, 2, 0);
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
            // uiButtonRefresh
            // 
            this.uiButtonRefresh.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonRefresh.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonRefresh.IsFocusable = false;
            this.uiButtonRefresh.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonRefresh.Name = "uiButtonRefresh";
            this.uiButtonRefresh.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonRefresh.TabIndex = 2;
            // 
            // uiPanelBattery
            // 
            this.uiPanelBattery.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelBattery.BorderThickness = 2;
            this.uiPanelBattery.Children.Add(this.uiLabelBatteryTitle);
            this.uiPanelBattery.Children.Add(this.uiLabelNear);
            this.uiPanelBattery.Children.Add(this.uiProgressBarNearEndBattery);
            this.uiPanelBattery.Children.Add(this.uiLabelFar);
            this.uiPanelBattery.Children.Add(this.uiProgressBarFarEndBattery);
            this.uiPanelBattery.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelBattery.Name = "uiPanelBattery";
            this.uiPanelBattery.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelBattery.RoundedCornerRadius = 10;
            this.uiPanelBattery.TabIndex = 1;
            // 
            // uiLabelBatteryTitle
            // 
            this.uiLabelBatteryTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelBatteryTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelBatteryTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 67, 20);
            this.uiLabelBatteryTitle.Name = "uiLabelBatteryTitle";
            this.uiLabelBatteryTitle.Text = "Battery";
            // 
            // uiLabelNear
            // 
            this.uiLabelNear.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelNear.ForeColor = System.Drawing.Color.White;
            this.uiLabelNear.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 54, 0, 0, 126, 17);
            this.uiLabelNear.Name = "uiLabelNear";
            this.uiLabelNear.TabIndex = 4;
            this.uiLabelNear.Text = "Local Unit Battery:";
            // 
            // uiProgressBarNearEndBattery
            // 
            this.uiProgressBarNearEndBattery.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.LightSlateGray, Renvaren.Drawing.FillDirection.Vertical);
            this.uiProgressBarNearEndBattery.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiProgressBarNearEndBattery.ForeColor = System.Drawing.Color.White;
            this.uiProgressBarNearEndBattery.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 71, 0, 0, 240, 20);
            this.uiProgressBarNearEndBattery.Name = "uiProgressBarNearEndBattery";
            this.uiProgressBarNearEndBattery.TabIndex = 5;
            this.uiProgressBarNearEndBattery.TextFormat = "{1:P0}  3:32 time left";
            // 
            // uiLabelFar
            // 
            this.uiLabelFar.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelFar.ForeColor = System.Drawing.Color.White;
            this.uiLabelFar.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 116, 0, 0, 144, 17);
            this.uiLabelFar.Name = "uiLabelFar";
            this.uiLabelFar.TabIndex = 6;
            this.uiLabelFar.Text = "Remote Unit Battery:";
            // 
            // uiProgressBarFarEndBattery
            // 
            this.uiProgressBarFarEndBattery.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
            this.uiProgressBarFarEndBattery.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiProgressBarFarEndBattery.ForeColor = System.Drawing.Color.White;
            this.uiProgressBarFarEndBattery.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 133, 0, 0, 240, 20);
            this.uiProgressBarFarEndBattery.Name = "uiProgressBarFarEndBattery";
            this.uiProgressBarFarEndBattery.TabIndex = 7;
            this.uiProgressBarFarEndBattery.TextFormat = "{1:P0} Charging";
            // 
            // BatteryMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "BatteryMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonRefresh;
        private Renvaren.UIElements.UIPanel uiPanelBattery;
        private Renvaren.UIElements.UILabel uiLabelBatteryTitle;
        private Renvaren.UIElements.UILabel uiLabelNear;
        private Renvaren.UIElements.UIProgressBar uiProgressBarNearEndBattery;
        private Renvaren.UIElements.UILabel uiLabelFar;
        private Renvaren.UIElements.UIProgressBar uiProgressBarFarEndBattery;
    }
}

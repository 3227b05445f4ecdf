namespace BelnoLor.Tools
{
   partial class ToolsFiberPowerMeterReading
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
         this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
         this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
         this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
         this.uiButtonBack = new Renvaren.UIElements.UIButton();
         this.uiButton2 = new Renvaren.UIElements.UIButton();
         this.uiButtonNext = new Renvaren.UIElements.UIButton();
         this.uiPanelPowerMeter = new Renvaren.UIElements.UIPanel();
         this.uiLabelPowerMeterTitle = new Renvaren.UIElements.UILabel();
         this.uiLabelPowerMeterRemarks = new Renvaren.UIElements.UILabel();
         this.uiProgressBarUpdate = new Renvaren.UIElements.UIProgressBar();
         this.uiGridPanelPowerMeterReadings = new Renvaren.UIElements.UIGridPanel();
         this.uiLabelWavelengthTitle = new Renvaren.UIElements.UILabel();
         this.uiLabelWavelength = new Renvaren.UIElements.UILabel();
         this.uiLabelAbsolutePower = new Renvaren.UIElements.UILabel();
         this.uiLabelLoss = new Renvaren.UIElements.UILabel();
         this.uiLabelAbsolutePowerTitle = new Renvaren.UIElements.UILabel();
         this.uiLabelLossTitle = new Renvaren.UIElements.UILabel();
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
         this.uiGridPanel.Children.Add(this.uiPanelPowerMeter, 0, 0);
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
         this.uiGridPanelButtonFooter.Children.Add(this.uiButtonNext, 2, 0);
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
         // uiButtonNext
         // 
         this.uiButtonNext.BorderColor = System.Drawing.Color.DarkSlateGray;
         this.uiButtonNext.ImageTransparentColor = System.Drawing.Color.Black;
         this.uiButtonNext.IsFocusable = false;
         this.uiButtonNext.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
         this.uiButtonNext.Name = "uiButtonNext";
         this.uiButtonNext.PressedBackground.BackColor = System.Drawing.Color.Transparent;
         this.uiButtonNext.TabIndex = 2;
         // 
         // uiPanelPowerMeter
         // 
         this.uiPanelPowerMeter.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
         this.uiPanelPowerMeter.BorderColor = System.Drawing.Color.Silver;
         this.uiPanelPowerMeter.BorderThickness = 2;
         this.uiPanelPowerMeter.Children.Add(this.uiLabelPowerMeterTitle);
         this.uiPanelPowerMeter.Children.Add(this.uiLabelPowerMeterRemarks);
         this.uiPanelPowerMeter.Children.Add(this.uiProgressBarUpdate);
         this.uiPanelPowerMeter.Children.Add(this.uiGridPanelPowerMeterReadings);
         this.uiPanelPowerMeter.EnableScroll = false;
         this.uiPanelPowerMeter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
         this.uiPanelPowerMeter.Name = "uiPanelPowerMeter";
         this.uiPanelPowerMeter.Padding = new Renvaren.UIElements.Thickness(2);
         this.uiPanelPowerMeter.RoundedCornerRadius = 10;
         this.uiPanelPowerMeter.TabIndex = 1;
         // 
         // uiLabelPowerMeterTitle
         // 
         this.uiLabelPowerMeterTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
         this.uiLabelPowerMeterTitle.ForeColor = System.Drawing.Color.Cyan;
         this.uiLabelPowerMeterTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 115, 20);
         this.uiLabelPowerMeterTitle.Name = "uiLabelPowerMeterTitle";
         this.uiLabelPowerMeterTitle.Text = "Power Meter";
         // 
         // uiLabelPowerMeterRemarks
         // 
         this.uiLabelPowerMeterRemarks.AutoSize = false;
         this.uiLabelPowerMeterRemarks.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 325, 0, 0, 236, 46);
         this.uiLabelPowerMeterRemarks.Name = "uiLabelPowerMeterRemarks";
         this.uiLabelPowerMeterRemarks.TabIndex = 5;
         this.uiLabelPowerMeterRemarks.Text = "The Power Readings update every two seconds.\r\nClick next to view test result";
         // 
         // uiProgressBarUpdate
         // 
         this.uiProgressBarUpdate.BarStyle = Renvaren.UIElements.ProgressBarBarStyle.MarqueeContinuous;
         this.uiProgressBarUpdate.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 276, 0, 0, 236, 20);
         this.uiProgressBarUpdate.MarqueeAnimationSpeed = 1000;
         this.uiProgressBarUpdate.MarqueeStyle = Renvaren.UIElements.ProgressBarMarqueeStyle.MoveInside;
         this.uiProgressBarUpdate.Name = "uiProgressBarUpdate";
         this.uiProgressBarUpdate.TabIndex = 6;
         this.uiProgressBarUpdate.TextFormat = "";
         // 
         // uiGridPanelPowerMeterReadings
         // 
         this.uiGridPanelPowerMeterReadings.Children.Add(this.uiLabelWavelengthTitle, 0, 0);
         this.uiGridPanelPowerMeterReadings.Children.Add(this.uiLabelWavelength, 1, 0);
         this.uiGridPanelPowerMeterReadings.Children.Add(this.uiLabelAbsolutePower, 1, 1);
         this.uiGridPanelPowerMeterReadings.Children.Add(this.uiLabelLoss, 1, 2);
         this.uiGridPanelPowerMeterReadings.Children.Add(this.uiLabelAbsolutePowerTitle, 0, 1);
         this.uiGridPanelPowerMeterReadings.Children.Add(this.uiLabelLossTitle, 0, 2);
         this.uiGridPanelPowerMeterReadings.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
         this.uiGridPanelPowerMeterReadings.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Absolute, true));
         this.uiGridPanelPowerMeterReadings.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 52, 0, 0, 236, 75);
         this.uiGridPanelPowerMeterReadings.Name = "uiGridPanelPowerMeterReadings";
         this.uiGridPanelPowerMeterReadings.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
         this.uiGridPanelPowerMeterReadings.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
         this.uiGridPanelPowerMeterReadings.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
         this.uiGridPanelPowerMeterReadings.TabIndex = 7;
         // 
         // uiLabelWavelengthTitle
         // 
         this.uiLabelWavelengthTitle.AutoSize = false;
         this.uiLabelWavelengthTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 25);
         this.uiLabelWavelengthTitle.Name = "uiLabelWavelengthTitle";
         this.uiLabelWavelengthTitle.Text = "Wavelength";
         this.uiLabelWavelengthTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
         // 
         // uiLabelWavelength
         // 
         this.uiLabelWavelength.AutoSize = false;
         this.uiLabelWavelength.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 100, 25);
         this.uiLabelWavelength.Name = "uiLabelWavelength";
         this.uiLabelWavelength.TabIndex = 1;
         this.uiLabelWavelength.Text = "850nm";
         this.uiLabelWavelength.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
         // 
         // uiLabelAbsolutePower
         // 
         this.uiLabelAbsolutePower.AutoSize = false;
         this.uiLabelAbsolutePower.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 100, 25);
         this.uiLabelAbsolutePower.Name = "uiLabelAbsolutePower";
         this.uiLabelAbsolutePower.TabIndex = 2;
         this.uiLabelAbsolutePower.Text = "-19.39 dBm";
         this.uiLabelAbsolutePower.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
         // 
         // uiLabelLoss
         // 
         this.uiLabelLoss.AutoSize = false;
         this.uiLabelLoss.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 100, 25);
         this.uiLabelLoss.Name = "uiLabelLoss";
         this.uiLabelLoss.TabIndex = 3;
         this.uiLabelLoss.Text = "19.38 dB";
         this.uiLabelLoss.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
         // 
         // uiLabelAbsolutePowerTitle
         // 
         this.uiLabelAbsolutePowerTitle.AutoSize = false;
         this.uiLabelAbsolutePowerTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 25);
         this.uiLabelAbsolutePowerTitle.Name = "uiLabelAbsolutePowerTitle";
         this.uiLabelAbsolutePowerTitle.TabIndex = 4;
         this.uiLabelAbsolutePowerTitle.Text = "AbsolutePower";
         this.uiLabelAbsolutePowerTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
         // 
         // uiLabelLossTitle
         // 
         this.uiLabelLossTitle.AutoSize = false;
         this.uiLabelLossTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 25);
         this.uiLabelLossTitle.Name = "uiLabelLossTitle";
         this.uiLabelLossTitle.TabIndex = 5;
         this.uiLabelLossTitle.Text = "Loss";
         this.uiLabelLossTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
         // 
         // ToolsFiberPowerMeterReading
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Controls.Add(this.uiElementPanelControl);
         this.Name = "ToolsFiberPowerMeterReading";
         this.Size = new System.Drawing.Size(272, 450);
         this.uiElementPanelControl.ResumeElementLayout(false);
         this.ResumeLayout(false);
      }

      private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
      private Renvaren.UIElements.UIGridPanel uiGridPanel;
      private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
      private Renvaren.UIElements.UIButton uiButtonBack;
      private Renvaren.UIElements.UIButton uiButton2;
      private Renvaren.UIElements.UIButton uiButtonNext;
      private Renvaren.UIElements.UIPanel uiPanelPowerMeter;
      private Renvaren.UIElements.UILabel uiLabelPowerMeterTitle;
      private Renvaren.UIElements.UILabel uiLabelPowerMeterRemarks;
      private Renvaren.UIElements.UIProgressBar uiProgressBarUpdate;
      private Renvaren.UIElements.UIGridPanel uiGridPanelPowerMeterReadings;
      private Renvaren.UIElements.UILabel uiLabelWavelengthTitle;
      private Renvaren.UIElements.UILabel uiLabelWavelength;
      private Renvaren.UIElements.UILabel uiLabelAbsolutePower;
      private Renvaren.UIElements.UILabel uiLabelLoss;
      private Renvaren.UIElements.UILabel uiLabelAbsolutePowerTitle;
      private Renvaren.UIElements.UILabel uiLabelLossTitle;
   }
}

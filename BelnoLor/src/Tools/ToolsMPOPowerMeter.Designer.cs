using BelnoLor.Skins;
namespace BelnoLor.Tools
{
    partial class ToolsMPOPowerMeter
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
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiButtonTableChart = new Renvaren.UIElements.UIButton();
            this.uiPanelMPOPowerMeter = new Renvaren.UIElements.UIPanel();
            this.uiLabelMPOPowerMeterTitle = new Renvaren.UIElements.UILabel();
            this.uiGridPanelMPOPowerMeterTable = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelAbsPower = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel1 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel2 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel3 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel4 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel5 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel6 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel7 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel8 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel9 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel10 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel11 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel12 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower1 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower2 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower3 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower4 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower5 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower6 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower7 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower8 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower9 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower10 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower11 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower12 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss1 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss2 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss3 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss4 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss5 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss6 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss7 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss8 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss9 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss10 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss11 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss12 = new Renvaren.UIElements.UILabel();
            this.uiImageMPOPowerMeter = new Renvaren.UIElements.UIImage();
            this.uiGridPanelLimit = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelLimitTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelLimit = new Renvaren.UIElements.UILabel();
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
            this.uiGridPanel.Children.Add(this.uiPanelMPOPowerMeter, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonTableChart, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSave.TabIndex = 1;
            // 
            // uiButtonTableChart
            // 
            this.uiButtonTableChart.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonTableChart.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonTableChart.IsFocusable = false;
            this.uiButtonTableChart.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonTableChart.Name = "uiButtonTableChart";
            this.uiButtonTableChart.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonTableChart.TabIndex = 2;
            // 
            // uiPanelMPOPowerMeter
            // 
            this.uiPanelMPOPowerMeter.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelMPOPowerMeter.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelMPOPowerMeter.BorderThickness = 2;
            this.uiPanelMPOPowerMeter.Children.Add(this.uiLabelMPOPowerMeterTitle);
            this.uiPanelMPOPowerMeter.Children.Add(this.uiGridPanelMPOPowerMeterTable);
            this.uiPanelMPOPowerMeter.Children.Add(this.uiImageMPOPowerMeter);
            this.uiPanelMPOPowerMeter.Children.Add(this.uiGridPanelLimit);
            this.uiPanelMPOPowerMeter.EnableScroll = false;
            this.uiPanelMPOPowerMeter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelMPOPowerMeter.Name = "uiPanelMPOPowerMeter";
            this.uiPanelMPOPowerMeter.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelMPOPowerMeter.RoundedCornerRadius = 10;
            this.uiPanelMPOPowerMeter.TabIndex = 1;
            // 
            // uiLabelMPOPowerMeterTitle
            // 
            this.uiLabelMPOPowerMeterTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelMPOPowerMeterTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelMPOPowerMeterTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 113, 20);
            this.uiLabelMPOPowerMeterTitle.Name = "uiLabelMPOPowerMeterTitle";
            this.uiLabelMPOPowerMeterTitle.Text = "Light Source";
            // 
            // uiGridPanelMPOPowerMeterTable
            // 
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower, 1, 0);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel, 0, 0);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel1, 0, 1);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel2, 0, 2);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel3, 0, 3);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel4, 0, 4);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel5, 0, 5);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel6, 0, 6);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel7, 0, 7);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel8, 0, 8);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel9, 0, 9);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel10, 0, 10);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel11, 0, 11);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelChannel12, 0, 12);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss, 2, 0);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower1, 1, 1);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower2, 1, 2);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower3, 1, 3);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower4, 1, 4);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower5, 1, 5);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower6, 1, 6);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower7, 1, 7);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower8, 1, 8);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower9, 1, 9);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower10, 1, 10);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower11, 1, 11);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelAbsPower12, 1, 12);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss1, 2, 1);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss2, 2, 2);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss3, 2, 3);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss4, 2, 4);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss5, 2, 5);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss6, 2, 6);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss7, 2, 7);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss8, 2, 8);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss9, 2, 9);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss10, 2, 10);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss11, 2, 11);
            this.uiGridPanelMPOPowerMeterTable.Children.Add(this.uiLabelLoss12, 2, 12);
            this.uiGridPanelMPOPowerMeterTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 69, 0, 0, 245, 288);
            this.uiGridPanelMPOPowerMeterTable.Name = "uiGridPanelMPOPowerMeterTable";
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOPowerMeterTable.TabIndex = 7;
            // 
            // uiLabelAbsPower
            // 
            this.uiLabelAbsPower.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 56, 15);
            this.uiLabelAbsPower.Name = "uiLabelAbsPower";
            this.uiLabelAbsPower.Text = "Abs Power";
            // 
            // uiLabelChannel
            // 
            this.uiLabelChannel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 48, 15);
            this.uiLabelChannel.Name = "uiLabelChannel";
            this.uiLabelChannel.TabIndex = 1;
            this.uiLabelChannel.Text = "Channels";
            // 
            // uiLabelChannel1
            // 
            this.uiLabelChannel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel1.Name = "uiLabelChannel1";
            this.uiLabelChannel1.TabIndex = 3;
            this.uiLabelChannel1.Text = "1";
            // 
            // uiLabelChannel2
            // 
            this.uiLabelChannel2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel2.Name = "uiLabelChannel2";
            this.uiLabelChannel2.TabIndex = 4;
            this.uiLabelChannel2.Text = "2";
            // 
            // uiLabelChannel3
            // 
            this.uiLabelChannel3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel3.Name = "uiLabelChannel3";
            this.uiLabelChannel3.TabIndex = 5;
            this.uiLabelChannel3.Text = "3";
            // 
            // uiLabelChannel4
            // 
            this.uiLabelChannel4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel4.Name = "uiLabelChannel4";
            this.uiLabelChannel4.TabIndex = 6;
            this.uiLabelChannel4.Text = "4";
            // 
            // uiLabelChannel5
            // 
            this.uiLabelChannel5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel5.Name = "uiLabelChannel5";
            this.uiLabelChannel5.TabIndex = 7;
            this.uiLabelChannel5.Text = "5";
            // 
            // uiLabelChannel6
            // 
            this.uiLabelChannel6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel6.Name = "uiLabelChannel6";
            this.uiLabelChannel6.TabIndex = 8;
            this.uiLabelChannel6.Text = "6";
            // 
            // uiLabelChannel7
            // 
            this.uiLabelChannel7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel7.Name = "uiLabelChannel7";
            this.uiLabelChannel7.TabIndex = 9;
            this.uiLabelChannel7.Text = "7";
            // 
            // uiLabelChannel8
            // 
            this.uiLabelChannel8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel8.Name = "uiLabelChannel8";
            this.uiLabelChannel8.TabIndex = 10;
            this.uiLabelChannel8.Text = "8";
            // 
            // uiLabelChannel9
            // 
            this.uiLabelChannel9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel9.Name = "uiLabelChannel9";
            this.uiLabelChannel9.TabIndex = 11;
            this.uiLabelChannel9.Text = "9";
            // 
            // uiLabelChannel10
            // 
            this.uiLabelChannel10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            this.uiLabelChannel10.Name = "uiLabelChannel10";
            this.uiLabelChannel10.TabIndex = 12;
            this.uiLabelChannel10.Text = "10";
            // 
            // uiLabelChannel11
            // 
            this.uiLabelChannel11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            this.uiLabelChannel11.Name = "uiLabelChannel11";
            this.uiLabelChannel11.TabIndex = 13;
            this.uiLabelChannel11.Text = "11";
            // 
            // uiLabelChannel12
            // 
            this.uiLabelChannel12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            this.uiLabelChannel12.Name = "uiLabelChannel12";
            this.uiLabelChannel12.TabIndex = 14;
            this.uiLabelChannel12.Text = "12";
            // 
            // uiLabelLoss
            // 
            this.uiLabelLoss.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss.Name = "uiLabelLoss";
            this.uiLabelLoss.TabIndex = 15;
            this.uiLabelLoss.Text = "Loss";
            // 
            // uiLabelAbsPower1
            // 
            this.uiLabelAbsPower1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower1.Name = "uiLabelAbsPower1";
            this.uiLabelAbsPower1.TabIndex = 16;
            this.uiLabelAbsPower1.Text = "0.00";
            // 
            // uiLabelAbsPower2
            // 
            this.uiLabelAbsPower2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower2.Name = "uiLabelAbsPower2";
            this.uiLabelAbsPower2.TabIndex = 17;
            this.uiLabelAbsPower2.Text = "0.00";
            // 
            // uiLabelAbsPower3
            // 
            this.uiLabelAbsPower3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower3.Name = "uiLabelAbsPower3";
            this.uiLabelAbsPower3.TabIndex = 18;
            this.uiLabelAbsPower3.Text = "0.00";
            // 
            // uiLabelAbsPower4
            // 
            this.uiLabelAbsPower4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower4.Name = "uiLabelAbsPower4";
            this.uiLabelAbsPower4.TabIndex = 19;
            this.uiLabelAbsPower4.Text = "0.00";
            // 
            // uiLabelAbsPower5
            // 
            this.uiLabelAbsPower5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower5.Name = "uiLabelAbsPower5";
            this.uiLabelAbsPower5.TabIndex = 20;
            this.uiLabelAbsPower5.Text = "0.00";
            // 
            // uiLabelAbsPower6
            // 
            this.uiLabelAbsPower6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower6.Name = "uiLabelAbsPower6";
            this.uiLabelAbsPower6.TabIndex = 21;
            this.uiLabelAbsPower6.Text = "0.00";
            // 
            // uiLabelAbsPower7
            // 
            this.uiLabelAbsPower7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower7.Name = "uiLabelAbsPower7";
            this.uiLabelAbsPower7.TabIndex = 22;
            this.uiLabelAbsPower7.Text = "0.00";
            // 
            // uiLabelAbsPower8
            // 
            this.uiLabelAbsPower8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower8.Name = "uiLabelAbsPower8";
            this.uiLabelAbsPower8.TabIndex = 23;
            this.uiLabelAbsPower8.Text = "0.00";
            // 
            // uiLabelAbsPower9
            // 
            this.uiLabelAbsPower9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower9.Name = "uiLabelAbsPower9";
            this.uiLabelAbsPower9.TabIndex = 24;
            this.uiLabelAbsPower9.Text = "0.00";
            // 
            // uiLabelAbsPower10
            // 
            this.uiLabelAbsPower10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower10.Name = "uiLabelAbsPower10";
            this.uiLabelAbsPower10.TabIndex = 25;
            this.uiLabelAbsPower10.Text = "0.00";
            // 
            // uiLabelAbsPower11
            // 
            this.uiLabelAbsPower11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower11.Name = "uiLabelAbsPower11";
            this.uiLabelAbsPower11.TabIndex = 26;
            this.uiLabelAbsPower11.Text = "0.00";
            // 
            // uiLabelAbsPower12
            // 
            this.uiLabelAbsPower12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower12.Name = "uiLabelAbsPower12";
            this.uiLabelAbsPower12.TabIndex = 27;
            this.uiLabelAbsPower12.Text = "0.00";
            // 
            // uiLabelLoss1
            // 
            this.uiLabelLoss1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss1.Name = "uiLabelLoss1";
            this.uiLabelLoss1.TabIndex = 28;
            this.uiLabelLoss1.Text = "0.00";
            // 
            // uiLabelLoss2
            // 
            this.uiLabelLoss2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss2.Name = "uiLabelLoss2";
            this.uiLabelLoss2.TabIndex = 29;
            this.uiLabelLoss2.Text = "0.00";
            // 
            // uiLabelLoss3
            // 
            this.uiLabelLoss3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss3.Name = "uiLabelLoss3";
            this.uiLabelLoss3.TabIndex = 30;
            this.uiLabelLoss3.Text = "0.00";
            // 
            // uiLabelLoss4
            // 
            this.uiLabelLoss4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss4.Name = "uiLabelLoss4";
            this.uiLabelLoss4.TabIndex = 31;
            this.uiLabelLoss4.Text = "0.00";
            // 
            // uiLabelLoss5
            // 
            this.uiLabelLoss5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss5.Name = "uiLabelLoss5";
            this.uiLabelLoss5.TabIndex = 32;
            this.uiLabelLoss5.Text = "0.00";
            // 
            // uiLabelLoss6
            // 
            this.uiLabelLoss6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss6.Name = "uiLabelLoss6";
            this.uiLabelLoss6.TabIndex = 33;
            this.uiLabelLoss6.Text = "0.00";
            // 
            // uiLabelLoss7
            // 
            this.uiLabelLoss7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss7.Name = "uiLabelLoss7";
            this.uiLabelLoss7.TabIndex = 34;
            this.uiLabelLoss7.Text = "0.00";
            // 
            // uiLabelLoss8
            // 
            this.uiLabelLoss8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss8.Name = "uiLabelLoss8";
            this.uiLabelLoss8.TabIndex = 35;
            this.uiLabelLoss8.Text = "0.00";
            // 
            // uiLabelLoss9
            // 
            this.uiLabelLoss9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss9.Name = "uiLabelLoss9";
            this.uiLabelLoss9.TabIndex = 36;
            this.uiLabelLoss9.Text = "0.00";
            // 
            // uiLabelLoss10
            // 
            this.uiLabelLoss10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss10.Name = "uiLabelLoss10";
            this.uiLabelLoss10.TabIndex = 37;
            this.uiLabelLoss10.Text = "0.00";
            // 
            // uiLabelLoss11
            // 
            this.uiLabelLoss11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss11.Name = "uiLabelLoss11";
            this.uiLabelLoss11.TabIndex = 38;
            this.uiLabelLoss11.Text = "0.00";
            // 
            // uiLabelLoss12
            // 
            this.uiLabelLoss12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss12.Name = "uiLabelLoss12";
            this.uiLabelLoss12.TabIndex = 39;
            this.uiLabelLoss12.Text = "0.00";
            // 
            // uiImageMPOPowerMeter
            // 
            this.uiImageMPOPowerMeter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 92, 69, 0, 0, 162, 288);
            this.uiImageMPOPowerMeter.Name = "uiImageMPOPowerMeter";
            this.uiImageMPOPowerMeter.TabIndex = 8;
            this.uiImageMPOPowerMeter.Visible = false;
            // 
            // uiGridPanelLimit
            // 
            this.uiGridPanelLimit.Children.Add(this.uiLabelLimitTitle, 0, 0);
            this.uiGridPanelLimit.Children.Add(this.uiLabelLimit, 1, 0);
            this.uiGridPanelLimit.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimit.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 37, 0, 0, 245, 27);
            this.uiGridPanelLimit.Name = "uiGridPanelLimit";
            this.uiGridPanelLimit.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimit.TabIndex = 9;
            // 
            // uiLabelLimitTitle
            // 
            this.uiLabelLimitTitle.AutoSize = false;
            this.uiLabelLimitTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 27);
            this.uiLabelLimitTitle.Name = "uiLabelLimitTitle";
            this.uiLabelLimitTitle.Text = "Limit:";
            this.uiLabelLimitTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            // 
            // uiLabelLimit
            // 
            this.uiLabelLimit.AutoSize = false;
            this.uiLabelLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 122, 27);
            this.uiLabelLimit.Name = "uiLabelLimit";
            this.uiLabelLimit.TabIndex = 1;
            this.uiLabelLimit.Text = "1.50 dB";
            this.uiLabelLimit.TextAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            // 
            // ToolsMPOPowerMeter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsMPOPowerMeter";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButtonSave;
        private Renvaren.UIElements.UIButton uiButtonTableChart;
        private Renvaren.UIElements.UIPanel uiPanelMPOPowerMeter;
        private Renvaren.UIElements.UILabel uiLabelMPOPowerMeterTitle;
        private Renvaren.UIElements.UIGridPanel uiGridPanelMPOPowerMeterTable;
        private Renvaren.UIElements.UILabel uiLabelAbsPower;
        private Renvaren.UIElements.UILabel uiLabelChannel;
        private Renvaren.UIElements.UILabel uiLabelChannel1;
        private Renvaren.UIElements.UILabel uiLabelChannel2;
        private Renvaren.UIElements.UILabel uiLabelChannel3;
        private Renvaren.UIElements.UILabel uiLabelChannel4;
        private Renvaren.UIElements.UILabel uiLabelChannel5;
        private Renvaren.UIElements.UILabel uiLabelChannel6;
        private Renvaren.UIElements.UILabel uiLabelChannel7;
        private Renvaren.UIElements.UILabel uiLabelChannel8;
        private Renvaren.UIElements.UILabel uiLabelChannel9;
        private Renvaren.UIElements.UILabel uiLabelChannel10;
        private Renvaren.UIElements.UILabel uiLabelChannel11;
        private Renvaren.UIElements.UILabel uiLabelChannel12;
        private Renvaren.UIElements.UILabel uiLabelLoss;
        private Renvaren.UIElements.UILabel uiLabelAbsPower1;
        private Renvaren.UIElements.UILabel uiLabelAbsPower2;
        private Renvaren.UIElements.UILabel uiLabelAbsPower3;
        private Renvaren.UIElements.UILabel uiLabelAbsPower4;
        private Renvaren.UIElements.UILabel uiLabelAbsPower5;
        private Renvaren.UIElements.UILabel uiLabelAbsPower6;
        private Renvaren.UIElements.UILabel uiLabelAbsPower7;
        private Renvaren.UIElements.UILabel uiLabelAbsPower8;
        private Renvaren.UIElements.UILabel uiLabelAbsPower9;
        private Renvaren.UIElements.UILabel uiLabelAbsPower10;
        private Renvaren.UIElements.UILabel uiLabelAbsPower11;
        private Renvaren.UIElements.UILabel uiLabelAbsPower12;
        private Renvaren.UIElements.UILabel uiLabelLoss1;
        private Renvaren.UIElements.UILabel uiLabelLoss2;
        private Renvaren.UIElements.UILabel uiLabelLoss3;
        private Renvaren.UIElements.UILabel uiLabelLoss4;
        private Renvaren.UIElements.UILabel uiLabelLoss5;
        private Renvaren.UIElements.UILabel uiLabelLoss6;
        private Renvaren.UIElements.UILabel uiLabelLoss7;
        private Renvaren.UIElements.UILabel uiLabelLoss8;
        private Renvaren.UIElements.UILabel uiLabelLoss9;
        private Renvaren.UIElements.UILabel uiLabelLoss10;
        private Renvaren.UIElements.UILabel uiLabelLoss11;
        private Renvaren.UIElements.UILabel uiLabelLoss12;
        private Renvaren.UIElements.UIImage uiImageMPOPowerMeter;
        private Renvaren.UIElements.UIGridPanel uiGridPanelLimit;
        private Renvaren.UIElements.UILabel uiLabelLimitTitle;
        private Renvaren.UIElements.UILabel uiLabelLimit;
    }
}

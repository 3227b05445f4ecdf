using Renvaren.UIElements;
namespace BelnoLor.Autotest
{
    partial class LocatorCharting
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
            this.uiGridPanelFooterButton = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiBtnPeakDetector = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelLocatorChart = new Renvaren.UIElements.UIPanel();
            this.uiLocatorChart = new Renvaren.UICharts.UIChart();
            this.uiPanel1 = new Renvaren.UIElements.UIPanel();
            this.uiImagePassOrFail = new Renvaren.UIElements.UIImage();
            this.uiLabelTitle = new Renvaren.UIElements.UILabel();
            this.uiScrollBarXZoom = new Renvaren.UIElements.UIScrollBar();
            this.uiBtnZoomOut = new Renvaren.UIElements.UIButton();
            this.uiBtnZoomIn = new Renvaren.UIElements.UIButton();
            this.uiPanel2 = new Renvaren.UIElements.UIPanel();
            this.uiCheckBox00 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBox10 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBox01 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBox11 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBox02 = new Renvaren.UIElements.UICheckBox();
            this.uiCheckBox12 = new Renvaren.UIElements.UICheckBox();
            this.imgL00 = new Renvaren.UIElements.UIImage();
            this.imgR00 = new Renvaren.UIElements.UIImage();
            this.imgR01 = new Renvaren.UIElements.UIImage();
            this.imgL01 = new Renvaren.UIElements.UIImage();
            this.imgR02 = new Renvaren.UIElements.UIImage();
            this.imgL02 = new Renvaren.UIElements.UIImage();
            this.imgR10 = new Renvaren.UIElements.UIImage();
            this.imgL10 = new Renvaren.UIElements.UIImage();
            this.imgR11 = new Renvaren.UIElements.UIImage();
            this.imgL11 = new Renvaren.UIElements.UIImage();
            this.imgR12 = new Renvaren.UIElements.UIImage();
            this.imgL12 = new Renvaren.UIElements.UIImage();
            this.uiLabelPairs0 = new Renvaren.UIElements.UILabel();
            this.uiLabelPairs1 = new Renvaren.UIElements.UILabel();
            this.uiLabelLR0 = new Renvaren.UIElements.UILabel();
            this.uiLabelLR1 = new Renvaren.UIElements.UILabel();
            this.uilblData = new Renvaren.UIElements.UILabel();
            this.uilblXAxis = new Renvaren.UIElements.UILabel();
            this.uilblStartX = new Renvaren.UIElements.UILabel();
            this.uilblEndX = new Renvaren.UIElements.UILabel();
            this.uiPanelCustomProfiles = new Renvaren.UIElements.UIPanel();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelFooterButton, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelFooterButton
            // 
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiBtnPeakDetector, 1, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
            this.uiGridPanelFooterButton.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonSave.ForeColor = System.Drawing.Color.White;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            // 
            // uiBtnPeakDetector
            // 
            this.uiBtnPeakDetector.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiBtnPeakDetector.ForeColor = System.Drawing.Color.White;
            this.uiBtnPeakDetector.IsFocusable = false;
            this.uiBtnPeakDetector.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiBtnPeakDetector.Name = "uiBtnPeakDetector";
            this.uiBtnPeakDetector.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ForeColor = System.Drawing.Color.White;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            this.uiButtonBack.TextImageRelation = Renvaren.UIElements.TextImageRelation.Overlay;
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiPanelLocatorChart, 0, 0);
            this.uiGridPanelBody.Children.Add(this.uiPanelCustomProfiles, 0, 1);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(0D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiPanelLocatorChart
            // 
            this.uiPanelLocatorChart.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelLocatorChart.BorderThickness = 2;
            this.uiPanelLocatorChart.Children.Add(this.uiLocatorChart);
            this.uiPanelLocatorChart.Children.Add(this.uiPanel1);
            this.uiPanelLocatorChart.Children.Add(this.uiPanel2);
            this.uiPanelLocatorChart.Children.Add(this.uilblData);
            this.uiPanelLocatorChart.Children.Add(this.uilblXAxis);
            this.uiPanelLocatorChart.Children.Add(this.uilblStartX);
            this.uiPanelLocatorChart.Children.Add(this.uilblEndX);
            this.uiPanelLocatorChart.EnableScroll = false;
            this.uiPanelLocatorChart.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelLocatorChart.Name = "uiPanelLocatorChart";
            this.uiPanelLocatorChart.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelLocatorChart.RoundedCornerRadius = 10;
            this.uiPanelLocatorChart.TabIndex = 1;
            // 
            // uiLocatorChart
            // 
            this.uiLocatorChart.AxisSecondaryY.DisplayType = Renvaren.UICharts.AxisDisplay.Values;
            this.uiLocatorChart.AxisSecondaryY.Grids.MinorColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.uiLocatorChart.AxisSecondaryY.Labels.DisplayType = Renvaren.UICharts.AxisLabelDisplay.Everywhere;
            this.uiLocatorChart.AxisSecondaryY.OverhangType = Renvaren.UICharts.OverhangType.Pixels10;
            this.uiLocatorChart.AxisX.HighlightCrossLineValue = false;
            this.uiLocatorChart.AxisX.Labels.DisplayType = Renvaren.UICharts.AxisLabelDisplay.Everywhere;
            this.uiLocatorChart.AxisX.Labels.ForeColor = System.Drawing.Color.White;
            this.uiLocatorChart.AxisX.Scroller.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.Beginning;
            this.uiLocatorChart.AxisX.Scroller.BorderThickness = 0;
            this.uiLocatorChart.AxisX.Scroller.ButtonSize = 0;
            this.uiLocatorChart.AxisX.Scroller.DownButton.Visible = false;
            this.uiLocatorChart.AxisX.Scroller.RepeatDelay = 0;
            this.uiLocatorChart.AxisX.Scroller.RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.None;
            this.uiLocatorChart.AxisX.Scroller.UpButton.Visible = false;
            this.uiLocatorChart.AxisY.Labels.ForeColor = System.Drawing.Color.White;
            this.uiLocatorChart.AxisY.RangeMode = Renvaren.UICharts.RangeMode.FixedRange;
            this.uiLocatorChart.AxisY.TotalRange = new Renvaren.UICharts.ValueRange(0D, 10D);
            this.uiLocatorChart.BackColor = System.Drawing.Color.Transparent;
            this.uiLocatorChart.CrossLines.DisplayType = Renvaren.UICharts.CrossLinesDisplayType.OnPositions;
            this.uiLocatorChart.CrossLines.Type = Renvaren.UICharts.CrossLinesType.Vertical;
            this.uiLocatorChart.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 2, 70, 0, 0, 254, 132);
            this.uiLocatorChart.Name = "uiLocatorChart";
            // 
            // uiPanel1
            // 
            this.uiPanel1.BorderColor = System.Drawing.SystemColors.Info;
            this.uiPanel1.BorderThickness = 1;
            this.uiPanel1.Children.Add(this.uiImagePassOrFail);
            this.uiPanel1.Children.Add(this.uiLabelTitle);
            this.uiPanel1.Children.Add(this.uiScrollBarXZoom);
            this.uiPanel1.Children.Add(this.uiBtnZoomOut);
            this.uiPanel1.Children.Add(this.uiBtnZoomIn);
            this.uiPanel1.EnableScroll = false;
            this.uiPanel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -2, 0, 0, 0, 269, 53);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Padding = new Renvaren.UIElements.Thickness(4);
            this.uiPanel1.RoundedCornerRadius = 15;
            this.uiPanel1.TabIndex = 2;
            // 
            // uiImagePassOrFail
            // 
            this.uiImagePassOrFail.BorderColor = System.Drawing.SystemColors.HighlightText;
            this.uiImagePassOrFail.BorderThickness = 1;
            this.uiImagePassOrFail.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Zoom;
            this.uiImagePassOrFail.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImagePassOrFail.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 6, 7, 0, 0, 28, 27);
            this.uiImagePassOrFail.Name = "uiImagePassOrFail";
            // 
            // uiLabelTitle
            // 
            this.uiLabelTitle.BorderColor = System.Drawing.SystemColors.HighlightText;
            this.uiLabelTitle.BorderThickness = 1;
            this.uiLabelTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 39, 9, 0, 0, 54, 17);
            this.uiLabelTitle.Name = "uiLabelTitle";
            this.uiLabelTitle.TabIndex = 1;
            this.uiLabelTitle.Text = "Title Here";
            // 
            // uiScrollBarXZoom
            // 
            this.uiScrollBarXZoom.BackColor = System.Drawing.Color.FromArgb(192, 224, 255);
            this.uiScrollBarXZoom.BorderColor = System.Drawing.Color.Transparent;
            this.uiScrollBarXZoom.ButtonSize = 30;
            this.uiScrollBarXZoom.DownButton.BorderColor = System.Drawing.Color.Gray;
            this.uiScrollBarXZoom.DownButton.BorderThickness = 1;
            this.uiScrollBarXZoom.LargeChange = 1;
            this.uiScrollBarXZoom.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 154, 9, 0, 0, 75, 21);
            this.uiScrollBarXZoom.MaximalThumbSize = 50;
            this.uiScrollBarXZoom.Maximum = 5;
            this.uiScrollBarXZoom.MinimalThumbSize = 5;
            this.uiScrollBarXZoom.Name = "uiScrollBarXZoom";
            this.uiScrollBarXZoom.TabIndex = 2;
            this.uiScrollBarXZoom.Thumb.BackColor = System.Drawing.Color.Silver;
            this.uiScrollBarXZoom.UpButton.BorderColor = System.Drawing.Color.Gray;
            this.uiScrollBarXZoom.UpButton.BorderThickness = 1;
            this.uiScrollBarXZoom.Visible = false;
            // 
            // uiBtnZoomOut
            // 
            this.uiBtnZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.uiBtnZoomOut.BorderColor = System.Drawing.SystemColors.HighlightText;
            this.uiBtnZoomOut.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 128, 4, 0, 0, 33, 33);
            this.uiBtnZoomOut.Name = "uiBtnZoomOut";
            this.uiBtnZoomOut.TabIndex = 3;
            // 
            // uiBtnZoomIn
            // 
            this.uiBtnZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.uiBtnZoomIn.BorderColor = System.Drawing.SystemColors.HighlightText;
            this.uiBtnZoomIn.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 217, 4, 0, 0, 33, 33);
            this.uiBtnZoomIn.Name = "uiBtnZoomIn";
            this.uiBtnZoomIn.TabIndex = 4;
            // 
            // uiPanel2
            // 
            this.uiPanel2.BorderColor = System.Drawing.Color.Black;
            this.uiPanel2.BorderThickness = 1;
            this.uiPanel2.Children.Add(this.uiCheckBox00);
            this.uiPanel2.Children.Add(this.uiCheckBox10);
            this.uiPanel2.Children.Add(this.uiCheckBox01);
            this.uiPanel2.Children.Add(this.uiCheckBox11);
            this.uiPanel2.Children.Add(this.uiCheckBox02);
            this.uiPanel2.Children.Add(this.uiCheckBox12);
            this.uiPanel2.Children.Add(this.imgL00);
            this.uiPanel2.Children.Add(this.imgR00);
            this.uiPanel2.Children.Add(this.imgR01);
            this.uiPanel2.Children.Add(this.imgL01);
            this.uiPanel2.Children.Add(this.imgR02);
            this.uiPanel2.Children.Add(this.imgL02);
            this.uiPanel2.Children.Add(this.imgR10);
            this.uiPanel2.Children.Add(this.imgL10);
            this.uiPanel2.Children.Add(this.imgR11);
            this.uiPanel2.Children.Add(this.imgL11);
            this.uiPanel2.Children.Add(this.imgR12);
            this.uiPanel2.Children.Add(this.imgL12);
            this.uiPanel2.Children.Add(this.uiLabelPairs0);
            this.uiPanel2.Children.Add(this.uiLabelPairs1);
            this.uiPanel2.Children.Add(this.uiLabelLR0);
            this.uiPanel2.Children.Add(this.uiLabelLR1);
            this.uiPanel2.EnableScroll = false;
            this.uiPanel2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -2, 217, 0, 0, 270, 171);
            this.uiPanel2.Name = "uiPanel2";
            this.uiPanel2.Padding = new Renvaren.UIElements.Thickness(3);
            this.uiPanel2.RoundedCornerRadius = 10;
            this.uiPanel2.TabIndex = 3;
            // 
            // uiCheckBox00
            // 
            this.uiCheckBox00.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 41, 0, 0, 97, 29);
            this.uiCheckBox00.Name = "uiCheckBox00";
            this.uiCheckBox00.TabIndex = 22;
            this.uiCheckBox00.Text = "uiCheckBox1";
            // 
            // uiCheckBox10
            // 
            this.uiCheckBox10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 130, 41, 0, 0, 97, 29);
            this.uiCheckBox10.Name = "uiCheckBox10";
            this.uiCheckBox10.TabIndex = 1;
            this.uiCheckBox10.Text = "uiCheckBox1";
            // 
            // uiCheckBox01
            // 
            this.uiCheckBox01.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 80, 0, 0, 97, 29);
            this.uiCheckBox01.Name = "uiCheckBox01";
            this.uiCheckBox01.TabIndex = 2;
            this.uiCheckBox01.Text = "uiCheckBox1";
            // 
            // uiCheckBox11
            // 
            this.uiCheckBox11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 130, 80, 0, 0, 97, 29);
            this.uiCheckBox11.Name = "uiCheckBox11";
            this.uiCheckBox11.TabIndex = 3;
            this.uiCheckBox11.Text = "uiCheckBox1";
            // 
            // uiCheckBox02
            // 
            this.uiCheckBox02.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 118, 0, 0, 97, 29);
            this.uiCheckBox02.Name = "uiCheckBox02";
            this.uiCheckBox02.TabIndex = 4;
            this.uiCheckBox02.Text = "uiCheckBox1";
            // 
            // uiCheckBox12
            // 
            this.uiCheckBox12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 130, 118, 0, 0, 97, 29);
            this.uiCheckBox12.Name = "uiCheckBox12";
            this.uiCheckBox12.TabIndex = 5;
            this.uiCheckBox12.Text = "uiCheckBox1";
            // 
            // imgL00
            // 
            this.imgL00.BorderThickness = 1;
            this.imgL00.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 89, 42, 0, 0, 24, 25);
            this.imgL00.Name = "imgL00";
            this.imgL00.TabIndex = 6;
            // 
            // imgR00
            // 
            this.imgR00.BorderThickness = 1;
            this.imgR00.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 109, 42, 0, 0, 24, 25);
            this.imgR00.Name = "imgR00";
            this.imgR00.TabIndex = 7;
            // 
            // imgR01
            // 
            this.imgR01.BorderThickness = 1;
            this.imgR01.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 108, 81, 0, 0, 24, 25);
            this.imgR01.Name = "imgR01";
            this.imgR01.TabIndex = 8;
            // 
            // imgL01
            // 
            this.imgL01.BorderThickness = 1;
            this.imgL01.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 88, 81, 0, 0, 24, 25);
            this.imgL01.Name = "imgL01";
            this.imgL01.TabIndex = 9;
            // 
            // imgR02
            // 
            this.imgR02.BorderThickness = 1;
            this.imgR02.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 109, 122, 0, 0, 24, 25);
            this.imgR02.Name = "imgR02";
            this.imgR02.TabIndex = 10;
            // 
            // imgL02
            // 
            this.imgL02.BorderThickness = 1;
            this.imgL02.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 89, 122, 0, 0, 24, 25);
            this.imgL02.Name = "imgL02";
            this.imgL02.TabIndex = 11;
            // 
            // imgR10
            // 
            this.imgR10.BorderThickness = 1;
            this.imgR10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 238, 42, 0, 0, 24, 25);
            this.imgR10.Name = "imgR10";
            this.imgR10.TabIndex = 12;
            // 
            // imgL10
            // 
            this.imgL10.BorderThickness = 1;
            this.imgL10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 218, 42, 0, 0, 24, 25);
            this.imgL10.Name = "imgL10";
            this.imgL10.TabIndex = 13;
            // 
            // imgR11
            // 
            this.imgR11.BorderThickness = 1;
            this.imgR11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 238, 82, 0, 0, 24, 25);
            this.imgR11.Name = "imgR11";
            this.imgR11.TabIndex = 14;
            // 
            // imgL11
            // 
            this.imgL11.BorderThickness = 1;
            this.imgL11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 218, 82, 0, 0, 24, 25);
            this.imgL11.Name = "imgL11";
            this.imgL11.TabIndex = 15;
            // 
            // imgR12
            // 
            this.imgR12.BorderThickness = 1;
            this.imgR12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 238, 122, 0, 0, 24, 25);
            this.imgR12.Name = "imgR12";
            this.imgR12.TabIndex = 16;
            // 
            // imgL12
            // 
            this.imgL12.BorderThickness = 1;
            this.imgL12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 218, 122, 0, 0, 24, 25);
            this.imgL12.Name = "imgL12";
            this.imgL12.TabIndex = 17;
            // 
            // uiLabelPairs0
            // 
            this.uiLabelPairs0.ForeColor = System.Drawing.Color.White;
            this.uiLabelPairs0.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 11, 0, 0, 26, 15);
            this.uiLabelPairs0.Name = "uiLabelPairs0";
            this.uiLabelPairs0.TabIndex = 18;
            this.uiLabelPairs0.Text = "Pairs";
            // 
            // uiLabelPairs1
            // 
            this.uiLabelPairs1.ForeColor = System.Drawing.Color.White;
            this.uiLabelPairs1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 137, 11, 0, 0, 26, 15);
            this.uiLabelPairs1.Name = "uiLabelPairs1";
            this.uiLabelPairs1.TabIndex = 19;
            this.uiLabelPairs1.Text = "Pairs";
            // 
            // uiLabelLR0
            // 
            this.uiLabelLR0.AutoSize = false;
            this.uiLabelLR0.ForeColor = System.Drawing.Color.White;
            this.uiLabelLR0.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 57, 11, 0, 0, 73, 15);
            this.uiLabelLR0.Name = "uiLabelLR0";
            this.uiLabelLR0.TabIndex = 20;
            this.uiLabelLR0.Text = "Local/Remote";
            this.uiLabelLR0.TextAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            // 
            // uiLabelLR1
            // 
            this.uiLabelLR1.AutoSize = false;
            this.uiLabelLR1.ForeColor = System.Drawing.Color.White;
            this.uiLabelLR1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 179, 11, 0, 0, 73, 15);
            this.uiLabelLR1.Name = "uiLabelLR1";
            this.uiLabelLR1.TabIndex = 21;
            this.uiLabelLR1.Text = "Local/Remote";
            this.uiLabelLR1.TextAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            // 
            // uilblData
            // 
            this.uilblData.AutoSize = false;
            this.uilblData.ForeColor = System.Drawing.Color.White;
            this.uilblData.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 2, 55, 0, 0, 133, 15);
            this.uilblData.Name = "uilblData";
            this.uilblData.TabIndex = 5;
            this.uilblData.Text = "data";
            // 
            // uilblXAxis
            // 
            this.uilblXAxis.AutoSize = false;
            this.uilblXAxis.ForeColor = System.Drawing.Color.White;
            this.uilblXAxis.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 148, 55, 0, 0, 110, 15);
            this.uilblXAxis.Name = "uilblXAxis";
            this.uilblXAxis.TabIndex = 1;
            this.uilblXAxis.Text = "xaxis";
            // 
            // uilblStartX
            // 
            this.uilblStartX.ForeColor = System.Drawing.Color.White;
            this.uilblStartX.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 4, 197, 0, 0, 44, 15);
            this.uilblStartX.Name = "uilblStartX";
            this.uilblStartX.TabIndex = 6;
            this.uilblStartX.Text = "uiLabel1";
            // 
            // uilblEndX
            // 
            this.uilblEndX.ForeColor = System.Drawing.Color.White;
            this.uilblEndX.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 204, 197, 0, 0, 44, 15);
            this.uilblEndX.Name = "uilblEndX";
            this.uilblEndX.TabIndex = 7;
            this.uilblEndX.Text = "uiLabel2";
            // 
            // uiPanelCustomProfiles
            // 
            this.uiPanelCustomProfiles.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelCustomProfiles.BorderThickness = 2;
            this.uiPanelCustomProfiles.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 0, 0);
            this.uiPanelCustomProfiles.Name = "uiPanelCustomProfiles";
            this.uiPanelCustomProfiles.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelCustomProfiles.RoundedCornerRadius = 10;
            this.uiPanelCustomProfiles.TabIndex = 2;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // LocatorCharting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "LocatorCharting";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.UIPanel uiPanelCustomProfiles;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelFooterButton;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIButton uiButtonSave;
        private Renvaren.UIElements.UIButton uiBtnPeakDetector;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
        private Renvaren.UIElements.UIPanel uiPanelLocatorChart;
        private Renvaren.UICharts.UIChart uiLocatorChart;
        private Renvaren.UIElements.UIPanel uiPanel1;
        private Renvaren.UIElements.UIImage uiImagePassOrFail;
        private Renvaren.UIElements.UILabel uiLabelTitle;
        private Renvaren.UIElements.UIScrollBar uiScrollBarXZoom;
        private Renvaren.UIElements.UIPanel uiPanel2;
        private Renvaren.UIElements.UICheckBox uiCheckBox00;
        private Renvaren.UIElements.UICheckBox uiCheckBox10;
        private Renvaren.UIElements.UICheckBox uiCheckBox01;
        private Renvaren.UIElements.UICheckBox uiCheckBox11;
        private Renvaren.UIElements.UICheckBox uiCheckBox02;
        private Renvaren.UIElements.UICheckBox uiCheckBox12;
        private Renvaren.UIElements.UIImage imgL00;
        private Renvaren.UIElements.UIImage imgR00;
        private Renvaren.UIElements.UIImage imgR01;
        private Renvaren.UIElements.UIImage imgL01;
        private Renvaren.UIElements.UIImage imgR02;
        private Renvaren.UIElements.UIImage imgL02;
        private Renvaren.UIElements.UIImage imgR10;
        private Renvaren.UIElements.UIImage imgL10;
        private Renvaren.UIElements.UIImage imgR11;
        private Renvaren.UIElements.UIImage imgL11;
        private Renvaren.UIElements.UIImage imgR12;
        private Renvaren.UIElements.UIImage imgL12;
        private Renvaren.UIElements.UILabel uiLabelPairs0;
        private Renvaren.UIElements.UILabel uiLabelPairs1;
        private Renvaren.UIElements.UILabel uiLabelLR0;
        private Renvaren.UIElements.UILabel uiLabelLR1;
        private Renvaren.UIElements.UILabel uilblData;
        private Renvaren.UIElements.UILabel uilblXAxis;
        private Renvaren.UIElements.UILabel uilblStartX;
        private Renvaren.UIElements.UILabel uilblEndX;
        private Renvaren.UIElements.UIButton uiBtnZoomOut;
        private Renvaren.UIElements.UIButton uiBtnZoomIn;
    }
}

namespace BelnoLor.Autotest
{
    partial class AutotestFiberLossResult
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonSave;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
        private Renvaren.UIElements.UIGridPanel uiGridPanelResistance;
        private Renvaren.UIElements.UILabel uiLabelFiber1Title;
        private Renvaren.UIElements.UILabel uiLabelWavelengthTitle;
        private Renvaren.UIElements.UILabel uiLabelX0Y0;
        private Renvaren.UIElements.UILabel uiLabelX0Y1;
        private Renvaren.UIElements.UILabel uiLabelX0Y2;
        private Renvaren.UIElements.UILabel uiLabelX1Y0;
        private Renvaren.UIElements.UILabel uiLabelX1Y1;
        private Renvaren.UIElements.UILabel uiLabelX1Y2;
        private Renvaren.UIElements.UILabel uiLabelX2Y0;
        private Renvaren.UIElements.UILabel uiLabelFiber2Title;
        private Renvaren.UIElements.UILabel uiLabelX2Y1;
        private Renvaren.UIElements.UILabel uiLabelX2Y2;
        private Renvaren.UIElements.UIPanel uipanelImage;
        private UiImagePanelFiber uiImagePanelFiber1;
        private Renvaren.UIElements.UILabel uiLabelX0Y3;
        private Renvaren.UIElements.UILabel uiLabelX1Y3;
        private Renvaren.UIElements.UILabel uiLabelX2Y3;
        private Autotest.AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelResistance = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelFiber1Title = new Renvaren.UIElements.UILabel();
            this.uiLabelWavelengthTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelX0Y0 = new Renvaren.UIElements.UILabel();
            this.uiLabelX0Y1 = new Renvaren.UIElements.UILabel();
            this.uiLabelX0Y2 = new Renvaren.UIElements.UILabel();
            this.uiLabelX1Y0 = new Renvaren.UIElements.UILabel();
            this.uiLabelX1Y1 = new Renvaren.UIElements.UILabel();
            this.uiLabelX1Y2 = new Renvaren.UIElements.UILabel();
            this.uiLabelX2Y0 = new Renvaren.UIElements.UILabel();
            this.uiLabelFiber2Title = new Renvaren.UIElements.UILabel();
            this.uiLabelX2Y1 = new Renvaren.UIElements.UILabel();
            this.uiLabelX2Y2 = new Renvaren.UIElements.UILabel();
            this.uiLabelX0Y3 = new Renvaren.UIElements.UILabel();
            this.uiLabelX1Y3 = new Renvaren.UIElements.UILabel();
            this.uiLabelX2Y3 = new Renvaren.UIElements.UILabel();
            this.uipanelImage = new Renvaren.UIElements.UIPanel();
            this.uiImagePanelFiber1 = new BelnoLor.Autotest.UiImagePanelFiber();
            this.autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiImagePanelFiber1.SuspendLayout();
            this.autoTestHeaderPanelCommon.SuspendLayout();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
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
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiGridPanelResistance, 0, 2);
            this.uiGridPanelBody.Children.Add(this.uipanelImage, 0, 1);
            this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(90D, Renvaren.UIElements.GridLineValueType.Absolute));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(40D));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiGridPanelResistance
            // 
            this.uiGridPanelResistance.BorderColor = System.Drawing.Color.Silver;
            this.uiGridPanelResistance.Children.Add(this.uiLabelFiber1Title, 1, 0);
            this.uiGridPanelResistance.Children.Add(this.uiLabelWavelengthTitle, 0, 0);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX0Y0, 0, 1);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX0Y1, 0, 2);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX0Y2, 0, 3);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX1Y0, 1, 1);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX1Y1, 1, 2);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX1Y2, 1, 3);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX2Y0, 2, 1);
            this.uiGridPanelResistance.Children.Add(this.uiLabelFiber2Title, 2, 0);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX2Y1, 2, 2);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX2Y2, 2, 3);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX0Y3, 0, 4);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX1Y3, 1, 4);
            this.uiGridPanelResistance.Children.Add(this.uiLabelX2Y3, 2, 4);
            this.uiGridPanelResistance.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.EnableScroll = false;
            this.uiGridPanelResistance.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 57, 0, 0, 272, 123);
            this.uiGridPanelResistance.Name = "uiGridPanelResistance";
            this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D));
            this.uiGridPanelResistance.TabIndex = 7;
            // 
            // uiLabelFiber1Title
            // 
            this.uiLabelFiber1Title.AutoSize = false;
            this.uiLabelFiber1Title.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelFiber1Title.BorderThickness = 1;
            this.uiLabelFiber1Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelFiber1Title.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelFiber1Title.Name = "uiLabelFiber1Title";
            this.uiLabelFiber1Title.Text = "Fiber 1";
            this.uiLabelFiber1Title.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelWavelengthTitle
            // 
            this.uiLabelWavelengthTitle.AutoSize = false;
            this.uiLabelWavelengthTitle.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelWavelengthTitle.BorderThickness = 1;
            this.uiLabelWavelengthTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelWavelengthTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelWavelengthTitle.Name = "uiLabelWavelengthTitle";
            this.uiLabelWavelengthTitle.TabIndex = 1;
            this.uiLabelWavelengthTitle.Text = "1310nm";
            this.uiLabelWavelengthTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX0Y0
            // 
            this.uiLabelX0Y0.AutoSize = false;
            this.uiLabelX0Y0.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX0Y0.BorderThickness = 1;
            this.uiLabelX0Y0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelX0Y0.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            this.uiLabelX0Y0.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX0Y0.Name = "uiLabelX0Y0";
            this.uiLabelX0Y0.TabIndex = 2;
            this.uiLabelX0Y0.Text = "Loss";
            this.uiLabelX0Y0.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX0Y1
            // 
            this.uiLabelX0Y1.AutoSize = false;
            this.uiLabelX0Y1.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX0Y1.BorderThickness = 1;
            this.uiLabelX0Y1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelX0Y1.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            this.uiLabelX0Y1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX0Y1.Name = "uiLabelX0Y1";
            this.uiLabelX0Y1.TabIndex = 3;
            this.uiLabelX0Y1.Text = "Limit";
            this.uiLabelX0Y1.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX0Y2
            // 
            this.uiLabelX0Y2.AutoSize = false;
            this.uiLabelX0Y2.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX0Y2.BorderThickness = 1;
            this.uiLabelX0Y2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelX0Y2.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            this.uiLabelX0Y2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX0Y2.Name = "uiLabelX0Y2";
            this.uiLabelX0Y2.TabIndex = 4;
            this.uiLabelX0Y2.Text = "Margin";
            this.uiLabelX0Y2.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX1Y0
            // 
            this.uiLabelX1Y0.AutoSize = false;
            this.uiLabelX1Y0.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX1Y0.BorderThickness = 1;
            this.uiLabelX1Y0.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX1Y0.Name = "uiLabelX1Y0";
            this.uiLabelX1Y0.TabIndex = 7;
            this.uiLabelX1Y0.Text = "1.50 dB";
            this.uiLabelX1Y0.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX1Y1
            // 
            this.uiLabelX1Y1.AutoSize = false;
            this.uiLabelX1Y1.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX1Y1.BorderThickness = 1;
            this.uiLabelX1Y1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX1Y1.Name = "uiLabelX1Y1";
            this.uiLabelX1Y1.TabIndex = 8;
            this.uiLabelX1Y1.Text = "1.50 dB";
            this.uiLabelX1Y1.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX1Y2
            // 
            this.uiLabelX1Y2.AutoSize = false;
            this.uiLabelX1Y2.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX1Y2.BorderThickness = 1;
            this.uiLabelX1Y2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX1Y2.Name = "uiLabelX1Y2";
            this.uiLabelX1Y2.TabIndex = 9;
            this.uiLabelX1Y2.Text = "1.50 dB";
            this.uiLabelX1Y2.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX2Y0
            // 
            this.uiLabelX2Y0.AutoSize = false;
            this.uiLabelX2Y0.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX2Y0.BorderThickness = 1;
            this.uiLabelX2Y0.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX2Y0.Name = "uiLabelX2Y0";
            this.uiLabelX2Y0.TabIndex = 10;
            this.uiLabelX2Y0.Text = "1.50 dB";
            this.uiLabelX2Y0.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelFiber2Title
            // 
            this.uiLabelFiber2Title.AutoSize = false;
            this.uiLabelFiber2Title.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelFiber2Title.BorderThickness = 1;
            this.uiLabelFiber2Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelFiber2Title.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelFiber2Title.Name = "uiLabelFiber2Title";
            this.uiLabelFiber2Title.TabIndex = 11;
            this.uiLabelFiber2Title.Text = "Fiber 2";
            this.uiLabelFiber2Title.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX2Y1
            // 
            this.uiLabelX2Y1.AutoSize = false;
            this.uiLabelX2Y1.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX2Y1.BorderThickness = 1;
            this.uiLabelX2Y1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX2Y1.Name = "uiLabelX2Y1";
            this.uiLabelX2Y1.TabIndex = 12;
            this.uiLabelX2Y1.Text = "1.50 dB";
            this.uiLabelX2Y1.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX2Y2
            // 
            this.uiLabelX2Y2.AutoSize = false;
            this.uiLabelX2Y2.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX2Y2.BorderThickness = 1;
            this.uiLabelX2Y2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX2Y2.Name = "uiLabelX2Y2";
            this.uiLabelX2Y2.TabIndex = 13;
            this.uiLabelX2Y2.Text = "1.50 dB";
            this.uiLabelX2Y2.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX0Y3
            // 
            this.uiLabelX0Y3.AutoSize = false;
            this.uiLabelX0Y3.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX0Y3.BorderThickness = 1;
            this.uiLabelX0Y3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelX0Y3.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
            this.uiLabelX0Y3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX0Y3.Name = "uiLabelX0Y3";
            this.uiLabelX0Y3.TabIndex = 4;
            this.uiLabelX0Y3.Text = "Margin";
            this.uiLabelX0Y3.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX1Y3
            // 
            this.uiLabelX1Y3.AutoSize = false;
            this.uiLabelX1Y3.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX1Y3.BorderThickness = 1;
            this.uiLabelX1Y3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX1Y3.Name = "uiLabelX1Y3";
            this.uiLabelX1Y3.TabIndex = 9;
            this.uiLabelX1Y3.Text = "1.50 dB";
            this.uiLabelX1Y3.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uiLabelX2Y3
            // 
            this.uiLabelX2Y3.AutoSize = false;
            this.uiLabelX2Y3.BorderColor = System.Drawing.Color.Silver;
            this.uiLabelX2Y3.BorderThickness = 1;
            this.uiLabelX2Y3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 24);
            this.uiLabelX2Y3.Name = "uiLabelX2Y3";
            this.uiLabelX2Y3.TabIndex = 13;
            this.uiLabelX2Y3.Text = "1.50 dB";
            this.uiLabelX2Y3.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // uipanelImage
            // 
            this.uipanelImage.Children.Add(this.uiImagePanelFiber1);
            this.uipanelImage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, -57, 272, 177);
            this.uipanelImage.Name = "uipanelImage";
            this.uipanelImage.TabIndex = 8;
            // 
            // uiImagePanelFiber1
            // 
            this.uiImagePanelFiber1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 177);
            this.uiImagePanelFiber1.Name = "uiImagePanelFiber1";
            // 
            // autoTestHeaderPanelCommon
            // 
            this.autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            this.autoTestHeaderPanelCommon.TabIndex = 9;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // AutotestFiberLossResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestFiberLossResult";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiImagePanelFiber1.ResumeLayout();
            this.autoTestHeaderPanelCommon.ResumeLayout();
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

namespace BelnoLor.Common
{
    partial class ListControlTypeC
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
            this.uibtnToggle = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelBody = new Renvaren.UIElements.UIPanel();
            this.uilblTitle = new Renvaren.UIElements.UILabel();
            this.muiOptionView = new Renvaren.UIElements.UIOptionView();
            this.optionSectionList = new Renvaren.UIElements.OptionSection();
            this.uiScrollBarOptionViewList = new Renvaren.UIElements.UIScrollBar();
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
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uibtnToggle, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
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
            // uibtnToggle
            // 
            this.uibtnToggle.BackColor = System.Drawing.Color.DimGray;
            this.uibtnToggle.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uibtnToggle.ForeColor = System.Drawing.Color.White;
            this.uibtnToggle.IsFocusable = false;
            this.uibtnToggle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uibtnToggle.Name = "uibtnToggle";
            this.uibtnToggle.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uibtnToggle.TabIndex = 1;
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
            this.uiPanelBody.Children.Add(this.uilblTitle);
            this.uiPanelBody.Children.Add(this.muiOptionView);
            this.uiPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelBody.Name = "uiPanelBody";
            this.uiPanelBody.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelBody.RoundedCornerRadius = 10;
            this.uiPanelBody.TabIndex = 1;
            // 
            // uilblTitle
            // 
            this.uilblTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uilblTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uilblTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 151, 20);
            this.uilblTitle.Name = "uilblTitle";
            this.uilblTitle.Text = "Sites - Title Here";
            // 
            // muiOptionView
            // 
            this.muiOptionView.BorderColor = System.Drawing.Color.Silver;
            this.muiOptionView.BorderThickness = 1;
            this.muiOptionView.BounceMode = Renvaren.UIElements.BounceMode.None;
            this.muiOptionView.ForeColor = System.Drawing.Color.White;
            this.muiOptionView.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 40, 0, 0, 245, 327);
            this.muiOptionView.Name = "muiOptionView";
            this.muiOptionView.Padding = new Renvaren.UIElements.Thickness(1, 1, 30, 1);
            this.muiOptionView.PageAnimationDelay = 0;
            this.muiOptionView.RoundedCornerRadius = 5;
            this.muiOptionView.RowColor = System.Drawing.Color.Transparent;
            this.muiOptionView.RowHeight = 40;
            this.muiOptionView.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.Autohide;
            this.muiOptionView.Sections.Add(this.optionSectionList);
            this.muiOptionView.TabIndex = 4;
            this.muiOptionView.VerticalScrollBarSize = 30;
            this.muiOptionView.VerticalScroller = this.uiScrollBarOptionViewList;
            // 
            // optionSectionList
            // 
            this.optionSectionList.Name = "optionSectionList";
            // 
            // uiScrollBarOptionViewList
            // 
            this.uiScrollBarOptionViewList.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.Edges;
            this.uiScrollBarOptionViewList.DownButton.Visible = false;
            this.uiScrollBarOptionViewList.LargeChange = 300;
            this.uiScrollBarOptionViewList.MinimalThumbSize = 40;
            this.uiScrollBarOptionViewList.Name = "uiScrollBarOptionViewList";
            this.uiScrollBarOptionViewList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.uiScrollBarOptionViewList.SmallChange = 300;
            this.uiScrollBarOptionViewList.UpButton.Visible = false;
            // 
            // ListControlTypeC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ListControlTypeC";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uibtnToggle;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelBody;
        private Renvaren.UIElements.UILabel uilblTitle;
        private Renvaren.UIElements.UIOptionView muiOptionView;
        private Renvaren.UIElements.OptionSection optionSectionList;
        private Renvaren.UIElements.UIScrollBar uiScrollBarOptionViewList;
    }
}

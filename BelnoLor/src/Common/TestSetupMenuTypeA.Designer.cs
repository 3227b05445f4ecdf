#pragma warning disable 1591

namespace BelnoLor.Common
{
	partial class TestSetupMenuTypeA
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
			this.uiButtonAdd = new Renvaren.UIElements.UIButton();
			this.uiButtonDelete = new Renvaren.UIElements.UIButton();
			this.uiButtonBack = new Renvaren.UIElements.UIButton();
			this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
			this.uiPanelRecent = new Renvaren.UIElements.UIPanel();
			this.uiLabelRecentTitle = new Renvaren.UIElements.UILabel();
			this.uiListViewRecent = new Renvaren.UIElements.UIListView();
			this.uiPanelDataList = new Renvaren.UIElements.UIPanel();
			this.uiLabelDataListTitle = new Renvaren.UIElements.UILabel();
			this.uiTabPanelDataList = new Renvaren.UIElements.UITabPanel();
			this.uiTabPageDataLvl1 = new Renvaren.UIElements.UITabPage();
			this.uiPanelDataLvl1 = new Renvaren.UIElements.UIPanel();
			this.uiListViewDataLvl1 = new Renvaren.UIElements.UIListView();
			this.uiLabelAlignmentLvl1 = new Renvaren.UIElements.UILabel();
			this.uiLabelAlignmentLvl1Selected = new Renvaren.UIElements.UILabel();
			this.uiScrollBarDataLvl1 = new Renvaren.UIElements.UIScrollBar();
			this.uiTabPageDataLvl2 = new Renvaren.UIElements.UITabPage();
			this.uiPanelDataLvl2 = new Renvaren.UIElements.UIPanel();
			this.uiListViewDataLvl2 = new Renvaren.UIElements.UIListView();
			this.uiLabelAlignmentLvl2 = new Renvaren.UIElements.UILabel();
			this.uiLabelAlignmentLvl2Selected = new Renvaren.UIElements.UILabel();
			this.uiScrollBarDataLvl2 = new Renvaren.UIElements.UIScrollBar();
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
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonAdd, 2, 0);
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonDelete, 1, 0);
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
			this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelFooterButton.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
			this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
			this.uiGridPanelFooterButton.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
			// 
			// uiButtonAdd
			// 
			this.uiButtonAdd.IsFocusable = false;
			this.uiButtonAdd.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonAdd.Name = "uiButtonAdd";
			this.uiButtonAdd.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			// 
			// uiButtonDelete
			// 
			this.uiButtonDelete.IsFocusable = false;
			this.uiButtonDelete.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonDelete.Name = "uiButtonDelete";
			this.uiButtonDelete.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButtonDelete.TabIndex = 1;
			// 
			// uiButtonBack
			// 
			this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
			this.uiButtonBack.ForeColor = System.Drawing.Color.White;
			this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
			this.uiButtonBack.IsFocusable = false;
			this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonBack.Name = "uiButtonBack";
			this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButtonBack.TabIndex = 2;
			this.uiButtonBack.TextImageRelation = Renvaren.UIElements.TextImageRelation.ImageBeforeText;
			// 
			// uiGridPanelBody
			// 
			this.uiGridPanelBody.Children.Add(this.uiPanelRecent, 0, 0);
			this.uiGridPanelBody.Children.Add(this.uiPanelDataList, 0, 1);
			this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
			this.uiGridPanelBody.Name = "uiGridPanelBody";
			this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(40D, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelBody.TabIndex = 1;
			// 
			// uiPanelRecent
			// 
			this.uiPanelRecent.BorderColor = System.Drawing.Color.Silver;
			this.uiPanelRecent.BorderThickness = 2;
			this.uiPanelRecent.Children.Add(this.uiLabelRecentTitle);
			this.uiPanelRecent.Children.Add(this.uiListViewRecent);
			this.uiPanelRecent.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 156);
			this.uiPanelRecent.Name = "uiPanelRecent";
			this.uiPanelRecent.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
			this.uiPanelRecent.RoundedCornerRadius = 10;
			// 
			// uiLabelRecentTitle
			// 
			this.uiLabelRecentTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
			this.uiLabelRecentTitle.ForeColor = System.Drawing.Color.Cyan;
			this.uiLabelRecentTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 108, 20);
			this.uiLabelRecentTitle.Name = "uiLabelRecentTitle";
			this.uiLabelRecentTitle.Text = "Recent Title";
			// 
			// uiListViewRecent
			// 
			this.uiListViewRecent.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
			this.uiListViewRecent.BackColor = System.Drawing.Color.Transparent;
			this.uiListViewRecent.BorderColor = System.Drawing.Color.Silver;
			this.uiListViewRecent.BounceMode = Renvaren.UIElements.BounceMode.None;
			this.uiListViewRecent.CellMinimumSize = new System.Drawing.Size(30, 38);
			this.uiListViewRecent.EnableScroll = false;
			this.uiListViewRecent.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiListViewRecent.ForeColor = System.Drawing.Color.White;
			this.uiListViewRecent.ItemLineColor = System.Drawing.Color.Silver;
			this.uiListViewRecent.ItemLineThickness = 1;
			this.uiListViewRecent.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 29, 0, 0, 245, 113);
			this.uiListViewRecent.Name = "uiListViewRecent";
			this.uiListViewRecent.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
			this.uiListViewRecent.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.uiListViewRecent.SelectedFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.uiListViewRecent.TabIndex = 1;
			// 
			// uiPanelDataList
			// 
			this.uiPanelDataList.BorderColor = System.Drawing.Color.Silver;
			this.uiPanelDataList.BorderThickness = 2;
			this.uiPanelDataList.Children.Add(this.uiLabelDataListTitle);
			this.uiPanelDataList.Children.Add(this.uiTabPanelDataList);
			this.uiPanelDataList.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 234);
			this.uiPanelDataList.Name = "uiPanelDataList";
			this.uiPanelDataList.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
			this.uiPanelDataList.RoundedCornerRadius = 10;
			this.uiPanelDataList.TabIndex = 1;
			// 
			// uiLabelDataListTitle
			// 
			this.uiLabelDataListTitle.AutoEllipsis = true;
			this.uiLabelDataListTitle.AutoSize = false;
			this.uiLabelDataListTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
			this.uiLabelDataListTitle.ForeColor = System.Drawing.Color.Cyan;
			this.uiLabelDataListTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 220, 20);
			this.uiLabelDataListTitle.Name = "uiLabelDataListTitle";
			this.uiLabelDataListTitle.Text = "Data List";
			// 
			// uiTabPanelDataList
			// 
			this.uiTabPanelDataList.BackColor = System.Drawing.Color.Transparent;
			this.uiTabPanelDataList.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Stretch, 9, 29, 0, 12, 244, 185);
			this.uiTabPanelDataList.Name = "uiTabPanelDataList";
			this.uiTabPanelDataList.TabIndex = 3;
			this.uiTabPanelDataList.TabPages.Add(this.uiTabPageDataLvl1);
			this.uiTabPanelDataList.TabPages.Add(this.uiTabPageDataLvl2);
			this.uiTabPanelDataList.TabPagesAnimationDuration = 0;
			this.uiTabPanelDataList.TabPagesGesturesEnabled = false;
			this.uiTabPanelDataList.TabPagesSize = 0;
			this.uiTabPanelDataList.Toolbar.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
			this.uiTabPanelDataList.Toolbar.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			// 
			// uiTabPageDataLvl1
			// 
			this.uiTabPageDataLvl1.Children.Add(this.uiPanelDataLvl1);
			this.uiTabPageDataLvl1.Name = "uiTabPageDataLvl1";
			this.uiTabPageDataLvl1.Text = "Data Lvl 1";
			// 
			// uiPanelDataLvl1
			// 
			this.uiPanelDataLvl1.Children.Add(this.uiListViewDataLvl1);
			this.uiPanelDataLvl1.Children.Add(this.uiLabelAlignmentLvl1);
			this.uiPanelDataLvl1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 244, 185);
			this.uiPanelDataLvl1.Name = "uiPanelDataLvl1";
			// 
			// uiListViewDataLvl1
			// 
			this.uiListViewDataLvl1.BackColor = System.Drawing.Color.Transparent;
			this.uiListViewDataLvl1.BorderColor = System.Drawing.Color.Silver;
			this.uiListViewDataLvl1.BounceMode = Renvaren.UIElements.BounceMode.None;
			this.uiListViewDataLvl1.CellMinimumSize = new System.Drawing.Size(30, 40);
			this.uiListViewDataLvl1.DataTemplate = this.uiLabelAlignmentLvl1;
			this.uiListViewDataLvl1.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiListViewDataLvl1.ForeColor = System.Drawing.Color.White;
			this.uiListViewDataLvl1.ItemLineColor = System.Drawing.Color.Gray;
			this.uiListViewDataLvl1.ItemLineThickness = 1;
			this.uiListViewDataLvl1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 244, 185);
			this.uiListViewDataLvl1.Name = "uiListViewDataLvl1";
			this.uiListViewDataLvl1.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
			this.uiListViewDataLvl1.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
			this.uiListViewDataLvl1.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.uiListViewDataLvl1.SelectedDataTemplate = this.uiLabelAlignmentLvl1Selected;
			this.uiListViewDataLvl1.SelectedFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.uiListViewDataLvl1.VerticalScrollBarSize = 30;
			this.uiListViewDataLvl1.VerticalScroller = this.uiScrollBarDataLvl1;
			// 
			// uiLabelAlignmentLvl1
			// 
			this.uiLabelAlignmentLvl1.AutoEllipsis = true;
			this.uiLabelAlignmentLvl1.AutoSize = false;
			this.uiLabelAlignmentLvl1.ForeColor = System.Drawing.Color.White;
			this.uiLabelAlignmentLvl1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 212, 40);
			this.uiLabelAlignmentLvl1.Name = "uiLabelAlignmentLvl1";
			this.uiLabelAlignmentLvl1.TabIndex = 1;
			// 
			// uiLabelAlignmentLvl1Selected
			// 
			this.uiLabelAlignmentLvl1Selected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.uiLabelAlignmentLvl1Selected.ForeColor = System.Drawing.Color.White;
			this.uiLabelAlignmentLvl1Selected.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -1, 0, 0, 0, 213, 40);
			this.uiLabelAlignmentLvl1Selected.Name = "uiLabelAlignmentLvl1Selected";
			this.uiLabelAlignmentLvl1Selected.TabIndex = 2;
			// 
			// uiScrollBarDataLvl1
			// 
			this.uiScrollBarDataLvl1.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.Hidden;
			this.uiScrollBarDataLvl1.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
			this.uiScrollBarDataLvl1.DownButton.Visible = false;
			this.uiScrollBarDataLvl1.LargeChange = 170;
			this.uiScrollBarDataLvl1.MinimalThumbSize = 40;
			this.uiScrollBarDataLvl1.Name = "uiScrollBarDataLvl1";
			this.uiScrollBarDataLvl1.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.uiScrollBarDataLvl1.SmallChange = 170;
			this.uiScrollBarDataLvl1.UpButton.Visible = false;
			// 
			// uiTabPageDataLvl2
			// 
			this.uiTabPageDataLvl2.Children.Add(this.uiPanelDataLvl2);
			this.uiTabPageDataLvl2.Name = "uiTabPageDataLvl2";
			this.uiTabPageDataLvl2.Text = "Data Lvl 2";
			// 
			// uiPanelDataLvl2
			// 
			this.uiPanelDataLvl2.Children.Add(this.uiListViewDataLvl2);
			this.uiPanelDataLvl2.Children.Add(this.uiLabelAlignmentLvl2);
			this.uiPanelDataLvl2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 244, 185);
			this.uiPanelDataLvl2.Name = "uiPanelDataLvl2";
			// 
			// uiListViewDataLvl2
			// 
			this.uiListViewDataLvl2.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Horizontal;
			this.uiListViewDataLvl2.BackColor = System.Drawing.Color.Transparent;
			this.uiListViewDataLvl2.BounceMode = Renvaren.UIElements.BounceMode.None;
			this.uiListViewDataLvl2.DataTemplate = this.uiLabelAlignmentLvl2;
			this.uiListViewDataLvl2.ForeColor = System.Drawing.Color.White;
			this.uiListViewDataLvl2.ItemLineColor = System.Drawing.Color.Gray;
			this.uiListViewDataLvl2.ItemLineThickness = 1;
			this.uiListViewDataLvl2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 244, 185);
			this.uiListViewDataLvl2.Name = "uiListViewDataLvl2";
			this.uiListViewDataLvl2.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
			this.uiListViewDataLvl2.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
			this.uiListViewDataLvl2.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.uiListViewDataLvl2.SelectedDataTemplate = this.uiLabelAlignmentLvl2Selected;
			this.uiListViewDataLvl2.SelectedFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.uiListViewDataLvl2.TabIndex = 2;
			this.uiListViewDataLvl2.VerticalScrollBarSize = 30;
			this.uiListViewDataLvl2.VerticalScroller = this.uiScrollBarDataLvl2;
			// 
			// uiLabelAlignmentLvl2
			// 
			this.uiLabelAlignmentLvl2.AutoEllipsis = true;
			this.uiLabelAlignmentLvl2.AutoSize = false;
			this.uiLabelAlignmentLvl2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -1, 0, 0, 0, 213, 40);
			this.uiLabelAlignmentLvl2.Name = "uiLabelAlignmentLvl2";
			this.uiLabelAlignmentLvl2.TabIndex = 3;
			// 
			// uiLabelAlignmentLvl2Selected
			// 
			this.uiLabelAlignmentLvl2Selected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.uiLabelAlignmentLvl2Selected.ForeColor = System.Drawing.Color.White;
			this.uiLabelAlignmentLvl2Selected.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -1, 0, 0, 0, 213, 40);
			this.uiLabelAlignmentLvl2Selected.Name = "uiLabelAlignmentLvl2Selected";
			// 
			// uiScrollBarDataLvl2
			// 
			this.uiScrollBarDataLvl2.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.Hidden;
			this.uiScrollBarDataLvl2.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
			this.uiScrollBarDataLvl2.DownButton.Visible = false;
			this.uiScrollBarDataLvl2.LargeChange = 230;
			this.uiScrollBarDataLvl2.MinimalThumbSize = 40;
			this.uiScrollBarDataLvl2.Name = "uiScrollBarDataLvl2";
			this.uiScrollBarDataLvl2.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.uiScrollBarDataLvl2.SmallChange = 230;
			this.uiScrollBarDataLvl2.UpButton.Visible = false;
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
			this.uiElementPanelControl.Children.Add(this.uiGridPanel);
			this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
			// 
			// TestSetupMenuTypeA
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.uiElementPanelControl);
			this.Name = "TestSetupMenuTypeA";
			this.Size = new System.Drawing.Size(272, 450);
			this.uiElementPanelControl.ResumeElementLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Renvaren.UIElements.UIGridPanel uiGridPanel;
		private Renvaren.UIElements.UIGridPanel uiGridPanelFooterButton;
		private Renvaren.UIElements.UIButton uiButtonAdd;
		private Renvaren.UIElements.UIButton uiButtonDelete;
		private Renvaren.UIElements.UIButton uiButtonBack;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
		private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
		private Renvaren.UIElements.UIPanel uiPanelRecent;
		private Renvaren.UIElements.UILabel uiLabelRecentTitle;
		private Renvaren.UIElements.UIPanel uiPanelDataList;
		private Renvaren.UIElements.UILabel uiLabelDataListTitle;
		private Renvaren.UIElements.UITabPanel uiTabPanelDataList;
		private Renvaren.UIElements.UITabPage uiTabPageDataLvl1;
		private Renvaren.UIElements.UIPanel uiPanelDataLvl1;
		private Renvaren.UIElements.UIListView uiListViewDataLvl1;
		private Renvaren.UIElements.UITabPage uiTabPageDataLvl2;
		private Renvaren.UIElements.UIPanel uiPanelDataLvl2;
		private Renvaren.UIElements.UIScrollBar uiScrollBarDataLvl1;
		private Renvaren.UIElements.UIListView uiListViewRecent;
		private Renvaren.UIElements.UIListView uiListViewDataLvl2;
		private Renvaren.UIElements.UIScrollBar uiScrollBarDataLvl2;
		private Renvaren.UIElements.UILabel uiLabelAlignmentLvl1;
		private Renvaren.UIElements.UILabel uiLabelAlignmentLvl2;
		private Renvaren.UIElements.UILabel uiLabelAlignmentLvl2Selected;
		private Renvaren.UIElements.UILabel uiLabelAlignmentLvl1Selected;
	}
}

#pragma warning restore 1591

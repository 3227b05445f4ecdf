using Sigma.Model.Localization;
using Sigma.Model.Data;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    partial class AutotestMPOMap
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonTableChart = new Renvaren.UIElements.UIButton();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelFiberMap = new Renvaren.UIElements.UIPanel();
            this.uiGridPanelPolarityTable = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelConnectionMapTypeTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelConnectionMapType = new Renvaren.UIElements.UILabel();
            this.uiLabelLocalRxChannel = new Renvaren.UIElements.UILabel();
            this.uiLabelRx1 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx2 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx3 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx4 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx5 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx6 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx7 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx8 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx9 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx10 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx11 = new Renvaren.UIElements.UILabel();
            this.uiLabelRemoteTxChannel = new Renvaren.UIElements.UILabel();
            this.uiLabelTx1 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx2 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx3 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx4 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx5 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx6 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx7 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx8 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx9 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx10 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx11 = new Renvaren.UIElements.UILabel();
            this.uiLabelRx12 = new Renvaren.UIElements.UILabel();
            this.uiLabelTx12 = new Renvaren.UIElements.UILabel();
            this.uiImageMPOMap = new Renvaren.UIElements.UIImage();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();
            this.uiElementPanelControl.SuspendElementLayout();
            this.autoTestHeaderPanelCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonTableChart, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            // 
            // uiButtonTableChart
            // 
            this.uiButtonTableChart.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonTableChart.IsFocusable = false;
            this.uiButtonTableChart.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonTableChart.Name = "uiButtonTableChart";
            this.uiButtonTableChart.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSave.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiPanelFiberMap, 0, 1);
            this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(90D, Renvaren.UIElements.GridLineValueType.Absolute));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiPanelFiberMap
            // 
            this.uiPanelFiberMap.Children.Add(this.uiGridPanelPolarityTable);
            this.uiPanelFiberMap.Children.Add(this.uiImageMPOMap);
            this.uiPanelFiberMap.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 300);
            this.uiPanelFiberMap.Name = "uiPanelFiberMap";
            this.uiPanelFiberMap.TabIndex = 5;
            // 
            // uiGridPanelPolarityTable
            // 
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelConnectionMapTypeTitle, 0, 0);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelConnectionMapType, 1, 0);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelLocalRxChannel, 0, 1);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx1, 0, 2);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx2, 0, 3);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx3, 0, 4);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx4, 0, 5);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx5, 0, 6);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx6, 0, 7);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx7, 0, 8);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx8, 0, 9);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx9, 0, 10);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx10, 0, 11);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx11, 0, 12);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRemoteTxChannel, 1, 1);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx1, 1, 2);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx2, 1, 3);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx3, 1, 4);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx4, 1, 5);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx5, 1, 6);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx6, 1, 7);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx7, 1, 8);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx8, 1, 9);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx9, 1, 10);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx10, 1, 11);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx11, 1, 12);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelRx12, 0, 13);
            this.uiGridPanelPolarityTable.Children.Add(this.uiLabelTx12, 1, 13);
            this.uiGridPanelPolarityTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 300);
            this.uiGridPanelPolarityTable.Name = "uiGridPanelPolarityTable";
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelPolarityTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage));
            // 
            // uiLabelConnectionMapTypeTitle
            // 
            this.uiLabelConnectionMapTypeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 15);
            this.uiLabelConnectionMapTypeTitle.Name = "uiLabelConnectionMapTypeTitle";
            this.uiLabelConnectionMapTypeTitle.Text = "Connection Map:";
            // 
            // uiLabelConnectionMapType
            // 
            this.uiLabelConnectionMapType.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 8, 15);
            this.uiLabelConnectionMapType.Name = "uiLabelConnectionMapType";
            this.uiLabelConnectionMapType.TabIndex = 1;
            this.uiLabelConnectionMapType.Text = "A";
            // 
            // uiLabelLocalRxChannel
            // 
            this.uiLabelLocalRxChannel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 54, 15);
            this.uiLabelLocalRxChannel.Name = "uiLabelLocalRxChannel";
            this.uiLabelLocalRxChannel.TabIndex = 2;
            this.uiLabelLocalRxChannel.Text = "Local (Rx)";
            // 
            // uiLabelRx1
            // 
            this.uiLabelRx1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx1.Name = "uiLabelRx1";
            this.uiLabelRx1.TabIndex = 3;
            this.uiLabelRx1.Text = "-";
            // 
            // uiLabelRx2
            // 
            this.uiLabelRx2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx2.Name = "uiLabelRx2";
            this.uiLabelRx2.TabIndex = 4;
            this.uiLabelRx2.Text = "-";
            // 
            // uiLabelRx3
            // 
            this.uiLabelRx3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx3.Name = "uiLabelRx3";
            this.uiLabelRx3.TabIndex = 5;
            this.uiLabelRx3.Text = "-";
            // 
            // uiLabelRx4
            // 
            this.uiLabelRx4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx4.Name = "uiLabelRx4";
            this.uiLabelRx4.TabIndex = 6;
            this.uiLabelRx4.Text = "-";
            // 
            // uiLabelRx5
            // 
            this.uiLabelRx5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx5.Name = "uiLabelRx5";
            this.uiLabelRx5.TabIndex = 7;
            this.uiLabelRx5.Text = "-";
            // 
            // uiLabelRx6
            // 
            this.uiLabelRx6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx6.Name = "uiLabelRx6";
            this.uiLabelRx6.TabIndex = 8;
            this.uiLabelRx6.Text = "-";
            // 
            // uiLabelRx7
            // 
            this.uiLabelRx7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx7.Name = "uiLabelRx7";
            this.uiLabelRx7.TabIndex = 9;
            this.uiLabelRx7.Text = "-";
            // 
            // uiLabelRx8
            // 
            this.uiLabelRx8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx8.Name = "uiLabelRx8";
            this.uiLabelRx8.TabIndex = 10;
            this.uiLabelRx8.Text = "-";
            // 
            // uiLabelRx9
            // 
            this.uiLabelRx9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx9.Name = "uiLabelRx9";
            this.uiLabelRx9.TabIndex = 11;
            this.uiLabelRx9.Text = "-";
            // 
            // uiLabelRx10
            // 
            this.uiLabelRx10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx10.Name = "uiLabelRx10";
            this.uiLabelRx10.TabIndex = 12;
            this.uiLabelRx10.Text = "-";
            // 
            // uiLabelRx11
            // 
            this.uiLabelRx11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx11.Name = "uiLabelRx11";
            this.uiLabelRx11.TabIndex = 13;
            this.uiLabelRx11.Text = "-";
            // 
            // uiLabelRemoteTxChannel
            // 
            this.uiLabelRemoteTxChannel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 67, 15);
            this.uiLabelRemoteTxChannel.Name = "uiLabelRemoteTxChannel";
            this.uiLabelRemoteTxChannel.TabIndex = 14;
            this.uiLabelRemoteTxChannel.Text = "Remote (Tx)";
            // 
            // uiLabelTx1
            // 
            this.uiLabelTx1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx1.Name = "uiLabelTx1";
            this.uiLabelTx1.TabIndex = 15;
            this.uiLabelTx1.Text = "-";
            // 
            // uiLabelTx2
            // 
            this.uiLabelTx2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx2.Name = "uiLabelTx2";
            this.uiLabelTx2.TabIndex = 16;
            this.uiLabelTx2.Text = "-";
            // 
            // uiLabelTx3
            // 
            this.uiLabelTx3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx3.Name = "uiLabelTx3";
            this.uiLabelTx3.TabIndex = 17;
            this.uiLabelTx3.Text = "-";
            // 
            // uiLabelTx4
            // 
            this.uiLabelTx4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx4.Name = "uiLabelTx4";
            this.uiLabelTx4.TabIndex = 18;
            this.uiLabelTx4.Text = "-";
            // 
            // uiLabelTx5
            // 
            this.uiLabelTx5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx5.Name = "uiLabelTx5";
            this.uiLabelTx5.TabIndex = 19;
            this.uiLabelTx5.Text = "-";
            // 
            // uiLabelTx6
            // 
            this.uiLabelTx6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx6.Name = "uiLabelTx6";
            this.uiLabelTx6.TabIndex = 20;
            this.uiLabelTx6.Text = "-";
            // 
            // uiLabelTx7
            // 
            this.uiLabelTx7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx7.Name = "uiLabelTx7";
            this.uiLabelTx7.TabIndex = 21;
            this.uiLabelTx7.Text = "-";
            // 
            // uiLabelTx8
            // 
            this.uiLabelTx8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx8.Name = "uiLabelTx8";
            this.uiLabelTx8.TabIndex = 22;
            this.uiLabelTx8.Text = "-";
            // 
            // uiLabelTx9
            // 
            this.uiLabelTx9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx9.Name = "uiLabelTx9";
            this.uiLabelTx9.TabIndex = 23;
            this.uiLabelTx9.Text = "-";
            // 
            // uiLabelTx10
            // 
            this.uiLabelTx10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx10.Name = "uiLabelTx10";
            this.uiLabelTx10.TabIndex = 24;
            this.uiLabelTx10.Text = "-";
            // 
            // uiLabelTx11
            // 
            this.uiLabelTx11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx11.Name = "uiLabelTx11";
            this.uiLabelTx11.TabIndex = 25;
            this.uiLabelTx11.Text = "-";
            // 
            // uiLabelRx12
            // 
            this.uiLabelRx12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelRx12.Name = "uiLabelRx12";
            this.uiLabelRx12.TabIndex = 26;
            this.uiLabelRx12.Text = "-";
            // 
            // uiLabelTx12
            // 
            this.uiLabelTx12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 5, 15);
            this.uiLabelTx12.Name = "uiLabelTx12";
            this.uiLabelTx12.TabIndex = 27;
            this.uiLabelTx12.Text = "-";
            // 
            // uiImageMPOMap
            // 
            this.uiImageMPOMap.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 45, 0, 0, 272, 255);
            this.uiImageMPOMap.Name = "uiImageMPOMap";
            this.uiImageMPOMap.TabIndex = 1;
            this.uiImageMPOMap.Visible = false;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // autoTestHeaderPanelCommon
            // 
            this.autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            // 
            // AutotestMPOMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestMPOMap";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.autoTestHeaderPanelCommon.ResumeLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonTableChart;
        private Renvaren.UIElements.UIButton uiButtonSave;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIGridPanel uiGridPanelBody;
        private Renvaren.UIElements.UIPanel uiPanelFiberMap;
        private Renvaren.UIElements.UIGridPanel uiGridPanelPolarityTable;
        private Renvaren.UIElements.UIImage uiImageMPOMap;
        private Renvaren.UIElements.UILabel uiLabelConnectionMapTypeTitle;
        private Renvaren.UIElements.UILabel uiLabelConnectionMapType;
        private Renvaren.UIElements.UILabel uiLabelLocalRxChannel;
        private Renvaren.UIElements.UILabel uiLabelRx1;
        private Renvaren.UIElements.UILabel uiLabelRx2;
        private Renvaren.UIElements.UILabel uiLabelRx3;
        private Renvaren.UIElements.UILabel uiLabelRx4;
        private Renvaren.UIElements.UILabel uiLabelRx5;
        private Renvaren.UIElements.UILabel uiLabelRx6;
        private Renvaren.UIElements.UILabel uiLabelRx7;
        private Renvaren.UIElements.UILabel uiLabelRx8;
        private Renvaren.UIElements.UILabel uiLabelRx9;
        private Renvaren.UIElements.UILabel uiLabelRx10;
        private Renvaren.UIElements.UILabel uiLabelRx11;
        private Renvaren.UIElements.UILabel uiLabelRemoteTxChannel;
        private Renvaren.UIElements.UILabel uiLabelTx1;
        private Renvaren.UIElements.UILabel uiLabelTx2;
        private Renvaren.UIElements.UILabel uiLabelTx3;
        private Renvaren.UIElements.UILabel uiLabelTx4;
        private Renvaren.UIElements.UILabel uiLabelTx5;
        private Renvaren.UIElements.UILabel uiLabelTx6;
        private Renvaren.UIElements.UILabel uiLabelTx7;
        private Renvaren.UIElements.UILabel uiLabelTx8;
        private Renvaren.UIElements.UILabel uiLabelTx9;
        private Renvaren.UIElements.UILabel uiLabelTx10;
        private Renvaren.UIElements.UILabel uiLabelTx11;
        private Renvaren.UIElements.UILabel uiLabelRx12;
        private Renvaren.UIElements.UILabel uiLabelTx12;
        AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;
    }
}

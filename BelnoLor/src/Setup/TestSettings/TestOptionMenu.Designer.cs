using System.Drawing;
namespace BelnoLor.Setup.TestSettings
{
    partial class TestOptionMenu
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
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButtonOk = new Renvaren.UIElements.UIButton();
            this.uiButton3 = new Renvaren.UIElements.UIButton();
            this.uiTabPanelTestOption = new Renvaren.UIElements.UITabPanel();
            this.uiTabPageTestOptionGeneral = new Renvaren.UIElements.UITabPage();
            this.uiOptionViewTestOptionGeneral = new Renvaren.UIElements.UIOptionView();
            this.optionSectionTestOptionGeneral = new Renvaren.UIElements.OptionSection();
            this.optionLabelLocator = new Renvaren.UIElements.OptionLabel();
            this.optionLabelCablePairingType = new Renvaren.UIElements.OptionLabel();
            this.optionLabelAutotestOnConnection = new Renvaren.UIElements.OptionLabel();
            this.optionLabelDirectAttach = new Renvaren.UIElements.OptionLabel();
            this.optionLabelPoE = new Renvaren.UIElements.OptionLabel();
            this.optionLabelCrossOver = new Renvaren.UIElements.OptionLabel();
            this.optionLabelDCRUP2P = new Renvaren.UIElements.OptionLabel();
            this.optionLabelShieldTest = new Renvaren.UIElements.OptionLabel();
            this.optionLabelTERAWiremap = new Renvaren.UIElements.OptionLabel();
            this.uiSwitchButtonLocator = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonCablePairType = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonAutotestOnConnection = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonDirectAttach = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonPoE = new Renvaren.UIElements.UISwitchButton();
            this.uiLabelT568 = new Renvaren.UIElements.UILabel();
            this.uiSwitchButtonCrossOver = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonDCRUP2P = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonShieldTest = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonTERAWiremap = new Renvaren.UIElements.UISwitchButton();
            this.uiTabPageTestOptionLab = new Renvaren.UIElements.UITabPage();
            this.uiOptionViewTestOptionLab = new Renvaren.UIElements.UIOptionView();
            this.optionSectionTestOptionLab = new Renvaren.UIElements.OptionSection();
            this.optionLabelDisableWiremapTest = new Renvaren.UIElements.OptionLabel();
            this.optionLabelMarginalPassFail = new Renvaren.UIElements.OptionLabel();
            this.optionLabelSavePhaseData = new Renvaren.UIElements.OptionLabel();
            this.optionLabeldBRule = new Renvaren.UIElements.OptionLabel();
            this.optionLabelSEtest = new Renvaren.UIElements.OptionLabel();
            this.uiSwitchButtonDisableWiremap = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonMarginalPassFail = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonSavePhaseData = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtondBRule = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonSaveTestResult = new Renvaren.UIElements.UISwitchButton();
            this.uiSwitchButtonSEtest = new Renvaren.UIElements.UISwitchButton();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiTabPanelTestOption, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonOk, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton3, 1, 0);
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
            this.uiButtonBack.TextImageRelation = Renvaren.UIElements.TextImageRelation.ImageBeforeText;
            // 
            // uiButtonOk
            // 
            this.uiButtonOk.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonOk.IsFocusable = false;
            this.uiButtonOk.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonOk.Name = "uiButtonOk";
            this.uiButtonOk.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonOk.TabIndex = 1;
            // 
            // uiButton3
            // 
            this.uiButton3.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton3.IsFocusable = false;
            this.uiButton3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton3.Name = "uiButton3";
            this.uiButton3.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton3.TabIndex = 2;
            // 
            // uiTabPanelTestOption
            // 
            this.uiTabPanelTestOption.BackColor = System.Drawing.Color.Transparent;
            this.uiTabPanelTestOption.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiTabPanelTestOption.Name = "uiTabPanelTestOption";
            this.uiTabPanelTestOption.TabIndex = 1;
            this.uiTabPanelTestOption.TabPages.Add(this.uiTabPageTestOptionGeneral);
            this.uiTabPanelTestOption.TabPages.Add(this.uiTabPageTestOptionLab);
            this.uiTabPanelTestOption.TabPagesAnimationDuration = 0;
            this.uiTabPanelTestOption.TabPagesSize = 40;
            // 
            // uiTabPageTestOptionGeneral
            // 
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiOptionViewTestOptionGeneral);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonLocator);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonCablePairType);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonAutotestOnConnection);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonDirectAttach);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonPoE);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiLabelT568);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonCrossOver);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonDCRUP2P);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonShieldTest);
            this.uiTabPageTestOptionGeneral.Children.Add(this.uiSwitchButtonTERAWiremap);
            this.uiTabPageTestOptionGeneral.Name = "uiTabPageTestOptionGeneral";
            this.uiTabPageTestOptionGeneral.Text = "General";
            // 
            // uiOptionViewTestOptionGeneral
            // 
            this.uiOptionViewTestOptionGeneral.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiOptionViewTestOptionGeneral.EnableScroll = false;
            this.uiOptionViewTestOptionGeneral.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewTestOptionGeneral.HeaderFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiOptionViewTestOptionGeneral.HeaderForeColor = System.Drawing.Color.Cyan;
            this.uiOptionViewTestOptionGeneral.LabelFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewTestOptionGeneral.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 277, 350);
            this.uiOptionViewTestOptionGeneral.Name = "uiOptionViewTestOptionGeneral";
            this.uiOptionViewTestOptionGeneral.PageAnimationDelay = 0;
            this.uiOptionViewTestOptionGeneral.RowColor = System.Drawing.Color.Transparent;
            this.uiOptionViewTestOptionGeneral.RowHeight = 36;
            this.uiOptionViewTestOptionGeneral.Sections.Add(this.optionSectionTestOptionGeneral);
            // 
            // optionSectionTestOptionGeneral
            // 
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelLocator);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelCablePairingType);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelAutotestOnConnection);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelDirectAttach);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelPoE);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelCrossOver);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelDCRUP2P);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelShieldTest);
            this.optionSectionTestOptionGeneral.Items.Add(this.optionLabelTERAWiremap);
            this.optionSectionTestOptionGeneral.LabelCellWidth = 55;
            this.optionSectionTestOptionGeneral.Name = "optionSectionTestOptionGeneral";
            this.optionSectionTestOptionGeneral.Spacing = 5;
            this.optionSectionTestOptionGeneral.Text = "Test Option";
            // 
            // optionLabelLocator
            // 
            this.optionLabelLocator.Name = "optionLabelLocator";
            this.optionLabelLocator.Text = "Locator";
            // 
            // optionLabelCablePairingType
            // 
            this.optionLabelCablePairingType.Name = "optionLabelCablePairingType";
            this.optionLabelCablePairingType.Text = "Cable Pairing Type";
            // 
            // optionLabelAutotestOnConnection
            // 
            this.optionLabelAutotestOnConnection.Name = "optionLabelAutotestOnConnection";
            this.optionLabelAutotestOnConnection.Text = "Autotest On Connection";
            // 
            // optionLabelDirectAttach
            // 
            this.optionLabelDirectAttach.Name = "optionLabelDirectAttach";
            this.optionLabelDirectAttach.Text = "Direct Attach";
            // 
            // optionLabelPoE
            // 
            this.optionLabelPoE.Name = "optionLabelPoE";
            this.optionLabelPoE.Text = "AC Coupled / PoE";
            // 
            // optionLabelCrossOver
            // 
            this.optionLabelCrossOver.Name = "optionLabelCrossOver";
            this.optionLabelCrossOver.Text = "Cross Over";
            // 
            // optionLabelDCRUP2P
            // 
            this.optionLabelDCRUP2P.Name = "optionLabelDCRUP2P";
            this.optionLabelDCRUP2P.Text = "DCRU";
            // 
            // optionLabelShieldTest
            // 
            this.optionLabelShieldTest.Name = "optionLabelShieldTest";
            this.optionLabelShieldTest.Text = "Shield Test";
            // 
            // optionLabelTERAWiremap
            // 
            this.optionLabelTERAWiremap.Name = "optionLabelTERAWiremap";
            this.optionLabelTERAWiremap.Text = "TERA Color code";
            // 
            // uiSwitchButtonLocator
            // 
            this.uiSwitchButtonLocator.IsFocusable = false;
            this.uiSwitchButtonLocator.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 30, 0, 0, 92, 29);
            this.uiSwitchButtonLocator.Name = "uiSwitchButtonLocator";
            this.uiSwitchButtonLocator.TabIndex = 1;
            // 
            // uiSwitchButtonCablePairType
            // 
            this.uiSwitchButtonCablePairType.IsFocusable = false;
            this.uiSwitchButtonCablePairType.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 65, 0, 0, 92, 29);
            this.uiSwitchButtonCablePairType.Name = "uiSwitchButtonCablePairType";
            this.uiSwitchButtonCablePairType.TabIndex = 2;
            // 
            // uiSwitchButtonAutotestOnConnection
            // 
            this.uiSwitchButtonAutotestOnConnection.IsFocusable = false;
            this.uiSwitchButtonAutotestOnConnection.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 100, 0, 0, 92, 29);
            this.uiSwitchButtonAutotestOnConnection.Name = "uiSwitchButtonAutotestOnConnection";
            this.uiSwitchButtonAutotestOnConnection.TabIndex = 3;
            // 
            // uiSwitchButtonDirectAttach
            // 
            this.uiSwitchButtonDirectAttach.IsFocusable = false;
            this.uiSwitchButtonDirectAttach.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 135, 0, 0, 92, 29);
            this.uiSwitchButtonDirectAttach.Name = "uiSwitchButtonDirectAttach";
            this.uiSwitchButtonDirectAttach.TabIndex = 4;
            // 
            // uiSwitchButtonPoE
            // 
            this.uiSwitchButtonPoE.IsFocusable = false;
            this.uiSwitchButtonPoE.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 170, 0, 0, 92, 29);
            this.uiSwitchButtonPoE.Name = "uiSwitchButtonPoE";
            this.uiSwitchButtonPoE.TabIndex = 5;
            this.uiSwitchButtonPoE.CheckedChanged += new System.EventHandler(this.uiSwitchButtonPoE_CheckedChanged);
            // 
            // uiLabelT568
            // 
            this.uiLabelT568.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelT568.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 155, 71, 0, 0, 40, 17);
            this.uiLabelT568.Name = "uiLabelT568";
            this.uiLabelT568.TabIndex = 6;
            this.uiLabelT568.Text = "T568-";
            // 
            // uiSwitchButtonCrossOver
            // 
            this.uiSwitchButtonCrossOver.IsFocusable = false;
            this.uiSwitchButtonCrossOver.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 205, 0, 0, 92, 29);
            this.uiSwitchButtonCrossOver.Name = "uiSwitchButtonCrossOver";
            this.uiSwitchButtonCrossOver.TabIndex = 5;
            // 
            // uiSwitchButtonDCRUP2P
            // 
            this.uiSwitchButtonDCRUP2P.IsFocusable = false;
            this.uiSwitchButtonDCRUP2P.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 240, 0, 0, 92, 29);
            this.uiSwitchButtonDCRUP2P.Name = "uiSwitchButtonDCRUP2P";
            this.uiSwitchButtonDCRUP2P.TabIndex = 5;
            // 
            // uiSwitchButtonShieldTest
            // 
            this.uiSwitchButtonShieldTest.IsFocusable = false;
            this.uiSwitchButtonShieldTest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 275, 0, 0, 92, 29);
            this.uiSwitchButtonShieldTest.Name = "uiSwitchButtonShieldTest";
            this.uiSwitchButtonShieldTest.TabIndex = 5;
            this.uiSwitchButtonShieldTest.CheckedChanged += new System.EventHandler(this.uiSwitchButtonShieldTest_CheckedChanged);
            // 
            // uiSwitchButtonTERAWiremap
            // 
            this.uiSwitchButtonTERAWiremap.IsFocusable = false;
            this.uiSwitchButtonTERAWiremap.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 185, 310, 0, 0, 92, 29);
            this.uiSwitchButtonTERAWiremap.Name = "uiSwitchButtonTERAWiremap";
            this.uiSwitchButtonTERAWiremap.TabIndex = 3;
            this.uiSwitchButtonTERAWiremap.CheckedChanged += new System.EventHandler(this.uiSwitchButtonTERAWiremap_CheckedChanged);
            // 
            // uiTabPageTestOptionLab
            // 
            this.uiTabPageTestOptionLab.Children.Add(this.uiOptionViewTestOptionLab);
            this.uiTabPageTestOptionLab.Children.Add(this.uiSwitchButtonDisableWiremap);
            this.uiTabPageTestOptionLab.Children.Add(this.uiSwitchButtonMarginalPassFail);
            this.uiTabPageTestOptionLab.Children.Add(this.uiSwitchButtonSavePhaseData);
            this.uiTabPageTestOptionLab.Children.Add(this.uiSwitchButtondBRule);
            this.uiTabPageTestOptionLab.Children.Add(this.uiSwitchButtonSaveTestResult);
            this.uiTabPageTestOptionLab.Children.Add(this.uiSwitchButtonSEtest);
            this.uiTabPageTestOptionLab.Name = "uiTabPageTestOptionLab";
            this.uiTabPageTestOptionLab.Text = "Lab";
            // 
            // uiOptionViewTestOptionLab
            // 
            this.uiOptionViewTestOptionLab.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewTestOptionLab.HeaderFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiOptionViewTestOptionLab.HeaderForeColor = System.Drawing.Color.Cyan;
            this.uiOptionViewTestOptionLab.LabelFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiOptionViewTestOptionLab.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 283, 350);
            this.uiOptionViewTestOptionLab.Name = "uiOptionViewTestOptionLab";
            this.uiOptionViewTestOptionLab.RowColor = System.Drawing.Color.Transparent;
            this.uiOptionViewTestOptionLab.RowHeight = 40;
            this.uiOptionViewTestOptionLab.Sections.Add(this.optionSectionTestOptionLab);
            // 
            // optionSectionTestOptionLab
            // 
            this.optionSectionTestOptionLab.Items.Add(this.optionLabelDisableWiremapTest);
            this.optionSectionTestOptionLab.Items.Add(this.optionLabelMarginalPassFail);
            this.optionSectionTestOptionLab.Items.Add(this.optionLabelSavePhaseData);
            this.optionSectionTestOptionLab.Items.Add(this.optionLabeldBRule);
            this.optionSectionTestOptionLab.Items.Add(this.optionLabelSEtest);
            this.optionSectionTestOptionLab.Name = "optionSectionTestOptionLab";
            this.optionSectionTestOptionLab.Spacing = 5;
            this.optionSectionTestOptionLab.Text = "Test Option";
            // 
            // optionLabelDisableWiremapTest
            // 
            this.optionLabelDisableWiremapTest.Name = "optionLabelDisableWiremapTest";
            this.optionLabelDisableWiremapTest.Text = "Disable Wiremap Test";
            // 
            // optionLabelMarginalPassFail
            // 
            this.optionLabelMarginalPassFail.Name = "optionLabelMarginalPassFail";
            this.optionLabelMarginalPassFail.Text = "Marginal Pass Fail";
            // 
            // optionLabelSavePhaseData
            // 
            this.optionLabelSavePhaseData.Name = "optionLabelSavePhaseData";
            this.optionLabelSavePhaseData.Text = "Save Phase Data";
            // 
            // optionLabeldBRule
            // 
            this.optionLabeldBRule.Name = "optionLabeldBRule";
            this.optionLabeldBRule.Text = "3/4dB Rule";
            // 
            //optionLabelSEtest
            // 
            this.optionLabelSEtest.Name = "optionLabelSEtest";
            this.optionLabelSEtest.Text = "Single Ended Test";
            // 
            // uiSwitchButtonDisableWiremap
            // 
            this.uiSwitchButtonDisableWiremap.IsFocusable = false;
            this.uiSwitchButtonDisableWiremap.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 191, 35, 0, 0, 92, 29);
            this.uiSwitchButtonDisableWiremap.Name = "uiSwitchButtonDisableWiremap";
            this.uiSwitchButtonDisableWiremap.TabIndex = 1;
            // 
            // uiSwitchButtonMarginalPassFail
            // 
            this.uiSwitchButtonMarginalPassFail.IsFocusable = false;
            this.uiSwitchButtonMarginalPassFail.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 191, 72, 0, 0, 92, 29);
            this.uiSwitchButtonMarginalPassFail.Name = "uiSwitchButtonMarginalPassFail";
            this.uiSwitchButtonMarginalPassFail.TabIndex = 2;
            // 
            // uiSwitchButtonSavePhaseData
            // 
            this.uiSwitchButtonSavePhaseData.IsFocusable = false;
            this.uiSwitchButtonSavePhaseData.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 191, 111, 0, 0, 92, 29);
            this.uiSwitchButtonSavePhaseData.Name = "uiSwitchButtonSavePhaseData";
            this.uiSwitchButtonSavePhaseData.TabIndex = 3;
            // 
            // uiSwitchButtondBRule
            // 
            this.uiSwitchButtondBRule.IsFocusable = false;
            this.uiSwitchButtondBRule.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 191, 152, 0, 0, 92, 29);
            this.uiSwitchButtondBRule.Name = "uiSwitchButtondBRule";
            this.uiSwitchButtondBRule.TabIndex = 4;
            // 
            // uiSwitchButtonSaveTestResult
            // 
            this.uiSwitchButtonSaveTestResult.IsFocusable = false;
            this.uiSwitchButtonSaveTestResult.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 191, 233, 0, 0, 92, 29);
            this.uiSwitchButtonSaveTestResult.Name = "uiSwitchButtonSaveTestResult";
            this.uiSwitchButtonSaveTestResult.TabIndex = 5;
            // 
            // uiSwitchButtonSEtest
            // 
            this.uiSwitchButtonSEtest.IsFocusable = false;
            this.uiSwitchButtonSEtest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 191, 191, 0, 0, 92, 29);
            this.uiSwitchButtonSEtest.Name = "uiSwitchButtonSEtest";
            this.uiSwitchButtonSEtest.TabIndex = 5;
            this.uiSwitchButtonSaveTestResult.Visible = false;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // TestOptionMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "TestOptionMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButtonOk;
        private Renvaren.UIElements.UIButton uiButton3;
        private Renvaren.UIElements.UITabPanel uiTabPanelTestOption;
        private Renvaren.UIElements.UITabPage uiTabPageTestOptionGeneral;
        private Renvaren.UIElements.UITabPage uiTabPageTestOptionLab;
        private Renvaren.UIElements.UIOptionView uiOptionViewTestOptionGeneral;
        private Renvaren.UIElements.UIOptionView uiOptionViewTestOptionLab;
        private Renvaren.UIElements.OptionSection optionSectionTestOptionLab;
        private Renvaren.UIElements.OptionSection optionSectionTestOptionGeneral;
        private Renvaren.UIElements.OptionLabel optionLabelDisableWiremapTest;
        private Renvaren.UIElements.OptionLabel optionLabelMarginalPassFail;
        private Renvaren.UIElements.OptionLabel optionLabelSavePhaseData;
        private Renvaren.UIElements.OptionLabel optionLabeldBRule;
        private Renvaren.UIElements.OptionLabel optionLabelLocator;
        private Renvaren.UIElements.OptionLabel optionLabelCablePairingType;
        private Renvaren.UIElements.OptionLabel optionLabelAutotestOnConnection;
        private Renvaren.UIElements.OptionLabel optionLabelDirectAttach;
        private Renvaren.UIElements.OptionLabel optionLabelPoE;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonLocator;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonCablePairType;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonAutotestOnConnection;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonDirectAttach;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonPoE;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonDisableWiremap;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonMarginalPassFail;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonSavePhaseData;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtondBRule;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonSaveTestResult;
        private Renvaren.UIElements.UILabel uiLabelT568;
        private Renvaren.UIElements.OptionLabel optionLabelCrossOver;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonCrossOver;
        private Renvaren.UIElements.OptionLabel optionLabelSEtest;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonSEtest;
        private Renvaren.UIElements.OptionLabel optionLabelDCRUP2P;
        private Renvaren.UIElements.OptionLabel optionLabelShieldTest;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonDCRUP2P;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonShieldTest;
        private Renvaren.UIElements.OptionLabel optionLabelTERAWiremap;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonTERAWiremap;
    }
}

/*
 * Shows a charting-options screen that reads and writes the shared GraphViewMind. The constructor
 * builds the controls, themes them and hooks the OK and Back handlers. SetupBeforeShow resets the
 * graph state and copies it into the check boxes and radio buttons, and ChangeFontAndDisplayText
 * themes those controls and sets their localized text. OK checks the input, writes the local and
 * remote flags, lets the margin type adjust them, writes the plot setting and returns to the
 * previous UI state. Back returns without touching GraphViewMind.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.ViewMind;
using BelnoLor.Common;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Screen for choosing local and/or remote display and how pairs are plotted; settings are
    /// written to GraphViewMind only when OK is pressed.
    /// </summary>
    public class AutotestChartingOptionsMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Nothing in this class assigns it, so Dispose checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonOk;
        private UIButton uiButtonMiddle;
        private UIButton uiButtonBack;
        private UIPanel uiPanelCharting;
        private UIPanel uiPanel1;
        /// <summary>
        /// Together with uiCheckBoxRemote this holds the side selection; OK rejects the state where
        /// both are cleared.
        /// </summary>
        private UICheckBox uiCheckBoxLocal;
        private UICheckBox uiCheckBoxRemote;
        private UIPanel uiPanel2;
        /// <summary>
        /// These three radio buttons choose the GraphMindSetting written on OK; SetupBeforeShow
        /// sets at most one of them.
        /// </summary>
        private UIRadioButton uirbAllPairs;
        private UIRadioButton uirbPlotbyPair;
        private UIRadioButton uirbWorstPlotMargin;

        public AutotestChartingOptionsMenu()
        {
            // This must run first, because iniThemesLocal and initEvents use the control fields it
            // creates and would find them null otherwise.
            this.InitializeComponent();

            this.iniThemesLocal();
            this.initEvents();
        }

        /// <summary>
        /// Only Back and OK get handlers; the middle footer button is themed and placed but has no
        /// click handler.
        /// </summary>
        void initEvents()
        {
            this.uiButtonBack.Click += uiButtonBack_Click;
            this.uiButtonOk.Click += uiButtonOk_Click;
        }

        void uiButtonOk_Click(object sender, UIMouseEventArgs e)
        {
            // Reset runs before the checks, so the graph state is reset even when the message box
            // below rejects the choice and the screen stays open.
            mAbstractActionController.ModelMediatorFacade.GraphViewMind.Reset();
                       
            // Values are read at click time, so they include any edits made since SetupBeforeShow
            // filled the controls.
            bool local = this.uiCheckBoxLocal.Checked;
            bool remote = this.uiCheckBoxRemote.Checked;
            // Both sides cleared would leave nothing to chart, so the user is held here until at
            // least one is ticked.
            if(!(local||remote))
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                    LanguageKey.AUTOTEST_CHARTING_AtLeastOneMustBeSelected));
                return;
            }

            mAbstractActionController.ModelMediatorFacade.GraphViewMind.SetLocalDisplay(local);
            mAbstractActionController.ModelMediatorFacade.GraphViewMind.SetRemoteDisplay(remote);
          
            // Must follow both Set calls, since it adjusts local and remote from the margin type
            // using the values just written.
            mAbstractActionController.ModelMediatorFacade.GraphViewMind.PostSetLocalAndRemoteBasedFromMarginType();


            // Falls back to AllPairs if no radio button is checked, so SetSetting always gets a
            // defined value.
            GraphMindSetting gmSetting = GraphMindSetting.AllPairs;
            // The else-if chain checks AllPairs first, then PlotByPairs, then WorstPlotMargin, so
            // the first checked button in that order sets the value.
            if(uirbAllPairs.Checked)
            {
                gmSetting = GraphMindSetting.AllPairs;
            }
            else if(uirbPlotbyPair.Checked)
            {
                gmSetting = GraphMindSetting.PlotByPairs;
            }
            else if(uirbWorstPlotMargin.Checked)
            {
                gmSetting = GraphMindSetting.WorstPlotMargin;
            }
             
            mAbstractActionController.ModelMediatorFacade.GraphViewMind.SetSetting(gmSetting);
            // Leaving through Back instead skips every Set call above, so Back discards the edits.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Themes the panel control, the three footer buttons and both group panels; the check
        /// boxes and radio buttons are themed in ChangeFontAndDisplayText instead.
        /// </summary>
        public void iniThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonMiddle);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonOk);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIPanelTheme(this.uiPanel1);
            ThemeManager.applyUIPanelTheme(this.uiPanel2);

            // Only Back and OK get footer images from the theme's image list; the middle button
            // keeps none.
            this.uiButtonBack.Image = this.ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonOk.Image = this.ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Okay);

        }

        /// <summary>
        /// Meant to run each time before the screen appears, so the controls always start from
        /// GraphViewMind rather than from the last visit's clicks.
        /// </summary>
        public void SetupBeforeShow()
        {
            // Reset runs before GetData, so the controls show the state after reset rather than
            // whatever a prior chart left.
            mAbstractActionController.ModelMediatorFacade.GraphViewMind.Reset();

            IGraphViewMind gm = mAbstractActionController.ModelMediatorFacade.GraphViewMind;
            GraphViewMindData g = gm.GetData();

            // With no edits, pressing OK writes these same flags back to GraphViewMind.
            this.uiCheckBoxLocal.Check = g.isShowLocal;
            this.uiCheckBoxRemote.Check = g.isShowRemote;

            //set designer to false
            this.uirbAllPairs.Check = false;
            // All three are cleared first so a value outside the switch leaves none selected
            // instead of a stale designer choice.
            this.uirbPlotbyPair.Check = false;
            this.uirbWorstPlotMargin.Check = false;
   
          

            GraphMindSetting gms = g.graphSetting;

            // For example, a graphSetting of PlotByPairs checks only uirbPlotbyPair, and the other
            // two stay cleared from the step above.
            switch(gms)
            {
                case GraphMindSetting.AllPairs:
                    this.uirbAllPairs.Check = true;
                    break;
                case GraphMindSetting.PlotByPairs:
                    this.uirbPlotbyPair.Check = true;
                    break;
                case GraphMindSetting.WorstPlotMargin:
                    this.uirbWorstPlotMargin.Check = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reapplies check box and radio themes before setting text, so a theme change also
        /// refreshes fonts.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUICheckBoxTheme(this.uiCheckBoxLocal);
            ThemeManager.applyUICheckBoxTheme(this.uiCheckBoxRemote);

            ThemeManager.applyUIRadioButtonTheme(uirbAllPairs);
            ThemeManager.applyUIRadioButtonTheme(uirbPlotbyPair);
            ThemeManager.applyUIRadioButtonTheme(uirbWorstPlotMargin);

            // Localized text replaces the designer defaults such as "Local" and "Remote".
            this.uiCheckBoxLocal.Text = langMgr.GetString(LanguageKey.GLOBALMATRIXValueLocal);
            this.uiCheckBoxRemote.Text = langMgr.GetString(LanguageKey.GLOBALMATRIXValueRemote);

            this.uirbAllPairs.Text = langMgr.GetString(LanguageKey.AUTOTEST_CHARTING_GMOM_AllPairs);
            this.uirbPlotbyPair.Text = langMgr.GetString(LanguageKey.AUTOTEST_CHARTING_GMOM_PlotByPair);
            this.uirbWorstPlotMargin.Text = langMgr.GetString(LanguageKey.AUTOTEST_CHARTING_GMOM_WorstPlotMarginAllPairs);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes components only for an explicit dispose, while base.Dispose runs in both
            // cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 272 by 450 layout: the options panel fills a stretching top row above a 60
        /// pixel footer row, and the footer splits into three equal columns holding Back, the
        /// middle button and OK. The English texts set here are placeholders until
        /// ChangeFontAndDisplayText replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonOk = new UIButton();
            this.uiButtonMiddle = new UIButton();
            this.uiButtonBack = new UIButton();
            this.uiPanelCharting = new UIPanel();
            this.uiPanel1 = new UIPanel();
            this.uiCheckBoxLocal = new UICheckBox();
            this.uiCheckBoxRemote = new UICheckBox();
            this.uiPanel2 = new UIPanel();
            this.uirbAllPairs = new UIRadioButton();
            this.uirbPlotbyPair = new UIRadioButton();
            this.uirbWorstPlotMargin = new UIRadioButton();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelCharting, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            this.uiGridPanel.TabIndex = 1;
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonOk, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonMiddle, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButtonOk
            // 
            this.uiButtonOk.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonOk.ForeColor = System.Drawing.Color.White;
            this.uiButtonOk.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonOk.IsFocusable = false;
            this.uiButtonOk.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonOk.Name = "uiButtonOk";
            this.uiButtonOk.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonOk.TabIndex = 3;
            // 
            // uiButtonMiddle
            // 
            this.uiButtonMiddle.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonMiddle.ForeColor = System.Drawing.Color.White;
            this.uiButtonMiddle.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonMiddle.IsFocusable = false;
            this.uiButtonMiddle.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonMiddle.Name = "uiButtonMiddle";
            this.uiButtonMiddle.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonMiddle.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiPanelCharting
            // 
            this.uiPanelCharting.Children.Add(this.uiPanel1);
            this.uiPanelCharting.Children.Add(this.uiPanel2);
            this.uiPanelCharting.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelCharting.Name = "uiPanelCharting";
            this.uiPanelCharting.TabIndex = 2;
            // 
            // uiPanel1
            // 
            this.uiPanel1.BorderThickness = 1;
            this.uiPanel1.Children.Add(this.uiCheckBoxLocal);
            this.uiPanel1.Children.Add(this.uiCheckBoxRemote);
            this.uiPanel1.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 15, 71, 0, 0, 237, 63);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Padding = new Thickness(4, 4, 4, 4);
            this.uiPanel1.RoundedCornerRadius = 15;
            // 
            // uiCheckBoxLocal
            // 
            this.uiCheckBoxLocal.IsFocusable = false;
            this.uiCheckBoxLocal.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 25, 13, 0, 0, 57, 29);
            this.uiCheckBoxLocal.Name = "uiCheckBoxLocal";
            this.uiCheckBoxLocal.Text = "Local";
            // 
            // uiCheckBoxRemote
            // 
            this.uiCheckBoxRemote.IsFocusable = false;
            this.uiCheckBoxRemote.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 131, 13, 0, 0, 70, 29);
            this.uiCheckBoxRemote.Name = "uiCheckBoxRemote";
            this.uiCheckBoxRemote.TabIndex = 1;
            this.uiCheckBoxRemote.Text = "Remote";
            // 
            // uiPanel2
            // 
            this.uiPanel2.BorderThickness = 1;
            this.uiPanel2.Children.Add(this.uirbAllPairs);
            this.uiPanel2.Children.Add(this.uirbPlotbyPair);
            this.uiPanel2.Children.Add(this.uirbWorstPlotMargin);
            this.uiPanel2.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 15, 153, 0, 0, 237, 170);
            this.uiPanel2.Name = "uiPanel2";
            this.uiPanel2.Padding = new Thickness(4, 4, 4, 4);
            this.uiPanel2.RoundedCornerRadius = 15;
            this.uiPanel2.TabIndex = 1;
            // 
            // uirbAllPairs
            // 
            this.uirbAllPairs.IsFocusable = false;
            this.uirbAllPairs.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 47, 21, 0, 0, 70, 28);
            this.uirbAllPairs.Name = "uirbAllPairs";
            this.uirbAllPairs.Text = "All Pairs";
            // 
            // uirbPlotbyPair
            // 
            this.uirbPlotbyPair.IsFocusable = false;
            this.uirbPlotbyPair.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 47, 66, 0, 0, 88, 28);
            this.uirbPlotbyPair.Name = "uirbPlotbyPair";
            this.uirbPlotbyPair.TabIndex = 1;
            this.uirbPlotbyPair.Text = "Plot by Pair";
            // 
            // uirbWorstPlotMargin
            // 
            this.uirbWorstPlotMargin.IsFocusable = false;
            this.uirbWorstPlotMargin.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 47, 112, 0, 0, 123, 28);
            this.uirbWorstPlotMargin.Name = "uirbWorstPlotMargin";
            this.uirbWorstPlotMargin.TabIndex = 2;
            this.uirbWorstPlotMargin.Text = "Worst Plot Margin";
            // 
            // AutotestChartingOptionsMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestChartingOptionsMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
    }
}

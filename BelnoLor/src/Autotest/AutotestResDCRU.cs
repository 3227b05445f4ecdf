/*
 * Shows DC resistance autotest results on up to three tab pages: loop resistance, pair-to-pair
 * unbalance and in-pair unbalance. They sit below a shared header panel and above a three-button
 * footer, in a fixed 272 by 450 layout. The constructor builds the controls, themes them,
 * registers the Save button and header controls with the shared save container, and attaches the
 * Back and Save handlers. Before each display, SetupBeforeShow reads the current SigmaTestResult,
 * adds or removes each tab according to the result's parameter flags, and fills each present tab
 * through setResistanceUi and setTabPassFail. It then selects the tab stored by resettab and
 * finally prepares the shared saving object for this screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BelnoLor.Common;
using Sigma.Model.Localization;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using System.Drawing;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// ThemeManager, mIStateMachineController and the static mAbstractActionController are not
    /// declared here. They are inherited from CommonView, and every result, language string and
    /// save action on this screen goes through them.
    /// </summary>
    public class AutotestResDCRU : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// The tab to select on the next SetupBeforeShow. It holds the enum's default value until
        /// resettab assigns it, and nothing else on this screen changes it.
        /// </summary>
        private ResistanceMenuType state;
        /// <summary>
        /// The header panel seen through its interface. SetupBeforeShow reaches the header's
        /// current label, limit label and big pass/fail image only through this field, so it must
        /// be assigned before any of those calls.
        /// </summary>
        private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;

        private System.ComponentModel.IContainer components;
        private UIGridPanel uiGridPanel;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonSave;
        private UIButton uiButtonMiddle;
        private UIButton uiButtonBack;
        private UIGridPanel uiGridPanelBody;
        private AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;
        private UITabPanel uiTabPanelDCResistance;
        private UITabPage uiTabPageUBLP2P;
        private UIGridPanel uiGridPanelP2P;
        private UITabPage uiTabPageUBLInPair;
        private UILabel uiLabelP2PPair;
        private UILabel uiLabelP2PValuePer;
        private UILabel uiLabelP2PValueOhm;
        private UILabel uiLabelP2P1236;
        private UILabel uiLabelP2PValuePer1236;
        private UILabel uiLabelP2PValueOhm1236;
        private UILabel uiLabelP2P1245;
        private UILabel uiLabelP2PValuePer1245;
        private UILabel uiLabelP2PValueOhm1245;
        private UILabel uiLabelP2P1278;
        private UILabel uiLabelP2PValuePer1278;
        private UILabel uiLabelP2PValueOhm1278;
        private UITabPage uiTabPageloop;
        private UILabel uiLabelP2P3645;
        private UILabel uiLabelP2PValuePer3645;
        private UILabel uiLabelP2PValueOhm3645;
        private UILabel uiLabelP2P3678;
        private UILabel uiLabelP2PValuePer3678;
        private UILabel uiLabelP2PValueOhm3678;
        private UILabel uiLabelP2P4578;
        private UILabel uiLabelP2PValuePer4578;
        private UIGridPanel uiGridPanelInP;
        private UILabel uiLabelInPPairs;
        private UILabel uiLabelInPValuePer;
        private UILabel uiLabelInPValueOm;
        private UILabel uiLabelInP12;
        private UILabel uiLabelInPValuePer12;
        private UILabel uiLabelInPValueOm12;
        private UILabel uiLabelInP36;
        private UILabel uiLabelInPValuePer36;
        private UILabel uiLabelInPValueOm36;
        private UILabel uiLabelInP45;
        private UILabel uiLabelInPValuePer45;
        private UILabel uiLabelInPValueOm45;
        private UILabel uiLabelInP78;
        private UILabel uiLabelInPValuePer78;
        private UILabel uiLabelInPValueOm78;
        private UIGridPanel uiGridPanelLoop;
        private UILabel uiLabelPair12;
        private UILabel uiLabelPair36;
        private UILabel uiLabelPair45;
        private UILabel uiLabelPair78;
        private UILabel uiLabelResistanceTitle;
        private UILabel uiLabelResistance12;
        private UILabel uiLabelResistance36;
        private UILabel uiLabelResistance45;
        private UILabel uiLabelResistance78;
        private UILabel uiLabelloopAcWiremap;
        private UILabel uiLabelP2PValueOhm4578;
        private UILabel uiLabelDCResistanceLimit;
        private UILabel uiLabelP2PAcWiremap;
        private UILabel uiLabelP2PLimit;
        private UILabel uiLabelInPLimit;
        private UILabel uiLabelInPLAcWiremap;
        /// <summary>
        /// One image list shared by the toolbar items of all three tab pages. The numbers returned
        /// by GetIndexImg are indexes into this list.
        /// </summary>
        private Renvaren.Controls.ImageListEx imageListExPassFail;
        private UILabel uiLabelPairsTitle;

        /// <summary>
        /// Selects the cell format in setResistanceUi: two decimals with a percent sign, or ohms to
        /// two or three decimals.
        /// </summary>
        public enum DCRUUnitType {Percentage, Ohm_2decimal, ohm_3decimal}

        /// <summary>
        /// The calls depend on each other's order. initThemesLocal themes controls and hands them
        /// to the save container, and initEvents attaches handlers to buttons, so both need
        /// InitializeComponent to have created those controls first.
        /// </summary>
        public AutotestResDCRU()
        {
            InitializeComponent();
            this.initThemesLocal();
            this.initEvents();
        }

        /// <summary>
        /// Must run after InitializeComponent, because it themes controls created there and hands
        /// the header's labels and image to the shared save container.
        /// </summary>
        public void initThemesLocal()
        {
            // This field must be set before the header is themed on the next line and before the
            // header controls are handed to the save container below.
            mIAutotestHeaderPanelCommon = this.autoTestHeaderPanelCommon;
            // The header is themed with this view's own ThemeManager, so it matches the rest of
            // the screen.
            mIAutotestHeaderPanelCommon.InitThemes(this.ThemeManager);
          
            // Processes the pass/fail image list for the current theme, so tab icon indexes match
            // the theme's images.
            IAutotestImageHandler iAutotestPassFailImageHandler = AutotestImageHandlerFactory.GetDefaultIAutotestImageHandler();
            iAutotestPassFailImageHandler.ProcessImageList(this.imageListExPassFail,this.ThemeManager);

            // Themes the root element panel that hosts the whole grid tree built in
            // InitializeComponent.
            this.ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            // Every value cell gets the regular label style here. setResistanceUi later overwrites
            // each cell's text and background colour, but not the font set by this theme.
            this.ThemeManager.applyUILabelRegularTheme(uiLabelResistance12, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelResistance36, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelResistance45, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelResistance78, false);

            // Ohm cells of the in-pair tab, one for each of the four pairs.
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValueOm12, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValueOm36, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValueOm45, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValueOm78, false);

            // Percentage cells of the in-pair tab, in the same pair order as the ohm cells above.
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValuePer12, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValuePer36, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValuePer45, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelInPValuePer78, false);

            // Ohm cells of the pair-to-pair tab, one for each of the six pair combinations.
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValueOhm1236, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValueOhm1245, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValueOhm1278, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValueOhm3645, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValueOhm3678, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValueOhm4578, false);


            // Percentage cells of the pair-to-pair tab, in the same combination order as the ohm
            // cells.
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValuePer1236, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValuePer1245, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValuePer1278, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValuePer3645, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValuePer3678, false);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelP2PValuePer4578, false);

            // All three footer buttons get the footer theme, including the middle one, which has
            // no handler here.
            Renvaren.UIElements.UIButton[] buttonArrFooter = new Renvaren.UIElements.UIButton[] {uiButtonSave,uiButtonMiddle,uiButtonBack};
            foreach (UIButton f in buttonArrFooter)
            {
                // Applies the footer button style to each button in turn, in the order Save,
                // middle, Back.
                ThemeManager.applyUIButtonThemeFooterButton(f); 
            }
            // Only Back gets an image here; Save and the middle button keep whatever the footer
            // theme gives them. InitializeComponent sets black as Back's transparent colour, so
            // black pixels in this image are drawn as transparent.
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);

            //Wireing up to the save class singleton instance.
            AutotestSaveDataUi containerSaveUi = AutotestSaveDataUi.GetContainer();
            // Origin is set to DCResist. SetupBeforeShow later passes the same value to
            // AutotestCommonSaving.SetupBeforeShow.
            containerSaveUi.Origin = SaveFromE.DCResist;
            // The container receives this screen's Save button and the header's current label,
            // limit label, panel and pass/fail image. These are the same header controls that
            // SetupBeforeShow fills before each display.
            containerSaveUi.UiButtonSave = uiButtonSave;
            containerSaveUi.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
            containerSaveUi.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
            containerSaveUi.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
            containerSaveUi.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;
            //Shared singletons
            CommonView.mAbstractActionController.AutotestCommonSaving.Subscribe(containerSaveUi);
        }

        /// <summary>
        /// Only stores the tab to open. The tab is applied on the next SetupBeforeShow, after the
        /// tab set has been rebuilt.
        /// </summary>
        public void resettab(ResistanceMenuType tab)
        {
            // No validation is done here. A value that settabstate has no case for is stored, and
            // on the next showing it leaves the selection unchanged.
            state = tab; 
        }

        /// <summary>
        /// Selects the page only if it is currently in the panel, but refreshes it either way.
        /// Values with no case are ignored.
        /// </summary>
        public void settabstate(ResistanceMenuType state)
        {
            // The parameter hides the field of the same name, so the switch reads the argument.
            // SetupBeforeShow passes in the field's value.
            switch (state)
            {
                case ResistanceMenuType.DCRU_InPair:
                    if (uiTabPanelDCResistance.TabPages.Contains(uiTabPageUBLInPair))
                    {
                        uiTabPanelDCResistance.SelectedPage = uiTabPageUBLInPair;
                    }
                    // The refresh runs whether or not the page was selected above, including when
                    // the page has been removed from the panel.
                    uiTabPageUBLInPair.Refresh();
                    break;
                case ResistanceMenuType.DCRU_P2P:
                    if (uiTabPanelDCResistance.TabPages.Contains(uiTabPageUBLP2P))
                    {
                        uiTabPanelDCResistance.SelectedPage = uiTabPageUBLP2P;
                    }
                    // Same pattern as the in-pair case: the page is selected only if it is
                    // present, but refreshed either way.
                    uiTabPageUBLP2P.Refresh();
                    break;
                case ResistanceMenuType.LoopResistance:
                    if (uiTabPanelDCResistance.TabPages.Contains(uiTabPageloop))
                    {
                        uiTabPanelDCResistance.SelectedPage = uiTabPageloop;
                    }
                    // Same pattern for the loop page. Unlisted enum values fall through the switch
                    // without effect.
                    uiTabPageloop.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Called once from the constructor. Each extra call would add another handler, so a single
        /// click would then run the action twice.
        /// </summary>
        public void initEvents()
        {
            // The Back click returns to the previous UI state; the Save click runs the shared
            // save.
            this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);
            this.uiButtonSave.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonSave_Click);
        }
        
        /// <summary>
        /// Saving goes through the shared saving object that was wired up in initThemesLocal.
        /// </summary>
        private void uiButtonSave_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Saving uses the controls that initThemesLocal handed to the container and
            // subscribed, so it depends on that wiring having run.
            CommonView.mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        private void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, Renvaren.UIElements.UIScrollPositionChangedEvent e)
        {
            // Asks the controller to repaint the master view whenever the scroll position changes.
            mAbstractActionController.MasterView_ForceRefresh();
        }

        /// <summary>
        /// Back returns to whatever UI state the state machine recorded before this screen.
        /// </summary>
        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // The state machine decides which screen comes back; this view keeps no reference to
            // it.
            mIStateMachineController.BackPrevUIState();
        }


        /// <summary>
        /// Copies the description into Text, the value into Label and the image index into
        /// ImageIndex of the given OptionLabel.
        /// </summary>
        private void SetIndividualRowValues(OptionLabel o, String description, String value, int imgIndex)
        {
            o.Text = description;
            o.Label = value;
            o.ImageIndex = imgIndex;
        }

        /// <summary>
        /// Each call asks the data-to-GUI strategy for its current result, so there is no cached
        /// copy on this screen.
        /// </summary>
        private SigmaTestResult getSigmaTestResult()
        {
            // Every link in this chain is read again on each call. If any link is null, the call
            // throws NullReferenceException.
            return CommonView.mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        }

        /// <summary>
        /// Fills the loop resistance tab with the limit line, localised pair names, the AC wiremap
        /// note, four two-decimal ohm cells, and the tab's pass/fail icon.
        /// </summary>
        private void UpdateLoopResTab(SigmaTestResult s, IAutotestUiPairShow iautotestPairShow)
        {
            // The measured floats and the per-pair verdicts live in separate structures. Each cell
            // is fed the float and the ResultType of the same pair, so a cell's colour always
            // matches its own pair.
            DC_resistanceResultManaged misMeasData   = s.cuTestResultFullManaged.MeasData.misMeasData.DC_Resistance;
            DC_resistanceResultTypeManaged resultData = s.cuTestResultFullManaged.MeasData.misMeasData.ResultDC_Resistance;

            // With eNoLimit there is no limit to show, so the line is blanked. Otherwise a 25.5
            // limit reads "Limit : 25.50 Ohms", with the first word localised.
            if (s.cuTestResultFullManaged.SummaryResults.Resistance_Overall != ResultType.eNoLimit)
            {
                uiLabelDCResistanceLimit.Text = String.Format("{0} : {1:F2} Ohms", CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LK_Limit), s.cuTestResultFullManaged.limitLDI.Limit_loop_resistance);
            }
            else
            {
                uiLabelDCResistanceLimit.Text = "";
            }

            // Row captions come from AutotestUiPairShow, which is built from the cable's PairComb
            // string. They replace the designer texts such as "12" on every fill.
            uiLabelPair12.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_12);
            uiLabelPair36.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_36);
            uiLabelPair45.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_45);
            uiLabelPair78.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_78);

            iautotestPairShow.isCoax();
            // The note label is hidden when AC wiremap is off, so it takes no visible space on the
            // page.
            if (s.cuTestResultFullManaged.postCopperRules.AcWiremap)
            {                   
                // This text is localised each time the tab is filled, unlike the column headers,
                // which are set only in ChangeFontAndDisplayText.
                uiLabelloopAcWiremap.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LK_ac_wiremap);
                uiLabelloopAcWiremap.Visible = true;
            }
            else
            {
                uiLabelloopAcWiremap.Text = "";
                uiLabelloopAcWiremap.Visible = false;
            }


            // Each loop cell is cleared only by its own pair's override. For example, an fPair12
            // of 5.1 shows "5.10 Ω" with the colour of resultData.Pair12.
            setResistanceUi(misMeasData.fPair12, resultData.Pair12, uiLabelResistance12, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12), DCRUUnitType.Ohm_2decimal);
            setResistanceUi(misMeasData.fPair36, resultData.Pair36, uiLabelResistance36, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36), DCRUUnitType.Ohm_2decimal);
            setResistanceUi(misMeasData.fPair45, resultData.Pair45, uiLabelResistance45, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45), DCRUUnitType.Ohm_2decimal);
            setResistanceUi(misMeasData.fPair78, resultData.Pair78, uiLabelResistance78, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78), DCRUUnitType.Ohm_2decimal);

            // The tab icon uses the summary result for loop resistance, not a value recomputed
            // from the cells.
            setTabPassFail(ResistanceMenuType.LoopResistance, s.cuTestResultFullManaged.SummaryResults.Resistance_Overall);
        }

        /// <summary>
        /// Fills the pair-to-pair unbalance tab: six pair combinations, each shown as a percentage
        /// ratio and as ohms to three decimals.
        /// </summary>
        private void UpdateDCRUP2PTab(SigmaTestResult s, IAutotestUiPairShow iautotestPairShow)
        {
            // Two measurement sets are read: the ratio set feeds the percentage column and the
            // absolute set feeds the ohm column. Each set has its own verdicts, so the two cells
            // of one combination can have different colours.
            DC_resistanceComboResultManaged missMeasRatio   = s.cuTestResultFullManaged.MeasData.misMeasData.P2P_Unbalance_Ratio;
            DC_resistanceComboResultManaged misMeasAbsolute = s.cuTestResultFullManaged.MeasData.misMeasData.P2P_Unbalance;

            DC_resistanceComboResultTypeManaged resultDataRatio    = s.cuTestResultFullManaged.MeasData.misMeasData.ResultP2P_Unbalnce_Ratio;
            DC_resistanceComboResultTypeManaged resultDataAbsolute = s.cuTestResultFullManaged.MeasData.misMeasData.ResultP2P_Unbalance;

            // The unbalance limit shows both forms, ohms to three decimals and ratio to two. For
            // example, 0.2 and 5 read "Limit : 0.200 Ohms or 5.00%".
            if (s.cuTestResultFullManaged.SummaryResults.Result_Res_Unbal_P2P != ResultType.eNoLimit)
            {
                uiLabelP2PLimit.Text = String.Format("{0} : {1:F3} Ohms or {2:F2}%", CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LK_Limit), s.cuTestResultFullManaged.limitLDI.Limit_p2p_unbalance, s.cuTestResultFullManaged.limitLDI.Limit_p2p_unbalance_ratio);
            }
            else
            {
                uiLabelP2PLimit.Text = "";
            }

            iautotestPairShow.isCoax();
            // The same AC wiremap check as on the loop tab. setResistanceUi also reads this flag
            // again for every cell it writes.
            if (s.cuTestResultFullManaged.postCopperRules.AcWiremap)
            {               
                uiLabelP2PAcWiremap.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LK_ac_wiremap);
                uiLabelP2PAcWiremap.Visible = true;
            }
            else
            {
                uiLabelP2PAcWiremap.Text = "";
                uiLabelP2PAcWiremap.Visible = false;
            }

            // A pair-to-pair value combines two pairs, so the cell is cleared if either pair is
            // overridden. For example, the 12-36 cell blanks when pair 12 or pair 36 is cleared.
            setResistanceUi(missMeasRatio.fPair12_36, resultDataRatio.Pair12_36, uiLabelP2PValuePer1236, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36),DCRUUnitType.Percentage);
            // The remaining percentage rows follow the same rule. Each combination is cleared when
            // either of its two pairs is overridden, checked with two separate OverrideClearPair
            // calls.
            setResistanceUi(missMeasRatio.fPair12_45, resultDataRatio.Pair12_45, uiLabelP2PValuePer1245, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45),DCRUUnitType.Percentage);
            setResistanceUi(missMeasRatio.fPair12_78, resultDataRatio.Pair12_78, uiLabelP2PValuePer1278, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.Percentage);
            setResistanceUi(missMeasRatio.fPair36_45, resultDataRatio.Pair36_45, uiLabelP2PValuePer3645, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45),DCRUUnitType.Percentage);
            setResistanceUi(missMeasRatio.fPair36_78, resultDataRatio.Pair36_78, uiLabelP2PValuePer3678, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.Percentage);
            setResistanceUi(missMeasRatio.fPair45_78, resultDataRatio.Pair45_78, uiLabelP2PValuePer4578, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.Percentage);
        
            // The ohm column uses the same clear rule with three decimals. For example, a value of
            // 0.0456 shows "0.046 Ω".
            setResistanceUi(misMeasAbsolute.fPair12_36, resultDataAbsolute.Pair12_36, uiLabelP2PValueOhm1236, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair12_45, resultDataAbsolute.Pair12_45, uiLabelP2PValueOhm1245, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair12_78, resultDataAbsolute.Pair12_78, uiLabelP2PValueOhm1278, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair36_45, resultDataAbsolute.Pair36_45, uiLabelP2PValueOhm3645, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair36_78, resultDataAbsolute.Pair36_78, uiLabelP2PValueOhm3678, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair45_78, resultDataAbsolute.Pair45_78, uiLabelP2PValueOhm4578, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45) || iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.ohm_3decimal);

            // The tab icon comes from the pair-to-pair summary result, not from the individual
            // cell verdicts.
            setTabPassFail(ResistanceMenuType.DCRU_P2P, s.cuTestResultFullManaged.SummaryResults.Result_Res_Unbal_P2P);
        }

        /// <summary>
        /// Fills the in-pair unbalance tab: four pairs, each shown as a percentage ratio and as
        /// ohms to three decimals.
        /// </summary>
        private void UpdateDCRUInPTab(SigmaTestResult s, IAutotestUiPairShow iautotestPairShow)
        {
            // These are per-pair sets rather than combinations, with ratio and absolute values
            // read separately just as on the pair-to-pair tab.
            DC_resistancePairResultManaged missMeasRatio   = s.cuTestResultFullManaged.MeasData.misMeasData.PAIR_Unbalance_Ratio;
            DC_resistancePairResultManaged misMeasAbsolute = s.cuTestResultFullManaged.MeasData.misMeasData.PAIR_Unbalance;

            DC_resistancePairResultTypeManaged resultDataRatio    = s.cuTestResultFullManaged.MeasData.misMeasData.ResultPAIR_Unbalance_Ratio;
            DC_resistancePairResultTypeManaged resultDataAbsolute = s.cuTestResultFullManaged.MeasData.misMeasData.ResultPAIR_Unbalance;

            // The same limit format as the pair-to-pair tab, but using the in-pair limits.
            if (s.cuTestResultFullManaged.SummaryResults.Result_Res_Unbal_PAIR != ResultType.eNoLimit)
            {
                uiLabelInPLimit.Text = String.Format("{0} : {1:F3} Ohms or {2:F2}%", CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LK_Limit), s.cuTestResultFullManaged.limitLDI.Limit_pair_unbalance, s.cuTestResultFullManaged.limitLDI.Limit_pair_unbalance_ratio);
            }
            else
            {
                uiLabelInPLimit.Text = "";
            }


            // Only the loop and in-pair captions are relabelled through GetUiStringPair. The
            // pair-to-pair row captions keep their designer texts such as "12-36".
            uiLabelInP12.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_12);
            uiLabelInP36.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_36);
            uiLabelInP45.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_45);
            uiLabelInP78.Text = iautotestPairShow.GetUiStringPair(PairwiseRF.Pair_78);

            iautotestPairShow.isCoax();
            // The AC wiremap note on this tab follows the same rule as on the other two tabs.
            if (s.cuTestResultFullManaged.postCopperRules.AcWiremap)
            {   
                uiLabelInPLAcWiremap.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LK_ac_wiremap);
                uiLabelInPLAcWiremap.Visible = true;
            }
            else
            {
                uiLabelInPLAcWiremap.Text = "";
                uiLabelInPLAcWiremap.Visible = false;
            }




            // Percentage column of the in-pair tab. Each row covers one pair, so only that pair's
            // override clears it.
            setResistanceUi(missMeasRatio.fPair12, resultDataRatio.Pair12, uiLabelInPValuePer12, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12),DCRUUnitType.Percentage);
            setResistanceUi(missMeasRatio.fPair36, resultDataRatio.Pair36, uiLabelInPValuePer36, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36),DCRUUnitType.Percentage);
            setResistanceUi(missMeasRatio.fPair45, resultDataRatio.Pair45, uiLabelInPValuePer45, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45),DCRUUnitType.Percentage);
            setResistanceUi(missMeasRatio.fPair78, resultDataRatio.Pair78, uiLabelInPValuePer78, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.Percentage);
                   
            // Ohm column of the in-pair tab with three decimals. For example, a value of 0.12
            // shows "0.120 Ω".
            setResistanceUi(misMeasAbsolute.fPair12, resultDataAbsolute.Pair12, uiLabelInPValueOm12, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_12),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair36, resultDataAbsolute.Pair36, uiLabelInPValueOm36, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_36),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair45, resultDataAbsolute.Pair45, uiLabelInPValueOm45, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_45),DCRUUnitType.ohm_3decimal);
            setResistanceUi(misMeasAbsolute.fPair78, resultDataAbsolute.Pair78, uiLabelInPValueOm78, iautotestPairShow.OverrideClearPair(PairwiseRF.Pair_78),DCRUUnitType.ohm_3decimal);

            // The tab icon comes from the in-pair summary result.
            setTabPassFail(ResistanceMenuType.DCRU_InPair, s.cuTestResultFullManaged.SummaryResults.Result_Res_Unbal_PAIR);
        }


        /// <summary>
        /// Removal is idempotent, so SetupBeforeShow can call it on every showing.
        /// </summary>
        private void removetab(UITabPage page){
            // If the page is already absent, the Contains check makes this a no-op.
            if (uiTabPanelDCResistance.TabPages.Contains(page))
            {
                uiTabPanelDCResistance.TabPages.Remove(page);
            }
        }
        /// <summary>
        /// Adding is idempotent. The refresh runs only when the page is actually inserted.
        /// </summary>
        private void addtab(UITabPage page)
        {
            if (!uiTabPanelDCResistance.TabPages.Contains(page))
            {
                // The page is appended after the pages already present and is refreshed only when
                // it is actually inserted.
                uiTabPanelDCResistance.TabPages.Add(page);
                page.Refresh();
            }
        }

        /// <summary>
        /// Call this before each display. It rebuilds the tab set from the result's parameter
        /// flags, fills only the tabs that are present, and then selects the tab saved by resettab.
        /// Selection has to come last because settabstate can select only a page that is still in
        /// the panel.
        /// </summary>
        public void SetupBeforeShow()
        {
            // This local supplies the flags, limits and labels. setResistanceUi does not use it;
            // it fetches its own copy of the result for each cell.
            SigmaTestResult s = this.getSigmaTestResult();
            // PairComb from the cable database, together with the near device's probe type, builds
            // the helper that supplies pair captions and per-pair clear decisions for all three
            // tabs.
            string PairInfo = s.autotestInfoCommonManaged.cableDbData.PairComb;
            // A new helper is built on every showing, so the captions and overrides follow the
            // current result's cable data.
            IAutotestUiPairShow iautotestPairShow = new AutotestUiPairShow(PairInfo,CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController,s.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType);
          
            // copperResultParameters is a bit set. Each tab is shown only when its own flag bit is
            // non-zero, independent of the other tabs.
            CopperTestResultParameter whichResults = s.cuTestResultFullManaged.SummaryResults.copperResultParameters;

            //Now we set the tabs depending on whats there.

            if ((whichResults & CopperTestResultParameter.bLoopResistance) > 0)
            {
                // addtab appends at the end. A page that was removed on one showing and re-added
                // on a later one therefore moves behind the pages that stayed, so tab order can
                // vary between results.
                this.addtab(uiTabPageloop);
                // A tab is filled only when it is present. A removed tab keeps the labels from the
                // last showing that had it, and they reappear if it is added again before the next
                // fill.
                this.UpdateLoopResTab(s, iautotestPairShow);
            }
            else this.removetab(uiTabPageloop);

            // For example, if the flags carry only bP2PResistUnbal, the loop and in-pair pages are
            // removed and only UBL P2P remains.
            if ((whichResults & CopperTestResultParameter.bP2PResistUnbal) > 0)
            {
                this.addtab(uiTabPageUBLP2P);
                this.UpdateDCRUP2PTab(s,iautotestPairShow);
            }
            else this.removetab(uiTabPageUBLP2P);

            // The in-pair tab follows the same add-and-fill or remove rule, using its own flag
            // bit.
            if ((whichResults & CopperTestResultParameter.bPairResistUnbal) > 0)
            {
                this.addtab(uiTabPageUBLInPair);
                this.UpdateDCRUInPTab(s,iautotestPairShow);
            }
            else this.removetab(uiTabPageUBLInPair);
            // If the saved tab was removed above, the Contains check leaves the current selection
            // unchanged.
            this.settabstate(state);
            // The header's current label shows the trimmed cable label from the data-to-GUI
            // strategy.
            this.mIAutotestHeaderPanelCommon.SetCurrentLabelText  (CommonView.mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetCurrentCableLabelTrimmed());
            // The header's limit label shows LimitName from the limit database data, independent
            // of the per-tab limit lines.
            this.mIAutotestHeaderPanelCommon.SetLimitLabel         (CommonView.mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetLimitDbData().LimitName);
            // The header's big icon reflects ResultOverAll for the whole test, not only the
            // resistance results.
            this.mIAutotestHeaderPanelCommon.UiImagePassFail.Image = AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(s.cuTestResultFullManaged.SummaryResults.ResultOverAll, ThemeManager);

            // Let the shared saving object prepare for this screen after the header labels it uses
            // have been set.
            CommonView.mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SaveFromE.DCResist);
        }

        /// <summary>
        /// The image index points into imageListExPassFail, which every tab's ToolbarItem uses as
        /// its ImageList. The index must stay valid for that list after the theme processing in
        /// initThemesLocal.
        /// </summary>
        private void setTabPassFail(ResistanceMenuType page, ResultType result)
        {
            // Only the three listed pages get an icon. Any other value leaves every tab's icon
            // unchanged.
            switch (page)
            {
                case ResistanceMenuType.LoopResistance:    
                    // GetIndexImg maps the ResultType to a value that is cast to an index into
                    // imageListExPassFail.
                    this.uiTabPageloop.ToolbarItem.ImageIndex = (int)CommonView.mAbstractActionController.AutotestDisplayResults.GetIndexImg(result);
                    break;                
                case ResistanceMenuType.DCRU_P2P:
                    this.uiTabPageUBLP2P.ToolbarItem.ImageIndex = (int)CommonView.mAbstractActionController.AutotestDisplayResults.GetIndexImg(result);
                    break;                
                case ResistanceMenuType.DCRU_InPair:
                    this.uiTabPageUBLInPair.ToolbarItem.ImageIndex = (int)CommonView.mAbstractActionController.AutotestDisplayResults.GetIndexImg(result);
                    break;
            }
        }

        /// <summary>
        /// Writes one result cell. An AC wiremap result takes precedence over a cleared pair: the
        /// cell shows "A/C" when AcWiremap is set, and stays blank when only overrideClear is set.
        /// In both cases the pass/fail colour is dropped and the value is not shown.
        /// </summary>
        private void setResistanceUi(float data, ResultType resultType, UILabel lbl, bool overrideClear, DCRUUnitType unit)
        {          
            // Reads the current test result again on every call, so a tab that fills fourteen
            // cells reads it fourteen times. All calls within one SetupBeforeShow must see the
            // same result for the cells to agree with the AC wiremap note.
            SigmaTestResult s = this.getSigmaTestResult();

            // The flag comes from a freshly fetched result, not from the object the caller used to
            // decide the tab note.
            bool acwiremp = s.cuTestResultFullManaged.postCopperRules.AcWiremap;

            // When neither flag is set, the value is formatted by unit and the cell is coloured
            // from its own ResultType, not from the tab's overall result.
            if (acwiremp || overrideClear)
            {
                // For example, with AcWiremap false and overrideClear true, the cell becomes
                // empty. The transparent background also removes any colour left from a previous
                // showing.
                lbl.Text = acwiremp ? "A/C" : "";
                lbl.BackColor = Color.Transparent;
                
            }
            else
            {
                // Two-decimal ohms: 12.3f becomes "12.30 Ω". Three-decimal ohms: 0.1f becomes
                // "0.100 Ω". Percentage: 2.5f becomes "2.50 %". An unhandled unit keeps the
                // previous text but still gets the result colour.
                if (unit == DCRUUnitType.Ohm_2decimal)
                {
                    lbl.Text = data.ToString("F2") + " \u2126";
                }
                else if (unit == DCRUUnitType.ohm_3decimal)
                {
                    lbl.Text = data.ToString("F3") + " \u2126";
                }
                else if (unit == DCRUUnitType.Percentage)
                {
                    lbl.Text = data.ToString("F2") + " %";
                }
                // The cell colour comes from the GlobalDictionaries lookup for this cell's own
                // ResultType.
                lbl.BackColor = GlobalDictionaries.GetColorBasedFromResultType(resultType);
            }
        }
        
        /// <summary>
        /// Re-applies fonts and localised header text when the theme or language changes. Limit and
        /// AC wiremap labels use 9 pt bold. Cell values are left alone because SetupBeforeShow
        /// rewrites them.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The column and row caption labels of all three grids get the regular style without
            // the flag that the value cells also receive.
            ThemeManager.applyUILabelRegularTheme(uiLabelPairsTitle, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelResistanceTitle, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelInPPairs, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelInPValueOm, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelInPValuePer, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2PPair, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2PValueOhm, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2PValuePer, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelPair12, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelPair36, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelPair45, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelPair78, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2P1236, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2P1245, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2P1278, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2P3645, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2P3678, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2P4578, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelInP12, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelInP36, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelInP45, false);
            ThemeManager.applyUILabelRegularTheme(uiLabelInP78, false);
            // The limit lines and AC wiremap notes use the overload that takes FontTypeSizeE and
            // get 9 pt bold.
            ThemeManager.applyUILabelRegularTheme(uiLabelDCResistanceLimit, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUILabelRegularTheme(uiLabelloopAcWiremap, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2PAcWiremap, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUILabelRegularTheme(uiLabelP2PLimit, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUILabelRegularTheme(uiLabelInPLAcWiremap, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUILabelRegularTheme(uiLabelInPLimit, FontTypeSizeE.Pt9Bold);

            // Every "Pairs" header on the three tabs uses the same language key.
            this.uiLabelPairsTitle.Text = langMgr.GetString(LanguageKey.LK_Pairs);
            this.uiLabelP2PPair.Text = langMgr.GetString(LanguageKey.LK_Pairs);

            this.uiLabelInPPairs.Text = langMgr.GetString(LanguageKey.LK_Pairs);

            // All four value-column headers on the two unbalance tabs show the same localised
            // "Value" text; the unit is carried by the cell text instead.
            this.uiLabelInPValueOm.Text = langMgr.GetString(LanguageKey.LK_Value);
            this.uiLabelInPValuePer.Text = langMgr.GetString(LanguageKey.LK_Value);
            this.uiLabelP2PValueOhm.Text = langMgr.GetString(LanguageKey.LK_Value);
            this.uiLabelP2PValuePer.Text = langMgr.GetString(LanguageKey.LK_Value);

            // The loop tab's value header uses the resistance key rather than the value key.
            this.uiLabelResistanceTitle.Text = langMgr.GetString(LanguageKey.LK_Resistance);

        }

        /// <summary>
        /// Disposes the designer container, if one exists, before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose. On a finaliser call
            // only the base cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dispose runs last, after this class's own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// A grid cell that stretches to fill its slot, with a silver one-pixel border and centred
        /// text.
        /// </summary>
        private static UILabel createCellLabel(string name, string text, int width, int height)
        {
            UILabel lbl = new UILabel();
            lbl.AutoSize = false;
            lbl.BorderColor = Color.Silver;
            lbl.BorderThickness = 1;
            // The width and height are the designed size; horizontal and vertical stretch let the
            // grid slot size the cell.
            lbl.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, width, height);
            lbl.Name = name;
            // Every cell gets tab index 1.
            lbl.TabIndex = 1;
            lbl.Text = text;
            // The text is centred in both directions within the bordered cell.
            lbl.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            return lbl;
        }

        /// <summary>
        /// A free-positioned label anchored to the top-left of its page at the given offset.
        /// </summary>
        private static UILabel createInfoLabel(string name, string text, int left, int top, int width, int height, int tabIndex)
        {
            UILabel lbl = new UILabel();
            lbl.AutoSize = false;
            // The label is placed at the given left and top offset from its page's top-left
            // corner.
            lbl.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, left, top, 0, 0, width, height);
            lbl.Name = name;
            lbl.TabIndex = tabIndex;
            lbl.Text = text;
            return lbl;
        }

        /// <summary>
        /// Footer buttons cannot take focus and keep a transparent background when pressed.
        /// </summary>
        private static UIButton createFooterButton(string name, int tabIndex)
        {
            UIButton btn = new UIButton();
            btn.BorderColor = Color.DarkSlateGray;
            // Footer buttons cannot take focus, so pressing one does not move focus away from the
            // tab panel.
            btn.IsFocusable = false;
            // The 90 by 60 size matches the footer grid's 60 px absolute row.
            btn.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            btn.Name = name;
            btn.PressedBackground.BackColor = Color.Transparent;
            btn.TabIndex = tabIndex;
            return btn;
        }

        /// <summary>
        /// Adds equal percentage columns, then one 35 px header row followed by valueRowCount rows
        /// of 30 px each. With 3 columns, each column gets a third of the width.
        /// </summary>
        private static void addGridLines(UIGridPanel grid, int columnCount, int valueRowCount)
        {
            // Adds one 100 percent column per requested column.
            for (int i = 0; i < columnCount; i++)
            {
                grid.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            }
            // The 35 px header row matches the height passed to createCellLabel for the title
            // cells; the value rows match the 30 px cell height.
            grid.Rows.Add(new GridLinePosition(35d, GridLineValueType.Absolute, true));
            for (int i = 0; i < valueRowCount; i++)
            {
                grid.Rows.Add(new GridLinePosition(30d, GridLineValueType.Absolute, true));
            }
        }

        /// <summary>
        /// Builds the control tree. A main grid holds a body row and a 60 px footer row with Back,
        /// middle and Save in columns 0 to 2. The body stacks the 90 px header above the tab panel.
        /// The tab panel starts with all three pages in the order loop, P2P, in-pair, and
        /// SetupBeforeShow later prunes them. Each page holds a grid of cells plus an AC wiremap
        /// note and a limit line at fixed offsets. Layout is suspended while children are added and
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonSave = createFooterButton("uiButtonSave", 0);
            this.uiButtonMiddle = createFooterButton("uiButtonMiddle", 1);
            this.uiButtonBack = createFooterButton("uiButtonBack", 2);
            this.uiGridPanelBody = new UIGridPanel();
            this.autoTestHeaderPanelCommon = new AutoTestHeaderPanelCommon();
            this.uiTabPanelDCResistance = new UITabPanel();
            this.uiTabPageloop = new UITabPage();
            this.uiGridPanelLoop = new UIGridPanel();
            this.uiLabelPairsTitle = createCellLabel("uiLabelPairsTitle", "Pairs", 136, 35);
            this.uiLabelResistanceTitle = createCellLabel("uiLabelResistanceTitle", "Value", 136, 35);
            this.uiLabelPair12 = createCellLabel("uiLabelPair12", "12", 136, 30);
            this.uiLabelResistance12 = createCellLabel("uiLabelResistance12", "4", 136, 30);
            this.uiLabelPair36 = createCellLabel("uiLabelPair36", "36", 136, 30);
            this.uiLabelResistance36 = createCellLabel("uiLabelResistance36", "4", 136, 30);
            this.uiLabelPair45 = createCellLabel("uiLabelPair45", "45", 136, 30);
            this.uiLabelResistance45 = createCellLabel("uiLabelResistance45", "4", 136, 30);
            this.uiLabelPair78 = createCellLabel("uiLabelPair78", "78", 136, 30);
            this.uiLabelResistance78 = createCellLabel("uiLabelResistance78", "4", 136, 30);
            this.uiLabelloopAcWiremap = createInfoLabel("uiLabelloopAcWiremap", "uiLabel1", 7, 8, 258, 24, 1);
            this.uiLabelDCResistanceLimit = createInfoLabel("uiLabelDCResistanceLimit", "uiLabel1", 7, 58, 258, 23, 2);
            this.imageListExPassFail = new Renvaren.Controls.ImageListEx();
            this.uiTabPageUBLP2P = new UITabPage();
            this.uiGridPanelP2P = new UIGridPanel();
            this.uiLabelP2PPair = createCellLabel("uiLabelP2PPair", "Pairs", 90, 35);
            this.uiLabelP2PValuePer = createCellLabel("uiLabelP2PValuePer", "Value", 90, 35);
            this.uiLabelP2PValueOhm = createCellLabel("uiLabelP2PValueOhm", "Value", 90, 35);
            this.uiLabelP2P1236 = createCellLabel("uiLabelP2P1236", "12-36", 90, 30);
            this.uiLabelP2PValuePer1236 = createCellLabel("uiLabelP2PValuePer1236", "4", 90, 30);
            this.uiLabelP2PValueOhm1236 = createCellLabel("uiLabelP2PValueOhm1236", "0.100", 90, 30);
            this.uiLabelP2P1245 = createCellLabel("uiLabelP2P1245", "12-45", 90, 30);
            this.uiLabelP2PValuePer1245 = createCellLabel("uiLabelP2PValuePer1245", "4", 90, 30);
            this.uiLabelP2PValueOhm1245 = createCellLabel("uiLabelP2PValueOhm1245", "0.100", 90, 30);
            this.uiLabelP2P1278 = createCellLabel("uiLabelP2P1278", "12-78", 90, 30);
            this.uiLabelP2PValuePer1278 = createCellLabel("uiLabelP2PValuePer1278", "4", 90, 30);
            this.uiLabelP2PValueOhm1278 = createCellLabel("uiLabelP2PValueOhm1278", "0.100", 90, 30);
            this.uiLabelP2P3645 = createCellLabel("uiLabelP2P3645", "36-45", 90, 30);
            this.uiLabelP2PValuePer3645 = createCellLabel("uiLabelP2PValuePer3645", "4", 90, 30);
            this.uiLabelP2PValueOhm3645 = createCellLabel("uiLabelP2PValueOhm3645", "0.100", 90, 30);
            this.uiLabelP2P3678 = createCellLabel("uiLabelP2P3678", "36-78", 90, 30);
            this.uiLabelP2PValuePer3678 = createCellLabel("uiLabelP2PValuePer3678", "4", 90, 30);
            this.uiLabelP2PValueOhm3678 = createCellLabel("uiLabelP2PValueOhm3678", "0.100", 90, 30);
            this.uiLabelP2P4578 = createCellLabel("uiLabelP2P4578", "45-78", 90, 30);
            this.uiLabelP2PValuePer4578 = createCellLabel("uiLabelP2PValuePer4578", "4", 90, 30);
            this.uiLabelP2PValueOhm4578 = createCellLabel("uiLabelP2PValueOhm4578", "0.100", 90, 30);
            this.uiLabelP2PAcWiremap = createInfoLabel("uiLabelP2PAcWiremap", "uiLabel1", 7, 4, 258, 25, 1);
            this.uiLabelP2PLimit = createInfoLabel("uiLabelP2PLimit", "uiLabel1", 7, 28, 258, 22, 2);
            this.uiTabPageUBLInPair = new UITabPage();
            this.uiGridPanelInP = new UIGridPanel();
            this.uiLabelInPPairs = createCellLabel("uiLabelInPPairs", "Pairs", 90, 35);
            this.uiLabelInPValuePer = createCellLabel("uiLabelInPValuePer", "Value", 90, 35);
            this.uiLabelInPValueOm = createCellLabel("uiLabelInPValueOm", "Value", 90, 35);
            this.uiLabelInP12 = createCellLabel("uiLabelInP12", "12", 90, 30);
            this.uiLabelInPValuePer12 = createCellLabel("uiLabelInPValuePer12", "4", 90, 30);
            this.uiLabelInPValueOm12 = createCellLabel("uiLabelInPValueOm12", "3", 90, 30);
            this.uiLabelInP36 = createCellLabel("uiLabelInP36", "36", 90, 30);
            this.uiLabelInPValuePer36 = createCellLabel("uiLabelInPValuePer36", "4", 90, 30);
            this.uiLabelInPValueOm36 = createCellLabel("uiLabelInPValueOm36", "3", 90, 30);
            this.uiLabelInP45 = createCellLabel("uiLabelInP45", "45", 90, 30);
            this.uiLabelInPValuePer45 = createCellLabel("uiLabelInPValuePer45", "4", 90, 30);
            this.uiLabelInPValueOm45 = createCellLabel("uiLabelInPValueOm45", "3", 90, 30);
            this.uiLabelInP78 = createCellLabel("uiLabelInP78", "78", 90, 30);
            this.uiLabelInPValuePer78 = createCellLabel("uiLabelInPValuePer78", "4", 90, 30);
            this.uiLabelInPValueOm78 = createCellLabel("uiLabelInPValueOm78", "3", 90, 30);
            this.uiLabelInPLimit = createInfoLabel("uiLabelInPLimit", "uiLabel2", 9, 58, 253, 24, 2);
            this.uiLabelInPLAcWiremap = createInfoLabel("uiLabelInPLAcWiremap", "uiLabel2", 9, 5, 248, 24, 2);
            this.uiElementPanelControl = new UIElementPanelControl();
            this.autoTestHeaderPanelCommon.SuspendLayout();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();

            // main grid
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60d, GridLineValueType.Absolute, true));

            // footer
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonMiddle, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            for (int i = 0; i < 3; i++)
            {
                this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            }
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiButtonBack.ImageTransparentColor = Color.Black;

            // body
            this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelBody.Children.Add(this.uiTabPanelDCResistance, 0, 1);
            this.uiGridPanelBody.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new GridLinePosition(90d, GridLineValueType.Absolute, true));
            this.uiGridPanelBody.Rows.Add(new GridLinePosition(40d, GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;

            this.autoTestHeaderPanelCommon.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            this.autoTestHeaderPanelCommon.TabIndex = 8;

            // tab panel
            this.uiTabPanelDCResistance.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, -180, 272, 300);
            this.uiTabPanelDCResistance.Name = "uiTabPanelDCResistance";
            this.uiTabPanelDCResistance.TabIndex = 9;
            this.uiTabPanelDCResistance.TabPages.Add(this.uiTabPageloop);
            this.uiTabPanelDCResistance.TabPages.Add(this.uiTabPageUBLP2P);
            this.uiTabPanelDCResistance.TabPages.Add(this.uiTabPageUBLInPair);
            this.uiTabPanelDCResistance.TabPagesMode = UITabPanelMode.Top;
            this.uiTabPanelDCResistance.TabPagesSize = 30;

            // loop page
            this.uiTabPageloop.Children.Add(this.uiGridPanelLoop);
            this.uiTabPageloop.Children.Add(this.uiLabelloopAcWiremap);
            this.uiTabPageloop.Children.Add(this.uiLabelDCResistanceLimit);
            this.uiTabPageloop.Name = "uiTabPageloop";
            this.uiTabPageloop.Text = "Loop";
            this.uiTabPageloop.ToolbarItem.ImageList = this.imageListExPassFail;
            this.uiTabPageloop.ToolbarItem.ImageTransparentColor = Color.Black;

            this.uiGridPanelLoop.Children.Add(this.uiLabelPairsTitle, 0, 0);
            this.uiGridPanelLoop.Children.Add(this.uiLabelResistanceTitle, 1, 0);
            this.uiGridPanelLoop.Children.Add(this.uiLabelPair12, 0, 1);
            this.uiGridPanelLoop.Children.Add(this.uiLabelResistance12, 1, 1);
            this.uiGridPanelLoop.Children.Add(this.uiLabelPair36, 0, 2);
            this.uiGridPanelLoop.Children.Add(this.uiLabelResistance36, 1, 2);
            this.uiGridPanelLoop.Children.Add(this.uiLabelPair45, 0, 3);
            this.uiGridPanelLoop.Children.Add(this.uiLabelResistance45, 1, 3);
            this.uiGridPanelLoop.Children.Add(this.uiLabelPair78, 0, 4);
            this.uiGridPanelLoop.Children.Add(this.uiLabelResistance78, 1, 4);
            addGridLines(this.uiGridPanelLoop, 2, 5);
            this.uiGridPanelLoop.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 96, 0, 0, 272, 177);
            this.uiGridPanelLoop.Name = "uiGridPanelLoop";

            this.imageListExPassFail.AutoScaleDimensions = new SizeF(96f, 96f);

            // pair to pair page
            this.uiTabPageUBLP2P.Children.Add(this.uiGridPanelP2P);
            this.uiTabPageUBLP2P.Children.Add(this.uiLabelP2PAcWiremap);
            this.uiTabPageUBLP2P.Children.Add(this.uiLabelP2PLimit);
            this.uiTabPageUBLP2P.Name = "uiTabPageUBLP2P";
            this.uiTabPageUBLP2P.Text = "UBL P2P";
            this.uiTabPageUBLP2P.ToolbarItem.ImageList = this.imageListExPassFail;
            this.uiTabPageUBLP2P.ToolbarItem.ImageTransparentColor = Color.Black;

            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PPair, 0, 0);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValuePer, 1, 0);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValueOhm, 2, 0);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2P1236, 0, 1);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValuePer1236, 1, 1);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValueOhm1236, 2, 1);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2P1245, 0, 2);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValuePer1245, 1, 2);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValueOhm1245, 2, 2);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2P1278, 0, 3);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValuePer1278, 1, 3);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValueOhm1278, 2, 3);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2P3645, 0, 4);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValuePer3645, 1, 4);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValueOhm3645, 2, 4);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2P3678, 0, 5);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValuePer3678, 1, 5);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValueOhm3678, 2, 5);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2P4578, 0, 6);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValuePer4578, 1, 6);
            this.uiGridPanelP2P.Children.Add(this.uiLabelP2PValueOhm4578, 2, 6);
            addGridLines(this.uiGridPanelP2P, 3, 7);
            this.uiGridPanelP2P.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 56, 0, 0, 272, 218);
            this.uiGridPanelP2P.Name = "uiGridPanelP2P";

            // in pair page
            this.uiTabPageUBLInPair.Children.Add(this.uiGridPanelInP);
            this.uiTabPageUBLInPair.Children.Add(this.uiLabelInPLimit);
            this.uiTabPageUBLInPair.Children.Add(this.uiLabelInPLAcWiremap);
            this.uiTabPageUBLInPair.Name = "uiTabPageUBLInPair";
            this.uiTabPageUBLInPair.Text = "UBL In Pair";
            this.uiTabPageUBLInPair.ToolbarItem.ImageList = this.imageListExPassFail;
            this.uiTabPageUBLInPair.ToolbarItem.ImageTransparentColor = Color.Black;

            this.uiGridPanelInP.Children.Add(this.uiLabelInPPairs, 0, 0);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValuePer, 1, 0);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValueOm, 2, 0);
            this.uiGridPanelInP.Children.Add(this.uiLabelInP12, 0, 1);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValuePer12, 1, 1);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValueOm12, 2, 1);
            this.uiGridPanelInP.Children.Add(this.uiLabelInP36, 0, 2);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValuePer36, 1, 2);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValueOm36, 2, 2);
            this.uiGridPanelInP.Children.Add(this.uiLabelInP45, 0, 3);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValuePer45, 1, 3);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValueOm45, 2, 3);
            this.uiGridPanelInP.Children.Add(this.uiLabelInP78, 0, 4);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValuePer78, 1, 4);
            this.uiGridPanelInP.Children.Add(this.uiLabelInPValueOm78, 2, 4);
            addGridLines(this.uiGridPanelInP, 3, 5);
            this.uiGridPanelInP.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 95, 0, 0, 272, 179);
            this.uiGridPanelInP.Name = "uiGridPanelInP";

            // element panel
            this.uiElementPanelControl.BackColor = Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);

            // AutotestResDCRU
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestResDCRU";
            this.Size = new Size(272, 450);
            this.autoTestHeaderPanelCommon.ResumeLayout();
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }

    }
}

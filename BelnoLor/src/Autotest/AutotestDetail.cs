/*
 * Fills a list-style detail view with one copper autotest result. Each row shows a title, a value
 * label and a pass/fail image. Construction applies themes, registers the header widgets and Save
 * button with the controller's saving component, and hooks the events. SetupBeforeShow fetches the
 * current result and rebuilds the rows through InsertTestResultToDetailedView. It also sets up the
 * Back button and clears selection and scroll. On a local unit, selecting a row moves the state
 * machine to the matching detail screen, or to the chart for margin rows. ChangeFontAndDisplayText
 * reapplies row themes and localized titles.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.ViewMind;
using BelnoLor.Base;
using BelnoLor.Common;
using BelnoLor.Skins;
using UIGridPanel = Renvaren.UIElements.UIGridPanel;
using Sigma.Model.Utilities;
using Sigma.Model.Rules;
using Sigma.Model.Interfaces;
using Renvaren.Controls;
using Sigma.Model;
using AutotestModel = Sigma.Model;

namespace BelnoLor.Autotest
{
    public partial class AutotestDetail : CommonView, IViewCommonProcessBeforeHideTouchLensInput, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        #region Datamembers


        /// <summary>
        /// Header panel seen through its interface. It is assigned from the designer control in
        /// initThemesLocal, so it is only usable after InitializeComponent has run.
        /// </summary>
        IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;

        /// <summary>
        /// Lets only one thread at a time run the selection-handling body of
        /// uiOptionViewDetail_SelectionChanged.
        /// </summary>
        object lock_object_optionview = new object();

        #endregion


        #region Constructor, Dispose

        /// <summary>
        /// Order matters: initThemesLocal reads designer-created fields, so InitializeComponent
        /// must run first. Events are wired last, after the controls are themed and registered.
        /// </summary>
        public AutotestDetail()
        {
            InitializeComponent();

            initThemesLocal();
            initEvents();
        }


        #endregion

        #region Initialiazation

        /// <summary>
        /// Initialize theme for this class.
        /// </summary>
        public void initThemesLocal()
        {
            // Must be assigned before the saving registration below, which reads the header's
            // label, panel and image members through this field.
            mIAutotestHeaderPanelCommon = autoTestHeaderPanelCommon;
            mIAutotestHeaderPanelCommon.InitThemes(ThemeManager);

            // Loads the pass/fail images into imageListExPassFail. This is the ImageList of
            // uiOptionViewDetail, so every ImageIndex later set through SetIndividualRowValues
            // indexes into it.
            IAutotestImageHandler autotestImageHandler = AutotestImageHandlerFactory.GetDefaultIAutotestImageHandler();
            autotestImageHandler.ProcessImageList(imageListExPassFail, ThemeManager);


            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);

            ThemeManager.applyUIScrollBarTheme(uiScrollBarDetailOptionView);

            // On a non-local unit every row gets the transparent arrow bitmap. On such a unit,
            // uiOptionViewDetail_SelectionChanged does no navigation either.
            if (!mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                optionBasePageACRF.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageACRN.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageInsertionLoss.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageLengthDelay.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageLocaltor.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageNEXT.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePagePSACRF.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePagePSACRN.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePagePSNEXT.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageResistance.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageDCRUInPair.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageDCRUP2P.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageReturnLoss.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
                optionBasePageWiremap.ArrowBitmap = ThemeManager.GetBitmapForTransparentArrowBmp();
            }

            // Hands the header labels, pass/fail image and Save button to the shared saving
            // component, tagged with RESULT_VIEW. SetupBeforeShow later passes the same origin to
            // AutotestCommonSaving.SetupBeforeShow.
            AutotestSaveDataUi autotestSaveDataUi = AutotestSaveDataUi.GetContainer();
            autotestSaveDataUi.Origin = AutotestModel.Data.SaveFromE.RESULT_VIEW;
            autotestSaveDataUi.UiButtonSave = uiButtonSave;
            autotestSaveDataUi.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
            autotestSaveDataUi.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
            autotestSaveDataUi.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
            autotestSaveDataUi.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;
            mAbstractActionController.AutotestCommonSaving.Subscribe(autotestSaveDataUi);
        }



        /// <summary>
        /// Click and scroll handlers; uiButton2 gets no handler here.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += uiButtonBack_Click;
            uiOptionViewDetail.SelectionChanged += uiOptionViewDetail_SelectionChanged;
            uiScrollBarDetailOptionView.ScrollPositionChanged += uiScrollBarDetailOptionView_ScrollPositionChanged;
            uiButtonSave.Click += uiButtonSave_Click;
        }



        void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            // Saving goes through AutotestCommonSaving, which already holds this view's widgets
            // from initThemesLocal.
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
        {
            // Each scroll-position change forces a refresh of the master view through the
            // controller.
            mAbstractActionController.MasterView_ForceRefresh();
        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Back returns to the previous state kept by the state machine. SetupBeforeShow may
            // disable this button.
            mIStateMachineController.BackPrevUIState();
        }

        #endregion




        /// <summary>
        /// Asks the active data-to-GUI strategy for the result on every call; nothing is cached in
        /// this view.
        /// </summary>
        private SigmaTestResult getSigmaTestResult()
        {
            return mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        }


        /// <summary>
        /// Clears the selection, then rebuilds the rows from the freshly fetched result.
        /// </summary>
        private void PrepareViewAndProcessAutoTestResult()
        {
            SigmaTestResult sigmaTestRes = getSigmaTestResult();

            
            //unselect the item in detail page
            uiOptionViewDetail.SelectedItem = null;

            InsertTestResultToDetailedView(sigmaTestRes);
        }



        /// <summary>
        /// Writes one row. The enum value is cast to int and used directly as an index into
        /// imageListExPassFail.
        /// </summary>
        private void SetIndividualRowValues(OptionBasePage o, string description, string value, AutotestImagesE imgIndex)
        {
            o.Text = description;
            o.Label = value;
            o.ImageIndex = (int)imgIndex;
        }



        /// <summary>
        /// Inserts the Sigma testResult into the view.
        /// If the view was already build it only updates the values
        /// </summary>
        /// <param name="sigmaTestRes">Sigma testResult</param>
        private void InsertTestResultToDetailedView(SigmaTestResult sigmaTestRes)
        {
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            bool local = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            // These copper rules decide which rows appear, not what values they show.
            RulesCopperShowDetailsonGuiData copperRules = SigmaTestResultUtility.getRulesFromSigmaTestResult(sigmaTestRes);

            OptionSection os = optionSectionDetail;

            OptionItemCollection oic = os.Items;

            // The collection is emptied and refilled, so the order of the Add calls below is the
            // display order. For example, Length & Delay now comes right after Wiremap, while in
            // the designer list it sits near the end.
            oic.Clear();

            if (copperRules.Wiremap)
                oic.Add(optionBasePageWiremap);


            // The length row is listed only when all three rules (Length, Delay, DelaySkew) are
            // set.
            if (copperRules.Length && copperRules.Delay && copperRules.DelaySkew)
                oic.Add(optionBasePageLengthDelay);






            if (copperRules.Resistance)
                oic.Add(optionBasePageResistance);
            if (copperRules.P2PDCRU)
                oic.Add(optionBasePageDCRUP2P);
            if (copperRules.InPairDCRU)
                oic.Add(optionBasePageDCRUInPair);


            if (copperRules.IL)
                oic.Add(optionBasePageInsertionLoss);


            if (copperRules.RL)
                oic.Add(optionBasePageReturnLoss);


            if (copperRules.NEXT)
                oic.Add(optionBasePageNEXT);
            if (copperRules.ACRN)
                oic.Add(optionBasePageACRN);
            if (copperRules.ACRF)
                oic.Add(optionBasePageACRF);


            if (copperRules.PSNext)
                oic.Add(optionBasePagePSNEXT);
            if (copperRules.PSACRN)
                oic.Add(optionBasePagePSACRN);
            if (copperRules.PSACRF)
                oic.Add(optionBasePagePSACRF);


            // Locator needs a locator rule, a local unit, and locator data in this result, as
            // LocatorUtility reports it.
            if ((copperRules.NextLocator || copperRules.RLLocator) && LocatorUtility.isLocatorEnabled(sigmaTestRes) && local)
                oic.Add(optionBasePageLocaltor);



            // The overall length arrives in meters and is converted to the unit chosen in system
            // settings. That converted value is what the threshold below compares against.
            LengthUnit lengthUnit = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData().LengthMetricUnit;
            float totLen = ConversionUtility.ConvertLenMeterToSpecificLen(sigmaTestRes.cuTestResultFullManaged.SummaryResults.Length.fOverallLength, lengthUnit);
            string lengthStrTxt = ConversionUtility.GetUnitStringBasedFromLenUnit(lengthUnit);

            SetIndividualRowValues(optionBasePageWiremap, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.WIRE_MAP_CAP_ANY_PAGE_LCD), string.Empty,
                          mAbstractActionController.AutotestDisplayResults.GetIndexImg(sigmaTestRes.cuTestResultFullManaged.SummaryResults.ResultWireMap));



            #region Mifne


            if (totLen > 9000f)
            {
                // Impossible to measure Length when the distance to the far end is more than 9000m.
                SetIndividualRowValues(optionBasePageLengthDelay, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AUTOTEST_DETAIL_LEN_DELAY_TITLE), string.Empty,
                mAbstractActionController.AutotestDisplayResults.GetIndexImg(sigmaTestRes.cuTestResultFullManaged.SummaryResults.LengthAndDelay_Overall));
            }
            else
            {
                // Rounds to one decimal and formats with F1 plus the unit text. For example, 12.34
                // becomes 12.3, shown as "12.3" followed by the unit string.
                totLen = (float)Talrevio.APIs.DatabaseModule.DataConversion.roundOneDecimal(totLen);
                SetIndividualRowValues(optionBasePageLengthDelay, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AUTOTEST_DETAIL_LEN_DELAY_TITLE), string.Format("{0:F1} {1}", totLen, lengthStrTxt),
                    mAbstractActionController.AutotestDisplayResults.GetIndexImg(sigmaTestRes.cuTestResultFullManaged.SummaryResults.LengthAndDelay_Overall));
            }


            #endregion



            // Only entries with show set update their page; rows whose entry has show false keep
            // their previous text, label and image. A null value gives an empty label; 3.456 gives
            // "3.46 dB".
            List<WorstMarginDataAutoTestDisplay> lst = mAbstractActionController.AutotestDisplayResults.GetListMargin();

            for (int i = 0; i < lst.Count; ++i)
            {
                
                MarginType margin = lst[i].marginType;
                float? value = lst[i].value;
                bool show = lst[i].show;
                AutotestImagesE imgIndex = lst[i].imageindex;

                

                string mstr = AutoTestUiStaticUtility.GetStringFromMarginType(margin, mAbstractActionController.ModelMediatorFacade.LanguageMgrController);

                if (show)
                {                    

                    // Throws NotSupportedException for a margin type outside the eight mapped
                    // pages. The Tag stored here is read back by the selection handler to learn
                    // which margin a row stands for.
                    OptionBasePage obp = GetMarginsOptionBasePageArray(margin);
                    obp.Tag = margin;                    


                    string valueString = "";
                    if (value.HasValue)
                    {                        
                        valueString = string.Format("{0:F2} dB", value.Value);
                    }


                    SetIndividualRowValues(obp, mstr, valueString, imgIndex);
                }

            }


            // The three values default to "--" and are formatted only when the AcWiremap rule is
            // off. Resistance uses two decimals; both DCRU values use three, so 1.23456 shows as
            // "1.235 Ω".
            string resistanceText = "--", dcruP2PText = "--", dcruInPairText = "--";
            if (!sigmaTestRes.cuTestResultFullManaged.postCopperRules.AcWiremap)
            {
                resistanceText = string.Format("{0:F2} Ω", sigmaTestRes.cuTestResultFullManaged.SummaryResults.ResistanceValue_Overall);
                dcruInPairText = string.Format("{0:F3} Ω", sigmaTestRes.cuTestResultFullManaged.SummaryResults.Res_Unbal_PAIR_Val_Overall);
                dcruP2PText = string.Format("{0:F3} Ω", sigmaTestRes.cuTestResultFullManaged.SummaryResults.Res_Unbal_P2P_Val_Overall);
            }



            // Pass/fail images for resistance and both DCRU rows are set from the summary, even
            // when their text stays "--".
            SetIndividualRowValues(optionBasePageResistance, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AUTOTEST_DETAIL_RESISTANCE_TITLE), resistanceText,
                                mAbstractActionController.AutotestDisplayResults.GetIndexImg(sigmaTestRes.cuTestResultFullManaged.SummaryResults.Resistance_Overall));


            SetIndividualRowValues(optionBasePageDCRUInPair, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AUTOTEST_DETAIL_DCRU_IN_PAIR_TITLE), dcruInPairText,
                                mAbstractActionController.AutotestDisplayResults.GetIndexImg(sigmaTestRes.cuTestResultFullManaged.SummaryResults.Result_Res_Unbal_PAIR));


            SetIndividualRowValues(optionBasePageDCRUP2P, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AUTOTEST_DETAIL_DCRU_P2P_TITLE), dcruP2PText,
                                mAbstractActionController.AutotestDisplayResults.GetIndexImg(sigmaTestRes.cuTestResultFullManaged.SummaryResults.Result_Res_Unbal_P2P));



        }


        /// <summary>
        /// Maps a margin type to its page. Any other value, such as MarginType.NotSet, falls
        /// through to the exception.
        /// </summary>
        private OptionBasePage GetMarginsOptionBasePageArray(Sigma.Model.Data.MarginType m)
        {

            switch (m)
            {


                case MarginType.Insertion_Loss:
                    return optionBasePageInsertionLoss;
                case MarginType.Return_Loss:
                    return optionBasePageReturnLoss;                    
                case MarginType.NEXT:
                    return optionBasePageNEXT;
                case MarginType.ACRN:
                    return optionBasePageACRN;
                case MarginType.ACRF:
                    return optionBasePageACRF;

                case MarginType.PSNEXT:
                    return optionBasePagePSNEXT;                    
                case MarginType.PSACRN:
                    return optionBasePagePSACRN;
                case MarginType.PSACRF:
                    return optionBasePagePSACRF;
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Order of the page must match the order of the margintype in the Marginsstd object
        /// </summary>
        /// <returns></returns>
        private OptionBasePage[] GetMarginsOptionBasePageArray()
        {
            // The selection handler matches rows by position in this array, looping up to the
            // margin list's count. That list therefore must not hold more than these eight
            // entries.
            OptionBasePage[] opResult = new OptionBasePage[] { optionBasePageInsertionLoss,
                                                              optionBasePageReturnLoss,                                                              
                                                              optionBasePageNEXT,
                                                              optionBasePagePSNEXT,
                                                              optionBasePageACRF,
                                                              optionBasePagePSACRF,
                                                              optionBasePageACRN,
                                                              optionBasePagePSACRN
            };
            return opResult;
        }

        /// <summary>
        /// Click evnet for the margin pages. Display the cr and setState to autotestgraphview
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">EventArgs</param>
        void uiOptionViewDetail_SelectionChanged(object sender, EventArgs e)
        {
            // Only a local unit navigates; otherwise the helper is called with false and nothing
            // else happens.
            bool local = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            if (local)
            {
                lock (lock_object_optionview)
                {
                    // A null selection, for example after SetupBeforeShow clears it, does nothing.
                    OptionLabel selectedItem = uiOptionViewDetail.SelectedItem;
                    if (selectedItem != null)
                    {
                        MarginType m = MarginType.NotSet;

                        OptionBasePage[] opResult = GetMarginsOptionBasePageArray();


                        // Runs before any state change, with true to match the navigating branch.
                        ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, uiOptionViewDetail);


                        if (selectedItem.Equals(optionBasePageWiremap))
                        {
                            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Wiremap);
                        }
                        else if (selectedItem.Equals(optionBasePageResistance))
                        {

                            SigmaTestResult sigmaTestRes = getSigmaTestResult();

                            // Both CAT6A channel probe types on the near device lead to
                            // Autotest_Resistance; every other probe type leads to
                            // Autotest_ResistanceV2.
                            if (sigmaTestRes.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_CAT6A_CHANNEL ||
                                sigmaTestRes.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType == SYNELOR_ProbeType.PROBE_CAT6A_NEW_CHANNEL)
                            {
                                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_Resistance);
                            }
                            else
                            {
                                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_ResistanceV2);
                            }
                            
                        }
                        else if (selectedItem.Equals(optionBasePageDCRUInPair))
                        {
                            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_DCRUInPair);    
                        }
                        else if (selectedItem.Equals(optionBasePageDCRUP2P))
                        {
                            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_DCRUP2P);    
                        }
                        else if (selectedItem.Equals(optionBasePageLengthDelay))
                        {
                            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_LengthAndDelay);   
                        }
                        else if (selectedItem.Equals(optionBasePageLocaltor))
                        {
                            // Locator navigation is delegated, with the freshly fetched result.
                            SigmaTestResult sigmaTestRes = getSigmaTestResult();
                            AutoTestUiStaticUtility.AutoTestLocatorProcessing(sigmaTestRes, mAbstractActionController);
                        }


                        else
                        {
                            
                            // A row that matched none of the fixed pages is looked up among the
                            // margin pages. Its Tag, set while filling values, gives the margin
                            // type.
                            List<WorstMarginDataAutoTestDisplay> lst = mAbstractActionController.AutotestDisplayResults.GetListMargin();

                            for (int i = 0; i < lst.Count; ++i)
                            {
                                if (selectedItem.Equals(opResult[i]))
                                {
                                    
                                    
                                    m = (MarginType)opResult[i].Tag;



                                    

                                    
                                    // Passes the margin type and Autotest_Chart as the next state
                                    // to the shared helper.
                                    AutoTestUiStaticUtility.SetMarginResetDisplayGraphSetNextState(mAbstractActionController, m, UIStates.Autotest_Chart);  

                                    break;
                                }
                            }



                        }

                    }
                }
            }
            else
            {
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, uiOptionViewDetail);
            }



        }


        /// <summary>
        /// Called before the view is shown. It rebuilds the rows from the current result, so any
        /// earlier selection or values are replaced.
        /// </summary>
        public void SetupBeforeShow()
        {

            SigmaTestResult sigmaTestRes = getSigmaTestResult();
            InsertTestResultToDetailedView(sigmaTestRes);

            ConsolidatedSettings settings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            DeviceState lastWorkingState = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceStateLastWorkingState;
            bool singleEndedTest = settings.TestSettingsCu.SingleEndedTestEnabled;

            // For a single-ended test with the device last idle, Back is disabled and its image
            // removed. In any other case it is enabled with the themed Back image.
            if (singleEndedTest && lastWorkingState == DeviceState.Idle)
            {
                uiButtonBack.Enabled = false;
                uiButtonBack.Image = null;
            }
            else
            {
                uiButtonBack.Enabled = true;
                uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            }

            //unselect the item in detail page, and scroll to default position
            uiOptionViewDetail.SelectedItem = null;
            // Scrolls to the top so each showing starts at the first row.
            uiOptionViewDetail.ScrollPosition = new System.Drawing.Point(0, 0);

            // Enabling follows the locator data in the result alone. Whether the row is listed at
            // all also depends on the rules and on the unit being local.
            optionBasePageLocaltor.Enabled = LocatorUtility.isLocatorEnabled(sigmaTestRes);

            // Lets the saving component prepare its widgets for this view's origin.
            mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(AutotestModel.Data.SaveFromE.RESULT_VIEW);
        }


        /// <summary>
        /// Interface hook with nothing to do before hiding.
        /// </summary>
        public void ProcessBeforeHideTouchLenInput()
        {

        }


        /// <summary>
        /// Re-themes every page and resets the row titles from langMgr; value labels and images are
        /// left unchanged. InsertTestResultToDetailedView sets the same titles again on its next
        /// run.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {


            ThemeManager.applyUIOptionViewTheme_LabelDef(uiOptionViewDetail, false, false);

            ThemeManager.applyOptionBasePageTheme(optionBasePageWiremap);

            ThemeManager.applyOptionBasePageTheme(optionBasePageACRF);
            ThemeManager.applyOptionBasePageTheme(optionBasePageACRN);
            ThemeManager.applyOptionBasePageTheme(optionBasePageInsertionLoss);
            ThemeManager.applyOptionBasePageTheme(optionBasePageLengthDelay);
            ThemeManager.applyOptionBasePageTheme(optionBasePageLocaltor);
            ThemeManager.applyOptionBasePageTheme(optionBasePageNEXT);
            ThemeManager.applyOptionBasePageTheme(optionBasePagePSACRF);
            ThemeManager.applyOptionBasePageTheme(optionBasePagePSACRN);
            ThemeManager.applyOptionBasePageTheme(optionBasePagePSNEXT);
            ThemeManager.applyOptionBasePageTheme(optionBasePageResistance);
            ThemeManager.applyOptionBasePageTheme(optionBasePageDCRUInPair);
            ThemeManager.applyOptionBasePageTheme(optionBasePageDCRUP2P);
            ThemeManager.applyOptionBasePageTheme(optionBasePageReturnLoss);

            
            optionBasePageWiremap.Text = langMgr.GetString(LanguageKey.WIRE_MAP_CAP_ANY_PAGE_LCD);


            optionBasePageACRF.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_ACRF_TITLE);
            optionBasePageACRN.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_ACRN_TITLE);
            optionBasePageInsertionLoss.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_INSERTION_LOSS);
            optionBasePageLengthDelay.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_LEN_DELAY_TITLE);

            bool local = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            if (local)
            {
                // The locator title is set only on a local unit, the only case where the locator
                // row can be listed.
                optionBasePageLocaltor.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_LOCATOR_TITLE);
            }


            optionBasePageNEXT.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_NEXT_TITLE);
            optionBasePagePSACRF.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_PSACRF_TITLE);
            optionBasePagePSACRN.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_PSACRN_TITLE);
            optionBasePagePSNEXT.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_PSNEXT_TITLE);
            optionBasePageResistance.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_RESISTANCE_TITLE);
            optionBasePageDCRUP2P.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_DCRU_P2P_TITLE);
            optionBasePageDCRUInPair.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_DCRU_IN_PAIR_TITLE);
            optionBasePageReturnLoss.Text = langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_RETURN_LOSS);

        }







    }
}

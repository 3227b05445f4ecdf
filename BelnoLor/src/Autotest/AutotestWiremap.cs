/*
 * Shows an autotest's wiremap result: per-pair rows and a shield row in an option list, a wiremap
 * image, a shared header panel, and a footer with save and back/autotest buttons. The constructor
 * builds the layout, themes the controls, registers the image with the wiremap bitmap manager,
 * hands the header and save controls to the common saving object, and then attaches event
 * handlers. SetupBeforeShow reads the settings, the last device state and the test result. From
 * these it picks the back button's role and decides whether to rebuild the rows.
 * InsertTestResultToDetailedView re-adds only the rows that apply and fills their texts through
 * translateWiremapT and translateShieldT. The back click handler acts on the role stored by the
 * latest SetupBeforeShow.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements;

using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Base;
using BelnoLor.Common;
using BelnoLor.Skins;

using Talrevio.APIs.DatabaseModule;


namespace BelnoLor.Autotest
{
    public partial class AutotestWiremap : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        // ---------------------------------
        // local and STATIC CONSTANTS:
        // ---------------------------------
        internal enum AutoTestWiremapAutotestAndBackButtomE
        {
            /// <summary>
            /// Role of the left footer button. SetupBeforeShow chooses it, setBackButton applies
            /// it, and uiButtonBack_Click reads it to choose between starting an autotest and
            /// leaving the screen.
            /// </summary>
            Disabled = 0,
            BackButton = 1,
            Autotest = 2
        }

        /// <summary>
        /// Guards uiButtonBack_Click. The handler body runs only when CheckLockAndSetIfFree
        /// succeeds, and the lock is released in a finally block.
        /// </summary>
        private InterLocker mInterLocker = new InterLocker();

        // control to display common themed Autotest header and to Intercept methods and properties
        private AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE wiremapbuttonBackAutotest = AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.BackButton;
        /// <summary>
        /// Assigned in initThemesLocal, not at declaration, so it is null until that method runs.
        /// Its label, limit, header panel and pass/fail image are passed to the save container
        /// there.
        /// </summary>
        private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;

        /// <summary>
        /// InitializeComponent must run first, because initThemesLocal and initEvents use the
        /// controls it creates. Handlers are attached only after theming and registration are done.
        /// </summary>
        public AutotestWiremap()     
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        // this class/component is initialized with theme during run-time while the program is running as it's initialized at the middle of the program... so need to have a seperate method to handle that
        public void initThemesLocal()
        {
            // The designer-created header is used through its interface from here on, and is
            // themed with the same ThemeManager as the rest of the view.
            mIAutotestHeaderPanelCommon = autoTestHeaderPanelCommon;
            mIAutotestHeaderPanelCommon.InitThemes(ThemeManager);

            // element panel
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

            // All three footer buttons get the footer theme, but only save gets a fixed image
            // here. The back button's image is chosen later by setBackButton, according to the
            // role decided in SetupBeforeShow.
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIOptionViewTheme(uiOptionViewDetailWiremap);
            ThemeManager.applyUIImageTheme(uiImageWiremap);

            ((UIButton)uiButtonSave).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Save);

            // iamge size, to cope with resolution difference.
            Size bitmapSize = AutoTestUiStaticUtility.getWiremapBitmapSize();

            // Replaces the 170x80 size set in the designer with the size returned by
            // AutoTestUiStaticUtility.
            uiImageWiremap.Size = bitmapSize;

            // register backgroundmanager
            mAbstractActionController.StrategyAutotestDataToGuiManager.WiremapBitmapManager.Register(uiImageWiremap);

            // Register UI
            AutotestSaveDataUi result = AutotestSaveDataUi.GetContainer();
            // Origin WireMap matches the SaveFromE.WireMap that SetupBeforeShow passes to
            // AutotestCommonSaving. The header controls set below must already exist, which holds
            // because mIAutotestHeaderPanelCommon was assigned at the top of this method.
            result.Origin = SaveFromE.WireMap;
            result.UiButtonSave = uiButtonSave;
            result.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
            result.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
            result.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
            result.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;

            // The save button's click handler calls PerformSaveResult on this same saving object.
            // This method is public, so calling it again repeats the registration and subscription
            // calls.
            mAbstractActionController.AutotestCommonSaving.Subscribe(result);
        }

        // ---------------------------------
        // event processing:
        // ---------------------------------
        public void initEvents()
        {
            // The back and save handlers take UIMouseEventArgs; the selection handler uses a plain
            // EventHandler.
            uiButtonBack.Click += this.uiButtonBack_Click;
            uiButtonSave.Click += this.uiButtonSave_Click;
            uiOptionViewDetailWiremap.SelectionChanged += new System.EventHandler(this.uiOptionViewDetailWiremap_SelectionChanged);

        }

        private void uiOptionViewDetailWiremap_SelectionChanged(object sender, System.EventArgs e)
        {
            // Every selection change in the detail list goes to the shared ViewUtility behavior,
            // with false as the first argument.
            ViewUtility.UiOptionViewBehaviorAfterItemSelected( false,  uiOptionViewDetailWiremap);
        }
        // Set the state of the back/Autotest button.
        private void setBackButton(AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE a)
        {
            // Autotest and BackButton both enable the button and differ only in footer image.
            // Disabled removes the image and disables the button. Any other value leaves the
            // button unchanged.
            switch (a)
            {
                case AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.Autotest:
                    ((UILabel)uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Autotest);
                    ((UIElement)this.uiButtonBack).Enabled = true;
                    break;
                case AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.BackButton:
                    ((UILabel)uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
                    ((UIElement)uiButtonBack).Enabled = true;
                    break;
                case AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.Disabled:
                    ((UILabel)uiButtonBack).Image = null;
                    ((UIElement)this.uiButtonBack).Enabled = false;
                    break;
                default:
                    break;
            }
        }

        // Save the results.
        private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            // Saving is fully delegated to the common saving object that this view subscribed to
            // in initThemesLocal.
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        // Back button press handler.
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // we fetch before checking premission, as that may trigger a popup window 
            // which blocks this from returning
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            // When the lock is not free the press is ignored. The FetchData call above still runs
            // in that case.
            if (mInterLocker.CheckLockAndSetIfFree())
            {
                try
                {

                    // The role comes from the latest SetupBeforeShow. Autotest is set only when a
                    // local unit with file-based labeling shows a wiremap result other than Good.
                    if (wiremapbuttonBackAutotest == AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.Autotest)
                    {
                        // The initiator is built by AutoTestUiStaticUtility from the controller
                        // and passed unchanged to PerformAutoTest.
                        AutoTestInitiator testInit = AutoTestUiStaticUtility.TransformAutotestInitiatorIfFiberLocalOnly(mAbstractActionController);

                        // Run the autotest.
                        mAbstractActionController.AutoTestOps.PerformAutoTest(testInit);
                    }
                    else
                    {
                        // Leaving is the default. The Yes/No prompt appears only when the last
                        // working state is WiremapFromTools and the result has not been saved yet.
                        bool backToPrevUIState = true;

                        DeviceState devState = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceStateLastWorkingState;
                        if (devState == DeviceState.WiremapFromTools && !mAbstractActionController.AutoTestOps.AutoTestOpsStatus.ResultSaved)
                        {
                            // The prompt has an empty caption and the localized discard text. A
                            // Yes (or OK, as the helper also accepts it) discards the result and
                            // then falls through to BackPrevUIState.
                            DialogResult dr = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.discard_test_result_msg), MessageBoxIcon.Information, MessageBoxButtons.YesNo);
                            if (ViewUtilityCrossCut.IsDialogResultOkOrYes(dr))
                            {
                                mAbstractActionController.AutoTestOps.DiscardTestResult();
                            }
                            else
                            {
                                // The user declined, so the result is kept and the view stays on
                                // screen.
                                backToPrevUIState = false;
                            }
                        }

                        if (backToPrevUIState)
                        {
                            // return to the previous screen.
                            mIStateMachineController.BackPrevUIState();
                        }
                    }
                }
                finally
                {
                    // Runs even if the autotest, the dialog or the state change throws, so a later
                    // press can take the lock again.
                    mInterLocker.ReleaseLock();
                }

            }

        }

        // ---------------------------------
        // private methods:
        // ---------------------------------

        // Get the Sigma test results object.
        private SigmaTestResult getSigmaTestResult()
        {
            // SetupBeforeShow calls this once per show and passes the same result object on to
            // InsertTestResultToDetailedView.
            return mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        }

        // Set the description and value-strings for a specific row.
        private void SetIndividualRowValues( OptionLabel o, string description, string value, int imgIndex )
        {
            // Text is the row's description and Label its value. The callers pass image index 0
            // for a Good result and 1 for anything else.
            o.Text = description;
            o.Label = value;
            o.ImageIndex = imgIndex;
        }

        // Clear the option view and put all the option labels into a collection.
        private OptionItemCollection clearOptionViewAndGetCollection()
        {
            // Only the section's item list is cleared. The OptionLabel fields still exist, so
            // InsertTestResultToDetailedView can re-add just the rows that apply.
            OptionSection section = optionSectionDetail;

            // The returned collection is the section's own Items, so adding to it changes what the
            // view shows.
            OptionItemCollection returnCollection = section.Items;

            returnCollection.Clear();

            return returnCollection;
        }


        /// <summary>
        /// Combines two results into one, and the outcome depends on argument order. Unk on either
        /// side is neutral, and Fail as R1 always wins. Error as R1 loses only to Fail. With Good
        /// as R1 the result is R2, except that Unk gives Good. With Warn as R1 the result is also
        /// R2, except that Unk gives Warn. Examples: (Good, Warn) gives Warn, but (Warn, Good)
        /// gives Good. (Good, Error) gives Error, and (Error, Fail) gives Fail.
        /// </summary>
        private ResultType GetOverallResultType_AND(ResultType R1, ResultType R2)
        {
            switch (R1)
            {
                case ResultType.Good:
                    switch (R2)
                    {
                        case ResultType.Good:
                            return ResultType.Good;    // fine
                        case ResultType.Warn:
                            return ResultType.Warn;    // fine
                        case ResultType.Fail:
                            return ResultType.Fail;    // fine
                        case ResultType.Error:
                            return ResultType.Error;   // error has highest rank
                        case ResultType.Unk:
                            return ResultType.Good;    // Unk is neutral
                        default:
                            return ResultType.Good;    // unexpected value, Good as default behaviour.
                    }
                case ResultType.Warn:
                    switch (R2)
                    {
                        case ResultType.Good:
                            return ResultType.Good;
                        case ResultType.Warn:
                            return ResultType.Warn;
                        case ResultType.Fail:
                            return ResultType.Fail;
                        case ResultType.Error:
                            return ResultType.Error;
                        case ResultType.Unk:
                            return ResultType.Warn;    // Unk is neutral
                        default:
                            return ResultType.Warn;    // unexpected value, Warn as default behaviour.
                    }
                case ResultType.Fail:
                    return ResultType.Fail;
                case ResultType.Error:
                    switch (R2)
                    {
                        case ResultType.Good:
                            return ResultType.Error;
                        case ResultType.Warn:
                            return ResultType.Error;
                        case ResultType.Fail:
                            return ResultType.Fail;
                        case ResultType.Error:
                            return ResultType.Error;
                        case ResultType.Unk:
                            return ResultType.Error;   // Unk is neutral
                        default:
                            return ResultType.Error;   // unexpected value, Error as default behaviour.
                    }
                // An unknown R1 returns R2 as it is, so (Unk, Unk) gives Unk. An R1 outside the
                // enum also gives Unk.
                case ResultType.Unk:
                    return R2;                     // Unk is neutral, so R2 decides
                default:
                    return ResultType.Unk; // unexpected value, Unk as default behaviour.
            }
        }


        // Translate the shield type into something readable.
        private string translateShieldT(ref WiremapFaultT t, ResultType LocalShield, ResultType RemoteShield, ResultType OverallShield)
        {
            // Builds the shield row's text from the shield fault type plus the local, remote and
            // overall shield results. Unlike translateWiremapT it never shows a length. Any fault
            // type not handled below gives an empty string.
            ABaseLanguageManager mgrLang = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            string returnString = string.Empty; ;

            // When the overall shield result is Fail or Error, only WM_GOOD, WM_OPEN_NOVALUE and
            // WM_SHORT produce text. Every other fault type in this branch gives an empty string.
            if (OverallShield == ResultType.Fail || OverallShield == ResultType.Error)
            {
                switch (t.WiremapFaultType)
                {
                    case FaultTypeE.WM_GOOD:
                    case FaultTypeE.WM_OPEN_NOVALUE:
                        {
                            // Both ends failing picks the either-end text, and one failing end
                            // picks the local or remote text. If neither end is Fail, the overall
                            // failure came from elsewhere and the not-open text is used.
                            if (LocalShield == ResultType.Fail && RemoteShield == ResultType.Fail)
                            {
                                returnString = mgrLang.GetString(LanguageKey.wiremap_shield_error_either_end);
                            }
                            else if (LocalShield == ResultType.Fail)
                            {
                                returnString = mgrLang.GetString(LanguageKey.wiremap_shield_error_local);
                            }
                            else if (RemoteShield == ResultType.Fail)
                            {
                                returnString = mgrLang.GetString(LanguageKey.wiremap_shield_error_remote);
                            }
                            else
                            {
                                returnString = mgrLang.GetString(LanguageKey.wiremap_shield_not_open);
                            }
                        }
                        break;
                    case FaultTypeE.WM_SHORT:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_short_same_row);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // In this branch the text depends only on the fault type. The keys match
                // translateWiremapT's, but WM_GOOD and WM_OPEN get fixed texts here instead of a
                // length.
                switch (t.WiremapFaultType)
                {
                    case FaultTypeE.WM_GOOD:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_shield_not_open);
                        }
                        break;
                    case FaultTypeE.WM_SHORT:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_short_same_row);
                        }
                        break;
                    case FaultTypeE.WM_OPEN:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_shield_row_open);
                        }
                        break;
                    case FaultTypeE.WM_SHORT_NOVALUE:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_short_row_screen);
                        }
                        break;
                    case FaultTypeE.WM_OPEN_NOVALUE:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_shield_not_open);
                        }
                        break;
                    case FaultTypeE.WM_SPLIT:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_unknown);
                        }
                        break;
                    case FaultTypeE.WM_REVERSED:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_shield_row_open);
                        }
                        break;
                    case FaultTypeE.WM_MISWIRED_SWAP:
                        {
                            returnString = mgrLang.GetString(LanguageKey.wiremap_no_fault_but_error);
                        }
                        break;
                    default:
                        break;
                }
            }
            return returnString;
        }


        // Translate the wiremap results into an easily-readable string (for the end user)
        private string translateWiremapT(ref WiremapFaultT t)
        {
            // The fault length is converted to feet when the system length unit is Ft, then
            // rounded to one decimal. For example, 12.34 becomes 12.3, shown as the localized
            // text, a space, 12.3 and the unit string with no space between them.
            string returnString = "";

            float f = t.LengthOfFault;

            // change it to feet:
            LengthUnit lengthMetricUnit = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData().LengthMetricUnit;
            if (lengthMetricUnit == LengthUnit.Ft)
                f = ConversionUtility.ConvertMeterToFeet(f);

            // recount to 1 converted fraction:
            f = (float)DataConversion.roundOneDecimal(f);


            string unitStr = ConversionUtility.GetUnitStringBasedFromLenUnit(lengthMetricUnit);

            ABaseLanguageManager mgrLang = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;


            switch (t.WiremapFaultType)
            {
                case FaultTypeE.WM_GOOD:
                    {
                        // The 9000 limit is checked after conversion and rounding. With feet
                        // selected, 3000 m (about 9842.5 ft) already takes the branch without a
                        // length. In the WM_OPEN case below the same limit switches to the
                        // row-open text.
                        if (f < 9000)
                            returnString = string.Format(mgrLang.GetString(LanguageKey.wiremap_no_fault) + " {0:F1}{1}", f, unitStr);
                        else
                            returnString = mgrLang.GetString(LanguageKey.wiremap_shield_not_open);
                    }
                    break;
                case FaultTypeE.WM_OPEN:
                    {
                        if (f < 9000)
                            returnString = string.Format(mgrLang.GetString(LanguageKey.wiremap_open) + " {0:F1}{1}", f, unitStr);
                        else
                            returnString = mgrLang.GetString(LanguageKey.wiremap_shield_row_open);
                    }
                    break;
                case FaultTypeE.WM_SHORT:
                    returnString = mgrLang.GetString(LanguageKey.wiremap_short_same_row);
                    break;
                case FaultTypeE.WM_SHORT_NOVALUE:
                    returnString = mgrLang.GetString(LanguageKey.wiremap_short_row_screen);
                    break;
                case FaultTypeE.WM_OPEN_NOVALUE:
                    returnString = mgrLang.GetString(LanguageKey.wiremap_shield_not_open);
                    break;
                case FaultTypeE.WM_SPLIT:
                    returnString = mgrLang.GetString(LanguageKey.wiremap_unknown);
                    break;
                case FaultTypeE.WM_REVERSED:
                    returnString = mgrLang.GetString(LanguageKey.wiremap_shield_row_open);
                    break;
                case FaultTypeE.WM_MISWIRED_SWAP:
                    returnString = mgrLang.GetString(LanguageKey.wiremap_no_fault_but_error);
                    break;
                default:
                    break;
            }


            return returnString;
        }


        // Insert the test results into the detailed view.
        private void InsertTestResultToDetailedView(SigmaTestResult sigmaTestRes)
        {
            // make the whole wiremap visible in the GUI
            uiPanelWireMap.Visible = true;

            // Clearing and re-adding in the fixed order 12, 36, 45, 78, shield keeps the rows in
            // that order, whatever the previous show displayed.
            OptionItemCollection returnCollection = clearOptionViewAndGetCollection();

            // check what combo type we have with wiremap:

            string pairComb = sigmaTestRes.autotestInfoCommonManaged.cableDbData.PairComb;

            // Pairs missing from the cable's pair combination get no row. All five labels are
            // still filled below, so rows left out carry the current text anyway.
            List<PairwiseRF> prList = CopperUtilities.GetPairWiseRfCombinations(pairComb);

            if (prList.Contains(PairwiseRF.Pair12))
                returnCollection.Add(this.optionLabelP12);

            if (prList.Contains(PairwiseRF.Pair36))
                returnCollection.Add(this.optionLabelP36);

            if (prList.Contains(PairwiseRF.Pair45))
                returnCollection.Add(this.optionLabelP45);

            if (prList.Contains(PairwiseRF.Pair78))
                returnCollection.Add(this.optionLabelP78);

            // The shield row is added only when the near device's probe is not coax.
            if (!CopperUtilities.IsProbeCoax(sigmaTestRes.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType))
                returnCollection.Add(this.optionLabelShield);


            // read data fron sigmaware:

            ABaseLanguageManager mgrLang = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;

            // These localized titles replace the designer's fixed "Pair 12" style texts on every
            // fill.
            string text12 = mgrLang.GetString(LanguageKey.pair_string) + " 12";
            string text36 = mgrLang.GetString(LanguageKey.pair_string) + " 36";
            string text45 = mgrLang.GetString(LanguageKey.pair_string) + " 45";
            string text78 = mgrLang.GetString(LanguageKey.pair_string) + " 78";
            string textShield = mgrLang.GetString(LanguageKey.available_pairs_shield);

            // The fault details come from the Copperware facade, not from sigmaTestRes. The shield
            // row mixes both sources: the fault type from here, and the local, remote and overall
            // results from the summary.
            CopperWiremapGUIdataManaged wiremapGuiData = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Copperware.GetWiremapGuiDataManaged();
            string resultText12 = translateWiremapT(ref wiremapGuiData.wiremapPairwiseDescription.wmapFaultPair12);
            string resultText36 = translateWiremapT(ref wiremapGuiData.wiremapPairwiseDescription.wmapFaultPair36);
            string resultText45 = translateWiremapT(ref wiremapGuiData.wiremapPairwiseDescription.wmapFaultPair45);
            string resultText78 = translateWiremapT(ref wiremapGuiData.wiremapPairwiseDescription.wmapFaultPair78);

            string resultTextShield = translateShieldT(ref wiremapGuiData.wiremapPairwiseDescription.wmapFaultShield,
                sigmaTestRes.cuTestResultFullManaged.SummaryResults.shieldIntegrity.ResultShieldLocal,
                sigmaTestRes.cuTestResultFullManaged.SummaryResults.shieldIntegrity.ResultShieldRemote,
                sigmaTestRes.cuTestResultFullManaged.SummaryResults.shieldIntegrity.ResultShieldOverall
            );


            // Setup the individual rows
            SetIndividualRowValues(this.optionLabelP12, text12, resultText12, wiremapGuiData.WireMapResultPerPair.Pair12 == ResultType.Good ? 0 : 1);
            // Any per-pair result other than Good, including Warn and Unk, gives image index 1.
            SetIndividualRowValues(this.optionLabelP36, text36, resultText36, wiremapGuiData.WireMapResultPerPair.Pair36 == ResultType.Good ? 0 : 1);
            SetIndividualRowValues(this.optionLabelP45, text45, resultText45, wiremapGuiData.WireMapResultPerPair.Pair45 == ResultType.Good ? 0 : 1);
            SetIndividualRowValues(this.optionLabelP78, text78, resultText78, wiremapGuiData.WireMapResultPerPair.Pair78 == ResultType.Good ? 0 : 1);
            // The shield image combines the pair shield result with the overall shield result
            // using the AND rule above. For example, Good with Unk gives Good and index 0, while
            // Good with Warn gives Warn and index 1.
            SetIndividualRowValues(this.optionLabelShield, textShield, resultTextShield, GetOverallResultType_AND(wiremapGuiData.WireMapResultPerPair.PairShield,
                sigmaTestRes.cuTestResultFullManaged.SummaryResults.shieldIntegrity.ResultShieldOverall) == ResultType.Good ? 0 : 1);
        }


        // ---------------------------------
        // IViewCommon, public methods:
        // ---------------------------------
        public void SetupBeforeShow()
        {

            // Settings, device state and the test result are read fresh on each show, so the
            // button role and the rows reflect the current state.
            ConsolidatedSettings allSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            DeviceState devState = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceStateLastWorkingState;

            SigmaTestResult sigmaTestRes = getSigmaTestResult();

            bool useLabel = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling();
            bool wiremapEnabled = allSettings.TestSettingsCu.WiremapEnabled;
            ResultType wiremapResult = sigmaTestRes.cuTestResultFullManaged.SummaryResults.ResultWireMap;
            // True for Warn, Fail, Error and Unk, not only for failures.
            bool anythingButGood = (wiremapResult != ResultType.Good);
            bool localUnit = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            bool useBittmap = false;
            // The role is reset on every show, so an Autotest or Disabled role from an earlier
            // show does not carry over.
            wiremapbuttonBackAutotest = AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.BackButton;

            bool bLbtAndAT = AutoTestUiStaticUtility.IsLbtAndAtAutotest(mAbstractActionController);

            // The Autotest role needs all five conditions at once: a local unit, an Idle state or
            // IsLbtAndAtAutotest, file-based labeling, a result other than Good, and wiremap
            // enabled. The rows are also rebuilt in this case.
            if (localUnit && (devState == DeviceState.Idle || bLbtAndAT) && useLabel && anythingButGood && wiremapEnabled)
            {
                wiremapbuttonBackAutotest = AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.Autotest;
                useBittmap = true;
            }
            else
            {
                // For Idle, Autotest and WiremapFromTools the rows are rebuilt. The inner
                // condition amounts to devState == Idle. Example: Idle, wiremap enabled, labeling
                // off and result Fail gives a disabled back button. Any other state only makes the
                // wiremap panel visible, and the rows keep whatever the last fill left.
                switch (devState)
                {
                    case DeviceState.Idle:
                    case DeviceState.Autotest:
                    case DeviceState.WiremapFromTools:
                        {
                            useBittmap = true;
                            if (devState != DeviceState.Autotest && devState == DeviceState.Idle && wiremapEnabled)
                            {
                                if (wiremapResult == ResultType.Fail || wiremapResult == ResultType.Error || wiremapResult == ResultType.Warn)
                                {
                                    wiremapbuttonBackAutotest = AutotestWiremap.AutoTestWiremapAutotestAndBackButtomE.Disabled;
                                }
                            }
                        }
                        break;
                    default:
                        uiPanelWireMap.Visible = true;
                        break;
                }
            }

            if (useBittmap)
            {
                // Selection is cleared before the items are replaced, and cleared again below with
                // the scroll reset to the top, which covers the case where no refill happens.
                uiOptionViewDetailWiremap.SelectedItem = null;
                InsertTestResultToDetailedView(sigmaTestRes);
            }


            // The button is set from the same field that uiButtonBack_Click reads, so what the
            // user sees matches what a press does.
            setBackButton(wiremapbuttonBackAutotest);
            uiOptionViewDetailWiremap.SelectedItem = null;
            uiOptionViewDetailWiremap.ScrollPosition = new Point(0, 0);

            // Prepares the common saving object for the wiremap origin, the same origin set on the
            // container in initThemesLocal.
            mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SaveFromE.WireMap);
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Only the option view theme is reapplied here. The row texts come from the language
            // manager inside InsertTestResultToDetailedView, so they change language at the next
            // SetupBeforeShow that rebuilds the rows.
            ThemeManager.applyUIOptionViewTheme(uiOptionViewDetailWiremap);
        }

    }
}

/*
 * Shows a summary of stored test results for the current site: the total count, and per-category
 * pass/fail bars and total lengths on Copper, Fiber and Others tabs. The constructor picks a local
 * or a remote strategy, and every strategy reaches this view through shared static fields.
 * SetupBeforeShow resets the cached counts and calls the strategy's ReinitControls under an
 * interlock. IViewCommonProcessAfterShow_ProcessAfterShow then calls SetUiBasedFromDbCount. The
 * local strategy loads data only in that second step, while the remote one loads and draws it
 * during reinit. The Detail button reads the counts the strategy cached while drawing to choose a
 * test type before switching to the detailed-results state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.Interfaces;
using Sigma.Model.Data;


using BelnoLor.Skins;
using BelnoLor.Base;

using Sigma.Controller;
using BelnoLor.Common;


namespace BelnoLor.Data
{
    /// <summary>
    /// The view implements the setup, after-show, auto-refresh and theme-change interfaces, and
    /// each is served by one public method further down.
    /// </summary>
    public class MainDataMenu : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessAfterShow, IViewAutoRefreshValueDisplay, IChangeThemeDynamic
    {
        /// <summary>
        /// Used only for the two total-length title labels when fonts and texts are reapplied.
        /// </summary>
        const FontTypeSizeE FONT_ADDLTEXT = FontTypeSizeE.Pt10Bold;
        
        /// <summary>
        /// Only SetupBeforeShow takes this lock, and delete-all and auto-refresh both reach it
        /// through that method.
        /// </summary>
        InterLocker mInterLock = new InterLocker();

        private IContainer components;
        private UIGridPanel uiGridPanel;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonRecreateSite;
        private UIButton uiButtonDetail;
        private UIButton uiButton1;
        private UIGridPanel uiGridPanelData;
        private UIPanel uiPanelSiteButton;
        private UIImage uiImageSiteRightArrow;
        private UILabel uiLabelSiteName;
        private UILabel uiLabelTotalNumberTestResult;
        private UITabPanel uiTabPanelTestTypeSummary;
        private UITabPage uiTabPageCopper;
        private UITabPage uiTabPageFiber;
        private UITabPage uiTabPageOthers;
        private UIProgressBar uiProgressBarCopperPassFail;
        private UIGridPanel uiGridPanelCopperSummary;
        private UILabel uiLabelCopperTotalLengthTitle;
        private UILabel uiLabelCopperTotalLength;
        private UILabel uiLabelWorstNEXTMargin;
        private UILabel uiLabelWorstRLMargin;
        private UILabel uiLabelWorstRLMarginTitle;
        private UILabel uiLabelWorstNEXTMarginTitle;
        private UIProgressBar uiProgressBarFiberPassFail;
        /// <summary>
        /// Holds the fiber summary labels in the same two-column grid arrangement that
        /// uiGridPanelCopperSummary uses for copper.
        /// </summary>
        private UIGridPanel uiGridPanel1;
        private UILabel uiLabelFiberTotalLengthTitle;
        private UILabel uiLabelFiberTotalLength;
        /// <summary>
        /// Starts hidden in the layout, and the strategies only ever set it to the placeholder
        /// text.
        /// </summary>
        private UILabel uiLabelLostMargin;
        private UILabel uiLabelLossMarginTitle;
        private UIProgressBar uiProgressBarPowerMeterPassFail;
        private UIProgressBar uiProgressBarMPOPassFail;
        private UIProgressBar uiProgressBarInspectionProbePassFail;
        private UIProgressBar uiProgressBarOFDRPassFail;
        private UILabel uiLabelPowerMeter;
        private UILabel uiLabelMPO;
        private UILabel uiLabelInspectionProbe;
        private UILabel uiLabelOFDR;
        
        /// <summary>
        /// The local flag is read once here and decides theming, event wiring and which strategy is
        /// built. setButtonDetailStatus is the only place that reads IsLocal again.
        /// </summary>
        public MainDataMenu()
        {
            // Must run first, because every later step in the constructor touches the controls it
            // creates.
            InitializeComponent();

            bool islocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();

            initThemesLocal(islocal);

            initEvents(islocal);

            // These static setters share one view and one controller with every strategy instance,
            // so constructing a second MainDataMenu redirects all strategies to the newer one.
            ABaseMainDataMenuStrategy.SetMainDataMenu(this);
            ABaseMainDataMenuStrategy.SetAbstractGenericActionController(mAbstractActionController);
            if (islocal)
            {
                // Local: placeholders appear at SetupBeforeShow and the database is read only in
                // the after-show step.
                mIMainDataMenuStrategy = new LocalMainDataMenuStrategy();
            }
            else
            {
                mIMainDataMenuStrategy = new RemoteMainDataMenuStrategy();
            }
        }

        // don't create instance of me.
        public abstract class ABaseMainDataMenuStrategy 
        {

            /// <summary>
            /// Every control access in the strategy methods goes through this reference, so it must
            /// be set before any strategy method runs.
            /// </summary>
            protected static MainDataMenu mUiMainDataMenu = null;

            protected static AbstractGenericActionController mAbstractController = null;


            public static void SetMainDataMenu(MainDataMenu m)
            {
                mUiMainDataMenu = m;
            }
            public static void SetAbstractGenericActionController(AbstractGenericActionController m)
            {
                mAbstractController = m;
            }


            /// <summary>
            /// Called from SetupBeforeShow right after ResetCount, inside the interlock.
            /// </summary>
            public abstract void ReinitControls();
            /// <summary>
            /// Called from the after-show step, outside the interlock.
            /// </summary>
            public abstract void SetUiBasedFromDbCount();

            /// <summary>
            /// Puts every summary field into a placeholder state and disables the footer buttons;
            /// it runs before new counts arrive so stale values from a previous site are never
            /// shown.
            /// </summary>
            protected void setReInitControlUi()
            {
                // Fetched once and used as the loading text for the copper, fiber, power meter,
                // inspection probe and MPO bars.
                string strBuffLoadingDataMesg = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LOADING_DATA_TEXT);

                //setting data mangement page to default display
                mUiMainDataMenu.uiTabPanelTestTypeSummary.SelectedIndex = 0;

                mUiMainDataMenu.uiLabelSiteName.Text = "---";
                mUiMainDataMenu.uiLabelTotalNumberTestResult.Text = "---";

                mUiMainDataMenu.uiLabelCopperTotalLength.Text = "---";
                mUiMainDataMenu.uiLabelWorstNEXTMargin.Text = "---";
                mUiMainDataMenu.uiLabelWorstRLMargin.Text = "---";
                mUiMainDataMenu.uiTabPageCopper.Text = "---";
                mUiMainDataMenu.uiLabelTotalNumberTestResult.Text = "---";
				
                // A value of 0 with loading text shows an empty bar until SetProgressBarUi sets a
                // new maximum and value.
                mUiMainDataMenu.uiProgressBarCopperPassFail.Value = 0;
                mUiMainDataMenu.uiProgressBarCopperPassFail.TextFormat = strBuffLoadingDataMesg;

                mUiMainDataMenu.uiTabPageFiber.Text = "---";
                mUiMainDataMenu.uiProgressBarFiberPassFail.Value = 0;
                mUiMainDataMenu.uiProgressBarFiberPassFail.TextFormat = strBuffLoadingDataMesg;
                mUiMainDataMenu.uiLabelFiberTotalLength.Text = "---";
                mUiMainDataMenu.uiLabelLostMargin.Text = "---";

                mUiMainDataMenu.uiTabPageOthers.Text = "---";
                mUiMainDataMenu.uiProgressBarPowerMeterPassFail.Value = 0;
                mUiMainDataMenu.uiProgressBarPowerMeterPassFail.TextFormat = strBuffLoadingDataMesg;
                mUiMainDataMenu.uiProgressBarInspectionProbePassFail.Value = 0;
                mUiMainDataMenu.uiProgressBarInspectionProbePassFail.TextFormat = strBuffLoadingDataMesg;
                mUiMainDataMenu.uiProgressBarMPOPassFail.Value = 0;
                mUiMainDataMenu.uiProgressBarMPOPassFail.TextFormat = strBuffLoadingDataMesg;
                // The OFDR bar gets no loading text because it is hidden in the layout.
                mUiMainDataMenu.uiProgressBarOFDRPassFail.Value = 0;

                // Disabling here clears both footer images. Only the end of the delegate in
                // setUiBasedFromDbCount enables the buttons again, so they stay off if no data is
                // drawn.
                mUiMainDataMenu.setButtonDetailStatus(false);
            }

            
            /// <summary>
            /// Maps the boot-up unit type to the tab order Copper = 0, Fiber = 1, Others = 2;
            /// unknown unit types fall back to Copper.
            /// </summary>
            protected int GetTabIndex()
            {
                // For example, a unit that booted as Fiber returns 1, so the Fiber tab is selected
                // once the counts are drawn.
                var unitInfoType = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;
                switch (unitInfoType)
                {
                    case UnitInfoOnBootUp.Fiber:
                        {
                            return 1;
                        }

                    case UnitInfoOnBootUp.MPO:
                        {
                            return 2;
                        }

                    case UnitInfoOnBootUp.Copper:
                    default:
                        {
                            return 0;
                        }
                }
            }

            /// <summary>
            /// Stores the total, builds the length format and then runs all control writes in one
            /// delegate on the view's thread. dvfields must be non-null; the remote strategy checks
            /// this before calling, and the local strategy passes the fetch result straight in.
            /// </summary>
            protected void setUiBasedFromDbCount(DataViewDataFields dvfields)
            {
                // Created for each call and used only to write a separator, the record total and
                // the elapsed tick count.
                ITraceLogger TLOGDEBUG = new DummyTraceLogger();



                TLOGDEBUG.WriteString("==================");
                // Taken before the settings fetch, so the logged time covers the settings read,
                // the format building and all the UI writes in the delegate.
                int nTickCount = Environment.TickCount;
                int nTotal = dvfields.totalrecord;

                // The total is stored before the UI delegate runs, while the per-tab counts are
                // stored inside it, so GetCount can be nonzero while the tab counts are still at
                // their reset values.
                mDataSummaryUiCount.TotalCount = nTotal;

                TLOGDEBUG.WriteString("Total Db Records " + nTotal);

                // The settings are read on every call, so a change of length unit shows at the
                // next data load.
                SystemSettingsData systemSettingsData = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
                LengthUnit lenUnitIdx = systemSettingsData.LengthMetricUnit;

                // Builds a format with one decimal followed by the unit suffix for the configured
                // length unit, e.g. "{0:F1}" plus the suffix turns 780.0 into "780.0" with that
                // suffix.
                string strFormatLenUnit = "{0:F1}" + ConversionUtility.GetUnitStringBasedFromLenUnit(lenUnitIdx);

                // All label and bar writes happen inside this delegate so that
                // ViewMethodAutoInvokeIfNeeded can run them on the control's own thread; the
                // values it uses are computed before it, on the calling thread.
                DelegateVoidReturnVoidParam delegateComposeUIBasedFromCount = delegate()
                {
                    // The site name goes into a fixed 183-pixel label with word wrap off, so a
                    // long name is shortened in the middle rather than at the end.
                    ViewUtility.AutoEllipsisAtTheMiddleIfNeeded(mUiMainDataMenu.uiLabelSiteName, dvfields.siteId);

                    // Written inside the delegate, on the view's thread, even though nTotal was
                    // already stored in the counts before the delegate.
                    mUiMainDataMenu.uiLabelTotalNumberTestResult.Text = nTotal.ToString();

                    // LengthUnit
                    mUiMainDataMenu.uiLabelCopperTotalLength.Text = String.Format(strFormatLenUnit, (float)Talrevio.APIs.DatabaseModule.DataConversion.roundOneDecimal(ConversionUtility.ConvertLenMeterToSpecificLen(dvfields.CopperWireLengthFloat, lenUnitIdx)));
                    mUiMainDataMenu.uiLabelFiberTotalLength.Text = String.Format(strFormatLenUnit, (float)Talrevio.APIs.DatabaseModule.DataConversion.roundOneDecimal(ConversionUtility.ConvertLenMeterToSpecificLen(dvfields.FiberWireLengthFloat, lenUnitIdx)));

                    // Five bars are filled here, and the OFDR bar is not among them, so it keeps
                    // the value 0 set during reinit.
                    mUiMainDataMenu.SetProgressBarUi(mUiMainDataMenu.uiProgressBarCopperPassFail, dvfields.Copper);
                    mUiMainDataMenu.SetProgressBarUi(mUiMainDataMenu.uiProgressBarFiberPassFail, dvfields.Fiber);
                    mUiMainDataMenu.SetProgressBarUi(mUiMainDataMenu.uiProgressBarPowerMeterPassFail, dvfields.PowerMeter);
                    mUiMainDataMenu.SetProgressBarUi(mUiMainDataMenu.uiProgressBarMPOPassFail, dvfields.MPO);
                    mUiMainDataMenu.SetProgressBarUi(mUiMainDataMenu.uiProgressBarInspectionProbePassFail, dvfields.InspectionProbe);

                    // The Others tab caption uses CountOthers from the fetched fields as it is; it
                    // is not summed from the three bars on that tab.
                    int nOthers = dvfields.CountOthers;

                    // Format slot 1 is the localized tab name and slot 0 is the count, so each
                    // caption reads as the name, a line break, then the count in parentheses, such
                    // as (100).
                    mUiMainDataMenu.uiTabPageCopper.Text =
                    String.Format(
                    "{1}\r\n({0})",
                    dvfields.Copper.numRecord, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DATA_SUMMARY_COPPER_TAB));

                    mUiMainDataMenu.uiTabPageFiber.Text =
                    String.Format(
                    "{1}\r\n({0})",
                    dvfields.Fiber.numRecord, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DATA_SUMMARY_FIBER_TAB));

                    mUiMainDataMenu.uiTabPageOthers.Text =
                    String.Format(
                    "{1}\r\n({0})",
                    nOthers, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DATA_MAIN_MENU_OTHER_TAB));

                    // These per-tab counts are set only here, inside the delegate, and the Detail
                    // click reads them to decide whether the selected kind has results.
                    mDataSummaryUiCount.CountCu = dvfields.Copper.numRecord;
                    mDataSummaryUiCount.CountFx = dvfields.Fiber.numRecord;
                    mDataSummaryUiCount.CountOthers = nOthers;

                    TLOGDEBUG.WriteString("Time in sec: " + (Environment.TickCount - nTickCount));

                    // Restore
                    mUiMainDataMenu.uiTabPanelTestTypeSummary.SelectedIndex = GetTabIndex();

                    // We can't enable it at reinit control
                    mUiMainDataMenu.setButtonDetailStatus(true);
                };

                // The helper receives the view so it can decide whether the delegate has to be
                // marshalled to the view's own thread.
                mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(mUiMainDataMenu, delegateComposeUIBasedFromCount);
            }

            /// <summary>
            /// These getters read the cached container, not the database. After ResetCount they
            /// read the empty container's values until a data load stores new ones.
            /// </summary>
            public int GetCount()
            {
                return mDataSummaryUiCount.TotalCount;
            }
            public int GetCountCu()
            {
                return mDataSummaryUiCount.CountCu;
            }
            public int GetCountFx()
            {
                return mDataSummaryUiCount.CountFx;
            }
            public int GetCountOther()
            {
                return mDataSummaryUiCount.CountOthers;
            }
            /// <summary>
            /// Replaces the whole container with a new empty one instead of clearing its fields one
            /// by one.
            /// </summary>
            public void ResetCount()
            {
                mDataSummaryUiCount = DataSummaryUiCount.GetEmptyContainer();
            }

            /// <summary>
            /// This is an instance field, unlike the view and controller references, but the view
            /// builds only one strategy, so there is one set of counts per view.
            /// </summary>
            DataSummaryUiCount mDataSummaryUiCount = DataSummaryUiCount.GetEmptyContainer();
        }

        public class LocalMainDataMenuStrategy : ABaseMainDataMenuStrategy
        {

            /// <summary>
            /// Only shows placeholders; the data is read later by SetUiBasedFromDbCount.
            /// </summary>
            public override void ReinitControls()
            {
                setReInitControlUi();
            }

            /// <summary>
            /// On a local unit the database counts are read after the view is shown, leaving the
            /// placeholders from ReinitControls visible until then.
            /// </summary>
            public override void SetUiBasedFromDbCount()
            {
                // The fetch runs on the calling thread, and only the control writes inside
                // setUiBasedFromDbCount are marshalled.
                DataViewDataFields dvfields = mAbstractActionController.ModelMediatorFacade.DataViewDataManager.FetchDataViewFields();

                setUiBasedFromDbCount(dvfields);
            }
        }

        public class RemoteMainDataMenuStrategy : ABaseMainDataMenuStrategy
        {

            /// <summary>
            /// On a remote unit the counts are read and drawn during reinit, and
            /// SetUiBasedFromDbCount does nothing, so the whole refresh happens in SetupBeforeShow.
            /// A null result leaves the placeholders and the disabled buttons in place.
            /// </summary>
            public override void ReinitControls()
            {
                // The fetch happens before the placeholders are written, so the placeholders are
                // replaced within the same call whenever data comes back.
                DataViewDataFields dvfields = mAbstractActionController.ModelMediatorFacade.DataViewDataManager.FetchDataViewFields();

                setReInitControlUi();
                if (dvfields != null)
                {
                    setUiBasedFromDbCount(dvfields);
                }
            }

            public override void SetUiBasedFromDbCount()
            {
            }
        }

        /// <summary>
        /// Assigned once in the constructor; the interface methods below all forward to it.
        /// </summary>
        ABaseMainDataMenuStrategy mIMainDataMenuStrategy = null;


        #region IViewCommon methods

        /// <summary>
        /// Called once from the constructor and applies the skin to the panel, footer buttons, site
        /// panel, tabs and labels.
        /// </summary>
        public void initThemesLocal(bool islocal)
        {
            //copper tab
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

            //button theme for footer
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonRecreateSite);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonDetail);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton1);

            ThemeManager.applyUIPanelTheme(this.uiPanelSiteButton);

            ThemeManager.applyUIImageTheme(this.uiImageSiteRightArrow);

            ThemeManager.applyUITabPanelTheme(this.uiTabPanelTestTypeSummary);

            ThemeManager.applyUILabelHeaderTheme(uiLabelSiteName);

            ThemeManager.applyUILabelRegularTheme(uiLabelCopperTotalLength, FontTypeSizeE.Pt10Bold);
            ThemeManager.applyUILabelRegularTheme(uiLabelTotalNumberTestResult);
            ThemeManager.applyUILabelRegularTheme(uiLabelWorstNEXTMarginTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelWorstNEXTMargin);
            ThemeManager.applyUILabelRegularTheme(uiLabelWorstRLMarginTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelWorstRLMargin);

            //fiber tab
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLossMarginTitle);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelFiberTotalLength, FontTypeSizeE.Pt10Bold);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLostMargin);

            // This enables Detail at construction, and delete-all too on a local unit, before any
            // data exists. The first SetupBeforeShow disables them again.
            setButtonDetailStatus(true);
            // The arrow is cleared first so a non-local unit shows no arrow, matching the site
            // panel click that is only wired when local.
            uiImageSiteRightArrow.Image = null;
            if (islocal)
            {
                uiImageSiteRightArrow.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Arrow_Right);
            }
        }

        /// <summary>
        /// Enabling sets a footer image and then turns the button on; disabling turns it off and
        /// clears the image, so a disabled button shows no icon. Delete-all is only switched on
        /// when the unit is local.
        /// </summary>
        void setButtonDetailStatus(bool enable)
        {
            if (enable)
            {
                uiButtonDetail.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail);
                uiButtonDetail.Enabled = true;

                // The delete-all button is enabled only on a local unit; on a remote unit it stays
                // disabled after the first disable, which matches its Click handler being attached
                // only when local.
                if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
                {
                    uiButtonRecreateSite.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.DeleteAll);
                    uiButtonRecreateSite.Enabled = true;
                }
            }
            else
            {
                uiButtonDetail.Enabled = false;
                uiButtonDetail.Image = null;
                uiButtonRecreateSite.Image = null;
                uiButtonRecreateSite.Enabled = false;
            }
        }

        /// <summary>
        /// The Detail click is wired for every unit, whatever the local flag says.
        /// </summary>
        public void initEvents(bool islocal)
        {
            uiButtonDetail.Click += new UIMouseEventHandler(uiButtonDetail_Click);

            if (islocal)
            {
                uiPanelSiteButton.Click += new UIMouseEventHandler(uiPanelSiteButton_Click);

                // Site selection and delete-all are wired only for a local unit; the press-border
                // feedback below is wired in both cases.
                uiButtonRecreateSite.Click += uiButtonRecreateSite_Click;
            }

            // Pressing the site panel turns its border CornflowerBlue, and releasing it restores
            // the themed border color.
            uiPanelSiteButton.MouseDown += new UIMouseEventHandler(uiPanelButtonDeselected_MouseDown);
            uiPanelSiteButton.MouseUp += new UIMouseEventHandler(uiPanelButtonSelected_MouseUp);
        }

        /// <summary>
        /// Runs only on a local unit. It asks for confirmation, then deletes all results with a
        /// wait box showing, then refreshes the summary.
        /// </summary>
        void uiButtonRecreateSite_Click(object sender, UIMouseEventArgs e)
        {
            // Shows no title, only the confirm text with Yes and No buttons; any answer other than
            // Yes does nothing.
            DialogResult dr = mAbstractActionController.SigmaMessageBox.ShowMessageBox(
                "", mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DATA_MENU_DELETE_ALL_RESULT_CONFIRM), MessageBoxIcon.None, MessageBoxButtons.YesNo); 
            

            if (dr == DialogResult.Yes)
            {
                // The wait box stays up while removeAllTestResults runs on this thread, and
                // CloseAsync closes it afterwards.
                mAbstractActionController.SigmaMessageBox.ShowModalMode(
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SYSTEM_WAIT_MESSAGE));



                // Deletes every stored result once the user has answered Yes; the wait box is
                // shown first and closed afterwards.
                mAbstractActionController.ModelMediatorFacade.Db.removeAllTestResults();


                mAbstractActionController.SigmaMessageBox.CloseAsync();

                // Reruns the same two steps used when the view is shown, so the summary resets and
                // then refills from the now empty database.
                SetupBeforeShow();
                IViewCommonProcessAfterShow_ProcessAfterShow();
            }
        }


        /// <summary>
        /// The cast holds because these mouse handlers are attached only to uiPanelSiteButton.
        /// </summary>
        void uiPanelButtonSelected_MouseUp(object sender, UIMouseEventArgs e)
        {
            var uipanel = (UIPanel)sender;
            uipanel.BorderColor = ThemeManager.getBorderColor();
        }
        void uiPanelButtonDeselected_MouseDown(object sender, UIMouseEventArgs e)
        {
            var uipanel = (UIPanel)sender;
            uipanel.BorderColor = Color.CornflowerBlue;
        }

        /// <summary>
        /// Decides from the cached counts whether the detailed view can open. For example: a Fiber
        /// unit, the Others tab, a total of 10 and a CountOthers of 0. If the rule returns null,
        /// bIsSelTabEmpty becomes true and the nothing-to-display message is shown.
        /// </summary>
        void uiButtonDetail_Click(object sender, UIMouseEventArgs e)
        {
            // Reads the count cached at the last data load, not a fresh database count.
            int nCount = mIMainDataMenuStrategy.GetCount();

            var unitInfoType = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;
            bool isFttxUnit = unitInfoType == UnitInfoOnBootUp.Fiber;
            bool isCopperUnit = unitInfoType == UnitInfoOnBootUp.Copper;
            bool isFttaUnit = unitInfoType == UnitInfoOnBootUp.MPO;

            bool bIsSelTabEmpty = false;

            // Each of the three flags compares the selected page with one of the tab pages built
            // in InitializeComponent.
            bool isCopperTab = uiTabPanelTestTypeSummary.SelectedPage.Equals(this.uiTabPageCopper);
            bool isFiberTab = uiTabPanelTestTypeSummary.SelectedPage.Equals(this.uiTabPageFiber);
            bool isOthersTab = uiTabPanelTestTypeSummary.SelectedPage.Equals(this.uiTabPageOthers);

            // A total of zero skips all tab checks and goes straight to the nothing-to-display
            // message.
            if (nCount != 0)
            {
                // Copper maps to COPPER, Fiber to FIBER_MM and Others to MPO. This value only
                // feeds the rule lookup; the TestType that is finally set is chosen from the unit
                // type below.
                var selectedTestType = TestType.COPPER;
                if (isFiberTab)
                {
                    selectedTestType = TestType.FIBER_MM;
                }

                if (isOthersTab)
                {
                    selectedTestType = TestType.MPO;
                }



                // A non-null string means this unit type and tab combination is not allowed; the
                // message is shown and no state change happens.
                string messageFromRule =  mAbstractActionController.InterfaceSwitchingManager.DisplaySwitcher.GetStringBasedFromUnitInfoAndSelectedTestType(unitInfoType, selectedTestType);
                if (messageFromRule != null)
                {
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(messageFromRule);
                }
                else
                {
                    // On FTTX and FTTA units any tab other than Others is treated as the fiber
                    // view, including the Copper tab.
                    if (isFttxUnit || isFttaUnit)
                    {
                        if (uiTabPanelTestTypeSummary.SelectedPage.Equals(this.uiTabPageOthers))
                        {
                            if (mIMainDataMenuStrategy.GetCountOther() != 0)
                            {
                                // SET OTHERS!
                                mAbstractActionController.ModelMediatorFacade.TestViewMind.TestType = TestType.MPO;
                            }
                            else
                            {
                                bIsSelTabEmpty = true;
                            }
                        }
                        else
                        {
                            // FX?
                            if (mIMainDataMenuStrategy.GetCountFx() != 0)
                            {
                                // SET Fx!
                                mAbstractActionController.ModelMediatorFacade.TestViewMind.TestType = TestType.FIBER_MM;
                            }
                            else
                            {
                                bIsSelTabEmpty = true;
                            }
                        }
                    }

                    // On a copper unit only the copper count is checked, whichever tab is
                    // selected.
                    if (isCopperUnit)
                    {
                        // Cu?
                        if (mIMainDataMenuStrategy.GetCountCu() != 0)
                        {
                            // SET CU
                            mAbstractActionController.ModelMediatorFacade.TestViewMind.TestType = TestType.COPPER;
                        }
                        else
                        {
                            // there's no displayed test in the sel tab
                            bIsSelTabEmpty = true;
                        }
                    }

                    // Reached only when one of the branches above set a test type. The list is
                    // reloaded before the state changes, so the detailed view opens on fresh data.
                    if (!bIsSelTabEmpty)
                    {
                        mAbstractActionController.DataViewList.ForceReloadOfList();

                        mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
                        UIStates.Data_DetailedResults);
                    }
                }

            }
            else
            {
                // With no records at all, no rule message is shown and the call goes straight to
                // the shared message below.
                bIsSelTabEmpty = true;
            }



            // This one message covers both the empty total and an empty selected category.
            if (bIsSelTabEmpty)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TEST_NOTHING_CAN_DISPLAY));
            }

        }

        private void uiPanelSiteButton_Click(object sender, UIMouseEventArgs e)
        {
            // Wired only for a local unit and moves the state machine to site selection.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_ProjectSettings_Site_SelectAndExit);
        }

        #endregion


        #region IViewCommonSetupBeforeShow Members

        /// <summary>
        /// Besides the normal show sequence, this is also called from the delete-all handler and
        /// through AutoRefreshDisplay.
        /// </summary>
        public void SetupBeforeShow()
        {
            // The interlock makes a reentrant or concurrent call return without doing anything
            // instead of waiting, so a refresh arriving mid-reset is dropped rather than queued.
            if (mInterLock.CheckLockAndSetIfFree())
            {
                try
                {
                    // Counts are reset before the controls so GetCount reads zero until new data
                    // has been stored.
                    mIMainDataMenuStrategy.ResetCount();
                    mIMainDataMenuStrategy.ReinitControls();
                }
                finally
                {
                    // Releasing in finally frees the lock even if ReinitControls throws, so later
                    // refreshes are not blocked.
                    mInterLock.ReleaseLock();
                    
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills one bar from a category's record and fail counts. For example, 82 records with 8
        /// fails and getTotalPass returning 74 give Maximum 82 and Value 74.
        /// </summary>
        private void SetProgressBarUi(UIProgressBar progbar, SubDataViewFields subViewFields)
        {
            int allCount = subViewFields.numRecord;
            int failCount = subViewFields.numFail;
            //passCount does not matter result it is same as total - fail .. 
            int passCount = subViewFields.getTotalPass();

            double passRatio;

            // With no records the ratio is forced to 1.0, but Maximum and Value both become 0, so
            // an empty category shows an empty bar rather than a division by zero.
            if (allCount == 0)
            {
                passRatio = 1.0;
            }
            else
            {
                // Multiplying by 1.0 makes this a floating division; integer division would give 0
                // for every category that has at least one failure. Example: 74 passes of 82
                // records gives 0.902.
                passRatio = passCount / (1.0 * allCount);
            }

            progbar.Maximum = allCount;
            // The ratio is multiplied back by allCount, so Value ends up near passCount and never
            // exceeds Maximum while passes stay within the record count. The int cast truncates,
            // so a product like 73.9999 would show as 73.
            progbar.Value = (int)(allCount * passRatio);
            // The pass count fills the first slot and the fail count the second, each followed by
            // its localized word, e.g. "74 Pass/ 8 Fail".
            progbar.TextFormat = String.Format("{0} {2}/ {1} {3}",
                passCount,
                failCount,
                mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MISC_PREFIX_PASS),
                mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MISC_PREFIX_FAIL));

        }



        #region IViewCommonProcessAfterShow Members

        /// <summary>
        /// For a local unit this is where the database is read. For a remote unit it does nothing,
        /// since reinit already drew the data.
        /// </summary>
        public void IViewCommonProcessAfterShow_ProcessAfterShow()
        {
            mIMainDataMenuStrategy.SetUiBasedFromDbCount();
        }
        #endregion

        #region IViewAutoRefreshValueDisplay Members

        /// <summary>
        /// For a remote unit this gives a full reload, because its ReinitControls fetches and draws
        /// the data.
        /// </summary>
        public void AutoRefreshDisplay()
        {
            // Refresh reruns only the reset step; for a local unit this leaves placeholders until
            // IViewCommonProcessAfterShow_ProcessAfterShow runs again.
            ViewUtility.AutoRefreshDisplayIfVisible(this.SetupBeforeShow, this);
        }

        #endregion

        #region IChangeThemeDynamic Members

        /// <summary>
        /// Sets fonts and the static localized titles. Tab captions and pass/fail words are not set
        /// here; they are rebuilt with the current language at each data load.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {

            ThemeManager.applyUILabelRegularTheme(this.uiLabelCopperTotalLengthTitle, FONT_ADDLTEXT);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelFiberTotalLengthTitle, FONT_ADDLTEXT);

            // Only the font of each bar changes, to Pt11 bold; the OFDR bar is not restyled here.
            ThemeManager.applyUIProgressBarThemeChangeFontOnly(this.uiProgressBarCopperPassFail, FontTypeSizeE.Pt11Bold);
            ThemeManager.applyUIProgressBarThemeChangeFontOnly(this.uiProgressBarFiberPassFail, FontTypeSizeE.Pt11Bold);
            ThemeManager.applyUIProgressBarThemeChangeFontOnly(this.uiProgressBarInspectionProbePassFail, FontTypeSizeE.Pt11Bold);
            ThemeManager.applyUIProgressBarThemeChangeFontOnly(this.uiProgressBarMPOPassFail, FontTypeSizeE.Pt11Bold);
            ThemeManager.applyUIProgressBarThemeChangeFontOnly(this.uiProgressBarPowerMeterPassFail, FontTypeSizeE.Pt11Bold);

            ThemeManager.applyUILabelHeaderTheme(this.uiLabelPowerMeter);
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelMPO);
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelInspectionProbe);

            ThemeManager.applyUITabPanelTheme(this.uiTabPanelTestTypeSummary);
            ThemeManager.applyUITabPageTheme(this.uiTabPageOthers);
            ThemeManager.applyUITabPageTheme(this.uiTabPageFiber);
            ThemeManager.applyUITabPageTheme(this.uiTabPageCopper);


            this.uiLabelCopperTotalLengthTitle.Text = langMgr.GetString(LanguageKey.DATA_SUMMARY_TOTAL_LENGTH);
            this.uiLabelFiberTotalLengthTitle.Text = langMgr.GetString(LanguageKey.DATA_SUMMARY_TOTAL_LENGTH);
            this.uiLabelInspectionProbe.Text = langMgr.GetString(LanguageKey.DATA_MAIN_MENU_OTHER_TAB_INSPECTION_PROBE);
            this.uiLabelPowerMeter.Text = langMgr.GetString(LanguageKey.DATA_MAIN_MENU_OTHER_TAB_POWER_METER);
        }

        #endregion

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base class release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. An outer grid holds the data area and a 60-pixel footer with three
        /// equal columns: uiButton1, Detail and delete-all, from left to right. The data grid holds
        /// the site panel row and the tab panel, with pages added in the order Copper, Fiber,
        /// Others that GetTabIndex relies on. The sample texts and bar values set here are replaced
        /// at runtime.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonRecreateSite = new UIButton();
            this.uiButtonDetail = new UIButton();
            this.uiButton1 = new UIButton();
            this.uiGridPanelData = new UIGridPanel();
            this.uiPanelSiteButton = new UIPanel();
            this.uiImageSiteRightArrow = new UIImage();
            this.uiLabelSiteName = new UILabel();
            this.uiLabelTotalNumberTestResult = new UILabel();
            this.uiTabPanelTestTypeSummary = new UITabPanel();
            this.uiTabPageCopper = new UITabPage();
            this.uiProgressBarCopperPassFail = new UIProgressBar();
            this.uiGridPanelCopperSummary = new UIGridPanel();
            this.uiLabelCopperTotalLengthTitle = new UILabel();
            this.uiLabelCopperTotalLength = new UILabel();
            this.uiLabelWorstNEXTMargin = new UILabel();
            this.uiLabelWorstRLMargin = new UILabel();
            this.uiLabelWorstRLMarginTitle = new UILabel();
            this.uiLabelWorstNEXTMarginTitle = new UILabel();
            this.uiTabPageFiber = new UITabPage();
            this.uiProgressBarFiberPassFail = new UIProgressBar();
            this.uiGridPanel1 = new UIGridPanel();
            this.uiLabelFiberTotalLengthTitle = new UILabel();
            this.uiLabelFiberTotalLength = new UILabel();
            this.uiLabelLostMargin = new UILabel();
            this.uiLabelLossMarginTitle = new UILabel();
            this.uiTabPageOthers = new UITabPage();
            this.uiProgressBarPowerMeterPassFail = new UIProgressBar();
            this.uiProgressBarMPOPassFail = new UIProgressBar();
            this.uiProgressBarInspectionProbePassFail = new UIProgressBar();
            this.uiProgressBarOFDRPassFail = new UIProgressBar();
            this.uiLabelPowerMeter = new UILabel();
            this.uiLabelMPO = new UILabel();
            this.uiLabelInspectionProbe = new UILabel();
            this.uiLabelOFDR = new UILabel();
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelData, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonRecreateSite, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonDetail, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton1, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButtonRecreateSite
            // 
            this.uiButtonRecreateSite.BorderColor = Color.DarkSlateGray;
            this.uiButtonRecreateSite.ImageTransparentColor = Color.Black;
            this.uiButtonRecreateSite.IsFocusable = false;
            this.uiButtonRecreateSite.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonRecreateSite.Name = "uiButtonRecreateSite";
            this.uiButtonRecreateSite.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonRecreateSite.TabIndex = 3;
            // 
            // uiButtonDetail
            // 
            this.uiButtonDetail.BorderColor = Color.DarkSlateGray;
            this.uiButtonDetail.ImageTransparentColor = Color.Black;
            this.uiButtonDetail.IsFocusable = false;
            this.uiButtonDetail.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonDetail.Name = "uiButtonDetail";
            this.uiButtonDetail.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonDetail.TabIndex = 1;
            // 
            // uiButton1
            // 
            this.uiButton1.BorderColor = Color.DarkSlateGray;
            this.uiButton1.ImageTransparentColor = Color.Black;
            this.uiButton1.IsFocusable = false;
            this.uiButton1.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.PressedBackground.BackColor = Color.Transparent;
            this.uiButton1.TabIndex = 2;
            // 
            // uiGridPanelData
            // 
            this.uiGridPanelData.Children.Add(this.uiPanelSiteButton, 0, 0);
            this.uiGridPanelData.Children.Add(this.uiTabPanelTestTypeSummary, 0, 1);
            this.uiGridPanelData.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelData.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelData.Name = "uiGridPanelData";
            this.uiGridPanelData.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            this.uiGridPanelData.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelData.TabIndex = 1;
            // 
            // uiPanelSiteButton
            // 
            this.uiPanelSiteButton.BorderColor = Color.Silver;
            this.uiPanelSiteButton.BorderThickness = 1;
            this.uiPanelSiteButton.Children.Add(this.uiImageSiteRightArrow);
            this.uiPanelSiteButton.Children.Add(this.uiLabelSiteName);
            this.uiPanelSiteButton.Children.Add(this.uiLabelTotalNumberTestResult);
            this.uiPanelSiteButton.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiPanelSiteButton.Name = "uiPanelSiteButton";
            this.uiPanelSiteButton.Padding = new Thickness(3);
            this.uiPanelSiteButton.RoundedCornerRadius = 10;
            this.uiPanelSiteButton.TabIndex = 1;
            // 
            // uiImageSiteRightArrow
            // 
            this.uiImageSiteRightArrow.BorderThickness = 1;
            this.uiImageSiteRightArrow.ImageTransparentColor = Color.Black;
            this.uiImageSiteRightArrow.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 228, 10, 0, 0, 30, 30);
            this.uiImageSiteRightArrow.Name = "uiImageSiteRightArrow";
            this.uiImageSiteRightArrow.TabIndex = 3;
            // 
            // uiLabelSiteName
            // 
            this.uiLabelSiteName.AutoSize = false;
            this.uiLabelSiteName.Font = new Font("Arial", 12F, FontStyle.Regular);
            this.uiLabelSiteName.ForeColor = Color.White;
            this.uiLabelSiteName.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 17, 0, 0, 183, 18);
            this.uiLabelSiteName.Name = "uiLabelSiteName";
            this.uiLabelSiteName.TabIndex = 1;
            this.uiLabelSiteName.Text = "Site 01";
            this.uiLabelSiteName.WordWrap = false;
            // 
            // uiLabelTotalNumberTestResult
            // 
            this.uiLabelTotalNumberTestResult.AutoEllipsis = true;
            this.uiLabelTotalNumberTestResult.AutoSize = false;
            this.uiLabelTotalNumberTestResult.Font = new Font("Arial", 12F, FontStyle.Regular);
            this.uiLabelTotalNumberTestResult.ForeColor = Color.White;
            this.uiLabelTotalNumberTestResult.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 191, 17, 0, 0, 37, 18);
            this.uiLabelTotalNumberTestResult.Name = "uiLabelTotalNumberTestResult";
            this.uiLabelTotalNumberTestResult.TabIndex = 2;
            this.uiLabelTotalNumberTestResult.Text = "182";
            // 
            // uiTabPanelTestTypeSummary
            // 
            this.uiTabPanelTestTypeSummary.BackColor = Color.Transparent;
            this.uiTabPanelTestTypeSummary.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 330);
            this.uiTabPanelTestTypeSummary.Name = "uiTabPanelTestTypeSummary";
            this.uiTabPanelTestTypeSummary.TabIndex = 2;
            this.uiTabPanelTestTypeSummary.TabPages.Add(this.uiTabPageCopper);
            this.uiTabPanelTestTypeSummary.TabPages.Add(this.uiTabPageFiber);
            this.uiTabPanelTestTypeSummary.TabPages.Add(this.uiTabPageOthers);
            this.uiTabPanelTestTypeSummary.TabPagesAnimationDuration = 0;
            this.uiTabPanelTestTypeSummary.TabPagesSize = 40;
            // 
            // uiTabPageCopper
            // 
            this.uiTabPageCopper.Children.Add(this.uiProgressBarCopperPassFail);
            this.uiTabPageCopper.Children.Add(this.uiGridPanelCopperSummary);
            this.uiTabPageCopper.Name = "uiTabPageCopper";
            this.uiTabPageCopper.Text = "Copper(100)";
            // 
            // uiProgressBarCopperPassFail
            // 
            this.uiProgressBarCopperPassFail.BackgroundGradient = new GradientColor(Color.Red, FillDirection.Vertical);
            this.uiProgressBarCopperPassFail.BarPadding = new Thickness(0);
            this.uiProgressBarCopperPassFail.BorderColor = Color.Silver;
            this.uiProgressBarCopperPassFail.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiProgressBarCopperPassFail.ForeColor = Color.White;
            this.uiProgressBarCopperPassFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 6, 0, 0, 254, 30);
            this.uiProgressBarCopperPassFail.Name = "uiProgressBarCopperPassFail";
            this.uiProgressBarCopperPassFail.ProgressFill.Gradient = new GradientColor(Color.Green, FillDirection.Vertical);
            this.uiProgressBarCopperPassFail.TextFormat = "test";
            this.uiProgressBarCopperPassFail.Value = 50;
            // 
            // uiGridPanelCopperSummary
            // 
            this.uiGridPanelCopperSummary.Children.Add(this.uiLabelCopperTotalLengthTitle, 0, 0);
            this.uiGridPanelCopperSummary.Children.Add(this.uiLabelCopperTotalLength, 1, 0);
            this.uiGridPanelCopperSummary.Children.Add(this.uiLabelWorstNEXTMargin, 1, 1);
            this.uiGridPanelCopperSummary.Children.Add(this.uiLabelWorstRLMargin, 1, 2);
            this.uiGridPanelCopperSummary.Children.Add(this.uiLabelWorstRLMarginTitle, 0, 2);
            this.uiGridPanelCopperSummary.Children.Add(this.uiLabelWorstNEXTMarginTitle, 0, 1);
            this.uiGridPanelCopperSummary.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelCopperSummary.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelCopperSummary.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 42, 0, 0, 254, 97);
            this.uiGridPanelCopperSummary.Name = "uiGridPanelCopperSummary";
            this.uiGridPanelCopperSummary.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelCopperSummary.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelCopperSummary.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelCopperSummary.TabIndex = 1;
            // 
            // uiLabelCopperTotalLengthTitle
            // 
            this.uiLabelCopperTotalLengthTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelCopperTotalLengthTitle.ForeColor = Color.White;
            this.uiLabelCopperTotalLengthTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 82, 15);
            this.uiLabelCopperTotalLengthTitle.Name = "uiLabelCopperTotalLengthTitle";
            this.uiLabelCopperTotalLengthTitle.Text = "Total Length: ";
            // 
            // uiLabelCopperTotalLength
            // 
            this.uiLabelCopperTotalLength.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelCopperTotalLength.ForeColor = Color.White;
            this.uiLabelCopperTotalLength.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 38, 15);
            this.uiLabelCopperTotalLength.Name = "uiLabelCopperTotalLength";
            this.uiLabelCopperTotalLength.TabIndex = 1;
            this.uiLabelCopperTotalLength.Text = "780 m";
            // 
            // uiLabelWorstNEXTMargin
            // 
            this.uiLabelWorstNEXTMargin.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelWorstNEXTMargin.ForeColor = Color.White;
            this.uiLabelWorstNEXTMargin.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 39, 15);
            this.uiLabelWorstNEXTMargin.Name = "uiLabelWorstNEXTMargin";
            this.uiLabelWorstNEXTMargin.TabIndex = 2;
            this.uiLabelWorstNEXTMargin.Text = "1.3 dB";
            this.uiLabelWorstNEXTMargin.Visible = false;
            // 
            // uiLabelWorstRLMargin
            // 
            this.uiLabelWorstRLMargin.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelWorstRLMargin.ForeColor = Color.White;
            this.uiLabelWorstRLMargin.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 39, 15);
            this.uiLabelWorstRLMargin.Name = "uiLabelWorstRLMargin";
            this.uiLabelWorstRLMargin.TabIndex = 3;
            this.uiLabelWorstRLMargin.Text = "0.7 dB";
            this.uiLabelWorstRLMargin.Visible = false;
            // 
            // uiLabelWorstRLMarginTitle
            // 
            this.uiLabelWorstRLMarginTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelWorstRLMarginTitle.ForeColor = Color.White;
            this.uiLabelWorstRLMarginTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 66, 15);
            this.uiLabelWorstRLMarginTitle.Name = "uiLabelWorstRLMarginTitle";
            this.uiLabelWorstRLMarginTitle.TabIndex = 4;
            this.uiLabelWorstRLMarginTitle.Text = "RL Margin:";
            this.uiLabelWorstRLMarginTitle.Visible = false;
            // 
            // uiLabelWorstNEXTMarginTitle
            // 
            this.uiLabelWorstNEXTMarginTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelWorstNEXTMarginTitle.ForeColor = Color.White;
            this.uiLabelWorstNEXTMarginTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 84, 15);
            this.uiLabelWorstNEXTMarginTitle.Name = "uiLabelWorstNEXTMarginTitle";
            this.uiLabelWorstNEXTMarginTitle.TabIndex = 5;
            this.uiLabelWorstNEXTMarginTitle.Text = "NEXT Margin:";
            this.uiLabelWorstNEXTMarginTitle.Visible = false;
            // 
            // uiTabPageFiber
            // 
            this.uiTabPageFiber.Children.Add(this.uiProgressBarFiberPassFail);
            this.uiTabPageFiber.Children.Add(this.uiGridPanel1);
            this.uiTabPageFiber.Name = "uiTabPageFiber";
            this.uiTabPageFiber.Text = "Fiber(82)";
            // 
            // uiProgressBarFiberPassFail
            // 
            this.uiProgressBarFiberPassFail.BackgroundGradient = new GradientColor(Color.Red, FillDirection.Vertical);
            this.uiProgressBarFiberPassFail.BarPadding = new Thickness(0);
            this.uiProgressBarFiberPassFail.BorderColor = Color.Silver;
            this.uiProgressBarFiberPassFail.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiProgressBarFiberPassFail.ForeColor = Color.White;
            this.uiProgressBarFiberPassFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 6, 0, 0, 254, 30);
            this.uiProgressBarFiberPassFail.Maximum = 82;
            this.uiProgressBarFiberPassFail.Name = "uiProgressBarFiberPassFail";
            this.uiProgressBarFiberPassFail.ProgressFill.Gradient = new GradientColor(Color.Green, FillDirection.Vertical);
            this.uiProgressBarFiberPassFail.TextFormat = "{1} Passes / 8 Fails";
            this.uiProgressBarFiberPassFail.Value = 74;
            // 
            // uiGridPanel1
            // 
            this.uiGridPanel1.Children.Add(this.uiLabelFiberTotalLengthTitle, 0, 0);
            this.uiGridPanel1.Children.Add(this.uiLabelFiberTotalLength, 1, 0);
            this.uiGridPanel1.Children.Add(this.uiLabelLostMargin, 1, 1);
            this.uiGridPanel1.Children.Add(this.uiLabelLossMarginTitle, 0, 1);
            this.uiGridPanel1.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel1.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel1.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 42, 0, 0, 254, 97);
            this.uiGridPanel1.Name = "uiGridPanel1";
            this.uiGridPanel1.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel1.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel1.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel1.TabIndex = 1;
            // 
            // uiLabelFiberTotalLengthTitle
            // 
            this.uiLabelFiberTotalLengthTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelFiberTotalLengthTitle.ForeColor = Color.White;
            this.uiLabelFiberTotalLengthTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 82, 15);
            this.uiLabelFiberTotalLengthTitle.Name = "uiLabelFiberTotalLengthTitle";
            this.uiLabelFiberTotalLengthTitle.Text = "Total Length: ";
            // 
            // uiLabelFiberTotalLength
            // 
            this.uiLabelFiberTotalLength.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelFiberTotalLength.ForeColor = Color.White;
            this.uiLabelFiberTotalLength.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 38, 15);
            this.uiLabelFiberTotalLength.Name = "uiLabelFiberTotalLength";
            this.uiLabelFiberTotalLength.TabIndex = 1;
            this.uiLabelFiberTotalLength.Text = "780 m";
            // 
            // uiLabelLostMargin
            // 
            this.uiLabelLostMargin.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelLostMargin.ForeColor = Color.White;
            this.uiLabelLostMargin.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 39, 15);
            this.uiLabelLostMargin.Name = "uiLabelLostMargin";
            this.uiLabelLostMargin.TabIndex = 2;
            this.uiLabelLostMargin.Text = "1.3 dB";
            this.uiLabelLostMargin.Visible = false;
            // 
            // uiLabelLossMarginTitle
            // 
            this.uiLabelLossMarginTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelLossMarginTitle.ForeColor = Color.White;
            this.uiLabelLossMarginTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 77, 15);
            this.uiLabelLossMarginTitle.Name = "uiLabelLossMarginTitle";
            this.uiLabelLossMarginTitle.TabIndex = 5;
            this.uiLabelLossMarginTitle.Text = "Loss Margin:";
            this.uiLabelLossMarginTitle.Visible = false;
            // 
            // uiTabPageOthers
            // 
            this.uiTabPageOthers.Children.Add(this.uiProgressBarPowerMeterPassFail);
            this.uiTabPageOthers.Children.Add(this.uiProgressBarMPOPassFail);
            this.uiTabPageOthers.Children.Add(this.uiProgressBarInspectionProbePassFail);
            this.uiTabPageOthers.Children.Add(this.uiProgressBarOFDRPassFail);
            this.uiTabPageOthers.Children.Add(this.uiLabelPowerMeter);
            this.uiTabPageOthers.Children.Add(this.uiLabelMPO);
            this.uiTabPageOthers.Children.Add(this.uiLabelInspectionProbe);
            this.uiTabPageOthers.Children.Add(this.uiLabelOFDR);
            this.uiTabPageOthers.Name = "uiTabPageOthers";
            this.uiTabPageOthers.Text = "Others(0)";
            // 
            // uiProgressBarPowerMeterPassFail
            // 
            this.uiProgressBarPowerMeterPassFail.BackgroundGradient = new GradientColor(Color.Red, FillDirection.Vertical);
            this.uiProgressBarPowerMeterPassFail.BarPadding = new Thickness(0);
            this.uiProgressBarPowerMeterPassFail.BorderColor = Color.Silver;
            this.uiProgressBarPowerMeterPassFail.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiProgressBarPowerMeterPassFail.ForeColor = Color.White;
            this.uiProgressBarPowerMeterPassFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 26, 0, 0, 254, 30);
            this.uiProgressBarPowerMeterPassFail.Maximum = 2;
            this.uiProgressBarPowerMeterPassFail.Name = "uiProgressBarPowerMeterPassFail";
            this.uiProgressBarPowerMeterPassFail.ProgressFill.Gradient = new GradientColor(Color.Green, FillDirection.Vertical);
            this.uiProgressBarPowerMeterPassFail.TextFormat = "{1} Passes / 0 Fails";
            // 
            // uiProgressBarMPOPassFail
            // 
            this.uiProgressBarMPOPassFail.BackgroundGradient = new GradientColor(Color.Red, FillDirection.Vertical);
            this.uiProgressBarMPOPassFail.BarPadding = new Thickness(0);
            this.uiProgressBarMPOPassFail.BorderColor = Color.Silver;
            this.uiProgressBarMPOPassFail.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiProgressBarMPOPassFail.ForeColor = Color.White;
            this.uiProgressBarMPOPassFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 91, 0, 0, 254, 30);
            this.uiProgressBarMPOPassFail.Maximum = 0;
            this.uiProgressBarMPOPassFail.Name = "uiProgressBarMPOPassFail";
            this.uiProgressBarMPOPassFail.ProgressFill.Gradient = new GradientColor(Color.Green, FillDirection.Vertical);
            this.uiProgressBarMPOPassFail.TabIndex = 1;
            this.uiProgressBarMPOPassFail.TextFormat = "{1} Passes / 0 Fails";
            // 
            // uiProgressBarInspectionProbePassFail
            // 
            this.uiProgressBarInspectionProbePassFail.BackgroundGradient = new GradientColor(Color.Red, FillDirection.Vertical);
            this.uiProgressBarInspectionProbePassFail.BarPadding = new Thickness(0);
            this.uiProgressBarInspectionProbePassFail.BorderColor = Color.Silver;
            this.uiProgressBarInspectionProbePassFail.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiProgressBarInspectionProbePassFail.ForeColor = Color.White;
            this.uiProgressBarInspectionProbePassFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 159, 0, 0, 254, 30);
            this.uiProgressBarInspectionProbePassFail.Maximum = 0;
            this.uiProgressBarInspectionProbePassFail.Name = "uiProgressBarInspectionProbePassFail";
            this.uiProgressBarInspectionProbePassFail.ProgressFill.Gradient = new GradientColor(Color.Green, FillDirection.Vertical);
            this.uiProgressBarInspectionProbePassFail.TabIndex = 2;
            this.uiProgressBarInspectionProbePassFail.TextFormat = "{1} Passes / 0 Fails";
            // 
            // uiProgressBarOFDRPassFail
            // 
            this.uiProgressBarOFDRPassFail.BackgroundGradient = new GradientColor(Color.Red, FillDirection.Vertical);
            this.uiProgressBarOFDRPassFail.BarPadding = new Thickness(0);
            this.uiProgressBarOFDRPassFail.BorderColor = Color.Silver;
            this.uiProgressBarOFDRPassFail.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiProgressBarOFDRPassFail.ForeColor = Color.White;
            this.uiProgressBarOFDRPassFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 227, 0, 0, 254, 30);
            this.uiProgressBarOFDRPassFail.Maximum = 0;
            this.uiProgressBarOFDRPassFail.Name = "uiProgressBarOFDRPassFail";
            this.uiProgressBarOFDRPassFail.ProgressFill.Gradient = new GradientColor(Color.Green, FillDirection.Vertical);
            this.uiProgressBarOFDRPassFail.TabIndex = 3;
            this.uiProgressBarOFDRPassFail.TextFormat = "{1} Passes / 0 Fails";
            this.uiProgressBarOFDRPassFail.Visible = false;
            // 
            // uiLabelPowerMeter
            // 
            this.uiLabelPowerMeter.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.uiLabelPowerMeter.ForeColor = Color.Cyan;
            this.uiLabelPowerMeter.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 8, 0, 0, 101, 18);
            this.uiLabelPowerMeter.Name = "uiLabelPowerMeter";
            this.uiLabelPowerMeter.TabIndex = 4;
            this.uiLabelPowerMeter.Text = "Power Meter:";
            // 
            // uiLabelMPO
            // 
            this.uiLabelMPO.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.uiLabelMPO.ForeColor = Color.Cyan;
            this.uiLabelMPO.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 73, 0, 0, 42, 18);
            this.uiLabelMPO.Name = "uiLabelMPO";
            this.uiLabelMPO.TabIndex = 5;
            this.uiLabelMPO.Text = "MPO:";
            // 
            // uiLabelInspectionProbe
            // 
            this.uiLabelInspectionProbe.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.uiLabelInspectionProbe.ForeColor = Color.Cyan;
            this.uiLabelInspectionProbe.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 141, 0, 0, 136, 18);
            this.uiLabelInspectionProbe.Name = "uiLabelInspectionProbe";
            this.uiLabelInspectionProbe.TabIndex = 6;
            this.uiLabelInspectionProbe.Text = "Inspection Probe:";
            // 
            // uiLabelOFDR
            // 
            this.uiLabelOFDR.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.uiLabelOFDR.ForeColor = Color.Cyan;
            this.uiLabelOFDR.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 209, 0, 0, 51, 18);
            this.uiLabelOFDR.Name = "uiLabelOFDR";
            this.uiLabelOFDR.TabIndex = 7;
            this.uiLabelOFDR.Text = "OFDR:";
            this.uiLabelOFDR.Visible = false;
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            // 
            // MainDataMenu
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "MainDataMenu";
            this.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
    }
}

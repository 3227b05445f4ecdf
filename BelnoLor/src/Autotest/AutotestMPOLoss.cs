/*
 * Shows the results of a 12-channel MPO test, either as a table of power and loss readings or as a
 * loss chart. The constructor builds the controls and themes them. It then registers the save
 * button and header controls with the shared saving component and wires the three footer buttons.
 * SetupBeforeShow reads the current result and test settings, formats readings given in
 * hundredths, colours each loss against the limit and the channel mask, and renders a new chart
 * bitmap. The table/chart button flips one flag and changeBehavior applies that mode.
 * SetupBeforeShow never touches the flag, so the chosen mode carries over to the next showing.
 */
namespace BelnoLor.Autotest
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Renvaren.UIElements;
    using Renvaren.UIElements.Controls;
    using Sigma.Model.Data;
    using Sigma.Model.Interfaces;
    using Sigma.Model.Localization;
    using BelnoLor.Common;
    using BelnoLor.Skins;

    /// <summary>
    /// Results screen for a 12-channel multi-fiber test. It shows per-channel power and loss either
    /// as a table or as a loss chart, and hands its save button and header controls to the shared
    /// autotest saving logic.
    /// </summary>
    public class AutotestMPOLoss : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Identifies this screen to the shared saving logic. The same value is used when
        /// subscribing and in SetupBeforeShow, so both must stay in step.
        /// </summary>
        private const SaveFromE SAVEFROME = SaveFromE.Mpo;
        /// <summary>
        /// Starts in table mode, which matches the chart image being created with Visible = false.
        /// Each press of the table/chart button flips it.
        /// </summary>
        private bool IsTable = true;

        /// <summary>
        /// The header panel seen through its interface. It is assigned in initThemesLocal and stays
        /// null until then, so nothing may read it before the constructor has run that method.
        /// </summary>
        private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;

        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;

        private UIGridPanel uiGridPanel;

        private UIElementPanelControl uiElementPanelControl;

        private UIGridPanel uiGridPanelButtonFooter;

        private UIButton uiButtonTableChart;

        private UIButton uiButtonSave;

        private UIButton uiButtonBack;

        private UIGridPanel uiGridPanelBody;

        private UIGridPanel uiGridPanelMPOLossTable;

        private UILabel uiLabelLossTitle;

        private UILabel uiLabelChannelTitle;

        private UILabel uiLabelAbsPowerTitle;

        private UILabel uiLabelLoss1;

        private UILabel uiLabelAbsPower1;

        private UILabel uiLabelLoss2;

        private UILabel uiLabelLoss3;

        private UILabel uiLabelLoss4;

        private UILabel uiLabelLoss5;

        private UILabel uiLabelLoss6;

        private UILabel uiLabelLoss7;

        private UILabel uiLabelLoss8;

        private UILabel uiLabelLoss9;

        private UILabel uiLabelLoss10;

        private UILabel uiLabelLoss11;

        private UILabel uiLabelLoss12;

        private UILabel uiLabelAbsPower2;

        private UILabel uiLabelAbsPower3;

        private UILabel uiLabelAbsPower4;

        private UILabel uiLabelAbsPower5;

        private UILabel uiLabelAbsPower6;

        private UILabel uiLabelAbsPower7;

        private UILabel uiLabelAbsPower8;

        private UILabel uiLabelAbsPower9;

        private UILabel uiLabelAbsPower10;

        private UILabel uiLabelAbsPower11;

        private UILabel uiLabelAbsPower12;

        private UILabel uiLabelChannel1;

        private UILabel uiLabelChannel2;

        private UILabel uiLabelChannel3;

        private UILabel uiLabelChannel4;

        private UILabel uiLabelChannel5;

        private UILabel uiLabelChannel6;

        private UILabel uiLabelChannel7;

        private UILabel uiLabelChannel8;

        private UILabel uiLabelChannel9;

        private UILabel uiLabelChannel10;

        private UILabel uiLabelChannel11;

        private UILabel uiLabelChannel12;

        /// <summary>
        /// Holds the chart bitmap made by SetupBeforeShow. Each new bitmap replaces the old one,
        /// which is disposed first.
        /// </summary>
        private UIImage uiImageMPOLossChart;

        /// <summary>
        /// The concrete header panel, placed in the first row of the body grid. Its label, limit,
        /// panel and pass/fail image are handed to the saving component.
        /// </summary>
        private AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;

        /// <summary>
        /// The order matters. InitializeComponent creates every control, and initThemesLocal reads
        /// the header panel and buttons it created. initEvents then attaches handlers to those same
        /// buttons.
        /// </summary>
        public AutotestMPOLoss()
        {
            this.InitializeComponent();
            // Besides theming, this registers the screen with the shared saving component, so a
            // screen built without it would have a save button that saves nothing of its own.
            this.initThemesLocal();
            this.initEvents();
        }

        /// <summary>
        /// Themes every label and button, sets the footer icons and registers this screen's
        /// controls with the shared saving container. The icon set here is the chart icon, which
        /// matches the initial table mode.
        /// </summary>
        public void initThemesLocal()
        {
            // The header panel is used through its interface so the saving container below can
            // take its label, limit, panel and pass/fail image.
            this.mIAutotestHeaderPanelCommon = this.autoTestHeaderPanelCommon;
            // The header panel themes its own children with the same theme manager as this screen.
            this.mIAutotestHeaderPanelCommon.InitThemes(base.ThemeManager);

            // Themes the panel control that hosts both the grid and the chart image.
            base.ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannelTitle);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPowerTitle);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLossTitle);
            base.ThemeManager.applyUIImageTheme(this.uiImageMPOLossChart);

            // Power column: its title and then the twelve value labels, in channel order.
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPowerTitle);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower1);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower2);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower3);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower4);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower5);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower6);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower7);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower8);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower9);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower10);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower11);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower12);

            // Channel-number column: its title and labels 1 to 12, whose texts are fixed in
            // InitializeComponent.
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannelTitle);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel1);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel2);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel3);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel4);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel5);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel6);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel7);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel8);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel9);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel10);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel11);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelChannel12);

            // Loss column: its title and twelve values. SetupBeforeShow later overrides these
            // labels' foreground colours per channel.
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLossTitle);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss1);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss2);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss3);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss4);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss5);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss6);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss7);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss8);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss9);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss10);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss11);
            base.ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss12);

            // All three footer buttons get the same footer style. Only Back and Table/Chart get an
            // icon here.
            base.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonTableChart);
            base.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonSave);
            base.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);

            this.uiButtonBack.Image = base.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            // Table mode shows the chart icon, so the icon names the view a press switches to.
            // changeBehavior keeps this rule after every toggle.
            this.uiButtonTableChart.Image = base.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.MPOChart);

            // Registers this screen's save button and header controls with the shared saving
            // component, tagged with this screen's origin. Subscribe runs once per instance, from
            // the constructor.
            AutotestSaveDataUi autotestSaveDataUi = AutotestSaveDataUi.GetContainer();
            // Origin must equal the value later passed to AutotestCommonSaving.SetupBeforeShow,
            // which comes from the same constant.
            autotestSaveDataUi.Origin = AutotestMPOLoss.SAVEFROME;
            autotestSaveDataUi.UiButtonSave = this.uiButtonSave;
            autotestSaveDataUi.UiCurrentLabel = this.mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
            autotestSaveDataUi.UiLabelLimit = this.mIAutotestHeaderPanelCommon.UiLabelLimit;
            autotestSaveDataUi.UiPanelHeader = this.mIAutotestHeaderPanelCommon.UiPanelHeader;
            autotestSaveDataUi.UiImagePassFail = this.mIAutotestHeaderPanelCommon.UiImagePassFail;

            // The container holds references to the live controls, so the saving logic can update
            // the save button and header on this screen directly.
            CommonView.mAbstractActionController.AutotestCommonSaving.Subscribe(autotestSaveDataUi);
        }

        /// <summary>
        /// Hooks up the three footer buttons. Each handler runs once per click because the handlers
        /// are added only once, from the constructor.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += this.uiButtonBack_Click;
            this.uiButtonSave.Click += this.uiButtonSave_Click;
            this.uiButtonTableChart.Click += this.uiButtonTableChart_Click;
        }

        private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            // No data is passed. The shared saving component works from what was registered in
            // initThemesLocal and from its own SetupBeforeShow state.
            CommonView.mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }

        private void uiButtonTableChart_Click(object sender, UIMouseEventArgs e)
        {
            // The toggle only flips the flag. changeBehavior applies all visibility, title and
            // icon changes for the new mode.
            this.IsTable = !this.IsTable;
            // With IsTable true at start, the first press gives chart mode, the second returns to
            // table mode, and so on.
            this.changeBehavior();
        }

        private void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
        {
            CommonView.mAbstractActionController.MasterView_ForceRefresh();
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Navigation is left to the state machine, which returns to whichever screen came
            // before. This screen keeps its state and its chart bitmap.
            CommonView.mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Applies the current IsTable value to label visibility, the two reused titles and the
        /// toggle icon. It does not redraw the chart, which SetupBeforeShow already rendered while
        /// the image was hidden.
        /// </summary>
        public void changeBehavior()
        {
            // Settings are fetched on every toggle, so the limit shown in chart mode is the
            // current loss limit, not one cached when the screen was set up.
            ConsolidatedSettings consolidatedSettings = CommonView.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            // Only the power and loss value labels are hidden in chart mode. The channel numbers
            // and the three column titles stay visible, and two of the titles are reused as limit
            // caption and limit value.
            this.uiLabelAbsPower1.Visible = (IsTable);
            this.uiLabelAbsPower2.Visible = (IsTable);
            this.uiLabelAbsPower3.Visible = (IsTable);
            this.uiLabelAbsPower4.Visible = (IsTable);
            this.uiLabelAbsPower5.Visible = (IsTable);
            this.uiLabelAbsPower6.Visible = (IsTable);
            this.uiLabelAbsPower7.Visible = (IsTable);
            this.uiLabelAbsPower8.Visible = (IsTable);
            this.uiLabelAbsPower9.Visible = (IsTable);
            this.uiLabelAbsPower10.Visible = (IsTable);
            this.uiLabelAbsPower11.Visible = (IsTable);
            this.uiLabelAbsPower12.Visible = (IsTable);

            this.uiLabelLoss1.Visible = (IsTable);
            this.uiLabelLoss2.Visible = (IsTable);
            this.uiLabelLoss3.Visible = (IsTable);
            this.uiLabelLoss4.Visible = (IsTable);
            this.uiLabelLoss5.Visible = (IsTable);
            this.uiLabelLoss6.Visible = (IsTable);
            this.uiLabelLoss7.Visible = (IsTable);
            this.uiLabelLoss8.Visible = (IsTable);
            this.uiLabelLoss9.Visible = (IsTable);
            this.uiLabelLoss10.Visible = (IsTable);
            this.uiLabelLoss11.Visible = (IsTable);
            this.uiLabelLoss12.Visible = (IsTable);

            // The chart image sits in the same panel as the table grid, offset 90 from the left
            // and top. It covers the power and loss columns, so exactly one of the two views is
            // visible at a time.
            this.uiImageMPOLossChart.Visible = (!IsTable);

            // Table mode restores the power and loss titles from the language manager, replacing
            // the limit caption and value written in chart mode.
            if (IsTable)
            {
                this.uiLabelAbsPowerTitle.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LKY_POWER);
                this.uiLabelLossTitle.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LKY_MPO_LOSS);
                // The button icon shows the mode a press will switch to. In table mode it shows
                // the chart icon, in chart mode the grid icon.
                this.uiButtonTableChart.Image = base.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.MPOChart);
            }
            else
            {
                // In chart mode the power title slot becomes the caption for the limit value shown
                // in the loss title slot.
                this.uiLabelAbsPowerTitle.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LKY_LIMIT);
                // In chart mode the loss title shows the limit with one decimal, e.g. a
                // LossInfFloatRep of 2.5 gives "2.5 dB".
                this.uiLabelLossTitle.Text = String.Format("{0:0.0} dB", consolidatedSettings.TestSettingsMPO.loss_limit.LossInfFloatRep);
                this.uiButtonTableChart.Image = base.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.MPOGrid);
            }
        }

        /// <summary>
        /// Readings arrive as signed hundredths of a unit. 123 becomes "1.23" and -250 becomes
        /// "-2.50", using the current culture's decimal separator. Any value of 9999 or more is
        /// shown as "-" instead of a number.
        /// </summary>
        private String parseMPOReadings(short reading)
        {
            // The check is on the raw value before scaling, so 9999 and every larger short up to
            // 32767 show "-". 9998 still shows as "99.98".
            if (reading >= 9999)
                return "-";
            // The short is widened to float and scaled by 0.01. For example, 5 gives 0.05 and is
            // shown as "0.05".
            return String.Format("{0:0.00}", (reading * 0.01f));
        }

        /// <summary>
        /// Colours one loss label. A selected channel is red when its loss is above the limit and
        /// green otherwise, so a loss equal to the limit passes. An unselected channel is always
        /// yellow, whatever its loss. Loss and limit are compared as raw shorts, so both must use
        /// the same hundredths scale.
        /// </summary>
        private void parseMPOColorText(UILabel label, short loss, short limit, bool selected)
        {
            // Only channels whose bit is set in the mask are judged against the limit. The others
            // only show that they were not under test.
            if (selected)
            {
                // Raw values are compared, including the 9999 or larger readings shown as "-".
                // With a limit of 300, a reading of 9999 is greater, so a selected channel showing
                // "-" turns red.
                if (loss > limit)
                {
                    label.ForeColor = Color.Red;
                    // The early return keeps the green assignment below from overwriting red.
                    return;
                }
                label.ForeColor = Color.LimeGreen;
            }
            else
            {
                label.ForeColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Sets the column titles to their table-mode texts. changeBehavior also writes the power
        /// and loss titles, so whichever of the two runs last decides what is shown.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // These bold highlight styles replace the regular label theme that initThemesLocal
            // gave the same three titles, whenever this runs after it.
            base.ThemeManager.applyUiLabelTheme(this.uiLabelChannelTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            base.ThemeManager.applyUiLabelTheme(this.uiLabelAbsPowerTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            base.ThemeManager.applyUiLabelTheme(this.uiLabelLossTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);

            // The texts come from the language manager passed in, not from the controller's
            // manager that changeBehavior uses.
            this.uiLabelChannelTitle.Text = langMgr.GetString(LanguageKey.LKY_CHANNELS);
            this.uiLabelAbsPowerTitle.Text = langMgr.GetString(LanguageKey.LKY_ABS_POWER);
            this.uiLabelLossTitle.Text = langMgr.GetString(LanguageKey.LKY_LOSS);

        }

        /// <summary>
        /// Fills the table, the loss colours and the chart from the current MPO result and test
        /// settings. It must run before each display, because the labels keep whatever the previous
        /// result left in them.
        /// </summary>
        public void SetupBeforeShow()
        {
            // Read on each call, so a limit or channel mask changed since the last showing is used
            // for both the colours and the chart.
            ConsolidatedSettings consolidatedSettings = CommonView.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // The power and loss arrays are indexed 0 to 11, so each must hold at least 12
            // entries. Index i feeds the labels for channel i + 1.
            var currentTestResult = CommonView.mAbstractActionController.StrategyAutotestDataToGuiManager
                .IStrategyAutotestDataToGui.GetSigmaTestResult()
                .mpoTestResultFullManaged;

            // Power column: power[i] fills the label of channel i + 1, formatted by
            // parseMPOReadings.
            this.uiLabelAbsPower1.Text = parseMPOReadings(currentTestResult.power[0]);
            this.uiLabelAbsPower2.Text = parseMPOReadings(currentTestResult.power[1]);
            this.uiLabelAbsPower3.Text = parseMPOReadings(currentTestResult.power[2]);
            this.uiLabelAbsPower4.Text = parseMPOReadings(currentTestResult.power[3]);
            this.uiLabelAbsPower5.Text = parseMPOReadings(currentTestResult.power[4]);
            this.uiLabelAbsPower6.Text = parseMPOReadings(currentTestResult.power[5]);
            this.uiLabelAbsPower7.Text = parseMPOReadings(currentTestResult.power[6]);
            this.uiLabelAbsPower8.Text = parseMPOReadings(currentTestResult.power[7]);
            this.uiLabelAbsPower9.Text = parseMPOReadings(currentTestResult.power[8]);
            this.uiLabelAbsPower10.Text = parseMPOReadings(currentTestResult.power[9]);
            this.uiLabelAbsPower11.Text = parseMPOReadings(currentTestResult.power[10]);
            this.uiLabelAbsPower12.Text = parseMPOReadings(currentTestResult.power[11]);

            // Loss column: the text comes from loss[i], while the colour is set separately below
            // from the same value.
            this.uiLabelLoss1.Text = parseMPOReadings(currentTestResult.loss[0]);
            this.uiLabelLoss2.Text = parseMPOReadings(currentTestResult.loss[1]);
            this.uiLabelLoss3.Text = parseMPOReadings(currentTestResult.loss[2]);
            this.uiLabelLoss4.Text = parseMPOReadings(currentTestResult.loss[3]);
            this.uiLabelLoss5.Text = parseMPOReadings(currentTestResult.loss[4]);
            this.uiLabelLoss6.Text = parseMPOReadings(currentTestResult.loss[5]);
            this.uiLabelLoss7.Text = parseMPOReadings(currentTestResult.loss[6]);
            this.uiLabelLoss8.Text = parseMPOReadings(currentTestResult.loss[7]);
            this.uiLabelLoss9.Text = parseMPOReadings(currentTestResult.loss[8]);
            this.uiLabelLoss10.Text = parseMPOReadings(currentTestResult.loss[9]);
            this.uiLabelLoss11.Text = parseMPOReadings(currentTestResult.loss[10]);
            this.uiLabelLoss12.Text = parseMPOReadings(currentTestResult.loss[11]);

            // channelUnderTest is a bit mask in which bit n - 1 marks channel n as selected. For
            // example, a mask of 5 (binary 101) selects channels 1 and 3 only. Each call below
            // tests the next power of two, up to 2048 for channel 12.
            this.parseMPOColorText(
                this.uiLabelLoss1,
                currentTestResult.loss[0],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 1)
                == 1);
            // Channel 2 tests bit value 2, following the doubling pattern that runs from 1 up to
            // 2048.
            this.parseMPOColorText(
                this.uiLabelLoss2,
                currentTestResult.loss[1],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 2)
                == 2);
            this.parseMPOColorText(
                this.uiLabelLoss3,
                currentTestResult.loss[2],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 4)
                == 4);
            this.parseMPOColorText(
                this.uiLabelLoss4,
                currentTestResult.loss[3],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 8)
                == 8);
            this.parseMPOColorText(
                this.uiLabelLoss5,
                currentTestResult.loss[4],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 16)
                == 16);
            this.parseMPOColorText(
                this.uiLabelLoss6,
                currentTestResult.loss[5],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 32)
                == 32);
            this.parseMPOColorText(
                this.uiLabelLoss7,
                currentTestResult.loss[6],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 64)
                == 64);
            this.parseMPOColorText(
                this.uiLabelLoss8,
                currentTestResult.loss[7],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 128)
                == 128);
            this.parseMPOColorText(
                this.uiLabelLoss9,
                currentTestResult.loss[8],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 256)
                == 256);
            this.parseMPOColorText(
                this.uiLabelLoss10,
                currentTestResult.loss[9],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 512)
                == 512);
            this.parseMPOColorText(
                this.uiLabelLoss11,
                currentTestResult.loss[10],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 1024)
                == 1024);
            // Channel 12 uses bit value 2048. A mask of 4095 has all twelve low bits set and
            // selects every channel. Any bit above 2048 has no effect on the table colours.
            this.parseMPOColorText(
                this.uiLabelLoss12,
                currentTestResult.loss[11],
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss,
                ((int) consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest & 2048)
                == 2048);

            // The chart is rendered at the image element's current size, so it fits the area it is
            // drawn into. It gets the same loss array, limit and channel mask as the table
            // colouring, so both views agree.
            Image image = CommonView.mAbstractActionController.ModelMediatorFacade.MPOOps.getLossChart(currentTestResult.loss, consolidatedSettings.TestSettingsMPO.loss_limit.Loss, consolidatedSettings.TestSettingsMPO.loss_limit.channelUnderTest, this.uiImageMPOLossChart.Size);
            // The previous chart is disposed before it is replaced. Otherwise every showing of the
            // screen would leave another bitmap allocated on the device.
            if (this.uiImageMPOLossChart.Image != null)
            {
                this.uiImageMPOLossChart.Image.Dispose();
            }
            // The chart is set even when hidden in table mode, so a later toggle to chart shows it
            // at once, without fetching the result again.
            this.uiImageMPOLossChart.Image = image;
            // Called last, after all labels are filled, so the shared saving step sees this
            // screen's finished state.
            CommonView.mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(AutotestMPOLoss.SAVEFROME);
        }

        /// <summary>
        /// Only on explicit disposal is the components container released, and then the base
        /// control runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. The panel control holds the main grid and, beside it, the
        /// hidden chart image. The main grid stacks the body above a 60-high footer with Back, Save
        /// and Table/Chart in columns 0 to 2. The body stacks the 90-high header panel above the
        /// table, which has three equal columns and thirteen equal rows. Row 0 holds the titles and
        /// rows 1 to 12 hold the channels. Value labels start as "0.00" until SetupBeforeShow fills
        /// them. Layout is suspended around the setup and resumed at the end, so it is computed
        /// once for the finished tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonTableChart = new Renvaren.UIElements.UIButton();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelMPOLossTable = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelLossTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelChannelTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPowerTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss1 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower1 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss2 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss3 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss4 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss5 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss6 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss7 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss8 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss9 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss10 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss11 = new Renvaren.UIElements.UILabel();
            this.uiLabelLoss12 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower2 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower3 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower4 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower5 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower6 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower7 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower8 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower9 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower10 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower11 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower12 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel1 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel2 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel3 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel4 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel5 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel6 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel7 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel8 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel9 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel10 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel11 = new Renvaren.UIElements.UILabel();
            this.uiLabelChannel12 = new Renvaren.UIElements.UILabel();
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiImageMPOLossChart = new Renvaren.UIElements.UIImage();
            this.autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();

            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).SuspendElementLayout();
            ((Renvaren.UIElements.UIElement)(this.autoTestHeaderPanelCommon)).SuspendLayout();
            this.SuspendLayout();

            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 2, 0, 270, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));

            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonTableChart, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 270, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiButtonTableChart.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonTableChart.IsFocusable = false;
            this.uiButtonTableChart.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            this.uiButtonTableChart.Name = "uiButtonTableChart";
            this.uiButtonTableChart.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSave.TabIndex = 1;
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;

            this.uiGridPanelBody.Children.Add(this.uiGridPanelMPOLossTable, 0, 1);
            this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 270, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(90, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLossTitle, 2, 0);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannelTitle, 0, 0);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPowerTitle, 1, 0);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss1, 2, 1);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower1, 1, 1);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss2, 2, 2);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss3, 2, 3);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss4, 2, 4);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss5, 2, 5);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss6, 2, 6);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss7, 2, 7);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss8, 2, 8);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss9, 2, 9);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss10, 2, 10);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss11, 2, 11);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelLoss12, 2, 12);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower2, 1, 2);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower3, 1, 3);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower4, 1, 4);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower5, 1, 5);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower6, 1, 6);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower7, 1, 7);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower8, 1, 8);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower9, 1, 9);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower10, 1, 10);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower11, 1, 11);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelAbsPower12, 1, 12);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel1, 0, 1);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel2, 0, 2);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel3, 0, 3);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel4, 0, 4);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel5, 0, 5);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel6, 0, 6);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel7, 0, 7);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel8, 0, 8);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel9, 0, 9);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel10, 0, 10);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel11, 0, 11);
            this.uiGridPanelMPOLossTable.Children.Add(this.uiLabelChannel12, 0, 12);
            this.uiGridPanelMPOLossTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 270, 300);
            this.uiGridPanelMPOLossTable.Name = "uiGridPanelMPOLossTable";
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOLossTable.TabIndex = 5;
            this.uiLabelLossTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLossTitle.Name = "uiLabelLossTitle";
            this.uiLabelLossTitle.Text = "Loss";
            this.uiLabelChannelTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 48, 15);
            this.uiLabelChannelTitle.Name = "uiLabelChannelTitle";
            this.uiLabelChannelTitle.TabIndex = 1;
            this.uiLabelChannelTitle.Text = "Channels";
            this.uiLabelAbsPowerTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 56, 15);
            this.uiLabelAbsPowerTitle.Name = "uiLabelAbsPowerTitle";
            this.uiLabelAbsPowerTitle.TabIndex = 2;
            this.uiLabelAbsPowerTitle.Text = "Abs Power";
            this.uiLabelLoss1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss1.Name = "uiLabelLoss1";
            this.uiLabelLoss1.TabIndex = 3;
            this.uiLabelLoss1.Text = "0.00";
            this.uiLabelAbsPower1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower1.Name = "uiLabelAbsPower1";
            this.uiLabelAbsPower1.TabIndex = 4;
            this.uiLabelAbsPower1.Text = "0.00";
            this.uiLabelLoss2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss2.Name = "uiLabelLoss2";
            this.uiLabelLoss2.TabIndex = 5;
            this.uiLabelLoss2.Text = "0.00";
            this.uiLabelLoss3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss3.Name = "uiLabelLoss3";
            this.uiLabelLoss3.TabIndex = 6;
            this.uiLabelLoss3.Text = "0.00";
            this.uiLabelLoss4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss4.Name = "uiLabelLoss4";
            this.uiLabelLoss4.TabIndex = 7;
            this.uiLabelLoss4.Text = "0.00";
            this.uiLabelLoss5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss5.Name = "uiLabelLoss5";
            this.uiLabelLoss5.TabIndex = 8;
            this.uiLabelLoss5.Text = "0.00";
            this.uiLabelLoss6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss6.Name = "uiLabelLoss6";
            this.uiLabelLoss6.TabIndex = 9;
            this.uiLabelLoss6.Text = "0.00";
            this.uiLabelLoss7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss7.Name = "uiLabelLoss7";
            this.uiLabelLoss7.TabIndex = 10;
            this.uiLabelLoss7.Text = "0.00";
            this.uiLabelLoss8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss8.Name = "uiLabelLoss8";
            this.uiLabelLoss8.TabIndex = 11;
            this.uiLabelLoss8.Text = "0.00";
            this.uiLabelLoss9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss9.Name = "uiLabelLoss9";
            this.uiLabelLoss9.TabIndex = 12;
            this.uiLabelLoss9.Text = "0.00";
            this.uiLabelLoss10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss10.Name = "uiLabelLoss10";
            this.uiLabelLoss10.TabIndex = 13;
            this.uiLabelLoss10.Text = "0.00";
            this.uiLabelLoss11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss11.Name = "uiLabelLoss11";
            this.uiLabelLoss11.TabIndex = 14;
            this.uiLabelLoss11.Text = "0.00";
            this.uiLabelLoss12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelLoss12.Name = "uiLabelLoss12";
            this.uiLabelLoss12.TabIndex = 15;
            this.uiLabelLoss12.Text = "0.00";
            this.uiLabelAbsPower2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower2.Name = "uiLabelAbsPower2";
            this.uiLabelAbsPower2.TabIndex = 16;
            this.uiLabelAbsPower2.Text = "0.00";
            this.uiLabelAbsPower3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower3.Name = "uiLabelAbsPower3";
            this.uiLabelAbsPower3.TabIndex = 17;
            this.uiLabelAbsPower3.Text = "0.00";
            this.uiLabelAbsPower4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower4.Name = "uiLabelAbsPower4";
            this.uiLabelAbsPower4.TabIndex = 18;
            this.uiLabelAbsPower4.Text = "0.00";
            this.uiLabelAbsPower5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower5.Name = "uiLabelAbsPower5";
            this.uiLabelAbsPower5.TabIndex = 19;
            this.uiLabelAbsPower5.Text = "0.00";
            this.uiLabelAbsPower6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower6.Name = "uiLabelAbsPower6";
            this.uiLabelAbsPower6.TabIndex = 20;
            this.uiLabelAbsPower6.Text = "0.00";
            this.uiLabelAbsPower7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower7.Name = "uiLabelAbsPower7";
            this.uiLabelAbsPower7.TabIndex = 21;
            this.uiLabelAbsPower7.Text = "0.00";
            this.uiLabelAbsPower8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower8.Name = "uiLabelAbsPower8";
            this.uiLabelAbsPower8.TabIndex = 22;
            this.uiLabelAbsPower8.Text = "0.00";
            this.uiLabelAbsPower9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower9.Name = "uiLabelAbsPower9";
            this.uiLabelAbsPower9.TabIndex = 23;
            this.uiLabelAbsPower9.Text = "0.00";
            this.uiLabelAbsPower10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower10.Name = "uiLabelAbsPower10";
            this.uiLabelAbsPower10.TabIndex = 24;
            this.uiLabelAbsPower10.Text = "0.00";
            this.uiLabelAbsPower11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower11.Name = "uiLabelAbsPower11";
            this.uiLabelAbsPower11.TabIndex = 25;
            this.uiLabelAbsPower11.Text = "0.00";
            this.uiLabelAbsPower12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower12.Name = "uiLabelAbsPower12";
            this.uiLabelAbsPower12.TabIndex = 26;
            this.uiLabelAbsPower12.Text = "0.00";
            this.uiLabelChannel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel1.Name = "uiLabelChannel1";
            this.uiLabelChannel1.TabIndex = 27;
            this.uiLabelChannel1.Text = "1";
            this.uiLabelChannel2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel2.Name = "uiLabelChannel2";
            this.uiLabelChannel2.TabIndex = 28;
            this.uiLabelChannel2.Text = "2";
            this.uiLabelChannel3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel3.Name = "uiLabelChannel3";
            this.uiLabelChannel3.TabIndex = 29;
            this.uiLabelChannel3.Text = "3";
            this.uiLabelChannel4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel4.Name = "uiLabelChannel4";
            this.uiLabelChannel4.TabIndex = 30;
            this.uiLabelChannel4.Text = "4";
            this.uiLabelChannel5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel5.Name = "uiLabelChannel5";
            this.uiLabelChannel5.TabIndex = 31;
            this.uiLabelChannel5.Text = "5";
            this.uiLabelChannel6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel6.Name = "uiLabelChannel6";
            this.uiLabelChannel6.TabIndex = 32;
            this.uiLabelChannel6.Text = "6";
            this.uiLabelChannel7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel7.Name = "uiLabelChannel7";
            this.uiLabelChannel7.TabIndex = 33;
            this.uiLabelChannel7.Text = "7";
            this.uiLabelChannel8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel8.Name = "uiLabelChannel8";
            this.uiLabelChannel8.TabIndex = 34;
            this.uiLabelChannel8.Text = "8";
            this.uiLabelChannel9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            this.uiLabelChannel9.Name = "uiLabelChannel9";
            this.uiLabelChannel9.TabIndex = 35;
            this.uiLabelChannel9.Text = "9";
            this.uiLabelChannel10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            this.uiLabelChannel10.Name = "uiLabelChannel10";
            this.uiLabelChannel10.TabIndex = 36;
            this.uiLabelChannel10.Text = "10";
            this.uiLabelChannel11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            this.uiLabelChannel11.Name = "uiLabelChannel11";
            this.uiLabelChannel11.TabIndex = 37;
            this.uiLabelChannel11.Text = "11";
            this.uiLabelChannel12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            this.uiLabelChannel12.Name = "uiLabelChannel12";
            this.uiLabelChannel12.TabIndex = 38;
            this.uiLabelChannel12.Text = "12";
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Children.Add(this.uiImageMPOLossChart);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            this.uiImageMPOLossChart.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 90, 90, 0, 0, 180, 306);
            this.uiImageMPOLossChart.Name = "uiImageMPOLossChart";
            this.uiImageMPOLossChart.TabIndex = 1;
            this.uiImageMPOLossChart.Visible = false;
            this.autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 270, 90);
            this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
            base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.Controls.Add(this.uiElementPanelControl);
            base.Name = "AutotestMPOLoss";
            base.Size = new System.Drawing.Size(272, 450);
            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).ResumeElementLayout(false);
            ((Renvaren.UIElements.UIElement)(this.autoTestHeaderPanelCommon)).ResumeLayout();
            this.ResumeLayout(false);
        }
    }
}

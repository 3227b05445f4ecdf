/*
 * Shows the results of one automatic cable test as a table of per-pair length and round-trip
 * delay, an overall-length and delay-skew row, a length and NVP preview, and a header with the
 * cable label, limit name and pass/fail image. The constructor builds the elements, applies the
 * theme, hands the save button and header elements to a save container, registers that container
 * with the controller's saving service, and wires the Back and Save buttons. SetupBeforeShow runs
 * before each display and refills every cell from the current test result and system settings,
 * using setLengthAndDelay for each table row. ChangeFontAndDisplayText re-themes and re-labels the
 * column and row titles when the language changes. The header is reached through an interface
 * field that points at the same panel object created in InitializeComponent.
 */
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Skins;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using BelnoLor.Common;
using Sigma.Controller;

namespace BelnoLor.Autotest
{
	/// <summary>
	/// Results view for one automatic test. It shows per-pair length and delay, overall length,
	/// delay skew, the length preview and NVP, and offers save or back.
	/// </summary>
	public class AutotestLengthDelay : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
	{
		/// <summary>
		/// This origin key is given to the shared save container in initThemesLocal and again in
		/// SetupBeforeShow. Both must stay the same so the saver matches this screen's container.
		/// </summary>
		private const SaveFromE SAVE_FROM_E_LEN_DELAY = SaveFromE.AUTOTEST_LENGTH_DELAY;

		/// <summary>
		/// Dispose releases this container only when it is not null.
		/// </summary>
		private IContainer components;

		private UIGridPanel uiGridPanel;

		private UIElementPanelControl uiElementPanelControl;

		private UIGridPanel uiGridPanelButtonFooter;

		private UIButton uiButtonSave;

		private UIButton uiButton2;

		private UIButton uiButtonBack;

		private UIGridPanel uiGridPanelBody;

		private UIGridPanel uiGridPanelLengthDelay;

		private UILabel uiLabelLengthTitle;

		private UILabel uiLabelPairsTitle;

		/// <summary>
		/// The designer text of the pair labels is replaced on each show by the names
		/// AutotestUiPairShow gives for the cable's pair combination.
		/// </summary>
		private UILabel uiLabelPair12;

		private UILabel uiLabelPair36;

		private UILabel uiLabelPair45;

		private UILabel uiLabelPair78;

		private UILabel uiLabelOverall;

		/// <summary>
		/// The "nval" designer text stays until SetupBeforeShow writes the converted length.
		/// </summary>
		private UILabel uiLabelLength12;

		private UILabel uiLabelLength36;

		private UILabel uiLabelLength45;

		private UILabel uiLabelLength78;

		private UILabel uiLabelLengthOverall;

		private UILabel uiLabelDelayTitle;

		private UIPanel uiPanelLengthNVPPreview;

		private UIImage uiImageDevice;

		private UIGridPanel uiGridPanelLengthNVPPreview;

		private UILabel uiLabelLengthPreviewTitle;

		private UILabel uiLabelLengthPreview;

		private UILabel uiLabelNVPPreviewTitle;

		private UILabel uiLabelNVPPreview;

		private UILabel uiLabelDelaySkewTitle;

		private UILabel uiLabelDelay12;

		private UILabel uiLabelDelay36;

		private UILabel uiLabelDelay45;

		private UILabel uiLabelDelay78;

		/// <summary>
		/// Sits in the overall row's delay column; SetupBeforeShow always empties it, because the
		/// overall row has no delay value.
		/// </summary>
		private UILabel uiLabelDelayOverall;

		/// <summary>
		/// Sits in row 6 of the delay column; its text and colour come from the skew call to
		/// setLengthAndDelay.
		/// </summary>
		private UILabel uiLabelDelaySkew;

		/// <summary>
		/// Refers to the same object as autoTestHeaderPanelCommon, but through its interface; it is
		/// assigned in initThemesLocal and used from then on for every header access.
		/// </summary>
		private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;

		/// <summary>
		/// Created in InitializeComponent and placed in row 0 of the body grid, above the preview
		/// and the table.
		/// </summary>
		private AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;


		public AutotestLengthDelay()
		{
			// InitializeComponent creates every element, so it must run before the theme and event
			// setup that use them.
			InitializeComponent();
			initThemesLocal();
			initEvents();
		}

		public void initThemesLocal()
		{
			// The header interface must be set before anything reads its labels, panel or image,
			// including the save container below.
			mIAutotestHeaderPanelCommon = autoTestHeaderPanelCommon;
			// The header panel applies the theme to its own elements; this screen only themes the
			// elements it owns.
			mIAutotestHeaderPanelCommon.InitThemes(ThemeManager);
			ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
			ThemeManager.applyUILabelRegularTheme(uiLabelLength12);
			ThemeManager.applyUILabelRegularTheme(uiLabelLength36);
			ThemeManager.applyUILabelRegularTheme(uiLabelLength45);
			ThemeManager.applyUILabelRegularTheme(uiLabelLength78);
			ThemeManager.applyUILabelRegularTheme(uiLabelLengthOverall);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelay12);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelay36);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelay45);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelay78);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelaySkew);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelayOverall);
			ThemeManager.applyUILabelRegularTheme(uiLabelLengthPreview);
			ThemeManager.applyUILabelRegularTheme(uiLabelNVPPreview);
			ThemeManager.applyUIImageTheme(uiImageDevice);
			ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
			ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
			ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
			// Only the Back button gets an image here. Save and uiButton2 get only the footer
			// button theme.
			uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
			uiImageDevice.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Device_Local);
			// The save container is filled and subscribed once, at construction, not on every
			// show. The save button and the header elements it holds are this screen's own.
			AutotestSaveDataUi container = AutotestSaveDataUi.GetContainer();
			container.Origin = SAVE_FROM_E_LEN_DELAY;
			container.UiButtonSave = uiButtonSave;
			container.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
			container.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
			container.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
			container.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;
			// All container fields are set before Subscribe, so the saving service receives a
			// fully filled container.
			mAbstractActionController.AutotestCommonSaving.Subscribe(container);
		}

		public void initEvents()
		{
			// The handlers are attached once, in the constructor, and nothing in this class
			// detaches them.
			uiButtonBack.Click += uiButtonBack_Click;
			uiButtonSave.Click += uiButtonSave_Click;
		}

		private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
		{
			// No state on this screen changes; the saver works with the container registered in
			// initThemesLocal.
			mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
		}

		private void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
		{
			mAbstractActionController.MasterView_ForceRefresh();
		}

		/// <summary>
		/// Going back from a finished, unsaved test asks first. Yes discards the result and leaves
		/// the screen. No keeps the user on the screen with the result intact.
		/// </summary>
		private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
		{
			// Stays true unless the user answers No, so every other state goes straight back.
			bool goBack = true;
			// The check uses the device's last working state, not a fresh reading.
			DeviceState deviceStateLastWorkingState = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceStateLastWorkingState;
			// Only a finished test that has not been saved triggers the question.
			if (deviceStateLastWorkingState == DeviceState.Idle && !mAbstractActionController.AutoTestOps.AutoTestOpsStatus.ResultSaved)
			{
				// The box has an empty title and Yes/No buttons; its text comes from the language
				// manager, so it follows the current language.
				DialogResult dialogResult = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MANUAL_SAVE_QUESTION), MessageBoxIcon.Information, MessageBoxButtons.YesNo);
				// Yes (or OK) counts as agreement to discard; any other answer keeps goBack false.
				if (ViewUtilityCrossCut.IsDialogResultOkOrYes(dialogResult))
				{
					mAbstractActionController.AutoTestOps.DiscardTestResult();
				}
				else
				{
					goBack = false;
				}
			}
			if (goBack)
			{
				// This leaves the screen by returning the state machine to the previous UI state.
				mIStateMachineController.BackPrevUIState();
			}
		}

		/// <summary>
		/// Refills every label from the current test result each time the screen is shown. Length
		/// values use the unit chosen in the system settings.
		/// </summary>
		public void SetupBeforeShow()
		{
			SigmaTestResult sigmaTestResult = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
			// The settings are read on every show, so a unit changed since the last show is
			// applied to the title, the rows and the preview.
			SystemSettingsData systemSettingsData = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
			LengthUnit lengthMetricUnit = systemSettingsData.LengthMetricUnit;
			string unitStringBasedFromLenUnit = ConversionUtility.GetUnitStringBasedFromLenUnit(lengthMetricUnit);
			// The title is rebuilt on each show, so a unit change in settings appears here.
			uiLabelLengthTitle.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SYSTEM_SETTING_LENGTH) + "(" + unitStringBasedFromLenUnit + ")";
			// The lengths come from the summary results and the delays from the measurement data;
			// each has its own set of per-pair result types.
			LengthResultManaged length = sigmaTestResult.cuTestResultFullManaged.SummaryResults.Length;
			LengthResultTypeManaged resultLength = sigmaTestResult.cuTestResultFullManaged.SummaryResults.ResultLength;
			RoundtripDelayManaged roundtripDelay = sigmaTestResult.cuTestResultFullManaged.MeasData.misMeasData.RoundtripDelay;
			RoundtripDelayResultTypeManaged resultRoundtripDelay = sigmaTestResult.cuTestResultFullManaged.MeasData.misMeasData.ResultRoundtripDelay;
			string pairComb = sigmaTestResult.autotestInfoCommonManaged.cableDbData.PairComb;
			// Pair names and per-pair clearing come from the cable's pair combination and the near
			// device's probe type.
			IAutotestUiPairShow autotestUiPairShow = new AutotestUiPairShow(pairComb, mAbstractActionController.ModelMediatorFacade.LanguageMgrController, sigmaTestResult.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType);
			uiLabelPair12.Text = autotestUiPairShow.GetUiStringPair(PairwiseRF.PAIR_12);
			uiLabelPair36.Text = autotestUiPairShow.GetUiStringPair(PairwiseRF.PAIR_36);
			uiLabelPair45.Text = autotestUiPairShow.GetUiStringPair(PairwiseRF.PAIR_45);
			uiLabelPair78.Text = autotestUiPairShow.GetUiStringPair(PairwiseRF.PAIR_78);
			// Each pair call passes the pair's length and delay result types for colouring, the
			// raw length in metres, the raw delay, and the pair's clear flag. For example, a
			// converted length of 23.46 with delay 112 shows "23.5" and "112".
			setLengthAndDelay(uiLabelLength12, uiLabelDelay12, resultLength.Pair12, resultRoundtripDelay.Pair12, length.fPair12, roundtripDelay.uPair12, autotestUiPairShow.OverrideClearPair(PairwiseRF.PAIR_12), lengthMetricUnit);
			setLengthAndDelay(uiLabelLength36, uiLabelDelay36, resultLength.Pair36, resultRoundtripDelay.Pair36, length.fPair36, roundtripDelay.uPair36, autotestUiPairShow.OverrideClearPair(PairwiseRF.PAIR_36), lengthMetricUnit);
			setLengthAndDelay(uiLabelLength45, uiLabelDelay45, resultLength.Pair45, resultRoundtripDelay.Pair45, length.fPair45, roundtripDelay.uPair45, autotestUiPairShow.OverrideClearPair(PairwiseRF.PAIR_45), lengthMetricUnit);
			setLengthAndDelay(uiLabelLength78, uiLabelDelay78, resultLength.Pair78, resultRoundtripDelay.Pair78, length.fPair78, roundtripDelay.uPair78, autotestUiPairShow.OverrideClearPair(PairwiseRF.PAIR_78), lengthMetricUnit);
			// For coax, the overall length, skew and their row titles are left blank.
			bool isCoax = false;
			// Coax blanks only the overall and skew rows; the four pair rows still follow their
			// own OverrideClearPair flags.
			if (autotestUiPairShow.isCoax())
			{
				isCoax = true;
			}
			// The overall row has no delay cell, so the delay label is null and its result type is
			// NONE.
			setLengthAndDelay(uiLabelLengthOverall, null, resultLength.OverallLength, ResultType.NONE, length.fOverallLength, 0u, isCoax, lengthMetricUnit);
			// The skew row has only a delay cell; the length side is null, NONE and 0.
			setLengthAndDelay(null, uiLabelDelaySkew, ResultType.NONE, resultRoundtripDelay.DelaySkew, 0f, roundtripDelay.uDelaySkew, isCoax, lengthMetricUnit);
			// In the coax case this row title is empty; otherwise it is the localized word for
			// overall.
			uiLabelOverall.Text = ((!isCoax) ? mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.OVERALL) : "");
			uiLabelDelaySkewTitle.Text = (isCoax ? "" : mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DELAY_SKEW));
			// Empty in every case, coax or not.
			uiLabelDelayOverall.Text = string.Empty;
			// The preview compares the raw metre value against 9000 before unit conversion. The
			// table rows compare the converted value instead.
			if (sigmaTestResult.cuTestResultFullManaged.SummaryResults.Length.fOverallLength < 9000f)
			{
				// The value is converted to the chosen unit, then rounded to one decimal, e.g.
				// 23.46 m gives "23.5" plus the unit string.
				float roundedOverallLength = (float)Talrevio.APIs.DatabaseModule.DataConversion.roundOneDecimal((double)ConversionUtility.ConvertLenMeterToSpecificLen(sigmaTestResult.cuTestResultFullManaged.SummaryResults.Length.fOverallLength, lengthMetricUnit));
				// The unit string is appended with no space in between.
				uiLabelLengthPreview.Text = roundedOverallLength.ToString("F1") + unitStringBasedFromLenUnit;
			}
			else
			{
				uiLabelLengthPreview.Text = "-";
			}
			// NVP comes from the cable database data, not from the measurement, and is formatted
			// to one decimal, e.g. 69 shows as "69.0".
			uiLabelNVPPreview.Text = sigmaTestResult.autotestInfoCommonManaged.cableDbData.NVP.ToString("F1");
			mIAutotestHeaderPanelCommon.SetCurrentLabelText(mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetCurrentCableLabelTrimmed());
			mIAutotestHeaderPanelCommon.SetLimitLabel(mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetLimitDbData().LimitName);
			// The image is chosen from the overall result, even in the NOT_TESTED case, where it
			// is then hidden.
			mIAutotestHeaderPanelCommon.UiImagePassFail.Image = AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(sigmaTestResult.cuTestResultFullManaged.SummaryResults.ResultOverAll, ThemeManager);
			// A NOT_TESTED result hides the pass/fail image instead of showing a picture for it.
			if (sigmaTestResult.cuTestResultFullManaged.SummaryResults.ResultOverAll == ResultType.NOT_TESTED)
			{
				mIAutotestHeaderPanelCommon.UiImagePassFail.Visible = false;
			}
			else
			{
				mIAutotestHeaderPanelCommon.UiImagePassFail.Visible = true;
			}
			// The header panel is made visible on every show, whatever the result.
			mIAutotestHeaderPanelCommon.UiPanelHeader.Visible = true;
			// Lets the shared saver set up the save button and header for this screen's origin.
			mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SAVE_FROM_E_LEN_DELAY);
		}

		/// <summary>
		/// Fills one length cell and one delay cell. Either label may be null to skip that cell.
		/// When overrideClear is true, both cells get empty text and a transparent background.
		/// </summary>
		private void setLengthAndDelay(UILabel lblLen, UILabel lblDelay, ResultType resTypeLen, ResultType resTypeDelay, float length, uint roundtripdelay, bool overrideClear, LengthUnit lenUnit)
		{
			// These defaults are what a cleared cell receives: empty text and a transparent
			// background.
			string lengthText = "";
			string delayText = "";
			Color lengthColor = Color.Transparent;
			Color delayColor = Color.Transparent;
			if (!overrideClear)
			{
				// The length arrives in metres and is converted to the display unit, then rounded
				// to one decimal.
				length = (float)Talrevio.APIs.DatabaseModule.DataConversion.roundOneDecimal((double)ConversionUtility.ConvertLenMeterToSpecificLen(length, lenUnit));
				// A converted length above 9000 is shown as "-" rather than as a number, but it is
				// still coloured by its result type.
				if (length > 9000f)
				{
					// The test is strictly greater than 9000, so a converted value of exactly
					// 9000.0 still shows as "9000.0".
					lengthText = "-";
				}
				else
				{
					lengthText = length.ToString("F1");
				}
				// The colour depends only on the result type, not on whether the text is a number
				// or "-".
				lengthColor = GlobalDictionaries.GetColorBasedFromResultType(resTypeLen);
				// The delay is shown as the raw unsigned integer, with no unit conversion or
				// rounding.
				delayText = roundtripdelay.ToString();
				delayColor = GlobalDictionaries.GetColorBasedFromResultType(resTypeDelay);
			}
			// The null checks allow the overall row to pass no delay label and the skew row to
			// pass no length label.
			if (lblLen != null)
			{
				lblLen.Text = lengthText;
				lblLen.BackColor = lengthColor;
			}
			if (lblDelay != null)
			{
				lblDelay.Text = delayText;
				lblDelay.BackColor = delayColor;
			}
		}

		/// <summary>
		/// This methods is to change the fonts and display text when switching the language
		/// </summary>
		/// <param name="langMgr">Language Manager Object</param>
		public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
		{
			// Fonts are reapplied before the text is set, so the new language's font is used to
			// draw the new strings.
			ThemeManager.applyUILabelRegularTheme(uiLabelLengthPreviewTitle);
			// Only the title and row-name labels are re-themed here; the value cells keep the
			// theme from initThemesLocal.
			ThemeManager.applyUILabelRegularTheme(uiLabelNVPPreviewTitle);
			ThemeManager.applyUILabelRegularTheme(uiLabelPairsTitle);
			ThemeManager.applyUILabelRegularTheme(uiLabelLengthTitle);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelayTitle);
			ThemeManager.applyUILabelRegularTheme(uiLabelPair12);
			ThemeManager.applyUILabelRegularTheme(uiLabelPair36);
			ThemeManager.applyUILabelRegularTheme(uiLabelPair45);
			ThemeManager.applyUILabelRegularTheme(uiLabelPair78);
			ThemeManager.applyUILabelRegularTheme(uiLabelOverall);
			ThemeManager.applyUILabelRegularTheme(uiLabelDelaySkewTitle);
			// The preview title carries no unit, because the preview value itself ends with the
			// unit string.
			uiLabelLengthPreviewTitle.Text = langMgr.GetString(LanguageKey.SYSTEM_SETTING_LENGTH);
			uiLabelNVPPreviewTitle.Text = langMgr.GetString(LanguageKey.NVP);
			uiLabelPairsTitle.Text = langMgr.GetString(LanguageKey.PAIRS);
			// This sets a fixed "(m)" suffix. The next SetupBeforeShow rebuilds the title with the
			// unit from the settings.
			uiLabelLengthTitle.Text = langMgr.GetString(LanguageKey.SYSTEM_SETTING_LENGTH) + "(m)";
			// This replaces the designer text "Delay (ns)" with the localized word and no unit.
			uiLabelDelayTitle.Text = langMgr.GetString(LanguageKey.DELAY);
		}

		/// <summary>
		/// Disposes the components of this view.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The disposing flag separates a Dispose call from finalization; only a Dispose call
			// releases components.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The base class disposes the child controls, including the element panel control.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the element tree. The 272x450 root grid has the body above a 60-pixel footer
		/// whose three equal columns hold Back, uiButton2 and Save. The body has a fixed 90-pixel
		/// header row, then splits the rest 35:65 between the preview panel and a table of 3
		/// columns by 7 rows. Layout is suspended while elements are added and resumed at the end.
		/// The designer texts, such as "nval", "50.0 m" and "69", are replaced on each show.
		/// </summary>
		private void InitializeComponent()
		{
			uiGridPanel = new Renvaren.UIElements.UIGridPanel();
			uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
			uiButtonSave = new Renvaren.UIElements.UIButton();
			uiButton2 = new Renvaren.UIElements.UIButton();
			uiButtonBack = new Renvaren.UIElements.UIButton();
			uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
			uiGridPanelLengthDelay = new Renvaren.UIElements.UIGridPanel();
			uiLabelLengthTitle = new Renvaren.UIElements.UILabel();
			uiLabelPairsTitle = new Renvaren.UIElements.UILabel();
			uiLabelPair12 = new Renvaren.UIElements.UILabel();
			uiLabelPair36 = new Renvaren.UIElements.UILabel();
			uiLabelPair45 = new Renvaren.UIElements.UILabel();
			uiLabelPair78 = new Renvaren.UIElements.UILabel();
			uiLabelOverall = new Renvaren.UIElements.UILabel();
			uiLabelLength12 = new Renvaren.UIElements.UILabel();
			uiLabelLength36 = new Renvaren.UIElements.UILabel();
			uiLabelLength45 = new Renvaren.UIElements.UILabel();
			uiLabelLength78 = new Renvaren.UIElements.UILabel();
			uiLabelLengthOverall = new Renvaren.UIElements.UILabel();
			uiLabelDelayTitle = new Renvaren.UIElements.UILabel();
			uiLabelDelaySkewTitle = new Renvaren.UIElements.UILabel();
			uiLabelDelay12 = new Renvaren.UIElements.UILabel();
			uiLabelDelay36 = new Renvaren.UIElements.UILabel();
			uiLabelDelay45 = new Renvaren.UIElements.UILabel();
			uiLabelDelay78 = new Renvaren.UIElements.UILabel();
			uiLabelDelayOverall = new Renvaren.UIElements.UILabel();
			uiLabelDelaySkew = new Renvaren.UIElements.UILabel();
			uiPanelLengthNVPPreview = new Renvaren.UIElements.UIPanel();
			uiImageDevice = new Renvaren.UIElements.UIImage();
			uiGridPanelLengthNVPPreview = new Renvaren.UIElements.UIGridPanel();
			uiLabelLengthPreviewTitle = new Renvaren.UIElements.UILabel();
			uiLabelLengthPreview = new Renvaren.UIElements.UILabel();
			uiLabelNVPPreviewTitle = new Renvaren.UIElements.UILabel();
			uiLabelNVPPreview = new Renvaren.UIElements.UILabel();
			autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();
			uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
			autoTestHeaderPanelCommon.SuspendLayout();
			uiElementPanelControl.SuspendElementLayout();
			SuspendLayout();
			uiGridPanel.Children.Add(uiGridPanelButtonFooter, 0, 1);
			uiGridPanel.Children.Add(uiGridPanelBody, 0, 0);
			uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
			uiGridPanel.Name = "uiGridPanel";
			uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60.0, Renvaren.UIElements.GridLineValueType.Absolute));
			uiGridPanelButtonFooter.Children.Add(uiButtonSave, 2, 0);
			uiGridPanelButtonFooter.Children.Add(uiButton2, 1, 0);
			uiGridPanelButtonFooter.Children.Add(uiButtonBack, 0, 0);
			uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
			uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
			uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
			uiButtonSave.IsFocusable = false;
			uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			uiButtonSave.Name = "uiButtonSave";
			uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
			uiButton2.IsFocusable = false;
			uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			uiButton2.Name = "uiButton2";
			uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			uiButton2.TabIndex = 1;
			uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
			uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
			uiButtonBack.IsFocusable = false;
			uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			uiButtonBack.Name = "uiButtonBack";
			uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			uiButtonBack.TabIndex = 2;
			uiGridPanelBody.Children.Add(uiGridPanelLengthDelay, 0, 2);
			uiGridPanelBody.Children.Add(uiPanelLengthNVPPreview, 0, 1);
			uiGridPanelBody.Children.Add(autoTestHeaderPanelCommon, 0, 0);
			uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
			uiGridPanelBody.Name = "uiGridPanelBody";
			uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(90.0, Renvaren.UIElements.GridLineValueType.Absolute));
			uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(35.0));
			uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(65.0));
			uiGridPanelBody.TabIndex = 1;
			uiGridPanelLengthDelay.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
			uiGridPanelLengthDelay.BorderColor = System.Drawing.Color.Silver;
			uiGridPanelLengthDelay.Children.Add(uiLabelLengthTitle, 1, 0);
			uiGridPanelLengthDelay.Children.Add(uiLabelPairsTitle, 0, 0);
			uiGridPanelLengthDelay.Children.Add(uiLabelPair12, 0, 1);
			uiGridPanelLengthDelay.Children.Add(uiLabelPair36, 0, 2);
			uiGridPanelLengthDelay.Children.Add(uiLabelPair45, 0, 3);
			uiGridPanelLengthDelay.Children.Add(uiLabelPair78, 0, 4);
			uiGridPanelLengthDelay.Children.Add(uiLabelOverall, 0, 5);
			uiGridPanelLengthDelay.Children.Add(uiLabelLength12, 1, 1);
			uiGridPanelLengthDelay.Children.Add(uiLabelLength36, 1, 2);
			uiGridPanelLengthDelay.Children.Add(uiLabelLength45, 1, 3);
			uiGridPanelLengthDelay.Children.Add(uiLabelLength78, 1, 4);
			uiGridPanelLengthDelay.Children.Add(uiLabelLengthOverall, 1, 5);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelayTitle, 2, 0);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelaySkewTitle, 0, 6);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelay12, 2, 1);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelay36, 2, 2);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelay45, 2, 3);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelay78, 2, 4);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelayOverall, 2, 5);
			uiGridPanelLengthDelay.Children.Add(uiLabelDelaySkew, 2, 6);
			uiGridPanelLengthDelay.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.EnableScroll = false;
			uiGridPanelLengthDelay.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 195);
			uiGridPanelLengthDelay.Name = "uiGridPanelLengthDelay";
			uiGridPanelLengthDelay.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthDelay.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
			uiGridPanelLengthDelay.TabIndex = 7;
			uiLabelLengthTitle.AutoSize = false;
			uiLabelLengthTitle.BorderColor = System.Drawing.Color.Silver;
			uiLabelLengthTitle.BorderThickness = 1;
			uiLabelLengthTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelLengthTitle.Name = "uiLabelLengthTitle";
			uiLabelLengthTitle.Text = "Length (m)";
			uiLabelLengthTitle.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelPairsTitle.AutoSize = false;
			uiLabelPairsTitle.BorderColor = System.Drawing.Color.Silver;
			uiLabelPairsTitle.BorderThickness = 1;
			uiLabelPairsTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelPairsTitle.Name = "uiLabelPairsTitle";
			uiLabelPairsTitle.TabIndex = 1;
			uiLabelPairsTitle.Text = "Pairs";
			uiLabelPairsTitle.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelPair12.AutoSize = false;
			uiLabelPair12.BorderColor = System.Drawing.Color.Silver;
			uiLabelPair12.BorderThickness = 1;
			uiLabelPair12.ImageAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelPair12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelPair12.Name = "uiLabelPair12";
			uiLabelPair12.TabIndex = 2;
			uiLabelPair12.Text = "Pair 12";
			uiLabelPair12.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelPair36.AutoSize = false;
			uiLabelPair36.BorderColor = System.Drawing.Color.Silver;
			uiLabelPair36.BorderThickness = 1;
			uiLabelPair36.ImageAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelPair36.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelPair36.Name = "uiLabelPair36";
			uiLabelPair36.TabIndex = 3;
			uiLabelPair36.Text = "Pair 36";
			uiLabelPair36.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelPair45.AutoSize = false;
			uiLabelPair45.BorderColor = System.Drawing.Color.Silver;
			uiLabelPair45.BorderThickness = 1;
			uiLabelPair45.ImageAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelPair45.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelPair45.Name = "uiLabelPair45";
			uiLabelPair45.TabIndex = 4;
			uiLabelPair45.Text = "Pair 45";
			uiLabelPair45.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelPair78.AutoSize = false;
			uiLabelPair78.BorderColor = System.Drawing.Color.Silver;
			uiLabelPair78.BorderThickness = 1;
			uiLabelPair78.ImageAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelPair78.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelPair78.Name = "uiLabelPair78";
			uiLabelPair78.TabIndex = 5;
			uiLabelPair78.Text = "Pair 78";
			uiLabelPair78.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelOverall.AutoSize = false;
			uiLabelOverall.BorderColor = System.Drawing.Color.Silver;
			uiLabelOverall.BorderThickness = 1;
			uiLabelOverall.ImageAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelOverall.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelOverall.Name = "uiLabelOverall";
			uiLabelOverall.TabIndex = 6;
			uiLabelOverall.Text = "Overall";
			uiLabelOverall.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelLength12.AutoSize = false;
			uiLabelLength12.BorderColor = System.Drawing.Color.Silver;
			uiLabelLength12.BorderThickness = 1;
			uiLabelLength12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelLength12.Name = "uiLabelLength12";
			uiLabelLength12.TabIndex = 7;
			uiLabelLength12.Text = "nval";
			uiLabelLength12.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelLength36.AutoSize = false;
			uiLabelLength36.BorderColor = System.Drawing.Color.Silver;
			uiLabelLength36.BorderThickness = 1;
			uiLabelLength36.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelLength36.Name = "uiLabelLength36";
			uiLabelLength36.TabIndex = 8;
			uiLabelLength36.Text = "nval";
			uiLabelLength36.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelLength45.AutoSize = false;
			uiLabelLength45.BorderColor = System.Drawing.Color.Silver;
			uiLabelLength45.BorderThickness = 1;
			uiLabelLength45.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelLength45.Name = "uiLabelLength45";
			uiLabelLength45.TabIndex = 9;
			uiLabelLength45.Text = "nval";
			uiLabelLength45.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelLength78.AutoSize = false;
			uiLabelLength78.BorderColor = System.Drawing.Color.Silver;
			uiLabelLength78.BorderThickness = 1;
			uiLabelLength78.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelLength78.Name = "uiLabelLength78";
			uiLabelLength78.TabIndex = 10;
			uiLabelLength78.Text = "nval";
			uiLabelLength78.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelLengthOverall.AutoSize = false;
			uiLabelLengthOverall.BorderColor = System.Drawing.Color.Silver;
			uiLabelLengthOverall.BorderThickness = 1;
			uiLabelLengthOverall.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelLengthOverall.Name = "uiLabelLengthOverall";
			uiLabelLengthOverall.TabIndex = 11;
			uiLabelLengthOverall.Text = "nval";
			uiLabelLengthOverall.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelayTitle.AutoSize = false;
			uiLabelDelayTitle.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelayTitle.BorderThickness = 1;
			uiLabelDelayTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelayTitle.Name = "uiLabelDelayTitle";
			uiLabelDelayTitle.TabIndex = 12;
			uiLabelDelayTitle.Text = "Delay (ns)";
			uiLabelDelayTitle.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelaySkewTitle.AutoSize = false;
			uiLabelDelaySkewTitle.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelaySkewTitle.BorderThickness = 1;
			uiLabelDelaySkewTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelaySkewTitle.Name = "uiLabelDelaySkewTitle";
			uiLabelDelaySkewTitle.TabIndex = 13;
			uiLabelDelaySkewTitle.Text = "Delay Skew";
			uiLabelDelaySkewTitle.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelay12.AutoSize = false;
			uiLabelDelay12.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelay12.BorderThickness = 1;
			uiLabelDelay12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelay12.Name = "uiLabelDelay12";
			uiLabelDelay12.TabIndex = 14;
			uiLabelDelay12.Text = "nval";
			uiLabelDelay12.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelay36.AutoSize = false;
			uiLabelDelay36.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelay36.BorderThickness = 1;
			uiLabelDelay36.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelay36.Name = "uiLabelDelay36";
			uiLabelDelay36.TabIndex = 15;
			uiLabelDelay36.Text = "nval";
			uiLabelDelay36.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelay45.AutoSize = false;
			uiLabelDelay45.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelay45.BorderThickness = 1;
			uiLabelDelay45.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelay45.Name = "uiLabelDelay45";
			uiLabelDelay45.TabIndex = 16;
			uiLabelDelay45.Text = "nval";
			uiLabelDelay45.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelay78.AutoSize = false;
			uiLabelDelay78.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelay78.BorderThickness = 1;
			uiLabelDelay78.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelay78.Name = "uiLabelDelay78";
			uiLabelDelay78.TabIndex = 17;
			uiLabelDelay78.Text = "nval";
			uiLabelDelay78.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelayOverall.AutoSize = false;
			uiLabelDelayOverall.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelayOverall.BorderThickness = 1;
			uiLabelDelayOverall.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelayOverall.Name = "uiLabelDelayOverall";
			uiLabelDelayOverall.TabIndex = 18;
			uiLabelDelayOverall.Text = "nval";
			uiLabelDelayOverall.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiLabelDelaySkew.AutoSize = false;
			uiLabelDelaySkew.BorderColor = System.Drawing.Color.Silver;
			uiLabelDelaySkew.BorderThickness = 1;
			uiLabelDelaySkew.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 27);
			uiLabelDelaySkew.Name = "uiLabelDelaySkew";
			uiLabelDelaySkew.TabIndex = 19;
			uiLabelDelaySkew.Text = "nval";
			uiLabelDelaySkew.TextAlignment = Renvaren.Drawing.Alignment.Left;
			uiPanelLengthNVPPreview.Children.Add(uiImageDevice);
			uiPanelLengthNVPPreview.Children.Add(uiGridPanelLengthNVPPreview);
			uiPanelLengthNVPPreview.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 105);
			uiPanelLengthNVPPreview.Name = "uiPanelLengthNVPPreview";
			uiPanelLengthNVPPreview.TabIndex = 8;
			uiImageDevice.BorderThickness = 1;
			uiImageDevice.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 14, 7, 0, 0, 36, 90);
			uiImageDevice.Name = "uiImageDevice";
			uiGridPanelLengthNVPPreview.Children.Add(uiLabelLengthPreviewTitle, 0, 0);
			uiGridPanelLengthNVPPreview.Children.Add(uiLabelLengthPreview, 1, 0);
			uiGridPanelLengthNVPPreview.Children.Add(uiLabelNVPPreviewTitle, 0, 1);
			uiGridPanelLengthNVPPreview.Children.Add(uiLabelNVPPreview, 1, 1);
			uiGridPanelLengthNVPPreview.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthNVPPreview.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthNVPPreview.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 71, 28, 0, 0, 188, 43);
			uiGridPanelLengthNVPPreview.Name = "uiGridPanelLengthNVPPreview";
			uiGridPanelLengthNVPPreview.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthNVPPreview.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0));
			uiGridPanelLengthNVPPreview.TabIndex = 1;
			uiLabelLengthPreviewTitle.AutoSize = false;
			uiLabelLengthPreviewTitle.BorderColor = System.Drawing.Color.Silver;
			uiLabelLengthPreviewTitle.BorderThickness = 1;
			uiLabelLengthPreviewTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 94, 21);
			uiLabelLengthPreviewTitle.Name = "uiLabelLengthPreviewTitle";
			uiLabelLengthPreviewTitle.Padding = new Renvaren.UIElements.Thickness(5, 0, 0, 0);
			uiLabelLengthPreviewTitle.Text = "Length";
			uiLabelLengthPreviewTitle.TextAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelLengthPreview.AutoSize = false;
			uiLabelLengthPreview.BorderColor = System.Drawing.Color.Silver;
			uiLabelLengthPreview.BorderThickness = 1;
			uiLabelLengthPreview.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 94, 21);
			uiLabelLengthPreview.Name = "uiLabelLengthPreview";
			uiLabelLengthPreview.Padding = new Renvaren.UIElements.Thickness(5, 0, 0, 0);
			uiLabelLengthPreview.TabIndex = 1;
			uiLabelLengthPreview.Text = "50.0 m";
			uiLabelLengthPreview.TextAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelNVPPreviewTitle.AutoSize = false;
			uiLabelNVPPreviewTitle.BorderColor = System.Drawing.Color.Silver;
			uiLabelNVPPreviewTitle.BorderThickness = 1;
			uiLabelNVPPreviewTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 94, 21);
			uiLabelNVPPreviewTitle.Name = "uiLabelNVPPreviewTitle";
			uiLabelNVPPreviewTitle.Padding = new Renvaren.UIElements.Thickness(5, 0, 0, 0);
			uiLabelNVPPreviewTitle.TabIndex = 2;
			uiLabelNVPPreviewTitle.Text = "NVP";
			uiLabelNVPPreviewTitle.TextAlignment = Renvaren.Drawing.Alignment.Right;
			uiLabelNVPPreview.AutoSize = false;
			uiLabelNVPPreview.BorderColor = System.Drawing.Color.Silver;
			uiLabelNVPPreview.BorderThickness = 1;
			uiLabelNVPPreview.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 94, 21);
			uiLabelNVPPreview.Name = "uiLabelNVPPreview";
			uiLabelNVPPreview.Padding = new Renvaren.UIElements.Thickness(5, 0, 0, 0);
			uiLabelNVPPreview.TabIndex = 3;
			uiLabelNVPPreview.Text = "69";
			uiLabelNVPPreview.TextAlignment = Renvaren.Drawing.Alignment.Right;
			autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
			autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
			autoTestHeaderPanelCommon.TabIndex = 9;
			uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
			uiElementPanelControl.Children.Add(uiGridPanel);
			uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			uiElementPanelControl.Name = "uiElementPanelControl";
			uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.Controls.Add(uiElementPanelControl);
			base.Name = "AutotestLengthDelay";
			base.Size = new System.Drawing.Size(272, 450);
			autoTestHeaderPanelCommon.ResumeLayout();
			uiElementPanelControl.ResumeElementLayout(false);
			ResumeLayout(false);
		}
	}
}

/*
 * Shows one power meter loss result for the single wavelength in use: the absolute power from
 * calibration data, the measured result, the applicable limit and the margin, along with an SM or
 * MM fiber image and a wavelength title. The constructor builds the controls and themes them. It
 * registers a save container holding this screen's Save button and header widgets with the shared
 * saving object, then attaches the Back and Save handlers. Each time the screen is about to show,
 * SetupBeforeShow reads the current test result, decides high or low wavelength, picks the
 * matching lambda 2 or lambda 1 data and limit, and writes the labels. It also writes back into
 * that shared result, marking the summary as a power meter result and setting its overall
 * pass/fail, so Save, Back and language changes all act on state prepared there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Autotest;
using BelnoLor.Common;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
  public class AutotestFiberPowerMeterLossResult : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
  {
    private const SaveFromE SAVEFROME_POWERMETER = SaveFromE.FiberPowerMeterConfigPage;
    private IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;

    private IContainer components;
    private UIGridPanel uiGridPanel;
    private UIElementPanelControl uiElementPanelControl;
    private UIGridPanel uiGridPanelButtonFooter;
    private UIButton uiButtonSave;
    private UIButton uiButton2;
    private UIButton uiButtonBack;
    private UIGridPanel uiGridPanelBody;
    private UIGridPanel uiGridPanelLoss;
    private UILabel uiLabelFiber1Title;
    private UILabel uiLabelWavelengthTitle;
    /// <summary>
    /// Grid labels are named by position: X is the first grid index passed to Children.Add and Y is
    /// the row counted below the title row, so X0 labels hold the captions and X1 labels hold this
    /// result's values.
    /// </summary>
    private UILabel uiLabelX0Y0;
    private UILabel uiLabelX0Y1;
    private UILabel uiLabelX0Y2;
    private UILabel uiLabelX1Y0;
    private UILabel uiLabelX1Y1;
    private UILabel uiLabelX1Y2;
    private UILabel uiLabelX2Y0;
    private UILabel uiLabelFiber2Title;
    private UILabel uiLabelX2Y1;
    private UILabel uiLabelX2Y2;
    private UIPanel uipanelImage;
    private UILabel uiLabelX0Y3;
    private UILabel uiLabelX1Y3;
    private UILabel uiLabelX2Y3;
    /// <summary>
    /// Gets its image in SetupBeforeShow, one for SM probes and one for MM probes.
    /// </summary>
    private UIImage uiImageFiberConfig;
    /// <summary>
    /// Concrete header control placed in the top body row; the rest of the class reaches it through
    /// mIAutotestHeaderPanelCommon.
    /// </summary>
    private AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;

    public AutotestFiberPowerMeterLossResult()
    {
      // Controls must exist before the theme and event setup below touch them, so this call stays
      // first.
      InitializeComponent();
      initThemesLocal();
      // Handlers are attached with +=, so calling initEvents a second time would make one click
      // run each handler twice.
      initEvents();
    }

    /// <summary>
    /// Themes the value labels and footer buttons and sets the Back image. It then fills the shared
    /// save container with this screen's Save button and header widgets before subscribing it.
    /// </summary>
    public void initThemesLocal()
    {
      // The header panel is reached through its interface. This must be assigned before InitThemes
      // and before the save container reads the header's labels and images.
      mIAutotestHeaderPanelCommon = autoTestHeaderPanelCommon;
      mIAutotestHeaderPanelCommon.InitThemes(ThemeManager); 

      //BackColor
      ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
      // Only the X1 and X2 value labels are themed here; the caption and title labels get their
      // theme in ChangeFontAndDisplayText.
      ThemeManager.applyUILabelRegularTheme(uiLabelX1Y0);
      ThemeManager.applyUILabelRegularTheme(uiLabelX1Y1);
      ThemeManager.applyUILabelRegularTheme(uiLabelX1Y2);
      ThemeManager.applyUILabelRegularTheme(uiLabelX1Y3);
      ThemeManager.applyUILabelRegularTheme(uiLabelX2Y0);
      ThemeManager.applyUILabelRegularTheme(uiLabelX2Y1);
      ThemeManager.applyUILabelRegularTheme(uiLabelX2Y2);
      ThemeManager.applyUILabelRegularTheme(uiLabelX2Y3);
      ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
      ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
      ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);

      ThemeManager.applyUIImageTheme(uiImageFiberConfig);

      // Back
      uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);

      // The save container carries the Save button and the header's pass/fail widgets. The common
      // saving logic can then update this screen's header when a save happens.
      AutotestSaveDataUi tmpContainer = AutotestSaveDataUi.GetContainer();
      tmpContainer.Origin = SaveFromE.FiberPowerMeterConfigPage;
      tmpContainer.UiButtonSave = uiButtonSave;
      tmpContainer.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
      tmpContainer.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
      tmpContainer.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
      tmpContainer.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;

      // This runs from the constructor, so the subscription is made once per instance of this
      // view.
      mAbstractActionController.AutotestCommonSaving.Subscribe(tmpContainer);
    }


    /// <summary>
    /// Back goes to the state machine and Save goes to the common saving object, so neither handler
    /// touches this view's labels.
    /// </summary>
    public void initEvents()
    {
      uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
      uiButtonSave.Click += new UIMouseEventHandler(uiButtonSave_Click);
    }

    private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
    {
      // Saving is handled by the common saving object, which uses the container subscribed in
      // initThemesLocal.
      mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
    }

    private void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
    {
      mAbstractActionController.MasterView_ForceRefresh();
    }

    private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
    {
      // Navigation goes back through the state machine rather than closing the view.
      mIStateMachineController.BackPrevUIState();
    }

    /// <summary>
    /// Runs each time the screen is about to show, so every label is refilled from the current test
    /// result.
    /// </summary>
    public void SetupBeforeShow()
    {     
      // Settings are fetched first so the data read below reflects current values.
      mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();

      // Every value on the screen comes from this one result object: its configuration supplies
      // flags, wavelengths and limits, and its detail supplies the measured power meter data.
      SigmaTestResult loSigmaTestResult = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
      FiberTestResultConfigurationManaged loFiberTestResultConfigurationManaged = loSigmaTestResult.fxTestResultFullManaged.fiber_test_result_configuration;

      var lsLimitName = loSigmaTestResult.autotestInfoCommonManaged.limitDbData.LimitName;
      var lInfoSpliceConnectorType = loFiberTestResultConfigurationManaged.splice;
      var lInfoConnectorType = loFiberTestResultConfigurationManaged.connectors;
      // Any nonzero value counts as active, not only 1.
      var lbLinkValidationEnabled = !(loFiberTestResultConfigurationManaged.updatedFiberLimit.linkValidationActive == 0);
      // The stored text is trimmed and matched ignoring case. Enum.Parse throws if it names no
      // CalibMethod member, and that includes an empty string.
      var loCalibMethod = (CalibMethod)Enum.Parse(typeof(CalibMethod), StringHelper.SafeTrimmer(loFiberTestResultConfigurationManaged.calibMethod), true);
      var lTestTypeSigleMulti = loFiberTestResultConfigurationManaged.testMethod;
      var lRXConfigType = loFiberTestResultConfigurationManaged.rxConfig;

      var lDisplayType = mAbstractActionController.AutotestDisplayResults.DisplayType;

      // The near device's probe type drives two later choices: the wavelength text pair and
      // whether SM or MM limits and image are used.
      SYNELOR_ProbeType lProbeType = loSigmaTestResult.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;
      FiberWLCombinationData lFiberWLCombinationData = FiberDictionary.GetFiberCombinationData(lProbeType);
      var lbIsSMProbe = FiberDictionary.IsSMProbe(lProbeType);

      // These defaults only matter outside the FromAutotest branch, where lnWaveLen stays 0 and
      // only the bool is set.
      bool lbIsWaveLenHi = false;
      short lnWaveLen = 0;

      if (mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.CurrentStrategy == AutotestMenuStrategyE.FromAutotest)
      {
        // wavelength1 wins when it is positive. Otherwise wavelength2 is taken as is, even if it
        // is zero or negative.
        if (loSigmaTestResult.fxTestResultFullManaged.fiber_test_result_configuration.wavelength1 > 0)
        {
          lnWaveLen = loSigmaTestResult.fxTestResultFullManaged.fiber_test_result_configuration.wavelength1;
        }
        else
        {
          lnWaveLen = loSigmaTestResult.fxTestResultFullManaged.fiber_test_result_configuration.wavelength2;
        }

        // From here on, only lbIsWaveLenHi is used; the numeric wavelength is not shown or kept.
        lbIsWaveLenHi = FiberDataUtilities.IsWaveLenHi(lnWaveLen);
      }
      else
      {
        // Outside the full test strategy, the meter's current wavelength setting decides high or
        // low instead of the stored configuration.
        lbIsWaveLenHi = (mAbstractActionController.ModelMediatorFacade.PowerMeterOps.getWavelengthType() == WavelengthType.WvHigh);
      }

      var lbSingleDirection = loSigmaTestResult.fxTestResultFullManaged.IsSingleDirection();

      // This writes into the shared result object, so the summary is marked as a power meter
      // result before any save.
      loSigmaTestResult.fxTestResultFullManaged.fiber_test_result_summary.IsPowerMeter = 1;

      string lsHiWaveLen = null;
      
      // The title comes from the probe's wavelength pair, not from lnWaveLen. For example, a low
      // wavelength whose StrWaveLenLo is "1310" shows "1310nm".
      if (lbIsWaveLenHi)
      {
        lsHiWaveLen = lFiberWLCombinationData.StrWaveLenHi;
      }
      else
      {
        lsHiWaveLen = lFiberWLCombinationData.StrWaveLenLo;
      }

      uiLabelWavelengthTitle.Text = lsHiWaveLen + "nm";

      // Only the single-receiver images are chosen here, and the SM or MM choice follows the probe
      // type.
      if (lbIsSMProbe)
      {
        uiImageFiberConfig.Image = CommonView.theme_manager.GetImageAutotestFiberImgList(AutotestFiberImgProbeIDX.Fiber_1R_SM);
      }
      else
      {
        uiImageFiberConfig.Image = CommonView.theme_manager.GetImageAutotestFiberImgList(AutotestFiberImgProbeIDX.Fiber_1R_MM);
      }

      FiberTestLimitManaged loFiberTestLimitManaged = loFiberTestResultConfigurationManaged.updatedFiberLimit;
      FiberTestResultDetailManaged loFiberTestResultDetailManaged = loSigmaTestResult.fxTestResultFullManaged.fiber_test_result_Detail;

      //For Power Meter only
      loSigmaTestResult.fxTestResultFullManaged.fiber_test_result_summary.overallResult = lbIsWaveLenHi ? loFiberTestResultDetailManaged.powerMeter.PowerMeterResultLambda2.resultPassFailType : loFiberTestResultDetailManaged.powerMeter.PowerMeterResultLambda1.resultPassFailType;

      LossTestResultManaged loPowerMeterResult;

      // The absolute power in dBm is taken from the calibration data for the same wavelength as
      // the result.
      float fAvgPowerAfterEquip;
      // The measured result and its calibration power are taken from the same lambda, so the power
      // and loss rows always describe one wavelength.
      if (lbIsWaveLenHi)
      {
        loPowerMeterResult = loFiberTestResultDetailManaged.powerMeter.PowerMeterResultLambda2;
        fAvgPowerAfterEquip = loFiberTestResultDetailManaged.powerMeter.PowerMeterCalDatalamda2.AbsPowdBm;
      }
      else
      {
        loPowerMeterResult = loFiberTestResultDetailManaged.powerMeter.PowerMeterResultLambda1;
        fAvgPowerAfterEquip = loFiberTestResultDetailManaged.powerMeter.PowerMeterCalDatalamda1.AbsPowdBm;
      }

      // Every branch below assigns a limit, so this starting value is never displayed.
      short lnLimit = -999;

      // The limit is chosen along three axes. Link validation picks the link validation limit,
      // otherwise the loss per km limit is used. The probe type selects SM or MM, and the
      // wavelength selects lambda 2 for high or lambda 1 for low.
      if (lbLinkValidationEnabled)
      {
        if (lbIsSMProbe)
        {
          lnLimit = lbIsWaveLenHi ? loFiberTestLimitManaged.linkValidationLimitLambda2SM : loFiberTestLimitManaged.linkValidationLimitLambda1SM;
        }
        else
        {
          lnLimit = lbIsWaveLenHi ? loFiberTestLimitManaged.linkValidationLimitLambda2MM : loFiberTestLimitManaged.linkValidationLimitLambda1MM;
        }
      }
      else
      {
        // For example, with link validation off, an MM probe and a low wavelength, the limit is
        // lossPerKmLimitLambda1MM.
        if (lbIsSMProbe)
        {
          lnLimit = lbIsWaveLenHi ? loFiberTestLimitManaged.lossPerKmLimitLambda2SM : loFiberTestLimitManaged.lossPerKmLimitLambda1SM;
        }
        else
        {
          lnLimit = lbIsWaveLenHi ? loFiberTestLimitManaged.lossPerKmLimitLambda2MM : loFiberTestLimitManaged.lossPerKmLimitLambda1MM;
        }
      }

      // Captions are reloaded from the language manager on every show, so they follow the current
      // language even if no language change event reached this view.
      uiLabelX0Y0.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PM_LOSS_CONFIG_PAGE_LOSS_LBL) ;
      uiLabelX0Y1.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PM_LOSS_CONFIG_PAGE_LIMIT_LBL);
      uiLabelX0Y2.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LBL_MARGIN);
      uiLabelX0Y3.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PM_LOSS_TITLE);

      // This uses fixed two decimals with a dBm unit, for example -12.5 shows as "-12.50 dBm". The
      // other values use dB through getFormatFromShort.
      uiLabelX1Y0.Text = fAvgPowerAfterEquip.ToString("F2") + " dBm" ;
      // resultData, the chosen limit and the margin are all in hundredths of a dB; a resultData of
      // 350 shows as "3.50 dB".
      uiLabelX1Y1.Text = getFormatFromShort(loPowerMeterResult.resultData);
      uiLabelX1Y2.Text = getFormatFromShort(lnLimit);
      uiLabelX1Y3.Text = getFormatFromShort(loPowerMeterResult.margin);


      // Uses the same origin as the container subscribed in initThemesLocal.
      mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SaveFromE.FiberPowerMeterConfigPage);
    }


    /// <summary>
    /// The values are stored as shorts in hundredths of a dB. Dividing by 100.0 gives a double, so
    /// there is no integer truncation. For example, -150 gives "-1.50 dB" and 32767 gives "327.67
    /// dB".
    /// </summary>
    private string getFormatFromShort(short val)
    {
      // No format provider is passed, so the current culture picks the separator; under a comma
      // culture -150 shows as "-1,50 dB".
      return string.Format("{0:F2} dB", val / 100.0);
    }


    /// <summary>
    /// Called when langauge change has occured.  
    /// </summary>
    /// <param name="langMgr">Get string by using the language EMum</param>
    public void ChangeFontAndDisplayText(Sigma.Model.Localization.ABaseLanguageManager langMgr)
    {
      //BackColor
      ThemeManager.applyUILabelRegularTheme(uiLabelWavelengthTitle);

      // Theme is reapplied to the title and caption labels here so a language change also
      // refreshes their fonts. Value labels are themed once in initThemesLocal.
      ThemeManager.applyUILabelRegularTheme(uiLabelFiber1Title);
      ThemeManager.applyUILabelRegularTheme(uiLabelFiber2Title);
      ThemeManager.applyUILabelRegularTheme(uiLabelX0Y0);
      ThemeManager.applyUILabelRegularTheme(uiLabelX0Y1);
      ThemeManager.applyUILabelRegularTheme(uiLabelX0Y2);
      ThemeManager.applyUILabelRegularTheme(uiLabelX0Y3);

      // Only this title's text is set from the language manager here. The row captions get their
      // text in SetupBeforeShow.
      uiLabelFiber1Title.Text = langMgr.GetString(LanguageKey.LBL_LOSS);
    }

    /// <summary>
    /// Disposes the designer container only on explicit disposal when it exists, then always passes
    /// on to the base Dispose.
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
    /// Builds the layout tree. The outer grid has a body row filling the remaining height and an
    /// absolute 60 footer row holding Back, the unlabeled middle button and Save. The body stacks
    /// the 90-high header, the image panel and the loss grid. Layout is suspended on the header,
    /// the element panel and the view while children are added, and resumed in reverse order at the
    /// end.
    /// </summary>
    private void InitializeComponent()
    {
      uiGridPanel = new UIGridPanel();
      uiGridPanelButtonFooter = new UIGridPanel();
      uiButtonSave = new UIButton();
      uiButton2 = new UIButton();
      uiButtonBack = new UIButton();
      uiGridPanelBody = new UIGridPanel();
      uiGridPanelLoss = new UIGridPanel();
      uiLabelFiber1Title = new UILabel();
      uiLabelWavelengthTitle = new UILabel();
      uiLabelX0Y0 = new UILabel();
      uiLabelX0Y1 = new UILabel();
      uiLabelX0Y2 = new UILabel();
      uiLabelX1Y0 = new UILabel();
      uiLabelX1Y1 = new UILabel();
      uiLabelX1Y2 = new UILabel();
      uiLabelX2Y0 = new UILabel();
      uiLabelFiber2Title = new UILabel();
      uiLabelX2Y1 = new UILabel();
      uiLabelX2Y2 = new UILabel();
      uiLabelX0Y3 = new UILabel();
      uiLabelX1Y3 = new UILabel();
      uiLabelX2Y3 = new UILabel();
      uipanelImage = new UIPanel();
      uiImageFiberConfig = new UIImage();
      autoTestHeaderPanelCommon = new AutoTestHeaderPanelCommon();
      uiElementPanelControl = new UIElementPanelControl();
      autoTestHeaderPanelCommon.SuspendLayout();
      uiElementPanelControl.SuspendElementLayout();
      SuspendLayout();
      // 
      // uiGridPanel
      // 
      uiGridPanel.Children.Add(uiGridPanelButtonFooter, 0, 1);
      uiGridPanel.Children.Add(uiGridPanelBody, 0, 0);
      uiGridPanel.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
      uiGridPanel.Name = "uiGridPanel";
      uiGridPanel.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanel.Rows.Add(new GridLinePosition(60d, GridLineValueType.Absolute, true));
      // 
      // uiGridPanelButtonFooter
      // 
      uiGridPanelButtonFooter.Children.Add(uiButtonSave, 2, 0);
      uiGridPanelButtonFooter.Children.Add(uiButton2, 1, 0);
      uiGridPanelButtonFooter.Children.Add(uiButtonBack, 0, 0);
      uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
      uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
      uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      // 
      // uiButtonSave
      // 
      uiButtonSave.BorderColor = Color.DarkSlateGray;
      uiButtonSave.IsFocusable = false;
      uiButtonSave.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      uiButtonSave.Name = "uiButtonSave";
      uiButtonSave.PressedBackground.BackColor = Color.Transparent;
      // 
      // uiButton2
      // 
      uiButton2.BorderColor = Color.DarkSlateGray;
      uiButton2.IsFocusable = false;
      uiButton2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      uiButton2.Name = "uiButton2";
      uiButton2.PressedBackground.BackColor = Color.Transparent;
      uiButton2.TabIndex = 1;
      // 
      // uiButtonBack
      // 
      uiButtonBack.BorderColor = Color.DarkSlateGray;
      uiButtonBack.ImageTransparentColor = Color.Black;
      uiButtonBack.IsFocusable = false;
      uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      uiButtonBack.Name = "uiButtonBack";
      uiButtonBack.PressedBackground.BackColor = Color.Transparent;
      uiButtonBack.TabIndex = 2;
      // 
      // uiGridPanelBody
      // 
      uiGridPanelBody.Children.Add(uiGridPanelLoss, 0, 2);
      uiGridPanelBody.Children.Add(uipanelImage, 0, 1);
      uiGridPanelBody.Children.Add(autoTestHeaderPanelCommon, 0, 0);
      uiGridPanelBody.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelBody.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
      uiGridPanelBody.Name = "uiGridPanelBody";
      uiGridPanelBody.Rows.Add(new GridLinePosition(90d, GridLineValueType.Absolute, true));
      uiGridPanelBody.Rows.Add(new GridLinePosition(40d, GridLineValueType.Percentage, true));
      uiGridPanelBody.Rows.Add(new GridLinePosition(60d, GridLineValueType.Percentage, true));
      uiGridPanelBody.TabIndex = 1;
      // 
      // uiGridPanelLoss
      // 
      uiGridPanelLoss.BorderColor = Color.Silver;
      uiGridPanelLoss.Children.Add(uiLabelFiber1Title, 1, 0);
      uiGridPanelLoss.Children.Add(uiLabelWavelengthTitle, 0, 0);
      uiGridPanelLoss.Children.Add(uiLabelX0Y0, 0, 1);
      uiGridPanelLoss.Children.Add(uiLabelX0Y1, 0, 2);
      uiGridPanelLoss.Children.Add(uiLabelX0Y2, 0, 3);
      uiGridPanelLoss.Children.Add(uiLabelX1Y0, 1, 1);
      uiGridPanelLoss.Children.Add(uiLabelX1Y1, 1, 2);
      uiGridPanelLoss.Children.Add(uiLabelX1Y2, 1, 3);
      uiGridPanelLoss.Children.Add(uiLabelX2Y0, 2, 1);
      uiGridPanelLoss.Children.Add(uiLabelFiber2Title, 2, 0);
      uiGridPanelLoss.Children.Add(uiLabelX2Y1, 2, 2);
      uiGridPanelLoss.Children.Add(uiLabelX2Y2, 2, 3);
      uiGridPanelLoss.Children.Add(uiLabelX0Y3, 0, 4);
      uiGridPanelLoss.Children.Add(uiLabelX1Y3, 1, 4);
      uiGridPanelLoss.Children.Add(uiLabelX2Y3, 2, 4);
      uiGridPanelLoss.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelLoss.Columns.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelLoss.EnableScroll = false;
      uiGridPanelLoss.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 57, 0, 0, 272, 123);
      uiGridPanelLoss.Name = "uiGridPanelLoss";
      uiGridPanelLoss.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelLoss.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelLoss.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelLoss.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelLoss.Rows.Add(new GridLinePosition(100d, GridLineValueType.Percentage, true));
      uiGridPanelLoss.TabIndex = 7;
      // 
      // uiLabelFiber1Title
      // 
      uiLabelFiber1Title.AutoSize = false;
      uiLabelFiber1Title.BorderColor = Color.Silver;
      uiLabelFiber1Title.BorderThickness = 1;
      uiLabelFiber1Title.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      uiLabelFiber1Title.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelFiber1Title.Name = "uiLabelFiber1Title";
      uiLabelFiber1Title.Text = "Fiber 1";
      uiLabelFiber1Title.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelWavelengthTitle
      // 
      uiLabelWavelengthTitle.AutoSize = false;
      uiLabelWavelengthTitle.BorderColor = Color.Silver;
      uiLabelWavelengthTitle.BorderThickness = 1;
      uiLabelWavelengthTitle.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      uiLabelWavelengthTitle.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelWavelengthTitle.Name = "uiLabelWavelengthTitle";
      uiLabelWavelengthTitle.TabIndex = 1;
      uiLabelWavelengthTitle.Text = "1310nm";
      uiLabelWavelengthTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX0Y0
      // 
      uiLabelX0Y0.AutoSize = false;
      uiLabelX0Y0.BorderColor = Color.Silver;
      uiLabelX0Y0.BorderThickness = 1;
      uiLabelX0Y0.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      uiLabelX0Y0.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
      uiLabelX0Y0.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX0Y0.Name = "uiLabelX0Y0";
      uiLabelX0Y0.TabIndex = 2;
      uiLabelX0Y0.Text = "Loss";
      uiLabelX0Y0.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX0Y1
      // 
      uiLabelX0Y1.AutoSize = false;
      uiLabelX0Y1.BorderColor = Color.Silver;
      uiLabelX0Y1.BorderThickness = 1;
      uiLabelX0Y1.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      uiLabelX0Y1.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
      uiLabelX0Y1.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX0Y1.Name = "uiLabelX0Y1";
      uiLabelX0Y1.TabIndex = 3;
      uiLabelX0Y1.Text = "Limit";
      uiLabelX0Y1.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX0Y2
      // 
      uiLabelX0Y2.AutoSize = false;
      uiLabelX0Y2.BorderColor = Color.Silver;
      uiLabelX0Y2.BorderThickness = 1;
      uiLabelX0Y2.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      uiLabelX0Y2.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
      uiLabelX0Y2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX0Y2.Name = "uiLabelX0Y2";
      uiLabelX0Y2.TabIndex = 4;
      uiLabelX0Y2.Text = "Margin";
      uiLabelX0Y2.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX1Y0
      // 
      uiLabelX1Y0.AutoSize = false;
      uiLabelX1Y0.BorderColor = Color.Silver;
      uiLabelX1Y0.BorderThickness = 1;
      uiLabelX1Y0.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX1Y0.Name = "uiLabelX1Y0";
      uiLabelX1Y0.TabIndex = 7;
      uiLabelX1Y0.Text = "1.50 dB";
      uiLabelX1Y0.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX1Y1
      // 
      uiLabelX1Y1.AutoSize = false;
      uiLabelX1Y1.BorderColor = Color.Silver;
      uiLabelX1Y1.BorderThickness = 1;
      uiLabelX1Y1.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX1Y1.Name = "uiLabelX1Y1";
      uiLabelX1Y1.TabIndex = 8;
      uiLabelX1Y1.Text = "1.50 dB";
      uiLabelX1Y1.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX1Y2
      // 
      uiLabelX1Y2.AutoSize = false;
      uiLabelX1Y2.BorderColor = Color.Silver;
      uiLabelX1Y2.BorderThickness = 1;
      uiLabelX1Y2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX1Y2.Name = "uiLabelX1Y2";
      uiLabelX1Y2.TabIndex = 9;
      uiLabelX1Y2.Text = "1.50 dB";
      uiLabelX1Y2.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX2Y0
      // 
      uiLabelX2Y0.AutoSize = false;
      uiLabelX2Y0.BorderColor = Color.Silver;
      uiLabelX2Y0.BorderThickness = 1;
      uiLabelX2Y0.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 24);
      uiLabelX2Y0.Name = "uiLabelX2Y0";
      uiLabelX2Y0.TabIndex = 10;
      uiLabelX2Y0.Text = "1.50 dB";
      uiLabelX2Y0.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelFiber2Title
      // 
      uiLabelFiber2Title.AutoSize = false;
      uiLabelFiber2Title.BorderColor = Color.Silver;
      uiLabelFiber2Title.BorderThickness = 1;
      uiLabelFiber2Title.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      uiLabelFiber2Title.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 24);
      uiLabelFiber2Title.Name = "uiLabelFiber2Title";
      uiLabelFiber2Title.TabIndex = 11;
      uiLabelFiber2Title.Text = "Fiber 2";
      uiLabelFiber2Title.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX2Y1
      // 
      uiLabelX2Y1.AutoSize = false;
      uiLabelX2Y1.BorderColor = Color.Silver;
      uiLabelX2Y1.BorderThickness = 1;
      uiLabelX2Y1.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 24);
      uiLabelX2Y1.Name = "uiLabelX2Y1";
      uiLabelX2Y1.TabIndex = 12;
      uiLabelX2Y1.Text = "1.50 dB";
      uiLabelX2Y1.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX2Y2
      // 
      uiLabelX2Y2.AutoSize = false;
      uiLabelX2Y2.BorderColor = Color.Silver;
      uiLabelX2Y2.BorderThickness = 1;
      uiLabelX2Y2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 24);
      uiLabelX2Y2.Name = "uiLabelX2Y2";
      uiLabelX2Y2.TabIndex = 13;
      uiLabelX2Y2.Text = "1.50 dB";
      uiLabelX2Y2.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX0Y3
      // 
      uiLabelX0Y3.AutoSize = false;
      uiLabelX0Y3.BorderColor = Color.Silver;
      uiLabelX0Y3.BorderThickness = 1;
      uiLabelX0Y3.Font = new Font("Tahoma", 9f, FontStyle.Bold);
      uiLabelX0Y3.ImageAlignment = Renvaren.Drawing.Alignment.MiddleRight;
      uiLabelX0Y3.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX0Y3.Name = "uiLabelX0Y3";
      uiLabelX0Y3.TabIndex = 4;
      uiLabelX0Y3.Text = "Margin";
      uiLabelX0Y3.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX1Y3
      // 
      uiLabelX1Y3.AutoSize = false;
      uiLabelX1Y3.BorderColor = Color.Silver;
      uiLabelX1Y3.BorderThickness = 1;
      uiLabelX1Y3.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 136, 24);
      uiLabelX1Y3.Name = "uiLabelX1Y3";
      uiLabelX1Y3.TabIndex = 9;
      uiLabelX1Y3.Text = "1.50 dB";
      uiLabelX1Y3.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uiLabelX2Y3
      // 
      uiLabelX2Y3.AutoSize = false;
      uiLabelX2Y3.BorderColor = Color.Silver;
      uiLabelX2Y3.BorderThickness = 1;
      uiLabelX2Y3.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 24);
      uiLabelX2Y3.Name = "uiLabelX2Y3";
      uiLabelX2Y3.TabIndex = 13;
      uiLabelX2Y3.Text = "1.50 dB";
      uiLabelX2Y3.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
      // 
      // uipanelImage
      // 
      uipanelImage.Children.Add(uiImageFiberConfig);
      uipanelImage.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, -57, 272, 177);
      uipanelImage.Name = "uipanelImage";
      uipanelImage.TabIndex = 8;
      // 
      // uiImageFiberConfig
      // 
      uiImageFiberConfig.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 0, 0, 0, 272, 177);
      uiImageFiberConfig.Name = "uiImageFiberConfig";
      // 
      // autoTestHeaderPanelCommon
      // 
      autoTestHeaderPanelCommon.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
      autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
      autoTestHeaderPanelCommon.TabIndex = 9;
      // 
      // uiElementPanelControl
      // 
      uiElementPanelControl.BackColor = Color.Gray;
      uiElementPanelControl.Children.Add(uiGridPanel);
      uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      uiElementPanelControl.Name = "uiElementPanelControl";
      uiElementPanelControl.Size = new Size(272, 450);
      // 
      // AutotestFiberPowerMeterLossResult
      // 
      AutoScaleDimensions = new SizeF(96f, 96f);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      Controls.Add(uiElementPanelControl);
      Name = "AutotestFiberPowerMeterLossResult";
      Size = new Size(272, 450);
      autoTestHeaderPanelCommon.ResumeLayout();
      uiElementPanelControl.ResumeElementLayout(false);
      ResumeLayout(false);
    }
  }
}

using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
namespace BelnoLor.Autotest
{
  public class AutotestResistance : BelnoLor.Common.CommonView, Sigma.Model.Interfaces.IViewCommonSetupBeforeShow, Sigma.Model.Interfaces.IChangeThemeDynamic
  {
    #region Designer generated code

    private System.ComponentModel.IContainer components = null;

    #region UI variables

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private UIGridPanel uiGridPanel;
    private UIElementPanelControl uiElementPanelControl;
    private UIGridPanel uiGridPanelButtonFooter;
    private UIButton uiButtonSave;
    private UIButton uiButton2;
    private UIButton uiButtonBack;
    private UIGridPanel uiGridPanelBody;
    private UIGridPanel uiGridPanelResistance;
    private UILabel uiLabelResistanceTitle;
    private UILabel uiLabelPairsTitle;
    private UILabel uiLabelPair12;
    private UILabel uiLabelPair36;
    private UILabel uiLabelPair45;
    private UILabel uiLabelPair78;
    private UILabel uiLabelDelta;
    private UILabel uiLabelResistance12;
    private UILabel uiLabelResistance36;
    private UILabel uiLabelResistance45;
    private UILabel uiLabelResistance78;
    private UILabel uiLabelResistanceDelta;
    private Autotest.AutoTestHeaderPanelCommon autoTestHeaderPanelCommon;
    private UILabel uiLabelAcWiremap;
    private UILabel uiLabelDCResistanceLimit;

    private Autotest.IAutotestHeaderPanelCommon mIAutotestHeaderPanelCommon;
    #endregion UI variables

    /// <summary>
    /// Required constructor.
    /// </summary>
    public AutotestResistance()
    {
      InitializeComponent();
      // Call oncePerInit methods explicit here!!!!
      this.initThemesLocal();
      this.initEvents();
    }

    public void initThemesLocal()
    {
      mIAutotestHeaderPanelCommon = this.autoTestHeaderPanelCommon;
      mIAutotestHeaderPanelCommon.InitThemes(this.ThemeManager);

      this.ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelDelta, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelResistance12, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelResistance36, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelResistance45, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelResistance78, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelResistanceDelta, false);

      this.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonSave);
      this.ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
      this.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);

      this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);

      AutotestSaveDataUi autoTestSaveDataUi = AutotestSaveDataUi.GetContainer();
      autoTestSaveDataUi.Origin = Sigma.Model.Data.SaveFromE.COPPER_DCAUTOTEST;
      autoTestSaveDataUi.UiButtonSave = this.uiButtonSave;
      autoTestSaveDataUi.UiCurrentLabel = this.mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
      autoTestSaveDataUi.UiLabelLimit = this.mIAutotestHeaderPanelCommon.UiLabelLimit;
      autoTestSaveDataUi.UiPanelHeader = this.mIAutotestHeaderPanelCommon.UiPanelHeader;
      autoTestSaveDataUi.UiImagePassFail = this.mIAutotestHeaderPanelCommon.UiImagePassFail;

      mAbstractActionController.AutotestCommonSaving.Subscribe(autoTestSaveDataUi);
    }

    public void initEvents()
    {
      this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);
      this.uiButtonSave.Click += new UIMouseEventHandler(this.uiButtonSave_Click);
    }

    private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
    {
      mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
    }
    #region View event handler

    private void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
    {
      mAbstractActionController.MasterView_ForceRefresh();
    }
    #endregion View event handler

    #region User action handler

    private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
    {
      mIStateMachineController.BackPrevUIState();
    }
    #endregion User action handler

    #region UI manipulation methods

    private void SetIndividualRowValues(OptionLabel o, string description, string value, int imgIndex)
    {
      o.Text = description;
      o.Label = value;
      o.ImageIndex = imgIndex;
    }
    #endregion UI manipulation methods

    private Sigma.Model.Data.SigmaTestResult getSigmaTestResult()
    {
      return mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
    }

    public void SetupBeforeShow()
    {
      Sigma.Model.Data.SigmaTestResult sigmaTestResult = this.getSigmaTestResult();

      Sigma.Model.Data.DC_resistanceResultTypeManaged dc_resistanceType = sigmaTestResult.cuTestResultFullManaged.MeasData.misMeasData.ResultDC_Resistance;
      Sigma.Model.Data.DC_resistanceResultManaged dc_resistanceMeas = sigmaTestResult.cuTestResultFullManaged.MeasData.misMeasData.DC_Resistance;
      if (sigmaTestResult.cuTestResultFullManaged.SummaryResults.Resistance_Overall == Sigma.Model.Data.ResultType.NA)
      {
        this.uiLabelDCResistanceLimit.Text = "";
      }
      else
      {
        this.uiLabelDCResistanceLimit.Text = string.Format("{0} : {1:F2} Ohms", mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.LH_Title_Pair), sigmaTestResult.cuTestResultFullManaged.limitLDI.Limit_loop_resistance);
      }

      string pairComb = sigmaTestResult.autotestInfoCommonManaged.cableDbData.PairComb;
      IAutotestUiPairShow autotestUiPairShow = new AutotestUiPairShow(pairComb, mAbstractActionController.ModelMediatorFacade.LanguageMgrController,
                                                                        sigmaTestResult.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType);

      this.uiLabelPair12.Text = autotestUiPairShow.GetUiStringPair(Sigma.Model.Data.PairwiseRF.Pair_12);
      this.uiLabelPair36.Text = autotestUiPairShow.GetUiStringPair(Sigma.Model.Data.PairwiseRF.Pair_36);
      this.uiLabelPair45.Text = autotestUiPairShow.GetUiStringPair(Sigma.Model.Data.PairwiseRF.Pair_45);
      this.uiLabelPair78.Text = autotestUiPairShow.GetUiStringPair(Sigma.Model.Data.PairwiseRF.Pair_78);

      bool overrideClear = false;
      if (autotestUiPairShow.isCoax())
      {
        overrideClear = true;
      }

      if (sigmaTestResult.cuTestResultFullManaged.postCopperRules.AcWiremap)
      {
        this.uiLabelAcWiremap.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.LH_Titlles_AcWiremap);
        this.uiLabelAcWiremap.Visible = true;
      }
      else
      {
        this.uiLabelAcWiremap.Text = "";
        this.uiLabelAcWiremap.Visible = false;
      }

      this.setResistanceUi(dc_resistanceMeas.fPair12, dc_resistanceType.Pair12, this.uiLabelResistance12, autotestUiPairShow.OverrideClearPair(Sigma.Model.Data.PairwiseRF.Pair_12));
      this.setResistanceUi(dc_resistanceMeas.fPair36, dc_resistanceType.Pair36, this.uiLabelResistance36, autotestUiPairShow.OverrideClearPair(Sigma.Model.Data.PairwiseRF.Pair_36));
      this.setResistanceUi(dc_resistanceMeas.fPair45, dc_resistanceType.Pair45, this.uiLabelResistance45, autotestUiPairShow.OverrideClearPair(Sigma.Model.Data.PairwiseRF.Pair_45));
      this.setResistanceUi(dc_resistanceMeas.fPair78, dc_resistanceType.Pair78, this.uiLabelResistance78, autotestUiPairShow.OverrideClearPair(Sigma.Model.Data.PairwiseRF.Pair_78));
      this.setResistanceUi(dc_resistanceMeas.fDelta, dc_resistanceType.Resistance_Delta, this.uiLabelResistanceDelta, overrideClear);

      this.uiLabelDelta.Text = overrideClear ? "" : "Δ";

      this.mIAutotestHeaderPanelCommon.SetCurrentLabelText(mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetCurrentCableLabelTrimmed());
      this.mIAutotestHeaderPanelCommon.SetLimitLabel(mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetLimitDbData().LimitName);

      mIAutotestHeaderPanelCommon.UiImagePassFail.Image = AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(
          sigmaTestResult.cuTestResultFullManaged.SummaryResults.ResultOverAll,
          ThemeManager
          );
      mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(Sigma.Model.Data.SaveFromE.COPPER_DCAUTOTEST);
    }

    private void setResistanceUi(float data, Sigma.Model.Data.ResultType resultType, UILabel lbl, bool overrideClear)
    {
      Sigma.Model.Data.SigmaTestResult sigmaTestResult = this.getSigmaTestResult();
      bool acWM = sigmaTestResult.cuTestResultFullManaged.postCopperRules.AcWiremap;

      if (overrideClear || acWM)
      {
        lbl.Text = acWM ? "A/C" : "";
        lbl.BackColor = System.Drawing.Color.Transparent;

        return;
      }
      lbl.Text = data.ToString("F2") + " Ohms";
      lbl.BackColor = Sigma.Model.Data.GlobalDictionaries.GetColorBasedFromResultType(resultType);
    }

    #region IChangeTheme interface Impl
    public void ChangeFontAndDisplayText(Sigma.Model.Localization.ABaseLanguageManager langMgr)
    {
      //SV-447
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelPairsTitle, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelResistanceTitle, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelPair12, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelPair36, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelPair45, false);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelPair78, false);

      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelDCResistanceLimit, BelnoLor.Skins.FontTypeSizeE.Pt9Bold);
      this.ThemeManager.applyUILabelRegularTheme(this.uiLabelAcWiremap, BelnoLor.Skins.FontTypeSizeE.Pt9Bold);

      this.uiLabelPairsTitle.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.LH_Titlles_Pairs);
      this.uiLabelResistanceTitle.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.LH_Titlles_Resistance);
    }
    #endregion IChangeTheme interface Impl

    /// <summary>
    /// Clean up any resources being used.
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
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
      this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
      this.uiButtonSave = new Renvaren.UIElements.UIButton();
      this.uiButton2 = new Renvaren.UIElements.UIButton();
      this.uiButtonBack = new Renvaren.UIElements.UIButton();
      this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
      this.uiGridPanelResistance = new Renvaren.UIElements.UIGridPanel();
      this.uiLabelResistanceTitle = new Renvaren.UIElements.UILabel();
      this.uiLabelPairsTitle = new Renvaren.UIElements.UILabel();
      this.uiLabelPair12 = new Renvaren.UIElements.UILabel();
      this.uiLabelPair36 = new Renvaren.UIElements.UILabel();
      this.uiLabelPair45 = new Renvaren.UIElements.UILabel();
      this.uiLabelPair78 = new Renvaren.UIElements.UILabel();
      this.uiLabelDelta = new Renvaren.UIElements.UILabel();
      this.uiLabelResistance12 = new Renvaren.UIElements.UILabel();
      this.uiLabelResistance36 = new Renvaren.UIElements.UILabel();
      this.uiLabelResistance45 = new Renvaren.UIElements.UILabel();
      this.uiLabelResistance78 = new Renvaren.UIElements.UILabel();
      this.uiLabelResistanceDelta = new Renvaren.UIElements.UILabel();
      this.autoTestHeaderPanelCommon = new BelnoLor.Autotest.AutoTestHeaderPanelCommon();
      this.uiLabelAcWiremap = new Renvaren.UIElements.UILabel();
      this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
      this.uiLabelDCResistanceLimit = new Renvaren.UIElements.UILabel();
      this.autoTestHeaderPanelCommon.SuspendLayout();
      this.uiElementPanelControl.SuspendElementLayout();
      this.SuspendLayout();
      // 
      // uiGridPanel
      // 
      this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
      this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
      this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
      this.uiGridPanel.Name = "uiGridPanel";
      this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
      // 
      // uiGridPanelButtonFooter
      // 
      this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSave, 2, 0);
      this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
      this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
      this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
      this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
      this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      // 
      // uiButtonSave
      // 
      this.uiButtonSave.BorderColor = System.Drawing.Color.DarkSlateGray;
      this.uiButtonSave.IsFocusable = false;
      this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      this.uiButtonSave.Name = "uiButtonSave";
      // 
      // 
      // 
      this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
      // 
      // uiButton2
      // 
      this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
      this.uiButton2.IsFocusable = false;
      this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      this.uiButton2.Name = "uiButton2";
      // 
      // 
      // 
      this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
      this.uiButton2.TabIndex = 1;
      // 
      // uiButtonBack
      // 
      this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
      this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
      this.uiButtonBack.IsFocusable = false;
      this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      this.uiButtonBack.Name = "uiButtonBack";
      // 
      // 
      // 
      this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
      this.uiButtonBack.TabIndex = 2;
      // 
      // uiGridPanelBody
      // 
      this.uiGridPanelBody.Children.Add(this.uiGridPanelResistance, 0, 2);
      this.uiGridPanelBody.Children.Add(this.autoTestHeaderPanelCommon, 0, 0);
      this.uiGridPanelBody.Children.Add(this.uiLabelAcWiremap, 0, 1);
      this.uiGridPanelBody.Children.Add(this.uiLabelDCResistanceLimit, 0, 1);
      this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
      this.uiGridPanelBody.Name = "uiGridPanelBody";
      this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(90D, Renvaren.UIElements.GridLineValueType.Absolute, true));
      this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(40D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelBody.TabIndex = 1;
      // 
      // uiGridPanelResistance
      // 
      this.uiGridPanelResistance.BorderColor = System.Drawing.Color.Silver;
      this.uiGridPanelResistance.Children.Add(this.uiLabelResistanceTitle, 1, 0);
      this.uiGridPanelResistance.Children.Add(this.uiLabelPairsTitle, 0, 0);
      this.uiGridPanelResistance.Children.Add(this.uiLabelPair12, 0, 1);
      this.uiGridPanelResistance.Children.Add(this.uiLabelPair36, 0, 2);
      this.uiGridPanelResistance.Children.Add(this.uiLabelPair45, 0, 3);
      this.uiGridPanelResistance.Children.Add(this.uiLabelPair78, 0, 4);
      this.uiGridPanelResistance.Children.Add(this.uiLabelDelta, 0, 5);
      this.uiGridPanelResistance.Children.Add(this.uiLabelResistance12, 1, 1);
      this.uiGridPanelResistance.Children.Add(this.uiLabelResistance36, 1, 2);
      this.uiGridPanelResistance.Children.Add(this.uiLabelResistance45, 1, 3);
      this.uiGridPanelResistance.Children.Add(this.uiLabelResistance78, 1, 4);
      this.uiGridPanelResistance.Children.Add(this.uiLabelResistanceDelta, 1, 5);
      this.uiGridPanelResistance.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.EnableScroll = false;
      this.uiGridPanelResistance.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 180);
      this.uiGridPanelResistance.Name = "uiGridPanelResistance";
      this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      this.uiGridPanelResistance.TabIndex = 7;
      // 
      // uiLabelResistanceTitle
      // 
      this.uiLabelResistanceTitle.AutoSize = false;
      this.uiLabelResistanceTitle.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelResistanceTitle.BorderThickness = 1;
      this.uiLabelResistanceTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelResistanceTitle.Name = "uiLabelResistanceTitle";
      this.uiLabelResistanceTitle.Text = "Resistance";
      this.uiLabelResistanceTitle.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelPairsTitle
      // 
      this.uiLabelPairsTitle.AutoSize = false;
      this.uiLabelPairsTitle.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelPairsTitle.BorderThickness = 1;
      this.uiLabelPairsTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelPairsTitle.Name = "uiLabelPairsTitle";
      this.uiLabelPairsTitle.TabIndex = 1;
      this.uiLabelPairsTitle.Text = "Pairs";
      this.uiLabelPairsTitle.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelPair12
      // 
      this.uiLabelPair12.AutoSize = false;
      this.uiLabelPair12.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelPair12.BorderThickness = 1;
      this.uiLabelPair12.ImageAlignment = Alignment.MiddleLeft;
      this.uiLabelPair12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelPair12.Name = "uiLabelPair12";
      this.uiLabelPair12.TabIndex = 2;
      this.uiLabelPair12.Text = "Pair 12";
      this.uiLabelPair12.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelPair36
      // 
      this.uiLabelPair36.AutoSize = false;
      this.uiLabelPair36.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelPair36.BorderThickness = 1;
      this.uiLabelPair36.ImageAlignment = Alignment.MiddleLeft;
      this.uiLabelPair36.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelPair36.Name = "uiLabelPair36";
      this.uiLabelPair36.TabIndex = 3;
      this.uiLabelPair36.Text = "Pair 36";
      this.uiLabelPair36.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelPair45
      // 
      this.uiLabelPair45.AutoSize = false;
      this.uiLabelPair45.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelPair45.BorderThickness = 1;
      this.uiLabelPair45.ImageAlignment = Alignment.MiddleLeft;
      this.uiLabelPair45.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelPair45.Name = "uiLabelPair45";
      this.uiLabelPair45.TabIndex = 4;
      this.uiLabelPair45.Text = "Pair 45";
      this.uiLabelPair45.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelPair78
      // 
      this.uiLabelPair78.AutoSize = false;
      this.uiLabelPair78.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelPair78.BorderThickness = 1;
      this.uiLabelPair78.ImageAlignment = Alignment.MiddleLeft;
      this.uiLabelPair78.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelPair78.Name = "uiLabelPair78";
      this.uiLabelPair78.TabIndex = 5;
      this.uiLabelPair78.Text = "Pair 78";
      this.uiLabelPair78.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelDelta
      // 
      this.uiLabelDelta.AutoSize = false;
      this.uiLabelDelta.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelDelta.BorderThickness = 1;
      this.uiLabelDelta.ImageAlignment = Alignment.MiddleLeft;
      this.uiLabelDelta.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelDelta.Name = "uiLabelDelta";
      this.uiLabelDelta.TabIndex = 6;
      this.uiLabelDelta.Text = "∆";
      this.uiLabelDelta.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelResistance12
      // 
      this.uiLabelResistance12.AutoSize = false;
      this.uiLabelResistance12.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelResistance12.BorderThickness = 1;
      this.uiLabelResistance12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelResistance12.Name = "uiLabelResistance12";
      this.uiLabelResistance12.TabIndex = 7;
      this.uiLabelResistance12.Text = "5.0 Ohms";
      this.uiLabelResistance12.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelResistance36
      // 
      this.uiLabelResistance36.AutoSize = false;
      this.uiLabelResistance36.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelResistance36.BorderThickness = 1;
      this.uiLabelResistance36.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelResistance36.Name = "uiLabelResistance36";
      this.uiLabelResistance36.TabIndex = 8;
      this.uiLabelResistance36.Text = "5.0 Ohms";
      this.uiLabelResistance36.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelResistance45
      // 
      this.uiLabelResistance45.AutoSize = false;
      this.uiLabelResistance45.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelResistance45.BorderThickness = 1;
      this.uiLabelResistance45.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelResistance45.Name = "uiLabelResistance45";
      this.uiLabelResistance45.TabIndex = 9;
      this.uiLabelResistance45.Text = "5.0 Ohms";
      this.uiLabelResistance45.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelResistance78
      // 
      this.uiLabelResistance78.AutoSize = false;
      this.uiLabelResistance78.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelResistance78.BorderThickness = 1;
      this.uiLabelResistance78.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelResistance78.Name = "uiLabelResistance78";
      this.uiLabelResistance78.TabIndex = 10;
      this.uiLabelResistance78.Text = "5.0 Ohms";
      this.uiLabelResistance78.TextAlignment = Alignment.BottomLeft;
      // 
      // uiLabelResistanceDelta
      // 
      this.uiLabelResistanceDelta.AutoSize = false;
      this.uiLabelResistanceDelta.BorderColor = System.Drawing.Color.Silver;
      this.uiLabelResistanceDelta.BorderThickness = 1;
      this.uiLabelResistanceDelta.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 136, 30);
      this.uiLabelResistanceDelta.Name = "uiLabelResistanceDelta";
      this.uiLabelResistanceDelta.TabIndex = 11;
      this.uiLabelResistanceDelta.Text = "0.0 Ohms";
      this.uiLabelResistanceDelta.TextAlignment = Alignment.BottomLeft;
      // 
      // autoTestHeaderPanelCommon
      // 
      this.autoTestHeaderPanelCommon.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 90);
      this.autoTestHeaderPanelCommon.Name = "autoTestHeaderPanelCommon";
      this.autoTestHeaderPanelCommon.TabIndex = 8;
      // 
      // uiLabelAcWiremap
      // 
      this.uiLabelAcWiremap.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 2, 114, 188, 55, 19);
      this.uiLabelAcWiremap.Name = "uiLabelAcWiremap";
      this.uiLabelAcWiremap.TabIndex = 9;
      this.uiLabelAcWiremap.Text = "uiLabel1";
      // 
      // uiElementPanelControl
      // 
      this.uiElementPanelControl.BackColor = System.Drawing.Color.Gray;
      this.uiElementPanelControl.Children.Add(this.uiGridPanel);
      this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uiElementPanelControl.Name = "uiElementPanelControl";
      this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
      // 
      // uiLabelDCResistanceLimit
      // 
      this.uiLabelDCResistanceLimit.AutoSize = false;
      this.uiLabelDCResistanceLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 26, 100, 7, 0, 239, 20);
      this.uiLabelDCResistanceLimit.Name = "uiLabelDCResistanceLimit";
      this.uiLabelDCResistanceLimit.TabIndex = 9;
      this.uiLabelDCResistanceLimit.Text = "uiLabel1";
      this.uiLabelDCResistanceLimit.TextAlignment = Alignment.MiddleRight;
      // 
      // AutotestResistance
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.uiElementPanelControl);
      this.Name = "AutotestResistance";
      this.Size = new System.Drawing.Size(272, 450);
      this.autoTestHeaderPanelCommon.ResumeLayout();
      this.uiElementPanelControl.ResumeElementLayout(false);
      this.ResumeLayout(false);

    }
    #endregion Designer generated code
  }
}

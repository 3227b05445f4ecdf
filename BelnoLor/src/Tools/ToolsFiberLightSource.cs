/*
 * Shows a light-source screen whose two switches drive the WvLow and WvHigh optical outputs
 * through PowerMeterOps. The constructor builds the controls, styles them and wires their
 * handlers. Click handlers coordinate the two switches, and CheckedChanged handlers pass each new
 * Checked value to the hardware. SetupBeforeShow starts light-source mode and sets the switch
 * labels from the fitted probe type. ProcessBeforeHide clears both switches, turns both outputs
 * off and stops the mode, so each start on show is matched by a stop on hide.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

using BelnoLor.Common;
using BelnoLor.Skins;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Data;

namespace BelnoLor.Tools
{
  /// <summary>
  /// Light-source screen: two switches turn the 850 and 1300 outputs on or off, with at most one on
  /// at a time. Show starts light-source mode; hide turns both outputs off.
  /// </summary>
  public class ToolsFiberLightSource : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic
  {
    /// <summary>
    /// InitializeComponent must run first, because initThemesLocal and initEvents use the control
    /// fields it assigns; until then those fields are null.
    /// </summary>
    public ToolsFiberLightSource()
    {
      InitializeComponent();
      
      initThemesLocal();
      initEvents();
      initDataSource();
    }

    /// <summary>
    /// Styles the panel, the two labels, all three footer buttons, the content panel and both
    /// switches through ThemeManager. Of the footer buttons, only Back also gets an image.
    /// </summary>
    public void initThemesLocal()
    {
      ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
      ThemeManager.applyUILabelHeaderTheme(uiLabelLightSourceTitle);
      ThemeManager.applyUILabelRegularTheme(uiLabelLightSourceRemarks);

      ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
      ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
      ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);

      ThemeManager.applyUIPanelTheme(uiPanelPowerMeter);

      ThemeManager.applyUISwitchButtonTheme(uiSwitchButtonLightSourceLambda1);
      ThemeManager.applyUISwitchButtonTheme(uiSwitchButtonLightSourceLambda2);

      // Repeats the theme calls above before the on/off images are applied to the two switches.
      ThemeManager.applyUISwitchButtonTheme(uiSwitchButtonLightSourceLambda1);
      ThemeManager.applyUISwitchButtonTheme(uiSwitchButtonLightSourceLambda2);
      ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonLightSourceLambda1);
      ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonLightSourceLambda2);

      // The Back image is taken from the skin's footer image list at the Back index, so it follows
      // the active skin.
      uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
    }


    /// <summary>
    /// Click handlers only adjust the other switch, while CheckedChanged handlers are the only
    /// place that commands the outputs. The constructor subscribes them once per instance;
    /// subscribing again would send each output command twice.
    /// </summary>
    public void initEvents()
    {
      uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonBack_Click);

      uiSwitchButtonLightSourceLambda1.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiSwitchButtonLightSourceLambda1_Click);
      uiSwitchButtonLightSourceLambda2.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiSwitchButtonLightSourceLambda2_Click);
      uiSwitchButtonLightSourceLambda1.CheckedChanged += new EventHandler(uiSwitchButtonLightSourceLambda1_CheckedChanged);
      uiSwitchButtonLightSourceLambda2.CheckedChanged += new EventHandler(uiSwitchButtonLightSourceLambda2_CheckedChanged);
    }


    /// <summary>
    /// Nothing is bound here, so the screen's content comes only from SetupBeforeShow and
    /// ChangeFontAndDisplayText.
    /// </summary>
    public void initDataSource()
    {

    }


    /// <summary>
    /// Returns to the previous UI state; ProcessBeforeHide is expected to switch the light off on
    /// the way out.
    /// </summary>
    private void uiButtonBack_Click(Object sender, Renvaren.UIElements.UIMouseEventArgs e)
    {
      mIStateMachineController.BackPrevUIState();
    }

    private void uiSwitchButtonLightSourceLambda2_Click(Object sender, Renvaren.UIElements.UIMouseEventArgs e)
    {
      // Mutual exclusion: if the other switch was on, it is set to this switch's new state.
      // Turning Lambda2 on while Lambda1 is on turns Lambda1 off, so only one wavelength is lit at
      // a time.
      if (uiSwitchButtonLightSourceLambda1.Checked)
      {
        uiSwitchButtonLightSourceLambda1.Checked = uiSwitchButtonLightSourceLambda2.Checked;
      }
    }

    /// <summary>
    /// Same exclusion rule as the Lambda2 handler, mirrored: turning Lambda1 on forces Lambda2 off.
    /// </summary>
    private void uiSwitchButtonLightSourceLambda1_Click(Object sender, Renvaren.UIElements.UIMouseEventArgs e)
    {
      // When Lambda2 is already off, nothing is changed and only Lambda1's own CheckedChanged
      // reaches the hardware.
      if (uiSwitchButtonLightSourceLambda2.Checked)
      {
        uiSwitchButtonLightSourceLambda2.Checked = uiSwitchButtonLightSourceLambda1.Checked;
      }
    }

    /// <summary>
    /// Every change of Checked, whether from a tap or from the exclusion logic in the Click
    /// handlers, drives the hardware output, so the light state follows the switch.
    /// </summary>
    private void uiSwitchButtonLightSourceLambda1_CheckedChanged(Object sender, EventArgs e)
    {
      // Lambda1 maps to WvLow: Checked true turns that output on, and false turns it off.
      mAbstractActionController.ModelMediatorFacade.PowerMeterOps.turnOnOpticalPower(WavelengthType.WvLow, uiSwitchButtonLightSourceLambda1.Checked);
    }

    private void uiSwitchButtonLightSourceLambda2_CheckedChanged(Object sender, EventArgs e)
    {
      // Lambda2 maps to WvHigh, with the same true-on, false-off rule as Lambda1.
      mAbstractActionController.ModelMediatorFacade.PowerMeterOps.turnOnOpticalPower(WavelengthType.WvHigh, uiSwitchButtonLightSourceLambda2.Checked);
    }

    #region IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide impl

    public void SetupBeforeShow()
    {
      // Light-source mode is started with C850 before the labels are set; the switches are off
      // here, as ProcessBeforeHide left them with their outputs.
      mAbstractActionController.ModelMediatorFacade.PowerMeterOps.startLightSourceMode(WavelengthType.WvLow);

      // Labels follow the fitted probe: single-mode strings when IsFiberSMProbe() is true,
      // multi-mode strings otherwise. The second switch still drives C1300 in both cases.
      if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberSMProbe())
      {
        // These strings replace the designer defaults "850nm " and "1300nm" on every show, so the
        // switch labels always come from the language manager.
        uiSwitchButtonLightSourceLambda1.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBERSM_MOD_850NM);
        uiSwitchButtonLightSourceLambda2.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBERSM_MOD_1350NM);
      }
      else
      {
        uiSwitchButtonLightSourceLambda1.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBERMM_MOD_850NM);
        uiSwitchButtonLightSourceLambda2.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBERMM_MOD_1300NM);
      }
    }

    /// <summary>
    /// Runs on every hide, including the one started by the Back button.
    /// </summary>
    public void ProcessBeforeHide()
    {
      // Both switches and outputs are switched off before light-source mode is stopped, so no
      // wavelength is left lit after leaving the screen and the switches show off when it is shown
      // again. The outputs are also switched off when the switches were already off.
      uiSwitchButtonLightSourceLambda1.Checked = false;
      uiSwitchButtonLightSourceLambda2.Checked = false;
      mAbstractActionController.ModelMediatorFacade.PowerMeterOps.turnOnOpticalPower(WavelengthType.WvLow, false);
      mAbstractActionController.ModelMediatorFacade.PowerMeterOps.turnOnOpticalPower(WavelengthType.WvHigh, false);
      mAbstractActionController.ModelMediatorFacade.PowerMeterOps.stopLightSourceMode();
    }

    #endregion

    #region Theme Related ================

    /// <summary>
    /// Called on theme or language change. It refreshes only the title and remarks; the switch
    /// labels are set in SetupBeforeShow.
    /// </summary>
    public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
    {
      // The title gets the full header theme again, but the remarks label only gets its font reset
      // to Pt9Bold, so its other styling stays as set in initThemesLocal.
      ThemeManager.applyUILabelHeaderTheme(uiLabelLightSourceTitle);
      ThemeManager.applyUiLabelFontOnly(uiLabelLightSourceRemarks, FontTypeSizeE.Pt9Bold);

      // Text comes from the langMgr passed in, not from the controller's LanguageMgrController
      // used in SetupBeforeShow.
      uiLabelLightSourceTitle.Text = langMgr.GetString(LanguageKey.PWR_METER_LIGHT_SOURCE);
      uiLabelLightSourceRemarks.Text = langMgr.GetString(LanguageKey.LS_REMARKS);
    }

    #endregion

    #region  Designer Code ================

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
    /// Lays out a 272x450 view as a grid with one column. The top row takes the remaining
    /// percentage and the bottom row is a fixed 60 pixels, so the content panel is 450 - 60 = 390
    /// high. The footer is split into three equal percentage columns of about 90 pixels each,
    /// holding Back, uiButton2 and Confirm. The two switches sit at y 43 and 86, and the remarks
    /// label sits near the bottom at y 325.
    /// </summary>
    private void InitializeComponent()
    {
      uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
      uiGridPanel = new Renvaren.UIElements.UIGridPanel();
      uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
      uiButtonBack = new Renvaren.UIElements.UIButton();
      uiButton2 = new Renvaren.UIElements.UIButton();
      uiButtonConfirm = new Renvaren.UIElements.UIButton();
      uiPanelPowerMeter = new Renvaren.UIElements.UIPanel();
      uiLabelLightSourceTitle = new Renvaren.UIElements.UILabel();
      uiLabelLightSourceRemarks = new Renvaren.UIElements.UILabel();
      uiSwitchButtonLightSourceLambda1 = new Renvaren.UIElements.UISwitchButton();
      uiSwitchButtonLightSourceLambda2 = new Renvaren.UIElements.UISwitchButton();
      uiElementPanelControl.SuspendElementLayout();
      SuspendLayout();
      // 
      // uiElementPanelControl
      // 
      uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
      uiElementPanelControl.Children.Add(uiGridPanel);
      uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      uiElementPanelControl.Name = "uiElementPanelControl";
      uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
      // 
      // uiGridPanel
      // 
      uiGridPanel.Children.Add(uiGridPanelButtonFooter, 0, 1);
      uiGridPanel.Children.Add(uiPanelPowerMeter, 0, 0);
      uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
      uiGridPanel.Name = "uiGridPanel";
      uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60.000000D, Renvaren.UIElements.GridLineValueType.Absolute, true));
      // 
      // uiGridPanelButtonFooter
      // 
      uiGridPanelButtonFooter.Children.Add(uiButtonBack, 0, 0);
      uiGridPanelButtonFooter.Children.Add(uiButton2, 1, 0);
      uiGridPanelButtonFooter.Children.Add(uiButtonConfirm, 2, 0);
      uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
      uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
      uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
      // 
      // uiButtonBack
      // 
      uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
      uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
      uiButtonBack.IsFocusable = false;
      uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      uiButtonBack.Name = "uiButtonBack";
      uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
      uiButtonBack.TabIndex = 3;
      // 
      // uiButton2
      // 
      uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
      uiButton2.IsFocusable = false;
      uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      uiButton2.Name = "uiButton2";
      uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
      uiButton2.TabIndex = 1;
      // 
      // uiButtonConfirm
      // 
      uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
      uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
      uiButtonConfirm.IsFocusable = false;
      uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
      uiButtonConfirm.Name = "uiButtonConfirm";
      uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
      uiButtonConfirm.TabIndex = 2;
      // 
      // uiPanelPowerMeter
      // 
      uiPanelPowerMeter.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
      uiPanelPowerMeter.BorderColor = System.Drawing.Color.Silver;
      uiPanelPowerMeter.BorderThickness = 2;
      uiPanelPowerMeter.Children.Add(uiLabelLightSourceTitle);
      uiPanelPowerMeter.Children.Add(uiLabelLightSourceRemarks);
      uiPanelPowerMeter.Children.Add(uiSwitchButtonLightSourceLambda1);
      uiPanelPowerMeter.Children.Add(uiSwitchButtonLightSourceLambda2);
      uiPanelPowerMeter.EnableScroll = false;
      uiPanelPowerMeter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
      uiPanelPowerMeter.Name = "uiPanelPowerMeter";
      uiPanelPowerMeter.Padding = new Renvaren.UIElements.Thickness(2);
      uiPanelPowerMeter.RoundedCornerRadius = 10;
      uiPanelPowerMeter.TabIndex = 1;
      // 
      // uiLabelLightSourceTitle
      // 
      uiLabelLightSourceTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
      uiLabelLightSourceTitle.ForeColor = System.Drawing.Color.Cyan;
      uiLabelLightSourceTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 113, 20);
      uiLabelLightSourceTitle.Name = "uiLabelLightSourceTitle";
      uiLabelLightSourceTitle.Text = "Light Source";
      // 
      // uiLabelLightSourceRemarks
      // 
      uiLabelLightSourceRemarks.AutoSize = false;
      uiLabelLightSourceRemarks.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 325, 0, 0, 236, 46);
      uiLabelLightSourceRemarks.Name = "uiLabelLightSourceRemarks";
      uiLabelLightSourceRemarks.TabIndex = 5;
      uiLabelLightSourceRemarks.Text = "Only single light source allowed to turn on.";
      // 
      // uiSwitchButtonLightSourceLambda1
      // 
      uiSwitchButtonLightSourceLambda1.AutoSize = false;
      uiSwitchButtonLightSourceLambda1.IsFocusable = false;
      uiSwitchButtonLightSourceLambda1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 43, 0, 0, 236, 24);
      uiSwitchButtonLightSourceLambda1.Name = "uiSwitchButtonLightSourceLambda1";
      uiSwitchButtonLightSourceLambda1.TabIndex = 6;
      uiSwitchButtonLightSourceLambda1.Text = "850nm ";
      // 
      // uiSwitchButtonLightSourceLambda2
      // 
      uiSwitchButtonLightSourceLambda2.AutoSize = false;
      uiSwitchButtonLightSourceLambda2.IsFocusable = false;
      uiSwitchButtonLightSourceLambda2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 86, 0, 0, 236, 24);
      uiSwitchButtonLightSourceLambda2.Name = "uiSwitchButtonLightSourceLambda2";
      uiSwitchButtonLightSourceLambda2.TabIndex = 7;
      uiSwitchButtonLightSourceLambda2.Text = "1300nm";
      // 
      // ToolsFiberLightSource
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      Controls.Add(uiElementPanelControl);
      Name = "ToolsFiberLightSource";
      Size = new System.Drawing.Size(272, 450);
      uiElementPanelControl.ResumeElementLayout(false);
      ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
    private Renvaren.UIElements.UIGridPanel uiGridPanel;
    private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
    private Renvaren.UIElements.UIButton uiButtonBack;
    private Renvaren.UIElements.UIButton uiButton2;
    private Renvaren.UIElements.UIButton uiButtonConfirm;
    private Renvaren.UIElements.UIPanel uiPanelPowerMeter;
    private Renvaren.UIElements.UILabel uiLabelLightSourceTitle;
    private Renvaren.UIElements.UILabel uiLabelLightSourceRemarks;
    /// <summary>
    /// The Checked values of these two switches are the only state the handlers share. Lambda1
    /// drives WvLow and Lambda2 drives WvHigh.
    /// </summary>
    private Renvaren.UIElements.UISwitchButton uiSwitchButtonLightSourceLambda1;
    private Renvaren.UIElements.UISwitchButton uiSwitchButtonLightSourceLambda2;

    #endregion


  }
}

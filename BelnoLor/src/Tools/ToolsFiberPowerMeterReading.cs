/*
 * Shows live power meter readings for a fiber test and then moves on to the loss result screen.
 * The constructor builds the layout, applies themes, wires the Back and Next buttons and starts
 * the marquee. SetupBeforeShow turns on link validation in the saved settings, picks the
 * wavelength text from the probe kind and wavelength type, and registers this view through
 * StrategyChanger before starting periodic power meter updates. updateReadings writes the
 * formatted absolute and relative power into the labels. ProcessBeforeHide stops the marquee and
 * the periodic updates, and the Next handler calls it before it builds the result and changes
 * state.
 */
using System;
using System.Windows.Forms;
using System.Data;
using BelnoLor.Skins;
using Renvaren.UIElements;
using Renvaren.Controls.SmartGrid;

using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;

using BelnoLor;
using BelnoLor.Tools;
using BelnoLor.Autotest;
using BelnoLor.Common;


namespace BelnoLor.Tools
{
   public partial class ToolsFiberPowerMeterReading : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic, IViewPowerMeterUpdate
   {
      public ToolsFiberPowerMeterReading()
         :
         base()
      {
         InitializeComponent();
         initThemesLocal();
         initEvents();

         // The marquee is started here and again in SetupBeforeShow, and ProcessBeforeHide stops
         // it, so every showing of the view restarts the animation.
         uiProgressBarUpdate.StartMarquee();
      }

      public void initThemesLocal()
      {
         ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

         ThemeManager.applyUILabelHeaderTheme(this.uiLabelPowerMeterTitle);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelPowerMeterRemarks);
         ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
         ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
         ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonNext);
         ThemeManager.applyUIPanelTheme(this.uiPanelPowerMeter);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsolutePower);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsolutePowerTitle);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelLoss);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelLossTitle);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelPowerMeterRemarks);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelPowerMeterTitle);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelWavelength);
         ThemeManager.applyUILabelRegularTheme(this.uiLabelWavelengthTitle);
         ThemeManager.applyUIProgressBarTheme(this.uiProgressBarUpdate);

         // Only the Back and Next buttons get footer images; the middle button is styled but gets
         // no image and no click handler.
         this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
         this.uiButtonNext.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
      }

      public void initEvents()
      {
         this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
         // The Next button is routed to uiButtonConfirm_Click, which ends the reading phase.
         this.uiButtonNext.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
      }


      private void uiButtonBack_Click(Object sender, UIMouseEventArgs e)
      {
         mIStateMachineController.BackPrevUIState();
      }

      private void uiButtonConfirm_Click(Object sender, UIMouseEventArgs e)
      {
         // Stops the marquee and the periodic updates before the result is built, so the readings
         // shown are no longer refreshed once the state changes.
         ProcessBeforeHide();
         mAbstractActionController.StrategyAutotestDataToGuiManager.ChangeStrategy(AutotestMenuStrategyE.FromAutotest);

         // Builds the power meter result, marks it unsaved, and only then switches to the loss
         // result state, so that screen opens on the new result.
         mAbstractActionController.AutoTestOps.PrepareAndGetSigmaTestResultFromTestResults(TestType.POWER_METER);
         mAbstractActionController.AutoTestOps.SetResultToUnSaved();
         mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_FiberPowerMeterLossResult);
      }

      public void SetupBeforeShow()
      {
         // Fetches the consolidated settings, enables link validation and writes them back to
         // memory and file each time the view is shown.
         ConsolidatedSettings consol = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

         consol.TestSettingsFx.IsLinkValidation = true;
         mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(consol);

         // Four cases set the wavelength text: a multimode probe with WvLow gets Ftth_850Under850
         // and otherwise Ftth_850Above850, while any other probe gets the 1310 keys in the same
         // way.
         if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberMMorMMEFProbe())
         {
            if (mAbstractActionController.ModelMediatorFacade.PowerMeterOps.getWavelengthType() == WavelengthType.WvLow)
            {
               this.uiLabelWavelength.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Ftth_850Under850);
            }
            else
            {
               this.uiLabelWavelength.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Ftth_850Above850);
            }
         }
         else
         {
            // For non-multimode probes WvLow is the 1310 wavelength and WvHigh the one above it.
            if (mAbstractActionController.ModelMediatorFacade.PowerMeterOps.getWavelengthType() == WavelengthType.WvLow)
            {
               this.uiLabelWavelength.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Ftth_1310Under1310);
            }
            else
            {
               this.uiLabelWavelength.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Ftth_1310Above1310);
            }
         }


         // Runs after the managed settings were changed above, so the unmanaged copy includes the
         // link validation flag.
         mAbstractActionController.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();

         this.uiProgressBarUpdate.StartMarquee();

         // The view is registered through StrategyChanger before the periodic update starts.
         mAbstractActionController.StrategyChanger.ChangeViewPowerMeter(this);
         mAbstractActionController.ModelMediatorFacade.PowerMeterOps.startPowerMeterPeriodicUpdate();
      }
      public void ProcessBeforeHide()
      {
         this.uiProgressBarUpdate.StopMarquee();

         mAbstractActionController.ModelMediatorFacade.PowerMeterOps.stopPowerMeterPeriodicUpdate();
      }


      /// <summary>
      /// Formats both readings to two decimals; for example -19.3912 becomes "-19.39 dBm" and a
      /// relative power of 19.384 becomes "19.38 dB".
      /// </summary>
      public void updateReadings()
      {
         DelegateVoidReturnVoidParam myMethod = () =>
         {
            this.uiLabelAbsolutePower.Text = String.Format("{0:0.00} dBm", mAbstractActionController.ModelMediatorFacade.PowerMeterOps.getAbsolutePower());
            this.uiLabelLoss.Text = String.Format("{0:0.00} dB", mAbstractActionController.ModelMediatorFacade.PowerMeterOps.getRelativePower());
         };

         // The label update is passed to ViewMethodAutoInvokeIfNeeded together with this view
         // instead of being run directly.
         mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, myMethod);
      }

      /// <summary>
      /// Reapplies the header theme and 9 pt bold fonts, then reloads the title and remark texts
      /// from langMgr; the value labels and the wavelength text are left as they are, since
      /// SetupBeforeShow sets the wavelength.
      /// </summary>
      public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
      {
         ThemeManager.applyUILabelHeaderTheme(this.uiLabelPowerMeterTitle);
         ThemeManager.applyUiLabelFontOnly(this.uiLabelPowerMeterRemarks, FontTypeSizeE.Pt9Bold);
         ThemeManager.applyUiLabelFontOnly(this.uiLabelWavelengthTitle, FontTypeSizeE.Pt9Bold);
         ThemeManager.applyUiLabelFontOnly(this.uiLabelAbsolutePowerTitle, FontTypeSizeE.Pt9Bold);
         ThemeManager.applyUiLabelFontOnly(this.uiLabelLossTitle, FontTypeSizeE.Pt9Bold);


         this.uiLabelPowerMeterTitle.Text = langMgr.GetString(LanguageKey.AboutUs_Menu);
         this.uiLabelPowerMeterRemarks.Text = langMgr.GetString(LanguageKey.Ftth_AutomaticUpdate);
         this.uiLabelWavelengthTitle.Text = langMgr.GetString(LanguageKey.Ftth_Wavelength);
         this.uiLabelAbsolutePowerTitle.Text = langMgr.GetString(LanguageKey.Ftth_AbsolutePower);
         this.uiLabelLossTitle.Text = langMgr.GetString(LanguageKey.Ftth_Loss);
      }
   }
}

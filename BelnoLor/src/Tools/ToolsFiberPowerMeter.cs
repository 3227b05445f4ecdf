/*
 * Shows a fiber power-meter screen where the user picks one of two wavelengths, sees the absolute
 * power in dBm refresh while the screen is shown, can store the current reading as a reference,
 * and can go back or move on. The constructor builds the controls, applies the theme and wires the
 * handlers, in that order. SetupBeforeShow sets the wavelength captions for the probe, registers
 * this view for power-meter updates, starts the meter at the checked wavelength and then starts
 * periodic updates. Those updates call updateReadings until ProcessBeforeHide stops them. All
 * model and navigation calls go through the static controllers on CommonView.
 */
using Renvaren.UIElements;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Tools
{
	public class ToolsFiberPowerMeter : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic, IViewPowerMeterUpdate
	{
		private IContainer components;

		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;

		private UIGridPanel uiGridPanel;

		private UIGridPanel uiGridPanelButtonFooter;

		private UIButton uiButtonBack;

		private UIButton uiButtonSetReference;

		private UIButton uiButtonConfirm;

		private UIPanel uiPanelPowerMeter;

		private UILabel uiLabelPowerMeterTitle;

		private UILabel uiLabelLightSourceRemarks;

		private UILabel uiLabelStep1;

		private UIGridPanel uiGridPanelWavelength;

		private UIRadioButton uiRadioButtonWaveLength2;

		private UIRadioButton uiRadioButtonWaveLength1;

		private UILabel uiLabelAbsolutePowerTitle;

		private UILabel uiLabelAbsolutePowerReading;

		public ToolsFiberPowerMeter()
		{
			// InitializeComponent must run first, because the theme and event setup both use the
			// controls it creates. The designer sets uiRadioButtonWaveLength1.Checked before
			// initEvents subscribes, so no CheckedChanged handler runs during construction.
			InitializeComponent();
			initThemesLocal();
			initEvents();
		}

		/// <summary>
		/// Footer button images come from the skin's footer image list by index, so they follow
		/// whichever skin ThemeManager holds when the constructor runs.
		/// </summary>
		public void initThemesLocal()
		{
			ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
			ThemeManager.applyUILabelHeaderTheme(uiLabelPowerMeterTitle);
			ThemeManager.applyUILabelRegularTheme(uiLabelLightSourceRemarks);
			ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
			ThemeManager.applyUIButtonThemeFooterButton(uiButtonSetReference);
			ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
			ThemeManager.applyUIPanelTheme(uiPanelPowerMeter);
			ThemeManager.applyUILabelRegularTheme(uiLabelAbsolutePowerReading);
			ThemeManager.applyUILabelRegularTheme(uiLabelAbsolutePowerTitle);
			ThemeManager.applyUILabelRegularTheme(uiLabelLightSourceRemarks);
			ThemeManager.applyUILabelRegularTheme(uiLabelPowerMeterTitle);
			ThemeManager.applyUILabelRegularTheme(uiLabelStep1);
			ThemeManager.applyUIRadioButtonTheme(uiRadioButtonWaveLength1);
			ThemeManager.applyUILabelRegularTheme(uiRadioButtonWaveLength2);
			uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
			uiButtonSetReference.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.SetRef);
			uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Forward);
		}

		/// <summary>
		/// This is called only from the constructor. A second call would subscribe each handler
		/// again, and every click would then be handled twice, with a second message box or a
		/// second state change.
		/// </summary>
		public void initEvents()
		{
			uiButtonBack.Click += uiButtonBack_Click;
			uiButtonSetReference.Click += uiButtonSetReference_Click;
			uiButtonConfirm.Click += uiButtonConfirm_Click;
			uiRadioButtonWaveLength1.CheckedChanged += uiRadioButtonWaveLength_CheckedChanged;
			uiRadioButtonWaveLength2.CheckedChanged += uiRadioButtonWaveLength_CheckedChanged;
		}

		/// <summary>
		/// Navigation goes through the state machine's history rather than to a fixed state.
		/// </summary>
		private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
		{
			CommonView.mIStateMachineController.BackPrevUIState();
		}

		/// <summary>
		/// Both radio buttons share this handler, so it can run twice for one user change. That
		/// happens once for the button being cleared and once for the one being set. Each call
		/// restarts the meter with whichever button is checked at that moment.
		/// </summary>
		private void uiRadioButtonWaveLength_CheckedChanged(object sender, EventArgs e)
		{
			// Only the first button is tested. Any state where it is unchecked, including neither
			// button being checked, starts the meter at WvHigh.
			if (uiRadioButtonWaveLength1.Checked)
			{
				CommonView.mAbstractActionController.ModelMediatorFacade.PowerMeterOps.startPowerMeterMode(WavelengthType.WvLow);
			}
			else
			{
				CommonView.mAbstractActionController.ModelMediatorFacade.PowerMeterOps.startPowerMeterMode(WavelengthType.WvHigh);
			}
		}

		private void uiButtonSetReference_Click(object sender, UIMouseEventArgs e)
		{
			// The reference is taken from the current reading at the selected wavelength. If it is
			// never pressed, the label text says the previous reference is used.
			CommonView.mAbstractActionController.ModelMediatorFacade.PowerMeterOps.setReferencePowerMeter();
			CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk("Set Reference Completed");
		}

		private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
		{
			// Moves on to the bend-loss setup. Any reference stored above stays with the
			// power-meter operations.
			CommonView.mIStateMachineController.SetCurrentState(UIStates.Tools_Fiber_Power_Meter_Readings);
		}

		public void SetupBeforeShow()
		{
			// The probe type decides which pair of wavelength captions is shown. Only the labels
			// change; the handler still sends WavelengthType1 or WavelengthType2 by button
			// position.
			if (CommonView.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberSMProbe())
			{
				uiRadioButtonWaveLength1.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_POWER_METER_WAVELENGTH_12);
				uiRadioButtonWaveLength2.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_POWER_METER_WAVELENGTH_13);
			}
			else
			{
				uiRadioButtonWaveLength1.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_POWER_METER_WAVELENGTH_10);
				uiRadioButtonWaveLength2.Text = CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TOOLS_POWER_METER_WAVELENGTH_11);
			}
			// Registers this view as the IViewPowerMeterUpdate target. Without it, periodic
			// updates would not reach updateReadings on this screen.
			CommonView.mAbstractActionController.StrategyChanger.ChangeViewPowerMeter(this);
			// Replays the radio-button handler so the meter starts in the wavelength currently
			// checked, since switching this screen in does not raise CheckedChanged. This must
			// come after ChangeViewPowerMeter and before the periodic update starts, so the first
			// readings are taken at the chosen wavelength.
			uiRadioButtonWaveLength_CheckedChanged(null, EventArgs.Empty);
			// This starts only after the view is registered and the wavelength is set, so the
			// first updateReadings call already reflects the chosen wavelength.
			CommonView.mAbstractActionController.ModelMediatorFacade.PowerMeterOps.startPowerMeterPeriodicUpdate();
		}

		public void ProcessBeforeHide()
		{
			// Stops the periodic update started in SetupBeforeShow, so no readings are pushed to
			// this view while it is hidden.
			CommonView.mAbstractActionController.ModelMediatorFacade.PowerMeterOps.stopPowerMeterPeriodicUpdate();
		}

		/// <summary>
		/// Called from the periodic power-meter update. It marshals the label write onto the UI
		/// thread when needed, because the caller may not own the control.
		/// </summary>
		public void updateReadings()
		{
			// The power value is read inside the delegate, so it is fetched when the delegate
			// runs, which may be on the UI thread.
			DelegateVoidReturnVoidParam action = delegate
			{
				// The reading is shown with two decimals and a dBm suffix. For example, -19.386
				// becomes "-19.39 dBm".
				uiLabelAbsolutePowerReading.Text = CommonView.mAbstractActionController.ModelMediatorFacade.PowerMeterOps.getAbsolutePower().ToString("0.00") + " dBm";
			};
			CommonView.mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, action);
		}

		/// <summary>
		/// Re-applies fonts and localized captions when the theme or language changes. The
		/// wavelength captions are not set here; SetupBeforeShow sets them each time the screen is
		/// shown.
		/// </summary>
		public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
		{
			ThemeManager.applyUILabelHeaderTheme(uiLabelPowerMeterTitle);
			ThemeManager.applyUiLabelFontOnly(uiLabelStep1, FontTypeSizeE.Pt9Bold);
			ThemeManager.applyUiLabelFontOnly(uiLabelAbsolutePowerTitle, FontTypeSizeE.Pt9Bold);
			ThemeManager.applyUiLabelFontOnly(uiLabelLightSourceRemarks, FontTypeSizeE.Pt9Bold);
			uiLabelPowerMeterTitle.Text = langMgr.GetString(LanguageKey.TOOLS_POWER_METER_TITLE_1);
			uiLabelStep1.Text = langMgr.GetString(LanguageKey.TOOLS_POWER_METER_WAVELENGTH_15);
			uiLabelAbsolutePowerTitle.Text = langMgr.GetString(LanguageKey.TOOLS_POWER_METER_WAVELENGTH_16);
			uiLabelLightSourceRemarks.Text = langMgr.GetString(LanguageKey.TOOLS_POWER_METER_WAVELENGTH_17);
		}

		/// <summary>
		/// Releases designer components before the base control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer code here never assigns components, so this check skips it unless other
			// code sets it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The designer layout splits the 272x450 root grid into a content row and a fixed 60-pixel
		/// footer row, leaving 390 pixels for the power-meter panel. The footer has three equal
		/// percentage columns for Back, Set Reference and Confirm. Labels inside the panel sit at
		/// absolute offsets. The wavelength grid is 2x2: the radio buttons are in row 0, and the
		/// power title and reading are in row 1. The design-time captions and the sample reading
		/// are replaced at runtime by ChangeFontAndDisplayText, SetupBeforeShow and updateReadings.
		/// Wavelength 1 is checked by default, so the first show starts at WvLow.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
			this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
			this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
			this.uiButtonBack = new Renvaren.UIElements.UIButton();
			this.uiButtonSetReference = new Renvaren.UIElements.UIButton();
			this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
			this.uiPanelPowerMeter = new Renvaren.UIElements.UIPanel();
			this.uiLabelPowerMeterTitle = new Renvaren.UIElements.UILabel();
			this.uiLabelLightSourceRemarks = new Renvaren.UIElements.UILabel();
			this.uiLabelStep1 = new Renvaren.UIElements.UILabel();
			this.uiGridPanelWavelength = new Renvaren.UIElements.UIGridPanel();
			this.uiRadioButtonWaveLength2 = new Renvaren.UIElements.UIRadioButton();
			this.uiRadioButtonWaveLength1 = new Renvaren.UIElements.UIRadioButton();
			this.uiLabelAbsolutePowerTitle = new Renvaren.UIElements.UILabel();
			this.uiLabelAbsolutePowerReading = new Renvaren.UIElements.UILabel();
			this.uiElementPanelControl.SuspendElementLayout();
			base.SuspendLayout();
			this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
			this.uiElementPanelControl.Children.Add(this.uiGridPanel);
			this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
			this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
			this.uiGridPanel.Children.Add(this.uiPanelPowerMeter, 0, 0);
			this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
			this.uiGridPanel.Name = "uiGridPanel";
			this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60.0, Renvaren.UIElements.GridLineValueType.Absolute, true));
			this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
			this.uiGridPanelButtonFooter.Children.Add(this.uiButtonSetReference, 1, 0);
			this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
			this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
			this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
			this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
			this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
			this.uiButtonBack.IsFocusable = false;
			this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonBack.Name = "uiButtonBack";
			this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButtonBack.TabIndex = 3;
			this.uiButtonSetReference.BorderColor = System.Drawing.Color.DarkSlateGray;
			this.uiButtonSetReference.IsFocusable = false;
			this.uiButtonSetReference.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonSetReference.Name = "uiButtonSetReference";
			this.uiButtonSetReference.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButtonSetReference.TabIndex = 1;
			this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
			this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
			this.uiButtonConfirm.IsFocusable = false;
			this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonConfirm.Name = "uiButtonConfirm";
			this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButtonConfirm.TabIndex = 2;
			this.uiPanelPowerMeter.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Horizontal;
			this.uiPanelPowerMeter.BorderColor = System.Drawing.Color.Silver;
			this.uiPanelPowerMeter.BorderThickness = 2;
			this.uiPanelPowerMeter.Children.Add(this.uiLabelPowerMeterTitle);
			this.uiPanelPowerMeter.Children.Add(this.uiLabelLightSourceRemarks);
			this.uiPanelPowerMeter.Children.Add(this.uiLabelStep1);
			this.uiPanelPowerMeter.Children.Add(this.uiGridPanelWavelength);
			this.uiPanelPowerMeter.EnableScroll = false;
			this.uiPanelPowerMeter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
			this.uiPanelPowerMeter.Name = "uiPanelPowerMeter";
			this.uiPanelPowerMeter.Padding = new Renvaren.UIElements.Thickness(2);
			this.uiPanelPowerMeter.RoundedCornerRadius = 10;
			this.uiPanelPowerMeter.TabIndex = 1;
			this.uiLabelPowerMeterTitle.Font = new System.Drawing.Font("Verdana", 12f, System.Drawing.FontStyle.Bold);
			this.uiLabelPowerMeterTitle.ForeColor = System.Drawing.Color.Cyan;
			this.uiLabelPowerMeterTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 115, 20);
			this.uiLabelPowerMeterTitle.Name = "uiLabelPowerMeterTitle";
			this.uiLabelPowerMeterTitle.Text = "Power Meter";
			this.uiLabelLightSourceRemarks.AutoSize = false;
			this.uiLabelLightSourceRemarks.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 232, 0, 0, 236, 138);
			this.uiLabelLightSourceRemarks.Name = "uiLabelLightSourceRemarks";
			this.uiLabelLightSourceRemarks.TabIndex = 5;
			this.uiLabelLightSourceRemarks.Text = "Step 2:\r\nPress target button to set this reading as reference\r\nPress next to start measurement.\r\n\r\nInformation: Previous reference is used if set reference is not done.";
			this.uiLabelStep1.AutoSize = false;
			this.uiLabelStep1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 36, 0, 0, 236, 36);
			this.uiLabelStep1.Name = "uiLabelStep1";
			this.uiLabelStep1.TabIndex = 6;
			this.uiLabelStep1.Text = "Step 1:\r\nPlease choose a wavelength";
			this.uiGridPanelWavelength.Children.Add(this.uiRadioButtonWaveLength2, 1, 0);
			this.uiGridPanelWavelength.Children.Add(this.uiRadioButtonWaveLength1, 0, 0);
			this.uiGridPanelWavelength.Children.Add(this.uiLabelAbsolutePowerTitle, 0, 1);
			this.uiGridPanelWavelength.Children.Add(this.uiLabelAbsolutePowerReading, 1, 1);
			this.uiGridPanelWavelength.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelWavelength.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelWavelength.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 72, 0, 0, 236, 85);
			this.uiGridPanelWavelength.Name = "uiGridPanelWavelength";
			this.uiGridPanelWavelength.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelWavelength.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
			this.uiGridPanelWavelength.TabIndex = 7;
			this.uiRadioButtonWaveLength2.AutoSize = false;
			this.uiRadioButtonWaveLength2.IsFocusable = false;
			this.uiRadioButtonWaveLength2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 118, 42);
			this.uiRadioButtonWaveLength2.Name = "uiRadioButtonWaveLength2";
			this.uiRadioButtonWaveLength2.Text = "1300nm";
			this.uiRadioButtonWaveLength1.AutoSize = false;
			this.uiRadioButtonWaveLength1.Checked = true;
			this.uiRadioButtonWaveLength1.IsFocusable = false;
			this.uiRadioButtonWaveLength1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 118, 42);
			this.uiRadioButtonWaveLength1.Name = "uiRadioButtonWaveLength1";
			this.uiRadioButtonWaveLength1.TabIndex = 1;
			this.uiRadioButtonWaveLength1.Text = "850nm";
			this.uiLabelAbsolutePowerTitle.AutoSize = false;
			this.uiLabelAbsolutePowerTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 118, 42);
			this.uiLabelAbsolutePowerTitle.Name = "uiLabelAbsolutePowerTitle";
			this.uiLabelAbsolutePowerTitle.TabIndex = 2;
			this.uiLabelAbsolutePowerTitle.Text = "Absolute Power:";
			this.uiLabelAbsolutePowerTitle.TextAlignment = Renvaren.Drawing.Alignment.Left;
			this.uiLabelAbsolutePowerReading.AutoSize = false;
			this.uiLabelAbsolutePowerReading.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 118, 42);
			this.uiLabelAbsolutePowerReading.Name = "uiLabelAbsolutePowerReading";
			this.uiLabelAbsolutePowerReading.TabIndex = 3;
			this.uiLabelAbsolutePowerReading.Text = "-19.39 dBm";
			this.uiLabelAbsolutePowerReading.TextAlignment = Renvaren.Drawing.Alignment.Left;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.Controls.Add(this.uiElementPanelControl);
			base.Name = "ToolsFiberPowerMeter";
			base.Size = new System.Drawing.Size(272, 450);
			this.uiElementPanelControl.ResumeElementLayout(false);
			base.ResumeLayout(false);
		}
	}
}

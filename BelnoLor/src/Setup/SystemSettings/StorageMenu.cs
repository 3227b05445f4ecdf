/*
 * Shows how much of the internal flash volume and of an attached USB drive is used, as localized
 * text plus a 0 to 100 fill on two progress bars. The constructor builds the designer controls,
 * applies the theme and wires the Back and USB footer buttons. Showing the view and the
 * auto-refresh path both run the same lock-guarded update. That update reads the local volume
 * first and then the USB drive through ShowUsbInfo. Back returns to the previous UI state. The USB
 * button refreshes the USB bar and switches the state machine to the USB-attached state when a
 * drive is found.
 */
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;
using BelnoLor.Base;
using BelnoLor.Common;
using BelnoLor.Skins;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Setup.SystemSettings
{
	/// <summary>
	/// Storage settings screen showing used space for local and USB storage, with a footer for
	/// going back and for USB file operations.
	/// </summary>
	public class StorageMenu : CommonView, IViewCommonSetupBeforeShow, IViewAutoRefreshValueDisplay, IChangeThemeDynamic
	{
		#region GUI Components

		/// <summary>
		/// InitializeComponent does not assign this container, so it stays null unless set
		/// elsewhere, and Dispose checks for that.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
		private Renvaren.UIElements.UIGridPanel uiGridPanel;
		private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
		private Renvaren.UIElements.UIButton uiButtonBack;
		/// <summary>
		/// The middle footer slot gets the footer theme in initThemesLocal, but initEvents attaches
		/// no click handler to it and it gets no icon.
		/// </summary>
		private Renvaren.UIElements.UIButton uiButton2;
		private Renvaren.UIElements.UIButton uiButtonUSBOperation;
		private Renvaren.UIElements.UIPanel uiPanelStorage;
		private Renvaren.UIElements.UILabel uiLabelStorageTitle;
		private Renvaren.UIElements.UILabel uiLabelLocal;
		private Renvaren.UIElements.UIProgressBar uiProgressBarLocalStorage;
		private Renvaren.UIElements.UILabel uiLabelUSB;
		private Renvaren.UIElements.UIProgressBar uiProgressBarUSBStorage;
		/// <summary>
		/// These two label and bar pairs are hidden by the designer, and the refresh code never
		/// gives their bars a value; only their label texts are localized.
		/// </summary>
		private Renvaren.UIElements.UILabel uiLabel1;
		private Renvaren.UIElements.UIProgressBar uiProgressBar1;
		private Renvaren.UIElements.UILabel uiLabel2;
		private Renvaren.UIElements.UIProgressBar uiProgressBar2;
		/// <summary>
		/// Guards SetupBeforeShow so a show and an auto-refresh cannot update the progress bars at
		/// the same time.
		/// </summary>
		private object lock_obj = new object();

		#endregion GUI Components

		#region Constructor

		public StorageMenu()
		{
			// The designer controls must exist before the theme and event wiring below touch them.
			InitializeComponent();
			// initControls has no body, so in practice the order here is designer build, then
			// theme, then event wiring.
			this.initControls();
			this.initThemesLocal();
			this.initEvents();
		}

		#endregion Constructor

		#region Initial Controls, Theme, Event

		/// <summary>
		/// Only the Back and USB buttons get icons from the skin's footer image list; the storage
		/// labels and bars are themed in ChangeFontAndDisplayText instead.
		/// </summary>
		public void initThemesLocal()
		{
			ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonUSBOperation);
			ThemeManager.applyUIPanelTheme(this.uiPanelStorage);

			this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
			this.uiButtonUSBOperation.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.USB);

		}

		public void initControls()
		{
		}

		/// <summary>
		/// Call this only once, as the constructor does. A second call would attach each handler
		/// again, so one click would navigate or query the drive twice.
		/// </summary>
		public void initEvents()
		{
			this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonBack_Click);
			this.uiButtonUSBOperation.Click += new UIMouseEventHandler(uiButtonUSBOperation_Click);
		}

		#endregion Initial Controls, Theme, Event

		#region Event Handler

		private void uiButtonUSBOperation_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
		{
			ShowUsbInfo();
			// The drive is queried again after ShowUsbInfo. Navigation follows this second result,
			// so the screen opens only if a drive is present at that moment, even if the bar just
			// showed otherwise.
			UsbStorageDataInfo usbinfo = getUsbStorageDataInfo();
			if (usbinfo.usbExist)
			{
				// The view does not open the USB screen itself; it only changes the state
				// machine's current state.
				mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Event_Usb_Attached);
			}
		}

		private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
		{
			// Returns to whichever UI state came before this one, not to a fixed menu.
			mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
		}

		#endregion Event Handler

		#region Local Methods
		/// <summary>
		/// The format is looked up on every call, so after a language change the bar text follows
		/// the new language on the next refresh.
		/// </summary>
		private string prepareString(DriveInfoDataInMB dmb)
		{
			string formatValue = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.InspectionItemStorage_AvailSpaceInfo);
			// The localized format string decides where the values appear: {0} receives
			// lpFreeMegBytesAvailable and {1} receives lpTotalNumberOfFreeMegBytes.
			string progressText = String.Format(formatValue, dmb.lpFreeMegBytesAvailable, dmb.lpTotalNumberOfFreeMegBytes);
			return progressText;
		}

		/// <summary>
		/// The result goes straight into bars whose Maximum is 100, so the percentage is also the
		/// fill amount.
		/// </summary>
		private int prepareInt(DriveInfoDataInMB dmb)
		{
			// Percentage of the drive consumed, for example 350 of 700 MB gives (350/700)*100 =
			// 50.
			float value = (dmb.lpConsumedMegBytes/dmb.lpTotalNumberOfMegBytes)*100;
			// The cast drops the fraction, so 49.9 is shown as 49.
			return (int)(value);
		}

		private UsbStorageDataInfo getUsbStorageDataInfo()
		{
			return mAbstractActionController.ModelMediatorFacade.UsbStorage.GetUsbDataStorageInfo(true);
		}

		/// <summary>
		/// Runs under lock_obj when called from SetupBeforeShow, but without the lock when called
		/// from the USB button handler.
		/// </summary>
		private void ShowUsbInfo()
		{
			UsbStorageDataInfo usbinfo = getUsbStorageDataInfo();
			// With no USB drive, the bar shows "---" and an empty fill instead of keeping values
			// from a drive that is gone.
			string progressText = "---";
			int progressValue = 0;
			if (usbinfo.usbExist)
			{
				DriveInfoDataInMB dmb = usbinfo.driveDataInfoInMb;
				progressText = prepareString(dmb);
				progressValue = prepareInt(dmb);
			}

			// Both values are replaced on every call, overwriting the designer's placeholder text,
			// so no earlier reading survives a refresh.
			uiProgressBarUSBStorage.TextFormat = progressText;
			uiProgressBarUSBStorage.Value = progressValue;
		}
		#endregion Local Methods

		#region IViewBasicAttribute & IViewCommonSetupBeforeShow Interface implementation

		/// <summary>
		/// Serves both as the pre-show setup and as the delegate that AutoRefreshDisplay passes to
		/// ViewUtility.
		/// </summary>
		public void SetupBeforeShow()
		{
			// Local and USB values are refreshed together under the lock, so one pass never shows
			// a mix of old and new readings.
			lock (lock_obj)
			{
				// Internal storage is always read from the \ResidentFlash volume.
				DriveInfoDataInMB dmb = DriveInfoHelper.DriveFreeMegaBytes("\\ResidentFlash");
				uiProgressBarLocalStorage.TextFormat = prepareString(dmb);
				uiProgressBarLocalStorage.Value = prepareInt(dmb);
				ShowUsbInfo();
			}
		}

		#endregion

		#region IViewAutoRefreshValueDisplay Interface implementation

		public void AutoRefreshDisplay()
		{
			// Runs SetupBeforeShow only while this view is visible, so hidden screens do not poll
			// the drives.
			ViewUtility.AutoRefreshDisplayIfVisible(new DelegateVoidReturnVoidParam(SetupBeforeShow), this);
		}

		#endregion IViewAutoRefreshValueDisplay Interface implementation

		#region Implements IViewChangeLanguage

		/// <summary>
		/// The progress bars get no text here. Their text comes from prepareString, so the new
		/// language appears on them only at the next SetupBeforeShow.
		/// </summary>
		public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
		{
			// Fonts and colours are reapplied on each language change, before the new texts are
			// assigned.
			ThemeManager.applyUILabelHeaderTheme(this.uiLabelStorageTitle);
			ThemeManager.applyUILabelRegularTheme(this.uiLabelLocal);
			ThemeManager.applyUIProgressBarTheme(this.uiProgressBarLocalStorage);
			ThemeManager.applyUILabelRegularTheme(this.uiLabelUSB);
			ThemeManager.applyUIProgressBarTheme(this.uiProgressBarUSBStorage);
			this.uiLabelStorageTitle.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.MainMenuStorage);
			this.uiLabelLocal.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.LabelStorage_LocalStorage);
			// These labels are set even though the designer hides them, so their text is already
			// localized if they are later shown.
			this.uiLabel1.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.LabelStorage_Copper);
			this.uiLabel2.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.LabelStorage_Fiber);
			this.uiLabelUSB.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.LabelStorage_USB);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose, and not when this runs from a
			// finalizer.
			if (disposing && components != null) { components.Dispose(); }
			base.Dispose(disposing);
		}

		#endregion 

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
			this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
			this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
			this.uiButtonBack = new Renvaren.UIElements.UIButton();
			this.uiButton2 = new Renvaren.UIElements.UIButton();
			this.uiButtonUSBOperation = new Renvaren.UIElements.UIButton();
			this.uiPanelStorage = new Renvaren.UIElements.UIPanel();
			this.uiLabelStorageTitle = new Renvaren.UIElements.UILabel();
			this.uiLabelLocal = new Renvaren.UIElements.UILabel();
			this.uiProgressBarLocalStorage = new Renvaren.UIElements.UIProgressBar();
			this.uiLabelUSB = new Renvaren.UIElements.UILabel();
			this.uiProgressBarUSBStorage = new Renvaren.UIElements.UIProgressBar();
			this.uiLabel1 = new Renvaren.UIElements.UILabel();
			this.uiProgressBar1 = new Renvaren.UIElements.UIProgressBar();
			this.uiLabel2 = new Renvaren.UIElements.UILabel();
			this.uiProgressBar2 = new Renvaren.UIElements.UIProgressBar();
			this.uiElementPanelControl.SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackColor = System.Drawing.Color.Silver;
			this.uiElementPanelControl.Children.Add(this.uiGridPanel);
			this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
			// 
			// uiGridPanel
			// 
			this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
			this.uiGridPanel.Children.Add(this.uiPanelStorage, 0, 0);
			this.uiGridPanel.Columns.Add(100, Renvaren.UIElements.GridLineValueType.Percentage, true);
			this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
			this.uiGridPanel.Name = "uiGridPanel";
			this.uiGridPanel.Rows.Add(100, Renvaren.UIElements.GridLineValueType.Percentage, true);
			this.uiGridPanel.Rows.Add(60, Renvaren.UIElements.GridLineValueType.Absolute, true);
			// 
			// uiGridPanelButtonFooter
			// 
			this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
			this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
			this.uiGridPanelButtonFooter.Children.Add(this.uiButtonUSBOperation, 2, 0);
			this.uiGridPanelButtonFooter.Columns.Add(100, Renvaren.UIElements.GridLineValueType.Percentage, true);
			this.uiGridPanelButtonFooter.Columns.Add(100, Renvaren.UIElements.GridLineValueType.Percentage, true);
			this.uiGridPanelButtonFooter.Columns.Add(100, Renvaren.UIElements.GridLineValueType.Percentage, true);
			this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
			this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
			this.uiGridPanelButtonFooter.Rows.Add(100, Renvaren.UIElements.GridLineValueType.Percentage, true);
			// 
			// uiButtonBack
			// 
			this.uiButtonBack.IsFocusable = false;
			this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonBack.Name = "uiButtonBack";
			this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			// 
			// uiButton2
			// 
			this.uiButton2.IsFocusable = false;
			this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButton2.Name = "uiButton2";
			this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButton2.TabIndex = 1;
			// 
			// uiButtonUSBOperation
			// 
			this.uiButtonUSBOperation.IsFocusable = false;
			this.uiButtonUSBOperation.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonUSBOperation.Name = "uiButtonUSBOperation";
			this.uiButtonUSBOperation.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButtonUSBOperation.TabIndex = 2;
			// 
			// uiPanelStorage
			// 
			this.uiPanelStorage.BorderColor = System.Drawing.Color.Silver;
			this.uiPanelStorage.BorderThickness = 2;
			this.uiPanelStorage.Children.Add(this.uiLabelStorageTitle);
			this.uiPanelStorage.Children.Add(this.uiLabelLocal);
			this.uiPanelStorage.Children.Add(this.uiProgressBarLocalStorage);
			this.uiPanelStorage.Children.Add(this.uiLabelUSB);
			this.uiPanelStorage.Children.Add(this.uiProgressBarUSBStorage);
			this.uiPanelStorage.Children.Add(this.uiLabel1);
			this.uiPanelStorage.Children.Add(this.uiProgressBar1);
			this.uiPanelStorage.Children.Add(this.uiLabel2);
			this.uiPanelStorage.Children.Add(this.uiProgressBar2);
			this.uiPanelStorage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
			this.uiPanelStorage.Name = "uiPanelStorage";
			this.uiPanelStorage.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
			this.uiPanelStorage.RoundedCornerRadius = 10;
			this.uiPanelStorage.TabIndex = 1;
			// 
			// uiLabelStorageTitle
			// 
			this.uiLabelStorageTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
			this.uiLabelStorageTitle.ForeColor = System.Drawing.Color.Cyan;
			this.uiLabelStorageTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 71, 20);
			this.uiLabelStorageTitle.Name = "uiLabelStorageTitle";
			this.uiLabelStorageTitle.Text = "Storage";
			// 
			// uiLabelLocal
			// 
			this.uiLabelLocal.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiLabelLocal.ForeColor = System.Drawing.Color.White;
			this.uiLabelLocal.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 54, 0, 0, 98, 17);
			this.uiLabelLocal.Name = "uiLabelLocal";
			this.uiLabelLocal.TabIndex = 4;
			this.uiLabelLocal.Text = "Local Storage:";
			// 
			// uiProgressBarLocalStorage
			// 
			this.uiProgressBarLocalStorage.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.LightSlateGray, Renvaren.Drawing.FillDirection.Horizontal);
			this.uiProgressBarLocalStorage.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiProgressBarLocalStorage.ForeColor = System.Drawing.Color.White;
			this.uiProgressBarLocalStorage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 72, 0, 0, 240, 20);
			this.uiProgressBarLocalStorage.Maximum = 100D;
			this.uiProgressBarLocalStorage.Name = "uiProgressBarLocalStorage";
			this.uiProgressBarLocalStorage.ProgressFill.BackColor = System.Drawing.Color.Turquoise;
			this.uiProgressBarLocalStorage.TabIndex = 5;
			this.uiProgressBarLocalStorage.TextFormat = "{1} MB of {3} MB Used";
			// 
			// uiLabelUSB
			// 
			this.uiLabelUSB.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiLabelUSB.ForeColor = System.Drawing.Color.White;
			this.uiLabelUSB.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 116, 0, 0, 92, 17);
			this.uiLabelUSB.Name = "uiLabelUSB";
			this.uiLabelUSB.TabIndex = 6;
			this.uiLabelUSB.Text = "USB Storage:";
			// 
			// uiProgressBarUSBStorage
			// 
			this.uiProgressBarUSBStorage.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.LightSlateGray, Renvaren.Drawing.FillDirection.Horizontal);
			this.uiProgressBarUSBStorage.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiProgressBarUSBStorage.ForeColor = System.Drawing.Color.White;
			this.uiProgressBarUSBStorage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 133, 0, 0, 240, 20);
			this.uiProgressBarUSBStorage.Maximum = 100D;
			this.uiProgressBarUSBStorage.Name = "uiProgressBarUSBStorage";
			this.uiProgressBarUSBStorage.TabIndex = 7;
			this.uiProgressBarUSBStorage.TextFormat = "{1} MB of {3} MB Used";
			// 
			// uiLabel1
			// 
			this.uiLabel1.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiLabel1.ForeColor = System.Drawing.Color.White;
			this.uiLabel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 176, 0, 0, 111, 17);
			this.uiLabel1.Name = "uiLabel1";
			this.uiLabel1.TabIndex = 6;
			this.uiLabel1.Text = "Copper Storage:";
			this.uiLabel1.Visible = false;
			// 
			// uiProgressBar1
			// 
			this.uiProgressBar1.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.LightSlateGray, Renvaren.Drawing.FillDirection.Horizontal);
			this.uiProgressBar1.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiProgressBar1.ForeColor = System.Drawing.Color.White;
			this.uiProgressBar1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 195, 0, 0, 240, 20);
			this.uiProgressBar1.Maximum = 4000D;
			this.uiProgressBar1.Name = "uiProgressBar1";
			this.uiProgressBar1.TabIndex = 7;
			this.uiProgressBar1.TextFormat = "0 of 6000 Record Used";
			this.uiProgressBar1.Visible = false;
			// 
			// uiLabel2
			// 
			this.uiLabel2.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiLabel2.ForeColor = System.Drawing.Color.White;
			this.uiLabel2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 238, 0, 0, 97, 17);
			this.uiLabel2.Name = "uiLabel2";
			this.uiLabel2.TabIndex = 6;
			this.uiLabel2.Text = "Fiber Storage:";
			this.uiLabel2.Visible = false;
			// 
			// uiProgressBar2
			// 
			this.uiProgressBar2.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.LightSlateGray, Renvaren.Drawing.FillDirection.Horizontal);
			this.uiProgressBar2.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
			this.uiProgressBar2.ForeColor = System.Drawing.Color.White;
			this.uiProgressBar2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 257, 0, 0, 240, 20);
			this.uiProgressBar2.Maximum = 4000D;
			this.uiProgressBar2.Name = "uiProgressBar2";
			this.uiProgressBar2.TabIndex = 7;
			this.uiProgressBar2.TextFormat = "0 of 10000 Record Used";
			this.uiProgressBar2.Visible = false;
			// 
			// StorageMenu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.uiElementPanelControl);
			this.Name = "StorageMenu";
			this.Size = new System.Drawing.Size(272, 450);
			this.uiElementPanelControl.ResumeElementLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}

/*
 * Lets the user set the system date, time and display format. SetupBeforeShow fills the two
 * pickers with the current local time and restores the radio buttons from the saved settings.
 * Radio clicks only change how the pickers display their values. Confirm merges the date and time
 * pickers into one value, sets the system clock in UTC, and saves the chosen format to memory and
 * file. It then pushes the settings to remote, goes back to the previous screen and refreshes the
 * header clock.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using BelnoLor.Common;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using BelnoLor.Skins;
using Sigma.Model.Interfaces;
using Sigma.Model.SigmaDateTime;
namespace BelnoLor.Setup.SystemSettings
{
    public partial class DateTimeSetupMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
       
        /// <summary>
        /// These patterns become the time picker's CustomFormat. "hh" is a 12-hour clock with the
        /// "tt" AM/PM designator, while "HH" runs 0 to 23; at 14:05 they show "02:05 PM" and
        /// "14:05".
        /// </summary>
        private const string TIME_FORMAT_12HR = "hh:mm tt";
        private const string TIME_FORMAT_24HR = "HH:mm";

        /// <summary>
        /// MM is the month, since lowercase mm means minutes in .NET patterns. For the 7th of
        /// March, dd-MM-yyyy starts "07-03-" and MM-dd-yyyy starts "03-07-".
        /// </summary>
        private const string DATE_FORMAT_YYYY_MM_DD = "yyyy-MM-dd";
        private const string DATE_FORMAT_MM_DD_YYYY = "MM-dd-yyyy";
        private const string DATE_FORMAT_DD_MM_YYYY = "dd-MM-yyyy";	
		
        /// <summary>
        /// InitializeComponent must run first because theming and event wiring use the controls it
        /// creates.
        /// </summary>
        public DateTimeSetupMenu()
        {
            InitializeComponent();
            initControls();
            initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// The time and date format sub-panels are themed with extra flags that the outer panels do
        /// not get. Only Back and Confirm receive footer images here; uiButton2 gets the footer
        /// theme alone.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            		
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            		
            ThemeManager.applyUIPanelTheme(this.uiPanelDateTimePicker);	
            ThemeManager.applyUIDateTimePickerTheme(this.uiDateTimePickerDate);
            ThemeManager.applyUIDateTimePickerTheme(this.uiDateTimePickerTime);
		    			
            ThemeManager.applyUIPanelTheme(this.uiPanelDateTimeFormat);
            ThemeManager.applyUIPanelTheme(this.uiPanelTimeFormat, false, true);
            ThemeManager.applyUIRadioButtonTheme(this.uiRadioButton24hr);
            ThemeManager.applyUIRadioButtonTheme(this.uiRadioButton12hr);
            ThemeManager.applyUIPanelTheme(this.uiPanelDateFormat, false, true);
            ThemeManager.applyUIRadioButtonTheme(this.uiRadioButtonddmmyyyy);
            ThemeManager.applyUIRadioButtonTheme(this.uiRadioButtonmmddyyyy);
            ThemeManager.applyUIRadioButtonTheme(this.uiRadioButtonyyyymmdd);
            		
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);		
        }
	
        public void initControls()
        {
        }
        
       /// <summary>
       /// Each call adds another set of handlers, so running it twice would fire every handler
       /// twice per click.
       /// </summary>
       public  void initEvents()
       {
       	this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
       	this.uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
		
       	this.uiRadioButtonddmmyyyy.Click +=new UIMouseEventHandler(uiRadioButtonddmmyyyy_Click);
       	this.uiRadioButtonmmddyyyy.Click += new UIMouseEventHandler(uiRadioButtonmmddyyyy_Click);
       	this.uiRadioButtonyyyymmdd.Click += new UIMouseEventHandler(uiRadioButtonyyyymmdd_Click);
       		
       	this.uiRadioButton24hr.Click += new UIMouseEventHandler(uiRadioButton24hr_Click);
       	this.uiRadioButton12hr.Click += new UIMouseEventHandler(uiRadioButton12hr_Click);
       }

       /// <summary>
       /// Only the preview changes here; nothing is saved until Confirm reads the radio states.
       /// </summary>
       private void uiRadioButton12hr_Click(object sender, UIMouseEventArgs e)
       {
           changeTimeFormatUi(TIME_FORMAT_12HR);
       }
       private void uiRadioButton24hr_Click(object sender, UIMouseEventArgs e)
       {
           changeTimeFormatUi(TIME_FORMAT_24HR);
       }		

	
      /// <summary>
      /// Only the display pattern changes; the picker's Value stays the same.
      /// </summary>
      private void changeTimeFormatUi(string format)
	   {
          this.uiDateTimePickerTime.CustomFormat = format;
	   }
	
      private void changeDateFormatUi(string format)
	   {
          this.uiDateTimePickerDate.CustomFormat = format;
	   }

        private void uiRadioButtonyyyymmdd_Click(object sender, UIMouseEventArgs e)
        {
           changeDateFormatUi(DATE_FORMAT_YYYY_MM_DD);
        }
	
       private void uiRadioButtonmmddyyyy_Click(object sender, UIMouseEventArgs e)
        {
           changeDateFormatUi(DATE_FORMAT_MM_DD_YYYY);      	
        }

        private void uiRadioButtonddmmyyyy_Click(object sender, UIMouseEventArgs e)
        {
            changeDateFormatUi(DATE_FORMAT_DD_MM_YYYY);
        }
		
       /// <summary>
       /// Leaves without saving, so picker and radio edits made on this screen are dropped.
       /// </summary>
       private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
           mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
           ConfirmDateTime();
        }
			
		/// <summary>
		/// The year, month and day come from the date picker and the hour, minute and second from
		/// the time picker, so milliseconds are dropped. The new DateTime has Unspecified kind,
		/// which ToUniversalTime treats as local; at UTC+2, 14:05 local is sent as 12:05 UTC.
		/// </summary>
		private void ConfirmDateTime()
		{
            DateTime dateOnly = this.uiDateTimePickerDate.Value;
            DateTime timeOnly = this.uiDateTimePickerTime.Value;
            DateTime newDateTime = new DateTime(dateOnly.Year, dateOnly.Month, dateOnly.Day,
                timeOnly.Hour, timeOnly.Minute, timeOnly.Second);
            ISigmaDateTime iSigmaDateTime = mAbstractActionController.ModelMediatorFacade.SigmaDateTime;
            iSigmaDateTime.SetSystemUtcTime(newDateTime.ToUniversalTime());
            // Each date radio is paired with each time radio, giving six format values. If none of
            // the six pairs is checked, Undefined is what gets saved.
            SigmaDateTimeFormatE selectedDateTimeFormat = SigmaDateTimeFormatE.Undefined;
            if (this.uiRadioButtonddmmyyyy.Checked && this.uiRadioButton24hr.Checked)
            {
                selectedDateTimeFormat = SigmaDateTimeFormatE.dd_mm_yyyy_24hr;
            }
            else if (this.uiRadioButtonmmddyyyy.Checked && this.uiRadioButton24hr.Checked)
            {
                selectedDateTimeFormat = SigmaDateTimeFormatE.mm_dd_yyyy_24hr;
            }
            else if (this.uiRadioButtonyyyymmdd.Checked && this.uiRadioButton24hr.Checked)
            {
                 selectedDateTimeFormat = SigmaDateTimeFormatE.yyyy_mm_dd_24hr;
            }
            else if (this.uiRadioButtonddmmyyyy.Checked && this.uiRadioButton12hr.Checked)
            {
                selectedDateTimeFormat = SigmaDateTimeFormatE.dd_mm_yyyy_12hr;
            }
            else if (this.uiRadioButtonmmddyyyy.Checked && this.uiRadioButton12hr.Checked)
            {
                 selectedDateTimeFormat = SigmaDateTimeFormatE.mm_dd_yyyy_12hr;
            }
            else if (this.uiRadioButtonyyyymmdd.Checked && this.uiRadioButton12hr.Checked)
            {
                selectedDateTimeFormat = SigmaDateTimeFormatE.yyyy_mm_dd_12hr;
            }
			
            // The settings are fetched, only the format is changed, and the result is written
            // back. This happens before PushSettingsToRemote, so that call runs after the stored
            // settings hold the new format.
            SystemSettingsData bakSettingsData = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            bakSettingsData.DateTimeFormat = selectedDateTimeFormat;
            mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.PushDataToMemoryAndFile(bakSettingsData);
			
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            // The header refresh runs after the system time and format have both been set.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
		
            mAbstractActionController.ViewOps.HeaderDateTimeRefresh();
        }
	
		
		
        /// <summary>
        /// Both pickers get the same local time; each one shows only its own part through its
        /// Format or CustomFormat.
        /// </summary>
        public void  SetupBeforeShow()
        {
            ISigmaDateTime iSigmaDateTime = mAbstractActionController.ModelMediatorFacade.SigmaDateTime;
            DateTime currentLocalDateTime = iSigmaDateTime.GetLocalTime();
            this.uiDateTimePickerDate.Value = currentLocalDateTime;
            this.uiDateTimePickerTime.Value = currentLocalDateTime;
			
            SystemSettingsData currentSettingsData= mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            // The radio states and picker formats are set directly here rather than through the
            // Click handlers. A value outside the six cases, such as Undefined, leaves the
            // previous radio states and CustomFormat unchanged. On the first show those are the
            // designer defaults, with dd/mm/yyyy and 24:00 checked.
            switch (currentSettingsData.DateTimeFormat)
            {
                case SigmaDateTimeFormatE.dd_mm_yyyy_24hr:
                    this.uiRadioButtonddmmyyyy.Checked = true;
                    this.uiRadioButton24hr.Checked = true;				
                    changeDateFormatUi(DATE_FORMAT_DD_MM_YYYY);
                    changeTimeFormatUi(TIME_FORMAT_24HR);
                    break;
                case SigmaDateTimeFormatE.mm_dd_yyyy_24hr:
                    this.uiRadioButtonmmddyyyy.Checked = true;
                    this.uiRadioButton24hr.Checked = true;
                    changeDateFormatUi(DATE_FORMAT_MM_DD_YYYY);
                    changeTimeFormatUi(TIME_FORMAT_24HR);
                    break;
                case SigmaDateTimeFormatE.yyyy_mm_dd_24hr:
                    this.uiRadioButtonyyyymmdd.Checked = true;
                    this.uiRadioButton24hr.Checked = true;
                    changeDateFormatUi(DATE_FORMAT_YYYY_MM_DD);
                    changeTimeFormatUi(TIME_FORMAT_24HR);
                    break;
                case SigmaDateTimeFormatE.dd_mm_yyyy_12hr:
                    this.uiRadioButtonddmmyyyy.Checked = true;
                    this.uiRadioButton12hr.Checked = true;
                    changeDateFormatUi(DATE_FORMAT_DD_MM_YYYY);
                    changeTimeFormatUi(TIME_FORMAT_12HR);
                    break;
                case SigmaDateTimeFormatE.mm_dd_yyyy_12hr:
                    this.uiRadioButtonmmddyyyy.Checked = true;
                    this.uiRadioButton12hr.Checked = true;
                    changeDateFormatUi(DATE_FORMAT_MM_DD_YYYY);
                    changeTimeFormatUi(TIME_FORMAT_12HR);
                    break;
                case SigmaDateTimeFormatE.yyyy_mm_dd_12hr:
                    this.uiRadioButtonyyyymmdd.Checked = true;
                    this.uiRadioButton12hr.Checked = true;
                    changeDateFormatUi(DATE_FORMAT_YYYY_MM_DD);
                    changeTimeFormatUi(TIME_FORMAT_12HR);
                    break;
                default:
                    break;
            }			
        }
		
        #region IChangeThemeDynamic 成员

        /// <summary>
        /// Header styling is applied first, then the titles are set from the language manager,
        /// replacing the designer's fixed English text.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelFormatTitle);
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelDateTimeTitle);
          	
            this.uiLabelDateTimeTitle.Text = langMgr.GetString( LanguageKey.DateTime);
            this.uiLabelFormatTitle.Text = langMgr.GetString(LanguageKey.Format);
        }

        #endregion



	}
}

/*
 * Warns the user when the near device's calibration is close to or past its date, on Dalrovo units
 * that booted as Copper or Fiber. VerifyCalibrationDueDate reads the stored date from the device
 * info and adds one year to get a reminder point. It then shows either a pre-expiry box or an
 * expired box. GetString_Calibration fills the localized text for the boot unit type, and
 * GetDateFormatSettings formats each date in the layout chosen in the system settings. The
 * showcalwarning flag, set through setshowcalwarningflag, gates the whole check and starts out
 * true.
 */
namespace Sigma.Model.Calibration
{
    using Sigma.Model;
    using Sigma.Model.Data;
    using Sigma.Model.Localization;
    using Sigma.Model.Mediator;
    using Sigma.Model.SigmaDateTime;
    using System;
    using System.Text;

    /// <summary>
    /// Sigma.Model.Calibration.CalibrationOps
    /// </summary>
    public class CalibrationOps
    {
        /// <summary>
        /// Sigma.Model.Calibration.CalibrationOps.mAbstractActionController
        /// </summary>
        private SigmaModelMediatorFacade mAbstractActionController;

        /// <summary>
        /// Sigma.Model.Calibration.CalibrationOps.showcalwarning
        /// </summary>
        private bool showcalwarning = true;

        /// <summary>
        /// Constructor for CalibrationOps.
        /// </summary>
        public CalibrationOps(SigmaModelMediatorFacade a)
        {
            // The facade is the only source for the unit info, device info, message boxes, strings
            // and system settings used below.
            mAbstractActionController = a;
        }

        /// <summary>
        /// Sigma.Model.Calibration.CalibrationOps.setshowcalwarningflag(System.Boolean)
        /// </summary>
        public void setshowcalwarningflag(bool showWarning)
        {
            showcalwarning = showWarning;
        }

        /// <summary>
        /// Sigma.Model.Calibration.CalibrationOps.VerifyCalibrationDueDate
        /// </summary>
        public void VerifyCalibrationDueDate()
        {
            // When the flag is false, nothing is read from the device and no box is shown.
            if (showcalwarning)
            {
                if (mAbstractActionController.UnitInfo.GetUnitInfoData().IsDalrovo())
                {
                    if ((mAbstractActionController.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper)
                        || (mAbstractActionController.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber))
                    {
                        // Device info is read from the unmanaged side again on every call, and
                        // only the near device's date is checked.
                        var di = mAbstractActionController.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                        if (di.NearDeviceInfo.CalibrationDueDate.HasValue)
                        {
                            var CalibrationDate = di.NearDeviceInfo.CalibrationDueDate.Value;
                            // The stored date plus one year is the reminder point. For a stored
                            // date D, the pre-expiry box shows from D plus one year minus 30 days
                            // up to and including D plus one year. The expired box shows after
                            // that, and nothing is shown before the window opens.
                            var ReminderDate = CalibrationDate.AddYears(1);
                            if ((DateTime.Now >= ReminderDate.AddDays(-30)) &&
                               (DateTime.Now <= ReminderDate))
                            {
                                // The informational box gets a localized title and a third
                                // argument of 20 times Constants.MILLISECOND_IN_SECOND, which the
                                // expired box does not receive.
                                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                                  mAbstractActionController.LanguageMgrController.GetString(LanguageKey.COMMON_HIGHLITE_INFORMATION),
                                  GetString_Calibration(false, CalibrationDate), 
                                  20 * Constants.MILLISECOND_IN_SECOND);
                            }
                            else if (DateTime.Now > ReminderDate)
                            {
                                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                                  GetString_Calibration(true, CalibrationDate));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sigma.Model.Calibration.CalibrationOps.GetString_Calibration
        /// </summary>
        private string GetString_Calibration(bool expired, DateTime CalibrationDate)
        {
            // date1 is the stored date and date2 is the same date one year later; the expired
            // texts use only date1.
            var date1 = GetDateFormatSettings(CalibrationDate);
            var date2 = GetDateFormatSettings(CalibrationDate.AddYears(1));

            if (expired)
            {
                if (mAbstractActionController.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper)
                {
                    var s = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.COMMON_STR_CU_CALWARNING_EXPIRED);
                    // Replace swaps every occurrence of the placeholder; a localized string
                    // without the placeholder comes back unchanged.
                    s = s.Replace("[Date]", date1);
                    return s;
                }
                else if (mAbstractActionController.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber)
                {
                    var s = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.COMMON_STR_FI_CALWARNING_EXPIRED);
                    s = s.Replace("[Date]", date1);
                    return s;
                }
                else
                {
                    // Any boot unit type other than Copper or Fiber yields an empty message.
                    return "";
                }
            }
            else
            {
                if (mAbstractActionController.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper)
                {
                    var s = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.COMMON_STR_CU_CALWARNING);
                    // [Date1] and [Date2] are replaced in turn with the stored date and the
                    // reminder date.
                    s = s.Replace("[Date1]", date1);
                    s = s.Replace("[Date2]", date2);
                    return s;
                }
                else if (mAbstractActionController.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber)
                {
                    var s = mAbstractActionController.LanguageMgrController.GetString(LanguageKey.COMMON_STR_FI_CALWARNING);
                    s = s.Replace("[Date1]", date1);
                    s = s.Replace("[Date2]", date2);
                    return s;
                }
                else
                {
                    // Any other boot unit type yields an empty message here too.
                    return "";
                }
            }
        }

        /// <summary>
        /// Sigma.Model.Calibration.CalibrationOps.GetDateFormatSettings(System.DateTime)
        /// </summary>
        private string GetDateFormatSettings(DateTime CalibrationDate)
        {
            // Settings are fetched on every call, so a format change takes effect with the next
            // message.
            var cc = mAbstractActionController.ManagedSystemSetting.FetchData();

            string finalstr;
            switch (cc.DateTimeFormat)
            {
                // The 12-hour and 24-hour variants share a layout because only the date part is
                // printed.
                case SigmaDateTimeFormatE.dd_mm_yyyy_24hr:
                case SigmaDateTimeFormatE.dd_mm_yyyy_12hr:
                    // In these custom patterns '/' stands for the current culture's date
                    // separator, so the output can show a different separator character.
                    finalstr = string.Format("{0:dd/MM/yyyy}", CalibrationDate);
                    break;

                case SigmaDateTimeFormatE.mm_dd_yyyy_24hr:
                case SigmaDateTimeFormatE.mm_dd_yyyy_12hr:
                    finalstr = string.Format("{0:MM/dd/yyyy}", CalibrationDate);
                    break;

                case SigmaDateTimeFormatE.yyyy_mm_dd_24hr:
                case SigmaDateTimeFormatE.yyyy_mm_dd_12hr:
                    finalstr = string.Format("{0:yyyy/MM/dd}", CalibrationDate);
                    break;

                // Any other format value falls back to day/month/year.
                default:
                    finalstr = string.Format("{0:dd/MM/yyyy}", CalibrationDate);
                    break;
            }

            return finalstr;
        }
    }
}

/*
 * Wraps the system clock: SetSystemUtcTime passes the value to SystemTimeHelper, the getters read
 * DateTime.UtcNow and DateTime.Now, and GetDateTimeStringFormat builds a .NET custom format string
 * for one of six date orders, with an optional 24-hour or 12-hour time part.
 */
using System;

using Sigma.Model.Unmanaged;

namespace Sigma.Model.SigmaDateTime
{
    public class SigmaDateTimev1:ISigmaDateTime
    {
        /// <summary>
        /// The value is passed on unchanged; no conversion to UTC happens here.
        /// </summary>
        public void SetSystemUtcTime(DateTime dt)
        {
            SystemTimeHelper.SetSystemTimeManaged(dt);
         }

        public DateTime GetUtcTime()
        {                        
            return DateTime.UtcNow;
        }

        public DateTime GetLocalTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Example: yyyy_mm_dd_12hr with includeTime gives "yyyy-MM-dd hh:mmtt"; with includeTime
        /// false the time part is empty and a trailing space remains, as in "yyyy-MM-dd ". Any
        /// other enum value returns null.
        /// </summary>
        public string GetDateTimeStringFormat(SigmaDateTimeFormatE s,bool includeTime)
        {
            string returnstring = null;
            string hour_12_24_strformat="";
            string hour_12_24_strformat12 = "";
            if (includeTime)
            {
                hour_12_24_strformat = "HH:mm";
                hour_12_24_strformat12 = "hh:mmtt";
            }
            
            switch(s)
            {
                case SigmaDateTimeFormatE.dd_mm_yyyy_24hr:
                    returnstring = "dd-MM-yyyy "+hour_12_24_strformat;
                    break;
                case SigmaDateTimeFormatE.mm_dd_yyyy_24hr:
                    returnstring = "MM-dd-yyyy "+ hour_12_24_strformat;
                    break;
                case SigmaDateTimeFormatE.yyyy_mm_dd_24hr:
                    returnstring = "yyyy-MM-dd "+hour_12_24_strformat;
                    break;
                case SigmaDateTimeFormatE.dd_mm_yyyy_12hr:
                    returnstring = "dd-MM-yyyy " + hour_12_24_strformat12;
                    break;
                case SigmaDateTimeFormatE.mm_dd_yyyy_12hr:
                    returnstring = "MM-dd-yyyy " + hour_12_24_strformat12;
                    break;
                case SigmaDateTimeFormatE.yyyy_mm_dd_12hr:
                    returnstring = "yyyy-MM-dd " + hour_12_24_strformat12;
                    break;
                default:
                    break;
            }

            return returnstring;
        }
    }
}

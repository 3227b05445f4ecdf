/*
 * Colour and time helpers for the charts. Times are doubles counting seconds since NullDateTime,
 * the Unix epoch in UTC. GradientColor and FromTextAlpha shift or scale RGB channels and return
 * opaque colours. CalculateDateTimeFormat picks a format string from a range width. The Align
 * methods snap a time to a year, month or week start and return whole seconds.
 */
using System;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Helper class.
	/// </summary>
	class Helper
	{
        internal static System.DateTime NullDateTime = new System.DateTime(1970, 01, 01, 0, 0, 0, 0, System.DateTimeKind.Utc);
        internal static uint Years4 = 126230400;
        internal static uint s_WeekInSeconds = (uint)DateTimeMeasurementUnit.Week;

        /// <summary>
        /// Gets gradient color.
        /// </summary>
		public static Color GradientColor(Color colorBase, int iDepth)
		{
			// Each channel is shifted by iDepth and clamped to 0..255; alpha is dropped. For
			// example, (250,10,128) with +10 gives (255,20,138).
			int red = colorBase.R + iDepth;
			int green = colorBase.G + iDepth;
			int blue = colorBase.B + iDepth;
			red = Math.Max(Math.Min(red, 0xFF), 0);
			green = Math.Max(Math.Min(green, 0xFF), 0);
			blue = Math.Max(Math.Min(blue, 0xFF), 0);
			return Color.FromArgb(red, green, blue);
		}

		/// <summary>
		/// Gets text color.
		/// </summary>
		public static Color FromTextAlpha(int alpha, Color color)
		{
			int r = color.R;
			int g = color.G;
			int b = color.B;
			// Channels are scaled by (255 - alpha)/255, truncating. With alpha 51 the factor is
			// 204, so R = 200 becomes 160. An alpha of 0 keeps the colour and 255 gives black.
			alpha = 0xFF - alpha;
			r = (r * alpha) / 0xFF;
			g = (g * alpha) / 0xFF;
			b = (b * alpha) / 0xFF;
			return Color.FromArgb(r, g, b);
		}

        /// <summary>
        /// Gets propper date time format.
        /// </summary>
        public static string CalculateDateTimeFormat(double range)
        {
            // The range is in seconds, and the first threshold it reaches wins. For example, 7200
            // gives "dd.MM HH:mm" and 120 gives "HH:mm".
            if (range >= 31557600)
            {
                return "yyyy"; //+year
            }
            else if (range >= 7889400)
            {
                return "MMMM yy"; //+month
            }
            else if (range >= 2628000)
            {
                return "MMMM yy"; //+month
            }
            else if (range >= 604800)
            {
                return "dd.MM"; //+day
            }
            else if (range >= 86400)
            {
                return "dd.MM"; //+day
            }
            else if (range >= 3600)
            {
                return "dd.MM HH:mm"; //+hour
            }
            else if (range >= 60)
            {
                return "HH:mm"; //+ minute 
            }
            //seconds
            if (range <= 60)
            {
                return "mm:ss";
            }
            else if (range <= 3600)
            {
                return "dd MM HH:mm";
            }
            else if (range <= 86400)
            {
                return "m";
            }
            else if (range <= 31557600)
            {
                return "m";
            }
            else
            {
                return "y";
            }
        }
        /// <summary>
        /// Aligns date time to year.
        /// </summary> 
        public static double AlignByYears(double date)
        {
            // Exact multiples of Years4, including 0, are returned unchanged. Other times round to
            // the nearest January 1: mid-March 1971 gives 31536000.
            ulong times = (ulong)(date / Years4);
            if (times * Years4 != date)
            {
                DateTime bdtForDetail = NullDateTime.AddSeconds(date);
                if (bdtForDetail.Month < 7)
                    bdtForDetail = new DateTime(bdtForDetail.Year, 01, 01, 0, 0, 0, 0, DateTimeKind.Utc);
                else
                    bdtForDetail = new DateTime(bdtForDetail.Year + 1, 01, 01, 0, 0, 0, 0, DateTimeKind.Utc);
                date = (uint)(bdtForDetail - NullDateTime).TotalSeconds;
            }
            return date;
        }
        /// <summary>
        /// Aligns date time to month.
        /// </summary>
        public static double AlignByMonths(double date)
        {
            DateTime bdtForDetail = NullDateTime.AddSeconds(date);
            // Days 1 to 15 round down to the 1st and later days round up. For example, 20 January
            // 1970 gives 1 February, which is 2678400. December rolls into the next year.
            if (bdtForDetail.Day < 16)
            {
                bdtForDetail = new DateTime(bdtForDetail.Year, bdtForDetail.Month, 1, 0, 0, 0, 0, DateTimeKind.Utc);
            }
            else if (bdtForDetail.Month == 12)
            {
                bdtForDetail = new DateTime(bdtForDetail.Year + 1, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
            }
            else
            {
                bdtForDetail = new DateTime(bdtForDetail.Year, bdtForDetail.Month + 1, 1,0,0,0,0,DateTimeKind.Utc);
            }
            date = (uint)(bdtForDetail - NullDateTime).TotalSeconds;
            return date;
        }
        /// <summary>
        /// Aligns date time to week.
        /// </summary> 
        public static double AlignByWeeks(DayOfWeek startWeekDay, double date)
        {
            DateTime bdtForDetail = NullDateTime.AddSeconds(date);
            DayOfWeek fromWeekDay = bdtForDetail.DayOfWeek;
            // Steps back to the most recent startWeekDay, then truncates to midnight. 8 January
            // 1970 (Thursday, 604800) with Monday gives 345600; with Saturday it steps back
            // (7+4-6)=5 days to 172800.
            if (fromWeekDay < startWeekDay)
            {
                bdtForDetail = NullDateTime.AddSeconds(date - ((7 + (int)fromWeekDay - (int)startWeekDay) * 86400.0));
            }
            else if (fromWeekDay > startWeekDay)
            {
                bdtForDetail = NullDateTime.AddSeconds(date - (((int)fromWeekDay - (int)startWeekDay) * 86400.0));
            }
            bdtForDetail = new DateTime(bdtForDetail.Year, bdtForDetail.Month, bdtForDetail.Day, 0, 0, 0, 0, DateTimeKind.Utc);
            return (uint)(bdtForDetail - NullDateTime).TotalSeconds;
        }
	}
}

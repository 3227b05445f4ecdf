using System;

namespace Sigma.Model.SigmaDateTime
{
    // This is value is also related from options pick up.. since it has more than one field..
    public enum SigmaDateTimeFormatE : byte
    {
        /// <summary>
        /// Zero means no format has been chosen yet; the byte base keeps stored values small.
        /// </summary>
        Undefined = 0,
        dd_mm_yyyy_24hr,
        mm_dd_yyyy_24hr,
        yyyy_mm_dd_24hr,
        dd_mm_yyyy_12hr,
        mm_dd_yyyy_12hr,
        yyyy_mm_dd_12hr,
    }

    /// <summary>
    /// Clock access; setting the time takes UTC, while reads may be in UTC or local time.
    /// </summary>
    public interface ISigmaDateTime
    {
        void SetSystemUtcTime(DateTime dt);
        DateTime GetUtcTime();
        DateTime GetLocalTime();

        string GetDateTimeStringFormat(SigmaDateTimeFormatE s, bool includeTime);
    }
}

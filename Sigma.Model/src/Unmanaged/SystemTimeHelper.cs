/*
 * Copies the parts of a DateTime into a SystemTimeNative structure and passes it by reference to
 * SetSystemTime in coredll.dll, returning that call's success flag.
 */
using System;
using System.Runtime.InteropServices;


namespace Sigma.Model.Unmanaged
{
    public class SystemTimeHelper
    {
        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool SetSystemTime(ref SystemTimeNative time);

        /// <summary>
        /// SetSystemTime treats the fields as UTC and dt.Kind is not consulted, so pass a UTC
        /// value. On false, Marshal.GetLastWin32Error gives the native error code.
        /// </summary>
        public static bool SetSystemTimeManaged(DateTime dt)
        {
            SystemTimeNative stn = new SystemTimeNative();
            stn.wYear = (Int16)dt.Year;
            stn.wMonth = (Int16)dt.Month;
            stn.wDayOfWeek = (Int16)dt.DayOfWeek;
            stn.wDay = (Int16)dt.Day;
            stn.wHour = (Int16)dt.Hour;
            stn.wMinute = (Int16)dt.Minute;
            stn.wSecond = (Int16)dt.Second;
            stn.wMilliseconds = (Int16)dt.Millisecond;

            return SetSystemTime(ref stn);
        }
    }
}

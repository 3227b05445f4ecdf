/*
 * Creates a file trace logger on first request and returns that same logger afterwards. The log
 * file sits in the Logs folder under ResidentFlash2 and is named after the time of that first
 * request.
 */
using System;
using System.IO;

namespace Sigma.Model.Utilities
{
    public class TraceLoggerFactory
    {
        private static ITraceLogger sITraceLogger;
        public static ITraceLogger GetITraceLogger()
        {
            if (sITraceLogger == null)
            {
                // The yyyy_MM_dd HH_mm_ss format uses underscores instead of slashes and colons,
                // so the timestamp is usable as a file name.
                String fullPath = @"\ResidentFlash2\Sigma\Logs\" + DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss") + ".txt";

                DirectoryInfo d = Utilities.DirectoryHelper.GetDirectoryInfo(@"\ResidentFlash2\Sigma\Logs\");
                // The folder is created if missing before TraceLogger opens the file, because
                // creating a file needs its directory to exist.
                if (!d.Exists)
                {
                    Directory.CreateDirectory(d.FullName);
                }
                sITraceLogger = new TraceLogger(fullPath);
            }
            return sITraceLogger;
        }
    }
}

/*
 * Main runs MainForm with a hook that routes unhandled exceptions, and any exception caught around
 * the form, to WriteExceptionToFile. When LOOP_RECOVERY_ENABLED is set, Main instead deletes the
 * loop-recovery flag file and returns without starting the form. WriteExceptionToFile logs the
 * exception and memory stats and flushes the log. If more than two log files are under nine
 * minutes old, it creates that flag file. It then reboots through the object passed to
 * SetDalrovoDllCommon.
 */
using System;
using System.Collections.Generic;

using System.Threading;
using System.Windows.Forms;
using Sigma.Controller;
using Sigma.Model;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;

namespace Sigma
{
	public static class BelnoLorProgram
	{
        /// <summary>
        /// Set on the first call so only one exception is logged and triggers a reboot, even if
        /// both the catch block and the unhandled-exception handler fire.
        /// </summary>
        private static bool bFileWritten = false;

		[MTAThread]
		public static void Main()
		{
            if (GlobalConstants.LOOP_RECOVERY_ENABLED)
            {
                FileHelper.DeleteUnconditional(@"\ResidentFlash2\Sigma\LOOP_RECOVERY_FLAG.TXT");
                return;
            }

			try
			{
				AppDomain currentDomain = AppDomain.CurrentDomain;
				currentDomain.UnhandledException +=new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
				
				Application.Run(new MainForm());

                TraceLoggerFactory.GetITraceLogger().ManualFlush();
			}
			catch (Exception ex)
			{
                WriteExceptionToFile(ex);
			}
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
            WriteExceptionToFile((Exception)e.ExceptionObject);
		}

        private static ABaseDalrovoDllOpsCommon mABaseDalrovoDllOpsCommon;

        public static void SetDalrovoDllCommon(ABaseDalrovoDllOpsCommon dalrovoDllCommon)
        {
            mABaseDalrovoDllOpsCommon = dalrovoDllCommon;
        }

        private static void WriteExceptionToFile(Exception ex)
        {
            if (bFileWritten)
                return;

            bFileWritten = true;

            List<string> fileList = FileHelper.GetFileList(@"\ResidentFlash2\Sigma\Logs\", "*.txt", false, true);
            DateTime sessionStart; 
            TimeSpan duration;
            duration = new TimeSpan();

            List<TimeSpan> shortSessions = new List<TimeSpan>();

            if (fileList != null)
            {
                foreach (string s in fileList)
                {
                    // Each returned entry must match "yyyy_MM_dd HH_mm_ss" exactly, or ParseExact
                    // throws a FormatException from inside this handler.
                    sessionStart = DateTime.ParseExact(s, "yyyy_MM_dd HH_mm_ss", null);
                    DateTime now = DateTime.Now;
                    duration = now.Subtract(sessionStart);

                    // A session started 5 minutes ago gives 5 < 9 and counts as short, while one
                    // started 12 minutes ago does not.
                    if (duration.TotalMinutes < 9)
                    {
                        shortSessions.Add(duration);
                    }
                }

                shortSessions.Sort();
            }

            ITraceLogger logger = TraceLoggerFactory.GetITraceLogger();
            logger.WriteString(ex.Message + '\n' + ex.InnerException + '\n' + ex.StackTrace + '\n');
            logger.WriteString(ex.ToString() + '\n');
            logger.WriteString("\n\n" + MemoryHelper.DisplayMemoryStats());
            logger.ManualFlush();

            Thread.Sleep(500);

            // Three or more short sessions count as a restart loop.
            if (shortSessions.Count > 2)
            {
                FileHelper.CreateDummyFile(@"\ResidentFlash2\Sigma\LOOP_RECOVERY_FLAG.TXT");
            }

            // Throws if SetDalrovoDllCommon was never called.
            mABaseDalrovoDllOpsCommon.RebootDevice();
        }
	}
}

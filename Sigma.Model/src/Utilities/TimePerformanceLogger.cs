/*
 * Timing loggers write a message with a millisecond count from Environment.TickCount to a trace
 * logger. TimePerformanceLogger reports the time since it was built, while
 * TimePerformanceLoggerElapsed reports the time since its previous LogTime and then moves its
 * mark. Each class locks a static object, shared by all its instances, around writing. The
 * factory's default logger is created on first use and is always a DummyPerfLogger, whose LogTime
 * does nothing.
 */
namespace Sigma.Model.Utilities
{
    using System;
    using Sigma.Model.Utilities;

    internal class TimePerformanceLogger : ITimePerfLogger
    {
        private static object lockobj = new object();
        private ITraceLogger mTraceLogger;

        private int tickcount;
        public TimePerformanceLogger()
        {
            this.mTraceLogger = TraceLoggerFactory.GetITraceLogger();
            this.mTraceLogger.WriteString("start Time");
            this.tickcount = Environment.TickCount;
        }

        public void LogTime(string msg)
        {
            lock (lockobj)
            {
                this.mTraceLogger.WriteString(msg + " " + (Environment.TickCount - this.tickcount).ToString());
            }
        }
    }

    internal class TimePerformanceLoggerElapsed: ITimePerfLogger
    {
        private static object lockobj = new object();
        private ITraceLogger mTraceLogger;
        private int tickcount;
        public TimePerformanceLoggerElapsed(ITraceLogger traceLogger)
        {
            this.mTraceLogger = traceLogger;
            this.mTraceLogger.WriteString("start Time");
            this.tickcount = Environment.TickCount;
         }

        public void LogTime(string msg)
        {
            lock (lockobj)
            {
                // Example: built at 1000 ms, calls at 1250 and 1600 log 250 and then 350, since
                // the mark moves after each write.
                int tlastmark = Environment.TickCount;
                this.mTraceLogger.WriteString(msg + " " + (tlastmark - this.tickcount).ToString());
                this.tickcount = tlastmark;
            }
        }
    }

    internal class DummyPerfLogger : ITimePerfLogger
    {
        public void LogTime(string msg)
        {
        }
    }

    public class TimePerfLoggerFactory
    {
        static private ITimePerfLogger perfLog;
        public static ITimePerfLogger DefaultPerformanceLogger
        {
            get
            {
                if (perfLog == null)
                {
                    perfLog = new DummyPerfLogger();
                }
                return perfLog;
            }

        }
    }
}

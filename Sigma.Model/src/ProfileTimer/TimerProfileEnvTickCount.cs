/*
 * Static stopwatch helpers. The milli pair measures with Environment.TickCount and returns
 * seconds. The micro pair uses the platform performance counter from Coredll.dll and returns
 * microseconds. Each pair shares one static start value, so start must come before stop, and
 * overlapping measurements overwrite each other.
 */
using System;
using System.Runtime.InteropServices;  

namespace Sigma.Model.ProfileTimer
{
    public class TimerProfileEnvTickCount
    {
        [DllImport("Coredll.dll")]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);  
  
        [DllImport("Coredll.dll")]  
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);  
  
        private static int time;

        private static long ltime;
  
        public static void startMiliTimer()
        {
            time = Environment.TickCount;
        }

        public static double stopMiliTimer()
        {
            // The int difference is multiplied by 0.001, so 1500 ticks returns 1.5. Unchecked int
            // subtraction keeps the difference correct across a TickCount wraparound.
            return (Environment.TickCount - time)*0.001;
        }

        public static void startMicroTimer()
        {
            QueryPerformanceCounter(out ltime);
        }

        public static double stopMicroTimer()
        {
            long lb;
            QueryPerformanceCounter(out lb);

            long frequency;
            QueryPerformanceFrequency(out frequency);
            // Counter ticks divided by the frequency give seconds; for example, 3000 ticks at
            // 1000000 per second is 0.003, which the return turns into 3000 microseconds.
            double time = (double)(lb - ltime) / (double)frequency;

            return time*1000000;
        }
    }
}

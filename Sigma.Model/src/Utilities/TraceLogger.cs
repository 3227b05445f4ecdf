using System;
using System.IO;

namespace Sigma.Model.Utilities
{
    /// <summary>
    /// Writes trace lines to one text file; the stream is opened at construction and closed only by
    /// the finalizer.
    /// </summary>
    internal class TraceLogger : ITraceLogger
    {
        private static object lock_obj = new object();
        private StreamWriter mFileStream;

        public TraceLogger(string filename)
        {
            mFileStream = System.IO.File.CreateText(filename);
            mFileStream.AutoFlush = true;
            WriteString("Sigma Log: by Sam");
            WriteString("Test Write");
        }

        /// <summary>
        /// The lock is static, so writers on any instance are serialized, not only writers on this
        /// one.
        /// </summary>
        public void WriteString(string msg)
        {
            lock (lock_obj)
            {
                mFileStream.WriteLine(msg);
            }
        }

        /// <summary>
        /// Each line is flushed as it is written (AutoFlush), so this call is not needed to keep
        /// the lines.
        /// </summary>
        public void ManualFlush()
        {
            mFileStream.Flush();
        }

        ~TraceLogger()
        {
            try
            {
                mFileStream.Flush();
                mFileStream.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}

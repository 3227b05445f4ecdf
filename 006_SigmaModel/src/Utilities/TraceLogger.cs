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
        /// Without this call, buffered lines may not reach the file until the finalizer runs.
        /// </summary>
        public void ManualFlush()
        {
            mFileStream.Flush();
        }

        ~TraceLogger()
        {
            mFileStream.Flush();
            mFileStream.Close();
        }
    }
}

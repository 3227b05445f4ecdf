/*
 * Trace logger that discards every message; both calls do nothing.
 */
namespace Sigma.Model.Utilities
{
    public class DummyTraceLogger : ITraceLogger
    {

        public void WriteString(string msg)
        {
        }

        public void ManualFlush()
        {

        }
    }
}

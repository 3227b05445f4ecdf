/*
 * Trace log writer with a ManualFlush call for flushing on demand.
 */
namespace Sigma.Model.Utilities
{
    public interface ITraceLogger
    {
        void WriteString(string msg);
        void ManualFlush();
    }
}

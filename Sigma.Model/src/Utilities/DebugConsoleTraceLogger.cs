/*
 * Trace logger that forwards each message to the default debugger; ManualFlush does nothing
 * because nothing is buffered here.
 */
namespace Sigma.Model.Utilities
{
    public class DebugConsoleTraceLogger : ITraceLogger
    {
        public void WriteString(string msg)
        {
            DebuggerFactory.DefaultDebugger.WriteLine(msg);
        }

        public void ManualFlush()
        {

        }
    }
}

/*
 * WriteLine accepts a trace message and discards it, so trace calls produce no output.
 */
namespace Renvaren.Net
{
    class DebugTrace
    {
        public static void WriteLine(string s)
        {
        }
    }
}

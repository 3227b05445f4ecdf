/*
 * Holds the current test type for the view and writes a debug line on every assignment, even when
 * the value is unchanged.
 */
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.ViewMind
{
	public class TestViewMindV1 : ITestViewMind
	{
        private TestType test_type;
        public TestType TestType
        {
            get { return this.test_type; }
            set
            {
                this.test_type = value;
                DebuggerFactory.DefaultDebugger.WriteLine("TestViewMind Changed:" + test_type.ToString());
            }
        }
	}
}

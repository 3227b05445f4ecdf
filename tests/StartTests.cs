using System.IO;
using System.Reflection;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.State;
using Xunit;

namespace BelnoLor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormBuildsEveryScreenAndStartsOnSetup()
        {
            // The EULA comes first only while its flag file is there.
            File.Delete(@"\ResidentFlash2\Sigma\EULA_FILE_FLAG.TXT");

            using (var form = new MainForm())
            {
                var stateMachine = (IStateMachine)typeof(MainForm)
                    .GetField("mIStateMachineController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(UIStates.TouchLens_Setup, stateMachine.GetCurrentState());
            }
        }
    }
}

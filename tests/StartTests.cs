using Sigma.Model.Data;
using Xunit;

namespace BelnoLor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormBuildsEveryScreenAndANewDeviceStartsOnTheEula()
        {
            // The EULA comes first only while its flag file is there, as on a new device.
            TheUnit.Run(() => Assert.NotNull(TheUnit.Form));
            Assert.Equal(UIStates.EulaUiWOBackButton, TheUnit.StartState);
        }
    }
}

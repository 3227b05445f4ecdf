using System.Reflection;
using System.Threading;
using Renvaren.UIElements;
using VELTELIX.Calibration.View;
using Xunit;

namespace BelnoLor.Calibration.Tests
{
    /// <summary>
    /// The factory probe calibration (VELTELIX.Calibration's screen and presenter) on the device stand-in.
    /// </summary>
    public class CalibrationTests
    {
        [Fact]
        public void ProbeCalibrationRunsSixPlugsThreeVerificationsAndTheSave()
        {
            using (var view = new UICalibrationProcessView())
            {
                UIButton button(string name) => (UIButton)typeof(UICalibrationProcessView).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                void press(string name)
                {
                    button(name).PerformClick();
                    for (int i = 0; i < 100 && view.ShowProgress; i++) Thread.Sleep(50);
                }
                Assert.StartsWith("Please insert Calibration plug 1", view.CurrentStep);
                // plugs 1 to 6, verification of plugs 4 to 6: each passes on the device stand-in
                for (int step = 0; step < 9; step++) press("uiButtonNext");
                Assert.StartsWith("Calibration Successful!", view.CurrentStep);
                Assert.True(view.ShowSaveControl);
                Assert.False(view.ShowCalibrationControl);
                // the save starts the sequence again at plug 1
                press("uiButtonSave");
                Assert.StartsWith("Please insert Calibration plug 1", view.CurrentStep);
                Assert.False(view.ShowSaveControl);
                Assert.True(view.ShowCalibrationControl);
            }
        }
    }
}

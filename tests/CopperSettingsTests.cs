/*
 * Checks that copper settings changed in memory reach the device's settings block, and that an NVP
 * confirmed on the setup screen sets the length measured by the next autotest. Each test changes
 * the NVP and then, in finally, puts the old value back by the same path it used to change it.
 */
using System.Reflection;
using BelnoLor.Setup.SystemSettings;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.State;
using Xunit;

namespace BelnoLor.Tests
{
    public class CopperSettingsTests
    {
        // The copper test settings the controller pushes before a test reach the device's settings
        // block (the marshaller writes its changed object back), and the language follows.
        [Fact]
        public void PushedCopperSettingsReachTheDevice()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                ConsolidatedSettings st = f.ManagedTestSetting.FetchData();
                float nvp = st.TestSettingsCu.cableDbData.NVP;
                try
                {
                    st.TestSettingsCu.cableDbData.NVP = 61.5f;
                    // The value goes to memory and file first; the controller then copies the
                    // managed settings into the unmanaged block that the cast below reads.
                    f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                    TheUnit.Controller.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                    var dev = (CopperTestSettings)f.DalrovoFacade.Common.GetUnmanagedFullTestSettings();
                    Assert.Equal(61.5f, dev.iNVP);
                    Assert.Equal(st.TestSettingsCu.cableDbData.PerformanceGrade, dev.cableInfo.cableGrade);
                    Assert.Equal(st.TestSettingsCu.connectorDbData.PerformanceGrade, dev.connectorInfo.connectorGrade);
                }
                finally
                {
                    // Fetches the settings again before restoring, so the old NVP is written over
                    // the current stored settings, and then pushes it to the device as well.
                    st = f.ManagedTestSetting.FetchData();
                    st.TestSettingsCu.cableDbData.NVP = nvp;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                    TheUnit.Controller.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                }
            });
        }

        // An NVP confirmed on its setup screen is the one the next autotest measures the length at
        // (length = delay x NVP x c), without a restart.
        [Fact]
        public void NvpConfirmedOnItsScreenMeasuresTheNextAutotest()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var menu = TheUnit.Field<NVPMenu>("uiNvpMenu");
                decimal nvp = (decimal)c.ModelMediatorFacade.ManagedTestSetting.FetchData().TestSettingsCu.cableDbData.NVP;
                // Enters the NVP menu, sets its numeric box and presses confirm; the same steps
                // make the change and, in finally, the restore.
                System.Action<decimal> confirm = v =>
                {
                    TheUnit.States.SetCurrentState(UIStates.Setup_NVP_Menu);
                    ((UINumericUpDown)typeof(NVPMenu).GetField("uiNumericUpDownNVP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu)).Value = v;
                    typeof(NVPMenu).GetMethod("uiButtonConfirm_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { null, null });
                };
                try
                {
                    // The Setup state is entered first so that the NVP menu is reached from it.
                    TheUnit.States.SetCurrentState(UIStates.TouchLens_Setup);
                    confirm(60M);
                    CopperAutotestTests.runAutotest(c, TheUnit.States);
                    var r = c.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult().cuTestResultFullManaged;
                    // Length divided by delay times c gives the NVP as a fraction. With NVP 60 and
                    // a delay of 100, the length should be 100 × 0.2998 × 0.60 ≈ 17.99, which
                    // gives a ratio of 0.600; the range allows ±0.005.
                    Assert.InRange(r.SummaryResults.Length.fPair12 / (r.MeasData.misMeasData.RoundtripDelay.uPair12 * 0.299792458f), 0.595f, 0.605f);
                }
                finally
                {
                    confirm(nvp);
                }
            });
        }
    }
}

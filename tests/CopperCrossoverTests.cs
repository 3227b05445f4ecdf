/*
 * Chooses a crossover through the setup screens the way a user would, then runs autotests until
 * one shows the crossed wiremap and checks that it passes. Private handlers, including the panel's
 * mouse events, are invoked by reflection. The crossover settings read at the start are written
 * back in finally so that later tests see the original wiring.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BelnoLor.Setup.Profile;
using BelnoLor.Setup.TestSettings;
using Sigma.Model.Data;
using Sigma.Model.State;
using Xunit;

namespace BelnoLor.Tests
{
    public class CopperCrossoverTests
    {
        /// <summary>
        /// Invokes a non-public instance method; the click handlers are called with a null sender
        /// and null event arguments.
        /// </summary>
        static object call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        // The test options' crossover switch takes a tap where it is drawn and opens the crossover
        // menu; the 1-2/3-6 cross chosen there (and OK) makes the next autotest of a cable crossed
        // that way pass its wiremap.
        [Fact]
        public void CrossoverChosenOnTheScreensPassesTheCrossedWiremap()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var f = c.ModelMediatorFacade;
                var options = TheUnit.Field<TestOptionMenu>("uiTestOptionMenu");
                var panel = (Control)typeof(TestOptionMenu).GetField("uiElementPanelControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);
                TestSettingsDataCu before = f.ManagedTestSetting.FetchData().TestSettingsCu;
                CrossOverE crossover = before.Crossover;
                CrossOverOptions kinds = before.Crossoveroptions;
                try
                {
                    TheUnit.States.SetCurrentState(UIStates.TouchLens_Setup);
                    TheUnit.States.SetCurrentState(UIStates.Setup_Test_Option_Menu);
                    // a tap at the middle of the crossover switch's picture (the row's right end)
                    Point at = panel.PointToClient(TheUnit.Form.PointToScreen(new Point(225, 247)));
                    var tap = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
                    // A mouse-down followed by a mouse-up at the same spot forms the tap, and the
                    // 3 second wait below checks that it opened the crossover menu.
                    call(panel, "OnMouseDown", tap);
                    call(panel, "OnMouseUp", tap);
                    Assert.True(TheUnit.PumpUntil(() => TheUnit.States.GetCurrentState() == UIStates.Setup_Test_Option_Crossover_Menu, 3000));
                    var menu = TheUnit.Field<CrossOverConfigMenu>("uiCrossOverConfigMenu");
                    call(menu, "uiButtonCrossover1_Click", null, null);
                    call(menu, "uiButtonConfirm_Click", null, null);
                    Assert.Equal(UIStates.Setup_Test_Option_Menu, TheUnit.States.GetCurrentState());
                    // OK on the options menu commits the chosen crossover before any autotest
                    // runs.
                    call(options, "uiButtonOk_Click", null, null);

                    // the stand-in crosses pairs 1-2 and 3-6 in every fourth test (pin 1 reaches pin 3)
                    CopperTestResultsSummaryManaged s;
                    int n = 0;
                    do
                    {
                        CopperAutotestTests.runAutotest(c, TheUnit.States);
                        s = c.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult().cuTestResultFullManaged.SummaryResults;
                    } while (s.Wiremap.wmap_pin1 != "3" && ++n < 4);
                    Assert.Equal("3", s.Wiremap.wmap_pin1);
                    Assert.Equal(ResultType.PASS, s.ResultWireMap);
                }
                finally
                {
                    // Fetches the current settings and restores only the two crossover fields
                    // before pushing them back.
                    ConsolidatedSettings st = f.ManagedTestSetting.FetchData();
                    st.TestSettingsCu.Crossover = crossover;
                    st.TestSettingsCu.Crossoveroptions = kinds;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                }
            });
        }
    }
}

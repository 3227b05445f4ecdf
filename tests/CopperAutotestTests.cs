/*
 * Runs the copper autotest several times with a CAT 5e profile and a simple label, checks how the
 * autotest screen shows each outcome, and then saves the last result to the database. runAutotest
 * is shared with the crossover and NVP tests: it starts a test the way the key does and pumps
 * messages until the controller is ready on the summary or wiremap screen. The settings and
 * labeling are pushed before the loop so that every run uses them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BelnoLor.Autotest;
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Labeling;
using Sigma.Model.Mediator;
using Sigma.Model.Profile;
using Sigma.Model.State;
using Talrevio.APIs.DatabaseModule;
using Xunit;

namespace BelnoLor.Tests
{
    public class CopperAutotestTests
    {
        /// <summary>
        /// Reads a private instance field, which is how the test reaches the form's controller,
        /// state machine and menus.
        /// </summary>
        static object field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Runs one autotest as the autotest key does and waits (handling the UI's messages) until
        // the result screen shows.
        internal static UIStates runAutotest(AbstractGenericActionController c, IStateMachine sm)
        {
            c.AutoTestOps.DiscardTestResult();
            c.AutoTestOps.PerformAutoTest(AutoTestInitiator.Button);
            // Readiness is checked together with the screen because the state left by an earlier
            // run may already be one of the two result screens and would otherwise satisfy the
            // wait at once.
            if (TheUnit.PumpUntil(() => c.ControllerOps.IsControllerReady() && (sm.GetCurrentState() == UIStates.TouchLens_Autotest || sm.GetCurrentState() == UIStates.Autotest_Wiremap), 20000))
                return sm.GetCurrentState();
            // After 20 seconds the message reports the screen reached and whether the controller
            // was ready.
            throw new TimeoutException(sm.GetCurrentState() + " ready=" + c.ControllerOps.IsControllerReady());
        }

        [Fact]
        public void AutotestShowsPassFailAndWiremapFaultsAndItsResultIsSaved()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                var c = (AbstractGenericActionController)field(form, "mAbstractActionController");
                var sm = (IStateMachine)field(form, "mIStateMachineController");
                var menu = (AutotestMenu)field(form, "uiAutoTestMenu");
                // the CAT 5e profile, as the profile screen sets it: its cable names the pairs
                var f = c.ModelMediatorFacade;
                ProfileData p = f.ProfileControllerOps.GetProfileDataBasedFromString("CAT 5e", CableType.UTP, SYNELOR_ProbeType.PROBE_NO_PROBE);
                ConsolidatedSettings st = f.ManagedTestSetting.FetchData();
                st.TestSettingsCu.limitDbData = p.limitDbData;
                st.TestSettingsCu.cableDbData = p.cableDbData;
                st.TestSettingsCu.connectorDbData = p.connectorDbData;
                // Autosave is off, so the loop's results are not stored on their own; only the
                // explicit save at the end writes one.
                st.TestSettingsCu.IsAutoSaveEnabled = false;
                f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                var labels = LabelUiCommonData.GetContainer();
                labels.LabelType = LabelingTypeE.SimpleLabel;
                labels.memBasedData = MemoryBasedLabelListDataSettings.GetContainer();
                labels.memBasedData.StartingString = labels.memBasedData.CurrentString = "H";
                labels.memBasedData.Min = 1;
                labels.memBasedData.Max = 9999;
                f.LabelUiOps.SetLabelingParameter(labels);

                bool sawPass = false, sawWiremap = false, sawNext = false;
                // Six runs give the device's result sequence room to produce a pass, a wiremap
                // fault and a NEXT failure, and the assertion after the loop needs all three.
                for (int i = 0; i < 6; i++)
                {
                    UIStates s = runAutotest(c, sm);
                    SigmaTestResult r = c.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
                    CopperTestResultsSummaryManaged sum = r.cuTestResultFullManaged.SummaryResults;
                    if (sum.ResultWireMap == ResultType.FAIL)
                    {
                        // a wiremap fault opens the wiremap screen instead of the summary
                        Assert.Equal(UIStates.Autotest_Wiremap, s);
                        Assert.Equal(ResultType.FAIL, sum.ResultOverAll);
                        sawWiremap = true;
                        continue;
                    }
                    Assert.Equal(UIStates.TouchLens_Autotest, s);
                    // The border colour and the first worst-margin entry exist only on the summary
                    // screen, which a wiremap fault skips; that is why the wiremap branch
                    // continues before this point.
                    var border = ((UIPanel)field(menu, "uiPanelDeviceProgress")).BorderColor;
                    var worst = (OptionBasePage)field(menu, "optionBasePageWorstMargin1");
                    if (sum.ResultOverAll == ResultType.PASS)
                    {
                        Assert.Equal(Color.LimeGreen, border);
                        Assert.False(worst.Label.StartsWith("-"));
                        sawPass = true;
                    }
                    else
                    {
                        // the failing NEXT margin heads the summary's worst margins
                        Assert.Equal(Color.Red, border);
                        // The entry's Tag holds the margin type, so this check compares the enum
                        // and the next one checks the displayed text.
                        Assert.Equal(MarginType.NEXT, (MarginType)worst.Tag);
                        Assert.Equal("-1.50 dB", worst.Label);
                        sawNext = true;
                    }
                }
                Assert.True(sawPass && sawWiremap && sawNext);

                // the shown result goes into the database under its label
                SigmaTestResult last = c.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
                // The label is set on the result before saving, so the lookup below finds exactly
                // this name.
                last.autotestInfoCommonManaged.CableLabel = "H9-COPPER";
                Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(last));
                Assert.True(f.Db.CheckIfLabelIdExist("H9-COPPER"));
            });
        }
    }
}

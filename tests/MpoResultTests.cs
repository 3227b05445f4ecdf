/*
 * Builds an MPO autotest result from a local MPO device swapped in for the unit's hardware, then
 * saves it in the database under a label and checks that the label is found. Everything the test
 * swaps is put back in finally blocks: the hardware, the test type, the autotest result and its
 * saved flag.
 */
using System.Reflection;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.FiberWare;
using Talrevio.APIs.DatabaseModule;
using Xunit;

namespace BelnoLor.Tests
{
    public class MpoResultTests
    {
        [Fact]
        public void MpoResultIsSavedUnderItsLabel()
        {
            TheUnit.Run(() =>
            {
                var c = (AbstractGenericActionController)typeof(MainForm).GetField("mAbstractActionController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TheUnit.Form);
                var f = c.ModelMediatorFacade;
                // the unit's own settings give the result its cable hierarchy, as on an MPO unit
                var mpo = new FiberWareMPO();
                DeviceState before = mpo.DeviceState;
                // The local autotest runs on its own device object, whose device state is put back
                // right after.
                mpo.PerformTest(AutoTestType.PerformLocalMPOAutotest);
                mpo.DeviceState = before;
                var unitHardware = f.DalrovoFacade.Common;
                TestType type = f.TestViewMind.TestType;
                SigmaTestResult unitResult = f.TestResultsContainer.GetTestResult(TestResultContainerOriginE.Autotest);
                // The swap lasts only while the result is built; the finally restores the unit's
                // hardware even if building throws.
                f.DalrovoFacade.Common = mpo;
                SigmaTestResult r;
                try
                {
                    r = new AbstractGenericActionController.MPOAutotestControllerOps(c).PrepareAndGetSigmaTestResultFromTestResults(TestType.MPO);
                }
                finally
                {
                    f.DalrovoFacade.Common = unitHardware;
                }
                try
                {
                    r.autotestInfoCommonManaged.CableLabel = "H18-MPO";
                    // Marked unsaved before saving; the finally marks it saved again.
                    c.AutoTestOps.SetResultToUnSaved();
                    Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(r));
                    // The label set on the result is the one the database is asked about.
                    Assert.True(f.Db.CheckIfLabelIdExist("H18-MPO"));
                }
                finally
                {
                    f.TestViewMind.TestType = type;
                    f.TestResultsContainer.SetTestResult(TestResultContainerOriginE.Autotest, unitResult);
                    c.AutoTestOps.SetResultToAlreadySaved();
                }
            });
        }
    }
}

using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using Talrevio.APIs.DatabaseModule;
using Xunit;

namespace BelnoLor.Tests
{
    public class DataTests
    {
        // The controller joins pool threads that invoke on the screens' thread: keep it pumping.
        static void Pump(Func<bool> done)
        {
            for (int t = 0; t < 6000 && !done(); t++) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.True(done());
        }

        static void OnPool(Action a)
        {
            bool finished = false;
            ThreadPool.QueueUserWorkItem(_ => { a(); finished = true; });
            Pump(() => finished);
        }

        [Fact]
        public void SavedCopperAutotestsAreListedSortedAndFiltered()
        {
            File.Delete(@"\ResidentFlash2\Sigma\EULA_FILE_FLAG.TXT");
            using (var form = new MainForm())
            {
                var c = (AbstractGenericActionController)typeof(MainForm)
                    .GetField("mAbstractActionController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                c.ModelMediatorFacade.Db.removeAllTestResults();
                for (int i = 0; i < 3; i++)
                {
                    Pump(() => c.ControllerOps.IsControllerReady());
                    OnPool(() => c.AutoTestOps.PerformAutoTest(AutoTestInitiator.Button));
                    Pump(() => c.ControllerOps.IsControllerReady());
                    var result = c.ModelMediatorFacade.TestResultsContainer.GetTestResult(TestResultContainerOriginE.Autotest);
                    OnPool(() => Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(result)));
                }

                var manager = c.ModelMediatorFacade.DataViewDataManager;
                manager.Invalidate();
                DataViewDataFields fields = null;
                OnPool(() => fields = manager.FetchDataViewFields());
                Assert.Equal(3, fields.Copper.numRecord);
                DataRow[] rows = manager.GetFilteredAndSortedDataRows(DataViewFilteringE.Copper, DataViewSortingE.CableLabel, false);
                Assert.Equal(new[] { "A3", "A2", "A1" }, Array.ConvertAll(rows, r => r["Cable_Label"].ToString()));
                Assert.Empty(manager.GetFilteredAndSortedDataRows(DataViewFilteringE.Fiber, DataViewSortingE.CableLabel, true));
            }
        }
    }
}

using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelnoLor.Autotest;
using BelnoLor.Data;
using Sigma.Controller;
using Sigma.Model.Communications;
using Sigma.Model.Data;
using Sigma.Model.Data.Cloud;
using Sigma.Model.Labeling;
using Sigma.Model.Mediator;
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
            // Fails the test if done has not turned true within the limit handed to PumpUntil, so
            // a stuck controller shows up as a failed assertion.
            Assert.True(TheUnit.PumpUntil(done, 60000));
        }

        // One copper autotest, as the autotest key starts it, and its result.
        static SigmaTestResult Autotest(AbstractGenericActionController c)
        {
            Pump(() => c.ControllerOps.IsControllerReady());
            // Drops the previous result, so the result read afterwards is the one from this run.
            c.AutoTestOps.DiscardTestResult();
            // Runs on a pool thread while this thread pumps. Under the note above, the screens'
            // thread has to stay free for the invokes that the controller joins.
            OnPool(() => c.AutoTestOps.PerformAutoTest(AutoTestInitiator.Button));
            // Waiting for the controller to be ready again is what marks the test as finished
            // before its result is read.
            Pump(() => c.ControllerOps.IsControllerReady());
            return c.ModelMediatorFacade.TestResultsContainer.GetTestResult(TestResultContainerOriginE.Autotest);
        }

        static void OnPool(Action a)
        {
            // Set only after a returns. If a fails part way, the flag stays false and Pump's
            // assertion ends the test.
            bool finished = false;
            ThreadPool.QueueUserWorkItem(_ => { a(); finished = true; });
            Pump(() => finished);
        }

        [Fact]
        public void SavedCopperAutotestsAreListedSortedAndFiltered()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                // Starts from an empty store, so the three saves below give exactly three copper
                // records.
                c.ModelMediatorFacade.Db.removeAllTestResults();
                // labels A1, A2, ... as the simple label source numbers them
                var labels = LabelUiCommonData.GetContainer();
                labels.LabelType = LabelingTypeE.SimpleLabel;
                labels.memBasedData = MemoryBasedLabelListDataSettings.GetContainer();
                labels.memBasedData.StartingString = labels.memBasedData.CurrentString = "A";
                // With Min 1 and the prefix "A", the first label handed out is A1, the second A2,
                // and so on.
                labels.memBasedData.Min = 1;
                labels.memBasedData.Max = 9999;
                c.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(labels);
                // a cloud job's task, as the cloud hands it to the unit
                Directory.CreateDirectory(@"\ResidentFlash2\SigmaData\OrioleConfJson");
                // The job file gives the saved result a cloud task, a TwistedPair job with
                // workflowId 7, matching the ProjectId 7 asserted in the JSON below.
                File.WriteAllText(@"\ResidentFlash2\SigmaData\OrioleConfJson\Job.json", "{\"info\":{\"media\":\"TwistedPair\",\"workflowId\":7}}");
                for (int i = 0; i < 3; i++)
                {
                    var result = Autotest(c);
                    // The save runs through OnPool because it is one of the controller calls that
                    // joins pool threads.
                    OnPool(() => Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(result)));
                    // the cloud's JSON of the saved result
                    string json = new JsonCopperTestResultWriter().GetStringJsonTestResult(result, new OrioleDbDataElement { KeyName = "Job", ProjectId = 7 });
                    Assert.Contains("\"label\":\"A" + (i + 1) + "\"", json);
                    Assert.Contains("\"projectId\":7", json);
                    var delay = result.cuTestResultFullManaged.MeasData.misMeasData.RoundtripDelay;
                    // The JSON's propagation delay must be the largest of the four pairs'
                    // roundtrip delays. For example, with 10, 12, 11 and 9 the text must contain
                    // "propagationDelay":12 followed by a comma, and the comma stops a longer
                    // number from matching.
                    Assert.Contains("\"propagationDelay\":" + Math.Max(Math.Max(delay.uPair12, delay.uPair36), Math.Max(delay.uPair45, delay.uPair78)) + ",", json);
                }

                var manager = c.ModelMediatorFacade.DataViewDataManager;
                // Makes the manager read the store again instead of giving cached counts.
                manager.Invalidate();
                DataViewDataFields fields = null;
                OnPool(() => fields = manager.FetchDataViewFields());
                Assert.Equal(3, fields.Copper.numRecord);
                DataRow[] rows = manager.GetFilteredAndSortedDataRows(DataViewFilteringE.Copper, DataViewSortingE.CableLabel, false);
                // With CableLabel and ascending false, the labels come back in descending order.
                Assert.Equal(new[] { "A3", "A2", "A1" }, Array.ConvertAll(rows, r => r["Cable_Label"].ToString()));
                // No fiber results were saved, so the Fiber filter gives no rows.
                Assert.Empty(manager.GetFilteredAndSortedDataRows(DataViewFilteringE.Fiber, DataViewSortingE.CableLabel, true));
            });
        }

        [Fact]
        public void ACopperResultWaitingForItsSweepDataHoldsUpNoOtherDatabaseCall()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var db = c.ModelMediatorFacade.Db;
                var result = Autotest(c);
                Pump(() => result.cuTestResultFullManaged.AlreadySaved);
                // saved before its sweep data is in
                result.cuTestResultFullManaged.AlreadySaved = false;
                bool inserted = false;
                ThreadPool.QueueUserWorkItem(_ => { db.insertCopperResult(result, "waiting"); inserted = true; });
                // Gives the insert time to start waiting before the second call is made.
                Thread.Sleep(200);
                var other = System.Threading.Tasks.Task.Run(() => db.CheckIfLabelIdExist("none"));
                // The second database call must answer within 5000 ms while the insert still
                // waits.
                bool answered = other.Wait(5000);
                // The insert is released, waited for and cleaned up before the assertion, so a
                // failure leaves no pool thread blocked.
                result.cuTestResultFullManaged.AlreadySaved = true;
                Pump(() => inserted);
                db.removeAllTestResults();
                Assert.True(answered);
            });
        }

        [Fact]
        public void ASaveThatFailsKeepsTheLabelsStoredResult()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var f = c.ModelMediatorFacade;
                f.Db.removeAllTestResults();
                var result = Autotest(c);
                result.autotestInfoCommonManaged.CableLabel = "KEEP1";
                OnPool(() => Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(result)));
                // the same label saved again while the view holds a test type with no store (the MPO
                // power meter screen sets one)
                TestType type = f.TestViewMind.TestType;
                f.TestViewMind.TestType = TestType.MPO_POWER_METER;
                try
                {
                    // Marks the stored result as unsaved so the same result, with the same label,
                    // can be saved a second time.
                    c.AutoTestOps.SetResultToUnSaved();
                    OnPool(() => Assert.Equal(ErrorCodeDB.SQL_ERROR, c.DatabaseControllerOps.PerformDatabaseResultSaving(result)));
                    // The failed second save must leave the first save's row for KEEP1 in place.
                    Assert.True(f.Db.CheckIfLabelIdExist("KEEP1"));
                }
                finally
                {
                    // The test type, result and message box are put back even when an assertion
                    // fails, because the controller is shared with the other tests.
                    f.TestViewMind.TestType = type;
                    c.AutoTestOps.DiscardTestResult();
                    c.SigmaMessageBox.CloseAsync();
                }
            });
        }

        static void Press(object view, string handler, params object[] args)
        {
            // With no extra arguments the handler gets (null, null), the sender and event-args
            // pair of a click handler.
            view.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, args.Length > 0 ? args : new object[] { null, null });
        }

        [Fact]
        public void BackFromAStoredResultReturnsToTheDataList()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                var c = TheUnit.Controller;
                var sm = TheUnit.States;
                c.ModelMediatorFacade.Db.removeAllTestResults();
                // F2 until the stand-in's test shows its summary, which the test saves
                int tries = 0;
                do
                {
                    c.AutoTestOps.DiscardTestResult();
                    Press(form, "MainForm_KeyDown", form, new KeyEventArgs(Keys.F2));
                    // Waits until the controller is ready and the progress screen has gone, so the
                    // state read next is the one the test left.
                    Pump(() => c.ControllerOps.IsControllerReady() && sm.GetCurrentState() != UIStates.ProgressUi);
                } while (++tries < 6 && sm.GetCurrentState() != UIStates.TouchLens_Autotest);
                Assert.Equal(UIStates.TouchLens_Autotest, sm.GetCurrentState());
                var result = c.ModelMediatorFacade.TestResultsContainer.GetTestResult(TestResultContainerOriginE.Autotest);
                OnPool(() => Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(result)));

                // F3, Detail to the results list, tap the result and open it
                var grid = OpenDetailedResults(1);
                var list = TheUnit.Field<TestDataMenuPagination>("uiDataMenuResultsPagination");
                int rows = grid.Rows.Count;
                // Selects the first row, the only one stored, before the middle button opens it.
                grid.ActivateCell(0, 3);
                Press(list, "uiButtonMiddle_Click");
                Pump(() => sm.GetCurrentState() == UIStates.TouchLens_Autotest);

                // the summary's Back returns to the list, the list's Back to the Data screen
                Press(TheUnit.Field<AutotestMenu>("uiAutoTestMenu"), "uiButtonAutotest_Click");
                Assert.Equal(UIStates.Data_DetailedResults, sm.GetCurrentState());
                // Going back must show the same rows as before, not a list that was rebuilt with
                // more or fewer rows.
                Assert.Equal(rows, grid.Rows.Count);
                Press(list, "uiButtonBack_Click");
                Assert.Equal(UIStates.TouchLens_Data, sm.GetCurrentState());
            });
        }

        [Fact]
        public void CopperResultsListTheCategoryOfTheLimitTheyWereTestedWith()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var f = c.ModelMediatorFacade;
                f.Db.removeAllTestResults();
                ConsolidatedSettings st = f.ManagedTestSetting.FetchData();
                LimitDbData start = st.TestSettingsCu.limitDbData;
                foreach (var limit in new[] { new LimitDbData("TIA", "TIA - Cat 6A Channel", false), new LimitDbData("ISO", "ISO - Class E Channel", false) })
                {
                    // Each limit is stored in the settings and loaded before its autotest, so each
                    // result records the limit it was tested with.
                    st.TestSettingsCu.limitDbData = limit;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                    f.LimitLoader.LoadLimitFile();
                    var result = Autotest(c);
                    // The label is set to the limit's name, so each grid row below can be matched
                    // to its limit.
                    result.autotestInfoCommonManaged.CableLabel = limit.LimitName;
                    OnPool(() => Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(result)));
                }
                // Puts back the starting limit so later tests run with it.
                st.TestSettingsCu.limitDbData = start;
                f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                f.LimitLoader.LoadLimitFile();

                // F3, Detail: the results list's category column
                var grid = OpenDetailedResults(2);
                var cats = new System.Collections.Generic.List<string>();
                for (int i = 0; i < 2; i++)
                    cats.Add(grid.Rows[i].StringData[ABaseDataViewPaginationController.COL_IDX_CABLELABEL] + ": " + grid.Rows[i].StringData[ABaseDataViewPaginationController.COL_IDX_CATEGORY]);
                // Sorting makes the check independent of the grid's row order.
                cats.Sort();
                Assert.Equal(new[] { "ISO - Class E Channel: E", "TIA - Cat 6A Channel: 6A" }, cats);
                Press(TheUnit.Field<TestDataMenuPagination>("uiDataMenuResultsPagination"), "uiButtonBack_Click");
            });
        }

        /// <summary>
        /// F3, then Detail once the Data screen counts the results: the results list's grid with its rows.
        /// </summary>
        static Renvaren.Controls.SmartGrid.SmartGrid OpenDetailedResults(int results)
        {
            var form = TheUnit.Form;
            Press(form, "MainForm_KeyDown", form, new KeyEventArgs(Keys.F3));
            var data = TheUnit.Field<MainDataMenu>("uiDataMenuMain");
            // The Data menu's private strategy gives the count that is shown, read by reflection.
            var counts = (MainDataMenu.ABaseMainDataMenuStrategy)typeof(MainDataMenu).GetField("mIMainDataMenuStrategy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(data);
            // Detail is pressed only after the count matches, so the list opens on the saved
            // results.
            Pump(() => counts.GetCount() == results);
            Press(data, "uiButtonDetail_Click");
            var list = TheUnit.Field<TestDataMenuPagination>("uiDataMenuResultsPagination");
            var grid = (Renvaren.Controls.SmartGrid.SmartGrid)typeof(TestDataMenuPagination).GetField("smartGridTestData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
            // Returns only once the list state is active and the grid holds every expected row.
            Pump(() => TheUnit.States.GetCurrentState() == UIStates.Data_DetailedResults && grid.Rows.Count == results);
            return grid;
        }

        static SingleDataPreviewOnList Row(string label, ResultType r, TestType t)
        {
            // Builds one preview row of a remote view's list with only the fields the filter and
            // sort read.
            return new SingleDataPreviewOnList { cableId = label, passfailtype = r, testType = t, dateTime = DateTime.Now };
        }

        [Fact]
        public void FilterPicksTestTypesAndResultSortKeepsLabelsAscending()
        {
            var transfer = new RemoteViewDataTransfer();
            transfer.UpdateRemoteViewData(new RemoteViewData { dataPreviewList = new System.Collections.Generic.List<SingleDataPreviewOnList> {
                Row("B", ResultType.PASS, TestType.COPPER), Row("A", ResultType.FAIL, TestType.COPPER), Row("C", ResultType.PASS, TestType.COPPER),
                Row("F", ResultType.PASS, TestType.FIBER_MM), Row("M", ResultType.FAIL, TestType.MPO), Row("P", ResultType.PASS, TestType.POWER_METER) } }, false);
            var m = new RemoteDataViewManager(transfer);
            Func<DataViewFilteringE, DataViewSortingE, bool, string> labels = (f, s, asc) =>
                string.Concat(Array.ConvertAll(m.GetFilteredAndSortedDataRows(f, s, asc), r => r["Cable_Label"].ToString()));
            // NoSorting keeps the input order.
            Assert.Equal("BAC", labels(DataViewFilteringE.Copper, DataViewSortingE.NoSorting, true));
            // Ascending OverallResults puts passes first (B, C) and then the fail (A), with labels
            // ascending inside each group.
            Assert.Equal("BCA", labels(DataViewFilteringE.Copper, DataViewSortingE.OverallResults, true));
            // Descending puts the fail first, and the labels within the passes stay ascending.
            Assert.Equal("ABC", labels(DataViewFilteringE.Copper, DataViewSortingE.OverallResults, false));
            Assert.Equal("F", labels(DataViewFilteringE.Fiber, DataViewSortingE.CableLabel, true));
            // Others takes MPO and power meter rows, and CableLabel descending gives P then M.
            Assert.Equal("PM", labels(DataViewFilteringE.Others, DataViewSortingE.CableLabel, false));
        }

        [Fact]
        public void PagesHoldAHundredRowsInGroupsOfFourButtons()
        {
            var p = new PaginationUtility(100);
            p.SetCurrentPage(0);
            // 950 records at 100 per page make 10 pages. The first group shows buttons 1 to 4 and
            // 100 rows from offset 0.
            PaginationData d = p.SetTotalRecordsAndSetViewBasedOnCurrentPage(950);
            Assert.Equal(new[] { 0, 100, 4, 1 }, new[] { d.rowoffset, d.numItemsToDisplay, d.buttonCount, d.startButtonLabel });
            // There is no group before the first, so decrementing gives null.
            Assert.Null(p.PageButtonPageDecrement());
            p.PageButtonPageIncrement();
            d = p.PageButtonPageIncrement();
            // The third group starts at page 9, offset 800, and holds 2 buttons for pages 9 and
            // 10.
            Assert.Equal(new[] { 800, 100, 2, 9 }, new[] { d.rowoffset, d.numItemsToDisplay, d.buttonCount, d.startButtonLabel });
            // There is no group after the last, so incrementing gives null.
            Assert.Null(p.PageButtonPageIncrement());
            d = p.PageButtonClick(1);
            // Button 1 of this group is page 10, offset 900, showing the remaining 950 minus 900,
            // which is 50 rows.
            Assert.Equal(new[] { 900, 50 }, new[] { d.rowoffset, d.numItemsToDisplay });
            d = p.PageButtonPageDecrement();
            // Going back one group lands on its first page, page 5 at offset 400.
            Assert.Equal(new[] { 400, 5 }, new[] { d.rowoffset, d.startButtonLabel });
            p.SetCurrentPage(0);
            d = p.SetTotalRecordsAndSetViewBasedOnCurrentPage(0);
            // With no records there are no buttons and no rows.
            Assert.Equal(new[] { 0, 0 }, new[] { d.buttonCount, d.numItemsToDisplay });
        }
    }
}

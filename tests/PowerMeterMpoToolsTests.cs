using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelnoLor.Base;
using BelnoLor.Data;
using BelnoLor.Tools;
using Renvaren.Controls.SmartGrid;
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.FiberWare;
using Sigma.Model.Mediator;
using Talrevio.APIs.DatabaseModule;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The fiber unit's power meter, inspection and MPO single power meter results in Data, and the MPO unit's
    /// fiber map. The test unit is a copper unit: the fiber and MPO hardware objects stand in for
    /// its own while a test runs, as the screens swap them on those units.
    /// </summary>
    public class PowerMeterMpoToolsTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static void Call(object o, string name) { o.GetType().GetMethod(name, Any).Invoke(o, new object[] { null, null }); }

        /// <summary>
        /// A result that prepare makes (it puts the fiber or MPO hardware in the place of the
        /// unit's own), saved as label and listed in the Others tab, in category, as the Data
        /// screen opens it; check gets the list's operations and the result's row, selected.
        /// </summary>
        static void ListedUnderOthers(string label, string category, System.Func<AbstractGenericActionController, SigmaTestResult> prepare,
            System.Action<TestDataMenuPagination.AbstractDataListOps, Cell> check)
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var f = c.ModelMediatorFacade;
                UIStates state = TheUnit.States.GetCurrentState();
                TestType type = f.TestViewMind.TestType;
                SigmaTestResult unitResult = f.TestResultsContainer.GetTestResult(TestResultContainerOriginE.Autotest);
                var unitHardware = f.DalrovoFacade.Common;
                try
                {
                    SigmaTestResult r = prepare(c);
                    r.autotestInfoCommonManaged.CableLabel = label;
                    c.AutoTestOps.SetResultToUnSaved();
                    Assert.Equal(ErrorCodeDB.SUCCESSFUL, c.DatabaseControllerOps.PerformDatabaseResultSaving(r));
                    // the Others tab's details, as the Data screen opens them
                    f.TestViewMind.TestType = TestType.MPO;
                    c.DataViewList.ForceReloadOfList();
                    TheUnit.States.SetCurrentState(UIStates.Data_DetailedResults);
                    var list = TheUnit.Field<TestDataMenuPagination>("uiDataMenuResultsPagination");
                    var grid = Field<SmartGrid>(list, "smartGridTestData");
                    TheUnit.PumpUntil(() => grid.Rows.Count > 0, 10000);
                    int row = grid.Rows.Cast<Row>().ToList().FindIndex(x => x.StringData[ABaseDataViewPaginationController.COL_IDX_CABLELABEL] == label);
                    Assert.Equal(category, grid.Rows[row].StringData[ABaseDataViewPaginationController.COL_IDX_CATEGORY]);
                    grid.ActivateCell(row, ABaseDataViewPaginationController.COL_IDX_CABLELABEL);
                    check(Field<TestDataMenuPagination.AbstractDataListOps>(list, "mIDataListOps"), grid.SelectedCell);
                }
                finally
                {
                    f.Db.removeTestResultsBasedFromLabel(label);
                    f.DalrovoFacade.Common = unitHardware;
                    f.TestViewMind.TestType = type;
                    f.TestResultsContainer.SetTestResult(TestResultContainerOriginE.Autotest, unitResult);
                    c.AutoTestOps.SetResultToAlreadySaved();
                    TheUnit.States.SetCurrentState(state);
                }
            });
        }

        /// <summary>
        /// A power meter reading taken without a set reference, as the power meter screens prepare
        /// it, saved as "PM13".
        /// </summary>
        static void PowerMeterReadingListed(System.Action<TestDataMenuPagination.AbstractDataListOps, Cell> check)
        {
            ListedUnderOthers("PM13", "PM", c =>
            {
                // network limits other tests loaded into the device are no part of it
                var fiber = new FiberWareFx();
                fiber.EraseFiberLimits();
                c.ModelMediatorFacade.DalrovoFacade.Common = fiber;
                c.ModelMediatorFacade.PowerMeterOps.startPowerMeterPeriodicUpdate();
                c.ModelMediatorFacade.PowerMeterOps.stopPowerMeterPeriodicUpdate();
                SigmaTestResult r = new AbstractGenericActionController.FiberAutotestControllerOps(c).PrepareAndGetSigmaTestResultFromTestResults(TestType.POWER_METER);
                // marked as the power meter result screen (a fiber unit's) marks it for its Save
                var fx = r.fxTestResultFullManaged;
                fx.fiber_test_result_summary.IsPowerMeter = 1;
                fx.fiber_test_result_summary.overallResult = fx.fiber_test_result_Detail.powerMeter.PowerMeterResultLambda1.resultPassFailType;
                return r;
            }, check);
        }

        [Fact]
        public void PowerMeterReadingWithoutReferenceOpensFromOthers()
        {
            PowerMeterReadingListed((ops, cell) =>
            {
                // the opening takes the row's verdict and category and looks the saved result up
                Assert.NotNull(TheUnit.Controller.ModelMediatorFacade.Db.getFiberResult(ops.GetSinglePreviewDataFromCell(cell)));
            });
        }

        [Fact]
        public void MpoResultSavedBeforeAnyReferenceOpens()
        {
            ListedUnderOthers("MPO13", "MPO", c =>
            {
                c.ModelMediatorFacade.DalrovoFacade.Common = new FiberWareMPO();
                SigmaTestResult r = new AbstractGenericActionController.MPOAutotestControllerOps(c).PrepareAndGetSigmaTestResultFromTestResults(TestType.MPO);
                // no reference method before an MPO set reference (on a fiber unit, ever)
                r.mpoTestResultFullManaged.ReferenceMethod = '\0';
                return r;
            }, (ops, cell) => Assert.Equal('\0', TheUnit.Controller.ModelMediatorFacade.Db.getMPOResult(ops.GetSinglePreviewDataFromCell(cell)).mpoTestResultFullManaged.ReferenceMethod));
        }

        [Fact]
        public void InspectionImageThatDoesNotCompressOpensWhole()
        {
            byte[] image = null;
            ListedUnderOthers("IP13", "IP", c =>
            {
                c.ModelMediatorFacade.DalrovoFacade.Common = new FiberWareFx();
                c.ModelMediatorFacade.InspectionProbeOps.startTestMode();
                SigmaTestResult r = new AbstractGenericActionController.FiberAutotestControllerOps(c).PrepareAndGetSigmaTestResultFromTestResults(TestType.INSPECTION_PROBE);
                // a camera image is noise to the compressor
                image = r.ipTestResultFullManaged.imageH;
                new System.Random(7).NextBytes(image);
                return r;
            }, (ops, cell) => Assert.Equal(image, TheUnit.Controller.ModelMediatorFacade.Db.getInspectionResult(ops.GetSinglePreviewDataFromCell(cell)).ipTestResultFullManaged.imageH));
        }

        [Fact]
        public void RefusedResultIsRefusedWhileTheListWaits()
        {
            PowerMeterReadingListed((ops, cell) =>
            {
                // the copper unit refuses a power meter result; the opening runs on a pool thread
                // while the list's thread waits for it, as its Show details button has it
                var box = Field<WXMessageBoxV2>(TheUnit.Controller.SigmaMessageBox, "mWaitMessageBox");
                bool opened = true;
                var done = new System.Threading.ManualResetEvent(false);
                System.Threading.ThreadPool.QueueUserWorkItem(delegate { opened = ops.SelectCellFromGridView(cell); done.Set(); });
                Assert.True(done.WaitOne(5000));
                Assert.False(opened);
                // then the box takes the refusal, and closes itself (whether it is seen before its
                // timed close depends on when the pool starts the box's show)
                Assert.True(TheUnit.PumpUntil(() => Field<System.Windows.Forms.Label>(box, "uiLabelText").Text.EndsWith("PM13"), 5000));
                Assert.True(TheUnit.PumpUntil(() => !box.Visible, 5000));
            });
        }

        [Fact]
        public void NewFiberUnitsMpoSinglePowerMeterSavesItsChannels()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var f = c.ModelMediatorFacade;
                // the fiber and MPO units' screen (the copper unit builds none)
                var screen = new ToolsMPOPowerMeter();
                var ops = c.AutoTestOps;
                var unitHardware = f.DalrovoFacade.Common;
                var validation = c.LabelingValidation;
                TestType type = f.TestViewMind.TestType;
                SigmaTestResult unitResult = f.TestResultsContainer.GetTestResult(TestResultContainerOriginE.Autotest);
                // the screen of a fiber unit, with the label validation such a unit starts with
                FieldInfo isFiber = typeof(ToolsMPOPowerMeter).GetField("IsFiber", Any);
                isFiber.SetValue(screen, true);
                screen.initThemesLocal();
                c.LabelingValidation = LabelingValidationFactory.GetLabelingValidation(TestType.FIBER_MM);
                // the label typed in when Save asks for it
                var timer = new Timer { Interval = 500 };
                timer.Tick += delegate
                {
                    timer.Stop();
                    var box = Application.OpenForms.OfType<InputMultiLineTextBox>().First();
                    Field<UITextBox>(box, "uiTextBoxInput").Text = "SPM1";
                    Call(box, "uiButtonOK_Click");
                };
                f.Db.removeTestResultsBasedFromLabel("SPM1");
                try
                {
                    // a new unit has no autotest result; the screen is shown as the state machine shows it
                    f.TestResultsContainer.SetTestResult(TestResultContainerOriginE.Autotest, null);
                    screen.SetupBeforeShow();
                    screen.IViewCommonProcessAfterShow_ProcessAfterShow();
                    timer.Start();
                    Call(screen, "uiButtonSave_Click");
                    // the saved result holds the meter's channels, and Data lists it under Others
                    var meter = (MpoTestResultUnmanaged)f.DalrovoFacade.Common.GetUnmanagedFullTestResults();
                    Assert.Equal(meter.power, f.TestResultsContainer.GetTestResult(TestResultContainerOriginE.Autotest).mpoTestResultFullManaged.power);
                    Assert.Contains(f.DataViewDataManager.GetFilteredAndSortedDataRows(DataViewFilteringE.Others, DataViewSortingE.CableLabel, true),
                        row => row["Cable_Label"].ToString() == "SPM1" && row["Test_Type_E"].ToString() == ((byte)TestType.MPO).ToString());
                }
                finally
                {
                    timer.Dispose();
                    screen.ProcessBeforeHide();
                    isFiber.SetValue(screen, false);
                    f.Db.removeTestResultsBasedFromLabel("SPM1");
                    c.AutoTestOps = ops;
                    f.DalrovoFacade.Common = unitHardware;
                    c.LabelingValidation = validation;
                    f.TestViewMind.TestType = type;
                    f.TestResultsContainer.SetTestResult(TestResultContainerOriginE.Autotest, unitResult);
                    c.AutoTestOps.SetResultToAlreadySaved();
                }
            });
        }

        [Fact]
        public void FiberLightSourceSwitchShowsOffWhenTheScreenIsShownAgain()
        {
            TheUnit.Run(() =>
            {
                Assert.NotNull(TheUnit.Form);
                // the fiber unit's screen (the copper unit builds none)
                var screen = new ToolsFiberLightSource();
                var lambda1 = Field<UISwitchButton>(screen, "uiSwitchButtonLightSourceLambda1");
                screen.SetupBeforeShow();
                // turned on as a tap turns it on, then the screen is left (its outputs go off) and shown again
                lambda1.Checked = true;
                screen.ProcessBeforeHide();
                screen.SetupBeforeShow();
                Assert.False(lambda1.Checked);
                screen.ProcessBeforeHide();
            });
        }

        static byte[] Pixels(Image i)
        {
            using (var s = new MemoryStream())
            {
                i.Save(s, System.Drawing.Imaging.ImageFormat.Bmp);
                return s.ToArray();
            }
        }

        [Fact]
        public void FiberMapDrawsTheMeasuredMapAgainstTheReference()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                // the device stand-in's odd MPO tests cross fibers 3 and 4
                var mpo = new FiberWareMPO();
                DeviceState before = mpo.DeviceState;
                MpoTestResultUnmanaged r;
                do
                {
                    mpo.PerformTest(AutoTestType.PerformLocalMPOAutotest);
                    r = (MpoTestResultUnmanaged)mpo.GetUnmanagedFullTestResults();
                } while (r.ConnectionMap[2] != 3);
                mpo.DeviceState = before;

                var screen = new ToolsMPOReference();
                screen.setStrategy(new ToolsMPOReference.MPOFiberMapMode());
                screen.updateReference();
                var map = Field<UIImage>(screen, "uiImagePolarity");
                var channels = f.ManagedTestSetting.FetchData().TestSettingsMPO.loss_limit.channelUnderTest;
                Assert.Equal(Pixels(f.MPOOps.getMPOFiberMap(r.ConnectionMap, r.ReferenceMap, channels, map.Size)), Pixels(map.Image));
            });
        }
    }
}

using System.Linq;
using Sigma.Model.Data;
using Sigma.Model.FiberWare;
using Sigma.Model.Mediator;
using Sigma.Model.ViewMind;
using Xunit;

namespace BelnoLor.Tests
{
    public class FiberMpoTests
    {
        public FiberMpoTests()
        {
            // The device's event handler is built once, for the kind of the first hardware object
            // made: the unit's, as on the device.
            TheUnit.Run(() => Assert.NotNull(TheUnit.Form));
        }

        [Fact]
        public void FiberAutotestIsJudgedAgainstTheLossBudgetTheSettingsSent()
        {
            // Settings written as the controller writes them: 85.32 m at 3.5 dB/km plus two
            // connectors of 0.75 dB give a budget of 1.80 dB.
            using (var m = new UnmanagedDataMarshaller<FiberTestSettings>(true, UnmanageDataMarshallerTypeE.FiberTestSettings))
            {
                FiberTestSettings s = m.GetStructure();
                s.fiberLimit.linkValidationActive = 0;
                s.fiberLimit.lossLengthTestsActive = 1;
                s.fiberLimit.lossPerKmLimitLambda1MM = s.fiberLimit.lossPerKmLimitLambda1SM = 350;
                s.connectorSpliceData.nConnectors = 2;
                s.connectorSpliceData.lossPerConnector = 75;
                s.connectorSpliceData.nSplices = 0;
            }
            var fiber = new FiberWareFx();
            // the device state is one for the whole unit: the unit's copper tests find it as it was
            DeviceState before = fiber.DeviceState;
            fiber.PerformTest(AutoTestType.PerformFxStart);
            fiber.DeviceState = before;

            FiberTestResultManaged r = SigmaTestResultUtilityFiber.UnmanagedTestResultToManagedTestResults((FiberTier1TestResult)fiber.GetUnmanagedFullTestResults(), true);
            FiberTestLimitManaged limit = r.fiber_test_result_configuration.updatedFiberLimit;
            Assert.Contains((short)180, new[] { limit.lossPerKmLimitLambda1MM, limit.lossPerKmLimitLambda1SM });
            var leg = r.fiber_test_result_Detail.fiber1.Wavelength1_LocalToRemote;
            Assert.Equal(180 - leg.resultData, leg.margin);
            Assert.Equal(leg.margin >= 0 ? ResultType.PASS : ResultType.FAIL, leg.resultPassFailType);
        }

        [Fact]
        public void NetworkLimitsTheUserChoseLoadActiveWithTheDeviceIds()
        {
            var facade = new SigmaModelMediatorFacade();
            // the copper unit's hardware object this model made stops the device's one event
            // thread when it is finalized: the unit's thread goes on
            System.GC.SuppressFinalize(facade.DalrovoFacade.Common);
            facade.DalrovoFacade.Common = new FiberWareFx();
            ConsolidatedSettings cs = facade.ManagedTestSetting.FetchData();
            cs.TestSettingsFx.fiber_cable.PerformanceGrade = FiberCableGradeType.OM3;
            facade.ManagedTestSetting.PushDataToMemoryAndFile(cs);
            var loader = new FiberLimitLoader(facade);
            loader.LoadLimitFile();
            facade.FiberLimitsViewMind.Add(FiberLimitTypeE.Ethernet, "10GBASE-SR", false);
            loader.LoadLimitFile();

            FiberLimitSaved saved = facade.ManagedTestSetting.FetchData().TestSettingsFx.fiberLimitSaved;
            Assert.Equal(Enumerable.Range(0, saved.fiber_network_limit.Count), saved.fiber_network_limit_idx);
            for (int i = 0; i < saved.fiber_network_limit.Count; i++)
            {
                Assert.Equal(saved.fiber_network_limit[i] == "10GBASE-SR", saved.lstIsLimitActive[i]);
            }
            Assert.Contains("1000BASE-SX", saved.fiber_network_limit);
        }

        [Fact]
        public void MpoSummaryRowsOpenTheLossAndMapScreens()
        {
            var mpo = new FiberWareMPO();
            DeviceState before = mpo.DeviceState;
            mpo.PerformTest(AutoTestType.PerformLocalMPOAutotest);
            mpo.DeviceState = before;
            SigmaTestResult s = SigmaTestResult.GetEmptyContainerFx();
            s.mpoTestResultFullManaged = SigmaTestResultUtilityMPO.UnmanagedTestResultToManagedTestResults((MpoTestResultUnmanaged)mpo.GetUnmanagedFullTestResults());
            s.mpoTestResultFullManaged.mpo_test_settings = MPOTestSettingsManaged.GetEmptyContainer();
            s.mpoTestResultFullManaged.mpo_test_settings.LossLimit = 190;

            var rows = new AutotestDisplayResultsMPOV1().CreateKeyPairListMargins(s, false, true, null);
            // AutotestMenu's MPO strategy opens the loss screen for the one and the map for the other.
            Assert.Equal(MarginType.Insertion_Loss, rows[0].marginType);
            Assert.Equal(MarginType.Return_Loss_1, rows[1].marginType);
        }
    }
}

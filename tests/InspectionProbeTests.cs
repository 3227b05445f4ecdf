using System.Collections.Generic;
using Sigma.Model.Data;
using Xunit;

namespace BelnoLor.Tests
{
    public class InspectionProbeTests
    {
        /// <summary>
        /// The test unit is a copper unit, whose event thread reads the copper library, so the
        /// probe's view and result events never reach the inspection screen here. What the screen's
        /// capture and its test-results event rest on is tested instead: the unit's probe
        /// operations, the result they read turned into the record the controller saves, and that
        /// record handed back to the probe as the data list does when it opens it.
        /// </summary>
        [Fact]
        public void TestCapturesAlternatePassAndFailAndOpenAgainAsTestData()
        {
            TheUnit.Run(() =>
            {
                var ops = TheUnit.Controller.ModelMediatorFacade.InspectionProbeOps;
                Assert.NotEmpty(ops.getProfileList());
                Assert.NotEmpty(ops.getTipList());
                var verdicts = new List<ResultType>();
                for (int i = 0; i < 2; i++)
                {
                    ops.startTestMode();
                    SigmaTestResult s = SigmaTestResult.GetEmptyContainerIP();
                    s.ipTestResultFullManaged = SigmaTestResultsUtilityIP.UnmanagedTestResultToManagedTestResults(ops.getInspectionProbeTestResult());
                    verdicts.Add(s.ipTestResultFullManaged.overallResult);
                    Assert.Equal(InspectionProbeStateE.TestData, ops.setTestResult(s));
                }
                verdicts.Sort();
                Assert.Equal(new[] { ResultType.PASS, ResultType.FAIL }, verdicts.ToArray());
            });
        }
    }
}

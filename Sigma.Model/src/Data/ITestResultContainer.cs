/*
 * Stores and reads SigmaTestResult values keyed by TestResultContainerOriginE, reads the result of
 * the active origin, and clears them all.
 */
namespace Sigma.Model.Data
{
    public interface ITestResultContainer
    {
        void SetTestResult(TestResultContainerOriginE e, SigmaTestResult s);
        SigmaTestResult GetTestResult(TestResultContainerOriginE e);

        SigmaTestResult GetTestResultFromActiveOrigin();

        void ClearAllTestResults();//in brand new sequence
    }
}

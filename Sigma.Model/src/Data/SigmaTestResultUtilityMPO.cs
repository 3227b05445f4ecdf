/*
 * Builds a managed MPO test result from the native one by copying each field once. The two method
 * fields are cast to char and the reference time is converted from bytes to a string.
 */
namespace Sigma.Model.Data
{
    public class SigmaTestResultUtilityMPO
    {
        public static MPOTestResultManaged UnmanagedTestResultToManagedTestResults(MpoTestResultUnmanaged c)
        {
            MPOTestResultManaged mpoTestResult = MPOTestResultManaged.GetEmptyContainer();
            mpoTestResult.ConnectionMap = c.ConnectionMap;
            // The connection and reference methods are stored as char, so the managed side holds
            // them as a character value rather than the native numeric type.
            mpoTestResult.ConnectionMethod = (char)c.ConnectionMethod;
            mpoTestResult.connectMapResult = c.connectMapResult;
            mpoTestResult.loss = c.loss;
            mpoTestResult.margin = c.margin;
            mpoTestResult.overallResult = c.overallResult;
            mpoTestResult.power = c.power;
            mpoTestResult.ReferenceMap = c.ReferenceMap;
            mpoTestResult.ReferenceMethod = (char)c.ReferenceMethod;
            mpoTestResult.setRefTime = Model.Utilities.StringHelper.ConvertByteToString(c.setRefTime);
            mpoTestResult.result = c.result;
            return mpoTestResult;
        }
    }
}

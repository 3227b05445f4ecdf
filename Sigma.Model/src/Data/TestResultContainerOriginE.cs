/*
 * Marks whether a result container came from Autotest (0) or Data (1).
 */
namespace Sigma.Model.Data
{
    public enum TestResultContainerOriginE
    {
        Autotest = + 0, 
        Data = + 1, 
    }
}

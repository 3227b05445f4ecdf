/*
 * Chooses single-direction (0) or both-direction (1) testing; the default is SingleDirection.
 */
namespace Sigma.Model.Data
{
    public enum TestMethod
    {
        SingleDirection = + 0, 
        BiDirection = + 1, 
    }
}

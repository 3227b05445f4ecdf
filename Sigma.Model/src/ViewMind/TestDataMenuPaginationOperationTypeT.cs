/*
 * Byte-sized pagination operation type: AutotestLbt is 0 and DataMenuViewTestResults is 1.
 */
namespace Sigma.Model.ViewMind
{
    public enum TestDataMenuPaginationOperationTypeT : byte
    {
        AutotestLbt = 0,
        DataMenuViewTestResults,
    }
}

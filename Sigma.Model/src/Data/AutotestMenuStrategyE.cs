/*
 * Byte-backed enum telling which screen, autotest or data view, the menu came from.
 */
namespace Sigma.Model.Data
{
    public enum AutotestMenuStrategyE : byte
    {
        FromAutotest = 0,
        FromDataView = 1
    }
}

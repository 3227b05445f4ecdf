/*
 * Byte-sized grid header column ids, with Undefined as 0.
 */
namespace Sigma.Model.ViewMind
{
    public enum SmartGridHeaderE : byte
    {
        Undefined = 0,
        CableId,
        PassFail,
        Time,
    }
}

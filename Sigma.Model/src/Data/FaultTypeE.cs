/*
 * Wiremap fault codes 0 to 7; WM_OPEN is 0, so default(FaultTypeE) reads as open rather than good.
 */
namespace Sigma.Model.Data
{
    public enum FaultTypeE
    {
        WM_OPEN = 0,
        WM_GOOD,
        WM_SHORT,
        WM_REVERSED,
        WM_MISWIRED_SWAP,
        WM_SPLIT,
        WM_OPEN_NOVALUE,
        WM_SHORT_NOVALUE
    }
}

/*
 * Distinguishes the copper and fiber variants of the Dalrovo facade.
 */
namespace Sigma.Model.Unmanaged
{
    public enum DalrovoFacadeType
    {
        Copper,
        Fiber,
    }
}

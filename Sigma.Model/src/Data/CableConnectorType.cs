/*
 * Media and connector kinds, numbered 0 to 5 in declaration order.
 */
namespace Sigma.Model.Data
{
    public enum CableConnectorType
    {
        Unshielded,
        Shielded,
        Coax,
        MMF,
        SMF,
        MPO
    }
}

/*
 * Byte-backed wiring scheme: T568A is 0, T568B is 1 and TERA is 2.
 */
namespace Sigma.Model.Data
{
    public enum CablePairingTypeE : byte
    {
        T568A = 0,
        T568B,
        TERA
    }
}

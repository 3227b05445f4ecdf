/*
 * Two manufacturer values, 0 and 1; the default value is the first.
 */
namespace Sigma.Model.Data
{
    public enum UnitInfoManufacturer
    {
        Dalrovo = + 0, 
        EVTARA = + 1, 
    }
}

/*
 * Lists MPO network limit names and returns the MPOLimitData for one name.
 */
namespace Sigma.Model.Data
{
    public interface IDataTableMPOData
    {
        string[] GetNetworkLimitNames();
        MPOLimitData GetNetworkLimit(string name);
    }
}

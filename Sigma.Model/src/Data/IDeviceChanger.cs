/*
 * Performs a switch operation, with a bool saying whether the unit is local.
 */
namespace Sigma.Model.Data
{
    public interface IDeviceChanger
    {
        void PerformSwitchOperation(bool isLocal);
    }
}

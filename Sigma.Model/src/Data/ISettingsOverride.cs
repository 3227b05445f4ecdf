/*
 * Changes the ConsolidatedSettings held in a storage object, based on the dual-unit device
 * information.
 */
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    public interface ISettingsOverride
    {
        void ChangeConsolidatedSettings(
            IDataStorage<ConsolidatedSettings> setting, 
            DualDeviceInfoManaged dualdev);
    }
}

/*
 * Copper testing rules: predicates over a DualDeviceInfoManaged that decide whether the locator,
 * 3dB/4dB assignment or DCR shield testing apply.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Rules
{
    public interface ITestingRules
    {
        bool Copper_IsLocatorShouldBeDisabled(DualDeviceInfoManaged d, string selectedLimitStandard);
        bool Copper_Is3db4dbCanBeAssigned(DualDeviceInfoManaged d);
        bool Copper_IsDCRUP2PShieldTesting_ShouldBeDisabled(DualDeviceInfoManaged d);
    }
}

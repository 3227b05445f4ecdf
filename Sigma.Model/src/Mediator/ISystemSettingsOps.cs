/*
 * Contract with one operation that applies sleep and automatic power-off settings.
 */
namespace Sigma.Model.Mediator
{
    public interface ISystemSettingsOps
    {
        void SetSleepAndAutoPowerOff();
    }
}

/*
 * Enables or disables event handling and select-event handling through two separate flags.
 */
namespace Sigma.Model.ViewMind
{
    public interface IEventRestriction
    {
        void SetEventEnableFlag(bool b);
        void SetSelectEventEnableFlag(bool b);
    }
}

using Sigma.Model.Data;

namespace Sigma.Model.ObserverPattern
{
    /// <summary>
    /// Receiver of DalrovoEventId notifications from an IObserveableSubjectDalrovoEvent.
    /// </summary>
    public interface IObserverEvent
    {
        void Update(DalrovoEventId id);
    }
}

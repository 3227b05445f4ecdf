using Sigma.Model.Data;

namespace Sigma.Model.ObserverPattern
{
    /// <summary>
    /// Subject side of the observer pattern; observers registered here receive each DalrovoEventId
    /// passed to NotifyObservers.
    /// </summary>
    public interface IObserveableSubjectDalrovoEvent
    {
        void RegisterObserver(IObserverEvent o);
        void RemoveObserver(IObserverEvent o);
        void NotifyObservers(DalrovoEventId id);
    }
}

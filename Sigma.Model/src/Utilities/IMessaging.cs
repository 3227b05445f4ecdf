/*
 * Key-value mailbox: an object is stored under a key, fetched by that key, and the whole storage
 * can be emptied.
 */
namespace Sigma.Model.Utilities
{
    public enum MailboxMessageE
    {
        TemporarySiteNameString,
    }

    public interface IMessaging<TKey, TValue>
    {
        void SendObject(TKey key, TValue value);
        TValue GetObject(TKey key);
        void CleanMessagingStorage();
    }
}

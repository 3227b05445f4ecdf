/*
 * Key/value mailbox shared between callers: a sender stores a value under a key and a reader
 * fetches the latest one, with both calls serialized on one lock.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Utilities;
namespace Sigma.Model.Utilities
{
    public class DefaultMessaging<TKey, TValue> : IMessaging<TKey, TValue>
    {
        private Dictionary<TKey, TValue> mDict;
        private Object objlock = new Object();
        public DefaultMessaging()
        {
            mDict = new Dictionary<TKey, TValue>();
        }

        public void SendObject(TKey key, TValue value)
        {
            lock (objlock)
            {
                // Adds a new key or overwrites an existing one, so only the last value sent per
                // key is kept.
                if (!mDict.ContainsKey(key))
                {
                    mDict.Add(key, value);
                }
                else
                {
                    mDict[key] = value;
                }
            }
        }

        public TValue GetObject(TKey key)
        {
            lock (objlock)
            {
                if (!mDict.ContainsKey(key))
                {
                    // A missing key returns default(TValue), e.g. null for reference types or 0
                    // for int, so a reader cannot tell a missing key from a stored default.
                    return default(TValue);
                }
                return mDict[key];
            }
        }

        public void CleanMessagingStorage()
        {
            mDict.Clear();
        }
    }
}

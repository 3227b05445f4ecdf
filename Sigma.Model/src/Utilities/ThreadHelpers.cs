/*
 * Thin helpers run a parameterless delegate on the thread pool or a new thread, optionally waiting
 * for it, plus wrappers over Interlocked and InterLocker, a flag-based lock that callers claim,
 * test and release explicitly.
 */
using System;
using System.Threading;

namespace Sigma.Model.Utilities
{
    public class ThreadPoolHelper
    {
        public static void StaticStart(DelegateVoidReturnVoidParam d)
        {
            // Fire and forget: the call returns at once and the delegate runs later on a pool
            // thread.
            ThreadPool.QueueUserWorkItem((state) =>
                                            {
                                                d();
                                            });
        }
        public static void StaticStartJoin(DelegateVoidReturnVoidParam d)
        {
            using (ManualResetEvent manualResetEvent = new ManualResetEvent(false))
            {
                ThreadPool.QueueUserWorkItem((state) =>
                {
                    d();
                    manualResetEvent.Set();
                });
                // Blocks the caller until the delegate has run and set the event; the event is
                // disposed only after WaitOne returns.
                manualResetEvent.WaitOne();
            }
        }
    }

    public class ThreadHelper
    {
        [Obsolete]
        public static bool TryMonitorLockNoWait(object objLock, DelegateVoidReturnVoidParam d)
        {
            // TryEnter does not wait: if another thread holds objLock the delegate is skipped and
            // false is returned; otherwise the lock is released even if the delegate throws.
            if (Monitor.TryEnter(objLock))
            {
                try
                {
                    d();
                }
                finally
                {
                    Monitor.Exit(objLock);
                }
                return true;
            }

            return false;
        }

        public static void CreateThreadRunDelegateThenJoin(DelegateVoidReturnVoidParam d, bool isBackground)
        {
            Thread thread = new Thread(new ThreadStart(d));
            thread.Name = "FromCreateThreadRunDel";
            thread.IsBackground = isBackground;
            // Start then Join makes this synchronous for the caller, while the delegate runs on
            // its own named thread.
            thread.Start();
            thread.Join();
        }

        public static Thread CreateThread(DelegateVoidReturnVoidParam d, bool isBackground)
        {
            Thread thread = new Thread(new ThreadStart(d));
            thread.Name = "FromCreateThread";
            thread.IsBackground = isBackground;
            // The thread is returned unstarted; the caller must call Start.
            return thread;
        }
    }
}

namespace Sigma.Model.Utilities
{
    public class InterlockedWrapper
    {
        public static T CompareExchange<T>(ref T location, T value, T comparand) where T : class
        {
            // Stores value only when location still equals comparand by reference, and returns the
            // prior value either way.
            return Interlocked.CompareExchange<T>(ref location, value, comparand);
        }
        public static T Exchange<T>(ref T location, T value) where T : class
        {
            return Interlocked.Exchange<T>(ref location, value);
        }
    }

    public class InterLocker
    {
        readonly object objLocker = new object();
        volatile bool isFree = true;
        int mretryCtr;
        int mretryDelay;

        public InterLocker()
        {
        }

        public InterLocker(int retryCtr, int retryDelay)
        {
            mretryDelay = retryDelay;
            mretryCtr = retryCtr;
        }

        public bool CheckLockAndSetIfFree()
        {
            bool isLockSuccessBeforeLockExecute;
            lock (objLocker)
            {
                // Captures the state before claiming: returns true and marks the flag taken when
                // it was free, or returns false and leaves it taken; the nested locks re-enter the
                // monitor already held.
                isLockSuccessBeforeLockExecute = isFree;
                lock (objLocker)
                {
                    if (isFree)
                    {
                        lock (objLocker)
                        {
                            isFree = false;
                        }
                    }
                }
            }
            return isLockSuccessBeforeLockExecute;
        }

        public bool IsFree()
        {
            bool isFreereturnBool;

            lock (objLocker)
            {
                isFreereturnBool = isFree;
            }

            return isFreereturnBool;
        }

        public void ReleaseLock()
        {
            lock (objLocker)
            {
                // Frees the flag no matter which caller claimed it.
                isFree = true;
            }
        }
        public void ForceSetToLock()
        {
            lock (objLocker)
            {
                isFree = false;
            }
        }
    }
}

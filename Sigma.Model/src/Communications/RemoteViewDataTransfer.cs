/*
 * Holds one cached RemoteViewData that each update replaces and each read hands back by reference.
 */
using Sigma.Model.Utilities;
namespace Sigma.Model.Communications
{
    public class RemoteViewDataTransfer : IRemoteViewDataTransfer
    {
        private RemoteViewData mRemoteViewCachedData;

        public RemoteViewDataTransfer()
        {
        }

        public void UpdateRemoteViewData(RemoteViewData r, bool deepClone)
        {
            if (r != null)
            {
                // A deep clone detaches the cache from the caller's object; without it, later
                // edits by the caller show up in the cache.
                if (deepClone)
                {
                    IDeepClone deepCloner = IDeepClonerFactory.GetDefaultDeepCloner();
                    mRemoteViewCachedData = deepCloner.DeepClone(r);
                }
                else
                {
                    mRemoteViewCachedData = r;
                }
            }
            else
            {
                mRemoteViewCachedData = null;
            }
        }

        public void InvalidateCachedData()
        {

        }

        /// <summary>
        /// Returns null until a non-null update has been made, and again after a null one.
        /// </summary>
        public RemoteViewData GetRemoteViewData()
        {
            return mRemoteViewCachedData;
        }
    }
}

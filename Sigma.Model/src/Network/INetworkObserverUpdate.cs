/*
 * Callback surface for network operations: progress as file and byte counts, a final success flag,
 * and a list of strings handed back.
 */
using System.Collections.Generic;

namespace Sigma.Model.Network
{
    public interface INetworkObserverUpdate
    {
        void Done(bool success);
        void SetProgress(int currflCount, int totalflCount, int currbytecount, int totalbytecount);
        void EnumCallBackSetListString(List<string> lstString);
    }
}

/*
 * Declares network file operations (upload, download and directory listing), each reporting to an
 * INetworkObserverUpdate, plus a setter for NetworkCredentialData.
 */
using System.Collections.Generic;

namespace Sigma.Model.Network
{
    public interface INetworkFileTransfer
    {
        void UploadFile(INetworkObserverUpdate o, List<string> srcfiles, List<string> destFiles);
        void SetNetworkCredential(NetworkCredentialData n);
        void GetFiles(INetworkObserverUpdate observerUpdateGetFiles, string path);
        void DownloadFile(INetworkObserverUpdate i, string path, List<string> src, List<string> dst);
    }
}

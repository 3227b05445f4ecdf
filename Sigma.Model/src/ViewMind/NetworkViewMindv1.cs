/*
 * Groups the network pieces the views use: Wi-Fi setup built from the mediator, a WebDAV file
 * transfer and credential storage kept in a fixed file. Authenticate checks access by uploading a
 * small marker file. It picks a remote folder under the stored login, writes the marker locally
 * and starts the upload with a private observer. It then waits on a helper thread until the
 * observer reports completion and returns that result.
 */
using System;
using Sigma.Model.Network;
using Sigma.Model.Data;
using System.IO;
using System.Collections.Generic;
using Sigma.Model.Mediator;
using System.Threading;

namespace Sigma.Model.ViewMind
{
    public class NetworkViewMindv1 : INetworkViewMind
    {
        INetworkSetup mINetworkSetup;
        DataStorage<NetworkCredentialData> dataStorageCloudCredentials = new DataStorage<NetworkCredentialData>("\\ResidentFlash2\\Sigma\\cloudCredential.bin");
        INetworkFileTransfer mINetworkFileTransfer = new RescoWebDav();
        public NetworkViewMindv1(SigmaModelMediatorFacade mediator) { mINetworkSetup = new WifiNetworkSetupv1(mediator); }
        public INetworkFileTransfer NetworkFileTransfer { get { return mINetworkFileTransfer; } }
        public Sigma.Model.Interfaces.IViewTopBar TopBar { get; set; }
        public INetworkSetup NetworkSetup { get { return mINetworkSetup; } }
        public DataStorage<NetworkCredentialData> NetworkCredentialStorage { get { return dataStorageCloudCredentials; } }
        /// <summary>
        /// Both path getters build the remote root from the stored Login. For example, the login
        /// "user1" gives "user1/LBT/" here and "user1/Test Data/" below.
        /// </summary>
        public string GetLbtFullPath() { return dataStorageCloudCredentials.FetchData().Login + "/LBT/"; }
        public string GetSiteFullPath() { return dataStorageCloudCredentials.FetchData().Login + "/Test Data/"; }
        class NetworkObserver : INetworkObserverUpdate
        {
            /// <summary>
            /// Done sets these fields; Authenticate polls IsDone and then reads isSuccess.
            /// </summary>
            public bool IsDone = false;
            public bool isSuccess = false;
            public void Done(bool success)
            {
                isSuccess = success;
                IsDone = true;
            }
            /// <summary>
            /// Progress and listing callbacks are ignored; only completion matters here.
            /// </summary>
            public void SetProgress(int currflCount, int totalflCount, int currbytecount, int totalbytecount) { }
            public void EnumCallBackSetListString(List<string> lstString) { }
        }
        public bool Authenticate(NetworkViewMindAuthT t)
        {
            string path = null;
            // Any value other than LBT_FOLDER targets the Test Data folder.
            if (t == NetworkViewMindAuthT.LBT_FOLDER) { path = GetLbtFullPath(); }
            else { path = GetSiteFullPath(); }

            // File.CreateText overwrites the marker on each call, and it is uploaded under the
            // same name into the chosen folder.
            string filenameOut = "\\ResidentFlash\\ignore_me.txt";
            using (StreamWriter iow = File.CreateText(filenameOut))
            {
                iow.Write("Sent from WX device. Ignore this file.");
            }
            List<String> filesFullpath = new List<string>();
            List<String> targetFullPath = new List<string>();
            filesFullpath.Add(filenameOut);
            targetFullPath.Add(path + "ignore_me.txt");
            NetworkViewMindv1.NetworkObserver n = new NetworkViewMindv1.NetworkObserver();
            NetworkFileTransfer.UploadFile(n, filesFullpath, targetFullPath);
            bool ret = false;
            // Checks every 100 ms until Done has been called. Until then ret stays false, and
            // afterwards it takes the reported success.
            Utilities.DelegateVoidReturnVoidParam d = delegate()
                {
                    while (n.IsDone == false)
                        Thread.Sleep(100);
                    ret = n.isSuccess;
                };
            // The helper thread is joined, so Authenticate returns only after the polling loop
            // ends.
            Utilities.ThreadHelper.CreateThreadRunDelegateThenJoin(d, true);
            return ret;
        }
    }
}

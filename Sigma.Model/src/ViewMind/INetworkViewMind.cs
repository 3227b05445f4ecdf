/*
 * Bundles file transfer, network setup and stored credentials, builds LBT and site paths, and
 * authenticates for a NetworkViewMindAuthT target.
 */
using Sigma.Model.Network;
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    /// <summary>
    /// LBT_FOLDER is an alias with the same value as LBT.
    /// </summary>
    public enum NetworkViewMindAuthT
    {
        LBT, Site,
        LBT_FOLDER = LBT
    }

    public interface INetworkViewMind
    {
        INetworkFileTransfer NetworkFileTransfer { get; }

        INetworkSetup NetworkSetup { get; }

        DataStorage<NetworkCredentialData> NetworkCredentialStorage { get; }

        string GetLbtFullPath();

        string GetSiteFullPath();

        bool Authenticate(NetworkViewMindAuthT t);
    }
}

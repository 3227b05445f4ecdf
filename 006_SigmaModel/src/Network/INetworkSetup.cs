using System.Collections.Generic;

namespace Sigma.Model.Network
{
    /// <summary>
    /// Connection progress states that ConnectToNetwork moves through and
    /// GetConnectToNetworkProgress reports.
    /// </summary>
    public enum wificonnstatus { Idle, Connecting, Connected, Failed };

    /// <summary>
    /// Wi-Fi and Bluetooth setup for the tester, including listing, joining, removing and creating
    /// ad hoc networks.
    /// </summary>
    public interface INetworkSetup
    {
        List<string> GetNetworkList();
        bool ConnectToNetwork(string ssid, string passkey);
        bool removeNetworks();
        void initialiseWifiNetwork();
        void SetConnectToNetworkProgress(wificonnstatus status);
        wificonnstatus GetConnectToNetworkProgress();
        /// <summary>
        /// Lets the caller skip asking for a passkey when the network is open.
        /// </summary>
        bool IsSsidOpenNetwork(string ssid);
        bool IsAlreadyConnectedToNetwork();
        bool IsWifiDonglePresent();
        bool IsBluetoothDonglePresent();
        bool SetBTHMode(bool m);
        bool GetBTHMode();
        bool CreateAdhocNetwork(string ssid, bool bAuthentication, string passkey);
    }
}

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
        bool ConnectToNetwork(string ssid, string passkey, bool rememberNetwork);
        /// <summary>
        /// Starts watching the wireless radio: a connect in progress is reported when the radio
        /// associates, and the top bar's wifi icon follows the association.
        /// </summary>
        void initWifiEventhandler();
        bool ConnectToNetworkIfProfileExist();
        void DisconnectfromNetwork();
        List<string> GetConnectedNetworkList();
        /// <summary>
        /// The list text of a network (with or without the "(Connected)" suffix) names the network
        /// the radio is associated with.
        /// </summary>
        bool IsConnectedto(string ssid);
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

// Stand-in for OpenNETCF.Net (OpenNETCF Smart Device Framework), not the real library: the members
// the program calls. Wired interfaces and their addresses come from System.Net.NetworkInformation;
// the wireless radio is a device and is stood in for by a radio that finds the access points
// named in WEX_WIFI ("ssid" for an open network, "ssid:key" for a WPA2 one, comma separated).
// The radio is a USB dongle and the unit has one at a time: with WEX_BLUETOOTH=1 the dongle is the
// Bluetooth radio (InTheHand.Net, btdrt) and there is no wireless interface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace OpenNETCF.Net.NetworkInformation
{
    public interface INetworkInterface
    {
        string Name { get; }

        /// <summary>
        /// The interface's first IPv4 address, or 0.0.0.0 when it has none.
        /// </summary>
        IPAddress CurrentIpAddress { get; }
    }

    public class NetworkInterface : INetworkInterface
    {
        private readonly System.Net.NetworkInformation.NetworkInterface mAdapter;

        internal NetworkInterface(System.Net.NetworkInformation.NetworkInterface adapter)
        {
            mAdapter = adapter;
        }

        public virtual string Name
        {
            get { return mAdapter.Name; }
        }

        public virtual IPAddress CurrentIpAddress
        {
            get
            {
                try
                {
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation a in mAdapter.GetIPProperties().UnicastAddresses)
                    {
                        if (a.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return a.Address;
                        }
                    }
                }
                catch (System.Net.NetworkInformation.NetworkInformationException)
                {
                }
                return IPAddress.Any;
            }
        }

        /// <summary>
        /// The machine's interfaces (loopback left out), then the wireless radio unless the dongle
        /// is the Bluetooth one.
        /// </summary>
        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            List<INetworkInterface> list = new List<INetworkInterface>();
            foreach (System.Net.NetworkInformation.NetworkInterface a in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (a.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
                {
                    list.Add(new NetworkInterface(a));
                }
            }
            if (Environment.GetEnvironmentVariable("WEX_BLUETOOTH") != "1")
            {
                list.Add(WirelessZeroConfigNetworkInterface.Radio);
            }
            return list.ToArray();
        }
    }

    public interface IAccessPoint
    {
        string Name { get; }
    }

    public class AccessPoint : IAccessPoint
    {
        internal AccessPoint(string name, AuthenticationMode mode, WEPStatus privacy, EAPParameters eapolParams, string key, bool infrastructure)
        {
            Key = key;
            Infrastructure = infrastructure;
            Name = name;
            AuthenticationMode = mode;
            Privacy = privacy;
            EapolParams = eapolParams;
        }

        public string Name { get; private set; }

        public AuthenticationMode AuthenticationMode { get; private set; }

        public WEPStatus Privacy { get; private set; }

        public EAPParameters EapolParams { get; private set; }

        internal string Key { get; private set; }

        internal bool Infrastructure { get; private set; }
    }

    public class AccessPointCollection : IEnumerable<IAccessPoint>
    {
        private readonly List<AccessPoint> mList;

        internal AccessPointCollection(List<AccessPoint> list)
        {
            mList = list;
        }

        public int Count
        {
            get { return mList.Count; }
        }

        /// <summary>
        /// The access point with that network name; null when there is none.
        /// </summary>
        public AccessPoint FindBySSID(string ssid)
        {
            foreach (AccessPoint a in mList)
            {
                if (a.Name == ssid)
                {
                    return a;
                }
            }
            return null;
        }

        public IEnumerator<IAccessPoint> GetEnumerator()
        {
            foreach (AccessPoint a in mList)
            {
                yield return a;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The unit's wireless radio (Wireless Zero Config). The stand-in finds the access points of
    /// WEX_WIFI and associates with a preferred one that is near and whose key fits, or with an
    /// ad-hoc network of its own; preferred networks are kept for the program's lifetime.
    /// </summary>
    public class WirelessZeroConfigNetworkInterface : INetworkInterface
    {
        internal static readonly WirelessZeroConfigNetworkInterface Radio = new WirelessZeroConfigNetworkInterface();

        private readonly List<AccessPoint> mPreferred = new List<AccessPoint>();
        private readonly object mLock = new object();

        private WirelessZeroConfigNetworkInterface()
        {
        }

        public string Name
        {
            get { return "WLAN1"; }
        }

        public IPAddress CurrentIpAddress
        {
            get { return IPAddress.Any; }
        }

        public AccessPointCollection NearbyAccessPoints
        {
            get
            {
                List<AccessPoint> near = new List<AccessPoint>();
                foreach (string entry in (Environment.GetEnvironmentVariable("WEX_WIFI") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] a = entry.Split(new[] { ':' }, 2);
                    bool open = a.Length == 1;
                    near.Add(new AccessPoint(a[0], open ? AuthenticationMode.Open : AuthenticationMode.WPA2PSK,
                        open ? WEPStatus.WEPDisabled : WEPStatus.AESEnabled, null, open ? "" : a[1], true));
                }
                return new AccessPointCollection(near);
            }
        }

        public AccessPointCollection PreferredAccessPoints
        {
            get
            {
                lock (mLock)
                {
                    return new AccessPointCollection(new List<AccessPoint>(mPreferred));
                }
            }
        }

        /// <summary>
        /// The network the radio is associated with; null when none.
        /// </summary>
        public string AssociatedAccessPoint
        {
            get
            {
                AccessPointCollection near = NearbyAccessPoints;
                foreach (AccessPoint p in PreferredAccessPoints)
                {
                    AccessPoint n = near.FindBySSID(p.Name);
                    if (!p.Infrastructure || (n != null && (n.Key == "" || n.Key == p.Key)))
                    {
                        return p.Name;
                    }
                }
                return null;
            }
        }

        public bool AddPreferredNetwork(string ssid, bool infrastructure, string key, int keyIndex,
            AuthenticationMode authMode, WEPStatus privacyMode, EAPParameters eapParams)
        {
            if (string.IsNullOrEmpty(ssid))
            {
                return false;
            }
            lock (mLock)
            {
                mPreferred.RemoveAll(delegate(AccessPoint a) { return a.Name == ssid; });
                mPreferred.Add(new AccessPoint(ssid, authMode, privacyMode, eapParams, key ?? "", infrastructure));
            }
            return true;
        }

        public bool RemovePreferredNetwork(string ssid)
        {
            lock (mLock)
            {
                return mPreferred.RemoveAll(delegate(AccessPoint a) { return a.Name == ssid; }) > 0;
            }
        }
    }
}

/*
 * Controls Wi-Fi association through the OpenNETCF wireless interface and the Bluetooth radio
 * through the driver. The first wireless interface found is kept in wcfg, and most entry points
 * look for it again. GetNetworkList refreshes the cached access points that IsSsidOpenNetwork,
 * ConnectToNetwork and ConnectToNetworkIfProfileExist search, so a scan has to come first.
 * Connecting means adding a preferred network. A one-second poll then compares the association
 * with the last state it saw, moves wStatus forward, closes the connecting box and updates the top
 * bar. Each ConnectToNetwork also starts a 20-second one-shot timer that reports a timeout if no
 * connection is made.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using InTheHand.Net.Bluetooth;
using OpenNETCF.Net;
using OpenNETCF.Net.NetworkInformation;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;
using System.Threading;

namespace Sigma.Model.Network {
	public class WifiNetworkSetupv1 : INetworkSetup {
        /// <summary>
        /// Set only by GetNetworkList and null until the first scan; lookups in it are wrapped in
        /// try/catch or come after a rescan.
        /// </summary>
        private AccessPointCollection mAccessPointCollection;

		/// <summary>
		/// The first wireless interface found, or null when there is none.
		/// </summary>
		private WirelessZeroConfigNetworkInterface wcfg;

		/// <summary>
		/// Idle after initialisation, Connecting once a profile connect starts, Connected when the
		/// poll sees the association, and Idle again on disconnect or loss of association.
		/// </summary>
		private wificonnstatus wStatus;

		private SigmaModelMediatorFacade mAbstractActionController;

        private System.Threading.Timer timeoutModal;

        private System.Threading.Timer wifiEventTimer;

        /// <summary>
        /// The association the poll saw last; the poll acts only when this changes.
        /// </summary>
        private bool wasConnected;

        /// <summary>
        /// Marks the associated entry in GetNetworkList; IsConnectedto strips it so the entry can
        /// be compared.
        /// </summary>
        private const string CONNECTED_SUFFIX = "\n\r(Connected)";

		public WifiNetworkSetupv1(SigmaModelMediatorFacade a) {
			mAbstractActionController = a;

		}

		// Bluetooth hardware status
		[DllImport("btdrt.dll", EntryPoint = "BthGetHardwareStatus", SetLastError = true)]
		public static extern int BthGetHardwareStatus(ref HardwareStatus pistatus);

		public void initialiseWifiNetwork() {
			NetworkCredentialData tmpNcD = mAbstractActionController.NetworkViewMind.NetworkCredentialStorage.FetchData();
			bool wasChanged = false;

			// Evtara units, or stored credentials with RemAssocNetw set, drop the preferred
			// networks, which also finds the card; otherwise the card is only found.
			if (mAbstractActionController.UnitInfo.GetUnitInfoData().IsEvtara() || tmpNcD.RemAssocNetw) {
				removeNetworks();
			} else {
				setWcfg();
			}

			wStatus = wificonnstatus.Idle;

            // Dalrovo units check the stored cloud credentials: a server that is not an IP address
            // is replaced by the built-in default set, and the logged-in flag is cleared. The
            // credentials are saved only if one of these changed them.
            if (mAbstractActionController.UnitInfo.GetUnitInfoData().IsDalrovo()) {
                try {
                    System.Net.IPAddress.Parse(StringHelper.SafeTrimmer(tmpNcD.Server));
                } catch {
                    tmpNcD = NetworkCredentialData.GetContainer("192.168.0.56", "user@company.example", "password", "8081");
                    wasChanged = true;
                }

                if (tmpNcD.loggedin) {
                    tmpNcD.loggedin = false;
                    wasChanged = true;
                }

                if (wasChanged) {
                    mAbstractActionController.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(tmpNcD);
                }
            }
				
		}

		private void setWcfg() {
			// Find the first wireless card.
			// get a list of all interaces

            foreach(INetworkInterface bi in NetworkInterface.GetAllNetworkInterfaces()) {
                wcfg = bi as WirelessZeroConfigNetworkInterface;
                if (wcfg!= null)
                    return;
            }
            
			return;
		}

		// Return a list of network names
		public List<String> GetNetworkList() {
			setWcfg();
			List<String> networks = new List<String>();
			if (wcfg == null)
				return networks;

			AccessPointCollection apinfocoll = wcfg.NearbyAccessPoints;
			mAccessPointCollection = apinfocoll;
			// Several access points can share one SSID, and each name is listed only once.
			foreach (IAccessPoint mm in apinfocoll) {
				var apcoll = (AccessPoint)mm;
				string name = apcoll.Name;
				if (!networks.Contains(name))
					networks.Add(name);
			}

			// Moves the associated network to the front. For example, with nearby C, A, B and B
			// associated: remove B gives [A, C], reverse gives [C, A], adding B with the suffix
			// and reversing again gives [B (Connected), A, C].
			string assocAccessPoint = wcfg.AssociatedAccessPoint;
			if ((assocAccessPoint == null) || (!networks.Contains(assocAccessPoint))) {
				networks.Sort();
				return networks;
			}
			networks.Remove(assocAccessPoint);
			networks.Sort();
			networks.Reverse();
			networks.Add(assocAccessPoint + "\n\r(Connected)");
			networks.Reverse();
			return networks;
		}
	
		public bool IsSsidOpenNetwork(string ssid) {
			try {
				// Any exception counts as an open network, such as when no scan has run yet or the
				// SSID was not found, since test is then null.
				AccessPoint test = mAccessPointCollection.FindBySSID(ssid);
				return (test.AuthenticationMode == AuthenticationMode.Open);
			} catch {
				return true;
			}
		}

		public bool IsAlreadyConnectedToNetwork() {
			// Uses the cached wcfg and does not look for the card again.
			if ((wcfg == null) || String.IsNullOrEmpty(wcfg.AssociatedAccessPoint)) {
				return false;
			}
			return true;
		}
		
		public bool IsWifiDonglePresent(){
			setWcfg();
			if(wcfg!=null) {
				return true;
			}
			return false;
		}

		public bool IsBluetoothDonglePresent() {
			HardwareStatus status;
			status = HardwareStatus.NotPresent;

			// The return code is ignored; if the driver does not write status, it stays NotPresent
			// and the result is false.
			BthGetHardwareStatus(ref status);
			if (status != HardwareStatus.NotPresent) {
				return true;
			}
			return false;
		}

		public bool SetBTHMode(bool m) {
			if (IsBluetoothDonglePresent()) {
				BluetoothRadio primaryRadio = BluetoothRadio.PrimaryRadio;
				// Only two changes happen: powered on with m false turns the radio off, and off
				// with m true makes it Discoverable. The result is true whenever a dongle is
				// present, even if nothing changed.
				if ((primaryRadio != null) && (!(primaryRadio.Mode == RadioMode.PowerOff)) && !m)
					primaryRadio.Mode = RadioMode.PowerOff;
				else if ((primaryRadio != null) && (primaryRadio.Mode == RadioMode.PowerOff)) {
					if (m == true)
						primaryRadio.Mode = RadioMode.Discoverable;
				}
				return true;
			}
			return false;
		}

		public bool GetBTHMode() {
			if (IsBluetoothDonglePresent()) {
				BluetoothRadio primaryRadio = BluetoothRadio.PrimaryRadio;
				if (primaryRadio.Mode == RadioMode.PowerOff) {
					return false;
				}
				return true;
			}
			return false;
		}

		public void SetConnectToNetworkProgress(wificonnstatus status) {
			wStatus = status;
		}

		public wificonnstatus GetConnectToNetworkProgress() {
			return wStatus;
		}

        /// <summary>
        /// Runs once on a thread-pool thread 20 s after a connect starts. It shows the timeout
        /// message only if the connection has not finished, and then disposes its own timer.
        /// </summary>
        void OntimerelapsedModal(Object state) {
            if(GetConnectToNetworkProgress() != wificonnstatus.Connected)
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.LanguageMgrController.GetString(LanguageKey.KEYMSG5031_CONNECTIONTIMEOUT));
            timeoutModal.Dispose();
        }

		/// <summary>
		/// The stand-in radio raises no events, so its state is looked at once a second: a wireless
		/// card that appears is taken up, and a change of association is reported. The wireless
		/// network and the cloud login are first set up as at start (initialiseWifiNetwork).
		/// </summary>
		public void initWifiEventhandler() {
			initialiseWifiNetwork();
			wasConnected = IsAlreadyConnectedToNetwork();
			// The first tick comes after one second and then every second, on a thread-pool
			// thread.
			wifiEventTimer = new Timer(OnWifiEvent, null, 1000, 1000);
		}

		void OnWifiEvent(Object state) {
			// Lets a card that was plugged in after start-up be picked up.
			if (wcfg == null)
				setWcfg();
			bool connected = IsAlreadyConnectedToNetwork();
			if (connected == wasConnected)
				return;
			wasConnected = connected;
			if (connected) {
				// Only a connect marked Connecting becomes Connected and closes the connecting
				// box; an association that happens while Idle just updates the top bar.
				if (GetConnectToNetworkProgress() == wificonnstatus.Connecting) {
					SetConnectToNetworkProgress(wificonnstatus.Connected);
					mAbstractActionController.SigmaMessageBox.CloseAsync();
				}
			} else {
				SetConnectToNetworkProgress(wificonnstatus.Idle);
			}
			// The top bar can be null before the view exists.
			if (mAbstractActionController.NetworkViewMind.TopBar != null)
				mAbstractActionController.NetworkViewMind.TopBar.SetWifiVisibility(connected);
		}

		/// <summary>
		/// When the radio keeps a preferred network (a profile) that is in reach and it is not
		/// associated yet, the radio joins it; the connect is marked in progress. False when there
		/// is no such profile.
		/// </summary>
		public bool ConnectToNetworkIfProfileExist() {
			// The rescan fills mAccessPointCollection before it is searched below.
			GetNetworkList();
			if (wcfg == null || IsAlreadyConnectedToNetwork())
				return false;
			foreach (IAccessPoint profile in wcfg.PreferredAccessPoints) {
				if (mAccessPointCollection.FindBySSID(profile.Name) != null) {
					SetConnectToNetworkProgress(wificonnstatus.Connecting);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Drops the network the radio is associated with from its preferred list, which ends the
		/// association.
		/// </summary>
		public void DisconnectfromNetwork() {
			if (!IsAlreadyConnectedToNetwork())
				return;
			wcfg.RemovePreferredNetwork(wcfg.AssociatedAccessPoint);
			// The next poll sees the association drop and hides the Wi-Fi indicator.
			SetConnectToNetworkProgress(wificonnstatus.Idle);
		}

		public List<string> GetConnectedNetworkList() {
			List<string> connected = new List<string>();
			if (IsAlreadyConnectedToNetwork())
				connected.Add(wcfg.AssociatedAccessPoint);
			return connected;
		}

		public bool IsConnectedto(string ssid) {
			if (!IsAlreadyConnectedToNetwork() || ssid == null)
				return false;
			// For example, "Lab\n\r(Connected)" becomes "Lab", so entries taken from
			// GetNetworkList compare equal.
			string name = ssid.EndsWith(CONNECTED_SUFFIX) ? ssid.Substring(0, ssid.Length - CONNECTED_SUFFIX.Length) : ssid;
			return name == wcfg.AssociatedAccessPoint;
		}

		/// <summary>
		/// rememberNetwork is the user's choice to keep the network; the caller stores it with the
		/// credentials (RemAssocNetw), which initialiseWifiNetwork reads.
		/// </summary>
		public bool ConnectToNetwork(string ssid, string passkey, bool rememberNetwork) {
            // Starts before the modal box so the timeout covers the whole attempt. If the SSID
            // lookup fails (no scan, or an unknown name), the catch disposes the timer and returns
            // false.
            timeoutModal = new Timer(OntimerelapsedModal, null, 20000, Timeout.Infinite);
			mAbstractActionController.SigmaMessageBox.ShowModalMode(mAbstractActionController.LanguageMgrController.GetString(LanguageKey.KEYMSG5030_CONNECTINGTOWIFI));
			try {
				AccessPoint thisAccessPoint = mAccessPointCollection.FindBySSID(ssid);

				return wcfg.AddPreferredNetwork(thisAccessPoint.Name, true, passkey, 1, thisAccessPoint.AuthenticationMode, thisAccessPoint.Privacy, thisAccessPoint.EapolParams);
			} catch {
                timeoutModal.Dispose();
                return false;
            }
		}

		public bool removeNetworks() {
			setWcfg();
			if (wcfg != null) {
				// False when there is no wireless card or no preferred network to remove.
				foreach (IAccessPoint tmpAp in wcfg.PreferredAccessPoints) {
					wcfg.RemovePreferredNetwork(tmpAp.Name);
					return true;
				}
			}
			return false;
		}

		public bool CreateAdhocNetwork(string ssid, bool bAuthentication, string passkey) {

			// A blank SSID is rejected before any preferred network is removed.
			ssid = StringHelper.SafeTrimmer(ssid);

			if (String.IsNullOrEmpty(ssid)) {
				return false;
			}

			bool removed = removeNetworks();

			if (removed)
				System.Threading.Thread.Sleep(20);

			setWcfg();
			if (wcfg == null)
				return false;

			// Adds the network as open, with WEP disabled.
			return wcfg.AddPreferredNetwork(ssid, false, passkey, 1, AuthenticationMode.Open, WEPStatus.WEPDisabled, null);
		}

	}
}

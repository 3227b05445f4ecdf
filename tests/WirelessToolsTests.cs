using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model.Communications;
using Sigma.Model.Data;
using Sigma.Model.Network;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The wireless ad-hoc and Bluetooth tools: the controller shows the Tools button of the USB
    /// dongle that is there (the stand-ins' default dongle is the wireless card), and the ad-hoc
    /// network is written to the wireless card and its address to the unit's registry; the WiFi
    /// screen joins an open network.
    /// </summary>
    public class WirelessToolsTests
    {
        class ButtonOps : BelnoLor.IViewCloudButtonOps
        {
            public bool? Wifi, Bluetooth;
            public void SetWifiAdhocButtonVisibility(bool v) { Wifi = v; }
            public void SetBluetoothButtonVisibility(bool v) { Bluetooth = v; }
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void TheUsbEventShowsTheDongleButtonAndTheAdhocNetworkIsWritten()
        {
            var ops = new ButtonOps();
            bool loggedin = false;
            TheUnit.Run(() =>
            {
                AbstractGenericActionController c = TheUnit.Controller;
                FieldInfo f = typeof(AbstractGenericActionController).GetField("mIViewCloudButtonOps", BindingFlags.NonPublic | BindingFlags.Instance);
                object menuOps = f.GetValue(c);
                c.StrategyChanger.SetIViewCloudButtonOps(ops);
                try
                {
                    c.ControllerOps_ActOnEvent(Directory.Exists("/Hard Disk") ? DalrovoEventId.SIG_PTOV_USB_INSERT : DalrovoEventId.SIG_PTOV_USB_REMOVED);
                }
                finally
                {
                    c.StrategyChanger.SetIViewCloudButtonOps((BelnoLor.IViewCloudButtonOps)menuOps);
                }
                var net = c.ModelMediatorFacade.NetworkViewMind;
                loggedin = net.NetworkCredentialStorage.FetchData().loggedin;
                Assert.True(net.NetworkSetup.CreateAdhocNetwork(" Certifier-SN0001 ", false, ""));
                Assert.True(net.NetworkSetup.IsConnectedto("Certifier-SN0001"));
                // the ad-hoc screen's DHCP facade writes the ad-hoc address to the unit's registry
                new WifiWxRegistrySetting().SetRegistry();
                new DHCPFacade();
                Assert.Equal("192.168.42.1", Registry.LocalMachine.OpenSubKey("Comm\\RT28701\\Parms\\TcpIp").GetValue("IpAddress"));
                new WifiWxRegistrySetting().SetRegistry();
                net.NetworkSetup.DisconnectfromNetwork();
            });
            Assert.True(ops.Wifi);
            Assert.False(ops.Bluetooth);
            // the radio's watch (once a second) sees the network go and clears the cloud login flag
            Thread.Sleep(2500);
            TheUnit.Run(() =>
            {
                var store = TheUnit.Controller.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage;
                var d = store.FetchData();
                d.loggedin = loggedin;
                store.PushDataToMemoryAndFile(d);
            });
        }

        [Fact]
        public void AnOpenNetworkThatIsNotConnectedIsConfirmedAndConnects()
        {
            string wifi = Environment.GetEnvironmentVariable("WEX_WIFI");
            Environment.SetEnvironmentVariable("WEX_WIFI", "Open1,Secure1:key123");
            try
            {
                TheUnit.Run(() =>
                {
                    var sm = TheUnit.States;
                    var net = TheUnit.Controller.ModelMediatorFacade.NetworkViewMind;
                    NetworkCredentialData d = net.NetworkCredentialStorage.FetchData();
                    bool rem = d.RemAssocNetw, loggedin = d.loggedin;
                    try
                    {
                        sm.SetCurrentState(UIStates.Tools_WirelessNetworkSetup);
                        object view = TheUnit.Field<object>("uiToolsWirelessNetworkSetup");
                        var list = Field<UIListView>(view, "uiListViewNetworks");
                        Assert.True(TheUnit.PumpUntil(() => list.StringData != null && Array.IndexOf(list.StringData, "Open1") >= 0, 15000));
                        list.SelectedIndex = Array.IndexOf(list.StringData, "Open1");
                        var confirm = Field<UIButton>(view, "uiButtonConfirm");
                        Assert.True(confirm.Enabled);
                        Assert.False(Field<UITextBox>(view, "uiTextBoxWifiKey").Visible);
                        confirm.PerformClick();
                        Assert.True(net.NetworkSetup.IsConnectedto("Open1"));
                        // the remember box, left as shown, keeps the stored choice
                        Assert.Equal(rem, net.NetworkCredentialStorage.FetchData().RemAssocNetw);
                        Assert.True(TheUnit.PumpUntil(() => net.NetworkSetup.GetConnectToNetworkProgress() == wificonnstatus.Connected && TheUnit.Form.Enabled, 5000));
                    }
                    finally
                    {
                        // the connect's 20 s timeout would take the disconnect for a failed connect
                        Field<IDisposable>(net.NetworkSetup, "timeoutModal")?.Dispose();
                        net.NetworkSetup.DisconnectfromNetwork();
                        // the radio's watch (once a second) sees the network go and clears the cloud login flag
                        TheUnit.PumpUntil(() => false, 2500);
                        d = net.NetworkCredentialStorage.FetchData();
                        d.RemAssocNetw = rem;
                        d.loggedin = loggedin;
                        net.NetworkCredentialStorage.PushDataToMemoryAndFile(d);
                        // Back, as the screen's back button, leaves the states as they were
                        sm.BackPrevUIState();
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("WEX_WIFI", wifi);
            }
        }
    }
}

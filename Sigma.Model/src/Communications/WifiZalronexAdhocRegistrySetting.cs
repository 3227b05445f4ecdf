/*
 * Writes registry settings for an ad hoc network. The RT28701 adapter gets a fixed address, mask
 * and gateway with DHCP and auto-configuration off, and the DM9CE1 adapter has DHCP turned off.
 * Connection sharing is set to hand out DHCP addresses on RT28701 from an allocation range. Each
 * key is opened writable and closed by its using block, and each value is created or overwritten.
 */
using System;

using Microsoft.Win32;

using OpenNETCF.Net.NetworkInformation;

namespace Sigma.Model.Communications
{
    public class WifiZalronexAdhocRegistrySetting : IWLanRegistrySetting
    {
        public void SetRegistry()
        {
            // OpenSubKey returns null for a missing key, so any SetValue below throws a
            // NullReferenceException if that key is absent.
            using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey("Comm\\RT28701\\Parms\\TcpIp", true))
            {
                localKey.SetValue("AutoCfg", 0, RegistryValueKind.DWord);
                localKey.SetValue("EnableDHCP", 0, RegistryValueKind.DWord);
                localKey.SetValue("IpAddress", "192.168.42.1", RegistryValueKind.String);
                localKey.SetValue("Subnetmask", "255.255.255.0", RegistryValueKind.String);
                localKey.SetValue("DefaultGateway", "0.0.0.0", RegistryValueKind.String);
            }

            using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey("Comm\\DM9CE1\\Parms\\TcpIp", true))
            {
                localKey.SetValue("EnableDHCP", 0, RegistryValueKind.DWord);
            }

            using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey("Comm\\ConnectionSharing", true))
            {
                localKey.SetValue("EnableDhcpAllocator", 1, RegistryValueKind.DWord);
                localKey.SetValue("PrivateInterface", "RT28701", RegistryValueKind.String);
                // The allocator range is given by the start and end values 100 and 200, written as
                // DWORDs.
                localKey.SetValue("DhcpAllocationStartRange", 100, RegistryValueKind.DWord);
                localKey.SetValue("DhcpAllocationEndRange", 200, RegistryValueKind.DWord);
                localKey.SetValue("DHCPLeaseTime ", 768, RegistryValueKind.DWord);
                localKey.SetValue("EnableDnsProxy ", 1, RegistryValueKind.DWord);
                localKey.SetValue("EnablePacketFiltering ", 300, RegistryValueKind.DWord);
            }
        }
    }
}

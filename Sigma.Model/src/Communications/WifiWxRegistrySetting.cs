/*
 * Puts the RT28701 adapter's TCP/IP registry settings back on DHCP and removes its static address
 * and mask values, doing nothing for either value if it is already absent.
 */
using Microsoft.Win32;

namespace Sigma.Model.Communications
{
    public class WifiWxRegistrySetting : IWLanRegistrySetting
    {
        public void SetRegistry()
        {
            using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey("Comm\\RT28701\\Parms\\TcpIp", true))
            {
                localKey.SetValue("EnableDHCP", 1, Microsoft.Win32.RegistryValueKind.DWord);
                localKey.DeleteValue("IpAddress", false);
                localKey.DeleteValue("Subnetmask", false);
            }
            
        }
    }
}

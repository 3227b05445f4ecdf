// Stand-in for OpenNETCF.Net (OpenNETCF Smart Device Framework), not the real library: the wireless
// security settings the program passes to the radio.
namespace OpenNETCF.Net
{
    public enum AuthenticationMode
    {
        Open = 0,
        Shared = 1,
        AutoSwitch = 2,
        WPA = 3,
        WPAPSK = 4,
        WPANone = 5,
        WPA2 = 6,
        WPA2PSK = 7,
    }

    public enum WEPStatus
    {
        WEPEnabled = 0,
        WEPDisabled = 1,
        WEPKeyAbsent = 2,
        WEPNotSupported = 3,
        TKIPEnabled = 4,
        TKIPKeyAbsent = 5,
        AESEnabled = 6,
        AESKeyAbsent = 7,
    }

    /// <summary>
    /// 802.1X (EAPOL) settings of an access point; the stand-in radio keeps them as given.
    /// </summary>
    public class EAPParameters
    {
    }
}

/*
 * Declares calls that show or hide the Wi-Fi ad hoc and Bluetooth buttons.
 */
namespace BelnoLor
{
    public interface IViewCloudButtonOps
    {
        void SetWifiAdhocButtonVisibility(bool visibility);
        void SetBluetoothButtonVisibility(bool visibility);
    }
}

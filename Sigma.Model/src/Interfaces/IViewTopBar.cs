/*
 * Top bar updates: battery level, three talkset icon states, date and time refresh, a USB toggle,
 * site record count, enabled state, and Wi-Fi and Bluetooth visibility.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewTopBar
	{
		void SetBatteryLevel(Sigma.Model.Data.PowerStatusManaged p);
		
		void SetIconTalksetDisabled();

		void SetIconTalksetStopped();
		
		void SetIconTalksetOnCall();

		void RefreshDateTime();

		void ToggleUsb(bool toggle);

		void SetSiteRecordCount(int count);

		void SetEnabledProperty(bool b);

		void SetWifiVisibility(bool b);

		void SetBluetoothVisibility(bool b);
	}
}

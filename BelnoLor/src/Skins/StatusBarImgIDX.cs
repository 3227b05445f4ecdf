/*
 * Names status bar images, valued from 0 in declaration order, from Battery_Low to BluetoothPaired
 * at 18.
 */
namespace BelnoLor.Skins
{
	public enum StatusBarImgIDX
	{
		Battery_Low,
		Battery_Normal,

		Local_Connected,
		Remote_Connected,

		Local_NotConnected,
		Remote_NotConnected,

		/// <summary>
		/// The four loading frames are consecutive, 6 to 9.
		/// </summary>
		Loading_1,
		Loading_2,
		Loading_3,
		Loading_4,

		Talkset_Idle,
		Talkset_InUse,
		Talkset_NotInUse,

		BatteryChargeOnly,

		UsbFlashDrive,
		PCConnect,

        WifiConnected,

        Bluetoothenabled,
        BluetoothPaired,
	}
}

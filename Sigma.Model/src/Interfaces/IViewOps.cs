/*
 * View updates for battery reading, header date and time, and Bluetooth visibility.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewOps
	{
		void SetViewBatteryReading();

		void HeaderDateTimeRefresh();

		void SetBluetoothVisibility(bool a);
	}
}

/*
 * Tells a power meter view to update its readings.
 */
namespace Sigma.Model.Interfaces
{
	public interface IViewPowerMeterUpdate
	{
		void updateReadings();
	}
}

/*
 * Takes battery capacity as a float and reports a time as separate hours and minutes.
 */
namespace Sigma.Model.ViewMind
{
    public interface IBatteryViewMind
    {
        void SetBatteryCapacity(float bat);
        int GetHours();
        int GetMinutes();
    }
}

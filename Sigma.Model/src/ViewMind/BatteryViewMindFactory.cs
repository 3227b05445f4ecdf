/*
 * Supplies the battery view model, which turns a capacity figure into hours and minutes remaining.
 */
namespace Sigma.Model.ViewMind
{
    public class BatteryViewMindFactory
        {
        public static IBatteryViewMind GetDefaultBatteryViewMind()
            {
            return new BatteryViewMindv1();
            }
        }

    public class BatteryViewMindv1 : IBatteryViewMind
        {
        private float mTimeLeft = 0;
        public void SetBatteryCapacity(float bat)
            {
            // Remaining time in hours is capacity times 0.08.
            mTimeLeft = bat * 0.08f;
            }


        public int GetHours()
            {
            return (int)mTimeLeft;
            }
        public int GetMinutes()
            {
            // Hours and minutes are both truncated, so 3.5 hours reads as 3 hours 30 minutes.
            return (int)((mTimeLeft - GetHours()) * 60);
            }

        }



}

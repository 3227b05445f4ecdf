/*
 * Reports unit info data and whether the unit is local, and exposes a settable boot-up unit type.
 */
namespace Sigma.Model.Data
{
    public interface IUnitInfo
    {
        UnitInfoData GetUnitInfoData();
        bool IsLocal();
        UnitInfoOnBootUp UnitTypeOnBootUp
        {
            get;
            set;
        }
    }
}

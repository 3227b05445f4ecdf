/*
 * Toggles the combined touchlens-and-event restriction flag and locks or unlocks the unit.
 */
namespace Sigma.Model.ViewMind
{
    public interface IAutotestRestriction
    {
        void SetTouchlensAndEventRestrictionFlag(bool b);
        void LockUnit(bool b);
    }
}

/*
 * Tracks through one flag whether the EULA is to be shown; the flag can be set or cleared.
 */
namespace Sigma.Model.ViewMind
{
    public interface IEulaViewMind
    {
        bool IsShowEula();
        void ClearEulaFlag();
        void SetEulaFlag();
    }
}

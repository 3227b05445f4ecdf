/*
 * Enables or disables the touchlens through a single flag.
 */
namespace Sigma.Model.ViewMind
{
    public interface ITouchlensRestriction
    {
        void SetTouchlensEnableFlag(bool b);
    }
}

/*
 * Editable fiber limit list: cleared, added to by limit type and name with a single-mode probe
 * flag, removed from, and read back as FiberLimitSaved. It also holds parent standard and
 * temporary name strings.
 */
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    public interface IFiberLimitsViewMind
    {
        void Clear();

        void Add(FiberLimitTypeE limitType, string str, bool isSmProbe);

        void Remove(FiberLimitTypeE limitType, string str);

        FiberLimitSaved GetListLimit();

        string StandardLimitParent
        {
            get; set;
        }

        string TemporaryFiberLimitStandardNameString
        {
            get;
            set;
        }
    }
}

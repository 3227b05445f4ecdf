/*
 * Exposes the current TestType as a read-write property.
 */
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    public interface ITestViewMind
    {
        TestType TestType { get;set; }
    }
}

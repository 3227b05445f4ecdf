/*
 * Site operations; exposes only a total count as an int.
 */
using Sigma.Model.Data;
using Sigma.Model.Interfaces;

namespace Sigma.Model.Site
{
    public interface ISiteOps
    {
        int GetTotalCount();
    }
}

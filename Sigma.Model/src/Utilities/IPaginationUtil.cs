/*
 * Page-button handling for a list view: each click, step or new record total returns a
 * PaginationData describing the resulting view.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Utilities
{
    public interface IPaginationUtil
    {
        void SetCurrentPage(int page);
        PaginationData PageButtonClick(int idx);
        PaginationData PageButtonPageDecrement();
        PaginationData PageButtonPageIncrement();
        PaginationData SetTotalRecordsAndSetViewBasedOnCurrentPage(int totalrecords);
    }
}

/*
 * Page navigation: total and current page, large forward and backward jumps, and the page numbers
 * shown for a given increment.
 */
namespace Sigma.Model.Utilities
{
    public interface IPagination
    {
        int GetTotalPages();
        int GetCurrentPage();

        void BigPageIncrementForward();
        void BigPageIncrementBackward();

        int[] GetCurrentPagesOnScreen(int increment);

    }
}

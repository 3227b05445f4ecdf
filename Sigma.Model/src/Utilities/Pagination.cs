/*
 * Tracks a zero-based current page over a fixed item count, moves it a screen's worth of pages at
 * a time within bounds, and lists the pages on the current screen.
 */
using System.Collections.Generic;

namespace Sigma.Model.Utilities
{
    public class Pagination : IPagination
    {
        readonly int mNumItems;
        readonly int mNumItemsPerPage;
        readonly int mNumPagePerScreen;

        int mCurrentPage;
        readonly int mTotalPages;

        public Pagination(int numitems, int numitemsperpage, int numpageperscreen)
        {
            mNumItems = numitems;
            mNumItemsPerPage = numitemsperpage;
            mNumPagePerScreen = numpageperscreen;

            mCurrentPage = 0;
            // Ceiling division: 25 items at 10 per page gives 24/10+1 = 3; 0 items gives -1/10+1 =
            // 1 because integer division truncates toward zero.
            mTotalPages = (mNumItems - 1) / mNumItemsPerPage + 1;
        }

        public int GetTotalPages()
        {
            return mTotalPages;
        }

        public int GetCurrentPage()
        {
            return mCurrentPage;
        }

        public void BigPageIncrementForward()
        {
            int newPage = mCurrentPage;
            newPage += mNumPagePerScreen;
            // Clamps to the last page, e.g. page 1 plus 5 with 3 pages becomes 2.
            if (newPage > GetTotalPages() - 1) newPage = GetTotalPages() - 1;
            mCurrentPage = newPage;
        }

        public void BigPageIncrementBackward()
        {
            int newPage = mCurrentPage;
            newPage -= mNumPagePerScreen;
            if (newPage < 0) newPage = 0;
            mCurrentPage = newPage;
        }

        public int[] GetCurrentPagesOnScreen(int increment)
        {
            List<int> lst = new List<int>();
            int tempCurrentPage;
            // Lists up to mNumPagePerScreen pages starting at the current one and stops at the
            // last page: current 2, 3 per screen and 4 pages give {2, 3}.
            for (int i = 0; i < mNumPagePerScreen; i++)
            {
                tempCurrentPage = GetCurrentPage() + i;
                if (tempCurrentPage > GetTotalPages() - 1)
                    break;
                lst.Add(tempCurrentPage);
            }
            return lst.ToArray();
        }
    }
}

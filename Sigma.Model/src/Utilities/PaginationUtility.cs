using System;

namespace Sigma.Model.Utilities
{
    /// <summary>
    /// Plain result holder for one page view: rowoffset and numItemsToDisplay select the records,
    /// buttonCount and startButtonLabel describe the page buttons.
    /// </summary>
    public class PaginationData
    {
        public int rowoffset = 0;

        public int numItemsToDisplay = 0;

        public int buttonCount = 0;

        public int startButtonLabel = 0;

        /// <summary>
        /// Sigma.Model.Utilities.PaginationData.GetContainer
        /// </summary>
        public static PaginationData GetContainer()
        {
            return new PaginationData();
        }
    }

    /// <summary>
    /// Sigma.Model.Utilities.PaginationUtility
    /// </summary>
    public class PaginationUtility : IPaginationUtil
    {
        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.INVALID
        /// </summary>
        private const int INVALID = -1;

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN
        /// </summary>
        private const int TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN = 4;

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.COLUMN_HEIGHT
        /// </summary>
        private const int COLUMN_HEIGHT = 60;

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.MAX_ITEMS_PER_PAGE
        /// </summary>
        private readonly int MAX_ITEMS_PER_PAGE;

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.mCurrentPage
        /// </summary>
        private int mCurrentPage = INVALID;

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.mNumrecord
        /// </summary>
        private int mNumrecord = INVALID;


        /// <summary>
        /// Constructor for PaginationUtility.
        /// </summary>
        public PaginationUtility(int maxItemsPerPage)
        {
			// Must be greater than zero: ComputeNumPages divides by it, and row offsets are
			// multiples of it.
			MAX_ITEMS_PER_PAGE = maxItemsPerPage;
        }
		
		/// <summary>
		/// Returns MAX_ITEMS_PER_PAGE.
		/// </summary>
		private int getMaxItemsPerPage() {
			return MAX_ITEMS_PER_PAGE;
		}

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.ComputeNumPages(System.Int32)
        /// </summary>
        private int ComputeNumPages(int totalnumRecord)
        {
            // Example: 25 records at 10 per page gives ceiling(2.5) = 3 pages; 0 records gives 0
            // pages.
            int pageCount = (int)Math.Ceiling((float)totalnumRecord / (float)getMaxItemsPerPage());
            return pageCount;
        }

		/// <summary>
		/// Sigma.Model.Utilities.PaginationUtility.SetNumRecord(System.Int32)
		/// </summary>
		public void SetNumRecord(int numRecord)
		{
			this.mNumrecord = numRecord;
		}
			
        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.GetCurrentPageGroupIdx
        /// </summary>
        public int GetCurrentPageGroupIdx()
        {
            int currentPage = GetCurrentPage();
            // Pages are shown in groups of four buttons, with page numbers starting at 0. Example:
            // page 5 is in group 1, which holds pages 4 to 7.
            var currentPageGroupIdx = (currentPage / PaginationUtility.TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN);
            return currentPageGroupIdx;
        }

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.PageButtonClick(System.Int32)
        /// </summary>
        public PaginationData PageButtonClick(int idx)
        {
            int currentPageGroupIdx = GetCurrentPageGroupIdx();
            // idx is the button position inside the current group (0 to 3). Example: button 2 in
            // group 1 selects page 6.
            int newPage = (currentPageGroupIdx * PaginationUtility.TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN) + idx;

            return SetCurrentPageAndSetViewBasedOnGivenPage(newPage);
        }

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.PageButtonPageDecrement
        /// </summary>
        public PaginationData PageButtonPageDecrement()
        {
            int currentPageGroupIdx = GetCurrentPageGroupIdx();      // 0 based
            if (currentPageGroupIdx != 0)       // if current Group is not the group represents the first page, the allow decrement
            {
                // Moves to the first page of the previous group, not just one page back.
                int newPage = ((currentPageGroupIdx - 1) * PaginationUtility.TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN);
                return SetCurrentPageAndSetViewBasedOnGivenPage(newPage);
            }
            // Null means nothing changed; callers must check for it before using the result.
            return null;
        }

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.PageButtonPageIncrement
        /// </summary>
        public PaginationData PageButtonPageIncrement()
        {
            int pageCount = ComputeNumPages(mNumrecord);

            int currentPageGroupIdx = GetCurrentPageGroupIdx();     // 0 based
            // Moves to the first page of the next group; null is returned when that page would be
            // past the last one.
            int newPage = (currentPageGroupIdx + 1) * PaginationUtility.TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN;

            if (newPage < pageCount)          // if new page isn't the last page yet, allow increment
            {
                return SetCurrentPageAndSetViewBasedOnGivenPage(newPage);
            }
            return null;
        }

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.SetCurrentPage(System.Int32)
        /// </summary>
        public void SetCurrentPage(int page)
        {
            this.mCurrentPage = page;
        }
		
        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.GetCurrentPage
        /// </summary>
        private int GetCurrentPage()
        {
            return mCurrentPage;
        }
		

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.SetCurrentPageAndSetViewBasedOnGivenPage(System.Int32)
        /// </summary>
        public PaginationData SetCurrentPageAndSetViewBasedOnGivenPage(int page)
        {
            SetCurrentPage(page);
            // Recomputes the view using the record count already stored, so SetNumRecord or
            // SetTotalRecordsAndSetViewBasedOnCurrentPage must have been called first.
            return SetTotalRecordsAndSetViewBasedOnCurrentPage(mNumrecord);
        }

        /// <summary>
        /// Sigma.Model.Utilities.PaginationUtility.SetTotalRecordsAndSetViewBasedOnCurrentPage
        /// </summary>
        public PaginationData SetTotalRecordsAndSetViewBasedOnCurrentPage(int totalrecords)
        {
            SetNumRecord(totalrecords);
			
            // Stores the total as the record count used by later paging calls.
            int numRecord = totalrecords;
            int page = GetCurrentPage();
            if (page == INVALID)
            {
                page = 0;
                SetCurrentPage(page);
            }
            PaginationData newdata;
            // 1. Determine the number of requested page button to display
            // 2. Determine the label name for all the buttons (except the left and right).
            // 3. Determine how many items should be displayed in the history list.
 
            // 1.
            int currentPageGroupIdx = GetCurrentPageGroupIdx();
			int numButtonsDisplayed = 0;
			int iCount;
            for (iCount = 0; iCount < TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN; iCount++)
            {
                // Which page is this going to be?
                int buttonPageOffset = currentPageGroupIdx * PaginationUtility.TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN;
                int assignPageIdx = buttonPageOffset + iCount;
              

                // How many records are on this page?
				int assignedPageOffset = getMaxItemsPerPage() * assignPageIdx;
                int recordsRemaining = numRecord - assignedPageOffset;

                // A button is counted only if at least one record falls on its page. Example: 25
                // records, 10 per page, group 0 gives 3 buttons.
                if (recordsRemaining > 0)
                {
                    numButtonsDisplayed++;
                }				
            }

			// 2 & 3.
            int label = (currentPageGroupIdx * PaginationUtility.TOTAL_PAGE_LABEL_SHOWN_ON_SCREEN) + 1;
			
			
            // Determine which records need to be displayed for the passed in page
            int numIgnoresRecords = getMaxItemsPerPage() * page;
            int numRecordsLeftToDisplay = numRecord - numIgnoresRecords;
            // The last page may be short. Example: 25 records, page 2 gives offset 20 and 5 items.
            // A page past the end gives zero or fewer items.
            int numRecordsThisPage = (numRecordsLeftToDisplay < getMaxItemsPerPage()) ? numRecordsLeftToDisplay : getMaxItemsPerPage();
			newdata = PaginationData.GetContainer();
            
            newdata.rowoffset = numIgnoresRecords;
            newdata.numItemsToDisplay = numRecordsThisPage;
            newdata.buttonCount = numButtonsDisplayed;
            newdata.startButtonLabel = label;
            return newdata;
        }
		
    }
}

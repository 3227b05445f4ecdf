/*
 * Shows test records one page at a time in a grid, with up to four numbered page buttons. The
 * constructor creates a pagination helper with a page size of 100. That helper turns button
 * clicks, page steps or a total record count into PaginationData, and SetViewBasedOnPaginationData
 * relabels the buttons and refills the grid from it. Subclasses must set the button array, action
 * controller and grid in their own constructors, which run after this one. They also supply each
 * row through GetBasedFromCachedData and the record total through SetViewBasedOnCurrentPage.
 */
using System.Data;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using Sigma.Controller;
using Renvaren.Controls.SmartGrid;
using Renvaren.Controls.OutlookControls;

namespace BelnoLor.Data
{
	public abstract class ABaseDataViewPaginationController
	{
		/// <summary>
		/// Used as the height of each grid row added in SetViewBasedOnPaginationData.
		/// </summary>
		protected const int COLUMN_HEIGHT = 80;

		// data rows with these column index
		public const int COL_IDX_CHECKBOX = 0;
		public const int COL_IDX_OVERALLRESULT = 1;
		public const int COL_IDX_CATEGORY = 2;
		public const int COL_IDX_CABLELABEL = 3;
		public const int COL_IDX_DATETIME = 4;
		public const int COL_IDX_TESTYPE = 5;

		/// <summary>
		/// Length of each row's StringData array, so it must stay one greater than the largest
		/// COL_IDX value above.
		/// </summary>
		public const int NUMBER_OF_COLUMNS = 6;

		private IPaginationUtil mIPaginationUtil;
        protected ImageButton[] mImgbtnArr;

		// it is given at the beginning and can be used through out
		protected AbstractGenericActionController mAbstractActionCtrl;
		protected SmartGrid mSmartGrid;

		/// <summary>
		/// Page size given to the pagination helper; it is read only once, in the constructor.
		/// </summary>
		protected int getMaxItemsPerPage()
		{
			return 100;
		}

        public ABaseDataViewPaginationController()
        {
			mIPaginationUtil = new PaginationUtility(getMaxItemsPerPage());
        }

        public void PageButtonClick(int idx)
        {
			PaginationData pgData = mIPaginationUtil.PageButtonClick(idx);
            if (pgData != null)
            {
				SetViewBasedOnPaginationData(pgData);
            }
        }

		/// <summary>
		/// Returns true only when the helper gave new page data and the grid was redrawn; on false
		/// the grid is left as it was.
		/// </summary>
		public bool PageButtonPageDecrement()
        {
			PaginationData pgData = mIPaginationUtil.PageButtonPageDecrement();
			if (pgData != null)
			{
				SetViewBasedOnPaginationData(pgData);
				return true;
			}
			return false;
        }

		public bool PageButtonPageIncrement()
		{
			PaginationData pgData = mIPaginationUtil.PageButtonPageIncrement();
			if (pgData != null)
			{
				SetViewBasedOnPaginationData(pgData);
				return true;
			}
			return false;
		}

		protected void SetCurrentPageAndSetViewBasedOnCurrentPage(int page)
		{
			mIPaginationUtil.SetCurrentPage(page);
			SetViewBasedOnCurrentPage();
		}

		/// <summary>
		/// Blanks and hides every button first, then shows the first count buttons labelled from
		/// numArr; count must not exceed the length of numArr or of the button array.
		/// </summary>
		protected void SetArrayButtonTextLabels(int[] numArr, int count)
		{
			// reset all visibility
			int i = 0;
			for (; i < this.mImgbtnArr.Length; i++)
			{
				this.mImgbtnArr[i].Text = string.Empty;
				this.mImgbtnArr[i].Visible = false;
			}

			i = 0;
			for (; i < count; i++)
			{
				this.mImgbtnArr[i].Text = numArr[i].ToString();
				this.mImgbtnArr[i].Visible = true;
			}
		}

		/// <summary>
		/// Restores plain header text, so a sort chevron appended later starts from a clean header
		/// instead of being added to the previous one.
		/// </summary>
		public void SetDefaultHeaderTextGridView()
        {
			SmartGrid g = mSmartGrid;
			g.Columns[COL_IDX_CABLELABEL].HeaderText = mAbstractActionCtrl.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CABLEID);
			g.Columns[COL_IDX_DATETIME].HeaderText = mAbstractActionCtrl.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DATETIME);
			g.Columns[COL_IDX_CATEGORY].HeaderText = "";
			g.Columns[COL_IDX_OVERALLRESULT].HeaderText = "";
        }

		protected void ClearSmartGridRows()
        {
            mSmartGrid.Rows.Clear();
        }

		protected void SetViewBasedOnCurrentPage(int totalrecords)
		{
			PaginationData pData = mIPaginationUtil.SetTotalRecordsAndSetViewBasedOnCurrentPage(totalrecords);
			SetViewBasedOnPaginationData(pData);
		}

		private void SetViewBasedOnPaginationData(PaginationData pData)
		{
			int btnIdx = pData.startButtonLabel;
			int btnCount = pData.buttonCount;

			// Four consecutive labels are built from the start label, e.g. start 5 gives 5, 6, 7,
			// 8; with buttonCount 3 only 5 to 7 are shown, so buttonCount is expected to be four
			// or less.
			SetArrayButtonTextLabels(
				new int[] { btnIdx++, btnIdx++, btnIdx++, btnIdx++, },
				btnCount
			);

			int rowOffset = pData.rowoffset;
			int numItemsToDisplay = pData.numItemsToDisplay;
			// Rows are rebuilt between BeginInit and EndInit; for rowoffset 200 and
			// numItemsToDisplay 100, the subclass is asked for records 200 through 299.
			mSmartGrid.BeginInit();
            ClearSmartGridRows();          
			{
				for (int i = 0; i < numItemsToDisplay; i++)
				{
                    Row row;
					int dataRowIdx = i + rowOffset;
                    TestDataMenuRowData tData = GetBasedFromCachedData(dataRowIdx); 
					
					row = new Row();
					row.Height = COLUMN_HEIGHT;
					row.StringData = new string[NUMBER_OF_COLUMNS];
					// The checkbox column gets no text; the other five cells are passed through
					// SafeTrimmer.
					row.StringData[COL_IDX_CHECKBOX] = string.Empty;
					row.StringData[COL_IDX_CATEGORY] = StringHelper.SafeTrimmer(tData.Category);
					row.StringData[COL_IDX_CABLELABEL] = StringHelper.SafeTrimmer(tData.CableId);
					row.StringData[COL_IDX_OVERALLRESULT] = StringHelper.SafeTrimmer(tData.PassFail);
					row.StringData[COL_IDX_DATETIME] = StringHelper.SafeTrimmer(tData.Datetime);
					row.StringData[COL_IDX_TESTYPE] = StringHelper.SafeTrimmer(tData.TestTypeEnumString);

                    mSmartGrid.Rows.Add(row);
				}
			}
			mSmartGrid.EndInit();
		}

		public abstract void ProcessBeforeShowGui();
        public abstract void ProcessAfterShowGui();
        public abstract bool ClearForGc();
		public abstract DataRow[] GetCachedDataRows();
		protected abstract void SetViewBasedOnCurrentPage();
        public abstract void RefreshGui(DataViewSortingE s);
        public abstract void SetFilter(DataViewFilteringE d);

		/// <summary>
		/// Receives an absolute record index, not a position within the current page.
		/// </summary>
		public abstract TestDataMenuRowData GetBasedFromCachedData(int idx);

	}
}

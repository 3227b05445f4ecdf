/*
 * Pages through stored test results that the data view manager filters and sorts, caching the
 * resulting DataRow array and converting one row at a time for the grid. RefreshGui shows a wait
 * message, then fetches rows for the current filter and sort. It resets the headers and marks the
 * sorted column with a chevron, redisplays page 0 and hides the message. The filter stored by
 * SetFilter decides how the category cell is built, and a filter with no matching case throws.
 * ClearForGc releases the grid rows, the manager's preview lists and the cached array.
 */
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using System;
using System.Data;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.SmartGrid;
using Sigma.Model.SigmaDateTime;

namespace BelnoLor.Data
{
	public class UiDataViewPaginationController : ABaseDataViewPaginationController
    {
		private DataViewFilteringE mDataViewFiltering;
        private ITestDataMenuMessageBox mITestDataMenuMessageBox;

		/// <summary>
		/// One direction flag per sortable column; each request to sort by that column flips it,
		/// and ProcessAfterShowGui clears all four.
		/// </summary>
		private bool sortFlagCableId;
		private bool sortFlagPassFail;
		private bool sortFlagTime;
		private bool sortCategory;

		/// <summary>
		/// Holds the rows from the last SetSortedView; paging and row conversion both index into
		/// this array.
		/// </summary>
		private IGetSetDestroyObject<DataRow[]> mITestDataMenuDataRows;

		public override void SetFilter(DataViewFilteringE d)
        {
			mDataViewFiltering = d;
        }

		public UiDataViewPaginationController(
			ImageButton[] imgbtnArr,
            AbstractGenericActionController a,
			SmartGrid g,
            ITestDataMenuMessageBox internalMessageBox
		)
		{
			this.mImgbtnArr = imgbtnArr;
			this.mAbstractActionCtrl = a;
			this.mSmartGrid = g;

			this.mITestDataMenuMessageBox = internalMessageBox;

			mITestDataMenuDataRows = GetDestroyObjectFactory.Get_GetSetDestroyObject<DataRow[]>();
		}

		public override void ProcessBeforeShowGui()
        {
        }

        public override void ProcessAfterShowGui()
        {
			// The unsorted refresh runs before the flags are cleared, so the first column request
			// afterwards sorts with its flag set to true.
			RefreshGui(DataViewSortingE.NoSorting);
			sortFlagCableId = false;
			sortFlagPassFail = false;
			sortFlagTime = false;
			sortCategory = false;
        }

		public override void RefreshGui(DataViewSortingE s)
        {
			string msg = mAbstractActionCtrl.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PLEASE_WAIT);
			mITestDataMenuMessageBox.ShowAndSetText(msg);

			SetSortedView(s);
			SetCurrentPageAndSetViewBasedOnCurrentPage(0);

			mITestDataMenuMessageBox.Hide();
			GCHelper.GCCollect();
        }

		public override TestDataMenuRowData GetBasedFromCachedData(int idx)
        {
			TestDataMenuRowData tmpDataRow = new TestDataMenuRowData();
			DataRow dr = GetCachedDataRows()[idx];

			// Overall_Result_E holds the numeric text of a byte, e.g. "1" becomes ResultType value
			// 1; text outside 0 to 255 makes Convert.ToByte throw.
			string getStringByte = StringHelper.SafeTrimmer(dr["Overall_Result_E"].ToString());
			ResultType tmpReadRes = (ResultType)Convert.ToByte(getStringByte);
			tmpDataRow.PassFail = GlobalDictionaries.DataMenuDisplayStringFromResultType(tmpReadRes);

			string getStringLimit = StringHelper.SafeTrimmer(dr["Limit_Grade"].ToString());
			var tmpCat = string.Empty;
			switch (this.mDataViewFiltering)
			{
				case (DataViewFilteringE.Copper):
				{
					if (!string.IsNullOrEmpty(getStringLimit))
					{
						// The grade name is matched case-insensitively; an empty grade leaves the
						// category blank.
						TestLimitGrade tmpLimit = (TestLimitGrade) Enum.Parse(typeof(TestLimitGrade), getStringLimit, true);
						tmpCat = CopperDictionary.GetStringFromTestLimitGradeForDataAndLbtView(tmpLimit);
					}
					break;
				}
				case (DataViewFilteringE.Fiber):
				{
					tmpCat = "F";
					break;
				}
				case (DataViewFilteringE.Others):
				{
					// In this filter only IP, MPO and power meter test types are expected; any
					// other type throws.
					TestType tmpTestType_E = (TestType) Enum.Parse(typeof (TestType), dr["Test_Type_E"].ToString(), true);
					switch (tmpTestType_E)
					{
						case TestType.INSPECTION_PROBE:
							tmpCat = "IP";
							break;
						case TestType.MPO:
							tmpCat = "MPO";
							break;
						case TestType.POWER_METER:
						case TestType.MPO_POWER_METER:
							tmpCat = "PM";
							break;
						default:
							throw new Exception();
					}
					break;
				}
				default:
				{
					throw new Exception();
				}
			}

			
			tmpDataRow.Category = tmpCat;
			tmpDataRow.CableId = dr["Cable_Label"].ToString();
			// Time_Stamp is parsed using the current culture, then reformatted with the date/time
			// format chosen in the system settings.
			string dacStampString = dr["Time_Stamp"].ToString();
			DateTime tmpTime = DateTime.Parse(dacStampString);

			SigmaDateTimeFormatE format = mAbstractActionCtrl.ModelMediatorFacade.ManagedSystemSetting.FetchData().DateTimeFormat;
			tmpDataRow.Datetime =
				tmpTime.ToString(this.mAbstractActionCtrl.ModelMediatorFacade.SigmaDateTime.GetDateTimeStringFormat(format, true));
			return tmpDataRow;
        }

		protected override void SetViewBasedOnCurrentPage()
		{
			// The record total is the length of the cached array, so SetSortedView must have
			// stored rows first.
			int maxRows = this.GetCachedDataRows().Length;
			SetViewBasedOnCurrentPage(maxRows);
		}

		public override DataRow[] GetCachedDataRows()
        {
            return mITestDataMenuDataRows.GetCachedData();
        }

		//return value meaningless
		//do not use this to check if it is already cleared or not
		public override bool ClearForGc()
        {
			// The grid rows built from the cached array are cleared before that array is
			// destroyed.
			this.ClearSmartGridRows();
			mAbstractActionCtrl.ModelMediatorFacade.DataViewDataManager.ClearAllTestTypePreviewList();
            mITestDataMenuDataRows.DestroyData();
            return true;
        }

		private bool SetSortedView(DataViewSortingE s)
		{
			bool sortFlag = false;
			string strchevron = null;
			int idx = -1;
			DataViewFilteringE f = mDataViewFiltering;

			SetDefaultHeaderTextGridView();

			// For NoSorting no flag is toggled, so sortFlag stays false and idx stays -1; the
			// chevron step below is skipped for that value.
			switch (s)
			{
				case (DataViewSortingE.CableLabel):
				{
					sortFlagCableId = !sortFlagCableId;
					sortFlag = sortFlagCableId;
                    idx = COL_IDX_CABLELABEL;
					break;
				}
				case (DataViewSortingE.DateTime):
				{
					sortFlagTime = !sortFlagTime;
					sortFlag = sortFlagTime;
                    idx = COL_IDX_DATETIME;
					break;
				}
				case (DataViewSortingE.OverallResults):
				{
					sortFlagPassFail = !sortFlagPassFail;
					sortFlag = sortFlagPassFail;
                    idx = COL_IDX_OVERALLRESULT;
					break;
				}
				case (DataViewSortingE.CategoryGrade):
				{
					sortCategory = !sortCategory;
					sortFlag = sortCategory;
                    idx = COL_IDX_CATEGORY;
					break;
				}
			}

			this.mAbstractActionCtrl.ModelMediatorFacade.DataViewDataManager.ClearAllTestTypePreviewList();

			DataRow[] drs = 
				this.mAbstractActionCtrl.ModelMediatorFacade.DataViewDataManager.GetFilteredAndSortedDataRows(
					f, s, sortFlag);
			// Replaces the cached rows; later paging and GetBasedFromCachedData read the new
			// array.
			mITestDataMenuDataRows.SetData(drs);

			if (s != DataViewSortingE.NoSorting)
			{
				// Example: the first CableLabel request turns its flag true and appends ▲ to the
				// cable header; the next request turns it false and appends ▼.
				strchevron = sortFlag ? "▲" : "▼";
				this.mSmartGrid.Columns[idx].HeaderText += strchevron;
			}
			// Always returns true, and RefreshGui does not read the result.
			return true;
		}
    }
}

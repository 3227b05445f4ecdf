/*
 * Pages through the label list held by the label manager, turning each entry's grade, attribute
 * flags, test type and name into a grid row. ProcessBeforeShowGui shows page 0, and the record
 * total is the label-name count. Every row lookup fetches the list data again and reads the same
 * index from its parallel lists. Sorting, filtering and the after-show step do nothing here, and
 * no DataRow array is cached.
 */
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;
using Sigma.Model.Labeling;
using System.Data;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.SmartGrid;

namespace BelnoLor.Data
{
	public class UiAutoTestLbtViewPaginationController : ABaseDataViewPaginationController
    {
		public override void SetFilter(DataViewFilteringE d)
        {
        }

		public UiAutoTestLbtViewPaginationController(
            ImageButton[] imgbtnArr,
            AbstractGenericActionController a,
			SmartGrid g
		)
		{
            mImgbtnArr = imgbtnArr;
            mAbstractActionCtrl = a;
			mSmartGrid = g;
		}

		private FileBasedLabelListDoneData getFileBasedLabelListDoneData()
        {
            return mAbstractActionCtrl.ModelMediatorFacade.LabelManagerController.GetFilebasedListDoneData();
        }

		private void LoadDataToListUi()
        {
            SetCurrentPageAndSetViewBasedOnCurrentPage(0);
        }

		public override void ProcessBeforeShowGui()
        {
			LoadDataToListUi();
        }

		public override void ProcessAfterShowGui()
        {
        }

		public override void RefreshGui(DataViewSortingE s)
        {
        }

		public override TestDataMenuRowData GetBasedFromCachedData(int idx)
        {
			TestDataMenuRowData newRowData = new TestDataMenuRowData();
            FileBasedLabelListDoneData data = getFileBasedLabelListDoneData();
            // The category comes from the grade at the same index; idx must be valid for all four
            // lists read below.
            string resColorMapCategory = CopperDictionary.GetStringFromTestLimitGradeForDataAndLbtView(
                data.TestLimitGrades[idx]);
			// Flags are tested in a fixed order and the first match wins, so a value carrying both
			// the Pass and Failed bits shows "Pass"; when no tested bit is set, PassFail is not
			// assigned here.
			if ((((byte)data.AttribFlag[idx]) & (byte)LbtAttribFlagE.Pass) == (byte)LbtAttribFlagE.Pass)
            {
                newRowData.PassFail = "Pass";
            }
			else if ((((byte)data.AttribFlag[idx]) & (byte)LbtAttribFlagE.Untested) == (byte)LbtAttribFlagE.Untested)
            {
                newRowData.PassFail = "UnTested";
                // An untested entry shows no category even if a grade was stored for it.
                resColorMapCategory = string.Empty;
            }
			else if ((((byte)data.AttribFlag[idx]) & (byte)LbtAttribFlagE.Failed) == (byte)LbtAttribFlagE.Failed)
            {
                newRowData.PassFail = "Fail";
            }
            else if ((((byte)data.AttribFlag[idx]) & (byte)LbtAttribFlagE.MFail) == (byte)LbtAttribFlagE.MFail)
            {
				newRowData.PassFail = "Fail*";
            }
			else if ((((byte)data.AttribFlag[idx]) & (byte)LbtAttribFlagE.MPass) == (byte)LbtAttribFlagE.MPass)
            {
				newRowData.PassFail = "Pass*";
            }
            else if ((((byte)data.AttribFlag[idx]) & (byte)LbtAttribFlagE.Info) == (byte)LbtAttribFlagE.Info)
            {
                newRowData.PassFail = "Info";
            }
            // Datetime is not assigned in this view.
            newRowData.SetTestTypeString(data.TestTypes[idx]);
			newRowData.Category = resColorMapCategory;
			newRowData.CableId = data.LabelNameList[idx];
			return newRowData;
        }

		protected override void SetViewBasedOnCurrentPage()
        {
			FileBasedLabelListDoneData data = getFileBasedLabelListDoneData();
			int count = data.LabelNameList.Count;

			// The total equals the number of label names, so the other parallel lists must be at
			// least that long for every page.
			SetViewBasedOnCurrentPage(count);
        }

		public override DataRow[] GetCachedDataRows()
        {
			return null;
        }
		
		/// <summary>
		/// Only the grid rows are dropped; the label list itself is not touched.
		/// </summary>
		public override bool ClearForGc()
        {
			ClearSmartGridRows();
			return true;
        }
    }
}

/*
 * Filters and sorts a table of test results for a data view; subclasses supply the table and
 * decide how it is cached. GetFilteredAndSortedDataRows first clears the cached preview list and
 * then asks for the table. It builds a DataTable.Select filter from the test-type category and a
 * sort expression from the chosen column and direction. The column-name constants define the
 * schema that a subclass's table must have for these expressions to work.
 */
using System;
using System.Linq;
using System.Data;
using Sigma.Model.Communications;
using Talrevio.APIs.DatabaseModule;

namespace Sigma.Model.Data
{
    /// <summary>
    /// base class to do dataview
    /// </summary>
    public abstract class ABaseDataViewDataManager
    {
        public abstract void Update();
        public abstract void Invalidate();
        public abstract DataViewDataFields FetchDataViewFields();
        public abstract void ClearAllTestTypePreviewList();
        protected abstract System.Data.DataTable GetAllTestTypeDataTable();

        /// <summary>
        /// DateTime, CableLabel, OverallResults, CategoryGrade, TestType, NoSorting
        /// </summary>
        public DataRow[] GetFilteredAndSortedDataRows(DataViewFilteringE f,  DataViewSortingE d, Boolean asc)
        {
            string SortStr = null;
            string SortStr2 = null;
            // With NoSorting the direction stays null and no sort expression is built; otherwise
            // it becomes " ASC " or " DESC ", appended to a column name.
            if (d != DataViewSortingE.NoSorting)
            {
                SortStr = asc == true ? " ASC " : " DESC ";
            }

            // Clearing first means a subclass that caches the table builds it afresh, so the rows
            // reflect current data rather than an earlier copy.
            ClearAllTestTypePreviewList();

            DataRow[] results = null;
            DataTable dtTestTypePreviewList = GetAllTestTypeDataTable();

            if (dtTestTypePreviewList == null)
                return null;

            // Test types are stored as byte values, so each filter compares the column with enum
            // values cast to byte; for example, Fiber matches either of two fiber types.
            string queryStr = null;
            switch (f)
            {
                case DataViewFilteringE.Copper:
                {
                    queryStr = String.Format("{0} = {1}", ABaseDataViewDataManager.TEST_TYPE, (byte)TestType.COPPER);
                }
                break;

                case DataViewFilteringE.Fiber:
                {
                    queryStr = String.Format("{0} = {1} OR  {2} = {3}", TEST_TYPE, (byte)TestType.FIBER_SMALL, TEST_TYPE, (byte)TestType.FIBER_LARGE);
                }
                break;

                case DataViewFilteringE.Others:
                {
                    queryStr = String.Format("{0} = {1} OR  {0} = {2} OR {0} = {3} OR {0} = {4}", TEST_TYPE, (byte)TestType.INSPECTION_PROBE, (byte)TestType.MPO, (byte)TestType.PostInstallationInspection, (byte)TestType.POWER_METER);
                    break;
                }

                // A filter value not handled above yields null, the same result as a missing
                // table.
                default:
                {
                    return null;
                }
            }

            
            switch (d)
            {
                case DataViewSortingE.DateTime:
                {
                    results = dtTestTypePreviewList.Select(queryStr, ABaseDataViewDataManager.TIME_STAMP + SortStr);
                }
                break;

                case DataViewSortingE.CableLabel:
                {
                    results = dtTestTypePreviewList.Select(queryStr, ABaseDataViewDataManager.CABEL_LABEL + SortStr);
                }
                break;

                case DataViewSortingE.OverallResults:
                {
                    // Overall results get a secondary sort by cable label, always ascending; with
                    // asc false this reads "Overall_Result_E  DESC ,Cable_Label ASC".
                    SortStr2 = ABaseDataViewDataManager.OVERALL_RESULT + SortStr + "," + ABaseDataViewDataManager.CABEL_LABEL + " ASC";
                    results = dtTestTypePreviewList.Select(queryStr, SortStr2);
                }
                break;

                case DataViewSortingE.CategoryGrade:
                {
                    results = dtTestTypePreviewList.Select(queryStr, ABaseDataViewDataManager.CATEGORY + SortStr);
                }
                break;

                case DataViewSortingE.TestType:
                {
                    results = dtTestTypePreviewList.Select(queryStr, ABaseDataViewDataManager.TEST_TYPE + SortStr);
                }
                break;

                case DataViewSortingE.NoSorting:
                {
                    results = dtTestTypePreviewList.Select(queryStr);
                }
                break;
            }

            return results;
        }

        protected const string CABEL_LABEL = "Cable_Label";
        protected const string OVERALL_RESULT = "Overall_Result_E";
        protected const string TEST_TYPE = "Test_Type_E";
        protected const string TIME_STAMP = "Time_Stamp";
        protected const string ID_SORTER = "IdSort";
        protected const string IDX = "Autotest_ID_AutoInc";
        protected const string CATEGORY = "Limit_Grade";
    }
}

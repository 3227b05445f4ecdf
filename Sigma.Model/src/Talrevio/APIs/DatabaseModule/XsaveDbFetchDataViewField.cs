/*
 * Summarizes a table of test records into the counts and lengths shown by a log view.
 * FetchDataViewFields wraps the table in a DataTableHelper and fills a DataViewDataFields
 * container. Copper, power meter, MPO and inspection probe counts go through one shared helper
 * that counts records and failures per test type. Fiber counts and length are built with explicit
 * filter expressions over the two fiber test types.
 */
using System;

using System.Data;

using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Talrevio.APIs.DatabaseModule
{
    ////this class is respondsible for analysis and produce important iputs for log view UI control
    public class XsaveDbFetchDataViewField
    {
        /// <summary>
        /// The two failing result codes, cached as integer strings for use as filter values.
        /// </summary>
        private readonly string strintCommStructureFail;
        private readonly string strintCommStructureMFail;
        
        public XsaveDbFetchDataViewField()
        {
           
            this.strintCommStructureFail  = ((int)SigmaTestResult.CommStructureFail).ToString();
            this.strintCommStructureMFail = ((int)SigmaTestResult.CommStructureMFail).ToString();
            
        }


        private string testTypeToIntString(TestType t)
        {
            return ((int)t).ToString();
        }


        /// <summary>
        /// Sets numRecord to the records of type t and numFail to the sum of two separate counts,
        /// one per failing code; each row has one result value, so no record is counted twice.
        /// </summary>
        private void proceessSubDataViewFieldsNumRecordFailRes(SubDataViewFields s,
            DataTableHelper dtHelper, TestType t)
        {
            s.numRecord = dtHelper.GetNumberOfRecords("Test_Type_E", testTypeToIntString(t));
            s.numFail = dtHelper.GetNumberOfRecords("Test_Type_E", testTypeToIntString(t), "Overall_Result_E",
                this.strintCommStructureFail);
            s.numFail += dtHelper.GetNumberOfRecords("Test_Type_E", testTypeToIntString(t), "Overall_Result_E",
                this.strintCommStructureMFail);

        }
        

        /// <summary>
        /// If the table has no records, the container comes back with only totalrecord set here;
        /// otherwise each test type's section is filled.
        /// </summary>
        public DataViewDataFields FetchDataViewFields(DataTable dt)
        {

            DataViewDataFields dtViewFields = null;

            string[] fiberModes = new string[] { testTypeToIntString(TestType.FIBER_MM), testTypeToIntString(TestType.FIBER_SM)};
            string[] fiberModeCoulmns = new string[] { "Test_Type_E" , "Test_Type_E"};

            DataTableHelper dtHelper = new DataTableHelper(dt);

            dtViewFields = DataViewDataFields.GetContainer();

            
            dtViewFields.totalrecord = dtHelper.GetNumberOfTotalRecords();

            if (dtViewFields.totalrecord != 0)
            {
                proceessSubDataViewFieldsNumRecordFailRes(dtViewFields.Copper, dtHelper,Sigma.Model.Data.TestType.COPPER);
                if (dtViewFields.Copper.numRecord != 0)
                {
                    // Copper records whose length equals 99990 add that value to both terms, so
                    // they cancel out: lengths 99990 and 150 give count 1 and sum 100140, and
                    // |99990 − 100140| = 150.
                    int tempResult = dtHelper.GetNumberOfRecords("Overall_Length", "99990",
                    "Test_Type_E", testTypeToIntString(Sigma.Model.Data.TestType.COPPER));
                    int sumLength = dtHelper.GetSum("Overall_Length",
                        "Test_Type_E", testTypeToIntString(Sigma.Model.Data.TestType.COPPER));

                    dtViewFields.coppertotalwirelength = Math.Abs(99990 * tempResult - sumLength);
                }

                dtViewFields.Fiber.numRecord = dtHelper.GetNumberOfRecords(fiberModeCoulmns, fiberModes, "OR");
                // Matches CommStructureFail records whose type is either fiber mode; the
                // parentheses keep the result condition applied to both types.
                dtViewFields.Fiber.numFail = dtHelper.GetNumberOfRecords(
                    string.Format(" {0} = {1} AND  ( {2}={3} OR {4}={5}  )    ",
                     "Overall_Result_E", strintCommStructureFail, 
                     "Test_Type_E",testTypeToIntString(Sigma.Model.Data.TestType.FIBER_MM),
                     "Test_Type_E", testTypeToIntString(Sigma.Model.Data.TestType.FIBER_SM)));

                if(dtViewFields.Fiber.numRecord != 0)
                {
                    // Fiber length is summed only when at least one fiber record exists.
                    dtViewFields.fiberTotalWireLength = dtHelper.GetSum("Fiber_Length", 
                        string.Format(" {0} = {1} OR  {2}={3} ",
                        "Test_Type_E", testTypeToIntString(Sigma.Model.Data.TestType.FIBER_MM),
                        "Test_Type_E", testTypeToIntString(Sigma.Model.Data.TestType.FIBER_SM)));
                }
                proceessSubDataViewFieldsNumRecordFailRes(dtViewFields.PowerMeter, dtHelper, Sigma.Model.Data.TestType.POWER_METER);
                proceessSubDataViewFieldsNumRecordFailRes(dtViewFields.MPO, dtHelper, Sigma.Model.Data.TestType.MPO);
                proceessSubDataViewFieldsNumRecordFailRes(dtViewFields.InspectionProbe, dtHelper,
                    Sigma.Model.Data.TestType.INSPECTION_PROBE);
            }

            return dtViewFields;
        }
    }
}

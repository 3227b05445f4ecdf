/*
 * Implements IDatabase without storing or reading anything. Every insert, rename, remove, reopen
 * and reload call returns ErrorCodeDB.SUCCESSFUL, and every lookup returns null, false, an empty
 * string, UNDEFINED or a fresh fields container. It keeps no state, so its methods can be called
 * in any order and one call never affects another.
 */
using System;
using System.Data;

using Sigma.Model.Data;
using Talrevio.APIs.DatabaseModule;

namespace Talrevio.APIs.DatabaseModule
{
    public class DummyDatabase : IDatabase
    {
        #region IDatabase Members

        /// <summary>
        /// Reports success although nothing is stored, so a result that appears saved cannot be
        /// read back through this class.
        /// </summary>
        public ErrorCodeDB insertCopperResult(SigmaTestResult testrest, string id)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        /// <summary>
        /// Lookups return null for any filter, so callers using this class must handle a null
        /// result.
        /// </summary>
        public SigmaTestResult getCopperResults(SingleDataPreviewOnList filterMatch)
        {
            return null;
        }

        public ErrorCodeDB insertFiberResult(SigmaTestResult fiber_test_result, string cableid)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public SigmaTestResult getFiberResult(SingleDataPreviewOnList filterMatch)
        {
            return null;
        }

        /// <summary>
        /// getInspectionResult
        /// </summary>
        /// <param name="filterMatch"></param>
        /// <returns></returns>
        public SigmaTestResult getInspectionResult(SingleDataPreviewOnList filterMatch)
        {
            return null;
        }
        /// <summary>
        /// insertInspectionProbeResult
        /// </summary>
        /// <param name="sigma_test"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public ErrorCodeDB insertInspectionProbeResult(SigmaTestResult sigma_test, string id)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public SigmaTestResult getMPOResult(SingleDataPreviewOnList filterMatch)
        {
            return null;
        }

        /// <summary>
        /// insertMPOResult
        /// </summary>
        /// <param name="sigma_test"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public ErrorCodeDB insertMPOResult(SigmaTestResult sigma_test, string id)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }


        public ErrorCodeDB renameTestResult(string old_label, string new_label)
        {
            return ErrorCodeDB.SUCCESSFUL;
            
        }

        /// <summary>
        /// Accepts any array, null included, because the argument is never read.
        /// </summary>
        public ErrorCodeDB removeTestResults(int[] id)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public ErrorCodeDB removeAllTestResults()
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public ErrorCodeDB removeTestResultsBasedFromLabel(string labelTobeTrimmed)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public ErrorCodeDB ReOpenDbAndCheckForVersion()
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public ErrorCodeDB ReloadNewFileOrCreateNewWsdFile(string path)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        /// <summary>
        /// Returns null, not an empty array, whatever the filters.
        /// </summary>
        public int[] GetDataTableIndexReferences(System.Data.DataTable dataTable, DateTime dateTime, TestType testType, ResultType resultType, string cableId)
        {
            return null;
        }

        /// <summary>
        /// Both close methods do nothing, since there is no connection to close.
        /// </summary>
        public void closeDBConnection()
        {
        }

        public void closeAndDiposeDbConnection()
        {
        }

        /// <summary>
        /// Always false, so no label ever counts as present.
        /// </summary>
        public bool CheckIfLabelIdExist(string cableId)
        {
            return false;
        }

        /// <summary>
        /// getAllTestTypeResult
        /// </summary>
        /// <param name="limit"></param>
        /// <returns></returns>
        public DataTable getAllTestTypeResult(int limit, DatabaseQueryTypeE d)
        {
            // Null rather than an empty DataTable, whatever the limit or query type.
            return null;
        }

        /// <summary>
        /// FetchDataViewFields
        /// </summary>
        /// <returns></returns>
        public DataViewDataFields FetchDataViewFields()
        {
            // Unlike the other lookups, this returns a container from
            // DataViewDataFields.GetContainer rather than null.
            return DataViewDataFields.GetContainer();
        }

        #endregion IDatabase Members

        /// <summary>
        /// getResultsType
        /// </summary>
        /// <param name="cableId"></param>
        /// <returns></returns>
        public TestType getResultsType(string cableId)
        {
            // UNDEFINED for every cable id.
            return TestType.UNDEFINED;
        }

        public string GetCurrentFile()
        {
            // An empty string, not null, as the current file name.
            return "";
        }
    }
}

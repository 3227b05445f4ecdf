/*
 * Declares the test-result database contract. It covers insert and fetch for each test family
 * (copper, fiber, inspection probe, MPO), and rename and removal by label or id. It also covers
 * reopening or switching the backing file and table-level queries. Each insert, rename, removal
 * and reopen call reports its outcome as an ErrorCodeDB.
 */
using Sigma.Model.Data;
using System.Data;

namespace Talrevio.APIs.DatabaseModule
{
    /// <summary>
    /// SUCCESSFUL is the first member, so it is the default value (0) of an uninitialised
    /// ErrorCodeDB.
    /// </summary>
    public enum ErrorCodeDB
    {
        SUCCESSFUL,
        FILE_EXISTED,
        VERSION_INCOMPATIBLE,
        SQL_ERROR
    }

    /// <summary>
    /// Passed to getAllTestTypeResult to choose which form of query it runs.
    /// </summary>
    public enum DatabaseQueryTypeE
    {
        Compact,
        LocalDataView
    }

    public enum DbSingleQueryEnum
    {
        AllRecordCountReturnInt,
    }

    public interface IDatabase
    {
        ErrorCodeDB insertCopperResult(SigmaTestResult testrest, string id);
        SigmaTestResult getCopperResults(SingleDataPreviewOnList filterMatch);

        ErrorCodeDB insertFiberResult(SigmaTestResult fiber_test_result, string cableid);
        SigmaTestResult getFiberResult(SingleDataPreviewOnList filterMatch);

        ErrorCodeDB insertInspectionProbeResult(SigmaTestResult sigma_test, string id);
        SigmaTestResult getInspectionResult(SingleDataPreviewOnList filterMatch);

        ErrorCodeDB insertMPOResult(SigmaTestResult sigma_test, string id);
        SigmaTestResult getMPOResult(SingleDataPreviewOnList filterMatch);

        ErrorCodeDB renameTestResult(string old_label, string new_label);
        ErrorCodeDB removeTestResults(int[] id);
        ErrorCodeDB removeAllTestResults();
        ErrorCodeDB removeTestResultsBasedFromLabel(string labelTobeTrimmed);

        ErrorCodeDB ReOpenDbAndCheckForVersion();
        ErrorCodeDB ReloadNewFileOrCreateNewWsdFile(string path);

        /// <summary>
        /// Takes a DataTable plus a time, test type, result type and cable id, and returns an int
        /// array of references into that table.
        /// </summary>
        int[] GetDataTableIndexReferences(DataTable dataTable, System.DateTime dateTime, Sigma.Model.Data.TestType testType, Sigma.Model.Data.ResultType resultType, string cableId);

        /// <summary>
        /// closeAndDiposeDbConnection below is the variant whose name also covers disposal; this
        /// one only closes.
        /// </summary>
        void closeDBConnection();

        void closeAndDiposeDbConnection();

        bool CheckIfLabelIdExist(string cableId);

        DataTable getAllTestTypeResult(int limit, DatabaseQueryTypeE d);

        DataViewDataFields FetchDataViewFields();

        TestType getResultsType(string cableId);

        string GetCurrentFile();
    }
}

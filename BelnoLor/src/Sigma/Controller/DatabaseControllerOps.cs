/*
 * Stores a finished autotest result in the local database; the remote class returns SUCCESSFUL for
 * every call without touching any database. A local save passes three guards in order: the static
 * mLockDb monitor, the controller's ResultSaved status and the per-instance InterLocker. If a lock
 * is taken or the result is already saved, the call yields SQL_ERROR without writing. saveDatabase
 * inserts the result under a timestamped key chosen by test type. It keeps one result per cable
 * label by setting the old one aside, then updates file- or memory-based labeling.
 */
using System;

using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;
using Talrevio.APIs.DatabaseModule;
using Sigma.Model.Data;


namespace Sigma.Controller
{
    /// <summary>
    /// This is the class utilized for Local unit functionality
    /// </summary>
    public class DatabaseControllerOpsLocal : IDatabaseControllerOps
    {
        /// <summary>
        /// Per-instance guard, taken in saveDatabase and released in its finally, so a save
        /// entering while another is in progress returns SQL_ERROR at once.
        /// </summary>
        InterLocker interlockerDbSaving = new InterLocker();

        private AbstractGenericActionController mAbstractController;

        /// <summary>
        /// Static, so it is shared by every DatabaseControllerOpsLocal instance, not only this one.
        /// </summary>
        private static object mLockDb = new object();

        public DatabaseControllerOpsLocal(AbstractGenericActionController a)
        {
            mAbstractController = a;
        }

        /// <summary>
        /// Runs the save in a delegate handed to ThreadPoolHelper.StaticStartJoin. dberrCode starts
        /// as SQL_ERROR and is only overwritten when TryEnter wins mLockDb, so a save tried while
        /// another holds the lock reports SQL_ERROR without retrying.
        /// </summary>
        private ErrorCodeDB PerformDatabaseResultSavingThreaded(SigmaTestResult testResult)
        {
            ErrorCodeDB dberrCode = ErrorCodeDB.SQL_ERROR;

            ThreadPoolHelper.StaticStartJoin(
                new DelegateVoidReturnVoidParam(
                    delegate
                    {
                        if (System.Threading.Monitor.TryEnter(mLockDb))
                        {
                            try
                            {
                                dberrCode = locPerformDatabaseResultSaving(testResult);
                            }
                            finally
                            {
                                // Exit sits in finally so the lock is released even if the save
                                // throws.
                                System.Threading.Monitor.Exit(mLockDb);
                            }
                        }
                    }
                )
            );

            return dberrCode;
        }

        /// <summary>
        /// Returns SQL_ERROR without writing when the controller already marks the result as saved,
        /// so saving the same result twice stores it once and reports an error the second time.
        /// Only a SUCCESSFUL write sets that mark.
        /// </summary>
        private ErrorCodeDB locPerformDatabaseResultSaving(SigmaTestResult testResult)
        {
            SigmaTestResult data = testResult;
            ErrorCodeDB err = ErrorCodeDB.SQL_ERROR;
            
            if(mAbstractController.AutoTestOps.AutoTestOpsStatus.ResultSaved == false)
            {
                // Receiving is paused during the write and resumed after, even if saveDatabase
                // throws.
                mAbstractController.ModelMediatorFacade.SigmaComms.SetReceiveStatus(false);
                try
                {
                    err = saveDatabase(data);
                }
                finally
                {
                    mAbstractController.ModelMediatorFacade.SigmaComms.SetReceiveStatus(true);
                }
                if (err == ErrorCodeDB.SUCCESSFUL)
                {
                    mAbstractController.AutoTestOps.SetResultToAlreadySaved();
                }
            }

            return err;
        }

        /// <summary>
        /// Public entry point; it always goes through the locked, threaded path.
        /// </summary>
        public ErrorCodeDB PerformDatabaseResultSaving(SigmaTestResult testResult)
        {
            return this.PerformDatabaseResultSavingThreaded(testResult);
        }

        /// <summary>
        /// Returns SQL_ERROR without writing when the InterLocker is already held. The finally
        /// restores or removes the set-aside result, releases the InterLocker and calls
        /// GCHelper.GCCollect, and it runs on every exit, including the null-data return.
        /// </summary>
        private ErrorCodeDB saveDatabase(SigmaTestResult data)
        {
            ErrorCodeDB err = ErrorCodeDB.SQL_ERROR;
            if (interlockerDbSaving.CheckLockAndSetIfFree())
            {
                string oldResultLabel = null;
                try
                {

                    // oldResultLabel is still null here, so the finally only releases the lock.
                    if (data == null)
                    {
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk("Results Not Saved!");
                        return ErrorCodeDB.SQL_ERROR;
                    }

                    SigmaTestResult testRes = data;
                    Guid g = Guid.NewGuid();

                    // The fifth dash-separated group of a GUID string has 12 hex digits, so random
                    // is an underscore plus those 12 digits; it is appended both to the timestamp
                    // key and to the set-aside label.
                    String random = "_" + g.ToString().Split('-')[4];
                    // Example: a save made at HHmmss 140509 gives the date digits, then _140509,
                    // then the underscore-and-12-hex-digit suffix.
                    string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss") + random;

                    // Trimmed so the lookup, the rename and the restore in the finally all use the
                    // same form of the label.
                    string labelid = StringHelper.SafeTrimmer(data.autotestInfoCommonManaged.CableLabel);

                    // A label holds only one result: an existing result for it is moved aside
                    // under a label of its own, removed once the new one is stored and given its
                    // label back (in the finally below) if the new one is not stored.
                    if (mAbstractController.ModelMediatorFacade.Db.CheckIfLabelIdExist(labelid))
                    {
                        // Example: an existing result under label A1 is renamed to A1 followed by
                        // the same underscore-and-12-hex-digit suffix used in the timestamp.
                        oldResultLabel = labelid + random;
                        mAbstractController.ModelMediatorFacade.Db.renameTestResult(labelid, oldResultLabel);
                    }
                    // default value if not assigned
                    ResultType dResultType = ResultType.PASS;
                    // The test type comes from the view model, not from the result object, and it
                    // chooses both the insert method and which result section supplies the pass or
                    // fail value.
                    TestType CurrTestType = mAbstractController.ModelMediatorFacade.TestViewMind.TestType;

                    bool currIn_TestTYpe_CU = (CurrTestType == TestType.COPPER);
                    bool currIn_TestTYpe_Fx =   ( (CurrTestType == TestType.FIBER_SM )||
                                                (CurrTestType == TestType.FIBER_MM)||
                                                (CurrTestType == TestType.POWER_METER )
                                                );
                    
                    // A test type outside these cases leaves err at SQL_ERROR and dResultType at
                    // PASS, so the user sees the not-saved message and any set-aside result gets
                    // its label back.
                    switch (CurrTestType)
                    {
                        case TestType.COPPER:

                            err = mAbstractController.ModelMediatorFacade.Db.insertCopperResult(testRes, timestamp);
                            dResultType = testRes.cuTestResultFullManaged.SummaryResults.ResultOverAll;
                            break;

                        case TestType.FIBER_SM:
                        case TestType.FIBER_MM:
                        case TestType.POWER_METER:

                            err = mAbstractController.ModelMediatorFacade.Db.insertFiberResult(testRes, timestamp);
                            dResultType = testRes.fxTestResultFullManaged.fiber_test_result_summary.overallResult;
                            break;
                            
                        case TestType.INSPECTION_PROBE:

                            err = mAbstractController.ModelMediatorFacade.Db.insertInspectionProbeResult(testRes, timestamp);
                            dResultType = testRes.ipTestResultFullManaged.overallResult;
                            break;
                        case TestType.MPO:
                            err = mAbstractController.ModelMediatorFacade.Db.insertMPOResult(testRes, timestamp);
                            dResultType = testRes.mpoTestResultFullManaged.overallResult;
                            break;
                    }

                    LabelSettingsData lblSettingData = mAbstractController.ModelMediatorFacade.LabelSettingData.FetchData();
                    // Labeling is updated only after a successful insert.
                    if (err != ErrorCodeDB.SUCCESSFUL)
                    {
                        mAbstractController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk("Results Not Saved!");
                    }
                    else if (lblSettingData.IsFileBasedLabeling())
                    {
                        // The grade defaults to IP; copper takes it from the updated limits and
                        // fiber and power meter from the cable database data, while inspection
                        // probe and MPO keep IP.
                        TestLimitGrade resultingGrade = TestLimitGrade.IP;
                        if (currIn_TestTYpe_CU)
                        {
                            resultingGrade = data.cuTestResultFullManaged.UpdatedLimits.LimitGrade;
                        }
                        else if (currIn_TestTYpe_Fx)
                        {
                            resultingGrade = data.autotestInfoCommonManaged.cableDbData.PerformanceGrade;
                        }

                        mAbstractController.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.UpdateStatus(
                                    mAbstractController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel(),
                                    mAbstractController.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.Ispassedlbt(dResultType),
                                    resultingGrade,
                                    CurrTestType
                                    );

                    }
                    else if (lblSettingData.IsMemoryBasedLabeling())
                    {
                        String currtrimmedLbl = mAbstractController.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();
                        // Compares the untrimmed label stored in the result with the trimmed
                        // current label, so the label advances only when the result belongs to the
                        // label currently shown.
                        if (data.autotestInfoCommonManaged.CableLabel == currtrimmedLbl)
                        {
                            mAbstractController.ModelMediatorFacade.LabelManagerController.IncrementLabel();
                        }
                    }
                }
                finally
                {
                    // An exception from any insert also lands here with err still SQL_ERROR, so
                    // the old result gets its label back.
                    if (oldResultLabel != null)
                    {
                        if (err == ErrorCodeDB.SUCCESSFUL)
                        {
                            mAbstractController.ModelMediatorFacade.Db.removeTestResultsBasedFromLabel(oldResultLabel);
                        }
                        else
                        {
                            mAbstractController.ModelMediatorFacade.Db.renameTestResult(oldResultLabel, StringHelper.SafeTrimmer(data.autotestInfoCommonManaged.CableLabel));
                        }
                    }
                    this.interlockerDbSaving.ReleaseLock();
                    GCHelper.GCCollect();
                }
            }
            return err;
        }

        /// <summary>
        /// Starts the database facade and reports SUCCESSFUL whatever InitDps did.
        /// </summary>
        public ErrorCodeDB InitDbs()
        {
            this.mAbstractController.ModelMediatorFacade.DbFacadeOps.InitDps();
            return ErrorCodeDB.SUCCESSFUL;
        }

        public ErrorCodeDB CreateOrOpenIfExistDbBasedFromSiteName()
        {
            return this.mAbstractController.ModelMediatorFacade.DbFacadeOps.CreateOrOpenIfExistDbBasedFromSiteName();
        }
    }

    /// <summary>
    /// Every method returns SUCCESSFUL without writing anything or marking the result as saved.
    /// </summary>
    public class DatabaseControllerOpsRemote : IDatabaseControllerOps
    {
        public ErrorCodeDB PerformDatabaseResultSaving(SigmaTestResult testResult)
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public ErrorCodeDB InitDbs()
        {
            return ErrorCodeDB.SUCCESSFUL;
        }

        public ErrorCodeDB CreateOrOpenIfExistDbBasedFromSiteName()
        {
            return ErrorCodeDB.SUCCESSFUL;

        }
    }

}

/*
 * Serves the data view from data held by a remote-transfer object instead of a database. Summary
 * fields come straight from the transferred data. The preview table is rebuilt from the
 * transferred list on each request, using the column names and byte-typed test fields that the
 * base class's filter and sort expressions expect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Sigma.Model.Communications;
using Talrevio.APIs.DatabaseModule;

namespace Sigma.Model.Data
{
    public class RemoteDataViewManager : ABaseDataViewDataManager
    {
        private IRemoteViewDataTransfer mIRemoteViewDataTransfer;
        public RemoteDataViewManager(IRemoteViewDataTransfer i)
        {
            mIRemoteViewDataTransfer = i;
        }

        /// <summary>
        /// There is nothing to refresh here; data is read from the transfer object when it is asked
        /// for.
        /// </summary>
        public override void Update()
        {
            return;
        }
        
        public override void Invalidate()
        {
            mIRemoteViewDataTransfer.InvalidateCachedData();
        }

        public override DataViewDataFields FetchDataViewFields()
        {
            RemoteViewData remoteViewData = mIRemoteViewDataTransfer.GetRemoteViewData();
            if (remoteViewData == null ||
                remoteViewData.dataViewFieldsOverview == null)
            {
                // Null means either that no data was returned or that it has no summary.
                return null;
            }

            return remoteViewData.dataViewFieldsOverview;
        }

        /// <summary>
        /// The table is already rebuilt on each GetAllTestTypeDataTable call, so there is nothing
        /// to clear.
        /// </summary>
        public override void ClearAllTestTypePreviewList()
        {
            return;
        }
        
        private void closeAndDisposeDataTable()
        {
            if (mDataTable != null)
            {
                mDataTable.Clear();
                mDataTable.Dispose();
                mDataTable = null;
            }
        }

        protected override System.Data.DataTable GetAllTestTypeDataTable()
        {
            RemoteViewData remoteViewData = mIRemoteViewDataTransfer.GetRemoteViewData();
            if (remoteViewData == null)
            {
                return null;
            }

            // A null list returns null and leaves any earlier table in place; otherwise the
            // earlier table is disposed first.
            List<SingleDataPreviewOnList> previewList = remoteViewData.dataPreviewList;
            if (previewList != null)
            {
                closeAndDisposeDataTable();
                
                mDataTable = new System.Data.DataTable();
                this.mDataTable.Columns.Add(CABEL_LABEL, typeof(string));
                this.mDataTable.Columns.Add(OVERALL_RESULT, typeof(byte));
                this.mDataTable.Columns.Add(CATEGORY, typeof(string));
                this.mDataTable.Columns.Add(TEST_TYPE, typeof(byte));
                this.mDataTable.Columns.Add(TIME_STAMP, typeof(DateTime));


                for (int i = 0; i < previewList.Count; i++)
                {
                    SingleDataPreviewOnList p = previewList[i];
                    // The limit grade is stored as its ToString text, so category sorting compares
                    // text.
                    string categoryStr = p.testLimitGrade.ToString();
                    this.mDataTable.Rows.Add(p.cableId, (byte)p.passfailtype, categoryStr, (byte)p.testType, p.dateTime);
                }
                return this.mDataTable;
            }

            return null;
        }
        private DataTable mDataTable = null;
    }
}

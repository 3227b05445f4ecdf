/*
 * Serves the data view from the local database. Update fetches the summary fields only after the
 * manager has been invalidated. The preview table is loaded on first request and kept until reset;
 * because the base class clears it before each filtered query, each query reloads it. Invalidate,
 * ResetItems and GetAllTestTypeDataTable share the cached table and the valid flag.
 */
using System;
using System.Data;
using Talrevio.APIs.DatabaseModule;

namespace Sigma.Model.Data
{
    public class LocalDataViewManager : ABaseDataViewDataManager
    {
        private DataViewDataFields mDataViewDataFields;
        private Talrevio.APIs.DatabaseModule.IDatabase mIDbQueries;
        private DataStorage<ProjectSettingsData> mProjectSetting;
        public LocalDataViewManager(Talrevio.APIs.DatabaseModule.IDatabase i, DataStorage<ProjectSettingsData> projectSetting)
        {
            mDataViewDataFields = DataViewDataFields.GetContainer();
            mIDbQueries = i;
            mProjectSetting = projectSetting;
            // Starting invalid makes the first Update read from the database.
            this.Invalidate();
        }

        public override void Update()
        {
            // Fetching happens once per invalidation; later calls do nothing until Invalidate runs
            // again.
            if (valid == false)
            {
                this.FetchDataViewFields();
                Validate();
            }
        }

        public override void Invalidate()
        {
            ResetItems(DataViewResetEnum.DataViewField, DataViewResetEnum.AllTestTypePreviewList);
            valid = false;
        }

        public override void ClearAllTestTypePreviewList()
        {
            ResetItems(DataViewResetEnum.AllTestTypePreviewList);
        }

        private void Validate()
        {
            valid = true;
        }

        /// <summary>
        /// Reads the database counts and stamps them with the site name from the project settings.
        /// It does not change the valid flag, so only Update marks the data current.
        /// </summary>
        public override DataViewDataFields FetchDataViewFields()
        {
            mDataViewDataFields = mIDbQueries.FetchDataViewFields();
            mDataViewDataFields.siteId = mProjectSetting.FetchData().SiteData.Name;

            return mDataViewDataFields;
        }

        public void ResetItems(params DataViewResetEnum[] dArr)
        {
            foreach (DataViewResetEnum d in dArr)
            {
                switch (d)
                {
                    case DataViewResetEnum.DataViewField:
                    {
                        mDataViewDataFields = DataViewDataFields.GetContainer();
                        break;
                    }
                    case DataViewResetEnum.AllTestTypePreviewList:
                    {
                        // The table is cleared and disposed before the reference is dropped; a
                        // null table means nothing is cached.
                        if (mDtAllTestTypePreviewList != null)
                        {
                            mDtAllTestTypePreviewList.Clear();
                            mDtAllTestTypePreviewList.Dispose();
                            mDtAllTestTypePreviewList = null;
                        }
                        break;
                    }
                }
            }
        }

        protected override System.Data.DataTable GetAllTestTypeDataTable()
        {
            if (mDtAllTestTypePreviewList == null)
            {
                // The table is loaded only when nothing is cached, so repeated calls without a
                // reset return the same table.
                mDtAllTestTypePreviewList = mIDbQueries.getAllTestTypeResult(-1, DatabaseQueryTypeE.Compact);
                this.mDtAllTestTypePreviewList.Columns.Add(ID_SORTER, typeof(UInt16)); // not used in local mode as db handle this
            }
            return mDtAllTestTypePreviewList;
        }

        private DataTable mDtAllTestTypePreviewList = null;
        private Boolean valid = false;
    }
}

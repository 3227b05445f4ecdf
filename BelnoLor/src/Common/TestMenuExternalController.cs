/*
 * Drives a two-level pick list for test setup: level 1 holds parent names, level 2 holds the
 * children of one chosen parent, and a click on a child looks up the matching record and hands it
 * to the setup menu. The menu type set through CurrentSetupMenuType does two things: it switches
 * the database kind on the shared CuLimitConnectorCable facade, and it decides which record lookup
 * Level2Click uses. The action controller and the setup menu are held in static fields, so all
 * instances share them, and both must be set before the menu type or any loading method is used.
 * The two DataTables are created, cleared and rebuilt on demand. Level 1 must already exist before
 * it is loaded, while level 2 is rebuilt on every parent choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Sigma.Model;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements;
using System.Media;
using System.Windows.Forms;
using Sigma.Controller;
using Sigma.Model.Interfaces;
using System.Data;


namespace BelnoLor.Common
{
    public class TestMenuExternalController
    {
        /// <summary>
        /// Column names shared by both tables. The Text column is created but nothing here writes
        /// to it: level 1 fills Data1 and level 2 fills Data2.
        /// </summary>
        public const string STR_TEXT = "Text";
        public const string STR_DATA1 = "Data1";
        public const string STR_DATA2 = "Data2";

        #region Formerly stuffs in TestMenuI

        private SetupMenuType mSetupMenuType;

        /// <summary>
        /// Static, so every instance sees the setup menu passed in the most recent
        /// SetTestSetupMenuA call.
        /// </summary>
        private static TestSetupMenuTypeA mTestSetupMenuA;

        /// <summary>
        /// Static as well; every facade call below goes through this controller, so it must be set
        /// first.
        /// </summary>
        private static AbstractGenericActionController mGenericActionController;

        public void SetGenericActionController(AbstractGenericActionController a)
        {
            mGenericActionController = a;
        }

        public void SetTestSetupMenuA(TestSetupMenuTypeA a)
        {
            mTestSetupMenuA = a;
        }

        private DataTable mDataTableLevel1;

        private DataTable mDataTableLevel2;

        public DataTable DataTableLevel1
        {
            get { return mDataTableLevel1; }
        }

        public DataTable DataTableLevel2
        {
            get { return mDataTableLevel2; }
        }

        public SetupMenuType CurrentSetupMenuType
        {
            get { return mSetupMenuType; }
            // The value is stored before the switch, so a type outside the six handled ones stays
            // stored even though NotImplementedException is thrown. For example, MPO_Connector
            // selects MPOConnectorLevelFull on the facade.
            set
            {
                mSetupMenuType = value;
                switch (mSetupMenuType)
                {
                    case SetupMenuType.Cable:
                        mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.SetTestSettingDbType(TestSettingDbType.CableLevelFull);
                        break;
                    case SetupMenuType.Connector:
                        mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.SetTestSettingDbType(TestSettingDbType.ConnectorFull);
                        break;
                    case SetupMenuType.Limit:
                        mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.SetTestSettingDbType(TestSettingDbType.LimitFull);
                        break;

                    case SetupMenuType.Fiber_Cable:
                        mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.SetTestSettingDbType(TestSettingDbType.FiberCableLevelFull);
                        break;
                    case SetupMenuType.MPO_Cable:
                        mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.SetTestSettingDbType(TestSettingDbType.MPOCableLevelFull);
                        break;
                    case SetupMenuType.MPO_Connector:
                        mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.SetTestSettingDbType(TestSettingDbType.MPOConnectorLevelFull);
                        break;

                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Disposing before creating gives the selected tables fresh columns and no rows. For
        /// example, L2 rebuilds level 2 and leaves level 1 and its rows untouched.
        /// </summary>
        public void RecreateInternalDatatables(TestTypeMenuInternalDatatable t)
        {
            DestryoAndClearInternalDatatable(t);
            CreateInternalDatatables(t);
        }

        /// <summary>
        /// The null checks make this safe to call for tables that were never created, and it leaves
        /// each field null so that CreateInternalDatatables will build a new one.
        /// </summary>
        public void DestryoAndClearInternalDatatable(TestTypeMenuInternalDatatable t)
        {
            if (t == TestTypeMenuInternalDatatable.L1 || t == TestTypeMenuInternalDatatable.L1L2)
            {
                if (mDataTableLevel1 != null)
                {
                    mDataTableLevel1.Clear();
                    mDataTableLevel1.Dispose();
                    mDataTableLevel1 = null;
                }
            }

            if (t == TestTypeMenuInternalDatatable.L2 || t == TestTypeMenuInternalDatatable.L1L2)
            {
                if (mDataTableLevel2 != null)
                {
                    mDataTableLevel2.Clear();
                    mDataTableLevel2.Dispose();
                    mDataTableLevel2 = null;
                }
            }
        }

        /// <summary>
        /// Only missing tables are built, so an existing table keeps its rows. Callers wanting an
        /// empty table go through RecreateInternalDatatables instead.
        /// </summary>
        public void CreateInternalDatatables(TestTypeMenuInternalDatatable t)
        {
            if (t == TestTypeMenuInternalDatatable.L1 || t == TestTypeMenuInternalDatatable.L1L2)
            {
                if (mDataTableLevel1 == null)
                {
                    mDataTableLevel1 = new DataTable();
                    mDataTableLevel1.Columns.Add(STR_TEXT, typeof(string));
                    mDataTableLevel1.Columns.Add(STR_DATA1, typeof(string));
                }
            }

            if (t == TestTypeMenuInternalDatatable.L2 || t == TestTypeMenuInternalDatatable.L1L2)
            {
                if (mDataTableLevel2 == null)
                {
                    mDataTableLevel2 = new DataTable();
                    mDataTableLevel2.Columns.Add(STR_TEXT, typeof(string));
                    mDataTableLevel2.Columns.Add(STR_DATA2, typeof(string));
                }
            }
        }



        /// <summary>
        /// Rows are appended without clearing, so a second call without recreating level 1 lists
        /// each parent twice. The level-1 table must have been created beforehand.
        /// </summary>
        public void LoadManufacturerOnlyToGuiAndPrepareDataTable1()
        {
            ParentOnly p = mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetParentLevel();
            List<string> ls = p.ParentList;

            DataRow row;
            foreach (string parentStr in ls)
            {
                row = mDataTableLevel1.NewRow();
                row[STR_DATA1] = parentStr;
                mDataTableLevel1.Rows.Add(row);
            }
        }


        /// <summary>
        /// The table is rebuilt first, so only children of strParent appear and no children from an
        /// earlier parent remain.
        /// </summary>
        public void PrepareDataTableLevel2(string strParent)
        {
            RecreateInternalDatatables(TestTypeMenuInternalDatatable.L2);

            ParentChildren p = mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetChildrenLevel(strParent);
            DataRow row;
            foreach (string childStr in p.Children)
            {
                row = mDataTableLevel2.NewRow();
                row[STR_DATA2] = childStr;
                mDataTableLevel2.Rows.Add(row);
            }
        }




        /// <summary>
        /// Maps a clicked child to one record according to CurrentSetupMenuType and pushes it with
        /// the matching update kind. Nothing is pushed when the level-2 table is empty or when the
        /// trimmed child is empty.
        /// </summary>
        public void Level2Click(string strTrimmedParent, string strTrimmedChild)
        {
            Boolean pbIsLimitMenu;

            String strParentClicked = strTrimmedParent;
            String strChildClicked = strTrimmedChild;

            DataTable dt = this.DataTableLevel2;

            // This early return runs before the null check, so the exception below is reached only
            // when the parent is null and the child is not.
            if (dt.Rows.Count == 0 || strChildClicked == null)
            {
                return;
            }


            if (strParentClicked == null || strChildClicked == null)
            {
                TraceLoggerFactory.GetITraceLogger().WriteString("strParent and strChild must not be null");
                throw new Exception("strParent and strChild must not be null");
            }




            // Trimming happens after the null checks. A child made only of whitespace then becomes
            // empty and returns on the next line.
            strParentClicked = StringHelper.SafeTrimmer(strParentClicked);
            strChildClicked = StringHelper.SafeTrimmer(strChildClicked);

            if (strChildClicked == string.Empty) return;

            // Reading the property does not re-run the setter's switch. At most one flag is true,
            // and for an unhandled type none is, so nothing happens.
            SetupMenuType t = this.CurrentSetupMenuType;
            pbIsLimitMenu = (t == SetupMenuType.Limit);
            bool pbIsCableMenu = (t == SetupMenuType.Cable);
            bool pbIsConnectorMenu = (t == SetupMenuType.Connector);

            bool pbIsFiberCableMenu = (t == SetupMenuType.Fiber_Cable);
            bool pbIsMPOCableMenu = (t == SetupMenuType.MPO_Cable);
            bool pbIsMPOConnectorMenu = (t == SetupMenuType.MPO_Connector);

            if (pbIsLimitMenu)
            {
                // Limit records are built directly from the two names instead of being fetched
                // from the facade like the other menu types.
                LimitDbData pLimitRead = new LimitDbData(strParentClicked, strChildClicked, false);
                // A parent named exactly "Custom Limit" after trimming marks the limit as custom
                // before it is pushed.
                if ( strParentClicked == "Custom Limit")
                {
                  pLimitRead.IsCustomLimit = true; 
                }
                mTestSetupMenuA.PushManagedTestSettingsBackExitUnselectDataOnListsChangeView(pLimitRead, TestSettingParameterUpdate.CuLimitAndGroup);
            }
            else if (pbIsCableMenu)
            {
                CableDbData pCableRead = mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetCableDbData(strParentClicked, strChildClicked);
                mTestSetupMenuA.PushManagedTestSettingsBackExitUnselectDataOnListsChangeView(pCableRead, TestSettingParameterUpdate.CuCable);
            }
            else if (pbIsConnectorMenu)
            {
                ConnectorDbData pConnRead = mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetConnectorDbData(strParentClicked, strChildClicked);
                mTestSetupMenuA.PushManagedTestSettingsBackExitUnselectDataOnListsChangeView(pConnRead, TestSettingParameterUpdate.CuConnector);
            }

            else if (pbIsFiberCableMenu)
            {

                FiberCableDbData pCableRead = mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetFiberCableDbData(strParentClicked, strChildClicked);

                // Fiber cables are checked against the near device's probe type. On a mismatch the
                // user sees a localized message and the selection is not pushed, so the current
                // setting stays as it was.
                DualDeviceInfoManaged pDualRead = mGenericActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();

                bool pbIsValid = FiberDictionary.Checkcablevalidity(pDualRead.NearDeviceInfo.probeInfo.probeType, pCableRead.PerformanceGrade);
                if (!pbIsValid)
                {
                    mGenericActionController.SigmaMessageBox.ShowMessageBoxOk(mGenericActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PROBE_NAME_CATEGORY_DIFF));
                }
                else
                {
                    mTestSetupMenuA.PushManagedTestSettingsBackExitUnselectDataOnListsChangeView(pCableRead, TestSettingParameterUpdate.FxCable);
                }

            }
            else if (pbIsMPOCableMenu)
            {
                MPOCableDbData pCableRead = mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetMPOCableDbData(strParentClicked, strChildClicked);
                mTestSetupMenuA.PushManagedTestSettingsBackExitUnselectDataOnListsChangeView(pCableRead, TestSettingParameterUpdate.MPOCable);
            }
            else if (pbIsMPOConnectorMenu)
            {
                MPOConnectorDbData pConnRead = mGenericActionController.ModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetMPOConnectorDbData(strParentClicked, strChildClicked);
                mTestSetupMenuA.PushManagedTestSettingsBackExitUnselectDataOnListsChangeView(pConnRead, TestSettingParameterUpdate.MPOConnector);
            }
        }

        #endregion


        #region Limits

        /// <summary>
        /// Returns the names in the order of the stored recent-limit list, so an empty list gives
        /// an empty array.
        /// </summary>
        public String[] Limits_LoadRecentLimitList()
        {
            ConsolidatedSettings pConsolConfig = mGenericActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            List<LimitDbData> lsLimit = pConsolConfig.TestSettingsCu.RecentListLimit;
            List<string> lsLimitStr = new List<string>();
            foreach (LimitDbData single in lsLimit)
            {
                lsLimitStr.Add(single.LimitName);
            }
            return lsLimitStr.ToArray();
        }

        #endregion

    }
}

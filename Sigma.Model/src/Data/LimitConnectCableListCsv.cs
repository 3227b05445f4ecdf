/*
 * Looks up cable and connector records in in-memory DataTables for the one product type chosen at
 * construction. Copper builds limit, cable and connector tables, Fiber builds a fiber-cable table,
 * and MPO builds MPO cable and connector tables. Each Get...DbData method builds a
 * manufacturer-and-name filter from trimmed, quote-escaped inputs and selects matching rows. It
 * copies the first row into a container and returns null when nothing matches.
 * SetTestSettingDbType picks one table as current for GetParentLevel and GetChildrenLevel, so it
 * must be called before them.
 */
using System;
using System.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    public class LimitConnectCableListCsv : IDataTableLimitConnectorCable
    {
        //for limit connector cable datatable interface
        AbstractLCC mAbstractLCC;
        /// <summary>
        /// Only the tables for the boot-up type are created; the rest stay null.
        /// </summary>
        AbstractLCC mLCCLimit;
        AbstractLCC mLCCCable;
        AbstractLCC mLCCConnector;
        AbstractLCC mLCCFiberCable;
        AbstractLCC mLCCMPOCable;
        AbstractLCC mLCCMPOConnector;

        /// <summary>
        /// The default case builds no table at all, leaving all six fields null.
        /// </summary>
        public LimitConnectCableListCsv(UnitInfoOnBootUp infoBootup)
        {
            switch (infoBootup)
            {
                case UnitInfoOnBootUp.Copper:
                    mLCCLimit = new LimitDataTable();
                    mLCCCable = new CableDataTable();
                    mLCCConnector = new ConnectorDataTable();

                    this.GetCableDbData("Generic UTP", "CAT 5e UTP");
                    this.GetConnectorDbData("Generic Unshielded", "UTP Mod Jack 5E");
                    this.mLCCLimit.getCompleteDataTable().StaticDataTable.Select();
                    break;
                case UnitInfoOnBootUp.Fiber:
                    this.mLCCFiberCable = new FiberCableDataTable();
                    break;
                case UnitInfoOnBootUp.MPO:
                    this.mLCCMPOCable = new MPOCableDataTable();
                    this.mLCCMPOConnector = new MPOConnectorDataTable();
                    break;
                default:
                    break;   
            }
            
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted filter literal, for example
        /// O'Neil becomes O''Neil; null is passed through unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        public CableDbData GetCableDbData(string parentToBeTrimmed, string childToBeTrimmed)
        {
            // Needs the cable table, which only the Copper boot-up type creates.
            AbstractLCC aLCC = this.mLCCCable;
            string dbKeys = string.Format("{0} = '{1}' AND {2} = '{3}'   ",
                    "CableManufacturer", EscapeFilterValue(StringHelper.SafeTrimmer(parentToBeTrimmed)),
                    "CableName", EscapeFilterValue(StringHelper.SafeTrimmer(childToBeTrimmed)));

            LCCData stcDtTableFromLCC = aLCC.getCompleteDataTable();
            DataRow[] dataRow = stcDtTableFromLCC.StaticDataTable.Select(dbKeys);

            // When several rows share the manufacturer and name, only the first is used.
            if (dataRow.Length > 0)
            {
                DataRow dr = dataRow[0];
                CableDbData c = CableDbData.GetContainer();
                c.Manufacturer = dr["CableManufacturer"].ToString();
                c.Name = dr["CableName"].ToString();
                // Convert.ToByte throws OverflowException above 255. The enum casts below unbox,
                // so each of those columns must hold the enum's underlying type, or an
                // InvalidCastException follows.
                c.NVP = Convert.ToByte(dr["CableNVP"]);
                c.CableType = (CableConnectorType)dr["CableType"];
                c.impedance = Convert.ToByte(dr["CableImpedance"]);
                c.numPairs = Convert.ToByte(dr["CableNumPairs"]);
                // For example "12,36,45,78" becomes "12 36 45 78".
                c.PairComb = dr["CablePairComb"].ToString().Replace(',', ' ');
                c.PerformanceGrade = (TestLimitGrade)dr["CablePerfGrade"];
                return c;
            }

            return null;
        }

        public FiberCableDbData GetFiberCableDbData(string parentToBeTrimmed, string childToBeTrimmed)
        {
            // Needs the fiber cable table, which only the Fiber boot-up type creates.
            AbstractLCC aLCC = this.mLCCFiberCable;
            string dbKeys = string.Format("{0} = '{1}' AND {2} = '{3}'   ",
                    "CableManufacturer", EscapeFilterValue(StringHelper.SafeTrimmer(parentToBeTrimmed)),
                    "CableName", EscapeFilterValue(StringHelper.SafeTrimmer(childToBeTrimmed)));

            LCCData stcDtTableFromLCC = aLCC.getCompleteDataTable();
            DataRow[] dataRow = stcDtTableFromLCC.StaticDataTable.Select(dbKeys);

            if (dataRow.Length > 0)
            {
                DataRow dr = dataRow[0];
                FiberCableDbData c = FiberCableDbData.GetContainer();
                c.Manufacturer = dr["CableManufacturer"].ToString();
                c.Name = dr["CableName"].ToString();
                // The CableNVP column is read as a float into RefractiveIndex.
                c.RefractiveIndex = Convert.ToSingle(dr["CableNVP"]);
                c.CableType = (FiberCableType)dr["CableType"];
                c.PerformanceGrade = (FiberCableGradeType)dr["CablePerfGrade"];
                return c;
            }

            return null;
        }
        public MPOCableDbData GetMPOCableDbData(string parentToBeTrimmed, string childToBeTrimmed)
        {
            // Needs the MPO cable table, which only the MPO boot-up type creates.
            AbstractLCC aLCC = this.mLCCMPOCable;
            string dbKeys = string.Format("{0} = '{1}' AND {2} = '{3}'   ",
                    "CableManufacturer", EscapeFilterValue(StringHelper.SafeTrimmer(parentToBeTrimmed)),
                    "CableName", EscapeFilterValue(StringHelper.SafeTrimmer(childToBeTrimmed)));

            LCCData stcDtTableFromLCC = aLCC.getCompleteDataTable();
            DataRow[] dataRow = stcDtTableFromLCC.StaticDataTable.Select(dbKeys);

            if (dataRow.Length > 0)
            {
                DataRow dr = dataRow[0];
                MPOCableDbData c = MPOCableDbData.GetContainer();
                c.Manufacturer = dr["CableManufacturer"].ToString();
                c.Name = dr["CableName"].ToString();
                c.RefractiveIndex = Convert.ToSingle(dr["CableNVP"]);
                c.CableType = (MPOCableType)dr["CableType"];
                c.PerformanceGrade = (FiberCableGradeType)dr["CablePerfGrade"];
                return c;
            }

            return null;
        }

        public ConnectorDbData GetConnectorDbData(string parentToBeTrimmed, string childToBeTrimmed)
        {
            // Needs the connector table, which only the Copper boot-up type creates.
            AbstractLCC aLCC = this.mLCCConnector;
            string dbKeys = string.Format("{0} = '{1}' AND {2} = '{3}'   ",
                   "ConnectorManufacturer", EscapeFilterValue(StringHelper.SafeTrimmer(parentToBeTrimmed)),
                   "ConnectorName", EscapeFilterValue(StringHelper.SafeTrimmer(childToBeTrimmed)));

            LCCData stcDtTableFromLCC = aLCC.getCompleteDataTable();
            DataRow[] dataRow = stcDtTableFromLCC.StaticDataTable.Select(dbKeys);

            if (dataRow.Length > 0)
            {
                DataRow dr = dataRow[0];
                ConnectorDbData cd = ConnectorDbData.GetContainer();
                cd.ConnectorType = (CableConnectorType)dr["ConnectorType"];
                cd.Manufacturer = dr["ConnectorManufacturer"].ToString();
                cd.Name = dr["ConnectorName"].ToString();
                cd.PerformanceGrade = (TestLimitGrade)dr["ConnectorPerfGrade"];
                return cd;
            }

            return null;
        }

        public MPOConnectorDbData GetMPOConnectorDbData(string parentToBeTrimmed, string childToBeTrimmed)
        {
            // Needs the MPO connector table, which only the MPO boot-up type creates.
            AbstractLCC aLCC = this.mLCCMPOConnector;
            string dbKeys = string.Format("{0} = '{1}' AND {2} = '{3}'   ",
                   "ConnectorManufacturer", EscapeFilterValue(StringHelper.SafeTrimmer(parentToBeTrimmed)),
                   "ConnectorName", EscapeFilterValue(StringHelper.SafeTrimmer(childToBeTrimmed)));

            LCCData stcDtTableFromLCC = aLCC.getCompleteDataTable();
            DataRow[] dataRow = stcDtTableFromLCC.StaticDataTable.Select(dbKeys);

            if (dataRow.Length > 0)
            {
                DataRow dr = dataRow[0];
                MPOConnectorDbData cd = MPOConnectorDbData.GetContainer();
                // The type column is cast to MPOCableType and the grade column to
                // MPOConnectorType.
                cd.ConnectorType = (MPOCableType)dr["ConnectorType"];
                cd.Manufacturer = dr["ConnectorManufacturer"].ToString();
                cd.Name = dr["ConnectorName"].ToString();
                cd.PerformanceGrade = (MPOConnectorType)dr["ConnectorPerfGrade"];
                return cd;
            }

            return null;
        }
        
        /// <summary>
        /// Empty body; calling it has no effect.
        /// </summary>
        public void CloseAndDisposeConnection()
        {
        }
        /// <summary>
        /// Picks the table that GetParentLevel and GetChildrenLevel query; choosing a table that
        /// this boot-up type did not build stores null.
        /// </summary>
        public void SetTestSettingDbType(TestSettingDbType t)
        {
            switch (t)
            {
                case TestSettingDbType.LimitFull:
                    this.mAbstractLCC = this.mLCCLimit;
                    break;
                case TestSettingDbType.CableLevelFull:
                    this.mAbstractLCC = this.mLCCCable;
                    break;
                case TestSettingDbType.ConnectorFull:
                    this.mAbstractLCC = this.mLCCConnector;
                    break;
                case TestSettingDbType.FiberCableLevelFull:
                    this.mAbstractLCC = this.mLCCFiberCable;
                    break;
                case TestSettingDbType.MPOCableLevelFull:
                    this.mAbstractLCC = this.mLCCMPOCable;
                    break;
                case TestSettingDbType.MPOConnectorLevelFull:
                    this.mAbstractLCC = this.mLCCMPOConnector;
                    break;
                // Any other value clears the selection before throwing.
                default:
                    this.mAbstractLCC = null;
                    throw new ArgumentOutOfRangeException("t");
            }
        }
        /// <summary>
        /// Needs an earlier SetTestSettingDbType call whose table was built; otherwise mAbstractLCC
        /// is null.
        /// </summary>
        public ParentOnly GetParentLevel()
        {
            return this.mAbstractLCC.GetParentOnly();
        }
        /// <summary>
        /// The parent name is trimmed with SafeTrimmer before the lookup, the same way the
        /// Get...DbData keys are.
        /// </summary>
        public ParentChildren GetChildrenLevel(string parent)
        {
            return this.mAbstractLCC.GetParentChildren(StringHelper.SafeTrimmer(parent));
        }

    }
}

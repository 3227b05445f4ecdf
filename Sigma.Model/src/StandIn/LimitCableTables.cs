// Stand-in for the limit / cable / connector tables the list screens and LimitConnectCableListCsv
// read (AbstractLCC and its tables, the fiber and MPO limit tables), written from their callers.
// The tables are filled from the unit's CSV lists under \ResidentFlash2\Sigma\CSVFiles\, parsed by
// the project's own readers (CuSettingsLimitCableConnectorStandards, FxSettingsCableStandards).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Sigma.Model.Utilities;
using ZALRONEX.MPO;

namespace Sigma.Model.Data
{
    /// <summary>
    /// A loaded table of a list.
    /// </summary>
    public class LCCData
    {
        /// <summary>
        /// Holds the rows of the list, including the custom entry that each copper and fiber loader
        /// appends.
        /// </summary>
        public DataTable StaticDataTable;
    }

    /// <summary>
    /// One list (limits, cables or connectors) as a table whose rows have a parent (group or
    /// manufacturer) and a child (name) column. The table is read once, on first use.
    /// </summary>
    public abstract class AbstractLCC
    {
        public const string CSV_DIR = "\\ResidentFlash2\\Sigma\\CSVFiles\\";

        /// <summary>
        /// Cached on first use, including after a failed load, so each instance reads its list at
        /// most once.
        /// </summary>
        private LCCData mData;

        /// <summary>
        /// Names of the grouping and item columns that GetParentOnly and GetParentChildren read;
        /// each loader must create both.
        /// </summary>
        protected abstract string protParentColumn { get; }
        protected abstract string protChildColumn { get; }
        protected abstract DataTable protLoadTable();

        protected static string protCsvFile(string name)
        {
            return CSV_DIR + name;
        }

        public LCCData getCompleteDataTable()
        {
            if (mData == null)
            {
                // Any exception while loading, such as a missing file or a value that does not
                // parse, is logged with the class name and makes the whole list an empty table
                // that is not retried.
                DataTable t;
                try
                {
                    t = protLoadTable();
                }
                catch (Exception ex)
                {
                    TraceLoggerFactory.GetITraceLogger().WriteString("List table " + GetType().Name + ": " + ex.Message);
                    t = null;
                }
                // An unreadable list still gives the two key columns, so lookups find nothing.
                mData = new LCCData() { StaticDataTable = t ?? protLoadEmpty() };
            }
            return mData;
        }

        private DataTable protLoadEmpty()
        {
            // Holds only the two key columns, so the extra columns the loaders add are absent from
            // an empty list.
            DataTable t = new DataTable();
            t.Columns.Add(protParentColumn, typeof(string));
            t.Columns.Add(protChildColumn, typeof(string));
            return t;
        }

        /// <summary>
        /// Returns distinct parents in the order their rows appear. The custom entry a loader
        /// appends fills only the first column, which is the parent column, so it appears here as a
        /// parent of its own, and its unset child reads as an empty string.
        /// </summary>
        public ParentOnly GetParentOnly()
        {
            ParentOnly p = ParentOnly.GetContainer();
            foreach (DataRow r in getCompleteDataTable().StaticDataTable.Rows)
            {
                string parent = r[protParentColumn].ToString();
                if (!p.ParentList.Contains(parent))
                {
                    p.ParentList.Add(parent);
                }
            }
            return p;
        }

        /// <summary>
        /// Returns children of one parent by exact, case-sensitive match, without duplicates, in
        /// row order. An unknown parent gives an empty list with Parent still set.
        /// </summary>
        public ParentChildren GetParentChildren(string parent)
        {
            ParentChildren pc = ParentChildren.GetContainer();
            pc.Parent = parent;
            foreach (DataRow r in getCompleteDataTable().StaticDataTable.Rows)
            {
                if (r[protParentColumn].ToString() == parent)
                {
                    string child = r[protChildColumn].ToString();
                    if (!pc.Children.Contains(child))
                    {
                        pc.Children.Add(child);
                    }
                }
            }
            return pc;
        }
    }

    /// <summary>
    /// Copper limits (CopperLimits.csv): limit name, limit standard.
    /// </summary>
    public class LimitDataTable : AbstractLCC
    {
        protected override string protParentColumn { get { return "LimitStd"; } }
        protected override string protChildColumn { get { return "LimitName"; } }

        protected override DataTable protLoadTable()
        {
            DataTable t = new DataTable();
            t.Columns.Add("LimitStd", typeof(string));
            t.Columns.Add("LimitName", typeof(string));
            // Each limit becomes a row with its standard as parent and its name as child; no other
            // limit fields are kept.
            foreach (LimitDbData l in new CuSettingsLimitCableConnectorStandards().GetListLimitDbDataFromCsvFile(protCsvFile("CopperLimits.csv")))
            {
                t.Rows.Add(l.LimitStd, l.LimitName);
            }
            // The custom entry of the list opens the custom limits (TestSetupMenuTypeA).
            t.Rows.Add(ModelCuDataHardcodedStrings.STR_CUSTOM_LIMIT);
            return t;
        }
    }

    /// <summary>
    /// Copper cables (CopperCables.csv).
    /// </summary>
    public class CableDataTable : AbstractLCC
    {
        protected override string protParentColumn { get { return "CableManufacturer"; } }
        protected override string protChildColumn { get { return "CableName"; } }

        protected override DataTable protLoadTable()
        {
            DataTable t = new DataTable();
            t.Columns.Add("CableManufacturer", typeof(string));
            t.Columns.Add("CableName", typeof(string));
            // The columns are typed, and Rows.Add converts each value to its column's type. A
            // value that does not convert throws, and the list then loads empty.
            t.Columns.Add("CableNVP", typeof(byte));
            t.Columns.Add("CableType", typeof(CableConnectorType));
            t.Columns.Add("CableImpedance", typeof(byte));
            t.Columns.Add("CableNumPairs", typeof(byte));
            t.Columns.Add("CablePairComb", typeof(string));
            t.Columns.Add("CablePerfGrade", typeof(TestLimitGrade));
            foreach (CableDbData c in new CuSettingsLimitCableConnectorStandards().GetListCableDbDataFromCsvFile(protCsvFile("CopperCables.csv")))
            {
                t.Rows.Add(c.Manufacturer, c.Name, c.NVP, c.CableType, c.impedance, c.numPairs, c.PairComb, c.PerformanceGrade);
            }
            // As with limits, the customized cable entry fills the manufacturer column only, so it
            // groups under its own name.
            t.Rows.Add(ModelCuDataHardcodedStrings.STR_CUSTOMIZED_CABLE);
            return t;
        }
    }

    /// <summary>
    /// Copper connectors (CopperConnectors.csv).
    /// </summary>
    public class ConnectorDataTable : AbstractLCC
    {
        protected override string protParentColumn { get { return "ConnectorManufacturer"; } }
        protected override string protChildColumn { get { return "ConnectorName"; } }

        protected override DataTable protLoadTable()
        {
            DataTable t = new DataTable();
            t.Columns.Add("ConnectorManufacturer", typeof(string));
            t.Columns.Add("ConnectorName", typeof(string));
            t.Columns.Add("ConnectorType", typeof(CableConnectorType));
            t.Columns.Add("ConnectorPerfGrade", typeof(TestLimitGrade));
            foreach (ConnectorDbData c in new CuSettingsLimitCableConnectorStandards().GetListConnectorDbDataFromCsvFile(protCsvFile("CopperConnectors.csv")))
            {
                t.Rows.Add(c.Manufacturer, c.Name, c.ConnectorType, c.PerformanceGrade);
            }
            // The customized connector entry likewise fills only the manufacturer column.
            t.Rows.Add(ModelCuDataHardcodedStrings.STR_CUSTOMIZED_CONNECTOR);
            return t;
        }
    }

    /// <summary>
    /// Fiber cables (FiberCables.csv).
    /// </summary>
    public class FiberCableDataTable : AbstractLCC
    {
        protected override string protParentColumn { get { return "CableManufacturer"; } }
        protected override string protChildColumn { get { return "CableName"; } }

        protected override DataTable protLoadTable()
        {
            DataTable t = new DataTable();
            t.Columns.Add("CableManufacturer", typeof(string));
            t.Columns.Add("CableName", typeof(string));
            t.Columns.Add("CableNVP", typeof(float));
            t.Columns.Add("CableType", typeof(FiberCableType));
            t.Columns.Add("CablePerfGrade", typeof(FiberCableGradeType));
            foreach (FiberCableDbData c in new FxSettingsCableStandards().GetListFiberCableDbDataFromCsvFile(protCsvFile("FiberCables.csv")))
            {
                // The CableNVP column is filled from the cable's refractive index.
                t.Rows.Add(c.Manufacturer, c.Name, c.RefractiveIndex, c.CableType, c.PerformanceGrade);
            }
            t.Rows.Add(ModelFxConstants.STR_CUSTOMIZED_CABLE);
            return t;
        }
    }

    /// <summary>
    /// MPO cables (MPOCables.csv, '|' separated, after three header lines:
    /// name|manufacturer|refractive index|performance grade).
    /// </summary>
    public class MPOCableDataTable : AbstractLCC
    {
        protected override string protParentColumn { get { return "CableManufacturer"; } }
        protected override string protChildColumn { get { return "CableName"; } }

        protected override DataTable protLoadTable()
        {
            DataTable t = new DataTable();
            t.Columns.Add("CableManufacturer", typeof(string));
            t.Columns.Add("CableName", typeof(string));
            t.Columns.Add("CableNVP", typeof(float));
            t.Columns.Add("CableType", typeof(MPOCableType));
            t.Columns.Add("CablePerfGrade", typeof(FiberCableGradeType));
            List<string[]> lines = IGenericCsvProcessorFactory.GetDefaultGenericCsvProcessor().CsvProcessingGetSplittedString(protCsvFile("MPOCables.csv"), new char[] { '|' });
            // Data starts at index 3, after the three header lines, and rows with fewer than four
            // fields are skipped. The file gives the name before the manufacturer, so the two are
            // swapped into table order. The index is parsed with the invariant culture, so 1.468
            // must use a point; a value that does not parse aborts the whole list.
            for (int i = 3; i < lines.Count; i++)
            {
                string[] r = lines[i];
                if (r.Length < 4) continue;
                t.Rows.Add(StringHelper.SafeTrimmer(r[1]), StringHelper.SafeTrimmer(r[0]),
                    float.Parse(StringHelper.SafeTrimmer(r[2]), System.Globalization.CultureInfo.InvariantCulture),
                    MPOCableType.MPO,
                    CustomFiberUiDictionary.getFiberCableGradeTypeFromString(StringHelper.SafeTrimmer(r[3])));
            }
            return t;
        }
    }

    /// <summary>
    /// MPO connectors (MPOConnectors.csv, '|' separated, after three header lines:
    /// name|manufacturer|performance grade).
    /// </summary>
    public class MPOConnectorDataTable : AbstractLCC
    {
        protected override string protParentColumn { get { return "ConnectorManufacturer"; } }
        protected override string protChildColumn { get { return "ConnectorName"; } }

        protected override DataTable protLoadTable()
        {
            DataTable t = new DataTable();
            t.Columns.Add("ConnectorManufacturer", typeof(string));
            t.Columns.Add("ConnectorName", typeof(string));
            t.Columns.Add("ConnectorType", typeof(MPOCableType));
            t.Columns.Add("ConnectorPerfGrade", typeof(MPOConnectorType));
            List<string[]> lines = IGenericCsvProcessorFactory.GetDefaultGenericCsvProcessor().CsvProcessingGetSplittedString(protCsvFile("MPOConnectors.csv"), new char[] { '|' });
            for (int i = 3; i < lines.Count; i++)
            {
                string[] r = lines[i];
                // Rows with fewer than three fields are skipped. The grade field is parsed into
                // MPOConnectorType ignoring case; a text that matches no value throws, which
                // leaves the list empty.
                if (r.Length < 3) continue;
                t.Rows.Add(StringHelper.SafeTrimmer(r[1]), StringHelper.SafeTrimmer(r[0]), MPOCableType.MPO,
                    (MPOConnectorType)Enum.Parse(typeof(MPOConnectorType), StringHelper.SafeTrimmer(r[2]), true));
            }
            return t;
        }
    }

    /// <summary>
    /// Fiber limits: the standard limit lists (CSVFiles\FiberStandards\&lt;standard&gt;.csv, read by
    /// FxSettingsCableStandards) and the network limit files, one file per limit, in the folders
    /// the fiber limit loader loads them from.
    /// </summary>
    public class FiberLimitsDataTable : IDataTableFiberData
    {
        /// <summary>
        /// Both folders sit under the CSV folder and end in a backslash, so names can be appended
        /// directly.
        /// </summary>
        private const string STANDARDS_DIR = AbstractLCC.CSV_DIR + "FiberStandards\\";
        private const string NETWORK_DIR = AbstractLCC.CSV_DIR + "NetworkLimits\\";

        private static string probeFolder(SYNELOR_ProbeType probe)
        {
            // Picks the SM or MM subfolder from the probe.
            return FiberDictionary.IsSMProbe(probe) ? "SM" : "MM";
        }

        private static string[] namesIn(string dir)
        {
            return FileHelper.GetFileList(dir, "*.csv", false, true).ToArray();
        }

        public string[] GetEthernetStandardNames(SYNELOR_ProbeType probe_type, FiberTestParameters fiberTestParam, FiberCableGradeType Cablegrade)
        {
            // The folder is NetworkLimits, then EthernetStandards, then SM or MM, then the grade's
            // enum name; an SM probe looks in EthernetStandards\SM\ followed by that name.
            return namesIn(NETWORK_DIR + "EthernetStandards\\" + probeFolder(probe_type) + "\\" + Cablegrade.ToString() + "\\");
        }

        public string[] GetFiberChannelNames(SYNELOR_ProbeType probe_type, FiberTestParameters fiberTestParam, FiberCableGradeType Cablegrade)
        {
            // Same layout as the Ethernet limits under the FiberChannel folder.
            return namesIn(NETWORK_DIR + "FiberChannel\\" + probeFolder(probe_type) + "\\" + Cablegrade.ToString() + "\\");
        }

        public string[] GetFiberCustomLimit()
        {
            return namesIn(NETWORK_DIR + "CustomLimits\\");
        }

        public string[] GetStandardLimitsParentTree()
        {
            // Each csv file in FiberStandards is one standard and forms one parent entry.
            return namesIn(STANDARDS_DIR);
        }

        /// <summary>
        /// Reads the standard's file again on every call; a missing file gives an empty list. It
        /// keeps limits whose probe is on the same single-mode or multimode side as probeType, and
        /// whose cable type equals cableType or is Unspecified, which fits any cable.
        /// </summary>
        private List<FiberLimitData> limitsOf(string parent, SYNELOR_ProbeType probeType, FiberCableGradeType cableType)
        {
            List<FiberLimitData> ret = new List<FiberLimitData>();
            string file = STANDARDS_DIR + StringHelper.SafeTrimmer(parent) + ".csv";
            if (!File.Exists(file)) return ret;
            bool sm = FiberDictionary.IsSMProbe(probeType);
            foreach (FiberLimitData d in new FxSettingsCableStandards().GetListConnectorDbDataFromCsvFile(file, cableType))
            {
                bool dSm = d.ProbeType == SYNELOR_ProbeType.PROBE_FIBER_SM;
                if (dSm != sm) continue;
                if (d.CableType != FiberCableGradeType.Unspecified && d.CableType != cableType) continue;
                ret.Add(d);
            }
            return ret;
        }

        public string[] GetStandardLimitsChildTree(string filename, SYNELOR_ProbeType probeType, FiberCableGradeType CableType)
        {
            List<string> ret = new List<string>();
            foreach (FiberLimitData d in limitsOf(filename, probeType, CableType))
            {
                // Names come in the order the standard file lists them, after the probe and cable
                // filter.
                ret.Add(d.Name);
            }
            return ret.ToArray();
        }

        public FiberLimitData GetLimitData(string parent, string child, SYNELOR_ProbeType probe_type, FiberCableGradeType cableType)
        {
            foreach (FiberLimitData d in limitsOf(parent, probe_type, cableType))
            {
                // The trimmed child is compared with each name exactly; the result is null when
                // nothing matches or the standard file is missing.
                if (d.Name == StringHelper.SafeTrimmer(child)) return d;
            }
            return null;
        }
    }

    /// <summary>
    /// MPO network limits (MPOLimits.csv, ',' separated from the third line: name, loss limit in
    /// dB, channels under test as a bit mask).
    /// </summary>
    public class MPOLimitsDataTable : IDataTableMPOData
    {
        /// <summary>
        /// Loaded once on first use; null until then.
        /// </summary>
        private List<MPOLimitData> mLimits;

        private List<MPOLimitData> limits()
        {
            if (mLimits == null)
            {
                // Assigned before reading, so a missing file caches an empty list. If a row throws
                // while parsing, later calls return the rows read before it.
                mLimits = new List<MPOLimitData>();
                string file = AbstractLCC.CSV_DIR + "MPOLimits.csv";
                if (File.Exists(file))
                {
                    List<string[]> lines = IGenericCsvProcessorFactory.GetDefaultGenericCsvProcessor().CsvProcessingGetSplittedString(file, new char[] { ',' });
                    // Data starts at index 2, after two header lines; rows with fewer than three
                    // fields are skipped.
                    for (int i = 2; i < lines.Count; i++)
                    {
                        string[] r = lines[i];
                        if (r.Length < 3) continue;
                        MPOLimitData m = MPOLimitData.GetContainer();
                        m.Name = StringHelper.SafeTrimmer(r[0]);
                        // Loss is held in hundredths of a dB: 0.75 becomes 75, and 1.234 becomes
                        // 123 after rounding.
                        m.Loss = (short)Math.Round(float.Parse(StringHelper.SafeTrimmer(r[1]), System.Globalization.CultureInfo.InvariantCulture) * 100);
                        // The mask is read as hexadecimal, so 3F gives 63, the six lowest bits
                        // set.
                        m.channelUnderTest = (MPOChannel)Convert.ToInt32(StringHelper.SafeTrimmer(r[2]), 16);
                        mLimits.Add(m);
                    }
                }
            }
            return mLimits;
        }

        public string[] GetNetworkLimitNames()
        {
            List<string> ret = new List<string>();
            // Names come in file order.
            foreach (MPOLimitData m in limits()) ret.Add(m.Name);
            return ret.ToArray();
        }

        public MPOLimitData GetNetworkLimit(string name)
        {
            // Returns the first limit whose name equals the trimmed name, or null if none does.
            foreach (MPOLimitData m in limits())
            {
                if (m.Name == StringHelper.SafeTrimmer(name)) return m;
            }
            return null;
        }
    }
}

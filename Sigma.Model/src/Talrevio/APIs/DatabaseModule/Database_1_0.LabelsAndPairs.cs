/*
 * Moves test-result rows between the SQL Server Compact database and the managed test-info
 * containers, and also checks the schema version and packs pair measurements into byte arrays.
 * Write paths send each column through an IWriteTestResultClass writer, and read paths pull
 * columns from a SqlCeDataReaderHelper row back into an AutoTestInfoCommonManaged container.
 * Public entry points take lockobj so they do not run at the same time on the shared mConnection.
 * The private helpers take no lock, so callers must already hold it or accept that risk. The
 * schema version is cached in mDbVersion after the first read.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Talrevio.APIs.DatabaseModule
{
    public partial class Database_1_0 : IDatabase
    {
        #region GetCommonPairValues functions

        /// <summary>
        /// Removes the test results based from label.
        /// </summary>
        /// <param name="labelTobeTrimmed">The label to be trimmed.</param>
        /// <exception cref="SqlCeException">sql server error</exception>
        public ErrorCodeDB removeTestResultsBasedFromLabel(string labelTobeTrimmed)
        {
            // Holding lockobj for the whole delete keeps other locked calls from using mConnection
            // while the command runs.
            lock (lockobj)
            {
                // The label is trimmed before it is bound, so stored labels are matched by their
                // trimmed form.
                labelTobeTrimmed = StringHelper.SafeTrimmer(labelTobeTrimmed);
                var e = ErrorCodeDB.SUCCESSFUL;

                if (e != ErrorCodeDB.SUCCESSFUL)
                {
                    return e;
                }

                using (var cmd = mConnection.CreateCommand())
                {
                    // The table and column names are joined into the SQL text, while the label
                    // goes in as a parameter, so its text is never parsed as SQL.
                    String query = String.Format("DELETE FROM {0} WHERE {1}=@cableId"
                        , TEST_RESULT_TABLE, "Cable_Label");
                    cmd.CommandText = query;
                    cmd.Parameters.Add("@cableId", labelTobeTrimmed);

                    var result = cmd.ExecuteNonQuery();
                    cmd.Dispose();

                    // A delete that matches no rows returns SQL_ERROR, the same as a failure, so
                    // callers cannot tell "nothing to delete" apart from an error by the return
                    // code.
                    if (result > 0)
                    {
                        return ErrorCodeDB.SUCCESSFUL;
                    }
                    return ErrorCodeDB.SQL_ERROR;
                }
            }
        }

        /// <summary>
        /// Counts result rows whose Cable_Label equals cableId. It takes no lock itself, so callers
        /// should hold lockobj, as CheckIfLabelIdExist does.
        /// </summary>
        private int getIdCountNumber(String cableId)
        {
            using (var cmd = mConnection.CreateCommand())
            {
                cmd.CommandText = String.Format("SELECT COUNT( {0} ) FROM {1} WHERE {0} = @label", "Cable_Label", TEST_RESULT_TABLE);
                cmd.Parameters.Add("label", cableId);
                return (int)cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// This takes lockobj, so it does not run alongside a locked delete on the same connection.
        /// </summary>
        public bool CheckIfLabelIdExist(string cableId)
        {
            int count;
            lock (lockobj)
            {
                // Only the query runs under the lock. The count is compared after the lock is
                // released because it is a local copy.
                count = getIdCountNumber(cableId);
            }
            if (count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the columns that standard and custom-pair results share. Columns go to the writer
        /// in a fixed sequence: identity and test type, site, operator and limits, the local tester
        /// and probe, the remote tester and probe, then cable hierarchy, cable and connector data.
        /// It reads CalibrationDueDate.Value, so a null due date throws InvalidOperationException.
        /// The remote due date is only read when the far end is connected.
        /// </summary>
        private void getCommonCustomPairValues(AutoTestInfoCommonManaged comAutoTestInfo, string cableid,
            ResultType overallResultType, IWriteTestResultClass writer)
        {
            //initial write
            DateTime tstamp = DateTime.Now;
            // The brand comes from the near device and is used for both the local and remote
            // tester type columns.
            BrandType brandType = comAutoTestInfo.dualDeviceInfoManaged.NearDeviceInfo.brandType;
            string strDeviceType = GlobalDictionaries.GetDeviceTypeString(brandType);
            var nearDeviceInfo = comAutoTestInfo.dualDeviceInfoManaged.NearDeviceInfo;
            var farDeviceInfo = comAutoTestInfo.dualDeviceInfoManaged.FarDeviceInfo;

            //common to both autocable and custom pair
            writer.writeTestResult(AUTOTEST_ID, cableid.SafeTrimmer());
            // Test type and overall result are each stored twice, once as the numeric enum value
            // and once as its name. getAutoTestInfoCommonManaged reads the test type back from the
            // numeric column.
            writer.writeTestResult(TEST_TYPE_ENUM, (byte)comAutoTestInfo.testType);
            writer.writeTestResult(TEST_TYPE, comAutoTestInfo.testType.ToString());
            //use testers post connection cable label rather than custom entered. 
            writer.writeTestResult(CABLE_LABEL, comAutoTestInfo.CableLabel.SafeTrimmer());
            writer.writeTestResult(OVERALL_RESULT_ENUM, (byte)overallResultType);
            writer.writeTestResult(OVERALL_RESULT, overallResultType.ToString());
            writer.writeTestResult(SITE, comAutoTestInfo.siteData.Name);
            writer.writeTestResult(SITE_ADDRESS, comAutoTestInfo.siteData.Address);
            writer.writeTestResult(SITE_CONTACT, comAutoTestInfo.siteData.Contact);
            writer.writeTestResult(SITE_NOTES, comAutoTestInfo.siteData.Notes);
            writer.writeTestResult(TIME_STAMP, tstamp);
            writer.writeTestResult(OPERATOR, comAutoTestInfo.chOperator);
            writer.writeTestResult(LIMIT, comAutoTestInfo.limitDbData.LimitName);
            writer.writeTestResult(STANDARD, comAutoTestInfo.limitDbData.LimitStd);
            writer.writeTestResult(LICENSE, comAutoTestInfo.chLicenseName);
            //cable pairing is common to both standard and custom
            writer.writeTestResult(CABLE_PAIRING, comAutoTestInfo.cablePairing.ToString());
            writer.writeTestResult(RECERTIFIED, comAutoTestInfo.chRecertified);
            writer.writeTestResult(DEVICE_TYPE, strDeviceType);
            writer.writeTestResult(LOCAL_TESTER_TYPE, strDeviceType);
            writer.writeTestResult(LOCAL_TESTER_SN, nearDeviceInfo.SerialNumber);
            writer.writeTestResult(LOCAL_TESTER_CALDUE,
                nearDeviceInfo.CalibrationDueDate.Value.ToString("MMM d yyyy"));
            writer.writeTestResult(LOCAL_SOFTWARE_VER, nearDeviceInfo.SoftwareRev);
            writer.writeTestResult(LOCAL_PROBE_NAME,
                GlobalDictionaries.GetFormattedStringFromProbe(nearDeviceInfo.probeInfo.probeType));
            writer.writeTestResult(LOCAL_PROBE_SN, nearDeviceInfo.probeInfo.SerialNumber);
            writer.writeTestResult(LOCAL_PROBE_COUNT, (short)nearDeviceInfo.probeInfo.uTestCount);

            //common values far end variables
            bool isConnected = comAutoTestInfo.dualDeviceInfoManaged.farEndDeviceState
                               == FarEndDeviceState.FAREND_CONNECTED;
            // When the far end is not connected, the remote columns still get values: empty
            // strings, the PROBE_NO_PROBE name and a zero count. Each row therefore carries every
            // column.
            if (isConnected)
            {
                writer.writeTestResult(REMOTE_TESTER_TYPE, strDeviceType);
                writer.writeTestResult(REMOTE_TESTER_SN, farDeviceInfo.SerialNumber);
                writer.writeTestResult(REMOTE_TESTER_CALDUE,
                    farDeviceInfo.CalibrationDueDate.Value.ToString("MMM d yyyy"));
                writer.writeTestResult(REMOTE_PROBE_NAME,
                    GlobalDictionaries.GetFormattedStringFromProbe(farDeviceInfo.probeInfo.probeType));
                writer.writeTestResult(REMOTE_PROBE_SN, farDeviceInfo.probeInfo.SerialNumber.SafeTrimmer());
                writer.writeTestResult(REMOTE_PROBE_COUNT, (short)farDeviceInfo.probeInfo.uTestCount);
            }
            else
            {
                writer.writeTestResult(REMOTE_TESTER_TYPE, string.Empty);
                writer.writeTestResult(REMOTE_TESTER_SN, string.Empty);
                writer.writeTestResult(REMOTE_TESTER_CALDUE, string.Empty);
                writer.writeTestResult(REMOTE_PROBE_NAME,
                    GlobalDictionaries.GetFormattedStringFromProbe(SYNELOR_ProbeType.PROBE_NO_PROBE));
                writer.writeTestResult(REMOTE_PROBE_SN, string.Empty);
                writer.writeTestResult(REMOTE_PROBE_COUNT, (short)0);
            }

            CableHierarchy cableHierarchy = comAutoTestInfo.cableHierarchy;

            // All eight hierarchy fields must be non-empty. If any is null or empty a plain
            // Exception is thrown, but by then every column above has already been passed to the
            // writer.
            if (String.IsNullOrEmpty(cableHierarchy.BuildingName) || String.IsNullOrEmpty(cableHierarchy.Floor) ||
                String.IsNullOrEmpty(cableHierarchy.Room) || String.IsNullOrEmpty(cableHierarchy.Rack) ||
                String.IsNullOrEmpty(cableHierarchy.Panel) || String.IsNullOrEmpty(cableHierarchy.Pathway) ||
                String.IsNullOrEmpty(cableHierarchy.Position) || String.IsNullOrEmpty(cableHierarchy.Bundle))
            {
                throw new Exception();
            }

            writer.writeTestResult(BUILDING, cableHierarchy.BuildingName);
            writer.writeTestResult(FLOOR, cableHierarchy.Floor);
            writer.writeTestResult(ROOM, cableHierarchy.Room);
            writer.writeTestResult(RACK, cableHierarchy.Rack);
            writer.writeTestResult(PATCH_PANEL, cableHierarchy.Panel);
            writer.writeTestResult(PATHWAY, cableHierarchy.Pathway);
            writer.writeTestResult(POSITION, cableHierarchy.Position);
            writer.writeTestResult(BUNDLE, cableHierarchy.Bundle);

            writer.writeTestResult(CABLE_NAME, comAutoTestInfo.cableDbData.Name);
            writer.writeTestResult(CABLE_MANUFACTURER, comAutoTestInfo.cableDbData.Manufacturer);
            writer.writeTestResult(CABLE_TYPE, comAutoTestInfo.cableDbData.CableType.ToString());
            writer.writeTestResult(CABLE_PAIRS, comAutoTestInfo.cableDbData.PairComb);
            // NVP is scaled by FLOAT_DIVIDER and cast to short, which cuts off any remaining
            // fraction. getAutoTestInfoCommonManaged divides by the same FLOAT_DIVIDER to get it
            // back.
            writer.writeTestResult(CABLE_NVP, (short)(comAutoTestInfo.cableDbData.NVP * FLOAT_DIVIDER));
            writer.writeTestResult(CABLE_IMPEDANCE, (short)(comAutoTestInfo.cableDbData.impedance * DB_SHORT_MULTIPLIER));//impedance times 10
            writer.writeTestResult(CABLE_PERFORM_GRADE, comAutoTestInfo.cableDbData.PerformanceGrade.ToString());

            writer.writeTestResult(CONNECTOR_NAME, comAutoTestInfo.connectorDbData.Name);
            writer.writeTestResult(CONNECTOR_MANUFACTURER, comAutoTestInfo.connectorDbData.Manufacturer);
            writer.writeTestResult(CONNECTOR_SHIELD, comAutoTestInfo.connectorDbData.ConnectorType.ToString());
            writer.writeTestResult(CONNECTOR_PERFORM_GRADE, comAutoTestInfo.connectorDbData.PerformanceGrade.ToString());
        }


        /// <summary>
        /// Gets the autotest info common managed.
        /// </summary>
        /// <param name="sqlreadHelper">The sqlread helper.</param>
        /// <returns></returns>
        private AutoTestInfoCommonManaged getAutoTestInfoCommonManaged(SqlCeDataReaderHelper sqlreadHelper)
        {
            // Builds a container from the current reader row. Only some of the written columns are
            // read here. For example, cable name, manufacturer and impedance stay as the empty
            // container left them.
            string testerType = sqlreadHelper.GetTrimmedString(LOCAL_TESTER_TYPE);
            // One brand, taken from the local tester type text, is used for both near and far
            // device info.
            BrandType brandType = GlobalDictionaries.GetDeviceBrand(testerType);

            //Get tester info struct
            AutoTestInfoCommonManaged retStruct = AutoTestInfoCommonManaged.GetEmptyContainer();
            retStruct.testType = (TestType)sqlreadHelper.GetByte(TEST_TYPE_ENUM);


            //common to both standard and custom
            retStruct.CableLabel = sqlreadHelper.GetTrimmedString(CABLE_LABEL);
            retStruct.limitDbData.LimitName = sqlreadHelper.GetTrimmedString(LIMIT);
            retStruct.limitDbData.LimitStd = sqlreadHelper.GetTrimmedString(STANDARD);
            // The timestamp is turned into text with DateTime.ToString(), so its format follows
            // the current culture.
            retStruct.chTestTimeStamp = sqlreadHelper.GetDateTime(TIME_STAMP).ToString();

            retStruct.siteData.Name = sqlreadHelper.GetTrimmedString(SITE);
            retStruct.siteData.Address = sqlreadHelper.GetTrimmedString(SITE_ADDRESS);
            retStruct.siteData.Contact = sqlreadHelper.GetTrimmedString(SITE_CONTACT);
            retStruct.siteData.Notes = sqlreadHelper.GetTrimmedString(SITE_NOTES);


            retStruct.dualDeviceInfoManaged = DualDeviceInfoManaged.GetEmptyContainer();
            SingleDeviceInfoManaged singleDeviceInformation = retStruct.dualDeviceInfoManaged.NearDeviceInfo;
            //info that will be common for near and far come from near
            singleDeviceInformation.brandType = brandType;
            singleDeviceInformation.probeInfo.probeType =
                GlobalDictionaries.GetProbetypeFromString(sqlreadHelper.GetTrimmedString(LOCAL_PROBE_NAME));
            // The same local variable is reused for the far device. The remote probe type is read
            // from REMOTE_PROBE_NAME, not from the local column.
            singleDeviceInformation = retStruct.dualDeviceInfoManaged.FarDeviceInfo;

            //info that will be common for near and far come from near
            singleDeviceInformation.brandType = brandType;
            singleDeviceInformation.probeInfo.probeType =
                GlobalDictionaries.GetProbetypeFromString(sqlreadHelper.GetTrimmedString(REMOTE_PROBE_NAME));

            // Enum.Parse ignores case here. Text that is not a name of CablePairingTypeE throws
            // ArgumentException, and so do the connector shield and grade columns below.
            retStruct.cablePairing =
                (CablePairingTypeE)
                    Enum.Parse(typeof(CablePairingTypeE), sqlreadHelper.GetTrimmedString(CABLE_PAIRING), true);

            string cablePairs = sqlreadHelper.GetTrimmedString(CABLE_PAIRS);
            retStruct.cableDbData.PairComb = cablePairs;
            // The pair count is not stored as its own column. It is worked out again from the
            // PairComb text each time a row is read.
            byte numPairs = CopperUtilities.PairCombinationCounter(retStruct.cableDbData.PairComb);
            retStruct.cableDbData.numPairs = numPairs;

            // Reverses the write-side scaling: the stored short is divided by FLOAT_DIVIDER as a
            // float, so a value written as NVP times FLOAT_DIVIDER comes back near the original
            // NVP.
            float nvp = (float)sqlreadHelper.GetInt16(CABLE_NVP) / FLOAT_DIVIDER;
            retStruct.cableDbData.NVP = nvp;

            retStruct.connectorDbData = ConnectorDbData.GetContainer();
            retStruct.connectorDbData.Name = sqlreadHelper.GetTrimmedString(CONNECTOR_NAME);
            retStruct.connectorDbData.Manufacturer = sqlreadHelper.GetTrimmedString(CONNECTOR_MANUFACTURER);
            retStruct.connectorDbData.ConnectorType =
                (CableConnectorType)
                    Enum.Parse(typeof(CableConnectorType), sqlreadHelper.GetTrimmedString(CONNECTOR_SHIELD), true);
            retStruct.connectorDbData.PerformanceGrade =
                (TestLimitGrade)
                    Enum.Parse(
                        typeof(TestLimitGrade), sqlreadHelper.GetTrimmedString(CONNECTOR_PERFORM_GRADE), true);
            return retStruct;
        }

        #endregion GetCommonPairValues functions

        /// <summary>
        /// Checks the database version compatibility.
        /// </summary>
        /// <returns>
        /// datbase version that is currently being loaded
        /// </returns>
        public DbVersion checkDatabaseVersionCompatibility()
        {
            // Public entry point that takes the lock and returns the cached version if there is
            // one, without re-reading the table.
            lock (lockobj)
            {
                return checkDatabaseVersionCompatibility(false);
            }
        }

        /// <summary>
        /// With bgetFreshVersion false, the query only runs while mDbVersion is null. Passing true
        /// forces a re-read and replaces the cache.
        /// </summary>
        private DbVersion checkDatabaseVersionCompatibility(bool bgetFreshVersion)
        {
            if (bgetFreshVersion || mDbVersion == null)
            {
                //Get it from the database
                DbVersion dbret = new DbVersion();
                
                SqlReaderProducer dataReader = new SqlReaderProducer(mConnection);
                // Every row of the Version table is read. If there are several rows, the last one
                // sets Major and Minor.
                SqlCeDataReader reader = dataReader.GetReader("SELECT * FROM Version");

                while (reader.Read())
                {
                    // The column name is the first part of the split MAJOR (and MINOR) constant,
                    // found by ordinal and read as a byte.
                    dbret.Major = reader.GetByte(reader.GetOrdinal(MAJOR.GetFirstValueOnSplittedString()));
                    dbret.Minor = reader.GetByte(reader.GetOrdinal(MINOR.GetFirstValueOnSplittedString()));

                }

                // Only schema 1.11 counts as compatible. Any other Major/Minor pair, such as 1.10
                // or 2.11, sets Compatible to false.
                if (dbret.Major == 1 && dbret.Minor == 11)
                {
                    dbret.Compatible = true;
                }
                else
                {
                    dbret.Compatible = false;
                }
                dataReader.Dispose();
                // The new result is cached, so later calls without a forced refresh return this
                // object.
                mDbVersion = dbret;
            }
            return mDbVersion;
        }

        /// <summary>
        /// Gets the default I write test result class.
        /// </summary>
        /// <param name="c">The connection.</param>
        /// <returns></returns>
        private IWriteTestResultClass getDefaultIWriteTestResultClass(SqlCeConnection c)
        {
            // Returns a new writer bound to the given connection on every call. The write helpers
            // in this file send their columns through such a writer.
            return new WriteTestResultClass(c);
        }

        private byte[] GetBytesPairWise(TestPairwiseRFManaged t, int totalpts)
        {
            // Packs the four single-pair arrays, in the order 12, 36, 45, 78, into one byte array
            // of totalpts points each. Changing the argument order changes the stored layout.
            return DataConversion.getBytesForPairWise(t.fpair_12, t.fpair_36, t.fpair_45, t.fpair_78, totalpts);
        }

        private byte[] GetBytesPairCombo(TestPairComboRFManaged t, int totalpts)
        {
            // Packs the six pair-to-pair combination arrays, in a fixed argument order that sets
            // the byte layout, with totalpts points each.
            return DataConversion.getBytesForPairCombo(
                t.fpair_1236,
                t.fpair_1245,
                t.fpair_1278,
                t.fpair_3645,
                t.fpair_3678,
                t.fpair_4578, totalpts);
        }

        private byte[] GetBytesPairComboAcrf(TestPairComboACRFManaged t, int totalpts)
        {
            // The ACRF packing takes twelve combination arrays. These include both directions for
            // some pairs (for example 1278 and 7812), unlike the six used for the other
            // combination tests.
            return DataConversion.getBytesForPairComboACRF(
                t.fpair_1278,
                t.fpair_3612,
                t.fpair_4512,
                t.fpair_4536,
                t.fpair_7836,
                t.fpair_7845,
                t.fpair_7812,
                t.fpair_1236,
                t.fpair_1245,
                t.fpair_3645,
                t.fpair_3678,
                t.fpair_4578, totalpts
                );
        }
        /// <summary>
        /// Writes the worst-margin summary for one measured parameter into the columns named by s.
        /// Then it writes the per-plot worst margins and their frequencies as byte arrays, first
        /// for the local side and then for the remote side.
        /// </summary>
        private void GetCustomPairArrayFromMeasuredParams(SqlMeasuredParamString s,
         TestResultWorstMarginManaged t, IWriteTestResultClass writer)
        {
            // The device enum name is upper-cased before the "REMOTE" search, so any enum name
            // containing "remote" in any case is stored as REMOTE, and every other name as LOCAL.
            var isLocalDeviceString = StringHelper.StringContains(
                t.worstPlot.worstPlotDevice.ToString().ToUpper(), "REMOTE");

            writer.writeTestResult(s.W_PLOT_DEVICE, isLocalDeviceString ? "REMOTE" : "LOCAL");
            writer.writeTestResult(s.W_PLOT_PAIR_ID, t.worstPlot.plotPairID);
            writer.writeTestResult(s.F_W_MARGIN, t.worstPlot.fWorstMargin);
            writer.writeTestResult(s.N_W_MARGIN_FREQ, t.worstPlot.nWorstMarginFreq);
            // Margins are packed as a float array and frequencies as an int array, so whatever
            // reads them back must decode each column with the matching type.
            writer.writeTestResult(s.LOC_F_W_MARGIN_PER_PLOT, DataConversion.getBytesForFloatArray(t.Local.fWorstMarginPerPlot));
            writer.writeTestResult(s.LOC_F_W_MARGIN_FREQ_PER_PLOT, DataConversion.getBytesForIntArray(t.Local.nWorstMarginFreqPerPlot));
            writer.writeTestResult(s.REM_F_W_MARGIN_PER_PLOT, DataConversion.getBytesForFloatArray(t.Remote.fWorstMarginPerPlot));
            writer.writeTestResult(s.REM_F_W_MARGIN_FREQ_PER_PLOT, DataConversion.getBytesForIntArray(t.Remote.nWorstMarginFreqPerPlot));
        }
    }
}

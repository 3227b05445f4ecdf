/*
 * Stores test results in a SQL Server Compact file and reads them back through one shared
 * connection, mConnection, guarded by lockobj. createProjectDatabase builds a new file holding a
 * Version table and one wide test result table. The path constructor and
 * ReloadNewFileOrCreateNewWsdFile then set mConnectionString and mCurrentFile and call
 * ReOpenDbAndCheckForVersion, which opens the connection and rebuilds the file when it does not
 * hold exactly two tables. The query, rename and delete methods assume that connection is open.
 * closeAndDiposeDbConnection nulls it, so it must be reopened through ReOpenDbAndCheckForVersion
 * before further queries.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.Common;
using System.IO;
using System.Collections.Generic;

using Sigma.Model.Data;
using ZALRONEX.MPO;
using Sigma.Model.Utilities;

namespace Talrevio.APIs.DatabaseModule
{
	/// <summary>
	/// Version of the database object
	/// </summary>
	public partial class Database_1_0 : IDatabase
	{
		/// <summary>
		/// Current database file
		/// </summary>
		private string mCurrentFile = "";

        /// <summary>
        /// Get the result of a Select from the DataReader
        /// </summary>
        private SigmaTestResult getMPOSigmaTestResultsFromSqlReader (SqlCeDataReader sqlreader)
        {
            // Column reads below go through the helper, which supplies GetTrimmedString in
            // addition to the typed getters.
            SqlCeDataReaderHelper reader = new SqlCeDataReaderHelper(sqlreader);

            // Starts from an empty MPO container and fills in its fields; the columns shared by
            // every test type are read by getAutoTestInfoCommonManaged.
            SigmaTestResult mpoSigmaTestResult = SigmaTestResult.GetEmptyContainerMPO();
            mpoSigmaTestResult.autotestInfoCommonManaged = getAutoTestInfoCommonManaged(reader);

            MPOTestResultManaged mpoTestResult = mpoSigmaTestResult.mpoTestResultFullManaged;

            MPOTestSettingsManaged mpoSettings = mpoTestResult.mpo_test_settings;
            // Both settings are stored as 16-bit integers; the channel selector is cast straight
            // to MPOChannel without range checking.
            mpoSettings.LossLimit = reader.GetInt16(MPO_LOSS_LIMIT);
            mpoSettings.ChannelsUnderTest = (MPOChannel)reader.GetInt16(MPO_CHANNEL_SELECTOR);

            // Per-channel arrays are stored as byte blobs and decoded by DataConversion; the cast
            // requires each column value to be a byte array.
            mpoTestResult.loss   = DataConversion.getShortArrayFromByteArray((byte[])reader.GetValue(MPO_LOSS));
            mpoTestResult.power  = DataConversion.getShortArrayFromByteArray((byte[])reader.GetValue(MPO_POWER));
            mpoTestResult.margin = DataConversion.getShortArrayFromByteArray((byte[])reader.GetValue(MPO_MARGIN));
            mpoTestResult.result = DataConversion.getEnumFromByteArray((byte[])reader.GetValue(MPO_IND_RESULT));
            // The overall result is stored as text and parsed case-insensitively; text that names
            // no ResultType member makes Enum.Parse throw ArgumentException.
            mpoTestResult.overallResult = (ResultType)Enum.Parse(typeof(ResultType), reader.GetTrimmedString(MPO_OVERALL_RESULT),true);

            mpoTestResult.ConnectionMap         = DataConversion.getShortArrayFromByteArray((byte[])reader.GetValue(MPO_CONNECTION_MAP));
            mpoTestResult.connectMapResult      = DataConversion.getEnumFromByteArray((byte[])reader.GetValue(MPO_CONNECTION_MAP_RESULT));
            // Convert.ToChar on a string needs exactly one character after trimming, otherwise it
            // throws FormatException.
            mpoTestResult.ConnectionMethod      = Convert.ToChar(reader.GetTrimmedString(MPO_CONNECTION_MAP_POLARITY));

            mpoTestResult.ReferenceMap          = DataConversion.getShortArrayFromByteArray((byte[])reader.GetValue(MPO_REFERENCE_MAP));
            mpoTestResult.ReferenceMethod       = Convert.ToChar(reader.GetTrimmedString(MPO_REFERENCE_METHOD));
            // The reference time is kept as the stored text, not parsed into a date.
            mpoTestResult.setRefTime            = reader.GetTrimmedString(SET_REF_DATE);

            return mpoSigmaTestResult;
        }


		/// <summary>
		/// constructor that creates the database file and opens it
		/// </summary>
		/// <param name="file_path"></param>
		/// <param name="overwrite"></param>
		public Database_1_0(string file_path, bool overwrite)
			: this()
		{
			// The return code is ignored: with overwrite false and an existing file, FILE_EXISTED
			// comes back and the existing file is simply opened on the next line.
			createProjectDatabase(file_path, overwrite);
			// Opening also checks the table count and may rebuild the file from scratch.
			createConnectionStringThneCloseThenOpenDBConnection(file_path);
		}


		/// <summary>
		/// basic constructor
		/// </summary>
		public Database_1_0()
			: base()
		{
		}


		/// <summary>
		/// destructor
		/// </summary>
		~Database_1_0()
		{
			// The finalizer takes lockobj through this call, so it contends with any thread still
			// using the object.
			closeAndDiposeDbConnection();
		}

		/// <summary>
		/// now close the DB connection
		/// and setting its object to null
		/// </summary>
		public void closeAndDiposeDbConnection()
		{
			// lockobj is the one lock shared by every method that touches mConnection; Monitor is
			// re-entrant, so nested calls from a locked method on the same thread do not deadlock.
			lock (lockobj)
			{
				if (mConnection != null)
				{
					// Close runs before Dispose, and the field is nulled so openDBConnection
					// builds a fresh connection from the current mConnectionString next time.
					closeDBConnection();
					mConnection.Dispose();
					mConnection = null;

					// The cached version is cleared along with the connection, tying its lifetime
					// to that connection.
					mDbVersion = null;
				}
			}
		}

		/// <summary>
		/// close db connection
		/// </summary>
		public void closeDBConnection()
		{
			lock (lockobj)
			{
				if (mConnection != null)
				{
					// The connection object is kept, only closed, so it can be reopened later with
					// the same connection string.
					if (mConnection.State != System.Data.ConnectionState.Closed)
					{
						mConnection.Close();
					}
				}
			}
		}


		/// <summary>
		/// Open the db connection
		/// </summary>
		private void openDBConnection()
		{
			// No lock is taken here; both callers run it inside lockobj held by
			// ReOpenDbAndCheckForVersion.
			if (mConnection == null)
			{
				// A changed mConnectionString only takes effect when mConnection has been disposed
				// and nulled first, as closeAndDiposeDbConnection does.
				mConnection = new SqlCeConnection(mConnectionString);
			}

			// now open
			if (mConnection.State != ConnectionState.Open)
			{
				mConnection.Open();
			}

		}


		/// <summary>
		/// Returns the connection string that is default
		/// </summary>
		/// <returns></returns>
		private static string GetDefaultConnectionString(string filepath)
		{
			// since we might have single quote in the filename, thus, we need to replace that already
			filepath = filepath.ReplaceString("'", "''");
			// The path is placed inside single quotes, which is why quotes were doubled above: a
			// name O'Hara.sdf becomes Data Source='O''Hara.sdf'.
			string ConnectStr = string.Format("Data Source='{0}';Max Database Size={1}; Max Buffer Size = 4096; flush interval = 1; Persist Security Info=False;autoshrink threshold = 100", filepath, 4091);
			return ConnectStr;
		}


		/// <summary>
		/// GetCurrentFile method
		/// </summary>
		/// <returns></returns>
		public string GetCurrentFile()
		{
			// mCurrentFile starts as an empty string and is set only when a file is opened or
			// reloaded.
			return FileHelper.GetOnlyTheNameOnTheFileName(mCurrentFile, true, false);
		}

		/// <summary>
		/// create the connection string then close then open db connection
		/// </summary>
		/// <param name="file_path"></param>
		private void createConnectionStringThneCloseThenOpenDBConnection(string file_path)
		{
			// The old connection is disposed before the string changes, so it cannot stay attached
			// to the previous file.
			closeAndDiposeDbConnection();
			mConnectionString = GetDefaultConnectionString(file_path);
			mCurrentFile = file_path;

			// The returned error code is discarded here.
			ReOpenDbAndCheckForVersion();
		}

		/// <summary>
		/// ReOpenDbAndCheckForVersion method
		/// </summary>
		/// <returns></returns>
		public ErrorCodeDB ReOpenDbAndCheckForVersion()
		{
			// The open, the table count and any rebuild run as one step under the lock.
			lock (lockobj)
			{
				this.openDBConnection();

				// check if the table exist
				bool recreateDB = false;

                using(SqlCeCommand command = mConnection.CreateCommand())
                {
                    command.CommandText = "SELECT count(*) FROM INFORMATION_SCHEMA.TABLES";
                    // createProjectDatabase makes exactly two tables, Version and the test result
                    // table; any other count, including zero for an empty file, triggers a
                    // rebuild.
                    int bp = (int)command.ExecuteScalar();
                    if (bp != 2)
                    {
                        recreateDB = true;
                    }
                }


				// 2nd, the version
				if (recreateDB == true)
				{
					// The rebuild passes overwrite true, so the existing file and every stored
					// result are deleted and a fresh empty database is created at mCurrentFile.
					closeAndDiposeDbConnection();
					createProjectDatabase(mCurrentFile, true);
					openDBConnection();
				}
			}
			// SUCCESSFUL is returned on every path that reaches here; failures surface only as
			// exceptions.
			return ErrorCodeDB.SUCCESSFUL;
		}


		/// <summary>
		/// ReloadNewFileOrCreateNewWsdFile method
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public ErrorCodeDB ReloadNewFileOrCreateNewWsdFile(string path)
		{
			// Both closeAndDiposeDbConnection and ReOpenDbAndCheckForVersion take lockobj again,
			// which works because the lock is re-entrant on this thread.
			lock (lockobj)
				{
					closeAndDiposeDbConnection();
					// overwrite false keeps an existing file, with FILE_EXISTED ignored, and
					// creates the file only when it is missing.
					createProjectDatabase(path, false);
					mConnectionString = GetDefaultConnectionString(path);
					mCurrentFile = path;
					return ReOpenDbAndCheckForVersion();
				}
			}

		/// <summary>
		/// shrink db
		/// </summary>
		private void shrinkDB()
		{
			// The engine works from the connection string alone, separately from mConnection.
			using(SqlCeEngine eng = new SqlCeEngine(mConnectionString))
			{
				eng.Shrink();
			}
		}

		/// <summary>
		/// Create a new project database.
		/// Project is saved as a SQLServerCE
		/// database file.
		/// </summary>
		/// <param name="file_path">The full filename.</param>
		/// <param name="overwrite">Overwrite existing file?</param>
		/// <returns></returns>
		private static ErrorCodeDB createProjectDatabase(string file_path, bool overwrite)
		{
			// Check if the file can be overwritten.
			if (overwrite)
			{
				// With overwrite set, any existing file is deleted before a new one is created.
				if (File.Exists(file_path))
				{
					File.Delete(file_path);
				}
			}
			else
			{
				if (File.Exists(file_path))
				{
					// Returns before touching the file, so callers can open the existing database
					// unchanged.
					return ErrorCodeDB.FILE_EXISTED;
				}
			}

			// Checks whether the path exists or not.
			Path.GetFullPath(file_path);
			// Creates the parent directory when it is missing, so the engine can create the file
			// there.
			if (!System.IO.Directory.Exists(Path.GetDirectoryName(file_path)))
			{
				System.IO.Directory.CreateDirectory(Path.GetDirectoryName(file_path));
			}


			// Create the connection string.
			string connect_string = GetDefaultConnectionString(file_path);

			// Create a temporary instance of the engine (note to self:
			// like ADO.NET, the SQL Server CE engine object instantiates
			// and returns a connection object...)
			SqlCeEngine database_container_object = new SqlCeEngine(connect_string);

			// The file cannot exist at this point, because an existing one was either deleted or
			// made the method return above.
			database_container_object.CreateDatabase();

			// Open a connection to and close the database.
			SqlCeConnection cn = new SqlCeConnection(database_container_object.LocalConnectionString);

			cn.Open();
			// command to test if table version exists
			SqlCeCommand cm = cn.CreateCommand();

			// The database was just created, so the Version table is expected to be absent and the
			// count to be 0.
			cm.CommandText = "SELECT count(*) FROM INFORMATION_SCHEMA.TABLES where TABLE_NAME = 'Version'";
			int i = (int)cm.ExecuteScalar();
			if (i == 0)
			{
				// create TABLE_VERSION
				cm.CommandText = string.Format("create table Version ({0}, {1}, {2}, {3})", MAJOR, MINOR, BETA, CONVERTED);
				// MAJOR, MINOR, BETA and CONVERTED are whole column definitions; the insert below
				// takes only their first word as the column name.
				cm.ExecuteNonQuery();
			}
			else
			{
				// Everything opened so far is disposed before the error return.
				database_container_object.Dispose();
				cm.Dispose();
				cn.Close();
				cn.Dispose();
				return ErrorCodeDB.SQL_ERROR;
			}

			// insert 
			cm.CommandText = string.Format("INSERT INTO Version ({0}, {1}, {2}, {3}) VALUES (@{0}, @{1}, @{2}, @{3})",
				MAJOR.Split(new char[] { ' ' })[0], MINOR.Split(new char[] { ' ' })[0], BETA.Split(new char[] { ' ' })[0], CONVERTED.Split(new char[] { ' ' })[0]);
			// Parameter names reuse the first word of each definition: were MAJOR "Major tinyint",
			// the column would be Major and the parameter @Major. The values written are 1, 11, 0
			// and 0 as bytes.
			cm.Parameters.AddWithValue(string.Format("@{0}", MAJOR.Split(new char[] { ' ' })[0]), (byte)1);
			cm.Parameters.AddWithValue(string.Format("@{0}", MINOR.Split(new char[] { ' ' })[0]), (byte)11);
			cm.Parameters.AddWithValue(string.Format("@{0}", BETA.Split(new char[] { ' ' })[0]), (byte)0);
			cm.Parameters.AddWithValue(string.Format("@{0}", CONVERTED.Split(new char[] { ' ' })[0]), (byte)0);
			// ExecuteNonQuery returns the number of rows inserted, so 0 means the version row was
			// not written.
			i = cm.ExecuteNonQuery();

			if (i == 0)
			{
				// cannot be inserted!
				return ErrorCodeDB.SQL_ERROR;
			}


			// Create Tests' table.
			cm.CommandText = string.Format("SELECT count(*) FROM INFORMATION_SCHEMA.TABLES where TABLE_NAME = '{0}'", TEST_RESULT_TABLE);
			// The same command is reused to check for the test result table, which on a new file
			// should not exist.
			i = (int)cm.ExecuteScalar();

			// create table test result		
			if (i == 0)
			{
				// Each entry is a column definition constant; joined with commas they form the
				// column list of the CREATE TABLE statement.
				string[] sqlTestResultTableColumns = new string[] {
				AUTOTEST_ID_AUTO_INC, AUTOTEST_ID, TEST_TYPE_ENUM,OVERALL_RESULT_ENUM,CABLE_LABEL, TEST_TYPE,OVERALL_RESULT,DEVICE_TYPE,SITE,SITE_ADDRESS,SITE_CONTACT,SITE_NOTES,TIME_STAMP,OPERATOR,LIMIT,STANDARD,
				LIMITFILE_VERSION, LIMIT_DESCRIPTION, LICENSE, DOCUMENT_NAME, MEASUREMENT, DELETED, RECERTIFIED,
				LOCAL_TESTER_TYPE, LOCAL_TESTER_SN, LOCAL_TESTER_CALDUE, REMOTE_TESTER_TYPE, REMOTE_TESTER_SN, REMOTE_TESTER_CALDUE, 
				LOCAL_SOFTWARE_VER, LOCAL_PROBE_NAME, LOCAL_PROBE_SN, LOCAL_PROBE_COUNT, REMOTE_PROBE_NAME, REMOTE_PROBE_SN, REMOTE_PROBE_COUNT,
				BUILDING, FLOOR, ROOM, RACK, PATCH_PANEL, BUNDLE, PATHWAY, POSITION,
				CABLE_NAME, CABLE_MANUFACTURER, CABLE_TYPE, CABLE_PERFORM_GRADE, CONNECTOR_NAME, CONNECTOR_MANUFACTURER, CONNECTOR_SHIELD, CONNECTOR_PERFORM_GRADE,
				CABLE_PAIRING, CABLE_PAIRS, CABLE_NVP, CABLE_IMPEDANCE, COPPER_TEST_PARAMS, CROSSOVER_OPTIONS,
				COPPER_TEST_OPTIONS, IL_RESULT, IL_MARGIN, RL_RESULT, RL_MARGIN, NEXT_RESULT, NEXT_MARGIN,
				ACRF_RESULT, ACRF_MARGIN, ACRN_RESULT, ACRN_MARGIN, PSNEXT_RESULT, PSNEXT_MARGIN, PSACRF_RESULT, PSACRF_MARGIN, PSACRN_RESULT, PSACRN_MARGIN,
				WMAP_P1, WMAP_P2, WMAP_P3, WMAP_P4, WMAP_P5, WMAP_P6, WMAP_P7, WMAP_P8, WMAP_SHIELD, WMAP_P1R, WMAP_P2R, WMAP_P3R,
				WMAP_P4R, WMAP_P5R, WMAP_P6R, WMAP_P7R, WMAP_P8R, WMAP_SHIELDR, WMAP_RESULT, RESULT_SHIELDMEAS_LOCAL, RESULT_SHIELDMEAS_REMOTE, RESULT_SHIELDMEAS_OVERALL, SHIELDMEAS_LOCAL, SHIELDMEAS_REMOTE,
				LENGTH_PAIR_12, LENGTH_PAIR_36, LENGTH_PAIR_45, LENGTH_PAIR_78, OVERALL_LENGTH, LENGTH_PAIR_RESULT_12, LENGTH_PAIR_RESULT_36, LENGTH_PAIR_RESULT_45, LENGTH_PAIR_RESULT_78,
				OVERALL_LENGTH_RESULT, DC_RES_PAIR_12, DC_RES_PAIR_36, DC_RES_PAIR_45, DC_RES_PAIR_78, DC_RES_DELTA, DC_RES_PAIR_RESULT_12, DC_RES_PAIR_RESULT_36,
				DC_RES_PAIR_RESULT_45, DC_RES_PAIR_RESULT_78, DC_RES_DELTA_RESULT, OVERALL_DC_RESISTANCE_RESULT, OVERALL_DCRU_INP_RESULT, OVERALL_DCRU_P2P_RESULT,
				DCRU_P2P_PER_PAIR_RESULT_1236, DCRU_P2P_PER_PAIR_RESULT_1245, DCRU_P2P_PER_PAIR_RESULT_1278, DCRU_P2P_PER_PAIR_RESULT_3645, DCRU_P2P_PER_PAIR_RESULT_3678, DCRU_P2P_PER_PAIR_RESULT_4578, DCRU_P2P_PER_PAIR_RESULT_OVERALL,
				DCRU_P2P_VAL_PAIR_RESULT_1236, DCRU_P2P_VAL_PAIR_RESULT_1245, DCRU_P2P_VAL_PAIR_RESULT_1278, DCRU_P2P_VAL_PAIR_RESULT_3645, DCRU_P2P_VAL_PAIR_RESULT_3678, DCRU_P2P_VAL_PAIR_RESULT_4578, DCRU_P2P_VAL_PAIR_RESULT_OVERALL,
				DCRU_P2P_PER_PAIR_1236, DCRU_P2P_PER_PAIR_1245, DCRU_P2P_PER_PAIR_1278, DCRU_P2P_PER_PAIR_3645, DCRU_P2P_PER_PAIR_3678, DCRU_P2P_PER_PAIR_4578,
				DCRU_P2P_VAL_PAIR_1236, DCRU_P2P_VAL_PAIR_1245, DCRU_P2P_VAL_PAIR_1278, DCRU_P2P_VAL_PAIR_3645, DCRU_P2P_VAL_PAIR_3678, DCRU_P2P_VAL_PAIR_4578,
				DCRU_INP_PER_PAIR_RESULT_12, DCRU_INP_PER_PAIR_RESULT_36, DCRU_INP_PER_PAIR_RESULT_45, DCRU_INP_PER_PAIR_RESULT_78, DCRU_INP_PER_PAIR_RESULT_OVERALL,
				DCRU_INP_VAL_PAIR_RESULT_12, DCRU_INP_VAL_PAIR_RESULT_36, DCRU_INP_VAL_PAIR_RESULT_45, DCRU_INP_VAL_PAIR_RESULT_78, DCRU_INP_VAL_PAIR_RESULT_OVERALL,
				DCRU_INP_PER_PAIR_12, DCRU_INP_PER_PAIR_36, DCRU_INP_PER_PAIR_45, DCRU_INP_PER_PAIR_78, DCRU_INP_VAL_PAIR_12, DCRU_INP_VAL_PAIR_36, DCRU_INP_VAL_PAIR_45, DCRU_INP_VAL_PAIR_78,
				RTDELAY_PAIR_12, RTDELAY_PAIR_36, RTDELAY_PAIR_45, RTDELAY_PAIR_78, RTDELAY_SKEW, RTDELAY_PAIR_RESULT_12, RTDELAY_PAIR_RESULT_36, RTDELAY_PAIR_RESULT_45, RTDELAY_PAIR_RESULT_78,
				RTDELAY_SKEW_RESULT, RTDELAY_RESULT,
				TOTAL_FREQ_POINTS, TOTAL_FREQ_POINTS_DISPLAY, MAX_LIMIT_FREQ,
				PLOTS_STREAM, IL_W_PLOT_DEVICE, IL_W_PLOT_PAIR_ID, IL_F_W_MARGIN, IL_F_W_VALUEATWORSTMARGIN, IL_N_W_MARGIN_FREQ, IL_LOC_F_W_MARGIN_PER_PLOT, IL_LOC_F_W_MARGIN_FREQ_PER_PLOT,
				IL_REM_F_W_MARGIN_PER_PLOT, IL_REM_F_W_MARGIN_FREQ_PER_PLOT, RL_W_PLOT_DEVICE, RL_W_PLOT_PAIR_ID, RL_F_W_MARGIN, RL_N_W_MARGIN_FREQ,
				RL_LOC_F_W_MARGIN_PER_PLOT, RL_LOC_F_W_MARGIN_FREQ_PER_PLOT, RL_REM_F_W_MARGIN_PER_PLOT, RL_REM_F_W_MARGIN_FREQ_PER_PLOT, NEXT_W_PLOT_DEVICE, NEXT_W_PLOT_PAIR_ID,
				NEXT_F_W_MARGIN, NEXT_N_W_MARGIN_FREQ, NEXT_LOC_F_W_MARGIN_PER_PLOT, NEXT_LOC_F_W_MARGIN_FREQ_PER_PLOT, NEXT_REM_F_W_MARGIN_PER_PLOT, NEXT_REM_F_W_MARGIN_FREQ_PER_PLOT,
				PSNEXT_W_PLOT_DEVICE, PSNEXT_W_PLOT_PAIR_ID, PSNEXT_F_W_MARGIN, PSNEXT_N_W_MARGIN_FREQ, PSNEXT_LOC_F_W_MARGIN_PER_PLOT, PSNEXT_LOC_F_W_MARGIN_FREQ_PER_PLOT,
				PSNEXT_REM_F_W_MARGIN_PER_PLOT, PSNEXT_REM_F_W_MARGIN_FREQ_PER_PLOT, ACRF_W_PLOT_DEVICE, ACRF_W_PLOT_PAIR_ID, ACRF_F_W_MARGIN, ACRF_N_W_MARGIN_FREQ, ACRF_LOC_F_W_MARGIN_PER_PLOT,
				ACRF_LOC_F_W_MARGIN_FREQ_PER_PLOT, ACRF_REM_F_W_MARGIN_PER_PLOT, ACRF_REM_F_W_MARGIN_FREQ_PER_PLOT, PSACRF_W_PLOT_DEVICE, PSACRF_W_PLOT_PAIR_ID,
				PSACRF_F_W_MARGIN, PSACRF_N_W_MARGIN_FREQ, PSACRF_LOC_F_W_MARGIN_PER_PLOT, PSACRF_LOC_F_W_MARGIN_FREQ_PER_PLOT, PSACRF_REM_F_W_MARGIN_PER_PLOT,
				PSACRF_REM_F_W_MARGIN_FREQ_PER_PLOT, ACRN_W_PLOT_DEVICE, ACRN_W_PLOT_PAIR_ID, ACRN_F_W_MARGIN, ACRN_N_W_MARGIN_FREQ, ACRN_LOC_F_W_MARGIN_PER_PLOT,
				ACRN_LOC_F_W_MARGIN_FREQ_PER_PLOT, ACRN_REM_F_W_MARGIN_PER_PLOT, ACRN_REM_F_W_MARGIN_FREQ_PER_PLOT, PSACRN_W_PLOT_DEVICE, PSACRN_W_PLOT_PAIR_ID,
				PSACRN_F_W_MARGIN, PSACRN_N_W_MARGIN_FREQ, PSACRN_LOC_F_W_MARGIN_PER_PLOT, PSACRN_LOC_F_W_MARGIN_FREQ_PER_PLOT, PSACRN_REM_F_W_MARGIN_PER_PLOT, PSACRN_REM_F_W_MARGIN_FREQ_PER_PLOT,
				LIMIT_GRADE, LIMIT_INTERFACE, LIMIT_DELAY, LIMIT_DELAY_SKEW, LIMIT_LENGTH, LIMIT_RES_UBAL, LIMIT_DCRU_INP_VAL, LIMIT_DCRU_INP_PER, LIMIT_DCRU_P2P_VAL, LIMIT_DCRU_P2P_PER,
				FOUR_WORST_MEAS_RESULTS_1, FOUR_WORST_MEAS_RESULTS_2, FOUR_WORST_MEAS_RESULTS_3, FOUR_WORST_MEAS_RESULTS_4,
				RESISTANCE_VALUE_OVERALL, DCRU_INP_VALUE_OVERALL, DCRU_P2P_VALUE_OVERALL,
				DCRU_INP_PER_OVERALL, DCRU_P2P_PER_OVERALL,
				I_NEXT_LOCATOR_PT_NUMBER, I_NEXT_LOCATOR_PEAK, I_RL_LOCATOR_PT_NUMBER, I_RL_LOCATOR_PEAK, PROP_DELAY,
				FIBER_LENGTH, FIBER_TEST_PARAMS, F1_W1_L2R_DATA, F1_W1_L2R_MARGIN, F1_W1_L2R_RESULT, F1_W1_R2L_DATA, F1_W1_R2L_MARGIN, F1_W1_R2L_RESULT,
				F1_W2_L2R_DATA, F1_W2_L2R_MARGIN, F1_W2_L2R_RESULT, F1_W2_R2L_DATA, F1_W2_R2L_MARGIN, F1_W2_R2L_RESULT,
				F2_W1_L2R_DATA, F2_W1_L2R_MARGIN, F2_W1_L2R_RESULT, F2_W1_R2L_DATA, F2_W1_R2L_MARGIN, F2_W1_R2L_RESULT,
				F2_W2_L2R_DATA, F2_W2_L2R_MARGIN, F2_W2_L2R_RESULT, F2_W2_R2L_DATA, F2_W2_R2L_MARGIN, F2_W2_R2L_RESULT,
				CONNECTORS, SPLICES, CONNECTOR_LOSS, SPLICE_LOSS, LENGTH_LIMIT, SET_REF_DATE, CALIBRATION_METHOD, TEST_METHOD, RX_CONFIG, WAVELENGTH_1, WAVELENGTH_2, REFRACTIVE_INDEX,
				LOSS_LIMIT_SM1, LOSS_LIMIT_SM2, LOSS_LIMIT_MM1, LOSS_LIMIT_MM2, W1_WORST_MARGIN, W2_WORST_MARGIN, FIBER_LENGTH_RESULT,  
                ABS_POWER, REL_POWER, NL_ACTIVE, NETWORK_LIMIT_RESULTS,
                MPO_LOSS_LIMIT, MPO_CHANNEL_SELECTOR, MPO_WAVELENGTH, MPO_POWER, MPO_LOSS, MPO_MARGIN, MPO_IND_RESULT, 
                MPO_OVERALL_RESULT, MPO_CONNECTION_MAP, MPO_CONNECTION_MAP_RESULT, MPO_CONNECTION_MAP_ERROR, MPO_CONNECTION_MAP_POLARITY, MPO_REFERENCE_MAP, MPO_REFERENCE_METHOD, MPO_REFERENCE_SCHEME, 
                MPO_LOSS_LIMIT_W2, MPO_WAVELENGTH_W2, MPO_POWER_W2, MPO_LOSS_W2, MPO_MARGIN_W2, MPO_IND_RESULT_W2,
				CENTER_XH, CENTER_YH, WIDTH_H, HEIGHT_H, IMAGE_HIGH, CENTER_XL, CENTER_YL, WIDTH_L, HEIGHT_L, IMAGE_LOW, NM_PER_PIXEL_H, NM_PER_PIXEL_L,
				SIZE_FEATURE_H, SIZE_FEATURE_L, FEATURE_L, FEATURE_H, SIZE_IP_REPORT, IP_REPORT,
				CLADDING_DIAM, CORE_DIAM, NUM_ZONE, ZONE_DETAIL, FIP
				};
				// The MPO columns read by getMPOSigmaTestResultsFromSqlReader are defined in this
				// list.
				cm.CommandText = string.Format(" create table {0} ( {1} ) ", TEST_RESULT_TABLE, string.Join(",", sqlTestResultTableColumns));
				cm.ExecuteNonQuery();

			}
			else
			{
				return ErrorCodeDB.SQL_ERROR;
			}


			// The connection is closed before the engine runs Shrink and Verify on the file.
			cm.Dispose();
			cn.Close();
			cn.Dispose();

			// shrink ang check
			database_container_object.Shrink();
			// The method's result depends on Verify's outcome alone once the tables exist.
			ErrorCodeDB error = database_container_object.Verify() ? ErrorCodeDB.SUCCESSFUL : ErrorCodeDB.SQL_ERROR;
			database_container_object.Dispose();

			return error;
		}


		/// <summary>
		/// Get all test type results.
		/// </summary>
		/// <param name="limit">Limit of recent results</param>
		/// <returns></returns>
		public DataTable getAllTestTypeResult(int limit, DatabaseQueryTypeE dbQueryType)
		{
			// mConnection must already be open; after closeAndDiposeDbConnection it is null and
			// CreateCommand throws NullReferenceException.
			lock (lockobj)
			{
				SqlCeCommand cmd = mConnection.CreateCommand();
				string topClause = string.Empty;
				// A limit of 0 or less leaves out TOP and returns every row; a limit of 50 gives
				// TOP(50).
				if (limit > 0 )
				{
					topClause = string.Format("TOP({0})", limit);
				}
				string sql = null;
				// Compact returns six columns, including Time_Stamp and Autotest_ID_AutoInc, which
				// GetDataTableIndexReferences needs. LocalDataView returns four columns without
				// them. Any other value leaves sql null.
				switch (dbQueryType)
				{
					case DatabaseQueryTypeE.Compact:
						sql = string.Format("SELECT {1}   {2},{3},{4},{5},{6},{7} FROM {0}", TEST_RESULT_TABLE, topClause,
							"Cable_Label", "Overall_Result_E", "Time_Stamp", "Test_Type_E", "Autotest_ID_AutoInc", "Limit_Grade");
						break;
					case DatabaseQueryTypeE.LocalDataView:
						sql = string.Format("SELECT {1}   {2}    FROM {0}", 
							TEST_RESULT_TABLE,
							topClause,
							string.Join(",", new string[] { "Cable_Label", "Overall_Result_E", "Test_Type_E", "Overall_Length" }));
						break;
				}

				cmd.CommandText = sql;

				// The adapter runs the command text on the shared connection; cmd only carries
				// that text.
				SqlCeDataAdapter a = new SqlCeDataAdapter(cmd.CommandText, mConnection);
				DataTable table = new DataTable();
				a.Fill(table);
				a.Dispose();
				cmd.Dispose();

				return table;
			}
		}


		/// <summary>
		/// Renames a test result in the database.
		/// </summary>
		/// <param name="old_label">Old label of the test</param>
		/// <param name="new_label">New label of the test</param>
		/// <returns></returns>
		public ErrorCodeDB renameTestResult(string old_label, string new_label)
		{
			lock (lockobj)
			{
				SqlCeCommand cmd = mConnection.CreateCommand();
				// The labels are passed as parameters, so quotes in them need no escaping.
				string sql = string.Format(
					"UPDATE {0}\r\nSET {1} = @cablename\r\nWHERE {2} = @oldlabel",
					TEST_RESULT_TABLE, "Cable_Label", "Cable_Label");

				cmd.CommandText = sql;
				cmd.Parameters.Add("@oldlabel", old_label);
				cmd.Parameters.Add("@cablename", new_label);

				int result = cmd.ExecuteNonQuery();
				cmd.Dispose();
				// Every row carrying the old label is renamed; no match at all is reported as
				// SQL_ERROR.
				if (result > 0)
				{
					return ErrorCodeDB.SUCCESSFUL;
				}
				else
				{
					return ErrorCodeDB.SQL_ERROR;
				}
			}
		}


		/// <summary>
		/// GetDataTableIndexReferences method
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dateTime"></param>
		/// <param name="testType"></param>
		/// <param name="resultType"></param>
		/// <param name="cableId"></param>
		/// <returns></returns>
		public int[] GetDataTableIndexReferences(DataTable dataTable, DateTime dateTime, TestType testType, ResultType resultType, string cableId)
		{
			// Filters the given in-memory DataTable and does not query the database.
			lock (lockobj)
			{

				List<int> idxList = new List<int>();
				// A null cable id counts as empty, and single quotes are doubled for the DataTable
				// filter literal.
				string escapedCableId = (cableId ?? string.Empty).Replace("'", "''");
				// The time is wrapped in # with an invariant MM/dd/yyyy HH:mm:ss format, and the
				// enums are compared as integers. The table needs the columns that the Compact
				// query returns.
				string dataSelectString = string.Format("{0} = #{1}# AND {2} = {3} AND {4} = {5} AND {6} = '{7}'", "Time_Stamp", dateTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), "Test_Type_E", (int)testType, "Overall_Result_E", (int)resultType, "Cable_Label", escapedCableId);
				DataRow[] matchingRows = dataTable.Select(dataSelectString);
				foreach (DataRow myrow in matchingRows)
				{
					// Returns the auto-increment id of each match, which may be none or several.
					idxList.Add(Convert.ToInt32(myrow["Autotest_ID_AutoInc"]));
				}

				return idxList.ToArray();
			}
		}

		/// <summary>
		/// removes tests with given ids
		/// </summary>
		/// <param name="id"></param>
		public ErrorCodeDB removeTestResults(int[] id)
		{

			lock (lockobj)
			{
				// An empty array returns SQL_ERROR without running a query.
				if (id.Length == 0)
				{
					return ErrorCodeDB.SQL_ERROR;
				}
				SqlCeCommand cmd = mConnection.CreateCommand();
				List<string> list = new List<string> ();
				foreach (int i in id)
				{
					// The ids are integers and are joined without quoting: ids 3 and 7 give DELETE
					// FROM the table WHERE Autotest_ID_AutoInc=3 OR Autotest_ID_AutoInc=7.
					list.Add("Autotest_ID_AutoInc=" + i);
				}
				string sql = string.Format("DELETE FROM {0} WHERE {1}", TEST_RESULT_TABLE, string.Join( " OR " , list.ToArray()));

				cmd.CommandText = sql;
				int result = cmd.ExecuteNonQuery();
				cmd.Dispose();
				// Counts as success if at least one row was deleted, even if some ids matched
				// nothing.
				if (result > 0)
				{
					return ErrorCodeDB.SUCCESSFUL;
				}
				else
				{
					return ErrorCodeDB.SQL_ERROR;
				}
			}
		}

		/// <summary>
		/// removeAllTestResults method deletes all results in the project
		/// </summary>
		/// <returns>ErrorCodeDB</returns>
		public ErrorCodeDB removeAllTestResults()
		{
			// Unlike the other queries, this method does not take lockobj.
			using (SqlCeCommand cmd = mConnection.CreateCommand())
			{
				string sql = string.Format("DELETE FROM {0}", TEST_RESULT_TABLE);

				cmd.CommandText = sql;
				int result = cmd.ExecuteNonQuery();
				// Shrinking after the delete reclaims the freed pages in the file.
				shrinkDB();
				// An already empty table deletes 0 rows and is reported as SQL_ERROR.
				return result > 0?ErrorCodeDB.SUCCESSFUL: ErrorCodeDB.SQL_ERROR;
			}
		}
	}
}

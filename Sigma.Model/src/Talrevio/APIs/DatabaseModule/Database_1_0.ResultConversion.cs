/*
 * Reads stored cable test results from a SQL Server Compact database and turns raw rows and binary
 * columns into result objects. getResultsFromDb looks up a row by cable label and overall result,
 * then hands the reader to a converter chosen by test type. getResultsType returns just the stored
 * test type for a label. The remaining helpers unpack byte-array columns into per-pair frequency
 * arrays and build a worst-margin container from the columns named by a SqlMeasuredParamString.
 * Both public-facing queries lock on lockobj before using the shared mConnection.
 */
using System;
using System.Data.SqlServerCe;
using System.Data.Common;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using System.Data;

namespace Talrevio.APIs.DatabaseModule
{
    public partial class Database_1_0 : IDatabase
    {
        /// <summary>
        /// Returns null when no row matches; the generic additionalParam is only read for copper
        /// results, where it must be a bool.
        /// </summary>
        private SigmaTestResult getResultsFromDb<T>(SingleDataPreviewOnList filterMatch, TestType t, T additionalParam)
        {
            // Holding lockobj for the whole query, conversion and collection serializes use of the
            // shared mConnection with the other locked members.
            lock (lockobj)
            {
                SigmaTestResult result = null;
                using (SqlReaderProducer p = new SqlReaderProducer(mConnection))
                {
                    SqlCeParameter[] param = null;
                    string cmdString = null;
                    filterMatch.dateTime = null;
                    if (filterMatch.dateTime != null)// if we have both date and label
                    {
                        cmdString = string.Format("SELECT * FROM {0} WHERE {1}= @timestamp AND {2}= @overallresult AND {3}= @cablelabel ",
                            TEST_RESULT_TABLE, "Time_Stamp", "Overall_Result_E", "Cable_Label");
                        param = new SqlCeParameter[3];
                    }
                    else// if we have only label
                    {
                        cmdString = string.Format("SELECT * FROM {0} WHERE {1}= @overallresult AND {2}= @cablelabel ",
                            TEST_RESULT_TABLE, "Overall_Result_E", "Cable_Label");
                        param = new SqlCeParameter[2];
                    }
                    // Parameters are filled in array order, so the index i must advance once per
                    // optional timestamp and once each for result and label, matching the array
                    // sized above.
                    int i = 0;
                    if (filterMatch.dateTime != null)
                    {
                        SqlCeParameter param1 = new SqlCeParameter("@timestamp", SqlDbType.DateTime);
                        param1.Value = filterMatch.dateTime;
                        param[i++] = param1;
                    }
                    // The pass/fail type is bound as a byte, matching how Overall_Result_E is
                    // compared.
                    SqlCeParameter param2 = new SqlCeParameter("@overallresult", (byte)filterMatch.passfailtype);
                    param[i++] = param2;
                    SqlCeParameter param3 = new SqlCeParameter("@cablelabel", filterMatch.cableId);
                    param[i++] = param3;

                    SqlCeDataReader reader = p.GetReader(cmdString, param);
                    // Only the first matching row is converted; any further rows are ignored.
                    if (reader.Read())
                    {
                        switch (t)
                        {
                            case TestType.COPPER:
                                // The double cast unboxes additionalParam, so it throws if T is
                                // not bool for a copper result.
                                bool xenamark = (bool)(object)additionalParam;
                                result = getCopperSigmaTestResultsFromSqlReader(reader, xenamark);
                                break;
                            case TestType.FIBER_SM:
                            case TestType.FIBER_MM:
                            case TestType.POWER_METER:
                                result = getFiberSigmaTestResultsFromSqlReader(reader);
                                break;
                            case TestType.MPO:
                                result = getMPOSigmaTestResultsFromSqlReader(reader);
                                break;
                            case TestType.INSPECTION_PROBE:
                                result = getInspectionSigmaTestResultsFromSqlReader(reader);
                                break;
                            // Any test type without a converter here throws rather than returning
                            // a partial result.
                            default:
                                throw new Exception();
                        }
                    }
                }
                // collect all garbage
                GCHelper.GCCollect();
                // result is still null here when the reader had no row.
                return result;
            }
        }

        /// <summary>
        /// Returns the stored test type for a cable label.
        /// </summary>
        public TestType getResultsType(string cableId)
        {
            lock (lockobj)
            {
                using (SqlCeCommand cmd = mConnection.CreateCommand())
                {
                    // The format indices resolve to SELECT Test_Type_E FROM the results table
                    // WHERE Cable_Label = @label.
                    cmd.CommandText = String.Format("SELECT {2} FROM {1} WHERE {0} = @label", "Cable_Label", TEST_RESULT_TABLE, "Test_Type_E");
                    cmd.Parameters.Add("label", cableId);
                    // ExecuteScalar yields the first column of the first row, or null when no row
                    // matches. Convert.ToByte turns null into 0, so an unknown label maps to test
                    // type value 0 rather than throwing.
                    object o = cmd.ExecuteScalar();
                    return (TestType)Convert.ToByte(o);
                }
            }
        }

        private ResultType getResultTypeFromString(string value)
        {
            // Matching is case-insensitive. Text that names no ResultType member throws
            // ArgumentException.
            return (ResultType)Enum.Parse(typeof(ResultType), value, true);
        }


        /// <summary>
        /// Splits the blob into the four single-pair arrays and writes them straight into t's
        /// fields. totalfreqpts tells the conversion how many points each pair holds.
        /// </summary>
        private void DataConversion_ProcessTestPairwiseRfManaged(TestPairwiseRFManaged t, int totalfreqpts, byte[] b_array)
        {
            DataConversion.getPairWiseFromByteArray(
                out t.fpair_12,
                out t.fpair_36,
                out t.fpair_45,
                out t.fpair_78,
                totalfreqpts,
                b_array
            );
        }

        /// <summary>
        /// Same as the pairwise unpacking, but into the six pair-combination fields.
        /// </summary>
        private void DataConversion_ProcessTestPairComboRFManaged(TestPairComboRFManaged t, int totalfreqpts, byte[] b_array)
        {
            DataConversion.getPairComboFromByteArray(
                out t.fpair_1236,
                out t.fpair_1245,
                out t.fpair_1278,
                out t.fpair_3645,
                out t.fpair_3678,
                out t.fpair_4578,
                totalfreqpts,
                b_array
            );
        }

        /// <summary>
        /// Fills twelve pair-combination fields from one blob. The out arguments are
        /// position-bound, so reordering them would swap which pair receives which data.
        /// </summary>
        private void DataConversion_ProcessTestPairComboACRFManaged(TestPairComboACRFManaged t, int totalfreqpts, byte[] b_array)
        {
            DataConversion.getPairComboACRFFromByteArray(
                out t.fpair_1278,
                out t.fpair_3612,
                out t.fpair_4512,
                out t.fpair_4536,
                out t.fpair_7836,
                out t.fpair_7845,
                out t.fpair_7812,
                out t.fpair_1236,
                out t.fpair_1245,
                out t.fpair_3645,
                out t.fpair_3678,
                out t.fpair_4578,
                totalfreqpts,
                b_array
            );
        }


        /// <summary>
        /// Starts from an empty container and fills it from the columns whose names s supplies, so
        /// the same code serves any measured parameter.
        /// </summary>
        private TestResultWorstMarginManaged GetTestResultWorstMarginManagedFromSqlString(SqlMeasuredParamString s, SqlCeDataReaderHelper sqlreadHelper)
        {

            TestResultWorstMarginManaged t = TestResultWorstMarginManaged.GetEmptyContainer();

            // The margin is stored as a 16-bit integer and scaled back by dividing by
            // FLOAT_DIVIDER. The result text is trimmed before parsing so padded column values
            // still match.
            t.fWorstMargin = sqlreadHelper.GetInt16(s.MARGIN) / FLOAT_DIVIDER;
            t.testResultType = this.getResultTypeFromString(sqlreadHelper.GetTrimmedString(s.RESULT));

            // Worst Plot
            t.worstPlot.worstPlotDevice = GlobalDictionaries.GetDeviceTypeFromString(sqlreadHelper.GetTrimmedString(s.W_PLOT_DEVICE));
            // Unlike the overall margin, the worst-plot margin is read as a float directly.
            t.worstPlot.plotPairID = sqlreadHelper.GetInt32(s.W_PLOT_PAIR_ID);
            t.worstPlot.fWorstMargin = sqlreadHelper.GetFloat(s.F_W_MARGIN);
            t.worstPlot.nWorstMarginFreq = sqlreadHelper.GetInt32(s.N_W_MARGIN_FREQ);

            // Local
            t.Local.fWorstMarginPerPlot = DataConversion.getFloatArrayFromByteArray(
                (byte[])sqlreadHelper.GetValue(s.LOC_F_W_MARGIN_PER_PLOT)
            );

            // Local and remote per-plot data are stored as byte blobs and decoded into float
            // margins and integer frequencies.
            t.Local.nWorstMarginFreqPerPlot = DataConversion.getIntArrayFromByteArray(
                (byte[])sqlreadHelper.GetValue(s.LOC_F_W_MARGIN_FREQ_PER_PLOT)
            );

            // Remote
            t.Remote.fWorstMarginPerPlot = DataConversion.getFloatArrayFromByteArray(
                (byte[])sqlreadHelper.GetValue(s.REM_F_W_MARGIN_PER_PLOT)
            );
            t.Remote.nWorstMarginFreqPerPlot = DataConversion.getIntArrayFromByteArray(
                (byte[])sqlreadHelper.GetValue(s.REM_F_W_MARGIN_FREQ_PER_PLOT)
            );

            // The container is returned with every section filled, with no null check on the blob
            // columns.
            return t;
        }

    }
}

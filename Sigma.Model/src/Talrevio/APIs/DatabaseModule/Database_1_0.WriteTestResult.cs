/*
 * Writes one test result row into the database, and maps each margin kind to its set of
 * column-name constants. WriteTestResultClass works on the updatedrec record, the resultset and
 * the command fields of the nested class. A caller sets columns one at a time with
 * writeTestResult, inserts the row with InsertToDb, then disposes the object, which disposes the
 * result set and the command. SqlMeasuredParamString can only be built through
 * GetSqlMeasuredParamString, which copies one margin kind's ten column names into its fields and
 * throws for any kind it does not list.
 */
using System;
using Sigma.Model.Data;
using Talrevio.APIs.DatabaseModule;
using System.Data.SqlServerCe;

namespace Talrevio.APIs.DatabaseModule
{
    public partial class Database_1_0 : IDatabase
    {
        #region WriteTestResultClass
        
  
        public partial class WriteTestResultClass : IWriteTestResultClass
        {
            /// <summary>
            /// The key is first reduced with StringHelper.GetFirstValueOnSplittedString, and the
            /// result must name a column, because GetOrdinal finds the column position by that
            /// name. The value goes into the record only; nothing reaches the database until
            /// InsertToDb. The method either returns SUCCESSFUL or throws, so a failed lookup or
            /// set shows up as an exception, not as an error code.
            /// </summary>
            public ErrorCodeDB writeTestResult(string key, object val)
            {
            	string fActualKey = Sigma.Model.Utilities.StringHelper.GetFirstValueOnSplittedString(key);
            	int ordinalVal = updatedrec.GetOrdinal(fActualKey);
            	updatedrec.SetValue(ordinalVal, val);
                return ErrorCodeDB.SUCCESSFUL;

            }
            /// <summary>
            /// Inserts the record with every value written so far. It also returns SUCCESSFUL
            /// whenever it returns, and anything thrown by Insert is left to the caller.
            /// </summary>
            public ErrorCodeDB InsertToDb()
            {
            	resultset.Insert(updatedrec);
                return ErrorCodeDB.SUCCESSFUL;
            }
			/// <summary>
			/// Disposes the result set before the command. After this call the object is not meant
			/// for further writes or inserts.
			/// </summary>
			public void Dispose()
			{
	            resultset.Dispose();
	            command.Dispose();
			}
        }
        #endregion
        
        
        #region SqlMeasuredParamString
        
        /// <summary>
        /// Bundles the ten column-name strings that belong to one margin kind, so the same field
        /// names serve every kind.
        /// </summary>
        public class SqlMeasuredParamString
        {
            public string MARGIN;
            public string RESULT;

            public string W_PLOT_DEVICE;
            public string W_PLOT_PAIR_ID;

            public string F_W_MARGIN;
            public string N_W_MARGIN_FREQ;

            public string LOC_F_W_MARGIN_PER_PLOT;
            public string LOC_F_W_MARGIN_FREQ_PER_PLOT;
            public string REM_F_W_MARGIN_PER_PLOT;
            public string REM_F_W_MARGIN_FREQ_PER_PLOT;

            /// <summary>
            /// Private, so instances come only from GetSqlMeasuredParamString.
            /// </summary>
            private SqlMeasuredParamString()
            {
            }


            /// <summary>
            /// Each listed kind fills every field from the constant named by the kind's prefix plus
            /// the field name. For example, MarginType.RL puts RL_MARGIN in MARGIN and
            /// RL_REM_F_W_MARGIN_FREQ_PER_PLOT in REM_F_W_MARGIN_FREQ_PER_PLOT. Eight kinds are
            /// handled: IL, RL, NEXT, PSNEXT, ACRF, PSACRF, ACRN and PSACRN.
            /// </summary>
            public static SqlMeasuredParamString GetSqlMeasuredParamString(MarginType m)
            {
                SqlMeasuredParamString sqlStr = new SqlMeasuredParamString();
                // These nulls never reach the caller, because every listed kind overwrites them
                // and any other kind throws.
                sqlStr.MARGIN = null;
                sqlStr.RESULT = null;
                switch (m)
                {
                    case MarginType.IL:
                    	sqlStr.MARGIN = IL_MARGIN;
                    	sqlStr.RESULT = IL_RESULT;
                    	sqlStr.W_PLOT_DEVICE = IL_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = IL_W_PLOT_PAIR_ID;
                    	sqlStr.F_W_MARGIN = IL_F_W_MARGIN;
                    	sqlStr.N_W_MARGIN_FREQ = IL_N_W_MARGIN_FREQ;
                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = IL_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = IL_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = IL_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = IL_REM_F_W_MARGIN_FREQ_PER_PLOT;

                        break;

                    case MarginType.RL:
                    	sqlStr.MARGIN = RL_MARGIN;
                    	sqlStr.RESULT = RL_RESULT;

                    	sqlStr.W_PLOT_DEVICE = RL_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = RL_W_PLOT_PAIR_ID;

                    	sqlStr.F_W_MARGIN = RL_F_W_MARGIN;

                    	sqlStr.N_W_MARGIN_FREQ = RL_N_W_MARGIN_FREQ;

                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = RL_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = RL_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = RL_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = RL_REM_F_W_MARGIN_FREQ_PER_PLOT;

                        break;

                    case MarginType.NEXT:
                    	sqlStr.MARGIN = NEXT_MARGIN;
                    	sqlStr.RESULT = NEXT_RESULT;
                    	
                    	sqlStr.W_PLOT_DEVICE = NEXT_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = NEXT_W_PLOT_PAIR_ID;
                    	
                    	sqlStr.F_W_MARGIN = NEXT_F_W_MARGIN;
                    	sqlStr.N_W_MARGIN_FREQ = NEXT_N_W_MARGIN_FREQ;
                    	
                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = NEXT_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = NEXT_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = NEXT_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = NEXT_REM_F_W_MARGIN_FREQ_PER_PLOT;

                        break;

                    case MarginType.PSNEXT:
                    	sqlStr.MARGIN = PSNEXT_MARGIN;
                    	sqlStr.RESULT = PSNEXT_RESULT;
                    	
                    	sqlStr.W_PLOT_DEVICE = PSNEXT_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = PSNEXT_W_PLOT_PAIR_ID;
                    	
                    	sqlStr.F_W_MARGIN = PSNEXT_F_W_MARGIN;
                    	sqlStr.N_W_MARGIN_FREQ = PSNEXT_N_W_MARGIN_FREQ;
                    	
                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = PSNEXT_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = PSNEXT_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = PSNEXT_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = PSNEXT_REM_F_W_MARGIN_FREQ_PER_PLOT;


                        break;

                    case MarginType.ACRF:
                    	sqlStr.MARGIN = ACRF_MARGIN;
                    	sqlStr.RESULT = ACRF_RESULT;
                    	sqlStr.W_PLOT_DEVICE = ACRF_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = ACRF_W_PLOT_PAIR_ID;
                    	sqlStr.F_W_MARGIN = ACRF_F_W_MARGIN;
                    	sqlStr.N_W_MARGIN_FREQ = ACRF_N_W_MARGIN_FREQ;
                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = ACRF_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = ACRF_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = ACRF_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = ACRF_REM_F_W_MARGIN_FREQ_PER_PLOT;


                        break;

                    case MarginType.PSACRF:
                    	sqlStr.MARGIN = PSACRF_MARGIN;
                    	sqlStr.RESULT = PSACRF_RESULT;
                    	
                    	sqlStr.W_PLOT_DEVICE = PSACRF_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = PSACRF_W_PLOT_PAIR_ID;
                    	
                    	sqlStr.F_W_MARGIN = PSACRF_F_W_MARGIN;
                    	sqlStr.N_W_MARGIN_FREQ = PSACRF_N_W_MARGIN_FREQ;
                    	
                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = PSACRF_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = PSACRF_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = PSACRF_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = PSACRF_REM_F_W_MARGIN_FREQ_PER_PLOT;

                        break;

                    case MarginType.ACRN:
                    	sqlStr.MARGIN = ACRN_MARGIN;
                    	sqlStr.RESULT = ACRN_RESULT;
                    	sqlStr.W_PLOT_DEVICE = ACRN_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = ACRN_W_PLOT_PAIR_ID;
                    	
                    	sqlStr.F_W_MARGIN = ACRN_F_W_MARGIN;
                    	sqlStr.N_W_MARGIN_FREQ = ACRN_N_W_MARGIN_FREQ;
                    	
                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = ACRN_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = ACRN_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = ACRN_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = ACRN_REM_F_W_MARGIN_FREQ_PER_PLOT;

                    	


                        break;

                    case MarginType.PSACRN:
                    	sqlStr.MARGIN = PSACRN_MARGIN;
                    	sqlStr.RESULT = PSACRN_RESULT;
                    	
                    	sqlStr.W_PLOT_DEVICE = PSACRN_W_PLOT_DEVICE;
                    	sqlStr.W_PLOT_PAIR_ID = PSACRN_W_PLOT_PAIR_ID;
                    	
                    	sqlStr.F_W_MARGIN = PSACRN_F_W_MARGIN;
                    	sqlStr.N_W_MARGIN_FREQ = PSACRN_N_W_MARGIN_FREQ;
                    	
                    	sqlStr.LOC_F_W_MARGIN_PER_PLOT = PSACRN_LOC_F_W_MARGIN_PER_PLOT;
                    	sqlStr.LOC_F_W_MARGIN_FREQ_PER_PLOT = PSACRN_LOC_F_W_MARGIN_FREQ_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_PER_PLOT = PSACRN_REM_F_W_MARGIN_PER_PLOT;
                    	sqlStr.REM_F_W_MARGIN_FREQ_PER_PLOT = PSACRN_REM_F_W_MARGIN_FREQ_PER_PLOT;

                        break;
                    // Any MarginType value not listed above throws NotImplementedException, so a
                    // new margin kind needs its own case here.
                    default:
                        throw new NotImplementedException();
                }

                return sqlStr;
            }
        }

        #endregion

        /// <summary>
        /// Extends IDisposable so a writer can sit in a using block, which disposes the result set
        /// and the command even if a write throws.
        /// </summary>
        public interface IWriteTestResultClass : IDisposable
        {
            ErrorCodeDB writeTestResult(string key, object val);
            ErrorCodeDB InsertToDb();
        }
    }
}
